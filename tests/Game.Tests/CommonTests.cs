// What every job rests on: the open functions the server sends at login (fun_open.csv, the player's
// level) open the HUD's panels, and a function not yet reached gets the game's own tip; the common
// dialogs show the caller's text and their buttons run the caller's handlers.
using Player;
using Xunit;

[Collection("City")]
public class CommonTests
{
    const string Hud = "MainHUDMainPanel(Clone)";
    const string Return = "MainHUDMainTopPanel(Clone)/Container/btnReturn";

    static void OpenAndReturn(string button, string panel)
    {
        Script.Frames(40);  // CUIPanelContral lets one panel open a second
        Assert.True(Script.Run(new[] { "tap " + button, "wait " + panel, "tap " + Return, "wait MainHUDMainPanel" }), button);
    }

    [Fact]
    public void TheOpenFunctionsOpenTheHudPanels()
    {
        Assert.Contains(CFunOpenConfig.FUN_TYPE_BAG, CData.playerInfo.lstFunOpenID);
        OpenAndReturn(Hud + "/BottomRightContainer/MainMenuList/BtnBag", "BagPanel");
        OpenAndReturn(Hud + "/BottomRightContainer/MainMenuList/BtnEquip", "EquipPanel");
        OpenAndReturn(Hud + "/BottomRightContainer/MainMenuList/BtnTreasure", "TreasureMainPanel");
        OpenAndReturn(Hud + "/TopContainer/Buttons/btnRank", "RankMainPanel");
        OpenAndReturn(Hud + "/TopContainer/Buttons/btnTask", "DayTaskMainPanel");
    }

    [Fact]
    public void AFunctionNotYetReachedShowsTheGamesTip()
    {
        Assert.DoesNotContain(CFunOpenConfig.FUN_TYPE_PLAYER_PRIVILEGE, CData.playerInfo.lstFunOpenID);
        Script.Frames(40);
        Assert.True(Script.Run(new[]
        {
            "tap " + Hud + "/BottomRightContainer/MainMenuList/PlayerTitle/BtnUserState",
            "wait TitleMainPanel",
            "tap TitleMainPanel(Clone)/MainPanel/ConditionInfo/btnPrivilege",
        }));
        // The tip drifts up as it shows (never at the origin that `wait` checks): its label is read.
        Assert.Contains("Privileges opens at level 40", Script.Show("TipPanel(Clone)"));
        Assert.True(Script.Run(new[] { "tap " + Return, "wait MainHUDMainPanel" }));
    }

    [Fact]
    public void TheConfirmDialogShowsTheCallersTextAndRunsItsHandlers()
    {
        string ran = "";
        // A caller (e.g. a friend's removal) asks for a confirmation: its text, its OK and Cancel.
        CUIPanelContral.ShowConfirmDialogWithOKCancel("Remove", "Remove Ann from your friends?", () => ran += "ok", () => ran += "cancel");
        Assert.True(Script.Wait("CommonConfirmPanel"));
        Assert.Contains("PanelMain/content: Remove Ann from your friends?", Script.Show("CommonConfirmPanel(Clone)"));
        Assert.True(Script.Tap("CommonConfirmPanel(Clone)/PanelMain/btnCancel"));
        Script.Frames(2);
        Assert.Equal("cancel", ran);
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID(6001));

        CUIPanelContral.ShowConfirmDialogWithOKCancel("Remove", "Remove Ann from your friends?", () => ran += "ok", () => ran += "cancel");
        Assert.True(Script.Wait("CommonConfirmPanel"));
        Assert.True(Script.Tap("CommonConfirmPanel(Clone)/PanelMain/btnOK"));
        Script.Frames(2);
        Assert.Equal("cancelok", ran);
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID(6001));
    }

    [Fact]
    public void TheStaminaBuyDialogShowsTheTablesPriceAndCancelCloses()
    {
        // config.csv type 3 (cap 999, 120 a buy), fun_config 300100 (2 buys at VIP 0), fun_config_cost 3001000 (50 gold).
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopContainer/SP/BtnAdd", "wait CommonBuyPanel" }));
        string shown = Script.Show("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes");
        Assert.Contains("txtTitle: VIP 0: 2 buys left today", shown);
        Assert.Contains("txtInfo: Buy 120 stamina?", shown);
        Assert.True(Script.Tap("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes/btnCancel"));
        Script.Frames(2);
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID(1625));
    }
}
