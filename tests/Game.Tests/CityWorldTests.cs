// City and world jobs (jobs/01-city-world.md), each from the shared logged-in city as a user runs it:
// out to the world map, walking there (a tap on the ground), into a city and its menu, and the city's
// screens, answered by the game-server stand-in's world (stubs/GameServer/CityWorld.cs). Each test
// goes back to the city's normal view with its panels closed.
using Player;
using UnityEngine;
using Xunit;

[Collection("City")]
public class CityWorldTests
{
    const string Hud = "MainHUDMainPanel(Clone)";
    const string Menu = "CityMainPanel(Clone)/MenuPanel";
    const string Rumours = "MapRumourPanel(Clone)/PanelMain/GoMainScroll/Scroll View/Grid/0";

    // city_type.csv's cities on the world map (x, z in map units).
    internal static readonly Vector3 Luoyang = new Vector3(8f, 0f, 0f), Changan = new Vector3(-8f, 0f, 4f), Xuchang = new Vector3(0f, 0f, 12f);

    static void GoOut()
    {
        Assert.True(Script.Tap(Hud + "/BottomRightContainer/BtnMain"));
        Assert.Equal(CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD, CSceneManager.singleton.GetHUDModelType());
    }

    // Out on the world map, taps on the ground toward the city, each a few steps ahead where the
    // screen shows it, the last on the city's ground: the player walks there and its menu opens.
    internal static void WalkInto(Vector3 city)
    {
        if (CSceneManager.singleton.GetHUDModelType() != CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD)
            GoOut();
        // Standing in the city already (a test before stepped out of its menu): out of it first, toward the map's middle.
        if (Vector3.Distance(CSocialRole.controlRole.transform.position, city) < 2f)
        {
            Vector3 outside = city - city.normalized * 3f;
            Assert.True(Script.TapGround(outside.x, outside.z));
            Script.Frames(60);
        }
        for (int hop = 0; hop < 40 && !(CUIManager.singleton.IsUIPanelVisiableByID(1544) && Vector3.Distance(CSocialRole.controlRole.transform.position, city) < 2f); hop++)
        {
            // A city passed on the way opens its menu: closed, the walk goes on.
            if (CUIManager.singleton.IsUIPanelVisiableByID(1544))
                Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
            Vector3 at = CSocialRole.controlRole.transform.position;
            // The screen shows less ground toward the camera (south): no more than 2 a step that way.
            Vector3 way = (city - at).normalized;
            float step = Mathf.Min(2.5f, 2f / Mathf.Max(-way.z, 0.01f));
            Vector3 to = Vector3.Distance(at, city) <= step ? city : at + way * step;
            Assert.True(Script.TapGround(to.x, to.z), "at " + at + ", to " + to);
            Script.Frames(10);
        }
        Assert.True(Script.Run(new[] { "wait CityMainPanel", "frames 10" }));
    }

    // Closes the panels over the HUD and goes back from the world map to the city's normal view.
    internal static void BackToCity()
    {
        for (int i = 0; i < 4 && !CUIManager.singleton.IsUIPanelVisiableByID(1000); i++)
            Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn");
        Assert.True(Script.Wait("MainHUDMainPanel"));
        if (CSceneManager.singleton.GetHUDModelType() == CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD)
            Assert.True(Script.Tap(Hud + "/BottomRightContainer/BtnMainWorld"));
        Assert.Equal(CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_NORMAL, CSceneManager.singleton.GetHUDModelType());
    }

    // A fight a tap began: its HUD comes up, the client fights it and the server hears its report;
    // what the result's part SUB shows (null: not shown).
    static string FoughtTo(string sub)
    {
        // (A walk there first may take a while.)
        bool fighting = false;
        for (int i = 0; i < 20 && !fighting; i++)
            fighting = Script.Wait("FightHUDMainPanel");
        Assert.True(fighting);
        for (int i = 0; i < 40 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
            Script.Frames(30);
        return Script.Show("FightResultPanel(Clone)/SubPanel/" + sub);
    }

    // The fight's result left by its EXIT (a button of its part or the mask), its won prizes dropped
    // (CityFixture.DropTheWonPrizes); back where the fight was begun.
    static void LeaveTheFight(string exit)
    {
        for (int i = 0; i < 5 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
        {
            Script.Frames(Script.SettleFrames * 3);
            Script.Tap("FightResultPanel(Clone)/" + exit);
        }
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel));
        CityFixture.DropTheWonPrizes();
    }

    [Fact]
    public void GoesOutToTheWorldMapAndBack()
    {
        GoOut();
        Assert.NotNull(Script.Show(Hud + "/TopRightContainer/World"));
        Assert.NotNull(Script.Show(Hud + "/BottomRightContainer/BtnMainWorld"));
        BackToCity();
        Assert.NotNull(Script.Show(Hud + "/BottomRightContainer/BtnMain"));
    }

    // The world's check: below its level (fun_open.csv 1010: 5; a lower level sends the whole open
    // list) the main button shows the world's picture (BigWorldPanel) and does not go out; the level
    // is put back.
    [Fact]
    public void BelowTheWorldsLevelTheMainButtonShowsItsPicture()
    {
        try
        {
            Player.Program.Server.SetLevel(4);
            for (int i = 0; i < 20 && CData.playerInfo.IsFunOpen(1010); i++)
                Script.Frames(5);
            Assert.True(Script.Run(new[] { "tap " + Hud + "/BottomRightContainer/BtnMain", "wait BigWorldPanel" }));
            Assert.Equal(CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_NORMAL, CSceneManager.singleton.GetHUDModelType());
            Assert.True(Script.Tap("BigWorldPanel(Clone)/close"));
            Script.Frames(5);
            Assert.False(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.BigWorldPanel));
        }
        finally
        {
            Player.Program.Server.SetLevel(30);
        }
        CityFixture.LevelWindowsClosed(30, 1010);
    }

    [Fact]
    public void JoystickHeldInTheLowerLeftWalksThePlayer()
    {
        GoOut();
        Vector3 from = CSocialRole.controlRole.transform.position;
        Vector3 right = CSocialStage.singleton.GetCamera().transform.rotation * Vector3.right;
        // A finger held in the screen's lower-left quarter brings up the stick there (config.csv's
        // 2200: after 0.5 s); pushed right, it walks the player to the camera's right while it is held.
        Assert.True(Script.Run(new[] { "dragat " + Screen.width / 4 + " " + Screen.height / 4 + " 100 0" }));
        right = new Vector3(right.x, 0f, right.z).normalized;
        Vector3 to = CSocialRole.controlRole.transform.position;
        Assert.True(Vector3.Dot(to - from, right) > 5f, "moved " + (to - from));
        // The role tells the server its place (1007) each 0.1 s while it walks (CStageDefine.NORMAL_UPDATE_LIMIT_TIME),
        // not at its stop: the server heard it well on its way (it reads the moves as they come).
        GameServer.Player server = Player.Program.Server.Account("test");
        for (int i = 0; i < 20 && Vector3.Dot(new Vector3(server.PosX, 0f, server.PosZ) * 0.001f - from, right) <= 5f; i++)
            Script.Frames(5);
        Assert.True(Vector3.Dot(new Vector3(server.PosX, 0f, server.PosZ) * 0.001f - from, right) > 5f, "heard " + server.PosX + "," + server.PosZ + ", from " + from);
        BackToCity();
    }

    [Fact]
    public void TapOnTheGroundWalksIntoACityAndOpensItsMenu()
    {
        WalkInto(Luoyang);
        string city = Script.Show(Menu + "/CityInfo");
        Assert.Contains("txtCityName: Luoyang", city);
        Assert.Contains("txtCityLevel: Small city", city);
        Assert.Contains("txtCityMaster/value: CaoCao", city);
        Assert.Contains("txtCityCorp/value: Wei", city);
        BackToCity();
    }

    [Fact]
    public void TradeBuysGoodsInOneCityAndSellsThemInAnother()
    {
        WalkInto(Luoyang);
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityTrade", "wait CityTradePanel" }));
        int buys = CData.cityInfo.nowTradeInfo.nTradeBuyTimes;
        Assert.True(Script.Tap("CityTradePanel(Clone)/PanelMain/PurchasePage/GoodsItem_1/BtnBuy"));
        Assert.Equal(112, CData.cityInfo.nowTradeInfo.nGoodsID);
        Assert.Contains("Trade runs left today: " + (2 - buys), Script.Show("CityTradePanel(Clone)/PanelMain/LabelLeftTimes"));
        BackToCity();

        WalkInto(Changan);
        int tokens = CData.item.GetAmountByTypeID(405001), prestige = CData.playerInfo.nTitleStateExp;
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityTrade", "wait CityTradePanel", "tap CityTradePanel(Clone)/PanelMain/BtnSale" }));
        string sold = Script.Show("CityTradePanel(Clone)/TradeSalePanel");
        // Tea sells for 3000 times the news level's rate (config.csv's type 101); its 15 honour come as
        // tokens (405001) and as the title's prestige (the extra, type 15), which is put back after.
        Assert.Contains("ItemBaseMoney/ItemIcon/txtAmount: " + (int)(3000 * CConfig.Config.GetTradeAwardTimes(CData.cityInfo.nowTradeInfo.nNewsLev)), sold);
        Assert.Contains("ItemBaseHonor/ItemIcon/txtAmount: 15", sold);
        Assert.Contains("ItemEXGonXun/ItemIcon/txtAmount: 15", sold);
        Assert.Equal(tokens + 15, CData.item.GetAmountByTypeID(405001));
        Assert.Equal(prestige + 15, CData.playerInfo.nTitleStateExp);
        Assert.Equal(0, CData.cityInfo.nowTradeInfo.nGoodsID);
        BackToCity();
        GameServer.Player me = Player.Program.Server.Player;
        Player.Program.Server.SetTitle(me.Title, prestige, me.DaysOnline);
    }

    [Fact]
    public void TradeRunsRunOut()
    {
        GameServer.Player server = Player.Program.Server.Account("test");
        int made = server.TradeBuyTimes;
        // The day's runs made (task_template.csv's trade task: data11, 3), as the rumours read them
        // (1446): the trade panel tells so in place of its goods.
        lock (server)
            server.TradeBuyTimes = GameServer.Player.TradeBuysADay;
        ReadTheRumours();
        WalkInto(Luoyang);
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityTrade", "wait CityTradePanel", "frames 5" }));
        Assert.Contains("CommonPage/LabelDesc: No trade runs left today.", Script.Show("CityTradePanel(Clone)/PanelMain"));
        Assert.Null(GameObject.Find("CityTradePanel(Clone)/PanelMain/PurchasePage"));
        BackToCity();
        // The runs as they were, read again, for the other tests.
        lock (server)
            server.TradeBuyTimes = made;
        ReadTheRumours();
        BackToCity();
    }

    // Out on the world map, the rumours opened (they read the trade, 1446) and closed.
    static void ReadTheRumours()
    {
        GoOut();
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopRightContainer/World/btnEvent", "wait MapRumourPanel", "frames 5", "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
    }

    [Fact]
    public void BigMapListsTheCitiesAndTravelsToOne()
    {
        GoOut();
        Assert.True(Script.Run(new[]
        {
            "tap " + Hud + "/TopRightContainer/World/btnMap",
            "wait BigMapPanel",
        }));
        Assert.Contains("GoMap/Citys/103: sprite city_2", Script.Show("BigMapPanel(Clone)"));
        Assert.True(Script.Tap("BigMapPanel(Clone)/AnchorBottomRight/GoSwitchBtns/BtnGovernor"));
        string map = Script.Show("BigMapPanel(Clone)");
        Assert.Contains("CityListItem(Clone)/LabelCityName: Small city.Luoyang", map);
        Assert.Contains("CityListItem(Clone)/LabelPlayerName: CaoCao", map);
        Assert.Contains("CityListItem(Clone)/LabelHp: 100%", map);
        // The guild war's map is not open.
        Assert.True(Script.Tap("BigMapPanel(Clone)/AnchorBottomRight/GoSwitchBtns/BtnGuildWar"));
        Assert.Equal("This is not open yet.", TipPanel.s_strTipPanelTip);
        // The first row is Xuchang's: its go button walks there and the city's menu opens.
        Assert.True(Script.Run(new[] { "tap BigMapPanel(Clone)/GoGovernor/GoCityList/Scroll View/Table/CityListItem(Clone)/BtnGoto", "wait CityMainPanel", "frames 10" }));
        Assert.Contains("txtCityName: Xuchang", Script.Show(Menu + "/CityInfo"));
        BackToCity();
    }

    [Fact]
    public void BigMapFiltersTheCitiesByLevel()
    {
        const string Filter = "BigMapPanel(Clone)/AnchorTopRight/CityFilter";
        GoOut();
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopRightContainer/World/btnMap", "wait BigMapPanel", "tap BigMapPanel(Clone)/AnchorBottomRight/GoSwitchBtns/BtnWorldMap" }));
        Assert.NotNull(Script.Show("BigMapPanel(Clone)/GoMap/Citys/101"));
        // The small cities' box off: Luoyang goes, Xuchang (a big city) stays, and so does Changan, a small
        // city but the player's own (a post there) while the own cities' box is on; on again, Luoyang is back.
        Assert.True(Script.Run(new[] { "tap " + Filter + "/BtnCityLevel_1", "frames 5" }));
        Assert.Null(GameObject.Find("BigMapPanel(Clone)/GoMap/Citys/101"));
        Assert.NotNull(GameObject.Find("BigMapPanel(Clone)/GoMap/Citys/102"));
        Assert.NotNull(GameObject.Find("BigMapPanel(Clone)/GoMap/Citys/103"));
        Assert.True(Script.Run(new[] { "tap " + Filter + "/BtnCityLevel_1", "frames 5" }));
        Assert.NotNull(Script.Show("BigMapPanel(Clone)/GoMap/Citys/101"));
        BackToCity();
    }

    [Fact]
    public void SalaryIsDrawnOnceThenNotDue()
    {
        GoOut();
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopRightContainer/World/btnSalary", "wait SalaryPanel", "frames 5" }));
        Assert.Contains("AwardItem1/txtAmount: 5000", Script.Show("SalaryPanel(Clone)/MainPanel"));
        Assert.True(Script.Run(new[] { "tap SalaryPanel(Clone)/MainPanel/btnAward", "wait CommonAwardPanel" }));
        Assert.Contains("5000", Script.Show("CommonAwardPanel(Clone)/AwardPanel"));
        Assert.Equal(0, CData.cityInfo.GetSalaryPrizeByType(1, 0).nAmount);
        Script.Frames(Script.SettleFrames);
        Assert.True(Script.Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask"));
        // Drawn: the button is grey and tells the salary is not due.
        Assert.True(Script.Tap("SalaryPanel(Clone)/MainPanel/btnAward"));
        Assert.Equal("Your salary is not due yet.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap("SalaryPanel(Clone)/MainPanel/btnClose"));
        BackToCity();
    }

    [Fact]
    public void PostSalaryIsDrawnFromItsCityRow()
    {
        const string Row = "SalaryPanel(Clone)/MainPanel/CitySalary1";
        GameServer.Player server = Player.Program.Server.Account("test");
        GoOut();
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopRightContainer/World/btnSalary", "wait SalaryPanel", "frames 5" }));
        // The player's third post in Changan: award_config.csv's type 64 row for a small city's third post.
        string row = Script.Show(Row);
        Assert.Contains("cityName: Changan", row);
        Assert.Contains("txtAmount: 2000", row);
        Assert.True(Script.Run(new[] { "tap " + Row + "/btnAward", "wait CommonAwardPanel" }));
        Assert.Contains("2000", Script.Show("CommonAwardPanel(Clone)/AwardPanel"));
        Script.Frames(Script.SettleFrames);
        Assert.True(Script.Run(new[] { "tap CommonAwardPanel(Clone)/MaskPanel/sprMask", "frames 5", "tap " + Row + "/btnAward" }));
        Assert.Equal("Your salary is not due yet.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap("SalaryPanel(Clone)/MainPanel/btnClose"));
        BackToCity();
        lock (server)
            server.CitySalaryPayouts = 1;
    }

    [Fact]
    public void TavernRoundIsWonItsAwardDrawnTheNextLostAndAPaidOneWon()
    {
        GameServer.Player server = Player.Program.Server.Account("test");
        WalkInto(Luoyang);
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityPub", "wait CityPubPanel", "frames 5" }));
        Assert.Contains("GameRule/txtTitle: " + CConfig.RoleType.GetRoleTypeByID(CData.cityInfo.nowPubInfo.nGeneralsTypeID).strName, Script.Show("CityPubPanel(Clone)/PanelMain/MeetHero"));
        const string Game = "CityPubPanel(Clone)/PanelMain/ActiveMain";
        // The stand-in's hand loses the odd rounds and wins the even ones, but never a paid guess.
        Assert.True(Script.Run(new[] { "tap CityPubPanel(Clone)/PanelMain/MeetHero/btnStart", "tap " + Game + "/GuessActive/btnModel1", "frames 90" }));
        Assert.Equal(1, CData.cityInfo.nowPubInfo.nLittleTimes);
        Assert.Contains("WinLose/win: 1", Script.Show(Game + "/TopFace"));
        Assert.Contains("SituationFlag/flag1: sprite s\n", Script.Show(Game + "/TopFace"));
        Assert.True(Script.Run(new[] { "tap " + Game + "/ResultPanel/btnGetAward", "wait CommonAwardPanel", "frames 15", "tap CommonAwardPanel(Clone)/MaskPanel/sprMask" }));
        Assert.True(Script.Run(new[] { "frames 20", "tap " + Game + "/GuessActive/btnModel2", "frames 90" }));
        Assert.Contains("WinLose/lose: 1", Script.Show(Game + "/TopFace"));
        Assert.Contains("SituationFlag/flag2: sprite s1", Script.Show(Game + "/TopFace"));
        // The paid guess wins for its gold (fun_config.csv's 300700: 20 the first).
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Run(new[] { "tap " + Game + "/ResultPanel/btnContinue", "frames 20", "tap " + Game + "/GuessActive/btnModel4", "frames 90" }));
        Assert.Contains("WinLose/win: 2", Script.Show(Game + "/TopFace"));
        Assert.Equal(gold - 20, CData.playerInfo.nEMoney);
        BackToCity();
        // The game left as it was begun, for the other tests.
        lock (server)
            server.PubRounds = server.PubWinFlag = server.PubAwardFlag = server.PubSureWins = 0;
    }

    [Fact]
    public void TavernGamesRunOut()
    {
        GameServer.Player server = Player.Program.Server.Account("test");
        int games = server.PubGames;
        // The day's games played (task_template.csv's tavern task: data11, 3): the tavern tells so and offers no game.
        lock (server)
            server.PubGames = GameServer.GameSession.PubGamesADay;
        WalkInto(Luoyang);
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityPub", "wait CityPubPanel", "frames 5" }));
        Assert.Contains("PubMessage/txtInfo: No tavern games left today.", Script.Show("CityPubPanel(Clone)/PanelMain"));
        Assert.Null(GameObject.Find("CityPubPanel(Clone)/PanelMain/MeetHero/btnStart"));
        BackToCity();
        lock (server)
            server.PubGames = games;
    }

    // A paid guess short of its gold (spent elsewhere) is not sent: the pay prompt opens.
    [Fact]
    public void TavernPaidGuessShortOfGoldOpensThePayPrompt()
    {
        int gold = CData.playerInfo.nEMoney;
        Assert.True(GameServer.GameSession.ChangeGoldElsewhere(19 - gold));
        try
        {
            for (int i = 0; i < 20 && CData.playerInfo.nEMoney != 19; i++)
                Script.Frames(5);
            WalkInto(Luoyang);
            const string Game = "CityPubPanel(Clone)/PanelMain/ActiveMain";
            Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityPub", "wait CityPubPanel", "frames 5",
                "tap CityPubPanel(Clone)/PanelMain/MeetHero/btnStart", "tap " + Game + "/GuessActive/btnModel4", "wait PayPanel",
                "tap PayPanel(Clone)/PanelMain/btnCancel", "frames 5" }));
            // Nothing was played (fun_config.csv's 300700: 20 the paid guess).
            Assert.Equal(0, CData.cityInfo.nowPubInfo.nLittleTimes);
            Assert.Equal(19, CData.playerInfo.nEMoney);
            BackToCity();
        }
        finally
        {
            GameServer.GameSession.ChangeGoldElsewhere(gold - 19);
            for (int i = 0; i < 20 && CData.playerInfo.nEMoney != gold; i++)
                Script.Frames(5);
        }
        Assert.Equal(gold, CData.playerInfo.nEMoney);
    }

    // The tavern's heroes come from generals_weekly.csv as the games go, the first met the next
    // week's: not this week's, he is sent away (1449 type 2) for the next, this week's, who stays.
    [Fact]
    public void TavernHeroIsSentAwayButNotTheWeeks()
    {
        const string Rule = "CityPubPanel(Clone)/PanelMain/MeetHero/GameRule";
        GameServer.Player server = Player.Program.Server.Account("test");
        int met = server.PubHeroesMet;
        // generals_weekly.csv's hero of today.
        string weekly = CConfig.RoleType.GetRoleTypeByID(CConfig.GeneralsWeeklyConfig.GetData(Utils.GetDayOfWeek()).nGenerals).strName;
        lock (server)
            server.PubHeroesMet = 1;
        WalkInto(Luoyang);
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityPub", "wait CityPubPanel", "frames 5" }));
        Assert.DoesNotContain("txtTitle: " + weekly, Script.Show(Rule));
        Assert.True(Script.Run(new[] { "tap " + Rule + "/btnRefresh", "frames 10" }));
        Assert.Contains("txtTitle: " + weekly, Script.Show(Rule));
        TipPanel.s_strTipPanelTip = string.Empty;
        Assert.True(Script.Run(new[] { "tap " + Rule + "/btnRefresh", "frames 10" }));
        Assert.Equal("The hero of the week cannot be sent away.", TipPanel.s_strTipPanelTip);
        Assert.Contains("txtTitle: " + weekly, Script.Show(Rule));
        BackToCity();
        lock (server)
            server.PubHeroesMet = met;
    }

    [Fact]
    public void GarrisonShowsTheCitysPostsAndAChallengeOfOne()
    {
        WalkInto(Luoyang);
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityMaster", "wait CityBarrackPanel", "frames 5" }));
        string posts = Script.Show("CityBarrackPanel(Clone)/panel_main");
        Assert.Contains("generals_item_0/label_generals_name: CaoCao", posts);
        Assert.Contains("generals_item_1/label_generals_name: XiahouDun", posts);
        Assert.Contains("soldier_area/label_soldier_num: 0/5", posts);
        Assert.True(Script.Tap("CityBarrackPanel(Clone)/panel_main/generals_area/generals_item_1"));
        string challenge = Script.Show("CityBarrackPanel(Clone)/panel_challenge");
        Assert.Contains("label_player_name: XiahouDun", challenge);
        Assert.Contains("GoChallengeCity/label_challenge_time: " + (5 - CData.cityInfo.nowCityOfficalInfo.nFightTimes + CData.cityInfo.nowCityOfficalInfo.nFightBuyTimes), challenge);
        BackToCity();
    }

    [Fact]
    public void GarrisonChallengeIsBoughtForGold()
    {
        const string Challenge = "CityBarrackPanel(Clone)/panel_challenge/GoChallengeCity";
        WalkInto(Luoyang);
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityMaster", "wait CityBarrackPanel", "frames 5", "tap CityBarrackPanel(Clone)/panel_main/generals_area/generals_item_1" }));
        int bought = CData.cityInfo.nBattleBuyTimes, left = 5 - CData.cityInfo.nBattleTimes + bought, gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Run(new[] { "tap " + Challenge + "/btn_purchase_challenge_time", "wait CommonBuyPanel", "tap CommonBuyPanel(Clone)/MainPanel/PanelHasTimes/btnOK" }));
        // fun_config.csv's 300500: 20 gold, 10 more for each one bought before; one challenge more.
        Assert.Equal("Bought.", TipPanel.s_strTipPanelTip);
        Assert.Equal(gold - (20 + 10 * bought), CData.playerInfo.nEMoney);
        Assert.Contains("label_challenge_time: " + (left + 1), Script.Show(Challenge));
        BackToCity();
        Assert.Null(Script.Show("CommonBuyPanel(Clone)"));
    }

    [Fact]
    public void GarrisonPostIsLeftByItsHolder()
    {
        const string Barrack = "CityBarrackPanel(Clone)";
        GameServer.Server world = Player.Program.Server;
        GameServer.CityOfficer mine = world.CityOfficers[102].Find(o => o.Index == 3);
        WalkInto(Changan);
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityMaster", "wait CityBarrackPanel", "frames 5" }));
        Assert.Contains("generals_item_2/label_generals_name: StandIn", Script.Show(Barrack + "/panel_main"));
        Assert.True(CData.cityInfo.GetTotalOccupationCity().ContainsKey(102));
        // The player's own post: its button leaves it, once confirmed (1036 type 3).
        Assert.True(Script.Run(new[]
        {
            "tap " + Barrack + "/panel_main/generals_area/generals_item_2",
            "tap " + Barrack + "/panel_challenge/GoChallengeCity/btn_challenge",
            "wait CommonConfirmPanel", "tap CommonConfirmPanel(Clone)/PanelMain/btnOK", "frames 10",
        }));
        Assert.False(CData.cityInfo.GetTotalOccupationCity().ContainsKey(102));
        Assert.Null(world.CityOfficers[102].Find(o => o.Index == 3));
        BackToCity();
        // The post given back for the other tests, and read again as the barrack opens.
        lock (world)
            world.CityOfficers[102].Add(mine);
        WalkInto(Changan);
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityMaster", "wait CityBarrackPanel", "frames 5" }));
        Assert.True(CData.cityInfo.GetTotalOccupationCity().ContainsKey(102));
        BackToCity();
    }

    // The hero picker's list: taps the first heroes free to pick, COUNT of them (each fills the first empty slot).
    static void PickHeroes(int count)
    {
        const string Cells = "BattleRoleSelectPanel(Clone)/PanelMain/Scroll View/RoleItemCell(Clone)";
        for (int i = 0; Script.Find(Cells + "[" + i + "]") != null && count > 0; i++)
        {
            BattleRoleItem cell = Script.Find(Cells + "[" + i + "]").GetComponent<BattleRoleItem>();
            if (cell.IsActive && cell.canSelect && !cell.isSelect)
            {
                Assert.True(Script.Tap(Cells + "[" + i + "]"));
                count--;
            }
        }
        Assert.Equal(0, count);
    }

    [Fact]
    public void GarrisonMastersSeatIsTakenItsPotionsBoughtItsDefendersChangedAndLeft()
    {
        const string Barrack = "CityBarrackPanel(Clone)", Governor = Barrack + "/panel_challenge_governor", Select = "BattleRoleSelectPanel(Clone)/PanelMain/";
        GameServer.Server world = Player.Program.Server;
        GameServer.CityOfficer mine = world.CityOfficers[102].Find(o => o.Index == 3);
        // The master's challenge takes two teams (slots 1-3 and defenders 4-6): a fourth hero, recruited
        // from the hero list's fragments (ZhaoYun's) if the roster has three.
        if (CData.role.GetProfessionRoles(0).Count < 4)
        {
            const string Cards = "RoleListPanel(Clone)/Anchor-Center/GameObject/RoleScrollView/GameObject/";
            Assert.True(Script.Run(new[] { "tap " + Hud + "/BottomRightContainer/MainMenuList/BtnRole", "wait RoleListPanel", "frames 3" }));
            int card = 0;
            while (card < 6 && !(Script.Show(Cards + card + "/0/RoleName/txtRoleName") ?? "").Contains("ZhaoYun"))
                card++;
            Assert.True(Script.Run(new[] { "tap " + Cards + card + "/0", "frames 10", "tap RoleListPanel(Clone)/RoleActivePanel/sprBackground", "frames 3" }));
            BackToCity();
        }
        try
        {
            // Changan's master seat is empty; the player's third post left first (its hero then free to pick).
            WalkInto(Changan);
            Assert.True(Script.Run(new[]
            {
                "tap " + Menu + "/Buttons/BtnCityMaster", "wait CityBarrackPanel", "frames 5",
                "tap " + Barrack + "/panel_main/generals_area/generals_item_2",
                "tap " + Barrack + "/panel_challenge/GoChallengeCity/btn_challenge",
                "wait CommonConfirmPanel", "tap CommonConfirmPanel(Clone)/PanelMain/btnOK", "frames 10",
                "tap " + Barrack + "/panel_main/generals_area/generals_item_0",
                "tap " + Governor + "/GoChallengeCity/btn_challenge", "wait BattleRoleSelectPanel",
            }));
            PickHeroes(4);
            Assert.True(Script.Run(new[] { "tap " + Select + "BtnOK", "frames 15" }));
            Assert.Null(Script.Show("BattleRoleSelectPanel(Clone)"));
            Assert.Equal(1, CData.cityInfo.GetTotalOccupationCity()[102]);
            Assert.Equal(10001, world.Cities[102].PrefectId);
            Assert.True(Script.Tap(Barrack + "/panel_main/generals_area/generals_item_0"));
            string seat = Script.Show(Governor);
            Assert.Contains("label_player_name: StandIn", seat);
            Assert.True(GameObject.Find(Governor + "/GoOwnCity").activeInHierarchy, seat);
            Assert.DoesNotContain("GoChallengeCity/", seat);
            // The master's potions: one bought at fun_config_cost.csv's price for the ones bought before,
            // each adding config.csv's 402 life (10%) to the master's life pool (counter 80).
            int gold = CData.playerInfo.nEMoney, bought = CData.playerInfo.GetFunUserTime(79);
            Assert.True(Script.Run(new[] { "tap " + Governor + "/BtnPotion", "frames 3" }));
            string potion = Script.Show(Barrack + "/panel_hp_purchase");
            Assert.Contains("LabelCost: " + (20 + 10 * bought), potion);
            Assert.Contains("LabelOne: Life +10%", potion);
            Assert.True(Script.Run(new[] { "tap " + Barrack + "/panel_hp_purchase/BtnBuy", "frames 10" }));
            Assert.Equal("Bought.", TipPanel.s_strTipPanelTip);
            Assert.Equal(gold - (20 + 10 * bought), CData.playerInfo.nEMoney);
            Assert.Equal(bought + 1, CData.playerInfo.GetFunUserTime(79));
            Assert.Equal((bought + 1) * 100, CData.playerInfo.GetFunUserTime(80));
            // The defenders changed: the picker shows the seat's six, the first taken out (1036 type 2).
            long first = world.CityOfficers[102].Find(o => o.Index == 1).Guards[0];
            Assert.True(Script.Tap(Barrack + "/panel_main/generals_area/generals_item_0"));
            Assert.True(Script.Run(new[] { "tap " + Governor + "/GoOwnCity/BtnChange", "wait BattleRoleSelectPanel", "frames 3" }));
            Assert.Equal(first, GameObject.Find(Select + "SelectCityMasterRoleInfo/RoleFace1").GetComponent<BattleRoleSelectIcon>().GetRoleID());
            Assert.True(Script.Run(new[] { "tap " + Select + "SelectCityMasterRoleInfo/RoleFace1", "tap " + Select + "BtnOK", "frames 10" }));
            Assert.Equal(0, world.CityOfficers[102].Find(o => o.Index == 1).Guards[0]);
            Assert.False(CData.cityInfo.dictGuardRoleList.ContainsKey(first));
            // Left: the city has no master again.
            Assert.True(Script.Run(new[]
            {
                "tap " + Barrack + "/panel_main/generals_area/generals_item_0", "tap " + Governor + "/GoOwnCity/BtnRetreat",
                "wait CommonConfirmPanel", "tap CommonConfirmPanel(Clone)/PanelMain/btnOK", "frames 10",
            }));
            Assert.False(CData.cityInfo.GetTotalOccupationCity().ContainsKey(102));
            Assert.Equal(0, world.Cities[102].PrefectId);
            BackToCity();
        }
        finally
        {
            // The third post given back (and the seat emptied if a step failed), read again as the barrack opens.
            lock (world)
            {
                world.CityOfficers[102].RemoveAll(o => o.PlayerId == mine.PlayerId);
                world.CityOfficers[102].Add(mine);
                world.Cities[102] = new GameServer.CityHold { CityId = 102 };
            }
        }
        WalkInto(Changan);
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityMaster", "wait CityBarrackPanel", "frames 5" }));
        Assert.Equal(3, CData.cityInfo.GetTotalOccupationCity()[102]);
        BackToCity();
    }

    [Fact]
    public void GarrisonOfABigCityIsRefusedBelowItsLevel()
    {
        WalkInto(Xuchang);
        Assert.True(Script.Tap(Menu + "/Buttons/BtnCityMaster"));
        Assert.Equal("You need level 40 to fight for this city.", TipPanel.s_strTipPanelTip);
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID(2000));
        BackToCity();
    }

    // The veteran (level 40) fights for Xuchang: ZhangFei's post, challenged with one hero and won (the
    // fight shows the hero at the picker's force and ZhangFei at the force the posts list), is his; then
    // LiuBei's master seat, taken by his four other heroes (the post's is locked out), whose force passes
    // LiuBei's by config.csv's 424 (the picker's need): the seat is his, its force his heroes', its
    // defenders' faces shown. LiuBei's seat, ZhangFei's post and the veteran's fights are given back.
    [Fact]
    public void GarrisonOfABigCitysPostIsWonThenItsMastersSeatTaken()
    {
        const string Barrack = "CityBarrackPanel(Clone)", Select = "BattleRoleSelectPanel(Clone)/PanelMain/";
        GameServer.Server world = Player.Program.Server;
        GameServer.CityOfficer liuBei = world.CityOfficers[103].Find(o => o.Index == 1), zhangFei = world.CityOfficers[103].Find(o => o.Index == 2);
        GameServer.CityHold hold = world.Cities[103];
        GameServer.CityHold was = new GameServer.CityHold { CityId = 103, PrefectId = hold.PrefectId, PrefectName = hold.PrefectName, CorpName = hold.CorpName,
            Level = hold.Level, Force = hold.Force, PrefectEmoney = hold.PrefectEmoney, OccupyTime = hold.OccupyTime };
        AccountTests.SignIn("veteran");
        try
        {
            WalkInto(Xuchang);
            Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityMaster", "wait CityBarrackPanel", "frames 5" }));
            string listed = Script.Show(Barrack + "/panel_main/generals_area/generals_item_1/label_generals_fight_point").Substring(3);
            Assert.True(Script.Run(new[] { "tap " + Barrack + "/panel_main/generals_area/generals_item_1",
                "tap " + Barrack + "/panel_challenge/GoChallengeCity/btn_challenge", "wait BattleRoleSelectPanel" }));
            PickHeroes(1);
            string picked = Script.Show(Select + "LabelTotalForce").Substring(3);
            Assert.True(Script.Tap(Select + "BtnOK"));
            string result = FoughtTo("City");
            Assert.Contains("LabelAttacker: [a2ff00]Won", result);
            Assert.Contains("LabelForce: " + picked, result);
            Assert.Contains("LabelForce_1: " + listed, result);
            LeaveTheFight("SubPanel/City/BtnExit");
            Assert.True(Script.Run(new[] { "wait CityBarrackPanel", "frames 10" }));
            Assert.Contains("generals_item_1/label_generals_name: Veteran", Script.Show(Barrack + "/panel_main"));
            Assert.True(Script.Run(new[] { "tap " + Barrack + "/panel_main/generals_area/generals_item_0",
                "tap " + Barrack + "/panel_challenge_governor/GoChallengeCity/btn_challenge", "wait BattleRoleSelectPanel" }));
            PickHeroes(4);
            string force = Script.Show(Select + "LabelTotalForce").Substring(3);
            Assert.Contains("([a2ff00]", Script.Show(Select + "SelectCityMasterRoleInfo/LabelForceNeed"));
            Assert.True(Script.Run(new[] { "tap " + Select + "BtnOK", "frames 15" }));
            Assert.Equal(1, CData.cityInfo.GetTotalOccupationCity()[103]);
            string posts = Script.Show(Barrack + "/panel_main");
            Assert.Contains("generals_item_0/label_generals_name: Veteran", posts);
            Assert.Contains("generals_item_0/label_generals_fight_point: " + force, posts);
            Assert.True(Script.Tap(Barrack + "/panel_main/generals_area/generals_item_0"));
            Assert.Contains("HudRoleFace_11/LabelName: ", Script.Show(Barrack + "/panel_challenge_governor"));
            BackToCity();
        }
        finally
        {
            lock (world)
            {
                world.CityOfficers[103].RemoveAll(o => o.Index <= 2 || o.PlayerId == world.Account("veteran").Id);
                world.CityOfficers[103].Add(liuBei);
                world.CityOfficers[103].Add(zhangFei);
                world.Cities[103] = was;
                world.Account("veteran").CityFightsMade = 0;
            }
        }
        AccountTests.SignIn("test");
    }

    [Fact]
    public void BigMapShowsACityMastersRankAndTreasury()
    {
        const string Row = "BigMapPanel(Clone)/GoGovernor/GoCityList/Scroll View/Table/CityListItem(Clone)";
        GoOut();
        Assert.True(Script.Run(new[]
        {
            "tap " + Hud + "/TopRightContainer/World/btnMap",
            "wait BigMapPanel",
            "tap BigMapPanel(Clone)/AnchorBottomRight/GoSwitchBtns/BtnGovernor",
            // The first row is Xuchang's, held by LiuBei.
            "tap " + Row + "/BtnRank",
            "wait CityMasterBattleRankPanel",
            "frames 5",
        }));
        string rank = Script.Show("CityMasterBattleRankPanel(Clone)/PanelMain/RankList");
        Assert.Contains("RankItemCell(Clone)/BtnRoleInfo/txt: LiuBei", rank);
        Assert.Contains("RankItemCell(Clone)/BtnRoleInfo/txt: ZhangFei", rank);
        // Each rank's share of the treasury (config.csv's 403-417, thousandths): 10% of LiuBei's 300, then 8%.
        Assert.Contains("BaseRankInfo/LabelAward: 30\nScrollView/RankItemCell(Clone)/BaseRankInfo/txtInfo: Share of the treasury: 10%", rank);
        Assert.Contains("txtInfo: Share of the treasury: 8%", rank);
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "tap " + Row + "/LabelCashBox/BtnCashBox", "wait CityMasterGoldTipPanel" }));
        Assert.Contains("LabelGold: 300", Script.Show("CityMasterGoldTipPanel(Clone)"));
        BackToCity();
    }

    [Fact]
    public void TradeNewsIsRefreshedForGoldUpToItsBest()
    {
        WalkInto(Luoyang);
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityTrade", "wait CityTradePanel" }));
        while (CData.cityInfo.nowTradeInfo.nNewsLev < 5)
        {
            int level = CData.cityInfo.nowTradeInfo.nNewsLev;
            Assert.True(Script.Tap("CityTradePanel(Clone)/PanelMain/BtnReset"));
            Assert.Equal(level + 1, CData.cityInfo.nowTradeInfo.nNewsLev);
        }
        Assert.Contains("[ffd97d]Changan[-] pays any price for goods from [ffd97d]Luoyang[-].", Script.Show("CityTradePanel(Clone)/PanelMain/PurchasePage/LabelDesc"));
        Assert.True(Script.Tap("CityTradePanel(Clone)/PanelMain/BtnReset"));
        Assert.Equal("The news is at its best.", TipPanel.s_strTipPanelTip);
        BackToCity();
    }

    [Fact]
    public void BigMapShowsACityMastersBoxesByDayHeld()
    {
        GoOut();
        Assert.True(Script.Run(new[]
        {
            "tap " + Hud + "/TopRightContainer/World/btnMap",
            "wait BigMapPanel",
            "tap BigMapPanel(Clone)/AnchorBottomRight/GoSwitchBtns/BtnGovernor",
            // Xuchang's boxes (award_config.csv's types 73..75 for city 103; config.csv's 424: three).
            "tap BigMapPanel(Clone)/GoGovernor/GoCityList/Scroll View/Table/CityListItem(Clone)/BtnMasterBox",
            "wait LairdBoxAwardPanel",
        }));
        string boxes = Script.Show("LairdBoxAwardPanel(Clone)/PanelMain");
        Assert.Contains("ItemCell(Clone)/Day: 3 days", boxes);
        Assert.Contains("ItemCell(Clone)/Award(Clone)/Item/NumLabel: 30000", boxes);
        Assert.Contains("Time: 2 hours ", boxes);
        // Held by LiuBei for two hours: none is the player's to draw.
        Assert.Null(Script.Show("LairdBoxAwardPanel(Clone)/PanelMain/AwardList/ItemCell(Clone)/Get"));
        Assert.True(Script.Tap("LairdBoxAwardPanel(Clone)/PanelMain/btnClose"));
        Script.Frames(2);
        Assert.Null(Script.Show("LairdBoxAwardPanel(Clone)"));
        BackToCity();
    }

    [Fact]
    public void RumoursSwitchTabsAndTheCityWarsJumpsToTheCityList()
    {
        const string Rumours = "MapRumourPanel(Clone)/PanelMain";
        GoOut();
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopRightContainer/World/btnEvent", "wait MapRumourPanel" }));
        // The war for the cities is on from 10:00 to 22:00 (config.csv's 401), the tests' clock at 14:00.
        string war = Script.Show(Rumours + "/GoMainScroll");
        Assert.Contains("Grid/0/LabelTime: 10:00-22:00", war);
        Assert.Contains("TipLabel: The war for the cities' masters is on", war);
        // The timed page's tab: its own image shows, the event tab's hides, the event list goes.
        Assert.True(Script.Tap(Rumours + "/btnPanel/btnTime"));
        Assert.NotNull(Script.Show(Rumours + "/btnPanel/btnTime/Selected"));
        Assert.Null(Script.Show(Rumours + "/btnPanel/btnEvent/Selected"));
        Assert.Null(Script.Show(Rumours + "/GoMainScroll"));
        Assert.True(Script.Tap(Rumours + "/btnPanel/btnEvent"));
        Assert.NotNull(Script.Show(Rumours + "/btnPanel/btnEvent/Selected"));
        // The city war's go: the big map's list of the cities to fight for.
        Assert.True(Script.Run(new[] { "frames 35", "tap " + Rumours + "/GoMainScroll/Scroll View/Grid/0/BtnGo", "wait BigMapPanel" }));
        Assert.Contains("CityListItem(Clone)/LabelCityName: Big city.Xuchang", Script.Show("BigMapPanel(Clone)/GoGovernor"));
        BackToCity();
        Assert.Null(Script.Show("MapRumourPanel(Clone)"));
    }

    // The day's map events (1418's task list: task_template.csv's trade run and tavern game) give the
    // rumours their tavern and trade rows (all rows are named by their title level: found by their
    // kind). The tavern's reset sends its hero away (1449 type 2), the trade's buys better news (1447
    // type 2); the tavern's go walks to the tavern's city and opens the tavern.
    [Fact]
    public void RumoursTavernAndTradeRowsRefreshAndGoToTheTavern()
    {
        GameServer.Player server = Player.Program.Server.Account("test");
        int met = server.PubHeroesMet, news = server.TradeNewsLevel, refreshes = server.TradeRefreshTimes;
        // The first hero met, not the week's (generals_weekly.csv), who is not sent away; the week's comes.
        int weekly = CConfig.GeneralsWeeklyConfig.GetData(Utils.GetDayOfWeek()).nGenerals;
        int first = weekly == 101010 ? 102010 : 101010, next = weekly;
        lock (server)
        {
            server.PubHeroesMet = 1;
            server.TradeNewsLevel = 1;
        }
        try
        {
            GoOut();
            Assert.True(Script.Run(new[] { "tap " + Hud + "/TopRightContainer/World/btnEvent", "wait MapRumourPanel", "frames 35" }));
            string pub = CityFixture.RowWith(Rumours, "waits in the tavern"), trade = CityFixture.RowWith(Rumours, "Goods sell for");
            Assert.NotNull(trade);
            Assert.Contains("Container/LabelTime: 3", Script.Show(pub));
            Assert.Contains(CConfig.RoleType.GetRoleTypeByID(first).strName, Script.Show(pub + "/Container/Tip"));
            Assert.True(Script.Tap(pub + "/Container/BtnReset"));
            Script.Frames(20);
            Assert.Contains(CConfig.RoleType.GetRoleTypeByID(next).strName, Script.Show(pub + "/Container/Tip"));
            // The news pays 1.2 times at its second level (config.csv's type 101).
            Assert.True(Script.Tap(trade + "/Container/BtnReset"));
            Script.Frames(20);
            Assert.Equal(2, CData.cityInfo.nowTradeInfo.nNewsLev);
            Assert.Contains("1.2", Script.Show(trade + "/Container/LabelAwardRate"));
            Assert.True(Script.Tap(pub + "/Container/BtnConfirm"));
            for (int i = 0; i < 120 && !CUIManager.singleton.IsUIPanelVisiableByID(1555); i++)
                Script.Frames(5);
            Assert.True(Script.Wait("CityPubPanel"), "tip " + TipPanel.s_strTipPanelTip);
            Assert.True(Vector3.Distance(CSocialRole.controlRole.transform.position, Luoyang) < 2f);
            BackToCity();
        }
        finally
        {
            lock (server)
            {
                server.PubHeroesMet = met;
                server.TradeNewsLevel = news;
                server.TradeRefreshTimes = refreshes;
            }
        }
    }

    // A mystery shop opens (the server's timed event) in Luoyang: its rumour row shows the time left;
    // its BtnConfirm walks the role to that city, whose menu opens the shop on its mystery tab.
    [Fact]
    public void RumoursMysteryShopRowGoesToTheShop()
    {
        Assert.True(GameServer.GameSession.OpenMysteryShop(2));
        try
        {
            CityFixture.Until(() => CData.shop.nMySteryShopType == 2);
            GoOut();
            Assert.True(Script.Run(new[] { "tap " + Hud + "/TopRightContainer/World/btnEvent", "wait MapRumourPanel", "frames 35" }));
            string shop = CityFixture.RowWith(Rumours, "The mystery shop closes in [a2ff00]");
            Assert.True(Script.Tap(shop + "/Container/BtnConfirm"));
            for (int i = 0; i < 120 && GameObject.Find("ShopMainPanel(Clone)") == null; i++)
                Script.Frames(5);
            Assert.True(Script.Wait("ShopMainPanel"), "tip " + TipPanel.s_strTipPanelTip);
            Assert.True(Vector3.Distance(CSocialRole.controlRole.transform.position, Luoyang) < 2f);
            // Its tab: four of the six goods of shop_item.csv's type 2 the server drew, the time to new goods.
            string goods = Script.Show("ShopMainPanel(Clone)/MainPanel/ShopInfo");
            for (int i = 0; i < 60 && !(goods.Contains("GameObject/1/1/CurrencyUnit/value") && goods.Contains("New goods in ")); i++)
            {
                Script.Frames(5);
                goods = Script.Show("ShopMainPanel(Clone)/MainPanel/ShopInfo");
            }
            Assert.Contains("ItemScrollView/GameObject/1/1/CurrencyUnit/value", goods);
            Assert.DoesNotContain("ItemScrollView/GameObject/2/", goods);
            Assert.Contains("Fresh/NextFreshLabel: New goods in ", goods);
            BackToCity();
        }
        finally
        {
            GameServer.GameSession.OpenMysteryShop(0);
        }
        CityFixture.Until(() => CData.shop.nMySteryShopType == 0);
    }

    [Fact]
    public void RumoursCityWarShowsTheMastersBoxes()
    {
        GoOut();
        Assert.True(Script.Run(new[]
        {
            "tap " + Hud + "/TopRightContainer/World/btnEvent", "wait MapRumourPanel", "frames 35",
            "tap MapRumourPanel(Clone)/PanelMain/GoMainScroll/Scroll View/Grid/0/BtnAwardTip", "wait LairdBoxPanel", "frames 5",
        }));
        // A row a city level (config.csv's 2110, 2111), with its box's goods.
        string boxes = Script.Show("LairdBoxPanel(Clone)/PanelMain/ScrollView");
        Assert.Contains("Item(Clone)/cityName: Small city\nItem(Clone)/Award(Clone)/Item/QualitySprite: sprite quality_1\nItem(Clone)/Award(Clone)/NameLabel: Forge Stone", boxes);
        Assert.Contains("Item(Clone)/cityName: Big city", boxes);
        Assert.Contains("Item(Clone)/Award(Clone)/NameLabel: Star Stone", boxes);
        Assert.True(Script.Tap("LairdBoxPanel(Clone)/PanelMain/btnClose"));
        Script.Frames(2);
        Assert.Null(Script.Show("LairdBoxPanel(Clone)"));
        BackToCity();
        Assert.Null(Script.Show("MapRumourPanel(Clone)"));
    }

    [Fact]
    public void GarrisonChallengeOfAPostIsFoughtAndTheWonPostTaken()
    {
        const string Barrack = "CityBarrackPanel(Clone)";
        GameServer.Server world = Player.Program.Server;
        GameServer.Player server = world.Account("test");
        GameServer.CityOfficer held = world.CityOfficers[101].Find(o => o.Index == 2);
        int madeBefore = server.CityFightsMade;
        WalkInto(Luoyang);
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityMaster", "wait CityBarrackPanel", "frames 5" }));
        int made = CData.cityInfo.nowCityOfficalInfo.nFightTimes;
        // The empty third post, garrisoned with GuanYu: taken at once, no fight counted, his face on it.
        Assert.True(Script.Run(new[]
        {
            "tap " + Barrack + "/panel_main/generals_area/generals_item_2", "tap " + Barrack + "/panel_challenge/GoChallengeCity/btn_challenge",
            "wait BattleRoleSelectPanel", "tap BattleRoleSelectPanel(Clone)/PanelMain/Scroll View/RoleItemCell(Clone)", "tap BattleRoleSelectPanel(Clone)/PanelMain/BtnOK",
            "frames 15", "tap " + Barrack + "/panel_main/generals_area/generals_item_2",
        }));
        string garrison = Script.Show(Barrack + "/panel_challenge");
        Assert.Contains("label_player_name: StandIn", garrison);
        Assert.Contains("HudRoleFace_1/LabelName: GuanYu", garrison);
        Assert.Equal(made, CData.cityInfo.nowCityOfficalInfo.nFightTimes);
        // XiahouDun's post, challenged with the first hero free (GuanYu guards the third): the challenge is
        // counted and fought (duplicate_type.csv's city post) against his hero; won, the post is the player's.
        Assert.True(Script.Run(new[]
        {
            "tap " + Barrack + "/panel_challenge/BtnClose", "tap " + Barrack + "/panel_main/generals_area/generals_item_1",
            "tap " + Barrack + "/panel_challenge/GoChallengeCity/btn_challenge", "wait BattleRoleSelectPanel",
        }));
        PickHeroes(1);
        Assert.True(Script.Tap("BattleRoleSelectPanel(Clone)/PanelMain/BtnOK"));
        Assert.Equal(made + 1, CData.cityInfo.nowCityOfficalInfo.nFightTimes);
        string result = FoughtTo("City");
        Assert.Contains("LabelName_1: XiahouDun", result);
        Assert.Contains("LabelAttacker: [a2ff00]Won", result);
        LeaveTheFight("SubPanel/City/BtnExit");
        Assert.True(Script.Run(new[] { "wait CityBarrackPanel", "frames 10" }));
        // The post's force is its guard's, as the client reckons the hero's.
        string posts = Script.Show(Barrack + "/panel_main");
        int force = CData.role.GetRoleByID(world.CityOfficers[101].Find(o => o.PlayerId == server.Id).Guards[0]).GetRoleForce(CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS);
        Assert.Contains("generals_item_1/label_generals_name: StandIn", posts);
        Assert.Contains("generals_item_1/label_generals_fight_point: " + force, posts);
        BackToCity();
        // His post given back for the other tests, and read again as the barrack opens.
        lock (world)
        {
            world.CityOfficers[101].RemoveAll(o => o.PlayerId == server.Id);
            world.CityOfficers[101].Add(held);
            server.CityFightsMade = madeBefore;
        }
        WalkInto(Luoyang);
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityMaster", "wait CityBarrackPanel", "frames 5" }));
        Assert.Contains("generals_item_1/label_generals_name: XiahouDun", Script.Show(Barrack + "/panel_main"));
        Assert.False(CData.cityInfo.GetTotalOccupationCity().ContainsKey(101));
        BackToCity();
    }

    // Out to the world, the rumours' timed page, the mine's row and its join: the mine's HUD.
    static void EnterTheMine()
    {
        const string Timed = "MapRumourPanel(Clone)/PanelMain/TimerActive";
        if (CSceneManager.singleton.GetHUDModelType() != CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD)
            GoOut();
        Assert.True(Script.Run(new[]
        {
            "tap " + Hud + "/TopRightContainer/World/btnEvent", "wait MapRumourPanel", "tap MapRumourPanel(Clone)/PanelMain/btnPanel/btnTime",
            "tap " + Timed + "/ScrollView/Item(Clone)", "frames 35", "tap " + Timed + "/Detail/btnJoin", "wait MinHUDMainPanel", "frames 10",
        }));
    }

    static void LeaveTheMine()
    {
        Assert.True(Script.Run(new[] { "tap MinHUDMainPanel(Clone)/MainPanel/BottomRightContainer/BtnLeave", "wait MainHUDMainPanel" }));
        BackToCity();
    }

    [Fact]
    public void MineRobsADiggerAndShowsWhoRobbedThePlayer()
    {
        const string Bottom = "MinHUDMainPanel(Clone)/MainPanel/BottomRightContainer";
        EnterTheMine();
        Assert.True(Script.Run(new[] { "tap " + Bottom + "/btnRob", "wait MinRobPanel", "frames 5" }));
        int left = CData.social.ucMinRobLeftTimes;
        string rob = Script.Show("MinRobPanel(Clone)/MainPanel");
        Assert.Contains("Bottom/LeftTime: Robs left today: " + left, rob);
        Assert.Contains("GameObject/0/0/name: [ffd97d]VIP0 [8e87cf]ZhangJiao", rob);
        // ZhangJiao's heroes are fought (duplicate_type.csv's mine rob) and beaten: the rob is counted
        // and his Forge Stone, robbed, is shown and goes to the mine's bag.
        GameServer.Player server = Player.Program.Server.Account("test");
        int made = server.MineRobsMade, stones;
        bool found = server.MineFinds.TryGetValue(240001, out stones);
        Assert.True(Script.Tap("MinRobPanel(Clone)/MainPanel/Scroll View/GameObject/0/0/button"));
        string result = FoughtTo("Mine");
        Assert.Contains("LabelName_1: ZhangJiao", result);
        Assert.Contains("LabelAttacker: [a2ff00]Won", result);
        Assert.Contains("AwardItem/txtName: Forge Stone", result);
        Assert.Equal(left - 1, CData.social.ucMinRobLeftTimes);
        LeaveTheFight("SubPanel/Mine/BtnExit");
        Assert.True(Script.Run(new[] { "wait MinRobPanel", "tap MinRobPanel(Clone)/MainPanel/close", "frames 35", "tap " + Bottom + "/btnBag", "wait MinBagPanel", "frames 5" }));
        Assert.Equal(stones + 1, CData.social.lstMinItem.Find(i => i.nItemTypeID == 240001).nAmount);
        Assert.True(Script.Run(new[] { "tap MinBagPanel(Clone)/MainPanel/close", "frames 35", "tap " + Bottom + "/btnRevenge", "wait MinRevengePanel", "frames 5" }));
        Assert.Contains("GameObject/0/0/name: XiahouDun", Script.Show("MinRevengePanel(Clone)/MainPanel"));
        Assert.True(Script.Tap("MinRevengePanel(Clone)/MainPanel/close"));
        Assert.Null(Script.Show("MinRevengePanel(Clone)"));
        LeaveTheMine();
        lock (server)
        {
            server.MineRobsMade = made;
            if (found)
                server.MineFinds[240001] = stones;
            else
                server.MineFinds.Remove(240001);
        }
    }

    [Fact]
    public void MineRobsRunOut()
    {
        const string Row = "MinRobPanel(Clone)/MainPanel/Scroll View/GameObject/0/0/button";
        GameServer.Player server = Player.Program.Server.Account("test");
        int made = server.MineRobsMade;
        // The day's robs made: the list tells none left, and a rob is refused before it is asked.
        lock (server)
            server.MineRobsMade = GameServer.GameSession.MineRobsADay;
        EnterTheMine();
        Assert.True(Script.Run(new[] { "tap MinHUDMainPanel(Clone)/MainPanel/BottomRightContainer/btnRob", "wait MinRobPanel", "frames 5" }));
        Assert.Contains("Bottom/LeftTime: Robs left today: 0", Script.Show("MinRobPanel(Clone)/MainPanel"));
        Assert.True(Script.Tap(Row));
        Assert.Equal("You have no robs left today.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap("MinRobPanel(Clone)/MainPanel/close"));
        lock (server)
            server.MineRobsMade = made;
        LeaveTheMine();
    }

    // The mine's hours end (dict_fix_activity.csv's row, all day: at midnight by the server's clock):
    // under a minute before, a rob is refused; once its count is out, a dig is.
    [Fact]
    public void MineRefusesARobJustBeforeItClosesAndADigAfter()
    {
        const string Main = "MinHUDMainPanel(Clone)/MainPanel";
        GoOut();
        Assert.True(GameServer.GameSession.MineHoursEndIn(30));
        try
        {
            EnterTheMine();
            Assert.True(Script.Run(new[] { "tap " + Main + "/BottomRightContainer/btnRob", "wait MinRobPanel", "frames 5",
                "tap MinRobPanel(Clone)/MainPanel/Scroll View/GameObject/0/0/button" }));
            Assert.Equal("The mine closes in less than a minute.", TipPanel.s_strTipPanelTip);
            Assert.True(Script.Tap("MinRobPanel(Clone)/MainPanel/close"));
            for (int i = 0; i < 400 && GameObject.Find(Main + "/TopLeftContainer/LabelTime") != null; i++)
                Script.Frames(5);
            Assert.True(Script.Tap(Main + "/BottomContainer/DigBtn1"));
            Assert.Equal("The mine is closed.", TipPanel.s_strTipPanelTip);
            Assert.Null(Script.Show(Main + "/Container"));
        }
        finally
        {
            GameServer.GameSession.MineHoursEndIn(-1);
        }
        LeaveTheMine();
    }

    [Fact]
    public void MineDigUsesAPickAndFindsAStone()
    {
        const string Main = "MinHUDMainPanel(Clone)/MainPanel";
        EnterTheMine();
        int picks = CData.item.GetFirstItemByItemTypeID(400001).nAmount;
        Assert.Contains("BottomContainer/DigBtn1/num/Label: [e7e7e7]" + picks, Script.Show(Main));
        // The copper pick's dig: the bar runs config.csv's 2601 (3 s), then the pick is used (1005 act 9).
        Assert.True(Script.Tap(Main + "/BottomContainer/DigBtn1"));
        Assert.NotNull(Script.Show(Main + "/Container"));
        for (int i = 0; i < 60 && TipPanel.s_strTipPanelTip != "You dug up Forge Stone."; i++)
            Script.Frames(5);
        // It found a Forge Stone; the pick is gone from the button.
        Assert.Equal("You dug up Forge Stone.", TipPanel.s_strTipPanelTip);
        Assert.Null(Script.Show(Main + "/Container"));
        Assert.Contains("BottomContainer/DigBtn1/num/Label: [e7e7e7]" + (picks - 1), Script.Show(Main));
        // The game keeps the find queued (1021) until a fight's result takes it (FightResultPanel clears
        // it as a fight starts); the shared game's next test must find none queued, so it is dropped here.
        Assert.Equal(240001, Assert.Single(CGlobalData.GetAwardPrizeData()).lstAwardPrize[0].nPrizeType);
        CGlobalData.ClearAwardPrize();
        Assert.Empty(CGlobalData.lstAwardList);
        // The mine's bag holds it.
        Assert.True(Script.Run(new[] { "tap " + Main + "/BottomRightContainer/btnBag", "wait MinBagPanel", "frames 5" }));
        Assert.Contains("GameObject/0/0/NameLabel: Forge Stone", Script.Show("MinBagPanel(Clone)/MainPanel/Scroll View"));
        Assert.True(Script.Tap("MinBagPanel(Clone)/MainPanel/close"));
        Assert.Null(Script.Show("MinBagPanel(Clone)"));
        LeaveTheMine();
    }

    [Fact]
    public void MineSellsASilverPickForGold()
    {
        const string Main = "MinHUDMainPanel(Clone)/MainPanel";
        const string Buy = "CommonMinPickBuyPanel(Clone)/PanelMain";
        EnterTheMine();
        int gold = CData.playerInfo.nEMoney;
        // No silver picks: their button's add offers one (shop_item.csv's type 23 row, the price fun_config.csv's 303000).
        Assert.Contains("BottomContainer/DigBtn2/num/Label: [ff3131]0", Script.Show(Main));
        Assert.True(Script.Run(new[] { "tap " + Main + "/BottomContainer/DigBtn2/add", "wait CommonMinPickBuyPanel", "frames 5" }));
        string offer = Script.Show(Buy);
        Assert.Contains("Silver Pick", offer);
        Assert.Contains("ShopCostInfo/UIImageItemObject/txtValue: 50", offer);
        Assert.True(Script.Tap(Buy + "/btnBuy"));
        Assert.Contains("You bought ", TipPanel.s_strTipPanelTip);
        Assert.Equal(gold - 50, CData.playerInfo.nEMoney);
        Assert.True(Script.Tap(Buy + "/btnClose"));
        Assert.Contains("BottomContainer/DigBtn2/num/Label: [e7e7e7]1", Script.Show(Main));
        LeaveTheMine();
    }

    [Fact]
    public void MineIsEnteredFromTheRumoursTimedPageAndLeft()
    {
        const string Timed = "MapRumourPanel(Clone)/PanelMain/TimerActive";
        GoOut();
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopRightContainer/World/btnEvent", "wait MapRumourPanel", "tap MapRumourPanel(Clone)/PanelMain/btnPanel/btnTime" }));
        // dict_fix_activity.csv's timed activities, open all day; the mine's row (listed first) shows its details.
        Assert.Contains("ScrollView/Item(Clone)/name: World monsters", Script.Show(Timed));
        Assert.True(Script.Tap(Timed + "/ScrollView/Item(Clone)"));
        Assert.Contains("Detail/name: Mine", Script.Show(Timed));
        // Join: the mine's map (map.csv's 1021, a mine) and its HUD, the player's picks on the dig buttons.
        Assert.True(Script.Run(new[] { "frames 35", "tap " + Timed + "/Detail/btnJoin", "wait MinHUDMainPanel", "frames 10" }));
        Assert.Equal(1021, CData.social.GetCurrentMapID());
        Assert.Contains("BottomContainer/DigBtn1/num/Label: ", Script.Show("MinHUDMainPanel(Clone)/MainPanel"));
        // Leave: back on the world map.
        Assert.True(Script.Run(new[] { "tap MinHUDMainPanel(Clone)/MainPanel/BottomRightContainer/BtnLeave", "wait MainHUDMainPanel" }));
        Assert.Equal(1000, CData.social.GetCurrentMapID());
        Assert.Null(Script.Show("MinHUDMainPanel(Clone)"));
        BackToCity();
    }

    [Fact]
    public void WorldMonsterIsFoundOnItsMapWalkedToAndFought()
    {
        const string Timed = "MapRumourPanel(Clone)/PanelMain/TimerActive";
        const string Map = "WorldMonsterMapPanel(Clone)/MainPanel";
        GameServer.Server world = Player.Program.Server;
        GameServer.WorldMonster bandit = world.WorldMonsters.Find(m => m.Id == 1);
        GoOut();
        // The world's news brought the monsters' event (open) and its monsters (dict_monster_npc.csv);
        // the map shows each class's prize (config.csv's 331).
        Assert.True(Script.Run(new[] { "tap " + Hud + "/TopRightContainer/World/btnEvent", "wait MapRumourPanel", "tap MapRumourPanel(Clone)/PanelMain/btnPanel/btnTime" }));
        Assert.Contains("Detail/name: World monsters", Script.Show(Timed));
        Assert.True(Script.Run(new[] { "frames 35", "tap " + Timed + "/Detail/btnJoin", "wait WorldMonsterMapPanel", "frames 5" }));
        string map = Script.Show(Map + "/MapPoint/MapCells");
        Assert.Contains("MonsterInfo(Clone): sprite s1", map);
        Assert.Contains("MonsterInfo(Clone): sprite s3", map);
        Assert.Contains("AwardInfo_1/UIItemIcon/txtName: Iron Ingot", Script.Show(Map + "/MapDesc/MonsterAwardInfo"));
        // The bandit's mark: the player walks to it and, there (within stage_config.csv's 16 reach),
        // asks to fight it (1519): the fight (its duplicate's monsters, monster_type.csv and
        // monster_data.csv) is won, its prize shown.
        Assert.True(Script.Tap(Map + "/MapPoint/MapCells/MonsterInfo(Clone)"));
        string result = FoughtTo("WinMonsterInvasion");
        Assert.Contains("AwardItem1/txtName: Iron Ingot", result);
        LeaveTheFight("BGPanel/maskPanel/mask");
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.Null(CData.worldMonster.GetMonsterByID(1));
        // Beaten, it is gone from the map; the fight began the monsters' cooldown (config.csv's 907:
        // 5 minutes), counting down on the map; its clear button, confirmed, clears it for 907's 20
        // gold (1019 op 2): the count goes.
        Assert.True(Script.Run(new[]
        {
            "tap " + Hud + "/TopRightContainer/World/btnEvent", "wait MapRumourPanel", "tap MapRumourPanel(Clone)/PanelMain/btnPanel/btnTime",
            "frames 35", "tap " + Timed + "/Detail/btnJoin", "wait WorldMonsterMapPanel", "frames 5",
        }));
        map = Script.Show(Map + "/MapPoint/MapCells");
        Assert.DoesNotContain("MonsterInfo(Clone): sprite s1", map);
        Assert.Contains("MonsterInfo(Clone): sprite s3", map);
        const string Delay = Map + "/MapPoint/txtDelayTime";
        int gold = CData.playerInfo.nEMoney;
        Assert.Contains(" minutes", GameObject.Find(Delay).GetComponent<UILabel>().text);
        Assert.True(Script.Run(new[] { "tap " + Delay + "/BtnClearCDTime", "wait CommonClearCDTimePanel", "tap CommonClearCDTimePanel(Clone)/PanelMain/btnOK", "frames 10" }));
        Assert.Equal(gold - 20, CData.playerInfo.nEMoney);
        Assert.Null(GameObject.Find(Delay));
        Assert.True(Script.Run(new[] { "tap " + Map + "/PanelBackground/btnClose", "frames 2" }));
        BackToCity();
        Assert.Null(Script.Show("WorldMonsterMapPanel(Clone)"));
        // The bandit back for the other tests (the world's news lists it as the player goes out).
        lock (world)
        {
            bandit.Status = 0;
            world.WorldMonsters.Insert(0, bandit);
        }
    }

    [Fact]
    public void CityTaskIsPublishedFromThePlayersPost()
    {
        const string Publish = "CityTaskPublishPanel(Clone)/PanelMain/Pages/PublishInfoPage";
        GoOut();
        Assert.True(Script.Run(new[]
        {
            "tap " + Hud + "/TopRightContainer/World/btnReward", "wait ActionTaskPanel",
            "tap ActionTaskPanel(Clone)/MainPanel/GameObject/BtnCityTask",
            "tap ActionTaskPanel(Clone)/MainPanel/GameObject/CityTaskList/btnPublish", "wait CityTaskPublishPanel", "frames 5",
        }));
        // The player's post in Changan (the third: config.csv's 149 gives it 2 a day) offers task_template.csv's 7001.
        int published = CData.taskData.GetPublishCityTaskTimes();
        string page = Script.Show(Publish);
        Assert.Contains("CityTaskItem/Name: ", page);
        Assert.Contains("Clear the bandits", page);
        // Its publisher's reward (award_config.csv's type 52).
        Assert.Contains("AwardBase/AwardCell1/ItemIcon/txtAmount: 2000", page);
        Assert.Contains("txtDelayTime: Tasks you can publish today: " + (2 - published), page);
        Assert.True(Script.Run(new[] { "tap " + Publish + "/btnPublish", "frames 5" }));
        Assert.Equal("Your city task is published.", TipPanel.s_strTipPanelTip);
        Assert.Equal(published + 1, CData.taskData.GetPublishCityTaskTimes());
        Assert.Contains(CData.taskData.GetAllPublishCityTask(), t => t.nTaskTemplateID == 7001);
        Assert.Contains("Guard the gate", Script.Show(Publish));
        Assert.True(Script.Tap("CityTaskPublishPanel(Clone)/PanelMain/btnClose"));
        Script.Frames(2);
        Assert.Null(Script.Show("CityTaskPublishPanel(Clone)"));
        BackToCity();
        Assert.Null(Script.Show("ActionTaskPanel(Clone)"));
    }

    [Fact]
    public void CityTaskOfferIsRefreshedForGoldAndPublishesRunOut()
    {
        const string Publish = "CityTaskPublishPanel(Clone)/PanelMain/Pages/PublishInfoPage";
        GameServer.Player server = Player.Program.Server.Account("test");
        int offer = server.CityTaskOffer, published = server.CityTasksPublished.Count;
        GoOut();
        Assert.True(Script.Run(new[]
        {
            "tap " + Hud + "/TopRightContainer/World/btnReward", "wait ActionTaskPanel",
            "tap ActionTaskPanel(Clone)/MainPanel/GameObject/BtnCityTask",
            "tap ActionTaskPanel(Clone)/MainPanel/GameObject/CityTaskList/btnPublish", "wait CityTaskPublishPanel", "frames 5",
        }));
        // The refresh (config.csv's 123: 10 gold) offers the other task.
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Run(new[] { "tap " + Publish + "/btnRefresh", "frames 5" }));
        Assert.Equal(gold - 10, CData.playerInfo.nEMoney);
        Assert.Contains(offer == 7001 ? "Guard the gate" : "Clear the bandits", Script.Show(Publish));
        // The post's two a day published, the next is refused.
        for (int i = 0; i < 4 && CData.taskData.GetPublishCityTaskTimes() < 2; i++)
            Assert.True(Script.Run(new[] { "tap " + Publish + "/btnPublish", "frames 5" }));
        Assert.True(Script.Tap(Publish + "/btnPublish"));
        Assert.Equal("No tasks left to publish today.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap("CityTaskPublishPanel(Clone)/PanelMain/btnClose"));
        BackToCity();
        // The server's offer and today's publishes as they were, for the other tests.
        lock (server)
        {
            server.CityTaskOffer = offer;
            server.CityTasksPublished.RemoveRange(published, server.CityTasksPublished.Count - published);
        }
    }

    [Fact]
    public void CityTaskPublishedIsTakenBack()
    {
        const string Pages = "CityTaskPublishPanel(Clone)/PanelMain/Pages";
        GameServer.Player server = Player.Program.Server.Account("test");
        int offer = server.CityTaskOffer;
        GoOut();
        Assert.True(Script.Run(new[]
        {
            "tap " + Hud + "/TopRightContainer/World/btnReward", "wait ActionTaskPanel",
            "tap ActionTaskPanel(Clone)/MainPanel/GameObject/BtnCityTask",
            "tap ActionTaskPanel(Clone)/MainPanel/GameObject/CityTaskList/btnPublish", "wait CityTaskPublishPanel", "frames 5",
            "tap " + Pages + "/PublishInfoPage/btnPublish", "frames 5", "tap CityTaskPublishPanel(Clone)/PanelMain/TopTitle/BtnTaskList", "frames 5",
        }));
        int tasks = CData.taskData.GetAllPublishCityTask().Count;
        // The list's first task, taken back once confirmed (1418 type 15): the list asks again and shows one fewer.
        Assert.True(Script.Run(new[] { "tap " + Pages + "/TaskListPage/ScrollView/Fill/Grid/0/BtnDelete", "wait CommonConfirmPanel", "tap CommonConfirmPanel(Clone)/PanelMain/btnOK", "frames 10" }));
        Assert.Equal(tasks - 1, CData.taskData.GetAllPublishCityTask().Count);
        Assert.Equal(tasks - 1, server.CityTasksPublished.Count);
        Assert.True(Script.Tap("CityTaskPublishPanel(Clone)/PanelMain/btnClose"));
        BackToCity();
        Assert.Null(Script.Show("CommonConfirmPanel(Clone)"));
        lock (server)
            server.CityTaskOffer = offer;
    }

    [Fact]
    public void CityTaskDoneByAnotherPaysItsPublisher()
    {
        const string Pages = "CityTaskPublishPanel(Clone)/PanelMain/Pages";
        GameServer.Player server = Player.Program.Server.Account("test");
        int offer = server.CityTaskOffer, published = server.CityTasksPublished.Count;
        GoOut();
        Assert.True(Script.Run(new[]
        {
            "tap " + Hud + "/TopRightContainer/World/btnReward", "wait ActionTaskPanel",
            "tap ActionTaskPanel(Clone)/MainPanel/GameObject/BtnCityTask",
            "tap ActionTaskPanel(Clone)/MainPanel/GameObject/CityTaskList/btnPublish", "wait CityTaskPublishPanel", "frames 5",
            "tap " + Pages + "/PublishInfoPage/btnPublish", "frames 5",
        }));
        // A player of the city took the published task and did it (the server's world).
        int[] task;
        lock (server)
        {
            task = server.CityTasksPublished[published];
            task[3] = 1;
        }
        Assert.True(Script.Run(new[] { "tap CityTaskPublishPanel(Clone)/PanelMain/TopTitle/BtnTaskList", "frames 5" }));
        string row = Pages + "/TaskListPage/ScrollView/Fill/Grid/" + CData.taskData.GetAllPublishCityTask().FindIndex(t => t.nPublishID == task[0]);
        // Its row offers the publisher's reward in place of taking it back; drawn (1418 type 23:
        // award_config.csv's type 52, coins), the list asked again has none left to draw.
        Assert.Null(GameObject.Find(row + "/BtnDelete"));
        int money = CData.playerInfo.nMoney;
        Assert.True(Script.Tap(row + "/BtnAward"));
        for (int i = 0; i < 20 && CData.taskData.GetAllPublishCityTask().Find(t => t.nPublishID == task[0]).nDrawPrizeTime == 0; i++)
            Script.Frames(5);
        Assert.Equal(money + (task[1] == 7001 ? 2000 : 3000), CData.playerInfo.nMoney);
        Assert.Null(GameObject.Find(row + "/BtnAward"));
        Assert.NotNull(Script.Show(row + "/BtnDelete"));
        Assert.True(Script.Tap("CityTaskPublishPanel(Clone)/PanelMain/btnClose"));
        BackToCity();
        lock (server)
        {
            server.CityTaskOffer = offer;
            server.CityTasksPublished.RemoveRange(published, server.CityTasksPublished.Count - published);
        }
    }

    // Ma Chao stands on the world map (the server's world walkers), north of Luoyang: the player walks
    // into Luoyang, steps out of its menu and taps him (on the ground beyond, where the camera's ray
    // through his body meets it): his menu, with his card (1424).
    static void TapMaChao()
    {
        WalkInto(Luoyang);
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
        CSocialRole role = CSocialStage.singleton.GetRole(20004);
        Assert.NotNull(role);
        Vector3 eye = Camera.main.transform.position, body = role.transform.position + new Vector3(0f, 0.3f, 0f);
        Vector3 beyond = eye + (body - eye) * (eye.y / (eye.y - body.y));
        Assert.True(Script.TapGround(beyond.x, beyond.z), "player " + CSocialRole.controlRole.transform.position + ", him " + role.transform.position + ", eye " + eye + ", screen " + Camera.main.WorldToScreenPoint(beyond) + " of " + Screen.width + "x" + Screen.height);
        Assert.True(Script.Run(new[] { "wait PlayerOperaPanel", "frames 5" }), "tapped: player " + CSocialRole.controlRole.transform.position);
        Assert.Contains("txtPlayerName: Ma Chao", Script.Show("PlayerOperaPanel(Clone)/PanelMain/PlayerInfo"));
    }

    [Fact]
    public void APlayerOnTheWorldMapIsTappedAndLookedAt()
    {
        TapMaChao();
        Assert.True(Script.Run(new[] { "tap PlayerOperaPanel(Clone)/PanelMain/Buttons/btnLook", "wait OtherPlayerInfoPanel" }));
        Assert.Contains("PlayerInfo/txtPlayerName: Ma Chao", Script.Show("OtherPlayerInfoPanel(Clone)"));
        Assert.Equal(20004, CGlobalData.nowDisplayOtherPlayer.nAccountID);
        BackToCity();
        Assert.Null(Script.Show("OtherPlayerInfoPanel(Clone)"));
        Assert.Null(Script.Show("PlayerOperaPanel(Clone)"));
    }

    [Fact]
    public void APlayerOnTheWorldMapIsAskedToBeAFriend()
    {
        // The social tests may have made him a friend: he is asked as the stranger he was.
        for (int i = 0; i < 40 && CData.userRelation.isFriendByID(20004); i++)
        {
            if (i == 0)
                CData.userRelation.DelUserRelation(20004);
            Script.Frames(5);
        }
        TapMaChao();
        // His menu's friend button asks him by name (1414 op 9); the server keeps the request.
        Assert.True(Script.Tap("PlayerOperaPanel(Clone)/PanelMain/Buttons/btnFriend"));
        Assert.Equal("Your request has been sent.", TipPanel.s_strTipPanelTip);
        GameServer.Player server = Player.Program.Server.Account("test");
        lock (server)
            Assert.True(server.Applied.Remove(20004), "not asked");
        BackToCity();
        Assert.Null(Script.Show("PlayerOperaPanel(Clone)"));
    }
}
