// Prefab views (Views/<Prefab>.txt): the story-stage screen has no class of its name; opened from the
// city, the scripts its view names wake and build it (the chapter map's ten stage markers from its
// template, the chapter's three chests).
using Player;
using UnityEngine;
using Xunit;

[Collection("City")]
public class ViewTests
{
    [Fact]
    public void PanelWithNoClassOfItsNameOpensWithItsViewsScripts()
    {
        Assert.True(Script.Run(new[]
        {
            "tap MainHUDMainPanel(Clone)/TopRightContainer/Normal/btnBattle",
            "wait UIDuplicatePanel",
        }));
        Assert.Contains("Map/NormalPoint9/sprBackground: sprite f1", Script.Show("UIDuplicatePanel(Clone)"));
        GameObject panel = GameObject.Find("UIDuplicatePanel(Clone)");
        Assert.Equal(10, panel.GetComponentsInChildren<UIDuplicateSubDuplicatePoint>().Length);
        Assert.Equal(3, panel.GetComponentsInChildren<UIDuplicateSubRewardBox>().Length);
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }
}
