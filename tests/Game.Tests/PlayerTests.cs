// The Player's script (stubs/Player, the user's hands and eyes): from the city, a tap on the HUD's shop
// button goes through the game's own handler to the shop panel, whose labels the eyes show; a step
// whose object never comes fails.
using Player;
using Xunit;

[Collection("City")]
public class PlayerTests
{
    [Fact]
    public void ScriptOpensTheShopFromTheCityAndShowsIt()
    {
        Assert.True(Script.Run(new[]
        {
            "# open the shop and read it",
            "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnShop",
            "wait ShopMainPanel",
        }));
        Assert.Contains("CurrencyUnit1", Script.Show("ShopMainPanel(Clone)"));
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    [Fact]
    public void StepWithAWrongPathFails()
    {
        int before = Script.Failures;
        Assert.False(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/NoSuchButton" }));
        Assert.Equal(before + 1, Script.Failures);
    }
}
