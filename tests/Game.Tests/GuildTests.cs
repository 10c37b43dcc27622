// The guild's jobs from the city: finding, joining and founding a guild, its members' management,
// donations, the log and the settings, each answered by the game-server stand-in's guilds. Every
// test starts and ends outside any guild, with its panels closed.
using System.Threading;
using Player;
using Xunit;

[Collection("City")]
public class GuildTests
{
    const string Hud = "MainHUDMainPanel(Clone)";
    const string BtnCorp = Hud + "/BottomRightContainer/MainMenuList/BtnCorp";
    const string Join = "CorpJoinPanel(Clone)/PanelMain";
    const string Info = "CorpMainPanel(Clone)/MainPanel/PageCorpInfo";
    const string Mgr = "CorpSubManagePanel(Clone)/PanelMain";
    const string Sheet = "CorpSubManagePanel(Clone)/SelectMemberInfoPanel/PanelMain";
    const string Return = "MainHUDMainTopPanel(Clone)/Container/btnReturn";
    const string Ok = "CommonConfirmPanel(Clone)/PanelMain/btnOK";

    static void Run(params string[] steps)
    {
        Assert.True(Script.Run(steps), string.Join(" | ", steps));
    }

    // A tap on a path that holds a space (a script line can't).
    static void Tap(string path)
    {
        Assert.True(Script.Tap(path), path);
    }

    static string Tip()
    {
        return Script.Show("TipPanel(Clone)") ?? "";
    }

    // The join panel from the city (the player is in no guild). The client refuses a join or a
    // founding until its clock is past the second the player left his last guild (config.csv 36:
    // no delay beyond it; the list's reply tells when he left): the user waits that out.
    static void OpenJoinPanel()
    {
        Assert.Equal(0, CData.playerInfo.nCorpsID);
        Thread.Sleep(1100);
        Script.Frames(40);
        Run("tap " + BtnCorp, "wait CorpJoinPanel");
        // The guilds' list (its query's reply) brings the time the player last left a guild.
        CityFixture.Until(() => CData.corps.GetAllCorps().Count > 0);
        for (int i = 0; i < 30 && Utils.GetServerTimeStamp() - CData.corps.nCorpQuitTime <= CConfig.Config.corpQuitDelayTime; i++)
            Script.Frames(30);
        Assert.True(Utils.GetServerTimeStamp() - CData.corps.nCorpQuitTime > CConfig.Config.corpQuitDelayTime);
    }

    static void Found(string name)
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnCreate", "wait CorpCreatePanel",
            "type CorpCreatePanel(Clone)/PanelMain/InputCorpName " + name,
            "tap CorpCreatePanel(Clone)/PanelMain/btnCreate", "wait CorpMainPanel");
        Script.Frames(20);
    }

    // Leaves the guild: a member quits on the info page, a leader alone disbands it on the
    // management panel's last page; back to the city.
    static void Leave()
    {
        if (CData.corps.GetMyPosition() == 1)
        {
            OpenManagement();
            Run("tap " + Mgr + "/Buttons/btnDelete", "tap " + Mgr + "/SubPageList/PageDelete/btnDelete", "wait CommonConfirmPanel", "tap " + Ok);
        }
        else
        {
            Run("tap " + Info + "/MemberList/btnQuit", "wait CommonConfirmPanel", "tap " + Ok);
        }
        Script.Frames(20);
        Assert.Equal(0, CData.playerInfo.nCorpsID);
        CloseToCity();
    }

    static void CloseToCity()
    {
        if (CUIManager.singleton.IsUIPanelVisiableByID(1557))
            Run("tap " + Join + "/btnClose");
        if (CUIManager.singleton.IsUIPanelVisiableByID(1533))
            Run("tap " + Return);
        Run("wait MainHUDMainPanel");
    }

    // The player's gold set to GOLD elsewhere while ACT runs, then given back.
    static void WithGold(int gold, System.Action act)
    {
        int held = CData.playerInfo.nEMoney;
        Assert.True(GameServer.GameSession.ChangeGoldElsewhere(gold - held));
        try
        {
            for (int i = 0; i < 20 && CData.playerInfo.nEMoney != gold; i++)
                Script.Frames(5);
            act();
        }
        finally
        {
            Assert.True(GameServer.GameSession.ChangeGoldElsewhere(held - gold));
        }
        for (int i = 0; i < 20 && CData.playerInfo.nEMoney != held; i++)
            Script.Frames(5);
        Assert.Equal(held, CData.playerInfo.nEMoney);
    }

    static void OpenManagement()
    {
        Run("tap " + Info + "/CorpInfo/btnCorpManage", "wait CorpSubManagePanel");
    }

    static string Row(string list, int i)
    {
        return Mgr + "/SubPageList/" + list + "/Scroll View/GameObject/" + i + "/0";
    }

    [Fact]
    public void FindAGuildByName()
    {
        OpenJoinPanel();
        string all = Script.Show(Join + "/CorpList");
        Assert.Contains("txtCorpName: Wolves", all);
        Assert.Contains("txtCorpName: Tigers", all);
        Run("type " + Join + "/CorpList/sprInput/KeyInput tig", "tap " + Join + "/CorpList/sprInput/btnSearch");
        string found = Script.Show(Join + "/CorpList/ListScrollView");
        Assert.Contains("txtCorpName: Tigers", found);
        Assert.DoesNotContain("Wolves", found);
        Assert.Contains("txtCorpMaster: Sun Quan", found);
        CloseToCity();
    }

    [Fact]
    public void JoinAnOpenGuildAndOpenIt()
    {
        OpenJoinPanel();
        // Wolves, listed first and selected, takes anyone: the reply is the membership itself.
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        Script.Frames(20);
        string info = Script.Show(Info);
        Assert.Contains("CorpInfo/Info/txtCorpName: Wolves", info);
        Assert.Contains("CorpInfo/Info/txtMasterTitle/txtValue: Liu Bei", info);
        Assert.Contains("GameObject/0/0/txtName: [u][ffd97d]StandIn[/u]", info);
        Assert.Contains("Liu Bei[/u]", info);
        Assert.Contains("Leader", info);
        Leave();
        // Out again: the guild button opens the list.
        OpenJoinPanel();
        CloseToCity();
    }

    [Fact]
    public void ApplyingToAGuildThatApprovesWaitsAndCanBeWithdrawn()
    {
        OpenJoinPanel();
        Run("type " + Join + "/CorpList/sprInput/KeyInput Tigers", "tap " + Join + "/CorpList/sprInput/btnSearch",
            "tap " + Join + "/CorpInfo/ActionButton/btnJoin");
        Assert.Contains("Applied: wait for the guild's approval.", Tip());
        Assert.Equal(0, CData.playerInfo.nCorpsID);
        Run("tap " + Join + "/CorpInfo/ActionButton/btnCancelJoin");
        Assert.Contains("Application withdrawn.", Tip());
        Assert.False(CData.corps.GetCorpInfoByID(7002).isApplyFlag);
        CloseToCity();
    }

    [Fact]
    public void FoundAGuildAndDisbandIt()
    {
        int gold = CData.playerInfo.nEMoney;
        Found("Phoenix");
        string info = Script.Show(Info);
        Assert.Contains("CorpInfo/Info/txtCorpName: Phoenix", info);
        Assert.Contains("txtOffice: [ffd97d]Leader", info);
        // config.csv 36: a guild costs 500 gold.
        Assert.Equal(gold - 500, CData.playerInfo.nEMoney);
        // The leader alone disbands; the name is free again.
        Leave();
        Assert.Null(CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID));
    }

    [Fact]
    public void ALeaderRefusesApprovesPromotesDemotesAndKicks()
    {
        Found("Eagles");
        OpenManagement();
        Run("tap " + Mgr + "/Buttons/btnApply");
        string applicant = CData.corps.GetCorpApplyDetailsList()[0].strUserName;
        Assert.Contains("txtUserName: " + applicant, Script.Show(Mgr + "/SubPageList/PageApplyDetail"));
        // One refused, one taken in: the list shows who is left.
        int applicants = CData.corps.GetCorpApplyDetailsList().Count;
        string refused = CData.corps.GetCorpApplyDetailsList()[1].strUserName;
        Assert.True(Script.Tap(Row("PageApplyDetail/ApplyUserList", 1) + "/btnCancel"));
        Script.Frames(20);
        Assert.Equal(applicants - 1, CData.corps.GetCorpApplyDetailsList().Count);
        Assert.DoesNotContain(refused, Script.Show(Mgr + "/SubPageList/PageApplyDetail"));
        Assert.True(Script.Tap(Row("PageApplyDetail/ApplyUserList", 0) + "/btnYes"));
        Script.Frames(20);
        Assert.DoesNotContain(applicant, Script.Show(Mgr + "/SubPageList/PageApplyDetail"));
        Run("tap " + Mgr + "/Buttons/btnMember");
        Assert.Contains(applicant, Script.Show(Row("PageMembers/MemberList", 1) + "/txtUserName"));

        // Promote the new member to deputy, then back.
        Assert.True(Script.Tap(Row("PageMembers/MemberList", 1)));
        Run("tap " + Sheet + "/btnPositionUp", "tap " + Ok);
        Assert.Contains("Appointed.", Tip());
        Script.Frames(20);
        Assert.EndsWith("Deputy", Script.Show(Row("PageMembers/MemberList", 1) + "/txtPosition"));
        Assert.True(Script.Tap(Row("PageMembers/MemberList", 1)));
        Run("tap " + Sheet + "/btnPositionDown", "tap " + Ok);
        Assert.Contains("Relieved.", Tip());
        Script.Frames(20);
        Assert.EndsWith("Member", Script.Show(Row("PageMembers/MemberList", 1) + "/txtPosition"));

        // Kick him: one member left, and the log tells it all.
        Assert.True(Script.Tap(Row("PageMembers/MemberList", 1)));
        Run("tap " + Sheet + "/btnTick", "tap " + Ok);
        Script.Frames(20);
        Assert.Single(CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID).members);
        CloseManagement();
        Run("tap " + Info + "/CorpInfo/Info/btnCorpAction", "wait CorpSubHistoryInfoPanel");
        string log = Script.Show("CorpSubHistoryInfoPanel(Clone)/PanelMain");
        Assert.Contains(applicant + " joined the guild.", log);
        Assert.Contains(applicant + " became Deputy.", log);
        Assert.Contains(applicant + " left the guild.", log);
        Run("tap CorpSubHistoryInfoPanel(Clone)/PanelMain/btnClose");
        Leave();
    }

    // The account "second" finds the founded Eagles at its place on the power board (below the
    // three seeded guilds, whose members outweigh its founder) and applies; approved, he logs in to it (online, his leader not) and writes on its channel; kicked, he is
    // guildless and joins Wolves. Back as "test", who disbands Eagles.
    [Fact]
    public void AnApprovedAccountLogsInToHisGuildAndOnceKickedJoinsAnother()
    {
        const string Chat = "ChatPanel(Clone)/Anchor-Left/GameObject";
        Found("Eagles");
        long eagles = CData.playerInfo.nCorpsID;
        CloseToCity();
        AccountTests.SignIn("second");
        OpenJoinPanel();
        Run("type " + Join + "/CorpList/sprInput/KeyInput Eagles", "tap " + Join + "/CorpList/sprInput/btnSearch",
            "tap " + Join + "/CorpInfo/ActionButton/btnJoin");
        string row = Script.Show(Join + "/CorpList/ListScrollView");
        Assert.InRange(int.Parse(System.Text.RegularExpressions.Regex.Match(row, "txtID: (\\d+)").Groups[1].Value), 4, Player.Program.Server.Guilds.Count);
        CloseToCity();
        AccountTests.SignIn("test");
        Run("tap " + BtnCorp, "wait CorpMainPanel");
        OpenManagement();
        Run("tap " + Mgr + "/Buttons/btnApply");
        Tap(Row("PageApplyDetail/ApplyUserList", ApplicantIndex(a => a.strUserName == "Second")) + "/btnYes");
        Script.Frames(20);
        CloseManagement();
        CloseToCity();

        AccountTests.SignIn("second");
        Assert.Equal(eagles, CData.playerInfo.nCorpsID);
        Run("tap " + Hud + "/BottomLeftContainer/UIChatModel/BtnChat", "wait ChatPanel", "tap " + Chat + "/crop",
            "type " + Chat + "/Input hello Eagles", "tap " + Chat + "/send");
        Assert.Contains("MyContent/RichText: hello Eagles", Script.Show(Chat + "/ChatListNormal"));
        Run("tap " + Chat + "/HidePanel/hide", "frames 10", "tap " + BtnCorp, "wait CorpMainPanel", "frames 20");
        string info = Script.Show(Info);
        Assert.Contains("txtCorpName: Eagles", info);
        // He is online and his leader, logged out, is not: the members may impeach him.
        Assert.Contains("0/0/txtLastLogin: [ffd97d]Online", info);
        Assert.NotNull(Script.Show(Info + "/MemberList/btnTanhe"));
        CloseToCity();
        AccountTests.SignIn("test");
        Run("tap " + BtnCorp, "wait CorpMainPanel");
        OpenManagement();
        Run("tap " + Mgr + "/Buttons/btnMember");
        Tap(Row("PageMembers/MemberList", MemberIndex(m => m.strUserName == "Second")));
        Run("tap " + Sheet + "/btnTick", "tap " + Ok, "frames 20");
        CloseManagement();
        CloseToCity();

        AccountTests.SignIn("second");
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel", "frames 20");
        Assert.Equal(7001, CData.playerInfo.nCorpsID);
        Leave();
        AccountTests.SignIn("test");
        Run("tap " + BtnCorp, "wait CorpMainPanel", "frames 20");
        Leave();
    }

    static int ApplicantIndex(System.Predicate<CCorpsApplyDetailUnitData> which)
    {
        return CData.corps.GetCorpApplyDetailsList().FindIndex(which);
    }

    static int MemberIndex(System.Predicate<CCorpsMemberUnitData> which)
    {
        return CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID).GetAlllMembers().FindIndex(which);
    }

    [Fact]
    public void ALeaderHandsOverToAMemberWithTheVipItNeeds()
    {
        Found("Cranes");
        OpenManagement();
        Run("tap " + Mgr + "/Buttons/btnApply");
        Assert.True(Script.Tap(Row("PageApplyDetail/ApplyUserList", ApplicantIndex(a => a.strUserName == "Ma Chao")) + "/btnYes"));
        Script.Frames(20);
        Run("tap " + Mgr + "/Buttons/btnApply");
        Assert.True(Script.Tap(Row("PageApplyDetail/ApplyUserList", ApplicantIndex(a => a.strUserName != "Ma Chao")) + "/btnYes"));
        Script.Frames(20);
        Run("tap " + Mgr + "/Buttons/btnMember");

        // Ma Chao has VIP 0; config.csv 337 asks VIP 1 of a new leader. He is kicked again.
        Assert.True(Script.Tap(Row("PageMembers/MemberList", MemberIndex(m => m.strUserName == "Ma Chao"))));
        Run("tap " + Sheet + "/btnTransferMaster");
        Assert.Contains("The new leader needs VIP 1.", Tip());
        Run("tap " + Sheet + "/btnTick", "tap " + Ok);
        Script.Frames(20);

        int other = MemberIndex(m => m.nUserID != CData.playerInfo.nAccountID);
        string heir = CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID).GetAlllMembers()[other].strUserName;
        Assert.True(Script.Tap(Row("PageMembers/MemberList", other)));
        Run("tap " + Sheet + "/btnTransferMaster", "tap " + Ok);
        Script.Frames(20);
        Assert.Equal(3, CData.corps.GetMyPosition());
        Assert.Equal(heir, CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID).strMasterName);
        CloseManagement();
        // A member has no management (the leader's alone).
        Assert.Null(Script.Show(Info + "/CorpInfo/btnCorpManage"));
        Leave();
    }

    static void CloseManagement()
    {
        if (CUIManager.singleton.IsUIPanelVisiableByID(1571))
            Run("tap " + Mgr + "/btnClose");
    }

    [Fact]
    public void ALeaderChangesTheSettingsAndTheListShowsThem()
    {
        Found("Herons");
        OpenManagement();
        Run("tap " + Mgr + "/Buttons/btnOption",
            "type " + Mgr + "/SubPageList/PageCorpEdit/InputMinLevel 25",
            "type " + Mgr + "/SubPageList/PageCorpEdit/InputCorpNotice Strong only",
            // A cleared minimum force goes as none.
            "type " + Mgr + "/SubPageList/PageCorpEdit/InputMinForce",
            "tap " + Mgr + "/SubPageList/PageCorpEdit/btnChange");
        Script.Frames(20);
        CCorpsUnitData mine = CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID);
        Assert.Equal(25, mine.nMinLevel);
        Assert.Equal("Strong only", mine.strNotice);
        Assert.Equal(0, mine.nMinForce);
        CloseManagement();
        Assert.Contains("Notice/Scroll View/txtDesc: Strong only", Script.Show(Info + "/CorpInfo"));
        Leave();
    }

    [Fact]
    public void ALeaderRenamesTheGuildForGold()
    {
        Found("Swans");
        int gold = CData.playerInfo.nEMoney;
        const string Name = "CorpChooseNamePanel(Clone)/NameContainer/hero";
        Run("tap " + Info + "/CorpInfo/Info/btnChangeName", "wait CorpChooseNamePanel",
            "type " + Name + "/Input Swans", "tap " + Name + "/btnOK");
        Assert.Contains("That is the guild's name already.", Tip());
        // A name that owes no rename (corp_can_change_name_str's tag) shows the rename's price.
        Assert.Contains("coin/value: 100", Script.Show(Name + "/cost"));
        Run("type " + Name + "/Input Geese", "tap " + Name + "/btnOK");
        Assert.Contains("The guild is renamed.", Tip());
        Assert.Equal("Geese", CData.playerInfo.strCorpName);
        Assert.Equal(gold - 100, CData.playerInfo.nEMoney);
        Leave();
    }

    [Fact]
    public void AMemberDonatesAsOftenAsTheDayAllows()
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        int money = CData.playerInfo.nMoney;
        int points = CData.playerInfo.nCorpsDonate;
        const string Give = "CorpSubDonationPanel(Clone)/PanelMain";
        Run("tap " + Info + "/CorpInfo/Info/btnDevote", "wait CorpSubDonationPanel", "tap " + Give + "/btnMoneyDonation");
        Assert.Contains("Donated.", Tip());
        Assert.Equal(money - 10000, CData.playerInfo.nMoney);
        // VIP 0 donates twice a day (fun_config 301800).
        Run("tap " + Give + "/btnEMoneyDonation", "tap " + Give + "/btnMoneyDonation");
        Assert.Contains("No donations left today.", Tip());
        Assert.Equal(money - 10000, CData.playerInfo.nMoney);
        Run("tap " + Give + "/btnClose");
        Script.Frames(20);
        Assert.Equal(30, CData.corps.GetMyCorpMemberData(CData.playerInfo.nAccountID).nAllDonate);
        Assert.Equal(points + 30, CData.playerInfo.nCorpsDonate);
        Leave();
    }

    [Fact]
    public void AMemberBuysOutAndBidsAtTheAuctionAndReadsTheRecord()
    {
        Found("Owls");
        const string Lots = "CorpMainPanel(Clone)/MainPanel/PageAuctionInfo/AuctionInfo";
        const string Cell = Lots + "/Scroll View/auctionCell(Clone)";
        Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnAuction");
        Assert.Equal(2, CData.corps.GetCorpAuctionAllItems().Count);
        int gold = CData.playerInfo.nEMoney - 500;
        string shown = Script.Show(Cell);
        Assert.Contains("txtPrice1: 100", shown);
        Assert.Contains("txtPrice2: 500", shown);

        // The first lot bought out: gone from the list, in the record.
        Tap(Cell + "/btnBuy");
        Run("wait CommonConfirmPanel", "tap " + Ok);
        Assert.Contains("Bought.", Tip());
        Assert.Equal(gold, CData.playerInfo.nEMoney);
        Assert.Single(CData.corps.GetCorpAuctionAllItems());
        Run("tap " + Lots + "/btnRecord", "wait CorpSubAuctionRecordPanel");
        Assert.Contains("txtPrice: 500", Script.Show("CorpSubAuctionRecordPanel(Clone)/AuctionRecord"));
        Run("tap CorpSubAuctionRecordPanel(Clone)/AuctionRecord/close", "tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnInfo");
        Leave();

        // A new guild's auction: a bid at the price shown makes the lot the player's and raises
        // its price a tenth; a second bid or a buy-out of a lot he leads is refused.
        Found("Doves");
        Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnAuction");
        gold = CData.playerInfo.nEMoney;
        Assert.Contains("txtPrice1: 100", Script.Show(Cell));
        Tap(Cell + "/btnBid");
        Run("wait CommonCorpAuctionConfirmPanel", "tap CommonCorpAuctionConfirmPanel(Clone)/PanelMain/btnOK");
        Assert.Contains("Your bid leads.", Tip());
        Assert.Equal(gold - 100, CData.playerInfo.nEMoney);
        Assert.Equal(110, CData.corps.GetCorpAuctionAllItems()[0].nCurPrice);
        Tap(Cell + "/btnBid");
        Assert.Contains("Your bid leads already.", Tip());
        Tap(Cell + "/btnBuy");
        Assert.Contains("You lead the bidding already.", Tip());
        Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnInfo");
        Leave();
    }

    [Fact]
    public void JoiningBelowTheGuildsLevelAndFoundingUnderATooLongOrTakenNameAreRefused()
    {
        OpenJoinPanel();
        Run("type " + Join + "/CorpList/sprInput/KeyInput Dragons", "tap " + Join + "/CorpList/sprInput/btnSearch",
            "tap " + Join + "/CorpInfo/ActionButton/btnJoin");
        Assert.Contains("Joining needs level 40.", Tip());
        Assert.Equal(0, CData.playerInfo.nCorpsID);

        int gold = CData.playerInfo.nEMoney;
        Run("tap " + Join + "/CorpInfo/ActionButton/btnCreate", "wait CorpCreatePanel",
            "type CorpCreatePanel(Clone)/PanelMain/InputCorpName TheNorthernWolfPack",
            "tap CorpCreatePanel(Clone)/PanelMain/btnCreate");
        Assert.Contains("The name is too long.", Tip());
        Run("type CorpCreatePanel(Clone)/PanelMain/InputCorpName Wolves",
            "tap CorpCreatePanel(Clone)/PanelMain/btnCreate");
        Assert.Contains("That name is taken.", Tip());
        Assert.Equal(0, CData.playerInfo.nCorpsID);
        Assert.Equal(gold, CData.playerInfo.nEMoney);
        Run("tap CorpCreatePanel(Clone)/PanelMain/btnCancel");
        CloseToCity();
    }

    [Fact]
    public void OneKeyJoinsTheFirstGuildThatTakesThePlayer()
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoinOneKey", "wait CorpMainPanel");
        Script.Frames(20);
        Assert.Equal(7001, CData.playerInfo.nCorpsID);
        Assert.Contains("CorpInfo/Info/txtCorpName: Wolves", Script.Show(Info));
        Leave();
    }

    [Fact]
    public void AMemberImpeachesTheAbsentLeaderAndWithdraws()
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        Script.Frames(20);
        // Wolves' leader is offline for days: the impeachment is open to the members.
        const string Delate = Info + "/DelateInfo/Main/ImpeachContent";
        Run("tap " + Info + "/MemberList/btnTanhe", "tap " + Delate + "/Btns/btnImpeach");
        Script.Frames(20);
        Assert.Equal(1, CData.corps.GetMyCorpMemberData(CData.playerInfo.nAccountID).nJoinDelate);
        Assert.Contains("Label: Withdraw", Script.Show(Delate + "/Btns/btnImpeach"));
        Assert.Contains("StandIn", Script.Show(Delate + "/Panel"));
        Run("tap " + Delate + "/Btns/btnImpeach");
        Script.Frames(20);
        Assert.Equal(0, CData.corps.GetMyCorpMemberData(CData.playerInfo.nAccountID).nJoinDelate);
        Assert.Contains("Label: Impeach", Script.Show(Delate + "/Btns/btnImpeach"));
        Run("tap " + Delate + "/Btns/CloseBtn");
        Leave();
    }

    [Fact]
    public void AMemberVisitsTheGuildGroundsFeedsTheBonfireAndComesBack()
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        Script.Frames(20);
        // Wolves' grounds: map.csv 5001, a map of type 3, with its own HUD.
        Run("tap " + Info + "/CorpInfo/BtnFamily", "wait FamilyHUDMainPanel");
        Assert.Equal("5001", UnityEngine.StandIn.Host.LoadedSceneName);
        Assert.Contains("bgLine/Lev: Lv." + CData.playerInfo.nLev, Script.Show("FamilyHUDMainPanel(Clone)/TopContainer"));

        // The bonfire's bonus for gold (config.csv 293: +10% for 50 gold, up to 30%).
        const string Fire = "FamilyHUDMainPanel(Clone)/FamilySubFireInfo";
        int gold = CData.playerInfo.nEMoney;
        Run("tap " + Fire + "/BtnPurchaseBuff", "wait FamilySubBuyFireBuffPanel", "tap FamilySubBuyFireBuffPanel(Clone)/btnOK");
        Assert.Contains("StandIn fed the bonfire: +10%", Tip());
        Assert.Equal(gold - 50, CData.playerInfo.nEMoney);
        Assert.Contains("LabelJingyan: 110%", Script.Show(Fire));
        Run("tap " + Fire + "/BtnPurchaseBuff", "wait FamilySubBuyFireBuffPanel", "tap FamilySubBuyFireBuffPanel(Clone)/btnOK",
            "tap " + Fire + "/BtnPurchaseBuff", "wait FamilySubBuyFireBuffPanel", "tap FamilySubBuyFireBuffPanel(Clone)/btnOK",
            "tap " + Fire + "/BtnPurchaseBuff");
        Assert.Contains("The bonfire burns at its highest.", Tip());
        Assert.Contains("LabelJingyan: 130%", Script.Show(Fire));
        Run("tap FamilyHUDMainPanel(Clone)/BottomRightContainer/BtnExit", "wait MainHUDMainPanel");
        Assert.Equal("1", UnityEngine.StandIn.Host.LoadedSceneName);
        Script.Frames(40);
        Run("tap " + BtnCorp, "wait CorpMainPanel");
        Script.Frames(20);
        Leave();
    }

    // The guild's chat in its grounds: a member's line on the guild's channel (1404, channel 2)
    // shows in the grounds' chat and on the chat's guild page, which the grounds' chat opens.
    [Fact]
    public void AMemberReadsHisGuildsChatInTheGrounds()
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        Script.Frames(20);
        Run("tap " + Info + "/CorpInfo/BtnFamily", "wait FamilyHUDMainPanel", "frames 10");
        Assert.True(GameServer.GameSession.SayInGuild("Guan Yu", "the boss at eight"));
        const string Model = "FamilyHUDMainPanel(Clone)/BottomLeftContainer/UIChatModel";
        for (int i = 0; i < 40 && !(Script.Show(Model) ?? "").Contains("the boss at eight"); i++)
            Script.Frames(5);
        Assert.Contains("txtUserName: [5fd1ff]Guan Yu", Script.Show(Model));
        const string Chat = "ChatPanel(Clone)/Anchor-Left/GameObject";
        Run("tap " + Model + "/BtnChat", "wait ChatPanel", "tap " + Chat + "/crop");
        string page = Script.Show(Chat + "/ChatListNormal");
        Assert.Contains("ChatListItem(Clone)/Name: Guan Yu", page);
        Assert.Contains("ChatListItem(Clone)/OtherContent/RichText: the boss at eight", page);
        Run("tap " + Chat + "/HidePanel/hide", "frames 10");
        Run("tap FamilyHUDMainPanel(Clone)/BottomRightContainer/BtnExit", "wait MainHUDMainPanel", "frames 40");
        Run("tap " + BtnCorp, "wait CorpMainPanel");
        Script.Frames(20);
        Leave();
    }

    [Fact]
    public void AnInvitationIsDeclinedAndAnotherTakenFromTheMessageButton()
    {
        OpenJoinPanel();
        // Two leaders invite the player while he looks at the list (their act: the test's call).
        Assert.True(GameServer.GameSession.InviteToGuild(7002));
        Assert.True(GameServer.GameSession.InviteToGuild(7001));
        Script.Frames(10);
        CloseToCity();
        const string Invites = "CorpInvitePanel(Clone)/PanelMain/InviteList/Scroll View/GameObject";
        Run("tap " + Hud + "/BottomLeftContainer/BtnMessage", "wait CorpInvitePanel");
        string shown = Script.Show(Invites);
        Assert.Contains("0/0/txtUserName: Sun Quan invites you", shown);
        Assert.Contains("1/0/txtCorpName: Wolves", shown);
        // Tigers' declined (on the client alone); Wolves' taken: the player is a member.
        Tap(Invites + "/0/0/BtnCancel");
        Assert.DoesNotContain("Tigers", Script.Show(Invites));
        Tap(Invites + "/0/0/BtnJoin");
        Assert.Contains("You joined the guild.", Tip());
        Assert.Equal(7001, CData.playerInfo.nCorpsID);
        Assert.Empty(CData.corps.GetCorpInviteList());
        Assert.Null(UnityEngine.GameObject.Find(Hud + "/BottomLeftContainer/BtnMessage"));
        Run("tap CorpInvitePanel(Clone)/PanelMain/sprTitle/btnClose", "tap " + BtnCorp, "wait CorpMainPanel");
        Script.Frames(20);
        Assert.Contains("CorpInfo/Info/txtCorpName: Wolves", Script.Show(Info));
        Leave();
    }

    [Fact]
    public void AMemberDrawsTheGuildGiftOnceADayForPoints()
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        Script.Frames(20);
        const string Gift = "CorpMainPanel(Clone)/MainPanel/PageCorpGift";
        Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnActive", "tap " + Gift + "/GiftButtonList/ScrollView/CorpGift/btnGO");
        // fun_config 302500: one draw a day at VIP 0, for 20 guild points.
        string info = Script.Show(Gift + "/CorpGiftInfo");
        Assert.Contains("txtLastTime/value: [ffd97d]1/1", info);
        Assert.Contains("txtNeed/value: [ffd97d]20", info);
        int points = CData.playerInfo.nCorpsDonate;
        Run("tap " + Gift + "/CorpGiftInfo/btnLuckDraw", "wait CommonAwardPanel");
        Assert.Matches("NameLabel: (Ruby|Sapphire)", Script.Show("CommonAwardPanel(Clone)"));
        Assert.Equal(points - 20, CData.playerInfo.nCorpsDonate);
        Script.Frames(40);
        Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask");
        Script.Frames(2);
        Assert.Null(UnityEngine.GameObject.Find("CommonAwardPanel(Clone)"));
        info = Script.Show(Gift + "/CorpGiftInfo");
        Assert.True(info.Contains("txtLastTime/value: [ffd97d]0/1") && info.Contains("txtMyScore/value: " + (points - 20)), info);
        Run("tap " + Gift + "/CorpGiftInfo/btnLuckDraw");
        Assert.Contains("No gift draws left today.", Tip());
        // Each new day the draw is back; once the points are short of one, the day's draw is refused.
        System.Action newDay = () =>
        {
            Assert.True(GameServer.GameSession.NewDay());
            for (int i = 0; i < 40 && !Script.Show(Gift + "/CorpGiftInfo").Contains("txtLastTime/value: [ffd97d]1/1"); i++)
                Script.Frames(5);
            Assert.Contains("txtLastTime/value: [ffd97d]1/1", Script.Show(Gift + "/CorpGiftInfo"));
        };
        for (int day = 0; day < 10 && CData.playerInfo.nCorpsDonate >= 20; day++)
        {
            newDay();
            Run("tap " + Gift + "/CorpGiftInfo/btnLuckDraw", "wait CommonAwardPanel");
            Script.Frames(40);
            Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask");
            Script.Frames(2);
        }
        newDay();
        Assert.Contains("txtNeed/value: [ff3131]20", Script.Show(Gift + "/CorpGiftInfo"));
        Run("tap " + Gift + "/CorpGiftInfo/btnLuckDraw");
        Assert.Contains("Not enough guild points.", Tip());
        Run("tap " + Gift + "/CorpGiftInfo/btnClose", "tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnInfo");
        Leave();
    }

    [Fact]
    public void AMemberTakesAShareOfARedPacketAndSeesWhoTookTheRest()
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        Script.Frames(20);
        const string Packets = "CorpMainPanel(Clone)/MainPanel/PageCorpRedPacket/Right/Scroll View/GameObject";
        const string View = "CorpSubRedPacketViewPanel(Clone)/RedPacket";
        Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnRedPacket");
        Script.Frames(10);
        // Wolves' packets: Guan Yu's 100 gold in four shares, Zhang Fei's all taken.
        string shown = Script.Show(Packets);
        Assert.Contains("roleName: From Guan Yu", shown);
        Assert.Contains("roleName: From Zhang Fei", shown);
        int row = CData.corps.GetCorpRedPacket().FindIndex(p => p.strRoleName == "Guan Yu");
        int gold = CData.playerInfo.nEMoney;
        Tap(Packets + "/" + row + "/0/packet");
        Run("wait CorpSubRedPacketViewPanel");
        Script.Frames(10);
        Assert.Equal(gold + 25, CData.playerInfo.nEMoney);
        string view = Script.Show(View);
        Assert.Contains("cost/Label: You took 25 gold", view);
        Assert.Contains("content/Label: 1/4 shares taken: 25/100 gold", view);
        Run("tap " + View + "/btnClose");
        // Zhang Fei's is empty: it only shows who took it.
        row = CData.corps.GetCorpRedPacket().FindIndex(p => p.strRoleName == "Zhang Fei");
        Tap(Packets + "/" + row + "/0/packet");
        Run("wait CorpSubRedPacketViewPanel");
        Script.Frames(10);
        view = Script.Show(View);
        Assert.Contains("Guan Yu took 30 gold", view);
        Assert.Contains("txtNothing: All taken.", view);
        Assert.Equal(gold + 25, CData.playerInfo.nEMoney);
        Run("tap " + View + "/btnClose", "tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnInfo");
        Leave();
    }

    [Fact]
    public void AMemberSendsHisRedPacketToTheGuild()
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        Script.Frames(20);
        const string Mine = "CorpMainPanel(Clone)/MainPanel/PageCorpRedPacket/Center/Scroll View/GameObject/0/0/packet1";
        const string Send = "CorpSubRedPacketSendPanel(Clone)/RedPacket";
        Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnRedPacket");
        Script.Frames(10);
        // The player holds a small red packet (dict_red_bag 1: 100 gold, 2 to 10 shares).
        string shown = Script.Show(Mine);
        Assert.Contains("redPacketName: Small red packet", shown);
        Assert.Contains("sprCoin/Label: 100", shown);
        int gold = CData.playerInfo.nEMoney;
        Tap(Mine + "/button");
        Run("wait CorpSubRedPacketSendPanel");
        string send = Script.Show(Send);
        Assert.Contains("count: 2", send);
        Assert.Contains("cost/Label: 0", send);
        // Doubled (the kind's rates x1-x3): the packet holds 200 gold, the player pays the extra 100.
        Run("tap " + Send + "/btnAdd");
        Tap("CorpSubRedPacketSendPanel(Clone)/Add/Scroll View/GameObject/1/0");
        Run("tap CorpSubRedPacketSendPanel(Clone)/Add/button");
        send = Script.Show(Send);
        Assert.Contains("value/Label: 200", send);
        Assert.Contains("cost/Label: 100", send);
        // Short of the extra gold (spent elsewhere): the pay prompt, nothing sent.
        WithGold(99, () =>
        {
            Run("tap " + Send + "/button", "wait PayPanel", "tap PayPanel(Clone)/PanelMain/btnCancel");
            Assert.NotEmpty(CData.corps.GetMyRedPacket());
        });
        Run("tap " + Send + "/button");
        Assert.Contains("The red packet is sent.", Tip());
        Script.Frames(10);
        Assert.Null(UnityEngine.GameObject.Find("CorpSubRedPacketSendPanel(Clone)"));
        CRedPacketUnitData sent = CData.corps.GetCorpRedPacket().Find(p => p.strRoleName == "StandIn");
        Assert.Equal(200, sent.nEMoney);
        Assert.Equal(gold - 100, CData.playerInfo.nEMoney);
        // It stays his, sent: its button views who took what (no second send).
        Assert.Contains("sprBtnName: sprite btnView", Script.Show(Mine));
        Tap(Mine + "/button");
        Run("wait CorpSubRedPacketViewPanel");
        Script.Frames(10);
        Assert.Contains("content/Label: 0/2 shares taken: 0/200 gold", Script.Show("CorpSubRedPacketViewPanel(Clone)/RedPacket"));
        Run("tap CorpSubRedPacketViewPanel(Clone)/RedPacket/btnClose");
        Assert.Equal(gold - 100, CData.playerInfo.nEMoney);
        Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnInfo");
        Leave();
    }

    const string Task = "CorpMainPanel(Clone)/MainPanel/PageCorpTask/TaskDesc";

    // The player joins Wolves and opens its task tab: the day's first task shows, none done yet.
    static string JoinAndOpenTheFirstTask()
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        Script.Frames(20);
        Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnTask", "frames 10");
        string task = Script.Show(Task);
        Assert.Contains("txtTaskInfo: Patrol the guild's roads.", task);
        Assert.Contains("txtStep: Guild tasks today: 0/3", task);
        return task;
    }

    // A member's guild task (task_template.csv type 6) finished at once for gold (config.csv
    // 75: 20 gold, three tasks a day); its reward (award_config.csv) is paid and the next task shows.
    [Fact]
    public void AMemberFinishesAGuildTaskAtOnceForGold()
    {
        string task = JoinAndOpenTheFirstTask();
        Assert.Contains("btnFastComplete/txtEMoneyCost: 20", task);
        // Short of its gold: the pay prompt, the task stays.
        WithGold(19, () => Run("tap " + Task + "/btnFastComplete", "wait PayPanel", "tap PayPanel(Clone)/PanelMain/btnCancel"));
        Assert.Contains("txtStep: Guild tasks today: 0/3", Script.Show(Task));
        int gold = CData.playerInfo.nEMoney;
        long coins = CData.playerInfo.nMoney;
        Run("tap " + Task + "/btnFastComplete", "frames 10");
        task = Script.Show(Task);
        Assert.Contains("txtTaskInfo: Bring supplies to the guild hall.", task);
        Assert.Contains("txtStep: Guild tasks today: 1/3", task);
        Assert.Equal(gold - 20, CData.playerInfo.nEMoney);
        Assert.Equal(coins + 1500, CData.playerInfo.nMoney);
        Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnInfo");
        Leave();
    }

    // On a new day a member's first guild task (task_template.csv 6101) asks for stage 1-2's
    // fight: its go button fights the stage, the fight won does it; back on the task page the award
    // button hands it in (1418 op 1) for its reward (award_config.csv: 1500 coins) and the next task
    // shows. The day turns again after: the guild's tasks start over.
    [Fact]
    public void AMemberWinsHisGuildTasksFightAndTakesItsAward()
    {
        Assert.True(GameServer.GameSession.NewDay());
        try
        {
            JoinAndOpenTheFirstTask();
            Run("tap " + Task + "/btnGOTO");
            CityFixture.WinTheFight();
            // Back on the task page: the task is done, its reward waits for the award button.
            for (int i = 0; i < 40 && UnityEngine.GameObject.Find(Task + "/btnGetAward") == null; i++)
                Script.Frames(10);
            Assert.NotNull(UnityEngine.GameObject.Find(Task + "/btnGetAward"));
            Assert.Null(UnityEngine.GameObject.Find(Task + "/btnGOTO"));
            Assert.Contains("AwardList/UIItemIcon(Clone)/txtAmount: 1500", Script.Show(Task));
            long coins = CData.playerInfo.nMoney;
            Run("tap " + Task + "/btnGetAward", "frames 10");
            string task = Script.Show(Task);
            Assert.Contains("txtTaskInfo: Bring supplies to the guild hall.", task);
            Assert.Contains("txtStep: Guild tasks today: 1/3", task);
            Assert.Equal(coins + 1500, CData.playerInfo.nMoney);
            Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnInfo");
            Leave();
        }
        finally
        {
            Assert.True(GameServer.GameSession.NewDay());
        }
    }

    // On a new day a member does all three of the day's guild tasks (config.csv 75) at once
    // for gold: the task page then shows no task, only its label that the day's tasks are done. The
    // day turns again after: the guild's tasks start over.
    [Fact]
    public void AMembersGuildTasksAllDoneShowTheirDoneLabel()
    {
        Assert.True(GameServer.GameSession.NewDay());
        try
        {
            JoinAndOpenTheFirstTask();
            for (int done = 1; done <= 3; done++)
            {
                Run("tap " + Task + "/btnFastComplete");
                string shown = done < 3 ? "txtStep: Guild tasks today: " + done + "/3" : "txtTaskComplete: ";
                for (int i = 0; i < 40 && !(Script.Show(Task) ?? "").Contains(shown); i++)
                    Script.Frames(5);
            }
            string task = Script.Show(Task);
            Assert.Contains("txtTaskComplete: All of today's guild tasks are done.", task);
            Assert.DoesNotContain("txtTaskInfo: ", task);
            Assert.Null(UnityEngine.GameObject.Find(Task + "/btnFastComplete"));
            Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnInfo");
            Leave();
        }
        finally
        {
            Assert.True(GameServer.GameSession.NewDay());
        }
    }

    // The guild tasks' and grounds' checks: at level 15 (fun_open.csv: the guild 4018 opens at 15, its tasks 5003
    // at 16, the grounds' bonfire 1016 at 20; a lower level sends the whole open list) a member's task
    // tab and grounds button tell when they open. The guild's own check has no message: at 14 the HUD hides
    // the guild button. The level is put back (its windows closed).
    [Fact]
    public void BelowTheirLevelsTheGuildsTasksAndGroundsTellWhenTheyOpen()
    {
        try
        {
            Player.Program.Server.SetLevel(15);
            for (int i = 0; i < 20 && CData.playerInfo.IsFunOpen(5003); i++)
                Script.Frames(5);
            OpenJoinPanel();
            Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
            Script.Frames(20);
            Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnTask");
            Assert.Contains("Guild tasks opens at level 16.", Tip());
            Run("tap " + Info + "/CorpInfo/BtnFamily");
            Assert.Contains("Bonfire opens at level 20.", Tip());
            Assert.Equal("1", UnityEngine.StandIn.Host.LoadedSceneName);
            Leave();
            Player.Program.Server.SetLevel(14);
            // The HUD redraws its menu at its next half-second tick (CStageDefine.UI_RED_POINT_CHECK_TIME),
            // up to 16 frames after the function list changed: ten frames fell short of it now and then.
            for (int i = 0; i < 20 && (CData.playerInfo.IsFunOpen(4018) || UnityEngine.GameObject.Find(BtnCorp) != null); i++)
                Script.Frames(5);
            Assert.Null(UnityEngine.GameObject.Find(BtnCorp));
        }
        finally
        {
            Player.Program.Server.SetLevel(30);
        }
        CityFixture.LevelWindowsClosed(30, 5003);
        Assert.NotNull(UnityEngine.GameObject.Find(BtnCorp));
    }

    // In Wolves' grounds the guild boss (config.csv 259: Dong Zhuo, 100000 life) stands up;
    // the boss button walks the role to it and its panel shows its life left and the members'
    // damage; an inspiration for gold (config.csv 257: 20 gold, +10%); then he fights it (1056 op 4:
    // his stages' line-up for 20 s, duplicate_type.csv 500040): the result tells his heroes' damage
    // (1058), back on the boss's panel the rank holds him and his cooldown runs (1019, config.csv 906).
    [Fact]
    public void AMemberWalksToTheGuildBossInspiresHimselfAndFightsIt()
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        Script.Frames(20);
        Run("tap " + Info + "/CorpInfo/BtnFamily", "wait FamilyHUDMainPanel", "frames 10");
        // One level: the button's (the duplicate's id % 1000) and the panel's (monster_data.csv).
        Assert.Contains("BtnBoss/txtLevel: Boss Lv.40", Script.Show("FamilyHUDMainPanel(Clone)/BottomContainer"));
        Run("tap FamilyHUDMainPanel(Clone)/BottomContainer/BtnBoss", "wait CorpBossPanel", "frames 10");
        const string Boss = "CorpBossPanel(Clone)/BossBattleInfoPanel";
        string boss = Script.Show(Boss);
        Assert.Contains("LabelBossName: Dong Zhuo", boss);
        Assert.Contains("LabelBossLevel: [ff0000]Lv.40", boss);
        Assert.Contains("DamagePercentLabel: 62%", boss);
        Assert.Contains("Rank0/NameLabel: Guan Yu", boss);
        Assert.Contains("Rank1/DamageLabel: 15000", boss);
        // Short of the inspiration's gold: the pay prompt, nothing asked.
        WithGold(19, () => Run("tap " + Boss + "/BossInfo/PanelInfo/SpecialInspireBtn", "wait PayPanel", "tap PayPanel(Clone)/PanelMain/btnCancel"));
        Assert.Equal(0, CData.duplicate.GetCorpBossInspire());
        int gold = CData.playerInfo.nEMoney;
        Run("tap " + Boss + "/BossInfo/PanelInfo/SpecialInspireBtn");
        Assert.Contains("Inspired: your attack is stronger.", Tip());
        Assert.Equal(gold - 20, CData.playerInfo.nEMoney);

        const string Result = "FightResultPanel(Clone)";
        Run("tap " + Boss + "/BossInfo/FightBtn", "wait FightHUDMainPanel");
        for (int i = 0; i < 40 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
            Script.Frames(30);
        int damage = 0;
        foreach (CCorpBossOverSubUnitData hero in CData.duplicate.GetCorpBossOverInfo().listCorpBossGeneralDamage)
            damage += hero.iDamage;
        Assert.True(damage > 0);
        string result = Script.Show(Result + "/SubPanel");
        Assert.Contains("FamilyBoss/Damage: " + damage, result);
        Assert.Contains("Role1/name: GuanYu", result);
        for (int i = 0; i < 5 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
        {
            Script.Frames(Script.SettleFrames * 3);
            Script.Tap(Result + "/BGPanel/maskPanel/mask");
        }
        Run("wait CorpBossPanel", "frames 10");
        boss = Script.Show(Boss);
        Assert.Contains("Rank2/NameLabel: StandIn", boss);
        Assert.Contains("Rank2/DamageLabel: " + damage, boss);
        Assert.Matches("CoolTimeLabel: 0[0-5]:[0-5][0-9]", boss);
        Assert.Empty(CGlobalData.lstAwardList);
        // The cooldown cleared for gold (config.csv 906: 20 gold): he may fight again.
        gold = CData.playerInfo.nEMoney;
        Run("tap " + Boss + "/BossInfo/Time/ClearTimeBtn", "wait CommonClearCDTimePanel",
            "tap CommonClearCDTimePanel(Clone)/PanelMain/btnOK", "frames 10");
        Assert.Equal(gold - 20, CData.playerInfo.nEMoney);
        // The panel's countdown, still pending, can show a few seconds more once (the client's server
        // clock steps back while a heartbeat is asked: CPlayerInfoData.CheckActionHeartBeat) and then
        // run out: a bounded wait for it to go.
        for (int i = 0; i < 60 && (CData.duplicate.GetCorpBossCDTime() > 0 || Script.Show(Boss).Contains("CoolTimeLabel")); i++)
            Script.Frames(5);
        Assert.Equal(0, CData.duplicate.GetCorpBossCDTime());
        Assert.DoesNotContain("CoolTimeLabel", Script.Show(Boss));
        Assert.NotNull(UnityEngine.GameObject.Find(Boss + "/BossInfo/FightBtn"));
        Run("tap " + Boss + "/sprBackground/BtnReturn", "wait FamilyHUDMainPanel",
            "tap FamilyHUDMainPanel(Clone)/BottomRightContainer/BtnExit", "wait MainHUDMainPanel");
        Script.Frames(40);
        Run("tap " + BtnCorp, "wait CorpMainPanel");
        Script.Frames(20);
        Leave();
    }

    // The world chat's line of Ma Chao's (the list keeps other players' earlier lines) opens his panel.
    static void OpenHisChatLine()
    {
        Run("tap " + Hud + "/BottomLeftContainer/UIChatModel/BtnChat", "wait ChatPanel", "tap ChatPanel(Clone)/Anchor-Left/GameObject/world", "frames 5");
        Run("tap " + CityFixture.RowWith("ChatListItem(Clone)", "any guild for me?") + "/OtherFace", "wait PlayerOperaPanel");
    }

    // A member invites a player without a guild from his world chat line (Ma Chao, no guild
    // member's id); a second invitation is refused: the guild invited him already.
    [Fact]
    public void AMemberInvitesAPlayerFromHisChatLine()
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        Script.Frames(20);
        Run("tap " + Return, "wait MainHUDMainPanel");
        GameServer.Server world = Player.Program.Server;
        world.Say(world.FindOther("Ma Chao"), 1, "any guild for me?");
        OpenHisChatLine();
        const string Opera = "PlayerOperaPanel(Clone)/PanelMain";
        Assert.Contains("txtPlayerName: Ma Chao", Script.Show(Opera + "/PlayerInfo"));
        Run("tap " + Opera + "/Buttons/btnInvite");
        Assert.Contains("Your request has been sent.", Tip());
        Run("tap " + Opera + "/Buttons/btnInvite");
        Assert.Contains("Your guild has invited this player already.", Tip());
        // The tip closed the chat; the player's panel is closed by its button.
        Run("tap " + Opera + "/btnClose", "frames 10");
        Assert.Null(UnityEngine.GameObject.Find("ChatPanel(Clone)/Anchor-Left/GameObject"));
        Assert.Null(Script.Show(Opera));
        Run("tap " + BtnCorp, "wait CorpMainPanel");
        Script.Frames(20);
        Leave();
        // Out of the guild, his invite button is grey and does nothing.
        OpenHisChatLine();
        Assert.False(Script.Tap(Opera + "/Buttons/btnInvite"));
        Assert.NotNull(Script.Show(Opera));
        Run("tap " + Opera + "/btnClose", "frames 10");
        if (UnityEngine.GameObject.Find("ChatPanel(Clone)/Anchor-Left/GameObject") != null)
            Run("tap ChatPanel(Clone)/Anchor-Left/GameObject/HidePanel/hide", "frames 10");
        Assert.Null(Script.Show(Opera));
    }

    // A member of Wolves (joined: the guild's resource boss is asked for, 1481 op 1/2) goes out to
    // the world, where it stands (at -3, 8), near it, taps it and walks to it: its panel opens.
    static void JoinAndWalkToTheResourceBoss()
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        Script.Frames(20);
        Run("tap " + Return, "wait MainHUDMainPanel", "frames 31", "tap " + Hud + "/BottomRightContainer/BtnMain");
        for (int i = 0; i < 40 && UnityEngine.GameObject.Find("familyResBoss") == null; i++)
            Script.Frames(5);
        Assert.NotNull(UnityEngine.GameObject.Find("familyResBoss"));
        UnityEngine.Vector3 boss = new UnityEngine.Vector3(-3f, 0f, 8f);
        // A step away first if a walk ended beside it.
        if (UnityEngine.Vector3.Distance(CSocialRole.controlRole.transform.position, boss) <= 1f)
        {
            Assert.True(Script.TapGround(boss.x, boss.z - 2.5f));
            Script.Frames(10);
        }
        for (int hop = 0; hop < 12 && UnityEngine.Vector3.Distance(CSocialRole.controlRole.transform.position, boss) > 2.5f; hop++)
        {
            UnityEngine.Vector3 at = CSocialRole.controlRole.transform.position;
            UnityEngine.Vector3 to = at + (boss - at).normalized * System.Math.Min(2.5f, UnityEngine.Vector3.Distance(at, boss) - 2f);
            Assert.True(Script.TapGround(to.x, to.z));
            Script.Frames(10);
        }
        Assert.True(Script.TapGround(boss.x, boss.z));
        Run("wait CorpResBossPanel", "frames 10");
    }

    // Out of the world to the city, then out of the guild.
    static void BackFromTheWorldAndLeave()
    {
        Assert.Empty(CGlobalData.lstAwardList);
        Run("wait MainHUDMainPanel", "tap " + Hud + "/BottomRightContainer/BtnMainWorld", "frames 40");
        Run("tap " + BtnCorp, "wait CorpMainPanel");
        Script.Frames(20);
        Leave();
    }

    static void CloseFightResult()
    {
        for (int i = 0; i < 5 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
        {
            Script.Frames(Script.SettleFrames * 3);
            Script.Tap("FightResultPanel(Clone)/BGPanel/maskPanel/mask");
        }
    }

    static void WaitFightResult()
    {
        for (int i = 0; i < 40 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
            Script.Frames(30);
    }

    const string ResBoss = "CorpResBossPanel(Clone)/MainInfoPanel/ScoreRank";

    // The resource boss's panel (its life, the resource war's ranking, 1484); the member
    // fights it (op 3) with his line-up: the result tells his damage and the points it won (op 13),
    // the boss (1000 life) falls (op 4) and leaves the world, and its panel tells the war is over.
    [Fact]
    public void AMemberWalksToTheResourceBossInTheWorldAndFightsIt()
    {
        JoinAndWalkToTheResourceBoss();
        string shown = Script.Show("CorpResBossPanel(Clone)/MainInfoPanel");
        Assert.Contains("BossInfo/hpBar/txtValue: 100%", shown);
        Assert.Contains("PlayerScoreList/ScoreList/GameObject/0/0/txtUserName: [ffa800]XuChu", shown);
        Run("tap " + ResBoss + "/ActionButtons/BtnBattleBoss", "wait FightHUDMainPanel");
        WaitFightResult();
        string result = Script.Show("FightResultPanel(Clone)/SubPanel/CorpResBoss");
        Assert.Contains("Damage: 1000", result);
        Assert.Contains("Score: 1000", result);
        CloseFightResult();
        Run("wait CorpResBossPanel", "wait CommonConfirmPanel");
        Assert.Contains("content: The resource boss is gone", Script.Show("CommonConfirmPanel(Clone)/PanelMain"));
        Assert.Null(UnityEngine.GameObject.Find("familyResBoss"));
        Run("tap CommonConfirmPanel(Clone)/PanelMain/btnOK1", "frames 10");
        Assert.Null(Script.Show("CorpResBossPanel(Clone)"));
        BackFromTheWorldAndLeave();
        // The next war: the boss stands again for the other tests.
        Player.Program.Server.FindGuild(7001).ResBossLife = -1;
    }

    // From the boss's panel the member challenges a player of another guild (1486: those
    // he may fight, by points; 1481 op 5, the fight duplicate_type.csv 600201, type 27) and beats
    // him: the result tells the points won (op 8, a tenth of the rival's 300), his log holds them.
    [Fact]
    public void AMemberChallengesARivalOfTheResourceWar()
    {
        JoinAndWalkToTheResourceBoss();
        const string List = "CorpResBossPanel(Clone)/ScoreBattlePanel/MainPanel/ListObject/Scroll View/GameObject/";
        Run("tap " + ResBoss + "/ActionButtons/BtnBattleUser", "frames 10");
        string list = Script.Show(List + "0/0/BaseRankInfo");
        Assert.Contains("BtnRoleInfo/txt: Rival4", list);
        Assert.Contains("txtScore: 300", list);
        Tap(List + "0/0/BtnBattle");
        Run("wait FightHUDMainPanel");
        WaitFightResult();
        Assert.Contains("LabelScoreInfo: You won 30 points.", Script.Show("FightResultPanel(Clone)/SubPanel/CorpResBossPVP"));
        CloseFightResult();
        // Back on the boss's panel his log holds the win (1482).
        Run("wait CorpResBossPanel");
        for (int i = 0; i < 40 && !(Script.Show(ResBoss + "/BattleInfo") ?? "").Contains("Rival4"); i++)
            Script.Frames(5);
        Assert.Contains("txtInfo: You beat Rival4 and won 30 points.", Script.Show(ResBoss + "/BattleInfo"));
        // The guild's tab: its members' fights (1483) and the guilds' ranking (1485).
        Run("tap " + ResBoss + "/TopBtnList/BtnCorp", "frames 20");
        string corps = Script.Show(ResBoss);
        Assert.Contains("BattleInfo/txtInfo: StandIn beat Rival4 and won 30 points.", corps);
        Assert.Contains("CorpScoreList/ScoreList/GameObject/0/0/txtCorpName: [ffa800]Wei", corps);
        Run("tap " + Return, "frames 10");
        Assert.Null(Script.Show("CorpResBossPanel(Clone)"));
        BackFromTheWorldAndLeave();
        // Out of the guild, its boss leaves the world.
        Assert.Null(UnityEngine.GameObject.Find("familyResBoss"));
    }

    // The number the panel under PATH shows after LABEL (e.g. "MyRankInfo/txtScore: "), once its answer came.
    static int Shown(string path, string label)
    {
        System.Text.RegularExpressions.Regex number = new System.Text.RegularExpressions.Regex(System.Text.RegularExpressions.Regex.Escape(label) + @"(\d+)");
        for (int i = 0; i < 40 && !number.IsMatch(Script.Show(path) ?? ""); i++)
            Script.Frames(5);
        return int.Parse(number.Match(Script.Show(path) ?? "").Groups[1].Value);
    }

    // The challenge's rankings and cooldown: a won challenge adds its points to the member's score and his
    // guild's (1484/1485: his rank and score, the rows by points), and the next challenge waits for
    // config.csv 909's cooldown (1019): its button gives way to the countdown. (An earlier test's
    // challenge has cooled down: the server's cooldown set over first; the second rival, Rival3, is
    // fought, whose points no other test reads.)
    [Fact]
    public void AWonChallengeCountsInTheRankingsAndTheNextWaitsForItsCooldown()
    {
        Player.Program.Server.Player.ResUserCDEnd = 0;
        JoinAndWalkToTheResourceBoss();
        const string Mine = "PlayerScoreList/MyRankInfo/txtScore: ", Ours = "CorpScoreList/MyRankInfo/txtScore: ";
        int score = Shown(ResBoss, Mine);
        Run("tap " + ResBoss + "/TopBtnList/BtnCorp", "frames 20");
        int guild = Shown(ResBoss, Ours);
        Run("tap " + ResBoss + "/TopBtnList/BtnUser", "frames 20");
        const string List = "CorpResBossPanel(Clone)/ScoreBattlePanel/MainPanel/ListObject/Scroll View/GameObject/";
        Run("tap " + ResBoss + "/ActionButtons/BtnBattleUser", "frames 10");
        Assert.Contains("BtnRoleInfo/txt: Rival3", Script.Show(List + "1/0/BaseRankInfo"));
        Tap(List + "1/0/BtnBattle");
        Run("wait FightHUDMainPanel");
        WaitFightResult();
        int won = Shown("FightResultPanel(Clone)/SubPanel/CorpResBossPVP", "LabelScoreInfo: You won ");
        Assert.True(won > 0);
        CloseFightResult();
        Run("wait CorpResBossPanel");
        for (int i = 0; i < 40 && !(Script.Show(ResBoss) ?? "").Contains(Mine + (score + won)); i++)
            Script.Frames(5);
        string shown = Script.Show(ResBoss);
        // Below XuChu's 3200 and ZhaoYun's 2100, the third.
        Assert.Contains("PlayerScoreList/MyRankInfo/txtRank: 3", shown);
        Assert.Contains("PlayerScoreList/ScoreList/GameObject/2/0/txtUserName: [00a2ff]StandIn", shown);
        Assert.Contains("PlayerScoreList/ScoreList/GameObject/2/0/txtScore: [00a2ff]" + (score + won), shown);
        Assert.Contains(Mine + (score + won), shown);
        for (int i = 0; i < 40 && !(Script.Show(ResBoss) ?? "").Contains("txtUserDelayTime"); i++)
            Script.Frames(5);
        Assert.Contains("ActionButtons/txtUserDelayTime: [5fd1ff]Next fight in", Script.Show(ResBoss));
        Assert.False(Script.Tap(ResBoss + "/ActionButtons/BtnBattleUser"));
        Assert.Null(Script.Show("CorpResBossPanel(Clone)/ScoreBattlePanel"));
        Run("tap " + ResBoss + "/TopBtnList/BtnCorp", "frames 20");
        for (int i = 0; i < 40 && !(Script.Show(ResBoss) ?? "").Contains(Ours + (guild + won)); i++)
            Script.Frames(5);
        shown = Script.Show(ResBoss);
        Assert.Contains(Ours + (guild + won), shown);
        Assert.Contains("CorpScoreList/ScoreList/GameObject/2/0/txtCorpName: [00a2ff]Wolves", shown);
        Run("tap " + Return, "frames 10");
        BackFromTheWorldAndLeave();
        Player.Program.Server.Player.ResUserCDEnd = 0;
    }

    // A member of Wolves invited by two other guilds: taking one sends nothing (he is in a
    // guild already); one key declines them all, and the message button goes.
    [Fact]
    public void AMemberCannotTakeAnInvitationAndDeclinesThemAllAtOnce()
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        Script.Frames(20);
        Assert.True(GameServer.GameSession.InviteToGuild(7002));
        Assert.True(GameServer.GameSession.InviteToGuild(7003));
        Script.Frames(10);
        const string Invites = "CorpInvitePanel(Clone)/PanelMain/InviteList/Scroll View/GameObject";
        Run("tap " + Return, "wait MainHUDMainPanel", "tap " + Hud + "/BottomLeftContainer/BtnMessage", "wait CorpInvitePanel");
        Tap(Invites + "/0/0/BtnJoin");
        Script.Frames(10);
        Assert.Equal(7001, CData.playerInfo.nCorpsID);
        Assert.Equal(2, CData.corps.GetCorpInviteList().Count);
        Run("tap CorpInvitePanel(Clone)/PanelMain/BtnCancelOneKey");
        Assert.Empty(CData.corps.GetCorpInviteList());
        Assert.DoesNotContain("Tigers", Script.Show(Invites) ?? "");
        Assert.Null(UnityEngine.GameObject.Find(Hud + "/BottomLeftContainer/BtnMessage"));
        Run("tap CorpInvitePanel(Clone)/PanelMain/sprTitle/btnClose", "tap " + BtnCorp, "wait CorpMainPanel");
        Script.Frames(20);
        Leave();
    }

    const string War = "The siege has begun: this waits until it ends.";

    // The member looks at the siege map from the guild's events and comes back to its info page.
    static void LookAtTheSiegeMap()
    {
        Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnActive",
            "tap CorpMainPanel(Clone)/MainPanel/PageCorpGift/GiftButtonList/ScrollView/CorpBattle/btnGO",
            "wait GuildWarPanel", "frames 20", "tap " + Return, "frames 10");
        if (CUIManager.singleton.IsUIPanelVisiableByID(6200))
            Run("tap " + Return);
        Run("wait CorpMainPanel", "tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnInfo");
    }

    // The siege opens or closes (the server's clock moved into dict_fix_activity.csv's window for
    // the guild war and back: GameSession.OpenSiege, once the siege map was seen).
    static void Siege(bool open)
    {
        Assert.True(GameServer.GameSession.OpenSiege(open));
        for (int i = 0; i < 20 && CData.guildwar.CheckGuildWarActivityOpen() != open; i++)
            Script.Frames(5);
        Assert.Equal(open, CData.guildwar.CheckGuildWarActivityOpen());
    }

    // While the siege is open a member of Wolves may neither impeach its absent
    // leader nor quit.
    [Fact]
    public void WhileTheSiegeIsOpenAMemberNeitherImpeachesNorQuits()
    {
        OpenJoinPanel();
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        Script.Frames(20);
        LookAtTheSiegeMap();
        try
        {
            Siege(true);
            Run("tap " + Info + "/MemberList/btnTanhe");
            Assert.Contains(War, Tip());
            Assert.Null(Script.Show(Info + "/DelateInfo"));
            Run("tap " + Info + "/MemberList/btnQuit");
            Assert.Contains(War, Tip());
            Assert.Null(Script.Show("CommonConfirmPanel(Clone)"));
        }
        finally
        {
            Siege(false);
        }
        Assert.Equal(7001, CData.playerInfo.nCorpsID);
        Leave();
    }

    // A leader with a member may not disband the guild; while the siege is open
    // he may neither kick the member nor open the management.
    [Fact]
    public void ALeaderWithAMemberNeitherDisbandsNorWhileTheSiegeIsOpenKicksOrManages()
    {
        Found("Storks");
        LookAtTheSiegeMap();
        OpenManagement();
        Run("tap " + Mgr + "/Buttons/btnApply");
        Assert.True(Script.Tap(Row("PageApplyDetail/ApplyUserList", 0) + "/btnYes"));
        Script.Frames(20);
        Run("tap " + Mgr + "/Buttons/btnDelete", "tap " + Mgr + "/SubPageList/PageDelete/btnDelete");
        Assert.Contains("Hand over or dismiss the members first.", Tip());
        Run("tap " + Mgr + "/Buttons/btnMember");
        Assert.True(Script.Tap(Row("PageMembers/MemberList", 1)));
        try
        {
            Siege(true);
            Run("tap " + Sheet + "/btnTick");
            Assert.Contains(War, Tip());
            Assert.Null(Script.Show("CommonConfirmPanel(Clone)"));
            CloseManagement();
            Run("tap " + Info + "/CorpInfo/btnCorpManage");
            Assert.Contains(War, Tip());
            Assert.False(CUIManager.singleton.IsUIPanelVisiableByID(1571));
        }
        finally
        {
            Siege(false);
        }
        Assert.Equal(2, CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID).members.Count);
        OpenManagement();
        Run("tap " + Mgr + "/Buttons/btnMember");
        Assert.True(Script.Tap(Row("PageMembers/MemberList", 1)));
        Run("tap " + Sheet + "/btnTick", "tap " + Ok);
        Script.Frames(20);
        CloseManagement();
        Leave();
    }
}
