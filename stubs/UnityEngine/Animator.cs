// Stand-in for the Unity engine (UnityEngine.Animator, AnimationClip, AnimationEvent): an Animator in the scene plays
// its one clip once, to its length, on the frame loop (scaled time); when the clip reaches an event's time it sends
// the event's function to the scripts on its object. A clip is a blank placeholder that a prefab's view gives: a
// length and its events, e.g. prefabs/Anim1.json:
//   {"components": ["AnimationEvent", "Animator"], "clip": {"length": 3, "events": [{"time": 3, "functionName": "Anim1"}]}}
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        static readonly List<Animator> s_Animators = new List<Animator>();

        /// <summary>Stand-in for the controller: the clip it plays.</summary>
        public AnimationClip clip;
        float m_Time;

        public Animator() { s_Animators.Add(this); }

        /// <summary>Advances the clips of the active animators in the scene.</summary>
        internal static void Tick(float deltaTime)
        {
            s_Animators.RemoveAll(a => a.m_Destroyed);
            foreach (Animator a in s_Animators.ToArray())
                if (a.clip != null && !a.m_GameObject.m_IsAsset && a.isActiveAndEnabled) a.Play(deltaTime);
        }

        void Play(float deltaTime)
        {
            if (m_Time > clip.length) return;
            float from = m_Time;
            m_Time += deltaTime;
            foreach (AnimationEvent e in clip.events)
                if (e.time >= from && e.time < m_Time)
                    foreach (Component c in m_GameObject.m_Components.ToArray())
                        if (c is MonoBehaviour mb) Engine.Call(mb, e.functionName);
        }
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    [Serializable]
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }
}
