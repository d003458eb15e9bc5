// Stand-in for UnityEngine.GameObject: a named node with a Transform and components, active or
// not, found by name or by path from a scene root. A GameObject that Resources.Load builds from a
// view is an asset: it is outside the scene and gets no messages until it is instantiated.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        private bool m_active = true;
        internal bool isAsset;
        public readonly Transform transform;

        public GameObject(string name) : this(name, true, true)
        {
            EnterScene();
        }

        internal GameObject(string name, bool root, bool active)
        {
            this.name = name;
            m_active = active;
            transform = new Transform();
            Attach(transform);
            if (root)
            {
                roots.Add(this);
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        internal IEnumerable<Component> Components
        {
            get { return components.ToArray(); }
        }

        public bool activeSelf
        {
            get { return m_active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.m_active)
                    {
                        return false;
                    }
                }
                return !destroyed && !transform.root.gameObject.isAsset;
            }
        }

        /// <summary>
        /// Setting an object active sends only Awake, and setting it inactive sends nothing, unlike
        /// Unity, which also sends OnEnable and OnDisable to the behaviours when the active state
        /// changes.
        /// </summary>
        public void SetActive(bool value)
        {
            m_active = value;
            if (value)
            {
                EnterScene();
            }
        }

        /// <summary>Sends Awake to the behaviours that are active in the scene and have not had it.</summary>
        internal void EnterScene()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in Components)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null)
                {
                    b.WakeUp();
                }
            }
            foreach (Transform child in transform)
            {
                child.gameObject.EnterScene();
            }
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour)
            {
                EngineLoop.behaviours.Add((MonoBehaviour)c);
            }
        }

        internal void Detach(Component c)
        {
            components.Remove(c);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && activeInHierarchy)
            {
                b.WakeUp();
            }
            return c;
        }

        /// <summary>Calls the named method, with or without the value, on each component that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            // Unlike Unity, this stub sends the message even when the object is inactive, and it
            // stays silent when no component has the method. By default, Unity sends nothing to an
            // inactive object and logs an error when there is no receiver.
            foreach (Component c in Components)
            {
                MethodInfo m = MonoBehaviour.FindMethod(c.GetType(), methodName, true);
                if (m != null)
                {
                    m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
                }
            }
        }

        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            foreach (GameObject root in roots.ToArray())
            {
                GameObject found = null;
                if (slash < 0)
                {
                    found = FindByName(root.transform, path);
                }
                else if (root.name == path.Substring(0, slash))
                {
                    Transform t = root.transform.Find(path.Substring(slash + 1));
                    found = t == null ? null : t.gameObject;
                }
                // A name is found among active objects only (FindByName); as in Unity, a path needs
                // only its root to be active: the nodes under it are found inactive too (templates
                // hidden under an inactive parent).
                if (found != null && root.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }

        private static GameObject FindByName(Transform t, string name)
        {
            if (t.gameObject.activeInHierarchy && t.name == name)
            {
                return t.gameObject;
            }
            foreach (Transform child in t)
            {
                GameObject found = FindByName(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal override void DestroyNow()
        {
            foreach (Transform child in transform)
            {
                child.gameObject.DestroyNow();
            }
            foreach (Component c in Components)
            {
                c.DestroyNow();
            }
            if (transform.parent != null)
            {
                transform.parent.RemoveChild(transform);
            }
            roots.Remove(this);
            base.DestroyNow();
        }
    }
}
