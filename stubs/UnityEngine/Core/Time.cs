// Stand-in for Unity's UnityEngine.Time (not the engine): the clock the stand-in's player loop
// (StandIn.Host.Step) advances each frame.
namespace UnityEngine
{
    public static class Time
    {
        static double realSeconds;
        static float scale = 1f;

        internal static float timeValue;
        internal static float deltaTimeValue;
        internal static float unscaledDeltaTimeValue;
        internal static int frameCountValue;
        internal static float fixedTimeValue;
        // True while FixedUpdate runs: time and deltaTime are then the fixed step's.
        internal static bool inFixedStep;

        public static float time { get { return inFixedStep ? fixedTimeValue : timeValue; } }

        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : deltaTimeValue; } }

        public static float unscaledDeltaTime { get { return unscaledDeltaTimeValue; } }

        public static int frameCount { get { return frameCountValue; } }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        // Real seconds since the program started: the frames' unscaled time, as the player paces them.
        public static float realtimeSinceStartup { get { return (float)realSeconds; } }

        internal static void Advance(float unscaledDelta)
        {
            frameCountValue++;
            realSeconds += unscaledDelta;
            unscaledDeltaTimeValue = unscaledDelta;
            deltaTimeValue = unscaledDelta * scale;
            timeValue += deltaTimeValue;
        }

        // Moves the fixed clock one step if it is behind the frame's time (at most a third of a second behind).
        internal static bool NextFixedStep()
        {
            if (timeValue - fixedTimeValue > 1f / 3f)
                fixedTimeValue = timeValue - 1f / 3f;
            if (fixedDeltaTime <= 0f || fixedTimeValue + fixedDeltaTime > timeValue)
                return false;
            fixedTimeValue += fixedDeltaTime;
            return true;
        }

        internal static void Reset()
        {
            scale = 1f;
            inFixedStep = false;
            timeValue = deltaTimeValue = unscaledDeltaTimeValue = fixedTimeValue = 0f;
            frameCountValue = 0;
            fixedDeltaTime = 0.02f;
        }
    }
}
