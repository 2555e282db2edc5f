// Stand-in for the Unity engine's Time: simulated time advanced by the frame loop (Engine.Step), scaled by timeScale.
namespace UnityEngine
{
    /// <summary>Frame time, scaled and unscaled.</summary>
    public static class Time
    {
        internal static double now, unscaledNow;

        /// <summary>Scaled seconds since the launch, at the start of this frame.</summary>
        public static float time => (float)now;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            unscaledNow += unscaledDeltaTime;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = unscaledNow = 0;
            deltaTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
