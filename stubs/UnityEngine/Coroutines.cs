// Stand-in for the Unity engine's coroutines and Invoke calls: Coroutine and the yield instructions
// (WaitForSeconds, WaitForSecondsRealtime, CustomYieldInstruction, AsyncOperation), run once a frame by the loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of the things a coroutine can wait on.</summary>
    public class YieldInstruction { }

    /// <summary>Waits the given seconds of scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Keeps a coroutine waiting while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    /// <summary>Waits the given seconds of unscaled time, counted from the first check.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float seconds;
        double until = -1;

        public WaitForSecondsRealtime(float time) { seconds = time; }

        public override bool keepWaiting
        {
            get
            {
                if (until < 0)
                    until = Time.unscaledNow + seconds;
                if (Time.unscaledNow < until - Scheduler.Epsilon)
                    return true;
                until = -1;
                return false;
            }
        }
    }

    /// <summary>A background operation (a scene load): progress, isDone, and a hold on activation.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int scene;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
    }

    /// <summary>The coroutines and Invoke calls of all behaviours.</summary>
    internal static class Scheduler
    {
        internal const double Epsilon = 1e-5;

        class Invocation
        {
            internal MonoBehaviour target;
            internal string method;
            internal double due;
            internal float rate;
        }

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        /// <summary>Runs the coroutine to its next yield and notes what it waits on.</summary>
        static void Resume(Coroutine c)
        {
            c.frame = Time.frameCount;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.LogException(e);
                more = false;
            }
            if (c.done)
                return;
            if (!more)
            {
                Stop(c);
                foreach (Coroutine waiting in coroutines.ToArray())
                    if (ReferenceEquals(waiting.wait, c) && !waiting.done)
                        Resume(waiting);
                return;
            }
            object y = c.routine.Current;
            if (y is CustomYieldInstruction custom)
                _ = custom.keepWaiting;
            else if (y is IEnumerator nested)
                y = Start(c.owner, nested);
            else if (y is WaitForSeconds w)
                c.until = Time.now + w.seconds;
            c.wait = y;
        }

        static bool Ready(Coroutine c)
        {
            if (c.frame >= Time.frameCount)
                return false;
            switch (c.wait)
            {
                case Coroutine inner: return inner.done;
                case WaitForSeconds _: return Time.now >= c.until - Epsilon;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                default: return true;
            }
        }

        static void Stop(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        /// <summary>The coroutine step of a frame.</summary>
        internal static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Ready(c))
                    Resume(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (ReferenceEquals(c.owner, owner))
                    Stop(c);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate) =>
            invocations.Add(new Invocation { target = target, method = method, due = Time.now + time, rate = rate });

        internal static void CancelInvoke(MonoBehaviour target) => invocations.RemoveAll(i => ReferenceEquals(i.target, target));

        /// <summary>The Invoke step of a frame: calls what is due; repeating ones come back after their rate.</summary>
        internal static void RunInvokes()
        {
            foreach (Invocation i in invocations.ToArray())
            {
                if (!invocations.Contains(i) || Time.now < i.due - Epsilon)
                    continue;
                if (i.rate > 0f)
                    i.due += i.rate;
                else
                    invocations.Remove(i);
                if (!Engine.Call(i.target, i.method))
                    Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        /// <summary>A destroyed behaviour's coroutines and Invoke calls end.</summary>
        internal static void Forget(MonoBehaviour mb)
        {
            StopAll(mb);
            CancelInvoke(mb);
        }

        internal static void Reset()
        {
            coroutines.Clear();
            invocations.Clear();
        }
    }
}
