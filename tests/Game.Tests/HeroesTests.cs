// The heroes' jobs (shared/jobs/04-heroes.md), each from the city as a user runs it: the hero list
// (HUD role button), the stage line-up, a hero's screen (power and stats), level, rank and star up,
// recruiting from fragments; against the GameServer stand-in's three starting heroes.
using Player;
using Xunit;

[Collection("City")]
public class HeroesTests
{
    const string H = "MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/";
    const string RL = "RoleListPanel(Clone)/";
    const string Cards = RL + "Anchor-Center/GameObject/RoleScrollView/GameObject/";
    const string Faces = RL + "Anchor-Botton/GameObject/";
    const string RGL = "RoleGrowUpMainPanel(Clone)/Anchor-Left/GameObject/";
    const string RGR = "RoleGrowUpMainPanel(Clone)/Anchor-Right/GameObject/";
    const string Return = "MainHUDMainTopPanel(Clone)/Container/btnReturn";

    static void OpenHeroList()
    {
        Assert.True(Script.Run(new[] { "tap " + H + "BtnRole", "wait RoleListPanel", "frames 3" }));
    }

    static void BackToCity()
    {
        Assert.True(Script.Run(new[] { "tap " + Return, "wait MainHUDMainPanel", "frames 3" }));
    }

    // From a hero's screen: back to the list, then to the city.
    static void BackFromHero()
    {
        Assert.True(Script.Run(new[] { "tap " + Return, "wait RoleListPanel", "frames 3" }));
        BackToCity();
    }

    // The card showing a hero's name, by the list's order.
    static string CardOf(string name)
    {
        for (int i = 0; i < 6; i++)
        {
            string text = Script.Show(Cards + i + "/0/RoleName/txtRoleName");
            if (text != null && text.Contains(name))
                return Cards + i + "/0";
        }
        return null;
    }

    [Fact]
    public void HeroListShowsTheThreeStartingHeroesInTheLineUp()
    {
        OpenHeroList();
        string faces = Script.Show(Faces);
        Assert.Contains("HudRoleFace1/LabelName: GuanYu", faces);
        Assert.Contains("HudRoleFace2/LabelName: ZhugeLiang", faces);
        Assert.Contains("HudRoleFace3/LabelName: HuaTuo", faces);
        // unowned heroes show their fragment bar
        Assert.Contains("5/20", Script.Show(CardOf("SimaYi")));
        BackToCity();
    }

    [Fact]
    public void LineUpChangeIsKeptByTheServer()
    {
        OpenHeroList();
        Assert.True(Script.Tap(Faces + "HudRoleFace3"));
        BackToCity();
        OpenHeroList();
        Assert.DoesNotContain("HudRoleFace3/LabelName", Script.Show(Faces));
        Assert.True(Script.Tap(CardOf("HuaTuo") + "/RoleName/btnBattle"));
        BackToCity();
        OpenHeroList();
        Assert.Contains("HudRoleFace3/LabelName: HuaTuo", Script.Show(Faces));
        BackToCity();
    }

    [Fact]
    public void LeavingWithAnEmptyLineUpIsRefused()
    {
        OpenHeroList();
        Script.Tap(Faces + "HudRoleFace1");
        Script.Tap(Faces + "HudRoleFace2");
        Script.Tap(Faces + "HudRoleFace3");
        Assert.True(Script.Tap(Return));
        Assert.True(Script.Run(new[] { "frames 3" }));
        Assert.NotNull(Script.Show(RL));
        Assert.Equal("Put at least one hero in the line-up.", TipPanel.s_strTipPanelTip);
        // a hero's screen does not open either, with the same tip
        TipPanel.s_strTipPanelTip = string.Empty;
        Assert.True(Script.Run(new[] { "tap " + CardOf("GuanYu"), "frames 5" }));
        Assert.Null(UnityEngine.GameObject.Find("RoleGrowUpMainPanel(Clone)"));
        Assert.Equal("Put at least one hero in the line-up.", TipPanel.s_strTipPanelTip);
        foreach (string name in new[] { "GuanYu", "ZhugeLiang", "HuaTuo" })
            Assert.True(Script.Tap(CardOf(name) + "/RoleName/btnBattle"));
        BackToCity();
        OpenHeroList();
        Assert.Contains("HudRoleFace1/LabelName: GuanYu", Script.Show(Faces));
        BackToCity();
    }

    [Fact]
    public void HeroScreenShowsPowerAndStats()
    {
        OpenHeroList();
        Assert.True(Script.Tap(CardOf("GuanYu")));
        Assert.True(Script.Run(new[] { "wait RoleGrowUpMainPanel", "frames 5" }));
        Assert.Contains("GuanYu", Script.Show(RGL + "RoleBaseInfo/txtRoleName"));
        Assert.NotEmpty(Script.Show(RGR + "RoleForceInfo/txtRoleForce"));
        Assert.Contains("txtValue:", Script.Show(RGR + "RoleDetailInfoPanel/Scroll View/RoleBaseInfo/txtAttribLife"));
        // the next hero of the line-up: his power and stats are asked for anew
        Assert.True(Script.Run(new[] { "tap " + RGL + "RoleBaseInfo/btnNextRole", "frames 10" }));
        Assert.Contains("ZhugeLiang", Script.Show(RGL + "RoleBaseInfo/txtRoleName"));
        BackFromHero();
    }

    static void OpenHero(string name)
    {
        OpenHeroList();
        Assert.True(Script.Tap(CardOf(name)));
        Assert.True(Script.Run(new[] { "wait RoleGrowUpMainPanel", "frames 5" }));
    }

    // Short of the rank's 1000 coins (spent elsewhere, then given back) the rank-up opens the coins'
    // buy panel, nothing sent; with them it shows the success panel and the next rank's cost.
    [Fact]
    public void RankUpShowsTheSuccessPanelAndTheNextRanksCost()
    {
        OpenHero("GuanYu");
        if (Script.Find(RGL + "MainMenu/btnAttrib/goEffect") == null)  // not the page shown (its tab is then off)
            Assert.True(Script.Tap(RGL + "MainMenu/btnAttrib"));
        int coins = CData.playerInfo.nMoney, rank = CData.role.GetRoleByID(20001).nRank;
        Assert.True(GameServer.GameSession.ChangeCoinsElsewhere(999 - coins));
        try
        {
            for (int i = 0; i < 40 && CData.playerInfo.nMoney != 999; i++)
                Script.Frames(5);
            Assert.True(Script.Run(new[] { "tap " + RGR + "RoleUpgradeRankPanel/btnUpgrade", "wait MidasPanel",
                "tap MidasPanel(Clone)/MainPanel/btnClose", "frames 5" }));
            Assert.Equal(rank, CData.role.GetRoleByID(20001).nRank);
            Assert.Equal(999, CData.playerInfo.nMoney);
        }
        finally
        {
            Assert.True(GameServer.GameSession.ChangeCoinsElsewhere(coins - 999));
        }
        for (int i = 0; i < 40 && CData.playerInfo.nMoney != coins; i++)
            Script.Frames(5);
        Assert.True(Script.Run(new[]
        {
            "tap " + RGR + "RoleUpgradeRankPanel/btnUpgrade",
            "wait RoleUpgradeRankSuccessPanel",
            "frames 35",   // the mask closes the panel only after a second
        }));
        Assert.Contains("RoleIconRight: sprite bgFace10", Script.Show("RoleUpgradeRankSuccessPanel(Clone)"));
        Assert.True(Script.Run(new[] { "tap RoleUpgradeRankSuccessPanel(Clone)/BGPanel/sprMask", "frames 5" }));
        Assert.Contains("txtCost: 2000", Script.Show(RGR + "RoleUpgradeRankPanel/ActiveInfo/Materals"));
        BackFromHero();
    }

    [Fact]
    public void RankUpBelowTheLevelLimitIsRefusedWithATip()
    {
        OpenHero("HuaTuo");
        Assert.True(Script.Tap(RGR + "RoleUpgradeRankPanel/btnUpgrade"));
        Assert.True(Script.Run(new[] { "frames 3" }));
        Assert.Contains("level is too low", Script.Show("TipPanel(Clone)"));
        Assert.Contains("txtCost: 1000", Script.Show(RGR + "RoleUpgradeRankPanel/ActiveInfo/Materals"));
        BackFromHero();
    }

    [Fact]
    public void RecruitFromFragmentsShowsTheNewHeroOwned()
    {
        OpenHeroList();
        string card = CardOf("ZhaoYun");
        Assert.Contains("[747474]ZhaoYun", Script.Show(card));
        Assert.True(Script.Tap(card));
        Assert.True(Script.Run(new[] { "frames 10" }));
        Assert.Contains("ZhaoYun", Script.Show(RL + "RoleActivePanel/ActiveInfo/RoleBaseInfo/txtRoleName"));
        Assert.Contains("[e7e7e7]ZhaoYun", Script.Show(CardOf("ZhaoYun")));
        Assert.True(Script.Run(new[] { "tap " + RL + "RoleActivePanel/sprBackground", "frames 3" }));
        BackToCity();
    }

    [Fact]
    public void TooFewFragmentsPreviewTheHeroInstead()
    {
        OpenHeroList();
        string card = CardOf("SimaYi");
        Assert.Contains("5/20", Script.Show(card));
        Assert.True(Script.Tap(card));
        Assert.True(Script.Run(new[] { "wait RoleViewPanel", "frames 3" }));
        Assert.Contains("SimaYi", Script.Show("RoleViewPanel(Clone)/Anchor-Bottom/GameObject/txtRoleName"));
        BackFromHero();
    }

    const string Force = RGR + "RoleForceInfo/txtRoleForce";

    // The rebirth screen lists what comes back (80% of the EXP as potions); the award panel shows
    // the same, and the bag holds it.
    [Fact]
    public void RebirthTakesTheHeroBackToLevelOne()
    {
        OpenHero("ZhugeLiang");
        Assert.True(Script.Run(new[] { "tap " + RGR + "RoleForceInfo/btnGuiZhen", "wait GuiZhenPanel", "frames 3" }));
        string[] promised = Awards(Script.Show("GuiZhenPanel(Clone)/PanelMain/Center/Scroll View"));
        Assert.Contains("EXP Potion[-]", string.Join(",", promised));
        int potions = CData.item.GetAmountByTypeID(141102L) + CData.item.GetAmountByTypeID(141103L);
        Assert.True(Script.Run(new[]
        {
            "tap GuiZhenPanel(Clone)/PanelMain/Center/BtnOK",
            "wait CommonConfirmPanel",
            "tap CommonConfirmPanel(Clone)/PanelMain/btnOK",
            "wait CommonAwardPanel",
            "frames 40",
        }));
        Assert.Equal(promised, Awards(Script.Show("CommonAwardPanel(Clone)")));
        Assert.True(CData.item.GetAmountByTypeID(141102L) + CData.item.GetAmountByTypeID(141103L) > potions);
        Assert.True(Script.Run(new[] { "tap CommonAwardPanel(Clone)/MaskPanel/sprMask", "frames 5" }));
        // force = 500 a star + 20 a level (+ 100 a rank step): level 1 at star 1
        Assert.EndsWith(": 520", Script.Show(Force));
        BackFromHero();
    }

    // The (amount, name) pairs a list of awards shows, sorted.
    static string[] Awards(string shown)
    {
        var pairs = new System.Collections.Generic.List<string>();
        string amount = null;
        foreach (string line in shown.Split('\n'))
        {
            if (line.Contains("NumLabel: "))
                amount = line.Substring(line.IndexOf("NumLabel: ") + 10);
            else if (line.Contains("NameLabel: "))
                pairs.Add(amount + " " + line.Substring(line.IndexOf("NameLabel: ") + 11));
        }
        pairs.Sort();
        return pairs.ToArray();
    }

    // The bag's Rebirth Scroll opens the rebirth's hero picker: the heroes with something to give
    // back (HuaTuo, at level 1, only once won fights gave him EXP); the one picked shows on the
    // rebirth screen, whose choose button opens the picker again (left unused).
    [Fact]
    public void TheRebirthScrollPicksTheHeroFromTheBag()
    {
        const string Bag = "BagPanel(Clone)/Center/GameObject/ScrollView/GameObject";
        Assert.True(Script.Run(new[] { "tap " + H + "BtnBag", "wait BagPanel", "frames 3" }));
        string line = System.Array.Find(Script.Show(Bag).Split('\n'), l => l.EndsWith("/Item/txtName: Rebirth Scroll[-]"));
        Assert.True(Script.Run(new[]
        {
            "tap " + Bag + "/" + line.Substring(0, line.IndexOf("/Item/txtName")) + "/Item",
            "wait ItemTipsPanel", "tap ItemTipsPanel(Clone)/bgMask", "frames 2",
            "tap BagPanel(Clone)/Right/UseButton", "wait BattleRoleSelectPanel", "frames 5",
        }));
        string heroes = Script.Show(Select + "Scroll View");
        Assert.Contains("txtRoleName: GuanYu", heroes);
        CRoleUnitData huaTuo = CData.role.GetRoleByID(20003);
        Assert.Equal(huaTuo.nLevel > 1 || huaTuo.nExp > 0, heroes.Contains("HuaTuo"));
        Assert.True(Script.Run(new[] { "tap " + Select + "Scroll View/RoleItemCell(Clone)", "frames 3", "tap " + Select + "BtnOK", "wait GuiZhenPanel", "frames 5" }));
        Assert.Contains("RoleFace1/LabelLevel: Lv.12", Script.Show("GuiZhenPanel(Clone)/PanelMain/Left"));
        Assert.True(Script.Run(new[] { "tap GuiZhenPanel(Clone)/PanelMain/Left/buttonChoose", "wait BattleRoleSelectPanel", "frames 5" }));
        Assert.True(Script.Run(new[] { "tap " + Select + "BtnClose", "frames 5" }));
        Assert.Null(Script.Show("BattleRoleSelectPanel(Clone)"));
        Assert.True(Script.Run(new[] { "tap GuiZhenPanel(Clone)/PanelMain/BtnClose", "frames 5" }));
        Assert.Null(Script.Show("GuiZhenPanel(Clone)"));
        Assert.Equal(12, CData.role.GetRoleByID(20001).nLevel);
        BackToCity();
    }

    [Fact]
    public void RebirthAtLevelOneIsRefusedWithATip()
    {
        OpenHero("HuaTuo");
        Assert.True(Script.Tap(RGR + "RoleForceInfo/btnGuiZhen"));
        Assert.True(Script.Run(new[] { "frames 3" }));
        Assert.Contains("above level 1", Script.Show("TipPanel(Clone)"));
        BackFromHero();
    }

    const string StarPage = RGR + "RoleUpgradeStarPanel/";

    [Fact]
    public void StarUpWithFragmentsShowsTheSuccessPanelAndTheNextStarsCost()
    {
        // GuanYu taken out of the line-up's first slot: the other two stay in theirs
        OpenHeroList();
        Assert.True(Script.Tap(Faces + "HudRoleFace1"));
        Assert.True(Script.Tap(CardOf("GuanYu")));
        Assert.True(Script.Run(new[] { "wait RoleGrowUpMainPanel", "frames 5" }));
        Assert.True(Script.Run(new[] { "tap " + RGL + "MainMenu/btnUpgradeStar", "frames 3" }));
        Assert.Contains("SoulBar/txtValue: 30/10", Script.Show(StarPage + "SoulInfo"));
        Assert.True(Script.Run(new[]
        {
            "tap " + StarPage + "ActiveInfo/btnUpgrade",
            "wait RoleUpgradeStarSuccessPanel",
            "frames 35",
            "tap RoleUpgradeStarSuccessPanel(Clone)/BGPanel/sprMask",
            "frames 5",
        }));
        // 10 fragments and 1000 gold taken; star 3 asks 20 and 2000
        Assert.Contains("SoulBar/txtValue: 20/20", Script.Show(StarPage + "SoulInfo"));
        Assert.Contains("MoneyAmount/txtValue: 2000", Script.Show(StarPage + "SoulInfo"));
        Assert.EndsWith("sprite xx", Script.Show(RGL + "RoleBaseInfo/StarList/Star2").Trim());
        Assert.True(Script.Run(new[] { "tap " + Return, "wait RoleListPanel", "frames 3" }));
        string faces = Script.Show(Faces);
        Assert.DoesNotContain("HudRoleFace1/LabelName", faces);
        Assert.Contains("HudRoleFace2/LabelName: ZhugeLiang", faces);
        Assert.Contains("HudRoleFace3/LabelName: HuaTuo", faces);
        Assert.True(Script.Tap(CardOf("GuanYu") + "/RoleName/btnBattle"));
        BackToCity();
    }

    [Fact]
    public void StarUpWithoutFragmentsShowsTheFragmentsSources()
    {
        OpenHero("ZhugeLiang");
        Assert.True(Script.Run(new[]
        {
            "tap " + RGL + "MainMenu/btnUpgradeStar",
            "tap " + StarPage + "ActiveInfo/btnUpgrade",
            "wait ItemTipsPanel",
            "tap ItemTipsPanel(Clone)/bgMask",
            "frames 3",
        }));
        BackFromHero();
    }

    const string TalentPage = RGR + "RoleTalentPanel/";

    [Fact]
    public void TalentsRiseByATapAndByOneKeyUntilTheLevelStops()
    {
        OpenHero("GuanYu");
        Assert.True(Script.Run(new[] { "tap " + RGL + "MainMenu/btnTalent", "frames 5" }));
        Assert.Contains("MoneyCost/txtValue: 100", Script.Show(TalentPage + "TalentScrollView"));
        int points = TalentPoints();
        Assert.True(Script.Run(new[] { "tap " + TalentPage + "TalentScrollView/RoleTalentCell(Clone)/btnADD", "frames 10" }));
        // Might at level 2: the next level costs 200 gold; one talent point spent
        Assert.Contains("MoneyCost/txtValue: 200", Script.Show(TalentPage + "TalentScrollView"));
        Assert.Equal(points - 1, TalentPoints());
        Assert.True(Script.Run(new[] { "tap " + TalentPage + "ActionButtons/BtnUpgradeOneKey", "frames 10" }));
        // up to level 4 (1 + 2 more points); level 5 asks hero level 20
        Assert.Contains("MoneyCost/txtValue: 400", Script.Show(TalentPage + "TalentScrollView"));
        Assert.Equal(points - 4, TalentPoints());
        // one-key again: every next level waits for the hero's level
        Assert.True(Script.Run(new[] { "tap " + TalentPage + "ActionButtons/BtnUpgradeOneKey", "frames 5" }));
        Assert.Equal("The hero's level is too low for this talent.", TipPanel.s_strTipPanelTip);
        Assert.Equal(points - 4, TalentPoints());
        BackFromHero();
        // opened anew: the next level waits for the hero's level, with no add button
        OpenHero("GuanYu");
        Assert.True(Script.Run(new[] { "tap " + RGL + "MainMenu/btnTalent", "frames 5" }));
        string page = Script.Show(TalentPage + "TalentScrollView");
        Assert.Contains("txtNextNeed: Needs hero level 20", page);
        Assert.Contains("txtUnlockTip: Unlocks at 3 stars", page);
        BackFromHero();
    }

    const string Phalanx = "PhalanxPanel(Clone)/MainPanel/";
    const string Select = "BattleRoleSelectPanel(Clone)/PanelMain/";

    [Fact]
    public void FormationSlotTakesTheChosenHero()
    {
        Assert.True(Script.Run(new[]
        {
            "tap " + H + "BtnZhenFa",
            "wait PhalanxPanel",
            "frames 5",
            "tap " + Phalanx + "Phalanx_1/TeamInfo/Role1",
            "wait BattleRoleSelectPanel",
            "frames 5",
        }));
        Assert.Contains("LabelName: GuanYu", Script.Show(Select + "Scroll View"));
        Assert.True(Script.Tap(Select + "Scroll View/RoleItemCell(Clone)"));
        Assert.True(Script.Run(new[] { "frames 3", "tap " + Select + "BtnOK", "frames 15" }));
        Assert.Contains("Role1/LabelName: GuanYu", Script.Show(Phalanx + "Phalanx_1/TeamInfo"));
        // the slot above the player's title (phalanx.csv: title 1) is locked: a touch does not reach it
        Assert.False(Script.Tap(Phalanx + "Phalanx_3/TeamInfo/Role3"));
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.BattleRoleSelectPanel));
        Assert.Contains("Unlocks at the title Knight", Script.Show(Phalanx + "Phalanx_3/TeamInfo/Role3/LabelName"));
        BackToCity();
    }

    [Fact]
    public void SkillBiographyAndClassChartOpenFromAHerosScreen()
    {
        OpenHero("GuanYu");
        Assert.True(Script.Run(new[]
        {
            "tap " + RGR + "RoleUpgradeRankPanel/RoleSkills/SkillIcon_1",
            "wait RoleSkillTipsPanel",
        }));
        Assert.Contains("txtSkillName: Green Dragon Slash", Script.Show("RoleSkillTipsPanel(Clone)"));
        Assert.True(Script.Run(new[]
        {
            "tap RoleSkillTipsPanel(Clone)/bgMask",
            "frames 3",
            "tap " + RGL + "RoleBaseInfo/btnHelp",
            "wait RoleBiographyPanel",
        }));
        Assert.Contains("sworn brother of Liu Bei", Script.Show("RoleBiographyPanel(Clone)"));
        Assert.True(Script.Run(new[]
        {
            "tap " + Return,
            "frames 5",
            "tap " + RGL + "RoleBaseInfo/sprProfressIcon",
            "wait RoleProfressTypePanel",
        }));
        Assert.Contains("ProfressCell_3/sprIcon: sprite pIcon3", Script.Show("RoleProfressTypePanel(Clone)"));
        Assert.True(Script.Run(new[] { "tap " + Return, "wait RoleGrowUpMainPanel", "frames 3" }));
        BackFromHero();
    }

    [Fact]
    public void FatesListTheHerosBondsAndTheirMembers()
    {
        OpenHero("GuanYu");
        Assert.True(Script.Run(new[]
        {
            "tap " + RGL + "RoleBaseInfo/RoleFateInfo/btnFate",
            "wait RoleMarriagePanel",
            "frames 5",
        }));
        string fates = Script.Show("RoleMarriagePanel(Clone)/PanelMain");
        Assert.Contains("Marriage/txtName: Sworn Brothers", fates);
        Assert.Contains("MarriageCell(Clone)/txtName: Shu Generals", fates);
        Assert.Contains("txtActive2: [a2ff00]ZhugeLiang: reaches star 1(1/1)", fates);
        Assert.True(Script.Run(new[] { "tap RoleMarriagePanel(Clone)/PanelMain/btnClose", "frames 5" }));
        BackFromHero();
    }

    static int TalentPoints()
    {
        string shown = Script.Show(TalentPage + "TalentInfo/TalentItemObject/txtValue");
        return int.Parse(shown.Substring(shown.LastIndexOf(':') + 1).Trim());
    }

    [Fact]
    public void TalentPointsAreBoughtForGold()
    {
        OpenHero("HuaTuo");
        Assert.True(Script.Run(new[] { "tap " + RGL + "MainMenu/btnTalent", "frames 5" }));
        int before = TalentPoints();
        Assert.True(Script.Run(new[] { "tap " + TalentPage + "TalentInfo/BtnBuy", "wait CommonBuyPanel", "frames 3" }));
        Assert.Contains("UICost/txtValue: 20", Script.Show("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes"));
        Assert.Contains("txtInfo: Buy 5 talent points?", Script.Show("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes"));
        Assert.True(Script.Run(new[] { "tap CommonBuyPanel(Clone)/MainPanel/PanelHasTimes/btnOK", "frames 10" }));
        Assert.Equal(before + 5, TalentPoints());
        // the buy counts (fun user times 58): one less left, the next costs 30
        string panel = Script.Show("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes");
        Assert.True(panel.Contains("txtTitle: VIP 0: 2 buys left today") && panel.Contains("UICost/txtValue: 30"), panel);
        Assert.True(Script.Run(new[] { "tap CommonBuyPanel(Clone)/MainPanel/PanelBackground/btnClose", "frames 5" }));
        BackFromHero();
    }

    const string ExpItem2 = RGR + "RoleUpgradeLevelPanel/EXPList/Items/ExpItem_2";

    // The third EXP item (Large EXP Potion) is not owned: its shop row (shop_item.csv 2390, shop
    // 23) sells it from level 40, so a tap names the level and uses nothing.
    [Fact]
    public void AnExpItemNotOwnedNamesTheLevelItIsSoldAt()
    {
        OpenHero("ZhugeLiang");
        int level = CData.role.GetRoleByID(20002).nLevel;
        Assert.True(Script.Run(new[] { "tap " + RGL + "RoleBaseInfo/BtnPanel/BtnEXPItems", "frames 5", "tap " + RGR + "RoleUpgradeLevelPanel/EXPList/Items/ExpItem_3", "frames 5" }));
        Assert.Equal("Needs player level 40.", TipPanel.s_strTipPanelTip);
        Assert.Equal(level, CData.role.GetRoleByID(20002).nLevel);
        BackFromHero();
    }

    // Needs the items' EXP potions (dict_item_type.csv 141102/141103) and their use on a hero
    // (1005 act 9 handing the EXP to HeroTakesExp): both on branch items; passes with it merged.
    [Fact]
    public void ExpItemsRaiseAHerosLevel()
    {
        OpenHero("ZhugeLiang");
        Assert.True(Script.Run(new[] { "tap " + RGL + "RoleBaseInfo/BtnPanel/BtnEXPItems", "frames 5" }));
        string before = Script.Show(RGR + "RoleUpgradeLevelPanel/EXPBar/txtValue");
        int level = int.Parse(before.Substring(before.LastIndexOf('.') + 1).Trim());
        // two EXP Potions (500 each) take a hero of level 1 to 5 past the next level
        int power = CData.role.saveTotalForce;
        Assert.True(Script.Run(new[] { "tap " + ExpItem2, "frames 15", "tap " + ExpItem2, "frames 3" }));
        string after = Script.Show(RGR + "RoleUpgradeLevelPanel/EXPBar/txtValue");
        int levels = int.Parse(after.Substring(after.LastIndexOf('.') + 1).Trim()) - level;
        Assert.True(levels > 0, before + " -> " + after);
        // the player's power (1014 type 0x28), his heroes' forces together, rises 20 a level: the
        // force panel comes up with it
        Assert.Equal(power + 20 * levels, CData.role.saveTotalForce);
        Assert.True(Script.Wait("ForceInfoPanel"));
        Script.Frames(60);
        BackFromHero();
    }

    // The star page's exchange: soul stones (item 300004) for a hero's fragments (shop_item.csv type
    // 15): one exchange takes 5 stones for 1 fragment; ten, with too few stones, are refused.
    [Fact]
    public void SoulStonesAreExchangedForAHerosFragments()
    {
        const string Exchange = "RoleFragmentExchangePanel(Clone)/MainPanel/";
        OpenHero("HuaTuo");
        Assert.True(Script.Run(new[] { "tap " + RGL + "MainMenu/btnUpgradeStar", "tap " + StarPage + "ActiveInfo/btnExchange", "wait RoleFragmentExchangePanel" }));
        int stones = CData.item.GetAmountByTypeID(300004L), fragments = CData.item.GetAmountByTypeID(200103L);
        Assert.Contains("SoulInfo/txtAmount: Soul Stone held: " + stones, Script.Show(Exchange));
        Assert.True(Script.Run(new[] { "tap " + Exchange + "btnOnce", "frames 5" }));
        Assert.Equal(stones - 5, CData.item.GetAmountByTypeID(300004L));
        Assert.Equal(fragments + 1, CData.item.GetAmountByTypeID(200103L));
        Assert.Contains("HuaTuo Fragment", Script.Show(Exchange + "ExchangeInfo/txtSoulName"));
        // ten exchanges ask 50 stones: short of them, the stone's tips (its sources) open instead
        Assert.True(Script.Run(new[] { "tap " + Exchange + "btnTen", "wait ItemTipsPanel" }));
        Assert.Contains("Soul Stone", Script.Show("ItemTipsPanel(Clone)"));
        Assert.True(Script.Run(new[] { "tap ItemTipsPanel(Clone)/bgMask", "frames 3" }));
        Assert.Equal(stones - 5, CData.item.GetAmountByTypeID(300004L));
        Assert.True(Script.Run(new[] { "tap " + Exchange + "btnClose", "frames 3" }));
        Assert.Null(UnityEngine.GameObject.Find("RoleFragmentExchangePanel(Clone)"));
        BackFromHero();
    }
    // An unowned hero's preview (RoleViewPanel) lists his fates; its fate button opens the fates
    // view: SimaYi's bond with HuaTuo, HuaTuo owned, SimaYi not.
    [Fact]
    public void PreviewOfAnUnownedHeroShowsHisFates()
    {
        OpenHeroList();
        Assert.True(Script.Run(new[]
        {
            "tap " + CardOf("SimaYi"),
            "wait RoleViewPanel",
            "tap RoleViewPanel(Clone)/Anchor-Right/GameObject/RoleBaseInfoPanel/RoleFate",
            "wait RoleMarriagePanel",
            "frames 5",
        }));
        string fates = Script.Show("RoleMarriagePanel(Clone)/PanelMain");
        Assert.Contains("Marriage/txtName: Healer and Schemer", fates);
        Assert.Contains("txtActive1: [a2ff00]HuaTuo: reaches star 1(1/1)", fates);
        Assert.Contains("txtActive2: [747474]SimaYi: reaches star 1(0/1)", fates);
        Assert.True(Script.Run(new[] { "tap RoleMarriagePanel(Clone)/PanelMain/btnClose", "frames 5" }));
        Assert.Null(Script.Show("RoleMarriagePanel(Clone)"));
        BackFromHero();
    }

    // A formation row's bonus button opens the row's bonus view: each hero placed there and the
    // share of his stats the row adds (config.csv 227: 30 = 3% a star).
    [Fact]
    public void FormationRowBonusShowsItsHeroesShare()
    {
        Assert.True(Script.Run(new[] { "tap " + H + "BtnZhenFa", "wait PhalanxPanel", "frames 5" }));
        // the rows' force (1472) shows once the rows (1464) are in
        for (int i = 0; i < 10 && string.IsNullOrEmpty(Script.Show(Phalanx + "Phalanx_1/exAttr/dot1/Label")); i++)
            Script.Frames(5);
        // the slot is filled as FormationSlotTakesTheChosenHero fills it, and emptied again after
        bool placed = CData.role.GetPhalanxRoleByRowAndPos(1, 1) != 0;
        if (!placed)
            PlaceFirstHeroInFrontSlot();
        CRoleUnitData hero = CData.role.GetRoleByID(CData.role.GetPhalanxRoleByRowAndPos(1, 1));
        Assert.True(Script.Run(new[] { "tap " + Phalanx + "Phalanx_1/exAttr/button", "frames 5" }));
        string bonus = Script.Show("PhalanxPanel(Clone)/AttrInfoPanel");
        Assert.True(bonus.Contains("txtTitle: Tiger Row"), bonus);
        Assert.Contains("Role1/Info/RoleFace/LabelName: GuanYu", bonus);
        Assert.Contains("+" + hero.RoleStar * 3 + "% of the hero's stats at " + hero.RoleStar + " stars", bonus);
        Assert.True(Script.Run(new[] { "tap PhalanxPanel(Clone)/AttrInfoPanel/close", "frames 3" }));
        Assert.Null(Script.Show("PhalanxPanel(Clone)/AttrInfoPanel"));
        if (!placed)
            PlaceFirstHeroInFrontSlot();    // a second pick of the same hero empties the slot
        Assert.Equal(placed, CData.role.GetPhalanxRoleByRowAndPos(1, 1) != 0);
        BackToCity();
    }

    // A hero placed in one formation slot (the list's first, placed heroes first) is not picked
    // for another slot: the game's tip, the slot stays empty.
    [Fact]
    public void AHeroOfAnotherFormationSlotIsNotPickedAgain()
    {
        Assert.True(Script.Run(new[] { "tap " + H + "BtnZhenFa", "wait PhalanxPanel", "frames 5" }));
        for (int i = 0; i < 10 && string.IsNullOrEmpty(Script.Show(Phalanx + "Phalanx_1/exAttr/dot1/Label")); i++)
            Script.Frames(5);
        bool placed = CData.role.GetPhalanxRoleByRowAndPos(1, 1) != 0;
        if (!placed)
            PlaceFirstHeroInFrontSlot();
        TipPanel.s_strTipPanelTip = string.Empty;
        Assert.True(Script.Run(new[]
        {
            "tap " + Phalanx + "Phalanx_2/TeamInfo/Role1", "wait BattleRoleSelectPanel", "frames 5",
            "tap " + Select + "Scroll View/RoleItemCell(Clone)", "frames 3",
        }));
        Assert.Equal("This hero already stands in another formation slot.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Run(new[] { "tap " + Select + "BtnClose", "frames 5" }));
        Assert.Equal(0, CData.role.GetPhalanxRoleByRowAndPos(2, 1));
        if (!placed)
            PlaceFirstHeroInFrontSlot();
        Assert.Equal(placed, CData.role.GetPhalanxRoleByRowAndPos(1, 1) != 0);
        BackToCity();
    }

    // The court lowers the player's level to 11: GuanYu (level 12) is above it and takes no EXP
    // item; the fates (2004) open at level 22. The level is put back.
    [Fact]
    public void BelowTheHerosLevelHeTakesNoExpAndTheFatesStayClosed()
    {
        CourtSetsLevel(11, () => !CData.playerInfo.IsFunOpen(2004));
        OpenHero("GuanYu");
        Assert.True(Script.Run(new[] { "tap " + RGL + "RoleBaseInfo/RoleFateInfo/btnFate", "frames 3" }));
        Assert.Equal("Marriage opens at level 22.", TipPanel.s_strTipPanelTip);
        Assert.Null(Script.Show("RoleMarriagePanel(Clone)"));
        int potions = CData.item.GetAmountByTypeID(141102L);
        Assert.True(Script.Run(new[] { "tap " + RGL + "RoleBaseInfo/BtnPanel/BtnEXPItems", "frames 5", "tap " + RGR + "RoleUpgradeLevelPanel/EXPList/Items/ExpItem_1", "frames 10" }));
        Assert.Equal("The hero cannot take more EXP now.", TipPanel.s_strTipPanelTip);
        Assert.Equal(potions, CData.item.GetAmountByTypeID(141102L));
        // the refused potion's button still works: the next hero, ZhugeLiang (below 11), takes one
        Assert.True(Script.Run(new[] { "tap " + RGL + "RoleBaseInfo/btnNextRole", "frames 10" }));
        Assert.Contains("ZhugeLiang", Script.Show(RGL + "RoleBaseInfo/txtRoleName"));
        Assert.True(Script.Run(new[] { "tap " + RGR + "RoleUpgradeLevelPanel/EXPList/Items/ExpItem_1", "frames 10" }));
        Assert.Equal(potions - 1, CData.item.GetAmountByTypeID(141102L));
        BackFromHero();
        CourtSetsLevel(30, () => CData.playerInfo.IsFunOpen(2004));
    }

    // Short of talent points a talent's add button opens the points' buy panel; short of coins it
    // opens the coins' panel, as the star page's upgrade does; a paid rebirth short of gold opens
    // the pay panel (the client's coins, points and gold are emptied for the tap and put back):
    // nothing is sent.
    [Fact]
    public void ShortOfPointsCoinsOrGoldTheBuyPanelsOpenInstead()
    {
        int coins = CData.playerInfo.nMoney, points = CData.playerInfo.nTalent;
        OpenHero("HuaTuo");
        Assert.True(Script.Run(new[] { "tap " + RGL + "MainMenu/btnTalent", "frames 5" }));
        string page = Script.Show(TalentPage + "TalentScrollView");
        CData.playerInfo.nTalent = 0;
        Assert.True(Script.Run(new[] { "tap " + TalentPage + "TalentScrollView/RoleTalentCell(Clone)/btnADD", "wait CommonBuyPanel" }));
        CData.playerInfo.nTalent = points;
        Assert.True(Script.Run(new[] { "tap CommonBuyPanel(Clone)/MainPanel/PanelBackground/btnClose", "frames 5" }));
        CData.playerInfo.nMoney = 0;
        Assert.True(Script.Run(new[] { "tap " + TalentPage + "TalentScrollView/RoleTalentCell(Clone)/btnADD", "wait MidasPanel" }));
        CData.playerInfo.nMoney = coins;
        Assert.True(Script.Run(new[] { "tap MidasPanel(Clone)/MainPanel/btnClose", "frames 5" }));
        Assert.Equal(page, Script.Show(TalentPage + "TalentScrollView"));
        BackFromHero();
        OpenHero("GuanYu");
        int star = CData.role.GetRoleByID(20001).RoleStar;
        Assert.True(Script.Run(new[] { "tap " + RGL + "MainMenu/btnUpgradeStar", "frames 3" }));
        CData.playerInfo.nMoney = 0;
        Assert.True(Script.Run(new[] { "tap " + StarPage + "ActiveInfo/btnUpgrade", "wait MidasPanel" }));
        CData.playerInfo.nMoney = coins;
        Assert.True(Script.Run(new[] { "tap MidasPanel(Clone)/MainPanel/btnClose", "frames 5" }));
        Assert.Equal(star, CData.role.GetRoleByID(20001).RoleStar);
        Assert.Null(Script.Show("MidasPanel(Clone)"));
        // his rebirth (level 12, above the free level 10) costs 50 gold: without gold, the pay panel
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Run(new[] { "tap " + RGR + "RoleForceInfo/btnGuiZhen", "wait GuiZhenPanel", "frames 3" }));
        CData.playerInfo.nEMoney = 0;
        Assert.True(Script.Run(new[] { "tap GuiZhenPanel(Clone)/PanelMain/Center/BtnOK", "wait PayPanel" }));
        CData.playerInfo.nEMoney = gold;
        Assert.Null(Script.Show("CommonConfirmPanel(Clone)"));
        Assert.True(Script.Run(new[] { "tap PayPanel(Clone)/PanelMain/btnCancel", "frames 3", "tap GuiZhenPanel(Clone)/PanelMain/BtnClose", "frames 5" }));
        Assert.Equal(12, CData.role.GetRoleByID(20001).nLevel);
        BackFromHero();
    }

    // The court sets the player's level; the level-up summary that comes up is closed, until the
    // client has the level and the functions settled() waits for.
    static void CourtSetsLevel(int level, System.Func<bool> settled)
    {
        Player.Program.Server.SetLevel(level);
        for (int i = 0; i < 60 && !(CData.playerInfo.nLev == level && settled() && !CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.PlayerLevelUpPanel)); i++)
        {
            Script.Frames(5);
            if (CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.PlayerLevelUpPanel))
                Script.Tap("PlayerLevelUpPanel(Clone)/sprMask");
        }
        Assert.Equal(level, CData.playerInfo.nLev);
    }

    static void PlaceFirstHeroInFrontSlot()
    {
        Assert.True(Script.Run(new[]
        {
            "tap " + Phalanx + "Phalanx_1/TeamInfo/Role1",
            "wait BattleRoleSelectPanel",
            "frames 5",
            "tap " + Select + "Scroll View/RoleItemCell(Clone)",
            "frames 3",
            "tap " + Select + "BtnOK",
            "frames 15",
        }));
    }
}
