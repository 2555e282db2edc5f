// Stand-in for the Unity engine's ScriptableObject: a data object outside any scene (settings assets).
using System;

namespace UnityEngine
{
    /// <summary>Base of the game's settings assets.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
}
