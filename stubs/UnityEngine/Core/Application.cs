// Stand-in for Unity's UnityEngine.Application (not the engine): folders of this machine given by
// settings (DataPath, PersistentDataPath), level loading and quitting.
using System;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Application
    {
        static string BaseFolder { get { return Path.Combine(Environment.CurrentDirectory, "PlayerData"); } }

        public static string dataPath { get { return Settings.Get("DataPath", Path.Combine(BaseFolder, "Data")); } }

        // Created when missing, as the player does.
        public static string persistentDataPath
        {
            get
            {
                string path = Settings.Get("PersistentDataPath", Path.Combine(BaseFolder, "Persistent"));
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static string loadedLevelName { get { return Host.LoadedSceneName; } }

        // The level loads at the next frame (StandIn.Host.Step), as in the player.
        public static void LoadLevel(string name) { Host.RequestLoad(name); }

        public static void LoadLevel(int index) { Host.RequestLoad(Host.SceneName(index)); }

        public static AsyncOperation LoadLevelAsync(string levelName) { return Host.RequestLoad(levelName); }

        public static void Quit() { Host.RequestQuit(); }

        public static void OpenURL(string url) { Host.Log("Application.OpenURL: " + url); }
    }
}
