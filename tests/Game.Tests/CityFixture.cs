// The one logged-in game of a test run (the game keeps its state in statics): the Player builds the
// first scene in-process against the GameServer stand-in, logs in as a user does and waits for the
// city. Job tests join the collection "City" and act from there with the Player's script steps
// (Player.Script), leaving the city as they found it (their panels closed).
using System;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

public class CityFixture : IDisposable
{
    public readonly string Persistent = Path.Combine(Path.GetTempPath(), "CityFixture-" + Guid.NewGuid().ToString("N"));

    public CityFixture()
    {
        // The GameServer's port: STANDIN_SERVERPORT where several test runs share the machine. The
        // frames run five times faster than real time (the game's network replies still come in time).
        // The server's clock starts at 14:00, whatever the time of day: the siege's and the mystery
        // shop's hours come only when a test moves the clock into them.
        Player.Program.Build("--persistent", Persistent, "--port", Environment.GetEnvironmentVariable("STANDIN_SERVERPORT") ?? "9540", "--speed", "5", "--clock", "14:00");
        for (int i = 0; i < 20 && !Player.Program.InCity(); i++)
            Player.Program.Run(30, 0);
        // The login unpacked the app's files and went through the loading scene into the city's map.
        if (!File.Exists(Path.Combine(Persistent, "Version/Config/Config.zip")) || Host.LoadedSceneName != "1" || !Player.Program.InCity())
            throw new InvalidOperationException("the Player did not log into the city");
    }

    public void Dispose()
    {
        Player.Program.Stop();
        Host.Reset();
        Settings.Values.Clear();
        if (Directory.Exists(Persistent))
            Directory.Delete(Persistent, true);
    }

    // The STEPS run with the player's gold spent elsewhere (the GameServer stand-in's test call); the
    // gold is given back.
    public static void WithoutTheGold(params string[] steps)
    {
        int gold = CData.playerInfo.nEMoney;
        Assert.True(GameServer.GameSession.ChangeGoldElsewhere(-gold));
        try
        {
            for (int i = 0; i < 20 && CData.playerInfo.nEMoney != 0; i++)
                Player.Script.Frames(5);
            Assert.True(Player.Script.Run(steps));
        }
        finally
        {
            Assert.True(GameServer.GameSession.ChangeGoldElsewhere(gold));
            for (int i = 0; i < 20 && CData.playerInfo.nEMoney != gold; i++)
                Player.Script.Frames(5);
        }
        Assert.Equal(gold, CData.playerInfo.nEMoney);
    }

    // Lets frames pass until DONE holds (bounded: some seconds), e.g. a server event its clock's tick brings.
    public static void Until(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
            Player.Script.Frames(10);
    }

    // Once the server has set the level back up: waits until the client holds LEVEL with function
    // FUN open, closing the level-up and fun-open windows the rise brings up.
    public static void LevelWindowsClosed(int level, int fun)
    {
        for (int i = 0; i < 100 && !(CData.playerInfo.nLev == level && CData.playerInfo.IsFunOpen(fun) && !LevelWindowShown()); i++)
        {
            Player.Script.Frames(5);
            if (CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.PlayerLevelUpPanel))
                Player.Script.Tap("PlayerLevelUpPanel(Clone)/sprMask");
            if (CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FunOpenPanel))
                Player.Script.Tap("FunOpenPanel(Clone)/sprMask/sprMask");
        }
        Assert.False(LevelWindowShown());
        Assert.True(CData.playerInfo.IsFunOpen(fun));
    }

    // A fight a tap began: its HUD comes up, it ends won, and its result is tapped away.
    public static void WinTheFight()
    {
        bool fighting = false;
        for (int i = 0; i < 4 && !fighting; i++)
            fighting = Player.Script.Wait("FightHUDMainPanel");
        Assert.True(fighting);
        for (int i = 0; i < 40 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
            Player.Script.Frames(30);
        Assert.NotNull(Player.Script.Show("FightResultPanel(Clone)/SubPanel/Win"));
        for (int i = 0; i < 5 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
        {
            Player.Script.Frames(Player.Script.SettleFrames * 3);
            Player.Script.Tap("FightResultPanel(Clone)/BGPanel/maskPanel/mask");
        }
        DropTheWonPrizes();
    }

    // A won fight's prizes (1021) stay queued in the game until the next fight starts (FightResultPanel
    // reads them for its result and clears them as a fight starts); the shared game's next test must
    // find none queued, so a test that won one drops them once the result is left.
    public static void DropTheWonPrizes()
    {
        CGlobalData.ClearAwardPrize();
    }

    // Of the rows ROWS[0], ROWS[1] ... (a list's rows of one name), the path of the first that shows
    // TEXT, as a user reads down the list; null when none does.
    public static string RowWith(string rows, string text)
    {
        for (int n = 0; Player.Script.Find(rows + "[" + n + "]") != null; n++)
            if (Player.Script.Show(rows + "[" + n + "]").Contains(text))
                return rows + "[" + n + "]";
        return null;
    }

    static bool LevelWindowShown()
    {
        return CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.PlayerLevelUpPanel)
            || CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FunOpenPanel);
    }
}

[CollectionDefinition("City")]
public class CityCollection : ICollectionFixture<CityFixture>
{
}
