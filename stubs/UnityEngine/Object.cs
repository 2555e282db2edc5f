// Stand-in for the Unity engine's Object: names, the engine's null rules, Destroy, Instantiate and the searches.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of everything the engine keeps; a destroyed object compares equal to null and is false.</summary>
    public class Object
    {
        string objectName = "";
        internal bool destroyed, pendingDestroy;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => !(o is null) && !o.destroyed;

        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>Destroys the object at the end of the frame, or after t seconds of scaled time.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!Alive(obj) || obj.pendingDestroy)
                return;
            obj.pendingDestroy = true;
            Engine.doomed.Add((obj, Time.now + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            if (Alive(obj))
                obj.DestroyNow();
        }

        internal virtual void DestroyNow() => destroyed = true;

        /// <summary>Clones a GameObject (or a component's GameObject) with its whole hierarchy.</summary>
        public static T Instantiate<T>(T original) where T : Object =>
            (T)Serialization.Instantiate(original, null, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            (T)Serialization.Instantiate(original, parent, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Serialization.Instantiate(original, null, position, rotation);

        /// <summary>The first component of type T on an active object of the loaded scenes.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Scan(true))
                foreach (Component c in go.components)
                    if (c is T found)
                        return found;
            return null;
        }

        /// <summary>Keeps a root object (or a component's root object) when another scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!(go is null))
                go.keep = true;
        }
    }
}
