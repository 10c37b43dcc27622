// Account, settings and common screens, from the city as a user reaches them.
using System.Linq;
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

    // A player short of gold (the second account at 10 gold, its arena cooldown running: both set
    // on its server record before it signs in) asks to clear the cooldown: the dialog's OK opens
    // the pay prompt instead; then back as the first account.
    [Fact]
    public void ClearingACooldownShortOfGoldAsksForAPayment()
    {
        GameServer.Player second = Player.Program.Server.Account("second");
        int gold = second.Emoney;
        second.Emoney = 10;
        second.ArenaCDEnd = GameServer.Player.UnixNow() + 600;
        SignIn("second");
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnStory", "wait GameActivePanel", "frames 35",
            "tap GameActivePanel(Clone)/MainPanel/ScrollView/ActiveCell3002", "wait ArenaPanel",
            "tap ArenaPanel(Clone)/MainPanel/Btns/ChallengingCool/BtnClear", "wait CommonClearCDTimePanel",
            "tap CommonClearCDTimePanel(Clone)/PanelMain/btnOK", "wait PayPanel", "tap PayPanel(Clone)/PanelMain/btnCancel" }));
        Assert.Equal(10, CData.playerInfo.nEMoney);
        for (int i = 0; i < 4 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.MainHUDPanel); i++)
            Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "frames 35" }));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        second.Emoney = gold;
        second.ArenaCDEnd = 0;
        SignIn("test");
        Assert.Equal(10001, CData.playerInfo.nAccountID);
    }

    // A payment made while the top-up shop is open (the test's call, as the payment SDK would
    // answer): the scrolling tips window (TextTipsPanel 1521) tells the gold now held
    // (recharge_buy_emoney); its line goes after about 2.5 s.
    [Fact]
    public void APaymentScrollsItsTip()
    {
        const string Tips = "TextTipsPanel(Clone)";
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/EMoney/BtnAdd", "wait RechangePanel" }));
        Assert.True(GameServer.GameSession.CompletePayment(1));
        Assert.True(Script.Wait("TextTipsPanel"));
        Script.Frames(5);
        Assert.Contains("textCell(Clone): You now have " + CData.playerInfo.nEMoney + " gold.", Script.Show(Tips));
        for (int i = 0; i < 20 && (Script.Show(Tips) ?? "").Contains("textCell(Clone)"); i++)
            Script.Frames(30);
        Assert.DoesNotContain("textCell(Clone)", Script.Show(Tips) ?? "");
        Assert.True(Script.Run(new[] { "tap RechangePanel(Clone)/PanelMain/btnClose", "wait MainHUDMainPanel" }));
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
        // The server's clock (the shared game's starts at 14:00), not this machine's.
        int now = GameServer.Player.UnixNow();
        Assert.InRange(Utils.GetServerTimeStamp(), now - 2, now + 2);
    }

    // A good code gives its pack's coins and gold once (the award window shows them) and clears the
    // input; again, the game's own "already used" tip; an empty code is not sent.
    [Fact]
    public void RedeemAGiftCodeOnce()
    {
        OpenSettings();
        int money = CData.playerInfo.nMoney;
        Assert.True(Script.Type(Option + "GifeExchange/Input", "STANDIN2026"));
        Assert.True(Script.Run(new[] { "tap " + Option + "GifeExchange/btnExchange", "wait CommonAwardPanel" }));
        Assert.Contains("1000", Script.Show("CommonAwardPanel(Clone)/AwardPanel"));
        Script.Frames(Script.SettleFrames);
        Assert.True(Script.Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask"));
        Script.Frames(10);
        Assert.Null(Script.Show("CommonAwardPanel(Clone)"));
        Assert.Equal(money + 1000, CData.playerInfo.nMoney);
        Assert.Equal("", UnityEngine.GameObject.Find(Option + "GifeExchange/Input").GetComponent<UIInput>().value);
        Assert.True(Script.Type(Option + "GifeExchange/Input", "STANDIN2026"));
        Assert.True(Script.Tap(Option + "GifeExchange/btnExchange"));
        Assert.Contains("already used", Script.Show("TipPanel(Clone)"));
        // an empty code is not sent (the server would answer "does not exist")
        Assert.True(Script.Type(Option + "GifeExchange/Input", ""));
        Assert.True(Script.Tap(Option + "GifeExchange/btnExchange"));
        Script.Frames(10);
        Assert.Contains("already used", TipPanel.s_strTipPanelTip);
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

    // Sound effects off: the settings' timer writes the account's choice to Setting.ltr; the next
    // session's start (its sound manager on by default, a new CLocalDataManager loading the file)
    // takes it back; then on again, written again.
    [Fact]
    public void SettingsAreKeptForTheNextSession()
    {
        string file = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "Setting.ltr");
        OpenSettings();
        Assert.True(CSoundManager.singleton.soundEffect);
        Assert.True(Script.Tap(Option + "SoundOption/btnSoundEffect"));
        for (int i = 0; i < 40 && !System.IO.File.ReadAllText(file).Contains("SoundEffect:0"); i++)
            Script.Frames(30);
        CSoundManager.singleton.soundEffect = true;
        new CLocalDataManager().LoadSetting();
        Assert.False(CSoundManager.singleton.soundEffect);
        Assert.True(Script.Tap(Option + "SoundOption/btnSoundEffect"));
        for (int i = 0; i < 40 && System.IO.File.ReadAllText(file).Contains("SoundEffect:0"); i++)
            Script.Frames(30);
        Assert.DoesNotContain("SoundEffect:0", System.IO.File.ReadAllText(file));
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
    // in again (type 5) and the city comes back; a second drop is left to the panel's own retry.
    [Fact]
    public void ReconnectAfterTheLinkDrops()
    {
        Assert.True(Script.Run(new[] { "drop", "wait ReConnectServerPanel", "frames 160", "tap ReConnectServerPanel(Clone)/BtnReconnect" }));
        for (int i = 0; i < 10 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.ReConnectServerPanel); i++)
            Script.Frames(30);
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.ReConnectServerPanel));
        Assert.False(CData.playerInfo.CheckDisconnectServer());
        Assert.True(Script.Wait("MainHUDMainPanel"));
        // dropped again and left alone: the panel logs in again by itself when its 30 s count ends
        Assert.True(Script.Run(new[] { "drop", "wait ReConnectServerPanel" }));
        for (int i = 0; i < 60 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.ReConnectServerPanel); i++)
            Script.Frames(30);
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.ReConnectServerPanel));
        Assert.False(CData.playerInfo.CheckDisconnectServer());
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // The link drops and stays down (the server cuts every login again): the panel's own two tries
    // fail and it says so; the link back, its button logs in again and the city comes back.
    [Fact]
    public void TheReconnectPanelStopsTryingAfterTwoFailures()
    {
        const string Panel = "ReConnectServerPanel(Clone)";
        Player.Program.Server.RefuseReconnect = true;
        Assert.True(Script.Run(new[] { "drop", "wait ReConnectServerPanel" }));
        string shown = "";
        for (int i = 0; i < 120 && !shown.Contains("could not be made again"); i++)
        {
            Script.Frames(30);
            shown = Script.Show(Panel) ?? "";
        }
        Assert.Contains("The link could not be made again. Try again with the button.", shown);
        Player.Program.Server.RefuseReconnect = false;
        Assert.True(Script.Tap(Panel + "/BtnReconnect"));
        for (int i = 0; i < 10 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.ReConnectServerPanel); i++)
            Script.Frames(30);
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.ReConnectServerPanel));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // Heartbeats the server leaves unanswered: at the third the client drops the link itself and the
    // reconnect panel shows; answered again, its button logs in again and the city comes back.
    [Fact]
    public void UnansweredHeartbeatsDropTheLink()
    {
        Player.Program.Server.HoldHeartbeats = true;
        AwaitPanel((int)enUIPanelID.ReConnectServerPanel, 60);
        Player.Program.Server.HoldHeartbeats = false;
        Assert.True(Script.Run(new[] { "frames 160", "tap ReConnectServerPanel(Clone)/BtnReconnect" }));
        for (int i = 0; i < 10 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.ReConnectServerPanel); i++)
            Script.Frames(30);
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.ReConnectServerPanel));
        Assert.False(CData.playerInfo.CheckDisconnectServer());
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // Log out from the settings (the base platform logs out at once), sign in on the login screen as
    // another account (an empty name signs in no one) and reach the city as it; then back as the first account.
    [Fact]
    public void LogOutAndSignInAsAnotherAccount()
    {
        LogOut();
        Assert.True(Script.Tap("UserLoginPanel/MainPanel/TopRightWidget/BtnChangeUser"));
        Assert.True(Script.Type("UserLoginPanel/AccountPanel/Input/UserNameInput", ""));
        Assert.True(Script.Run(new[] { "tap UserLoginPanel/AccountPanel/BtnLogin", "frames 30" }));
        Assert.Equal("test", CLocalDataManager.singleton.GetAutoLoginUser());
        Assert.True(Script.Run(new[]
        {
            "type UserLoginPanel/AccountPanel/Input/UserNameInput second",
            "tap UserLoginPanel/AccountPanel/BtnLogin",
            "frames 60",
        }));
        LogIn();
        Assert.Equal(10002, CData.playerInfo.nAccountID);
        Assert.Contains("PlayerName: " + Player.Program.Server.Account("second").Name, Script.Show("MainHUDMainPanel(Clone)/TopContainer"));
        SignIn("test");
        Assert.Equal(10001, CData.playerInfo.nAccountID);
    }

    // The login screen's notice (the site's notice.xml: its page's title and text) and licence
    // (string.csv), each closed with its button; then back into the city.
    [Fact]
    public void ReadTheNoticeAndTheLicence()
    {
        const string Top = "UserLoginPanel/MainPanel/TopRightWidget/";
        LogOut();
        Assert.True(Script.Run(new[] { "tap UserLoginPanel/AccountPanel/BtnLogin", "frames 60", "tap " + Top + "BtnNotice", "frames 30" }));
        string notice = Script.Show("UserLoginPanel/NoticePanel/MainPanel");
        Assert.True(notice.Contains("Content: Stand-in server on 127.0.0.1."), notice);
        // Its one page has one button, though the notice was loaded at login and again by the button.
        Assert.Single(notice.Split('\n'), l => l.Contains("PageItem(Clone)/Title: Notice"));
        Assert.True(Script.Run(new[] { "tap UserLoginPanel/NoticePanel/MainPanel/btnClose", "tap " + Top + "BtnLincense" }));
        Assert.Null(Script.Show("UserLoginPanel/NoticePanel/MainPanel"));
        string licence = Script.Show("UserLoginPanel/TipPanel/PanelMain");
        Assert.True(licence.Contains("txtTitle: Licence") && licence.Contains("Play fair: one account a player"), licence);
        Assert.True(Script.Tap("UserLoginPanel/TipPanel/PanelMain/btnClose"));
        Assert.Null(Script.Show("UserLoginPanel/TipPanel/PanelMain"));
        LogIn();
        Assert.Equal(10001, CData.playerInfo.nAccountID);
    }

    internal static void SignIn(string account)
    {
        LogOut();
        Assert.True(Script.Run(new[]
        {
            "tap UserLoginPanel/MainPanel/TopRightWidget/BtnChangeUser",
            "type UserLoginPanel/AccountPanel/Input/UserNameInput " + account,
            "tap UserLoginPanel/AccountPanel/BtnLogin",
            "frames 60",
        }));
        LogIn();
    }

    static void LogOut()
    {
        OpenSettings();
        Assert.True(Script.Run(new[] { "tap " + Option + "PlayerIDInfo/BtnGrid/btnQuit", "frames 60" }));
    }

    // A panel that shows after a scene's load (which may take longer than a step's wait).
    static void AwaitPanel(int id, int seconds = 10)
    {
        for (int i = 0; i < seconds && !CUIManager.singleton.IsUIPanelVisiableByID(id); i++)
            Script.Frames(30);
        Assert.True(CUIManager.singleton.IsUIPanelVisiableByID(id));
    }

    static void LogIn()
    {
        Assert.True(Script.Tap("UserLoginPanel/MainPanel/BottomWidget/BtnLogin"));
        for (int i = 0; i < 10 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.MainHUDPanel); i++)
            Script.Frames(30);
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // The login screen's server list (after signing in to the platform again as the same account): the
    // group tab lists both servers; the player picks the second, the login screen names it and the
    // login goes to it (not while the list shows it closed); "my servers" then holds both; back to the first, the recommended one.
    [Fact]
    public void ChooseAnotherServer()
    {
        const string Select = "UserLoginPanel/SelectServerPanel/";
        LogOut();
        Assert.True(Script.Run(new[] { "tap UserLoginPanel/AccountPanel/BtnLogin", "frames 60" }));
        Player.Program.Server.ClosedServer = 2;
        Assert.True(Script.Tap("UserLoginPanel/MainPanel/BottomWidget/BtnChangeServer"));
        Assert.True(Script.Tap(Select + "GroupList/Scroll View/Table/GroupItem(Clone)"));
        string listed = Script.Show(Select + "ServerListPage");
        Assert.Contains("LabelName: Stand-in 1", listed);
        Assert.Contains("LabelName: Stand-in 2", listed);
        // The group's list holds the newest server first.
        Assert.Contains("Stand-in 2", Script.Show(Select + "ServerListPage/Scroll View/Table/ServerItem(Clone)/LabelName"));
        Assert.True(Script.Tap(Select + "ServerListPage/Scroll View/Table/ServerItem(Clone)"));
        Assert.Contains("ServerName: Stand-in 2", Script.Show("UserLoginPanel/MainPanel/BottomWidget"));
        // closed (state 4) it is not entered; open again (the list reloaded), it is
        Assert.True(Script.Tap("UserLoginPanel/MainPanel/BottomWidget/BtnLogin"));
        Assert.Equal("This server is closed.", TipPanel.s_strTipPanelTip);
        Player.Program.Server.ClosedServer = 0;
        Assert.True(Script.Run(new[] { "tap UserLoginPanel/MainPanel/BottomWidget/BtnChangeServer",
            "tap " + Select + "GroupList/Scroll View/Table/GroupItem(Clone)", "tap " + Select + "ServerListPage/Scroll View/Table/ServerItem(Clone)" }));
        LogIn();
        Assert.Equal(2, CSDKInterface.singleton.GetCurServer().nID);

        LogOut();
        Assert.True(Script.Run(new[] { "tap UserLoginPanel/AccountPanel/BtnLogin", "frames 60" }));
        Assert.True(Script.Tap("UserLoginPanel/MainPanel/BottomWidget/BtnChangeServer"));
        // "My servers": the last one first, then the others this device logged into.
        string mine = Script.Show(Select + "MyServerPage/MyScrollView");
        Assert.Contains("LabelName: Stand-in 2", mine);
        Assert.Contains("LabelName: Stand-in 1", mine);
        Assert.True(Script.Tap(Select + "MyServerPage/SuggestScrollView/Table/ServerItem(Clone)"));
        Assert.Contains("ServerName: Stand-in 1", Script.Show("UserLoginPanel/MainPanel/BottomWidget"));
        LogIn();
        Assert.Equal(1, CSDKInterface.singleton.GetCurServer().nID);
        Assert.Equal(10001, CData.playerInfo.nAccountID);
    }

    // The formation's help button: the help page's lines (string.csv's fun_open_<id>, one row a line);
    // its close button, then back to the city.
    [Fact]
    public void ReadAHelpPage()
    {
        Assert.True(Script.Run(new[]
        {
            "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnZhenFa",
            "wait PhalanxPanel",
            "tap PhalanxPanel(Clone)/MainPanel/BtnHelp",
            "wait CommonHelpPanel",
        }));
        string page = Script.Show("CommonHelpPanel(Clone)/PanelMain/Scroll View");
        Assert.Contains("txtInfo(Clone): Formation: three rows of heroes fight together.", page);
        Assert.Contains("txtInfo(Clone): Each row adds its own bonus to the heroes in it.", page);
        Assert.True(Script.Run(new[]
        {
            "tap CommonHelpPanel(Clone)/PanelMain/btnClose",
            "frames 3",
            "tap MainHUDMainTopPanel(Clone)/Container/btnReturn",
            "wait MainHUDMainPanel",
        }));
        Assert.Null(UnityEngine.GameObject.Find("CommonHelpPanel(Clone)"));
    }

    // An exp code on the second account (level 30, 12000 exp): the exp reaches level 30's 30000
    // (level_up.csv) and the level becomes 31; the level-up summary shows 30 -> 31 and the function
    // level 31 opens (fun_open.csv 2005) shows, each closed with a tap (which comes first depends on
    // the frame the two messages arrive in); the function's guide is left by its exit; then back as
    // the first account.
    [Fact]
    public void LevelUpShowsItsSummaryAndTheNewFunction()
    {
        SignIn("second");
        OpenSettings();
        Assert.True(Script.Type(Option + "GifeExchange/Input", "STANDINEXP"));
        Assert.True(Script.Tap(Option + "GifeExchange/btnExchange"));
        string summary = null, opened = null;
        for (int i = 0; i < 60 && (summary == null || opened == null); i++)
        {
            Script.Frames(5);
            if (summary == null && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.PlayerLevelUpPanel))
            {
                summary = Script.Show("PlayerLevelUpPanel(Clone)/PanelMain/PlayerLevel");
                Assert.True(Script.Tap("PlayerLevelUpPanel(Clone)/sprMask"));
            }
            if (opened == null && CUIManager.singleton.IsUIPanelVisiableByID(1540))
            {
                opened = Script.Show("FunOpenPanel(Clone)/MainPanel");
                Assert.True(Script.Tap("FunOpenPanel(Clone)/sprMask/sprMask"));
            }
        }
        Assert.Contains("sprRoleLevel/value: 30", summary);
        Assert.Contains("sprRoleLevel/valueTo: 31", summary);
        Assert.Contains("sprRoleLevel: Hero level cap", summary);
        Assert.Contains("txtFunName: New: Gold heart", opened);
        Assert.True(CData.playerInfo.IsFunOpen(2005));
        // The function's own guide (newbie_guide.csv fun_open 2005) starts; its exit button ends it,
        // saved to the server as done.
        Assert.True(Script.Wait("NewbieGuidePanel"));
        Script.Frames(10);
        Assert.Contains("The gold heart is open.", Script.Show("NewbieGuidePanel(Clone)/DramaPanel"));
        Assert.True(Script.Tap("NewbieGuidePanel(Clone)/ExitPanel/Container/exit"));
        Script.Frames(10);
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.NewbieGuidePanel));
        Assert.True(CNewbieGuideManager.singleton.IsNewbieGuideFunOpenDone(2005));
        Assert.Contains("2005:99", Player.Program.Server.Account("second").NewbieGuideProcess);
        Script.Frames(10);
        Assert.Null(UnityEngine.GameObject.Find("PlayerLevelUpPanel(Clone)"));
        Assert.Null(UnityEngine.GameObject.Find("FunOpenPanel(Clone)"));
        if (CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.PlayerOptionPanel))
            CloseSettings();
        SignIn("test");
        Assert.Equal(30, CData.playerInfo.nLev);
    }

    // A title tier's details list the functions the tier opens (fun_open.csv rows of its title); a tap
    // on one's icon shows how it opens (name, description, condition).
    [Fact]
    public void ReadHowAFunctionOpens()
    {
        const string Tier = "TitleTypeInfoPanel(Clone)/PanelMain/TreasureList/Scroll View/TreasureCell_1/";
        Assert.True(Script.Run(new[]
        {
            "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/PlayerTitle/BtnUserState",
            "wait TitleMainPanel",
            "tap TitleMainPanel(Clone)/Anchor-Left/GameObject/PeerageList/Scroll View/CellLayer/TitleCell_1",
            "wait TitleTypeInfoPanel",
        }));
        Assert.Contains("imgFunIcon_1/txtLabel: Guild training", Script.Show(Tier + "FunIcons"));
        Assert.True(Script.Tap(Tier + "FunIcons/imgFunIcon_1"));
        Assert.True(Script.Wait("FunOpenDescPanel"));
        string desc = Script.Show("FunOpenDescPanel(Clone)/MainPanel");
        Assert.Contains("txtFunDesc: Train your guild's troops together.", desc);
        Assert.Contains("txtUnlockCondition: Opens: Sergeant", desc);
        Assert.True(Script.Run(new[]
        {
            "tap FunOpenDescPanel(Clone)/sprMask",
            "tap TitleTypeInfoPanel(Clone)/PanelMain/sprTitle/btnClose",
            "tap MainHUDMainTopPanel(Clone)/Container/btnReturn",
            "wait MainHUDMainPanel",
        }));
        Assert.Null(UnityEngine.GameObject.Find("FunOpenDescPanel(Clone)"));
    }

    // The second account's rename card: the bag's Use opens the rename panel; a name another account
    // holds is refused (its tip), as is one too long; a new one is taken (the HUD shows it), the card is used up; then
    // back as the first account.
    [Fact]
    public void RenameThePlayerWithARenameCard()
    {
        const string Cells = "BagPanel(Clone)/Center/GameObject/ScrollView/GameObject";
        const string Name = "PlayerChangeNamePanel(Clone)/NameContainer/hero/";
        SignIn("second");
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnBag", "wait BagPanel", "frames 3" }));
        string line = Script.Show(Cells).Split('\n').First(l => l.EndsWith("/Item/txtName: Rename Card[-]"));
        Assert.True(Script.Run(new[]
        {
            "tap " + Cells + "/" + line.Substring(0, line.IndexOf("/Item/txtName")) + "/Item",
            "wait ItemTipsPanel",
            "tap ItemTipsPanel(Clone)/bgMask",
            "frames 2",
            "tap BagPanel(Clone)/Right/UseButton",
            "wait PlayerChangeNamePanel",
        }));
        Assert.True(Script.Type(Name + "Input", "ANameOfSeventeenX"));
        Assert.True(Script.Tap(Name + "btnOK"));
        Assert.Equal("The name must be 1 to 16 characters.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Type(Name + "Input", "StandIn"));
        Assert.True(Script.Tap(Name + "btnOK"));
        Assert.Equal("That name is taken.", TipPanel.s_strTipPanelTip);
        // an empty name is not sent
        Assert.True(Script.Type(Name + "Input", ""));
        Assert.True(Script.Tap(Name + "btnOK"));
        Script.Frames(10);
        Assert.Equal("That name is taken.", TipPanel.s_strTipPanelTip);
        Assert.NotNull(UnityEngine.GameObject.Find("PlayerChangeNamePanel(Clone)"));
        Assert.True(Script.Type(Name + "Input", "Renamed"));
        Assert.True(Script.Tap(Name + "btnOK"));
        Script.Frames(10);
        Assert.Equal("Your name is changed.", TipPanel.s_strTipPanelTip);
        Assert.Null(UnityEngine.GameObject.Find("PlayerChangeNamePanel(Clone)"));
        Assert.Equal("Renamed", CData.playerInfo.strPlayerName);
        Assert.DoesNotContain("Rename Card", Script.Show(Cells));
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
        Assert.Contains("PlayerName: Renamed", Script.Show("MainHUDMainPanel(Clone)/TopContainer"));
        SignIn("test");
    }

    // A new account (no role on the server): the login registers one (1001 "no role" -> 1052), the
    // game goes into the prologue (world map, its drama): the drama's talk shows its lines
    // (dialogue.csv), a tap each, the last ends the drama; the prologue's fight (config 61) opens the
    // hero and name choice: a name too long or one another role holds is refused, a new one is kept (1031 act 1)
    // with the hero chosen; the fight, held till then, is won by the player's side, its guide flag kept (1031 act 6) and the
    // city comes with his name at level 1; then back as the first account.
    [Fact]
    public void NewAccountChoosesANameAndWinsThePrologue()
    {
        const string Talk = "UICommTalkDialogPanel(Clone)";
        const string Choose = "DramaChooseNamePanel(Clone)/PanelMain/";
        LogOut();
        Assert.True(Script.Run(new[]
        {
            "tap UserLoginPanel/MainPanel/TopRightWidget/BtnChangeUser",
            "type UserLoginPanel/AccountPanel/Input/UserNameInput newbie",
            "tap UserLoginPanel/AccountPanel/BtnLogin",
            "frames 60",
            "tap UserLoginPanel/MainPanel/BottomWidget/BtnLogin",
        }));
        AwaitPanel((int)enUIPanelID.UICommTalkDialogPanel);
        Script.Frames(20);
        Assert.Equal(10003, CData.playerInfo.nAccountID);
        Assert.True(CNewbieGuideManager.singleton.IsInNewbieGuideDrama());
        Assert.Contains("TalkInfoLeft/txtTalkInfo: The Yellow Turbans are burning the villages.", Script.Show(Talk));
        Assert.True(Script.Run(new[] { "tap " + Talk + "/sprMask", "frames 20" }));
        Assert.Contains("TalkInfoRight/txtName: Village Elder", Script.Show(Talk));
        Assert.True(Script.Tap(Talk + "/sprMask"));
        AwaitPanel((int)enUIPanelID.DramaChooseNamePanel);
        Assert.False(CNewbieGuideManager.singleton.IsInNewbieGuideDrama());

        Assert.Contains("role2/tip: A strategist who reads the field.", Script.Show(Choose + "role"));
        Assert.Contains("role3/tip: A warrior who charges through the enemy's front line.", Script.Show(Choose + "role"));
        Assert.True(Script.Tap(Choose + "role/role3/rolebg"));
        Assert.True(Script.Type(Choose + "hero/Input", "ANameOfSeventeenX"));
        Assert.True(Script.Tap(Choose + "hero/btnOK"));
        Assert.Equal("The name must be 1 to 16 characters.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Type(Choose + "hero/Input", "StandIn"));
        Assert.True(Script.Tap(Choose + "hero/btnOK"));
        Script.Frames(10);
        Assert.Equal("That name is taken.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Type(Choose + "hero/Input", "Liu Bei"));
        Assert.True(Script.Tap(Choose + "hero/btnOK"));
        Script.Frames(10);
        Assert.Null(UnityEngine.GameObject.Find("DramaChooseNamePanel(Clone)"));
        Assert.Equal("Liu Bei", CData.playerInfo.strPlayerName);
        Assert.True(CNewbieGuideManager.singleton.IsNewbieGuideChooseName());
        Assert.Equal("Liu Bei", Player.Program.Server.Account("newbie").Name);
        AwaitPanel((int)enUIPanelID.MainHUDPanel);
        Assert.True(Script.Wait("MainHUDMainPanel"));
        string hud = Script.Show("MainHUDMainPanel(Clone)/TopContainer");
        Assert.Contains("PlayerName: Liu Bei", hud);
        Assert.Contains("Lev: Lv.1", hud);
        Assert.True(CNewbieGuideManager.singleton.IsNewbieGuideDuplicate());
        Assert.Equal(1 | 16, Player.Program.Server.Account("newbie").NewbieGuideFlag);
        // the role chosen (config 61's third, ZhaoYun) is his one hero, in the line-up
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnRole", "wait RoleListPanel", "frames 3" }));
        Assert.Contains("HudRoleFace1/LabelName: ZhaoYun", Script.Show("RoleListPanel(Clone)/Anchor-Botton/GameObject"));
        Assert.Equal(new[] { 104010 }, CData.role.GetProfessionRoles().Select(r => r.nTypeID));
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));

        // Back to the login screen (the platform's logout, as the settings' button does) and in
        // as the first account.
        CSDKInterface.singleton.Logout();
        Assert.True(Script.Run(new[]
        {
            "frames 60",
            "tap UserLoginPanel/MainPanel/TopRightWidget/BtnChangeUser",
            "type UserLoginPanel/AccountPanel/Input/UserNameInput test",
            "tap UserLoginPanel/AccountPanel/BtnLogin",
            "frames 60",
        }));
        LogIn();
        Assert.Equal(10001, CData.playerInfo.nAccountID);
        Assert.True(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.RoleAvatarPanel));
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightHUDPanel));
    }

    // Days online in a row (a title condition) are counted at login by the server's clock's date: a login
    // just after its next midnight adds one, as the title screen's condition shows; then the clock and the count are put back.
    [Fact]
    public void ALoginTheNextDayCountsADayOnline()
    {
        GameServer.Player me = Player.Program.Server.Account("test");
        int days = me.DaysOnline, shift = 86400 + 60 - (int)GameServer.Server.Now.TimeOfDay.TotalSeconds;
        GameServer.Server.ClockShift += shift;
        SignIn("test");
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/PlayerTitle/BtnUserState", "wait TitleMainPanel", "frames 10" }));
        Assert.Contains("Days online in a row [ff3131]" + (days + 1) + "[", Script.Show("TitleMainPanel(Clone)/MainPanel/ConditionInfo"));
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
        GameServer.Server.ClockShift -= shift;
        me.DaysOnline = days;
        me.LastLoginDay--;
    }

    // An account whose newbie guide has not begun (the server's "pupil"): in the city the guide's
    // first step (newbie_guide.csv 1-1, the advisor's words) shows; a tap on it goes on (the step
    // sent as 1032 and kept by the server) and the guide panel hides; then back as the first account.
    [Fact]
    public void NewbieGuideShowsItsFirstStep()
    {
        SignIn("pupil");
        Assert.True(Script.Wait("NewbieGuidePanel"));
        Script.Frames(10);
        Assert.Contains("TalkInfoLeft/txtTalkInfo: Welcome to the city. Your adventure begins here.", Script.Show("NewbieGuidePanel(Clone)/DramaPanel"));
        // The talk's own object (a tap on it reaches the guide as a tap inside its panel).
        Assert.True(Script.Tap("NewbieGuidePanel(Clone)/DramaPanel"));
        Script.Frames(10);
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.NewbieGuidePanel));
        Assert.StartsWith("1;1,1", Player.Program.Server.Account("pupil").NewbieGuideProcess);
        SignIn("test");
        Assert.Equal(10001, CData.playerInfo.nAccountID);
    }

    // A new player (the server's "pupil", level 1, no exp; his guide's first words tapped on) takes
    // an exp code: its 20000 exp pass the needs of levels 1 to 5 (level_up.csv: 1000 a level) and he
    // is level 6, 5000 of 6000 on; the level-up summary says 1 -> 6, the HUD and his profile the
    // same; then back as the first account (his record as it was).
    [Fact]
    public void ANewPlayersExpRaisesHisLevel()
    {
        GameServer.Player pupil = Player.Program.Server.Account("pupil");
        string guide = pupil.NewbieGuideProcess;
        SignIn("pupil");
        Script.Frames(Script.SettleFrames);
        if (CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.NewbieGuidePanel))
            Assert.True(Script.Run(new[] { "tap NewbieGuidePanel(Clone)/DramaPanel", "frames 10" }));
        OpenSettings();
        Assert.Contains("EXPBar/txtEXP: 0%", Script.Show(Option + "PlayerInfo"));
        Assert.True(Script.Type(Option + "GifeExchange/Input", "STANDINEXP"));
        Assert.True(Script.Run(new[] { "tap " + Option + "GifeExchange/btnExchange", "wait PlayerLevelUpPanel", "frames 10" }));
        string summary = Script.Show("PlayerLevelUpPanel(Clone)/PanelMain/PlayerLevel");
        Assert.Contains("sprRoleLevel/value: 1", summary);
        Assert.Contains("sprRoleLevel/valueTo: 6", summary);
        Assert.True(Script.Run(new[] { "tap PlayerLevelUpPanel(Clone)/sprMask", "frames 10" }));
        CloseSettings();
        Assert.Contains("Lev: Lv.6", Script.Show("MainHUDMainPanel(Clone)/TopContainer"));
        OpenSettings();
        Assert.Contains("EXPBar/txtEXP: 83%", Script.Show(Option + "PlayerInfo"));
        CloseSettings();
        pupil.Level = 1;
        pupil.Exp = 0;
        pupil.GiftCodesUsed.Remove("STANDINEXP");
        pupil.NewbieGuideProcess = guide;
        SignIn("test");
        Assert.Equal(10001, CData.playerInfo.nAccountID);
    }
}
