// Battle and PvP jobs (07): from the city, the arena's rank list, a challenge whose fight the game's
// own code runs to its end in the fight scene (CFightStage, the fight HUD, the result screen), the
// line-up, attempts, cooldown and rewards, against the game-server stand-in.
using System.Linq;
using System.Text.RegularExpressions;
using Player;
using Xunit;

[Collection("City")]
public class BattleTests
{
    static readonly string[] OpenArena =
    {
        "tap MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnStory",
        "wait GameActivePanel",
        "frames 35",        // a second between two panels (CUIPanelContral.CheckTimeOpenPanel)
        "tap GameActivePanel(Clone)/MainPanel/ScrollView/ActiveCell3002",
        "wait ArenaPanel",
    };

    const string Main = "ArenaPanel(Clone)/MainPanel/";

    // The top bar's return closes one panel a tap (dialogs, the arena, the activities) until the city.
    static void BackToCity()
    {
        for (int i = 0; i < 4 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.MainHUDPanel); i++)
            Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "frames 35" }));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        // The city as the test found it: the arena, the league and what they opened closed, no award
        // window open nor award queued for the next one.
        Assert.True(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.RoleAvatarPanel));
        foreach (enUIPanelID panel in new[] { enUIPanelID.GameActivePanel, enUIPanelID.ArenaPanel, enUIPanelID.MartialArtsPanel, enUIPanelID.FightResultPanel })
            Assert.False(CUIManager.singleton.IsUIPanelVisiableByID((int)panel));
        Assert.Null(UnityEngine.GameObject.Find("CommonBuyPanel(Clone)"));
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_COMM_AWARD_PANEL));
        Assert.Empty(CGlobalData.lstAwardList);
        Assert.Empty(CGlobalData.GetAwardPrizeData());
    }

    // A running cooldown is cleared as the user does: its button, then the dialog's OK.
    static void ClearCooldown()
    {
        if (Utils.GetTimeDifference(CData.arena.rankData.nCDTime) > 0)
            Assert.True(Script.Run(new[]
            {
                "tap " + Main + "Btns/ChallengingCool/BtnClear",
                "wait CommonClearCDTimePanel",
                "tap CommonClearCDTimePanel(Clone)/PanelMain/btnOK",
            }));
    }

    [Fact]
    public void ArenaOpensFromTheCityWithRankRivalsAndAttempts()
    {
        Assert.True(Script.Run(OpenArena));
        string shown = Script.Show(Main);
        Assert.Contains("TopLeft/Num: " + CData.arena.rankData.nRank, shown);
        Assert.Contains("Name/Text: Rival1", shown);
        Assert.Contains("Name/Text: StandIn", shown);
        // A new set of rivals (1015 act 7 -> 1018) redraws the list.
        Assert.True(Script.Tap(Main + "Btns/BtnChange"));
        Assert.Contains("Name/Text: Rival4", Script.Show(Main + "RankList"));
        BackToCity();
    }

    // A tap on a rival's row (1422 -> 1424, 1423 a hero) opens his card: his name, his heroes'
    // power as his row gives it, a hero's attributes (1440) those he fights with.
    [Fact]
    public void ArenaRivalsRowOpensHisCard()
    {
        Assert.True(Script.Run(OpenArena));
        string row = Main + "RankList/ScrollView/Fill/Grid/" + (CData.arena.myIndexInList == 1 ? 1 : 0);
        string shown = Script.Show(row);
        Assert.True(Script.Run(new[] { "tap " + row, "wait OtherPlayerInfoPanel", "frames 10" }));
        string card = Script.Show("OtherPlayerInfoPanel(Clone)/Anchor-Left/GameObject/PlayerInfo");
        Assert.Contains("txtPlayerName: " + Regex.Match(shown, "Name/Text: (\\w+)").Groups[1].Value, card);
        Assert.Contains("txtPlayerForce: " + Regex.Match(shown, "Force/Normal: (\\d+)").Groups[1].Value, card);
        Assert.Equal(3, CGlobalData.nowDisplayOtherPlayer.roleList.Count);
        Assert.True(Script.Run(new[] { "tap OtherPlayerInfoPanel(Clone)/Anchor-Left/GameObject/RolesInfo/UIRoleIcon_2", "frames 5" }));
        GameServer.Fighter hero = Program.Server.FindRival(CGlobalData.nowDisplayOtherPlayer.nAccountID).Heroes[1];
        Assert.Contains("txtAttribLife/txtValue: " + hero.Life, Script.Show("OtherPlayerInfoPanel(Clone)/Anchor-Right/GameObject/RoleDetailInfoPanel"));
        BackToCity();
    }

    [Fact]
    public void ArenaChallengeFightsToTheEndAndTakesTheRivalsRank()
    {
        ChallengeAndWaitForTheStart();
        int rank = CData.arena.rankData.nRank;
        // The heroes fight on their own (arena: no skill bar, no joystick) until one side is down.
        for (int i = 0; i < 40 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
            Script.Frames(30);
        // The server named the player the winner; the result shows both sides and the new rank.
        string result = Script.Show("FightResultPanel(Clone)/SubPanel/Arena");
        Assert.Contains("PVPInfo/LabelName: StandIn", result);
        Assert.Contains("LabelRankUp/LabelNowRank: " + (rank - 1), result);
        // The arena's result takes the centered layout: its background sits at the panel's centre,
        // not at the top as a stage's does.
        Assert.Equal(0f, UnityEngine.GameObject.Find("FightResultPanel(Clone)/BGPanel/BG/Win").transform.localPosition.y);
        Assert.True(Script.Run(new[] { "tap FightResultPanel(Clone)/SubPanel/Arena/BtnExit", "wait ArenaPanel" }));
        Assert.Contains("TopLeft/Num: " + (rank - 1), Script.Show(Main));
        // The challenge started the cooldown: another challenge asks to clear it first (config 900:
        // 20 gold), which shows the attempts again.
        Assert.Contains("ChallengingCool/Num: ", Script.Show(Main + "Btns"));
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Run(new[]
        {
            "tap " + Main + "RankList/ScrollView/Fill/Grid/" + (CData.arena.myIndexInList - 1) + "/Box/BtnOpt",
            "wait CommonClearCDTimePanel",
            "tap CommonClearCDTimePanel(Clone)/PanelMain/btnOK",
        }));
        Assert.Equal(gold - 20, CData.playerInfo.nEMoney);
        Assert.Contains("ChallengingTimes/Num: ", Script.Show(Main + "Btns"));
        BackToCity();
    }

    [Fact]
    public void ArenaAttemptIsBoughtForGold()
    {
        Assert.True(Script.Run(OpenArena));
        ClearCooldown();
        int left = CData.arena.lastTimes, gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Run(new[]
        {
            "tap " + Main + "Btns/ChallengingTimes/BtnPlus",
            "wait CommonBuyPanel",
            "tap CommonBuyPanel(Clone)/MainPanel/PanelHasTimes/btnOK",
        }));
        // fun_config 300200: 10 gold, then 10 more for each one bought before.
        Assert.Equal(left + 1, CData.arena.lastTimes);
        Assert.True(CData.playerInfo.nEMoney < gold);
        Assert.Contains("ChallengingTimes/Num: " + (left + 1), Script.Show(Main + "Btns"));
        BackToCity();
    }

    // With the gold spent elsewhere, an attempt is not offered for sale: the pay prompt opens.
    [Fact]
    public void ArenaAttemptIsNotSoldWithoutTheGold()
    {
        Assert.True(Script.Run(OpenArena));
        int gold = CData.playerInfo.nEMoney;
        Assert.True(GameServer.GameSession.ChangeGoldElsewhere(-gold));
        for (int i = 0; i < 20 && CData.playerInfo.nEMoney != 0; i++)
            Script.Frames(5);
        Assert.True(Script.Run(new[] { "tap " + Main + "Btns/ChallengingTimes/BtnPlus", "wait PayPanel", "tap PayPanel(Clone)/PanelMain/btnCancel" }));
        Assert.Null(UnityEngine.GameObject.Find("CommonBuyPanel(Clone)"));
        Assert.True(GameServer.GameSession.ChangeGoldElsewhere(gold));
        for (int i = 0; i < 20 && CData.playerInfo.nEMoney != gold; i++)
            Script.Frames(5);
        Assert.Equal(gold, CData.playerInfo.nEMoney);
        BackToCity();
    }

    // With the day's attempts used up (each challenge left at once, lost), a challenge offers one
    // for sale instead; the next day gives them back (the test's call).
    [Fact]
    public void ArenaChallengeWithoutAttemptsOpensTheBuyPanel()
    {
        Assert.True(Script.Run(OpenArena));
        try
        {
            for (int i = 0; i < 8 && CData.arena.lastTimes > 0; i++)
            {
                ClearCooldown();
                Assert.True(Script.Run(new[]
                {
                    "tap " + Main + "RankList/ScrollView/Fill/Grid/" + (CData.arena.myIndexInList - 1) + "/Box/BtnOpt",
                    "wait FightHUDMainPanel",
                }));
                for (int f = 0; f < 150 && !CFightStage.singleton.isStart; f++)
                    Script.Frames(1);
                Assert.True(Script.Run(new[]
                {
                    "tap FightHUDMainPanel(Clone)/TopLeftContainer/Setting/Setting", "wait FightPausePanel",
                    "tap FightPausePanel(Clone)/PanelMain/BtnLeave", "wait ArenaPanel",
                }));
            }
            ClearCooldown();
            Assert.Equal(0, CData.arena.lastTimes);
            Assert.True(Script.Run(new[] { "tap " + Main + "RankList/ScrollView/Fill/Grid/" + (CData.arena.myIndexInList - 1) + "/Box/BtnOpt", "wait CommonBuyPanel" }));
            Assert.Contains("buys left today", Script.Show("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes/txtTitle"));
            Assert.True(Script.Tap("CommonBuyPanel(Clone)/MainPanel/PanelBackground/btnClose"));
            BackToCity();
            // Revenge on the rival who beat the player (the test's call) is refused likewise.
            Assert.True(GameServer.GameSession.ArenaAttackFromBelow());
            Assert.True(Script.Run(new[] { "frames 10", "tap MainHUDMainPanel(Clone)/BottomLeftContainer/BtnMessage", "wait CommonConfirmPanel", "tap CommonConfirmPanel(Clone)/PanelMain/btnOK" }));
            Assert.Equal("No arena attempts left today.", TipPanel.s_strTipPanelTip);
        }
        finally
        {
            Assert.True(GameServer.GameSession.NewDay());
        }
        // The next day's attempts win the rank back from the arena.
        int rank = CData.arena.rankData.nRank;
        ChallengeAndWaitForTheStart();
        Assert.Equal(GameServer.GameSession.ArenaFreeTimes - 1, CData.arena.lastTimes);
        WaitForTheResult();
        Assert.Contains("LabelRankUp/LabelNowRank: " + (rank - 1), Script.Show("FightResultPanel(Clone)/SubPanel/Arena"));
        Assert.True(Script.Run(new[] { "tap FightResultPanel(Clone)/SubPanel/Arena/BtnExit", "wait ArenaPanel" }));
        ClearCooldown();
        BackToCity();
    }

    [Fact]
    public void ArenaRewardsAreClaimedWhenReached()
    {
        Assert.True(Script.Run(OpenArena));
        // Highest-rank rewards (award_config type 7): rank 10 is reached (701, 1000 coins).
        int coins = CData.playerInfo.nMoney;
        Assert.True(Script.Run(new[]
        {
            "tap " + Main + "TopBtns/Grid/BtnAwawd",
            "tap ArenaPanel(Clone)/RankAwardPanel/MainPanel/RankList/ScrollView/Fill/RankCell(Clone)/BtnOpt",
        }));
        Assert.Equal(coins + 1000, CData.playerInfo.nMoney);
        Assert.True(CData.arena.IsAchievementReceived(1));
        CloseAward();
        // Point rewards (type 10): 100 points are not reached; claiming all takes the 2-point one.
        Assert.True(Script.Run(new[]
        {
            "tap ArenaPanel(Clone)/RankAwardPanel/MainPanel/BtnClose",
            "tap " + Main + "TopBtns/Grid/BtnPoint",
            "tap ArenaPanel(Clone)/PointPanel/MainPanel/RankList/ScrollView/Fill/Grid/1/BtnOpt",
        }));
        Assert.Contains("Not enough points yet.", Script.Show("TipPanel(Clone)"));
        Assert.True(Script.Tap("ArenaPanel(Clone)/PointPanel/MainPanel/BtnOneKey"));
        Assert.Equal(coins + 1300, CData.playerInfo.nMoney);
        Assert.True(CData.arena.IsPointReceived(1));
        CloseAward();
        // Nothing left to claim; the rules (string.csv) from the top bar.
        Assert.True(Script.Tap("ArenaPanel(Clone)/PointPanel/MainPanel/BtnOneKey"));
        Assert.Contains("No point rewards to claim.", Script.Show("TipPanel(Clone)"));
        Assert.True(Script.Run(new[] { "tap ArenaPanel(Clone)/PointPanel/MainPanel/BtnClose", "tap " + Main + "TopBtns/Grid/BtnRule" }));
        Assert.Contains("you take their rank", Script.Show("ArenaPanel(Clone)/RulePanel/MainPanel/ScrollView"));
        Assert.True(Script.Tap("ArenaPanel(Clone)/RulePanel/MainPanel/BtnClose"));
        BackToCity();
    }

    // The award window shows what a claim gave; a touch of its mask (after its first 0.3 s) closes it.
    static void CloseAward()
    {
        Assert.True(Script.Wait("CommonAwardPanel"));
        for (int i = 0; i < 5 && CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_COMM_AWARD_PANEL); i++)
        {
            Script.Frames(Script.SettleFrames);
            Script.Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask");
        }
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_COMM_AWARD_PANEL));
    }

    // Challenges the rival ranked just above the player and waits for the fight's 3-2-1 start.
    static void ChallengeAndWaitForTheStart()
    {
        Assert.True(Script.Run(OpenArena));
        ClearCooldown();
        Assert.True(Script.Run(new[]
        {
            "tap " + Main + "RankList/ScrollView/Fill/Grid/" + (CData.arena.myIndexInList - 1) + "/Box/BtnOpt",
            "wait FightHUDMainPanel",
        }));
        for (int i = 0; i < 150 && !CFightStage.singleton.isStart; i++)
            Script.Frames(1);
        Assert.True(CFightStage.singleton.isStart);
    }

    [Fact]
    public void FightPausesResumesAndIsLeftLost()
    {
        ChallengeAndWaitForTheStart();
        int rank = CData.arena.rankData.nRank;
        const string Setting = "tap FightHUDMainPanel(Clone)/TopLeftContainer/Setting/Setting";
        Assert.True(Script.Run(new[] { Setting, "wait FightPausePanel" }));
        Assert.True(CFightStage.singleton.isPause);
        float time = CFightStage.singleton.fightTime;
        Script.Frames(30);
        Assert.Equal(time, CFightStage.singleton.fightTime);
        // Music and effects off then on (their ticks), the quality (high, the chosen one lit) normal then high again.
        const string Pause = "FightPausePanel(Clone)/PanelMain/";
        foreach (string sound in new[] { "btnSound", "btnSoundEffect" })
        {
            bool on = UnityEngine.GameObject.Find(Pause + "SoundOption/" + sound + "/Select") != null;
            Assert.True(Script.Tap(Pause + "SoundOption/" + sound));
            Assert.Equal(!on, UnityEngine.GameObject.Find(Pause + "SoundOption/" + sound + "/Select") != null);
            Assert.True(Script.Tap(Pause + "SoundOption/" + sound));
            Assert.Equal(on, UnityEngine.GameObject.Find(Pause + "SoundOption/" + sound + "/Select") != null);
        }
        Assert.Contains("btnHigh: sprite fy2", Script.Show(Pause + "DefinitionOption"));
        Assert.True(Script.Tap(Pause + "DefinitionOption/btnNormal"));
        Assert.Equal(CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_NORMAL, Singleton<CLocalDataManager>.singleton.GetDefiniton());
        Assert.Contains("btnNormal: sprite fy2", Script.Show(Pause + "DefinitionOption"));
        Assert.Contains("btnHigh: sprite fy3", Script.Show(Pause + "DefinitionOption"));
        Assert.True(Script.Tap(Pause + "DefinitionOption/btnHigh"));
        Assert.Equal(CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH, Singleton<CLocalDataManager>.singleton.GetDefiniton());
        Assert.True(Script.Tap("FightPausePanel(Clone)/PanelMain/BtnGo"));
        Assert.False(CFightStage.singleton.isPause);
        // Leaving (1011 act 6) loses the fight: back in the city's map, the rank kept, the cooldown on.
        Assert.True(Script.Run(new[] { Setting, "wait FightPausePanel", "tap FightPausePanel(Clone)/PanelMain/BtnLeave", "wait ArenaPanel" }));
        Assert.Equal("1", UnityEngine.StandIn.Host.LoadedSceneName);
        Assert.Contains("TopLeft/Num: " + rank, Script.Show(Main));
        ClearCooldown();
        BackToCity();
    }

    // Waits for the fight's result screen (the fight runs on its own).
    static void WaitForTheResult()
    {
        for (int i = 0; i < 40 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
            Script.Frames(30);
        Assert.True(Script.Wait("FightResultPanel"));
    }

    [Fact]
    public void ArenaFightIsReplayedFromTheRecords()
    {
        ChallengeAndWaitForTheStart();
        WaitForTheResult();
        Assert.True(Script.Run(new[] { "tap FightResultPanel(Clone)/SubPanel/Arena/BtnExit", "wait ArenaPanel" }));
        // The record list (1015 act 4 -> 1017) holds the fight; its replay is the report the game
        // server keeps from the lines the client sent, fetched over HTTP and run as a fight again.
        Assert.True(Script.Run(new[]
        {
            "tap " + Main + "TopBtns/Grid/BtnReport",
            "tap ArenaPanel(Clone)/RecordPanel/PanelMain/RankList/0/btnRecord",
            "wait FightHUDMainPanel",
        }));
        Assert.True(CData.fight.GetFightReplay());
        WaitForTheResult();
        string report = Script.Show("FightResultPanel(Clone)/SubPanel/ReportArena");
        Assert.Contains("AttackName: StandIn", report);
        Assert.Contains("AttackPower: Power " + CData.arena.GetMyTotalForceAndLookface().Key, report);      // the row's power
        Assert.True(Script.Run(new[] { "tap FightResultPanel(Clone)/SubPanel/ReportArena/btnExit", "wait ArenaPanel" }));
        ClearCooldown();
        BackToCity();
    }

    static readonly string[] OpenLeague =
    {
        "tap MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnStory",
        "wait GameActivePanel",
        "frames 35",
        "tap GameActivePanel(Clone)/MainPanel/ScrollView/ActiveCell3009",
        "wait MartialArtsPanel",
    };

    [Fact]
    public void LeagueOpensWithRankScoreAndTeams()
    {
        Assert.True(Script.Run(OpenLeague));
        // Base info (1509 act 6 -> 1514), the fights left (dict_league 66, counter 62) and the
        // teams the server keeps (1509 act 1 -> 1405 types 6-11: the first attack team holds the
        // three heroes).
        string shown = Script.Show("MartialArtsPanel(Clone)/PanelMain");
        Assert.Contains("MyRank/value: " + CData.martialArts.m_BaseInfo.nRank, shown);
        Assert.Contains("CurPoint/value: " + CData.martialArts.m_BaseInfo.nScore, shown);
        Assert.Equal(1, CData.martialArts.m_BaseInfo.ucGroup);
        Assert.Contains("ChallengeTimes/value: ", shown);
        Assert.NotEqual(0L, CData.martialArts.m_saveListRoleID[9]);
        BackToCity();
    }

    [Fact]
    public void LeagueFightIsFoughtInThreeRounds()
    {
        Assert.True(Script.Run(OpenLeague));
        int score = CData.martialArts.m_BaseInfo.nScore;
        // Rivals (1509 act 2 -> 1510), one picked (act 3 -> 1511), the fight started (act 4 -> 2001).
        Assert.True(Script.Run(new[]
        {
            "frames 35",
            "tap MartialArtsPanel(Clone)/PanelMain/btnStart",
            "tap MartialArtsPanel(Clone)/PanelChallenge/Opponent1/btnFight",
            "tap MartialArtsPanel(Clone)/PanelRival/btnStart",
            "wait FightHUDMainPanel",
        }));
        // The league's rounds are fought by hand unless auto-fight is on: its button turns it on,
        // each round (a round starts with the player's saved setting, off).
        for (int i = 0; i < 60 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
        {
            if (CFightStage.singleton != null && CFightStage.singleton.isStart && !CFightStage.singleton.isEnd && CFightStage.singleton.autoFightType == 0)
            {
                Assert.True(Script.Tap("FightHUDMainPanel(Clone)/BottomRightContainer/AI/AI"));
                Assert.Equal(2, CFightStage.singleton.autoFightType);
            }
            Script.Frames(30);
        }
        WaitForTheResult();
        // The server named the winner from the rounds the client reported (1512): two rounds won.
        string result = Script.Show("FightResultPanel(Clone)/SubPanel/Budokai");
        Assert.Contains("AttackerInfo/LabelName: StandIn", result);
        Assert.Contains("+20", result);
        Match rival = Regex.Match(result, "DefenderInfo/LabelName: (\\w+)\n.*LabelScore: \\[\\w+\\](\\d+)\\[-\\]\\[\\w+\\]  -20");
        Assert.True(Script.Run(new[] { "frames 60", "tap FightResultPanel(Clone)/BGPanel/maskPanel/mask", "wait MartialArtsPanel" }));
        Assert.Contains("CurPoint/value: " + (score + 20), Script.Show("MartialArtsPanel(Clone)/PanelMain"));
        // The league board keeps the rival's points as the result left them.
        Assert.True(Script.Run(new[] { "frames 35", "tap MartialArtsPanel(Clone)/PanelMain/btnRank", "wait RankMainPanel", "frames 10" }));
        Assert.Matches("name: " + rival.Groups[1] + "\n[^\n]*point: " + (int.Parse(rival.Groups[2].Value) - 20) + "\n", Script.Show("RankMainPanel(Clone)/MainPanel/RankList") + "\n");
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MartialArtsPanel" }));
        // The fight's record (newest first) replays it from its report, over HTTP, to the same win.
        Assert.True(Script.Run(new[] { "frames 35", "tap MartialArtsPanel(Clone)/PanelMain/btnRecord", "wait MartialArtsRecordPanel",
            "tap MartialArtsRecordPanel(Clone)/ScrollView/Item(Clone)/btnRePlay", "wait FightHUDMainPanel" }));
        Assert.True(CData.fight.GetFightReplay());
        WaitForTheResult();
        Assert.NotNull(UnityEngine.GameObject.Find("FightResultPanel(Clone)/BGPanel/BG/winTexture"));
        Assert.True(Script.Run(new[] { "frames 60", "tap FightResultPanel(Clone)/BGPanel/maskPanel/mask", "wait MartialArtsRecordPanel", "tap MartialArtsRecordPanel(Clone)/btnClose" }));
        BackToCity();
    }

    [Fact]
    public void SkillTipIsReadAndSkillIsCastFromTheSkillBar()
    {
        // A league fight (duplicate_type control_flag 1: the user's taps steer the heroes).
        Assert.True(Script.Run(OpenLeague));
        Assert.True(Script.Run(new[]
        {
            "frames 35",
            "tap MartialArtsPanel(Clone)/PanelMain/btnStart",
            "tap MartialArtsPanel(Clone)/PanelChallenge/Opponent1/btnFight",
            "tap MartialArtsPanel(Clone)/PanelRival/btnStart",
            "wait FightHUDMainPanel",
        }));
        for (int i = 0; i < 150 && !CFightStage.singleton.isStart; i++)
            Script.Frames(1);
        Assert.True(CFightStage.singleton.isStart);
        // By hand (the saved auto setting off): the skill bar shows the hero's skill.
        if (CFightStage.singleton.autoFightType != 0)
            Assert.True(Script.Tap("FightHUDMainPanel(Clone)/BottomRightContainer/AI/AI"));
        const string Skill1 = "FightHUDMainPanel(Clone)/BottomRightContainer/Skill/Skill1";
        // Holding the slot shows the skill's tip (dict_wu_skill 101001); letting go hides it.
        UnityEngine.GameObject mask = UnityEngine.GameObject.Find(Skill1 + "/Mask");
        mask.SendMessage("OnPress", true);
        Assert.True(Script.Wait("FightSkillTipPanel"));
        Script.Frames(2);
        string tip = Script.Show("FightSkillTipPanel(Clone)/MainPanel");
        Assert.Contains("Green Dragon Slash", tip);
        Assert.Contains("Cooldown: 10 s", tip);
        mask.SendMessage("OnPress", false);
        Script.Frames(5);
        Assert.Null(UnityEngine.GameObject.Find("FightSkillTipPanel(Clone)"));
        // A tap casts it once the hero can (not mid-swing): the slot counts its cooldown down.
        for (int i = 0; i < 20 && string.IsNullOrEmpty(Label(Skill1 + "/CDTime")); i++)
            Script.Tap(Skill1);
        Assert.NotEmpty(Label(Skill1 + "/CDTime"));
        // Auto-fight (its skills too) fights the rounds to the end.
        for (int i = 0; i < 60 && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
        {
            if (CFightStage.singleton != null && CFightStage.singleton.isStart && !CFightStage.singleton.isEnd && CFightStage.singleton.autoFightType == 0)
                Assert.True(Script.Tap("FightHUDMainPanel(Clone)/BottomRightContainer/AI/AI"));
            Script.Frames(30);
        }
        WaitForTheResult();
        Assert.True(Script.Run(new[] { "frames 60", "tap FightResultPanel(Clone)/BGPanel/maskPanel/mask", "wait MartialArtsPanel" }));
        BackToCity();
    }

    [Fact]
    public void StageChestIsOpenedDuringTheFight()
    {
        // Stage 1-1 from the story map; its chest (duplicate_treasure.csv) stands where the heroes fight.
        Assert.True(Script.Run(new[]
        {
            "frames 31",
            "tap MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnBattle",
            "wait UIDuplicatePanel",
            "tap UIDuplicatePanel(Clone)/Map_101/NormalPoint0/sprBackground",
            "wait UIDuplicateInfoPanel",
            "tap UIDuplicateInfoPanel(Clone)/DuplicateInfo/StartBtn",
            "wait FightHUDMainPanel",
        }));
        // The hero near it opens it (1012 act 11), once; the fight counts it.
        for (int i = 0; i < 40 && CFightStage.singleton.fightStatistics.GetOpenTreasureTimes() == 0; i++)
            Script.Frames(5);
        Assert.Equal(1, CFightStage.singleton.fightStatistics.GetOpenTreasureTimes());
        WaitForTheResult();
        Assert.Equal(1, CFightStage.singleton.fightStatistics.GetOpenTreasureTimes());
        for (int i = 0; i < 5 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
        {
            Script.Frames(Script.SettleFrames * 3);
            Script.Tap("FightResultPanel(Clone)/BGPanel/maskPanel/mask");
        }
        CityFixture.DropTheWonPrizes();
        Assert.True(Script.Wait("UIDuplicatePanel"));
        BackToCity();
    }

    [Fact]
    public void StageDramaTalksThenItsFightIsWon()
    {
        // Stage 1-3 (the next) opens with its drama (duplicate_type event1: event.csv 1, started on
        // entry by event_trigger.csv 1): the fight shows, then the talk's lines (dialogue.csv group 3),
        // a tap each once it is shown; the fight then runs to its own verdict, a win the server
        // agrees with. The result lights the goals the fight met (its report: won, no hero lost, but
        // not in 1 s, star_data31): two stars, kept by the server. Its progress is put back after.
        const string Talk = "UICommTalkDialogPanel(Clone)";
        GameServer.Player server = Program.Server.Player;
        int step = server.StoryStep;
        Assert.True(Script.Run(new[]
        {
            "frames 31",
            "tap MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnBattle",
            "wait UIDuplicatePanel",
            "tap UIDuplicatePanel(Clone)/Map_101/NormalPoint2/sprBackground",
            "wait UIDuplicateInfoPanel",
            "tap UIDuplicateInfoPanel(Clone)/DuplicateInfo/StartBtn",
            "wait UICommTalkDialogPanel",
        }));
        Assert.Contains("txtTalkInfo: The rebels hold the pass ahead.", ShowWhen(Talk, "txtTalkInfo: "));
        Assert.True(Script.Tap(Talk + "/sprMask"));
        Assert.Contains("txtTalkInfo: Then we take it back.", ShowWhen(Talk, "take it back"));
        Assert.True(Script.Tap(Talk + "/sprMask"));
        try
        {
            WaitForTheResult();
            string win = ShowWhen("FightResultPanel(Clone)/SubPanel/Win", "Star3");
            Assert.Contains("Star1: sprite X1", win);
            Assert.Contains("Star2: sprite X1", win);
            Assert.Contains("Star3: sprite x2", win);
            Assert.Equal(101030, server.StoryStep);
            Assert.Equal(2, server.StageStars[101030]);
            for (int i = 0; i < 5 && CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FightResultPanel); i++)
                Script.Run(new[] { "frames 45", "tap FightResultPanel(Clone)/BGPanel/maskPanel/mask" });
            CityFixture.DropTheWonPrizes();
            Assert.True(Script.Wait("UIDuplicatePanel"));
        }
        finally
        {
            server.StoryStep = step;
            server.StageStars.Remove(101030);
            server.StageFights.Remove(101030);
            Assert.True(GameServer.GameSession.ChangeStaminaElsewhere(6));
            // Asked again, as the login and the map ask them: the story's step, the chapter's stars, its total.
            CData.duplicate.QueryNormalDuplicateStep();
            CData.duplicate.QueryChapterDuplicateStar(101);
            CData.duplicate.QueryNormalChapterStarAndAwardInfo();
            int stars = server.StageStars.Where(x => x.Key / 1000 == 101).Sum(x => x.Value);
            for (int i = 0; i < 40 && (CData.duplicate.nNormalDuplicateStep != step || CData.duplicate.GetDuplicateChapterStar(101) != stars); i++)
                Script.Frames(5);
        }
        BackToCity();
    }

    // What is shown under PATH once it holds TEXT, or as it is after the wait.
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

    static string Label(string path)
    {
        UnityEngine.GameObject go = UnityEngine.GameObject.Find(path);
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    [Fact]
    public void LeagueRulesAndRecordsOpenFromTheLeague()
    {
        Assert.True(Script.Run(OpenLeague));
        string rank = Regex.Match(Script.Show("MartialArtsPanel(Clone)/PanelMain/MyRank"), "value: (\\d+)").Groups[1].Value;
        // The rules: string.csv's text, the group (dict_league 9) and the week's reward for the
        // player's rank (award_config 69: rank 1 of group 1, 9000 coins: his 1000 points lead the
        // rivals' 950 at most).
        Assert.True(Script.Run(new[] { "frames 35", "tap MartialArtsPanel(Clone)/PanelMain/btnRule", "wait MartialArtsRulePanel", "frames 5" }));
        string rules = Script.Show("MartialArtsRulePanel(Clone)/PanelMain");
        Assert.Contains("txtGroup: Bronze group", rules);
        Assert.Contains("the top 10 move up", rules);
        Assert.Contains("NumLabel: 9000", rules);
        // A fight left from its pause panel is lost.
        Assert.True(Script.Run(new[] { "tap MartialArtsRulePanel(Clone)/btnClose", "frames 35", "tap MartialArtsPanel(Clone)/PanelMain/btnStart",
            "tap MartialArtsPanel(Clone)/PanelChallenge/Opponent1/btnFight", "tap MartialArtsPanel(Clone)/PanelRival/btnStart", "wait FightHUDMainPanel" }));
        for (int i = 0; i < 150 && !CFightStage.singleton.isStart; i++)
            Script.Frames(1);
        Assert.True(Script.Run(new[] { "tap FightHUDMainPanel(Clone)/TopLeftContainer/Setting/Setting", "wait FightPausePanel",
            "tap FightPausePanel(Clone)/PanelMain/BtnLeave", "wait MartialArtsPanel" }));
        // The records (1509 act 5 -> 1513): the fights fought, newest first (one from yesterday); the
        // lost one takes its points in red.
        Assert.True(Script.Run(new[] { "frames 35", "tap MartialArtsPanel(Clone)/PanelMain/btnRecord", "wait MartialArtsRecordPanel" }));
        string records = Script.Show("MartialArtsRecordPanel(Clone)/ScrollView");
        Assert.Contains("result: [ff3131]Attack lost\nItem(Clone)/point: [ff3131]Points -20\n", records);
        Assert.Contains("name: Rival", records);
        Assert.True(Script.Tap("MartialArtsRecordPanel(Clone)/btnClose"));
        Assert.Null(Script.Show("MartialArtsRecordPanel(Clone)"));
        // The rank board opens on the league page, on the player's group (1).
        Assert.True(Script.Run(new[] { "frames 35", "tap MartialArtsPanel(Clone)/PanelMain/btnRank", "wait RankMainPanel", "frames 10" }));
        string board = Script.Show("RankMainPanel(Clone)/MainPanel");
        // The player's place there is the league's rank (1509 act 6 -> 1514) the league panel showed.
        Assert.Contains("sprTitle/rank: " + rank + "\n", board);
        Assert.Contains("ButtonList/BtnLeagueTotal: sprite fy2", board);
        Assert.Contains("ButtonList/LeagueButtons/BtnLevel1: sprite fy2", board);
        Assert.Contains("LeagueRankInfo/name: ", board);
        // Another group's board (the king's) has nobody on it: the game says so.
        Assert.True(Script.Run(new[] { "tap RankMainPanel(Clone)/MainPanel/ButtonList/LeagueButtons/BtnLevel5", "frames 10" }));
        Assert.Contains("Nobody is on this board yet.", Script.Show("RankMainPanel(Clone)/MainPanel/RankList/NoBody"));
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MartialArtsPanel" }));
        BackToCity();
    }

    // Yesterday's fight (the list's oldest row) has no report on the server: its download fails
    // twice and the game says so; no fight starts.
    [Fact]
    public void LeagueRecordWithoutItsReportIsNotReplayed()
    {
        Assert.True(Script.Run(OpenLeague));
        Assert.True(Script.Run(new[] { "frames 35", "tap MartialArtsPanel(Clone)/PanelMain/btnRecord", "wait MartialArtsRecordPanel", "frames 5" }));
        const string Records = "MartialArtsRecordPanel(Clone)/ScrollView/Item(Clone)";
        int oldest = 0;
        while (Script.Find(Records + "[" + (oldest + 1) + "]") != null)
            oldest++;
        // It names Rival3 as he is: his power and his first hero (HuaTuo), as his row and his fight show him.
        string yesterday = Script.Show(Records + "[" + oldest + "]");
        Assert.Contains("name: Rival3\n", yesterday);
        Assert.Contains("fight: " + Program.Server.FindRival(30003).Power + "\n", yesterday);
        Assert.Contains("LabelName: HuaTuo\n", yesterday);
        Assert.True(Script.Tap(Records + "[" + oldest + "]/btnRePlay"));
        for (int i = 0; i < 60 && TipPanel.s_strTipPanelTip != "The fight report could not be loaded."; i++)
            Script.Frames(5);
        Assert.Equal("The fight report could not be loaded.", TipPanel.s_strTipPanelTip);
        Assert.Null(UnityEngine.GameObject.Find("FightHUDMainPanel(Clone)"));
        Assert.True(Script.Tap("MartialArtsRecordPanel(Clone)/btnClose"));
        BackToCity();
    }

    [Fact]
    public void LeagueAwardsShowEachGroupsDailyAndWeeklyRewards()
    {
        Assert.True(Script.Run(OpenLeague));
        // The awards open on the player's group (1): its tab chosen, its daily rewards (award_config 68).
        const string Award = "MartialArtsAwardPanel(Clone)/";
        Assert.True(Script.Run(new[] { "frames 35", "tap MartialArtsPanel(Clone)/PanelMain/btnAward", "wait MartialArtsAwardPanel" }));
        string shown = Script.Show(Award);
        Assert.Contains("LevelButtons/BtnLevel1/Background: sprite fy2", shown);
        Assert.Contains("txtReward: Daily rewards", shown);
        Assert.Contains("rankLabel: 2-10", shown);
        Assert.Contains("txtAmount: 3000", shown);
        // The week's rewards (69) of group 2, which also moves players down.
        Assert.True(Script.Run(new[] { "tap " + Award + "btnWeek", "tap " + Award + "LevelButtons/BtnLevel2" }));
        shown = Script.Show(Award);
        Assert.Contains("LevelButtons/BtnLevel2/Background: sprite fy2", shown);
        Assert.Contains("LevelButtons/BtnLevel1/Background: sprite fy3", shown);
        Assert.Contains("txtReward: Weekly rewards", shown);
        Assert.Contains("txtAmount: 12000", shown);
        Assert.DoesNotContain("11-50", shown);
        Assert.Contains("From rank 40 down", shown);
        BackToCity();
    }

    [Fact]
    public void LeagueFightIsBoughtForGold()
    {
        Assert.True(Script.Run(OpenLeague));
        const string Times = "MartialArtsPanel(Clone)/PanelMain/ChallengeTimes";
        int left = int.Parse(Script.Show(Times).Split(':')[1]);
        int gold = CData.playerInfo.nEMoney;
        // fun_config 302400: 20 gold, then 10 more for each fight bought before (1509 act 7).
        Assert.True(Script.Run(new[] { "frames 35", "tap MartialArtsPanel(Clone)/PanelMain/btnAddTimes", "wait CommonBuyPanel" }));
        const string Buy = "CommonBuyPanel(Clone)/MainPanel/";
        int cost = int.Parse(Script.Show(Buy + "PanelHasTimes/txtInfo/UICost").Split(':')[1]);
        Assert.True(Script.Tap(Buy + "PanelHasTimes/btnOK"));
        Assert.Equal(gold - cost, CData.playerInfo.nEMoney);
        Assert.Contains("value: " + (left + 1), Script.Show(Times));
        Assert.True(Script.Tap(Buy + "PanelBackground/btnClose"));
        Assert.Null(UnityEngine.GameObject.Find("CommonBuyPanel(Clone)"));
        BackToCity();
    }

    [Fact]
    public void LeagueRivalsAreChangedFreeThenForGold()
    {
        Assert.True(Script.Run(OpenLeague));
        const string Challenge = "MartialArtsPanel(Clone)/PanelChallenge/";
        Assert.True(Script.Run(new[] { "frames 35", "tap MartialArtsPanel(Clone)/PanelMain/btnStart" }));
        Assert.Contains("Opponent1/name: Rival1", Script.Show(Challenge));
        // dict_league 64: one new set a day free (counter 63), the next three in turn.
        Assert.True(Script.Tap(Challenge + "btnChange"));
        Assert.Contains("Opponent1/name: Rival2", Script.Show(Challenge));
        // Then each for dict_league 65's gold (group 1: 10), after the popup's OK.
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Tap(Challenge + "btnChange"));
        Assert.Contains("Money: 10", Script.Show(Challenge + "AddTimes"));
        Assert.True(Script.Tap(Challenge + "AddTimes/btnOK"));
        Assert.Equal(gold - 10, CData.playerInfo.nEMoney);
        Assert.Contains("Opponent1/name: Rival3", Script.Show(Challenge));
        BackToCity();
    }

    // With the round's fights used elsewhere (the test's call), no rivals are sought: the game's tip.
    [Fact]
    public void LeagueRivalsAreNotSoughtWithoutAFightLeft()
    {
        Assert.True(GameServer.GameSession.LeagueFightsUsedElsewhere(true));
        try
        {
            Assert.True(Script.Run(OpenLeague));
            Assert.Contains("ChallengeTimes/value: 0", Script.Show("MartialArtsPanel(Clone)/PanelMain"));
            TipPanel.s_strTipPanelTip = string.Empty;
            Assert.True(Script.Run(new[] { "frames 35", "tap MartialArtsPanel(Clone)/PanelMain/btnStart" }));
            Assert.Equal("No fights left today.", TipPanel.s_strTipPanelTip);
            Assert.Null(UnityEngine.GameObject.Find("MartialArtsPanel(Clone)/PanelChallenge"));
        }
        finally
        {
            Assert.True(GameServer.GameSession.LeagueFightsUsedElsewhere(false));
        }
        BackToCity();
    }

    // A player without league fights (the server's records set aside by the test's call) is told so.
    [Fact]
    public void LeagueRecordsAreNotShownWhenThereAreNone()
    {
        Assert.True(GameServer.GameSession.HideLeagueHistory(true));
        try
        {
            Assert.True(Script.Run(OpenLeague));
            Assert.True(Script.Run(new[] { "frames 35", "tap MartialArtsPanel(Clone)/PanelMain/btnRecord", "frames 10" }));
            Assert.Equal("No league fights yet.", TipPanel.s_strTipPanelTip);
            Assert.Null(UnityEngine.GameObject.Find("MartialArtsRecordPanel(Clone)"));
        }
        finally
        {
            Assert.True(GameServer.GameSession.HideLeagueHistory(false));
        }
        BackToCity();
    }

    [Fact]
    public void ArenaRivalWhoBeatThePlayerIsFoughtBackFromTheCity()
    {
        Assert.True(Script.Run(OpenArena));
        ClearCooldown();
        int rank = CData.arena.rankData.nRank;
        BackToCity();
        // The rival ranked below challenges the player and wins (another player's act: the test's
        // call); the city's message button tells of it (1529).
        Assert.True(GameServer.GameSession.ArenaAttackFromBelow());
        const string Message = "MainHUDMainPanel(Clone)/BottomLeftContainer/BtnMessage";
        Assert.True(Script.Run(new[] { "frames 10", "tap " + Message, "wait CommonConfirmPanel" }));
        Assert.Contains("you are ranked " + (rank + 1) + " now", Script.Show("CommonConfirmPanel(Clone)/PanelMain"));
        // Fighting back wins the rank back.
        Assert.True(Script.Run(new[] { "tap CommonConfirmPanel(Clone)/PanelMain/btnOK", "wait FightHUDMainPanel" }));
        WaitForTheResult();
        Assert.Contains("LabelRankUp/LabelNowRank: " + rank, Script.Show("FightResultPanel(Clone)/SubPanel/Arena"));
        Assert.True(Script.Run(new[] { "tap FightResultPanel(Clone)/SubPanel/Arena/BtnExit", "frames 60" }));
        Assert.Equal(rank, CData.arena.rankData.nRank);
        Assert.Null(UnityEngine.GameObject.Find(Message));
        Assert.True(Script.Run(OpenArena));
        ClearCooldown();
        BackToCity();
    }

    [Fact]
    public void ArenaLineUpIsSetFromTheHeroPicker()
    {
        Assert.True(Script.Run(OpenArena));
        long[] kept = (long[])CData.role.nowSaveArenaRoleList.Clone();
        const string Pick = "BattleRoleSelectPanel(Clone)/PanelMain/";
        Assert.True(Script.Run(new[] { "tap " + Main + "Btns/BtnChangeArray", "wait BattleRoleSelectPanel", "frames 5" }));
        // The saved three, each slot emptied by a tap: an empty line-up is not sent.
        Assert.True(Script.Run(new[] { "tap " + Pick + "SelectRoleInfo/RoleFace1", "tap " + Pick + "SelectRoleInfo/RoleFace2", "tap " + Pick + "SelectRoleInfo/RoleFace3", "tap " + Pick + "BtnOK" }));
        Assert.Contains("Put at least one hero in the line-up.", Script.Show("TipPanel(Clone)"));
        // One hero picked (1405 type 4): the server keeps it, the player's row shows its force alone.
        Assert.True(Script.Run(new[] { "tap " + Pick + "Scroll View/RoleItemCell(Clone)", "tap " + Pick + "BtnOK", "frames 10" }));
        Assert.Null(UnityEngine.GameObject.Find("BattleRoleSelectPanel(Clone)"));
        Assert.Equal(new[] { kept[0], 0L, 0L }, CData.role.nowSaveArenaRoleList);
        int force = CData.arena.GetMyTotalForceAndLookface().Key;
        Assert.Equal(force, CData.arena.rankData.nForce);
        Assert.Contains("Force/Normal: " + force, Script.Show(Main + "RankList"));
        // The saved line-up put back for the other tests' fights.
        CData.role.UpdateArenaEstablish(kept[0], kept[1], kept[2]);
        for (int i = 0; i < 20 && CData.role.nowSaveArenaRoleList[2] != kept[2]; i++)
            Script.Frames(5);
        Assert.Equal(kept, CData.role.nowSaveArenaRoleList);
        BackToCity();
    }

    [Fact]
    public void LeagueTeamsAreChangedAndSavedOnClose()
    {
        Assert.True(Script.Run(OpenLeague));
        const string Team = "MartialArtsTeamPanel(Clone)/MainPanel/";
        long[] kept = CData.martialArts.m_saveListRoleID.ToArray();
        // The attack teams: the first holds the three heroes; the third moves to the second team,
        // its slot left empty, its name gone.
        Assert.True(Script.Run(new[] { "frames 35", "tap MartialArtsPanel(Clone)/PanelMain/RoleList/btnChange", "wait MartialArtsTeamPanel", "frames 5", "tap " + Team + "btnAttack" }));
        Assert.Contains("Team1/role3/LabelName: HuaTuo", Script.Show(Team));
        Assert.True(Script.Run(new[] { "tap " + Team + "Team1/role3", "tap " + Team + "Team2/btnJoin" }));
        Assert.Contains("Team2/role1/LabelName: HuaTuo", Script.Show(Team));
        Assert.DoesNotContain("Team1/role3/LabelName: HuaTuo", Script.Show(Team));
        // Closing sends the teams (1508); the server's yes (1509 act 0) keeps them.
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MartialArtsPanel" }));
        Assert.Contains("The teams are saved.", ShowWhen("TipPanel(Clone)", "saved"));
        Assert.Equal(0L, CData.martialArts.m_saveListRoleID[11]);
        Assert.Equal(kept[11], CData.martialArts.m_saveListRoleID[12]);
        // Put back as the user would: the second team emptied, the first refilled with the strongest three.
        Assert.True(Script.Run(new[] { "frames 35", "tap MartialArtsPanel(Clone)/PanelMain/RoleList/btnChange", "wait MartialArtsTeamPanel", "frames 5", "tap " + Team + "btnAttack",
            "tap " + Team + "Team2/role1", "tap " + Team + "Team1/btnRemove", "tap " + Team + "Team1/btnJoin",
            "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MartialArtsPanel", "frames 20" }));
        // (The first attack team, slots 9-11, is what it was; closing fills empty teams with heroes left
        // free, which the player has once the heroes' tests recruited one, and copies them to 0-8.)
        Assert.Equal(kept.Skip(9).Take(3), CData.martialArts.m_saveListRoleID.Skip(9).Take(3));
        BackToCity();
    }

    // Leaving's check in the eight-gate maze (a type 5 fight): leaving asks first with the game's
    // warning; once confirmed the fight is lost and the maze's road is as it was.
    [Fact]
    public void MazeFightIsLeftOnlyAfterTheWarning()
    {
        const string Maze = "BGMZActivePanel(Clone)/MainPanel/";
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnStory", "wait GameActivePanel", "frames 35",
            "tap GameActivePanel(Clone)/MainPanel/ScrollView/ActiveCell3010", "wait BGMZActivePanel" }));
        ShowWhen(Maze + "LabelProgress", "Progress:");
        int taken = CData.duplicate.lstBGMZDuplicateID.Count;
        Assert.True(Script.Run(new[] { "tap " + Maze + "BtnEnter", "wait BGMZChoosePanel", "tap BGMZChoosePanel(Clone)/MainPanel/Choose/btn_battle",
            "wait BattleRoleSelectPanel", "frames 5", "tap BattleRoleSelectPanel(Clone)/PanelMain/BtnOK", "wait FightHUDMainPanel" }));
        for (int i = 0; i < 150 && !CFightStage.singleton.isStart; i++)
            Script.Frames(1);
        Assert.True(Script.Run(new[] { "tap FightHUDMainPanel(Clone)/TopLeftContainer/Setting/Setting", "wait FightPausePanel",
            "tap FightPausePanel(Clone)/PanelMain/BtnLeave", "wait CommonConfirmPanel" }));
        Assert.Contains("content: Leaving now loses this gate's fight. Leave?", Script.Show("CommonConfirmPanel(Clone)"));
        Assert.True(CFightStage.singleton.isPause);
        Assert.True(Script.Run(new[] { "tap CommonConfirmPanel(Clone)/PanelMain/btnOK", "wait BGMZActivePanel" }));
        Assert.Equal("1", UnityEngine.StandIn.Host.LoadedSceneName);
        // The gate fought (on the road while fighting) is not taken.
        for (int i = 0; i < 150 && CData.duplicate.lstBGMZDuplicateID.Count != taken; i++)
            Script.Frames(1);
        Assert.Contains("Progress: " + taken + "/8", Script.Show(Maze + "LabelProgress"));
        BackToCity();
    }
}
