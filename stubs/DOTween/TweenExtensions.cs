// Stands in for DOTween (DG.Tweening): settings that keep the chain's type, Sequence building, and control.

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }

        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        /// <summary>The wait before the first start (and after Restart).</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = t.delayLeft = delay; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>Fires at the end of each loop; null clears it.</summary>
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }

        /// <summary>Fires when a tween playing backwards reaches its start.</summary>
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { t.onRewind = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.duration, t); return s; }

        /// <summary>atPosition is the time from the sequence's start.</summary>
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t); return s; }

        public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }

        public static bool IsPlaying(this Tween t) { return !t.killed && t.playing; }

        /// <summary>Jumps to the end and fires OnComplete; an infinitely looping tween has no end and stays as it is.</summary>
        public static void Complete(this Tween t)
        {
            if (t.killed || t.loops < 0) return;
            t.delayLeft = 0;
            if (!t.complete) t.Goto(t.FullDuration, true);
            if (t.killed) return;
            t.playing = false;
            if (t.autoKill) t.Kill();
        }

        public static void PlayForward(this Tween t)
        {
            if (t.killed) return;
            t.backwards = false;
            if (!t.complete) t.playing = true;
        }

        public static void PlayBackwards(this Tween t)
        {
            if (t.killed) return;
            t.backwards = true;
            if (t.position > 0 || t.complete) t.playing = true;
        }

        /// <summary>Goes back to the start values and plays again from the start, delay included.</summary>
        public static void Restart(this Tween t)
        {
            if (t.killed) return;
            if (t.started) t.Goto(0, false);
            t.position = 0;
            t.complete = t.backwards = false;
            t.delayLeft = t.delay;
            t.playing = true;
        }
    }
}
