// Stand-in for the Unity engine's animation components: nothing moves; Animator keeps the triggers set
// and Animation its play state.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An animation asset.</summary>
    public class AnimationClip : Object { }

    /// <summary>A state machine driven by triggers.</summary>
    public class Animator : Behaviour
    {
        /// <summary>Every trigger set, in order.</summary>
        public List<string> Triggers = new List<string>();

        public void SetTrigger(string name) => Triggers.Add(name);
    }

    /// <summary>Plays animation clips.</summary>
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        public void Stop() => isPlaying = false;
    }
}
