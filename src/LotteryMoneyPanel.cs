/*
 * Runs a five-reel slot-machine lottery whose prize is a money amount. When this panel finishes
 * loading it requests lottery state, and the query reply stores the history and refreshes labels
 * and the button binding. Pressing the bound button starts all reels spinning and sends a draw
 * request. The reply's amount is split into digits and each reel is told where to stop. Each reel
 * reports when it finishes, and after all five the prize is shown and state is queried again.
 */
using System.Collections.Generic;
using Network;
using UnityEngine;
using MyExtensionMethod;

public class LotteryMoneyPanel : MonoBehaviour
{
    /// <summary>
    /// 轮数
    /// </summary>
    private const int WheelCount = 5;
    private LotteryMoneyBuyPanel m_buyPanel;
    private ExButton m_btnOpt;
    private UIWidget m_box;
    private ExButton m_btnHelp;
    private UILabel m_leftTimes;
    private UILabel m_cost;
    private UIWidget m_costIcon;
    private UILabel m_maxNum;
    private UILabel m_history;
    private UILabel m_desc;
    private UILabel m_activeTime;
    private WheelNode m_wheelNode0;
    private WheelNode m_wheelNode1;
    private WheelNode m_wheelNode2;
    private WheelNode m_wheelNode3;
    private WheelNode m_wheelNode4;
    private CActivityTypeUnitConfig m_ActivityConfig;
    private CConfigUnitConfig m_slotMachineTimes;
    private CConfigUnitConfig m_slotMachineSpeed;
    private CActivityLotteryUnitConfig m_activeLottery;
    private stLotteryRecoed m_recoed;
    private List<AwardInfo> m_awardList = new List<AwardInfo>();
    /// <summary>
    /// True only when UpdateWin found the activity, both slot-machine units and the VIP lottery
    /// entry; OnBtnOpt does nothing otherwise.
    /// </summary>
    private bool m_isReq;
    /// <summary>
    /// Set from the button press until DisplayAwards, blocking a second draw.
    /// </summary>
    private bool m_isDoAction;
    /// <summary>
    /// One count per stopped reel; all five share it.
    /// </summary>
    private int m_finishCount;
    /// <summary>
    /// Recentres the cost icon and cost label inside the button box after the cost text changes.
    /// </summary>
    private CenterObject m_centerObj;

    public LotteryMoneyPanel()
    {
    }

    private void Awake()
    {
        this.FindObject(base.transform);
        this.m_centerObj = new CenterObject(this.m_box, new UIWidget[]
        {
            this.m_costIcon,
            this.m_cost
        });
        EventDelegate.Set(this.m_btnHelp.onClick, new EventDelegate.Callback(this.OnBtnHelp));
        EventDispatcher.GameWorld.Regist("playVipLvUp", new MyEventHandler(this.OnVipLvUp));
        EventDispatcher.GameWorld.Regist("activityLotteryFinish", new MyEventHandler(this.OnActivityLotteryFinish));
        EventDispatcher.GameWorld.Regist("activityLotteryQuery", new MyEventHandler(this.OnActivityLotteryQuery));
        EventDispatcher.GameWorld.Regist("activityLottery", new MyEventHandler(this.OnActivityLottery));
        EventDispatcher.GameWorld.Regist("LoadUIComplete", new MyEventHandler(this.OnLoadUIComplete));
    }

    /// <summary>
    /// Reacts only when the loaded panel is this one. It asks for current state and refreshes from
    /// local data meanwhile.
    /// </summary>
    private object OnLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_LOTTERY_MONEY_PANEL)
        {
            CData.active.SendLotteryMoneyAsk(stActivityLottery.ActType.Query);
            this.UpdateWin();
        }
        return null;
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("playVipLvUp", new MyEventHandler(this.OnVipLvUp));
        EventDispatcher.GameWorld.UnRegist("activityLotteryFinish", new MyEventHandler(this.OnActivityLotteryFinish));
        EventDispatcher.GameWorld.UnRegist("activityLotteryQuery", new MyEventHandler(this.OnActivityLotteryQuery));
        EventDispatcher.GameWorld.UnRegist("activityLottery", new MyEventHandler(this.OnActivityLottery));
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", new MyEventHandler(this.OnLoadUIComplete));
    }

    private void FindObject(Transform tr)
    {
        tr.Find<LotteryMoneyBuyPanel>(ref this.m_buyPanel, "LotteryMoneyBuyPanel");
        tr.Find<ExButton>(ref this.m_btnOpt, "MainPanel/BtnOpt");
        tr.Find<UIWidget>(ref this.m_box, "MainPanel/BtnOpt/Box");
        tr.Find<UIWidget>(ref this.m_costIcon, "MainPanel/BtnOpt/Box/MoneyIcon");
        tr.Find<ExButton>(ref this.m_btnHelp, "MainPanel/BtnHelp");
        tr.Find<UILabel>(ref this.m_leftTimes, "MainPanel/LeftTimes");
        tr.Find<UILabel>(ref this.m_maxNum, "MainPanel/MoneyIcon/MaxNum");
        tr.Find<UILabel>(ref this.m_cost, "MainPanel/BtnOpt/Box/Cost");
        tr.Find<UILabel>(ref this.m_history, "MainPanel/History");
        tr.Find<UILabel>(ref this.m_desc, "MainPanel/Desc");
        tr.Find<UILabel>(ref this.m_activeTime, "MainPanel/ActiveTime");
        tr.Find<WheelNode>(ref this.m_wheelNode0, "MainPanel/CullingMask/Grid/WheelNode0");
        tr.Find<WheelNode>(ref this.m_wheelNode1, "MainPanel/CullingMask/Grid/WheelNode1");
        tr.Find<WheelNode>(ref this.m_wheelNode2, "MainPanel/CullingMask/Grid/WheelNode2");
        tr.Find<WheelNode>(ref this.m_wheelNode3, "MainPanel/CullingMask/Grid/WheelNode3");
        tr.Find<WheelNode>(ref this.m_wheelNode4, "MainPanel/CullingMask/Grid/WheelNode4");
    }

    private object OnVipLvUp(params object[] objs)
    {
        this.UpdateWin();
        return null;
    }

    /// <summary>
    /// The fifth finish resets the counter and shows the awards.
    /// </summary>
    private object OnActivityLotteryFinish(params object[] objs)
    {
        this.m_finishCount++;
        if (this.m_finishCount == 5)
        {
            this.m_finishCount = 0;
            this.DisplayAwards();
        }
        return null;
    }

    /// <summary>
    /// Each reel's stop count is its configured number of tens plus its digit. With nData1 = 3 and
    /// first digit 7, the count is 37, and the reel ends on 37 % 10 = 7. The award list is replaced
    /// by one entry for the amount.
    /// </summary>
    private object OnActivityLottery(params object[] objs)
    {
        int nPrizeAmount = EventDispatcher.GetParamValue<int>(0, objs);
        int[] scoreList = this.GetScoreList(nPrizeAmount);
        this.m_wheelNode0.SetPos(this.m_slotMachineTimes.nData1 * 10 + scoreList[0], this.m_slotMachineSpeed.nData1);
        this.m_wheelNode1.SetPos(this.m_slotMachineTimes.nData2 * 10 + scoreList[1], this.m_slotMachineSpeed.nData2);
        this.m_wheelNode2.SetPos(this.m_slotMachineTimes.nData3 * 10 + scoreList[2], this.m_slotMachineSpeed.nData3);
        this.m_wheelNode3.SetPos(this.m_slotMachineTimes.nData4 * 10 + scoreList[3], this.m_slotMachineSpeed.nData4);
        this.m_wheelNode4.SetPos(this.m_slotMachineTimes.nData5 * 10 + scoreList[4], this.m_slotMachineSpeed.nData5);
        this.m_awardList.Clear();
        this.m_awardList.Add(new AwardInfo(2, nPrizeAmount, 0));
        return null;
    }

    private object OnActivityLotteryQuery(params object[] objs)
    {
        this.m_recoed = EventDispatcher.GetParamValue<stLotteryRecoed>(0, objs);
        this.UpdateWin();
        return null;
    }

    /// <summary>
    /// Reels start spinning freely before the server replies; SetPos later turns the free spin into
    /// a counted stop.
    /// </summary>
    private void OnBtnOpt()
    {
        if (!this.m_isReq || this.m_isDoAction)
        {
            return;
        }
        this.m_isDoAction = true;
        this.m_wheelNode0.StartTurn();
        this.m_wheelNode1.StartTurn();
        this.m_wheelNode2.StartTurn();
        this.m_wheelNode3.StartTurn();
        this.m_wheelNode4.StartTurn();
        CData.active.SendLotteryMoneyAsk(stActivityLottery.ActType.Lottery);
    }

    private void OnBtnHelp()
    {
        CUIPanelContral.ShowHelpPanel(100000);
    }

    /// <summary>
    /// Stops quietly, leaving the old labels, if any config or the activity data is missing. Cost
    /// and cap come from the entry for the next draw, keyed by draws used plus one.
    /// </summary>
    private void UpdateWin()
    {
        this.m_ActivityConfig = CConfig.ActivityType.GetActiveConfigByTypeID(49);
        this.m_slotMachineTimes = CConfig.Config.GetConfigUnit(2027);
        this.m_slotMachineSpeed = CConfig.Config.GetConfigUnit(2028);
        this.m_activeLottery = CConfig.ActivityLottery.GetDataByVipLv(CData.playerInfo.nVip);
        this.m_isReq = (this.m_ActivityConfig != null && this.m_slotMachineTimes != null && this.m_slotMachineSpeed != null && this.m_activeLottery != null);
        if (!this.m_isReq)
        {
            return;
        }
        CActiveUnitData activeData = CData.active.GetActiveData(49);
        if (activeData == null)
        {
            return;
        }
        CActivityLotteryUnitConfig data = CConfig.ActivityLottery.GetData(activeData.nData + 1);
        if (data == null)
        {
            return;
        }
        this.m_activeTime.text = CData.active.GetActiveRunningTime(this.m_ActivityConfig.nActivityType);
        this.m_cost.text = data.reqEmoney.ToString();
        this.m_centerObj.UpdatePos();
        this.m_maxNum.text = data.maxNum.ToString();
        this.m_desc.text = CConfig.ActivityLottery.GetVipList();
        this.SetLeftTimesAndBtnOpt(data, activeData);
        this.UpdateRecoed();
    }

    /// <summary>
    /// 设置按钮事件
    /// </summary>
    private void SetLeftTimesAndBtnOpt(CActivityLotteryUnitConfig data, CActiveUnitData lotteryMoneyActive)
    {
        // Draws left is the VIP level's allowance minus draws used. With draws left, the button
        // draws if money covers the cost and otherwise opens payment. EventDelegate.Set replaces
        // any earlier handler each time.
        int num = this.m_activeLottery.drawCnt - lotteryMoneyActive.nData;
        this.m_leftTimes.text = num.ToString();
        if (num > 0)
        {
            if (CData.playerInfo.nEMoney >= data.reqEmoney)
            {
                EventDelegate.Set(this.m_btnOpt.onClick, new EventDelegate.Callback(this.OnBtnOpt));
            }
            else
            {
                EventDelegate.Set(this.m_btnOpt.onClick, new EventDelegate.Callback(CUIPanelContral.ShowPayPanel));
            }
        }
        else
        {
            // With no draws left, below the highest listed VIP level, the buy popup offers the
            // first listed level above the current one. An allowance of 10 there with 6 used
            // offers 4. If that level has no entry, the button keeps its previous handler.
            int num2 = -1;
            foreach (int current in CConfig.ActivityLottery.vipList)
            {
                if (current > num2)
                {
                    num2 = current;
                }
            }
            int currentvip = CData.playerInfo.nVip;
            if (currentvip < num2)
            {
                int nextLv = CConfig.ActivityLottery.vipList.Find((int n) => n > currentvip);
                CActivityLotteryUnitConfig dataByVipLv = CConfig.ActivityLottery.GetDataByVipLv(nextLv);
                if (dataByVipLv != null)
                {
                    this.m_buyPanel.UpdateWin(currentvip, nextLv, dataByVipLv.drawCnt - lotteryMoneyActive.nData);
                    EventDelegate.Set(this.m_btnOpt.onClick, new EventDelegate.Callback(this.m_buyPanel.ShowWin));
                }
            }
            else
            {
                // At the highest listed VIP level, the button only shows a tip.
                EventDelegate.Set(this.m_btnOpt.onClick, delegate
                {
                    CUIPanelContral.ShowTipByKey("activity_lottery_not_times", new object[0]);
                });
            }
        }
    }

    /// <summary>
    /// 记录排行
    /// </summary>
    private void UpdateRecoed()
    {
        // Skipped until a query reply arrives. Builds the history from the first ucCnt records,
        // passing the name, the amount and a newline to the configured format string.
        if (this.m_recoed == null)
        {
            return;
        }
        string text = string.Empty;
        string str = CConfig.CString.GetStr("activity_lottery_recoed");
        for (int i = 0; i < (int)this.m_recoed.ucCnt; i++)
        {
            stLotteryRecoedSub stLotteryRecoedSub = this.m_recoed.recoedList[i];
            text += string.Format(str, stLotteryRecoedSub.szUserName, stLotteryRecoedSub.nEMoney, "\n");
        }
        this.m_history.text = text;
    }

    /// <summary>
    /// Ends the draw and shows the prize. It then re-queries so UpdateWin recomputes draws left and
    /// cost.
    /// </summary>
    private void DisplayAwards()
    {
        this.m_isDoAction = false;
        CUIPanelContral.ShowAwardPanelByCustom(this.m_awardList, string.Empty);
        CData.active.SendLotteryMoneyAsk(stActivityLottery.ActType.Query);
    }

    /// <summary>
    /// 将数字分解为单个数字
    /// </summary>
    private int[] GetScoreList(int score)
    {
        // 12345 gives 1,2,3,4,5 and 250 gives 0,0,2,5,0. The first entry is not limited to one
        // digit, so 123456 gives 12 there.
        return new int[]
        {
            score / 10000,
            score % 10000 / 1000,
            score % 1000 / 100,
            score % 100 / 10,
            score % 10
        };
    }
}
