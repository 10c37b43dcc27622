// Account, settings and common screens, from the city as a user reaches them (issue: account and settings).
using Player;
using Xunit;

[Collection("City")]
public class AccountTests
{
    const string Option = "PlayerOptionPanel(Clone)/MainPage/";

    static void OpenSettings()
    {
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/Buttons/btnPlayer"));
        Assert.True(Script.Wait("PlayerOptionPanel"));
    }

    static void CloseSettings()
    {
        Assert.True(Script.Tap(Option + "BtnClose"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // The profile: name, level, no guild, and the exp toward the next level from level_up.csv (12000 of 30000).
    [Fact]
    public void SeeMyProfileAndExp()
    {
        OpenSettings();
        string shown = Script.Show(Option + "PlayerInfo");
        Assert.Contains("LabelPlayerName: StandIn", shown);
        Assert.Contains("LabelPlayerCorp: None", shown);
        Assert.Contains("EXPBar/txtEXP: 40%", shown);
        CloseSettings();
    }

    // The HUD's coin and stamina details: the coins the player holds; the stamina page with its buys
    // (the server's count of buys used); a tap elsewhere closes the tip.
    [Fact]
    public void CheckCoinAndStaminaDetails()
    {
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/Tips/tipMoney"));
        Assert.Contains("Coins: [ffd97d]" + CData.playerInfo.nMoney + "[-]", Script.Show("SimpleTipsPanel(Clone)"));
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/Tips/tipStrength"));
        Assert.Contains("Stamina [a2ff00]" + CData.playerInfo.nStrength + "[-]", Script.Show("SimpleTipsPanel(Clone)"));
        OpenSettings();
        Assert.Null(UnityEngine.GameObject.Find("SimpleTipsPanel(Clone)"));
        CloseSettings();
    }

    // Every 15 s the client's heartbeat (1011 act 2) brings the server's time back; the game's clock
    // keeps to it.
    [Fact]
    public void HeartbeatKeepsTheClockOnServerTime()
    {
        int before = CData.playerInfo.nServerTime;
        for (int i = 0; i < 20 && CData.playerInfo.nServerTime == before; i++)
            Script.Frames(30);
        Assert.NotEqual(before, CData.playerInfo.nServerTime);
        int now = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
        Assert.InRange(Utils.GetServerTimeStamp(), now - 2, now + 2);
    }

    // A good code gives its coins once and clears the input; again, the game's own "already used" tip.
    [Fact]
    public void RedeemAGiftCodeOnce()
    {
        OpenSettings();
        int money = CData.playerInfo.nMoney;
        Assert.True(Script.Type(Option + "GifeExchange/Input", "STANDIN2026"));
        Assert.True(Script.Tap(Option + "GifeExchange/btnExchange"));
        Script.Frames(10);
        Assert.Equal(money + 1000, CData.playerInfo.nMoney);
        Assert.Equal("", UnityEngine.GameObject.Find(Option + "GifeExchange/Input").GetComponent<UIInput>().value);
        Assert.True(Script.Type(Option + "GifeExchange/Input", "STANDIN2026"));
        Assert.True(Script.Tap(Option + "GifeExchange/btnExchange"));
        Assert.Contains("already used", Script.Show("TipPanel(Clone)"));
        Assert.True(Script.Type(Option + "GifeExchange/Input", "NOSUCHCODE"));
        Assert.True(Script.Tap(Option + "GifeExchange/btnExchange"));
        Assert.Contains("does not exist", Script.Show("TipPanel(Clone)"));
        Assert.Equal(money + 1000, CData.playerInfo.nMoney);
        CloseSettings();
    }

    // Sound off and back on: the check mark follows the sound manager, and the account's setting is kept
    // for the next session; the graphics buttons swap their sprites for the quality chosen.
    [Fact]
    public void TurnSoundOffAndOnChooseGraphicsQuality()
    {
        OpenSettings();
        bool sound = CSoundManager.singleton.sound;
        Assert.True(Script.Tap(Option + "SoundOption/btnSound"));
        Assert.Equal(!sound, CSoundManager.singleton.sound);
        Assert.Equal(!sound, UnityEngine.GameObject.Find(Option + "SoundOption/btnSound/Sprite") != null);
        Assert.True(Script.Tap(Option + "SoundOption/btnSound"));
        Assert.Equal(sound, CSoundManager.singleton.sound);

        Assert.True(Script.Tap(Option + "GraphicsOption/BtnGraphicsNormal"));
        Assert.Contains("BtnGraphicsNormal: sprite xz1", Script.Show(Option + "GraphicsOption"));
        Assert.True(Script.Tap(Option + "GraphicsOption/BtnGraphicsHight"));
        Assert.Contains("BtnGraphicsHight: sprite xz1", Script.Show(Option + "GraphicsOption"));
        CloseSettings();
    }

    // The back key opens the exit panel; a second press hides it again (its OK quits the game, ending
    // the process, as the Player's script shows).
    [Fact]
    public void BackKeyOpensAndHidesTheExitPanel()
    {
        Script.Back();
        Assert.True(Script.Wait("ExitGamePanel"));
        Script.Back();
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.ExitGamePanel));
    }

    // The link drops: the reconnect panel shows; its button (5 s after the drop, as the panel asks) logs
    // in again (type 5) and the city comes back.
    [Fact]
    public void ReconnectAfterTheLinkDrops()
    {
        Assert.True(Script.Run(new[] { "drop", "wait ReConnectServerPanel", "frames 160", "tap ReConnectServerPanel(Clone)/BtnReconnect" }));
        for (int i = 0; i < 10 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.ReConnectServerPanel); i++)
            Script.Frames(30);
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.ReConnectServerPanel));
        Assert.False(CData.playerInfo.CheckDisconnectServer());
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // Log out from the settings (the base platform logs out at once), sign in on the login screen as
    // another account and reach the city as it; then back as the first account.
    [Fact]
    public void LogOutAndSignInAsAnotherAccount()
    {
        SignIn("second");
        Assert.Equal(10002, CData.playerInfo.nAccountID);
        Assert.Contains("PlayerName: Second", Script.Show("MainHUDMainPanel(Clone)/TopContainer"));
        SignIn("test");
        Assert.Equal(10001, CData.playerInfo.nAccountID);
    }

    static void SignIn(string account)
    {
        OpenSettings();
        Assert.True(Script.Run(new[]
        {
            "tap " + Option + "PlayerIDInfo/BtnGrid/btnQuit",
            "frames 60",
            "tap UserLoginPanel/MainPanel/TopRightWidget/BtnChangeUser",
            "type UserLoginPanel/AccountPanel/Input/UserNameInput " + account,
            "tap UserLoginPanel/AccountPanel/BtnLogin",
            "frames 60",
            "tap UserLoginPanel/MainPanel/BottomWidget/BtnLogin",
        }));
        for (int i = 0; i < 10 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.MainHUDPanel); i++)
            Script.Frames(30);
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }
}
