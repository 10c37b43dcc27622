// Shops, draws and pay, run from the city as a user runs them: the Player's taps, the game's own
// panels and requests, the GameServer stand-in's answers (stubs/GameServer/Shops.cs) from the
// shipped shop_item, lucky_draw and recharge tables.
using GameServer;
using Player;
using UnityEngine;
using Xunit;

[Collection("City")]
public class ShopsTests
{
    const string Recharge = "RechangePanel(Clone)";
    const string Shop = "ShopMainPanel(Clone)/MainPanel/";
    const string Cells = Shop + "ShopInfo/ItemList/ItemScrollView/GameObject/";
    const string Exchange = Shop + "GeneralShopExchangeItemPanel/ExchangeBtn";

    // Opens the shop on its treasure tab (its goods sorted flagged first, then by id: 802, 801 /
    // 803, 804).
    static void OpenShop()
    {
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/Buttons/btnShop"));
        Assert.True(Script.Wait("ShopMainPanel"));
        Script.Tap(Shop + "ButtonList/BtnTreasureShop");
    }

    static void BackToCity()
    {
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // The extreme draw opens from the equipment draw.
    static void OpenTheExtremeDraw()
    {
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnWeapon"));
        Assert.True(Script.Wait("LotteryEquipPanel"));
        Assert.True(Script.Tap("LotteryEquipPanel(Clone)/Main/btnExtreme"));
        Assert.True(Script.Wait("LotteryEquipExtremePanel"));
    }

    // A cell's exchange button opens the exchange pane; its button buys.
    static void Buy(string cell)
    {
        Assert.True(Script.Tap(Cells + cell + "/btnExchange"));
        Assert.True(Script.Tap(Exchange));
        Script.Frames(5);
    }

    // Buying from a shop tab: the coins go, the server counts the purchase.
    [Fact]
    public void BuyFromTheTreasureShopTab()
    {
        OpenShop();
        int coins = CData.playerInfo.nMoney;
        int bought = CData.shop.GetShopItemBuyTimes(8, 801);
        Buy("0/1");
        Assert.Equal(coins - 1000, CData.playerInfo.nMoney);
        Assert.Equal(bought + 1, CData.shop.GetShopItemBuyTimes(8, 801));
        Assert.Equal("You bought " + CStringUtils.GetStringByItemQuality("Iron Ingotx1", 2) + ".", TipPanel.s_strTipPanelTip);
        BackToCity();
    }

    // The shop opens on its first tab, the arena's (shop_item.csv type 1): its goods cost arena
    // points, the player's (the arena's); a buy pays them.
    [Fact]
    public void TheShopOpensOnTheArenaGoods()
    {
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/Buttons/btnShop"));
        Assert.True(Script.Wait("ShopMainPanel"));
        Script.Frames(10);
        Assert.Equal(Player.Program.Server.Player.ArenaScore, CData.playerInfo.nArenaScore);
        string goods = Script.Show(Shop + "ShopInfo");
        Assert.Contains("0/0/txtItemName: " + CStringUtils.GetStringByItemQuality("Jade Token", 2), goods);
        Assert.Contains("1/0/txtItemName: " + CStringUtils.GetStringByItemQuality("Dragon Pearl", 2), goods);
        Assert.Contains("CurrencyUnit1/Label: Arena points:", goods);
        int points = CData.playerInfo.nArenaScore;
        Buy("0/0");
        Assert.Equal(points - 100, CData.playerInfo.nArenaScore);
        Assert.Equal("You bought " + CStringUtils.GetStringByItemQuality("Jade Tokenx1", 2) + ".", TipPanel.s_strTipPanelTip);
        BackToCity();
    }

    // Treasure points pay for the flagged item, twice a day: the cell counts down, the points shown
    // drop; a third buy is refused by the server; an item dearer than the points left is refused
    // by the game before it asks; gold short opens the pay prompt. The march shop's goods are paid
    // in march coins, and one dearer than them gets its own tip.
    [Fact]
    public void ShopRefusesWhatThePlayerCannotPay()
    {
        OpenShop();
        Buy("0/0");
        Buy("0/0");
        Assert.Equal(2, CData.shop.GetShopItemBuyTimes(8, 802));
        Assert.Contains("Limit: 0/2 left today", Script.Show(Cells + "0/0"));
        Assert.Contains("CurrencyUnit1/value: 600", Script.Show(Shop + "ShopInfo/CurrencyUnitList"));
        Buy("0/0");
        Assert.Equal("No purchases of this item are left.", TipPanel.s_strTipPanelTip);
        Assert.Equal(2, CData.shop.GetShopItemBuyTimes(8, 802));
        Buy("1/1");
        Assert.Equal("Not enough treasure points.", TipPanel.s_strTipPanelTip);
        Buy("1/0");
        Assert.True(Script.Wait("PayPanel"));
        Assert.True(Script.Tap("PayPanel(Clone)/PanelMain/btnCancel"));
        Assert.True(Script.Tap(Shop + "ButtonList/BtnExpeditionShop"));
        int coins = CData.playerInfo.nExpeditionScore;
        Buy("0/0");
        Assert.Equal(coins - 100, CData.playerInfo.nExpeditionScore);
        Assert.Contains("CurrencyUnit1/value: " + (coins - 100), Script.Show(Shop + "ShopInfo/CurrencyUnitList"));
        Buy("1/0");
        Assert.Equal("Not enough march coins.", TipPanel.s_strTipPanelTip);
        BackToCity();
    }

    // Tapping the gold "+" opens the recharge shop; buying a pack goes to the SDK, which answers
    // unpaid: the game's own unpaid path shows its tip and no gold comes.
    [Fact]
    public void RechargeFromTheCityRunsToTheUnpaidPath()
    {
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/EMoney/BtnAdd"));
        Assert.True(Script.Wait("RechangePanel"));
        Assert.Contains("txtTitle: 300 Gold", Script.Show(Recharge + "/PanelMain/RScroll View"));
        Assert.True(Script.Tap(Recharge + "/PanelMain/RScroll View/RItem(Clone)/btnBuy"));
        // the confirm fills: the price and the gold (comm_emoney, the currency word the icon takes)
        Assert.Contains("txtTitle: Pay $6 for 60 gold?", Script.Show(Recharge + "/RechargeBuyPanel/PanelMain"));
        Assert.True(Script.Tap(Recharge + "/RechargeBuyPanel/PanelMain/btnOK"));
        Script.Frames(5);
        Assert.Equal("The payment did not go through.", TipPanel.s_strTipPanelTip);
        Assert.Equal(gold, CData.playerInfo.nEMoney);
        Assert.True(Script.Tap(Recharge + "/PanelMain/btnClose"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // A payment goes through only on the test's own call: the gold is credited, the shop counts
    // the pack (60 gold: below vip.csv's VIP 1, which the other jobs' tests expect at VIP 0).
    [Fact]
    public void APaymentCreditsTheGoldAndTheShopCountsIt()
    {
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/EMoney/BtnAdd"));
        Assert.True(Script.Wait("RechangePanel"));
        int gold = CData.playerInfo.nEMoney;
        int packs = CData.playerInfo.GetRechargeShopItemBuyAmount(1);
        Assert.True(GameSession.CompletePayment(1));
        Script.Frames(10);
        Assert.Equal(gold + 60, CData.playerInfo.nEMoney);
        Assert.Equal(packs + 1, CData.playerInfo.GetRechargeShopItemBuyAmount(1));
        Assert.True(Script.Tap(Recharge + "/PanelMain/btnClose"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // Stamina "+": the buy page prices the day's next purchase in gold (fun_config 3001, its cost
    // rows); buying adds config.csv type 3's amount and counts one of the VIP's purchases; none is
    // bought past the cap.
    [Fact]
    public void BuyStamina()
    {
        const string Page = "CommonBuyPanel(Clone)/MainPanel/PanelHasTimes";
        int gold = CData.playerInfo.nEMoney;
        int stamina = CData.playerInfo.nStrength;
        int bought = CData.playerInfo.GetFunUserTime(3);
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/SP/BtnAdd"));
        Assert.True(Script.Wait("CommonBuyPanel"));
        Assert.Contains("txtInfo/UICost/txtValue: 50", Script.Show(Page));
        Assert.True(Script.Tap(Page + "/btnOK"));
        Assert.Equal(stamina + 120, CData.playerInfo.nStrength);
        Assert.Equal(gold - 50, CData.playerInfo.nEMoney);
        Assert.Equal(bought + 1, CData.playerInfo.GetFunUserTime(3));
        Assert.Equal("Bought 120 stamina.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap("CommonBuyPanel(Clone)/MainPanel/PanelBackground/btnClose"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        // Bought on, day after day (VIP 0's purchases a day), until the next 120 would pass config.csv
        // type 3's cap (999): the page refuses with the game's tip, nothing is bought.
        string[] buy = { "tap MainHUDMainPanel(Clone)/TopContainer/SP/BtnAdd", "wait CommonBuyPanel", "tap " + Page + "/btnOK" };
        string[] close = { "tap CommonBuyPanel(Clone)/MainPanel/PanelBackground/btnClose", "wait MainHUDMainPanel" };
        for (int i = 0; i < 10; i++)
        {
            if (CData.playerInfo.GetFunUserTime(3) >= Utils.GetHeroVipFunConfigUnit(3001).nFunTimes)
            {
                Assert.True(GameSession.NewDay());
                Script.Frames(5);
            }
            if (CData.playerInfo.nStrength + 120 > 999)
                break;
            Assert.True(Script.Run(buy) && Script.Run(close));
        }
        stamina = CData.playerInfo.nStrength;
        gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Run(buy));
        Assert.Equal("That would take your stamina over its cap.", TipPanel.s_strTipPanelTip);
        Assert.Equal(stamina, CData.playerInfo.nStrength);
        Assert.Equal(gold, CData.playerInfo.nEMoney);
        Assert.True(Script.Run(close));
        // The day turns: the purchase count is back where the test found it.
        Assert.True(GameSession.NewDay());
        Script.Frames(5);
        Assert.Equal(bought, CData.playerInfo.GetFunUserTime(3));
    }

    // Action points "+" (shown on the world map): as stamina, priced by fun_config 3003's cost rows; config.csv type 30's amount.
    [Fact]
    public void BuyActionPoints()
    {
        const string Page = "CommonBuyPanel(Clone)/MainPanel/PanelHasTimes";
        int gold = CData.playerInfo.nEMoney, points = CData.playerInfo.nProactivePoint;
        int bought = CData.playerInfo.GetFunUserTime(9);
        Assert.True(Script.Run(new[]
        {
            "tap MainHUDMainPanel(Clone)/BottomRightContainer/BtnMain",
            "tap MainHUDMainPanel(Clone)/TopContainer/MP/BtnAdd",
            "wait CommonBuyPanel",
        }));
        Assert.Contains("txtInfo/UICost/txtValue: 50", Script.Show(Page));
        Assert.True(Script.Tap(Page + "/btnOK"));
        Assert.Equal(points + 50, CData.playerInfo.nProactivePoint);
        Assert.Equal(gold - 50, CData.playerInfo.nEMoney);
        Assert.Equal(bought + 1, CData.playerInfo.GetFunUserTime(9));
        Assert.Equal("Bought 50 action points.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap("CommonBuyPanel(Clone)/MainPanel/PanelBackground/btnClose"));
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/BottomRightContainer/BtnMainWorld"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.True(GameSession.NewDay());
        Script.Frames(5);
        Assert.Equal(bought, CData.playerInfo.GetFunUserTime(9));
    }

    // Coins "+" (Midas): one purchase costs the day's fee in gold and gives the level's coins.
    [Fact]
    public void BuyCoinsWithGold()
    {
        int gold = CData.playerInfo.nEMoney;
        int coins = CData.playerInfo.nMoney;
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/Money/BtnAdd"));
        Assert.True(Script.Wait("MidasPanel"));
        string before = Script.Show("MidasPanel(Clone)/MainPanel");
        Assert.Contains("Coin: 5000", before);
        Assert.Contains("Tip3: The count starts again every day.", before);
        Assert.True(Script.Tap("MidasPanel(Clone)/MainPanel/btnOK"));
        Assert.Equal(coins + 5000, CData.playerInfo.nMoney);
        Assert.Equal(gold - 10, CData.playerInfo.nEMoney);
        Assert.Equal("You got 5000 coins.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap("MidasPanel(Clone)/MainPanel/btnClose"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        // The day's purchases used up (fun_config.csv 2007's times at the VIP level): "+" opens the buy
        // prompt on its VIP page and buys nothing.
        GameServer.Player me = Player.Program.Server.Player;
        int used = me.CoinBuys;
        try
        {
            Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Money/BtnAdd", "wait MidasPanel", "frames 5" }));
            for (int i = used; i < CConfig.FunConfig.GetVipFunConfigUnit(2007, CData.playerInfo.nVip).nFunTimes; i++)
                Assert.True(Script.Run(new[] { "tap MidasPanel(Clone)/MainPanel/btnOK", "frames 10" }));
            CityFixture.Until(() => GameObject.Find("MidasPanel(Clone)/MainPanel/btnAddTime") != null);
            coins = CData.playerInfo.nMoney;
            Assert.True(Script.Run(new[] { "tap MidasPanel(Clone)/MainPanel/btnAddTime", "wait CommonBuyPanel" }));
            Assert.Null(GameObject.Find("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes"));
            Assert.True(Script.Run(new[] { "tap CommonBuyPanel(Clone)/MainPanel/PanelBackground/btnClose", "tap MidasPanel(Clone)/MainPanel/btnClose", "wait MainHUDMainPanel" }));
            Assert.Equal(coins, CData.playerInfo.nMoney);
        }
        finally
        {
            me.CoinBuys = used;
        }
    }

    // Recruit: the day's free single draw, one paid with the Recruit Token held (config.csv 2301),
    // then a single draw for config.csv's gold price, then a ten draw; each result page shows what
    // lucky_draw.csv's pool gave.
    [Fact]
    public void DrawHeroesOnceAndTenTimes()
    {
        const string Lottery = "LotteryGeneralPanel(Clone)/";
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnJoin"));
        Assert.True(Script.Wait("LotteryGeneralPanel"));
        int gold = CData.playerInfo.nEMoney;
        bool free = CData.playerInfo.nDrawGeneralsFreeTime <= Utils.GetServerTimeStamp();
        Assert.True(Script.Tap(Lottery + "Main/One"));
        Script.Frames(70);
        Assert.Contains("Item: sprite", Script.Show(Lottery + "One"));
        Assert.True(CData.playerInfo.nDrawGeneralsFreeTime > Utils.GetServerTimeStamp());
        Assert.Equal(gold, CData.playerInfo.nEMoney);
        Assert.True(Script.Tap(Lottery + "One/SureBtn"));
        if (free)
        {
            Assert.NotNull(GameObject.Find(Lottery + "Main/One/UseItem"));
            Assert.True(Script.Tap(Lottery + "Main/One"));
            Script.Frames(70);
            Assert.Contains("Item: sprite", Script.Show(Lottery + "One"));
            Assert.Equal(gold, CData.playerInfo.nEMoney);
            Assert.True(Script.Tap(Lottery + "One/SureBtn"));
        }
        Assert.Equal(0, CData.item.GetAmountByTypeID(240006L));
        Assert.Contains("One/NoFree/PriceLabel: 100", Script.Show(Lottery + "Main"));
        gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Tap(Lottery + "Main/One"));
        Script.Frames(70);
        Assert.Equal(gold - 100, CData.playerInfo.nEMoney);
        Assert.True(Script.Tap(Lottery + "One/SureBtn"));
        Assert.True(Script.Tap(Lottery + "Main/Ten"));
        Script.Frames(160);
        Assert.Equal(gold - 1000, CData.playerInfo.nEMoney);
        Assert.Contains("Result9/Item: sprite", Script.Show(Lottery + "Ten"));
        Assert.True(Script.Tap(Lottery + "Ten/ContinueBtn"));
        Assert.True(Script.Tap(Lottery + "Ten/SureBtn"));
        BackToCity();
    }

    // Equipment draw: the day's free single draw (its next free time set), then ten for gold.
    [Fact]
    public void DrawEquipmentOnceAndTenTimes()
    {
        const string Lottery = "LotteryEquipPanel(Clone)/";
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnWeapon"));
        Assert.True(Script.Wait("LotteryEquipPanel"));
        int gold = CData.playerInfo.nEMoney;
        bool free = CData.playerInfo.nDrawItemFreeTime <= Utils.GetServerTimeStamp();
        Assert.True(Script.Tap(Lottery + "Main/One"));
        Script.Frames(70);
        Assert.Contains("Item: sprite", Script.Show(Lottery + "One"));
        Assert.True(CData.playerInfo.nDrawItemFreeTime > Utils.GetServerTimeStamp());
        Assert.Equal(free ? gold : gold - 100, CData.playerInfo.nEMoney);
        Assert.True(Script.Tap(Lottery + "One/SureBtn"));
        gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Tap(Lottery + "Main/Ten"));
        Script.Frames(160);
        Assert.Equal(gold - 900, CData.playerInfo.nEMoney);
        Assert.True(Script.Tap(Lottery + "Ten/SureBtn"));
        BackToCity();
    }

    // The VIP screen pages through vip.csv's privileges from VIP 1; a player below a page's level
    // finds its gift and bundle (shop_item.csv's VIP shop) greyed out; at the level both are taken.
    [Fact]
    public void VipScreenLocksHigherGiftsAndGivesThoseOfTheLevel()
    {
        const string Info = "VIPMainPanel(Clone)/MainPanel/sprVIPInfo/";
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/Buttons/btnVIP"));
        Assert.True(Script.Wait("VIPMainPanel"));
        string page = Script.Show(Info + "VIPDesc");
        Assert.Contains("txtVIPLevel: 1", page);
        Assert.Contains("Buy stamina 4 times a day", page);
        Assert.Contains("txtNowCost: 100", Script.Show(Info + "VIPGift/VIPEMoneyGift"));
        Assert.True(Script.Tap(Info + "btnNextPage"));
        Assert.Contains("Buy stamina 6 times a day", Script.Show(Info + "VIPDesc"));
        Assert.Contains("txtNowCost: 200", Script.Show(Info + "VIPGift/VIPEMoneyGift"));
        Assert.False(GameObject.Find(Info + "VIPGift/VIPEMoneyGift/BtnActive").GetComponent<ExButton>().isEnabled);
        Assert.True(Script.Tap(Info + "btnPrevPage"));
        // Paid up to VIP 1 (the test's own 300 gold; its popup closed): page 1's free gift (award
        // type 4: 1000 coins, 20 gold) is claimed once (1421), its bundle (shop_item 901, one a
        // player) bought for 100 gold; the payment is given back after, the VIP level too.
        int vip = CData.playerInfo.nVip;
        Assert.True(GameSession.CompletePayment(2));
        if (vip == 0)
            Assert.True(Script.Run(new[] { "wait \u00b7LevelUpPanel", "tap \u00b7LevelUpPanel(Clone)/sprMask", "frames 5" }));
        int coins = CData.playerInfo.nMoney, gold = CData.playerInfo.nEMoney, potions = CData.item.GetAmountByTypeID(141103L);
        Assert.True(Script.Tap(Info + "VIPGift/VIPFreeGift/BtnActive"));
        Script.Frames(5);
        Assert.Equal(coins + 1000, CData.playerInfo.nMoney);
        Assert.Equal(gold + 20, CData.playerInfo.nEMoney);
        Assert.Contains("Label: Claimed", Script.Show(Info + "VIPGift/VIPFreeGift/BtnActive"));
        // Without the gold the bundle opens the pay prompt.
        CityFixture.WithoutTheGold("tap " + Info + "VIPGift/VIPEMoneyGift/BtnActive", "wait PayPanel", "tap PayPanel(Clone)/PanelMain/btnCancel");
        Assert.Equal(potions, CData.item.GetAmountByTypeID(141103L));
        Assert.True(Script.Run(new[] { "tap " + Info + "VIPGift/VIPEMoneyGift/BtnActive", "wait CommonAwardPanel" }));
        Script.Frames(Script.SettleFrames);
        Assert.Equal(gold + 20 - 100, CData.playerInfo.nEMoney);
        Assert.Equal(potions + 2, CData.item.GetAmountByTypeID(141103L));
        Assert.True(Script.Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask"));
        Script.Frames(10);
        Assert.Contains("Label: Bought", Script.Show(Info + "VIPGift/VIPEMoneyGift/BtnActive"));
        Assert.True(GameSession.ForgetPayment(2));
        Script.Frames(5);
        Assert.Equal(vip, CData.playerInfo.nVip);
        BackToCity();
        Assert.Empty(CGlobalData.lstAwardList);
    }

    // A mystery shop opens (the server's event): its tab lists the goods the server drew; a refresh
    // costs the shown fee, counts one of the day's refreshes and brings new goods; with none left the
    // button offers to buy refreshes. The shop is left on its treasure tab, the mystery shop closed
    // and the day turned.
    [Fact]
    public void MysteryShopRefresh()
    {
        Assert.True(GameSession.OpenMysteryShop(2));
        CityFixture.Until(() => CData.shop.nMySteryShopType == 2);
        OpenShop();
        Assert.True(Script.Tap(Shop + "ButtonList/BtnBlackMarketShop"));
        Assert.Contains("0/0/CurrencyUnit/value", Script.Show(Shop + "ShopInfo/ItemList"));
        string fresh = Script.Show(Shop + "ShopInfo/Fresh");
        int price = int.Parse(fresh.Substring(fresh.IndexOf("PirceLabel: ") + 12).Split('\n')[0]);
        int gold = CData.playerInfo.nEMoney;
        int refreshes = CData.playerInfo.GetFunUserTime(48);
        Assert.True(Script.Tap(Shop + "ShopInfo/Fresh/RefreshButton"));
        Assert.Equal(gold - price, CData.playerInfo.nEMoney);
        Assert.Equal(refreshes + 1, CData.playerInfo.GetFunUserTime(48));
        Assert.Equal(2, CData.item.GetShowData(2).ucShopType);
        // VIP 0's three refreshes a day (fun_config 3021) used up, the button offers to buy more.
        for (int i = 0; i < 5 && CData.playerInfo.GetFunUserTime(48) < 3; i++)
        {
            Assert.True(Script.Tap(Shop + "ShopInfo/Fresh/RefreshButton"));
            Script.Frames(5);
        }
        Assert.Equal(3, CData.playerInfo.GetFunUserTime(48));
        gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Run(new[] { "tap " + Shop + "ShopInfo/Fresh/RefreshButton", "wait CommonBuyPanel" }));
        Assert.Equal(gold, CData.playerInfo.nEMoney);
        Assert.True(Script.Run(new[] { "tap CommonBuyPanel(Clone)/MainPanel/PanelBackground/btnClose", "frames 5" }));
        Assert.Null(Script.Show("CommonBuyPanel(Clone)"));
        Assert.True(GameSession.NewDay());
        Script.Frames(5);
        Assert.True(Script.Tap(Shop + "ButtonList/BtnTreasureShop"));
        Assert.True(GameSession.OpenMysteryShop(0));
        BackToCity();
        CityFixture.Until(() => CData.shop.nMySteryShopType == 0);
        Assert.Equal(0, CData.shop.nMySteryShopType);
    }

    // The mystery shop (open in its hours: the stand-in's call moves the server's clock there) sells
    // each good of its stock once: a good bought is refused the second time, and once its hours are
    // over (the clock moved out, the shop's goods still listed) a buy is refused; nothing is taken.
    // The shop is left on its treasure tab.
    [Fact]
    public void MysteryShopSellsAGoodOnceAndOnlyInItsHours()
    {
        Assert.True(GameSession.OpenMysteryShop(2));
        CityFixture.Until(() => CData.shop.nMySteryShopType == 2);
        try
        {
            OpenShop();
            Assert.True(Script.Tap(Shop + "ButtonList/BtnBlackMarketShop"));
            Assert.Contains("0/1/CurrencyUnit/value", Script.Show(Shop + "ShopInfo/ItemList"));
            int coins = CData.playerInfo.nMoney, gold = CData.playerInfo.nEMoney;
            Buy("0/0");
            Assert.StartsWith("You bought ", TipPanel.s_strTipPanelTip);
            Assert.True(CData.playerInfo.nMoney < coins || CData.playerInfo.nEMoney < gold);
            coins = CData.playerInfo.nMoney;
            gold = CData.playerInfo.nEMoney;
            Buy("0/0");
            Assert.Equal("This item is sold out.", TipPanel.s_strTipPanelTip);
            Assert.True(GameSession.OpenMysteryShop(0));
            CityFixture.Until(() => CData.shop.nMySteryShopType == 0);
            Buy("0/1");
            Assert.Equal("The mystery shop is closed.", TipPanel.s_strTipPanelTip);
            Assert.Equal(coins, CData.playerInfo.nMoney);
            Assert.Equal(gold, CData.playerInfo.nEMoney);
            Assert.True(Script.Tap(Shop + "ButtonList/BtnTreasureShop"));
            BackToCity();
        }
        finally
        {
            GameSession.OpenMysteryShop(0);
        }
        Assert.Equal(0, CData.shop.nMySteryShopType);
    }

    // The equipment draw's "+" buys its material in bulk: ten more on the buy page, one request for
    // eleven at shop_item.csv's price each.
    [Fact]
    public void BuyDrawMaterialInBulk()
    {
        const string Buy = "CommonMultipleBuyPanel(Clone)/PanelMain/";
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnWeapon"));
        Assert.True(Script.Wait("LotteryEquipPanel"));
        Assert.True(Script.Tap("LotteryEquipPanel(Clone)/Main/Exchange/BtnPlus"));
        Assert.True(Script.Wait("CommonMultipleBuyPanel"));
        Assert.True(Script.Tap(Buy + "ShopCostInfo/BtnAddTen"));
        Assert.Contains("UIImageItemObject/txtValue: 110", Script.Show(Buy + "ShopCostInfo"));
        int gold = CData.playerInfo.nEMoney;
        int bought = CData.shop.GetShopItemBuyTimes(23, 2301);
        Assert.True(Script.Tap(Buy + "btnBuy"));
        Assert.Equal(gold - 110, CData.playerInfo.nEMoney);
        Assert.Equal(bought + 11, CData.shop.GetShopItemBuyTimes(23, 2301));
        if (GameObject.Find(Buy + "btnClose") != null)
            Assert.True(Script.Tap(Buy + "btnClose"));
        BackToCity();
    }

    // With the gold spent elsewhere, Midas, the ten draws of heroes and equipment, a hero of the hero
    // shop, the extreme draw, the bulk material buy, the gold wheel and the mystery shop's refresh
    // each open the pay prompt and take nothing; the gold is given back, the mystery shop closed.
    [Fact]
    public void WithoutTheGoldDrawsAndBuysOpenThePayPrompt()
    {
        const string Cancel = "tap PayPanel(Clone)/PanelMain/btnCancel";
        int coins = CData.playerInfo.nMoney, bought = CData.shop.GetShopItemBuyTimes(23, 2301), refreshes = CData.playerInfo.GetFunUserTime(48);
        Assert.True(GameSession.OpenMysteryShop(2));
        CityFixture.Until(() => CData.shop.nMySteryShopType == 2);
        try
        {
            CityFixture.WithoutTheGold(
                "tap MainHUDMainPanel(Clone)/TopContainer/Money/BtnAdd", "wait MidasPanel",
                "tap MidasPanel(Clone)/MainPanel/btnOK", "wait PayPanel", Cancel,
                "tap MidasPanel(Clone)/MainPanel/btnClose", "wait MainHUDMainPanel",
                "tap MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnJoin", "wait LotteryGeneralPanel",
                "tap LotteryGeneralPanel(Clone)/Main/Ten", "wait PayPanel", Cancel,
                "tap LotteryGeneralPanel(Clone)/Main/GeneralShop", "wait GeneralShopPanel",
                "tap GeneralShopPanel(Clone)/Center/GameObject/RoleScrollView/GeneralShopItem(Clone)/Buy", "wait PayPanel", Cancel,
                "tap GeneralShopPanel(Clone)/Mask",
                "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel",
                "tap MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnWeapon", "wait LotteryEquipPanel",
                "tap LotteryEquipPanel(Clone)/Main/Ten", "wait PayPanel", Cancel,
                "tap LotteryEquipPanel(Clone)/Main/Exchange/BtnPlus", "wait CommonMultipleBuyPanel",
                "tap CommonMultipleBuyPanel(Clone)/PanelMain/btnBuy", "wait PayPanel", Cancel,
                "tap CommonMultipleBuyPanel(Clone)/PanelMain/btnClose",
                "tap LotteryEquipPanel(Clone)/Main/btnExtreme", "wait LotteryEquipExtremePanel",
                "tap LotteryEquipExtremePanel(Clone)/Main/One", "wait PayPanel", Cancel,
                "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel",
                "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnCricleEmoney", "wait LuckDrawCriclePanel",
                "tap LuckDrawCriclePanel(Clone)/EmoneyPanel/btnStart", "wait PayPanel", Cancel,
                "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel",
                "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnShop", "wait ShopMainPanel",
                "tap " + Shop + "ButtonList/BtnBlackMarketShop",
                "tap " + Shop + "ShopInfo/Fresh/RefreshButton", "wait PayPanel", Cancel,
                "tap " + Shop + "ButtonList/BtnTreasureShop",
                "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel");
        }
        finally
        {
            GameSession.OpenMysteryShop(0);
        }
        CityFixture.Until(() => CData.shop.nMySteryShopType == 0);
        Assert.Equal(coins, CData.playerInfo.nMoney);
        Assert.Equal(bought, CData.shop.GetShopItemBuyTimes(23, 2301));
        Assert.Equal(refreshes, CData.playerInfo.GetFunUserTime(48));
    }

    // The extreme draw (from the equipment draw): one draw for config.csv type 600's price; its
    // reply (type 51) is its own, so the equipment draw's free time stays as it was.
    [Fact]
    public void ExtremeDrawOnce()
    {
        const string Lottery = "LotteryEquipExtremePanel(Clone)/";
        OpenTheExtremeDraw();
        int gold = CData.playerInfo.nEMoney;
        int freeTime = CData.playerInfo.nDrawItemFreeTime;
        Assert.True(Script.Tap(Lottery + "Main/One"));
        Script.Frames(80);
        Assert.Contains("One/Item: sprite", Script.Show(Lottery.TrimEnd('/')));
        Assert.Equal(gold - 200, CData.playerInfo.nEMoney);
        Assert.Equal(freeTime, CData.playerInfo.nDrawItemFreeTime);
        BackToCity();
    }

    // The extreme draw's ten (config.csv type 600's ten price): its reply's ten results fill the ten
    // slots of the result page, each named; its OK goes back to the draw.
    [Fact]
    public void ExtremeDrawTenShowsTenResults()
    {
        const string Ten = "LotteryEquipExtremePanel(Clone)/Ten";
        OpenTheExtremeDraw();
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Tap("LotteryEquipExtremePanel(Clone)/Main/Ten"));
        CityFixture.Until(() => Script.Find(Ten + "/SureBtn") != null);
        string ten = Script.Show(Ten);
        for (int i = 0; i < 10; i++)
            Assert.Contains("Result" + i + "/Item/txtName: ", ten);
        Assert.Equal(gold - 1800, CData.playerInfo.nEMoney);
        Assert.True(Script.Tap(Ten + "/SureBtn"));
        Assert.NotNull(Script.Show("LotteryEquipExtremePanel(Clone)/Main"));
        BackToCity();
    }

    // The recruit screen's hero shop (config.csv 2052 opens it) lists shop_item.csv's heroes; one
    // the hero points reach is bought for its gold after the confirm page, one they don't is not offered.
    // The hero bought joins the heroes: owned in the shop, not greyed in the heroes' list. (The second
    // account buys him, so that the first keeps ZhaoYun to recruit from his fragments; then back as the first,
    // ZhaoYun taken back off the second's server record, so that the power race ranks the first above him again.)
    [Fact]
    public void BuyAHeroInTheGeneralShop()
    {
        const string Cell = "GeneralShopPanel(Clone)/Center/GameObject/RoleScrollView/GeneralShopItem(Clone)";
        AccountTests.SignIn("second");
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnJoin"));
        Assert.True(Script.Wait("LotteryGeneralPanel"));
        Assert.True(Script.Tap("LotteryGeneralPanel(Clone)/Main/GeneralShop"));
        Assert.True(Script.Wait("GeneralShopPanel"));
        Assert.Contains("RoleName/txtRoleName: [e7e7e7]ZhaoYun", Script.Show(Cell));
        // SimaYi asks 500 hero points (shop_lev), more than the player has: no buy button, the points needed.
        Transform simaYi = System.Array.Find(GameObject.Find(Cell).transform.parent.GetComponentsInChildren<GeneralShopItem>(), c => c.transform.Find("RoleName/txtRoleName").GetComponent<UILabel>().text.EndsWith("SimaYi")).transform;
        Assert.False(simaYi.Find("Buy").gameObject.activeSelf);
        string need = simaYi.Find("NotEngough/ActiveProgressBar/txtValue").GetComponent<UILabel>().text;
        Assert.Equal("[ffd97d]" + CData.playerInfo.nGeneralsPoint + "/500", need);
        int gold = CData.playerInfo.nEMoney;
        int bought = CData.shop.GetShopItemBuyTimes(19, 1901);
        Assert.True(Script.Tap(Cell + "/Buy"));
        Assert.True(Script.Wait("CommonNormalBuyPanel"));
        Assert.True(Script.Tap("CommonNormalBuyPanel(Clone)/PanelMain/btnOK"));
        Script.Frames(5);
        Assert.Equal(gold - 300, CData.playerInfo.nEMoney);
        Assert.Equal(bought + 1, CData.shop.GetShopItemBuyTimes(19, 1901));
        Transform zhaoYun = System.Array.Find(GameObject.Find(Cell).transform.parent.GetComponentsInChildren<GeneralShopItem>(), c => c.transform.Find("RoleName/txtRoleName").GetComponent<UILabel>().text.EndsWith("ZhaoYun")).transform;
        Assert.True(zhaoYun.Find("Have").gameObject.activeSelf);
        Assert.False(zhaoYun.Find("Buy").gameObject.activeSelf);
        Assert.True(Script.Tap("GeneralShopPanel(Clone)/Mask"));
        Script.Frames(5);
        Assert.Null(GameObject.Find("GeneralShopPanel(Clone)"));
        BackToCity();
        Assert.Null(GameObject.Find("LotteryGeneralPanel(Clone)"));
        Assert.True(Script.Run(new[] { "frames 31", "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnRole", "wait RoleListPanel", "frames 3" }));
        Assert.Contains("RoleName/txtRoleName: [e7e7e7]ZhaoYun", Script.Show("RoleListPanel(Clone)/Anchor-Center/GameObject/RoleScrollView/GameObject"));
        BackToCity();
        AccountTests.SignIn("test");
        Assert.Equal(10001, CData.playerInfo.nAccountID);
        Player.Program.Server.Account("second").Heroes.RemoveAll(h => h.Partner == 104);
    }

    // The gold wheel (activity 57): a spin costs config.csv 353's gold; the needle stops on the
    // server's draw from lucky_draw.csv's pools 67/68 and its prize pops up.
    [Fact]
    public void SpinTheGoldWheel()
    {
        const string Wheel = "LuckDrawCriclePanel(Clone)/EmoneyPanel";
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/Buttons/btnCricleEmoney"));
        Assert.True(Script.Wait("LuckDrawCriclePanel"));
        Assert.Contains("btnStart/cost: 100", Script.Show(Wheel));
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Run(new[] { "tap " + Wheel + "/btnStart", "wait CommonAwardPanel" }));
        Assert.Equal(gold - 100, CData.playerInfo.nEMoney);
        Script.Frames(30);
        Assert.True(Script.Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask"));
        Script.Frames(10);
        Assert.Null(GameObject.Find("CommonAwardPanel(Clone)"));
        Assert.Empty(CGlobalData.lstAwardList);
        BackToCity();
        Assert.Null(GameObject.Find("LuckDrawCriclePanel(Clone)"));
    }

    // The coin wheel (activity 58): config.csv 354's one free spin a day draws from lucky_draw.csv's
    // pools 69/70 and counts the day's spins (89); with no free spin and no wheel coins the game
    // refuses the next spin itself. The day turns after.
    [Fact]
    public void SpinTheCoinWheelFreeOnce()
    {
        const string Wheel = "LuckDrawCriclePanel(Clone)/CoinPanel";
        Assert.True(GameSession.NewDay());
        Script.Frames(5);
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/Buttons/btnCricleCoin"));
        Assert.True(Script.Wait("LuckDrawCriclePanel"));
        Assert.True(Script.Run(new[] { "tap " + Wheel + "/btnStart", "wait CommonAwardPanel" }));
        Assert.Equal(1, CData.playerInfo.GetFunUserTime(89));
        Script.Frames(30);
        Assert.True(Script.Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask"));
        Script.Frames(10);
        Assert.Null(GameObject.Find("CommonAwardPanel(Clone)"));
        Assert.Empty(CGlobalData.lstAwardList);
        Assert.True(Script.Tap(Wheel + "/btnStart"));
        Script.Frames(10);
        Assert.Null(GameObject.Find("CommonAwardPanel(Clone)"));
        Assert.Equal("No wheel coins and no free spin left.", TipPanel.s_strTipPanelTip);
        Assert.Equal(1, CData.playerInfo.GetFunUserTime(89));
        BackToCity();
        Assert.Null(GameObject.Find("LuckDrawCriclePanel(Clone)"));
        Assert.True(GameSession.NewDay());
        Script.Frames(5);
        Assert.Equal(0, CData.playerInfo.GetFunUserTime(89));
    }

    // The awake box (activity 60): one box for config.csv 355's gold; its prize shows on the
    // panel's own award page, which OK closes (the award queue left empty).
    [Fact]
    public void OpenAnAwakeBox()
    {
        const string Box = "AwakeBoxPanel(Clone)/";
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/Buttons/btnAwakeBox"));
        Assert.True(Script.Wait("AwakeBoxPanel"));
        Assert.Contains("cost: 50", Script.Show(Box + "btnBuyOne"));
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Tap(Box + "btnBuyOne"));
        Script.Frames(20);
        Assert.Equal(gold - 50, CData.playerInfo.nEMoney);
        Assert.NotNull(GameObject.Find(Box + "GetAwardPanel"));
        Script.Frames(15);
        Assert.True(Script.Tap(Box + "GetAwardPanel/btnOK"));
        Script.Frames(5);
        Assert.Null(GameObject.Find(Box + "GetAwardPanel"));
        Assert.Empty(CGlobalData.lstAwardList);
        BackToCity();
        Assert.Null(GameObject.Find("AwakeBoxPanel(Clone)"));
    }

    // The world bar's prestige button opens the honor shop on the first war area (its honor at the
    // second level); goods that level reaches are bought for their coins (1429 into shop 29), with
    // the game's tip; goods above its level are refused.
    [Fact]
    public void BuyFromTheHonorShop()
    {
        const string Honor = "HonorPanel(Clone)/";
        Assert.True(Script.Run(new[]
        {
            "tap MainHUDMainPanel(Clone)/BottomRightContainer/BtnMain",
            "tap MainHUDMainPanel(Clone)/TopRightContainer/World/btnPrestige",
            "wait HonorPanel",
        }));
        Assert.Contains("Central Plains", Script.Show(Honor + "HonorInfo/AreaName"));
        Assert.Contains("Sergeant", Script.Show(Honor + "HonorInfo/HonorName"));
        int coins = CData.playerInfo.nMoney;
        Assert.True(Script.Tap(Honor + "Center/ScrollView/HonorShopChild(Clone)/ExchangeBtn"));
        Assert.Contains("Bought.", Script.Show("TipPanel(Clone)"));
        Assert.Equal(coins - 1000, CData.playerInfo.nMoney);
        // The third goods ask the third honor level: refused with the game's tip, nothing taken.
        const string Third = Honor + "Center/ScrollView/HonorShopChild(Clone)[2]";
        Assert.Contains("HonerAskLevLabel: Captain", Script.Show(Third));
        Assert.True(Script.Tap(Third + "/ExchangeBtn"));
        Assert.Contains("Your honor rank is too low", Script.Show("TipPanel(Clone)"));
        Assert.Equal(coins - 1000, CData.playerInfo.nMoney);
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/BottomRightContainer/BtnMainWorld"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.Null(GameObject.Find("HonorPanel(Clone)"));
    }
    // The honor screen's add button opens the amount panel (HonorBuyPanel) on the honor medals held
    // (config.csv 2041), bought first in the honor shop (5 for 500 coins); all of them go into the
    // first area (1502 act 1): 10 honor each (their EXP), a quarter of it off the area against it
    // (dict_honor_against.csv), with the game's tip, and the bar moves.
    [Fact]
    public void AddHonorWithMedals()
    {
        const string Honor = "HonorPanel(Clone)/";
        Assert.True(Script.Run(new[]
        {
            "tap MainHUDMainPanel(Clone)/BottomRightContainer/BtnMain",
            "tap MainHUDMainPanel(Clone)/TopRightContainer/World/btnPrestige",
            "wait HonorPanel",
        }));
        int honor = CData.playerInfo.GetHonorByAreaID(1);
        Assert.True(Script.Tap(CityFixture.RowWith(Honor + "Center/ScrollView/HonorShopChild(Clone)", "Honor Medal") + "/ExchangeBtn"));
        for (int i = 0; i < 20 && CData.item.GetAmountByTypeID(CConfig.Config.nAddHonorItemTypeID) != 5; i++)
            Script.Frames(5);
        Assert.Equal(5, CData.item.GetAmountByTypeID(CConfig.Config.nAddHonorItemTypeID));
        Assert.True(Script.Run(new[] { "tap " + Honor + "HonorInfo/BtnAddHonor", "wait HonorBuyPanel" }));
        Assert.EndsWith(": 5", Script.Show("HonorBuyPanel(Clone)/PanelMain/UseAmountLabel").Trim());
        Assert.True(Script.Tap("HonorBuyPanel(Clone)/PanelMain/btnOK"));
        for (int i = 0; i < 10 && CData.playerInfo.GetHonorByAreaID(1) == honor; i++)
            Script.Frames(5);
        Assert.Equal(honor + 50, CData.playerInfo.GetHonorByAreaID(1));
        Assert.Contains("Central Plains honor +50", Script.Show("TipPanel(Clone)"));
        Assert.Equal(0, CData.item.GetAmountByTypeID(CConfig.Config.nAddHonorItemTypeID));
        Assert.Null(GameObject.Find("HonorBuyPanel(Clone)"));
        Assert.Empty(CGlobalData.lstAwardList);
        Assert.Empty(CGlobalData.GetAwardPrizeData());
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/BottomRightContainer/BtnMainWorld"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.Null(GameObject.Find("HonorPanel(Clone)"));
    }
}
