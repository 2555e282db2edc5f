// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: parts of a GameObject, the lifecycle
// messages (found by name at any access level), coroutines and Invoke calls.
using System.Collections;

namespace UnityEngine
{
    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public void SendMessage(string methodName) => owner.SendMessage(methodName);

        internal override void DestroyNow()
        {
            owner.components.Remove(this);
            base.DestroyNow();
        }
    }

    /// <summary>A component that can be enabled and disabled; gets the lifecycle messages.</summary>
    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool awoken, enabledCalled, started;

        /// <summary>A change calls OnEnable or OnDisable while the object is active.</summary>
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (value && awoken)
                    Wake();
                else if (!value)
                    Sleep();
            }
        }

        /// <summary>Awake on the first activation, then OnEnable when enabled.</summary>
        internal void Wake()
        {
            if (Engine.hold > 0 || destroyed || !owner.activeInHierarchy)
                return;
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            if (m_Enabled && !enabledCalled && !destroyed && owner.activeInHierarchy)
            {
                enabledCalled = true;
                Engine.Call(this, "OnEnable");
            }
        }

        internal void Sleep()
        {
            if (!enabledCalled)
                return;
            enabledCalled = false;
            Engine.Call(this, "OnDisable");
        }

        internal override void DestroyNow()
        {
            Sleep();
            if (awoken)
                Engine.Call(this, "OnDestroy");
            if (this is MonoBehaviour mb)
                Scheduler.Forget(mb);
            base.DestroyNow();
        }
    }

    /// <summary>Base of the game's scripts.</summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine now up to its first yield, then once a frame as its yields allow.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Scheduler.Start(this, routine);
        public void StopAllCoroutines() => Scheduler.StopAll(this);

        /// <summary>Calls the method by name after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Scheduler.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Scheduler.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Scheduler.CancelInvoke(this);

        public static void print(object message) => Debug.Log(message);
    }
}
