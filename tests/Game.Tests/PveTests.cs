// PvE jobs from the city (stubs/GameServer/Pve.cs keeps the progress): the story chapters and their
// stars, a stage's attempts and sweeps, the chapter chests; each test leaves the city as it found it.
using Player;
using UnityEngine;
using Xunit;

[Collection("City")]
public class PveTests
{
    const string Map = "UIDuplicatePanel(Clone)/Map_101/";

    // What is shown under PATH once it holds TEXT (the server's answer may take some frames), or
    // as it is after the wait.
    static string ShowWhen(string path, string text)
    {
        string shown = Script.Show(path);
        for (int i = 0; i < Script.WaitFrames && (shown == null || !shown.Contains(text)); i++)
        {
            Script.Frames(1);
            shown = Script.Show(path);
        }
        return shown;
    }

    // Frames until the game's state meets the condition (the server's answer came), at most a wait.
    static bool Until(System.Func<bool> condition)
    {
        for (int i = 0; i < Script.WaitFrames && !condition(); i++)
            Script.Frames(1);
        return condition();
    }

    // The stamina a test's fights, sweeps or own call took, given back by the server (a call of the
    // stand-in's) until the client holds STAMINA again.
    static void StaminaBack(int stamina)
    {
        Assert.True(GameServer.GameSession.ChangeStaminaElsewhere(stamina - CData.playerInfo.nStrength));
        Assert.True(Until(() => CData.playerInfo.nStrength == stamina));
    }

    static void OpenStory()
    {
        Assert.True(Script.Run(new[]
        {
            "frames 31",   // the game opens a panel a second after the last at the earliest
            "tap MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnBattle",
            "wait UIDuplicatePanel",
        }));
    }

    static void BackToCity()
    {
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        AssertNoAwardLeft();
    }

    // The city as the test found it: no award window open nor award queued for the next one.
    static void AssertNoAwardLeft()
    {
        Assert.False(AwardShown());
        Assert.Empty(CGlobalData.lstAwardList);
        Assert.Empty(CGlobalData.GetAwardPrizeData());
        Assert.Equal(CommonDefine.FUN_TIP_TYPE.FUN_TIP_TYPE_NONE, CGlobalData.nFunTipTypeDoing);
    }

    // The award window shows its batches one a touch of its mask (touches in its first 0.3 s are
    // ignored) and closes after the last, as a user closes it.
    static void CloseAward()
    {
        Assert.True(Script.Wait("CommonAwardPanel"));
        for (int i = 0; i < 5 && AwardShown(); i++)
        {
            Script.Frames(Script.SettleFrames);
            Script.Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask");
        }
        Assert.False(AwardShown());
    }

    static bool AwardShown()
    {
        return CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_COMM_AWARD_PANEL);
    }

    static Color Star(int point, int star)
    {
        return GameObject.Find(Map + "NormalPoint" + point + "/Star/Star" + star).GetComponent<UISprite>().color;
    }

    [Fact]
    public void StoryOpensOnTheFurthestChapterWithTheServersStars()
    {
        OpenStory();
        string shown = ShowWhen("UIDuplicatePanel(Clone)", "NormalPoint2/sprBackground: sprite boss-1");
        Assert.Contains("Map_101/txtCapterName: Yellow Turbans", shown);
        // Stage 1-3 is the next to fight (the boss marker), 1-1 has three stars, 1-2 one.
        Assert.Contains("Map_101/NormalPoint2/sprBackground: sprite boss-1", shown);
        Assert.Equal(Color.white, Star(0, 2));
        Assert.Equal(Color.white, Star(1, 0));
        Assert.Equal(Color.black, Star(1, 1));
        Assert.Equal(4, CData.duplicate.GetDuplicateChapterStar(101));
        BackToCity();
    }

    [Fact]
    public void ChapterChestIsTakenOnceWithEnoughStars()
    {
        OpenStory();
        int coins = CData.playerInfo.nMoney;
        Assert.False(CData.duplicate.CheckDuplicateGetReward(101, 0));
        Assert.True(Script.Tap("UIDuplicatePanel(Clone)/Reward/Box0/BoxSprite"));
        Assert.True(Until(() => CData.duplicate.CheckDuplicateGetReward(101, 0)));
        Assert.True(Until(() => CData.playerInfo.nMoney == coins + 1000));
        // Taken: the chest shows it on the next touch, with what it gave (award_config.csv type 1),
        // and sends nothing more; the return closes the tips first.
        Assert.True(Script.Tap("UIDuplicatePanel(Clone)/Reward/Box0/BoxSprite"));
        Assert.True(GameObject.Find("UIDuplicatePanel(Clone)/Reward/Box0/GetSprite").activeSelf);
        Assert.Contains("txtName: Coins[-]*1000", ShowWhen("BoxAwardPanel(Clone)/PanelMain", "Coins"));
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "frames 31" }));
        BackToCity();
    }

    // The game activities (btnStory) open a PvE job's panel by its function's cell.
    static void OpenActivity(int funId, string panel)
    {
        Assert.True(Script.Run(new[]
        {
            "frames 31",   // the game opens a panel a second after the last at the earliest
            "tap MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnStory",
            "wait GameActivePanel",
            "frames 31",
            "tap GameActivePanel(Clone)/MainPanel/ScrollView/ActiveCell" + funId,
            "wait " + panel,
        }));
    }

    static void Confirm()
    {
        Assert.True(Script.Wait("CommonConfirmPanel"));
        Assert.True(Script.Tap("CommonConfirmPanel(Clone)/PanelMain/btnOK"));
    }

    static void BackFromActivity()
    {
        for (int i = 0; i < 3 && !CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_MAIN_HUD_MAIN_PANEL_ID); i++)
            Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        AssertNoAwardLeft();
    }

    const string Attack = "FightHUDMainPanel(Clone)/BottomRightContainer/Skill/Attack";

    // The player's hero fought by hand: its attack button held down once the fight started (let go
    // when the result shows).
    static void HoldAttack()
    {
        Assert.True(Script.Wait("FightHUDMainPanel"));
        for (int i = 0; i < 150 && !CFightStage.singleton.isStart; i++)
            Script.Frames(1);
        Assert.Equal(0, CFightStage.singleton.autoFightType);
        GameObject.Find(Attack).SendMessage("OnPress", true);
    }

    // A fight started from a mode's panel, run in the fight scene to its result: what the result's
    // SUB panel shows; a touch (of the mask, or of the sub panel's EXIT button) leaves the result.
    static string FightToItsEnd(string sub, string exit = null)
    {
        const string Result = "FightResultPanel(Clone)";
        Assert.True(Script.Wait("FightHUDMainPanel"));
        for (int i = 0; i < 40 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
            Script.Frames(30);
        string shown = Script.Show(Result + "/SubPanel/" + sub);
        GameObject attack = GameObject.Find(Attack);
        if (attack != null)
            attack.SendMessage("OnPress", false);
        // (Some results take touches only after a while: the boss's after 30 s.)
        for (int i = 0; i < 40 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
        {
            Script.Frames(Script.SettleFrames * 3);
            Script.Tap(Result + (exit == null ? "/BGPanel/maskPanel/mask" : "/SubPanel/" + sub + "/" + exit));
        }
        CityFixture.DropTheWonPrizes();
        return shown;
    }

    [Fact]
    public void DrillSweepsToTheHighestStageThenResets()
    {
        const string Main = "MilitrayDuplicateMainPanel(Clone)/MainPanel";
        OpenActivity(3005, "MilitrayDuplicateMainPanel");
        Assert.Contains("DuplicateAward/label_current_level: Barracks 1", ShowWhen(Main, "DuplicateAward/label_current_level: Barracks 1"));
        // Stage 2 is the highest ever cleared: the sweep takes the drill there, stage 3 is next.
        Assert.True(Script.Tap(Main + "/BtnWipe"));
        Confirm();
        Assert.Contains("DuplicateAward/label_current_level: Barracks 3", ShowWhen(Main, "DuplicateAward/label_current_level: Barracks 3"));
        // Stage 3 fought and won: the drill's top is reached, no stage left to fight.
        Assert.True(Script.Tap(Main + "/BtnBattle"));
        Assert.Contains("WinExp/Role1/UIRoleIconObject/LabelName: GuanYu", FightToItsEnd("Win"));
        Assert.True(Script.Wait("MilitrayDuplicateMainPanel"));
        Assert.True(Until(() => CData.duplicate.nMilitrayDuplicateStep == 301003));
        Assert.True(Script.Tap(Main + "/BtnBattle"));
        Assert.Equal("You have cleared the top stage.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap(Main + "/ActiveReset/btn_reset"));
        Confirm();
        string shown = ShowWhen(Main, "Resets left: 1");
        Assert.Contains("DuplicateAward/label_current_level: Barracks 1", shown);
        Assert.Contains("ActiveReset/btn_add_time/txtValue: Resets left: 1", shown);
        // At the first stage there is nothing to reset.
        Assert.True(Script.Tap(Main + "/ActiveReset/btn_reset"));
        Assert.Equal("You are at the first stage already.", TipPanel.s_strTipPanelTip);
        // Another reset, bought for gold.
        Assert.True(Script.Run(new[] { "tap " + Main + "/ActiveReset/btn_add_time", "wait CommonBuyPanel" }));
        Assert.Contains("txtInfo/UICost/txtValue: 20", ShowWhen("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes", "txtValue: 20"));
        Assert.True(Script.Tap("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes/btnOK"));
        Assert.Contains("ActiveReset/btn_add_time/txtValue: Resets left: 2", ShowWhen(Main, "Resets left: 2"));
        BackFromActivity();
    }

    // The drill's hero: the line-up's first (Guan Yu) until one is chosen; an empty pick is
    // refused, the chosen one kept by the server (1405, the drill's line-up) and shown.
    [Fact]
    public void DrillHeroIsChosen()
    {
        const string Main = "MilitrayDuplicateMainPanel(Clone)/MainPanel", Select = "BattleRoleSelectPanel(Clone)/PanelMain/";
        OpenActivity(3005, "MilitrayDuplicateMainPanel");
        Assert.Contains("sprRoleInfo/txtRoleName: GuanYu", ShowWhen(Main + "/ActiveRoleInfo", "txtRoleName: GuanYu"));
        Assert.True(Script.Run(new[] { "tap " + Main + "/ActiveRoleInfo/btnChange", "wait BattleRoleSelectPanel", "frames 5" }));
        // Guan Yu, chosen already, taken off: nothing to fight with.
        Assert.True(Script.Run(new[] { "tap " + Select + "Scroll View/RoleItemCell(Clone)", "tap " + Select + "BtnOK" }));
        Assert.Equal("Put at least one hero in the line-up.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Run(new[] { "tap " + Select + "Scroll View/RoleItemCell(Clone)", "tap " + Select + "BtnOK" }));
        Assert.True(Until(() => Singleton<CRoleData>.singleton.nowSaveMilitrayDuplicateRoleId == 20001));
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_BATTLE_ROLE_SELECT_PANEL));
        Assert.Contains("sprRoleInfo/txtRoleName: GuanYu", Script.Show(Main + "/ActiveRoleInfo"));
        BackFromActivity();
    }

    // Stage 1-1's five fights of the day used up (swept, one a round): its start is refused; the
    // attempts bought back for gold, all five are there again and there is nothing to buy.
    [Fact]
    public void StageAttemptsAreBoughtOnlyOnceUsed()
    {
        const string Info = "UIDuplicateInfoPanel(Clone)/DuplicateInfo", Result = "UIDuplicateInfoPanel(Clone)/WipePanel/Result/BGSprite/Bottom";
        int stamina = CData.playerInfo.nStrength;
        OpenStory();
        Assert.True(Script.Run(new[] { "tap " + Map + "NormalPoint0/sprBackground", "wait UIDuplicateInfoPanel" }));
        Script.Frames(Script.SettleFrames * 2);     // the stage's fights used come with the panel
        Assert.True(Script.Run(new[] { "tap " + Info + "/WipeBtn", "frames 5", "tap UIDuplicateInfoPanel(Clone)/WipePanel/Ready/Wipe/WipeBtn" }));
        // (A sweep again takes taps a second after the last.)
        for (int i = 0; i < 20 && CData.duplicate.GetDuplicateFightTimes(101010) < 5; i++)
        {
            int used = CData.duplicate.GetDuplicateFightTimes(101010);
            Until(() => CData.duplicate.GetDuplicateFightTimes(101010) > used);
            Script.Frames(Script.SettleFrames * 2);
            Script.Tap(Result + "/Wipe/WipeBtn");
        }
        Assert.True(Until(() => CData.duplicate.GetDuplicateFightTimes(101010) == 5));
        Assert.True(Script.Run(new[] { "frames 10", "tap UIDuplicateInfoPanel(Clone)/WipePanel/Result/BGSprite/Top/btnClose", "frames 5", "tap " + Info + "/StartBtn" }));
        Assert.Equal("No attempts left at this stage today.", TipPanel.s_strTipPanelTip);
        Assert.Null(GameObject.Find("FightHUDMainPanel(Clone)"));
        Assert.True(Script.Run(new[] { "tap " + Info + "/ResetFightTimes", "wait CommonBuyPanel" }));
        Assert.Contains("txtInfo/UICost/txtValue: 10", ShowWhen("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes", "txtInfo/UICost/txtValue: 10"));
        Assert.True(Script.Tap("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes/btnOK"));
        Assert.Equal(".: 5", ShowWhen(Info + "/FightTimesLabel", "5").Trim());
        Assert.True(Until(() => CData.duplicate.GetNormalDuplicateBuyTimes(101010) == 1));
        // All five left: nothing to buy.
        Assert.True(Script.Tap(Info + "/ResetFightTimes"));
        Assert.Equal("You still have attempts left at this stage.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap(Info + "/CloseBtn"));
        StaminaBack(stamina);   // the sweeps' stamina back
        BackToCity();
    }

    // A stage needs its stamina (duplicate_type strength_req 6): with the stamina spent elsewhere,
    // the start offers stamina for sale instead of the fight.
    [Fact]
    public void StageIsNotStartedWithoutTheStamina()
    {
        const string Info = "UIDuplicateInfoPanel(Clone)/DuplicateInfo";
        OpenStory();
        Assert.True(Script.Run(new[] { "tap " + Map + "NormalPoint0/sprBackground", "wait UIDuplicateInfoPanel" }));
        int stamina = CData.playerInfo.nStrength;
        Assert.True(GameServer.GameSession.ChangeStaminaElsewhere(-stamina));
        Assert.True(Until(() => CData.playerInfo.nStrength == 0));
        Assert.True(Script.Run(new[] { "tap " + Info + "/StartBtn", "wait CommonBuyPanel" }));
        Assert.Contains("PanelHasTimes/txtInfo: Buy 120 stamina?", Script.Show("CommonBuyPanel(Clone)"));
        Assert.Null(GameObject.Find("FightHUDMainPanel(Clone)"));
        Assert.True(Script.Tap("CommonBuyPanel(Clone)/MainPanel/PanelBackground/btnClose"));
        StaminaBack(stamina);
        Assert.True(Script.Tap(Info + "/CloseBtn"));
        BackToCity();
    }

    [Fact]
    public void TreasureMapSweepsFightsBuysABuffTakesTheChestAndResets()
    {
        const string Panel = "TreasureActivePanel(Clone)", Main = Panel + "/MainPanel";
        string shown;
        OpenActivity(3006, "TreasureActivePanel");
        // The floors' awards: floor 2's box (award_config type 48); no floor has a first-clear award (type 49).
        Assert.True(Script.Tap(Main + "/TotalAwardBtn"));
        Assert.NotNull(Script.Find(Panel + "/TotalAwardPanel/ScrollView/FloorItem(Clone)[1]/AwardS1"));
        Assert.Null(Script.Find(Panel + "/TotalAwardPanel/ScrollView/FloorItem(Clone)/AwardF1"));
        Assert.True(Script.Tap(Panel + "/TotalAwardPanel/BtnClose"));
        // Floor 1 cleared in this run, floor 4 the best: the auto-sweep takes the run to floor 3.
        Assert.Contains("DuplicateInfo/DuplicateName/txtName: Treasure floor 2", ShowWhen(Main, "DuplicateInfo/DuplicateName/txtName: Treasure floor 2"));
        Assert.True(Script.Tap(Main + "/ActiveLastTimes/BtnAutoBattle"));
        Assert.Contains("DuplicateInfo/DuplicateName/txtName: Treasure floor 3", ShowWhen(Main, "DuplicateInfo/DuplicateName/txtName: Treasure floor 3"));
        Assert.Contains("ActiveLastTimes/txtLastTimes: Fights left: 1", ShowWhen(Main, "ActiveLastTimes/txtLastTimes: Fights left: 1"));
        // Floor 3 fought with the line-up picked and won: floor 4 is next, no fight is left.
        Assert.True(Script.Run(new[] { "tap " + Main + "/ActiveLastTimes/BtnBattle", "wait BattleRoleSelectPanel", "frames 5", "tap BattleRoleSelectPanel(Clone)/PanelMain/BtnOK" }));
        shown = FightToItsEnd("WinTreasure", "btnExit");
        Assert.Contains("AwardContainer/Tip: Treasure floor 3 cleared.", shown);
        Assert.Contains("FightContainer/Tip: Next: Treasure floor 4", shown);
        Assert.True(Script.Wait("TreasureActivePanel"));
        shown = ShowWhen(Main, "DuplicateInfo/DuplicateName/txtName: Treasure floor 4");
        Assert.Contains("DuplicateInfo/DuplicateName/txtName: Treasure floor 4", shown);
        Assert.Contains("ActiveLastTimes/txtLastTimes: Fights left: 0", shown);
        Assert.True(Script.Tap(Main + "/ActiveLastTimes/BtnBattle"));
        Assert.Equal("No fights left today.", TipPanel.s_strTipPanelTip);
        // The life buff, for gold.
        Assert.True(Script.Run(new[] { "tap " + Main + "/BuffInfo/btnBuffHP", "tap " + Main + "/BuffInfo/btnBuy" }));
        Assert.Contains("txtBuff:  Life +1%", ShowWhen(Panel + "/BuyBuffPanel", "txtBuff:  Life +1%"));
        Assert.True(Script.Tap(Panel + "/BuyBuffPanel/BtnOK"));
        Assert.True(Until(() => CData.duplicate.treasureActiveBuyBuff == 4));
        // The day's chest of floor 4, once.
        Assert.True(Script.Run(new[] { "tap " + Main + "/AwardBox", "tap " + Panel + "/StepAwardPanel/BtnGet" }));
        Assert.True(Until(() => CData.duplicate.treasureActiveGetAwardFlag));
        Assert.True(Script.Tap(Panel + "/StepAwardPanel/BtnGet"));
        Assert.Equal("You have taken today's chest.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap(Panel + "/StepAwardPanel/BtnClose"));
        // The day's one reset takes the run back to floor 1; then none is left.
        Assert.True(Script.Tap(Main + "/ActiveResetTimes/BtnReset"));
        Confirm();
        Assert.Contains("DuplicateInfo/DuplicateName/txtName: Treasure floor 1", ShowWhen(Main, "DuplicateInfo/DuplicateName/txtName: Treasure floor 1"));
        Assert.True(Script.Tap(Main + "/ActiveResetTimes/BtnReset"));
        Assert.Equal("No resets left today.", TipPanel.s_strTipPanelTip);
        BackFromActivity();
    }

    // The Nanman invasion (config.csv 112-115: two sections of five stages, 510101-510105 and
    // 510201-510205): section 1 stands at its second stage, passed before; its third is fought with
    // the line-up picked and won, its fourth from the result: each pays its coins (duplicate_type.csv
    // award_money), and the heroes keep the life the fights left them; the auto battle wins the
    // fifth (its coins listed); the day's reset takes every section and the heroes' life back, and
    // another is bought for gold.
    [Fact]
    public void NanmanIsFoughtAutoBattledResetAndBought()
    {
        const string Panel = "NMRQActivePanel(Clone)", Main = Panel + "/MainPanel";
        OpenActivity(3011, "NMRQActivePanel");
        Assert.Contains("Point1/txtProcess: 2/5", ShowWhen(Main, "Point1/txtProcess: 2/5"));
        int coins = CData.playerInfo.nMoney;
        Assert.True(Script.Run(new[] { "tap " + Main + "/Point1/BtnBattle", "wait BattleRoleSelectPanel", "frames 5", "tap BattleRoleSelectPanel(Clone)/PanelMain/BtnOK" }));
        Assert.Contains("ContinueContainer/Procent: 3/5", FightToItsEnd("WinNMRQ", "ContinueContainer/btnGo"));
        Assert.Contains("ContinueContainer/Procent: 4/5", FightToItsEnd("WinNMRQ", "ContinueContainer/btnExit"));
        Assert.True(Script.Wait("NMRQActivePanel"));
        Assert.Contains("Point1/txtProcess: 4/5", ShowWhen(Main, "Point1/txtProcess: 4/5"));
        Assert.Equal(coins + 600, CData.playerInfo.nMoney);
        Assert.True(Until(() => CData.duplicate.lstNMRQRole.Count > 0 && CData.duplicate.lstNMRQRole.Exists(r => r.nLife < r.nMaxLife)));
        coins = CData.playerInfo.nMoney;
        Assert.True(Script.Tap(Main + "/Point1/BtnAutoBattle"));
        Assert.True(Until(() => CData.playerInfo.nMoney == coins + 300));
        string wipe = ShowWhen(Panel + "/WipePanel", "Index/IndexLabel: Round 1");
        Assert.Contains("Process/Index/IndexLabel: Round 1", wipe);
        Assert.Equal(1, System.Text.RegularExpressions.Regex.Matches(wipe, "UIItemIcon0/txtAmount: 300").Count);
        Assert.True(Script.Tap(Panel + "/WipePanel/BGSprite/Center/btnSure"));
        Assert.Contains("Point1/txtProcess: 5/5", ShowWhen(Main, "Point1/txtProcess: 5/5"));
        Assert.Null(GameObject.Find(Main + "/Point1/BtnBattle"));
        Assert.True(Script.Tap(Main + "/ActiveReset/BtnReset"));
        Confirm();
        string shown = ShowWhen(Main, "Resets left: 0");
        Assert.Contains("Point1/txtProcess: 0/5", shown);
        Assert.Contains("ActiveReset/txtTimes: Resets left: 0", shown);
        Assert.True(Until(() => CData.duplicate.lstNMRQRole.Count > 0 && CData.duplicate.lstNMRQRole.TrueForAll(r => r.nLife == r.nMaxLife)));
        // None left: the reset offers one for gold.
        Assert.True(Script.Run(new[] { "tap " + Main + "/ActiveReset/BtnReset", "wait CommonBuyPanel" }));
        Assert.Contains("txtInfo/UICost/txtValue: 20", ShowWhen("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes", "txtValue: 20"));
        Assert.True(Script.Tap("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes/btnOK"));
        Assert.Contains("ActiveReset/txtTimes: Resets left: 1", ShowWhen(Main, "Resets left: 1"));
        // The picker opened again starts from the team the fights kept (the one the result's "go on"
        // sends); a garrison challenge's picker opened afterwards (Luoyang's second post) leaves it.
        var team = new System.Collections.Generic.List<long>(CData.duplicate.lstNMRQFightRoleID);
        Assert.NotEmpty(team);
        Assert.True(Script.Run(new[] { "tap " + Main + "/Point1/BtnBattle", "wait BattleRoleSelectPanel", "frames 5", "tap BattleRoleSelectPanel(Clone)/PanelMain/BtnClose" }));
        BackFromActivity();
        CityWorldTests.WalkInto(CityWorldTests.Luoyang);
        Assert.True(Script.Run(new[] { "tap CityMainPanel(Clone)/MenuPanel/Buttons/BtnCityMaster", "wait CityBarrackPanel", "frames 5",
            "tap CityBarrackPanel(Clone)/panel_main/generals_area/generals_item_1", "tap CityBarrackPanel(Clone)/panel_challenge/GoChallengeCity/btn_challenge",
            "wait BattleRoleSelectPanel", "tap BattleRoleSelectPanel(Clone)/PanelMain/BtnClose" }));
        Assert.Equal(team, CData.duplicate.lstNMRQFightRoleID);
        CityWorldTests.BackToCity();
    }

    [Fact]
    public void ExpeditionPassShowsItsRival()
    {
        const string Challenge = "RedCloudMountainPanel(Clone)/PanelChallenge";
        OpenActivity(3003, "RedCloudMountainPanel");
        // Pass 3's rival, with the line-up the server holds for it; pass 3 is not reached yet.
        Assert.True(Script.Tap("RedCloudMountainPanel(Clone)/PanelMain/Scroll View/Zhen_3"));
        string shown = ShowWhen(Challenge, "LabelPlayerName: Lu Bu");
        Assert.Contains("PlayerInfo/LabelPlayerName: Lu Bu", shown);
        Assert.Contains("PlayerInfo/LabelPlayerLevel: Lv.35", shown);
        Assert.Contains("PlayerInfo/LabelFightPoint: 5600", shown);
        Assert.Contains("PlayerInfo/UIRoleIconObject_3/LabelName: SimaYi", shown);
        Assert.Contains("PlayerInfo/LabelTip: Not reached yet.", shown);
        Assert.DoesNotContain("BtnChallenge", shown);
        Assert.True(Script.Tap(Challenge + "/btnClose"));
        Assert.Null(GameObject.Find(Challenge));
        BackFromActivity();
    }

    [Fact]
    public void ExpeditionOpensAChestWinsAPassThenResetsAndSweeps()
    {
        const string Main = "RedCloudMountainPanel(Clone)/PanelMain";
        OpenActivity(3003, "RedCloudMountainPanel");
        // Passes 1 and 2 won in this run; chest 2 is the one to open.
        Assert.Contains("Scroll View/Zhen_2: sprite z1", ShowWhen(Main, "Scroll View/Zhen_2: sprite z1"));
        Assert.Contains("Scroll View/Zhen_3: sprite z", ShowWhen(Main, "Scroll View/Zhen_3: sprite z"));
        Assert.True(Script.Tap(Main + "/Scroll View/Zhen_2/Award"));
        Assert.True(Until(() => CData.duplicate.nExpeditionDuplicateStep == 660004));
        // The chest's coins come in the award window, closed by the user.
        Assert.True(Script.Wait("CommonAwardPanel"));
        Assert.Contains("1000", Script.Show("CommonAwardPanel(Clone)"));
        CloseAward();
        // A chest not reached opens nothing: it only shows what it holds.
        Assert.True(Script.Run(new[] { "tap " + Main + "/Scroll View/Zhen_3/Award", "wait BoxAwardPanel", "tap BoxAwardPanel(Clone)/bgMask" }));
        Assert.Equal(660004, CData.duplicate.nExpeditionDuplicateStep);
        // Pass 3 is next: challenged with the line-up picked, fought and won.
        Assert.True(Script.Tap(Main + "/Scroll View/Zhen_3"));
        Assert.Contains("LabelPlayerName: Lu Bu", ShowWhen("RedCloudMountainPanel(Clone)/PanelChallenge", "LabelPlayerName: Lu Bu"));
        Assert.True(Script.Run(new[] { "tap RedCloudMountainPanel(Clone)/PanelChallenge/PlayerInfo/BtnChallenge", "wait BattleRoleSelectPanel", "frames 5",
            "tap BattleRoleSelectPanel(Clone)/PanelMain/Scroll View/RoleItemCell(Clone)", "tap BattleRoleSelectPanel(Clone)/PanelMain/BtnOK" }));
        // Its one hero is the one the player steers, by hand.
        HoldAttack();
        Assert.Contains("Role_0/LabelName: GuanYu", FightToItsEnd("WinExpedition"));
        Assert.True(Script.Wait("RedCloudMountainPanel"));
        Assert.True(Until(() => CData.duplicate.nExpeditionDuplicateStep == 660005));
        Assert.Contains("Scroll View/Zhen_3: sprite z1", ShowWhen(Main, "Scroll View/Zhen_3: sprite z1"));
        // Pass 3's chest draws luck (duplicate_type luck_drop_type 33): opened, then drawn again for
        // gold from its panel as often as VIP 0 may (fun_config 302700: once, 20 gold); then no more.
        const string Chest = "RedCloudMountainPanel(Clone)/PanelChest";
        Assert.True(Script.Tap(Main + "/Scroll View/Zhen_3/Award"));
        Assert.True(Until(() => CData.duplicate.nExpeditionDuplicateStep == 660006));
        CloseAward();
        Assert.True(Script.Run(new[] { "tap " + Chest + "/btnClose", "tap " + Main + "/Scroll View/Zhen_3/Award" }));
        int gold = CData.playerInfo.nEMoney;
        Assert.Contains("BtnDraw/LabelPrice: 20", Script.Show(Chest + "/ChestInfo"));
        Assert.True(Script.Tap(Chest + "/ChestInfo/BtnDraw"));
        CloseAward();
        Assert.True(Until(() => CData.duplicate.nExpeditionBoxContinueDrawTimes == 1));
        Assert.Equal(gold - 20, CData.playerInfo.nEMoney);
        Assert.True(Script.Run(new[] { "tap " + Chest + "/btnClose", "tap " + Main + "/Scroll View/Zhen_3/Award", "tap " + Chest + "/ChestInfo/BtnDraw" }));
        Assert.Equal("No draws left for this chest.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap(Chest + "/btnClose"));
        // The day's reset: the passes won before can be swept, the first at once.
        Assert.True(Script.Tap(Main + "/BtnReset"));
        Confirm();
        Assert.True(Script.Wait("CommonConfirmPanel"));
        Assert.Contains("PanelMain/content: Sweep up to Pass 3?", ShowWhen("CommonConfirmPanel(Clone)", "PanelMain/content: Sweep up to Pass 3?"));
        Assert.True(Script.Tap("CommonConfirmPanel(Clone)/PanelMain/btnOK1"));
        Assert.True(Until(() => CData.duplicate.nExpeditionDuplicateStep == 660001));
        Assert.Contains("LabelTimes: Left: 0", ShowWhen(Main, "LabelTimes: Left: 0"));
        Assert.True(Script.Tap(Main + "/BtnReset"));
        Assert.Equal("No resets left today.", TipPanel.s_strTipPanelTip);
        BackFromActivity();
    }

    [Fact]
    public void PersonalBossBuysABuffAndAFightThenFights()
    {
        const string Main = "BossPanel(Clone)/MainPanel";
        TipPanel.s_strTipPanelTip = null;
        OpenActivity(3004, "BossPanel");
        // Two free fights a day, none used: the panel's query of my damage today finds none.
        Assert.Contains("FightTimes/FightTimesLabel: Fights left today: 2", ShowWhen(Main, "FightTimes/FightTimesLabel: Fights left today: 2"));
        Assert.True(Until(() => TipPanel.s_strTipPanelTip == "You have not fought the boss today."));
        Assert.True(Script.Run(new[] { "tap " + Main + "/Buff/BuffAtk", "tap " + Main + "/Buff/BuyBtn" }));
        Assert.True(Until(() => CData.duplicate.m_iRoleBossBuff == 2));
        Assert.True(Script.Run(new[] { "tap " + Main + "/FightTimes/AddTimesBtn", "wait CommonBuyPanel" }));
        Assert.Contains("txtInfo/UICost/txtValue: 20", ShowWhen("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes", "txtInfo/UICost/txtValue: 20"));
        Assert.True(Script.Tap("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes/btnOK"));
        Assert.Contains("FightTimes/FightTimesLabel: Fights left today: 3", ShowWhen(Main, "FightTimes/FightTimesLabel: Fights left today: 3"));
        // A fight with Guan Yu and Zhuge Liang (Hua Tuo taken off the line-up), until its time is up
        // or the heroes fall: the result shows the damage dealt (all Zhuge Liang's: Guan Yu, fought
        // by hand, stands).
        const string Cells = "BattleRoleSelectPanel(Clone)/PanelMain/Scroll View/RoleItemCell(Clone)";
        Assert.True(Script.Run(new[] { "tap " + Main + "/FightButton", "wait BattleRoleSelectPanel", "frames 5", "tap " + Cells + "[2]", "frames 3",
            "tap BattleRoleSelectPanel(Clone)/PanelMain/BtnOK" }));
        string shown = FightToItsEnd("Boss");
        int damage = int.Parse(System.Text.RegularExpressions.Regex.Match(shown, "Point2/Damage: (\\d+)").Groups[1].Value);
        Assert.True(damage > 0);
        // Below Guan Yu's 30000 and Zhang Fei's 8000 in the player's group (the heroes fall to the
        // boss long before); one fight used.
        Assert.Contains("Point1/Rank: 3", shown);
        Assert.True(Script.Wait("BossPanel"));
        Assert.Contains("FightTimes/FightTimesLabel: Fights left today: 2", ShowWhen(Main, "FightTimes/FightTimesLabel: Fights left today: 2"));
        // My damage today: the fight's two heroes, each with his own, in the fight's own time (at most 30 s).
        Assert.True(Script.Tap("BossPanel(Clone)/MainPanel/Left/DamageButton"));
        string mine = ShowWhen("BossPanel(Clone)/MyDamagePanel", "Role0/DamageNum");
        Assert.InRange(int.Parse(System.Text.RegularExpressions.Regex.Match(mine, "TimeLabel: (\\d+)").Groups[1].Value), 1, 30);
        Assert.Contains("Role0/Name: GuanYu[-]", mine);
        Assert.Contains("Role0/DamageNum: 0\n", mine);
        Assert.Contains("Role1/Name: ZhugeLiang[-]", mine);
        Assert.Contains("Role1/DamageNum: " + damage + "\n", mine);
        Assert.DoesNotContain("Role2/Name", mine);
        Assert.True(Script.Tap("BossPanel(Clone)/MyDamagePanel/CloseBtn"));
        // The day's second purchase (VIP 0: two, fun_config 301300), then no more.
        Assert.True(Script.Run(new[] { "tap " + Main + "/FightTimes/AddTimesBtn", "wait CommonBuyPanel", "tap CommonBuyPanel(Clone)/MainPanel/PanelHasTimes/btnOK" }));
        Assert.Contains("FightTimes/FightTimesLabel: Fights left today: 3", ShowWhen(Main, "FightTimes/FightTimesLabel: Fights left today: 3"));
        Assert.True(Script.Tap(Main + "/FightTimes/AddTimesBtn"));
        Assert.Equal("No more purchases today.", TipPanel.s_strTipPanelTip);
        BackFromActivity();
    }

    [Fact]
    public void BossDamageRankShowsThePlayersGroupThenAnother()
    {
        const string Rank = "BossPanel(Clone)/DamageRankPanel/Main";
        OpenActivity(3004, "BossPanel");
        Assert.True(Script.Tap("BossPanel(Clone)/MainPanel/Left/RankButton"));
        // Level 30 is the group of levels 30-49; Guan Yu's damage is the best there.
        string shown = ShowWhen(Rank, "PlayerNameLabel: Guan Yu");
        Assert.Contains("GroupButton1: sprite fy2", shown);
        Assert.Contains("PlayerNameLabel: Guan Yu", shown);
        Assert.True(Script.Tap(Rank + "/GroupButton0"));
        Assert.Contains("PlayerNameLabel: Zhao Yun", ShowWhen(Rank, "PlayerNameLabel: Zhao Yun"));
        Assert.Single(CData.duplicate.GetBossDamageList(1).dictBossDamage);
        Assert.True(Script.Tap("BossPanel(Clone)/DamageRankPanel/CloseBtn"));
        Assert.Null(GameObject.Find("BossPanel(Clone)/DamageRankPanel"));
        BackFromActivity();
    }

    [Fact]
    public void TeamBossTeamIsCreatedAndLeft()
    {
        const string Main = "TeamBossPanel(Clone)/MainPanel";
        OpenActivity(3012, "TeamBossPanel");
        // No other team is open: a quick join finds none.
        Assert.True(Script.Tap(Main + "/NoTeamPanel/QuickJoinBtn"));
        Assert.Equal("No team to join now.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap(Main + "/NoTeamPanel/CreateBtn"));
        Assert.True(Until(() => CData.duplicate.GetTeamBossMyTeamID() != 0));
        Assert.Contains("Teamate0/HaveTeam/NameBGSprite/NameLabel: StandIn", ShowWhen(Main + "/TeamPanel", "Teamate0/HaveTeam/NameBGSprite/NameLabel: StandIn"));
        // The day's fights (config.csv 43), none used yet.
        Assert.Contains("FightTimes/FightProcessLabel: Fights left: 2/2", Script.Show(Main + "/TeamPanel"));
        // The player's hero for the team boss, chosen from the hero pick, kept by the server (1405)
        // and shown in the member's slot.
        Assert.True(Script.Run(new[] { "tap " + Main + "/TeamPanel/Teamate0/HaveTeam/ChangeGeneralBtn", "wait BattleRoleSelectPanel", "frames 5" }));
        Assert.True(Script.Run(new[] { "tap BattleRoleSelectPanel(Clone)/PanelMain/Scroll View/RoleItemCell(Clone)", "tap BattleRoleSelectPanel(Clone)/PanelMain/BtnOK" }));
        string slot = ShowWhen(Main + "/TeamPanel/Teamate0", "HaveTeam/GeneralName: GuanYu");
        Assert.Contains("HaveTeam/GeneralName: GuanYu", slot);
        // His force: 500 a star, 20 a level and what he wears (the god weapon: its stars' force).
        GameServer.Player me = Player.Program.Server.Player;
        Assert.Contains("HaveTeam/BattleBG/BattleLabel: " + GameServer.GameSession.HeroForce(me, me.FindHero(20001)), slot);
        Assert.Equal(20001, CData.role.GetTeamBossEstablish());
        // The award line: his fragments a win gives (award_config.csv type 30), no teammates.
        Assert.Contains("AwardTipsLabel: A win gives 5 GuanYu fragments; 0 teammates add 0 more.", Script.Show(Main + "/TeamPanel"));
        // The team's two fights of the day (1025/4), the hero by hand against the boss: each won (the
        // line's award: 5 of his fragments, shown and in his items), one fight fewer left; then none is left.
        int had = CData.item.GetAmountByTypeID(200101L);
        for (int left = 1; left >= 0; left--)
        {
            int fragments = CData.item.GetAmountByTypeID(200101L);
            Assert.True(Script.Tap(Main + "/TeamPanel/FightBtn"));
            HoldAttack();
            for (int i = 0; i < 40 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
                Script.Frames(30);
            string award = Script.Show("FightResultPanel(Clone)/SubPanel/WinTeamBoss/AwardItem1");
            Assert.Contains("txtName: GuanYu Fragment", award);
            Assert.Contains("txtAmount: 5", award);
            Assert.Equal(fragments + 5, CData.item.GetAmountByTypeID(200101L));
            FightToItsEnd("WinTeamBoss");
            Assert.True(Script.Wait("TeamBossPanel"));
            Assert.Contains("FightTimes/FightProcessLabel: Fights left: " + left + "/2", ShowWhen(Main + "/TeamPanel", "Fights left: " + left + "/2"));
        }
        Assert.True(Script.Tap(Main + "/TeamPanel/FightBtn"));
        Assert.Equal("No team boss fights left today.", TipPanel.s_strTipPanelTip);
        // The won fragments given back (the stand-in's test call): the hero tests read his count.
        Assert.True(GameServer.GameSession.ChangeHeroItemsElsewhere(200101, had - CData.item.GetAmountByTypeID(200101L)));
        Assert.True(Until(() => CData.item.GetAmountByTypeID(200101L) == had));
        Assert.True(Script.Tap(Main + "/TeamPanel/Teamate0/HaveTeam/LeaveTeamBtn"));
        Assert.True(Until(() => CData.duplicate.GetTeamBossMyTeamID() == 0));
        Assert.True(GameObject.Find(Main + "/NoTeamPanel").activeSelf);
        BackFromActivity();
    }

    // A sweep needs the stage cleared (1-3 is not), and three stars there or VIP 1 (config.csv
    // 32; 1-2 has one star, the player VIP 0).
    [Fact]
    public void SweepIsRefusedBeforeClearingAndWithFewStars()
    {
        const string Info = "UIDuplicateInfoPanel(Clone)";
        OpenStory();
        Assert.True(Script.Run(new[] { "tap " + Map + "NormalPoint2/sprBackground", "wait UIDuplicateInfoPanel", "tap " + Info + "/DuplicateInfo/WipeBtn" }));
        Assert.Equal("Clear the stage before sweeping it.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Run(new[] { "tap " + Info + "/DuplicateInfo/CloseBtn", "frames 31", "tap " + Map + "NormalPoint1/sprBackground", "wait UIDuplicateInfoPanel", "tap " + Info + "/DuplicateInfo/WipeBtn" }));
        Assert.Equal("A sweep needs 3 stars at this stage or VIP 1.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap(Info + "/DuplicateInfo/CloseBtn"));
        BackToCity();
    }

    [Fact]
    public void ClearedStageIsSweptOnce()
    {
        const string Info = "UIDuplicateInfoPanel(Clone)", Wipe = Info + "/WipePanel";
        OpenStory();
        Assert.True(Script.Run(new[] { "tap " + Map + "NormalPoint0/sprBackground", "wait UIDuplicateInfoPanel" }));
        Script.Frames(Script.SettleFrames * 2);     // the stage's fights used come with the panel
        int used = CData.duplicate.GetDuplicateFightTimes(101010), stamina = CData.playerInfo.nStrength;
        Assert.True(Script.Tap(Info + "/DuplicateInfo/WipeBtn"));
        Assert.Contains("Ready/TitleLabel: 1-1Stage 1-1", ShowWhen(Wipe, "Ready/TitleLabel"));
        Assert.True(Script.Tap(Wipe + "/Ready/Wipe/WipeBtn"));
        Assert.True(Until(() => CData.duplicate.GetDuplicateFightTimes(101010) == used + 1));
        Assert.Contains("Result/BGSprite/Top/TitleLabel: 1-1Stage 1-1", ShowWhen(Wipe, "Result/BGSprite/Top/TitleLabel"));
        // The round's row: the stage's 100 coins and 10 exp (duplicate_type.csv); its stamina is taken.
        string row = ShowWhen(Wipe + "/Result", "UIItemIcon1/txtAmount: 10");
        Assert.Contains("DuplicateResultChild(Clone)/Process/Award/UIItemIcon0/txtAmount: 100", row);
        Assert.Contains("DuplicateResultChild(Clone)/Process/Award/UIItemIcon1/txtAmount: 10", row);
        Assert.Equal(stamina - 6, CData.playerInfo.nStrength);
        StaminaBack(stamina);
        BackFromActivity();
    }

    // The world boss stands on the world map (the server's 1038: at 6, 8, up, 64% of its life
    // left): out to the world, the player walks to it, its panel opens; an inspiration for coins
    // (config.csv 97: 1000 coins, +5%) shows on it.
    [Fact]
    public void WorldBossIsWalkedToAndInspired()
    {
        const string Panel = "WorldBossPanel(Clone)";
        WalkToWorldBoss();
        // 64% of its life left, less what the player's fights took.
        string shown = ShowWhen(Panel, "DamagePercentLabel: 6");
        Assert.Contains("PanelInfo/Damage/DamagePercentLabel: " + (int)((float)CData.duplicate.GetWorldBossCurrentLife() / (float)CData.duplicate.GetWorldBossMaxLife() * 10000f) / 100f + "%", shown);
        Assert.True(CData.duplicate.GetWorldBossCurrentLife() <= 640000);
        Assert.Contains("Rank/Rank0/NameLabel: Ma Chao", shown);
        Assert.Contains("PanelInfo/LabelInsprieNum: Inspired: +0%", shown);
        Assert.True(Script.Tap(Panel + "/PanelInfo/NormalInspireBtn"));
        Assert.Contains("PanelInfo/LabelInsprieNum: Inspired: +5%", ShowWhen(Panel, "Inspired: +5%"));
        Assert.True(Script.Tap(Panel + "/BtnReturn"));
        BackFromWorld();
    }

    const string Hud = "MainHUDMainPanel(Clone)";

    // Out to the world map, the player walks to the world boss until its panel opens.
    static void WalkToWorldBoss()
    {
        // Just in front of the boss, where its body does not hide the ground (its collider takes
        // the taps).
        Vector3 front = new Vector3(6f, 0f, 7.3f);
        Assert.True(Script.Run(new[] { "frames 31", "tap " + Hud + "/BottomRightContainer/BtnMain" }));
        Assert.True(Until(() => CSocialStage.singleton.GetWorldBossObject() != null));
        // Back where an earlier walk ended (the boss's panel opened there): a step away first.
        if (Vector3.Distance(CSocialRole.controlRole.transform.position, front) <= 0.1f)
        {
            Assert.True(Script.TapGround(front.x, front.z - 2f));
            Script.Frames(10);
        }
        for (int hop = 0; hop < 12 && Vector3.Distance(CSocialRole.controlRole.transform.position, front) > 0.1f; hop++)
        {
            Vector3 at = CSocialRole.controlRole.transform.position;
            Vector3 to = Vector3.Distance(at, front) <= 2.5f ? front : at + (front - at).normalized * 2.5f;
            Assert.True(Script.TapGround(to.x, to.z));
            Script.Frames(10);
        }
        Assert.True(Script.Wait("WorldBossPanel"));
    }

    static void BackFromWorld()
    {
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.True(Script.Tap(Hud + "/BottomRightContainer/BtnMainWorld"));
        Assert.Equal(CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_NORMAL, CSceneManager.singleton.GetHUDModelType());
        AssertNoAwardLeft();
    }

    // The world boss fought: the line-up fights it in the fight scene until the fight's time is
    // up (duplicate_type 95001: 30 s), the result shows the damage the heroes dealt; it comes off
    // the boss's life, as its panel shows on the way back, and the fight cools down.
    [Fact]
    public void WorldBossIsFought()
    {
        const string Result = "FightResultPanel(Clone)";
        WalkToWorldBoss();
        int life = CData.duplicate.GetWorldBossCurrentLife();
        Assert.True(Script.Run(new[] { "tap WorldBossPanel(Clone)/FightBtn", "wait FightHUDMainPanel" }));
        for (int i = 0; i < 20 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
            Script.Frames(60);
        string shown = Script.Show(Result + "/SubPanel/WorldBoss");
        Assert.Contains("Role1/name: GuanYu", shown);
        int damage = int.Parse(System.Text.RegularExpressions.Regex.Match(shown, "^Damage: (\\d+)", System.Text.RegularExpressions.RegexOptions.Multiline).Groups[1].Value);
        Assert.True(damage > 0);
        for (int i = 0; i < 5 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
        {
            Script.Frames(Script.SettleFrames * 3);
            Script.Tap(Result + "/BGPanel/maskPanel/mask");
        }
        Assert.True(Script.Wait("WorldBossPanel"));
        Assert.True(Until(() => CData.duplicate.GetWorldBossCurrentLife() == life - damage));
        Assert.True(CData.duplicate.GetWorldBossCDTime() > 0);
        Assert.True(Script.Tap("WorldBossPanel(Clone)/FightBtn"));
        Assert.Equal("The fight is cooling down.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap("WorldBossPanel(Clone)/BtnReturn"));
        BackFromWorld();
    }

    // A stage fought to its end: stage 1-1 (cleared) is entered from its panel, taking its stamina
    // (duplicate_type strength_req 6, shown in the top bar); the fight runs in the fight scene until
    // the stage's defender is down, the result shows the win, its three goals and what the stage
    // pays (award_player_exp and award_role_exp 10, award_money 100 coins); the win uses one of the
    // stage's fights. A touch leaves the result; the stamina is put back.
    [Fact]
    public void StageIsFoughtToItsEnd()
    {
        const string Result = "FightResultPanel(Clone)";
        OpenStory();
        Assert.True(Script.Run(new[] { "tap " + Map + "NormalPoint0/sprBackground", "wait UIDuplicateInfoPanel" }));
        Script.Frames(Script.SettleFrames * 2);     // the stage's fights used come with the panel
        int used = CData.duplicate.GetDuplicateFightTimes(101010), stamina = CData.playerInfo.nStrength, coins = CData.playerInfo.nMoney;
        Assert.True(Script.Run(new[] { "tap UIDuplicateInfoPanel(Clone)/DuplicateInfo/StartBtn", "wait FightHUDMainPanel" }));
        Assert.Equal(stamina - 6, CData.playerInfo.nStrength);
        for (int i = 0; i < 40 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
            Script.Frames(30);
        string shown = Script.Show(Result + "/SubPanel/Win");
        Assert.Contains("Goal2/Value: Lose no hero", shown);
        Assert.Contains("WinExp/Role1/UIRoleIconObject/LabelName: GuanYu", shown);
        Assert.Contains("WinExp/Hero/HeroExp: +10", shown);
        Assert.Contains("WinExp/Role3/Exp: +10", shown);
        Assert.Equal(coins + 100, CData.playerInfo.nMoney);
        Assert.Equal(used + 1, CData.duplicate.GetDuplicateFightTimes(101010));
        for (int i = 0; i < 5 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
        {
            Script.Frames(Script.SettleFrames * 3);
            Script.Tap(Result + "/BGPanel/maskPanel/mask");
        }
        CityFixture.DropTheWonPrizes();
        Assert.True(Script.Wait("UIDuplicatePanel"));
        Assert.Contains("SP/Value: " + (stamina - 6) + "/", Script.Show("MainHUDMainTopPanel(Clone)/Container"));
        StaminaBack(stamina);
        BackFromActivity();
    }

    // The draws' preview (preview_award.csv): each draw's btnPreview shows its page, the heroes'
    // draw its heroes, the equipment and extreme draws their items; it closes.
    [Fact]
    public void EachDrawPreviewsItsPage()
    {
        const string Preview = "PreviewPanel(Clone)";
        Assert.True(Script.Run(new[] { "frames 31", "tap MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnJoin", "wait LotteryGeneralPanel",
            "tap LotteryGeneralPanel(Clone)/Main/btnPreview", "wait PreviewPanel", "frames 5" }));
        // Its two heroes (their pictures are art, not here): each a hero's frame, no item's name.
        string heroes = Script.Show(Preview);
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(heroes, "PreviewEquipItem\\(Clone\\)/UIItemIcon/sprQuery: sprite quality_0").Count);
        Assert.DoesNotContain("txtName", heroes);
        Assert.True(Script.Run(new[] { "tap " + Preview + "/MainPanel/btnClose", "frames 5", "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel",
            "frames 31", "tap MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnWeapon", "wait LotteryEquipPanel", "tap LotteryEquipPanel(Clone)/Main/btnPreview", "wait PreviewPanel" }));
        string shown = Script.Show(Preview);
        Assert.Contains("txtName: Iron Sword[-]", shown);
        Assert.Contains("txtName: Steel Blade[-]", shown);
        Assert.DoesNotContain("Tiger Blade", shown);
        Assert.True(Script.Run(new[] { "tap " + Preview + "/MainPanel/btnClose", "frames 5", "tap LotteryEquipPanel(Clone)/Main/btnExtreme", "wait LotteryEquipExtremePanel",
            "tap LotteryEquipExtremePanel(Clone)/Main/btnPreview", "wait PreviewPanel" }));
        shown = Script.Show(Preview);
        Assert.Contains("txtName: Green Dragon Blade[-]", shown);
        Assert.Contains("txtName: Tiger Blade[-]", shown);
        Assert.DoesNotContain("Iron Sword", shown);
        Assert.True(Script.Tap(Preview + "/MainPanel/btnClose"));
        Script.Frames(5);
        Assert.Null(GameObject.Find(Preview));
        BackFromActivity();
    }

    // The eight-gate maze (activity 3010): its gates offered (bgmz_info.csv, the step's gates of
    // bgmz_road_path.csv's roads) and its road; a gate chosen on the choose panel, fought and won is
    // taken: it begins the day's run, brings its draw, stands on the road and the next gates are
    // offered. The first gate offered next is swept for gold.
    [Fact]
    public void MazeGateIsChosenFoughtAndTakenThenOneSwept()
    {
        const string Main = "BGMZActivePanel(Clone)/MainPanel", Choose = "BGMZChoosePanel(Clone)/MainPanel/";
        OpenActivity(3010, "BGMZActivePanel");
        string shown = ShowWhen(Main, "LabelProgress: Progress: 0/8");
        Assert.Contains("LabelLeftTimes: Runs left today: 1", shown);
        Assert.Contains("Door1/bg/feature/value: Foot soldiers", shown);
        Assert.Contains("Door2/bg/type: sprite bg2", shown);
        Assert.Contains("Door3/bg/buff/value: Speed +10%", shown);
        Assert.Contains("BtnEnter/Label: Enter", shown);
        Assert.True(Script.Run(new[] { "tap " + Main + "/BtnEnter", "wait BGMZChoosePanel", "tap " + Choose + "Duplicate2/bg", "tap " + Choose + "Choose/btn_battle",
            "wait BattleRoleSelectPanel", "frames 5", "tap BattleRoleSelectPanel(Clone)/PanelMain/BtnOK" }));
        shown = FightToItsEnd("WinBGZ", "BtnExit");
        Assert.Contains("LabelBreakZhen: 1", shown);
        Assert.Contains("AwardItem_1/txtName: Small EXP Potion", shown);
        Assert.True(Script.Wait("BGMZActivePanel"));
        shown = ShowWhen(Main, "LabelProgress: Progress: 1/8");
        Assert.Contains("Road/Duplicate1/type: sprite s2", shown);
        Assert.Contains("LabelLeftTimes: Runs left today: 0", shown);
        Assert.Contains("Door1/bg/feature/value: Archers", shown);
        Assert.Contains("BtnEnter/Label: Continue", shown);
        // The next gate swept (config.csv type 145: 20 gold), the run going on.
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Tap(Main + "/BtnSweep"));
        Confirm();
        Assert.True(Script.Run(new[] { "wait BGMZChoosePanel", "tap " + Choose + "Choose/btn_sweep" }));
        Assert.True(Until(() => CData.duplicate.lstBGMZDuplicateID.Count == 2));
        Assert.True(Until(() => CData.playerInfo.nEMoney == gold - 20));
        Assert.True(Script.Tap("BGMZChoosePanel(Clone)/sprMask"));
        shown = ShowWhen(Main, "LabelProgress: Progress: 2/8");
        Assert.Contains("Road/Duplicate2/type: sprite s2", shown);
        BackFromActivity();
    }
}
