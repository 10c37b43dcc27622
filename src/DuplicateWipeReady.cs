/*
 * Shows the sweep (auto-clear) panel for the stage whose config ID is in
 * CGlobalData.nDuplicateInfoCfgID, and sends the sweep request when every check passes. Awake
 * wires child widgets, button handlers and world events. SetWipeReadyInfo reads the global stage
 * state and fills the title, award slots, remaining-runs line, tracked item and continuous-sweep
 * toggle. ClickWipeBtn reads that same global state, including bSelectDuplicateWipeContinueTick
 * and nDuplicateModel, and sends the request. Event callbacks from the game world only refresh the
 * remaining-runs label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//扫荡场景界面
public class DuplicateWipeReady : MonoBehaviour
{
    /// <summary>
    /// Sets both the award slot array size and the number of UIItemIcon children looked up in
    /// Awake, so the prefab needs children UIItemIcon0 through UIItemIcon5.
    /// </summary>
    private const int MAX_AWARD_COUNT = 6;
    private GameObject m_goGetItem;
    private GameObject m_goLeftTimes;
    private GameObject m_goBack;
    private ItemIconObject[] m_listAward = new ItemIconObject[MAX_AWARD_COUNT];

    private Transform m_tfWipe;
    private UITexture m_iconGet;
    private UILabel m_labelGetItemName;

    private UILabel m_labelDuplicateLeftTimes;

    private GameObject m_goContinueWipeTick;
    private UILabel m_labelWipeContinueTimes;
    private UILabel m_labTitle;
    private GameObject m_goResetFightTimes;
    
    /// <summary>
    /// Type ID of the item whose owned count is shown; starts from CGlobalData and may be replaced
    /// by a matching stone award in SetWipeReadyInfo.
    /// </summary>
    private int nShowItemTypeID;
    /// <summary>
    /// Target amount shown beside the item count; zero or less selects the label format without a
    /// target.
    /// </summary>
    private int nShowMaxItemNum;

    void Awake()
    {
        // Every FindChild path here must exist in the prefab, because each result is used at once
        // without a null check.
        Transform tfAward = transform.FindChild("Award");
        for (int i = 0; i < MAX_AWARD_COUNT; i++)
        {
            m_listAward[i] = tfAward.FindChild("UIItemIcon" + i).GetComponent<ItemIconObject>();
        }

        Transform tfGetItem = transform.FindChild("GetItem");
        m_goGetItem = tfGetItem.gameObject;
        m_iconGet = tfGetItem.FindChild("GetIcon").GetComponent<UITexture>();
        m_labelGetItemName = tfGetItem.FindChild("ItemNameLabel").GetComponent<UILabel>();

        Transform tfLeftTimes = transform.FindChild("LeftTimes");
        m_goLeftTimes = tfLeftTimes.gameObject;
        m_labelDuplicateLeftTimes = tfLeftTimes.FindChild("LeftTimesLabel").GetComponent<UILabel>();

        m_goBack = transform.FindChild("BackBtn").gameObject;
        m_tfWipe = transform.FindChild("Wipe");
        m_goContinueWipeTick = m_tfWipe.FindChild("ContinueWipe/Tick").gameObject;
        m_labelWipeContinueTimes = m_tfWipe.FindChild("WipeTimesLabel").GetComponent<UILabel>();
        m_labTitle = transform.FindChild("TitleLabel").GetComponent<UILabel>();
        m_goResetFightTimes = tfLeftTimes.FindChild("ResetFightTimes").gameObject;

        UIEventListener.Get(m_goResetFightTimes).onClick = ClickAddDuplicateTimesBtn;
        UIEventListener.Get(m_goBack).onClick = ClickBackBtn;
        UIEventListener.Get(m_tfWipe.FindChild("ContinueWipe").gameObject).onClick = ClickContinueWipeTick;
        UIEventListener.Get(m_tfWipe.FindChild("WipeBtn").gameObject).onClick = ClickWipeBtn;
        UIEventListener.Get(transform.FindChild("CloseBtn").gameObject).onClick = ClickCloseBtn;
        
        // These three registrations must stay paired with the UnRegist calls in OnDestroy, or the
        // dispatcher keeps calling handlers on a destroyed panel.
        EventDispatcher.GameWorld.Regist("awardPrizeSync", SetDuplicateTimes);  //刷新关卡剩余次数
        EventDispatcher.GameWorld.Regist("BuyNormalDuplicateTimesSucc", BuyDuplicateTimes); //购买关卡次数成功
        EventDispatcher.GameWorld.Regist("QueryDuplicateTimes", BuyDuplicateTimes); //刷新关卡剩余次数
    }

	void OnDestroy()
	{
        EventDispatcher.GameWorld.UnRegist("awardPrizeSync", SetDuplicateTimes);
        EventDispatcher.GameWorld.UnRegist("BuyNormalDuplicateTimesSucc", BuyDuplicateTimes);
        EventDispatcher.GameWorld.UnRegist("QueryDuplicateTimes", BuyDuplicateTimes); //刷新关卡剩余次数
    }

    public void SetWipeReadyInfo()
    {
        // Starts from the global tracked item and target each time, so values changed by the award
        // loop below do not carry over from a previous call.
        nShowItemTypeID = CGlobalData.nDuplicateWipeItemTypeID;
        nShowMaxItemNum = CGlobalData.nDuplicateWipeMaxItemNum;

        CDuplicateTypeUnitConfig cfgDT = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (cfgDT != null)
        {
            // Builds the title by plain concatenation; for example chapter 2, index 5 and name "X"
            // give "2-5X", with no separator before the name.
            m_labTitle.text = cfgDT.ChapterIndex + "-" + cfgDT.nDuplicateIndex + cfgDT.strName;

            // Award order is EXP, then coins, then up to four item types; each zero value is
            // skipped, so later entries move up into the free slots.
            List<AwardInfo> listAward = new List<AwardInfo>();
            if (cfgDT.nAwardPlayerEXP != 0)
            {
                AwardInfo ai = new AwardInfo();
                ai.awardTypeID = (int)enumAwardType.EXP;
                ai.awardValue = cfgDT.nAwardPlayerEXP;
                listAward.Add(ai);
            }
            if (cfgDT.nAwardMoney != 0)
            {
                AwardInfo ai = new AwardInfo();
                ai.awardTypeID = (int)enumAwardType.Coin;
                ai.awardValue = cfgDT.nAwardMoney;
                listAward.Add(ai);
            }

            CDuplicateInfoUnitConfig cfgDI = CConfig.DuplicateInfo.GetDuplicateInfoByID(CGlobalData.nDuplicateInfoCfgID);
            if (cfgDI != null)
            {
                if (cfgDI.nItemTypeID1 != 0)
                {
                    AwardInfo ai = new AwardInfo();
                    ai.awardTypeID = cfgDI.nItemTypeID1;
                    // Item awards carry no amount here; a value of 0 is passed to the icon.
                    ai.awardValue = 0;
                    listAward.Add(ai);
                }
                if (cfgDI.nItemTypeID2 != 0)
                {
                    AwardInfo ai = new AwardInfo();
                    ai.awardTypeID = cfgDI.nItemTypeID2;
                    ai.awardValue = 0;
                    listAward.Add(ai);
                }
                if (cfgDI.nItemTypeID3 != 0)
                {
                    AwardInfo ai = new AwardInfo();
                    ai.awardTypeID = cfgDI.nItemTypeID3;
                    ai.awardValue = 0;
                    listAward.Add(ai);
                }
                if (cfgDI.nItemTypeID4 != 0)
                {
                    AwardInfo ai = new AwardInfo();
                    ai.awardTypeID = cfgDI.nItemTypeID4;
                    ai.awardValue = 0;
                    listAward.Add(ai);
                }
            }

            // Slots past the end of the award list are hidden, so a stage with three awards shows
            // slots 0 to 2 and hides slots 3 to 5.
            for (int i = 0; i < MAX_AWARD_COUNT; i++)
            {
                if (i >= listAward.Count)
                {
                    m_listAward[i].gameObject.SetActive(false);
                    continue;
                }

                m_listAward[i].gameObject.SetActive(true);
                m_listAward[i].SetData(listAward[i].awardTypeID, 0, listAward[i].awardValue);

                // When an award equals the tracked ID plus the Stone_Start offset, the formula
                // config is read with the old ID first, and then the tracked ID becomes the award
                // ID. Swapping these two steps would make the lookup use the already-replaced ID.
                if (listAward[i].awardTypeID == nShowItemTypeID + (int)enumItemSubClassType.Stone_Start)
                {
                    CFormulaTypeUnitConfig cfgFT = CConfig.FormulaType.GetFormulaTypeUnitConfig(nShowItemTypeID);
                    if (cfgFT != null)
                    {
                        // The target amount becomes the formula's first material amount; if no
                        // formula config exists, the earlier global target is kept.
                        nShowMaxItemNum = cfgFT.nMaterialAmount_1;
                    }                        
                    nShowItemTypeID = listAward[i].awardTypeID;
                }
            }

            // A limit of 999 means unlimited runs, so the remaining-runs block is hidden.
            if (cfgDT.nLimitTimes == 999)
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
            // With no stage config, no title or award slots are updated and the remaining-runs
            // block is hidden.
            m_goLeftTimes.SetActive(false);
        }

        // The tracked-item block and back button are shown only when the tracked ID resolves to an
        // item config; otherwise the layout changes to fill the space.
        CItemTypeUnitConfig cfgIT = CConfig.ItemType.GetItemTypeByID(nShowItemTypeID);
        if (cfgIT != null)
        {
            m_goGetItem.SetActive(true);
            CResManager.singleton.LoadItemUIRes(m_iconGet, nShowItemTypeID, string.Empty);
            // The owned count comes from the current inventory, so the label reflects the amount
            // at the time this method runs.
            int nAmount = CData.item.GetAmountByTypeID(nShowItemTypeID);

            if (nShowMaxItemNum<=0)
            {
                m_labelGetItemName.text = CConfig.CString.FormatStr("duplciate_resource_desc_ex", CConfig.ItemType.GetItemQulityName(nShowItemTypeID, true), nAmount);
            }
            else
            {
                m_labelGetItemName.text = CConfig.CString.FormatStr("duplciate_resource_desc", CConfig.ItemType.GetItemQulityName(nShowItemTypeID, true), nAmount, nShowMaxItemNum);    
            }

            m_goBack.SetActive(true);

            // Both blocks return to their default positions, which undoes the shifted layout from
            // the no-item branch if an earlier call used it.
            m_goLeftTimes.transform.localPosition = Vector3.zero;
            m_tfWipe.localPosition = Vector3.zero;
        }
        else
        {
            m_goGetItem.SetActive(false);
            m_goBack.SetActive(false);

            // Without a tracked item, the remaining-runs block moves 330 units left and the sweep
            // block moves 70 units up.
            m_goLeftTimes.transform.localPosition = new Vector3(-330, 0, 0);
            m_tfWipe.localPosition = new Vector3(0, 70, 0);
        }
        // Runs in both branches so the toggle tick and the continuous-run count follow the current
        // global state.
        SetContinueWipeTickStatus();
        SetContinueWipeTimes();
    }

    void SetDuplicateLeftTimes()
    {
        if (null != m_labelDuplicateLeftTimes)
        {
            int nLeftTimes = Utils.GetDuplicateLeftTimes(CGlobalData.nDuplicateInfoCfgID);
            // A left count of 999 is treated as unlimited. The label and the buy-runs button are
            // hidden, and any other count shows them again.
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

    //返回
    void ClickBackBtn(GameObject go)
    {
        // Clears the selected stage IDs and both mode flags before the panel is popped, so
        // listeners of BackFromDuplicateInfoPanel see the reset state.
        CGlobalData.nShowNormalDuplicateID = 0;
        CGlobalData.nShowEssenceDuplicateID = 0;
        CGlobalData.nDuplicateModel = 0;
        CGlobalData.nDuplicateWipeModel = 0;

        CUIManager.singleton.PopUIPanel(this.gameObject);
        EventDispatcher.GameWorld.DispatchEvent("BackFromDuplicateInfoPanel");
        
    }
    //选中连续扫荡
    void ClickContinueWipeTick(GameObject go)
    {
        // The VIP check applies only when the toggle is being turned on; turning it off always
        // succeeds.
        if (!CGlobalData.bSelectDuplicateWipeContinueTick)
        {
            int nVip = 0;
            // Mode 0 uses the normal-stage ten-run VIP requirement and mode 1 uses the essence
            // one; any other mode leaves the requirement at 0, which always passes.
            if (CGlobalData.nDuplicateModel == 0)
            {
                nVip = CConfig.Config.GetNormalDuplicateWipeTenReqVip();
            }
            else if (CGlobalData.nDuplicateModel == 1)
            {
                nVip = CConfig.Config.GetEssenceDuplicateWipeTenReqVip();
            }
            if (nVip > CData.playerInfo.nVip)
            {
                CUIPanelContral.ShowTipByKey("duplicate_wipe_ask_vip", nVip);
                return;
            }
        }
        // The toggle state lives in CGlobalData, so it stays the same across panel instances and
        // is read again by ClickWipeBtn.
        CGlobalData.bSelectDuplicateWipeContinueTick = !CGlobalData.bSelectDuplicateWipeContinueTick;
        SetContinueWipeTickStatus();
    }
    //扫荡
    void ClickWipeBtn(GameObject go)
    {
        // Checks run in a fixed order, and the first one that fails shows its tip and stops:
        // roles, stage config, progress and prerequisites, star or VIP, strength, level, then
        // remaining runs.
        if (!CData.role.HaveDuplicateAttRole())
        {
            CUIPanelContral.ShowTipByKey("not_engough_role");
            return;
        }

        CDuplicateTypeUnitConfig cfgDuplicateType = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (cfgDuplicateType == null)
        {
            return;
        }

        //扫荡条件
        int nAskStar = 0;
        int nAskVip = 0;
        if (CGlobalData.nDuplicateModel == 0)
        {
            // A progress step of 0, or a failed progress check against this stage ID, blocks the
            // sweep.
            if ((CData.duplicate.nNormalDuplicateStep == 0) || (!Utils.CheckDuplicateProcess(CGlobalData.nDuplicateInfoCfgID, CData.duplicate.nNormalDuplicateStep)))    //不能扫荡推图
            {
                CUIPanelContral.ShowTipByKey("duplicate_wipe_first_condition");
                return;
            }
            if (cfgDuplicateType.nAskPreDuplicateID != 0)
            {
                // The sweep stops with a tip when CheckDuplicateProcess returns true for the
                // highest cleared normal stage and the required stage.
                if (Utils.CheckDuplicateProcess(CData.duplicate.GetNormalMaxDuplicateID(), cfgDuplicateType.nAskPreDuplicateID))
                {
                    // The tip arguments come from digits of the required ID; for example 1020030
                    // gives 1020030 / 1000 % 100 = 20 and 1020030 / 10 % 100 = 3.
                    CUIPanelContral.ShowTipByKey("duplicate_start_normal_condition", cfgDuplicateType.nAskPreDuplicateID / 1000 % 100, cfgDuplicateType.nAskPreDuplicateID / 10 % 100);
                    return;
                }
            }

            nAskStar = CConfig.Config.GetNormalDuplicateWipeOneReqStar();
            nAskVip = CConfig.Config.GetNormalDuplicateWipeOneReqVip();
            // With continuous sweep selected, the ten-run VIP requirement replaces the single-run
            // one, while the star requirement is left unchanged.
            if (CGlobalData.bSelectDuplicateWipeContinueTick)
            {
                nAskVip = CConfig.Config.GetNormalDuplicateWipeTenReqVip();
            }
        }
        else if (CGlobalData.nDuplicateModel == 1)
        {
            if ((CData.duplicate.nEssenceDuplicateStep == 0) || (!Utils.CheckDuplicateProcess(CGlobalData.nDuplicateInfoCfgID, CData.duplicate.nEssenceDuplicateStep)))    //不能扫荡推图
            {
                CUIPanelContral.ShowTipByKey("duplicate_wipe_first_condition");
                return;
            }

            if (cfgDuplicateType.nAskPreDuplicateID != 0)
            {
                if (Utils.CheckDuplicateProcess(CData.duplicate.GetEssenceMaxDuplicateID(), cfgDuplicateType.nAskPreDuplicateID))
                {
                    CUIPanelContral.ShowTipByKey("duplicate_start_essence_condition", cfgDuplicateType.nAskPreDuplicateID / 1000 % 100, cfgDuplicateType.nAskPreDuplicateID / 10 % 100);
                    return;
                }
            }

            // Essence stages can also need a second prerequisite, and that one is checked against
            // normal-stage progress, not essence progress.
            if (cfgDuplicateType.nAskPreDuplicateID2 != 0)
            {
                if (Utils.CheckDuplicateProcess(CData.duplicate.GetNormalMaxDuplicateID(), cfgDuplicateType.nAskPreDuplicateID2))
                {
                    CUIPanelContral.ShowTipByKey("duplicate_start_normal_condition", cfgDuplicateType.nAskPreDuplicateID2 / 1000 % 100, cfgDuplicateType.nAskPreDuplicateID2 / 10 % 100);
                    return;
                }
            }
            nAskStar = CConfig.Config.GetEssenceDuplicateWipeOneReqStar();
            nAskVip = CConfig.Config.GetEssenceDuplicateWipeOneReqVip();
            if (CGlobalData.bSelectDuplicateWipeContinueTick)
            {
                nAskVip = CConfig.Config.GetEssenceDuplicateWipeTenReqVip();
            }
        }
        // Continuous sweep checks only VIP. A single sweep is blocked only when both the star
        // count and the VIP level are short, so meeting either one is enough.
        if (CGlobalData.bSelectDuplicateWipeContinueTick)
        {
            if (nAskVip > CData.playerInfo.nVip)
            {
                CUIPanelContral.ShowTipByKey("duplicate_wipe_ask_vip", nAskVip);
                return;
            }
        }
        else
        {
            int nTempStar = CData.duplicate.GetDuplicateStar(CGlobalData.nDuplicateInfoCfgID);
            if (nTempStar < nAskStar && CData.playerInfo.nVip < nAskVip)
            {
                CUIPanelContral.ShowTipByKey("duplicate_wipe_ask_vip_or_star", nAskStar, nAskVip);
                return;
            }
        }

        //扫荡剩余次数判断
        if (CData.playerInfo.nStrength < cfgDuplicateType.nStrengthReq)
        {
            CUIPanelContral.ShowStrengthBuyPanel();
            return;
        }
        if (CData.playerInfo.nLev < cfgDuplicateType.nLevReq)
        {
            CUIPanelContral.ShowTipByKey("DuplicateStartLevReq", cfgDuplicateType.nLevReq);
            return;
        }
        // Zero or a negative count stops the sweep; a positive count is passed on as the number of
        // runs requested.
        int nTimes = Utils.GetDuplicateWipeTimes();
        if (0 >= nTimes)
        {
            CUIPanelContral.ShowTipByKey("duplcate_fight_times_max");
            return;
        }

        //消息
        EventDispatcher.GameWorld.DispatchEvent("InitDuplicateWipe", nShowItemTypeID, nShowMaxItemNum);
        EventDispatcher.GameWorld.DispatchEvent("ShowDuplicateResult");
        CData.duplicate.DuplicateAtuoFight(CGlobalData.nDuplicateInfoCfgID, nTimes);
        CUIManager.singleton.ShowPanelLoadingPanel();
    }

    /// <summary>
    /// Returns true for unlimited stages. Otherwise it returns true only if the limit minus the
    /// runs already used is at least the asked count; for example a limit of 3 with 1 used allows
    /// an ask of 2 but not 3. A missing config returns false.
    /// </summary>
    bool CheckCanFightByFightTimes(int nAskLeftFightTimes)
    {
        CDuplicateTypeUnitConfig cfgDuplicateType = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (cfgDuplicateType == null)
        {
            return false;
        }
        if (cfgDuplicateType.nLimitTimes == 999)    //无限, 可扫荡
        {
            return true;
        }
        else
        {
            if (cfgDuplicateType.nLimitTimes - CData.duplicate.GetDuplicateFightTimes(CGlobalData.nDuplicateInfoCfgID) >= nAskLeftFightTimes)
            {
                return true;
            }
        }
        
        //不能扫荡
        return false;
    }

    
    //关闭
    void ClickCloseBtn(GameObject go)
    {
        // Closing sends ShowDuplicateInfo and does not pop this panel itself, unlike ClickBackBtn.
        EventDispatcher.GameWorld.DispatchEvent("ShowDuplicateInfo");   //关闭扫荡界面
    }

    void SetContinueWipeTickStatus()
    {
        m_goContinueWipeTick.SetActive(CGlobalData.bSelectDuplicateWipeContinueTick);
    }

    void SetContinueWipeTimes()
    {
        // Normal stages always show 10. Essence stages (mode 1) show the stage's run limit, which
        // can read 999 for an unlimited stage; if the config is missing, the count stays 10.
        int nTimes = 10;
        if (CGlobalData.nDuplicateModel == 1)   //精华关卡
        {
            CDuplicateTypeUnitConfig cfgDuplicateType= CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
            if (cfgDuplicateType != null)
            {
                nTimes = cfgDuplicateType.nLimitTimes;
            }
        }
        m_labelWipeContinueTimes.text = CConfig.CString.FormatStr("common_times", nTimes);
    }

    void ClickAddDuplicateTimesBtn(GameObject go)
    {
        CDuplicateTypeUnitConfig cfgDuplicateType = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        // Unlimited stages, and stages with no config, ignore the click.
        if (cfgDuplicateType == null || cfgDuplicateType.nLimitTimes == 999)
        {
            return;
        }
	
        // The purchase panel opens only when the stage has used at least one run; otherwise a tip
        // is shown.
        if (CData.duplicate.GetDuplicateFightTimes(CGlobalData.nDuplicateInfoCfgID) <= 0)
        {
            CUIPanelContral.ShowTipByKey("duplicate_essence_buy_tips");
            return;
        }
        CUIPanelContral.ShowDuplicateResetTimeBuyPanel();
    }

    /// <summary>
    /// Event callback for the awardPrizeSync event; it ignores its arguments and returns null, and
    /// only refreshes the remaining-runs label.
    /// </summary>
    object SetDuplicateTimes(params object[] objs)
    {
        SetDuplicateLeftTimes();
        return null;
    }
    //购买关卡次数成功
    object BuyDuplicateTimes(params object[] objs)
    {
        SetDuplicateLeftTimes();
        return null;
    }
}
