// Stand-in for the Unity engine's GameObject: a named, tagged object in the scene with its components and
// children; switching it on and off delivers the lifecycle messages to its behaviours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An object of a scene: components, a transform, an active flag.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, template;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { owner = this };
            this.components.Add(transform);
            Engine.roots.Add(this);
            foreach (Type type in components)
                AddComponent(type);
        }

        public bool activeSelf => active;

        /// <summary>Active itself and under active parents, in a scene (a loaded prefab is not).</summary>
        public bool activeInHierarchy =>
            active && !destroyed && (transform.parentT is null ? !template : transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            Changed(was);
        }

        /// <summary>After a change that may have switched the object on or off in the hierarchy.</summary>
        internal void Changed(bool wasActive)
        {
            if (wasActive && !activeInHierarchy)
                Deactivate();
            else if (!wasActive && activeInHierarchy)
                Activate();
        }

        /// <summary>Awake and OnEnable through the active part of the hierarchy.</summary>
        internal void Activate()
        {
            if (Engine.hold > 0)
                return;
            for (int i = 0; i < components.Count && activeInHierarchy; i++)
                (components[i] as Behaviour)?.Wake();
            foreach (Transform child in transform.children.ToArray())
                if (activeInHierarchy)
                    child.gameObject.Activate();
        }

        /// <summary>OnDisable through the hierarchy; coroutines stop.</summary>
        internal void Deactivate()
        {
            foreach (Component c in components.ToArray())
            {
                (c as Behaviour)?.Sleep();
                if (c is MonoBehaviour mb)
                    Scheduler.StopAll(mb);
            }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Deactivate();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds a component; Awake, then OnEnable, when the object is active. A RectTransform replaces the Transform.</summary>
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform))
                {
                    RectTransform rect = new RectTransform { owner = this };
                    transform.MoveTo(rect);
                    components[components.IndexOf(transform)] = rect;
                    transform = rect;
                }
                return transform;
            }
            Component c = (Component)Activator.CreateInstance(type);
            c.owner = this;
            components.Add(c);
            (c as Behaviour)?.Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default(T);
        }

        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>On this object or its children, depth first, active children only; as in the engine, the object
        /// it is called on is searched even when inactive.</summary>
        public T GetComponentInChildren<T>() => activeInHierarchy ? GetComponentsInChildren<T>().FirstOrDefault() : GetComponent<T>();

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this);
            return found.ToArray();

            void Collect(GameObject go)
            {
                if (!go.activeInHierarchy)
                    return;
                found.AddRange(go.components.OfType<T>());
                foreach (Transform child in go.transform.children)
                    Collect(child.gameObject);
            }
        }

        /// <summary>On this object or its parents, active objects only.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parentT)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T found)
                    return found;
            return default(T);
        }

        /// <summary>Calls the method on every script of this active object; logs an error when none has it.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
                    received |= Engine.Call(mb, methodName);
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The first active object with that name.</summary>
        public static GameObject Find(string name) => Engine.Scan(true).FirstOrDefault(go => go.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Scan(true).FirstOrDefault(go => go.tag == tag);

        internal override void DestroyNow()
        {
            if (activeInHierarchy)
                Deactivate();
            DestroyTree();
            if (transform.parentT is null)
                Engine.roots.Remove(this);
            else
                transform.parentT.children.Remove(transform);
        }

        /// <summary>OnDestroy for every awoken behaviour below, then everything is marked destroyed.</summary>
        void DestroyTree()
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyTree();
            foreach (Component c in components.ToArray())
                c.DestroyNow();
            destroyed = true;
        }
    }
}
