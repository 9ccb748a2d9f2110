// Stand-in for the Unity engine (UnityEngine.Component, Behaviour): a part of a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                bool live = this is MonoBehaviour && !ReferenceEquals(m_GameObject, null) && m_GameObject.activeInHierarchy;
                if (live && !value) Engine.Disable((MonoBehaviour)this);
                m_Enabled = value;
                if (live && value) Engine.Enable((MonoBehaviour)this);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && !m_Destroyed && m_GameObject.activeInHierarchy; } }
    }
}
