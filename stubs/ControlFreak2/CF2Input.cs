// Stand-in for Control Freak 2's input front end (ControlFreak2.CF2Input): keys and buttons read the
// engine stand-in's presses, so one is down for the one frame after the host presses it.
using UnityEngine;

namespace ControlFreak2
{
    /// <summary>Keyboard and virtual button state.</summary>
    public static class CF2Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.IsPressed(key.ToString());
        }

        public static bool GetButtonDown(string buttonName)
        {
            return Engine.IsPressed(buttonName);
        }
    }
}
