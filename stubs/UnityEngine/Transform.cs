// Stand-in for UnityEngine.Transform: the node's place in the tree and its local position,
// rotation and scale; world position and direction are composed from the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                // As in Unity, the object keeps where it stands in the world.
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                AttachTo(value);
                position = worldPosition;
                rotation = worldRotation;
                localScale = Unscale(worldScale, m_parent == null ? Vector3.one : m_parent.lossyScale);
            }
        }

        private static Vector3 Scale(Vector3 v, Vector3 by)
        {
            return new Vector3(v.x * by.x, v.y * by.y, v.z * by.z);
        }

        /// <summary>The inverse of Scale; a zero scale gives zero.</summary>
        private static Vector3 Unscale(Vector3 v, Vector3 by)
        {
            return new Vector3(by.x == 0 ? 0 : v.x / by.x, by.y == 0 ? 0 : v.y / by.y, by.z == 0 ? 0 : v.z / by.z);
        }

        internal void AttachTo(Transform value)
        {
            if (m_parent != null)
            {
                m_parent.children.Remove(this);
            }
            else
            {
                GameObject.roots.Remove(gameObject);
            }
            m_parent = value;
            if (value != null)
            {
                value.children.Add(this);
            }
            else if (!gameObject.isAsset)
            {
                GameObject.roots.Add(gameObject);
            }
        }

        internal void RemoveChild(Transform child)
        {
            children.Remove(child);
        }

        internal void SetLocal(Transform from)
        {
            localPosition = from.localPosition;
            localRotation = from.localRotation;
            localScale = from.localScale;
        }

        public Transform root
        {
            get { return m_parent == null ? this : m_parent.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException here, while
            // Unity throws a UnityException.
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            // The loop walks a copy taken when it starts, so reparenting children during the loop
            // changes nothing; Unity's enumerator reads the live children by index.
            return children.ToArray().GetEnumerator();
        }

        /// <summary>Finds a descendant by a path of names, inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                {
                    if (child.name == part && !child.destroyed)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public Vector3 lossyScale
        {
            get
            {
                return m_parent == null ? localScale : Scale(localScale, m_parent.lossyScale);
            }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 position
        {
            get
            {
                if (m_parent == null)
                {
                    return localPosition;
                }
                return m_parent.position + m_parent.rotation * Scale(localPosition, m_parent.lossyScale);
            }
            set
            {
                if (m_parent == null)
                {
                    localPosition = value;
                    return;
                }
                localPosition = Unscale(Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position), m_parent.lossyScale);
            }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        /// <summary>Moves along the object's own axes, as Unity's Translate in Space.Self.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }
    }
}
