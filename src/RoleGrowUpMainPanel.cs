/*
 * Runs the role growth screen: four left menu buttons pick one main page on the right, and
 * equipment and treasure slots open info, list and compare overlays behind a click-to-close dialog
 * mask. Panels are shown and hidden by moving their local position rather than by deactivating
 * them, and IsShowPanel counts any x below the hidden x of 500 as visible. All outside input
 * arrives as EventDispatcher.GameWorld events. Awake registers the four UI lifecycle events, and
 * this panel's first LoadUIComplete registers the rest once. Handlers share the selected page,
 * slot and item fields, and several skip refreshes while m_isLockedSync or
 * CGlobalData.isFastEquipAction is set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色成长主界面
/// </summary>
public class RoleGrowUpMainPanel : MonoBehaviour {
	/// <summary>
	/// Page indexes held in m_nowSelectPageIndex. UpdateSelectPanel maps the equip button to
	/// BASE_INFO, the attrib button to UPGRADE_RANK, the star button to UPGRADE_STAR and the talent
	/// button to TALENT. NONE means no page has been picked yet, which lets CheckShowDefaultPage
	/// choose one.
	/// </summary>
	private const int ROLE_PAGE_NONE = 0;
	private const int ROLE_PAGE_BASE_INFO = 1;
	private const int ROLE_PAGE_UPGRADE_STAR = 3;
	private const int ROLE_PAGE_UPGRADE_RANK = 4;
	private const int ROLE_PAGE_EQUIP_OPERATE = 5;
	private const int ROLE_PAGE_TALENT = 6;

	/// <summary>
	/// Parking position for hidden panels. IsShowPanel compares against its x of 500, so a panel
	/// placed at any x below 500 counts as shown, and one at 500 counts as hidden.
	/// </summary>
	private Vector3 posHidden = new Vector3(500f, 0, 0);
	/// <summary>
	/// Position of the treasure list; ShowEquipmentListPage also uses it for the equipment list.
	/// </summary>
	private Vector3 posTreasureList = new Vector3(-395f, -15, 0);
	/// <summary>
	/// Position used by both compare panels, treasure and equipment, when an entry is picked from a
	/// list.
	/// </summary>
	private Vector3 posTreasreInfo = new Vector3(-760f, -35, 0);
	/// <summary>
	/// Position of the equipment and treasure info panels, and of the dialog mask when an equipped
	/// item is selected.
	/// </summary>
	private Vector3 posEquipmentInfo = new Vector3(-415f, -35, 0);
	/// <summary>
	/// Position of the upgrade level panel while OnChangeExpPanelVisibleEvent has it visible.
	/// </summary>
	private Vector3 posUpgradeLev = new Vector3(-500f, 0, 0); 

	/// <summary>
	/// Left menu buttons. CreateUI wires their OnClickEvent delegates. UpdateSelectPanel,
	/// UpdateButtonsLockedFlag and ShowRedFlag set their isSelect, isLocked and isShowFlag states.
	/// </summary>
	private RoleGrowUpSubMenuButton m_btnAttrib;
	private RoleGrowUpSubMenuButton m_btnUpgradeStar;
	private RoleGrowUpSubMenuButton m_btnEquip;
	private RoleGrowUpSubMenuButton m_btnTalent;

	/// <summary>
	/// Effect objects start inactive. They are restarted by switching SetActive off and then on,
	/// and HiddenAllEffect hides them again.
	/// </summary>
	private GameObject m_goEffectUpgradeLevel;
	private GameObject m_goEffectUpgradeStar;
    private GameObject m_goEffectStrengthenSuccess;

	/// <summary>
	/// The dialog mask and the background both close all overlays through OnDialogMaskClick. The
	/// experience mask hides the upgrade level panel through OnExpMaskClick.
	/// </summary>
	private GameObject m_goDialogMask;
	private GameObject m_goBackgroundMask;
	private GameObject m_goExpMask;

	/// <summary>
	/// Header widgets; UpdateSelectPanel refreshes them on every page change.
	/// </summary>
	private RoleGrowUpSubRoleBaseInfo m_subBaseInfo;
	private RoleGrowUpSubLevelAndForceInfo m_subForceInfo;

	/// <summary>
	/// Main pages, one shown at a time according to m_nowSelectPageIndex. The detail page
	/// temporarily replaces them, and the upgrade level page is toggled by its own event.
	/// </summary>
	private RoleGrowUpPageRoleAttribPanel m_subRoleInfoPage;
	private RoleGrowUpPageDetailInfoPanel m_subRoleDetailPage;
	private RoleGrowUpPageTalentPanel m_subRoleTalentPage;
	private RoleGrowUpPageUpgradeLevelPanel m_subRoleUpgradeLevelPage;
    private RoleGrowUpPageUpgradeRankPanel m_subRoleUpgradeRankPage;
	private RoleGrowUpPageUpgradeStarPanel m_subRoleUpgradeStarPage;

	/// <summary>
	/// Overlay panels for a selected slot. CheckExPanelDisplay and OnDialogMaskClick park them at
	/// posHidden.
	/// </summary>
	private RoleGrowUpPageTreasureListPanel m_subTreasureListPage;
	private RoleGrowUpPageEquipmentInfoPanel m_subEquipmentInfoPage;
	private RoleGrowUpPageTreasureInfoPanel m_subTreasureInfoPage;
	private RoleGrowUpPageTreasureComparePanel m_subTreasureCompPage;
	private RoleGrowUpPageEquipmentComparePanel m_subEquipmentCompPage;
	private RoleGrowUpPageEquipmentListPanel m_subEquipmentListPage;

	/// <summary>
	/// Shared selection state. The page index drives UpdateSelectPanel and ResetScreen. The item ID
	/// and slot index record the slot the overlays are showing, with 0 meaning none, and the
	/// list-select handlers read them to fill the compare panels.
	/// </summary>
	private int m_nowSelectPageIndex = ROLE_PAGE_NONE;
	private long m_nowSelectItemID = 0;
	private int m_nowSelectPosIndex = 0;
	/// <summary>
	/// Main page hidden while the detail page is open, kept so the toggle back can restore it. It
	/// is null whenever the detail page is closed.
	/// </summary>
	private GameObject m_goDisplayOld = null;
    /// <summary>
    /// Guards RegisterListener so that repeated LoadUIComplete events do not register the handlers
    /// twice.
    /// </summary>
    private bool m_bRegListener = false;
    /// <summary>
    /// Time of the last red flag check, and whether a recheck has been requested.
    /// UpdateButtonsLockedFlag sets the request, and Update serves it at most once per
    /// CStageDefine.UI_RED_POINT_CHECK_TIME.
    /// </summary>
    private float m_redFlagStarTime = 0.0f;
    private bool m_bRedFlagCheck = false;

    /// <summary>
    /// True while the BoxPanel is open: OnShowUIEvent sets it and OnDestroyUIEvent clears it. While
    /// it is set, the attribute, force and shop sync handlers and UpdatePanelData do nothing.
    /// </summary>
    private bool m_isLockedSync;

	// Use this for initialization
	void Awake()
	{
        // Fills every panel and button field that the handlers registered below dereference.
        CreateUI();
        // The zero test keeps a start time that is already set. Update only runs its check once
        // this value is positive.
        if (m_redFlagStarTime == 0.0f)
        {
            m_redFlagStarTime = Time.time;
        }
        // Only the UI lifecycle events are registered here. The role and item events wait for
        // RegisterListener, which runs when this panel finishes loading.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", new MyEventHandler(OnLoadUICompleteEvent));
		EventDispatcher.GameWorld.Regist("ShowUIToScreen", new MyEventHandler(OnShowUIEvent));
		EventDispatcher.GameWorld.Regist("UpdateUIPanel", new MyEventHandler(OnUpdateUI));
		EventDispatcher.GameWorld.Regist("DestroyUIPanel", new MyEventHandler(OnDestroyUIEvent));
	}

    /// <summary>
    /// Registers the gameplay event handlers once. Several events share a handler. Strengthen,
    /// strengthen-to-top and breach all go to OnEquipStrengthSuccess. Shop purchase and item list
    /// sync both go to OnShopBuySuccess. Normal and fast equip and unequip all go to
    /// OnChangeEquipSuccess.
    /// </summary>
    private void RegisterListener()
    {
        if (m_bRegListener)
        {
            return;
        }
        m_bRegListener = true;
        EventDispatcher.GameWorld.Regist("generalsAttributeSync", new MyEventHandler(OnRoleAttribSyncEvent));
        EventDispatcher.GameWorld.Regist("strGetRoleForce", new MyEventHandler(OnUpdateRoleForceEvent));
        EventDispatcher.GameWorld.Regist("strGetRoleFullAttrib", new MyEventHandler(OnGetRoleFullAttrib));

        EventDispatcher.GameWorld.Regist("strRoleInfoShowPrevRoleInfo", new MyEventHandler(OnShowPrevRoleInfo));
        EventDispatcher.GameWorld.Regist("strRoleInfoShowNextRoleInfo", new MyEventHandler(OnShowNextRoleInfo));
        EventDispatcher.GameWorld.Regist("strRoleInfoChangeDetailPanelVisible", new MyEventHandler(OnChangeDetailPanelVisibleEvent));
        EventDispatcher.GameWorld.Regist("strRoleInfoSelectEquipment", new MyEventHandler(OnSelectEquipmentEvent));
        EventDispatcher.GameWorld.Regist("itemStrengthSuccess", new MyEventHandler(OnEquipStrengthSuccess));
        EventDispatcher.GameWorld.Regist("itemStrengthToTop", new MyEventHandler(OnEquipStrengthSuccess));
        EventDispatcher.GameWorld.Regist("strItemBreachSuccess", new MyEventHandler(OnEquipStrengthSuccess));
        EventDispatcher.GameWorld.Regist("itemUpgradeStarSuccess", new MyEventHandler(OnEquaipUpgradeStarSuccess));
        EventDispatcher.GameWorld.Regist("strUpgradeTreasureStarSuccess", new MyEventHandler(OnTreasureUpgradeStarSuccess));
        EventDispatcher.GameWorld.Regist("actTypeTreasureWashConfirm", new MyEventHandler(OnTreasuerWashSuccessEvent));
        EventDispatcher.GameWorld.Regist("itemDownStarSuccess", new MyEventHandler(OnEquaipDownStarSuccess));
        EventDispatcher.GameWorld.Regist("itemUpgradeQualitySuccess", new MyEventHandler(OnEquaipUpgradeQualitySuccess));
        EventDispatcher.GameWorld.Regist("itemUseSuccess", new MyEventHandler(OnRoleUpgradeLevelSuccess));
        EventDispatcher.GameWorld.Regist("actRoleUpgradeStarSuccess", new MyEventHandler(OnRoleUpgradeStarSuccess));
        EventDispatcher.GameWorld.Regist("actRoleUpgradeRankSuccess", new MyEventHandler(OnRoleUpgradeRankSuccess));
        EventDispatcher.GameWorld.Regist("BuyShopItem", new MyEventHandler(OnShopBuySuccess));
        EventDispatcher.GameWorld.Regist("itemListSync", new MyEventHandler(OnShopBuySuccess));
        
        EventDispatcher.GameWorld.Regist("strChangeTreasureItem", new MyEventHandler(OnChangeTreasureItemEvent));
        EventDispatcher.GameWorld.Regist("strChangeTreasureListSelectItem", new MyEventHandler(OnChangeTreasureListSelectEvent));
        EventDispatcher.GameWorld.Regist("strEquipShowTreasureList", new MyEventHandler(OnShowTreasureListEvent));
        EventDispatcher.GameWorld.Regist("itemEquipSuccess", new MyEventHandler(OnChangeEquipSuccess));
        EventDispatcher.GameWorld.Regist("itemUnEquipSuccess", new MyEventHandler(OnChangeEquipSuccess));

        EventDispatcher.GameWorld.Regist("strTalentUpgradeSuccess", new MyEventHandler(OnTalentUpgradeSuccess));

        EventDispatcher.GameWorld.Regist("playerInfoAttribChange", new MyEventHandler(OnUpdateButtonStateEvent));

        EventDispatcher.GameWorld.Regist("strRoleInfoClearMaskScreen", new MyEventHandler(OnClearMaskScreenEvent));

        EventDispatcher.GameWorld.Regist("strEquipShowEquipmentListPanel", new MyEventHandler(OnShowItemListEvent));
        EventDispatcher.GameWorld.Regist("strEquipChangeEquipmentListSelect", new MyEventHandler(OnChangeItemListSelectEvent));
 
        EventDispatcher.GameWorld.Regist("itemStrengthOneKey", new MyEventHandler(onItemStrengthOneKey));
        EventDispatcher.GameWorld.Regist("roleInfoSetExpPanelVisible", new MyEventHandler(OnChangeExpPanelVisibleEvent));

        EventDispatcher.GameWorld.Regist("strRoleEquipFastEquipSuccess", new MyEventHandler(OnChangeEquipSuccess));
        EventDispatcher.GameWorld.Regist("strRoleEquipFastUnEquipSuccess", new MyEventHandler(OnChangeEquipSuccess));
    }

    /// <summary>
    /// Clears the global fast-equip flag and unregisters every handler, including those from
    /// RegisterListener even if it never ran. Each UnRegist passes a new delegate over the same
    /// handler; .NET delegates built over the same method and target compare equal.
    /// </summary>
    private void OnDestroy()
	{
        CGlobalData.isFastEquipAction = false;
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", new MyEventHandler(OnLoadUICompleteEvent));
		EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", new MyEventHandler(OnShowUIEvent));
		EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", new MyEventHandler(OnUpdateUI));
		EventDispatcher.GameWorld.UnRegist("DestroyUIPanel", new MyEventHandler(OnDestroyUIEvent));
        EventDispatcher.GameWorld.UnRegist("generalsAttributeSync", new MyEventHandler(OnRoleAttribSyncEvent));
        EventDispatcher.GameWorld.UnRegist("strGetRoleForce", new MyEventHandler(OnUpdateRoleForceEvent));
        EventDispatcher.GameWorld.UnRegist("strGetRoleFullAttrib", new MyEventHandler(OnGetRoleFullAttrib));

        EventDispatcher.GameWorld.UnRegist("strRoleInfoShowPrevRoleInfo", new MyEventHandler(OnShowPrevRoleInfo));
        EventDispatcher.GameWorld.UnRegist("strRoleInfoShowNextRoleInfo", new MyEventHandler(OnShowNextRoleInfo));
        EventDispatcher.GameWorld.UnRegist("strRoleInfoChangeDetailPanelVisible", new MyEventHandler(OnChangeDetailPanelVisibleEvent));
        EventDispatcher.GameWorld.UnRegist("strRoleInfoSelectEquipment", new MyEventHandler(OnSelectEquipmentEvent));
        EventDispatcher.GameWorld.UnRegist("itemStrengthSuccess", new MyEventHandler(OnEquipStrengthSuccess));
        EventDispatcher.GameWorld.UnRegist("itemStrengthToTop", new MyEventHandler(OnEquipStrengthSuccess));
        EventDispatcher.GameWorld.UnRegist("strItemBreachSuccess", new MyEventHandler(OnEquipStrengthSuccess));
        EventDispatcher.GameWorld.UnRegist("itemUpgradeStarSuccess", new MyEventHandler(OnEquaipUpgradeStarSuccess));
        EventDispatcher.GameWorld.UnRegist("strUpgradeTreasureStarSuccess", new MyEventHandler(OnTreasureUpgradeStarSuccess));
        EventDispatcher.GameWorld.UnRegist("actTypeTreasureWashConfirm", new MyEventHandler(OnTreasuerWashSuccessEvent));
        EventDispatcher.GameWorld.UnRegist("itemDownStarSuccess", new MyEventHandler(OnEquaipDownStarSuccess));
        EventDispatcher.GameWorld.UnRegist("itemUpgradeQualitySuccess", new MyEventHandler(OnEquaipUpgradeQualitySuccess));
        EventDispatcher.GameWorld.UnRegist("itemUseSuccess", new MyEventHandler(OnRoleUpgradeLevelSuccess));
        EventDispatcher.GameWorld.UnRegist("actRoleUpgradeStarSuccess", new MyEventHandler(OnRoleUpgradeStarSuccess));
        EventDispatcher.GameWorld.UnRegist("actRoleUpgradeRankSuccess", new MyEventHandler(OnRoleUpgradeRankSuccess));
        EventDispatcher.GameWorld.UnRegist("BuyShopItem", new MyEventHandler(OnShopBuySuccess));
        EventDispatcher.GameWorld.UnRegist("itemListSync", new MyEventHandler(OnShopBuySuccess));
        
        EventDispatcher.GameWorld.UnRegist("strChangeTreasureItem", new MyEventHandler(OnChangeTreasureItemEvent));
        EventDispatcher.GameWorld.UnRegist("strChangeTreasureListSelectItem", new MyEventHandler(OnChangeTreasureListSelectEvent));
        EventDispatcher.GameWorld.UnRegist("strEquipShowTreasureList", new MyEventHandler(OnShowTreasureListEvent));
        EventDispatcher.GameWorld.UnRegist("itemEquipSuccess", new MyEventHandler(OnChangeEquipSuccess));
        EventDispatcher.GameWorld.UnRegist("itemUnEquipSuccess", new MyEventHandler(OnChangeEquipSuccess));
        EventDispatcher.GameWorld.UnRegist("strTalentUpgradeSuccess", new MyEventHandler(OnTalentUpgradeSuccess));
        EventDispatcher.GameWorld.UnRegist("playerInfoAttribChange", new MyEventHandler(OnUpdateButtonStateEvent));
        EventDispatcher.GameWorld.UnRegist("strRoleInfoClearMaskScreen", new MyEventHandler(OnClearMaskScreenEvent));
        EventDispatcher.GameWorld.UnRegist("strEquipShowEquipmentListPanel", new MyEventHandler(OnShowItemListEvent));
        EventDispatcher.GameWorld.UnRegist("strEquipChangeEquipmentListSelect", new MyEventHandler(OnChangeItemListSelectEvent));
        EventDispatcher.GameWorld.UnRegist("itemStrengthOneKey", new MyEventHandler(onItemStrengthOneKey));
        EventDispatcher.GameWorld.UnRegist("roleInfoSetExpPanelVisible", new MyEventHandler(OnChangeExpPanelVisibleEvent));
        EventDispatcher.GameWorld.UnRegist("strRoleEquipFastEquipSuccess", new MyEventHandler(OnChangeEquipSuccess));
        EventDispatcher.GameWorld.UnRegist("strRoleEquipFastUnEquipSuccess", new MyEventHandler(OnChangeEquipSuccess));
    }

	void OnEnable()
	{
	}
	/// <summary>
	/// Hiding the panel also dispatches the request to hide the single role avatar that
	/// ShowRoleModel asked for.
	/// </summary>
	void OnDisable()
	{
		EventDispatcher.GameWorld.DispatchEvent ("strHideRoleAvatarSingle");
	}

    void Update()
    {
        // Example, taking a check time of 2: the timer starts at 10. A request made by
        // UpdateButtonsLockedFlag at 10.5 is served once Time.time first passes 12. The timer
        // restarts at that moment whether or not a request was pending.
        if (m_redFlagStarTime > 0.0f && Time.time - m_redFlagStarTime > CStageDefine.UI_RED_POINT_CHECK_TIME)
        {
            m_redFlagStarTime = Time.time;
            if (m_bRedFlagCheck)
            {
                m_bRedFlagCheck = false;
                ShowRedFlag();
            }
        }
    }

	/// <summary>
	/// Finds every child by a fixed hierarchy path under the anchors. A missing path makes
	/// FindChild return null, and the .gameObject or GetComponent access that follows then throws.
	/// </summary>
	private void CreateUI()
	{
        GameObject goAnchorLeft = transform.FindChild("Anchor-Left/GameObject").gameObject;
        GameObject goAnchorRight = transform.FindChild("Anchor-Right/GameObject").gameObject;
        GameObject goAnchorBottom = transform.FindChild("Anchor-Bottom/GameObject").gameObject;
        
		// Left UI
		m_btnAttrib = goAnchorLeft.transform.FindChild("MainMenu/btnAttrib").GetComponent<RoleGrowUpSubMenuButton>();
		// Menu buttons call these handlers on click. The attrib button leads to the upgrade rank
		// page, and the equip button leads to the base info page.
		m_btnAttrib.OnClickEvent = new VoidDelegateEventHandler(OnShowAttribPage);

		m_btnUpgradeStar = goAnchorLeft.transform.FindChild("MainMenu/btnUpgradeStar").GetComponent<RoleGrowUpSubMenuButton>();
		m_btnUpgradeStar.OnClickEvent = new VoidDelegateEventHandler(OnShowUpgradeStarPage);

		m_btnEquip = goAnchorLeft.transform.FindChild("MainMenu/btnEquip").GetComponent<RoleGrowUpSubMenuButton>();
		m_btnEquip.OnClickEvent = new VoidDelegateEventHandler(OnShowRoleEquipPage);

		m_btnTalent = goAnchorLeft.transform.FindChild("MainMenu/btnTalent").GetComponent<RoleGrowUpSubMenuButton>();
		m_btnTalent.OnClickEvent = new VoidDelegateEventHandler(OnShowRoleTelentPage);

		m_goDialogMask = transform.FindChild("Anchor-Center/GameObject/sprZYMask").gameObject;
		// The dialog mask starts hidden. It is activated only when an overlay opens.
		m_goDialogMask.SetActive(false);
		UIEventListener.Get(m_goDialogMask).onClick = OnDialogMaskClick;
        m_goExpMask = transform.FindChild("Anchor-Center/GameObject/sppEXPMask").gameObject;
        m_goExpMask.SetActive(false);
        UIEventListener.Get(m_goExpMask).onClick = OnExpMaskClick;
		m_goBackgroundMask = goAnchorRight.transform.FindChild("sprBackground").gameObject;
        // Clicking the right-hand background closes overlays the same way the dialog mask does.
        UIEventListener.Get(m_goBackgroundMask).onClick = OnDialogMaskClick;

		m_subBaseInfo = goAnchorLeft.transform.FindChild("RoleBaseInfo").GetComponent<RoleGrowUpSubRoleBaseInfo>();
        m_subForceInfo = goAnchorRight.transform.FindChild("RoleForceInfo").GetComponent<RoleGrowUpSubLevelAndForceInfo>();

        m_subRoleInfoPage = goAnchorRight.transform.FindChild("RoleAttribInfoPanel").GetComponent<RoleGrowUpPageRoleAttribPanel>();
        m_subRoleDetailPage = goAnchorRight.transform.FindChild("RoleDetailInfoPanel").GetComponent<RoleGrowUpPageDetailInfoPanel>();
        m_subRoleTalentPage = goAnchorRight.transform.FindChild("RoleTalentPanel").GetComponent<RoleGrowUpPageTalentPanel>();
        m_subRoleUpgradeLevelPage = goAnchorRight.transform.FindChild("RoleUpgradeLevelPanel").GetComponent<RoleGrowUpPageUpgradeLevelPanel>();
        m_subRoleUpgradeRankPage = goAnchorRight.transform.FindChild("RoleUpgradeRankPanel").GetComponent<RoleGrowUpPageUpgradeRankPanel>();
        m_subRoleUpgradeStarPage = goAnchorRight.transform.FindChild("RoleUpgradeStarPanel").GetComponent<RoleGrowUpPageUpgradeStarPanel>();

        m_subTreasureListPage = goAnchorRight.transform.FindChild("SelectTreasureListPanel").GetComponent<RoleGrowUpPageTreasureListPanel>();
        m_subTreasureInfoPage = goAnchorRight.transform.FindChild("SelectTreasureInfoPanel").GetComponent<RoleGrowUpPageTreasureInfoPanel>();
        m_subEquipmentInfoPage = goAnchorRight.transform.FindChild("SelectItemInfoPanel").GetComponent<RoleGrowUpPageEquipmentInfoPanel>();
        m_subTreasureCompPage = goAnchorRight.transform.FindChild("SelectTreasureCompPanel").GetComponent<RoleGrowUpPageTreasureComparePanel>();
        m_subEquipmentCompPage = goAnchorRight.transform.FindChild("SelectEquipCompPanel").GetComponent<RoleGrowUpPageEquipmentComparePanel>();
        m_subEquipmentListPage = goAnchorRight.transform.FindChild("SelectEquipListPanel").GetComponent<RoleGrowUpPageEquipmentListPanel>();

        m_goEffectUpgradeLevel = transform.FindChild("EffectList/UI_DengJiTiSheng").gameObject;
        m_goEffectUpgradeLevel.SetActive(false);
        m_goEffectUpgradeStar = transform.FindChild("EffectList/UI_XingJiTiSheng").gameObject;
        m_goEffectUpgradeStar.SetActive(false);
        m_goEffectStrengthenSuccess = transform.FindChild("EffectList/UI_QiangHuaChengGong").gameObject;
        m_goEffectStrengthenSuccess.SetActive(false);
	}

    /// <summary>
    /// Closes every overlay and forgets the selected slot and item. OnClearMaskScreenEvent and
    /// OnShowItemListEvent also call it with null, which works because the click argument is not
    /// read.
    /// </summary>
    private void OnDialogMaskClick(GameObject go)
	{
        m_nowSelectItemID = 0;
        m_nowSelectPosIndex = 0;

		m_goDialogMask.SetActive(false);

        // Clears the equipment and treasure slot highlights on the attrib page, so no slot stays
        // marked after the overlays close.
        m_subRoleInfoPage.ClearEquipmentSelect();
        m_subRoleInfoPage.ClearTreasureSelect();

		m_subTreasureInfoPage.transform.localPosition = posHidden;
		m_subTreasureListPage.transform.localPosition = posHidden;
		m_subTreasureCompPage.transform.localPosition = posHidden;
		m_subEquipmentInfoPage.transform.localPosition = posHidden;
		m_subEquipmentCompPage.transform.localPosition = posHidden;
		m_subEquipmentListPage.transform.localPosition = posHidden;

        m_subRoleInfoPage.CancelTreasureSelectFlag();
	}

    /// <summary>
    /// Besides hiding the mask, the dispatched event reaches this panel's own
    /// OnChangeExpPanelVisibleEvent, which parks the upgrade level page.
    /// </summary>
    private void OnExpMaskClick(GameObject go)
    {
        m_goExpMask.SetActive(false);
        EventDispatcher.GameWorld.DispatchEvent("roleInfoSetExpPanelVisible", false);
    }

	/// <summary>
	/// Each menu handler follows the same steps: set the page index, clear the equipment selection,
	/// play the menu sound, close the upgrade level panel through the event, and let
	/// UpdateSelectPanel reposition the pages. This one selects the upgrade rank page.
	/// </summary>
	private void OnShowAttribPage()
    {
		m_nowSelectPageIndex = ROLE_PAGE_UPGRADE_RANK;
		m_subRoleInfoPage.ClearEquipmentSelect();
		CSoundManager.singleton.PlayMenuChangeEffect ();
        EventDispatcher.GameWorld.DispatchEvent("roleInfoSetExpPanelVisible", false);
        UpdateSelectPanel();
	}

    private void OnShowUpgradeStarPage()
    {
        // If the function is locked, the function-open tip is shown and the current page stays
        // unchanged.
        if (!CData.playerInfo.IsFunOpen(EFuncitonOpenType.enRole_UpgradeStar))
        {
            CUIPanelContral.ShowFunOpenTipPanel(EFuncitonOpenType.enRole_UpgradeStar);
            return;
        }

		m_nowSelectPageIndex = ROLE_PAGE_UPGRADE_STAR;
		m_subRoleInfoPage.ClearEquipmentSelect();
		CSoundManager.singleton.PlayMenuChangeEffect();
        EventDispatcher.GameWorld.DispatchEvent("roleInfoSetExpPanelVisible", false);
        UpdateSelectPanel();
    }

    private void OnShowRoleEquipPage()
    {
		// The equip button selects the base info page, which holds the attrib page with the
		// equipment slots.
		m_nowSelectPageIndex = ROLE_PAGE_BASE_INFO;
		m_subRoleInfoPage.ClearEquipmentSelect();
		CSoundManager.singleton.PlayMenuChangeEffect ();
        EventDispatcher.GameWorld.DispatchEvent("roleInfoSetExpPanelVisible", false);
        UpdateSelectPanel();
    }

    private void OnShowRoleTelentPage()
    {
        if (!CData.playerInfo.IsFunOpen(EFuncitonOpenType.enRole_Telent))
        {
            CUIPanelContral.ShowFunOpenTipPanel(EFuncitonOpenType.enRole_Telent);
            return;
        }

		m_nowSelectPageIndex = ROLE_PAGE_TALENT;
		m_subRoleInfoPage.ClearEquipmentSelect();
		CSoundManager.singleton.PlayMenuChangeEffect ();
        EventDispatcher.GameWorld.DispatchEvent("roleInfoSetExpPanelVisible", false);
        UpdateSelectPanel();
    }

    /// <summary>
    /// Applies m_nowSelectPageIndex. It refreshes the header widgets and button states and hides
    /// all overlays. If the selected role exists, it parks every main page except the selected one,
    /// then moves that page to the origin and refreshes it. Example: index 6 hides the attrib, rank
    /// and star pages if shown and brings up the talent page.
    /// </summary>
    private void UpdateSelectPanel()
    {
        // Cancels every pending Invoke on this component, including a HiddenAllEffect scheduled by
        // StartHiddenEffectDelay.
        CancelInvoke();
		m_subBaseInfo.UpdateDisplay ();
        m_subForceInfo.UpdateDisplay();
        m_btnEquip.isSelect = m_nowSelectPageIndex == ROLE_PAGE_BASE_INFO;
        m_btnUpgradeStar.isSelect = m_nowSelectPageIndex == ROLE_PAGE_UPGRADE_STAR;
        m_btnAttrib.isSelect = m_nowSelectPageIndex == ROLE_PAGE_UPGRADE_RANK;
        m_btnTalent.isSelect = m_nowSelectPageIndex == ROLE_PAGE_TALENT;
        UpdateButtonsLockedFlag();
        // Passing null leaves no overlay open.
        CheckExPanelDisplay(null);

        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        // If the selected ID has no role data, only the header and button states are refreshed,
        // and the page positions stay as they were.
        if (roleData != null)
        {
            m_subForceInfo.SetDisplay(true);
            // The detail page always closes when the page changes.
            if (IsShowPanel<RoleGrowUpPageDetailInfoPanel>(m_subRoleDetailPage))
            {
                m_subRoleDetailPage.transform.localPosition = posHidden;
            }

			if (m_subRoleInfoPage.gameObject.activeSelf && m_nowSelectPageIndex != ROLE_PAGE_BASE_INFO)
			{
				m_subRoleInfoPage.transform.localPosition = posHidden;
			}
            if (m_nowSelectPageIndex == ROLE_PAGE_BASE_INFO)
            {
				m_subRoleInfoPage.transform.localPosition = Vector3.zero;
				m_subRoleInfoPage.UpdateDisplay();
			}

			if (m_subRoleTalentPage.gameObject.activeSelf && m_nowSelectPageIndex != ROLE_PAGE_TALENT)
			{
				m_subRoleTalentPage.transform.localPosition = posHidden;
			}
            if (m_nowSelectPageIndex == ROLE_PAGE_TALENT)
            {
                // A talent page that is already visible is refreshed with false; a page that is
                // only now being shown is refreshed with true.
                if (IsShowPanel<RoleGrowUpPageTalentPanel>(m_subRoleTalentPage))
                {
                    m_subRoleTalentPage.UpdateDisplay(false);
                }
                else
                {
                    m_subRoleTalentPage.transform.localPosition = Vector3.zero;
                    m_subRoleTalentPage.UpdateDisplay(true);
                }
			}

            if (m_subRoleUpgradeRankPage.gameObject.activeSelf && m_nowSelectPageIndex != ROLE_PAGE_UPGRADE_RANK)
            {
                m_subRoleUpgradeRankPage.transform.localPosition = posHidden;
            }
			if (m_nowSelectPageIndex == ROLE_PAGE_UPGRADE_RANK)
            {
                m_subRoleUpgradeRankPage.transform.localPosition = Vector3.zero;
                m_subRoleUpgradeRankPage.UpdateDisplay();
			}

			if (m_subRoleUpgradeStarPage.gameObject.activeSelf && m_nowSelectPageIndex != ROLE_PAGE_UPGRADE_STAR)
			{
				m_subRoleUpgradeStarPage.transform.localPosition = posHidden;
			}
            if (m_nowSelectPageIndex == ROLE_PAGE_UPGRADE_STAR)
            {
                m_subRoleUpgradeStarPage.transform.localPosition = Vector3.zero;
                m_subRoleUpgradeStarPage.UpdateDisplay(false);
			}
            // The upgrade level page does not depend on the page index. It is refreshed only if it
            // is already open.
            if (IsShowPanel<RoleGrowUpPageUpgradeLevelPanel>(m_subRoleUpgradeLevelPage))
            {
                m_subRoleUpgradeLevelPage.UpdateDisplay(false);
            }
        }
    }

    /// <summary>
    /// Parks every overlay that is currently shown, except the one whose GameObject is passed in,
    /// so the overlay about to be reused keeps its position. Passing null parks them all.
    /// </summary>
    private void CheckExPanelDisplay(GameObject goNothing)
    {
        if (goNothing != m_subEquipmentInfoPage.gameObject && IsShowPanel<RoleGrowUpPageEquipmentInfoPanel>(m_subEquipmentInfoPage))
        {
            m_subEquipmentInfoPage.transform.localPosition = posHidden;
        }
        if (goNothing != m_subTreasureInfoPage.gameObject && IsShowPanel<RoleGrowUpPageTreasureInfoPanel>(m_subTreasureInfoPage))
        {
            m_subTreasureInfoPage.transform.localPosition = posHidden;
        }
        if (goNothing != m_subEquipmentCompPage.gameObject && IsShowPanel<RoleGrowUpPageEquipmentComparePanel>(m_subEquipmentCompPage))
        {
            m_subEquipmentCompPage.transform.localPosition = posHidden;
        }
        if (goNothing != m_subTreasureCompPage.gameObject && IsShowPanel<RoleGrowUpPageTreasureComparePanel>(m_subTreasureCompPage))
        {
            m_subTreasureCompPage.transform.localPosition = posHidden;
        }
        if (goNothing != m_subTreasureListPage.gameObject && IsShowPanel<RoleGrowUpPageTreasureListPanel>(m_subTreasureListPage))
        {
            m_subTreasureListPage.transform.localPosition = posHidden;
        }
        if (goNothing != m_subEquipmentListPage.gameObject && IsShowPanel<RoleGrowUpPageEquipmentListPanel>(m_subEquipmentListPage))
        {
            m_subEquipmentListPage.transform.localPosition = posHidden;
        }
    }

    // ==================================================
    // UI界面显示事件
    // ==================================================
    object OnLoadUICompleteEvent(params object[] objs)
    {
        // The first parameter is the panel ID. Only this panel's own load completion starts it.
        int uiID = EventDispatcher.GetParamValue<int>(0, objs);
        if (uiID == (int)EUIPanelIndex.RoleGrowUpPanel)
        {
            // Clearing the fast-equip flag first lets UpdateUI below do its refresh instead of
            // returning early.
            CGlobalData.isFastEquipAction = false;
            RegisterListener();
            UpdateUI();
        }
        return null;
    }

    /// <summary>
    /// Reacts to other panels being shown. The TestPanel closes this panel. This panel's own show
    /// picks a default page and shows the role model. The BoxPanel freezes sync refreshes until
    /// that panel is destroyed. The RoleExtendPanel refreshes the base info.
    /// </summary>
    object OnShowUIEvent(params object[] objs)
    {
        int uiID = EventDispatcher.GetParamValue<int>(0, objs);
        switch (uiID)
        {
            case (int)EUIPanelIndex.TestPanel:		// 打开四格扩展界面时，关闭角色养成界面。
                if (gameObject.activeSelf)
                {
                    // Effects are hidden before deactivation, so none is still active when the
                    // panel is shown again.
                    HiddenAllEffect();
                    gameObject.SetActive(false);
                }
                break;
            case (int)EUIPanelIndex.RoleGrowUpPanel:
                CheckShowDefaultPage(uiID);
                ShowRoleModel();
                break;
            case (int)EUIPanelIndex.BoxPanel:
                m_isLockedSync = true;
                break;
            case (int)EUIPanelIndex.RoleExtendPanel:
                m_subBaseInfo.UpdateDisplay();
                break;
        }
        return null;
    }

    /// <summary>
    /// Also reacts to ItemGetPanel updates. CheckShowDefaultPage ignores that ID, so for it only
    /// the role model is requested again.
    /// </summary>
    object OnUpdateUI(params object[] objs)
    {
        int uiID = EventDispatcher.GetParamValue<int>(0, objs);
        if (uiID != (int)EUIPanelIndex.RoleGrowUpPanel && uiID != (int)EUIPanelIndex.ItemGetPanel)
        {
            return null;
        }
        CheckShowDefaultPage(uiID);
        ShowRoleModel();
        return null;
    }

    /// <summary>
    /// Picks the upgrade rank page only when no page has been chosen yet, so reopening the panel
    /// keeps the page the player last used.
    /// </summary>
    private void CheckShowDefaultPage(int nUIID)
    {
        if (nUIID == (int)EUIPanelIndex.RoleGrowUpPanel && m_nowSelectPageIndex == ROLE_PAGE_NONE)
        {
            m_nowSelectPageIndex = ROLE_PAGE_UPGRADE_RANK;
            UpdateSelectPanel();
        }
    }

    /// <summary>
    /// Closing either item generation panel queries force and full attributes again. Closing the
    /// BoxPanel lifts the sync lock and runs one catch-up UpdatePanelData, because sync events that
    /// arrived during the lock were ignored.
    /// </summary>
    object OnDestroyUIEvent(params object[] objs)
    {
        int uiID = EventDispatcher.GetParamValue<int>(0, objs);
        if ((uiID == (int)EUIPanelIndex.UseItemGenerationEquipment ||
             uiID == (int)EUIPanelIndex.UseItemGenerationTreasure)) // 关闭四格背包扩展触发
        {
            UpdateRoleForce();
        }
        else if (uiID == (int)EUIPanelIndex.BoxPanel)
        {
            m_isLockedSync = false;
            UpdatePanelData();
        }
        return null;
    }

    // ==================================================
    // 相关消息触发
    // ==================================================
	// 武将属性更新
    object OnRoleAttribSyncEvent(params object[] objs)
    {
        // Ignored while the panel is inactive in the hierarchy or while the BoxPanel lock is set.
        if (!gameObject.activeInHierarchy || m_isLockedSync)
        {
            return null;
        }

		m_subForceInfo.UpdateDisplay();
		m_subRoleInfoPage.UpdateDisplay();
        UpdateButtonsLockedFlag();
        return null;
    }

	// 武将战力查询
    object OnUpdateRoleForceEvent(params object[] objs)
    {
        if (!gameObject.activeInHierarchy || m_isLockedSync)
        {
            return null;
        }

		m_subForceInfo.UpdateDisplay();
		m_subRoleInfoPage.UpdateDisplay();
        return null;
    }

	// 武将详细属性更新
    object OnGetRoleFullAttrib(params object[] objs)
    {
        // Copies the physical and magic attack totals into the selected role's cached data. It
        // then passes the full attribute set to the detail page and the totals to the rank page. A
        // null payload is ignored, but the pages are still updated when the role ID has no data.
        Network.stRoleFullAttrib roleAttrib = EventDispatcher.GetParamValue<Network.stRoleFullAttrib>(0, objs);
        if (roleAttrib != null)
        {
            CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
            if (roleData != null)
            {
                roleData.nTotalPhysicalAttack = roleAttrib.nPhysicalAttack;
                roleData.nTotalMagicAttack = roleAttrib.nMagicAttack;
            }
            m_subRoleDetailPage.UpdateAttrib(roleAttrib);
            m_subRoleUpgradeRankPage.UpdateTotalAttack(roleAttrib.nPhysicalAttack, roleAttrib.nMagicAttack);
        }
        return null;
    }

	// 显示上一角色界面
    object OnShowPrevRoleInfo(params object[] objs)
    {
        ShowPrevRoleInfo();
        return null;
    }

	// 显示下一角色界面
    object OnShowNextRoleInfo(params object[] objs)
    {
        ShowNextRoleInfo();
        return null;
    }

	// 修改角色详细信息界面的显示
    object OnChangeDetailPanelVisibleEvent(params object[] objs)
    {
        // Toggles the detail page based on its x. At posHidden (x 500) the page is opened; at the
        // origin it is closed. Opening hides the first visible main page, checked in the order
        // attrib, talent, rank, star, and remembers it in m_goDisplayOld. Closing moves that page
        // back and runs UpdateSelectPanel again.
        if (m_subRoleDetailPage.transform.localPosition.x > 0f)
        {
			UpdateRoleForce();
			if (IsShowPanel<RoleGrowUpPageRoleAttribPanel>(m_subRoleInfoPage))
			{
                m_goDisplayOld = m_subRoleInfoPage.gameObject;
                m_subRoleInfoPage.transform.localPosition = posHidden;
			}
            else if (IsShowPanel<RoleGrowUpPageTalentPanel>(m_subRoleTalentPage))
            {
                m_goDisplayOld = m_subRoleTalentPage.gameObject;
                m_subRoleTalentPage.transform.localPosition = posHidden;
            }
            else if (IsShowPanel<RoleGrowUpPageUpgradeRankPanel>(m_subRoleUpgradeRankPage))
            {
                m_goDisplayOld = m_subRoleUpgradeRankPage.gameObject;
                m_subRoleUpgradeRankPage.transform.localPosition = posHidden;
            }
            else if (IsShowPanel<RoleGrowUpPageUpgradeStarPanel>(m_subRoleUpgradeStarPage))
            {
                m_goDisplayOld = m_subRoleUpgradeStarPage.gameObject;
                m_subRoleUpgradeStarPage.transform.localPosition = posHidden;
            }
            // While the detail page is open, the force info is hidden and the upgrade level panel
            // is closed through the event.
            m_subForceInfo.SetDisplay(false);
            m_subRoleDetailPage.transform.localPosition = Vector3.zero;
            m_subRoleDetailPage.ResetPosition();
            EventDispatcher.GameWorld.DispatchEvent("roleInfoSetExpPanelVisible", false);
		}
		else
		{
			// If no main page was remembered, only the positions of the force info and the detail
			// page change.
			if (m_goDisplayOld != null)
			{
				m_goDisplayOld.transform.localPosition = Vector3.zero;
				m_goDisplayOld = null;
				// UpdateSelectPanel parks the detail page itself because it finds it still
				// visible, and it refreshes the restored page.
				UpdateSelectPanel();
            }
            m_subForceInfo.SetDisplay(true);
			m_subRoleDetailPage.transform.localPosition = posHidden;
		}
        return null;
    }

	// 选择一个角色装备
    object OnSelectEquipmentEvent(params object[] objs)
    {
        // The parameters are the item ID and the slot index. IDs of 0 or less are ignored. A slot
        // index of 0 or less keeps the previously selected slot. Example: item 1001 with slot 0,
        // after slot 2 was selected, calls SetData(1001, 2).
        long nItemID = EventDispatcher.GetParamValue<long>(0, objs);
        int nPosIndex = EventDispatcher.GetParamValue<int>(1, objs);
        if (nItemID > 0)
        {
			// The mask moves to the info panel position and becomes active, and then every other
			// overlay is parked.
			m_goDialogMask.transform.localPosition = posEquipmentInfo;
			m_goDialogMask.gameObject.SetActive(true);
			CheckExPanelDisplay(m_subEquipmentInfoPage.gameObject);

            m_nowSelectItemID = nItemID;
            if (nPosIndex > 0)
            {
                m_nowSelectPosIndex = nPosIndex;
            }
			m_subEquipmentInfoPage.SetData(m_nowSelectItemID, m_nowSelectPosIndex);
			m_subEquipmentInfoPage.transform.localPosition = posEquipmentInfo;
        }
        return null;
    }

	// 强化成功
    object OnEquipStrengthSuccess(params object[] objs)
    {
        // Shared by strengthen, strengthen-to-top, breach and one-key strengthen. The arguments
        // are not read, which lets onItemStrengthOneKey call it with null. It queries force again,
        // refreshes the attrib page and the equipment info panel if open, and requests a red flag
        // recheck.
        UpdateRoleForce();
		m_subRoleInfoPage.UpdateDisplay();
		if (IsShowPanel<RoleGrowUpPageEquipmentInfoPanel>(m_subEquipmentInfoPage))
		{
			m_subEquipmentInfoPage.UpdateDisplay();
		}
        UpdateButtonsLockedFlag();

        return null;
    }

	// 星级升级成功
    object OnEquaipUpgradeStarSuccess(params object[] objs)
    {
        // Same refresh as OnEquipStrengthSuccess, here for an equipment star upgrade.
        UpdateRoleForce();
		m_subRoleInfoPage.UpdateDisplay();
		if (IsShowPanel<RoleGrowUpPageEquipmentInfoPanel>(m_subEquipmentInfoPage))
		{
			m_subEquipmentInfoPage.UpdateDisplay();
		}
        UpdateButtonsLockedFlag();

        return null;
    }

	// 星级降低成功
    object OnEquaipDownStarSuccess(params object[] objs)
    {
        // Same refresh as OnEquipStrengthSuccess, here for an equipment star reduction.
        UpdateRoleForce();
		m_subRoleInfoPage.UpdateDisplay();
		if (IsShowPanel<RoleGrowUpPageEquipmentInfoPanel>(m_subEquipmentInfoPage))
		{
			m_subEquipmentInfoPage.UpdateDisplay();
		}
        UpdateButtonsLockedFlag();

        return null;
    }

	// 品质升级成功
    object OnEquaipUpgradeQualitySuccess(params object[] objs)
    {
        // Same refresh as OnEquipStrengthSuccess, here for an equipment quality upgrade.
        UpdateRoleForce();
		m_subRoleInfoPage.UpdateDisplay();
		if (IsShowPanel<RoleGrowUpPageEquipmentInfoPanel>(m_subEquipmentInfoPage))
		{
			m_subEquipmentInfoPage.UpdateDisplay();
		}
        UpdateButtonsLockedFlag();

        return null;
    }

	// 宝物升级成功
    object OnTreasureUpgradeStarSuccess(params object[] objs)
    {
        // Treasure version of the equipment handlers: it refreshes the treasure info panel instead
        // of the equipment info panel when that panel is open.
        UpdateRoleForce();

		m_subRoleInfoPage.UpdateDisplay();
		if (IsShowPanel<RoleGrowUpPageTreasureInfoPanel>(m_subTreasureInfoPage))
		{
			m_subTreasureInfoPage.UpdateDisplay();
		}
        UpdateButtonsLockedFlag();

        return null;
    }

    // 宝物洗炼成功
    object OnTreasuerWashSuccessEvent(params object[] objs)
    {
        // Same refresh as OnTreasureUpgradeStarSuccess, here for a confirmed treasure wash.
        UpdateRoleForce();

        m_subRoleInfoPage.UpdateDisplay();
        if (IsShowPanel<RoleGrowUpPageTreasureInfoPanel>(m_subTreasureInfoPage))
        {
            m_subTreasureInfoPage.UpdateDisplay();
        }
        UpdateButtonsLockedFlag();

        return null;
    }

	// 提升角色等级成功
    object OnRoleUpgradeLevelSuccess(params object[] objs)
    {
		// The level page decides whether the level actually rose; only then does the sound play
		// and the level effect restart. Switching the effect off before on triggers its enable
		// again even if it is still active from an earlier level-up.
		if (m_subRoleUpgradeLevelPage.CheckLevelUP())
		{
            CSoundManager.singleton.PlayLevelUpEffect();
			m_goEffectUpgradeLevel.SetActive(false);
			m_goEffectUpgradeLevel.SetActive(true);
			// Schedules the effects to hide after one second.
			StartHiddenEffectDelay();
        }

        UpdateRoleForce();
        UpdateSelectPanel();
        return null;
    }

	// 提升角色星级成功
    object OnRoleUpgradeStarSuccess(params object[] objs)
    {
		if (m_subRoleUpgradeStarPage.CheckPlayUpgradeEffect())
		{
		}
        UpdateRoleForce();
        UpdateSelectPanel();
        return null;
    }

	// 提升角色军阶成功
    object OnRoleUpgradeRankSuccess(params object[] objs)
    {
		// The rank page shows its own success panel before the page and force refresh.
		m_subRoleUpgradeRankPage.ShowUpgradeSuccessPanel();

        UpdateSelectPanel();
        UpdateRoleForce();
        return null;
    }

	// 购买物品成功
    object OnShopBuySuccess(params object[] objs)
    {
        // Also bound to itemListSync. The star, level and rank pages are refreshed whether or not
        // they are visible. The equipment and treasure lists are refreshed only when shown.
        if (!gameObject.activeInHierarchy || m_isLockedSync)
        {
            return null;
        }

        m_subRoleInfoPage.UpdateDisplay();
        m_subRoleUpgradeStarPage.UpdateDisplay(false);
        m_subRoleUpgradeLevelPage.UpdateDisplay(false);
        m_subRoleUpgradeRankPage.UpdateDisplay();
        if (IsShowPanel<RoleGrowUpPageEquipmentListPanel>(m_subEquipmentListPage))
        {
            m_subEquipmentListPage.UpdateDisplay();
        }
        if (IsShowPanel<RoleGrowUpPageTreasureListPanel>(m_subTreasureListPage))
        {
            m_subTreasureListPage.UpdateDisplay();
        }

		return null;
    }

	// 装备宝物面板显示
    object OnChangeTreasureItemEvent(params object[] objs)
    {
        // Opens the overlay for a treasure slot. If no item data exists for the ID, for example 0
        // on an empty slot, the treasure list opens filtered by the treasure group type configured
        // for the role's type and this slot. Otherwise the treasure info panel shows the equipped
        // treasure.
        long nItemID = EventDispatcher.GetParamValue<long>(0, objs);
        int nPosIndex = EventDispatcher.GetParamValue<int>(1, objs);

		CheckExPanelDisplay(m_subTreasureListPage.gameObject);

        m_nowSelectItemID = nItemID;
        m_nowSelectPosIndex = nPosIndex;
        CItemUnitData itemData = CData.item.GetItemByID(nItemID);
        if (itemData == null)
        {
            m_subTreasureListPage.transform.localPosition = posTreasureList;

            // The group type stays 0 when the selected role has no data.
            int nTresureType = 0;
            CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
            if (roleData != null)
            {
                nTresureType = CConfig.RoleOriginal.GetTreasureGroupTypeByPos(roleData.nTypeID, nPosIndex);
            }
            m_subTreasureListPage.UpdateSelect(nPosIndex, nTresureType, nItemID);
            m_subTreasureInfoPage.transform.localPosition = posHidden;
        }
        else
        {
            m_subTreasureInfoPage.transform.localPosition = posEquipmentInfo;
            m_subTreasureInfoPage.SetData(nItemID, nPosIndex);
            m_subTreasureListPage.transform.localPosition = posHidden;
            m_subTreasureCompPage.transform.localPosition = posHidden;
		}
        // The mask is activated in both cases, so a click outside closes the overlay.
        m_goDialogMask.SetActive(true);

        return null;
    }

	// 装备宝物面板显示
    object OnChangeTreasureListSelectEvent(params object[] objs)
    {
        // Shows the treasure compare panel for an entry picked from the list. It compares the item
        // in the slot recorded by the last slot event with the picked item. Because it reads
        // m_nowSelectPosIndex and m_nowSelectItemID, a slot event has to come first.
        long nItemID = EventDispatcher.GetParamValue<long>(0, objs);
        m_subTreasureCompPage.transform.localPosition = posTreasreInfo;
        m_subTreasureCompPage.SetEquipItemID(m_nowSelectPosIndex, m_nowSelectItemID);
        m_subTreasureCompPage.SetSelectItem(nItemID);

        return null;
    }

    /// <summary>
    /// Records the slot and its current item and always opens the list. OnChangeTreasureItemEvent,
    /// by contrast, opens the info panel when the slot holds an item.
    /// </summary>
    object OnShowTreasureListEvent(params object[] objs)
    {
        long nItemID = EventDispatcher.GetParamValue<long>(0, objs);
        int nPosIndex = EventDispatcher.GetParamValue<int>(1, objs);

		CheckExPanelDisplay(m_subTreasureListPage.gameObject);

        m_nowSelectItemID = nItemID;
        m_nowSelectPosIndex = nPosIndex;
        ShowTreasureListPage();
        return null;
    }

    /// <summary>
    /// Works from the stored selection fields, so callers set m_nowSelectPosIndex and
    /// m_nowSelectItemID before calling it.
    /// </summary>
    private void ShowTreasureListPage()
    {
        m_subTreasureListPage.transform.localPosition = posTreasureList;

        int nTresureType = 0;
        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (roleData != null)
        {
            nTresureType = CConfig.RoleOriginal.GetTreasureGroupTypeByPos(roleData.nTypeID, m_nowSelectPosIndex);
        }
        m_subTreasureListPage.UpdateSelect(m_nowSelectPosIndex, nTresureType, m_nowSelectItemID);
        m_subTreasureInfoPage.transform.localPosition = posHidden;
		m_goDialogMask.SetActive(true);
    }

	// 穿戴装备成功
    object OnChangeEquipSuccess(params object[] objs)
    {
        // Bound to normal and fast equip and unequip. During a fast-equip action it does nothing.
        // Otherwise it refreshes, and if a slot is selected it reopens that slot's overlay for
        // whatever the slot now holds.
        if (CGlobalData.isFastEquipAction)
        {
            return null;
        }
        m_subRoleInfoPage.UpdateDisplay();
        UpdateRoleForce();
        UpdateButtonsLockedFlag();

        if (m_nowSelectPosIndex > 0)
        {
            if (IsSelectTreasure())
            {
                // Example: after the treasure in the first treasure slot is unequipped, the lookup
                // returns null, the item ID becomes 0 and the treasure list reopens for that slot.
                // After a treasure is equipped, its info panel shows the new item ID.
                CItemUnitData itemTreasureData = CData.item.GetRoleEqumentByPos(CGlobalData.nowSelectRoleID, m_nowSelectPosIndex);
                if (itemTreasureData != null)
                {
                    m_nowSelectItemID = itemTreasureData.nItemID;

                    m_subTreasureInfoPage.transform.localPosition = posEquipmentInfo;
                    m_subTreasureInfoPage.SetData(itemTreasureData.nItemID, m_nowSelectPosIndex);

                    m_subTreasureListPage.transform.localPosition = posHidden;
                    m_subTreasureCompPage.transform.localPosition = posHidden;
                }
                else
                {
                    m_nowSelectItemID = 0;
                    ShowTreasureListPage();
                }
            }
            else
            {
                // Every slot that is not a treasure slot takes the same path using the equipment
                // info and list panels.
                CItemUnitData itemEquipmentData = CData.item.GetRoleEqumentByPos(CGlobalData.nowSelectRoleID, m_nowSelectPosIndex);
                if (itemEquipmentData != null)
                {
                    m_nowSelectItemID = itemEquipmentData.nItemID;

                    m_subEquipmentInfoPage.transform.localPosition = posEquipmentInfo;
                    m_subEquipmentInfoPage.SetData(itemEquipmentData.nItemID, m_nowSelectPosIndex);

                    m_subEquipmentListPage.transform.localPosition = posHidden;
                    m_subEquipmentCompPage.transform.localPosition = posHidden;
                }
                else
                {
                    m_nowSelectItemID = 0;
                    ShowEquipmentListPage();
                }
            }
        }

        return null;
    }

    /// <summary>
    /// True only when the stored slot index equals one of the four treasure slot values of
    /// GalvoLixRoleEquipmentIndex.
    /// </summary>
    bool IsSelectTreasure()
    {
        if (m_nowSelectPosIndex == (int)GalvoLixRoleEquipmentIndex.RoleEquipmentIndexFirstTreasure ||
            m_nowSelectPosIndex == (int)GalvoLixRoleEquipmentIndex.RoleEquipmentIndexSecondTreasure ||
            m_nowSelectPosIndex == (int)GalvoLixRoleEquipmentIndex.RoleEquipmentIndexThreeTreasure ||
            m_nowSelectPosIndex == (int)GalvoLixRoleEquipmentIndex.RoleEquipmentIndexFourTreasure)
        {
            return true;
        }
        return false;
    }

	// 升级天赋成功
    object OnTalentUpgradeSuccess(params object[] objs)
    {
        // Queries talent points and force again, then applies the selected page again.
        CData.role.QueryTalentPoint();
		StartHiddenEffectDelay();
        UpdateRoleForce();
        UpdateSelectPanel();
        return null;
    }

    /// <summary>
    /// Bound to playerInfoAttribChange. It is skipped during a fast-equip action; otherwise the
    /// selected page is applied again.
    /// </summary>
    object OnUpdateButtonStateEvent(params object[] objs)
    {
        if (CGlobalData.isFastEquipAction)
        {
            return null;
        }
        UpdateSelectPanel();
        return null;
    }

    /// <summary>
    /// 清除面板遮罩
    /// </summary>
    object OnClearMaskScreenEvent(params object[] objs)
    {
        // If the first parameter is a compare panel, only that panel is closed, and its list and
        // the mask stay open. Any other GameObject, or none, closes every overlay when the mask is
        // up.
        GameObject goPage= EventDispatcher.GetParamValue<GameObject>(0, objs);
        if (goPage != null)
        {
            RoleGrowUpPageTreasureComparePanel treasureComparePage = goPage.GetComponent<RoleGrowUpPageTreasureComparePanel>();
            if (treasureComparePage != null)
            {
                m_subTreasureCompPage.transform.localPosition = posHidden;
                return null;
            }
            RoleGrowUpPageEquipmentComparePanel equipmentComparePage = goPage.GetComponent<RoleGrowUpPageEquipmentComparePanel>();
            if (equipmentComparePage != null)
            {
                m_subEquipmentCompPage.transform.localPosition = posHidden;
                return null;
            }
        }
        if (m_goDialogMask.gameObject.activeSelf)
        {
            OnDialogMaskClick(null);
        }
        return null;
    }

    //装备列表 武将装备面板
    object OnShowItemListEvent(params object[] objs)
    {
        long nItemID = EventDispatcher.GetParamValue<long>(0, objs);
        int nPosIndex = EventDispatcher.GetParamValue<int>(1, objs);

        // A slot index equal to the treasure-unlock value closes all overlays instead of opening a
        // list.
        if (nPosIndex == (int)GalvoLixRoleEquipmentIndex.RoleEquipmentIndexTreasureUnlock)
        {
            OnDialogMaskClick(null);
            return null;
        }

        // Parks the other overlays but leaves the equipment list where it is before reopening it.
        CheckExPanelDisplay(m_subEquipmentListPage.gameObject);

        m_nowSelectItemID = nItemID;
        m_nowSelectPosIndex = nPosIndex;
        ShowEquipmentListPage();
        return null;
    }

    /// <summary>
    /// Equipment version of OnChangeTreasureListSelectEvent. It uses the same stored slot and item,
    /// and places the equipment compare panel at the same position.
    /// </summary>
    object OnChangeItemListSelectEvent(params object[] objs)
    {
        long nItemID = EventDispatcher.GetParamValue<long>(0, objs);
        m_subEquipmentCompPage.transform.localPosition = posTreasreInfo;
        m_subEquipmentCompPage.SetEquipItemID(m_nowSelectPosIndex, m_nowSelectItemID);
        m_subEquipmentCompPage.SetSelectItem(nItemID);

        return null;
    }

    /// <summary>
    /// Places the equipment list at the treasure list position, hides the equipment info panel and
    /// raises the mask. It reads the stored selection fields.
    /// </summary>
    private void ShowEquipmentListPage()
    {
        m_subEquipmentListPage.transform.localPosition = posTreasureList;
        m_subEquipmentListPage.UpdateSelect(m_nowSelectPosIndex, m_nowSelectItemID);
        m_subEquipmentInfoPage.transform.localPosition = posHidden;
        m_goDialogMask.SetActive(true);
    }

    //强化成功 特效提示
    object onItemStrengthOneKey(params object[] objs)
    {
        // Restarts the strengthen effect, reuses the strengthen refresh, schedules the hide and
        // applies the page again.
        m_goEffectStrengthenSuccess.SetActive(false);
        m_goEffectStrengthenSuccess.SetActive(true);
        OnEquipStrengthSuccess(null);
        StartHiddenEffectDelay();
        UpdateSelectPanel();
        return null;
    }
    
    /// <summary>
    /// 显示或隐藏换限界面
    /// </summary>
    object OnChangeExpPanelVisibleEvent(params object[] objs)
    {
        // The first parameter chooses between posUpgradeLev and posHidden, and only showing calls
        // UpdateDisplay(true). The menu handlers, the detail toggle and OnExpMaskClick all
        // dispatch this event with false.
        bool bVisible = EventDispatcher.GetParamValue<bool>(0, objs);
        m_subRoleUpgradeLevelPage.transform.localPosition = bVisible ? posUpgradeLev : posHidden;
        if (bVisible)
        {
            m_subRoleUpgradeLevelPage.UpdateDisplay(true);
        }
        return null;
    }

    // ==================================================
    // 相关方法调用
    // ==================================================
    private void StartHiddenEffectDelay()
    {
        // Cancelling first keeps a single pending hide. Triggers at 0 s and 0.6 s hide the effects
        // at 1.6 s, not at 1.0 s. Invoke takes the method name as a string, so renaming
        // HiddenAllEffect means changing both strings.
        CancelInvoke("HiddenAllEffect");
		Invoke("HiddenAllEffect", 1.0f);
    }

    /// <summary>
    /// Full refresh on load. It can first reposition the main pages for the stored index. It then
    /// queries full attributes and talent points for the selected role and applies the page again
    /// if one is chosen.
    /// </summary>
    private void UpdateUI(bool isResetPos = true)
    {
		if (CGlobalData.isFastEquipAction)
		{
			return;
		}
        if (isResetPos)
        {
            ResetScreen();
        }

		CData.role.QueryRoleFullAttrib (CData.playerInfo.nAccountID, CGlobalData.nowSelectRoleID, CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_DUPLICATE);
		CData.role.QueryTalentPoint();
        // On the first load the index is NONE, so ResetScreen parks all four main pages and the
        // page choice is left to CheckShowDefaultPage.
        if (m_nowSelectPageIndex != ROLE_PAGE_NONE)
        {
            UpdateSelectPanel();
        } 
    }

    /// <summary>
    /// Requests the single-role avatar using the selected role's type and skin. Nothing is
    /// dispatched when the role ID has no data.
    /// </summary>
    private void ShowRoleModel()
    {
        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (roleData != null)
        {
            EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingle", roleData.nTypeID, roleData.nSkinID);
        }
    }

    /// <summary>
    /// Places each of the four main pages at the origin or at posHidden according to the stored
    /// index, parks the detail page and both info panels, and hides the effects. The list and
    /// compare panels and the upgrade level page keep their positions.
    /// </summary>
    private void ResetScreen()
    {
		m_subRoleInfoPage.transform.localPosition = (m_nowSelectPageIndex == ROLE_PAGE_BASE_INFO) ? Vector3.zero : posHidden;
		m_subRoleUpgradeRankPage.transform.localPosition = (m_nowSelectPageIndex == ROLE_PAGE_UPGRADE_RANK) ? Vector3.zero : posHidden;
		m_subRoleUpgradeStarPage.transform.localPosition = (m_nowSelectPageIndex == ROLE_PAGE_UPGRADE_STAR) ? Vector3.zero : posHidden;
		m_subRoleTalentPage.transform.localPosition = (m_nowSelectPageIndex == ROLE_PAGE_TALENT) ? Vector3.zero : posHidden;

		m_subRoleDetailPage.transform.localPosition = posHidden;
		m_subTreasureInfoPage.transform.localPosition = posHidden;
		m_subEquipmentInfoPage.transform.localPosition = posHidden;

		HiddenAllEffect();
    }

	private void HiddenAllEffect()
    {
        m_goEffectUpgradeLevel.SetActive(false);
        m_goEffectUpgradeStar.SetActive(false);
        m_goEffectStrengthenSuccess.SetActive(false);
	}

    /// <summary>
    /// Locks the star and talent buttons according to their function-open state. The attrib button
    /// is always unlocked, and the equip button is not touched. Every call also requests a red flag
    /// recheck, which Update serves later.
    /// </summary>
    private void UpdateButtonsLockedFlag()
    {
        m_btnUpgradeStar.isLocked = !CData.playerInfo.IsFunOpen(EFuncitonOpenType.enRole_UpgradeStar);
        m_btnTalent.isLocked = !CData.playerInfo.IsFunOpen(EFuncitonOpenType.enRole_Telent);
        m_btnAttrib.isLocked = false;
        m_bRedFlagCheck = true;
    }

    /// <summary>
    /// Sets each button's flag from the matching check on the selected role: equipment actions,
    /// star upgrade, rank upgrade and talent upgrade. If the role has no data, the flags stay as
    /// they were.
    /// </summary>
    void ShowRedFlag()
    {
        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (roleData != null)
        {
            m_btnEquip.isShowFlag = roleData.IsCanActionEquipments();
            m_btnUpgradeStar.isShowFlag = roleData.IsCanUpgradeStar();
            m_btnAttrib.isShowFlag = roleData.IsCanUpgradeRank();
            m_btnTalent.isShowFlag = roleData.IsCanUpgradeTalent();
        }
    }

    void ShowPrevRoleInfo()
    {
        // Finds the selected role in the displayed list and picks the one before it, wrapping from
        // the first entry to the last. Example: with the list [11, 22, 33], 11 gives 33 and 22
        // gives 11. A one-entry list, an ID not in the list, or a found ID of 0 leaves the
        // selection unchanged.
        long nPrevRoleID = 0;
        List<long> roleList = CGlobalData.nowDisplayRolesIDList;
        // The loop does not stop at a match, so with duplicate IDs the last occurrence decides.
        for (int i = 0; i < roleList.Count; i++)
        {
            if (roleList[i] == CGlobalData.nowSelectRoleID)
            {
                if (i > 0)
                {
                    nPrevRoleID = roleList[i - 1];
                }
                else if (roleList.Count > 1)
                {
                    nPrevRoleID = roleList[roleList.Count - 1];
                }
            }
        }

        if (nPrevRoleID > 0)
        {
            CGlobalData.nowSelectRoleID = nPrevRoleID;
            ShowRoleModel();
            // Role switches refresh with bUpdateFull true and isResetExp false.
            UpdatePanelData(true, false);
        }
    }

    void ShowNextRoleInfo()
    {
        // Mirror of ShowPrevRoleInfo that moves forward and wraps from the last entry to the
        // first. With [11, 22, 33], 33 gives 11.
        long nPrevRoleID = 0;
        List<long> roleList = CGlobalData.nowDisplayRolesIDList;
        for (int i = 0; i < roleList.Count; i++)
        {
            if (roleList[i] == CGlobalData.nowSelectRoleID)
            {
                if (i < roleList.Count - 1)
                {
                    nPrevRoleID = roleList[i + 1];
                }
                else if (roleList.Count > 1)
                {
                    nPrevRoleID = roleList[0];
                }
            }
        }

        if (nPrevRoleID > 0)
        {
            CGlobalData.nowSelectRoleID = nPrevRoleID;
            ShowRoleModel();
            UpdatePanelData(true, false);
        }
    }

    /// <summary>
    /// Refreshes only the pages currently shown for the selected role. It returns early while the
    /// panel is inactive, while the BoxPanel lock is set, or during a fast-equip action.
    /// </summary>
    private void UpdatePanelData(bool bUpdateFull = false, bool isResetExp = true)
    {
        if (!gameObject.activeInHierarchy || m_isLockedSync)
        {
            return;
        }

		if (CGlobalData.isFastEquipAction)
		{
			return;
		}

        CData.role.QueryRoleFullAttrib(CData.playerInfo.nAccountID, CGlobalData.nowSelectRoleID, CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_DUPLICATE);
		CData.role.QueryTalentPoint();

        // bUpdateFull also decides whether the talent page gets a full refresh.
        if (bUpdateFull)
        {
            m_subBaseInfo.UpdateDisplay();
        }
        m_subForceInfo.UpdateDisplay();
        m_subBaseInfo.UpdateDisplay();

        if (IsShowPanel<RoleGrowUpPageDetailInfoPanel>(m_subRoleDetailPage))
        {
            CData.role.QueryRoleFullAttrib(CData.playerInfo.nAccountID, CGlobalData.nowSelectRoleID, CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_DUPLICATE);
        }

        if (IsShowPanel<RoleGrowUpPageRoleAttribPanel>(m_subRoleInfoPage))
        {
            m_subRoleInfoPage.UpdateDisplay();
        }

        if (IsShowPanel<RoleGrowUpPageTalentPanel>(m_subRoleTalentPage))
        {
            m_subRoleTalentPage.UpdateDisplay(bUpdateFull);
        }

        if (IsShowPanel<RoleGrowUpPageUpgradeLevelPanel>(m_subRoleUpgradeLevelPage))
        {
            // With the callers shown here, role switching passes (true, false) and the BoxPanel
            // close uses the defaults (false, true), so this argument is false in both cases.
            m_subRoleUpgradeLevelPage.UpdateDisplay(bUpdateFull && isResetExp);
        }

        if (IsShowPanel<RoleGrowUpPageUpgradeRankPanel>(m_subRoleUpgradeRankPage))
        {
            m_subRoleUpgradeRankPage.UpdateDisplay();
        }

        if (IsShowPanel<RoleGrowUpPageUpgradeStarPanel>(m_subRoleUpgradeStarPage))
        {
            m_subRoleUpgradeStarPage.UpdateDisplay(false);
        }

        if (IsShowPanel<RoleGrowUpPageEquipmentListPanel>(m_subEquipmentListPage))
        {
            m_subEquipmentListPage.UpdateDisplay();
        }

        if (IsShowPanel<RoleGrowUpPageTreasureListPanel>(m_subTreasureListPage))
        {
            m_subTreasureListPage.UpdateDisplay();
        }

        // Ends by requesting a red flag recheck through UpdateButtonsLockedFlag.
        UpdateButtonsLockedFlag();
    }

    /// <summary>
    /// A null component counts as hidden. Example: a panel at the origin, at -395 or at -760 is
    /// shown; a panel at posHidden (x 500) is not.
    /// </summary>
    bool IsShowPanel<T>(T t) where T : Component
    {
        if (t != null)
        {
            if (t.transform.localPosition.x < posHidden.x)
            {
                return true;
            }
        }
        return false;
    }

    //战力更新
    private void UpdateRoleForce()
    {
        // Requests the force and the full attributes of the selected role under the duplicate
        // establish type.
        CData.role.QueryRoleForce(CData.playerInfo.nAccountID, CGlobalData.nowSelectRoleID, CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_DUPLICATE, 0);
        CData.role.QueryRoleFullAttrib(CData.playerInfo.nAccountID, CGlobalData.nowSelectRoleID, CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_DUPLICATE);
    }
}
