// Shops, draws and pay, run from the city as a user runs them: the Player's taps, the game's own
// panels and requests, the GameServer stand-in's answers (stubs/GameServer/Shops.cs) from the
// shipped shop_item, lucky_draw and recharge tables.
using Player;
using Xunit;

[Collection("City")]
public class ShopsTests
{
    const string Recharge = "RechangePanel(Clone)";

    // Tapping the gold "+" opens the recharge shop; buying a pack goes to the SDK, which answers
    // unpaid: the game's own unpaid path shows its tip and no gold comes.
    [Fact]
    public void RechargeFromTheCityRunsToTheUnpaidPath()
    {
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/EMoney/BtnAdd"));
        Assert.True(Script.Wait("RechangePanel"));
        Assert.Contains("300 gold", Script.Show(Recharge + "/PanelMain/RScroll View"));
        Assert.True(Script.Tap(Recharge + "/PanelMain/RScroll View/RItem(Clone)/btnBuy"));
        Assert.True(Script.Tap(Recharge + "/RechargeBuyPanel/PanelMain/btnOK"));
        Script.Frames(5);
        Assert.Equal("The payment did not go through.", TipPanel.s_strTipPanelTip);
        Assert.Equal(gold, CData.playerInfo.nEMoney);
        Assert.True(Script.Tap(Recharge + "/PanelMain/btnClose"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }
}
