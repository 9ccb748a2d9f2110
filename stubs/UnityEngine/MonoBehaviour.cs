// Stand-in for the Unity engine (UnityEngine.MonoBehaviour, Coroutine, WaitForSeconds): scripts and coroutines.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { m_Routine = routine, m_Owner = this };
            Engine.s_Coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A method name that is not found leaves m null, so Invoke throws here, where Unity
            // logs an error and returns null.
            Coroutine co = StartCoroutine((IEnumerator)m.Invoke(this, null));
            co.m_MethodName = methodName;
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.m_Done = true;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Engine.s_Coroutines)
                if (co.m_Owner == this && co.m_MethodName == methodName) co.m_Done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.s_Coroutines)
                if (ReferenceEquals(co.m_Owner, this)) co.m_Done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator m_Routine;
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal bool m_Done;
        internal float m_ResumeAt;
        internal int m_ResumeFrame;

        /// <summary>Runs the routine to its next yield; WaitForSeconds waits on scaled time, anything else a frame.</summary>
        internal void Step()
        {
            bool more;
            try { more = m_Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { m_Done = true; return; }
            m_ResumeFrame = Time.frameCount + 1;
            // A yielded Coroutine resumes after one frame here, not when that coroutine finishes
            // as in Unity.
            m_ResumeAt = m_Routine.Current is WaitForSeconds w ? Time.time + w.m_Seconds : 0;
        }

        internal bool Ready { get { return Time.frameCount >= m_ResumeFrame && Time.time >= m_ResumeAt; } }
    }
}
