/*
 * Shows the player's roles in a scrolling list filtered by profession, and manages a three-slot
 * battle lineup along its bottom edge. Awake caches child objects, builds a pool of recycled list
 * cells and subscribes to game-world events. When this panel finishes loading, InitScreen and then
 * ShowScreen fill the slots from the saved lineup and build the list. The three RoleListSelectIcon
 * slots hold the lineup as roleID/roleType pairs, and m_saveEstablish mirrors their type IDs so
 * every list cell can show a battle flag. UpdateRoleList filters and sorts the configs into
 * m_dispConfigList, and the wrap content draws them through OnInitializeItem. Pressing return or
 * opening a role's info sends the lineup through CData.role.UpdateDuplicateEstablish.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleListPanel : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Spacing of the pooled cells. It is passed to both InitChilds and InitWrapInfo, so the two
    /// calls must use the same value.
    /// </summary>
    const int CELL_WIDTH = 190;
    const string ROLE_CELL_HIDDEN = "strRoleCellHidden";

    GameObject m_goCenter;
    GameObject m_goBottom;
    GameObject m_goBottomLeft;

    /// <summary>
    /// Profession filter buttons. Each one sets m_nowDisplayProfression to 0 (all), 1, 2 or 3 and
    /// then animates the list change.
    /// </summary>
    UIRadioMenuButton m_btnFull;
    UIRadioMenuButton m_btnWarrior;
    UIRadioMenuButton m_btnMage;
    UIRadioMenuButton m_btnAuxiliary;

    /// <summary>
    /// The three lineup slots. A roleID of 0 marks an empty slot, and Awake gives the slots the
    /// indices 1 to 3 that drag events refer to.
    /// </summary>
    RoleListSelectIcon m_roleFace1;
    RoleListSelectIcon m_roleFace2;
    RoleListSelectIcon m_roleFace3;
    /// <summary>
    /// One drag icon is shared by all three slots.
    /// </summary>
    UIRoleIconObject m_dragRoleIcon;

    /// <summary>
    /// Quality effects handed to list cells in OnInitializeItem, one for each role nRankType from 1
    /// to 5.
    /// </summary>
    GameObject m_goEffect1;
    GameObject m_goEffect2;
    GameObject m_goEffect3;
    GameObject m_goEffect4;
    GameObject m_goEffect5;

    GameObject m_goActive;

    /// <summary>
    /// The fixed pool of recycled cells from InitChilds. It has no entry per role, so updates that
    /// go through it only reach cells that are currently bound to a config.
    /// </summary>
    List<RoleListItem> m_roleList = new List<RoleListItem>();
    UIScrollView m_scRoleList;
    GameObject m_goRoleCell;
    ScrollViewWrapContent m_scWrap;
    /// <summary>
    /// The configs the list currently shows, in display order. The wrap callback's realIndex
    /// indexes into this list.
    /// </summary>
    List<CRoleTypeUnitConfig> m_dispConfigList = new List<CRoleTypeUnitConfig>();
    RoleListSubActivePage m_subRoleActive;

    int m_nowDisplayProfression;
    /// <summary>
    /// Type IDs of the lineup roles. InitScreen and the upgrade handlers fill it by slot position
    /// with 0 for gaps, while UpdateSelectList packs it with filled slots only.
    /// </summary>
    List<int> m_saveEstablish = new List<int>();
    /// <summary>
    /// True while at least one slot is empty. It is passed to every cell as isBattleModel.
    /// </summary>
    bool m_isChangeBattleRoleModel;
    long m_nowActiveRoleID;

    /// <summary>
    /// Blocks a second info or view panel from opening. Only OnDisable clears it, which happens
    /// when this panel is hidden.
    /// </summary>
    bool m_isShowSubPanel;
    /// <summary>
    /// The lineup as of the last generalsListSync. SendUpdateDuplicateEstablishMessage compares the
    /// current lineup against it.
    /// </summary>
    List<long> m_baseDuplicateRoles = new List<long>();

    private void Awake()
    {
        m_goCenter = base.transform.FindChild("Anchor-Center/GameObject").gameObject;
        m_goBottom = base.transform.FindChild("Anchor-Botton/GameObject").gameObject;
        m_goBottomLeft = base.transform.FindChild("Anchor-BottomLeft/GameObject").gameObject;
        m_btnFull = m_goBottomLeft.transform.FindChild("btnFull").GetComponent<UIRadioMenuButton>();
        m_btnFull.onClick.Add(new EventDelegate(OnBtnFullClick));
        m_btnWarrior = m_goBottomLeft.transform.FindChild("btnWarrior").GetComponent<UIRadioMenuButton>();
        m_btnWarrior.onClick.Add(new EventDelegate(OnBtnWarriorClick));
        m_btnMage = m_goBottomLeft.transform.FindChild("btnMage").GetComponent<UIRadioMenuButton>();
        m_btnMage.onClick.Add(new EventDelegate(OnBtnMageClick));
        m_btnAuxiliary = m_goBottomLeft.transform.FindChild("btnAuxiliary").GetComponent<UIRadioMenuButton>();
        m_btnAuxiliary.onClick.Add(new EventDelegate(OnBtnAuxiliaryClick));

        m_scRoleList = m_goCenter.transform.FindChild("RoleScrollView").GetComponent<UIScrollView>();
        m_goRoleCell = m_goCenter.transform.FindChild("RoleItem").gameObject;
        // The template cell stays hidden; InitChilds clones it into the pool.
        m_goRoleCell.SetActive(false);

        m_scWrap = m_goCenter.transform.FindChild("RoleScrollView/GameObject").GetComponent<ScrollViewWrapContent>();
        m_scWrap.onInitializeItem = OnInitializeItem;
        // The pool returned here replaces the empty list from the field initializer.
        m_roleList = m_scWrap.InitChilds<RoleListItem>(m_goRoleCell, 15, 1, CELL_WIDTH);
        m_scWrap.InitWrapInfo(CELL_WIDTH, ROLE_CELL_HIDDEN);

        m_subRoleActive = base.transform.FindChild("RoleActivePanel").GetComponent<RoleListSubActivePage>();
        m_subRoleActive.gameObject.SetActive(false);

        m_roleFace1 = m_goBottom.transform.FindChild("HudRoleFace1").GetComponent<RoleListSelectIcon>();
        m_roleFace2 = m_goBottom.transform.FindChild("HudRoleFace2").GetComponent<RoleListSelectIcon>();
        m_roleFace3 = m_goBottom.transform.FindChild("HudRoleFace3").GetComponent<RoleListSelectIcon>();
        m_dragRoleIcon = m_goBottom.transform.FindChild("DragRoleIcon").GetComponent<UIRoleIconObject>();
        m_dragRoleIcon.gameObject.SetActive(false);

        // These indices must stay 1, 2 and 3 and stay unique, because GetDragItemByIndex matches
        // drag and drop events against them.
        m_roleFace1.index = 1;
        m_roleFace1.dragObject = m_dragRoleIcon;
        m_roleFace1.SetClickFunc(OnClickRoleFaceEvent);
        m_roleFace2.index = 2;
        m_roleFace2.dragObject = m_dragRoleIcon;
        m_roleFace2.SetClickFunc(OnClickRoleFaceEvent);
        m_roleFace3.index = 3;
        m_roleFace3.dragObject = m_dragRoleIcon;
        m_roleFace3.SetClickFunc(OnClickRoleFaceEvent);

        // Each effect starts hidden and is registered with NGUITools. List cells receive them
        // through SetQualityEffect.
        m_goEffect1 = m_goCenter.transform.FindChild("Effect/UI_XuanJiang_001").gameObject;
        m_goEffect1.SetActive(false);
		NGUITools.RegisterUIEffect(m_goEffect1);
        m_goEffect2 = m_goCenter.transform.FindChild("Effect/UI_XuanJiang_002").gameObject;
        m_goEffect2.SetActive(false);
		NGUITools.RegisterUIEffect(m_goEffect2);
        m_goEffect3 = m_goCenter.transform.FindChild("Effect/UI_XuanJiang_003").gameObject;
        m_goEffect3.SetActive(false);
		NGUITools.RegisterUIEffect(m_goEffect3);
        m_goEffect4 = m_goCenter.transform.FindChild("Effect/UI_XuanJiang_004").gameObject;
        m_goEffect4.SetActive(false);
		NGUITools.RegisterUIEffect(m_goEffect4);
        m_goEffect5 = m_goCenter.transform.FindChild("Effect/UI_XuanJiang_005").gameObject;
        m_goEffect5.SetActive(false);
		NGUITools.RegisterUIEffect(m_goEffect5);
        m_goActive = m_goCenter.transform.FindChild("Effect/UI_JiHuo").gameObject;
        m_goActive.SetActive(false);
		NGUITools.RegisterUIEffect(m_goActive);

        // Every Regist here must have a matching UnRegist in OnDestroy.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUIEvent);
        EventDispatcher.GameWorld.Regist("strShowMainHUDMainTopPanel", OnHUDMainTopPanelShow);
        EventDispatcher.GameWorld.Regist("strShowRoleInfoByRoleList", onShowRoleInfoByRoleList);
        EventDispatcher.GameWorld.Regist("strShowRoleConfigByRoleList", onShowRoleConfigByRoleList);
        EventDispatcher.GameWorld.Regist("generalsComposeSuccess", onRoleComposeSuccess);
        EventDispatcher.GameWorld.Regist("generalsListSync", OnUpdateRoleListEvent);
        // "UpdateUIPanel" is registered a second time with another handler, so both
        // OnUpdateUIEvent and OnUpdateUI run for the same event.
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.Regist("strChangeEstablishRole", OnChangeEstablishRoleEvent);
        EventDispatcher.GameWorld.Regist("strRemoveEstablishRole", OnRemoveEstablishRoleEvent);
        EventDispatcher.GameWorld.Regist("actRoleUpgradeStarSuccess", OnRoleUpgradeStarSuccess);
        EventDispatcher.GameWorld.Regist("actRoleUpgradeRankSuccess", OnRoleUpgradeRankSuccess);
        EventDispatcher.GameWorld.Regist("strDragRoleIcon", OnDragRoleFaceEvent);
        EventDispatcher.GameWorld.Regist("itemListSync", OnItemListSyncEvent);
    }

    /// <summary>
    /// Mirrors the Awake subscriptions one for one, each event paired with the same handler.
    /// </summary>
    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUIEvent);
        EventDispatcher.GameWorld.UnRegist("strShowMainHUDMainTopPanel", OnHUDMainTopPanelShow);
        EventDispatcher.GameWorld.UnRegist("strShowRoleInfoByRoleList", onShowRoleInfoByRoleList);
        EventDispatcher.GameWorld.UnRegist("strShowRoleConfigByRoleList", onShowRoleConfigByRoleList);
        EventDispatcher.GameWorld.UnRegist("generalsComposeSuccess", onRoleComposeSuccess);
        EventDispatcher.GameWorld.UnRegist("generalsListSync", OnUpdateRoleListEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("strChangeEstablishRole", OnChangeEstablishRoleEvent);
        EventDispatcher.GameWorld.UnRegist("strRemoveEstablishRole", OnRemoveEstablishRoleEvent);
        EventDispatcher.GameWorld.UnRegist("actRoleUpgradeStarSuccess", OnRoleUpgradeStarSuccess);
        EventDispatcher.GameWorld.UnRegist("actRoleUpgradeRankSuccess", OnRoleUpgradeRankSuccess);
        EventDispatcher.GameWorld.UnRegist("strDragRoleIcon", OnDragRoleFaceEvent);
        EventDispatcher.GameWorld.UnRegist("itemListSync", OnItemListSyncEvent);
    }

    /// <summary>
    /// CancelInvoke drops a pending ChangeRoleListMoveDone. Clearing m_isShowSubPanel lets a role
    /// panel open again after this panel comes back.
    /// </summary>
    void OnDisable()
    {
        this.CancelInvoke();
        m_isShowSubPanel = false;
    }

    /// <summary>
    /// The return button refuses to close the panel while all three slots are empty, and shows a
    /// tip instead. Otherwise it sends the lineup and pops the panel.
    /// </summary>
    void OnBtnReturnClick()
    {
        if (m_roleFace1.roleID == 0 && m_roleFace2.roleID == 0 && m_roleFace3.roleID == 0)
        {
            CUIPanelContral.ShowTipByKey("city_act_set_battle_role_tip");
            return;
        }
        SendUpdateDuplicateEstablishMessage();
        ClosePanel();
    }

    /// <summary>
    /// Packs the filled slots to the front and pads the list with zeros to exactly three IDs. For
    /// slots (0, 42, 7) the message is (42, 7, 0), so a gap in the middle is not kept.
    /// </summary>
    void SendUpdateDuplicateEstablishMessage()
    {
        List<long> roleIDs = new List<long>();
        if (m_roleFace1.roleID > 0)
        {
            roleIDs.Add(m_roleFace1.roleID);
        }
        if (m_roleFace2.roleID > 0)
        {
            roleIDs.Add(m_roleFace2.roleID);
        }
        if (m_roleFace3.roleID > 0)
        {
            roleIDs.Add(m_roleFace3.roleID);
        }
        bool isChange = false;
        for (int i = 0; i < 3; ++i)
        {
            // Padding keeps roleIDs[0] to roleIDs[2] valid for the call below, even when no slot
            // is filled.
            if (i + 1 > roleIDs.Count)
            {
                roleIDs.Add(0);
            }
            if (!isChange)
            {
                if (i < m_baseDuplicateRoles.Count)
                {
                    if (roleIDs[i] != m_baseDuplicateRoles[i])
                    {
                        isChange = true;
                    }
                }
            }
        }
        CData.role.UpdateDuplicateEstablish(roleIDs[0], roleIDs[1], roleIDs[2]);
    }

    /// <summary>
    /// InitScreen must run before ShowScreen, because ShowScreen reads the m_saveEstablish that
    /// InitScreen builds.
    /// </summary>
    object OnLoadUICompleteEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_ROLE_LIST_PANEL_ID)
        {
            InitScreen();
            ShowScreen();
        }
        return null;
    }

    /// <summary>
    /// Hides this panel whenever the role info or role view panel is shown. The resulting OnDisable
    /// resets the sub-panel guard.
    /// </summary>
    object OnShowUIEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        switch (nPanelID)
        {
            case CUIIDDefine.UI_ROLE_INFO_PANEL_ID:
            case CUIIDDefine.UI_ROLE_VIEW_PANEL_ID:
                {
                    this.gameObject.SetActive(false);
                }
                break;
        }
        return null;
    }

    /// <summary>
    /// Reuses the item sync handler with null arguments; that handler ignores its arguments.
    /// </summary>
    object OnUpdateUIEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_ROLE_LIST_PANEL_ID)
        {
            OnItemListSyncEvent(null);
        }
        return null;
    }

    /// <summary>
    /// Points the main HUD top panel's return button at this panel's return handler.
    /// </summary>
    object OnHUDMainTopPanelShow(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_ROLE_LIST_PANEL_ID)
        {
            CUIPanelContral.RegistMainHUDMainTopPanelReturnEvent(OnBtnReturnClick);
        }
        return null;
    }

    /// <summary>
    /// Rebuilds m_saveEstablish from the saved lineup IDs, one entry per array position. An entry
    /// is 0 when CData.role has no role with that ID.
    /// </summary>
    void InitScreen()
    {
        m_isShowSubPanel = false;
        m_saveEstablish = new List<int>();
        long[] roleIDList = CData.role.nowSaveDuplicateAttRoleList;
        for (int i = 0; i < roleIDList.Length; ++i)
        {
            CRoleUnitData rUnitData = CData.role.GetRoleByID(roleIDList[i]);
            if (rUnitData != null)
            {
                m_saveEstablish.Add(rUnitData.nTypeID);
            }
            else
            {
                m_saveEstablish.Add(0);
            }
        }
        if (CGlobalData.nowRoleListSelectProfession == 0)
        {
            m_nowDisplayProfression = 0;
        }
        else
        {
            m_nowDisplayProfression = CGlobalData.nowRoleListSelectProfession;
        }
    }

    /// <summary>
    /// Fills the slots and builds the list straight away, without the slide animation used by the
    /// buttons.
    /// </summary>
    void ShowScreen()
    {
        UpdateDuplicateEstablishInfo();
        m_nowDisplayProfression = 0;
        ChangeRoleList();
    }

	/// <summary>
	/// Maps m_saveEstablish[i] to slot i+1 by looking up the owned role with that type ID, and
	/// clears the slot when no role is found. Entries after the third are ignored, and slots past
	/// the list's Count are left as they are.
	/// </summary>
	void UpdateDuplicateEstablishInfo()
	{
		for (int i = 0; i < m_saveEstablish.Count; ++i)
		{
			CRoleUnitData rUnitData = CData.role.GetRoleByTypeID(m_saveEstablish[i]);
			if (rUnitData != null)
			{
				if (i == 0)
				{
					m_roleFace1.roleType = rUnitData.nTypeID;
					m_roleFace1.roleID = rUnitData.nID;
				}
				else if (i == 1)
				{
					m_roleFace2.roleType = rUnitData.nTypeID;
					m_roleFace2.roleID = rUnitData.nID;
				}
				else if (i == 2)
				{
					m_roleFace3.roleType = rUnitData.nTypeID;
					m_roleFace3.roleID = rUnitData.nID;
				}
			}
			else
			{
				if (i == 0)
				{
					m_roleFace1.roleID = 0;
					m_roleFace1.roleType = 0;
				}
				else if (i == 1)
				{
					m_roleFace2.roleID = 0;
					m_roleFace2.roleType = 0;
				}
				else if (i == 2)
				{
					m_roleFace3.roleID = 0;
					m_roleFace3.roleType = 0;
				}
			}
		}
		// After this call m_saveEstablish is packed, so it no longer lines up with slot positions.
		UpdateSelectList(true);
        // Rebuilds the bottom panel's draw calls so the changed slot icons are redrawn.
        var panel = m_goBottom.GetComponent<UIPanel>();
		if(panel != null)
			panel.RebuildAllDrawCalls();
	}

    void ClosePanel()
    {
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }

    /// <summary>
    /// Clicking a filled slot empties it and refreshes the list flags. Clicking an empty slot does
    /// nothing.
    /// </summary>
    void OnClickRoleFaceEvent(GameObject go)
    {
        RoleListSelectIcon selectIcon = go.GetComponent<RoleListSelectIcon>();
        if (selectIcon != null)
        {
            if (selectIcon.roleID > 0)
            {
                selectIcon.roleID = 0;
                selectIcon.roleType = 0;
                UpdateSelectList();
            }
        }
    }

    /// <summary>
    /// Linear membership test of a role type against m_saveEstablish, used to set each cell's
    /// battle flag.
    /// </summary>
    bool CheckBattleByType(int nRoleType)
    {
        for (int i = 0; i < m_saveEstablish.Count; ++i)
        {
            if (m_saveEstablish[i] == nRoleType)
            {
                return true;
            }
        }
        return false;
    }

    void OnBtnFullClick()
    {
        m_nowDisplayProfression = 0;
        ChangeRoleList(true);
    }

    void OnBtnWarriorClick()
    {
        m_nowDisplayProfression = 1;
        ChangeRoleList(true);
    }

    void OnBtnMageClick()
    {
        m_nowDisplayProfression = 2;
        ChangeRoleList(true);
    }

    void OnBtnAuxiliaryClick()
    {
        m_nowDisplayProfression = 3;
        ChangeRoleList(true);
    }

    /// <summary>
    /// With animation, the centre group slides and fades out over 0.15 s, and the rebuild runs when
    /// that ends. Invoke looks the method up by its string name, so renaming ChangeRoleListMoveDone
    /// breaks the animated path.
    /// </summary>
    void ChangeRoleList(bool isPlayMovie = false)
    {
        if (isPlayMovie)
        {
            TweenPosition.Begin(m_goCenter, 0.15f, new Vector3(300, 20, 0));
            TweenAlpha.Begin(m_goCenter, 0.15f, 0.01f);
            this.Invoke("ChangeRoleListMoveDone", 0.15f);
        }
        else
        {
            UpdateButtonsState();
            UpdateRoleList();
        }
    }

    /// <summary>
    /// Clearing every pooled cell before the rebuild keeps cells from the previous filter from
    /// showing through. The group then slides back to x = 0 and fades in.
    /// </summary>
    void ChangeRoleListMoveDone()
    {
        ClearRoleList();
        UpdateButtonsState();
        UpdateRoleList();
        TweenPosition.Begin(m_goCenter, 0.15f, new Vector3(0, 20, 0));
        TweenAlpha.Begin(m_goCenter, 0.15f, 1);
    }

    /// <summary>
    /// Opening a role's info needs at least one filled slot. The lineup is sent before leaving, and
    /// the selected role and current profession filter are stored in CGlobalData for the info
    /// panel.
    /// </summary>
    object onShowRoleInfoByRoleList(params object[] objs)
    {
        if(m_roleFace1.roleID == 0 && m_roleFace2.roleID == 0 && m_roleFace3.roleID == 0)
        {
            CUIPanelContral.ShowTipByKey("city_act_set_battle_role_tip");
            return null;
        }

        if (m_isShowSubPanel)
        {
            return null;
        }
        // The guard is set before the null check, so a null role still blocks further opens until
        // the panel is disabled.
        m_isShowSubPanel = true;
        SendUpdateDuplicateEstablishMessage();
        CRoleUnitData rUnitData = EventDispatcher.GetParamValue<CRoleUnitData>(0, objs);
        if (rUnitData != null)
        {
            CGlobalData.nowSelectRoleID = rUnitData.nID;
            CGlobalData.nowRoleInfoDisplayModel = 0;
            CGlobalData.nowRoleListSelectProfession = m_nowDisplayProfression;
            CUIPanelContral.ShowRoleInfoPanel();
        }
        return null;
    }

    /// <summary>
    /// Opens the view panel for a role config. Unlike role info, it does not check the lineup or
    /// send it.
    /// </summary>
    object onShowRoleConfigByRoleList(params object[] objs)
    {
        if (m_isShowSubPanel)
        {
            return null;
        }
        m_isShowSubPanel = true;
        CRoleTypeUnitConfig rConfig = EventDispatcher.GetParamValue<CRoleTypeUnitConfig>(0, objs);
        if (rConfig != null)
        {
            CUIPanelContral.ShowRoleViewPanel(rConfig.nID);
        }
        return null;
    }

    /// <summary>
    /// Shows the activation subpage for the new role, with its long ID cast to int. It then
    /// rebuilds the list so the role moves into the owned group, and re-queries the phalanx.
    /// </summary>
    object onRoleComposeSuccess(params object[] objs)
    {
        m_nowActiveRoleID = EventDispatcher.GetParamValue<long>(0, objs);
        m_subRoleActive.Show((int)m_nowActiveRoleID);
        UpdateRoleList();
        CData.role.QueryPhalanx();
        return null;
    }

    /// <summary>
    /// Takes a fresh snapshot of the saved lineup as the comparison base, then rebuilds the list.
    /// </summary>
    object OnUpdateRoleListEvent(params object[] objs)
    {
        m_baseDuplicateRoles.Clear();
        long[] roleIDList = CData.role.nowSaveDuplicateAttRoleList;
        for (int i = 0; i < roleIDList.Length; ++i)
        {
            m_baseDuplicateRoles.Add(roleIDList[i]);
        }
        UpdateRoleList();
        return null;
    }

    /// <summary>
    /// Refreshes the state of every pooled cell and registers the return button again.
    /// </summary>
    object OnUpdateUI(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_ROLE_LIST_PANEL_ID)
        {
            UpdateRoleInfo();
            CUIPanelContral.RegistMainHUDMainTopPanelReturnEvent(OnBtnReturnClick);
        }

        return null;
    }

    /// <summary>
    /// Puts the role into the first empty slot, checking 1, 2 and 3 in turn. If all three are full,
    /// no slot changes, but the flags are still refreshed. The avatar load is requested even when
    /// the role is not found.
    /// </summary>
    object OnChangeEstablishRoleEvent(params object[] objs)
    {
        long nRoleID = EventDispatcher.GetParamValue<long>(0, objs);
        CRoleUnitData rUnitData = CData.role.GetRoleByID(nRoleID);
        if (rUnitData != null)
        {
            if (m_roleFace1.roleID == 0)
            {
                m_roleFace1.roleType = rUnitData.nTypeID;
                m_roleFace1.roleID = rUnitData.nID;
            }
            else if (m_roleFace2.roleID == 0)
            {
                m_roleFace2.roleType = rUnitData.nTypeID;
                m_roleFace2.roleID = rUnitData.nID;
            }
            else if (m_roleFace3.roleID == 0)
            {
                m_roleFace3.roleType = rUnitData.nTypeID;
                m_roleFace3.roleID = rUnitData.nID;
            }
            UpdateSelectList();
        }

        Singleton<CLoadingModelLoadManager>.singleton.LoadWaitEstablishRoleAvatar(nRoleID);
        return null;
    }

    /// <summary>
    /// Empties only the first slot whose roleID matches. An unknown role ID changes nothing.
    /// </summary>
    object OnRemoveEstablishRoleEvent(params object[] objs)
    {
        long nRoleID = EventDispatcher.GetParamValue<long>(0, objs);
        CRoleUnitData rUnitData = CData.role.GetRoleByID(nRoleID);
        if (rUnitData != null)
        {
            if (m_roleFace1.roleID == nRoleID)
            {
                m_roleFace1.roleID = 0;
                m_roleFace1.roleType = 0;
            }
            else if (m_roleFace2.roleID == nRoleID)
            {
                m_roleFace2.roleID = 0;
                m_roleFace2.roleType = 0;
            }
            else if (m_roleFace3.roleID == nRoleID)
            {
                m_roleFace3.roleID = 0;
                m_roleFace3.roleType = 0;
            }
            UpdateSelectList();
        }
        return null;
    }

    /// <summary>
    /// Rebuilds m_saveEstablish by slot position so UpdateDuplicateEstablishInfo re-reads each
    /// slot's role after the star upgrade. For slots (A, empty, B) the list is [typeA, 0, typeB],
    /// which keeps B in slot 3.
    /// </summary>
    object OnRoleUpgradeStarSuccess(params object[] objs)
    {
        m_saveEstablish = new List<int> { m_roleFace1.roleID > 0 ? m_roleFace1.roleType : 0, m_roleFace2.roleID > 0 ? m_roleFace2.roleType : 0, m_roleFace3.roleID > 0 ? m_roleFace3.roleType : 0 };
        UpdateDuplicateEstablishInfo();
        return null;
    }

    /// <summary>
    /// Same position-preserving refresh as the star upgrade handler, run after a rank upgrade.
    /// </summary>
    object OnRoleUpgradeRankSuccess(params object[] objs)
    {
        m_saveEstablish = new List<int> { m_roleFace1.roleID > 0 ? m_roleFace1.roleType : 0, m_roleFace2.roleID > 0 ? m_roleFace2.roleType : 0, m_roleFace3.roleID > 0 ? m_roleFace3.roleType : 0 };
        UpdateDuplicateEstablishInfo();
        return null;
    }

    /// <summary>
    /// With isResetData, m_saveEstablish is packed from the filled slots. Battle mode is on while
    /// any slot is empty. Both values are then pushed to every pooled cell that has a config.
    /// </summary>
    void UpdateSelectList(bool isResetData = true)
    {
        if (isResetData)
        {
            m_saveEstablish = new List<int>();
            if (m_roleFace1.roleID > 0)
            {
                m_saveEstablish.Add(m_roleFace1.GetRoleType());
            }
            if (m_roleFace2.roleID > 0)
            {
                m_saveEstablish.Add(m_roleFace2.GetRoleType());
            }
            if (m_roleFace3.roleID > 0)
            {
                m_saveEstablish.Add(m_roleFace3.GetRoleType());
            }
        }

        if (m_roleFace1.roleID == 0 || m_roleFace2.roleID == 0 || m_roleFace3.roleID == 0)
        {
            m_isChangeBattleRoleModel = true;
        }
        else
        {
            m_isChangeBattleRoleModel = false;
        }

        for (int i = 0; i < m_roleList.Count; ++i)
        {
            CRoleTypeUnitConfig rConfig = m_roleList[i].GetConfig();
            if (rConfig != null)
            {
                m_roleList[i].isBattleModel = m_isChangeBattleRoleModel;
                m_roleList[i].showBattleFlag = CheckBattleByType(rConfig.RoleType);
                m_roleList[i].UpdateState();
            }
        }
    }

    /// <summary>
    /// Exactly one button shows as selected for a filter value from 0 to 3; any other value selects
    /// none.
    /// </summary>
    void UpdateButtonsState()
    {
        m_btnFull.isSelect = (m_nowDisplayProfression == 0);
        m_btnWarrior.isSelect = (m_nowDisplayProfression == 1);
        m_btnMage.isSelect = (m_nowDisplayProfression == 2);
        m_btnAuxiliary.isSelect = (m_nowDisplayProfression == 3);
    }

    void ClearRoleList()
    {
        for (int i = 0; i < m_roleList.Count; ++i)
        {
            m_roleList[i].SetData(null);
            m_roleList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The list is built in four steps. It takes the profession's configs, drops unowned roles
    /// whose partner type is not listed, sorts by SortRoleByType, and then moves unowned roles that
    /// can already be activated to the front. The result is published to CGlobalData, and the
    /// scroll view is reset to its start.
    /// </summary>
    void UpdateRoleList()
    {
        int nProfression = m_nowDisplayProfression;
        List<CRoleTypeUnitConfig> roleList = CConfig.RoleOriginal.GetProfessionRoles(nProfression);

        roleList = SortByShowList(roleList);
        roleList.Sort(SortRoleByType);
        roleList = SortByActive(roleList);
        CGlobalData.UpdateNowDisplayRoles(roleList);

        m_dispConfigList = roleList;
        InitScrollViewWrapInfo();
    }

    /// <summary>
    /// Owned roles come before unowned ones. Among owned roles, those in the saved lineup come
    /// first by slot, then higher nAptitude, then higher nRankIndex. Unowned roles sort by
    /// ascending config nAptitude. For example, an owned role in saved slot 2 comes before an owned
    /// role that is not in the lineup, whatever their aptitudes. Ties return 0, and List.Sort is
    /// unstable, so tied roles may change order between rebuilds.
    /// </summary>
    int SortRoleByType(CRoleTypeUnitConfig rConfig1, CRoleTypeUnitConfig rConfig2)
    {
        CRoleUnitData uData1 = CData.role.GetRoleByTypeID(rConfig1.nID);
        CRoleUnitData uData2 = CData.role.GetRoleByTypeID(rConfig2.nID);
        if (uData1 != null && uData2 == null)
        {
            return -1;
        }
        else if (uData1 == null && uData2 != null)
        {
            return 1;
        }
        else if (uData1 != null && uData2 != null)
        {
            int nBattleIndex1 = GetBattleIndex(uData1.nID);
            int nBattleIndex2 = GetBattleIndex(uData2.nID);
            if (nBattleIndex1 > 0 && nBattleIndex2 == 0)
            {
                return -1;
            }
            else if (nBattleIndex1 == 0 && nBattleIndex2 > 0)
            {
                return 1;
            }
            else if (nBattleIndex1 < nBattleIndex2)
            {
                return -1;
            }
            else if (nBattleIndex1 > nBattleIndex2)
            {
                return 1;
            }
            if (uData1.nAptitude > uData2.nAptitude)
            {
                return -1;
            }
            else if (uData1.nAptitude < uData2.nAptitude)
            {
                return 1;
            }

            if (uData1.nRankIndex > uData2.nRankIndex)
            {
                return -1;
            }
            else if (uData1.nRankIndex < uData2.nRankIndex)
            {
                return 1;
            }
        }
        else
        {
            if (rConfig1.nAptitude < rConfig2.nAptitude)
            {
                return -1;
            }
            else if (rConfig1.nAptitude > rConfig2.nAptitude)
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the 1-based position of the role in the saved lineup, or 0 when it is absent. For a
    /// saved lineup [0, 55, 9], role 9 gives 3. Zero IDs never match. This reads the saved lineup,
    /// not the slots being edited.
    /// </summary>
    int GetBattleIndex(long nRoleID)
    {
        long[] saveDupilateRoles = CData.role.nowSaveDuplicateAttRoleList;
        for (int i = 0; i < saveDupilateRoles.Length; ++i)
        {
            if (saveDupilateRoles[i] > 0 && saveDupilateRoles[i] == nRoleID)
            {
                return i + 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Despite the name, this filters rather than sorts. It keeps owned roles, plus unowned ones
    /// whose partner type is shown in the list, in their original order.
    /// </summary>
    List<CRoleTypeUnitConfig> SortByShowList(List<CRoleTypeUnitConfig> roleList)
    {
        List<CRoleTypeUnitConfig> retList = new List<CRoleTypeUnitConfig>();
        for (int i = 0; i < roleList.Count; ++i)
        {
            CRoleUnitData rData = CData.role.GetRoleByTypeID(roleList[i].nID);
            if (rData != null)
            {
                retList.Add(roleList[i]);
            }
            else
            {
                if (CConfig.RoleOriginal.IsShowInListByPartnerType(roleList[i].nPartnerType))
                {
                    retList.Add(roleList[i]);
                }
            }
        }
        return retList;
    }

    /// <summary>
    /// Unowned roles with enough fragments go to the front. If a role needs 30 fragments and 30 are
    /// held, it moves up. That front group is sorted again, and because all its roles are unowned,
    /// this orders them by config aptitude. Every other role keeps its previous relative order
    /// after it.
    /// </summary>
    List<CRoleTypeUnitConfig> SortByActive(List<CRoleTypeUnitConfig> roleList)
    {
        List<CRoleTypeUnitConfig> activeList = new List<CRoleTypeUnitConfig>();
        List<CRoleTypeUnitConfig> unActiveList = new List<CRoleTypeUnitConfig>();
        for (int i = 0; i < roleList.Count; ++i)
        {
            CRoleUnitData uData = CData.role.GetRoleByTypeID(roleList[i].nID);
            if (uData == null)
            {
                int nFragmentNum = CData.item.GetAmountByTypeID(roleList[i].nFragMentTypeID);
                int nNeedNum = CConfig.RoleOriginal.GetRoleActiveSoulNeed(roleList[i].nID);
                if (nFragmentNum >= nNeedNum)
                {
                    activeList.Add(roleList[i]);
                }
                else
                {
                    unActiveList.Add(roleList[i]);
                }
            }
            else
            {
                unActiveList.Add(roleList[i]);
            }
        }

        activeList.Sort(SortRoleByType);
        for (int i = 0; i < unActiveList.Count; ++i)
        {
            activeList.Add(unActiveList[i]);
        }
        return activeList;
    }

    /// <summary>
    /// Updates the state of every pooled cell without rebinding data.
    /// </summary>
    void UpdateRoleInfo()
    {
        for (int i = 0; i < m_roleList.Count; ++i)
        {
            m_roleList[i].UpdateState();
        }
    }

    /// <summary>
    /// Destroying the SpringPanel stops any scroll spring still moving. Resetting the position and
    /// clip offset returns the view to its first cell before the index range is set and the cells
    /// are laid out again.
    /// </summary>
    void InitScrollViewWrapInfo()
    {
        SpringPanel springPanel = m_scRoleList.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            UnityEngine.Object.Destroy(springPanel);
        }
        m_scRoleList.transform.localPosition = Vector3.zero;
        UIPanel panel = m_scRoleList.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = Vector2.zero;
        }

        m_scWrap.minIndex = 0;
        m_scWrap.maxIndex = m_dispConfigList.Count;
        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Binds a pooled cell to m_dispConfigList[realIndex]. A negative realIndex leaves the cell
    /// active without new data. An index past the end hides the cell entirely.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);
            if (realIndex < 0)
            {
                return;
            }

            int nBaseIndex = realIndex;
            // Each cell holds one child named "0", so the loop runs once and nIndex equals
            // realIndex.
            for (int i = 0; i < 1; ++i)
            {
                int nIndex = nBaseIndex + i;
                Transform trans = go.transform.FindChild(i.ToString());
                if (trans != null)
                {
                    RoleListItem item = trans.GetComponent<RoleListItem>();
                    if (null != item)
                    {
                        item.SetData(null);
                        item.gameObject.SetActive(true);
                        if (nIndex < m_dispConfigList.Count && nIndex >= 0)
                        {
                            item.gameObject.SetActive(true);
                            item.isBattleModel = m_isChangeBattleRoleModel;
                            item.showBattleFlag = CheckBattleByType(m_dispConfigList[nIndex].RoleType);
                            item.SetData(m_dispConfigList[nIndex]);
                            // For owned roles the quality effect follows nRankType, 1 to 5
                            // selecting effect 1 to 5 and any other value none. Unowned roles get
                            // no SetQualityEffect call.
                            CRoleUnitData roleData = CData.role.GetRoleByTypeID(m_dispConfigList[nIndex].nID);
                            if (roleData != null)
                            {
                                if (roleData.nRankType == 1)
                                {
                                    item.SetQualityEffect(m_goEffect1);
                                }
                                else if (roleData.nRankType == 2)
                                {
                                    item.SetQualityEffect(m_goEffect2);
                                }
                                else if (roleData.nRankType == 3)
                                {
                                    item.SetQualityEffect(m_goEffect3);
                                }
                                else if (roleData.nRankType == 4)
                                {
                                    item.SetQualityEffect(m_goEffect4);
                                }
                                else if (roleData.nRankType == 5)
                                {
                                    item.SetQualityEffect(m_goEffect5);
                                }
                                else
                                {
                                    item.SetQualityEffect(null);
                                }
                            }
                        }
                        else
                        {
                            item.SetData(null);
                            item.gameObject.SetActive(false);
                            if (i == 0)
                            {
                                go.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Swaps the contents of the drag slot and the drop slot when both indices name a slot. A swap
    /// leaves the set of lineup roles unchanged, so the cell flags stay valid. The global drag
    /// index is reset whether or not a swap happened.
    /// </summary>
    object OnDragRoleFaceEvent(params object[] objs)
    {
        int nDragIndex = EventDispatcher.GetParamValue<int>(0, objs);
        int nDropIndex = EventDispatcher.GetParamValue<int>(1, objs);
        RoleListSelectIcon selectItem1 = GetDragItemByIndex(nDragIndex);
        RoleListSelectIcon selectItem2 = GetDragItemByIndex(nDropIndex);
        if (selectItem1 != null && selectItem2 != null)
        {
            long n1RoleID = selectItem1.roleID;
            int n1RoleType = selectItem1.roleType;
            selectItem1.roleType = selectItem2.roleType;
            selectItem1.roleID = selectItem2.roleID;
            selectItem2.roleType = n1RoleType;
            selectItem2.roleID = n1RoleID;
        }
        CGlobalData.nowDragRoleIndex = 0;
        return null;
    }

    /// <summary>
    /// Finds the slot whose index is nIndex, normally 1 to 3, and returns null for any other value.
    /// </summary>
    public RoleListSelectIcon GetDragItemByIndex(int nIndex)
    {
        if (m_roleFace1.index == nIndex)
        {
            return m_roleFace1;
        }
        else if (m_roleFace2.index == nIndex)
        {
            return m_roleFace2;
        }
        else if (m_roleFace3.index == nIndex)
        {
            return m_roleFace3;
        }
        return null;
    }

    /// <summary>
    /// Skipped while the panel is inactive. Item counts feed SortByActive, so a sync can move roles
    /// into or out of the activatable group.
    /// </summary>
    object OnItemListSyncEvent(params object[] objs)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return null;
        }
        if (CData.role.IsHasActiveRole())
        {
            UpdateRoleList();
        }
        return null;
    }
}
