// The activities jobs: the running events (1434) from the server's state shown as tabs and pages,
// a reward tier claimed (1435) and kept, a tier whose goal is not reached refused with the game's tip.
using MyExtensionMethod;
using Player;
using Xunit;

[Collection("City")]
public class ActivitiesTests
{
    const string Hud = "MainHUDMainPanel(Clone)";
    const string Return = "MainHUDMainTopPanel(Clone)/Container/btnReturn";
    const string Events = "OperateActivePanel(Clone)/MainPanel";
    const string Cell = Events + "/ActiveSubPanel/Layout1(Clone)/AwardScrollView/AwardItemCell(Clone)";
    const string Tabs = Events + "/ActiveItemList/ItemScrollView/ActiveItemCell(Clone)";

    static void OpenEvents()
    {
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopContainer/Buttons/btnOperateActive", "wait OperateActivePanel" }));
    }

    static void Close()
    {
        Assert.True(Script.Run(new[] { "tap " + Return, "wait MainHUDMainPanel" }));
    }

    // With the gold spent elsewhere, BUTTON opens the pay prompt (cancelled); the gold is given back.
    static void RefusedWithoutTheGold(string button)
    {
        CityFixture.WithoutTheGold("tap " + button, "wait PayPanel", "tap PayPanel(Clone)/PanelMain/btnCancel");
    }

    [Fact]
    public void TheRunningEventsShowAsTabsAndTheFirstOpens()
    {
        OpenEvents();
        string tabs = Script.Show(Events + "/ActiveItemList");
        Assert.Contains("Level gifts", tabs);
        Assert.Contains("Spending gifts", tabs);
        // The level event (activity_type 1001, award type 1010) opens first: its three tiers.
        string page = Script.Show(Events + "/ActiveSubPanel/Layout1(Clone)");
        Assert.Contains("txtTitle: Reach level 10", page);
        Assert.Contains("txtTitle: Reach level 40", page);
        // Its tab was selected: the red dot is cleared (1435 type 2).
        Assert.Equal(1, CData.active.GetActiveDataByID(1001).ucClick);
        Close();
    }

    [Fact]
    public void AReachedTierIsClaimedOnceAndAnUnreachedOneGetsTheTip()
    {
        OpenEvents();
        CActiveUnitData level = CData.active.GetActiveDataByID(1001);
        Assert.True(level.IsCanAward(10));
        // The first row is the first unclaimed tier: level 10 (1000 coins), then level 20 (3000 coins, 30 gold).
        for (int tier = 1; tier <= 2; tier++)
        {
            if (level.IsAward(tier))
                continue;
            long coins = CData.playerInfo.nMoney;
            Assert.True(Script.Tap(Cell + "/btnAward"));
            Script.Frames(10);
            level = CData.active.GetActiveDataByID(1001);
            Assert.True(level.IsAward(tier));
            Assert.Equal(coins + (tier == 1 ? 1000 : 3000), CData.playerInfo.nMoney);
        }
        // Level 40 is not reached at 30: the row stays claimable-grey and the tap shows the tip.
        Assert.False(level.IsCanAward(40));
        Assert.True(Script.Tap(Cell + "/btnAward"));
        Assert.Contains("Goal not reached yet", Script.Show("TipPanel(Clone)"));
        Assert.False(CData.active.GetActiveDataByID(1001).IsAward(3));
        Close();
        // The claims are kept: the next query brings them back.
        OpenEvents();
        Assert.True(CData.active.GetActiveDataByID(1001).IsAward(1));
        Assert.True(CData.active.GetActiveDataByID(1001).IsAward(2));
        Close();
    }

    // The awake box's point chests (its points event 5901, award type 1059: 10 and 50 points): a box
    // bought adds 10 points; the first chest reached is claimed once (1435), the second is not yet.
    [Fact]
    public void AnAwakeBoxPointChestIsClaimedOnceReached()
    {
        const string Box = "AwakeBoxPanel(Clone)/";
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopContainer/Buttons/btnAwakeBox", "wait AwakeBoxPanel" }));
        int points = CData.active.GetActiveDataByID(5901).nData;
        Assert.True(Script.Run(new[] { "tap " + Box + "btnBuyOne", "frames 20" }));
        Assert.Contains("Awake points +10 - " + (points + 10) + " in all", Script.Show(Box + "GetAwardPanel"));
        Script.Frames(15);
        Assert.True(Script.Run(new[] { "tap " + Box + "GetAwardPanel/btnOK", "frames 5" }));
        Assert.Equal(".: " + (points + 10), Script.Show(Box + "point").Trim());
        long coins = CData.playerInfo.nMoney;
        Assert.True(Script.Run(new[] { "tap " + Box + "BoxScrollView/BoxPanel/boxItem(Clone)", "frames 5" }));
        Assert.Equal(coins + 1000, CData.playerInfo.nMoney);
        Assert.Contains("box: sprite boxopen", Script.Show(Box + "BoxScrollView/BoxPanel/boxItem(Clone)"));
        Assert.True(Script.Tap(Box + "BoxScrollView/BoxPanel/boxItem(Clone)"));
        Assert.Equal("You have taken today's chest.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap(Box + "BoxScrollView/BoxPanel/boxItem(Clone)[1]"));
        Assert.Equal("Reach the floor first.", TipPanel.s_strTipPanelTip);
        Assert.Equal(coins + 1000, CData.playerInfo.nMoney);
        Close();
        Assert.Empty(CGlobalData.lstAwardList);
    }

    [Fact]
    public void TheCarnivalShowsItsDaysAndADayOneTaskIsClaimed()
    {
        const string Carnival = "SevenCarnivalPanel(Clone)/MainPanel";
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopContainer/Buttons/btnSevenCarnival", "wait SevenCarnivalPanel" }));
        string days = Script.Show(Carnival + "/ActiveItemList");
        Assert.Contains("txtTitle: Day 1", days);
        Assert.Contains("txtState: [a2ff00]Running", days);
        Assert.Contains("txtState: [747474] opens on day 2", days);
        // Day 1's first task: a hero at level 3 (the server's 5 meets it).
        string row = Carnival + "/PagePanel/AwardList/AwardScrollView/GameObject/0/0";
        Assert.Contains("Raise a hero to level 3", Script.Show(row + "/txtTitle"));
        Assert.True(Script.Tap(row + "/btnAward"));
        Script.Frames(10);
        Assert.True(CData.active.GetActiveDataByID(21101).IsAward(1));
        Assert.Contains("Tasks done: 1/4", Script.Show(Carnival + "/curProcess"));
        Close();
    }

    [Fact]
    public void ACarnivalDayNotOpenYetGetsTheTip()
    {
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopContainer/Buttons/btnSevenCarnival", "wait SevenCarnivalPanel" }));
        // Day 2 has no data from the server: its tab (the second day cell) only tells when it opens.
        Assert.True(Script.Tap(CityFixture.RowWith("SevenCarnivalPanel(Clone)/MainPanel/ActiveItemList/ItemScrollView/ActiveItemCell(Clone)", "Day 2")));
        Assert.Contains("Not open yet: opens on day 2", Script.Show("TipPanel(Clone)"));
        Close();
    }

    [Fact]
    public void TheCalendarListsTheDailyEventsAndEntersTheTreasureTrial()
    {
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopRightContainer/Normal/btnStory", "wait GameActivePanel" }), "calendar");
        // game_activity.csv: arena, treasure trial, martial arts, each a cell named by its function.
        string cells = Script.Show("GameActivePanel(Clone)/MainPanel/ScrollView");
        Assert.Contains("ActiveCell3002: sprite arena", cells);
        Assert.Contains("ActiveCell3009: sprite martial", cells);
        Script.Frames(40);  // CUIPanelContral lets one panel open a second
        Assert.True(Script.Run(new[] { "tap GameActivePanel(Clone)/MainPanel/ScrollView/ActiveCell3006", "wait TreasureActivePanel" }), "treasure");
        // Back to the calendar, then to the city.
        Assert.True(Script.Run(new[] { "tap " + Return, "wait GameActivePanel" }));
        Script.Frames(40);
        Close();
    }

    // An event whose function the player's level does not open (the court lowers it to 27; the
    // secret edict, fun_open.csv 3010, opens at 28) is refused from the calendar with the game's
    // tip. The level is put back, its windows closed.
    [Fact]
    public void TheCalendarRefusesAnEventTheLevelDoesNotOpen()
    {
        Player.Program.Server.SetLevel(27);
        for (int i = 0; i < 20 && (CData.playerInfo.nLev != 27 || CData.playerInfo.IsFunOpen(3010)); i++)
            Script.Frames(5);
        Assert.False(CData.playerInfo.IsFunOpen(3010));
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopRightContainer/Normal/btnStory", "wait GameActivePanel", "frames 40",
            "tap GameActivePanel(Clone)/MainPanel/ScrollView/ActiveCell3010" }));
        Assert.Equal("Secret edict opens at level 28.", TipPanel.s_strTipPanelTip);
        Assert.Null(UnityEngine.GameObject.Find("BGMZActivePanel(Clone)"));
        Close();
        Player.Program.Server.SetLevel(30);
        for (int i = 0; i < 60 && !(CData.playerInfo.nLev == 30 && CData.playerInfo.IsFunOpen(3010) && !LevelUpShown()); i++)
        {
            Script.Frames(5);
            if (CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.PlayerLevelUpPanel))
                Script.Tap("PlayerLevelUpPanel(Clone)/sprMask");
            if (CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FunOpenPanel))
                Script.Tap("FunOpenPanel(Clone)/sprMask/sprMask");
        }
        Assert.True(CData.playerInfo.IsFunOpen(3010));
        Assert.False(LevelUpShown());
    }

    static bool LevelUpShown()
    {
        return CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.PlayerLevelUpPanel)
            || CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FunOpenPanel) || CData.playerInfo.IsNewFunOpen();
    }

    // The treasure trial's day of fights used up (each left fought on the next floor, swept first
    // to two floors below the best): a fight asked for is refused with the game's tip; one more is
    // bought (fun_config.csv 3009 at VIP 0: one a day, 20 gold; 1450 act 4).
    [Fact]
    public void TheTreasureTrialRefusesAFightWithNoneLeftAndSellsOneMore()
    {
        const string Main = "TreasureActivePanel(Clone)/MainPanel", Result = "FightResultPanel(Clone)";
        System.Func<int> left = () => CData.playerInfo.GetFunTimesByFunOpenID(3006).freeTimes + CData.playerInfo.GetFunUserTime(27) - CData.duplicate.treasureActiveUseTimes;
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopRightContainer/Normal/btnStory", "wait GameActivePanel", "frames 40",
            "tap GameActivePanel(Clone)/MainPanel/ScrollView/ActiveCell3006", "wait TreasureActivePanel", "frames 10" }));
        if (UnityEngine.GameObject.Find(Main + "/ActiveLastTimes/BtnAutoBattle") != null)
            Assert.True(Script.Run(new[] { "tap " + Main + "/ActiveLastTimes/BtnAutoBattle", "frames 10" }));
        for (int fights = 0; fights < 3 && left() > 0; fights++)
        {
            Assert.True(Script.Run(new[] { "tap " + Main + "/ActiveLastTimes/BtnBattle", "wait BattleRoleSelectPanel", "frames 5",
                "tap BattleRoleSelectPanel(Clone)/PanelMain/BtnOK", "wait FightHUDMainPanel" }));
            for (int i = 0; i < 40 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
                Script.Frames(30);
            for (int i = 0; i < 40 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
                Script.Run(new[] { "frames 45", "tap " + Result + "/SubPanel/WinTreasure/btnExit" });
            CityFixture.DropTheWonPrizes();
            Assert.True(Script.Run(new[] { "wait TreasureActivePanel", "frames 10" }));
        }
        Assert.True(Script.Tap(Main + "/ActiveLastTimes/BtnBattle"));
        Assert.Equal("No fights left today.", TipPanel.s_strTipPanelTip);
        Assert.Null(UnityEngine.GameObject.Find("BattleRoleSelectPanel(Clone)"));
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Run(new[] { "tap " + Main + "/ActiveLastTimes/txtLastTimes/btnADD", "wait CommonBuyPanel" }));
        Assert.Contains("txtInfo/UICost/txtValue: 20", Script.Show("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes"));
        Assert.True(Script.Run(new[] { "tap CommonBuyPanel(Clone)/MainPanel/PanelHasTimes/btnOK", "frames 10" }));
        Assert.Equal("Bought.", TipPanel.s_strTipPanelTip);
        Assert.Equal(gold - 20, CData.playerInfo.nEMoney);
        Assert.Equal(1, left());
        Assert.Contains("txtLastTimes: Fights left: 1", Script.Show(Main + "/ActiveLastTimes"));
        if (UnityEngine.GameObject.Find("CommonBuyPanel(Clone)") != null)
            Assert.True(Script.Run(new[] { "tap CommonBuyPanel(Clone)/MainPanel/PanelBackground/btnClose", "frames 5" }));
        Assert.True(Script.Run(new[] { "tap " + Return, "wait GameActivePanel", "frames 40" }));
        Close();
    }

    [Fact]
    public void TheGoldSlotsSpinForTheNextRowsCostAndPayTheWin()
    {
        const string Slots = "LotteryMoneyPanel(Clone)/MainPanel";
        Script.Frames(40);
        // Opened without the gold, the spin button opens the recharge shop.
        CityFixture.WithoutTheGold("tap " + Hud + "/TopContainer/Buttons/btnLotteryMoney", "wait LotteryMoneyPanel", "frames 40",
            "tap " + Slots + "/BtnOpt", "wait RechangePanel", "tap RechangePanel(Clone)/PanelMain/btnClose", "frames 5", "tap " + Return, "wait MainHUDMainPanel");
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopContainer/Buttons/btnLotteryMoney", "wait LotteryMoneyPanel" }));
        Script.Frames(5);
        int used = CData.active.GetActiveDataByID(4901).nData;
        // dict_activity_lottery.csv: spin 1 costs 50, spin 2 costs 100; VIP 0 has two spins.
        int cost = used == 0 ? 50 : 100;
        Assert.Contains("Box/Cost: " + cost, Script.Show(Slots + "/BtnOpt"));
        Assert.Contains("LeftTimes: " + (2 - used), Script.Show(Slots));
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Run(new[] { "tap " + Slots + "/BtnOpt", "wait CommonAwardPanel" }));
        Script.Frames(Script.SettleFrames);
        // The reels stop on the win; the history's newest line is the player's.
        string history = Script.Show(Slots + "/History");
        int won = int.Parse(System.Text.RegularExpressions.Regex.Match(history, "StandIn won (\\d+) gold").Groups[1].Value);
        Assert.Equal(gold - cost + won, CData.playerInfo.nEMoney);
        Assert.Equal(used + 1, CData.active.GetActiveDataByID(4901).nData);
        Assert.True(Script.Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask"));
        Script.Frames(10);
        // VIP 0's last spin taken, the button offers VIP 1's third spin instead.
        if (used == 0)
        {
            Assert.True(Script.Run(new[] { "tap " + Slots + "/BtnOpt", "wait CommonAwardPanel" }));
            Script.Frames(Script.SettleFrames);
            Assert.True(Script.Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask"));
            Script.Frames(10);
        }
        Assert.Contains("LeftTimes: 0", Script.Show(Slots));
        Assert.True(Script.Run(new[] { "tap " + Slots + "/BtnOpt", "frames 3" }));
        UnityEngine.Transform offer = UnityEngine.GameObject.Find("LotteryMoneyPanel(Clone)/LotteryMoneyBuyPanel").transform;
        Assert.True(offer.IsVisiable());
        Assert.Contains("Desc: VIP 1 gives 1 more spin", Script.Show("LotteryMoneyPanel(Clone)/LotteryMoneyBuyPanel"));
        Assert.True(Script.Run(new[] { "tap LotteryMoneyPanel(Clone)/LotteryMoneyBuyPanel/BtnClose", "frames 3" }));
        Assert.False(offer.IsVisiable());
        Assert.Empty(CGlobalData.lstAwardList);
        Close();
    }

    [Fact]
    public void ThePowerRaceStandingsComeFromThePlayers()
    {
        const string Race = "ForceRankActivePanel(Clone)/MainPanel/ForceRankPanel";
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopContainer/Buttons/btnRankActive", "wait ForceRankActivePanel" }));
        Assert.True(Script.Tap(Race + "/ForceBtnList/Btn2"));
        Script.Frames(5);
        // The power race (1417 type 22): the two players with a role, by their heroes' power; the
        // player's is the HUD's (1014 type 0x28), 740 + 600 + 520 before the heroes grew.
        string standings = Script.Show(Race + "/Page/RankInfoPage");
        Assert.Contains("BtnRoleInfo/txt: StandIn", standings);
        Assert.True(CData.role.saveTotalForce > 0);
        Assert.Contains("txtFight/txtValue: " + CData.role.saveTotalForce, standings);
        Assert.Contains("txtFight/txtValue: " + Player.Program.Server.Account("second").Power, standings);
        Close();
    }

    // The power race's prizes are shown, not claimed (the race's end pays them): by rank (award type
    // 1024), the player's own (first) under the list, and by power reached (1023).
    [Fact]
    public void ThePowerRacePrizesShowTheTiersAndThePlayersOwn()
    {
        const string Race = "ForceRankActivePanel(Clone)/MainPanel/ForceRankPanel";
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopContainer/Buttons/btnRankActive", "wait ForceRankActivePanel" }));
        Assert.True(Script.Tap(Race + "/ForceBtnList/Btn1"));
        Script.Frames(5);
        string prizes = Script.Show(Race + "/Page/RankAwardInfoPage");
        Assert.True(prizes.Contains("txtRank: Rank 1") && prizes.Contains("txtRank: Rank 2 to 10"), prizes);
        Assert.Contains("MyRankAward/AwardList/UICommonAward(Clone)/Item/NumLabel: 50000", Script.Show(Race + "/MyInfo"));
        Assert.True(Script.Tap(Race + "/ForceBtnList/Btn3"));
        Script.Frames(5);
        prizes = Script.Show(Race + "/Page/FightAwardInfoPage");
        Assert.True(prizes.Contains("FightValue/Label: 50000") && prizes.Contains("Fight/Label: Power reaches") && prizes.Contains("UICommonAward1/Item/NumLabel: 2000"), prizes);
        Close();
    }

    [Fact]
    public void TheSpendingRaceStandingsComeFromTheGoldSpent()
    {
        const string Race = "ForceRankActivePanel(Clone)/MainPanel/ForceRankPanel";
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopContainer/Buttons/btnRankActive", "wait ForceRankActivePanel" }));
        Assert.True(Script.Run(new[] { "tap ForceRankActivePanel(Clone)/MainPanel/ButtonList/BtnCostRank", "tap " + Race + "/ForceBtnList/Btn2" }));
        Script.Frames(5);
        // The spending race (1417 type 21): the gold the player spent (the type-25 event's progress)
        // puts them first of the two with a role (ties by id).
        int spent = CData.active.GetActiveData(25).nData;
        string standings = Script.Show(Race + "/Page/RankInfoPage");
        Assert.True(standings.Contains("BtnRoleInfo2/txt: StandIn") && standings.Contains("txtEmoney/txtValue: " + Utils.NumberToString(spent)), standings);
        Assert.Contains("MyRank/txtFightValue: 1", Script.Show(Race + "/MyInfo"));
        // Its prizes: by rank (award_config.csv 1026), the first's his, and by gold spent (1025).
        Assert.True(Script.Tap(Race + "/ForceBtnList/Btn1"));
        Script.Frames(5);
        Assert.Contains("MyRankAward/AwardList/UICommonAward(Clone)/Item/NumLabel: 30000", Script.Show(Race + "/MyInfo"));
        Assert.True(Script.Tap(Race + "/ForceBtnList/Btn3"));
        Script.Frames(5);
        string prizes = Script.Show(Race + "/Page/FightAwardInfoPage");
        Assert.True(prizes.Contains("FightValue/Label: 1000") && prizes.Contains("Fight/Label: Gold spent reaches"), prizes);
        Close();
    }

    [Fact]
    public void TheGrowthFundIsBoughtOnceAfterTheCostConfirm()
    {
        OpenEvents();
        // The fund's tab (activity 1601, layout 9), the third of the events.
        Assert.True(Script.Tap(CityFixture.RowWith(Tabs, "Growth fund")));
        Script.Frames(5);
        Assert.False(CData.active.IsBuyLayout9());
        // VIP 0 is refused (config.csv 157: the fund needs VIP 1); the test's own payment of 300
        // gold reaches VIP 1 (its popup closed), given back after with the VIP level.
        Assert.Equal(0, CData.playerInfo.nVip);
        Assert.True(Script.Tap(Events + "/ActiveSubPanel/Layout9(Clone)/Title/btnbuy"));
        Assert.Equal("The fund needs VIP 1.", TipPanel.s_strTipPanelTip);
        Assert.Null(UnityEngine.GameObject.Find("CommonCostPanel(Clone)"));
        Assert.True(GameServer.GameSession.CompletePayment(2));
        Assert.True(Script.Run(new[] { "wait \u00b7LevelUpPanel", "tap \u00b7LevelUpPanel(Clone)/sprMask", "frames 5" }));
        // At VIP 1 without the gold: the pay prompt, no cost confirm.
        RefusedWithoutTheGold(Events + "/ActiveSubPanel/Layout9(Clone)/Title/btnbuy");
        Assert.Null(UnityEngine.GameObject.Find("CommonCostPanel(Clone)"));
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Run(new[] { "tap " + Events + "/ActiveSubPanel/Layout9(Clone)/Title/btnbuy", "wait CommonCostPanel", "tap CommonCostPanel(Clone)/PanelMain/btnOK" }));
        Script.Frames(10);
        // Bought (1435 type 1): 1000 gold taken, the events asked again and the fund's page chosen.
        Assert.True(CData.active.IsBuyLayout9());
        Assert.Equal(gold - 1000, CData.playerInfo.nEMoney);
        Assert.True(CData.active.IsSelectPageLayout9());
        Assert.True(GameServer.GameSession.ForgetPayment(2));
        Script.Frames(5);
        Assert.Equal(0, CData.playerInfo.nVip);
        Close();
    }

    [Fact]
    public void APaidTierIsBoughtWithGold()
    {
        OpenEvents();
        // The level bargains (activity 1002, layout 2, special control 1: activity_award_req type 1):
        // tier 1 (level 10) for 20 gold, 2000 coins.
        const string Row = Events + "/ActiveSubPanel/Layout2(Clone)/AwardScrollView/AwardItemCell(Clone)";
        Assert.True(Script.Tap(CityFixture.RowWith(Tabs, "Level bargains")));
        Script.Frames(5);
        Assert.False(CData.active.GetActiveDataByID(1002).IsAward(1));
        string row = Script.Show(Row);
        Assert.True(row.Contains("btnAwardFee/fee: 20"), row);
        // Without the gold: the pay prompt, the tier not bought.
        RefusedWithoutTheGold(Row + "/btnAwardFee");
        Assert.False(CData.active.GetActiveDataByID(1002).IsAward(1));
        int gold = CData.playerInfo.nEMoney;
        long coins = CData.playerInfo.nMoney;
        Assert.True(Script.Tap(Row + "/btnAwardFee"));
        Script.Frames(10);
        Assert.True(CData.active.GetActiveDataByID(1002).IsAward(1));
        Assert.Equal(gold - 20, CData.playerInfo.nEMoney);
        Assert.Equal(coins + 2000, CData.playerInfo.nMoney);
        Close();
    }

    [Fact]
    public void TheFirstTopUpGiftIsClaimedOnceAfterAPayment()
    {
        const string Main = "FirstChargePanel(Clone)/MainPanel";
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopContainer/Buttons/btnFirstCharge", "wait FirstChargePanel" }));
        Script.Frames(5);
        // The first top-up (activity 1801, award 1018: 60 gold paid) is reached only by a payment,
        // which only the test makes; given back after, so that the VIP level stays.
        bool paid = false;
        if (CData.active.GetActiveDataByID(1801).nData < 60)
        {
            Assert.Equal(".: sprite cz", Script.Show(Main + "/BtnGetFirstChargeAward").Trim());
            // unpaid: the button opens the recharge shop
            Assert.True(Script.Run(new[] { "frames 40", "tap " + Main + "/BtnGetFirstChargeAward", "wait RechangePanel", "tap RechangePanel(Clone)/PanelMain/btnClose", "frames 5" }));
            Assert.Null(Script.Show("RechangePanel(Clone)"));
            Assert.NotNull(Script.Show(Main));
            Assert.True(GameServer.GameSession.CompletePayment(1));
            paid = true;
            CData.active.QueryActiveInfo();
            Script.Frames(10);
        }
        Assert.Equal(".: sprite cz1", Script.Show(Main + "/BtnGetFirstChargeAward").Trim());
        long coins = CData.playerInfo.nMoney;
        Assert.True(Script.Tap(Main + "/BtnGetFirstChargeAward"));
        Script.Frames(10);
        Assert.NotEqual(0, CData.active.GetActiveDataByID(1801).nAward);
        Assert.Equal(coins + 8888, CData.playerInfo.nMoney);
        Assert.Null(Script.Show(Main + "/BtnGetFirstChargeAward"));
        Assert.NotNull(Script.Show(Main + "/FirstChargeHaveGetAwardSpr"));
        if (paid)
            Assert.True(GameServer.GameSession.ForgetPayment(1));
        Assert.True(Script.Run(new[] { "tap " + Return, "wait MainHUDMainPanel" }));
    }

    [Fact]
    public void TheRepeatTopUpGiftIsClaimedOnceAfter300GoldPaid()
    {
        const string Btn = "FirstChargePanel(Clone)/MainPanel/BtnGetRepeatChargeAward";
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopContainer/Buttons/btnFirstCharge", "wait FirstChargePanel" }));
        Script.Frames(5);
        // The repeat top-up (activity 10001, award 1100: 300 gold paid in all, 20000 coins); the
        // test's own payment of 300 reaches it (VIP 1's popup closed), given back after (VIP level too).
        Assert.Equal(".: sprite cz", Script.Show(Btn).Trim());
        int vip = CData.playerInfo.nVip;
        Assert.True(GameServer.GameSession.CompletePayment(2));
        if (vip == 0)  // 300 gold reach VIP 1: its popup closed with a tap
            Assert.True(Script.Run(new[] { "wait \u00b7LevelUpPanel", "tap \u00b7LevelUpPanel(Clone)/sprMask", "frames 5" }));
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.LevelUpPanel));
        CData.active.QueryActiveInfo();
        Script.Frames(10);
        Assert.Equal(".: sprite cz1", Script.Show(Btn).Trim());
        long coins = CData.playerInfo.nMoney;
        Assert.True(Script.Tap(Btn));
        Script.Frames(10);
        Assert.Equal(coins + 20000, CData.playerInfo.nMoney);
        Assert.Null(Script.Show(Btn));
        Assert.NotNull(Script.Show("FirstChargePanel(Clone)/MainPanel/RepeatChargeHaveGetAwardSpr"));
        Assert.True(GameServer.GameSession.ForgetPayment(2));
        Script.Frames(5);
        Assert.Equal(vip, CData.playerInfo.nVip);
        Assert.True(Script.Run(new[] { "tap " + Return, "wait MainHUDMainPanel" }));
        Assert.Empty(CGlobalData.lstAwardList);
        Assert.Empty(CGlobalData.GetAwardPrizeData());
    }

    [Fact]
    public void TheFlashSaleSellsTheDaysGoodsForGold()
    {
        const string Sale = Events + "/ActiveSubPanel/Layout111(Clone)";
        const string Goods = Sale + "/AwardScrollView/ShopItem(Clone)";
        OpenEvents();
        // The flash sale (activity 111001, layout 111): its tab, day 1 chosen, the day's goods (1507).
        Assert.True(Script.Tap(CityFixture.RowWith(Tabs, "Flash sale")));
        Script.Frames(10);
        string sale = Script.Show(Sale);
        Assert.True(sale.Contains("selName: Day 1"), sale);
        // shop_item 11101: 10000 coins for 50 gold (100 before), twice at most.
        Assert.Contains("currentPrice/value: 50", Script.Show(Goods));
        RefusedWithoutTheGold(Goods + "/btnBuy");
        Assert.Null(Script.Show("CommonAwardPanel(Clone)"));
        int gold = CData.playerInfo.nEMoney;
        long coins = CData.playerInfo.nMoney;
        Assert.True(Script.Run(new[] { "tap " + Goods + "/btnBuy", "wait CommonAwardPanel" }));
        Script.Frames(Script.SettleFrames);
        Assert.Equal(gold - 50, CData.playerInfo.nEMoney);
        Assert.Equal(coins + 10000, CData.playerInfo.nMoney);
        Assert.True(Script.Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask"));
        Script.Frames(10);
        Assert.Null(Script.Show("CommonAwardPanel(Clone)"));
        // the second and last: then sold out, a tap gets the game's tip and buys nothing
        Assert.True(Script.Run(new[] { "tap " + Goods + "/btnBuy", "wait CommonAwardPanel" }));
        Script.Frames(Script.SettleFrames);
        Assert.True(Script.Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask"));
        Script.Frames(10);
        Assert.True(Script.Run(new[] { "tap " + Goods + "/btnBuy", "frames 5" }));
        Assert.Equal("This item is sold out.", TipPanel.s_strTipPanelTip);
        Assert.Equal(gold - 100, CData.playerInfo.nEMoney);
        // the day's VIP 1 goods (shop_item 11102): VIP 0 is offered the VIP page instead
        Assert.True(Script.Tap(CityFixture.RowWith(Goods, "currentPrice/value: 120") + "/btnBuy"));
        Assert.True(Script.Wait("CommonBuyPanel"));
        Assert.NotNull(UnityEngine.GameObject.Find("CommonBuyPanel(Clone)/MainPanel/PanelVipNotEnough"));
        Assert.True(Script.Run(new[] { "tap CommonBuyPanel(Clone)/MainPanel/PanelBackground/btnClose", "frames 5" }));
        Assert.Equal(gold - 100, CData.playerInfo.nEMoney);
        Assert.Null(Script.Show("CommonAwardPanel(Clone)"));
        Assert.Empty(CGlobalData.lstAwardList);
        Close();
    }

    [Fact]
    public void AnEventTaskDoneIsHandedInForItsReward()
    {
        const string Row = Events + "/ActiveSubPanel/Layout45(Clone)/AwardScrollView/AwardItemCell(Clone)";
        OpenEvents();
        // The stage hunt (activity 71, layout 45): its rows are the player's event tasks (task_template
        // 71001: 3 of 3 stages, done; 71002: 4 of 10), rewards from award type 7100.
        Assert.True(Script.Tap(CityFixture.RowWith(Tabs, "Stage hunt")));
        Script.Frames(5);
        Assert.False(CData.taskData.GetTaskBynTaskTemplateID(71001).isGetReward);
        string row = Script.Show(Row);
        Assert.True(row.Contains("txtTitle: Clear 3 normal stages.") && row.Contains("txtProcess: 3/3"), row);
        long coins = CData.playerInfo.nMoney;
        Assert.True(Script.Tap(Row + "/btnAward"));
        Script.Frames(10);
        Assert.Equal(coins + 1500, CData.playerInfo.nMoney);
        Assert.True(CData.taskData.GetTaskBynTaskTemplateID(71001).isGetReward);
        // The unfinished task offers only its way there.
        string page = Script.Show(Events + "/ActiveSubPanel/Layout45(Clone)/AwardScrollView");
        Assert.True(page.Contains("Progress 4/10"), page);
        Close();
    }
}

