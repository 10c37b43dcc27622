// Tasks and growth, from the city as a user reaches them.
using Player;
using Xunit;

[Collection("City")]
public class TasksTests
{
    const string Month = "SignPanel(Clone)/SubPages/SignMonthPanel/";

    // Sign in today (the earliest day not signed), then make up missed days for config.csv's gold:
    // the days left to make up go down, the gold is taken (on the month's first day there is none;
    // the month's table, award_config type 2, holds each of its days).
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
        for (int day = 1; day < 3 && day < GameServer.Server.Now.AddHours(-5).Day; day++)
            MakeUpADay(day);
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    static void MakeUpADay(int day)
    {
        string before = Script.Show(Month + "ReplenishLeftTimeLabel");
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Tap(Month + "SignBtn"));
        Assert.Contains("Make up a missed day?", Script.Show("CommonCostPanel(Clone)"));
        Assert.True(Script.Tap("CommonCostPanel(Clone)/PanelMain/btnOK"));
        Assert.Equal(gold - 20, CData.playerInfo.nEMoney);
        Assert.True(CData.playerInfo.CheckSignMothTodaySign(day));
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
        Assert.Null(Script.Find("SignPanel(Clone)/SubPages/SignDayPanel/BG/SignDayChild(Clone)[0]/GetAward"));
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.Null(UnityEngine.GameObject.Find("DayTaskMainPanel(Clone)"));
    }

    // A player in his first days (the account "fresh": the server's bit 8 of the running days'
    // rewards not set) is shown the login rewards (award_config type 53) in the city, by themselves
    // or from btnEightDay; a reached day's reward is taken once (1413 act 2) and its row shows it
    // claimed; a day not reached gives the game's tip. Then back as the first account.
    [Fact]
    public void ClaimAnEightDayLoginReward()
    {
        const string Days = "ContinueLoginPanel(Clone)/MainPanel/ScrollView";
        AccountTests.SignIn("fresh");
        Script.Frames(Script.SettleFrames);
        if (!CUIManager.singleton.IsUIPanelVisiableByID(1118))
            Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/Buttons/btnEightDay"));
        Assert.True(Script.Wait("ContinueLoginPanel"));
        string day2 = Days + "/DayAward(Clone)[1]";
        Assert.Contains("Day: Day 2", Script.Show(day2));
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Tap(day2 + "/BtnAward"));
        for (int i = 0; i < 10 && !CData.playerInfo.CheckSignContinueDays(2); i++)
            Script.Frames(5);
        Assert.True(CData.playerInfo.CheckSignContinueDays(2));
        Assert.Equal(gold + 15, CData.playerInfo.nEMoney);
        Assert.Null(Script.Find(day2 + "/BtnAward"));
        // Day 3 is past his 2 running days: its button gives the game's tip.
        Assert.True(Script.Tap(Days + "/DayAward(Clone)[2]/BtnAward"));
        Assert.Equal("The reward of day 3 cannot be taken yet.", TipPanel.s_strTipPanelTip);
        Assert.Equal(gold + 15, CData.playerInfo.nEMoney);
        Assert.True(Script.Run(new[] { "tap ContinueLoginPanel(Clone)/MainPanel/CloseBtn", "wait MainHUDMainPanel" }));
        AccountTests.SignIn("test");
        Assert.Equal(10001, CData.playerInfo.nAccountID);
        Script.Frames(Script.SettleFrames);
        Assert.False(CUIManager.singleton.IsUIPanelVisiableByID(1118));
    }

    // The stamina gift of the hour's slot (config.csv 219-221 cover the day) is free; one before it
    // is taken late for gold; a taken one keeps no button, and taps on it or on a later one are refused.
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
        // The taken gift and one not open yet give the game's tips.
        Assert.True(Script.Tap(Gifts + (slot + 1) + "/BtnHaveAward"));
        Assert.Equal("This gift has been taken.", TipPanel.s_strTipPanelTip);
        if (slot < 2)
        {
            Assert.True(Script.Tap(Gifts + (slot + 2) + "/BtnGet"));
            Assert.Equal("This gift is not open yet.", TipPanel.s_strTipPanelTip);
        }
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
    const string Board = "ActionTaskPanel(Clone)/MainPanel/GameObject/";

    // From the world, the reward button opens the task board on its action tasks; no refresh while
    // one is done; the done one's reward (award_config type 5: coins and gold) is handed in once,
    // its claim button goes and the task box counts it; then the free refresh (1418 act 6) brings
    // new tasks for the ones not done (here new ids), until none are left.
    [Fact]
    public void ClaimAnActionTaskOnTheTaskBoard()
    {
        OpenTaskBoard();
        Assert.Contains("Carry the letter", Script.Show(Board + "ActionTaskList/TaskList/TaskCell1"));
        // No refresh while a done task is on the board.
        Assert.True(Script.Tap(Board + "ActionTaskList/btnFree"));
        Assert.Contains("Claim the finished task's reward first.", Script.Show("TipPanel(Clone)"));
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Tap(Board + "ActionTaskList/TaskList/TaskCell1/btnAward"));
        Assert.True(CData.taskData.GetTaskByID(101).isGetReward);
        Assert.Equal(gold + 10, CData.playerInfo.nEMoney);
        Assert.Null(UnityEngine.GameObject.Find(Board + "ActionTaskList/TaskList/TaskCell1/btnAward"));
        // the task box's bar counts the tasks handed in, this one too
        string handedIn = "txtValue: " + Player.Program.Server.Player.ActionTasksDone + "/";
        CityFixture.Until(() => Script.Show(Board + "ActionTaskList/ProgressBar").Contains(handedIn));
        Assert.Contains(handedIn, Script.Show(Board + "ActionTaskList/ProgressBar"));
        int refreshes = CData.taskData.GetActionTaskRefreshTimes();
        Assert.True(Script.Tap(Board + "ActionTaskList/btnFree"));
        for (int i = 0; i < 10 && CData.taskData.GetActionTaskRefreshTimes() == refreshes; i++)
            Script.Frames(5);
        Assert.Equal(refreshes + 1, CData.taskData.GetActionTaskRefreshTimes());
        Assert.DoesNotContain(CData.taskData.GetAllActionTask(), t => !t.isFinish && t.taskID < 1000);
        // The refreshes run out at config.csv 29's 5 a day (3 free, then for gold): the next is refused.
        for (int n = refreshes + 1; n < 5; n++)
        {
            Assert.True(Script.Tap(Board + "ActionTaskList/" + (n < 3 ? "btnFree" : "btnCost")));
            for (int i = 0; i < 10 && CData.taskData.GetActionTaskRefreshTimes() == n; i++)
                Script.Frames(5);
        }
        Assert.Equal(5, CData.taskData.GetActionTaskRefreshTimes());
        Assert.True(Script.Tap(Board + "ActionTaskList/btnCost"));
        Assert.Equal("No more times are left today.", TipPanel.s_strTipPanelTip);
        // The server's count put back, and asked for as a login does.
        Player.Program.Server.Player.TaskRefreshes = refreshes;
        CData.taskData.QueryProactivePoint();
        for (int i = 0; i < 10 && CData.taskData.GetActionTaskRefreshTimes() != refreshes; i++)
            Script.Frames(5);
        CloseTaskBoard();
    }

    // The board's city tasks: one accepted (1418 act 16) is under way, with the game's tip; dropped
    // (act 19), it is on offer again.
    [Fact]
    public void AcceptACityTask()
    {
        const string Row = Board + "CityTaskList/TaskList/Fill/Grid/0";
        OpenTaskBoard();
        Assert.True(Script.Tap(Board + "BtnCityTask"));
        Assert.Contains("Clear the bandits", Script.Show(Row));
        Assert.True(Script.Tap(Row + "/Box/btnAccept"));
        Assert.Contains("You took the city task.", Script.Show("TipPanel(Clone)"));
        Assert.True(CityTask(7001).nData4 > 0);
        // a second task while one runs: the game's tip, nothing sent
        Assert.True(Script.Tap(Board + "CityTaskList/TaskList/Fill/Grid/1/Box/btnAccept"));
        Assert.Equal("A city task is already under way.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap(Row + "/Box/btnCancel"));
        Assert.Contains("You dropped the city task.", Script.Show("TipPanel(Clone)"));
        for (int i = 0; i < 10 && CityTask(7001).nData4 > 0; i++)
            Script.Frames(5);
        Assert.Equal(0, CityTask(7001).nData4);
        Assert.NotNull(UnityEngine.GameObject.Find(Row + "/Box/btnAccept"));
        CloseTaskBoard();
    }

    // A city task taken is swept for config.csv's gold (1418 act 18; VIP 0 may): done, it is handed
    // in (act 1) for its reward (award_config type 5: coins and gold) and leaves the board.
    [Fact]
    public void SweepAndHandInACityTask()
    {
        const string Row = Board + "CityTaskList/TaskList/Fill/Grid/1";
        OpenTaskBoard();
        Assert.True(Script.Tap(Board + "BtnCityTask"));
        Assert.Contains("Guard the gate", Script.Show(Row));
        Assert.True(Script.Tap(Row + "/Box/btnAccept"));
        int gold = CData.playerInfo.nEMoney, coins = CData.playerInfo.nMoney;
        Assert.True(Script.Tap(Row + "/Box/btnSweep"));
        Assert.True(Script.Tap(Row + "/Box/btnAward"));
        for (int i = 0; i < 10 && CityTask(7002) != null; i++)
            Script.Frames(5);
        Assert.Null(CityTask(7002));
        // its row is hidden (the list hides a spare cell by its alpha)
        Assert.False(UnityEngine.GameObject.Find(Row).GetComponent<CityTaskItem>().activeSelf);
        Assert.Equal(gold - 20 + 10, CData.playerInfo.nEMoney);
        Assert.Equal(coins + 6000, CData.playerInfo.nMoney);
        CloseTaskBoard();
    }

    // The city tasks' free refresh (1019 op 0, 1418 act 21) offers new tasks for the ones not taken
    // (here the same ones under new ids); its cooldown (config.csv 904, 1019 op 1) then runs, and the
    // next refresh clears it for 20 gold; none is left to take, it is refused.
    [Fact]
    public void RefreshTheCityTasks()
    {
        OpenTaskBoard();
        Assert.True(Script.Tap(Board + "BtnCityTask"));
        long before = CityTask(7001).taskID;
        Assert.True(Script.Tap(Board + "CityTaskList/btnFreeRefresh"));
        for (int i = 0; i < 10 && CityTask(7001).taskID == before; i++)
            Script.Frames(5);
        Assert.NotEqual(before, CityTask(7001).taskID);
        Assert.Contains("Clear the bandits", Script.Show(Board + "CityTaskList/TaskList/Fill/Grid/0"));
        Assert.Contains("btnCostRefresh/txtCost: 20", Script.Show(Board + "CityTaskList"));
        int gold = CData.playerInfo.nEMoney;
        before = CityTask(7001).taskID;
        Assert.True(Script.Tap(Board + "CityTaskList/btnCostRefresh"));
        for (int i = 0; i < 10 && CityTask(7001).taskID == before; i++)
            Script.Frames(5);
        Assert.NotEqual(before, CityTask(7001).taskID);
        Assert.Equal(gold - 20, CData.playerInfo.nEMoney);
        // With config.csv 89's five tasks taken today (the server's count, sent with the list as a
        // login asks it), no refresh: the game's tip.
        int taken = Player.Program.Server.Player.CityTaskAccepts;
        Player.Program.Server.Player.CityTaskAccepts = 5;
        CData.taskData.QueryTaskList(7);
        for (int i = 0; i < 10 && !Script.Show(Board + "CityTaskList/txtMaxCount").Contains(": 0"); i++)
            Script.Frames(5);
        Assert.Contains("Tasks you can take today: 0", Script.Show(Board + "CityTaskList/txtMaxCount"));
        before = CityTask(7001).taskID;
        Assert.True(Script.Tap(Board + "CityTaskList/btnCostRefresh"));
        Assert.Equal("No more city tasks can be taken today.", TipPanel.s_strTipPanelTip);
        Script.Frames(10);
        Assert.Equal(before, CityTask(7001).taskID);
        Player.Program.Server.Player.CityTaskAccepts = taken;
        CData.taskData.QueryTaskList(7);
        for (int i = 0; i < 10 && Script.Show(Board + "CityTaskList/txtMaxCount").Contains(": 0"); i++)
            Script.Frames(5);
        CloseTaskBoard();
    }

    static CTaskUnitData CityTask(int template)
    {
        return CData.taskData.GetAllCityTask().Find(t => t.nTaskTemplateID == template);
    }

    // The task box of the first level (award_config type 15: one action task handed in) is opened
    // for its gold once; its tip window closes with a tap beside it.
    [Fact]
    public void OpenTheTaskBox()
    {
        OpenTaskBoard();
        int gold = CData.playerInfo.nEMoney;
        Assert.False(CData.taskData.IsGetReward(1));
        Assert.True(Script.Tap(Board + "ActionTaskList/sprTips"));
        Assert.True(CData.taskData.IsGetReward(1));
        Assert.Equal(gold + 20, CData.playerInfo.nEMoney);
        if (Script.Show("BoxAwardPanel(Clone)") != null)
            Assert.True(Script.Tap("BoxAwardPanel(Clone)/bgMask"));
        Assert.Null(UnityEngine.GameObject.Find("BoxAwardPanel(Clone)"));
        CloseTaskBoard();
    }

    // An action task not done yet is done on the map: "go" walks the hero to its place in the world,
    // the collecting bar runs, the task is carried out (1418 act 9) and the board comes back with the
    // task done; its reward is then handed in.
    [Fact]
    public void DoAnActionTaskOnTheMap()
    {
        OpenTaskBoard();
        Assert.Contains("Hunt in the hills", Script.Show(Board + "ActionTaskList/TaskList/TaskCell2"));
        Assert.False(ActionTask(4002).isFinish);
        Assert.True(Script.Tap(Board + "ActionTaskList/TaskList/TaskCell2/btnGo"));
        // The walk takes longer the farther the hero stands (other jobs move it on the map).
        bool collecting = false;
        for (int i = 0; i < 4 && !collecting; i++)
            collecting = Script.Wait("ActionTaskCollectPanel");
        Assert.True(collecting);
        Assert.True(Script.Wait("ActionTaskPanel"));
        // The board shows the claim button once the server's answer marks the task done.
        Assert.True(Script.Tap(Board + "ActionTaskList/TaskList/TaskCell2/btnAward"));
        Assert.True(ActionTask(4002).isFinish);
        Assert.True(ActionTask(4002).isGetReward);
        CloseTaskBoard();
    }

    // An action task of questions (task_question.csv): "go" walks the hero to it, its two questions
    // are answered right (the count shows), the task is carried out (1418 act 9 with the right
    // answers) and the board comes back with it done; its reward is then handed in.
    [Fact]
    public void AnswerAnActionTasksQuestions()
    {
        const string Quiz = "ActionTaskQuestionPanel(Clone)/PanelMain/";
        OpenTaskBoard();
        Assert.Contains("Answer the scholar", Script.Show(Board + "ActionTaskList/TaskList/TaskCell3"));
        Assert.True(Script.Tap(Board + "ActionTaskList/TaskList/TaskCell3/btnGo"));
        bool asked = false;
        for (int i = 0; i < 4 && !asked; i++)
            asked = Script.Wait("ActionTaskQuestionPanel");
        Assert.True(asked);
        Assert.Contains("Question 1 of 2", Script.Show(Quiz + "sprTopInfo"));
        // Fast completion is for config.csv 214's VIP 1: for VIP 0 the game's note stands in its button.
        Assert.Contains("Fast completion needs VIP 1.", Script.Show(Quiz));
        Assert.Null(UnityEngine.GameObject.Find(Quiz + "BtnFastComplete"));
        // The answer book (config.csv has no 2101 row: its button shows) opens beside the quiz and closes.
        Assert.True(Script.Tap(Quiz + "BtnOpenBook"));
        Assert.NotNull(UnityEngine.GameObject.Find("ActionTaskQuestionPanel(Clone)/BookInfoPanel"));
        Assert.True(Script.Tap(Quiz + "BtnHiddenBook"));
        Assert.Null(UnityEngine.GameObject.Find("ActionTaskQuestionPanel(Clone)/BookInfoPanel"));
        Assert.True(Script.Tap(Quiz + "sprAnswerList/AnswerCell_1"));
        string top = null;
        for (int i = 0; i < 20 && (top == null || !top.Contains("Question 2 of 2")); i++)
        {
            Script.Frames(5);
            top = Script.Show(Quiz + "sprTopInfo");
        }
        Assert.Contains("Right answers: 1 of 2 (1 to pass)", top);
        Assert.True(Script.Tap(Quiz + "sprAnswerList/AnswerCell_1"));
        Assert.True(Script.Wait("ActionTaskPanel"));
        Assert.True(Script.Tap(Board + "ActionTaskList/TaskList/TaskCell3/btnAward"));
        Assert.True(ActionTask(4003).isFinish);
        Assert.True(ActionTask(4003).isGetReward);
        CloseTaskBoard();
    }

    // An action task of talk: "go" walks the hero to it, its talk (dialogue.csv) runs a tap a line,
    // the task is carried out (1418 act 9) and the board comes back with it done; its reward is
    // then handed in.
    [Fact]
    public void TalkForAnActionTask()
    {
        const string Talk = "UICommTalkDialogPanel(Clone)";
        OpenTaskBoard();
        Assert.Contains("Tend the wounded", Script.Show(Board + "ActionTaskList/TaskList/TaskCell4"));
        Assert.True(Script.Tap(Board + "ActionTaskList/TaskList/TaskCell4/btnGo"));
        bool talking = false;
        for (int i = 0; i < 4 && !talking; i++)
            talking = Script.Wait("UICommTalkDialogPanel");
        Assert.True(talking);
        Script.Frames(20);
        Assert.Contains("The wounded lie in the temple.", Script.Show(Talk));
        Assert.True(Script.Run(new[] { "tap " + Talk + "/sprMask", "frames 20" }));
        Assert.Contains("I will see to them.", Script.Show(Talk));
        Assert.True(Script.Tap(Talk + "/sprMask"));
        Assert.True(Script.Wait("ActionTaskPanel"));
        Assert.True(Script.Tap(Board + "ActionTaskList/TaskList/TaskCell4/btnAward"));
        Assert.True(ActionTask(4004).isFinish);
        Assert.True(ActionTask(4004).isGetReward);
        CloseTaskBoard();
    }

    // An action task of a fight (task_template require type 400: stage 1-1): "go" walks the hero to
    // it, the stage is fought and won, the board comes back with the task done (the server's act 2);
    // its reward is handed in once action points enough are bought (the hand-in's check). (The board shows
    // four tasks: this one is offered first, then taken off.)
    [Fact]
    public void FightForAnActionTask()
    {
        OfferActionTask(4005);
        OpenTaskBoard();
        Assert.Contains("Clear the road", Script.Show(Board + "ActionTaskList/TaskList/TaskCell1"));
        Assert.True(Script.Tap(Board + "ActionTaskList/TaskList/TaskCell1/btnGo"));
        CityFixture.WinTheFight();
        bool back = false;
        for (int i = 0; i < 4 && !back; i++)
            back = Script.Wait("ActionTaskPanel");
        Assert.True(back);
        Assert.True(ActionTask(4005).isFinish);
        // Its reward asks 150 action points (data6), more than the player's 100: the claim offers
        // the action points' buy page; 50 bought, it is handed in.
        Assert.True(Script.Run(new[] { "tap " + Board + "ActionTaskList/TaskList/TaskCell1/btnAward", "wait CommonBuyPanel" }));
        Assert.Contains("txtInfo: Buy 50 action points?", Script.Show("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes"));
        Assert.False(ActionTask(4005).isGetReward);
        Assert.True(Script.Tap("CommonBuyPanel(Clone)/MainPanel/PanelHasTimes/btnOK"));
        Assert.True(Script.Tap("CommonBuyPanel(Clone)/MainPanel/PanelBackground/btnClose"));
        Assert.True(Script.Tap(Board + "ActionTaskList/TaskList/TaskCell1/btnAward"));
        Assert.True(ActionTask(4005).isGetReward);
        CloseTaskBoard();
        WithdrawActionTask(4005);
    }

    // An action task of items (require type 500: 99 soul stones) taken on short of them: at its place
    // the game's tip, and the task is not done.
    [Fact]
    public void AnItemTaskShortOfItemsIsNotDone()
    {
        OfferActionTask(4006);
        OpenTaskBoard();
        Assert.Contains("Bring the stones", Script.Show(Board + "ActionTaskList/TaskList/TaskCell1"));
        Assert.True(Script.Tap(Board + "ActionTaskList/TaskList/TaskCell1/btnGo"));
        string tip = null;
        for (int i = 0; i < 80 && tip != "Not enough materials."; i++)
        {
            Script.Frames(5);
            tip = TipPanel.s_strTipPanelTip;
        }
        Assert.Equal("Not enough materials.", tip);
        Assert.False(ActionTask(4006).isFinish);
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/BottomRightContainer/BtnMainWorld"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        WithdrawActionTask(4006);
    }

    // An action task dropped from its cell: the cancel panel asks, OK drops it (1418 act 8) and the
    // board no longer holds it.
    [Fact]
    public void DropAnActionTask()
    {
        OfferActionTask(4006);
        OpenTaskBoard();
        Assert.True(Script.Tap(Board + "ActionTaskList/TaskList/TaskCell1/btnCancel"));
        Assert.True(Script.Tap("ActionTaskPanel(Clone)/CancelPanel/PanelMain/btnOK"));
        for (int i = 0; i < 10 && ActionTask(4006) != null; i++)
            Script.Frames(5);
        Assert.Null(ActionTask(4006));
        Assert.Null(UnityEngine.GameObject.Find("ActionTaskPanel(Clone)/CancelPanel/PanelMain"));
        CloseTaskBoard();
    }

    // A task of a template put on the server's board with the lowest id (so it is shown first), and
    // asked for as a login does; then taken off again.
    static void OfferActionTask(int template)
    {
        Player.Program.Server.Player.Tasks.Add(new GameServer.TaskRecord { Id = template - 4000, Template = template });
        CData.taskData.QueryTaskList(4);
        for (int i = 0; i < 10 && ActionTask(template) == null; i++)
            Script.Frames(5);
        Assert.NotNull(ActionTask(template));
    }

    static void WithdrawActionTask(int template)
    {
        Player.Program.Server.Player.Tasks.RemoveAll(t => t.Template == template);
        CData.taskData.QueryTaskList(4);
        for (int i = 0; i < 10 && ActionTask(template) != null; i++)
            Script.Frames(5);
        Assert.Null(ActionTask(template));
    }

    // The board's action task of a template (a refresh gives the tasks not done new ids).
    static CTaskUnitData ActionTask(int template)
    {
        return CData.taskData.GetAllActionTask().Find(t => t.nTaskTemplateID == template);
    }

    static void OpenTaskBoard()
    {
        Assert.True(Script.Run(new[]
        {
            "tap MainHUDMainPanel(Clone)/BottomRightContainer/BtnMain",
            "tap MainHUDMainPanel(Clone)/TopRightContainer/World/btnReward",
            "wait ActionTaskPanel",
        }));
    }

    static void CloseTaskBoard()
    {
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/BottomRightContainer/BtnMainWorld"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.Null(UnityEngine.GameObject.Find("ActionTaskPanel(Clone)"));
    }
    // The grow-up road opens on its first reached stage; its base reward (award_config type 61) and,
    // as it was reached in time, its time-limited one (type 57) are claimed once, shown together in
    // the award window, and the road moves on to the next reached stage.
    [Fact]
    public void ClaimAGrowUpRoadReward()
    {
        const string Road = "GrowUpRoadPanel(Clone)/MainPanel/";
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnGrowUpRoad", "wait GrowUpRoadPanel" }));
        Assert.Contains("Recruit 5 heroes", Script.Show(Road + "Target/title"));
        int gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Run(new[] { "tap " + Road + "btnAwardAll", "wait CommonAwardPanel" }));
        Assert.Contains("1500", Script.Show("CommonAwardPanel(Clone)/AwardPanel"));
        Script.Frames(Script.SettleFrames);
        Assert.True(Script.Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask"));
        Assert.Equal(gold + 10, CData.playerInfo.nEMoney);
        Assert.Equal(3, CData.taskData.GetGrowUpRoadTask(9001).nData3);
        if (Script.Show("GrowUpRoadPanel(Clone)") != null)
        {
            Assert.Contains("Strengthen 3 pieces", Script.Show(Road + "Target/title"));
            Assert.True(Script.Tap(Road + "btnClose"));
        }
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.Null(UnityEngine.GameObject.Find("GrowUpRoadPanel(Clone)"));
        Assert.Null(UnityEngine.GameObject.Find("CommonAwardPanel(Clone)"));
        Assert.Empty(CGlobalData.lstAwardList);
    }
    // A stage not reached has nothing to claim. The grow-up road's first stage (recruit heroes)
    // chosen on the road: its "go" leads to the heroes' recruiting (Utils.JumpPanel 1).
    [Fact]
    public void GoFromAGrowUpRoadStage()
    {
        const string Road = "GrowUpRoadPanel(Clone)/MainPanel/";
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnGrowUpRoad", "wait GrowUpRoadPanel" }));
        Assert.True(Script.Tap(Road + "Road/ScrollView/Item(Clone)"));
        Assert.Contains("Recruit 5 heroes", Script.Show(Road + "Target/title"));
        Assert.True(Script.Run(new[] { "tap " + Road + "Target/goBtn", "wait LotteryGeneralPanel",
            "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
        Assert.Null(UnityEngine.GameObject.Find("GrowUpRoadPanel(Clone)"));
        Assert.Null(UnityEngine.GameObject.Find("LotteryGeneralPanel(Clone)"));
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnGrowUpRoad", "wait GrowUpRoadPanel" }));
        // A stage not reached (the smithy's draws): its grey claim button gives the game's tip.
        Assert.True(Script.Tap(CityFixture.RowWith(Road + "Road/ScrollView/Item(Clone)", "id: 9003")));
        Assert.Contains("Draw at the smithy", Script.Show(Road + "Target/title"));
        Assert.True(Script.Tap(Road + "btnAwardAll"));
        Assert.Equal("Not finished yet.", TipPanel.s_strTipPanelTip);
        if (Script.Show("GrowUpRoadPanel(Clone)") != null)
            Assert.True(Script.Tap(Road + "btnClose"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.Null(UnityEngine.GameObject.Find("GrowUpRoadPanel(Clone)"));
    }

    // A title tier's details show the privilege its title gives (title.csv right1, the Sergeant's tax
    // relief); a tap on its icon describes it (title_right_extention.csv) until a tap beside it.
    [Fact]
    public void ReadAPrivilegesDescription()
    {
        const string Desc = "PrivilegeDescPanel(Clone)";
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/PlayerTitle/BtnUserState", "wait TitleMainPanel",
            "tap TitleMainPanel(Clone)/Anchor-Left/GameObject/PeerageList/Scroll View/CellLayer/TitleCell_1", "wait TitleTypeInfoPanel",
            "tap TitleTypeInfoPanel(Clone)/PanelMain/TreasureList/Scroll View/TreasureCell_1/PrivilegeIcons/imgPrivilegeIcon_1", "wait PrivilegeDescPanel" }));
        string shown = Script.Show(Desc + "/MainPanel");
        Assert.Contains("txtPrivilegeName: Tax relief", shown);
        Assert.Contains("txtPrivilegeDesc: Less tax on the city's trade.", shown);
        Assert.True(Script.Tap(Desc + "/sprMask"));
        Assert.Null(UnityEngine.GameObject.Find(Desc));
        Assert.True(Script.Run(new[] { "tap TitleTypeInfoPanel(Clone)/PanelMain/sprTitle/btnClose",
            "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
    }

    // The sign-in panel's recovery page (shown while rewards are missed): the action tasks' missed
    // reward is recovered in the perfect mode for back_award.csv's gold, and one time less is left.
    [Fact]
    public void RecoverAMissedReward()
    {
        const string Row = "SignPanel(Clone)/SubPages/ResRecoverPanel/AwardInfoPage/RankAwardInfoScrollView/GameObject/0/0/";
        Assert.True(Script.Run(new[]
        {
            "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnGift",
            "wait SignPanel",
            "tap SignPanel(Clone)/MenuButtons/ResRecoverButton",
        }));
        Assert.Contains("Action tasks", Script.Show(Row + "txtTitle"));
        int times = CData.active.GetBackAwardDataByFunOpenID(1001).nLastTimes;
        int gold = CData.playerInfo.nEMoney, coins = CData.playerInfo.nMoney;
        Assert.True(Script.Tap(Row + "BtnExchange"));
        Assert.Equal(times - 1, CData.active.GetBackAwardDataByFunOpenID(1001).nLastTimes);
        Assert.Equal(gold - 20, CData.playerInfo.nEMoney);
        Assert.Equal(coins + 10000, CData.playerInfo.nMoney);
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // The arena's missed reward brings a Stamina Potion (award_config 8703): with the stamina at its
    // cap (config.csv 3, 999; raised elsewhere and then put back) the recovery is refused with the
    // game's tip; nothing is taken.
    [Fact]
    public void ARecoveryWithStaminaIsRefusedAtTheCap()
    {
        const string Row = "SignPanel(Clone)/SubPages/ResRecoverPanel/AwardInfoPage/RankAwardInfoScrollView/GameObject/1/0/";
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnGift", "wait SignPanel",
            "tap SignPanel(Clone)/MenuButtons/ResRecoverButton" }));
        Assert.Contains("Arena", Script.Show(Row + "txtTitle"));
        int stamina = CData.playerInfo.nStrength, gold = CData.playerInfo.nEMoney, coins = CData.playerInfo.nMoney;
        int times = CData.active.GetBackAwardDataByFunOpenID(3002).nLastTimes;
        Assert.True(GameServer.GameSession.ChangeStaminaElsewhere(999 - stamina));
        try
        {
            for (int i = 0; i < 40 && CData.playerInfo.nStrength != 999; i++)
                Script.Frames(5);
            Assert.Equal(999, CData.playerInfo.nStrength);
            Assert.True(Script.Run(new[] { "tap " + Row + "BtnExchange", "frames 5" }));
            Assert.Equal("Stamina is at its cap.", TipPanel.s_strTipPanelTip);
            Assert.Equal(times, CData.active.GetBackAwardDataByFunOpenID(3002).nLastTimes);
            Assert.Equal(gold, CData.playerInfo.nEMoney);
            Assert.Equal(coins, CData.playerInfo.nMoney);
        }
        finally
        {
            Assert.True(GameServer.GameSession.ChangeStaminaElsewhere(stamina - 999));
        }
        for (int i = 0; i < 40 && CData.playerInfo.nStrength != stamina; i++)
            Script.Frames(5);
        Assert.Equal(stamina, CData.playerInfo.nStrength);
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // A player short of gold (the second account, its server record set to 10 gold and VIP 1 before
    // it signs in): recovering a missed reward in the perfect mode, making up a missed day and an
    // action task's fast completion (20 gold each) open the pay prompt (the fast completion: the top-up shop) instead; then back as the
    // first account.
    [Fact]
    public void WithoutGoldARecoveryOrAMakeUpAsksForAPayment()
    {
        const string Row = "SignPanel(Clone)/SubPages/ResRecoverPanel/AwardInfoPage/RankAwardInfoScrollView/GameObject/0/0/";
        GameServer.Player second = Player.Program.Server.Account("second");
        int gold = second.Emoney;
        second.Emoney = 10;
        second.Vip = 1;
        AccountTests.SignIn("second");
        Assert.Equal(10, CData.playerInfo.nEMoney);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnGift", "wait SignPanel",
            "tap SignPanel(Clone)/MenuButtons/ResRecoverButton", "tap " + Row + "BtnExchange", "wait PayPanel" }));
        Assert.True(Script.Tap("PayPanel(Clone)/PanelMain/btnCancel"));
        Assert.Equal(2, CData.active.GetBackAwardDataByFunOpenID(1001).nLastTimes);
        if (GameServer.Server.Now.AddHours(-5).Day > 1)
        {
            Assert.True(Script.Tap("SignPanel(Clone)/MenuButtons/SignMothButton"));
            if (!CData.playerInfo.SignMonthToday())
                Assert.True(Script.Tap(Month + "SignBtn"));
            Assert.True(Script.Run(new[] { "tap " + Month + "SignBtn", "wait PayPanel", "tap PayPanel(Clone)/PanelMain/btnCancel" }));
            Assert.False(CData.playerInfo.CheckSignMothTodaySign(1));
        }
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
        // At VIP 1 the questions' fast completion shows; its 20 gold short, it too opens the prompt.
        const string Quiz = "ActionTaskQuestionPanel(Clone)/PanelMain/";
        OpenTaskBoard();
        Assert.True(Script.Tap(Board + "ActionTaskList/TaskList/TaskCell3/btnGo"));
        bool asked = false;
        for (int i = 0; i < 4 && !asked; i++)
            asked = Script.Wait("ActionTaskQuestionPanel");
        Assert.True(asked);
        Assert.True(Script.Run(new[] { "tap " + Quiz + "BtnFastComplete", "wait RechangePanel", "tap RechangePanel(Clone)/PanelMain/btnClose" }));
        Assert.Equal(10, CData.playerInfo.nEMoney);
        Assert.True(Script.Run(new[] { "tap " + Quiz + "btnClose", "wait ActionTaskPanel" }));
        CloseTaskBoard();
        second.Emoney = gold;
        second.Vip = 0;
        AccountTests.SignIn("test");
        Assert.Equal(10001, CData.playerInfo.nAccountID);
    }

    // A city task taken by a player with no hero in the stage line-up (the second account's server
    // record emptied before it signs in): its fight is refused with the game's tip; dropped, then back
    // as the first account.
    [Fact]
    public void ACityTaskFightNeedsAHeroInTheLineUp()
    {
        const string Row = Board + "CityTaskList/TaskList/Fill/Grid/0";
        GameServer.Player second = Player.Program.Server.Account("second");
        long[] lineUp = second.Establish[1];
        second.Establish[1] = new long[3];
        AccountTests.SignIn("second");
        OpenTaskBoard();
        Assert.True(Script.Tap(Board + "BtnCityTask"));
        Assert.Contains("Clear the bandits", Script.Show(Row));
        Assert.True(Script.Tap(Row + "/Box/btnAccept"));
        Assert.True(Script.Tap(Row + "/Box/btnBattle"));
        Assert.Equal("Put a hero in the line-up first.", TipPanel.s_strTipPanelTip);
        Assert.True(Script.Tap(Row + "/Box/btnCancel"));
        CloseTaskBoard();
        second.Establish[1] = lineUp;
        AccountTests.SignIn("test");
        Assert.Equal(10001, CData.playerInfo.nAccountID);
    }

    // The events' skin collection (activity type 131, its exchange tab): each trade is one of the
    // player's event tasks; one takes 5 soul stones for 2000 coins and leaves one trade fewer; one
    // asking more stones than are held is refused by the page.
    [Fact]
    public void TradeSoulStonesInTheSkinCollection()
    {
        const string Row = "OperateActivePanel(Clone)/MainPanel/ActiveSubPanel/Layout131(Clone)/ChangeScrollView/ItemCell(Clone)";
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnOperateActive", "wait OperateActivePanel" }));
        Assert.True(Script.Tap(CityFixture.RowWith("OperateActivePanel(Clone)/MainPanel/ActiveItemList/ItemScrollView/ActiveItemCell(Clone)", "Skin collection")));
        Script.Frames(5);
        string row = Script.Show(Row);
        Assert.True(row.Contains("Amount: 3") && row.Contains("2000"), row);
        int coins = CData.playerInfo.nMoney, stones = CData.item.GetAmountByTypeID(300004L);
        Assert.True(Script.Tap(Row + "/btnAward"));
        Script.Frames(10);
        Assert.Equal(coins + 2000, CData.playerInfo.nMoney);
        Assert.Equal(stones - 5, CData.item.GetAmountByTypeID(300004L));
        Assert.Equal(".: 2", Script.Show(Row + "/Amount").Trim());         // the trades left
        // The big trade asks more soul stones than are held: its button is grey, with the game's tip.
        Assert.True(Script.Tap(Row + "[1]/btnAward"));
        Assert.Contains("You lack the items for this trade.", Script.Show("TipPanel(Clone)"));
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
    }

    // The HUD's task button opens the daily tasks (their list, 1420 type 3, and the score,
    // 1418 act 3): a row each; the done one's reward is claimed (1418 act 1: award_config type 5, its
    // coins and score) and it goes last; the score's first box (type 6) is then opened for its gold.
    [Fact]
    public void ClaimADailyTasksRewardAndAScoreBox()
    {
        const string Page = "DayTaskMainPanel(Clone)/DayTaskPanel/";
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnTask", "wait DayTaskMainPanel", "frames 10" }));
        string rows = Script.Show(Page + "TaskList");
        Assert.Contains("DayTaskItemCell1/TaskIcon/txtName: Morning drill", rows);
        Assert.Contains("DayTaskItemCell2/TaskState: 0/1", rows);
        Assert.Contains("DayTaskItemCell1/TaskAward/AwardItemCell(Clone)/txtName: Daily points", rows);
        Assert.Equal(".: 0/50", Script.Show(Page + "txtScore"));
        int coins = CData.playerInfo.nMoney, gold = CData.playerInfo.nEMoney;
        Assert.True(Script.Tap(Page + "TaskList/DayTaskItemCell1/BtnGetAward"));
        for (int i = 0; i < 10 && !(Script.Show(Page + "txtScore") ?? "").Contains("20/50"); i++)
            Script.Frames(5);
        Assert.True(CData.taskData.GetTaskByID(601).isGetReward);
        Assert.Equal(coins + 1000, CData.playerInfo.nMoney);
        Assert.Contains("DayTaskItemCell1/TaskIcon/txtName: Month card", Script.Show(Page + "TaskList"));
        Assert.Contains("Box1/txtScore: [ffd97d]20", Script.Show(Page + "AwardBoxList"));
        Assert.True(Script.Run(new[] { "tap " + Page + "AwardBoxList/Box1", "frames 10" }));
        Assert.Contains("Box1/txtScore: [747474]20", Script.Show(Page + "AwardBoxList"));
        Assert.Equal(gold + 10, CData.playerInfo.nEMoney);
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.Null(UnityEngine.GameObject.Find("DayTaskMainPanel(Clone)"));
    }

    // The daily tasks' go button: the month card's daily task (task_template.csv 3002, require type 108),
    // not done, goes to the recharge screen, where the card is bought (CTaskData.jumpToActionDic).
    [Fact]
    public void ADailyTasksGoButtonOpensItsPanel()
    {
        const string Page = "DayTaskMainPanel(Clone)/DayTaskPanel/TaskList/";
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnTask", "wait DayTaskMainPanel", "frames 40" }));
        string row = null;
        for (int i = 1; i <= 2 && row == null; i++)
            if ((Script.Show(Page + "DayTaskItemCell" + i) ?? "").Contains("TaskIcon/txtName: Month card"))
                row = Page + "DayTaskItemCell" + i;
        Assert.NotNull(row);
        Assert.True(Script.Run(new[] { "tap " + row + "/BtnGoTo", "wait RechangePanel", "tap RechangePanel(Clone)/PanelMain/btnClose", "frames 5" }));
        Assert.Null(Script.Show("RechangePanel(Clone)"));
        if (Script.Find("DayTaskMainPanel(Clone)") != null)
            Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.Null(UnityEngine.GameObject.Find("DayTaskMainPanel(Clone)"));
    }

    // The daily tasks' achievements tab (AchieveSubPanel) lists the achievements (1420 type 8); the
    // reached achievement's reward (award_config type 5) is claimed (1418 act 1), it goes to the
    // end of the list and the tab counts it, also after a new login.
    [Fact]
    public void ClaimAnAchievementOnTheDailyTasksPanel()
    {
        const string Page = "DayTaskMainPanel(Clone)/AchievePanel/";
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnTask", "wait DayTaskMainPanel",
            "tap DayTaskMainPanel(Clone)/BtnAchieve" }));
        string rows = null;
        for (int i = 0; i < 10 && (rows == null || !rows.Contains("Reach level 5.")); i++)
        {
            Script.Frames(5);
            rows = Script.Show(Page + "ScrollView/wrap");
        }
        Assert.Contains("Reach level 5.", rows);
        Assert.Contains("5/5", Script.Show(Page + "ScrollView/wrap/AchieveChild(Clone)"));
        int coins = CData.playerInfo.nMoney;
        Assert.True(Script.Tap(Page + "ScrollView/wrap/AchieveChild(Clone)/AwardBtn"));
        string first = null;
        for (int i = 0; i < 10 && (first == null || !first.Contains("Recruit 10 heroes.")); i++)
        {
            Script.Frames(5);
            first = Script.Show(Page + "ScrollView/wrap/AchieveChild(Clone)");
        }
        Assert.Contains("Recruit 10 heroes.", first);
        Assert.True(CData.taskData.GetTaskByID(401).isGetReward);
        Assert.Equal(".: 1/2", Script.Show(Page + "AchieveProcessLabel").Trim());     // the achievements handed in
        Assert.Equal(coins + 1000, CData.playerInfo.nMoney);
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        // a new login brings the count (the login's nAchievementCompleteTimes)
        AccountTests.SignIn("test");
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnTask", "wait DayTaskMainPanel",
            "tap DayTaskMainPanel(Clone)/BtnAchieve", "frames 10" }));
        Assert.Equal(".: 1/2", Script.Show(Page + "AchieveProcessLabel").Trim());
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
        Assert.Null(UnityEngine.GameObject.Find("DayTaskMainPanel(Clone)"));
        Assert.Empty(CGlobalData.lstAwardList);
        Assert.Empty(CGlobalData.GetAwardPrizeData());
    }
}
