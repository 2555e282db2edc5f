// Stand-in for the Unity engine's animation components: nothing moves; Animator keeps the triggers set and
// raises at once the animation events of the clip a trigger starts (as the prefab lists them), and Animation
// keeps its play state.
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

        /// <summary>The animation events of the clips: the method sent to this object when a trigger starts its clip.</summary>
        public List<TriggerEvent> Events = new List<TriggerEvent>();

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
            foreach (TriggerEvent e in Events.ToArray())
                if (e.trigger == name)
                    gameObject.SendMessage(e.functionName);
        }

        /// <summary>An animation event of the clip that a trigger starts.</summary>
        [System.Serializable]
        public class TriggerEvent
        {
            public string trigger;
            public string functionName;
        }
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
