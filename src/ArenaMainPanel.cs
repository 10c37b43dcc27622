/*
 * Runs the arena ranking screen. It binds child widgets by path, wires the buttons, and redraws
 * the rank, refresh cost, red points, challenge count and cooldown from CData.arena. A call to
 * UpdateWin(true) rebuilds the rank list, runs the queued face-image callbacks, builds a fresh
 * PageTurn helper and scrolls toward the player's own entry. Game-world events registered in Awake
 * only redraw the misc block, the red points or the formation badge, and OnDestroy unregisters
 * those same five. The cooldown label ticks once per second through InvokeRepeating until no time
 * remains.
 */
using System.Collections.Generic;
using MyExtensionMethod;

public class ArenaMainPanel : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Shared by every instance: other code queues face-image load callbacks here, and
    /// LoadLookFaceImage runs and then empties both lists. Priority entries run first, newest
    /// first, and normal entries follow in insertion order.
    /// </summary>
    public readonly static List<EventDelegate.Callback> loadPriorityList = new List<EventDelegate.Callback>();
    public readonly static List<EventDelegate.Callback> loadNormalList = new List<EventDelegate.Callback>();
    /// <summary>
    /// Fills each widget field from a path under tr. Awake calls it first, because every later step
    /// dereferences these fields.
    /// </summary>
    void FindObject(UnityEngine.Transform tr)
    {
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_arrayRedPoint, "Btns/BtnChangeArray/RedPoint");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_cost, "Btns/Cost");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_costNum, "Btns/Cost/Num");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_rankItem, "RankList/RankItem");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_grid, "RankList/ScrollView/Fill/Grid");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_scrollView, "RankList/ScrollView");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_currRankNum, "TopLeft/Num");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_leftArrow, "RankList/LeftArrow");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_rightArrow, "RankList/RightArrow");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_challengingTimes, "Btns/ChallengingTimes");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_challengingTimesNum, "Btns/ChallengingTimes/Num");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_btnPlus, "Btns/ChallengingTimes/BtnPlus");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_challengingCool, "Btns/ChallengingCool");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_challengingCoolNum, "Btns/ChallengingCool/Num");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_btnClear, "Btns/ChallengingCool/BtnClear");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_btnRank, "TopBtns/Grid/BtnRank");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_btnShop, "TopBtns/Grid/BtnShop");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_btnAwawd, "TopBtns/Grid/BtnAwawd");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_awawdRedPoint, "TopBtns/Grid/BtnAwawd/RedPoint");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_btnReport, "TopBtns/Grid/BtnReport");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_btnPoint, "TopBtns/Grid/BtnPoint");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_pointRedPoint, "TopBtns/Grid/BtnPoint/RedPoint");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_btnRule, "TopBtns/Grid/BtnRule");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_topBtnGrid, "TopBtns/Grid");
        
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_btnChange, "Btns/BtnChange");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_btnChangeArray, "Btns/BtnChangeArray");
    }
    //排行榜一页显示数量
    const int m_perPageCount = 6;
    //每一项宽度
    const int m_perCellWidth = 160;

    //阵法右上角红点
    UnityEngine.GameObject m_arrayRedPoint;
    //刷新花费 货币类型 数量
    UnityEngine.GameObject m_cost;
    UILabel m_costNum;

    //排行榜内容
    UnityEngine.GameObject m_rankItem;
    /// <summary>
    /// Spawns one ArenaRankItem per player entry, cloned from m_rankItem under m_grid. It is
    /// created in Awake and refilled by UpdateWin.
    /// </summary>
    MyExtensionMethod.ComponentList<ArenaRankItem, Network.stPlayerInfoSub> m_rankIList;
    //排行榜内容父容器
    UIGrid m_grid;
    UIScrollView m_scrollView;
    //我的当前排名
    UILabel m_currRankNum;
    //向左
    UnityEngine.GameObject m_leftArrow;
    //向右
    UnityEngine.GameObject m_rightArrow;
    //翻页 箭头 回调
    MyExtensionMethod.PageTurn m_pageTurn;

    //今日挑战次数
    UnityEngine.GameObject m_challengingTimes;
    //挑战次数
    UILabel m_challengingTimesNum;
    //增加次数 按钮
    UnityEngine.GameObject m_btnPlus;
    //挑战CD
    UnityEngine.GameObject m_challengingCool;
    //挑战CD 数量
    UILabel m_challengingCoolNum;
    //清除CD时间 按钮
    UnityEngine.GameObject m_btnClear;

    //场景上部按钮
    //排名奖励
    UnityEngine.GameObject m_btnRank;
    //排名商店
    UnityEngine.GameObject m_btnShop;
    //排名奖励
    UnityEngine.GameObject m_btnAwawd;
    UnityEngine.GameObject m_awawdRedPoint;
    //排名赛 战报
    UnityEngine.GameObject m_btnReport;
    //排名赛 积分
    UnityEngine.GameObject m_btnPoint;
    UnityEngine.GameObject m_pointRedPoint;

    //排名赛 规则
    UnityEngine.GameObject m_btnRule;

    UIGrid m_topBtnGrid;

    //换一批对手
    UnityEngine.GameObject m_btnChange;
    //阵法切换
    UnityEngine.GameObject m_btnChangeArray;

    //外部回调
    public UIEventListener.VoidDelegate OnBtnAwawdClick;
    /// <summary>
    /// Awake reads these delegates once, when it assigns them to the button listeners.
    /// </summary>
    public UIEventListener.VoidDelegate OnBtnReportClick;
    public UIEventListener.VoidDelegate OnBtnPointClick;
    public UIEventListener.VoidDelegate OnBtnRuleClick;

    void Awake()
    {
        FindObject(transform);
        // Red points start hidden. UpdateWinMisc and the event handlers decide later whether to
        // show them.
        m_arrayRedPoint.SetVisiable(false);
        m_awawdRedPoint.SetVisiable(false);
        m_pointRedPoint.SetVisiable(false);
        UIEventListener.Get(m_btnPlus).onClick = OnBtnPlusClick;
        UIEventListener.Get(m_btnClear).onClick = OnBtnClearCDClick;
        UIEventListener.Get(m_btnRank).onClick = OnBtnRankClick;
        UIEventListener.Get(m_btnShop).onClick = OnBtnShopClick;
        UIEventListener.Get(m_btnAwawd).onClick = OnBtnAwawdClick;
        UIEventListener.Get(m_btnReport).onClick = OnBtnReportClick;
        UIEventListener.Get(m_btnPoint).onClick = OnBtnPointClick;
        UIEventListener.Get(m_btnRule).onClick = OnBtnRuleClick;
        UIEventListener.Get(m_btnChange).onClick = OnBtnChangeClick;
        UIEventListener.Get(m_btnChangeArray).onClick = OnBtnChangeArrayClick;

        // This needs m_grid and m_rankItem, so it must come after FindObject.
        m_rankIList = new MyExtensionMethod.ComponentList<ArenaRankItem, Network.stPlayerInfoSub>(m_grid.gameObject, m_rankItem);

        // A cooldown update and a common-function sync both redraw the same misc block.
        EventDispatcher.GameWorld.Regist("UpdateArenaCDTime", OnUpdateRankMiscInfo);
        EventDispatcher.GameWorld.Regist("strCommonFunUsersSync", OnUpdateRankMiscInfo);
        EventDispatcher.GameWorld.Regist("ActTypeDrawAchPrize", OnDrawPrize);
        EventDispatcher.GameWorld.Regist("ActTypeDrawDayilyPrize", OnDrawPrize);

        EventDispatcher.GameWorld.Regist("strArenaEstablishSync2", OnArrayChange);

        bool isShopOpen = !CConfig.FunOpen.IsLocked(4019);
        m_btnShop.SetVisiable(isShopOpen);
        // Repositions the top grid after the shop button's visibility changes, so the remaining
        // buttons are laid out again.
        m_topBtnGrid.Reposition();
    }
    void OnDestroy()
    {
        // Must match the five registrations in Awake, handler for handler, so the dispatcher keeps
        // no callbacks into a destroyed panel.
        EventDispatcher.GameWorld.UnRegist("UpdateArenaCDTime", OnUpdateRankMiscInfo);
        EventDispatcher.GameWorld.UnRegist("strCommonFunUsersSync", OnUpdateRankMiscInfo);
        EventDispatcher.GameWorld.UnRegist("ActTypeDrawAchPrize", OnDrawPrize);
        EventDispatcher.GameWorld.UnRegist("ActTypeDrawDayilyPrize", OnDrawPrize);
        EventDispatcher.GameWorld.UnRegist("strArenaEstablishSync2", OnArrayChange);
    }
    object OnDrawPrize(params object[] objs)
    {
        UpdateRedPiont();
        return null;
    }
    object OnUpdateRankMiscInfo(params object[] objs)
    {
        UpdateWinMisc();
        return null;
    }
    object OnArrayChange(params object[] objs)
    {
        // Shows the badge only when the saved total force is strictly above the force stored in
        // the arena rank data. For example, 12000 against 11500 shows it, and equal values hide
        // it.
        bool isShowRedPoint = CData.role.saveTotalForce > CData.arena.rankData.nForce;
        m_arrayRedPoint.SetVisiable(isShowRedPoint);
        return null;
    }
    /// <summary>
    /// 刷新UI（主界面）
    /// </summary>
    /// <param name="isShow">是否显示</param>
    public void UpdateWin(bool isShow = true)
    {
        // With false, the panel is only hidden, and the list, timer and m_canOpt are left as they
        // were.
        if (!isShow)
        {
            Hidden(null); return;
        }
        base.gameObject.SetVisiable(true);
        UpdateWinMisc();
        m_rankIList.UpdateData(CData.arena.rankData.playerList);
        // Flushes whatever face-image callbacks are queued once the list has been refilled.
        LoadLookFaceImage();
        int tCount = CData.arena.rankData.playerList.Count;
        // Rebuilt on every redraw so the arrows reflect the current entry count, with 6 cells per
        // page, each 160 wide.
        m_pageTurn = new MyExtensionMethod.PageTurn(m_scrollView, m_leftArrow, m_rightArrow, tCount, m_perPageCount, m_perCellWidth, true);
        // Each grid reposition refreshes the enabled state of the arrows.
        m_grid.onReposition = m_pageTurn.UpdateButtonState;
        // The scroll is reset before MoveListCurrPosToTarget because MoveRelative offsets from the
        // current position. Without the reset, repeated redraws would add up their offsets.
        m_scrollView.ResetPosition();
        m_grid.Reposition();
        MoveListCurrPosToTarget(tCount);
        m_scrollView.GetComponent<UIPanel>().onClipMove = OnListPanelClipMove;
        // Re-enables the change-opponents button that OnBtnChangeClick disables.
        m_canOpt = true;
    }
    void OnListPanelClipMove(UIPanel panel)
    {
        // Broadcasts the horizontal clip offset on every scroll movement.
        float d = panel.clipOffset.x;
        EventDispatcher.GameWorld.DispatchEvent("strArenaScrollviewMove", d);
    }
    void LoadLookFaceImage()
    {
        
        // The start index is fixed before the loop runs, while the normal loop below re-reads
        // Count on each pass. Both lists are cleared only after every callback has run.
        for (int i = loadPriorityList.Count - 1; i >= 0; i--)
        {
            var callback = loadPriorityList[i];
            callback();
        }
        for (int i = 0; i < loadNormalList.Count; i++)
        {
            var callback = loadNormalList[i];
            callback();
        }
        loadPriorityList.Clear();
        loadNormalList.Clear();
    }
    void MoveListCurrPosToTarget(int count)
    {
        // Converts the 0-based list index into a 1-based position.
        int index = CData.arena.myIndexInList + 1;
        // When fewer than 3 entries follow the player, the list jumps to its last page. With 20
        // entries and index 19, the shift is -(20-6)*160 = -2240.
        if (count - index < 3)
        {
            var targetPos = new UnityEngine.Vector3((-(count - m_perPageCount)) * m_perCellWidth, 0);
            m_scrollView.MoveRelative(targetPos);
            m_pageTurn.UpdateButtonState();
        }
        else if (index > m_perPageCount)
        {
            var targetPos = new UnityEngine.Vector3(-(index + 1 - m_perPageCount) * m_perCellWidth, 0);
            m_scrollView.MoveRelative(targetPos);
            m_pageTurn.UpdateButtonState();
        }
    }
    void UpdateWinMisc()
    {
        m_currRankNum.text = CData.arena.rankData.nRank.ToString();
        int costVal = CData.arena.RefreshCost;
        // A cost of 0 hides the whole cost widget. A cost of 50 renders as "[ffd97d]50[-]", an
        // NGUI colour tag closed by [-].
        if (costVal != 0)
        {
            m_cost.SetVisiable(true);
            string labelText = string.Format("{0}{1}[-]", "[ffd97d]", costVal);
            m_costNum.text = labelText;
        }
        else
        {
            m_cost.SetVisiable(false);
        }
        UpdateRedPiont();

        // Restarts the cooldown ticker on every misc refresh, so a new CD time sent by the server
        // takes effect.
        CDTimeCountdown();
        // Called directly with null because the handler ignores its arguments.
        OnArrayChange(null);
        
    }
    void UpdateRedPiont()
    {
        m_awawdRedPoint.SetVisiable(CData.arena.CanAward);
        m_pointRedPoint.SetVisiable(CData.arena.HasNotReceivePointAward);
    }
    void CDTimeCountdown()
    {
        // Cancels the running ticker first so that repeated calls never stack several one-second
        // timers.
        if (IsInvoking("UpdateCoolTime"))
            CancelInvoke("UpdateCoolTime");
        InvokeRepeating("UpdateCoolTime", 0, 1);
    }
    void UpdateCoolTime()
    {
        // Gives the seconds left until nCDTime. Zero or a negative value means the cooldown has
        // ended.
        int ctTime = Utils.GetTimeDifference(CData.arena.rankData.nCDTime);
        if (ctTime > 0)
        {
            m_challengingCoolNum.text = Utils.FormatTimeBySec(ctTime, ":", false, false, false);
            m_challengingCool.SetVisiable(true);
            m_challengingTimes.SetVisiable(false);
        }
        else
        {
            // Stops ticking and swaps the cooldown row back to the remaining challenge count.
            CancelInvoke("UpdateCoolTime");
            m_challengingTimesNum.text = CData.arena.lastTimes.ToString();
            m_challengingCool.SetVisiable(false);
            m_challengingTimes.SetVisiable(true);
        }
    }

    #region 响应事件
    void OnBtnShopClick(UnityEngine.GameObject go)
    {
        Utils.JumpPanel(7, 1);
    }
    void OnBtnRankClick(UnityEngine.GameObject go)
    {
        Utils.JumpPanel(203, 4);
    }
    
    /// <summary>
    /// 换一批对手
    /// </summary>
    /// <param name="go"></param>
    bool m_canOpt = true;
    /// <summary>
    /// m_canOpt blocks repeated sends. It is cleared on any click that gets past this guard,
    /// whether or not a request was sent, and only UpdateWin sets it again.
    /// </summary>
    void OnBtnChangeClick(UnityEngine.GameObject go)
    {
        if (!m_canOpt) return;
        // When RefreshCost is 0, any balance passes this check.
        if (CData.playerInfo.nEMoney >= CData.arena.RefreshCost)
        {
            CData.arena.SendArenaAsk(Network.stArenaRankOpt.TYPE.ACT_TYPE_REFRESH);
        }
        else CUIPanelContral.ShowPayTipsPanel(string.Empty);
        m_canOpt = false;
    }
    /// <summary>
    /// 增加挑战次数
    /// </summary>
    /// <param name="go"></param>
    void OnBtnPlusClick(UnityEngine.GameObject go)
    {
        // When there is no VIP function config, the click does nothing.
        var funConfig = Utils.GetHeroVipFunConfigUnit(3002);
        if (funConfig != null)
        {
            // The price depends on how many extra challenges have already been bought today.
            int cost = funConfig.GetFunFeeByTimes(CData.arena.rankData.usArenaBuyTimes);
            if (CData.playerInfo.nEMoney >= cost)
            {
                CUIPanelContral.ShowArenaBattleTimeBuyPanel();
            }
            else CUIPanelContral.ShowPayTipsPanel(string.Empty);
        }
        
    }
    /// <summary>
    /// 阵型切换
    /// </summary>
    /// <param name="go"></param>
    void OnBtnChangeArrayClick(UnityEngine.GameObject go)
    {
        // Mode 6 sets the selection panel to the arena formation. The saved roster is copied so
        // the panel starts with it selected without sharing the original list.
        CGlobalData.roleBattleSelectPanelOpenModel = 6;
        CGlobalData.roleBattleSelectPanelDefaultSelectRoles = new List<long>(CData.role.nowSaveArenaRoleList);
        CUIPanelContral.ShowBattleRoleSelectPanel();
    }
    /// <summary>
    /// 清除挑战CD时间
    /// </summary>
    /// <param name="go"></param>
    void OnBtnClearCDClick(UnityEngine.GameObject go)
    {
        // Passes the configured clear cost and ClearArenaCDTime as the action the confirm panel is
        // given.
        CUIPanelContral.ShowClearCDTimePanel(CConfig.Config.GetCDClearCostArena(), CData.arena.ClearArenaCDTime);
    }
    void Hidden(UnityEngine.GameObject go)
    {
        base.gameObject.SetVisiable(false);
    }
    #endregion
}
