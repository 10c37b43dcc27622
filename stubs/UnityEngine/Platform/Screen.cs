// Stand-in for Unity's UnityEngine.Screen (not the engine): the screen size comes from the
// settings "ScreenWidth" and "ScreenHeight" (1280 x 720 unless set); the sleep timeout is held.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return int.Parse(Settings.Get("ScreenWidth", "1280")); }
        }

        public static int height
        {
            get { return int.Parse(Settings.Get("ScreenHeight", "720")); }
        }

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    // Stand-in for Unity's UnityEngine.SleepTimeout (not the engine).
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
