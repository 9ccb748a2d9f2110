// Stand-in for the Unity engine (UnityEngine.Transform, RectTransform): the hierarchy and plain
// position, rotation and scale values (no layout, no matrices: a parent's rotation and scale are not applied).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index) { return m_Children[index]; }

        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : Add(m_Parent.position, localPosition); }
            set { localPosition = m_Parent == null ? value : Sub(value, m_Parent.position); }
        }

        public Vector3 eulerAngles
        {
            get { return m_Parent == null ? localEulerAngles : Add(m_Parent.eulerAngles, localEulerAngles); }
            set { localEulerAngles = m_Parent == null ? value : Sub(value, m_Parent.eulerAngles); }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        public void Rotate(Vector3 eulers) { localEulerAngles = Add(localEulerAngles, eulers); }

        static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        static Vector3 Sub(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent)) return;
            Vector3 world = position, worldRotation = eulerAngles;
            var before = Engine.Snapshot(gameObject);
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else Engine.s_Roots.Remove(gameObject);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            else if (!gameObject.m_IsAsset && !gameObject.m_Destroyed) Engine.s_Roots.Add(gameObject);
            // Only world position and rotation are put back, not scale, unlike Unity, which also
            // changes localScale to keep the world scale.
            if (worldPositionStays)
            {
                position = world;
                eulerAngles = worldRotation;
            }
            Engine.ApplyActivation(before);
        }


        /// <summary>
        /// A root gives 0 here, unlike Unity, which gives its place among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() { return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            // Roots are not reordered in this stub, unlike Unity, which moves them among the
            // scene's roots.
            if (m_Parent == null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Insert(System.Math.Min(index, m_Parent.m_Children.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        /// <summary>Finds a child by name, or a descendant by a slash path.</summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_Children)
                    if (child.name == part) { next = child; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        internal virtual void CopyValues(Transform from)
        {
            localPosition = from.localPosition;
            localEulerAngles = from.localEulerAngles;
            localScale = from.localScale;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// The rectangle is always centred on the object here, unlike Unity, which places it by the
        /// pivot.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        /// <summary>Corners of the rectangle around the world position: bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Vector3 p = position;
            float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
            fourCornersArray[0] = new Vector3(p.x - w, p.y - h, p.z);
            fourCornersArray[1] = new Vector3(p.x - w, p.y + h, p.z);
            fourCornersArray[2] = new Vector3(p.x + w, p.y + h, p.z);
            fourCornersArray[3] = new Vector3(p.x + w, p.y - h, p.z);
        }

        internal override void CopyValues(Transform from)
        {
            base.CopyValues(from);
            if (from is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }
}
