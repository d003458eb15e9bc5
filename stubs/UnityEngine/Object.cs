// Stand-in for UnityEngine.Object (the Unity engine is not on these machines): names, Unity's
// null test for destroyed objects, Instantiate as a deep copy of a GameObject tree, and Destroy,
// which takes effect at the end of the frame or after the given seconds.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_name = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Unity's ToString adds the type in parentheses after the name; this stub gives the
            // name alone.
            return name;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject;
            if (source == null && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if (source == null)
            {
                // Unity can also clone other objects, such as materials or ScriptableObjects; this
                // stub throws for anything that is not a GameObject or one of its components.
                throw new ArgumentException("Only GameObjects and their components can be instantiated");
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Object made in map.Values)
            {
                Component c = made as Component;
                if (c != null && !(c is Transform))
                {
                    RemapFields(c, map);
                }
            }
            copy.EnterScene();
            return original is Component ? map[original] : copy;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, parent == null, source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetLocal(source.transform);
            if (parent != null)
            {
                copy.transform.AttachTo(parent);
            }
            else
            {
                // As in Unity, the copy of the root stands where the original stands in the world.
                copy.transform.position = source.transform.position;
                copy.transform.rotation = source.transform.rotation;
            }
            foreach (Component c in source.Components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                CopySavedFields(c, made);
                copy.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>What Unity saves of a component and so copies: its public fields, delegates aside.</summary>
        private static IEnumerable<FieldInfo> PublicFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static void CopySavedFields(Component from, Component to)
        {
            // Unity also copies private fields marked SerializeField; here only public fields
            // carry over, so any private state of the copy stays as its constructor leaves it.
            foreach (FieldInfo f in PublicFields(from.GetType()))
            {
                f.SetValue(to, f.GetValue(from));
            }
        }

        private static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in PublicFields(c.GetType()))
            {
                Object value = f.GetValue(c) as Object;
                Object mapped;
                if (!ReferenceEquals(value, null) && map.TryGetValue(value, out mapped))
                {
                    f.SetValue(c, mapped);
                }
            }
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null))
            {
                EngineLoop.ScheduleDestroy(obj, Time.time + t);
            }
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }
    }
}
