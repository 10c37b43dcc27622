// Stand-in for Unity's UnityEngine.RenderSettings (not the engine): scene fog and ambient light,
// held as set; nothing is drawn.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color fogColor { get; set; } = Color.gray;
        public static Color ambientLight { get; set; }
    }

    // Stand-in for Unity's UnityEngine.FogMode (not the engine).
    public enum FogMode
    {
        Linear = 1,
        Exponential = 2,
        ExponentialSquared = 3
    }
}
