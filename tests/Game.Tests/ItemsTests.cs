// The item and equipment jobs (../shared/jobs/03-items-equipment.md), each run from the city as a user
// runs it: the Player's taps reach the game's panels, the game's code sends its requests, the
// GameServer stand-in answers from the player's items, and the panels show the result.
using System;
using System.Linq;
using Player;
using Xunit;

[Collection("City")]
public class ItemsTests
{
    const string Bag = "BagPanel(Clone)";
    const string Cells = Bag + "/Center/GameObject/ScrollView/GameObject";
    const string Pane = Bag + "/Right";

    // The HUD functions these jobs start from (bag 4007 ...), open as the server's 1020 opens them.
    static void OpenFunctions(params int[] ids)
    {
        bool changed = false;
        foreach (int id in ids)
        {
            if (!CData.playerInfo.IsFunOpen(id))
            {
                CData.playerInfo.lstFunOpenID.Add(id);
                changed = true;
            }
        }
        if (changed)
            EventDispatcher.GameWorld.DispatchEvent("strFunOpenSync", new Network.stFunOpenOpt());
        Script.Frames(2);
    }

    static void OpenBag()
    {
        OpenFunctions(4007);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnBag", "wait BagPanel", "frames 3" }));
    }

    static void BackToCity()
    {
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // The bag cell (row/column) showing the item named name.
    static string CellOf(string name)
    {
        string line = Script.Show(Cells).Split('\n').First(l => l.EndsWith("/Item/txtName: " + name + "[-]"));
        return Cells + "/" + line.Substring(0, line.IndexOf("/Item/txtName"));
    }

    // Selects the item named name in the bag: its cell, then its tips panel closed again.
    static void Select(string name)
    {
        Assert.True(Script.Tap(CellOf(name) + "/Item"));
        Assert.True(Script.Wait("ItemTipsPanel"));
        Assert.True(Script.Tap("ItemTipsPanel(Clone)/bgMask"));
        Script.Frames(2);
        Assert.Contains("ItemNameLabel: " + name, Script.Show(Pane));
    }

    // Frames until the server's answer makes cond true (at most 200).
    static void Until(Func<bool> cond)
    {
        for (int i = 0; i < 40 && !cond(); i++)
            Script.Frames(5);
    }

    static int Amount(int typeId)
    {
        return CData.item.GetAmountByTypeID(typeId);
    }

    // The award window closed by its mask (as often as it shows again), nothing queued behind it.
    static void CloseAward()
    {
        Assert.True(Script.Wait("CommonAwardPanel"));
        for (int i = 0; i < 5 && Script.Show("CommonAwardPanel(Clone)") != null; i++)
        {
            Script.Frames(40);
            Script.Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask");
            Script.Frames(2);
        }
        Assert.Null(Script.Show("CommonAwardPanel(Clone)"));
        Assert.Empty(CGlobalData.lstAwardList);
        Assert.Empty(CGlobalData.GetAwardPrizeData());
    }

    [Fact]
    public void A1_BagShowsTheStartingItemsAndOpensABox()
    {
        OpenBag();
        string cells = Script.Show(Cells);
        Assert.Contains("Bronze Box[-]", cells);
        Assert.Contains("Forge Stone[-]", cells);
        int boxes = Amount(300002), stars = Amount(240002), coins = CData.playerInfo.nMoney;
        Select("Silver Box");
        Assert.True(Script.Tap(Pane + "/OpenOneButton"));
        Assert.True(Script.Wait("CommonAwardPanel"));
        Assert.Contains("NameLabel: Star Stone", Script.Show("CommonAwardPanel(Clone)"));
        Assert.Equal(boxes - 1, Amount(300002));
        Assert.Equal(stars + 1, Amount(240002));
        Assert.Equal(coins + 500, CData.playerInfo.nMoney);
        CloseAward();
        BackToCity();
    }

    [Fact]
    public void A2_SellsAnItemFromTheBag()
    {
        OpenBag();
        int rubies = Amount(250001), coins = CData.playerInfo.nMoney;
        Select("Ruby");
        Assert.Contains("SellPriceLabel: 200", Script.Show(Pane));
        Assert.True(Script.Run(new[] { "tap " + Pane + "/SellButton", "wait SellPanel", "tap SellPanel(Clone)/PanelMain/MaxLabel" }));
        Assert.Contains("SellAmountLabel: " + rubies, Script.Show("SellPanel(Clone)"));
        Assert.True(Script.Tap("SellPanel(Clone)/PanelMain/btnSell"));
        Assert.True(Script.Wait("CommonAwardPanel"));
        Assert.Equal(0, Amount(250001));
        Assert.Equal(coins + 200 * rubies, CData.playerInfo.nMoney);
        Assert.DoesNotContain("Ruby[-]", Script.Show(Cells));
        CloseAward();
        BackToCity();
    }

    [Fact]
    public void A3_ShowsAnItemsDetails()
    {
        OpenBag();
        Assert.True(Script.Tap(CellOf("Sapphire") + "/Item"));
        Assert.True(Script.Wait("ItemTipsPanel"));
        string tips = Script.Show("ItemTipsPanel(Clone)");
        Assert.Contains("txtItemName: Sapphire", tips);
        Assert.Contains("txtDesc: A blue gem", tips);
        Assert.True(Script.Tap("ItemTipsPanel(Clone)/bgMask"));
        BackToCity();
    }

    // A fragment's source (item_drop_index.csv) from the equipment screen: its shop row jumps to
    // the shop; closing the shop goes back to the equipment screen. Its stage not reached yet
    // (Stage 2-3) shows locked, with no button to go there.
    [Fact]
    public void A3_JumpsFromAFragmentToWhereItDrops()
    {
        OpenFunctions(2007);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnEquip", "wait EquipPanel", "frames 3",
            "tap " + Equip + "/ButtonList/BtnFragment", "frames 3",
            "tap " + Equip + "/Left/GameObject/EquipScrollView/GameObject/0/0", "frames 2",
            "tap " + Equip + "/Right/EquipContainer/Bottom/GetFragmentMethodButton", "wait ItemTipsPanel", "frames 3" }));
        string help = Script.Show("ItemTipsPanel(Clone)/HelpPanel");
        Assert.Contains("HelpCell_0/txtActiveName: Shop", help);
        Assert.Contains("HelpCell_1/txtActiveName: Other", help);
        const string cells = "ItemTipsPanel(Clone)/HelpPanel/Scroll View/";
        Assert.NotNull(UnityEngine.GameObject.Find(cells + "HelpCell_0/btnGOTO"));
        Assert.Null(UnityEngine.GameObject.Find(cells + "HelpCell_2/btnGOTO"));
        Assert.NotNull(UnityEngine.GameObject.Find(cells + "HelpCell_2/sprLock"));
        Assert.True(Script.Tap(cells + "HelpCell_0/btnGOTO"));
        Assert.True(Script.Wait("ShopMainPanel"));
        Assert.True(Script.Tap("ItemTipsPanel(Clone)/bgMask"));
        Script.Frames(2);
        Assert.Null(Script.Show("ItemTipsPanel(Clone)"));
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("EquipPanel"));
        Assert.Null(Script.Show("ShopMainPanel(Clone)"));
        BackToCity();
    }

    // Boxes open ten at a time (or all there are); other items are used one a tap, with no award;
    // what has no use (a gem: action 0) has its Use button grey: a tap uses nothing.
    [Fact]
    public void OpensTenBoxesAndUsesAnItem()
    {
        OpenBag();
        int boxes = Amount(300001), stones = Amount(240001);
        Select("Bronze Box");
        Assert.True(Script.Tap(Pane + "/OpenMoreButton"));
        Assert.True(Script.Wait("CommonAwardPanel"));
        int opened = Math.Min(10, boxes);
        Assert.Equal(boxes - opened, Amount(300001));
        Assert.Equal(stones + 2 * opened, Amount(240001));
        CloseAward();

        int potions = Amount(141102);
        Select("Small EXP Potion");
        Assert.True(Script.Tap(Pane + "/UseButton"));
        Script.Frames(10);
        Assert.Equal(potions - 1, Amount(141102));
        Assert.Contains("HaveItemNumLabel: " + (potions - 1), Script.Show(Pane));

        int sapphires = Amount(250002);
        Select("Sapphire");
        Assert.True(UnityEngine.GameObject.Find(Pane + "/UseButton").GetComponent<ExDragButton>().isGrayModel);
        Assert.True(Script.Tap(Pane + "/UseButton"));
        Script.Frames(10);
        Assert.Equal(sapphires, Amount(250002));
        BackToCity();
    }

    // What can't be sold (no price) has its Sell button grey: a tap opens nothing; what the
    // player doesn't have is refused by the server.
    [Fact]
    public void RefusesToSellWhatHasNoPriceOrIsNotThere()
    {
        OpenBag();
        Select("Steel Blade Fragment");
        Assert.NotNull(UnityEngine.GameObject.Find(Pane + "/CannotSellabel"));
        Assert.True(Script.Tap(Pane + "/SellButton"));
        Script.Frames(5);
        Assert.Null(Script.Show("SellPanel(Clone)"));
        BackToCity();

        int fragments = Amount(130001), coins = CData.playerInfo.nMoney;
        CItemUnitData fragment = CData.item.GetBagItemList().First(i => i.nItemTypeID == 130001);
        CData.item.BatchSellItem(new System.Collections.Generic.Dictionary<long, int> { { fragment.nItemID, 1 } });
        CData.item.UseItem(0, fragment.nItemID, fragments + 1);
        Script.Frames(10);
        Assert.Equal(fragments, Amount(130001));
        Assert.Equal(coins, CData.playerInfo.nMoney);
    }

    const string Equip = "EquipPanel(Clone)";
    const string Strengthen = "EquipStrengthenPanel(Clone)/MainPanel";

    // The equipment screen with its first equipment chosen, then its strengthening panel.
    static CItemUnitData OpenStrengthen()
    {
        OpenFunctions(2007);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnEquip", "wait EquipPanel", "frames 3",
            "tap " + Equip + "/Right/EquipContainer/Bottom/StrengthButton", "wait EquipStrengthenPanel", "frames 3" }));
        return CData.item.GetItemByID(CGlobalData.nowSelectItemID);
    }

    static void CloseStrengthen()
    {
        Assert.True(Script.Tap("EquipStrengthenPanel(Clone)/BGPanel/sprMask"));
        Script.Frames(2);
        BackToCity();
    }

    [Fact]
    public void A5_StrengthensEquipmentOnceAndToTheTop()
    {
        CItemUnitData item = OpenStrengthen();
        int level = item.nStrengthLev, coins = CData.playerInfo.nMoney;
        Assert.Contains("txtStrengthenLevel: Strength " + level + "/", Script.Show(Strengthen));
        Assert.True(Script.Tap(Strengthen + "/BaseInfo/BtnStrengthOnce"));
        Script.Frames(10);
        item = CData.item.GetItemByID(item.nItemID);
        Assert.Equal(level + 1, item.nStrengthLev);
        Assert.Equal(coins - 100 * (level + 1), CData.playerInfo.nMoney);
        Assert.Contains("txtCost: [e7e7e7]" + 100 * (level + 2), Script.Show(Strengthen));

        Assert.True(Script.Tap(Strengthen + "/BaseInfo/BtnStrengthTop"));
        Script.Frames(10);
        item = CData.item.GetItemByID(item.nItemID);
        Assert.Equal(item.GetMaxStrengthLevel(), item.nStrengthLev);
        Assert.Null(Script.Show(Strengthen + "/BaseInfo"));
        CloseStrengthen();
    }

    // The equipment list keeps ten lines: a drag up the list brings the pieces past them, and the
    // last piece (the twelfth of the starting ones), tapped there, is the one the strengthening panel
    // opens on and strengthens (unless the hero's one-key strengthening has already raised it to its cap).
    [Fact]
    public void A5_DragsTheEquipmentListToItsLastPieceAndStrengthensIt()
    {
        const string Lines = Equip + "/Left/GameObject/EquipScrollView/GameObject/";
        OpenFunctions(2007);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnEquip", "wait EquipPanel", "frames 3" }));
        var pieces = UnityEngine.GameObject.Find(Equip + "/Left").GetComponent<EquipLeft>().GetEquipList();
        CItemUnitData last = pieces[pieces.Count - 1];
        // the line that shows the last piece, if one does
        Func<string> shown = () => Enumerable.Range(0, 10).Select(i => Lines + i + "/0")
            .FirstOrDefault(p => Script.Find(p) != null && Script.Find(p).GetComponent<EquipLeftChild>().GetEquipID() == last.nItemID);
        Assert.True(pieces.Count <= 10 || shown() == null);
        Assert.True(Script.Run(new[] { "drag " + Lines + "5/0 0 700" }));
        Assert.NotNull(shown());
        Assert.True(Script.Run(new[] { "tap " + shown(), "tap " + Equip + "/Right/EquipContainer/Bottom/StrengthButton", "wait EquipStrengthenPanel", "frames 3" }));
        int level = last.nStrengthLev;
        Assert.Contains("txtItemName: " + CConfig.ItemType.GetItemTypeByID(last.nItemTypeID).strName + "[-]\ntxtStrengthenLevel: Strength " + level + "/", Script.Show(Strengthen));
        if (level < last.GetMaxStrengthLevel())
        {
            Assert.True(Script.Tap(Strengthen + "/BaseInfo/BtnStrengthOnce"));
            Script.Frames(10);
            Assert.Equal(level + 1, CData.item.GetItemByID(last.nItemID).nStrengthLev);
        }
        CloseStrengthen();
    }

    // Strengthening an item below its cap: as strong as the player's level (the client's level
    // set so for one tap), it only tips; coins short of the next level's cost open the money
    // panel; neither sends anything. An item at the top of the table is refused by the server (act 4).
    [Fact]
    public void StrengtheningRefusals()
    {
        CItemUnitData item = OpenStrengthen();
        int level = item.nStrengthLev, coins = CData.playerInfo.nMoney, playerLevel = CData.playerInfo.nLev;
        if (level < item.GetMaxStrengthLevel())
        {
            CData.playerInfo.nLev = level;
            TipPanel.s_strTipPanelTip = null;
            Assert.True(Script.Tap(Strengthen + "/BaseInfo/BtnStrengthOnce"));
            CData.playerInfo.nLev = playerLevel;
            Assert.Equal("Equipment can't be strengthened past your level.", TipPanel.s_strTipPanelTip);
            Script.Frames(10);
            Assert.Equal(level, CData.item.GetItemByID(item.nItemID).nStrengthLev);

            CData.playerInfo.nMoney = 0;
            Assert.True(Script.Tap(Strengthen + "/BaseInfo/BtnStrengthOnce"));
            Assert.True(Script.Wait("MidasPanel"));
            CData.playerInfo.nMoney = coins;
            Assert.Equal(level, CData.item.GetItemByID(item.nItemID).nStrengthLev);
            Assert.True(Script.Tap("MidasPanel(Clone)/MainPanel/btnClose"));
            Script.Frames(2);
        }
        CloseStrengthen();

        bool failed = false;
        MyEventHandler onFail = objs => { failed = true; return null; };
        EventDispatcher.GameWorld.Regist("itemStrengthFail", onFail);
        CData.item.UpgradeStrengthItemToTop(0, item.nItemID);
        Script.Frames(10);
        CData.item.UpgradeStrengthItem(0, item.nItemID);
        Script.Frames(10);
        EventDispatcher.GameWorld.UnRegist("itemStrengthFail", onFail);
        Assert.True(failed);
        item = CData.item.GetItemByID(item.nItemID);
        Assert.Equal(item.GetMaxStrengthLevel(), item.nStrengthLev);
    }

    const string Stars = "EquipUpgradeStarPanel(Clone)/MainPanel";

    [Fact]
    public void A7_RaisesAnEquipmentsStars()
    {
        OpenFunctions(2007, 2008);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnEquip", "wait EquipPanel", "frames 3",
            "tap " + Equip + "/Right/EquipContainer/Bottom/UpgradeButton", "wait EquipUpgradeStarPanel", "frames 3" }));
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        int star = item.nStar, stones = Amount(240002);
        Assert.Contains("UIMetailItem_1/txtAmount: [73FF01]" + stones + "/" + 2 * (star + 1), Script.Show(Stars));
        Assert.True(Script.Tap(Stars + "/ExendInfo/btnUpgrade"));
        Script.Frames(10);
        Assert.Equal(star + 1, CData.item.GetItemByID(item.nItemID).nStar);
        Assert.Equal(stones - 2 * (star + 1), Amount(240002));
        Assert.Contains("MainPanel/StarList/Star_" + (star + 1) + ": sprite xx", Script.Show("EquipUpgradeStarPanel(Clone)").Split('\n'));
        Script.Frames(30);
        Assert.True(Script.Tap("EquipUpgradeStarPanel(Clone)/BGPanel/sprMask"));
        Script.Frames(2);
        BackToCity();
    }

    // A material slot of the star panel whose material a shop of type 18 exchanges (shop_item.csv
    // 1801: a Star Token for a Star Stone) opens the exchange panel; exchanging once takes the
    // token and gives the stone. Its buy button (fun 8001) buys a token in bulk from shop 23 (2302).
    // With no token left, exchanging shows the token's tips.
    [Fact]
    public void A10_ExchangesATokenForAMissingMaterial()
    {
        OpenFunctions(2007, 2008, 8001);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnEquip", "wait EquipPanel", "frames 3",
            "tap " + Equip + "/Right/EquipContainer/Bottom/UpgradeButton", "wait EquipUpgradeStarPanel", "frames 3",
            "tap " + Stars + "/ExendInfo/ItemList/UIMetailItem_1/UIItemIcon", "wait UIItemExchangePanel", "frames 3" }));
        const string Exchange = "UIItemExchangePanel(Clone)/MainPanel";
        int tokens = Amount(240004), stones = Amount(240002);
        Assert.Contains("UIItemIconLeft/txtAmount: " + tokens + "/1", Script.Show(Exchange + "/ExchangeInfo"));
        Assert.True(Script.Tap(Exchange + "/btnOnce"));
        Script.Frames(10);
        Assert.Equal(tokens - 1, Amount(240004));
        Assert.Equal(stones + 1, Amount(240002));
        Assert.Contains("UIItemIconLeft/txtAmount: " + (tokens - 1) + "/1", Script.Show(Exchange + "/ExchangeInfo"));

        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Run(new[] { "tap " + Exchange + "/SoulInfo/BtnExchange", "wait CommonMultipleBuyPanel", "tap CommonMultipleBuyPanel(Clone)/PanelMain/btnBuy" }));
        Until(() => Amount(240004) == tokens);
        Assert.Equal(gold - 10, CData.playerInfo.nEMoney);
        Assert.Contains("UIItemIconLeft/txtAmount: " + tokens + "/1", Script.Show(Exchange + "/ExchangeInfo"));
        if (Script.Show("CommonMultipleBuyPanel(Clone)") != null)
            Assert.True(Script.Tap("CommonMultipleBuyPanel(Clone)/PanelMain/btnClose"));

        // With the tokens all exchanged, one more opens the token's tips instead.
        for (int left = tokens; left > 0; left--)
        {
            Assert.True(Script.Tap(Exchange + "/btnOnce"));
            Until(() => Amount(240004) < left);
        }
        Assert.Equal(0, Amount(240004));
        Assert.True(Script.Tap(Exchange + "/btnOnce"));
        Assert.True(Script.Wait("ItemTipsPanel"));
        Assert.Contains("txtItemName: Star Token", Script.Show("ItemTipsPanel(Clone)"));
        Assert.True(Script.Tap("ItemTipsPanel(Clone)/bgMask"));
        Script.Frames(2);
        Assert.Null(Script.Show("ItemTipsPanel(Clone)"));
        Assert.True(Script.Tap(Exchange + "/btnClose"));
        Script.Frames(2);
        Assert.Null(Script.Show("UIItemExchangePanel(Clone)"));
        Assert.True(Script.Tap("EquipUpgradeStarPanel(Clone)/BGPanel/sprMask"));
        Script.Frames(2);
        BackToCity();
    }

    // The coin-buying panel's first chest (config.csv 205: after 2 purchases) previews what it
    // holds (award_config.csv 5801: 1000 coins); its mask closes the preview.
    [Fact]
    public void A15_PreviewsAChest()
    {
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/Money/BtnAdd"));
        Assert.True(Script.Wait("MidasPanel"));
        Assert.True(Script.Tap("MidasPanel(Clone)/MainPanel/ProgressBar/box1(Clone)"));
        Assert.True(Script.Wait("BoxAwardPanel"));
        Script.Frames(2);
        string box = Script.Show("BoxAwardPanel(Clone)/PanelMain");
        Assert.Contains("AwardList/ItemCell(Clone)/txtName: Coins[-]*1000", box);
        Assert.True(Script.Tap("BoxAwardPanel(Clone)/bgMask"));
        Script.Frames(2);
        Assert.Null(Script.Show("BoxAwardPanel(Clone)"));
        Assert.True(Script.Tap("MidasPanel(Clone)/MainPanel/btnClose"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // The day's second coin purchase readies the first chest: tapped, it opens and its 1000 coins
    // show in the award window; its tick shows. (The day starts and ends fresh: today's purchases 0.)
    [Fact]
    public void A15_OpensAChestAndSeesWhatWasWon()
    {
        Assert.True(GameServer.GameSession.NewDay());
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/Money/BtnAdd"));
        Assert.True(Script.Wait("MidasPanel"));
        const string Box = "MidasPanel(Clone)/MainPanel/ProgressBar/box1(Clone)";
        for (int i = 1; i <= 2; i++)
        {
            Assert.True(Script.Tap("MidasPanel(Clone)/MainPanel/btnOK"));
            for (int f = 0; f < 10 && !Script.Show("MidasPanel(Clone)/MainPanel").Contains("Count: " + i + "/"); f++)
                Script.Frames(5);
        }
        Assert.Contains("box1(Clone)/Label: 2 times", Script.Show("MidasPanel(Clone)/MainPanel/ProgressBar"));
        Assert.Null(UnityEngine.GameObject.Find(Box + "/tick"));
        int coins = CData.playerInfo.nMoney;
        Assert.True(Script.Tap(Box));
        Assert.True(Script.Wait("CommonAwardPanel"));
        string award = Script.Show("CommonAwardPanel(Clone)");
        Assert.Contains("NameLabel: [e7e7e7]Coins", award);
        Assert.Contains("NumLabel: 1000", award);
        Assert.Equal(coins + 1000, CData.playerInfo.nMoney);
        CloseAward();
        Assert.NotNull(UnityEngine.GameObject.Find(Box + "/tick"));
        Assert.True(Script.Tap("MidasPanel(Clone)/MainPanel/btnClose"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.True(GameServer.GameSession.NewDay());
        Script.Frames(5);
    }

    // A star the server can't give (an item the player doesn't have) is refused with act 2.
    [Fact]
    public void StarUpgradeRefusedForAMissingItem()
    {
        object failed = null;
        MyEventHandler onFail = objs => { failed = "fail"; return null; };
        EventDispatcher.GameWorld.Regist("itemUpgradeStarFail", onFail);
        CData.item.UpgradeStarItem(0, 999999);
        Script.Frames(10);
        EventDispatcher.GameWorld.UnRegist("itemUpgradeStarFail", onFail);
        Assert.NotNull(failed);
    }

    [Fact]
    public void A8_SellsEquipmentFromTheEquipmentScreen()
    {
        OpenFunctions(2007);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnEquip", "wait EquipPanel", "frames 3",
            "tap " + Equip + "/ButtonList/BtnSell", "frames 3" }));
        int equipment = CData.item.GetAllEquipment().Count, coins = CData.playerInfo.nMoney;
        Assert.Contains("NameLabel: ", Script.Show(Equip + "/Left/GameObject/EquipScrollView/GameObject/0/0"));
        // the list runs down, a piece a line: the lines past the first show pieces too
        Assert.Contains("GameObject/1/0/NameLabel: ", Script.Show(Equip + "/Left/GameObject/EquipScrollView"));
        Assert.True(Script.Tap(Equip + "/Left/GameObject/EquipScrollView/GameObject/0/0"));
        Assert.True(Script.Tap(Equip + "/Right/SellContainer/SellButton"));
        Assert.True(Script.Wait("CommonAwardPanel"));
        Assert.Equal(equipment - 1, CData.item.GetAllEquipment().Count);
        Assert.Equal(coins + 500, CData.playerInfo.nMoney);
        CloseAward();
        BackToCity();
    }

    // Composing on the equipment screen: the quick pick fills the five slots with free quality-3
    // equipment, the book picker gives the Purple Forge Book; composed, they become a Tiger Blade
    // (for 10 Forge Stones and 2000 coins). Short of either, nothing is sent.
    [Fact]
    public void A8_ComposesFiveEquipmentIntoABetterOne()
    {
        const string Compose = Equip + "/Right/ComposeContainer/";
        OpenFunctions(2007, 2012);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnEquip", "wait EquipPanel", "frames 3",
            "tap " + Equip + "/ButtonList/BtnCompose", "frames 3", "tap " + Compose + "PutAllButton", "frames 3" }));
        Assert.Contains("PriceLabel: 2000", Script.Show(Compose + "TipsBG"));
        Assert.True(Script.Run(new[] { "tap " + Compose + "PutBookButton", "frames 3",
            "tap " + Equip + "/EquipBookPanel/GameObject/ScrollView/GameObject/0/0", "tap " + Equip + "/EquipBookPanel/SureBtn", "frames 3" }));
        int blades = Amount(110002), stones = Amount(240001), coins = CData.playerInfo.nMoney;

        // Coins short of the price open the money panel; Forge Stones short only tip: nothing is sent.
        CData.playerInfo.nMoney = 1999;
        Assert.True(Script.Tap(Compose + "ComposeButton"));
        Assert.True(Script.Wait("MidasPanel"));
        CData.playerInfo.nMoney = coins;
        Assert.True(Script.Run(new[] { "tap MidasPanel(Clone)/MainPanel/btnClose", "frames 2" }));
        CItemUnitData stack = CData.item.GetItemByItemTypeID(240001)[0];
        stack.nAmount -= stones - 9;
        TipPanel.s_strTipPanelTip = null;
        Assert.True(Script.Tap(Compose + "ComposeButton"));
        Assert.Equal("Not enough materials.", TipPanel.s_strTipPanelTip);
        stack.nAmount += stones - 9;
        Script.Frames(40);
        Assert.Equal(blades, Amount(110002));

        Assert.True(Script.Tap(Compose + "ComposeButton"));
        Assert.True(Script.Wait("CommonAwardPanel"));
        Assert.Contains("NameLabel: Tiger Blade", Script.Show("CommonAwardPanel(Clone)"));
        Assert.Equal(blades - 5, Amount(110002));
        Assert.Equal(1, Amount(110012));
        Assert.Equal(0, Amount(330001));
        Assert.Equal(stones - 10, Amount(240001));
        Assert.Equal(coins - 2000, CData.playerInfo.nMoney);
        CloseAward();
        BackToCity();
    }

    // At its cap (level 10) a blade breaks through for 20 Forge Stones and a Tempering Oil; its
    // cap goes to 20 and strengthening goes on. Without the quick buy (fun 2019) the missing oil
    // only tips; with it, the quick buy buys the oil from the VIP shop (shop_item.csv 903) and
    // breaks through.
    [Fact]
    public void A6_BreaksThroughAtTheStrengthCap()
    {
        CData.playerInfo.lstFunOpenID.Remove(2019);
        EventDispatcher.GameWorld.DispatchEvent("strFunOpenSync", new Network.stFunOpenOpt());
        CItemUnitData item = OpenStrengthen();
        if (item.nBreakThroughLev == 0 && item.nStrengthLev < 10)
        {
            Assert.True(Script.Tap(Strengthen + "/BaseInfo/BtnStrengthTop"));
            Script.Frames(10);
        }
        if (CData.item.GetItemByID(item.nItemID).nBreakThroughLev == 0)
        {
            int stones = Amount(240001), gold = CData.playerInfo.nEMoney;
            Assert.Contains("txtAmount: [73FF01]" + stones + "/20", Script.Show(Strengthen + "/BreachInfo"));
            TipPanel.s_strTipPanelTip = null;
            Assert.True(Script.Tap(Strengthen + "/BreachInfo/btnBreach"));
            Assert.Equal("Not enough materials.", TipPanel.s_strTipPanelTip);
            Script.Frames(10);
            Assert.Equal(0, CData.item.GetItemByID(item.nItemID).nBreakThroughLev);
            CloseStrengthen();

            OpenFunctions(2019);
            item = OpenStrengthen();
            Assert.Contains("btnExBreach/txtCostValue: [e7e7e7]10", Script.Show(Strengthen + "/BreachInfo"));
            Assert.True(Script.Tap(Strengthen + "/BreachInfo/btnExBreach"));
            Until(() => CData.item.GetItemByID(item.nItemID).nBreakThroughLev != 0);
            Assert.Equal(stones - 20, Amount(240001));
            Assert.Equal(0, Amount(240007));
            Assert.Equal(gold - 10, CData.playerInfo.nEMoney);
        }
        OpenFunctions(2019);
        item = CData.item.GetItemByID(item.nItemID);
        Assert.Equal(20, item.nBreakThroughLev);
        Assert.Equal(20, item.GetMaxStrengthLevel());
        if (item.nStrengthLev < 20)
            Assert.Contains("txtCost: [e7e7e7]" + 100 * (item.nStrengthLev + 1), Script.Show(Strengthen + "/BaseInfo"));
        CloseStrengthen();
    }

    // The artifact screen lists dict_artifact.csv's artifacts and opens on the next to unlock, the
    // first (level 20): its lock page unlocks it; refined with Refining Stones, the result is kept.
    // The second (level 40) can't be unlocked yet.
    [Fact]
    public void A14_ArtifactsUnlockRefineAndSave()
    {
        const string AP = "ArtifactPanel(Clone)/PanelMain/";
        OpenFunctions(4015);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnArtifact", "wait ArtifactPanel", "frames 5" }));
        Assert.Equal(2, UnityEngine.GameObject.Find(AP + "PageArtifactList/Scroll View/ScrollAdapter").transform.childCount);
        Assert.Equal(1, CData.artifact.nCurrentArtifactID);
        CArtifactUnitData artifact = CData.artifact.GetArtifactDataByID(1);
        if (!artifact.bUnlock)
        {
            Assert.Null(Script.Show(AP + "PageAttr"));
            Assert.True(Script.Tap(AP + "PageLock/BtnUnlock"));
            Until(() => CData.artifact.GetArtifactDataByID(1).arrayAttrib[0] > 0);
        }
        Assert.Null(Script.Show(AP + "PageLock"));
        int life = CData.artifact.GetArtifactDataByID(1).arrayAttrib[0], stones = Amount(405002);
        Assert.True(life > 0);

        Assert.True(Script.Run(new[] { "tap " + AP + "PageAttr/BtnNormalForge", "tap " + AP + "PageAttr/RefineBtns/BtnForgeOnce" }));
        Until(() => CData.artifact.nLastRefineArtifactID == 1);
        Assert.Equal(10, CData.artifact.arrayRefineAttribChange[0]);
        Assert.Equal(stones - 2, Amount(405002));
        string attr = Script.Show(AP + "PageAttr");
        Assert.Contains("Attr_0/SpriteChange/LabelChange: [a2ff00]10", attr);
        Assert.Contains("Attr_0/LabelValue: " + life + "/100", attr);
        Assert.True(Script.Tap(AP + "PageAttr/RefineSaveBtns/BtnConfirm"));
        Until(() => CData.artifact.nLastRefineArtifactID == 0);
        Assert.Equal(life + 10, CData.artifact.GetArtifactDataByID(1).arrayAttrib[0]);
        string kept = "Attr_0/LabelValue: " + (life + 10) + "/100";
        Until(() => Script.Show(AP + "PageAttr").Contains(kept));
        Assert.Contains(kept, Script.Show(AP + "PageAttr"));

        // Ten refines at once, dropped, leave the attributes as they were; ten more find the
        // stones short: the stone's tips and a tip, nothing sent.
        stones = Amount(405002);
        Assert.True(Script.Tap(AP + "PageAttr/RefineBtns/BtnForgeTenTimes"));
        Until(() => CData.artifact.nLastRefineArtifactID == 1);
        Assert.Equal(stones - 20, Amount(405002));
        Assert.True(Script.Tap(AP + "PageAttr/RefineSaveBtns/BtnCancel"));
        Until(() => CData.artifact.nLastRefineArtifactID == 0);
        Assert.Equal(life + 10, CData.artifact.GetArtifactDataByID(1).arrayAttrib[0]);
        TipPanel.s_strTipPanelTip = null;
        Assert.True(Script.Tap(AP + "PageAttr/RefineBtns/BtnForgeTenTimes"));
        Assert.True(Script.Wait("ItemTipsPanel"));
        Assert.Equal("Not enough Refining Stone.", TipPanel.s_strTipPanelTip);
        Script.Frames(10);
        Assert.Equal(stones - 20, Amount(405002));
        Assert.Equal(0, CData.artifact.nLastRefineArtifactID);
        Assert.True(Script.Tap("ItemTipsPanel(Clone)/bgMask"));
        Script.Frames(2);
        Assert.Null(Script.Show("ItemTipsPanel(Clone)"));

        Assert.True(Script.Tap(AP + "PageArtifactList/Scroll View/ScrollAdapter/ArtifactItem(Clone)[1]"));
        Assert.False(Script.Tap(AP + "PageLock/BtnUnlock"));
        Assert.False(CData.artifact.GetArtifactDataByID(2).bUnlock);
        BackToCity();
    }

    const string RGR = "RoleGrowUpMainPanel(Clone)/Anchor-Right/GameObject/";
    const string Slots = RGR + "RoleAttribInfoPanel/EquipInfo/";

    // A hero's screen (GuanYu, a starting hero), from the city, on its equipment page (the page fills
    // its slots when shown; hidden, only the server's answer to the role-force query fills them).
    static void OpenHero()
    {
        OpenFunctions(2007, 2008);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnRole", "wait RoleListPanel", "frames 3" }));
        const string cards = "RoleListPanel(Clone)/Anchor-Center/GameObject/RoleScrollView/GameObject/";
        int row = Enumerable.Range(0, 6).First(i => (Script.Show(cards + i + "/0/RoleName/txtRoleName") ?? "").Contains("GuanYu"));
        Assert.True(Script.Run(new[] { "tap " + cards + row + "/0", "wait RoleGrowUpMainPanel", "frames 5",
            "tap RoleGrowUpMainPanel(Clone)/Anchor-Left/GameObject/MainMenu/btnEquip" }));
    }

    static void BackFromHero()
    {
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait RoleListPanel", "frames 3" }));
        BackToCity();
    }

    static CItemUnitData WornAt(int slot)
    {
        return CData.item.GetAllEquipment().FirstOrDefault(i => i.nSaverID == CGlobalData.nowSelectRoleID && i.nPosition == slot);
    }

    [Fact]
    public void A4_PutsEquipmentOnAHeroAndTakesItOff()
    {
        OpenHero();
        if (WornAt(1) != null)
        {
            Assert.True(Script.Tap(Slots + "EquipmentItem1"));
            Assert.True(Script.Tap(RGR + "SelectItemInfoPanel/ActionButtons/btnUnEquipment"));
            Script.Frames(10);
        }
        Assert.Null(WornAt(1));
        Assert.True(Script.Tap(Slots + "EquipmentItem1"));
        Assert.Contains("txtName: ", Script.Show(RGR + "SelectEquipListPanel/ListObject/EQListScrollView/GameObject/0/0"));
        Assert.True(Script.Tap(RGR + "SelectEquipListPanel/ListObject/EQListScrollView/GameObject/0/0"));
        Assert.True(Script.Tap(RGR + "SelectEquipCompPanel/btnEquipment"));
        Script.Frames(10);
        CItemUnitData worn = WornAt(1);
        Assert.NotNull(worn);
        Assert.Contains("EquipmentItem1/sprQuality: sprite quality_" + worn.nQuality, Script.Show(Slots + "EquipmentItem1").Insert(0, "EquipmentItem1/"));

        Assert.True(Script.Tap(RGR + "SelectItemInfoPanel/ActionButtons/btnUnEquipment"));
        Script.Frames(10);
        Assert.Null(WornAt(1));
        Assert.Equal(0, CData.item.GetItemByID(worn.nItemID).nSaverID);
        BackFromHero();
    }

    // Below level 26 the god-weapon slot (fun_open 2014) is locked: a tap on it only tips. The
    // level is put back, the windows of the functions it opens again closed.
    [Fact]
    public void A4_LockedGodWeaponSlotOnlyTips()
    {
        OpenHero();
        World.SetLevel(20);
        Until(() => CData.playerInfo.nLev == 20 && !CData.playerInfo.IsFunOpen(2014));
        TipPanel.s_strTipPanelTip = null;
        Assert.True(Script.Tap(Slots + "EquipmentItem7"));
        Assert.Equal("God weapon opens at level 26.", TipPanel.s_strTipPanelTip);
        Assert.Null(Script.Show(RGR + "SelectItemInfoPanel/ActionButtons/btnArtifactUpgradeStar"));
        BackFromHero();
        World.SetLevel(30);
        for (int i = 0; i < 60 && !(CData.playerInfo.nLev == 30 && CData.playerInfo.IsFunOpen(2014) && !LevelUpShown()); i++)
        {
            Script.Frames(5);
            if (CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.PlayerLevelUpPanel))
                Script.Tap("PlayerLevelUpPanel(Clone)/sprMask");
            if (CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FunOpenPanel))
                Script.Tap("FunOpenPanel(Clone)/sprMask/sprMask");
        }
        Assert.True(CData.playerInfo.IsFunOpen(2014));
        Assert.False(LevelUpShown());
    }

    static GameServer.Server World { get { return Player.Program.Server; } }

    static bool LevelUpShown()
    {
        return CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.PlayerLevelUpPanel)
            || CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FunOpenPanel) || CData.playerInfo.IsNewFunOpen();
    }

    // Fast equip puts an item on every empty slot it fits; fast unequip takes them all off; one-key
    // strengthening raises what the hero wears as far as the coins go. The hero's force (and with it
    // the player's, 1014 type 0x28) counts what he wears: each piece's rows (strengthening, stars,
    // quality, break-through, as the client reckons its attributes) add their Force.
    [Fact]
    public void FastEquipStrengthenAndUnEquip()
    {
        OpenHero();
        int force = RoleForce(), total = CData.role.saveTotalForce;
        Assert.True(Script.Tap(Slots + "BtnFastEquip"));
        Script.Frames(10);
        long role = CGlobalData.nowSelectRoleID;
        var worn = CData.item.GetAllEquipment().Where(i => i.nSaverID == role).ToList();
        Assert.True(worn.Count >= 2);
        Until(() => RoleForce() > force);
        int equipped = RoleForce();
        Assert.True(equipped > force);
        Assert.Equal(total + equipped - force, CData.role.saveTotalForce);
        int levels = worn.Sum(i => i.nStrengthLev), coins = CData.playerInfo.nMoney;
        int god = CData.item.GetRoleEqumentByPos(role, 7).nStrengthLev;
        Assert.True(Script.Tap(Slots + "BtnFastStrengthen"));
        Script.Frames(10);
        var raised = CData.item.GetAllEquipment().Where(i => i.nSaverID == role).ToList();
        Assert.True(raised.Sum(i => i.nStrengthLev) > levels);
        // The god weapon (slot 7) is left out; each level raised costs 100 x the level (item_strengthen.csv).
        Assert.Equal(god, CData.item.GetRoleEqumentByPos(role, 7).nStrengthLev);
        int was(CItemUnitData i) => worn.First(w => w.nItemID == i.nItemID).nStrengthLev;
        Assert.Equal(coins - raised.Sum(i => Enumerable.Range(was(i) + 1, i.nStrengthLev - was(i)).Sum(l => 100 * l)), CData.playerInfo.nMoney);
        Until(() => RoleForce() > equipped);
        int strengthened = RoleForce();
        Assert.True(strengthened > equipped);
        Assert.Equal(total + strengthened - force, CData.role.saveTotalForce);
        // The weapon (slot 1) at its first cap breaks through from its slot; a second press raises it
        // on while the others, at their caps, are left: each piece stops at its cap (never past the
        // player's level) or where the coins stop.
        CItemUnitData weapon = WornAt(1);
        if (weapon.nBreakThroughLev == 0 && weapon.nStrengthLev == weapon.GetMaxStrengthLevel())
        {
            Assert.True(Script.Run(new[] { "tap " + Slots + "EquipmentItem1", "tap " + RGR + "SelectItemInfoPanel/ActionButtons/btnBreach",
                "wait EquipStrengthenPanel", "frames 3", "tap " + Strengthen + "/BreachInfo/btnBreach" }));
            Until(() => CData.item.GetItemByID(weapon.nItemID).nBreakThroughLev != 0);
            Assert.True(Script.Tap("EquipStrengthenPanel(Clone)/BGPanel/sprMask"));
        }
        Assert.True(Script.Tap(Slots + "BtnFastStrengthen"));
        Script.Frames(10);
        Assert.All(CData.item.GetAllEquipment().Where(i => i.nSaverID == role && i.nPosition != 7), i => Assert.True(
            i.nStrengthLev >= Math.Min(i.GetMaxStrengthLevel(), CData.playerInfo.nLev) || CData.playerInfo.nMoney < 100 * (i.nStrengthLev + 1)));
        // Taken off, the pieces' force goes (the god weapon, slot 7, stays worn with its strengthening).
        Assert.True(Script.Tap(Slots + "BtnFastUnEquip"));
        Script.Frames(10);
        Assert.Empty(CData.item.GetAllEquipment().Where(i => i.nSaverID == role));
        Until(() => RoleForce() < strengthened);
        Assert.True(RoleForce() < strengthened);
        Assert.Equal(total + RoleForce() - force, CData.role.saveTotalForce);
        // Nothing worn, a second unequip only tips.
        TipPanel.s_strTipPanelTip = null;
        Assert.True(Script.Tap(Slots + "BtnFastUnEquip"));
        Assert.Equal("This hero wears no equipment.", TipPanel.s_strTipPanelTip);
        BackFromHero();
    }

    // The force the hero's screen shows.
    static int RoleForce()
    {
        string shown = Script.Show(RGR + "RoleForceInfo/txtRoleForce");
        return int.Parse(shown.Substring(shown.LastIndexOf(' ') + 1));
    }

    // GuanYu's god weapon (slot 7, two stars at the start): its star panel's down-star button asks
    // to confirm the gold (config.csv 201; short of it, the pay panel and nothing sent); confirmed,
    // the star goes and its Star Stones come back, shown in the award window; with no star left, the button only tips. (The god-weapon function
    // opens before the hero's screen, which shows a locked slot 7 empty; a weapon not on slot 7 is put back there first, where it starts.)
    [Fact]
    public void A7_LowersAGodWeaponsStar()
    {
        OpenFunctions(2009, 2014);
        OpenHero();
        CItemUnitData weapon = CData.item.GetItemByItemTypeID(110007)[0];
        Func<bool> worn = () => weapon.nSaverID == CGlobalData.nowSelectRoleID && weapon.nPosition == 7;
        if (!worn())
        {
            CData.item.EquipItem(CGlobalData.nowSelectRoleID, weapon.nItemID, 7);
            Until(worn);
        }
        Assert.True(worn());
        Assert.True(Script.Run(new[] { "tap " + Slots + "EquipmentItem7",
            "tap " + RGR + "SelectItemInfoPanel/ActionButtons/btnArtifactUpgradeStar", "wait EquipUpgradeStarPanel", "frames 3" }));
        Assert.Equal(weapon.nItemID, CGlobalData.nowSelectItemID);
        int star = weapon.nStar, stones = Amount(240002), gold = CData.playerInfo.nEMoney;
        Assert.True(star >= 1);
        Assert.True(Script.Run(new[] { "tap " + Stars + "/btnDownStar", "wait EquipDownStarTipPanel", "frames 2" }));
        Assert.Contains("txtValue: 20", Script.Show("EquipDownStarTipPanel(Clone)/MainPanel"));
        CData.playerInfo.nEMoney = 19;
        Assert.True(Script.Tap("EquipDownStarTipPanel(Clone)/MainPanel/btnOK"));
        Assert.True(Script.Wait("PayPanel"));
        CData.playerInfo.nEMoney = gold;
        Assert.True(Script.Run(new[] { "tap PayPanel(Clone)/PanelMain/btnCancel", "frames 10" }));
        Assert.Null(Script.Show("PayPanel(Clone)"));
        Assert.Equal(star, CData.item.GetItemByID(weapon.nItemID).nStar);
        Assert.True(Script.Tap("EquipDownStarTipPanel(Clone)/MainPanel/btnOK"));
        Assert.True(Script.Wait("CommonAwardPanel"));
        Assert.Contains("NameLabel: Star Stone", Script.Show("CommonAwardPanel(Clone)"));
        Assert.Equal(star - 1, CData.item.GetItemByID(weapon.nItemID).nStar);
        Assert.Equal(stones + 2 * star, Amount(240002));
        Assert.Equal(gold - 20, CData.playerInfo.nEMoney);
        Assert.Null(Script.Show("EquipDownStarTipPanel(Clone)"));
        CloseAward();
        for (int s = star - 1; s > 0; s--)
        {
            Assert.True(Script.Run(new[] { "tap " + Stars + "/btnDownStar", "wait EquipDownStarTipPanel", "frames 2", "tap EquipDownStarTipPanel(Clone)/MainPanel/btnOK" }));
            CloseAward();
        }
        Assert.Equal(0, CData.item.GetItemByID(weapon.nItemID).nStar);
        TipPanel.s_strTipPanelTip = null;
        Assert.True(Script.Run(new[] { "tap " + Stars + "/btnDownStar", "frames 3" }));
        Assert.Equal("This has no star to lower.", TipPanel.s_strTipPanelTip);
        Assert.Null(Script.Show("EquipDownStarTipPanel(Clone)"));
        Assert.True(Script.Tap("EquipUpgradeStarPanel(Clone)/BGPanel/sprMask"));
        Script.Frames(2);
        BackFromHero();
    }

    // GuanYu's god weapon strengthens on EXP: its strengthening panel lists the EXP items (page
    // type 23); a tap on the Weapon Essence feeds one (100 EXP, a level). Fed to its quality's cap
    // (config.csv 280: 20), it advances a quality for 10 Forge Stones (item_upgrade_quality.csv),
    // its cap 30; short of the stones, the advance only tips.
    [Fact]
    public void A6_FeedsAGodWeaponEXPAndAdvancesItsQuality()
    {
        OpenFunctions(2009, 2014);
        OpenHero();
        CItemUnitData weapon = CData.item.GetItemByItemTypeID(110007)[0];
        Func<bool> worn = () => weapon.nSaverID == CGlobalData.nowSelectRoleID && weapon.nPosition == 7;
        if (!worn())
        {
            CData.item.EquipItem(CGlobalData.nowSelectRoleID, weapon.nItemID, 7);
            Until(worn);
        }
        Assert.True(Script.Run(new[] { "tap " + Slots + "EquipmentItem7",
            "tap " + RGR + "SelectItemInfoPanel/ActionButtons/btnArtifactStrength", "wait EquipStrengthenPanel", "frames 3" }));
        int level = CData.item.GetItemByID(weapon.nItemID).nStrengthLev, essence = Amount(240008);
        Assert.Contains("ExpItem_1/ItemIcon/txtAmount: " + essence, Script.Show(Strengthen + "/ExendInfo"));
        Assert.True(Script.Tap(Strengthen + "/ExendInfo/ItemList/ExpItem_1"));
        Until(() => CData.item.GetItemByID(weapon.nItemID).nStrengthLev == level + 1);
        Assert.Equal(level + 1, CData.item.GetItemByID(weapon.nItemID).nStrengthLev);
        Assert.Equal(essence - 1, Amount(240008));
        Until(() => Script.Show(Strengthen).Contains("Strength " + (level + 1) + "/20"));
        Assert.Contains("txtStrengthenLevel: Strength " + (level + 1) + "/20", Script.Show(Strengthen));

        for (int l = level + 2; l <= 20; l++)
        {
            Script.Frames(5);
            Assert.True(Script.Tap(Strengthen + "/ExendInfo/ItemList/ExpItem_1"));
            Until(() => CData.item.GetItemByID(weapon.nItemID).nStrengthLev == l);
        }
        Until(() => Script.Show(Strengthen + "/BreachInfo") != null);
        int stones = Amount(240001), quality = CData.item.GetItemByID(weapon.nItemID).nQuality;
        Assert.Contains("txtAmount: [73FF01]" + stones + "/10", Script.Show(Strengthen + "/BreachInfo"));
        CItemUnitData stack = CData.item.GetItemByItemTypeID(240001)[0];
        stack.nAmount -= stones - 9;
        TipPanel.s_strTipPanelTip = null;
        Assert.True(Script.Tap(Strengthen + "/BreachInfo/btnBreach"));
        Assert.Equal("Not enough materials.", TipPanel.s_strTipPanelTip);
        stack.nAmount += stones - 9;
        Script.Frames(10);
        Assert.Equal(quality, CData.item.GetItemByID(weapon.nItemID).nQuality);

        Assert.True(Script.Tap(Strengthen + "/BreachInfo/btnBreach"));
        Until(() => CData.item.GetItemByID(weapon.nItemID).nQuality == quality + 1);
        Assert.Equal(quality + 1, CData.item.GetItemByID(weapon.nItemID).nQuality);
        Assert.Equal(stones - 10, Amount(240001));
        Until(() => Script.Show(Strengthen).Contains("Strength 20/30"));
        Assert.Contains("txtStrengthenLevel: Strength 20/30", Script.Show(Strengthen));
        Assert.NotNull(Script.Show(Strengthen + "/ExendInfo"));
        Assert.True(Script.Tap("EquipStrengthenPanel(Clone)/BGPanel/sprMask"));
        Script.Frames(2);
        BackFromHero();
    }

    const string TM = "TreasureMainPanel(Clone)/";
    const string TI = "TreasureItemInfoPanel(Clone)/InfoObject/";

    // The library's first (or last) cell of a quality-3 treasure (the stars and wash tables' rows).
    static string TreasureCell(bool last = false)
    {
        const string list = TM + "ZYListPanel/ZYListObject/ZYListScrollView/GameObject/";
        string found = null;
        for (int row = 0; row < 5; row++)
            for (int col = 0; col < 2; col++)
            {
                string name = Script.Show(list + row + "/" + col + "/txtZYName") ?? "";
                if ((name.Contains("Jade Seal") || name.Contains("Bronze Mirror")) && (found == null || last))
                    found = list + row + "/" + col;
            }
        return found;
    }

    [Fact]
    public void A11_RaisesATreasuresStars()
    {
        OpenFunctions(2006, 2010);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnTreasure", "wait TreasureMainPanel", "frames 3",
            "tap " + TM + "Anchor-Left/GameObject/BtnLibrary", "frames 5" }));
        Assert.True(Script.Run(new[] { "tap " + TreasureCell(), "wait TreasureItemInfoPanel", "frames 3",
            "tap " + TI + "Buttons/BtnUpgradeStar", "frames 3" }));
        CItemUnitData treasure = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
        int star = treasure.nStar, essence = Amount(240003);
        if (star < 3)
        {
            Assert.Contains("UIMetailItem_1/txtAmount: [73FF01]" + essence + "/" + 5 * (star + 1), Script.Show(TI + "UpgradeStarPanel"));
            Assert.True(Script.Tap(TI + "UpgradeStarPanel/BtnUpgrade"));
            Script.Frames(10);
            Assert.Equal(star + 1, CData.item.GetItemByID(treasure.nItemID).nStar);
            Assert.Equal(essence - 5 * (star + 1), Amount(240003));
            Assert.Contains("ZYItemCell/txtStar: " + (star + 1), Script.Show(TI + "UpgradeStarPanel"));
        }
        Assert.True(Script.Run(new[] { "tap TreasureItemInfoPanel(Clone)/MaskPanel/sprMask", "frames 3" }));
        BackToCity();
    }

    // Forging from the treasure library: a treasure's info panel opens on its forging page (the
    // library opens it with the upgrade action, which the panel takes to forging); forging raises
    // its five forged values for Treasure Essence, and the next wash query (1468 type 1) reads them back.
    [Fact]
    public void A11_ForgesATreasure()
    {
        OpenFunctions(2006, 2010);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnTreasure", "wait TreasureMainPanel", "frames 3",
            "tap " + TM + "Anchor-Left/GameObject/BtnLibrary", "frames 5" }));
        Assert.True(Script.Run(new[] { "tap " + TreasureCell(), "wait TreasureItemInfoPanel", "frames 3" }));
        long id = CGlobalData.nowSelectTreasureItemID;
        int life = CData.item.GetItemByID(id).nWashLife, essence = Amount(240003);
        Assert.Contains("LifeWash/txtAttribValue: [e7e7e7]" + life + "[a2ff00]/100", Script.Show(TI + "ForgingPanel"));
        Assert.True(Script.Tap(TI + "ForgingPanel/BtnForging"));
        Until(() => CData.item.GetItemByID(id).nWashLife != life);
        life = System.Math.Min(100, life + 20);
        Assert.Equal(life, CData.item.GetItemByID(id).nWashLife);
        Assert.Equal(essence - 2, Amount(240003));
        Assert.Contains("LifeWash/txtAttribValue: [e7e7e7]" + life + "[a2ff00]/100", Script.Show(TI + "ForgingPanel"));
        CData.item.GetItemByID(id).nWashLife = 0;
        CData.item.QueryItemWashInfo(id);
        Until(() => CData.item.GetItemByID(id).nWashLife != 0);
        Assert.Equal(life, CData.item.GetItemByID(id).nWashLife);
        Assert.True(Script.Run(new[] { "tap TreasureItemInfoPanel(Clone)/MaskPanel/sprMask", "frames 3" }));
        BackToCity();
    }

    // A treasure forged to its tops breaks through for 10 Treasure Essence: its tops double. Short
    // of the essence, the forging page only tips. (The library's last treasure: the others' tests
    // forge the first.)
    [Fact]
    public void A11_BreaksThroughATreasure()
    {
        OpenFunctions(2006, 2010);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnTreasure", "wait TreasureMainPanel", "frames 3",
            "tap " + TM + "Anchor-Left/GameObject/BtnLibrary", "frames 5" }));
        Assert.True(Script.Run(new[] { "tap " + TreasureCell(true), "wait TreasureItemInfoPanel", "frames 3" }));
        long id = CGlobalData.nowSelectTreasureItemID;
        for (int i = 0; i < 5 && Script.Show(TI + "ForgingPanel/BtnForging") != null; i++)
        {
            int life = CData.item.GetItemByID(id).nWashLife;
            Assert.True(Script.Tap(TI + "ForgingPanel/BtnForging"));
            Until(() => CData.item.GetItemByID(id).nWashLife != life);
        }
        int essence = Amount(240003);
        string page = Script.Show(TI + "ForgingPanel");
        Assert.Contains("LifeWash/txtAttribValue: [e7e7e7]100/100", page);
        Assert.Contains("UIMetailItem_1/txtAmount: [73FF01]" + essence + "/10", page);
        CItemUnitData stack = CData.item.GetItemByItemTypeID(240003)[0];
        stack.nAmount -= essence - 9;
        TipPanel.s_strTipPanelTip = null;
        Assert.True(Script.Tap(TI + "ForgingPanel/BtnBreach"));
        Assert.Equal("Not enough Treasure Essence[-].", TipPanel.s_strTipPanelTip);
        stack.nAmount += essence - 9;
        Script.Frames(10);
        Assert.Equal(0, CData.item.GetItemByID(id).nBreakThroughLev);

        Assert.True(Script.Tap(TI + "ForgingPanel/BtnBreach"));
        Until(() => CData.item.GetItemByID(id).nBreakThroughLev == 1);
        Assert.Equal(1, CData.item.GetItemByID(id).nBreakThroughLev);
        Assert.Equal(essence - 10, Amount(240003));
        Until(() => Script.Show(TI + "ForgingPanel").Contains("/200"));
        Assert.Contains("LifeWash/txtAttribValue: [e7e7e7]100[a2ff00]/200", Script.Show(TI + "ForgingPanel"));
        Assert.True(Script.Run(new[] { "tap TreasureItemInfoPanel(Clone)/MaskPanel/sprMask", "frames 3" }));
        BackToCity();
    }

    // Decomposing: with nothing chosen the page only tips; a chosen treasure is decomposed into
    // Treasure Essence, shown in the award panel.
    [Fact]
    public void A13_DecomposesATreasure()
    {
        const string Page = TM + "ZYDeCompositePanel/";
        OpenFunctions(2006, 2015);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnTreasure", "wait TreasureMainPanel", "frames 3",
            "tap " + TM + "Anchor-Left/GameObject/BtnDecompose", "frames 5" }));
        TipPanel.s_strTipPanelTip = null;
        Assert.True(Script.Tap(Page + "SelectTreasures/BtnDecompose"));
        Assert.Equal("Choose the treasures to decompose.", TipPanel.s_strTipPanelTip);

        int treasures = CData.item.GetAllTreasures(true).Count, essence = Amount(240003);
        Assert.True(Script.Tap(Page + "FullTreasureList/TreasureList/Scroll View/GameObject/0/0"));
        Assert.Contains("ItemCell_1/sprQuality", Script.Show(Page + "SelectTreasures"));
        Assert.True(Script.Tap(Page + "SelectTreasures/BtnDecompose"));
        Assert.True(Script.Wait("CommonAwardPanel"));
        Assert.Contains("NameLabel: Treasure Essence", Script.Show("CommonAwardPanel(Clone)"));
        Assert.Equal(treasures - 1, CData.item.GetAllTreasures(true).Count);
        Assert.Equal(essence + 5, Amount(240003));
        CloseAward();
        BackToCity();
    }

    // Washing a treasure once shows the new attributes beside the present ones; keeping them
    // makes them the treasure's. With neither Treasure Essence nor gold for it, the pay panel.
    [Fact]
    public void A12_WashesATreasureAndKeepsTheResult()
    {
        const string Wash = TI + "WashPanel/";
        OpenFunctions(2006, 2011);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnTreasure", "wait TreasureMainPanel", "frames 3",
            "tap " + TM + "Anchor-Left/GameObject/BtnLibrary", "frames 5" }));
        Assert.True(Script.Run(new[] { "tap " + TreasureCell(), "wait TreasureItemInfoPanel", "frames 3", "tap " + TI + "Buttons/BtnWash", "frames 3" }));
        CItemUnitData treasure = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
        int washes = treasure.nRefineCnt, essence = Amount(240003), gold = CData.playerInfo.nEMoney;
        CItemUnitData stack = CData.item.GetItemByItemTypeID(240003)[0];
        stack.nAmount -= essence;
        CData.playerInfo.nEMoney = 0;
        Assert.True(Script.Tap(Wash + "BtnWashOnce"));
        Assert.True(Script.Wait("PayPanel"));
        stack.nAmount += essence;
        CData.playerInfo.nEMoney = gold;
        Assert.True(Script.Run(new[] { "tap PayPanel(Clone)/PanelMain/btnCancel", "frames 10" }));
        Assert.Null(Script.Show("PayPanel(Clone)"));
        Assert.Equal(essence, Amount(240003));
        Assert.Equal(washes, CData.item.GetItemByID(treasure.nItemID).nRefineCnt);

        Assert.True(Script.Tap(Wash + "BtnWashOnce"));
        Script.Frames(10);
        string page = Script.Show(TI + "WashPanel");
        Assert.Contains("WashAttribNext/WashAttrib_1/txtAttribInfo: Life5", page);
        Assert.Contains("txtWashLevel: [5fd1ff]Wash level: [ffd97d]Lv.", page);
        // Closing with the results not kept asks first; cancelled, the page stays.
        Assert.True(Script.Run(new[] { "tap TreasureItemInfoPanel(Clone)/MaskPanel/sprMask", "wait CommonConfirmPanel" }));
        Assert.Contains("content: Closing drops the wash results you have not kept. Close anyway?", Script.Show("CommonConfirmPanel(Clone)"));
        Assert.True(Script.Tap("CommonConfirmPanel(Clone)/PanelMain/btnCancel"));
        Assert.Equal(essence - 1, Amount(240003));
        Assert.True(Script.Tap(Wash + "BtnWashOK"));
        Script.Frames(10);
        treasure = CData.item.GetItemByID(treasure.nItemID);
        Assert.Equal(washes + 1, treasure.nRefineCnt);
        Assert.Equal(5, treasure.nRefineAttribValue_1);
        Assert.Contains("WashAttribNow/WashAttrib_1/txtAttribInfo: Life5", Script.Show(TI + "WashPanel"));
        Assert.True(Script.Run(new[] { "tap TreasureItemInfoPanel(Clone)/MaskPanel/sprMask", "frames 3" }));
        BackToCity();
    }

    // Washing five times opens the results to choose from: keeping with none chosen only tips; the
    // second chosen is kept. Five more, dropped, leave the treasure as it was.
    [Fact]
    public void A12_WashesFiveTimesAndKeepsOneOrDropsThem()
    {
        const string Reply = "TreasureItemInfoPanel(Clone)/TreasureWashReponsePanel/PanelMain/";
        OpenFunctions(2006, 2011);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnTreasure", "wait TreasureMainPanel", "frames 3",
            "tap " + TM + "Anchor-Left/GameObject/BtnLibrary", "frames 5" }));
        Assert.True(Script.Run(new[] { "tap " + TreasureCell(), "wait TreasureItemInfoPanel", "frames 3", "tap " + TI + "Buttons/BtnWash", "frames 3" }));
        long id = CGlobalData.nowSelectTreasureItemID;
        int essence = Amount(240003);
        Assert.True(Script.Tap(TI + "WashPanel/BtnWashFive"));
        Until(() => Script.Show(Reply) != null);
        Assert.Equal(essence - 5, Amount(240003));
        TipPanel.s_strTipPanelTip = null;
        Assert.True(Script.Tap(Reply + "Buttons/BtnChange"));
        Assert.Equal("Choose a result to keep.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Run(new[] { "tap " + Reply + "AttribList/AttribChooseCell(Clone)/BtnChoose", "tap " + Reply + "Buttons/BtnChange" }));
        Until(() => CData.item.GetItemByID(id).nRefineAttribValue_1 == 10);
        Assert.Equal(10, CData.item.GetItemByID(id).nRefineAttribValue_1);
        Assert.False(CGlobalData.saveTreasureWashData.HasWashInfo());

        Assert.True(Script.Tap(Reply + "Buttons/BtnWashFive"));
        Until(() => CGlobalData.saveTreasureWashData.HasWashInfo());
        Assert.True(Script.Tap(Reply + "Buttons/BtnCancel"));
        Until(() => !CGlobalData.saveTreasureWashData.HasWashInfo());
        Assert.False(CGlobalData.saveTreasureWashData.HasWashInfo());
        Assert.Equal(10, CData.item.GetItemByID(id).nRefineAttribValue_1);
        Assert.Equal(essence - 10, Amount(240003));
        Assert.True(Script.Run(new[] { "tap " + Reply + "sprTitle/btnClose", "frames 2" }));
        Assert.Null(Script.Show(Reply));
        Assert.True(Script.Run(new[] { "tap TreasureItemInfoPanel(Clone)/MaskPanel/sprMask", "frames 3" }));
        BackToCity();
    }

    // Composing: with every treasure worn (none free to compose; marked worn on the client for one
    // tap) the quick pick only tips; with them free it takes two quality-3 treasures, and they
    // become a Golden Seal.
    [Fact]
    public void A13_ComposesTwoTreasuresIntoABetterOne()
    {
        const string Page = TM + "ZYCompositePanel/Anchor-Bottom/GameObject/";
        OpenFunctions(2006, 2015);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnTreasure", "wait TreasureMainPanel", "frames 3",
            "tap " + TM + "Anchor-Left/GameObject/BtnForging", "frames 5" }));
        var free = CData.item.GetTreasuresByQuality(0, true);
        try
        {
            free.ForEach(t => t.nSaverID = CData.role.GetRoleByIndex(0).nID);
            TipPanel.s_strTipPanelTip = null;
            Assert.True(Script.Tap(Page + "BtnFastAdd"));
            Assert.Equal("Not enough treasures to compose.", TipPanel.s_strTipPanelTip);
        }
        finally
        {
            free.ForEach(t => t.nSaverID = 0);
        }
        Assert.True(Script.Run(new[] { "frames 10", "tap " + Page + "BtnFastAdd", "frames 3" }));
        int treasures = CData.item.GetAllTreasures(true).Count, seals = Amount(170002);
        Assert.True(Script.Tap(Page + "BtnComposite"));
        Assert.True(Script.Wait("CommonAwardPanel"));
        Assert.Contains("NameLabel: Golden Seal", Script.Show("CommonAwardPanel(Clone)"));
        Assert.Equal(seals + 1, Amount(170002));
        Assert.Equal(treasures - 1, CData.item.GetAllTreasures(true).Count);
        CloseAward();
        BackToCity();
    }

    // The gold heart fed Treasure Essence (dict_gold_heart.csv: 1 a time for 10 EXP): two feeds
    // fill the 20 EXP the next level needs, and the heart is a level up.
    [Fact]
    public void A13_FeedsTheGoldHeartALevelUp()
    {
        const string Page = TM + "ZYUpgradePanel/";
        const string Up = Page + "Anchor-Right/GameObject/ZYUpgradeInfoPage/UpgradeButtons/ActionLayer/BtnUpgrade";
        OpenFunctions(2006, 2010);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnTreasure", "wait TreasureMainPanel", "frames 3",
            "tap " + TM + "Anchor-Left/GameObject/BtnUpgrade", "frames 5" }));
        int essence = Amount(240003);
        Assert.Contains("GoldHeartInfo/txtLevel: Lv.0", Script.Show(Page));
        for (int i = 1; i <= 2; i++)
        {
            Assert.True(Script.Tap(Up));
            Until(() => Amount(240003) == essence - i);
        }
        Until(() => CData.playerInfo.nGoldHeartLevel == 1);
        Assert.Equal(1, CData.playerInfo.nGoldHeartLevel);
        Assert.Equal(essence - 2, Amount(240003));
        Until(() => Script.Show(Page).Contains("txtLevel: Lv.1"));
        string page = Script.Show(Page);
        Assert.Contains("GoldHeartInfo/txtLevel: Lv.1", page);
        Assert.Contains("GoldHeartInfo/EXPBar/txtValue: 0/30", page);
        BackToCity();
    }

    // Inheriting hands a treasure's washes (count and attributes) on to another, whose own are
    // replaced; the first is left with none. Each side is picked on the selection page (the
    // source list holds only washed treasures: one is washed first if none is).
    [Fact]
    public void A13_InheritsATreasuresWashes()
    {
        const string Page = TM + "ZYInheritPanel/", Pick = TM + "ZYInheritSelectPanel/PanelMain/";
        OpenFunctions(2006, 2010, 2011, 2016);
        if (!CData.item.GetAllTreasures(true).Any(i => i.nRefineCnt > 0))
        {
            Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnTreasure", "wait TreasureMainPanel", "frames 3",
                "tap " + TM + "Anchor-Left/GameObject/BtnLibrary", "frames 5" }));
            Assert.True(Script.Run(new[] { "tap " + TreasureCell(), "wait TreasureItemInfoPanel", "frames 3", "tap " + TI + "Buttons/BtnWash", "frames 3",
                "tap " + TI + "WashPanel/BtnWashOnce", "frames 10", "tap " + TI + "WashPanel/BtnWashOK", "frames 10",
                "tap TreasureItemInfoPanel(Clone)/MaskPanel/sprMask", "frames 3" }));
            BackToCity();
        }
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnTreasure", "wait TreasureMainPanel", "frames 3",
            "tap " + TM + "Anchor-Left/GameObject/BtnInherit", "frames 5",
            "tap " + Page + "LeftTreasureInfo", "frames 3", "tap " + Pick + "TreasureList/Scroll View/GameObject/0/0", "tap " + Pick + "ActionInfo/BtnOK", "frames 3",
            "tap " + Page + "RightTreasureInfo", "frames 3", "tap " + Pick + "TreasureList/Scroll View/GameObject/0/0", "tap " + Pick + "ActionInfo/BtnOK", "frames 3" }));
        Assert.Contains("LeftTreasureInfo/WashAttrib/WashAttrib_1/txtAttribInfo: Life: +", Script.Show(Page));
        Assert.True(Script.Run(new[] { "tap " + Page + "ActionButton/UICheckBoxObject", "tap " + Page + "ActionButton/BtnChange", "wait CommonConfirmPanel" }));
        Assert.Contains("content: Hand on the wash count and the washed attributes to the second treasure?", Script.Show("CommonConfirmPanel(Clone)"));
        CItemUnitData from = CData.item.GetAllTreasures(true).First(i => i.nRefineCnt > 0);
        int washes = from.nRefineCnt, value = from.nRefineAttribValue_1;
        Assert.True(Script.Tap("CommonConfirmPanel(Clone)/PanelMain/btnOK"));
        Until(() => CData.item.GetItemByID(from.nItemID).nRefineCnt == 0);
        Assert.Equal(0, CData.item.GetItemByID(from.nItemID).nRefineCnt);
        CItemUnitData to = CData.item.GetAllTreasures(true).First(i => i.nRefineCnt > 0);
        Assert.Equal(washes, to.nRefineCnt);
        Assert.Equal(value, to.nRefineAttribValue_1);
        BackToCity();
    }

    // An EXP item used on a hero below the player's level gives it its EXP (100 a Small EXP
    // Potion); on a hero the player doesn't have it is refused and kept.
    [Fact]
    public void ExpItemOnAHero()
    {
        CRoleUnitData hero = Enumerable.Range(0, 10).Select(i => CData.role.GetRoleByIndex(i))
            .First(r => r != null && r.nLevel < CData.playerInfo.nLev);
        CItemUnitData potion = CData.item.GetBagItemList().First(i => i.nItemTypeID == 141102);
        int potions = Amount(141102), level = hero.nLevel, exp = hero.nExp;
        CData.item.UseItem(hero.nID, potion.nItemID, 1);
        Script.Frames(10);
        Assert.Equal(potions - 1, Amount(141102));
        hero = CData.role.GetRoleByID(hero.nID);
        Assert.True(hero.nLevel > level || hero.nExp == exp + 100);
        CData.item.UseItem(999999, potion.nItemID, 1);
        Script.Frames(10);
        Assert.Equal(potions - 1, Amount(141102));
    }
}
