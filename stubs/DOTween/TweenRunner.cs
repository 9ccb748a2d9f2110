// Stands in for DOTween (DG.Tweening): the tween clock, ticked once a frame by the engine's frame loop with the
// scaled delta time. Tweens play as soon as they are made; tweens owned by a Sequence are moved by it instead.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    static class TweenRunner
    {
        internal static readonly List<Tween> s_Active = new List<Tween>();

        internal static void Add(Tween t) { s_Active.Add(t); }

        internal static void Remove(Tween t) { s_Active.Remove(t); }

        internal static void Tick(float deltaTime)
        {
            foreach (Tween t in s_Active.ToArray())
            {
                if (t.killed) continue;
                if (t.TargetDead())
                {
                    t.Kill();
                    continue;
                }
                if (!t.playing) continue;
                if (t.backwards)
                {
                    t.Goto(Math.Max(t.position - deltaTime, 0), false);
                    if (t.backwards && t.position <= 0 && !t.complete) t.playing = false;
                    continue;
                }
                float dt = deltaTime;
                if (t.delayLeft > 0)
                {
                    t.delayLeft -= dt;
                    if (t.delayLeft > 0) continue;
                    dt = -t.delayLeft;
                    t.delayLeft = 0;
                }
                t.Goto(Math.Min(t.position + dt, t.FullDuration), true);
                if (!t.killed && !t.backwards && t.complete)
                {
                    t.playing = false;
                    if (t.autoKill) t.Kill();
                }
            }
        }
    }
}
