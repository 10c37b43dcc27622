/*
 * Hosts three treasure sub-pages (upgrade star, forging and wash) behind a row of tab buttons, and
 * shows one at a time by moving the others off to the side rather than deactivating them. Start
 * picks the first tab from CGlobalData.nowSelectTreasureAction; each tab handler sets
 * m_nowSelectPageIndex and calls UpdateDisplay. Global events registered in Awake and removed in
 * OnDestroy drive the refreshes: load completion, star upgrade and breach successes, wash
 * responses and wash confirmations. Closing goes through the background mask, which stays inert
 * until 0.3 seconds after the load-complete event and asks for confirmation first when the
 * selected item has unconfirmed wash results.
 */
using UnityEngine;

public class TreasureItemInfoPanel : MonoBehaviour
{
    /// <summary>
    /// Page indices stored in m_nowSelectPageIndex. Its initial value 0 matches none of them, so
    /// the first tab handler to run always passes its "already selected" check and refreshes.
    /// </summary>
    private const int PAGE_INDEX_UPGRADE_STAR = 1;
    private const int PAGE_INDEX_WASH = 2;
    private const int PAGE_INDEX_FORGING = 3;

    private GameObject m_goMask = null;
    private UITexture m_sprBackground = null;

    private TreasureItemInfoSubUpgradeStarPage m_subUpgradeStarPage = null;
    private TreasureItemInfoSubForgingPage m_subForgingPage = null;
    private TreasureItemInfoSubWashPage m_subWashPage = null;
    private TreasureItemInfoSubWashReponsePanel m_subWashReponsePanel = null;
    private TreasureItemInfoSubWashLevelTipPanel m_subWashLevelTipPanel = null;

    private ExButton m_btnUpgradeStar = null;
    private ExButton m_btnForging = null;
    private ExButton m_btnWash = null;

    private GameObject m_goUpgradeStarFlag = null;		//强化按钮上的提示
    private GameObject m_goForgingFlag = null;			//打造按钮上的提示
    private GameObject m_goWashFlag = null;				//洗练按钮上的提示

    /// <summary>
    /// Off-screen local position for unselected sub-pages, set in CreateUI to twice the background
    /// width on x; for example, a 640-wide background gives (1280, 0, 0).
    /// </summary>
    private Vector3 m_posHidden = Vector3.zero;

    private GameObject m_goEffectUpgradeStar = null;
    private GameObject m_goEffectBreach = null;         //突破成功的特效

    private int m_nowSelectPageIndex = 0;
    /// <summary>
    /// False until OnDisplayDefaultDone runs; while false, clicks on the mask are ignored, so the
    /// panel cannot be closed straight after it loads.
    /// </summary>
    private bool m_bAllowClickMask = false;

    private long m_saveItemID = 0;		//上次界面打开的itemID
    private int m_saveWashLevel = 0;	//以前洗练到了什么等级

    private void Awake()
    {
        // CreateUI runs here and again in Start and UpdateUI; each lookup is guarded by a null
        // check, so repeat calls only fill references that are still missing.
        CreateUI();

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("strUpgradeTreasureStarSuccess", OnUpgradeStarSuccess);
        EventDispatcher.GameWorld.Regist("strItemBreachSuccess", OnItemBreachSuccessEvent);

        EventDispatcher.GameWorld.Regist("actTypeTreasureWashRefineReponse", OnGetWashReponseEvent);
        EventDispatcher.GameWorld.Regist("actTypeTreasureWashConfirm", OnConfirmWashEvent);
        EventDispatcher.GameWorld.Regist("strShowTreasureWashLevelTip", OnShowWashLevelTipPanelEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("strUpgradeTreasureStarSuccess", OnUpgradeStarSuccess);
        EventDispatcher.GameWorld.UnRegist("strItemBreachSuccess", OnItemBreachSuccessEvent);

        EventDispatcher.GameWorld.UnRegist("actTypeTreasureWashRefineReponse", OnGetWashReponseEvent);
        EventDispatcher.GameWorld.UnRegist("actTypeTreasureWashConfirm", OnConfirmWashEvent);
        EventDispatcher.GameWorld.UnRegist("strShowTreasureWashLevelTip", OnShowWashLevelTipPanelEvent);
    }

    void Start()
    {
        CreateUI();

        // Maps the action that opened the panel to a first tab: the forging action opens the
        // upgrade star page, the level-up action opens the forging page, wash opens wash, and any
        // other value falls back to upgrade star. The upgrade star and wash handlers show a
        // function-locked tip instead when their function is not open, leaving no page selected
        // and all pages hidden.
        if (CGlobalData.nowSelectTreasureAction == TreasureActionType.TREASURE_ACTION_FORGING)
        {
            OnBtnUpgradeStarClick();		//从打造进来时，直接显示强化
        }
        else if (CGlobalData.nowSelectTreasureAction == TreasureActionType.TREASURE_ACTION_LEVELUP)
        {
            OnBtnForgingClick();            //从升级进来
        }
        else if (CGlobalData.nowSelectTreasureAction == TreasureActionType.TREASURE_ACTION_WASH)
        {
            OnBtnWashClick();				//洗练界面
        }
        else
        {
            OnBtnUpgradeStarClick();
        }
    }

    private void CreateUI()
    {
        if (m_goMask == null)
        {
            m_goMask = transform.FindChild("MaskPanel/sprMask").gameObject;
            UIEventListener.Get(m_goMask).onClick = OnHiddenPanelEvent;
        }

        if (m_sprBackground == null)
        {
            m_sprBackground = transform.FindChild("MaskPanel/sprBackground").GetComponent<UITexture>();
            // Computed once, when the background is first found, so the hidden offset does not
            // follow later changes to the background's width.
            m_posHidden = new Vector3(m_sprBackground.width * 2, 0, 0);
        }

        if (m_subUpgradeStarPage == null)
        {
            m_subUpgradeStarPage = transform.FindChild("InfoObject/UpgradeStarPanel").GetComponent<TreasureItemInfoSubUpgradeStarPage>();
            // Each sub-page starts parked at m_posHidden; UpdateDisplay later moves the selected
            // one to the origin.
            m_subUpgradeStarPage.transform.localPosition = m_posHidden;
        }

        if (m_subForgingPage == null)
        {
            m_subForgingPage = transform.FindChild("InfoObject/ForgingPanel").GetComponent<TreasureItemInfoSubForgingPage>();
            m_subForgingPage.transform.localPosition = m_posHidden;
        }

        if (m_subWashPage == null)
        {
            m_subWashPage = transform.FindChild("InfoObject/WashPanel").GetComponent<TreasureItemInfoSubWashPage>();
            m_subWashPage.transform.localPosition = m_posHidden;
        }

        if (m_subWashReponsePanel == null)
        {
            m_subWashReponsePanel = transform.FindChild("TreasureWashReponsePanel").GetComponent<TreasureItemInfoSubWashReponsePanel>();
            // The wash result and wash level tip panels are deactivated rather than moved; the
            // wash event handlers bring them up through their Show methods.
            m_subWashReponsePanel.gameObject.SetActive(false);
        }

        if (m_subWashLevelTipPanel == null)
        {
            m_subWashLevelTipPanel = transform.FindChild("TreasureWashLevelTipPanel").GetComponent<TreasureItemInfoSubWashLevelTipPanel>();
            m_subWashLevelTipPanel.gameObject.SetActive(false);
        }

        if (m_btnForging == null)
        {
            m_btnForging = transform.FindChild("InfoObject/Buttons/BtnForging").GetComponent<ExButton>();
            m_btnForging.onClick.Add(new EventDelegate(OnBtnForgingClick));
            // The forging tab button starts inactive, but Start can still open the forging page
            // through OnBtnForgingClick.
            m_btnForging.gameObject.SetActive(false);
        }

        if (m_btnUpgradeStar == null)
        {
            m_btnUpgradeStar = transform.FindChild("InfoObject/Buttons/BtnUpgradeStar").GetComponent<ExButton>();
            m_btnUpgradeStar.onClick.Add(new EventDelegate(OnBtnUpgradeStarClick));
        }

        if (m_btnWash == null)
        {
            m_btnWash = transform.FindChild("InfoObject/Buttons/BtnWash").GetComponent<ExButton>();
            m_btnWash.onClick.Add(new EventDelegate(OnBtnWashClick));
        }

        if (m_goUpgradeStarFlag == null)
        {
            m_goUpgradeStarFlag = transform.FindChild("InfoObject/Buttons/BtnUpgradeStar/flag").gameObject;
            m_goUpgradeStarFlag.SetActive(false);
        }

        if (m_goForgingFlag == null)
        {
            m_goForgingFlag = transform.FindChild("InfoObject/Buttons/BtnForging/flag").gameObject;
            m_goForgingFlag.SetActive(false);
        }

        if (m_goWashFlag == null)
        {
            m_goWashFlag = transform.FindChild("InfoObject/Buttons/BtnWash/flag").gameObject;
            m_goWashFlag.SetActive(false);
        }

        if (m_goEffectUpgradeStar == null)
        {
            m_goEffectUpgradeStar = transform.FindChild("EffectList/UI_XingJiTiSheng").gameObject;
            m_goEffectUpgradeStar.SetActive(false);
        }

        if (m_goEffectBreach == null)
        {
            m_goEffectBreach = transform.FindChild("EffectList/UI_TuPoChengGong").gameObject;
            m_goEffectBreach.SetActive(false);
        }
    }

    private void OnHiddenPanelEvent(GameObject go)
    {
        if (!m_bAllowClickMask)
        {
            return;
        }

        // A pending wash result counts only when it belongs to the currently selected item; in
        // that case closing waits for the confirm dialog, otherwise the panel is popped at once.
        if (CGlobalData.saveTreasureWashData.HasWashInfo() == true && CGlobalData.saveTreasureWashData.nItemID == CGlobalData.nowSelectTreasureItemID)
        {
            string strTitle = CConfig.CString.GetStr("comm_prompt");
            string strConfirm = CConfig.CString.GetStr("tips_item_wash_confirm_desc");
            // The callback passed in discards the item's pending wash info and then closes the
            // panel; null is passed as the second callback.
            CUIPanelContral.ShowConfirmDialogWithOKCancel(strTitle, strConfirm, OnBtnCancelClick, null);
        }
        else
        {
            CUIManager.singleton.PopUIPanel(gameObject);
        }
    }

    private void OnBtnCancelClick()
    {
        CData.item.CancelItemWashInfo(CGlobalData.nowSelectTreasureItemID);
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    private void OnBtnForgingClick()
    {
        // Ignored while the wash page is selected. Unlike the other tab handlers, it has no
        // function-open check and refreshes again even when forging is already selected.
        if (m_nowSelectPageIndex != PAGE_INDEX_WASH)
        {
            m_nowSelectPageIndex = PAGE_INDEX_FORGING;
            UpdateDisplay();
        }
    }

    private void OnBtnUpgradeStarClick()
    {
        if (!CData.playerInfo.IsFunOpen((int)FunOpenType.eTreaseUpgrade))
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)FunOpenType.eTreaseUpgrade);
            return;
        }

        // Re-clicking the current tab does nothing, so UpdateDisplay and its wash query run only
        // on an actual change.
        if (m_nowSelectPageIndex != PAGE_INDEX_UPGRADE_STAR)
        {
            m_nowSelectPageIndex = PAGE_INDEX_UPGRADE_STAR;
            UpdateDisplay();
        }
    }

    private void OnBtnWashClick()
    {
        if (!CData.playerInfo.IsFunOpen((int)FunOpenType.eTreaseWash))
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)FunOpenType.eTreaseWash);
            return;
        }

        if (m_nowSelectPageIndex != PAGE_INDEX_WASH)
        {
            m_nowSelectPageIndex = PAGE_INDEX_WASH;
            UpdateDisplay();

            // Runs the wash response handler directly, so results already stored in
            // CGlobalData.saveTreasureWashData are shown on entering the tab without waiting for a
            // new response event.
            OnGetWashReponseEvent(null);
        }
    }

    private void SelectToggleShow(ExButton btn, bool isSelect)
    {
        // Looks up the button's "Label" and "select" children on every call. The selected state
        // uses a white gradient label and shows the select sprite; the unselected state uses
        // CommonDefine.COL_FONT_PAGE without gradient and hides the sprite.
        UILabel lblText = btn.transform.FindChild("Label").GetComponent<UILabel>();
        if (isSelect == true)
        {
            lblText.applyGradient = true;
            lblText.color = Color.white;
        }
        else
        {
            lblText.applyGradient = false;
            lblText.color = CommonDefine.COL_FONT_PAGE;
        }

        UISprite sprSelect = btn.transform.FindChild("select").GetComponent<UISprite>();
        sprSelect.gameObject.SetActive(isSelect);
    }

    private void UpdateDisplay()
    {
        // Requests wash info for the selected item on every tab change; the sub-page refreshes
        // below run right away without waiting for an answer.
        CData.item.QueryItemWashInfo(CGlobalData.nowSelectTreasureItemID);
        SelectToggleShow(m_btnForging, m_nowSelectPageIndex == PAGE_INDEX_FORGING);
        SelectToggleShow(m_btnWash, m_nowSelectPageIndex == PAGE_INDEX_WASH);
        SelectToggleShow(m_btnUpgradeStar, m_nowSelectPageIndex == PAGE_INDEX_UPGRADE_STAR);

        // Only the selected page is refreshed and moved to the origin, and the other two go back
        // to m_posHidden, so one page is on screen after any selection of index 1 to 3.
        if (m_nowSelectPageIndex == PAGE_INDEX_UPGRADE_STAR)
        {
            m_subUpgradeStarPage.UpdateDisplay();
            m_subUpgradeStarPage.transform.localPosition = Vector3.zero;
        }
        else
        {
            m_subUpgradeStarPage.transform.localPosition = m_posHidden;
        }

        if (m_nowSelectPageIndex == PAGE_INDEX_FORGING)
        {
            m_subForgingPage.UpdateDisplay();
            m_subForgingPage.transform.localPosition = Vector3.zero;
        }
        else
        {
            m_subForgingPage.transform.localPosition = m_posHidden;
        }

        if (m_nowSelectPageIndex == PAGE_INDEX_WASH)
        {
            m_subWashPage.UpdateDisplay();
            m_subWashPage.transform.localPosition = Vector3.zero;
        }
        else
        {
            m_subWashPage.transform.localPosition = m_posHidden;
        }
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        // The event fires for loaded UI resources in general; only this panel's resource id
        // triggers the refresh and the mask delay.
        int nResID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nResID == (int)RES.COMMTREASUREINFOPANEL)
        {
            UpdateUI();
            StartDelayByClose();
        }
        return null;
    }

    private void StartDelayByClose()
    {
        m_bAllowClickMask = false;
        // CancelInvoke drops every pending Invoke on this component, so a repeated load event
        // restarts the 0.3 second wait instead of enabling the mask early.
        CancelInvoke();
        Invoke("OnDisplayDefaultDone", 0.3f);
    }

    private void OnDisplayDefaultDone()
    {
        m_bAllowClickMask = true;
    }

    private object OnQueryItemWashInfoEvent(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    private void UpdateUI()
    {
        CreateUI();

        // Does nothing when the selected item id does not resolve to an item.
        CItemUnitData itemData = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
        if (itemData != null)
        {
            CheckWashLevelUpgrade();

            // Unlike UpdateDisplay, this refreshes all three pages and the wash result panel
            // whatever tab is selected.
            m_subForgingPage.UpdateDisplay();
            m_subUpgradeStarPage.UpdateDisplay();
            m_subWashPage.UpdateDisplay();
            m_subWashReponsePanel.UpdateDisplay();

            m_goUpgradeStarFlag.SetActive(itemData.IsCanUpgradeStar());
            // The wash flag is always switched off here, and the forging flag is left as CreateUI
            // set it.
            m_goWashFlag.SetActive(false);
        }
    }

    //检查一下洗练到的级别是不是有提升了
    private void CheckWashLevelUpgrade()
    {
        CItemUnitData itemData = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
        if (itemData != null)
        {
            // Switching to another item resets the remembered level to 0, which suppresses the tip
            // on the first check for that item. For example, on item A a saved level 2 followed by
            // a config level 3 shows the tip with the item's name and 3, then stores 3; opening
            // item B at level 3 only stores 3.
            if (itemData.nItemID != m_saveItemID)
            {
                m_saveWashLevel = 0;
            }

            m_saveItemID = itemData.nItemID;

            // The wash level comes from the ItemReal config chosen by quality, specific type,
            // refine count and the player's gold heart id, not from a field on the item.
            CItemRealUnitConfig itemRealUnitConfig = CConfig.ItemReal.GetConfigByInfo(itemData.nQuality, itemData.SpecificType,
                itemData.nRefineCnt, CData.playerInfo.GetGoldHeartID());
            if (itemRealUnitConfig != null)
            {
                if (m_saveWashLevel > 0 && itemRealUnitConfig.nWashLevel > m_saveWashLevel)
                {
                    CUIPanelContral.ShowTipByKey("tips_treasure_wash_level_upgrade", new object[]{itemData.GetItemName(true, -1, -1), itemRealUnitConfig.nWashLevel});
                }

                // Stored even when no tip is shown, so each raise is announced once.
                m_saveWashLevel = itemRealUnitConfig.nWashLevel;
            }
        }
    }

    private object OnUpgradeStarSuccess(params object[] objs)
    {
        UpdateUI();

        // Both effects are switched off first, so only the one for this success stays active; the
        // breach handler below does the same.
        HiddenEffect();
        m_goEffectUpgradeStar.gameObject.SetActive(true);
        return null;
    }

    //突破成功事件
    private object OnItemBreachSuccessEvent(params object[] objs)
    {
        UpdateUI();

        HiddenEffect();
        m_goEffectBreach.SetActive(true);
        return null;
    }

    private void HiddenEffect()
    {
        m_goEffectUpgradeStar.SetActive(false);
        m_goEffectBreach.SetActive(false);
    }

    //接收到洗练回应
    private object OnGetWashReponseEvent(params object[] objs)
    {
        //如果结果界面已经显示了，就要刷新一次
        if (m_subWashReponsePanel.gameObject.activeSelf == true)
        {
            m_subWashReponsePanel.UpdateDisplay();
        }
        else
        {
            // With the result panel closed, it is opened only when more than one wash sub-result
            // is stored; one entry or none leaves it closed.
            if (CGlobalData.saveTreasureWashData.subDataList.Count > 1)
            {
                m_subWashReponsePanel.Show();
            }
        }

        // Also reached with null from OnBtnWashClick; objs is never read.
        CheckWashLevelUpgrade();
        m_subWashPage.UpdateDisplay();

        return null;
    }

    private object OnConfirmWashEvent(params object[] objs)
    {
        // Refreshes the result panel before UpdateUI, which refreshes it again along with every
        // page and the star flag.
        m_subWashReponsePanel.UpdateDisplay();
        UpdateUI();
        return null;
    }

    private object OnShowWashLevelTipPanelEvent(params object[] objs)
    {
        m_subWashLevelTipPanel.Show();
        return null;
    }
}
