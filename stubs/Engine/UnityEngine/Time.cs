// Stand-in of the Unity engine: game time, advanced by a fixed step each frame of EngineHost.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        /// <summary>
        /// The game time too, so that runs repeat the same way.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return time; }
        }

        internal static void Advance(float step)
        {
            deltaTime = step;
            time += step;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = 0f;
            time = 0f;
            frameCount = 0;
        }
    }
}
