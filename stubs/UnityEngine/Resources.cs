// Stand-in for the Unity engine's Resources: assets read from Resources/<path>.json in the output. A JSON with
// "type" is a settings asset (a ScriptableObject); one with "name" and "components" is a prefab (a template).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>Loads the assets the project ships.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The asset at path (without extension), the same object each time; null when missing.</summary>
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object asset))
                return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
                return null;
            string text = File.ReadAllText(file);
            JObject json = JObject.Parse(text);
            if (json["type"] != null)
            {
                asset = ScriptableObject.CreateInstance(Serialization.FindType((string)json["type"]));
                JsonUtility.FromJsonOverwrite(text, asset);
                asset.name = Path.GetFileName(path);
            }
            else if (json["components"] != null)
                asset = Serialization.LoadPrefab(json);
            else
                return null;
            return loaded[path] = asset;
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { progress = 1f, isDone = true };

        /// <summary>A fresh launch: the loaded assets are gone.</summary>
        internal static void Reset()
        {
            foreach (Object asset in loaded.Values)
                if (asset is GameObject go)
                    Engine.Vanish(go);
                else
                    asset.destroyed = true;
            loaded.Clear();
        }
    }
}
