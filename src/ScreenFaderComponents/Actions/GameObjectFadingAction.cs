using System.Collections;
using ScreenFaderComponents.Enumerators;
using UnityEngine;

namespace ScreenFaderComponents.Actions
{
    /// <summary>
    /// Fades an object: Apply gets values from 0 to 1 for In, or 1 to 0 for Out, over time seconds
    /// of unscaled time, ending on the final value.
    /// </summary>
    public abstract class GameObjectFadingAction : IAction
    {
        protected FadeDirection direction;
        protected float time;

        public IEnumerator Execute()
        {
            float from = direction == FadeDirection.In ? 0f : 1f;
            for (float elapsed = 0f; elapsed < time; elapsed += Time.unscaledDeltaTime)
            {
                Apply(Mathf.Lerp(from, 1f - from, elapsed / time));
                yield return null;
            }
            Apply(1f - from);
        }

        protected abstract void Apply(float value);
    }
}
