// Tests of the Player (stubs/Player, a stand-in for the Unity player, not the engine): the first
// scene, started in-process, unpacks the app's files and brings up the login panel; logged in on
// the account field against the GameServer stand-in, it reaches the city.
// One run per process: LoginScene keeps static "created" flags. It never quits (CGameApp's
// OnApplicationQuit kills the process).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class PlayerTests
{
    // Active and at the origin (CUIManager parks a loaded panel it hides far off).
    static bool Shown(string panel)
    {
        GameObject go = GameObject.Find(panel + "(Clone)");
        return go != null && go.transform.localPosition == Vector3.zero;
    }

    [Fact]
    public void FirstSceneUnpacksShowsLoginPanelAndLogsIntoTheCity()
    {
        string persistent = Path.Combine(Path.GetTempPath(), "PlayerTests-" + Guid.NewGuid().ToString("N"));
        try
        {
            Player.Program.Build("--persistent", persistent, "--port", "9540");
            Player.Program.Run(90, 0);
            Assert.NotNull(GameObject.Find("UserLoginPanel"));
            Assert.True(File.Exists(Path.Combine(persistent, "Version/Config/Config.zip")));
            for (int i = 0; i < 10 && !(Shown("MainHUDMainPanel") && Shown("RoleAvatarPanel")); i++)
                Player.Program.Run(30, 0);
            Assert.Equal("1", Host.LoadedSceneName);
            Assert.True(Shown("MainHUDMainPanel") && Shown("RoleAvatarPanel"));
        }
        finally
        {
            Player.Program.Stop();
            Host.Reset();
            Settings.Values.Clear();
            if (Directory.Exists(persistent))
                Directory.Delete(persistent, true);
        }
    }
}
