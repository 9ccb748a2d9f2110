// Stand-in for the Unity engine (UnityEngine.GameObject): components, active state, Find by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        /// <summary>True for a prefab or placeholder that lives in a bundle, not in the scene: it gets no messages.</summary>
        internal bool m_IsAsset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, Engine.s_LoadingAssets > 0) { }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            m_IsAsset = isAsset;
            Attach(new RectTransform());
            if (!isAsset) Engine.s_Roots.Add(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_IsAsset || m_Destroyed || !m_ActiveSelf) return false;
                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            // Every object carries its RectTransform already (Unity turns the Transform into it).
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (!m_IsAsset && activeInHierarchy && c is MonoBehaviour mb) Engine.Enable(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T t) return t;
            return default(T);
        }

        /// <summary>
        /// Inactive children are searched too here, unlike Unity, which by default returns only
        /// components on active GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.m_Children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            var before = Engine.Snapshot(this);
            m_ActiveSelf = value;
            Engine.ApplyActivation(before);
        }


        /// <summary>Finds an active object by name anywhere in the scene.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in Engine.s_Roots.ToArray())
            {
                GameObject found = Find(root, name);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject Find(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.transform.m_Children)
            {
                GameObject found = Find(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            bool wasActive = activeInHierarchy;
            foreach (Transform child in transform.m_Children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (wasActive) Engine.Disable(mb);
                    Engine.SendDestroy(mb);
                }
                c.m_Destroyed = true;
            }
            transform.SetParent(null, false);
            Engine.s_Roots.Remove(this);
            m_Destroyed = true;
        }
    }
}
