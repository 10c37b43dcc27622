using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The game keeps its state in statics (singletons, the player loop): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game's core classes: its polled timers, its singletons and its event keys.
[Collection("Host")]
public class CoreTests
{
    [Fact]
    public void TimerFiresOnceOrRepeats()
    {
        Host.Reset();
        CTimer once = new CTimer();
        once.Startup(1f);
        Host.Step(0.5f);
        Assert.False(once.TimeOver());
        Host.Step(0.6f);
        Assert.True(once.TimeOver());
        Assert.False(once.TimeOver());
        Assert.False(once.IsActive());

        CTimer repeat = new CTimer();
        repeat.Startup(1f, true);
        Host.Step(1.1f);
        Assert.True(repeat.TimeOver());
        Assert.False(repeat.TimeOver());
        Host.Step(1.1f);
        Assert.True(repeat.TimeOver());
        Assert.True(repeat.IsActive());

        // ToNextTime restarts the round; IsTimeOut only looks.
        CTimer tick = new CTimer();
        tick.Startup(1f);
        Host.Step(1.1f);
        Assert.True(tick.IsTimeOut());
        Assert.True(tick.ToNextTime());
        Assert.False(tick.IsTimeOut());
        tick.Clear();
        Host.Step(1.1f);
        Assert.False(tick.ToNextTime());
    }

    class Made
    {
        public static int count;
        public Made() { count++; }
    }

    [Fact]
    public void SingletonIsMadeOnceUntilReleased()
    {
        Made first = Singleton<Made>.singleton;
        Assert.Same(first, Singleton<Made>.singleton);
        Assert.Equal(1, Made.count);

        Singleton<Made>.ReleaseInstance();
        Assert.NotSame(first, Singleton<Made>.singleton);
        Assert.Equal(2, Made.count);
    }

    [Fact]
    public void EventKeysReachTheirListeners()
    {
        EventDispatcher dispatcher = new EventDispatcher();
        int tweenFinished = 0, talentSync = 0;
        // Listeners as the game registers them: a literal, and another key of the same value.
        dispatcher.Regist("fightHudPanelResultTweenFinish", objs => { tweenFinished++; return null; });
        dispatcher.Regist(EventName.TalentSync, objs => { talentSync += (int)objs[0]; return null; });

        dispatcher.DispatchEvent(ENUM_GamwWorld_Event.strTypeFightHudPanelResultTweenFinish);
        dispatcher.DispatchEvent(EventName.strTalentSync, 5, 0);

        Assert.Equal(1, tweenFinished);
        Assert.Equal(5, talentSync);
    }
}
