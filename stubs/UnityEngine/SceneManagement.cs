// Stand-in for the Unity engine's SceneManager and Scene: the scenes the host registered in build order, loaded
// one at a time at the start of the next frame, or in the background through an AsyncOperation (a test may slow
// that down with LoadStep).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>A loaded scene.</summary>
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>Loads the registered scenes.</summary>
    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static int active = -1, pending = -1;

        /// <summary>How far a background load's progress climbs each frame.</summary>
        public static float LoadStep = 0.3f;

        public static Scene GetActiveScene() =>
            new Scene { name = active < 0 ? "" : scenes[active].name, buildIndex = active };

        /// <summary>Loads the scene at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            int index = IndexOf(sceneName);
            if (index >= 0)
                pending = index;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < scenes.Count)
                pending = sceneBuildIndex;
            else
                Debug.LogError("Scene with build index: " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
        }

        /// <summary>Progress climbs over a few frames to 0.9; the scene loads once activation is allowed.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int index = IndexOf(sceneName);
            if (index < 0)
                return null;
            AsyncOperation op = new AsyncOperation { scene = index };
            loading.Add(op);
            return op;
        }

        /// <summary>Only one scene is loaded at a time, and the last loaded scene cannot be unloaded.</summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Debug.LogError(active >= 0 && scenes[active].name == sceneName
                ? "Unloading the last loaded scene " + sceneName + ", is not supported."
                : "Scene to unload is invalid");
            return null;
        }

        static int IndexOf(string sceneName)
        {
            int index = scenes.FindIndex(s => s.name == sceneName);
            if (index < 0)
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return index;
        }

        /// <summary>The scene step at the start of a frame.</summary>
        internal static void Tick()
        {
            foreach (AsyncOperation op in loading.ToArray())
            {
                if (op.progress < 0.9f)
                    op.progress = Math.Min(0.9f, op.progress + LoadStep);
                else if (op.allowSceneActivation)
                {
                    loading.Remove(op);
                    Load(op.scene);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            if (pending >= 0)
            {
                int index = pending;
                pending = -1;
                Load(index);
            }
        }

        /// <summary>Destroys every root not kept across scenes, builds the scene, then wakes its objects.</summary>
        static void Load(int index)
        {
            foreach (GameObject root in Engine.roots.ToArray())
                if (!root.keep)
                    root.DestroyNow();
            active = index;
            Engine.hold++;
            try
            {
                scenes[index].build();
            }
            finally
            {
                Engine.hold--;
            }
            Console.WriteLine("Scene loaded: " + scenes[index].name);
            foreach (GameObject root in Engine.roots.ToArray())
                root.Activate();
        }

        internal static void Reset()
        {
            scenes.Clear();
            loading.Clear();
            active = pending = -1;
            LoadStep = 0.3f;
        }
    }
}
