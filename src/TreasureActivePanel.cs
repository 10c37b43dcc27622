/*
 * Drives the treasure challenge main panel. Awake builds a pool of 50 step markers, wires the
 * buttons, and subscribes to GameWorld events; OnDestroy unsubscribes each of them. When this
 * panel's UI-load event arrives it asks CData.duplicate for remaining lives and challenge info.
 * The query-result event then refreshes the counters, the buff display and the step list, and
 * chooses between the enter and auto-battle buttons. Reset, lucky-draw, buy-times and buy-buff
 * events lead back to re-queries or partial refreshes. Shared state is nowSelect, the highlighted
 * step, and nResetDuplicateID, which is set on reset success and read when the lucky-draw award
 * text is built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Network;

public class TreasureActivePanel : MonoBehaviour
{
    GameObject goMainPanel = null;
    GameObject goActive = null;
    GameObject goSuccessFlag = null;
    UIScrollView dupScrollView;
    /// <summary>
    /// Fixed pool of step markers created once in Awake. UpdateDotList fills and shows the first
    /// entries it needs and hides the rest, so the pool is reused on every refresh instead of being
    /// rebuilt.
    /// </summary>
    List<TreasureActiveStep> dotList = new List<TreasureActiveStep>();
    GameObject goDotCell = null;
    //剩余次数
    UILabel txtLastTime = null;
    //重置次数
    GameObject goResetObject = null;
    UILabel txtResetTimie = null;
    UILabel txtHistory = null;

    TreasureActiveBuffObject buffObject;
    TreasureActiveDuplicateInfo subDuplicateInfo;
    TreasureActiveSubBuyBuffPanel subBuyBuffPanel;
    TreasureActiveTotalAwardPanel TotalAwardPanel;
    //开始战斗按钮
    ExButton btnEnter = null;
    //一键挑战按钮
    ExButton btnAutoBattle = null;
    //排名按钮
    ExButton btnRank = null;
    //兑换按钮
    ExButton btnExchange = null;
    //领取奖励按钮
    ExButton btnGetAward = null;
    //重置按钮
    ExButton btnReset = null;
    ExButton btnADDResetTime = null;
    //帮助按钮
    ExButton btnHelp = null;

    TreasureActiveSubAwardPanel subAwardPanel = null;
    TreasureActiveSubSelectDuplicateAwardPanel subSelectAwardPanel;

    /// <summary>
    /// Step marker currently highlighted. UpdateDotList or a click sets it, and reset success
    /// clears it.
    /// </summary>
    TreasureActiveStep nowSelect;
    /// <summary>
    /// Duplicate ID worked out when a reset succeeds. Its level is shown in the lucky-draw award
    /// text. Starts at 0 until a reset arrives.
    /// </summary>
    int nResetDuplicateID = 0;

    private void Awake()
    {
        goMainPanel = transform.FindChild("MainPanel").gameObject;

        dupScrollView = goMainPanel.transform.FindChild("DuplicateDotList/Scroll View").GetComponent<UIScrollView>();
        goDotCell = dupScrollView.transform.FindChild("DotItemCell").gameObject;
        // Each clone sits 72 units above the previous one on y. For example, cell 0 is at the
        // template's position and cell 3 is 216 higher. The click listener receives the cell's
        // GameObject.
        for (int i = 0; i < 50; ++i)
        {
            TreasureActiveStep step = NGUITools.AddChild(dupScrollView.gameObject, goDotCell).GetComponent<TreasureActiveStep>();
            step.transform.localPosition = goDotCell.transform.localPosition + new Vector3(0.0f, i * 72);
            UIEventListener.Get(step.gameObject).onClick = OnClickDuplicateItem;
            dotList.Add(step);
        }

        buffObject = goMainPanel.transform.FindChild("BuffInfo").GetComponent<TreasureActiveBuffObject>();
        subDuplicateInfo = goMainPanel.transform.FindChild("DuplicateInfo").GetComponent<TreasureActiveDuplicateInfo>();

        goActive = goMainPanel.transform.FindChild("ActiveLastTimes").gameObject;
        goSuccessFlag = goMainPanel.transform.FindChild("txtSuccess").gameObject;
        // Hidden until a query result decides whether the run is finished.
        goSuccessFlag.SetActive(false);

        btnEnter = goActive.transform.FindChild("BtnBattle").GetComponent<ExButton>();
        btnEnter.onClick.Add(new EventDelegate(OnBtnEnterClick));
        // Both battle buttons stay hidden until onQueryActiveInfoEvent picks one of them.
        btnEnter.gameObject.SetActive(false);
        btnAutoBattle = goActive.transform.FindChild("BtnAutoBattle").GetComponent<ExButton>();
        btnAutoBattle.onClick.Add(new EventDelegate(OnBtnAutoBattleClick));
        btnAutoBattle.gameObject.SetActive(false);
        goActive.transform.FindChild("txtLastTimes/btnADD").GetComponent<ExButton>().onClick.Add(new EventDelegate(onBtnADDTimeClick));
        btnRank = goMainPanel.transform.FindChild("BtnRank").GetComponent<ExButton>();
        btnRank.onClick.Add(new EventDelegate(OnBtnRankClick));
        btnExchange = goMainPanel.transform.FindChild("BtnExchange").GetComponent<ExButton>();
        btnExchange.onClick.Add(new EventDelegate(OnBtnExchangeClick));
        btnGetAward = goMainPanel.transform.FindChild("AwardBox").GetComponent<ExButton>();
        btnGetAward.onClick.Add(new EventDelegate(OnBtnGetAwardClick));

        subAwardPanel = transform.FindChild("StepAwardPanel").GetComponent<TreasureActiveSubAwardPanel>();
        subAwardPanel.gameObject.SetActive(false);

        subSelectAwardPanel = transform.FindChild("SelectDuplicateAwardPanel").GetComponent<TreasureActiveSubSelectDuplicateAwardPanel>();
        subSelectAwardPanel.gameObject.SetActive(false);

        subBuyBuffPanel = transform.FindChild("BuyBuffPanel").GetComponent<TreasureActiveSubBuyBuffPanel>();
        subBuyBuffPanel.gameObject.SetActive(false);

        goResetObject = goMainPanel.transform.FindChild("ActiveResetTimes").gameObject;
        txtResetTimie = goResetObject.transform.FindChild("txtTimes").GetComponent<UILabel>();
        btnReset = goResetObject.transform.FindChild("BtnReset").GetComponent<ExButton>();
        btnReset.onClick.Add(new EventDelegate(OnBtnResetClick));

        btnADDResetTime = goResetObject.transform.FindChild("btnADDTime").GetComponent<ExButton>();
        btnADDResetTime.onClick.Add(new EventDelegate(this.onBtnADDResetTimeClick));
        Utils.SetActiveSafety(btnADDResetTime.gameObject, false);

        ExButton btnTotalAward = goMainPanel.transform.FindChild("TotalAwardBtn").GetComponent<ExButton>();
        btnTotalAward.onClick.Add(new EventDelegate(this.onBtnTotalAward));

        TotalAwardPanel = transform.FindChild("TotalAwardPanel").GetComponent<TreasureActiveTotalAwardPanel>();
        TotalAwardPanel.gameObject.SetActive(false);

        txtLastTime = goActive.transform.FindChild("txtLastTimes").GetComponent<UILabel>();
        btnHelp = goMainPanel.transform.FindChild("btnHelp").GetComponent<ExButton>();
        btnHelp.onClick.Add(new EventDelegate(onBtnHelpClickEvent));
        txtHistory = goMainPanel.transform.FindChild("txtHistory").GetComponent<UILabel>();

        // The template is hidden only after cloning, so the clones start active while the template
        // itself never appears in the list.
        goDotCell.SetActive(false);

        // Every registration here has a matching UnRegist in OnDestroy. Both buy-times events
        // share onBuyTimesSuccess.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.Regist("strTypeQueryTreasureChallengeDuplicate", onQueryActiveInfoEvent);
        EventDispatcher.GameWorld.Regist("strTypeAwardTreasureChallenge", onGetAwardSuccessEvent);
        EventDispatcher.GameWorld.Regist("strTypeBuyTreasureChallengeTimes", onBuyTimesSuccess);
        EventDispatcher.GameWorld.Regist("strTypeBuyTreasureChallengeResetTimes", onBuyTimesSuccess);
        EventDispatcher.GameWorld.Regist("strCommonFunUsersSync", onFunUserSyncEvent);
        EventDispatcher.GameWorld.Regist("strTypeTreasureChallengeLuckDraw", onLuckDrawEvent);
        EventDispatcher.GameWorld.Regist("strTypeBuyTreasureChallengeBuff", onBuyBuffSuccess);
        EventDispatcher.GameWorld.Regist("strTypeResetTreasureChallengeDuplicate", OnResetTreasureActiveSuccess);
        EventDispatcher.GameWorld.Regist("strTreasureActiveBuyBuff", OnShowBuyBuffPanelEvent);
        EventDispatcher.GameWorld.Regist("strHideRoleAvatarSingle", OnHideAvaterSingle);
    }

    /// <summary>
    /// Removes the same handler delegates that Awake registered, so the dispatcher stops calling
    /// into this destroyed panel.
    /// </summary>
    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("strTypeQueryTreasureChallengeDuplicate", onQueryActiveInfoEvent);
        EventDispatcher.GameWorld.UnRegist("strTypeAwardTreasureChallenge", onGetAwardSuccessEvent);
        EventDispatcher.GameWorld.UnRegist("strTypeBuyTreasureChallengeTimes", onBuyTimesSuccess);
        EventDispatcher.GameWorld.UnRegist("strTypeBuyTreasureChallengeResetTimes", onBuyTimesSuccess);
        EventDispatcher.GameWorld.UnRegist("strCommonFunUsersSync", onFunUserSyncEvent);
        EventDispatcher.GameWorld.UnRegist("strTypeTreasureChallengeLuckDraw", onLuckDrawEvent);
        EventDispatcher.GameWorld.UnRegist("strTypeBuyTreasureChallengeBuff", onBuyBuffSuccess);
        EventDispatcher.GameWorld.UnRegist("strTypeResetTreasureChallengeDuplicate", OnResetTreasureActiveSuccess);
        EventDispatcher.GameWorld.UnRegist("strTreasureActiveBuyBuff", OnShowBuyBuffPanelEvent);
        EventDispatcher.GameWorld.UnRegist("strHideRoleAvatarSingle", OnHideAvaterSingle);
    }

    void Start()
    {
        // Builds the step list from whatever CData already holds, before any server answer has
        // arrived.
        ShowScreen();
    }

    /// <summary>
    /// Acts only on this panel's form ID. It sends both queries, refreshes the reset counter at
    /// once from cached fun-times data, and blanks the remaining-times label until the answer
    /// arrives.
    /// </summary>
    object OnLoadUIComplete(params object[] objs)
    {
        int nUIFormID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIFormID == CUIIDDefine.UI_TREASURE_ACTIVE_PANEL)
        {
            CData.duplicate.QueryTreasureActiveLeftLife();
            CData.duplicate.QueryTreasureActive();
            onFunUserSyncEvent(null);
            txtLastTime.text = string.Empty;
        }

        return null;
    }

    object OnUpdateUI(params object[] objs)
    {
        int nUIFormID = EventDispatcher.GetParamValue<int>(0, objs);

        if (nUIFormID == CUIIDDefine.UI_TREASURE_ACTIVE_PANEL)
        {
            gameObject.SetActive(true);
        }

        return null;
    }

    /// <summary>
    /// Re-shows the panel whenever this event fires, whatever its parameters.
    /// </summary>
    object OnHideAvaterSingle(params object[] objs)
    {
        this.gameObject.SetActive(true);
        return null;
    }

    /// <summary>
    /// Handles the challenge-info answer. A null payload skips the whole refresh, but the panel is
    /// still shown at the end.
    /// </summary>
    object onQueryActiveInfoEvent(params object[] objs)
    {
        stTreasureChallengeOpt opt = EventDispatcher.GetParamValue<stTreasureChallengeOpt>(0, objs);
        if (opt != null)
        {
            UpdateTimes();
            buffObject.UpdateDisplay();
            UpdateDotList();

            btnEnter.gameObject.SetActive(false);
            btnAutoBattle.gameObject.SetActive(false);

            // The highest step reached is the larger of the current-run maximum and the historic
            // maximum.
            int nMaxDupID = CData.duplicate.treasureActiveNowMaxDuplicateID > CData.duplicate.treasureActiveOldMaxDuplicateID ? CData.duplicate.treasureActiveNowMaxDuplicateID : CData.duplicate.treasureActiveOldMaxDuplicateID;

            CDuplicateTypeUnitConfig maxDuplicateConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nMaxDupID);

            // A positive step means a run is in progress. Auto-battle is offered when the best
            // level is at least the jump level ahead of it. For example, best 30, current 20 and
            // jump 10 gives 10 >= 10, so auto-battle shows. With no config for the best ID, enter
            // is shown.
            if (CData.duplicate.treasureActiveDuplicateStep > 0)
            {
                CDuplicateTypeUnitConfig dataConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CData.duplicate.treasureActiveDuplicateStep);
                if (dataConfig != null)
                {
                    if (maxDuplicateConfig != null && maxDuplicateConfig.DuplicateLevel - dataConfig.DuplicateLevel >= CConfig.Config.treasureActiveJumpLevel)
                    {
                        btnAutoBattle.gameObject.SetActive(true);
                        btnEnter.gameObject.SetActive(false);
                    }
                    else
                    {
                        btnAutoBattle.gameObject.SetActive(false);
                        btnEnter.gameObject.SetActive(true);
                    }
                    subDuplicateInfo.data = dataConfig;
                    goActive.SetActive(true);
                    goSuccessFlag.SetActive(false);
                }
            }
            else
            {
                if (maxDuplicateConfig != null)
                {
                    subDuplicateInfo.data = maxDuplicateConfig;
                    goActive.SetActive(false);
                    goSuccessFlag.SetActive(true);
                    if (maxDuplicateConfig.DuplicateLevel > CConfig.Config.treasureActiveJumpLevel)
                    {
                        btnAutoBattle.gameObject.SetActive(true);
                        btnEnter.gameObject.SetActive(false);
                    }
                    else
                    {
                        btnAutoBattle.gameObject.SetActive(false);
                        btnEnter.gameObject.SetActive(true);
                    }
                }
            }
            
        }
        gameObject.SetActive(true);
        return null;
    }

    void UpdateDotList()
    {
        // Same larger-of-two rule as in onQueryActiveInfoEvent. It feeds the history text, the
        // shop level and the completion test.
        int nMaxDupID = CData.duplicate.treasureActiveNowMaxDuplicateID > CData.duplicate.treasureActiveOldMaxDuplicateID ? CData.duplicate.treasureActiveNowMaxDuplicateID : CData.duplicate.treasureActiveOldMaxDuplicateID;
        CDuplicateTypeUnitConfig maxDupConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nMaxDupID);
        if (maxDupConfig != null)
        {
            txtHistory.text = CConfig.CString.FormatStr("treasure_history_tip", maxDupConfig.strName);
        }
        else
        {
            txtHistory.text = CConfig.CString.FormatStr("treasure_history_tip", CConfig.CString.GetStr("comm_key_no"));
        }

        // Stores the best duplicate ID, not its level, as the shop level in the shared duplicate
        // data.
        CData.duplicate.treasureActiveShopLevel = nMaxDupID;

        List<CAwardUnitConfig> info = CConfig.Award.GetAwardByTypeID(CAwardConfig.AWARD_TYPE_TREASURE_CHALLENGE_BOX);

        int nShowNum = 0;
        int nSelectNum = -1;
        // Only box-award entries with non-zero data1 whose duplicate exists and has level above 1
        // get a marker, in list order. The comparison uses IDs (data0). For example, with best 105
        // and entries 101, 103 and 107, the first two are complete and 107 is selected. With best
        // 110, all three are complete and 107 is selected by the last-entry rule.
        for (int i = 0; i < info.Count; ++i)
        {
            if (i < info.Count)
            {
                if (info[i].data1 == 0)
                    continue;

                CDuplicateTypeUnitConfig dupConfig = CConfig.DuplicateType.GetDuplicateTypeByID(info[i].data0);
                if (dupConfig != null)
                {
                    if (dupConfig.DuplicateLevel <= 1)
                        continue;

                    dotList[nShowNum].gameObject.SetActive(true);
                    dotList[nShowNum].data = dupConfig;
                    dotList[nShowNum].isComplete = false;
                    dotList[nShowNum].isSelect = false;

                    if (nMaxDupID >= info[i].data0)
                    {
                        dotList[nShowNum].isComplete = true;
                    }
                    else if (nSelectNum < 0)
                    {
                        // The first entry not yet reached becomes the selection. It is also
                        // flagged complete, so the next target is drawn as done.
                        nSelectNum = nShowNum;
                        dotList[nShowNum].isComplete = true;
                        dotList[nShowNum].isSelect = true;
                        nowSelect = dotList[nShowNum];
                    }

                    // When every shown entry is already reached, the final list entry is selected
                    // instead. This only applies if that final entry passed the filters above;
                    // otherwise nothing is selected.
                    if (i == info.Count - 1 && nSelectNum < 0)
                    {
                        nSelectNum = nShowNum;
                        dotList[nShowNum].isComplete = true;
                        dotList[nShowNum].isSelect = true;
                        nowSelect = dotList[nShowNum];
                    }
                    ++nShowNum;
                }
            }
        }

        // When no entry was selected, nSelectNum is -1 and also takes the Scroll branch.
        if (nSelectNum < 10)
        {
            dupScrollView.Scroll(-1.0f);
        }
        else
        {
            dupScrollView.ResetPosition();
        }

        // Hides the pool entries left over from a previous, longer list.
        for (int i = nShowNum; i < dotList.Count; ++i)
        {
            dotList[i].gameObject.SetActive(false);
        }
    }

    object onGetAwardSuccessEvent(params object[] objs)
    {
        return null;
    }

    /// <summary>
    /// Shared by the buy-battle-times and buy-reset-times events. Both refresh all counters.
    /// </summary>
    object onBuyTimesSuccess(params object[] objs)
    {
        UpdateTimes();

        return null;
    }

    /// <summary>
    /// Copies the reset counts into CData and shows remaining resets as bought + free − used. For
    /// example, 1 + 2 − 2 gives 1. If the fun-times data is missing, the label keeps its old text.
    /// Callers pass null because objs is never read.
    /// </summary>
    object onFunUserSyncEvent(params object[] objs)
    {
        CFunTimesData funTime = CData.playerInfo.GetFunTimesByFunOpenID(3006);//详见表FunConfig
        if (funTime != null)
        {
            CData.duplicate.treasureActiveResetUseTimes = funTime.resetUseTimes;
            CData.duplicate.treasureActiveResetBuyTimes = funTime.resetBuyTimes;
            int leftNum = CData.duplicate.treasureActiveResetBuyTimes + CConfig.Config.treasureActiveResetFreeTimes - CData.duplicate.treasureActiveResetUseTimes;
            txtResetTimie.text = CConfig.CString.FormatStr("treasure_comeback_time", leftNum);
        }

        return null;
    }

    /// <summary>
    /// Reads the fee from the VIP fun config, using the buy count held in
    /// CGlobalData.commonBuyPanelBuyTimes. Returns 0 when no config exists.
    /// </summary>
    int GetResetCost(int nBuyTimes)
    {
        CFunConfigUnitConfig resetFun = Utils.GetHeroVipFunConfigUnit((int)EShopFunID.EShop_DuplicateActive_Reset);
        if (resetFun != null)
        {
            return resetFun.GetFunFeeByTimes(CGlobalData.commonBuyPanelBuyTimes);
        }
        return 0;
    }

    void UpdateAwardDesc()
    {
        UpdateDotList();
    }

    /// <summary>
    /// Returns true as soon as the historic best level reaches the level of any step-award entry.
    /// Returns false when the best ID has no config or when no entry qualifies.
    /// </summary>
    bool CheckIsCanGetAward()
    {
        CDuplicateTypeUnitConfig DupConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CData.duplicate.treasureActiveOldMaxDuplicateID);
        if (DupConfig != null)
        {
            List<CAwardUnitConfig> lstConfig = CConfig.Award.GetAwardByTypeID(EAwardType.EAwardType_TreasureActiveStep);
            for (int i = 0; i < lstConfig.Count; ++i)
            {
                CDuplicateTypeUnitConfig awardDupConfig = CConfig.DuplicateType.GetDuplicateTypeByID(lstConfig[i].data0);
                if (awardDupConfig != null)
                {
                    if (DupConfig.DuplicateLevel >= awardDupConfig.DuplicateLevel)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Remaining battles are free + bought − used. For example, 5 + 2 − 3 gives 4. Afterwards the
    /// reset counter is refreshed as well.
    /// </summary>
    void UpdateTimes()
    {
        CFunTimesData funUserInfo = CData.playerInfo.GetFunTimesByFunOpenID(3006);//详见表FunConfig
        if (funUserInfo != null)
        {
            int leftTime = funUserInfo.freeTimes + funUserInfo.buyTimes - CData.duplicate.treasureActiveUseTimes;
            txtLastTime.text = CConfig.CString.FormatStr("treasure_last_times", leftTime);
        }
        onFunUserSyncEvent(null);
    }

    /// <summary>
    /// Turns each draw result into an AwardInfo through its lucky-draw config, skipping IDs without
    /// a config. The two queries at the end run even when the payload is null.
    /// </summary>
    object onLuckDrawEvent(params object[] objs)
    {
        stLuckyDrawOpt opt = EventDispatcher.GetParamValue<stLuckyDrawOpt>(0, objs);
        if (opt != null)
        {
            List<AwardInfo> lstInfo = new List<AwardInfo>();
            for (int i = 0; i < opt.lstList.Count; ++i)
            {
                CLuckyDrawUnitConfig config = CConfig.LuckDraw.GetLuckDrawByID(opt.lstList[i].nLuckDrawID);
                if (config != null)
                {
                    lstInfo.Add(new AwardInfo(config.nItemTypeID, opt.lstList[i].nNum, 0));
                }
            }

            string stirng = string.Empty;
            // Uses the ID stored by OnResetTreasureActiveSuccess. If that ID has no config, the
            // award panel gets an empty caption.
            CDuplicateTypeUnitConfig DupConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nResetDuplicateID);
            if (DupConfig != null)
            {
                stirng = CConfig.CString.FormatStr("tips_treasure_active_reset_has_award_tip", DupConfig.DuplicateLevel);
            }
            

            CUIPanelContral.ShowAwardPanelByCustom(lstInfo, stirng);
        }

        CData.duplicate.QueryTreasureActiveLeftLife();
        CData.duplicate.QueryTreasureActive();

        return null;
    }

    object onBuyBuffSuccess(params object[] objs)
    {
        buffObject.UpdateDisplay();

        return null;
    }

    /// <summary>
    /// The reset target is the best ID minus the jump level, so the subtraction is on IDs. For
    /// example, best 120 and jump 10 give 110. If 110 has no config, the ID carried by the event is
    /// used instead.
    /// </summary>
    object OnResetTreasureActiveSuccess(params object[] objs)
    {
        int nDupID = EventDispatcher.GetParamValue<int>(0, objs);
        int nMaxDupID = CData.duplicate.treasureActiveNowMaxDuplicateID > CData.duplicate.treasureActiveOldMaxDuplicateID ? CData.duplicate.treasureActiveNowMaxDuplicateID : CData.duplicate.treasureActiveOldMaxDuplicateID;
        nResetDuplicateID = nMaxDupID - CConfig.Config.treasureActiveJumpLevel;

        CDuplicateTypeUnitConfig DupConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nResetDuplicateID);
        if (DupConfig == null)
        {
            nResetDuplicateID = nDupID;
        }


        // Drops the highlight so the next list rebuild chooses a fresh selection.
        if (nowSelect != null)
        {
            nowSelect.isSelect = false;
            nowSelect = null;
        }

        // Only remaining lives are re-queried here. The full challenge info is requested again
        // after the lucky-draw event.
        CData.duplicate.QueryTreasureActiveLeftLife();

        return null;
    }

    /// <summary>
    /// Expects the buff text at index 0 and the buff type at index 1. The sub-panel calls
    /// OnBuySelectBuff when the purchase is confirmed.
    /// </summary>
    object OnShowBuyBuffPanelEvent(params object[] objs)
    {
        string strBuff = EventDispatcher.GetParamValue<string>(0, objs);
        int nBuffType = EventDispatcher.GetParamValue<int>(1, objs);
        subBuyBuffPanel.Show(strBuff, nBuffType, OnBuySelectBuff);
        return null;
    }

    /// <summary>
    /// Buys whichever buff buffObject reports as selected at the moment of confirmation. The
    /// display is refreshed later by onBuyBuffSuccess.
    /// </summary>
    void OnBuySelectBuff()
    {
        int nBuffID = buffObject.GetSelectBuff();
        CData.duplicate.BuyTreasureActiveBUFF(nBuffID);
    }

    #region 具体实现
    /// <summary>
    /// The chain ShowScreen, OnShowScreenDone, UpdateAwardDesc ends in UpdateDotList.
    /// </summary>
    void ShowScreen()
    {
        OnShowScreenDone();
    }

    void OnShowScreenDone()
    {
        UpdateAwardDesc();
    }

    /// <summary>
    /// Needs VIP fun config 3009 to exist. The buy panel opens only when at least one battle has
    /// been used, because left &lt; total means used &gt; 0. For example, free 3, bought 0 and used
    /// 0 gives left 3, which is not below 3, so a tip is shown instead. The free count here comes
    /// from CConfig, not from the fun-times data.
    /// </summary>
    void onBtnADDTimeClick()
    {
        CFunConfigUnitConfig addTime = Utils.GetHeroVipFunConfigUnit(3009);
        if (addTime != null)
        {
            int nTotalTime = CConfig.Config.treasureActiveFreeTimes + CData.duplicate.treasureActiveBuyTimes;
            int nLeftTime = nTotalTime - CData.duplicate.treasureActiveUseTimes;
            if (nLeftTime < nTotalTime)
            {
                CUIPanelContral.ShowTreasureActiveBattleTimieBuyPanel();
            }
            else
            {
                CUIPanelContral.ShowTipByKey("err_times_can_not_buy");
            }
        }
    }

    /// <summary>
    /// Syncs the cached reset counts before the reset-buy panel opens, so the counts it reads are
    /// current.
    /// </summary>
    void onBtnADDResetTimeClick()
    {
        CFunTimesData funData = CData.playerInfo.GetFunTimesByFunOpenID(3006);//详见表FunConfig
        if (funData != null)
        {
            CData.duplicate.treasureActiveResetUseTimes = funData.resetUseTimes;
            CData.duplicate.treasureActiveResetBuyTimes = funData.resetBuyTimes;
            CUIPanelContral.ShowTreasureActiveResetTimieBuyPanel();
        }
    }

    void onBtnTotalAward()
    {
        TotalAwardPanel.gameObject.SetActive(true);
    }

    void onBtnHelpClickEvent()
    {
        CUIPanelContral.ShowHelpPanel((int)EFunction.EFun_Duplicate_Active);
    }

    /// <summary>
    /// Recomputes the remaining battles and shows them. The role-select panel opens only if more
    /// than 0 remain. Missing fun-times data leaves the count at 0, which leads to the no-times
    /// tip.
    /// </summary>
    void OnBtnEnterClick()
    {
        CFunConfigUnitConfig enter = Utils.GetHeroVipFunConfigUnit(3009);
        if (enter != null)
        {
            int nleftTime = 0;
            CFunTimesData funUserInfo = CData.playerInfo.GetFunTimesByFunOpenID(3006);//详见表FunConfig
            if (funUserInfo != null)
            {
                nleftTime = funUserInfo.freeTimes + funUserInfo.buyTimes - CData.duplicate.treasureActiveUseTimes;
                txtLastTime.text = CConfig.CString.FormatStr("treasure_last_times", nleftTime);
            }
            if (nleftTime > 0)
            {
                CUIPanelContral.ShowTreasureActiveRoleSelectPanel(); 
            }
            else
            {
                CUIPanelContral.ShowTipByKey("city_act_no_times");
            }
        }
    }

    /// <summary>
    /// Sends the auto-battle request directly, with no local count check.
    /// </summary>
    void OnBtnAutoBattleClick()
    {
        CData.duplicate.AutoBattleTreasureActive();
    }

    void OnBtnRankClick()
    {
        CUIPanelContral.ShowTreasureActiveRankPanel();
    }

    /// <summary>
    /// Hides this panel before the shop opens. OnUpdateUI or OnHideAvaterSingle make it visible
    /// again.
    /// </summary>
    void OnBtnExchangeClick()
    {
        this.gameObject.SetActive(false);
        CUIPanelContral.ShowTreasureExchangeShopPanel();
    }

    void OnBtnGetAwardClick()
    {
        subAwardPanel.Show();
    }

    /// <summary>
    /// Remaining resets come from the cached counts that onFunUserSyncEvent keeps up to date. If
    /// the current step ID has no config, nothing happens. Levels above 1 and at or below 1 only
    /// change the dialog text; both confirm into ResetTreasureActive.
    /// </summary>
    void OnBtnResetClick()
    {
        if (CData.duplicate.treasureActiveResetBuyTimes + CConfig.Config.treasureActiveResetFreeTimes - CData.duplicate.treasureActiveResetUseTimes > 0)
        {
            CDuplicateTypeUnitConfig DupConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CData.duplicate.treasureActiveDuplicateStep);
            if (DupConfig != null)
            {
                if (DupConfig.DuplicateLevel > 1)
                {
                    CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), CConfig.CString.GetStr("treasure_reset_dialog"), CData.duplicate.ResetTreasureActive, null);
                }
                else
                {
                    string caption = CConfig.CString.GetStr("comm_prompt");
                    string detail = CConfig.CString.GetStr("fightNMRQResetNot");
                    CUIPanelContral.ShowConfirmDialogWithOKCancel(caption, detail, CData.duplicate.ResetTreasureActive, null);
                }
            }    
        }
        else
        {
            CUIPanelContral.ShowTipByKey("treasure_no_reset_times_tips");
        }
    }

    /// <summary>
    /// Moves the highlight to the clicked marker and opens the award preview for that marker's
    /// duplicate config.
    /// </summary>
    void OnClickDuplicateItem(GameObject go)
    {
        TreasureActiveStep active = go.GetComponent<TreasureActiveStep>();
        if (active != null)
        {
            if (nowSelect != null)
            {
                nowSelect.isSelect = false;
            }
            nowSelect = active;
            nowSelect.isSelect = true;
            subSelectAwardPanel.Show(nowSelect.data);
        }
    }
    #endregion
}
