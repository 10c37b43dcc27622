/*
 * Shows the player's level, money, strength or proactive points, fight value and VIP level in a
 * top bar, and routes its buttons to purchase, VIP and tip panels. Awake caches the widgets and
 * subscribes to dispatcher events. Show and hide events move the bar on or off screen and record
 * which panel it sits over. Attribute events refresh the labels through UpdateUI, and a shield
 * event blocks button clicks. m_bShieldClick is shared by the button handlers; a show event, a
 * shield-off event or the fallback timer checked in Update clears it.
 */
using UnityEngine;
public class MainHUDMainTopPanel : MonoBehaviour
{
    /// <summary>
    /// Called by the Return button in place of popping the top panel. OnDisable clears it, so it
    /// must be assigned again after each re-enable.
    /// </summary>
    public static VoidDelegateEventHandler delegateEventHandlerTopPanelReturn = null;

    /// <summary>
    /// Seconds a click shield may stay on before Update lifts it without a shield-off event.
    /// </summary>
    const float EXCEPTION_TIME = 5f;

    UIPanel uiPanel;
    UIWidget goContainer;
    GameObject m_goSP = null;
    GameObject m_goMP = null;

    ExButton m_btnVIP;
    GameObject m_flagVIP;

    UILabel m_labelLevel;
    UILabel m_labelPlayerName;
    UILabel m_labelMoney;
    UILabel m_labelEMoney;
    UILabel m_labelSPValue;
    UILabel m_labelMPValue;
    UILabel m_labelPlayerFight;
    UILabel m_labelVIPLevel;

    ExButton m_btnReturn;

    /// <summary>
    /// UI ID of the panel the bar was last shown for, with 0 after a hide. OnHUDMainTopPanelShow
    /// uses it to decide whether to keep the current depth.
    /// </summary>
    int m_nUIPanelIDLast = 0;

    /// <summary>
    /// Set by a Return click made while a UI is loading. A second click then goes through, and each
    /// show event resets it.
    /// </summary>
    bool m_bWaitReturn = false;

    /// <summary>
    /// While true, every button handler returns at once. The tip clicks do not check it.
    /// </summary>
    bool m_bShieldClick = false;

    /// <summary>
    /// Fallback timer started whenever the shield turns on.
    /// </summary>
    CTimer m_timerException = new CTimer();
    void Awake()
    {
        uiPanel = gameObject.GetComponent<UIPanel>();
        goContainer = transform.FindChild("Container").GetComponent<UIWidget>();

        m_goSP = goContainer.transform.FindChild("SP").gameObject;
        m_goMP = goContainer.transform.FindChild("MP").gameObject;
        m_labelLevel = goContainer.transform.FindChild("bgLine/Lev").GetComponent<UILabel>();
        m_labelPlayerName = goContainer.transform.FindChild("bgLine/PlayerName").GetComponent<UILabel>();
        m_labelPlayerFight = goContainer.transform.FindChild("bgLine/FightValue").GetComponent<UILabel>();

        m_labelSPValue = goContainer.transform.FindChild("SP/Value").GetComponent<UILabel>();
        m_labelMPValue = goContainer.transform.FindChild("MP/Value").GetComponent<UILabel>();

        m_labelMoney = goContainer.transform.FindChild("Money/Value").GetComponent<UILabel>();
        m_labelEMoney = goContainer.transform.FindChild("EMoney/Value").GetComponent<UILabel>();

        ExButton btnAddSP = goContainer.transform.FindChild("SP/BtnAdd").GetComponent<ExButton>();
        btnAddSP.onClick.Add(new EventDelegate(this.OnBtnSPAddClick));

        ExButton btnAddMP = goContainer.transform.FindChild("MP/BtnAdd").GetComponent<ExButton>();
        btnAddMP.onClick.Add(new EventDelegate(this.OnBtnMPAddClick));

        ExButton btnAdd = goContainer.transform.FindChild("Money/BtnAdd").GetComponent<ExButton>();
        btnAdd.onClick.Add(new EventDelegate(this.OnBtnMoneyAddClick));

        ExButton eBtnAdd = goContainer.transform.FindChild("EMoney/BtnAdd").GetComponent<ExButton>();
        eBtnAdd.onClick.Add(new EventDelegate(this.OnBtnEMoneyAddClick));

        m_btnReturn = goContainer.transform.FindChild("btnReturn").GetComponent<ExButton>();
        m_btnReturn.onClick.Add(new EventDelegate(this.OnBtnReturnClick));

        m_btnVIP = goContainer.transform.FindChild("Buttons/btnVIP").GetComponent<ExButton>();
        m_btnVIP.gameObject.SetActive(!CConfig.Config.isLockedVIP);
        m_btnVIP.onClick.Add(new EventDelegate(this.OnBtnVIPClick));

        m_labelVIPLevel = m_btnVIP.transform.FindChild("value").GetComponent<UILabel>();
        m_flagVIP = goContainer.transform.FindChild("Buttons/btnVIP/flag").gameObject;
        // Starts hidden. CheckVipFlag shows it when IsHasVIPReward or CanBuyGift is true.
        m_flagVIP.SetActive(false);

        GameObject goMoney = goContainer.transform.FindChild("Tips/tipMoney").gameObject;
        UIEventListener.Get(goMoney).onClick = OnMoneyTipClick;

        GameObject goEMoney = goContainer.transform.FindChild("Tips/tipEMoney").gameObject;
        UIEventListener.Get(goEMoney).onClick = OnEMoneyTipClick;

        GameObject goStrength = goContainer.transform.FindChild("Tips/tipStrength").gameObject;
        UIEventListener.Get(goStrength).onClick = OnStrengthTipClick;

        EventDispatcher.GameWorld.Regist("strGetRoleForce", OnUpdateRoleForceEvent);
        EventDispatcher.GameWorld.Regist("strShowMainHUDMainTopPanel", OnHUDMainTopPanelShow);
        EventDispatcher.GameWorld.Regist("strHideMainHUDMainTopPanel", OnHUDMainTopPanelHide);
        EventDispatcher.GameWorld.Regist("strChangeMainHUDMainTopPanelState", OnHUDMainTopPanelChangeState);
        EventDispatcher.GameWorld.Regist("playerInfoAttribChange", OnUpdateBaseDataEvent);
        EventDispatcher.GameWorld.Regist("MainHUDMainTopPanelShieldClick", OnShieldClick);

        // CheckVipFlag ignores its arguments, so one handler serves all three events.
        EventDispatcher.GameWorld.Regist("actDealGetVipLevRewardReturn", CheckVipFlag);
        EventDispatcher.GameWorld.Regist("BuyShopItem", CheckVipFlag);
        EventDispatcher.GameWorld.Regist("QueryUserBuyItemSuccess", CheckVipFlag);

        m_bShieldClick = false;
    }
	
	// Update is called once per frame
	void Update () {
        // Lifts a shield that stayed on for EXCEPTION_TIME seconds, then clears the timer so the
        // reset is not repeated.
        if (m_timerException.TimeOver())
        {
            m_bShieldClick = false;
            m_timerException.Clear();
        }
	}

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strGetRoleForce", OnUpdateRoleForceEvent);
        EventDispatcher.GameWorld.UnRegist("strShowMainHUDMainTopPanel", OnHUDMainTopPanelShow);
        EventDispatcher.GameWorld.UnRegist("strHideMainHUDMainTopPanel", OnHUDMainTopPanelHide);
        EventDispatcher.GameWorld.UnRegist("strChangeMainHUDMainTopPanelState", OnHUDMainTopPanelChangeState);
        EventDispatcher.GameWorld.UnRegist("playerInfoAttribChange", OnUpdateBaseDataEvent);
        EventDispatcher.GameWorld.UnRegist("MainHUDMainTopPanelShieldClick", OnShieldClick);

        EventDispatcher.GameWorld.UnRegist("actDealGetVipLevRewardReturn", CheckVipFlag);
        EventDispatcher.GameWorld.UnRegist("BuyShopItem", CheckVipFlag);
        EventDispatcher.GameWorld.UnRegist("QueryUserBuyItemSuccess", CheckVipFlag); 
    }

    void OnEnable()
    {
        // Keeps the Return button's current visibility and refreshes the labels, catching up on
        // attribute events skipped while inactive.
        UpdateUI(m_btnReturn.gameObject.activeSelf);
    }

    void OnDisable()
    {
        delegateEventHandlerTopPanelReturn = null;
    }

    object OnLoadUICompleteEvent(params object[] objs)
    {
        int nID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nID == CUIIDDefine.UI_MAIN_HUD_MAIN_TOP_PANEL_ID)
        {
            UpdateUI(false);
        }
        return null;
    }

    object OnHUDMainTopPanelShow(params object[] objs)
    {
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        int nDepth = EventDispatcher.GetParamValue<int>(1, objs);
        bool bShowReturnButton = EventDispatcher.GetParamValue<bool>(2, objs);
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        bool bGoBack = false;
        // Worked case: the bar was shown at depth 50 for panel A, and panel B now asks for depth
        // 30 while A is still visible. bGoBack is then true and the depth stays 50. If A is
        // closed, or the last ID is 0, the depth becomes 30.
        if (m_nUIPanelIDLast != 0 && uiPanel.depth > nDepth && CUIManager.singleton.IsUIPanelVisiableByID(m_nUIPanelIDLast))
        {
            bGoBack = true;
        }

        // A new show request drops any pending Return click and any active shield.
        m_bWaitReturn = false;
        m_bShieldClick = false;

        m_nUIPanelIDLast = nUIPanelID;
        if (!bGoBack)
        {
            uiPanel.depth = nDepth;
        }
        // The bar is moved back on screen rather than re-activated, because the hide handler parks
        // it at POS_PANEL_DISABLE_LOAD. Anchors are recomputed after each move.
        gameObject.transform.localPosition = Vector3.zero;
        CUIManager.singleton.UpdateAnchors(gameObject);

        UpdateUI(bShowReturnButton);

        return null;
    }

    object OnHUDMainTopPanelHide(params object[] objs)
    {
        // With the ID cleared, the next show request always takes its requested depth.
        m_nUIPanelIDLast = 0;

        gameObject.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        CUIManager.singleton.UpdateAnchors(gameObject);
        return null;
    }

    object OnHUDMainTopPanelChangeState(params object[] objs)
    {
        int nHUDModelType = EventDispatcher.GetParamValue<int>(0, objs);
        UpdateHUDModel(nHUDModelType);

        return null;
    }

    object OnUpdateBaseDataEvent(params object[] objs)
    {
        // Skipped while inactive; OnEnable refreshes everything when the bar returns.
        if (gameObject.activeInHierarchy)
        {
            UpdateUI(m_btnReturn.gameObject.activeSelf);
        }

        return null;
    }

    void UpdateUI(bool bShowReturn)
    {
        // While either duplicate panel is visible the SP group is forced on. Otherwise the scene's
        // HUD model type decides.
        bool bShowSPPanel = CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_DUPLICATE_PANEL_ID);
        bool bShowDuplicateInfoPanel = CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_DUPLICATE_INFO_PANEL_ID);
        if (bShowSPPanel || bShowDuplicateInfoPanel)
        {
            m_goSP.SetActive(true);
            m_goMP.SetActive(false);
        }
        else
        {
            UpdateHUDModel();
        }

        CheckVipFlag();

        m_labelPlayerName.text = string.Empty;
        m_labelLevel.text = CConfig.CString.FormatStr("comm_level_ex_cn", CData.playerInfo.nLev.ToString());
        m_labelMoney.text = Utils.NumberToString(CData.playerInfo.nMoney);
        m_labelEMoney.text = Utils.NumberToString(CData.playerInfo.nEMoney);
        m_labelVIPLevel.text = CData.playerInfo.nVip.ToString();
        m_labelPlayerFight.text = CData.role.saveTotalForce.ToString();
        float nSP = CData.playerInfo.nStrength * 1f;
        float nSPLimit = CConfig.Config.strengthBaseLimit * 1f;
        // Printed as current/limit, e.g. strength 45 and limit 120 give 45/120, since whole-number
        // floats print without decimals.
        m_labelSPValue.text = (nSP) + "/" + nSPLimit;
        float nMP = CData.playerInfo.nProactivePoint * 1f;
        float nMPLimit = CConfig.Config.proactiveBaseLimit * 1f;
        m_labelMPValue.text = (nMP) + "/" + nMPLimit;
        m_btnReturn.gameObject.SetActive(bShowReturn);

        // Raised at the end of every refresh so listeners can follow the bar's new values.
        EventDispatcher.GameWorld.DispatchEvent("strSyncMainHUDMainTopPanel");
    }

    void UpdateHUDModel()
    {
        UpdateHUDModel((int)CSceneManager.singleton.GetHUDModelType());
    }

    void UpdateHUDModel(int nHUDModelType)
    {
        // Every type other than Strength shows the MP group.
        if (nHUDModelType == (int)CSceneManager.EHUDModelType.Strength)
        {
            m_goSP.SetActive(true);
            m_goMP.SetActive(false);
        }
        else
        {
            m_goSP.SetActive(false);
            m_goMP.SetActive(true);
        }
    }

    void  OnBtnSPAddClick()
    {
        if (m_bShieldClick)
        {
            return;
        }

        CUIPanelContral.ShowStrengthBuyPanel();
    }

    void OnBtnMPAddClick()
    {
        if (m_bShieldClick)
        {
            return;
        }

        CUIPanelContral.ShowProactiveBuyPanel();
    }

    void OnBtnEPAddClick()
    {
        if (m_bShieldClick)
        {
            return;
        }

        CUIPanelContral.ShowProactiveBuyPanel();
    }

    void OnBtnMoneyAddClick ()
    {
        if (m_bShieldClick)
        {
            return;
        }

        CUIPanelContral.ShowMoneyBuyPanel();
    }

    void OnBtnEMoneyAddClick()
    {
        if (m_bShieldClick)
        {
            return;
        }

        CUIPanelContral.ShowPayPanel();
    }

    void OnBtnVIPClick()
    {
        if (m_bShieldClick)
        {
            return;
        }

        CUIPanelContral.ShowVIPPanel(0);
    }
    void OnBtnReturnClick()
    {
        if (m_bShieldClick)
        {
            return;
        }

        // The first click during a UI load is only recorded. A repeat click proceeds even if
        // loading continues.
        if (!m_bWaitReturn && CUIManager.singleton.IsLoadingUI())
        {
            m_bWaitReturn = true;
            return;
        }

        if (delegateEventHandlerTopPanelReturn != null)
        {
            delegateEventHandlerTopPanelReturn();
        }
        else
        {
            delegateEventHandlerTopPanelReturn = null;
            CUIManager.singleton.PopTopUIPanel();
        }
    }

    object OnUpdateRoleForceEvent(params object[] objs)
    {
        if (gameObject.activeInHierarchy)
        {
            m_labelPlayerFight.text = CData.role.saveTotalForce.ToString();
        }

        return null;
    }

    object OnShieldClick(params object[] objs)
    {
        // Turning the shield on starts the fallback timer, and turning it off cancels that timer.
        m_bShieldClick = EventDispatcher.GetParamValue<bool>(0, objs);
        if(m_bShieldClick)
        {
            m_timerException.Startup(EXCEPTION_TIME);
        }
        else
        {
            m_timerException.Clear();
        }
        return null;
    }

    void OnMoneyTipClick(GameObject go)
    {
        // Tips open at the clicked widget's local position, shifted by DEFAULT_TOP_TOP_DIFF.
        Vector3 pos = go.transform.localPosition + CommonDefine.DEFAULT_TOP_TOP_DIFF;
        CUIPanelContral.ShowSimpleTipPanel((int)CommonDefine.ESimpleTipType.Money1, pos);
    }

    void OnEMoneyTipClick(GameObject go)
    {
        Vector3 pos = go.transform.localPosition + CommonDefine.DEFAULT_TOP_TOP_DIFF;
        CUIPanelContral.ShowSimpleTipPanel((int)CommonDefine.ESimpleTipType.Money2, pos);
    }

    void OnStrengthTipClick(GameObject go)
    {
        Vector3 pos = go.transform.localPosition + CommonDefine.DEFAULT_TOP_TOP_DIFF;
        // The tip follows whichever resource group is showing: the Strength tip with the SP group,
        // otherwise the Proactive tip.
        if (m_goSP.gameObject.activeSelf)
        {
            CUIPanelContral.ShowSimpleTipPanel((int)CommonDefine.ESimpleTipType.Strength, pos);
        }
        else
        {
            CUIPanelContral.ShowSimpleTipPanel((int)CommonDefine.ESimpleTipType.Proactive, pos);
        }
    }

    /// <summary>
    /// Also called with no arguments from UpdateUI; the flag shows if either check is true.
    /// </summary>
    object CheckVipFlag(params object[] objs)
    {
        bool bShow = CData.playerInfo.IsHasVIPReward() || CData.playerInfo.CanBuyGift();
        m_flagVIP.SetActive(bShow);
        return null;
    }
}
