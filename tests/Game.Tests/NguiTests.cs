using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Rules of the NGUI stand-in that screens rely on.
[Collection("Host")]
public class NguiTests
{
    [Fact]
    public void ClickReachesListenerAndEnabledButtonsList()
    {
        Host.Reset();
        var go = new GameObject("Btn");
        var button = go.AddComponent<UIButton>();
        int buttonClicks = 0;
        EventDelegate.Add(button.onClick, () => buttonClicks++);
        GameObject clicked = null;
        UIEventListener listener = UIEventListener.Get(go);
        listener.onClick = g => clicked = g;
        Assert.Same(listener, UIEventListener.Get(go));

        go.SendMessage("OnClick");
        Assert.Same(go, clicked);
        Assert.Equal(1, buttonClicks);

        button.isEnabled = false;
        go.SendMessage("OnClick");
        Assert.Equal(1, buttonClicks);
    }

    [Fact]
    public void EventDelegateSetReplacesAddSkipsRepeatsExecuteRunsInOrder()
    {
        var list = new System.Collections.Generic.List<EventDelegate>();
        string log = "";
        EventDelegate.Callback a = () => log += "a";
        EventDelegate.Add(list, a);
        EventDelegate.Add(list, a);
        list.Add(new EventDelegate(() => log += "b"));
        EventDelegate.Execute(list);
        Assert.Equal("ab", log);

        EventDelegate.Set(list, () => log += "c");
        EventDelegate.Execute(list);
        Assert.Equal("abc", log);
    }

    [Fact]
    public void TweenReachesTargetWithTimeAndFiresOnFinishedOnce()
    {
        Host.Reset();
        var go = new GameObject("Moving");
        var tween = TweenPosition.Begin(go, 0.5f, new Vector3(100f, 0f, 0f));
        int finished = 0;
        tween.onFinished.Add(new EventDelegate(() => finished++));

        Host.Step(0.1f);
        Host.Step(0.1f);
        Assert.True(go.transform.localPosition.x > 0f && go.transform.localPosition.x < 100f);
        Assert.Equal(0, finished);

        for (int i = 0; i < 10; i++) Host.Step(0.1f);
        Assert.Equal(new Vector3(100f, 0f, 0f), go.transform.localPosition);
        Assert.Equal(1, finished);
        Assert.False(tween.enabled);
    }

    [Fact]
    public void GridPlacesActiveChildrenInCellsAndLines()
    {
        Host.Reset();
        var grid = new GameObject("Grid").AddComponent<UIGrid>();
        grid.cellWidth = 100f;
        grid.cellHeight = 50f;
        grid.maxPerLine = 2;
        grid.sorting = UIGrid.Sorting.Alphabetic;
        foreach (string name in new[] { "c", "hidden", "a", "b" })
        {
            var child = new GameObject(name);
            child.transform.parent = grid.transform;
            if (name == "hidden") child.SetActive(false);
        }

        grid.Reposition();
        Assert.Equal(new Vector3(0f, 0f, 0f), grid.transform.Find("a").localPosition);
        Assert.Equal(new Vector3(100f, 0f, 0f), grid.transform.Find("b").localPosition);
        Assert.Equal(new Vector3(0f, -50f, 0f), grid.transform.Find("c").localPosition);
    }
}
