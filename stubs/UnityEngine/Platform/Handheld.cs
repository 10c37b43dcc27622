// Stand-in for Unity's UnityEngine.Handheld (not the engine): there is no movie player here,
// so a full-screen movie ends at once (as when the player cancels it).
namespace UnityEngine
{
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("Movie not played (no movie player): " + path);
            return false;
        }
    }

    // Stand-in for Unity's UnityEngine.FullScreenMovieControlMode (not the engine).
    public enum FullScreenMovieControlMode
    {
        Full = 0,
        Minimal = 1,
        CancelOnInput = 2,
        Hidden = 3
    }
}
