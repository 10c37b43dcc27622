// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager (not the engine): scene loads
// through the stand-in's player loop, as Application.LoadLevel.
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return Host.RequestLoad(sceneName); }
    }
}
