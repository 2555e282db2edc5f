// Stand-in for the Unity engine's touch input: the host sets the touches on the screen with
// Input.SetTouches; they stay until it sets others. (Keys are read through Engine.IsPressed by the
// input stand-ins; the game calls no key reads on Input itself.)
namespace UnityEngine
{
    /// <summary>The stage of a touch.</summary>
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    /// <summary>One finger on the screen.</summary>
    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    /// <summary>Keyboard keys the game names.</summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    /// <summary>The touches on the screen.</summary>
    public static class Input
    {
        static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        /// <summary>For the host: the touches on the screen from now on (none to lift every finger).</summary>
        public static void SetTouches(params Touch[] current) => touches = current;

        public static void ResetState() => touches = new Touch[0];
    }
}
