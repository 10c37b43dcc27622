/*
 * Drives the expedition map screen. It binds up to fifteen child nodes to RedCloudZhenItem
 * components, then refreshes them along with the score and remaining-reset labels whenever
 * game-world events report a load, reset, step query, sweep or score change. Item clicks come back
 * as dispatched events that open the child challenge and chest panels. Server replies for
 * other-player info, lucky draws and prizes feed those panels or an award popup. Draw results are
 * buffered in m_lstAwardInfo until the common-prize event shows and empties them, and closing a
 * reward popup can chain the next sweep step.
 */
using UnityEngine;
using System.Collections.Generic;
public class RedCloudMountainPanel : MonoBehaviour
{
    /// <summary>
    /// Upper bound of the Zhen_1..Zhen_N child lookup in CreateUI; children that are not found are
    /// skipped, so the item list can be shorter than this.
    /// </summary>
    private const int MAX_ZHEN = 15;
    private const int MAX_ROLE = 3;

    /// <summary>
    /// Set by the sweep event and passed to every item on the next list refresh, so only the item
    /// with that stage ID replays its sweep effect; UpdateZhenList resets it to 0 afterwards.
    /// </summary>
    private int m_nLastSweepDuplicateID;

    private UILabel m_labelTimes;
    private UILabel m_labelStone;
    private ExDragButton m_btnIcon;

    private List<RedCloudZhenItem> m_lstZhenItem = new List<RedCloudZhenItem>();

    private RedCloudChallenge m_challengePanel;
    private RedCloudChest m_chestPanel;

    /// <summary>
    /// Collects lucky-draw awards across events until OnEventAwardCommonPrize shows them together
    /// with the prize entries and clears the list.
    /// </summary>
    private List<AwardInfo> m_lstAwardInfo = new List<AwardInfo>();

    private UITexture m_textureBg;
    private ExButton m_btnStore;

    void Awake()
    {
        // CreateUI runs before the handlers are registered, because the handlers read the item
        // list, labels and sub-panels it fills.
        CreateUI();

        RegistEvents();

        //reset
        Utils.UIOnClick(gameObject, "PanelMain/BtnReset", OnClickBtnReset);

        //help
        Utils.UIOnClick(gameObject, "PanelMain/BtnHelp", OnClickBtnHelp);
    }

    void OnDestroy()
    {
        UnRegistEvents();
    }

    void RegistEvents()
    {
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnEventLoadComplete);
        EventDispatcher.GameWorld.Regist("event_reset_expedition_duplicate_step", OnEventResetExpeditionDuplicate);
        EventDispatcher.GameWorld.Regist("event_query_expedition_duplicate_step", OnEventQueryExpeditionDuplicate);
        EventDispatcher.GameWorld.Regist("event_sewwp_expedition_duplicate", OnEventSweepExpeditionDuplicate);
        EventDispatcher.GameWorld.Regist("event_query_expedition_other_player_info", OnEventQueryExpeditionOtherPlayerInfo);
        EventDispatcher.GameWorld.Regist("event_show_expedition_challenge_panel", OnEventShowChallengePanel);
        EventDispatcher.GameWorld.Regist("luckyDrawOpt", OnEventLuckDrawOpt);
        EventDispatcher.GameWorld.Regist("event_expedition_score_change", OnEventExpeditionScoreChange);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.Regist("event_show_expedition_chest_panel_base", OnEventShowExpeditionChestBasePanel);
        EventDispatcher.GameWorld.Regist("event_show_expedition_chest_panel_full", OnEventShowExpeditionChestFullPanel);
        EventDispatcher.GameWorld.Regist("award_common_prize_sync", OnEventAwardCommonPrize);
        // Both handlers react to the same destroyed-panel ID: one switches the chest panel to its
        // full view, and the other may start the next sweep.
        EventDispatcher.GameWorld.Regist("DestroyUIPanel", OnEventDestroyUI);
        EventDispatcher.GameWorld.Regist("DestroyUIPanel", OnEventSweep);//最后注册DestroyUIPanel
    }

    void UnRegistEvents()
    {
        // Every UnRegist here pairs with a Regist in RegistEvents using the same event name and
        // delegate, so the two lists must be edited together.
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnEventLoadComplete);
        EventDispatcher.GameWorld.UnRegist("event_reset_expedition_duplicate_step", OnEventResetExpeditionDuplicate);
        EventDispatcher.GameWorld.UnRegist("event_query_expedition_duplicate_step", OnEventQueryExpeditionDuplicate);
        EventDispatcher.GameWorld.UnRegist("event_sewwp_expedition_duplicate", OnEventSweepExpeditionDuplicate);
        EventDispatcher.GameWorld.UnRegist("event_query_expedition_other_player_info", OnEventQueryExpeditionOtherPlayerInfo);
        EventDispatcher.GameWorld.UnRegist("event_show_expedition_challenge_panel", OnEventShowChallengePanel);
        EventDispatcher.GameWorld.UnRegist("luckyDrawOpt", OnEventLuckDrawOpt);
        EventDispatcher.GameWorld.UnRegist("event_expedition_score_change", OnEventExpeditionScoreChange);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("event_show_expedition_chest_panel_base", OnEventShowExpeditionChestBasePanel);
        EventDispatcher.GameWorld.UnRegist("event_show_expedition_chest_panel_full", OnEventShowExpeditionChestFullPanel);
        EventDispatcher.GameWorld.UnRegist("award_common_prize_sync", OnEventAwardCommonPrize);
        EventDispatcher.GameWorld.UnRegist("DestroyUIPanel", OnEventDestroyUI);
        EventDispatcher.GameWorld.UnRegist("DestroyUIPanel", OnEventSweep);
    }

    void CreateUI()
    {

        //zhen ball
        m_lstZhenItem.Clear();
        // Child names are 1-based (Zhen_1..Zhen_15) while list indices are 0-based. UpdateZhenList
        // reads indices 2 and 13 directly, so those entries must exist whenever the step falls in
        // the matching ranges.
        for (int i = 1; i <= MAX_ZHEN; i++)
        {
            string strPath = string.Format("PanelMain/Scroll View/Zhen_{0}", i);
            GameObject go = Utils.FindChildByPath(gameObject, strPath);
            if (go != null)
            {
                // Get attaches the component when the node lacks one, so every node that is found
                // yields an item.
                RedCloudZhenItem item = RedCloudZhenItem.Get(go);
                if (item != null)
                {
                    m_lstZhenItem.Add(item);
                }
            }
        }

        //store btn
        m_btnStore = Utils.FindChildComponentByPath<ExButton>(gameObject, "PanelMain/BtnStore");

        //label times
        m_labelTimes = Utils.FindChildComponentByPath<UILabel>(gameObject, "PanelMain/LabelTimes");

        //label stone
        m_labelStone = Utils.FindChildComponentByPath<UILabel>(gameObject, "PanelMain/LabelStone");
        m_btnIcon = Utils.FindChildComponentByPath<ExDragButton>(gameObject, "PanelMain/LabelStone/Icon");
        if (m_btnIcon != null)
        {
            m_btnIcon.SetTipsData(0L, 21, 1, false, true);
        }

        //challenge panel
        m_challengePanel = Utils.FindChildComponentByPath<RedCloudChallenge>(gameObject, "PanelChallenge");
        // Both sub-panels start hidden and are opened only from the event handlers below.
        m_challengePanel.gameObject.SetActive(false);

        //chest panel
        m_chestPanel = Utils.FindChildComponentByPath<RedCloudChest>(gameObject, "PanelChest");
        m_chestPanel.gameObject.SetActive(false);

        //bg
        m_textureBg = Utils.FindChildComponentByPath<UITexture>(gameObject, "PanelBg/TextureBg");

        // While function 4017 is locked, the score label and store button are hidden and the store
        // click is never bound.
        if (CConfig.FunOpen.IsLocked(4017))
        {
            m_labelStone.gameObject.SetActive(false);
            m_btnStore.gameObject.SetActive(false);
        }
        else
        {
            m_labelStone.gameObject.SetActive(true);
            m_btnStore.gameObject.SetActive(true);
            EventDelegate.Set(m_btnStore.onClick, OnClickBtnStore);
        }
    }

    void UpdateUI()
    {
        UpdateZhenList();
        UpdateOtherInfos();
    }

    void UpdateZhenList()
    {
        // Running offset from 660000. Each item takes two consecutive IDs: an odd stage ID and the
        // even award ID after it. For example, i=0 gives 660001/660002, i=1 gives 660003/660004,
        // and i=14 gives 660029/660030.
        int nDuplicaitId = 0;
        GameObject goCenter = null;
        for (int i = 0; i < m_lstZhenItem.Count; i++)
        {
            // Null entries are skipped without advancing the offset, so later items take their
            // IDs. With fifteen items the offset peaks at 28, so the cap of 30 is never reached.
            if (m_lstZhenItem[i] == null || nDuplicaitId > 30)
            {
                continue;
            }

            int curZhenDuplicateId = 660000 + nDuplicaitId + 1;
            int curGetAwardId = 660000 + nDuplicaitId + 2;
            m_lstZhenItem[i].Init(curZhenDuplicateId, curGetAwardId, m_nLastSweepDuplicateID);
            nDuplicaitId = nDuplicaitId + 2;

            // Picks the scroll target. Steps 0..660005 center list index 2, and steps
            // 660026..660030 center index 13. Otherwise it centers the item whose stage or award
            // ID equals step+1. Example: step 660010 gives next 660011, which is the stage ID at
            // i=5 (offset 10).
            if (CData.duplicate.nExpeditionDuplicateStep >= 0 && CData.duplicate.nExpeditionDuplicateStep <= 660005)
            {
                goCenter = m_lstZhenItem[2].gameObject;
            }
            else if (CData.duplicate.nExpeditionDuplicateStep >= 660026 && CData.duplicate.nExpeditionDuplicateStep <= 660030)
            {
                goCenter = m_lstZhenItem[13].gameObject;
            }
            else if (curZhenDuplicateId == (CData.duplicate.nExpeditionDuplicateStep + 1) ||
                     curGetAwardId == (CData.duplicate.nExpeditionDuplicateStep + 1))
            {
                goCenter = m_lstZhenItem[i].gameObject;
            }
        }

        if (goCenter != null)
        {
            CenterOnZhenItem(goCenter);
        }
        // The sweep ID is used once, so later refreshes do not replay the effect.
        m_nLastSweepDuplicateID = 0;
    }

    void UpdateOtherInfos()
    {
        m_labelStone.text = CData.playerInfo.nExpeditionScore.ToString();
        // Default remaining count is the configured base minus resets used. It is replaced by the
        // counter for function 3003 when one exists, then clamped for display, e.g. base 3 with 5
        // resets gives -2 and shows 0.
        int nLastTimes = CConfig.Config.expeditionDuplicateBaseBattleTimes - CData.duplicate.nExpeditionDuplicateResetTimes;
        CFunTimesData funTimes = CData.playerInfo.GetFunTimesByFunOpenID(3003);
        if (funTimes != null)
        {
            nLastTimes = funTimes.lastTimes;
        }

        if (nLastTimes < 0)
        {
            nLastTimes = 0;
        }

        m_labelTimes.text = CConfig.CString.FormatStr("duplicate_left_times", nLastTimes);
    }

    void CenterOnZhenItem(GameObject go)
    {
        UIPanel uiPanel = Utils.FindChildComponentByPath<UIPanel>(gameObject, "PanelMain/Scroll View");
        // Only a clipped panel (the scroll view) is recentered; otherwise nothing moves.
        if (uiPanel != null && uiPanel.clipping != UIDrawCall.Clipping.None)
        {
            UIScrollView scrollView = uiPanel.GetComponent<UIScrollView>();
            // This is the negated panel-local position of the target, so shifting the panel by it
            // brings the item to the panel's origin. Afterwards the axes the scroll view cannot
            // move along keep their current value.
            Vector3 localTargetPos = -uiPanel.cachedTransform.InverseTransformPoint(go.transform.position);

            // Collapse the movement that's perpendicular to the drag direction
            if (!scrollView.canMoveHorizontally) localTargetPos.x = uiPanel.cachedTransform.localPosition.x;
            if (!scrollView.canMoveVertically) localTargetPos.y = uiPanel.cachedTransform.localPosition.y;

            // Springs the panel toward the target instead of jumping, using strength 6.
            SpringPanel.Begin(uiPanel.cachedGameObject, localTargetPos, 6f);
        }
    }

    #region delegates
    //reset
    void ResetDuplicate()
    {
        CData.duplicate.ResetExpeditionDuplicateStep();
    }

    void OnClickBtnReset(GameObject go)
    {
        // Uses the same remaining-count rule as UpdateOtherInfos but without clamping. Only a
        // positive count opens the confirmation, whose OK callback runs ResetDuplicate; zero or
        // less shows a tip instead.
        int nLastTimes = CConfig.Config.expeditionDuplicateBaseBattleTimes - CData.duplicate.nExpeditionDuplicateResetTimes;
        CFunTimesData funTimes = CData.playerInfo.GetFunTimesByFunOpenID(3003);
        if (funTimes != null)
        {
            nLastTimes = funTimes.lastTimes;
        }
        if (nLastTimes > 0)
        {
            CUIPanelContral.ShowConfirmDialogWithOKCancel(
                CConfig.CString.GetStr("comm_prompt"),
                CConfig.CString.GetStr("expedition_duplicate_reset_confirm"),
                ResetDuplicate);
        }
        else
        {
            CUIPanelContral.ShowTipByKey("expedition_duplicate_no_reset_times");
        }
    }

    //sweep
    void IsExistConfirmPanel()
    {
        // Sweeping always starts from the first stage ID, 660001, and only while the config switch
        // is positive. This runs as the OK callback of the prompt in
        // OnEventResetExpeditionDuplicate.
        if (CConfig.Config.nExpeditionSweepSwitch > 0)
        {
            int curZhenDuplicateId = 660000 + 1;
            CData.duplicate.ExpeditionDuplicateSweep(curZhenDuplicateId);
        }
    }

    #endregion

    #region event

    object OnEventResetExpeditionDuplicate(params object[] objs)
    {
        // After a reset, a nonzero sweep ID means a stage can be swept; the prompt names that
        // stage. The list and labels are refreshed whether or not the prompt appears.
        if (CData.duplicate.nExpeditionSweepDuplicateID != 0)
        {
            CDuplicateTypeUnitConfig duplicateTypeUnitCfg = CConfig.DuplicateType.GetDuplicateTypeByID(CData.duplicate.nExpeditionSweepDuplicateID);
            if (duplicateTypeUnitCfg != null && !string.IsNullOrEmpty(duplicateTypeUnitCfg.strName))
            {
                string strTitle = CConfig.CString.GetStr("comm_prompt");
                string strContent = CConfig.CString.FormatStr("expedition_duplicate_can_sweep", duplicateTypeUnitCfg.strName);
                CUIPanelContral.ShowConfirmDialogOnlyOK(strTitle, strContent, IsExistConfirmPanel);
            }
        }

        UpdateZhenList();
        UpdateOtherInfos();

        return null;
    }

    object OnEventQueryExpeditionDuplicate(params object[] objs)
    {
        UpdateZhenList();
        UpdateOtherInfos();

        return null;
    }

    object OnEventSweepExpeditionDuplicate(params object[] objs)
    {
        // Records the swept stage and re-queries the step. The next UpdateZhenList, run by the
        // query or reset handlers, passes this ID to the items and then clears it.
        m_nLastSweepDuplicateID = EventDispatcher.GetParamValue<int>(0, objs);
        CData.duplicate.QueryExpeditionDuplicateStep();
        return null;
    }

    object OnEventQueryExpeditionOtherPlayerInfo(params object[] objs)
    {
        // Fills the challenge panel only when a message arrived. The loading overlay shown by
        // OnEventShowChallengePanel is hidden in either case.
        Network.stQueryExpeditionOtherPlayerInfo msg = EventDispatcher.GetParamValue<Network.stQueryExpeditionOtherPlayerInfo>(0, objs);
        if (msg != null)
        {
            m_challengePanel.ShowChallengeInfo(msg);
        }
        CUIManager.singleton.HidePanelLoadingPanel();

        return null;
    }

    object OnEventLoadComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == (int)UIPanelID.ID_RedCloudExpedition)
        {
            UpdateUI();
        }
        return null;
    }

    object OnEventShowChallengePanel(params object[] objs)
    {
        // A zero ID is ignored. Otherwise the other-player query is sent, the base challenge view
        // opens, and a loading overlay covers it until OnEventQueryExpeditionOtherPlayerInfo
        // receives the reply.
        int nDuplicateID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nDuplicateID != 0)
        {
            CData.duplicate.QueryExpeditionOtherPlayerInfo(nDuplicateID);
            m_challengePanel.ShowChallengeBase();
            CUIManager.singleton.ShowPanelLoadingPanel();
        }
        return null;
    }

    object OnEventShowExpeditionChestBasePanel(params object[] objs)
    {
        int nDuplicateID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nDuplicateID != 0)
        {
            m_chestPanel.ShowChestBase(nDuplicateID);
        }

        return null;
    }

    object OnEventShowExpeditionChestFullPanel(params object[] objs)
    {
        // The full chest view is layered on a base view filled for the same ID first.
        int nDuplicateID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nDuplicateID != 0)
        {
            m_chestPanel.ShowChestBase(nDuplicateID);
            m_chestPanel.ShowChestFull();
        }

        return null;
    }

    object OnEventDestroyUI(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // When the reward popup closes, the chest panel switches to its full view.
        if (nPanelID == (int)UIPanelID.ID_PopReward)
        {
            m_chestPanel.ShowChestFull();
        }

        return null;
    }

    //acturl lucky draw opt
    object OnEventLuckDrawOpt(params object[] objs)
    {
        // Clears the buffer, then turns each draw into an item-type/count pair through its
        // lucky-draw config. Null entries and IDs without a config are dropped, and the result
        // waits for OnEventAwardCommonPrize.
        Network.stLuckyDrawOpt msg = EventDispatcher.GetParamValue<Network.stLuckyDrawOpt>(0, objs);

        m_lstAwardInfo.Clear();
        foreach (var itemMsg in msg.lstList)
        {
            if (itemMsg == null)
            {
                continue;
            }

            CLuckyDrawUnitConfig itemCfg = CConfig.LuckDraw.GetLuckDrawByID(itemMsg.nLuckDrawID);
            if (itemCfg != null)
            {
                m_lstAwardInfo.Add(new AwardInfo(itemCfg.nItemTypeID, itemMsg.nNum));
            }
        }

        return null;
    }

    object OnEventAwardCommonPrize(params object[] objs)
    {
        // Prize entries are appended after any buffered draws, all are shown in one award panel,
        // and the buffer is cleared. The popup opens even when no prize message came. The step is
        // then re-queried so the map refreshes.
        Network.stAwardCommonPrize msg = EventDispatcher.GetParamValue<Network.stAwardCommonPrize>(0, objs);
        if (msg != null)
        {
            for (int i = 0; i < msg.lstAwardPrize.Count; i++)
            {
                m_lstAwardInfo.Add(new AwardInfo(msg.lstAwardPrize[i].nPrizeType, msg.lstAwardPrize[i].nAmount1));
            }
        }

        //show award box
        CUIPanelContral.ShowAwardPanelByCustom(m_lstAwardInfo);
        m_lstAwardInfo.Clear();

        CData.duplicate.QueryExpeditionDuplicateStep();

        return null;
    }

    object OnUpdateUI(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == (int)UIPanelID.ID_RedCloudExpedition)
        {
            UpdateOtherInfos();
        }
        return null;
    }

    object OnEventExpeditionScoreChange(params object[] objs)
    {
        UpdateOtherInfos();
        return null;
    }

    object OnEventSweep(object[] objs)
    {
        // When the reward popup closes after a single-reward claim (flag set in
        // RedCloudZhenItem.OnClickAward), the ID after the selected one is swept, provided it does
        // not pass the sweep target and sweeping is switched on. Example: selected 660004 with
        // sweep ID 660010 sweeps 660005.
        int destroyuiid = EventDispatcher.GetParamValue<int>(0, objs);
        if(destroyuiid == (int)UIPanelID.ID_PopReward)
        {
            int tempduplicateid = CData.duplicate.nExpeditionSelectedDuplicateid + 1;
            if (CData.duplicate.iSeletedRewardOne && tempduplicateid <= CData.duplicate.nExpeditionSweepDuplicateID
                && CConfig.Config.nExpeditionSweepSwitch > 0)
            {
                CData.duplicate.ExpeditionDuplicateSweep(tempduplicateid);
            }
        }
        return null;
    }

    #endregion
    //help
    void OnClickBtnHelp(GameObject go)
    {
        CUIPanelContral.ShowHelpPanel(3003);
    }

    private void OnClickBtnStore()
    {
        Utils.JumpPanel(7, 5);
    }
}
