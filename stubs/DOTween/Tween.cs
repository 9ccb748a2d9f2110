// Stands in for DOTween (DG.Tweening): the tween types. A tween is moved by its position in time (Goto), so playing
// forward, backward, completing and restarting are all moves to a position.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuart, OutQuad }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            var s = new Sequence();
            TweenRunner.Add(s);
            return s;
        }
    }

    public abstract class Tween
    {
        internal float duration, delay, delayLeft, position, seqStart;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, playing = true, backwards, started, complete, killed;
        internal TweenCallback onComplete, onStepComplete, onRewind;

        /// <summary>All loops; infinite loops never end.</summary>
        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal int LoopOf(float p)
        {
            if (duration <= 0) return 0;
            int i = (int)Math.Floor(p / duration);
            return loops >= 0 && i >= loops ? loops - 1 : i;
        }

        /// <summary>Time inside the loop that p falls in; a Yoyo loop with an odd index runs backwards.</summary>
        internal float LocalOf(float p)
        {
            if (duration <= 0) return 0;
            int i = LoopOf(p);
            float r = Math.Min(p - i * duration, duration);
            return loopType == LoopType.Yoyo && i % 2 == 1 ? duration - r : r;
        }

        int CompletedLoops(float p)
        {
            int n = (int)Math.Floor(p / duration);
            return loops >= 0 && n > loops ? loops : n;
        }

        /// <summary>Moves to a position and fires the callbacks passed on the way. Start values are taken on
        /// the first forward move.</summary>
        internal void Goto(float to, bool forward)
        {
            if (!started)
            {
                if (!forward) return;
                started = true;
                Startup();
            }
            float from = position;
            bool wasComplete = complete;
            position = to;
            Render(from, to, forward);
            if (killed) return;
            bool reachedEnd = forward && to >= FullDuration;
            complete = reachedEnd;
            bool step = duration > 0 ? forward && CompletedLoops(to) > CompletedLoops(from) : reachedEnd && !wasComplete;
            if (step && onStepComplete != null) onStepComplete();
            if (reachedEnd && !wasComplete && onComplete != null) onComplete();
            if (!forward && to <= 0 && (from > 0 || wasComplete) && onRewind != null) onRewind();
        }

        internal virtual void Startup() { }

        internal abstract void Render(float from, float to, bool forward);

        internal abstract bool TargetDead();

        internal virtual void Kill()
        {
            killed = true;
            playing = false;
            TweenRunner.Remove(this);
        }
    }

    public class Tweener : Tween
    {
        internal readonly object target;
        readonly Func<Action<float>> m_Startup;
        Action<float> m_Apply;

        /// <summary>startup reads the start value when the tween starts and gives the setter for an eased 0..1.</summary>
        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            m_Startup = startup;
        }

        internal override void Startup()
        {
            if (!TargetDead()) m_Apply = m_Startup();
        }

        internal override void Render(float from, float to, bool forward)
        {
            if (m_Apply == null || TargetDead()) return;
            m_Apply(duration <= 0 ? (forward ? 1 : 0) : Evaluate(LocalOf(to) / duration));
        }

        float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuart: return t * t * t * t;
                default: return -t * (t - 2);
            }
        }

        internal override bool TargetDead() { return target is UnityEngine.Object o && o == null; }
    }

    public class Sequence : Tween
    {
        /// <summary>Owned tweens, kept in order of their start time.</summary>
        readonly List<Tween> m_Items = new List<Tween>();

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(float at, Tween t)
        {
            TweenRunner.Remove(t);
            if (t.loops < 0) t.loops = 1;
            t.seqStart = at + t.delay;
            t.delay = t.delayLeft = 0;
            t.autoKill = false;
            int i = m_Items.Count;
            while (i > 0 && m_Items[i - 1].seqStart > t.seqStart) i--;
            m_Items.Insert(i, t);
            duration = Math.Max(duration, t.seqStart + t.FullDuration);
        }

        internal override void Render(float from, float to, bool forward)
        {
            int i0 = LoopOf(from), i1 = LoopOf(to);
            float l0 = LocalOf(from), l1 = LocalOf(to);
            if (i0 == i1 || duration <= 0)
            {
                Pass(l0, l1, forward);
                return;
            }
            bool yoyo = loopType == LoopType.Yoyo;
            // Finish the loop left, go to the start of the next one (a Restart loop rewinds), then on to l1.
            if (forward)
            {
                Pass(l0, yoyo && i0 % 2 == 1 ? 0 : duration, true);
                if (!yoyo) Pass(duration, 0, false);
                Pass(yoyo && i1 % 2 == 1 ? duration : 0, l1, true);
            }
            else
            {
                Pass(l0, yoyo && i0 % 2 == 1 ? duration : 0, false);
                if (!yoyo) Pass(0, duration, true);
                Pass(yoyo && i1 % 2 == 1 ? 0 : duration, l1, false);
            }
        }

        /// <summary>Moves the owned tweens whose time span meets [a, b]: in order going forward, in reverse going back.</summary>
        void Pass(float a, float b, bool forward)
        {
            if (a != b) forward = b > a;
            float lo = Math.Min(a, b), hi = Math.Max(a, b);
            int n = m_Items.Count;
            for (int k = 0; k < n && !killed; k++)
            {
                Tween t = m_Items[forward ? k : n - 1 - k];
                float end = t.seqStart + t.FullDuration;
                if (t.seqStart > hi || end < lo) continue;
                if (forward ? t.complete : (t.position <= 0 && !t.complete)) continue;
                t.Goto(Math.Max(0, Math.Min(b - t.seqStart, t.FullDuration)), forward);
            }
        }

        internal override bool TargetDead()
        {
            foreach (Tween t in m_Items)
                if (t.TargetDead()) return true;
            return false;
        }

        internal override void Kill()
        {
            base.Kill();
            foreach (Tween t in m_Items) t.killed = true;
        }
    }
}
