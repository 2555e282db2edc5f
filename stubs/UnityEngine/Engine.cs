// Stand-in for the Unity engine's player loop, as the host drives it: a fresh launch (Reset), the scenes in build
// order, frames at 30 a second (Run, Step; a test may step one longer frame), pressed keys and buttons, trigger
// contacts and the quit request.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's driver of the engine stand-in.</summary>
    public static class Engine
    {
        public const int FramesPerSecond = 30;

        /// <summary>Root objects of the loaded scene and of those kept across scenes, in order.</summary>
        internal static readonly List<GameObject> roots = new List<GameObject>();
        /// <summary>Objects to destroy at the end of a frame, once their time has come.</summary>
        internal static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        /// <summary>Above zero while a scene is built or a clone made: lifecycle messages wait.</summary>
        internal static int hold;

        static HashSet<string> pressed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static HashSet<string> queued = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static bool QuitRequested { get; private set; }

        public static void RequestQuit() => QuitRequested = true;

        /// <summary>A fresh launch: no objects, scenes, time, coroutines or state of the other stand-ins.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots)
                Vanish(root);
            roots.Clear();
            doomed.Clear();
            hold = 0;
            pressed.Clear();
            queued.Clear();
            QuitRequested = false;
            Scheduler.Reset();
            SceneManager.Reset();
            Resources.Reset();
            Time.Reset();
            // Every stand-in with state of its own (Debug, PlayerPrefs, Application, the SDKs...) has a ResetState.
            foreach (Type type in typeof(Engine).Assembly.GetTypes())
                type.GetMethod("ResetState", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes)?.Invoke(null, null);
        }

        /// <summary>Marks the object, its components and children destroyed, with no messages (the old launch is gone).</summary>
        internal static void Vanish(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.transform.children)
                Vanish(child.gameObject);
        }

        /// <summary>Adds a scene in build order; build creates its objects.</summary>
        public static void RegisterScene(string name, Action build) => SceneManager.scenes.Add((name, build));

        public static void LoadFirstScene() => SceneManager.LoadScene(0);

        /// <summary>Runs frames for that many seconds (at least one), until a quit is requested.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds * FramesPerSecond));
            for (int i = 0; i < frames && !QuitRequested; i++)
                Step();
        }

        /// <summary>One frame (of that many seconds): scene load, Starts, Updates, coroutines, Invokes, OnGUIs, destroys.</summary>
        public static void Step(float frame = 1f / FramesPerSecond)
        {
            Time.Advance(frame);
            (pressed, queued) = (queued, pressed);
            queued.Clear();
            SceneManager.Tick();
            List<Behaviour> live = Live();
            foreach (Behaviour b in live)
                if (!b.started && b.enabledCalled && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (Behaviour b in live)
                if (b.started && b.enabledCalled && !b.destroyed)
                    Call(b, "Update");
            Scheduler.RunCoroutines();
            Scheduler.RunInvokes();
            GUI.BeginFrame();
            foreach (Behaviour b in Live())
                if (b.enabledCalled && !b.destroyed)
                    Call(b, "OnGUI");
            foreach (var d in doomed.ToArray())
                if (Time.now >= d.due - Scheduler.Epsilon)
                {
                    doomed.Remove(d);
                    if (!d.obj.destroyed)
                        d.obj.DestroyNow();
                }
        }

        /// <summary>The button or key (KeyCode name) counts as pressed during the next frame.</summary>
        public static void Press(string buttonOrKey) => queued.Add(buttonOrKey);

        public static bool IsPressed(string name) => pressed.Contains(name);

        public static void TriggerEnter(GameObject target, Collider other) => Trigger(target, "OnTriggerEnter", other);

        public static void TriggerExit(GameObject target, Collider other) => Trigger(target, "OnTriggerExit", other);

        /// <summary>As the engine does, trigger messages also reach disabled scripts of an active object.</summary>
        static void Trigger(GameObject target, string message, Collider other)
        {
            if (target.activeInHierarchy)
                foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
                    Call(mb, message, other);
        }

        /// <summary>Any object of the loaded scenes with that name, active or not.</summary>
        public static GameObject FindAny(string name) => Scan(false).FirstOrDefault(go => go.name == name);

        /// <summary>The objects of the loaded scenes, depth first.</summary>
        internal static List<GameObject> Scan(bool activeOnly)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject root in roots)
                Collect(root);
            return found;

            void Collect(GameObject go)
            {
                if (activeOnly && !go.activeSelf)
                    return;
                found.Add(go);
                foreach (Transform child in go.transform.children)
                    Collect(child.gameObject);
            }
        }

        static List<Behaviour> Live() => Scan(true).SelectMany(go => go.components.OfType<Behaviour>()).ToList();

        /// <summary>A script's method by name at any access level, taking args parameters (else none or one).</summary>
        internal static MethodInfo Method(Type type, string name, int args)
        {
            if (!methods.TryGetValue((type, name, args), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                {
                    var named = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
                    found = named.FirstOrDefault(m => m.GetParameters().Length == args) ?? named.FirstOrDefault();
                }
                methods[(type, name, args)] = found;
            }
            return found;
        }

        /// <summary>Calls the message on the behaviour if it has it; an exception is logged, as the engine does.
        /// A method that returns IEnumerator runs as a coroutine.</summary>
        internal static bool Call(Behaviour target, string name, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), name, args.Length);
            if (m == null)
                return false;
            int count = m.GetParameters().Length;
            try
            {
                object result = m.Invoke(target, count == args.Length ? args : new object[count]);
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            return true;
        }

        /// <summary>Logs an exception that a script threw, with the script's part of the stack.</summary>
        internal static void LogException(Exception e) =>
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n",
                (e.StackTrace ?? "").Split('\n').TakeWhile(line => !line.Contains(" System.Reflection."))));
    }
}
