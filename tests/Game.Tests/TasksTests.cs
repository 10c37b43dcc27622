// Tasks and growth, from the city as a user reaches them (issue: tasks and growth).
using Player;
using Xunit;

[Collection("City")]
public class TasksTests
{
    const string Month = "SignPanel(Clone)/SubPages/SignMonthPanel/";

    // Sign in today (the earliest day not signed), then make up a missed day for config.csv's gold:
    // the days left to make up go down, the gold is taken (on the month's first day there is none).
    [Fact]
    public void SignInForTheMonthAndMakeUpADay()
    {
        Assert.True(Script.Run(new[]
        {
            "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnGift",
            "wait SignPanel",
            "tap SignPanel(Clone)/MenuButtons/SignMothButton",
        }));
        Assert.False(CData.playerInfo.SignMonthToday());
        Assert.True(Script.Tap(Month + "SignBtn"));
        Assert.True(CData.playerInfo.SignMonthToday());
        Assert.True(CData.playerInfo.CheckSignMothTodaySign(0));
        if (System.DateTime.Now.AddHours(-5).Day > 1)
            MakeUpADay();
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    static void MakeUpADay()
    {
        string before = Script.Show(Month + "ReplenishLeftTimeLabel");
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Tap(Month + "SignBtn"));
        Assert.Contains("Make up a missed day?", Script.Show("CommonCostPanel(Clone)"));
        Assert.True(Script.Tap("CommonCostPanel(Clone)/PanelMain/btnOK"));
        Assert.Equal(gold - 20, CData.playerInfo.nEMoney);
        Assert.True(CData.playerInfo.CheckSignMothTodaySign(1));
        Assert.NotEqual(before, Script.Show(Month + "ReplenishLeftTimeLabel"));
    }

    // The running days' page: the first day's reward (award_config type 3, gold) is taken once; its
    // claim button goes.
    [Fact]
    public void ClaimASignDayReward()
    {
        Assert.True(Script.Run(new[]
        {
            "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnGift",
            "wait SignPanel",
            "tap SignPanel(Clone)/MenuButtons/SignDayButton",
        }));
        int gold = CData.playerInfo.nEMoney;
        Assert.False(CData.playerInfo.CheckSignContinueDays(1));
        Assert.True(Script.Tap("SignPanel(Clone)/SubPages/SignDayPanel/BG/SignDayChild(Clone)/GetAward"));
        Assert.True(CData.playerInfo.CheckSignContinueDays(1));
        Assert.Equal(gold + 10, CData.playerInfo.nEMoney);
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // The stamina gift of the hour's slot (config.csv 219-221 cover the day) is free; one before it
    // is taken late for gold; a taken one keeps no button.
    [Fact]
    public void TakeTheStaminaGift()
    {
        Assert.True(Script.Run(new[]
        {
            "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnGift",
            "wait SignPanel",
            "tap SignPanel(Clone)/MenuButtons/WanHuaYanButton",
        }));
        const string Gifts = "SignPanel(Clone)/SubPages/WanHuaYanPanel/Bottom/Award";
        int slot = CData.playerInfo.wanHuaYanData.currOpenIndex;
        int stamina = CData.playerInfo.nStrength, gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Tap(Gifts + (slot + 1) + "/BtnGet"));
        Assert.Equal(stamina + 60, CData.playerInfo.nStrength);
        Assert.True(CData.playerInfo.wanHuaYanData.awardStateList[slot]);
        Assert.Null(UnityEngine.GameObject.Find(Gifts + (slot + 1) + "/BtnGet"));
        if (slot > 0)
        {
            Assert.True(Script.Tap(Gifts + slot + "/BtnDelayGet"));
            Assert.Equal(stamina + 120, CData.playerInfo.nStrength);
            Assert.Equal(gold - 20, CData.playerInfo.nEMoney);
        }
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // In the world, the appearance page lists the player's heroes; another one chosen is saved as the
    // world look (1004 act 17), with the game's tip. (The mount page's button is hidden by its panel.)
    [Fact]
    public void ChangeTheWorldAppearance()
    {
        const string Look = "AppearanceAndMountPanel(Clone)/MainPanel/AppearancePanel/";
        Assert.True(Script.Run(new[]
        {
            "tap MainHUDMainPanel(Clone)/BottomRightContainer/BtnMain",
            "tap MainHUDMainPanel(Clone)/TopRightContainer/World/btnMount",
            "wait AppearanceAndMountPanel",
        }));
        Assert.True(Script.Tap(Look + "RightInfo/Scroll View/1"));
        Assert.True(Script.Tap(Look + "CenterInfo/Button"));
        Assert.Contains("Your look in the world is changed.", Script.Show("TipPanel(Clone)"));
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/BottomRightContainer/BtnMainWorld"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }
}
