// Stand-in for the Unity engine's Application, RuntimePlatform and SystemInfo: the project's settings are
// read from ProjectSettings/ProjectSettings.json beside the build output; the game runs as on Android
// (IPhonePlayer is named only for the game's iOS store links).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>The platforms the game names.</summary>
    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    /// <summary>The running application: its settings, data folder, links and quitting.</summary>
    public static class Application
    {
        static JObject settings;
        static string dataPath;

        /// <summary>Every URL opened since the last ResetState.</summary>
        public static List<string> OpenedURLs = new List<string>();

        public static string identifier => Setting("applicationIdentifier");
        public static string version => Setting("bundleVersion");
        public static string productName => Setting("productName");
        public static string companyName => Setting("companyName");
        public static RuntimePlatform platform => RuntimePlatform.Android;

        /// <summary>The folder kept between launches; it exists once asked for.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                    ".config", "unity3d", companyName, productName);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Points persistentDataPath elsewhere (host and tests); null gives the default back.</summary>
        public static void SetPersistentDataPath(string path) => dataPath = path;

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit() => Engine.RequestQuit();

        static string Setting(string key)
        {
            if (settings == null)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "ProjectSettings.json");
                settings = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
            }
            return (string)settings[key] ?? "";
        }

        /// <summary>As at launch: settings read again, no URLs opened. The data folder stays where the host put it.</summary>
        public static void ResetState()
        {
            settings = null;
            OpenedURLs.Clear();
        }
    }

    /// <summary>The device the game runs on.</summary>
    public static class SystemInfo
    {
        const string DefaultModel = "Android Phone";

        /// <summary>The device's model name; settable so a host can play on an Amazon device.</summary>
        public static string deviceModel { get; set; } = DefaultModel;

        public static void ResetState() => deviceModel = DefaultModel;
    }
}
