// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour. A MonoBehaviour gets Awake when
// its object is first active in the scene, then Start before its first Update, and Update and
// LateUpdate each frame while it is enabled and active, as Unity sends them: by name, private
// methods included.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal override void DestroyNow()
        {
            if (gameObject != null)
            {
                gameObject.Detach(this);
            }
            base.DestroyNow();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal static MethodInfo FindMethod(Type type, string name, bool anyParameters)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && (anyParameters ? m.GetParameters().Length <= 1 : m.GetParameters().Length == 0))
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        internal void Send(string message)
        {
            MethodInfo m = FindMethod(GetType(), message, false);
            if (m != null)
            {
                try
                {
                    m.Invoke(this, null);
                }
                catch (TargetInvocationException e)
                {
                    // As in Unity, an exception in one script is logged and the frame goes on.
                    Debug.LogError(e.InnerException);
                }
            }
        }

        internal void WakeUp()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
        }

        internal bool Running
        {
            get { return !destroyed && awoken && enabled && gameObject.activeInHierarchy; }
        }
    }
}
