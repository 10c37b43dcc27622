// Guild-war jobs (jobs/11-guild-war.md), each from the shared logged-in city as a user runs it,
// answered by the game-server stand-in's guild war (stubs/GameServer/GuildWar.cs). Each test goes
// back to the city's normal view with its panels closed.
using Player;
using Xunit;

[Collection("City")]
public class GuildWarTests
{
    const string Hud = "MainHUDMainPanel(Clone)";
    static GameServer.Server World { get { return Player.Program.Server; } }
    const string Rank = "CorpBattleScoreRankPanel(Clone)/PanelMain/";
    const string Cell = "ScoreList/GameObject/0/0/";

    // The world view's ranking button; the resource war's guild and player pages, then the
    // guild war's castle holders (dict_corp_war.csv names, the server's castle list) and player scores.
    [Fact]
    public void SeeGuildWarAndResourceWarRankings()
    {
        Assert.True(Script.Tap(Hud + "/BottomRightContainer/BtnMain"));
        Assert.True(Script.Run(new[]
        {
            "tap " + Hud + "/TopRightContainer/World/btnBattleScoreRank",
            "wait CorpBattleScoreRankPanel",
            "frames 30",
        }));
        string res = Script.Show(Rank + "RankList/CorpResBossCorps");
        Assert.Contains("txtDayInfo: Resource war: guild scores", res);
        Assert.Contains("txtCorpName: [ffa800]Wei", res);
        Assert.Contains("txtScore: [ffa800]3200", res);
        Assert.True(Script.Tap(Rank + "ButtonList/CorpResBossButtons/BtnPlayerInfo"));
        Script.Frames(10);
        Assert.Contains("txtUserName: [ffa800]XuChu", Script.Show(Rank + "RankList/CorpResBossPlayer"));

        Assert.True(Script.Tap(Rank + "ButtonList/BtnCorpBattleTotal"));
        Script.Frames(10);
        Assert.Equal(3, CData.guildwar.GetCorpsCastleList().Count);
        string castles = Script.Show(Rank + "RankList/CorpBattleCorps");
        Assert.Contains("txtDayInfo: Castles and the guilds holding them", castles);
        Assert.Contains(Cell + "txtCityName: [ffa800]", castles);
        Assert.Contains("ScoreList/GameObject/2/0/txtCityName: ", castles);     // the list runs down: all three castles
        Assert.True(Script.Tap(Rank + "ButtonList/CorpBattleButtons/BtnPlayerInfo"));
        Script.Frames(10);
        string players = Script.Show(Rank + "RankList/CorpBattlePlayer");
        Assert.Contains("txtUserName: [ffa800]ZhangFei", players);
        Assert.Contains("txtKills: [ffa800]12", players);

        Assert.True(Script.Tap(Rank + "sprTitle/btnClose"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.True(Script.Tap(Hud + "/BottomRightContainer/BtnMainWorld"));
        Assert.Equal(CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_NORMAL, CSceneManager.singleton.GetHUDModelType());
    }

    const string BtnCorp = Hud + "/BottomRightContainer/MainMenuList/BtnCorp";
    const string Join = "CorpJoinPanel(Clone)/PanelMain";
    const string Gwp = "GuildWarPanel(Clone)";
    const string Return = "MainHUDMainTopPanel(Clone)/Container/btnReturn";

    static void Run(params string[] steps)
    {
        Assert.True(Script.Run(steps), string.Join(" | ", steps));
    }

    // Joins Wolves from the join panel, as GuildTests do (past the client's delay since the
    // player last left a guild).
    static void JoinAGuild()
    {
        Assert.Equal(0, CData.playerInfo.nCorpsID);
        System.Threading.Thread.Sleep(1100);
        Script.Frames(40);
        Run("tap " + BtnCorp, "wait CorpJoinPanel");
        for (int i = 0; i < 30 && Utils.GetServerTimeStamp() - CData.corps.nCorpQuitTime <= CConfig.Config.corpQuitDelayTime; i++)
            Script.Frames(30);
        Run("tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel");
        Script.Frames(20);
        Assert.Equal(7001, CData.playerInfo.nCorpsID);
    }

    // The guild's events page's guild-war entry opens the siege map.
    static void OpenSiegeMap()
    {
        Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnActive",
            "tap CorpMainPanel(Clone)/MainPanel/PageCorpGift/GiftButtonList/ScrollView/CorpBattle/btnGO",
            "wait GuildWarPanel");
        Script.Frames(20);
    }

    // Back from the siege map (if open) to the guild's panel, the member quits, back to the city.
    static void LeaveToCity()
    {
        if (CUIManager.singleton.IsUIPanelVisiableByID(6200))
            Run("tap " + Return);
        Script.Frames(10);
        if (CUIManager.singleton.IsUIPanelVisiableByID(6200))
            Run("tap " + Return);
        Run("wait CorpMainPanel", "tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnInfo",
            "tap CorpMainPanel(Clone)/MainPanel/PageCorpInfo/MemberList/btnQuit", "wait CommonConfirmPanel",
            "tap CommonConfirmPanel(Clone)/PanelMain/btnOK");
        Script.Frames(20);
        Assert.Equal(0, CData.playerInfo.nCorpsID);
        if (CUIManager.singleton.IsUIPanelVisiableByID(1557))
            Run("tap " + Join + "/btnClose");
        if (CUIManager.singleton.IsUIPanelVisiableByID(1533))
            Run("tap " + Return);
        Run("wait MainHUDMainPanel");
        Assert.Null(Script.Show(Gwp));
    }

    // A member opens the siege map from the guild's events; the castles of dict_corp_war.csv
    // are on it; a castle tapped shows its holder and the guilds at war on it (the server's castles).
    [Fact]
    public void AMemberSeesTheSiegeMapAndACastlesHolder()
    {
        JoinAGuild();
        OpenSiegeMap();
        string map = Script.Show(Gwp + "/TextureMap");
        Assert.Contains("1/LabelName: Luoyang", map);
        Assert.Contains("3/LabelName: Wancheng", map);
        Assert.True(Script.Tap(Gwp + "/TextureMap/1"));
        Script.Frames(10);
        string info = Script.Show(Gwp + "/TextureMap/PanelInfo");
        Assert.Contains("Info/CityInfo/LabelGuild: [ff3131]Wei", info);
        Assert.Contains("Info/CorpsInfo/LabelGuild_1: Shu", info);
        // A plain member declares no war.
        Assert.Contains("Info/LabelTip: Only the guild's leader or deputy declares war.", info);
        Run("tap " + Gwp + "/TextureMap/PanelInfo/BtnClose", "tap " + Gwp + "/TextureMap/3", "frames 10");
        Assert.Contains("Info/CityInfo/LabelLevel: Great city", Script.Show(Gwp + "/TextureMap/PanelInfo"));
        LeaveToCity();
    }

    // The siege map's rewards button; each city size's page lists the ranks' rewards
    // (award_config.csv types 91-93).
    [Fact]
    public void AMemberReadsTheSiegeRewardsOfEachCitySize()
    {
        JoinAGuild();
        OpenSiegeMap();
        const string Award = "GuildWarSubAwardPanel(Clone)";
        Run("tap " + Gwp + "/BtnAward", "wait GuildWarSubAwardPanel");
        Script.Frames(10);
        string big = Script.Show(Award);
        Assert.Contains("Content: Rewards for the guild's rank in the siege.", big);
        Assert.Contains("LabelRank: Big city rank 1", big);
        Assert.True(Script.Tap(Award + "/BtnSmallCity"));
        Script.Frames(10);
        Assert.Contains("LabelRank: Small city rank 2-5", Script.Show(Award));
        Run("tap " + Award + "/BtnClose");
        Script.Frames(5);
        Assert.Null(Script.Show(Award));
        LeaveToCity();
    }

    // Entering the battlefield refused: a member of a guild that holds no castle and has declared war on none is
    // told so at the battle button (the server's castle list: Wolves hold none).
    [Fact]
    public void AGuildWithoutACastleCannotEnterTheBattlefield()
    {
        JoinAGuild();
        OpenSiegeMap();
        Assert.Equal(0, CData.guildwar.nCorpCastleID);
        Run("tap " + Gwp + "/PanelBtn/BtnBattle");
        Assert.Contains("Your guild holds no castle and has declared war on none.", Script.Show("TipPanel(Clone)") ?? "");
        LeaveToCity();
    }

    // The leader of a guild he founds declares war on a small city (dict_corp_war.csv level 1)
    // from its info; the castle's info then shows the guild among those at war on it and the siege
    // map names it the guild's target, and its battle button waits for the siege to open.
    // Disbanding the guild ends its declaration.
    [Fact]
    public void ALeaderDeclaresWarOnACastle()
    {
        FoundAGuildAtWarOnLuoyang();
        Assert.Contains("LabelTargetCastle: Luoyang", Script.Show(Gwp));
        Run("tap " + Gwp + "/TextureMap/1", "frames 10");
        string info = Script.Show(Gwp + "/TextureMap/PanelInfo");
        Assert.Contains("LabelTip: Your guild has declared war on this castle.", info);
        Assert.Contains("LabelGuild_2: Eagles", info);
        // With a target the battle button waits for the siege to open
        // (dict_fix_activity.csv's window for it, 03:30-03:32, is not now: while open, the guild's
        // members could neither quit nor be managed); its battle panel stays closed.
        Run("tap " + Gwp + "/TextureMap/PanelInfo/BtnClose", "tap " + Gwp + "/PanelBtn/BtnBattle");
        Assert.Contains("The siege has not begun: come back when it opens.", Script.Show("TipPanel(Clone)") ?? "");
        Assert.Null(Script.Show(Gwp + "/PanelBattle"));
        Run("tap " + Return);
        DisbandToCity();
    }

    // The player founds Eagles and, its leader, declares war on Luoyang from the siege map;
    // the siege map stays open.
    static void FoundAGuildAtWarOnLuoyang()
    {
        FoundEagles();
        OpenSiegeMap();
        Run("tap " + Gwp + "/TextureMap/1", "frames 10", "tap " + Gwp + "/TextureMap/PanelInfo/Info/BtnChallenge",
            "wait CommonConfirmPanel", "tap CommonConfirmPanel(Clone)/PanelMain/btnOK", "frames 20");
        Assert.Equal(1, CData.guildwar.nCorpTargetCastleID);
    }

    // The player founds Eagles, past the client's delay since he last left a guild.
    static void FoundEagles()
    {
        Assert.Equal(0, CData.playerInfo.nCorpsID);
        System.Threading.Thread.Sleep(1100);
        Script.Frames(40);
        Run("tap " + BtnCorp, "wait CorpJoinPanel");
        for (int i = 0; i < 30 && Utils.GetServerTimeStamp() - CData.corps.nCorpQuitTime <= CConfig.Config.corpQuitDelayTime; i++)
            Script.Frames(30);
        Run("tap " + Join + "/CorpInfo/ActionButton/btnCreate", "wait CorpCreatePanel",
            "type CorpCreatePanel(Clone)/PanelMain/InputCorpName Eagles",
            "tap CorpCreatePanel(Clone)/PanelMain/btnCreate", "wait CorpMainPanel");
        Script.Frames(20);
    }

    // From the guild's panel the leader disbands the guild (its declaration lapses), back to the city.
    static void DisbandToCity()
    {
        Run("wait CorpMainPanel",
            "tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnInfo",
            "tap CorpMainPanel(Clone)/MainPanel/PageCorpInfo/CorpInfo/btnCorpManage", "wait CorpSubManagePanel",
            "tap CorpSubManagePanel(Clone)/PanelMain/Buttons/btnDelete",
            "tap CorpSubManagePanel(Clone)/PanelMain/SubPageList/PageDelete/btnDelete", "wait CommonConfirmPanel",
            "tap CommonConfirmPanel(Clone)/PanelMain/btnOK", "frames 20");
        Assert.Equal(0, CData.playerInfo.nCorpsID);
        if (CUIManager.singleton.IsUIPanelVisiableByID(1557))
            Run("tap " + Join + "/btnClose");
        if (CUIManager.singleton.IsUIPanelVisiableByID(1533))
            Run("tap " + Return);
        Run("wait MainHUDMainPanel");
        Assert.Null(Script.Show(Gwp));
        CData.guildwar.QueryAllCorpsCastleInfo();
        Script.Frames(10);
        Assert.Equal(0, CData.guildwar.nCorpTargetCastleID);
    }

    // While the siege is open (the server's clock moved into dict_fix_activity.csv's window
    // for the guild war, for this test only), the leader of a guild at war on Luoyang takes the
    // siege map's battle button: the battle panel names the castle; its battle button enters the
    // castle's battlefield (dict_corp_war.csv's map 4001, map.csv type 4), whose screen asks who
    // holds its towers (1067). The quit button goes back to the world.
    [Fact]
    public void ALeaderAtWarEntersTheBattlefieldWhileTheSiegeIsOpen()
    {
        FoundAGuildAtWarOnLuoyang();
        try
        {
            string battle = OpenTheSiegesBattlePanel();
            Assert.Contains("LabelBattleTitle: The siege of Luoyang", battle);
            Assert.Contains("LabelGuild: [ff3131]Wei", battle);
            Assert.Contains("LabelGuild_2: Eagles", battle);
            Assert.Contains("BtnBattle/Label: Attack the castle", battle);
            Run("tap " + Gwp + "/PanelBattle/BtnBattle", "wait GuildWarHUDMainPanel");
            Assert.Equal(4001, CData.social.GetCurrentMapID());
            Assert.Equal(1, CGlobalData.nGuildWarCastleID);
            for (int i = 0; i < 20 && CData.guildwar.GetTowerBriefInfo(0) == null; i++)
                Script.Frames(5);
            Assert.Equal(30001, CData.guildwar.GetTowerBriefInfo(0).n64CorpsID);
            Assert.Null(Script.Show("GuildWarSubNewbie(Clone)"));
            Run("tap GuildWarHUDMainPanel(Clone)/TopLeftContainer/BtnQuit", "wait MainHUDMainPanel");
            Assert.Equal(1000, CData.social.GetCurrentMapID());
        }
        finally
        {
            GameServer.GameSession.OpenSiege(false);
        }
        Script.Frames(10);
        Assert.False(CData.guildwar.CheckGuildWarActivityOpen());
        Assert.Null(Script.Show("GuildWarHUDMainPanel(Clone)"));
        Assert.Equal(CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_NORMAL, CSceneManager.singleton.GetHUDModelType());
        Run("tap " + BtnCorp);
        DisbandToCity();
    }

    // Entering the battlefield for a member who joins later: the siege is the guild's, not one account's. The player
    // founds Eagles, declares war on Luoyang and lets anyone join (the guild's settings); the second
    // account joins Eagles: its siege map names Luoyang the guild's target, and while the siege is
    // open his battle button opens Luoyang's battle panel, whose button enters its battlefield (the
    // guide, his first, closed). He quits Eagles; back as the first account, the player disbands it.
    [Fact]
    public void AMemberWhoJoinsLaterSeesHisGuildsSiegeAndEntersItsBattlefield()
    {
        const string Mgr = "CorpSubManagePanel(Clone)/PanelMain/";
        FoundAGuildAtWarOnLuoyang();
        long eagles = CData.playerInfo.nCorpsID;
        Run("tap " + Return, "wait CorpMainPanel", "tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnInfo",
            "tap CorpMainPanel(Clone)/MainPanel/PageCorpInfo/CorpInfo/btnCorpManage",
            "wait CorpSubManagePanel", "tap " + Mgr + "Buttons/btnOption", "tap " + Mgr + "SubPageList/PageCorpEdit/RadioButtonObject",
            "tap " + Mgr + "SubPageList/PageCorpEdit/btnChange", "frames 20", "tap " + Mgr + "btnClose", "tap " + Return, "wait MainHUDMainPanel");
        Assert.Equal((int)CommonDefine.CORPS_JOINT_AUTOMATIC, CData.corps.GetCorpInfoByID(eagles).nJointType);
        AccountTests.SignIn("second");
        try
        {
            Run("tap " + BtnCorp, "wait CorpJoinPanel");
            for (int i = 0; i < 30 && Utils.GetServerTimeStamp() - CData.corps.nCorpQuitTime <= CConfig.Config.corpQuitDelayTime; i++)
                Script.Frames(30);
            Run("type " + Join + "/CorpList/sprInput/KeyInput Eagles", "tap " + Join + "/CorpList/sprInput/btnSearch", "frames 20",
                "tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel", "frames 20");
            Assert.Equal(eagles, CData.playerInfo.nCorpsID);
            OpenSiegeMap();
            Assert.Contains("LabelTargetCastle: Luoyang", Script.Show(Gwp));
            string battle = OpenTheSiegesBattlePanel();
            Assert.Contains("LabelBattleTitle: The siege of Luoyang", battle);
            Assert.Contains("LabelGuild_2: Eagles", battle);
            Run("tap " + Gwp + "/PanelBattle/BtnBattle", "wait GuildWarHUDMainPanel", "frames 20");
            Assert.Equal(4001, CData.social.GetCurrentMapID());
            // his first battlefield since he signed in: the guild war's guide comes first (its opening
            // holds the panels' one-second gap, CheckTimeOpenPanel, that the quit keeps too)
            Run("tap GuildWarSubNewbie(Clone)/BtnClose", "frames 5", "tap GuildWarHUDMainPanel(Clone)/TopLeftContainer/BtnQuit", "wait MainHUDMainPanel");
        }
        finally
        {
            GameServer.GameSession.OpenSiege(false);
            GameServer.GameSession.GuildWarGuideSeen(false);    // the entry set his guide seen: unseen again, as he started
        }
        Script.Frames(10);
        Run("tap " + BtnCorp);
        LeaveToCity();
        AccountTests.SignIn("test");
        Assert.Equal(10001, CData.playerInfo.nAccountID);
        Run("tap " + BtnCorp);
        DisbandToCity();
    }

    // From the siege map: the server's clock moved into the siege's window, the battle button opens
    // the castle's battle panel; what it shows.
    static string OpenTheSiegesBattlePanel()
    {
        Assert.True(GameServer.GameSession.OpenSiege(true));
        for (int i = 0; i < 20 && !CData.guildwar.CheckGuildWarActivityOpen(); i++)
            Script.Frames(5);
        Run("tap " + Gwp + "/PanelBtn/BtnBattle", "frames 10");
        return Script.Show(Gwp + "/PanelBattle") ?? "";
    }

    const string Ghud = "GuildWarHUDMainPanel(Clone)";

    // The leader of Eagles, at war on Luoyang, enters its battlefield while the siege is open (the entry's
    // steps); the screen has asked who holds the towers. (Or, for the guide's tests, the player has not seen the
    // guild war's guide yet: the server's guide flag, for that test only.)
    static void EnterLuoyangBattlefield(bool guideUnseen = false)
    {
        FoundAGuildAtWarOnLuoyang();
        if (guideUnseen)
            Assert.True(GameServer.GameSession.GuildWarGuideSeen(false));
        Assert.True(GameServer.GameSession.OpenSiege(true));
        for (int i = 0; i < 20 && !CData.guildwar.CheckGuildWarActivityOpen(); i++)
            Script.Frames(5);
        Run("tap " + Gwp + "/PanelBtn/BtnBattle", "frames 10", "tap " + Gwp + "/PanelBattle/BtnBattle",
            "wait GuildWarHUDMainPanel", "frames 20");
        Assert.Equal(1, CGlobalData.nGuildWarCastleID);
    }

    // Back to the world by the battlefield's quit button, the siege closed, the guild disbanded.
    static void LeaveBattlefieldAndDisband()
    {
        Run("tap " + Ghud + "/TopLeftContainer/BtnQuit", "wait MainHUDMainPanel");
        GameServer.GameSession.OpenSiege(false);
        Script.Frames(10);
        Assert.Null(Script.Show(Ghud));
        Run("tap " + BtnCorp);
        DisbandToCity();
    }

    // The battlefield's info button lists the castle's seven towers by size, each with its
    // holder and the heroes on guard (1063 for each tower).
    [Fact]
    public void TheTowerOverviewShowsEachTowersHolderAndGuards()
    {
        EnterLuoyangBattlefield();
        const string Info = "GuildWarSubBattleInfoPanel(Clone)";
        Run("tap " + Ghud + "/BottomRightContainer/BtnInfo", "wait GuildWarSubBattleInfoPanel", "frames 10");
        string towers = Script.Show(Info + "/Content/Scroll View/Table");
        Assert.Contains("BigTower/LabelAward: 50 points every 60 s", towers);
        Assert.Contains("BigTower/InfoItem_1/LabelTower: [ffa800]Great hall[-]", towers);
        Assert.Contains("BigTower/InfoItem_1/LabelGuild: [ff3131]Wei", towers);
        Assert.Contains("BigTower/InfoItem_1/LabelGuard: Guards: 2", towers);
        Assert.Contains("MidTower/InfoItem_2/LabelTower: [aa65ff]Right keep[-]", towers);
        Assert.Contains("TinyTower/InfoItem_2/LabelGuard: Guards: 0", towers);
        Run("tap " + Info + "/BtnClose", "frames 5");
        Assert.Null(Script.Show(Info));
        LeaveBattlefieldAndDisband();
    }

    const string Bf = "GuildWarSubBattleFieldPanel(Clone)";

    // From the tower overview the player walks to a tower (its texture tapped); its screen opens when
    // he comes near (a second after the overview opened: the client opens one screen a second), and
    // asks for the tower's teams (1063).
    static void WalkToTower(string item, int tower)
    {
        Run("tap " + Ghud + "/BottomRightContainer/BtnInfo", "wait GuildWarSubBattleInfoPanel", "frames 40",
            "tap GuildWarSubBattleInfoPanel(Clone)/Content/Scroll View/Table/" + item + "/TextureTower");
        for (int i = 0; i < 60 && !(CUIManager.singleton.IsUIPanelVisiableByID(6212) && CGlobalData.nGuildWarTowerID == tower); i++)
            Script.Frames(10);
        Script.Frames(10);
        Assert.Equal(tower, CGlobalData.nGuildWarTowerID);
        Assert.Null(Script.Show("GuildWarSubBattleInfoPanel(Clone)"));
    }

    // The leader walks to the East gate, which no team guards, and stations a team of one of
    // his heroes on it (1054 his heroes' life, 1064 the team): the gate becomes his guild's, with his
    // team on it (1063 type 3).
    [Fact]
    public void ALeaderStationsATeamOnAnUnguardedTower()
    {
        EnterLuoyangBattlefield();
        WalkToTower("TinyTower/InfoItem_2", 1);
        Assert.Contains("LabelGuild: [ff3131]Wei", Script.Show(Bf));
        StationATeam();
        Assert.Null(Script.Show("BattleRoleSelectPanel(Clone)"));
        string tower = Script.Show(Bf);
        Assert.Contains("LabelGuild: [a2ff00]Eagles", tower);
        Assert.Contains("DefenderPage/LabelTeam: 1", tower);
        Assert.NotEqual(0, CData.guildwar.GetMyGuardByTowerID(1).arrRoleTypeID[0]);
        Run("tap " + Bf + "/BtnClose", "frames 5");
        LeaveBattlefieldAndDisband();
    }

    // On a tower's screen the player picks his first hero for a team and stations it.
    static void StationATeam()
    {
        Run("tap " + Bf + "/BtnSelectRole", "wait BattleRoleSelectPanel", "frames 5",
            "tap BattleRoleSelectPanel(Clone)/PanelMain/Scroll View/RoleItemCell(Clone)",
            "tap BattleRoleSelectPanel(Clone)/PanelMain/BtnOK", "frames 20");
    }

    // The player withdraws his team from the East gate on its defenders' page (1064 withdraw,
    // the team gone in 1063 type 3); with no team there the button tells him so.
    [Fact]
    public void APlayerWithdrawsHisTeamFromATower()
    {
        EnterLuoyangBattlefield();
        WalkToTower("TinyTower/InfoItem_2", 1);
        StationATeam();
        Run("tap " + Bf + "/DefenderPage/BtnRetreat", "frames 20");
        Assert.Null(CData.guildwar.GetMyGuardByTowerID(1));
        Assert.Contains("DefenderPage/LabelTeam: 0", Script.Show(Bf));
        Run("tap " + Bf + "/DefenderPage/BtnRetreat");
        Assert.Contains("You have no team on this tower.", Script.Show("TipPanel(Clone)") ?? "");
        Run("tap " + Bf + "/BtnClose", "frames 5");
        LeaveBattlefieldAndDisband();
    }

    // With a team on the East gate (his guild took it) and one attacking the North gate (Wei's),
    // the army button lists the player's teams (1063 type 2) once his heroes' life is known (1054 type
    // 3): the attack tab first, with the North gate's team; the defence tab, with the East gate's.
    [Fact]
    public void APlayerChecksHisArmy()
    {
        EnterLuoyangBattlefield();
        WalkToTower("TinyTower/InfoItem_2", 1);
        StationATeam();
        Run("tap " + Bf + "/BtnClose", "frames 5");
        WalkToTower("TinyTower/InfoItem_1", 0);
        StationATeam();
        Run("tap " + Bf + "/BtnClose", "frames 5");
        const string Army = "GuildWarSubArmyPanel(Clone)";
        Run("tap " + Ghud + "/BottomRightContainer/BtnArmy", "wait GuildWarSubArmyPanel", "frames 10");
        Assert.Contains("BtnAttack: sprite fy2", Script.Show(Army));
        string attack = Script.Show(Army + "/AttackContent") ?? "";
        Assert.Contains("WrapContent/0/0/LabelGuild: [a2ff00]Eagles", attack);
        Assert.Contains("WrapContent/0/0/RoleIcon_1/LabelName: ZhugeLiang", attack);
        Assert.DoesNotContain("WrapContent/1/", attack);
        Run("tap " + Army + "/BtnDefend", "frames 5");
        Assert.Contains("BtnDefend: sprite fy2", Script.Show(Army));
        string defend = Script.Show(Army + "/DefendContent") ?? "";
        Assert.Contains("WrapContent/0/0/RoleIcon_1/LabelName: GuanYu", defend);
        Assert.DoesNotContain("WrapContent/1/", defend);
        Assert.Null(UnityEngine.GameObject.Find(Army + "/AttackContent"));
        Run("tap " + Army + "/BtnClose", "frames 5");
        Assert.Null(Script.Show(Army));
        LeaveBattlefieldAndDisband();
    }

    // On the battlefield the siege's timer asks for the war's scores (1065); the screen's
    // scoreboard lists the leading guilds (the holder Wei, Shu) and the player's guild, third; its
    // button opens the full scoreboard, the guilds by score and the players by rank (1068). A minute
    // into the siege by the server's clock Wei's seven towers give their points (config.csv: 10 a
    // small, 20 a middle, 50 the big tower), and the board shows them.
    [Fact]
    public void TheBattlefieldShowsTheLiveScoreboard()
    {
        EnterLuoyangBattlefield();
        const string Board = Ghud + "/TopRightContainer/ScoreBoard";
        // (asked again config.csv's 2403 seconds after the last answer)
        for (int i = 0; i < 100 && !(Script.Show(Board) ?? "").Contains("LabelMyGuild/LabelRank: 3"); i++)
            Script.Frames(30);
        string board = Script.Show(Board);
        Assert.Contains("LabelGuild_1: [ff3131]Wei", board);
        Assert.Contains("LabelGuild_2: [ff3131]Shu", board);
        Assert.Contains("LabelMyGuild: [a2ff00]Eagles", board);
        Assert.Contains("LabelMyGuild/LabelScore: 0", board);
        Assert.Contains("LabelMyGuild/LabelRank: 3", board);
        const string Scores = "GuildWarSubScoreboardPanel(Clone)";
        Run("tap " + Board + "/BtnScoreboard", "wait GuildWarSubScoreboardPanel", "frames 10");
        string scores = Script.Show(Scores) ?? "";
        Assert.Contains("GuildList/Scroll View/WrapContent/0/0/LabelGuild: [ffa800]Wei", scores);
        Assert.Contains("GuildList/Scroll View/WrapContent/2/0/LabelGuild: [00a2ff]Eagles", scores);
        Assert.Contains("PlayerList/Scroll View/WrapContent/0/0/LabelName: [ffa800]ZhangFei", scores);
        Assert.Contains("PlayerList/Scroll View/WrapContent/1/0/LabelScore: 640", scores);
        Run("tap " + Scores + "/BtnClose", "frames 5");
        Assert.Null(Script.Show(Scores));
        const string WeiScore = "LabelGuild_1/LabelScore: ";
        string wei = board.Substring(board.IndexOf(WeiScore)).Split('\n')[0];
        Assert.True(GameServer.GameSession.OpenSiege(true, 58));
        string grown = WeiScore + (int.Parse(wei.Substring(WeiScore.Length)) + 4 * 10 + 2 * 20 + 50);
        CityFixture.Until(() => Script.Show(Board).Contains(grown));
        Assert.Contains(grown, Script.Show(Board));
        LeaveBattlefieldAndDisband();
    }

    const string Map = "GuildWarSubMapPanel(Clone)";

    // The leader opens the battlefield's map from the minimap, taps the Great hall (Wei's) and orders
    // his guild to attack it; the map stays open.
    static void OrderAnAttackOnTheGreatHall()
    {
        Run("tap " + Ghud + "/TopRightContainer/MiniMap", "wait GuildWarSubMapPanel", "frames 10",
            "tap " + Map + "/MapContent/6", "frames 5");
        string command = Script.Show(Map + "/Command");
        Assert.Contains("LabelTower: [ffa800]Great hall[-]", command);
        Assert.Contains("LabelGuild: [ff3131]Wei", command);
        Run("tap " + Map + "/Command/BtnMark");
        for (int i = 0; i < 20 && CData.guildwar.nAttackCommandTowerID != 6; i++)
            Script.Frames(5);
    }

    // The leader's order (1061 op 4) is the guild's when the towers' holders are asked again
    // (1067): the map marks the tower.
    [Fact]
    public void ALeaderOrdersAnAttackOnATower()
    {
        EnterLuoyangBattlefield();
        OrderAnAttackOnTheGreatHall();
        Assert.Equal(6, CData.guildwar.nAttackCommandTowerID);
        Assert.Contains("SpriteMark: sprite mark_atk", Script.Show(Map + "/MapContent/6"));
        Run("tap " + Map + "/BtnClose", "frames 5");
        LeaveBattlefieldAndDisband();
    }

    // After the leader's order the screen's attack order button shows; it opens the order,
    // which names the tower; the mask closes it.
    [Fact]
    public void APlayerReadsHisGuildsOrder()
    {
        EnterLuoyangBattlefield();
        OrderAnAttackOnTheGreatHall();
        Run("tap " + Map + "/BtnClose", "frames 5");
        const string Order = "GuildWarSubCommandPanel(Clone)";
        Run("tap " + Ghud + "/TopLeftContainer/Command/BtnCommandAtk", "wait GuildWarSubCommandPanel", "frames 5");
        Assert.Contains("LabelAtk: Your guild attacks the [ffa800]Great hall[-].", Script.Show(Order));
        Run("tap " + Order + "/Mask", "frames 5");
        Assert.Null(Script.Show(Order));
        LeaveBattlefieldAndDisband();
    }

    // The defend order: the leader's team takes the East gate and he orders his guild
    // to defend it from the map (1061 op 4, flag 2 on his guild's tower); the screen's defend order
    // button opens the order, which names the gate.
    [Fact]
    public void APlayerReadsHisGuildsDefendOrder()
    {
        EnterLuoyangBattlefield();
        WalkToTower("TinyTower/InfoItem_2", 1);
        StationATeam();
        Run("tap " + Bf + "/BtnClose", "frames 5",
            "tap " + Ghud + "/TopRightContainer/MiniMap", "wait GuildWarSubMapPanel", "frames 10",
            "tap " + Map + "/MapContent/1", "frames 5", "tap " + Map + "/Command/BtnMark");
        for (int i = 0; i < 20 && CData.guildwar.nDefendCommandTowerID != 1; i++)
            Script.Frames(5);
        Run("tap " + Map + "/BtnClose", "frames 5");
        const string Order = "GuildWarSubCommandPanel(Clone)";
        Run("tap " + Ghud + "/TopLeftContainer/Command/BtnCommandDef", "wait GuildWarSubCommandPanel", "frames 5");
        Assert.Contains("LabelDef: Your guild defends the [00a2ff]East gate[-].", Script.Show(Order));
        Run("tap " + Order + "/Mask", "frames 5");
        Assert.Null(Script.Show(Order));
        LeaveBattlefieldAndDisband();
    }

    // A team stationed on the unguarded East gate takes it from Wei; the battlefield is told
    // (1069): the screen's reports and the reports panel's pages (all, mine) show it.
    [Fact]
    public void APlayerReadsTheBattleReports()
    {
        EnterLuoyangBattlefield();
        WalkToTower("TinyTower/InfoItem_2", 1);
        StationATeam();
        Run("tap " + Bf + "/BtnClose", "frames 70");
        const string Took = "Your guild took the [00a2ff]East gate[-].";
        Assert.Contains(Took, Script.Show(Ghud + "/BottomLeftContainer/Report") ?? "");
        const string Reports = "CorpBattleReportPanel(Clone)";
        Run("tap " + Ghud + "/BottomLeftContainer/Report/Content/BtnReport", "wait CorpBattleReportPanel", "frames 5");
        Assert.Contains("took the [00a2ff]East gate[-].", Script.Show(Reports + "/ListScrollView"));
        Run("tap " + Reports + "/Spr_Btn/Btn_ FamilyBattlefield", "frames 5");
        Assert.Contains(Took, Script.Show(Reports + "/ListScrollView"));
        Run("tap " + Reports + "/Spr_Btn/btn_Colse", "frames 5");
        Assert.Null(Script.Show(Reports));
        LeaveBattlefieldAndDisband();
    }

    // The siege's window ends by the server's clock while the leader is on the battlefield:
    // the war's result comes (1066: Wei, with the most points, keeps Luoyang) and the screen's timer
    // opens it; its mask takes him back to the world.
    [Fact]
    public void APlayerSeesTheSiegesResult()
    {
        EnterLuoyangBattlefield();
        const string Over = "GuildWarSubBattleOverPanel(Clone)";
        Assert.True(GameServer.GameSession.OpenSiege(true, 118));
        CityFixture.Until(() => CUIManager.singleton.IsUIPanelVisiableByID(6205));
        string result = Script.Show(Over);
        Assert.Contains("LabelCastleTitle: Luoyang", result);
        Assert.Contains("LabelDesc: Wei kept Luoyang: the attack failed.", result);
        Assert.Contains("LabelGuildMaster: CaoPi", result);
        Assert.Contains("LabelGuildScore: " + World.GwCastles[1].Score, result);
        Run("frames 70", "tap " + Over + "/Mask", "wait MainHUDMainPanel", "frames 10");
        Assert.Null(Script.Show(Over));
        Assert.Null(Script.Show(Ghud));
        Assert.Equal(1000, CData.social.GetCurrentMapID());
        GameServer.GameSession.OpenSiege(false);
        Run("tap " + BtnCorp);
        DisbandToCity();
    }

    // The leader walks to the North gate, which XuChu (Wei) guards, stations a team there (one
    // of its attackers) and attacks (1061 op 2): both teams are under attack (1063 type 3); attacking
    // again, or withdrawing the fighting team (1064 refusal 3), is refused; the fight ends by itself.
    // XuChu's team, put out by a won fight, is given back for the other tests.
    [Fact]
    public void APlayerAttacksATowersGuard()
    {
        GameServer.GwCastle luoyang = World.GwCastles[1];
        GameServer.GwGuard xuChu = luoyang.Guards.Find(g => g.Tower == 0);
        int[] types = xuChu.Types;
        EnterLuoyangBattlefield();
        WalkToTower("TinyTower/InfoItem_1", 0);
        StationATeam();
        Assert.Contains("AttackerPage/LabelTeam: 1", Script.Show(Bf));
        Run("tap " + Bf + "/BtnAttack", "frames 20");
        Assert.Equal(1, CData.guildwar.GetMyGuardByTowerID(0).nStats);
        Assert.Equal(1, CData.guildwar.GetGuildWarTowerGuardData(0, 0).nStats);
        Run("tap " + Bf + "/BtnAttack");
        Assert.Contains("Your team is already fighting.", Script.Show("TipPanel(Clone)") ?? "");
        Run("tap " + Bf + "/AttackerPage/BtnRetreat", "frames 20");
        Assert.Contains("Your team is fighting and cannot withdraw.", Script.Show("TipPanel(Clone)") ?? "");
        // The server's clock ends the fight: the losing team leaves, the winner's guild holds the gate.
        CityFixture.Until(() => CData.guildwar.GetMyGuardByTowerID(0) == null || CData.guildwar.GetMyGuardByTowerID(0).nStats == 0);
        CGuildWarSubTowerGuardData mine = CData.guildwar.GetMyGuardByTowerID(0);
        Assert.True(mine == null || mine.nStats == 0);
        // The gate's new holder comes in the server's next message, which may land frames after the teams'.
        CityFixture.Until(() => CData.guildwar.GetTowerBriefInfo(0).n64CorpsID == (mine == null ? 30001 : CData.playerInfo.nCorpsID));
        Assert.Equal(mine == null ? 30001 : CData.playerInfo.nCorpsID, CData.guildwar.GetTowerBriefInfo(0).n64CorpsID);
        Run("tap " + Bf + "/BtnClose", "frames 5");
        LeaveBattlefieldAndDisband();
        lock (World)
        {
            xuChu.Types = types;
            if (!luoyang.Guards.Contains(xuChu))
                luoyang.Guards.Insert(0, xuChu);
        }
    }

    // A player who has not seen the guild war's guide gets it on entering the battlefield; its
    // close button closes it (the client keeps it seen).
    [Fact]
    public void AFirstTimerSeesTheGuildWarGuide()
    {
        const string Guide = "GuildWarSubNewbie(Clone)";
        try
        {
            EnterLuoyangBattlefield(true);
            Assert.NotNull(Script.Show(Guide));
            Run("tap " + Guide + "/BtnClose", "frames 5");
            Assert.Null(Script.Show(Guide));
            Assert.True(CNewbieGuideManager.singleton.IsNewbieGuideGuildWar());
        }
        finally
        {
            GameServer.GameSession.GuildWarGuideSeen(true);
        }
        LeaveBattlefieldAndDisband();
    }

    // The guide for the stand-in's "second", who starts without the guide's flag: the guide shows on his
    // first entry to the battlefield and, closed, not on his next after logging in again (the server
    // holds it seen since his entry); his flag unset again, then back as the first account.
    [Fact]
    public void TheSecondAccountSeesTheGuildWarGuideOnce()
    {
        const string Guide = "GuildWarSubNewbie(Clone)";
        AccountTests.SignIn("second");
        EnterLuoyangBattlefield();
        Assert.NotNull(Script.Show(Guide));
        Run("tap " + Guide + "/BtnClose", "frames 5", "tap " + Ghud + "/TopLeftContainer/BtnQuit", "wait MainHUDMainPanel");
        AccountTests.SignIn("second");
        Run("tap " + BtnCorp, "wait CorpMainPanel", "frames 30");
        OpenSiegeMap();
        Run("tap " + Gwp + "/PanelBtn/BtnBattle", "frames 10", "tap " + Gwp + "/PanelBattle/BtnBattle",
            "wait GuildWarHUDMainPanel", "frames 20");
        Assert.Null(Script.Show(Guide));
        Assert.True(GameServer.GameSession.GuildWarGuideSeen(false));
        LeaveBattlefieldAndDisband();
        AccountTests.SignIn("test");
        Assert.Equal(10001, CData.playerInfo.nAccountID);
    }

    const string Gift = "CorpMainPanel(Clone)/MainPanel/PageCorpGift/GiftButtonList/ScrollView/";

    // The siege map's checks: at level 20 (the guild war opens at 28, fun_open.csv) the guild's events page
    // tells when the guild war opens and shows no button to the siege map; at 15 (the guild's events
    // open at 18) the events tab tells when it opens. The level is put back (its windows closed).
    [Fact]
    public void TheSiegeMapWaitsForThePlayersLevel()
    {
        try
        {
            World.SetLevel(20);
            for (int i = 0; i < 20 && CData.playerInfo.IsFunOpen(4024); i++)
                Script.Frames(5);
            JoinAGuild();
            Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnActive", "frames 10");
            Assert.Contains("txtFunOpen: Opens at level 28.", Script.Show(Gift + "CorpBattle"));
            Assert.Null(UnityEngine.GameObject.Find(Gift + "CorpBattle/btnGO"));
            World.SetLevel(15);
            for (int i = 0; i < 20 && CData.playerInfo.IsFunOpen(5004); i++)
                Script.Frames(5);
            Run("tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnInfo", "tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnActive");
            Assert.Equal("Guild boss opens at level 18.", TipPanel.s_strTipPanelTip);
            LeaveToCity();
        }
        finally
        {
            World.SetLevel(30);
        }
        CityFixture.LevelWindowsClosed(30, 4024);
    }

    // The declaration's check: while the siege runs no war is declared: the leader of a guild with no target
    // finds Luoyang's declare button grey, and a tap tells him the siege has begun.
    [Fact]
    public void NoWarIsDeclaredWhileTheSiegeRuns()
    {
        FoundEagles();
        OpenSiegeMap();
        try
        {
            Assert.True(GameServer.GameSession.OpenSiege(true));
            for (int i = 0; i < 20 && !CData.guildwar.CheckGuildWarActivityOpen(); i++)
                Script.Frames(5);
            Run("tap " + Gwp + "/TextureMap/1", "frames 10");
            Assert.True(UnityEngine.GameObject.Find(Gwp + "/TextureMap/PanelInfo/Info/BtnChallenge").GetComponent<ExButton>().isGrayModel);
            Run("tap " + Gwp + "/TextureMap/PanelInfo/Info/BtnChallenge");
            Assert.Equal("The siege has begun: this waits until it ends.", TipPanel.s_strTipPanelTip);
            Assert.Null(Script.Show("CommonConfirmPanel(Clone)"));
        }
        finally
        {
            GameServer.GameSession.OpenSiege(false);
        }
        Script.Frames(10);
        Assert.Equal(0, CData.guildwar.nCorpTargetCastleID);
        Run("tap " + Gwp + "/TextureMap/PanelInfo/BtnClose", "tap " + Return);
        DisbandToCity();
    }

    // Wolves (the server's state for the test: holding castle `held`, at war on Luoyang) take the
    // player in; the siege opens and the member opens the siege map.
    static void JoinWolvesAtWar(int held)
    {
        World.GuildAtWar(7001, held, 1);
        JoinAGuild();
        OpenSiegeMap();
        Assert.True(GameServer.GameSession.OpenSiege(true));
        for (int i = 0; i < 20 && !CData.guildwar.CheckGuildWarActivityOpen(); i++)
            Script.Frames(5);
    }

    // The siege closes, Wolves' war ends, the member leaves them (LeaveToCity).
    static void LeaveWolvesAtWar()
    {
        GameServer.GameSession.OpenSiege(false);
        World.GuildAtWar(7001, 0, 0);
        Script.Frames(10);
        LeaveToCity();
    }

    // Entering the battlefield from a castle's info, and the battle panel's two sides: a member of Wolves, which hold
    // Xuchang and are at war on Luoyang, takes Xuchang's join button while the siege is open: the
    // battle panel defends Xuchang; its attack tab turns it to Luoyang, its defend tab back.
    [Fact]
    public void AMemberChoosesHisSideOfTheSiege()
    {
        JoinWolvesAtWar(2);
        Run("tap " + Gwp + "/TextureMap/2", "frames 10", "tap " + Gwp + "/TextureMap/PanelInfo/Info/BtnJoin", "frames 10");
        const string Battle = Gwp + "/PanelBattle";
        string defend = Script.Show(Battle) ?? "";
        Assert.Contains("LabelBattleTitle: The siege of Xuchang", defend);
        Assert.Contains("LabelGuild: [a2ff00]Wolves", defend);
        Assert.Contains("BtnBattle/Label: Defend the castle", defend);
        Run("tap " + Battle + "/BtnAttack", "frames 10");
        string attack = Script.Show(Battle);
        Assert.Contains("LabelBattleTitle: The siege of Luoyang", attack);
        Assert.Contains("LabelGuild: [ff3131]Wei", attack);
        Assert.Contains("BtnBattle/Label: Attack the castle", attack);
        Run("tap " + Battle + "/BtnDefend", "frames 10");
        Assert.Contains("LabelBattleTitle: The siege of Xuchang", Script.Show(Battle));
        Run("tap " + Battle + "/BtnClose", "frames 5");
        Assert.Null(Script.Show(Battle));
        LeaveWolvesAtWar();
    }

    // The battlefield entry's check of teams elsewhere: a member of Wolves (holding Xuchang, at war on Luoyang)
    // enters Luoyang's battlefield from the battle panel's attack tab and stations a team on the East
    // gate; back on the siege map (his teams asked for: 1063 type 2), Xuchang's defence is refused.
    [Fact]
    public void AMemberWithATeamInOneBattleCannotEnterAnother()
    {
        JoinWolvesAtWar(2);
        Run("tap " + Gwp + "/TextureMap/2", "frames 10", "tap " + Gwp + "/TextureMap/PanelInfo/Info/BtnJoin", "frames 10",
            "tap " + Gwp + "/PanelBattle/BtnAttack", "frames 5", "tap " + Gwp + "/PanelBattle/BtnBattle",
            "wait GuildWarHUDMainPanel", "frames 20");
        Assert.Equal(1, CGlobalData.nGuildWarCastleID);
        WalkToTower("TinyTower/InfoItem_2", 1);
        StationATeam();
        Assert.NotNull(CData.guildwar.GetMyGuardByTowerID(1));
        Run("tap " + Bf + "/BtnClose", "frames 5", "tap " + Ghud + "/TopLeftContainer/BtnQuit", "wait MainHUDMainPanel",
            "frames 10", "tap " + BtnCorp, "wait CorpMainPanel", "frames 40");
        OpenSiegeMap();
        Run("tap " + Gwp + "/TextureMap/2", "frames 10", "tap " + Gwp + "/TextureMap/PanelInfo/Info/BtnJoin", "frames 10",
            "tap " + Gwp + "/PanelBattle/BtnBattle", "frames 10");
        Assert.Equal("Your teams stand in another castle's battle.", TipPanel.s_strTipPanelTip);
        Assert.Equal(1000, CData.social.GetCurrentMapID());
        Run("tap " + Gwp + "/PanelBattle/BtnClose", "frames 5");
        LeaveWolvesAtWar();
    }

    // The attack order's check, and its go button: on Luoyang's battlefield a plain member of Wolves (at war on
    // it) cannot order an attack on the Great hall (the order popup says who can); its go button
    // walks him to the tower, whose screen opens.
    [Fact]
    public void AMemberCannotOrderButGoesToATower()
    {
        JoinWolvesAtWar(0);
        Run("tap " + Gwp + "/PanelBtn/BtnBattle", "frames 10", "tap " + Gwp + "/PanelBattle/BtnBattle",
            "wait GuildWarHUDMainPanel", "frames 20",
            "tap " + Ghud + "/TopRightContainer/MiniMap", "wait GuildWarSubMapPanel", "frames 10",
            "tap " + Map + "/MapContent/6", "frames 5", "tap " + Map + "/Command/BtnMark");
        Assert.Equal("Only the guild's leader or deputy gives orders.", TipPanel.s_strTipPanelTip);
        Assert.Equal(-1, CData.guildwar.nAttackCommandTowerID);
        Run("tap " + Map + "/MapContent/6", "frames 5", "tap " + Map + "/Command/BtnGo");
        for (int i = 0; i < 60 && !CUIManager.singleton.IsUIPanelVisiableByID(6212); i++)
            Script.Frames(10);
        Script.Frames(10);
        Assert.Equal(6, CGlobalData.nGuildWarTowerID);
        Assert.Contains("LabelGuild: [ff3131]Wei", Script.Show(Bf));
        Assert.Null(Script.Show(Map));
        Run("tap " + Bf + "/BtnClose", "frames 5",
            "tap " + Ghud + "/TopLeftContainer/BtnQuit", "wait MainHUDMainPanel", "frames 10", "tap " + BtnCorp);
        LeaveWolvesAtWar();
    }

    // Stationing's checks: Wei's teams take the South gate's two places: the leader's select button
    // says so and opens no picker; on the East gate the picker's OK with no hero asks for one.
    [Fact]
    public void NoTeamIsStationedOnAFullTowerOrWithoutAHero()
    {
        EnterLuoyangBattlefield();
        WalkToTower("TinyTower/InfoItem_3", 2);
        Run("tap " + Bf + "/BtnSelectRole", "frames 5");
        Assert.Equal("This tower has no free place for a team.", TipPanel.s_strTipPanelTip);
        Assert.Null(Script.Show("BattleRoleSelectPanel(Clone)"));
        Run("tap " + Bf + "/BtnClose", "frames 5");
        WalkToTower("TinyTower/InfoItem_2", 1);
        Run("tap " + Bf + "/BtnSelectRole", "wait BattleRoleSelectPanel", "frames 5",
            "tap BattleRoleSelectPanel(Clone)/PanelMain/BtnOK");
        Assert.Equal("Put at least one hero in the line-up.", TipPanel.s_strTipPanelTip);
        Assert.Null(CData.guildwar.GetMyGuardByTowerID(1));
        Run("tap BattleRoleSelectPanel(Clone)/PanelMain/BtnClose", "frames 5");
        Assert.Null(Script.Show("BattleRoleSelectPanel(Clone)"));
        Run("tap " + Bf + "/BtnClose", "frames 5");
        LeaveBattlefieldAndDisband();
    }
}
