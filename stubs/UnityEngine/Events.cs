// Stand-in for the Unity engine's UnityEngine.Events: callbacks added at run time and invoked in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Listeners added in code run in the order they were added, from a copy of the list; unlike
    /// Unity, this stub keeps no persistent Inspector listeners.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners with no argument.</summary>
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] List<UnityAction> listeners;

        List<UnityAction> Listeners => listeners ?? (listeners = new List<UnityAction>());

        public void AddListener(UnityAction call) => Listeners.Add(call);
        public void RemoveListener(UnityAction call) => Listeners.Remove(call);
        public void RemoveAllListeners() => Listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in Listeners.ToArray())
                call();
        }
    }

    /// <summary>Listeners taking one argument.</summary>
    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] List<UnityAction<T0>> listeners;

        List<UnityAction<T0>> Listeners => listeners ?? (listeners = new List<UnityAction<T0>>());

        public void AddListener(UnityAction<T0> call) => Listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => Listeners.Remove(call);
        public void RemoveAllListeners() => Listeners.Clear();

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Listeners.ToArray())
                call(arg0);
        }
    }
}
