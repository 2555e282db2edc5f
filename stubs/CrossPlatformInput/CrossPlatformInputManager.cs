// Stand-in for Unity Standard Assets' cross-platform input (UnityStandardAssets.CrossPlatformInput): a button is
// down for the one frame after the host presses it in the engine stand-in.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>Virtual button state.</summary>
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name)
        {
            return Engine.IsPressed(name);
        }
    }
}
