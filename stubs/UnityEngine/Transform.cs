// Stand-in for Unity's UnityEngine.Transform and RectTransform (engine not available here): the
// hierarchy (parent, ordered children, Find), local position/rotation/scale and the world values
// composed through the parents (rotation is kept as Euler angles and does not turn positions).
// Every GameObject here carries a RectTransform; rect is centred on the pivot.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        internal Transform()
        {
        }

        #region Hierarchy

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (ReferenceEquals(parent, null) || parent.m_Destroyed)
            {
                parent = null;
            }
            if (ReferenceEquals(parent, m_Parent))
            {
                return;
            }
            for (Transform t = parent; t != null; t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make " + name + " a child of itself or of one of its children.");
                    return;
                }
            }

            bool wasActive = m_GameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            Quaternion worldRotation = rotation;

            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(this);
            }

            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = parent != null ? parent.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(SafeDivide(worldScale.x, parentScale.x), SafeDivide(worldScale.y, parentScale.y), SafeDivide(worldScale.z, parentScale.z));
            }

            bool nowActive = m_GameObject.activeInHierarchy;
            if (!wasActive && nowActive)
            {
                Engine.Activate(m_GameObject);
            }
            else if (wasActive && !nowActive)
            {
                Engine.Deactivate(m_GameObject);
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return m_Children[index];
        }

        /// <summary>A direct child by name, or a path of names separated by '/'; inactive ones too.</summary>
        public Transform Find(string n)
        {
            if (n == null)
            {
                return null;
            }
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (!child.m_Destroyed && child.m_GameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        #endregion

        #region Placement

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 position
        {
            get
            {
                if (m_Parent == null)
                {
                    return m_LocalPosition;
                }
                Vector3 p = m_Parent.position;
                Vector3 s = m_Parent.lossyScale;
                // The world position only scales and offsets by the parents' values; unlike Unity,
                // the parent's rotation does not turn the local offset.
                return new Vector3(p.x + s.x * m_LocalPosition.x, p.y + s.y * m_LocalPosition.y, p.z + s.z * m_LocalPosition.z);
            }
            set
            {
                if (m_Parent == null)
                {
                    m_LocalPosition = value;
                    return;
                }
                Vector3 p = m_Parent.position;
                Vector3 s = m_Parent.lossyScale;
                m_LocalPosition = new Vector3(SafeDivide(value.x - p.x, s.x), SafeDivide(value.y - p.y, s.y), SafeDivide(value.z - p.z, s.z));
            }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Quaternion rotation
        {
            get
            {
                if (m_Parent == null)
                {
                    return m_LocalRotation;
                }
                Vector3 p = m_Parent.rotation.eulerAngles;
                Vector3 l = m_LocalRotation.eulerAngles;
                // Rotations compose by adding Euler angles, where Unity multiplies quaternions;
                // the two agree only when both turn about the same single axis.
                return Quaternion.Euler(p.x + l.x, p.y + l.y, p.z + l.z);
            }
            set
            {
                if (m_Parent == null)
                {
                    m_LocalRotation = value;
                    return;
                }
                Vector3 p = m_Parent.rotation.eulerAngles;
                Vector3 w = value.eulerAngles;
                m_LocalRotation = Quaternion.Euler(w.x - p.x, w.y - p.y, w.z - p.z);
            }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (m_Parent == null)
                {
                    return m_LocalScale;
                }
                Vector3 s = m_Parent.lossyScale;
                return new Vector3(s.x * m_LocalScale.x, s.y * m_LocalScale.y, s.z * m_LocalScale.z);
            }
        }

        /// <summary>Adds the Euler angles to the local rotation.</summary>
        public void Rotate(Vector3 eulers)
        {
            Vector3 e = m_LocalRotation.eulerAngles;
            // Unity's Rotate in self space multiplies the local rotation by
            // Quaternion.Euler(eulers); this stub instead adds the angles component by component.
            m_LocalRotation = Quaternion.Euler(e.x + eulers.x, e.y + eulers.y, e.z + eulers.z);
        }

        private static float SafeDivide(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        #endregion
    }

    public sealed class RectTransform : Transform
    {
        internal Vector2 m_SizeDelta = Vector2.zero;

        internal RectTransform()
        {
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        /// <summary>Centred on the pivot: x = -width/2, y = -height/2.</summary>
        public Rect rect
        {
            // Unity derives rect from the pivot and the anchors. This stub fixes the pivot at the
            // centre and always takes sizeDelta as the full size.
            get { return new Rect(-m_SizeDelta.x / 2f, -m_SizeDelta.y / 2f, m_SizeDelta.x, m_SizeDelta.y); }
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
