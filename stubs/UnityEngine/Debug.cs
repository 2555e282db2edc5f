// Stand-in for the Unity engine's Debug: log calls print to standard output and are kept in Debug.Lines.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Prints log messages and keeps every printed line.</summary>
    public static class Debug
    {
        /// <summary>Every line logged since the last ResetState, as printed.</summary>
        public static List<string> Lines = new List<string>();

        public static void Log(object message) => Write(message == null ? "Null" : message.ToString());
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);

        static void Write(string line)
        {
            Lines.Add(line);
            Console.WriteLine(line);
        }

        public static void ResetState() => Lines.Clear();
    }
}
