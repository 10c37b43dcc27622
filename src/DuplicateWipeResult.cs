/*
 * Drives a results panel for repeated automatic battles ("wipes") of one configured stage. A click
 * on the wipe button checks the requirements, clears the previous run and sends the request. The
 * panel then waits for a count event and one award event per battle. Awards are stored per battle
 * until their number equals the expected count; result rows are then built from a hidden template
 * and revealed one at a time by a self-rescheduling Invoke loop, and FinishWipe resets the run
 * state. m_nMaxIndex must be set before the last award arrives, or the reveal never starts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DuplicateWipeResult : MonoBehaviour {

    /// <summary>
    /// Compared against whole-second server timestamps, so a second click whose timestamp differs
    /// by 0 or 1 from the last wipe request is ignored; ClickMaskAction uses the same gate.
    /// </summary>
    private const int TWICE_CLICK_WIPE_TIME = 1;	//两次扫荡点击时间的限制，单位秒
    private const float DELAY_TIME = 0.2f;			//每隔一次的延迟时间
    /// <summary>
    /// These are base durations. ClickMaskAction halves both into m_nDelayTime and
    /// m_nMovieDisplayTime, and OnWipeResultReward restores the full values at the start of each
    /// reveal.
    /// </summary>
    private const float MOVIE_DISPLAY_TIME = 0.2f;	//移动的时间

    private GameObject m_goGetItem;								//获得物品的展示界面
    private GameObject m_goLeftTimes;							//剩余刷取次数界面
    private GameObject m_goBack;								//返回按钮
    private Transform m_tfWipe;									//扫荡按钮界面
    private UITexture m_iconGet;								//获得物品的Icon
    private UILabel m_labelGetItemName;							//获得物品的名字信息
    private UILabel m_labelDuplicateLeftTimes;					//副本剩余次数
    private GameObject m_goContinueWipeTick;					//连续刷取tick
    private UILabel m_labelWipeContinueTimes;					//连续刷取的次数

    /// <summary>
    /// Pool of row instances cloned from the template. Rows are reused across runs and never
    /// destroyed, so the pool can hold more entries than the current run needs; the surplus stays
    /// hidden.
    /// </summary>
    private List<DuplicateWipeResultChild> m_listWipeResultChild = new List<DuplicateWipeResultChild>();//展示单次战斗结果界面的列表
    /// <summary>
    /// One entry per battle message, in arrival order. Its Count is compared against m_nMaxIndex to
    /// detect that every battle has reported.
    /// </summary>
    private List<List<CAwardPrizeData>> m_listAward = new List<List<CAwardPrizeData>>();				//展示奖励的列表
    private UIScrollView m_scrollviewParent;					//单次战斗结果界面显示的区域
    /// <summary>
    /// Hidden template that SetWipeResultInfo clones; Awake disables it so it never shows as a row
    /// itself.
    /// </summary>
    private DuplicateWipeResultChild m_scriptWipeResultChild;	//单次战斗结果界面

    /// <summary>
    /// Number of rows ShowAward has revealed so far; GetFirstChildPosition also reads it.
    /// </summary>
    private int m_nNowIndex = 0;						//扫荡界面的计数
    /// <summary>
    /// Battle count set by the DuplicateAutoFight event. Rows run from 0 to this value inclusive,
    /// and the last one is the finish row.
    /// </summary>
    private int m_nMaxIndex = 0;						//扫荡最大次数
    /// <summary>
    /// Active from the final award message until ClearStatus, which is the only window in which
    /// ClickMaskAction can fire.
    /// </summary>
    private GameObject m_goMaskAction;					//等待扫荡结束期间的触摸界面
    /// <summary>
    /// Inventory amount of the shown item taken before the run; ShowAward adds the per-battle gains
    /// to it for the running display.
    /// </summary>
    private int m_nTargetItemNum = 0;					//目标物品的当前数量
    /// <summary>
    /// Target-item gain per battle. It is filled only when nShowItemID is positive, so index j
    /// lines up with battle j.
    /// </summary>
    private List<int> m_listTargetItemCount = new List<int>();//目标道具的数量列表
    private int m_nDuplicateLeftTimes = 0;				//剩余副本数量
    private UIPanel m_panelScrollView;					//进度滚动
    /// <summary>
    /// Set only after a wipe request has been sent.
    /// </summary>
    private int m_nClickWipeTime = 0;					//扫荡按钮(上次)点击的时间戳

    private UILabel m_labTitle;                         //进入界面时，标题名
    private GameObject m_goResetFightTimes;             //重置挑战次数
    private int nShowItemID = 0;                        //显示的道具ID
    private int nShowItemMaxNum = 0;                    //显示的道具最大个数
    /// <summary>
    /// Read by each ShowAward reschedule, so a change takes effect from the next row on.
    /// </summary>
    private float m_nDelayTime = 0;                     //延迟时间
    private float m_nMovieDisplayTime = 0;              //动画时间
    /// <summary>
    /// Caches widgets found by fixed child paths; if a child is renamed in the prefab, FindChild
    /// returns null and the following calls throw. Also wires the click handlers and subscribes to
    /// five GameWorld events, which OnDestroy must unsubscribe the same way.
    /// </summary>
    void Awake()
    {
        Transform tfBg = transform.FindChild("BGSprite");
        Transform tfTop = tfBg.FindChild("Top");
        Transform tfCenter = tfBg.FindChild("Center");
        Transform tfBottom = tfBg.FindChild("Bottom");

        Transform tfMaxPanel = transform.FindChild("MaxPanel");
        m_goMaskAction = tfMaxPanel.FindChild("MaskAction").gameObject;
        //底部道具
        Transform tfGetItem = tfBottom.FindChild("GetItem");
        m_goGetItem = tfGetItem.gameObject;
        m_iconGet = tfGetItem.FindChild("GetIcon").GetComponent<UITexture>();
        m_labelGetItemName = tfGetItem.FindChild("ItemNameLabel").GetComponent<UILabel>();

        Transform tfLeftContainer = tfBottom.FindChild("LeftTimes");
        m_goLeftTimes = tfLeftContainer.gameObject;
        m_labelDuplicateLeftTimes = tfLeftContainer.FindChild("LeftTimesLabel").GetComponent<UILabel>();
        m_goBack = tfBottom.FindChild("BackBtn").gameObject;      

        m_tfWipe = tfBottom.FindChild("Wipe");
        m_goContinueWipeTick = m_tfWipe.FindChild("ContinueWipe/Tick").gameObject;
        m_labelWipeContinueTimes = m_tfWipe.FindChild("WipeTimesLabel").GetComponent<UILabel>();

        m_scrollviewParent = tfCenter.FindChild("ScrollView").GetComponent<UIScrollView>();
        m_scriptWipeResultChild = tfCenter.FindChild("DuplicateResultChild").GetComponent<DuplicateWipeResultChild>();
        m_panelScrollView = m_scrollviewParent.transform.GetComponent<UIPanel>();

        m_labTitle = tfTop.FindChild("TitleLabel").GetComponent<UILabel>();
        m_goResetFightTimes = tfLeftContainer.FindChild("ResetFightTimes").gameObject;

        //注册点击事件
        UIEventListener.Get(tfTop.FindChild("btnClose").gameObject).onClick = ClickCloseBtn;
        UIEventListener.Get(m_tfWipe.FindChild("ContinueWipe").gameObject).onClick = ClickContinueWipeTick;
        UIEventListener.Get(m_goMaskAction).onClick = ClickMaskAction;
        UIEventListener.Get(m_goBack).onClick = ClickBackBtn;
        UIEventListener.Get(m_tfWipe.FindChild("WipeBtn").gameObject).onClick = ClickWipeBtn;
        UIEventListener.Get(m_goResetFightTimes).onClick = ClickAddFightTimesBtn;

        EventDispatcher.GameWorld.Regist("InitDuplicateWipe", InitDuplicateWipe);
        EventDispatcher.GameWorld.Regist("awardPrizeSync", OnWipeResultReward);
        EventDispatcher.GameWorld.Regist("DuplicateAutoFight", DuplicateAutoFight);
        EventDispatcher.GameWorld.Regist("BuyNormalDuplicateTimesSucc", BuyDuplicateTimes);
		EventDispatcher.GameWorld.Regist("QueryDuplicateTimes", UpdateDuplicateTimes);

        // The row template stays inactive; its clones are activated one by one.
        m_scriptWipeResultChild.gameObject.SetActive(false);
    }

    /// <summary>
    /// Mirrors the registrations in Awake so a destroyed panel receives no more event callbacks.
    /// Any event added there must also be removed here.
    /// </summary>
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("InitDuplicateWipe", InitDuplicateWipe);
        EventDispatcher.GameWorld.UnRegist("awardPrizeSync", OnWipeResultReward);
        EventDispatcher.GameWorld.UnRegist("DuplicateAutoFight", DuplicateAutoFight);
        EventDispatcher.GameWorld.UnRegist("BuyNormalDuplicateTimesSucc", BuyDuplicateTimes);
		EventDispatcher.GameWorld.UnRegist("QueryDuplicateTimes", UpdateDuplicateTimes);
    }

    /*================================================================================
    函数名:ClickCloseBtn
    功  能：点击关闭按钮
    参  数：无
    返回值：无
    ================================================================================*/
    void ClickCloseBtn(GameObject go)
    {
        // Resets the scroll view, run state and rows before handing control back to the info view
        // through the ShowDuplicateInfo event.
        ReWipe();
        EventDispatcher.GameWorld.DispatchEvent("ShowDuplicateInfo");
    }

    /*================================================================================
    函数名:SetBottomInfo
    功  能：设置底部显示
    参  数：无
    返回值：无
    ================================================================================*/
    private void SetBottomInfo()
    {
        //设置中部显示物品
        CItemTypeUnitConfig cItemType = CConfig.ItemType.GetItemTypeByID(nShowItemID);
        // An unknown item ID hides both the item display and the back button. Otherwise the icon,
        // name and owned amount are shown, and UpdateGetItemNum then overwrites the name label
        // with the formatted amount.
        if (cItemType != null)
        {
            m_goGetItem.SetActive(true);
            CResManager.singleton.LoadItemUIRes(m_iconGet, cItemType.nLookFace, string.Empty, false, false);
            m_labelGetItemName.text = cItemType.strName;
            UpdateGetItemNum(CData.item.GetAmountByTypeID(nShowItemID));
            m_goBack.SetActive(true);
        }
        else
        {
            m_goGetItem.SetActive(false);
            m_goBack.SetActive(false);
        }
        //连续刷取
        SetContinueWipeTickStatus();
        SetContinueWipeTimes();
        //副本剩余情况
        CDuplicateTypeUnitConfig cDuplicateType = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (cDuplicateType != null)
        {
            // A stage limit of 999 hides the whole remaining-count block, and so does a missing
            // stage config.
            if (cDuplicateType.nLimitTimes == 999)
            {
                m_goLeftTimes.SetActive(false);
            }
            else
            {
                m_goLeftTimes.SetActive(true);
                SetDuplicateLeftTimes();
            }
        }
        else
        {
            m_goLeftTimes.SetActive(false);
        }
    }

    /*================================================================================
    函数名:SetContinueWipeTickStatus
    功  能：设置连续刷取tick状态
    参  数：无
    返回值：无
    ================================================================================*/
    private void SetContinueWipeTickStatus()
    {
        m_goContinueWipeTick.SetActive(CGlobalData.bSelectDuplicateWipeContinueTick);
    }

    /*================================================================================
    函数名:SetContinueWipeTimes
    功  能：设置连续刷取次数
    参  数：无
    返回值：无
    ================================================================================*/
    private void SetContinueWipeTimes()
    {
        // The default shown count is 10. Only mode 1 replaces it with the stage's configured
        // limit, and only when that config exists.
        int continueTimes = 10;
        if (CGlobalData.nDuplicateModel == 1)
        {
            //精英副本扫荡可以有剩余扫荡次数，需要取一下剩余次数，作为显示的次数
            CDuplicateTypeUnitConfig cDuplicateType = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
            if (cDuplicateType != null)
            {
                continueTimes = cDuplicateType.nLimitTimes;
            }
        }
        m_labelWipeContinueTimes.text = CConfig.CString.FormatStr("common_times", continueTimes);
    }

    /*================================================================================
    函数名:ClickContinueWipeTick
    功  能：点击连续扫荡tick
    参  数：无
    返回值：无
    ================================================================================*/
    void ClickContinueWipeTick(GameObject go)
    {
        // Only switching the tick on is gated: if the player's VIP level is below the requirement,
        // a tip is shown and the tick stays off. Switching it off is always allowed. The
        // requirement read here is the mode-1 ten-wipe one, whatever the current mode.
        if (CGlobalData.bSelectDuplicateWipeContinueTick == false)
        {
            int nVip = CConfig.Config.GetEssenceDuplicateWipeTenReqVip();
            if (nVip > CData.playerInfo.nVip)
            {
                CUIPanelContral.ShowTipByKey("duplicate_wipe_ask_vip", nVip);
                return;
            }
        }
        CGlobalData.bSelectDuplicateWipeContinueTick = !CGlobalData.bSelectDuplicateWipeContinueTick;
        SetContinueWipeTickStatus();
    }

    /*================================================================================
    函数名:SetDuplicateLeftTimes
    功  能：设置副本剩余次数
    参  数：无
    返回值：无
    ================================================================================*/
    private void SetDuplicateLeftTimes()
    {
        // Reads the remaining count from Utils rather than from the local m_nDuplicateLeftTimes. A
        // result of 999 hides both the count label and the reset button; any other value shows
        // both.
        if (null != m_labelDuplicateLeftTimes)
        {
            int nLeftTimes = Utils.GetDuplicateLeftTimes(CGlobalData.nDuplicateInfoCfgID);
            if (nLeftTimes == 999)
            {
                m_labelDuplicateLeftTimes.gameObject.SetActive(false);
                m_goResetFightTimes.SetActive(false);
            }
            else
            {
                m_labelDuplicateLeftTimes.gameObject.SetActive(true);
                m_goResetFightTimes.SetActive(true);
                m_labelDuplicateLeftTimes.text = CConfig.CString.FormatStr("duplicate_left_times", nLeftTimes);
            }
        }
    }

    /*================================================================================
    函数名:OnWipeResultReward
    功  能：获得了扫荡的单次结算奖励
    参  数：无
    返回值：无
    ================================================================================*/
    object OnWipeResultReward(params object[] objs)
    {       
        // Called once per battle. Only award groups whose nCondition equals the current stage ID
        // are kept, and the kept groups from one message become one entry of m_listAward, even
        // when none match, so each message still counts as one battle. Amounts whose prize type
        // equals nShowItemID are summed; for example, two groups giving 3 and 2 of the target item
        // record 5.
        List<CAwardPrizeData> lstAward = EventDispatcher.GetParamValue<List<CAwardPrizeData>>(0, objs);
        if (null == lstAward) return null;
        //当前副本奖励
        int nNowTargetItemCount = 0;
        List<CAwardPrizeData> lsNowCondition = new List<CAwardPrizeData>();
        for (int i = 0; i < lstAward.Count; i++)
        {
            if (lstAward[i].nCondition != CGlobalData.nDuplicateInfoCfgID)
                continue;

            for (int s = 0; s < lstAward[i].lstAwardPrize.Count; s++)
            {
                //重新生成一个奖励。避免覆盖以前的奖励数据
                CAwardPrizeDataSub cApData = new CAwardPrizeDataSub();
                cApData.nPrizeType = lstAward[i].lstAwardPrize[s].nPrizeType;
                cApData.nAmount = lstAward[i].lstAwardPrize[s].nAmount;
                if (nShowItemID == cApData.nPrizeType)
                {
                    nNowTargetItemCount += cApData.nAmount;
                }
            }
            lsNowCondition.Add(lstAward[i]);
        }
        m_listAward.Add(lsNowCondition);

        if (nShowItemID > 0)
        {
            m_listTargetItemCount.Add(nNowTargetItemCount);
        }
        // Clears the global award buffer after each message, then raises the stage's local fight
        // count by one for each battle message.
        CGlobalData.ClearAwardPrize();
        //进行一次战斗之后就增加一次已经挑战的次数
        CData.duplicate.UpdateDuplicateFigthTimes(CGlobalData.nDuplicateInfoCfgID, CData.duplicate.GetDuplicateFightTimes(CGlobalData.nDuplicateInfoCfgID) + 1);

        //如果最后一次收到的单次信息，则收到了所有信息
        if (m_listAward.Count == m_nMaxIndex)
        {
            // Equality holds only once per run; with m_nMaxIndex still 0 it never holds, because
            // Count is at least 1 after the Add. The branch hides loading, queries buy times,
            // raises the mask, builds the rows and places row 0 at the start position. Since
            // m_nNowIndex is 0 here after ClearStatus, that position is (128, 30, 0). It then
            // restores full speed and starts the reveal.
            CUIManager.singleton.HidePanelLoadingPanel();
            CData.duplicate.QueryDuplicateBuyTimesByID(CGlobalData.nDuplicateInfoCfgID);
            m_goMaskAction.SetActive(true);
            EventDispatcher.GameWorld.DispatchEvent("ShowDuplicateResult");
            SetWipeResultInfo();
            m_listWipeResultChild[0].transform.localPosition = GetFirstChildPosition();
            m_nDelayTime = DELAY_TIME;
            m_nMovieDisplayTime = MOVIE_DISPLAY_TIME;
            ShowAward();
        }
        return null;
    }

    /*================================================================================
    函数名:SetWipeResultInfo
    功  能：设置单次战斗的结果信息
    参  数：无
    返回值：无
    ================================================================================*/
    private void SetWipeResultInfo()
    {
        // Fills rows 0 to m_listAward.Count inclusive. Indices below the count get that battle's
        // awards, and the index equal to the count becomes the finish row, so 3 battles use 4
        // rows. Rows missing from the pool are cloned from the template under the scroll view; a
        // clone joins the pool, and the count goes up, only when it has the row component.
        int nWipeResultChildCount = m_listWipeResultChild.Count;
        for (int i = 0; i < m_listAward.Count + 1; i++ )
        {
            if (i >= nWipeResultChildCount)
            {
                GameObject goWipeResultChild = NGUITools.AddChild(m_scrollviewParent.gameObject, m_scriptWipeResultChild.gameObject);
                if (null != goWipeResultChild)
                {
                    goWipeResultChild.SetActive(true);
                    DuplicateWipeResultChild scriptWipeResultChild = goWipeResultChild.GetComponent<DuplicateWipeResultChild>();
                    if (null != scriptWipeResultChild)
                    {
                        if (i != m_listAward.Count)
                        {
                            scriptWipeResultChild.SetAwardInfo(i, m_listAward[i]);
                        }
                        else
                        {
                            scriptWipeResultChild.SetFinishInfo();
                        }
                        m_listWipeResultChild.Add(scriptWipeResultChild);
                        nWipeResultChildCount++;
                    }
                }
            }
            else
            {
                if (i != m_listAward.Count)
                {
                    m_listWipeResultChild[i].SetAwardInfo(i, m_listAward[i]);
                }
                else
                {
		            m_listWipeResultChild[i].SetFinishInfo();
                }
            }
        }

        //全部设置成不显示
        for (int i = 0; i < m_listWipeResultChild.Count; i++)
        {
            // Hides every pooled row, including surplus rows from a larger earlier run, so
            // ShowAward can reveal them in order.
            m_listWipeResultChild[i].gameObject.SetActive(false);
        }
    }

    /*================================================================================
    函数名:ShowAward
    功  能：展示结算的信息(一段时间显示一次)
    参  数：无
    返回值：无
    ================================================================================*/
    private void ShowAward()
    {
        // Each call reveals one more row, lays out all revealed rows again, then reschedules
        // itself after m_nDelayTime. Up to three rows are placed directly, 125 units apart below
        // row 0. From the fourth on, earlier rows tween up one 125-unit slot and the newest slides
        // in from y -330 to -205. With 3 battles, calls one to three place rows directly; the
        // fourth tweens and reaches row 3, the finish row.
        if (m_nNowIndex < m_nMaxIndex + 1)
        {
            m_nNowIndex += 1;
            for (int i = 0; i < m_nNowIndex; i++)
            {
                // Skips indices that the pool does not cover, for example when a clone had no row
                // component.
                if (i < m_nMaxIndex + 1 && i < m_listWipeResultChild.Count)
                {
                    m_listWipeResultChild[i].gameObject.SetActive(true);
                    //显示的项数小于等于3时，直接显示出来，不需要移动
                    if (3 >= m_nNowIndex)
                    {
                        m_listWipeResultChild[i].transform.localPosition = new Vector3(m_listWipeResultChild[0].transform.localPosition.x, m_listWipeResultChild[0].transform.localPosition.y - 125 * i, 0);
                        m_listWipeResultChild[i].OnFinishTp();
                    }
                    else
                    {
                        Vector3 start = new Vector3();
                        Vector3 end = new Vector3();
                        //末尾倒二下面的所有需要向上移动，一次移动一格
                        if (i < m_nNowIndex - 1)
                        {
                            start = new Vector3(m_listWipeResultChild[0].transform.localPosition.x, m_listWipeResultChild[i].transform.localPosition.y, 0);
                            end = new Vector3(m_listWipeResultChild[0].transform.localPosition.x, m_listWipeResultChild[i].transform.localPosition.y + 125, 0);
                        }
                        else//末尾一项从底部移入
                        {
                            start = new Vector3(m_listWipeResultChild[0].transform.localPosition.x, -330, 0);
                            end = new Vector3(m_listWipeResultChild[0].transform.localPosition.x, -205, 0);
                        }
                        m_listWipeResultChild[i].TwChangeChildPos(start, end, m_nMovieDisplayTime);
                    }
                }

                //所有的打架都显示出来之后扫荡结束
                if (i + 1 >= m_nMaxIndex + 1)
                {
                    // Reaching index m_nMaxIndex, the finish row, ends the run; the return also
                    // skips the reschedule below.
                    FinishWipe();
                    return;
                }
                else
                {
                    //目标道具数量更新
                    if (nShowItemID > 0)
                    {
                        // The displayed amount is the pre-run baseline plus the gains of the first
                        // m_nNowIndex battles. For example, a baseline of 10 with gains of 2 and 3
                        // shows 12 after one row and 15 after two. The bounds check skips indices
                        // with no recorded gain.
                        int totalAddNum = 0;
                        for (int j = 0; j < m_nNowIndex; j++)
                        {
                            if (j < m_listTargetItemCount.Count)
                            {
                                totalAddNum += m_listTargetItemCount[j];
                            }
                        }
                        UpdateGetItemNum(m_nTargetItemNum + totalAddNum);
                    }
                }
                // Lowers the local remaining count by one on each loop pass; FinishWipe later
                // replaces it with the value from Utils.
                UpdateDuplicateLeftTimes(1);
            }
            Invoke("ShowAward", m_nDelayTime);
        }
        else
        {
            // Reached when a call arrives after every row has been shown; it just finishes the
            // run.
            FinishWipe();   //所有战斗已经显示结束
        }
    }

    /*================================================================================
    函数名:InitDuplicateWipe
    功  能：初始化副本的扫荡信息
    参  数：显示的道具ID及道具最大个数
    返回值：无
    ================================================================================*/
    object InitDuplicateWipe(params object[] objs)
    {
        //防止上次没有重置成功，导致直接扫荡很多次，跳到界面移动到底部
        m_scrollviewParent.ResetPosition();

        // Clears the previous run. Event parameters 0 and 1 are the item ID and its target amount,
        // and a zero item ID falls back to the values held in CGlobalData. The owned amount
        // becomes the baseline for the running display. The title and bottom area are filled only
        // when the current stage config exists.
        ClearStatus();
        int item_0 = EventDispatcher.GetParamValue<int>(0, objs);
        int item_1 = EventDispatcher.GetParamValue<int>(1, objs);
        //说明是外部界面传进来的
        if (item_0 != 0)
        {
            nShowItemID = item_0;
            nShowItemMaxNum = item_1;
        }
        else
        {
            nShowItemID = CGlobalData.nDuplicateWipeItemTypeID;
            nShowItemMaxNum = CGlobalData.nDuplicateWipeMaxItemNum;
        }

        if (nShowItemID > 0)
        {
            m_nTargetItemNum = CData.item.GetAmountByTypeID(nShowItemID);
        }
        CDuplicateTypeUnitConfig cDuplicateType = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (null != cDuplicateType)
        {
            // The title is the chapter index, a dash, the stage index and then the name with no
            // separator; chapter 2, stage 5 gives "2-5" followed by the name.
            m_labTitle.text = cDuplicateType.ChapterIndex + "-" + cDuplicateType.nDuplicateIndex + cDuplicateType.strName;
            SetBottomInfo();
            SetBaseDuplicateLeftTimes();
        }
        return null;
    }

    /*================================================================================
    函数名:SetBaseDuplicateLeftTimes
    功  能：设置基础副本剩余次数
    参  数：无
    返回值：无
    ================================================================================*/
    private void SetBaseDuplicateLeftTimes()
    {
        // Reloads the local remaining count from Utils and clamps negatives to 0; a limit of 999
        // stores 999. The label is written even when SetBottomInfo has hidden its block.
        // UpdateDuplicateLeftTimes counts down from this value during a reveal.
        CDuplicateTypeUnitConfig cDuplicateType = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (null == cDuplicateType) return;
        //因为普通版的副本挑战次数是无限的，所以会超出整形的最大范围
        if (cDuplicateType.nLimitTimes == 999)
        {
            m_nDuplicateLeftTimes = 999;
        }
        else
        {
            int nLeftTimes = Utils.GetDuplicateLeftTimes(CGlobalData.nDuplicateInfoCfgID);
            nLeftTimes = (0 > nLeftTimes) ? 0 : nLeftTimes;
            m_nDuplicateLeftTimes = nLeftTimes;
        }
        m_labelDuplicateLeftTimes.text = CConfig.CString.FormatStr("duplicate_left_times", m_nDuplicateLeftTimes);
    }

    /*================================================================================
    函数名:UpdateDuplicateLeftTimes
    功  能：更新副本剩余次数
    参  数：扣除的次数
    返回值：无
    ================================================================================*/
    private void UpdateDuplicateLeftTimes(int nDelTimes)
    {
        // Counts down locally without asking Utils, clamped at 0: 1 left minus 1 gives 0, and 0
        // minus 1 stays 0. A limit of 999 keeps 999.
        CDuplicateTypeUnitConfig cDuplicateType = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (null == cDuplicateType) return;
        //因为普通版的副本挑战次数是无限的，所以会超出整形的最大范围
        if (cDuplicateType.nLimitTimes == 999)
        {
            m_nDuplicateLeftTimes = 999;
        }
        else
        {
            m_nDuplicateLeftTimes = m_nDuplicateLeftTimes - nDelTimes;
            m_nDuplicateLeftTimes = (0 > m_nDuplicateLeftTimes) ? 0 : m_nDuplicateLeftTimes;
        }
        m_labelDuplicateLeftTimes.text = CConfig.CString.FormatStr("duplicate_left_times", m_nDuplicateLeftTimes);
    }

    /*================================================================================
    函数名:ClearStatus
    功  能：清除扫荡状态
    参  数：无
    返回值：无
    ================================================================================*/
    private void ClearStatus()
    {
        // Resets the per-run data, clears the global award buffer and hides the mask. It leaves
        // the row pool and its positions untouched, so the last results stay on screen after
        // FinishWipe; ReWipe is what hides and parks the rows.
        m_listAward.Clear();

        m_nNowIndex = 0;
        m_nMaxIndex = 0;
        CGlobalData.ClearAwardPrize();
        m_goMaskAction.SetActive(false);
        m_listTargetItemCount.Clear();
        m_nTargetItemNum = 0;
        m_nDuplicateLeftTimes = 0;
    }

    /*================================================================================
    函数名:DuplicateAutoFight
    功  能：收到扫荡的信息
    参  数：扫荡次数
    返回值：无
    ================================================================================*/
    object DuplicateAutoFight(params object[] objs)
    {
        // Only records the battle count. The reveal starts later, from OnWipeResultReward, once
        // that many award messages have arrived.
        m_nMaxIndex = EventDispatcher.GetParamValue<int>(0, objs);
        return null;
    }

    /*================================================================================
    函数名:ClickMaskAction
    功  能：在扫荡过程中点击到遮罩上，让动画加速显示
    参  数：无
    返回值：无
    ================================================================================*/
    void ClickMaskAction(GameObject go)
    {
        // Speeds up the running reveal by halving the delay between rows and the tween time; the
        // next ShowAward call picks up the new values. Clicks within 1 second of the last wipe
        // request leave the speed unchanged.
        int nNowTime = Utils.GetServerTimeStamp();
        if (nNowTime - m_nClickWipeTime <= TWICE_CLICK_WIPE_TIME)
        {
            return;
        }

        m_nDelayTime = DELAY_TIME / 2;
        m_nMovieDisplayTime = MOVIE_DISPLAY_TIME / 2;
    }

    /*================================================================================
    函数名:ImdiatlyOver
    功  能：立刻结束动画的显示
    参  数：无
    返回值：无
    ================================================================================*/
    private void ImdiatlyOver()
    {
        // Stops the reveal and puts rows 0 to m_nMaxIndex at their final slots at once, 125 units
        // apart below the first-row position for m_nNowIndex = m_nMaxIndex. With 5 battles, row 0
        // lands at y = 30 + 3*125 = 405 and row 5 at 405 - 625 = -220. FinishWipe is then
        // scheduled after the current delay.
        CancelInvoke("ShowAward");
        CancelInvoke("FinishWipe");
        m_scrollviewParent.ResetPosition();
        // Uses the same scroll origin and clip offset as ReWipe, so the rows laid out below start
        // from a known scroll position.
        m_scrollviewParent.transform.localPosition = new Vector3(-123, 120, 0);
        m_panelScrollView.clipOffset = Vector2.zero;

        m_nNowIndex = m_nMaxIndex;
        Vector3 firstChildPos = GetFirstChildPosition();

        for (int i = 0; i < m_nMaxIndex + 1; i++)
        {
            if (i < m_nMaxIndex + 1 && i < m_listWipeResultChild.Count)
            {
                m_listWipeResultChild[i].gameObject.SetActive(true);
                m_listWipeResultChild[i].transform.localPosition = new Vector3(firstChildPos.x, firstChildPos.y - 125 * i, firstChildPos.z);
            }
        }
        Invoke("FinishWipe", m_nDelayTime);
    }

    /*================================================================================
    函数名:GetFirstChildPosition
    功  能：获得第一项的位置
    参  数：无
    返回值：第一项的位置
    ================================================================================*/
    private Vector3 GetFirstChildPosition()
    {
        // With fewer than two rows revealed, the first row sits at y 30. Each further row raises
        // it by 125: m_nNowIndex 4 gives 30 + 2*125 = 280.
        if (m_nNowIndex < 2)
        {
            return new Vector3(128, 30, 0);
        }

        return new Vector3(128, 30 + (m_nNowIndex - 2) * 125, 0);
    }

    /*================================================================================
    函数名:FinishWipe
    功  能：扫荡结束
    参  数：无
    返回值：无
    ================================================================================*/
    private void FinishWipe()
    {
        // Cancels both pending callbacks so no late ShowAward runs after the reset. It then
        // replaces the projected item amount with the real inventory amount, reloads the remaining
        // count from Utils, clears the run state (which hides the mask) and requests a step query
        // from CData.duplicate.
        CSoundManager.singleton.PlaySweepEffect();
        CancelInvoke("ShowAward");
        CancelInvoke("FinishWipe");

        int nItemId = nShowItemID;
        //刷新当前物品的拥有数量
        UpdateGetItemNum(CData.item.GetAmountByTypeID(nItemId));
        //刷新剩余副本挑战次数
        SetDuplicateLeftTimes();
        ClearStatus();
        CData.duplicate.QueryNMRQStep();
    }

    /*================================================================================
    函数名:UpdateGetItemNum
    功  能：更新显示的物品数量
    参  数：拥有的数量
    返回值：无
    ================================================================================*/
    private void UpdateGetItemNum(int nHaveCount)
    {

        // Does nothing when no item is tracked. A target of 0 or less shows only the owned amount;
        // otherwise owned and target are shown together. For items of page type 13, an owned
        // amount at or above the target is reduced by the target: 12 owned against a target of 10
        // shows 2 of 10, while 8 owned shows 8.
        if (nShowItemID > 0)
        {
            if (nShowItemMaxNum <= 0)
            {
                m_labelGetItemName.text = CConfig.CString.FormatStr("duplciate_resource_desc_ex", CConfig.ItemType.GetItemQulityName(nShowItemID, true), nHaveCount);
            }
            else
            {
                CItemTypeUnitConfig cItem = CConfig.ItemType.GetItemTypeByID(nShowItemID);
                if (null != cItem)
                {
                    if (cItem.nPageType == 13)//活动物品 //修改bug：1860(【测试】副本极限条扫荡结果部分未显示) 有时候统计的总数会比目标值多副本极限燃料
                    {
                        if (nHaveCount >= nShowItemMaxNum)
                        {
                            nHaveCount = nHaveCount - nShowItemMaxNum;
                        }
                    }
                }

                m_labelGetItemName.text = CConfig.CString.FormatStr("duplciate_resource_desc", CConfig.ItemType.GetItemQulityName(nShowItemID, true), nHaveCount, nShowItemMaxNum);
            }
        }
    }

    /*================================================================================
    函数名:ClickBackBtn
    功  能：点击返回按钮
    参  数：无
    返回值：无
    ================================================================================*/
    private void ClickBackBtn(GameObject go)
    {
        // Sets the stage-selection and mode globals to 0 before popping this panel, so code
        // reading them afterwards sees 0.
        CGlobalData.nShowNormalDuplicateID = 0;
        CGlobalData.nShowEssenceDuplicateID = 0;
        CGlobalData.nDuplicateModel = 0;
        CGlobalData.nDuplicateWipeModel = 0;

        CUIManager.singleton.PopUIPanel(this.gameObject);
        EventDispatcher.GameWorld.DispatchEvent("BackFromDuplicateInfoPanel");
    }

    /*================================================================================
    函数名:ClickWipeBtn
    功  能：点击扫荡按钮
    参  数：无
    返回值：无
    ================================================================================*/
    private void ClickWipeBtn(GameObject go)
    {
        // The checks run in this order, and the first failure shows its tip and stops: click
        // throttle, roles, stage config, progress for the mode, VIP or stars, strength, level and
        // available wipe count. Nothing is reset until every check passes.
        int nNowTime = Utils.GetServerTimeStamp();
        if (nNowTime - m_nClickWipeTime <= TWICE_CLICK_WIPE_TIME)
        {
            return;
        }

        //判断角色限制是否一致
        if (false == CData.role.HaveDuplicateAttRole())
        {
            CUIPanelContral.ShowTipByKey("not_engough_role");
            return;
        }
        //判断副本limit限制是否满足
        CDuplicateTypeUnitConfig cDuplicateType = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (null == cDuplicateType) return;

        //扫荡的时候 一次或者十次需要多少星星及VIP等级
        int needStar = 0;
        int needVip = 0;
        //普通副本扫荡
        if (CGlobalData.nDuplicateModel == 0)
        {
            // The stage must be reached in the progress of the current mode, and a progress step
            // of 0 fails at once.
            if ((CData.duplicate.nNormalDuplicateStep == 0) || (false == Utils.CheckDuplicateProcess(CGlobalData.nDuplicateInfoCfgID, CData.duplicate.nNormalDuplicateStep)))
            {
                CUIPanelContral.ShowTipByKey("duplicate_wipe_first_condition");
                return;
            }

            needStar = CConfig.Config.GetNormalDuplicateWipeOneReqStar();
            needVip = CConfig.Config.GetNormalDuplicateWipeOneReqVip();
            // With the continuous tick set, the ten-wipe VIP requirement replaces the single-wipe
            // one; the star requirement applies only to single wipes below.
            if (CGlobalData.bSelectDuplicateWipeContinueTick == true)
            {
                needVip = CConfig.Config.GetNormalDuplicateWipeTenReqVip();
            }
        }
        else if (CGlobalData.nDuplicateModel == 1)//精英副本扫荡
        {
            if ((CData.duplicate.nEssenceDuplicateStep == 0) || (false == Utils.CheckDuplicateProcess(CGlobalData.nDuplicateInfoCfgID, CData.duplicate.nEssenceDuplicateStep)))
            {
                CUIPanelContral.ShowTipByKey("duplicate_wipe_first_condition");
                return;
            }

            needStar = CConfig.Config.GetEssenceDuplicateWipeOneReqStar();
            needVip = CConfig.Config.GetEssenceDuplicateWipeOneReqVip();
            if (CGlobalData.bSelectDuplicateWipeContinueTick == true)
            {
                needVip = CConfig.Config.GetEssenceDuplicateWipeTenReqVip();
            }
        }

        if (CGlobalData.bSelectDuplicateWipeContinueTick == true)
        {
            if (needVip > CData.playerInfo.nVip)
            {
                CUIPanelContral.ShowTipByKey("duplicate_wipe_ask_vip", needVip);
                return;
            }
        }
        else
        {
            // A single wipe passes when either the stars or the VIP level suffice: with 3 stars
            // and VIP 2 required, a player with 1 star and VIP 2 may wipe. For a mode other than 0
            // or 1, both requirements stay 0 and this check passes.
            int nNowHaveStar = CData.duplicate.GetDuplicateStar(CGlobalData.nDuplicateInfoCfgID);
            //可以选择星星或vip，扫荡
            if ((nNowHaveStar < needStar) && (CData.playerInfo.nVip < needVip))
            {
                CUIPanelContral.ShowTipByKey("duplicate_wipe_ask_vip_or_star", needStar, needVip);
                return;
            }
        }

        //剩余体力值
        if (CData.playerInfo.nStrength < cDuplicateType.nStrengthReq)
        {
            // Too little strength opens the strength purchase panel instead of showing a tip.
            CUIPanelContral.ShowStrengthBuyPanel();
            return;
        }

        if (CData.playerInfo.nLev < cDuplicateType.nLevReq)
        {
            CUIPanelContral.ShowTipByKey("DuplicateStartLevReq", cDuplicateType.nLevReq);
            return;
        }

        // The number of wipes comes from Utils, not from the tick or the shown count, and a value
        // of 0 or less stops with a tip.
        int nWipeTimes = Utils.GetDuplicateWipeTimes();
        if (0 >= nWipeTimes)
        {
            CUIPanelContral.ShowTipByKey("duplcate_fight_times_max");
            return;
        }
        
        //发送消息给服务器
        ReWipe();
        // The previous run has just been cleared. After sending, the send time is recorded for the
        // click throttle and loading is shown; OnWipeResultReward hides it once all battles have
        // reported.
        CData.duplicate.DuplicateAtuoFight(CGlobalData.nDuplicateInfoCfgID, nWipeTimes);
        m_nClickWipeTime = Utils.GetServerTimeStamp();
        CUIManager.singleton.ShowPanelLoadingPanel();
    }

    /*================================================================================
    函数名:ReWipe
    功  能：重新扫荡
    参  数：无
    返回值：无
    ================================================================================*/
    private void ReWipe()
    {
        //初始化当前哪个需要移动
        m_scrollviewParent.ResetPosition();
        // Returns the panel to a ready state. The scroll view goes back to (-123, 120, 0) with a
        // zero clip offset, the run state is cleared, the item baseline is re-read, and the bottom
        // area and remaining count are refreshed.
        m_scrollviewParent.transform.localPosition = new Vector3(-123, 120, 0);
        //修改Bug：386，本来副本扫荡一次就是一个滚动条完成显示结果，但在高分辨率下第一次会有滚动。
        m_panelScrollView.clipOffset = Vector2.zero;

        //清楚之前扫荡最保留的状态
        ClearStatus();
        //重新获得物品信息
        if (nShowItemID > 0)
        {
            m_nTargetItemNum = CData.item.GetAmountByTypeID(nShowItemID);
        }
        //重设底部界面内容
        SetBottomInfo();
        //副本剩余次数
        SetBaseDuplicateLeftTimes();

        // Pooled rows are hidden and parked at (5, 350, 0) so a new run starts with none visible;
        // SetWipeResultInfo and ShowAward position them again.
        Vector3 vvv = new Vector3(5, 350, 0);
        for (int i = 0; i < m_listWipeResultChild.Count; i++)
        {
            m_listWipeResultChild[i].gameObject.SetActive(false);
            m_listWipeResultChild[i].transform.localPosition = vvv;
        }
    }

    /*================================================================================
    函数名:ClickAddFightTimesBtn
    功  能：点击增加挑战副本次数按钮
    参  数：无
    返回值：无
    ================================================================================*/
    private void ClickAddFightTimesBtn(GameObject go)
    {
        // Only stages with a limit other than 999 can open the reset purchase panel, and only once
        // the local fight count for the stage is above 0; otherwise a tip is shown.
        CDuplicateTypeUnitConfig cDuplicateType = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (null == cDuplicateType || cDuplicateType.nLimitTimes == 999)
        {
            return;
        }
        if (CData.duplicate.GetDuplicateFightTimes(CGlobalData.nDuplicateInfoCfgID) <= 0)
        {
            CUIPanelContral.ShowTipByKey("duplicate_essence_buy_tips");
            return;
        }

        CUIPanelContral.ShowDuplicateResetTimeBuyPanel();
    }

    /*================================================================================
    函数名:BuyDuplicateTimes
    功  能：购买副本次数成功
    参  数：无
    返回值：无
    ================================================================================*/
    private object BuyDuplicateTimes(params object[] objs)
    {
        //刷新副本剩余次数
        SetBaseDuplicateLeftTimes();
        // After a successful purchase, the remaining count is reloaded from Utils and the stage's
        // buy count is queried again through CData.duplicate.
        CData.duplicate.QueryDuplicateBuyTimesByID(CGlobalData.nDuplicateInfoCfgID);
        return null;
    }

	/*================================================================================
    函数名:UpdateDuplicateTimes
    功  能：更新副本次数成功
    参  数：次数
    返回值：无
    ================================================================================*/
    private object UpdateDuplicateTimes(params object[] objs)
    {
        //刷新副本剩余次数
        SetBaseDuplicateLeftTimes();
        // Handles QueryDuplicateTimes by reloading the remaining count from Utils; the event
        // parameters are ignored.
        return null;
    }
}
