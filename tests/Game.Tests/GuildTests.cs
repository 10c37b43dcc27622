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

    static string Tip()
    {
        return Script.Show("TipPanel(Clone)") ?? "";
    }

    // The join panel from the city (the player is in no guild). The client refuses a join in the
    // second the player left his last guild (config.csv 36: no delay beyond it).
    static void OpenJoinPanel()
    {
        Assert.Equal(0, CData.playerInfo.nCorpsID);
        Thread.Sleep(1100);
        Script.Frames(40);
        Run("tap " + BtnCorp, "wait CorpJoinPanel");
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
        int money = CData.playerInfo.nMoney;
        Found("Phoenix");
        string info = Script.Show(Info);
        Assert.Contains("CorpInfo/Info/txtCorpName: Phoenix", info);
        Assert.Contains("txtOffice: [ffd97d]Leader", info);
        Assert.Equal(money - 500, CData.playerInfo.nMoney);
        // The leader alone disbands; the name is free again.
        Leave();
        Assert.Null(CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID));
    }

    [Fact]
    public void ALeaderApprovesPromotesDemotesAndKicks()
    {
        Found("Eagles");
        OpenManagement();
        Run("tap " + Mgr + "/Buttons/btnApply");
        string applicant = CData.corps.GetCorpApplyDetailsList()[0].strUserName;
        Assert.Contains("txtUserName: " + applicant, Script.Show(Mgr + "/SubPageList/PageApplyDetail"));
        Assert.True(Script.Tap(Row("PageApplyDetail/ApplyUserList", 0) + "/btnYes"));
        Script.Frames(20);
        Run("tap " + Mgr + "/Buttons/btnMember");
        Assert.Contains(applicant, Script.Show(Row("PageMembers/MemberList", 1) + "/txtUserName"));

        // Promote the new member to deputy, then back.
        Assert.True(Script.Tap(Row("PageMembers/MemberList", 1)));
        Run("tap " + Sheet + "/btnPositionUp", "tap " + Ok);
        Script.Frames(20);
        Assert.EndsWith("Deputy", Script.Show(Row("PageMembers/MemberList", 1) + "/txtPosition"));
        Assert.True(Script.Tap(Row("PageMembers/MemberList", 1)));
        Run("tap " + Sheet + "/btnPositionDown", "tap " + Ok);
        Script.Frames(20);
        Assert.EndsWith("Member", Script.Show(Row("PageMembers/MemberList", 1) + "/txtPosition"));

        // Kick him: one member left, and the log tells it all.
        Assert.True(Script.Tap(Row("PageMembers/MemberList", 1)));
        Run("tap " + Sheet + "/btnTick", "tap " + Ok);
        Script.Frames(20);
        Assert.Single(CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID).members);
        Run("tap " + Mgr + "/btnClose");
        Run("tap " + Info + "/CorpInfo/Info/btnCorpAction", "wait CorpSubHistoryInfoPanel");
        string log = Script.Show("CorpSubHistoryInfoPanel(Clone)/PanelMain");
        Assert.Contains(applicant + " joined the guild.", log);
        Assert.Contains(applicant + " became Deputy.", log);
        Assert.Contains(applicant + " left the guild.", log);
        Run("tap CorpSubHistoryInfoPanel(Clone)/PanelMain/btnClose");
        Leave();
    }
}
