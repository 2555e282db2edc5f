/*
 * Shared parts of the screen fader. FaderTask groups one fade step's state, duration, post delay
 * and action data. FaderCoroutine steps a wrapped enumerator and catches any exception it throws,
 * then throws it again when Completed is read, so the code polling it sees the failure.
 * FaderFactoryBase lets each subclass get or add its fader component.
 */
using System;
using UnityEngine;
using System.Collections;


namespace ScreenFaderComponents
{
    public class FaderTask
    {
        public Enumerators.FadeState State;
        public float Time;
        public float PostDelay;
        public Actions.IAction action;
        public Actions.IParametrizedAction pAction;
        public object[] pActionParameters;
    }

    internal class FaderCoroutine
    {
        private bool completed;
        private Exception exception;

        /// <summary>
        /// Once an exception has been captured, every read of Completed throws it again, so a loop
        /// that polls Completed must handle it.
        /// </summary>
        public bool Completed
        {
            get
            {
                if (exception != null)
                {
                    throw exception;
                }

                return completed;
            }
        }

        public Coroutine coroutine;

        /// <summary>
        /// The enumerator is stepped by hand so MoveNext can sit inside try/catch; C# does not
        /// allow yield return inside a try that has a catch, so the yield comes after the block.
        /// </summary>
        public IEnumerator IntCoroutine(IEnumerator coroutine)
        {
            while (true)
            {

                try
                {
                    if (!coroutine.MoveNext())
                    {
                        completed = true;
                        yield break;
                    }
                }
                catch (Exception ex)
                {
                    exception = ex;
                    completed = true;
                    yield break;
                }

                yield return coroutine.Current;
            }
        }
    }

    /// <summary>
    /// Makes the fader component on the fader's object.
    /// </summary>
    public abstract class FaderFactoryBase
    {
        public abstract Fader CreateFader(GameObject go);

        /// <summary>
        /// Returns the object's fader of type T, adding one when it has none.
        /// </summary>
        protected T GetFader<T>(GameObject go) where T : Fader
        {
            // Unity's overloaded equality makes a missing component compare equal to null, so a
            // fader is added only when none is on the object.
            T fader = go.GetComponent<T>();
            if (fader == null)
            {
                fader = go.AddComponent<T>();
            }

            return fader;
        }
    }
}
