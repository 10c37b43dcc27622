// City and world jobs (jobs/01-city-world.md), each from the shared logged-in city as a user runs it:
// out to the world map, walking there (a tap on the ground), into a city and its menu, and the city's
// screens, answered by the game-server stand-in's world (stubs/GameServer/CityWorld.cs). Each test
// goes back to the city's normal view with its panels closed.
using Player;
using Xunit;

[Collection("City")]
public class CityWorldTests
{
    const string Hud = "MainHUDMainPanel(Clone)";
    const string Menu = "CityMainPanel(Clone)/MenuPanel";

    // city_type.csv's cities on the world map (x, z in map units).
    const string Luoyang = "20 0", Changan = "-20 10";

    static void GoOut()
    {
        Assert.True(Script.Tap(Hud + "/BottomRightContainer/BtnMain"));
        Assert.Equal(CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD, CSceneManager.singleton.GetHUDModelType());
    }

    // Out on the world map, a tap on the city's ground: the player walks there and its menu opens.
    static void WalkInto(string city)
    {
        if (CSceneManager.singleton.GetHUDModelType() != CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD)
            GoOut();
        Assert.True(Script.Run(new[] { "tapground " + city, "wait CityMainPanel", "frames 10" }));
    }

    // Closes the panels over the HUD and goes back from the world map to the city's normal view.
    static void BackToCity()
    {
        for (int i = 0; i < 4 && !CUIManager.singleton.IsUIPanelVisiableByID(1000); i++)
            Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn");
        Assert.True(Script.Wait("MainHUDMainPanel"));
        if (CSceneManager.singleton.GetHUDModelType() == CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD)
            Assert.True(Script.Tap(Hud + "/BottomRightContainer/BtnMainWorld"));
        Assert.Equal(CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_NORMAL, CSceneManager.singleton.GetHUDModelType());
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
        Assert.True(Script.Run(new[] { "tap " + Menu + "/Buttons/BtnCityTrade", "wait CityTradePanel", "tap CityTradePanel(Clone)/PanelMain/BtnSale" }));
        string sold = Script.Show("CityTradePanel(Clone)/TradeSalePanel");
        Assert.Contains("ItemBaseMoney/ItemIcon/txtAmount: 3000", sold);
        Assert.Contains("ItemBaseHonor/ItemIcon/txtAmount: 15", sold);
        Assert.Equal(0, CData.cityInfo.nowTradeInfo.nGoodsID);
        BackToCity();
    }
}
