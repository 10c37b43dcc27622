/*
 * Runs a Unity panel where the player picks which roles go into battle, with behaviour chosen by
 * the global CGlobalData.roleBattleSelectPanelOpenModel. Awake builds the widgets and subscribes
 * to game events. When the panel-load event arrives, it queries role forces and calls InitScreen,
 * which sizes the selection slots, loads guard data, fills slots from the default role list and
 * lists the candidate roles. Clicking a candidate fills or clears a slot, and each change
 * recomputes the force labels. The OK button checks the selection for the current mode, sends the
 * matching request and destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using static CommonDefine;
using Network;

public class BattleRoleSelectPanel : MonoBehaviour
{
	/// <summary>
	/// Picks a slot list on every access from the current open model: the city-master list for the
	/// two OCCUPY_CITY_MASTER models, and the normal list for all others. Changing the global model
	/// while the panel is open therefore changes which slots every method reads and writes.
	/// </summary>
	private List<BattleRoleSelectIcon> selectRoles
	{
		get{
			if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
			{
				return m_cityMasterRoles;
			}
			else
			{
				return m_normalSelectRoles;
			}
		}
		set
		{
			if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
			{
				m_cityMasterRoles = value;
			}
			else
			{
				m_normalSelectRoles = value;
			}
		}
	}

	/// <summary>
	/// Used to recognise this panel in the LoadUIComplete and ShowUIToScreen events, and to build
	/// the names of its load-step events.
	/// </summary>
	private int nUIPanelID = (int)PanelID.RoleBattleSelectPanel;
	/// <summary>
	/// Name of the load-step event that OnUpdateRoleForceEvent fires once the role force reply
	/// arrives. It is empty when no staged load is pending, so later force updates do not advance
	/// loading.
	/// </summary>
	string strQueryPhalanxForceEvent = string.Empty;
	
	/// <summary>
	/// Heights applied to the background sprite in CreateUI. The city-master layout uses the
	/// shorter one.
	/// </summary>
	private const int BG_HEIGHT_NORMAL = 530;
	private const int BG_HEIGHT_CITY_MASTER = 400;
	
	private GameObject m_goMask = null;
	
	private Dictionary<int, int> m_dictCitys;
	
	private ExButton m_btnClose;
	
	private GameObject m_goBtnAll;
	private GameObject m_goBtnWarrior;
	private GameObject m_goBtnMage;
	private GameObject m_goBtnHealer;
	
	private ExButton m_btnOK;
	private ExButton m_btnResetHP;
	
	private UIScrollView m_scrollView = null;
	private BattleRoleItem m_itemCell = null;
	
	/// <summary>
	/// Three normal slots (RoleFace1 to RoleFace3) and MASTER_COPY_ROLE_POS_NUM city-master slots.
	/// Both lists are built in CreateUI whatever the mode, and selectRoles chooses between them.
	/// </summary>
	List<BattleRoleSelectIcon> m_normalSelectRoles = new List<BattleRoleSelectIcon>();
	List<BattleRoleSelectIcon> m_cityMasterRoles = new List<BattleRoleSelectIcon>();
	
	private UILabel m_labelTotalForce = null;
	private UILabel m_labelPhalanxForce = null;
	private UILabel m_labelCityMasterRoleForceNeed = null;

	/// <summary>
	/// Where the total force label is placed. POS_2 is used in PHALANX_TEMP mode, where the phalanx
	/// label is hidden. POS_1 is used otherwise, with both labels shown.
	/// </summary>
	private readonly Vector3 TOTAL_FORCE_POS_2 = new Vector3(284,-150+-45,0);
	private readonly Vector3 TOTAL_FORCE_POS_1 = new Vector3(-26,-120+-45,0);
	private readonly Color UNSELECT_COLOR = new Color(0.6f, 0.64f, 0.79f);
	
	private GameObject add1;
	private GameObject add2;

	private UILabel m_labelExpeditionLevel;
	private UISprite m_spriteBtnBg;

	/// <summary>
	/// Profession filter passed to CData.role.GetProfessionRoles. 0 is the All button, and 1 to 3
	/// are the Warrior, Mage and Healer buttons.
	/// </summary>
	int m_nNowSelectProfressType = 0;

	/// <summary>
	/// Slots are laid out centred on the second normal icon's position, with posWidth units between
	/// the centres of neighbouring slots.
	/// </summary>
	private Vector3 posCenter = Vector3.zero;
	private int posWidth = 140;

	/// <summary>
	/// The starting value is overwritten by InitScreen. It is read only in OnClickItemEvent, to
	/// allow replacing the one slot when the mode permits a single role.
	/// </summary>
	private int maxSelectRoles = (GuardDefineBase.MAIN_COPY_ROLE_POS_ATTACKER_NUM + GuardDefineBase.MAIN_COPY_ROLE_POS_DEFENDER_NUM);
	
	GameObject m_goNormalRoleInfo = null;
	GameObject m_gotCityMasterRoleInfo = null;
	
	/// <summary>
	/// Sum of base force and phalanx bonus over the filled slots, kept by UpdateForce. The OK
	/// button compares it against the required force in OCCUPY_CITY_MASTER_ATTACK mode.
	/// </summary>
	private int m_nTotalForce = 0;

	GameObject m_goGuiZhenRoleInfo = null;
	UILabel m_txtGuiZhenDesc = null;
	UIRoleIconObject m_GuiZhenRoleFaceIcon = null;
	UILabel m_GuiZhenRoleName = null;
	UILabel m_GuiZhenRoleLevel = null;
	UILabel m_GuiZhenRoleForce = null;
	UILabel m_GuiZhenGuardCity = null;
	/// <summary>
	/// Set only by a successful OK in GUI_ZHEN mode, so OnHiddenDone keeps the chosen role in
	/// CGlobalData instead of clearing it.
	/// </summary>
	bool m_isGuiZhenClickOK = false;

	/// <summary>
	/// nUILoadStep counts the step events that have been registered. nUILoadStepCur counts how many
	/// of them have fired. Loading completes when the two are equal.
	/// </summary>
	int nUILoadStepCur = 0;
	int nUILoadStep = 0;

	/// <summary>
	/// Working set of guard records keyed by role id, filled in InitRoleData. In
	/// OCCUPY_CITY_MASTER_ATTACK_DEFINE mode it is edited locally as slots change, and it reaches
	/// the server only when OK calls SetCityGuardRoles.
	/// </summary>
	private Dictionary<long, GuardRoleInfo> m_dictGuardRoles = new Dictionary<long, GuardRoleInfo>();
	/// <summary>
	/// Pool of list cells cloned from m_itemCell. Cells are reused by GetCell and hidden, not
	/// destroyed, by ResetDisplayObject.
	/// </summary>
	private List<BattleRoleItem> roleList = new List<BattleRoleItem>();
	
	/// <summary>
	/// Widgets are attached before the handlers are registered, because the handlers touch labels
	/// and slots that CreateUI sets up.
	/// </summary>
	void Awake()
	{
		CreateUI();
		EventDispatcher.GameWorld.Regist("LoadUIComplete",OnLoadUICompleteEvent);
		EventDispatcher.GameWorld.Regist("strGetRoleForce",OnUpdateRoleForceEvent);
		EventDispatcher.GameWorld.Regist("strOccupyBattle",onCityBattleEvent);
		EventDispatcher.GameWorld.Regist("strOccupyCityRoleSet",onSetCityDefinedRolesEvent);
		EventDispatcher.GameWorld.Regist("strBattleRoleSelectDrag",onDragFaceEvent);
		EventDispatcher.GameWorld.Regist("strTypeResetGeneralsLeftLife",OnShowRoleHP);
		EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
	}
	
	/// <summary>
	/// Removes the same handler pairs as Awake, plus any step events still registered, so a
	/// destroyed panel receives no more callbacks.
	/// </summary>
	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete",OnLoadUICompleteEvent);
		EventDispatcher.GameWorld.UnRegist("strGetRoleForce",OnUpdateRoleForceEvent);
		EventDispatcher.GameWorld.UnRegist("strOccupyBattle",onCityBattleEvent);
		EventDispatcher.GameWorld.UnRegist("strOccupyCityRoleSet",onSetCityDefinedRolesEvent);
		EventDispatcher.GameWorld.UnRegist("strBattleRoleSelectDrag",onDragFaceEvent);
		EventDispatcher.GameWorld.UnRegist("strTypeResetGeneralsLeftLife",OnShowRoleHP);
		EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
		UnRegisterUILoadStepEvent();
	}
	
	/// <summary>
	/// Every path passed here must exist in the prefab, because the attached labels, buttons and
	/// icons are used later without null checks. The layout depends on the open model as it is when
	/// CreateUI runs.
	/// </summary>
	void CreateUI()
	{
		Utils.AttachGameObjectByPath(ref m_goMask, this.transform, "Mask", false, true);
		Utils.UIOnClick(m_goMask, OnClickMaskEvent, true);
		
		Utils.AttachGameObjectByPath(ref m_goBtnAll, this.transform, "PanelMain/BtnAll", false, true);
		Utils.UIOnClick(m_goBtnAll, OnBtnAllClick, true);
		
		Utils.AttachGameObjectByPath(ref m_goBtnWarrior, this.transform, "PanelMain/BtnWarrior", false, true);
		Utils.UIOnClick(m_goBtnWarrior, OnBtnWarriorClick, true);
		
		Utils.AttachGameObjectByPath(ref m_goBtnMage, this.transform, "PanelMain/BtnMage", false, true);
		Utils.UIOnClick(m_goBtnMage, OnBtnMageClick, true);
		
		Utils.AttachGameObjectByPath(ref m_goBtnHealer, this.transform, "PanelMain/BtnHealer", false, true);
		Utils.UIOnClick(m_goBtnHealer, OnBtnHealerClick, true);
		
		Utils.AttachComponentByPath(ref m_btnOK, this.transform, "PanelMain/BtnOK", false, true);
		Utils.UIOnClick(m_btnOK.gameObject, OnBtnOKClick, true);
		m_btnOK.useDefaultSound = false;

		Utils.AttachComponentByPath(ref m_btnResetHP, this.transform, "PanelMain/BtnResetHp", false, true);
		Utils.UIOnClick(m_btnResetHP.gameObject, OnBtnResetHP, true);

		Utils.AttachComponentByPath(ref m_btnClose, this.transform, "PanelMain/BtnClose", false, true);
		Utils.UIOnClick(m_btnClose.gameObject, OnClickMaskEvent, true);
		
		//-----
		Utils.AttachComponentByPath(ref m_scrollView, this.transform, "PanelMain/Scroll View", false, true);
		
		Utils.AttachComponentByPath(ref m_itemCell, this.transform, "PanelMain/Scroll View/RoleItemCell", false, true);
		m_itemCell.IsActive = false;
		//-----
		
		Utils.AttachComponentByPath(ref m_labelTotalForce, this.transform, "PanelMain/LabelTotalForce", false, true);
		m_labelTotalForce.text = "0";
		
		Utils.AttachComponentByPath(ref m_labelPhalanxForce, this.transform, "PanelMain/LabelPhalanxForce", false, true);
		m_labelPhalanxForce.text = "0";
		
		add1 = Utils.FindChildByPath(this.transform, "PanelMain/SelectRoleInfo/add1", true);
		add2 = Utils.FindChildByPath(this.transform, "PanelMain/SelectRoleInfo/add2", true);

		m_labelExpeditionLevel = Utils.FindChildComponentByPath<UILabel>(this.gameObject, "PanelMain/SelectRoleInfo/LabelExpeditionLevel", true);
		m_labelExpeditionLevel.alpha = 0;
		
		// Each icon's index is 1-based and is the value that the drag event refers to when
		// swapping two slots.
		for(int i = 1 ; i <= 3 ; i++)
		{
			string path = "PanelMain/SelectRoleInfo/RoleFace" + i;
			BattleRoleSelectIcon icon = Utils.FindChildComponentByPath<BattleRoleSelectIcon>(this.transform, path, true);
			Utils.UIOnClick(icon.gameObject, OnClickSelectRoleEvent, true);
			icon.index = i;
			icon.dragObject = null;
			m_normalSelectRoles.Add(icon);
			if (i == 2)
			{
				// The middle icon's position becomes the centre for InitScreen's slot layout.
				posCenter = icon.transform.localPosition;
			}
		}
		
		Utils.AttachGameObjectByPath(ref m_goNormalRoleInfo, this.transform, "PanelMain/SelectRoleInfo", false, true);
		Utils.AttachGameObjectByPath(ref m_gotCityMasterRoleInfo, this.transform, "PanelMain/SelectCityMasterRoleInfo", false, true);
		Utils.AttachComponentByPath(ref m_spriteBtnBg, this.transform, "PanelMain/bg", false, true);
		// Shows either the normal or the city-master slot group and sets the background height to
		// match.
		if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
		{
			Utils.SetActiveSafety(m_gotCityMasterRoleInfo,true);
			Utils.SetActiveSafety(m_goNormalRoleInfo,false);
			if(m_spriteBtnBg != null)
			{
				m_spriteBtnBg.height = BG_HEIGHT_CITY_MASTER;
			}
		}else {
			Utils.SetActiveSafety(m_gotCityMasterRoleInfo,false);
			Utils.SetActiveSafety(m_goNormalRoleInfo,true);
			if(m_spriteBtnBg != null)
			{
				m_spriteBtnBg.height = BG_HEIGHT_NORMAL;
			}
		}
		
		Utils.AttachComponentByPath(ref m_labelCityMasterRoleForceNeed, this.transform, "PanelMain/SelectCityMasterRoleInfo/LabelForceNeed", false, true);
		m_labelCityMasterRoleForceNeed.alpha = 0;
		
		// City-master slots use the same click handler and 1-based indexes as the normal slots.
		for(int i = 1 ; i <= GuardDefineBase.MASTER_COPY_ROLE_POS_NUM ; i++)
		{
			string path = "PanelMain/SelectCityMasterRoleInfo/RoleFace" + i;
			BattleRoleSelectIcon icon = Utils.FindChildComponentByPath<BattleRoleSelectIcon>(this.transform, path, true);
			Utils.UIOnClick(icon.gameObject, OnClickSelectRoleEvent, true);
			icon.index = i;
			icon.dragObject = null;
			m_cityMasterRoles.Add(icon);
		}

		// In PHALANX_TEMP the phalanx bonus is not counted, so its label is hidden and the total
		// label moves to the other position.
		if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.PHALANX_TEMP)
		{
			m_labelPhalanxForce.alpha = 0;
			m_labelPhalanxForce.transform.localPosition = TOTAL_FORCE_POS_2;
		}else{
			m_labelPhalanxForce.alpha = 1;
			m_labelTotalForce.transform.localPosition = TOTAL_FORCE_POS_1;
		}
		
		// Only this mode needs the city-to-guard-position map that AddCityGuard reads.
		if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
		{
			InitCityGuardData();
		}
		
		// In these single-role modes the add1 and add2 markers are hidden.
		if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.BGMZ 
		   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.COMMON_PHALANX_TEAM_SET 
		   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.PHALANX_TEMP)
		{
			add1.SetActive(false);
			add2.SetActive(false);
		}
		// The required-level hint is shown only when the configured minimum level is positive.
		if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.MIRROR 
		   && CConfig.Config.expeditionDuplicateRolesBottomLevel > 0)
		{
			m_labelExpeditionLevel.alpha = 1;
			m_labelExpeditionLevel.text = CConfig.CString.FormatStr("expedition_duplicate_require_level",CConfig.Config.expeditionDuplicateRolesBottomLevel);
		}
		
		Utils.AttachGameObjectByPath(ref m_goGuiZhenRoleInfo, this.transform, "PanelMain/SelectGuiZhenRoleInfo", false, true);
		// GUI_ZHEN hides both slot groups and both force labels and shows its own role card
		// instead.
		if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUI_ZHEN)
		{
			Utils.SetActiveSafety(m_gotCityMasterRoleInfo,false);
			Utils.SetActiveSafety(m_goNormalRoleInfo,false);
			Utils.SetActiveSafety(m_goGuiZhenRoleInfo,true);
			Utils.SetActiveSafety(m_labelPhalanxForce.gameObject,false);
			Utils.SetActiveSafety(m_labelTotalForce.gameObject,false);

			if(m_spriteBtnBg != null)
			{
				m_spriteBtnBg.height = BG_HEIGHT_NORMAL;
			}
		}else{
			Utils.SetActiveSafety(m_goGuiZhenRoleInfo,false);
		}

		// The GUI_ZHEN card widgets are attached in every mode, so those child paths must exist
		// even when the card stays hidden.
		Utils.AttachComponentByPath(ref m_GuiZhenRoleFaceIcon,m_goGuiZhenRoleInfo.transform,"RoleInfo/RoleFace",false,true);
		Utils.UIOnClick(m_GuiZhenRoleFaceIcon.gameObject,OnBtnGuiZhenSelectRoleClick, true);
		Utils.AttachComponentByPath(ref m_GuiZhenRoleName,m_goGuiZhenRoleInfo.transform,"RoleInfo/txtRoleName",false,true);
		Utils.AttachComponentByPath(ref m_GuiZhenRoleLevel,m_goGuiZhenRoleInfo.transform,"RoleInfo/txtRoleLevel",false,true);
		Utils.AttachComponentByPath(ref m_GuiZhenRoleForce,m_goGuiZhenRoleInfo.transform,"RoleInfo/txtForce",false,true);
		Utils.SetActiveSafety(m_GuiZhenRoleForce.gameObject,false);
		Utils.AttachComponentByPath(ref m_GuiZhenGuardCity,m_goGuiZhenRoleInfo.transform,"RoleInfo/txtCityName",false,true);
		Utils.SetActiveSafety(m_GuiZhenGuardCity.gameObject,false);
		Utils.AttachComponentByPath(ref m_txtGuiZhenDesc,m_goGuiZhenRoleInfo.transform,"GuiZhenLabel",false,true);
		m_txtGuiZhenDesc.text = string.Empty;
	}
	
	void OnClickMaskEvent(GameObject go)
	{
		CloseMe();
	}

	void CloseMe()
	{
		OnHiddenDone();
	}
	
	/// <summary>
	/// The panel is destroyed first and the globals are reset afterwards. In GUI_ZHEN mode, closing
	/// without OK clears the pending selection and its flags.
	/// </summary>
	void OnHiddenDone()
	{
		CUIManager.singleton.DestroyUI(this.gameObject);
		if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUI_ZHEN && !m_isGuiZhenClickOK)
		{
			CGlobalData.nGuiZhenSelectRoleData = null;
			CGlobalData.isGuiZhenSelectPanelHasData = false;
			CGlobalData.isGuiZhenRole = false;
		}
	}


	/// <summary>
	/// Parameter 0 is the panel id and parameter 2 is the delayed-load flag. A value of 1 starts a
	/// staged load that reports completion through DelayLoadUICallBack; any other value builds the
	/// screen at once.
	/// </summary>
	private object OnLoadUICompleteEvent(params object[] objs)
	{
		int nPanel = EventDispatcher.GetParamValue<int>(0, objs);
		if(nPanel == nUIPanelID)
		{
			int unloadFlag = EventDispatcher.GetParamValue<int>(2, objs);
			if(unloadFlag == 1)
			{
				RegisterUILoadStepEvent();
			}
			else
			{
				CData.role.QueryPhalanxForce();
				UpdateFullRolesForce();
				InitScreen();   
			}
		}
		return null;
	}

	/// <summary>
	/// Registers a single step event for the phalanx force query and then builds the screen. The
	/// event name is stored before the queries go out, because OnUpdateRoleForceEvent reads it when
	/// the force reply arrives.
	/// </summary>
	private void RegisterUILoadStepEvent()
	{
		// Removes any step events left from an earlier staged load before the counters are reset.
		if (nUILoadStep > 0)
		{
			UnRegisterUILoadStepEvent();
		}

		nUILoadStepCur = 0;
		nUILoadStep = 0;

		strQueryPhalanxForceEvent = string.Empty;
		string strEvent = string.Empty; 

		// GetLoadUILoadEventStepString is called with the step number before the post-increment,
		// so this first step is 0 and nUILoadStep becomes 1.
		strEvent = CUIManager.singleton.GetLoadUILoadEventStepString(nUIPanelID, nUILoadStep++);
		EventDispatcher.GameWorld.Regist(strEvent, OnUILoadStepEvent);
		strQueryPhalanxForceEvent = strEvent;

		UpdateFullRolesForce();
		CData.role.QueryPhalanxForce();

		InitScreen();
	}

	/// <summary>
	/// Rebuilds each name from its step number (0 to nUILoadStep-1) to unregister it, so the
	/// counters must still hold their old values when this loop runs.
	/// </summary>
	private void UnRegisterUILoadStepEvent()
	{
		for (int i = 0; i < nUILoadStep; ++i)
		{
			string strEvent = CUIManager.singleton.GetLoadUILoadEventStepString(nUIPanelID, i); 
			EventDispatcher.GameWorld.UnRegist(strEvent, OnUILoadStepEvent);
		}

		nUILoadStepCur = 0;
		nUILoadStep = 0;
		strQueryPhalanxForceEvent = string.Empty;
	}

	/// <summary>
	/// Once every registered step has fired, this unregisters the handlers and tells the UI manager
	/// that the delayed load has finished. With one step, the first call completes the load.
	/// </summary>
	private object OnUILoadStepEvent(object[] objs)
	{
		++nUILoadStepCur;
		if (nUILoadStepCur >= nUILoadStep)
		{
			UnRegisterUILoadStepEvent();
			EventDispatcher.GameWorld.DispatchEvent("DelayLoadUICallBack", nUIPanelID);
		}
		return null;
	}
	
	/// <summary>
	/// Fired on strTypeResetGeneralsLeftLife. It rebuilds the slots and the full list so the new HP
	/// values show.
	/// </summary>
	private object OnShowRoleHP(object[] objs)
	{
		InitScreen();
		UpdateDisplay(true);
		return null;
	}

	/// <summary>
	/// Closes this panel when the born-setting panel is shown. Any other panel id is ignored.
	/// </summary>
	private object OnShowUIEvent(params object[] objs)
	{
		int eUIPanel = EventDispatcher.GetParamValue<int>(0, objs);
		switch (eUIPanel)
		{
		case (int)PanelID.BornSettingPanel:
			{
				CloseMe();
				break;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Decides how many slots the mode allows, lays them out and hides the extras, then loads guard
	/// data, fills the slots, resets the filter to All and shows the HP reset button only in
	/// TREASURE_ACTIVE.
	/// </summary>
	void InitScreen()
	{
		// Defaults to the size of the current slot list. The branches below widen it to attacker
		// plus defender count, or narrow it to 1 for single-role modes.
		int nMaxSelect = selectRoles.Count;
		if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_MAIN_ATTACK
		   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.ARENA
		   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.BOSS
		   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.BOSS_BASE
		   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.TREASURE_ACTIVE
		   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.MIRROR
		   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.DUPLICATE_STATE
		   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.DUPLICATE_BGMZ
		   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUILDWAR)
		{
			nMaxSelect = (GuardDefineBase.MAIN_COPY_ROLE_POS_ATTACKER_NUM + GuardDefineBase.MAIN_COPY_ROLE_POS_DEFENDER_NUM);
		}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.BGMZ
		        || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.COMMON_PHALANX_TEAM_SET
		        || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.PHALANX_TEMP
				|| CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUI_ZHEN)
		{
			// These single-role modes allow exactly one slot, and OnClickItemEvent then swaps the
			// role instead of refusing a second one.
			nMaxSelect = 1;
		}
		
		if(CGlobalData.roleBattleSelectPanelOpenModel != OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK 
		   && CGlobalData.roleBattleSelectPanelOpenModel != OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
		{
			//-------
			float minX = posCenter.x - posWidth * (nMaxSelect - 1) * 1.0f / 2.0f;
			// Slots are centred on posCenter. For example, with 3 slots and posWidth 140, minX is
			// centre-140 and the slots sit at centre-140, centre and centre+140; with 1 slot it
			// sits at the centre. If nMaxSelect is larger than the list, every icon is shown.
			for(int i = 0 ; i < selectRoles.Count ; i++)
			{
				if(i < nMaxSelect)
				{
					selectRoles[i].gameObject.SetActive(true);
					selectRoles[i].transform.localPosition = new Vector3(minX + posWidth * i, posCenter.y, posCenter.z);
				}
				else
				{
					selectRoles[i].gameObject.SetActive(false);
				}
			}
			//-------
		}
		else
		{
			// City-master layouts keep their prefab positions; only the slot count is set.
			nMaxSelect = GuardDefineBase.MASTER_COPY_ROLE_POS_NUM;
		}
		
		// maxSelectRoles is stored before the slots are filled and the list is drawn, because
		// click handling reads it.
		maxSelectRoles = nMaxSelect;
		
		InitRoleData();
		ShowSelectRole();
		
		// Resetting the filter before SwitchCurrentSelectBtn keeps the highlighted button in step
		// with the list. UpdateDisplay is not called here; the list is built on the next filter
		// click or reset event.
		m_nNowSelectProfressType = 0;
		SwitchCurrentSelectBtn();
		
		if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.TREASURE_ACTIVE)
		{
			Utils.SetActiveSafety(m_btnResetHP.gameObject,true);
		}else {
			Utils.SetActiveSafety(m_btnResetHP.gameObject,false);
		}

	}

	/// <summary>
	/// Fills slots in order from CGlobalData.roleBattleSelectPanelDefaultSelectRoles, skipping
	/// roles the mode treats as dead, and then recomputes force. nCnt is the next slot to fill, so
	/// skipped roles leave no gaps.
	/// </summary>
	private void ShowSelectRole()
	{
		int nCnt = 0;
		for(int i = 0 ; i < CGlobalData.roleBattleSelectPanelDefaultSelectRoles.Count ; i++)
		{
			// An id with no matching role falls to the else branch, which only
			// OCCUPY_CITY_MASTER_ATTACK_DEFINE uses.
			CRoleUnitData data = CData.role.GetRoleByID(CGlobalData.roleBattleSelectPanelDefaultSelectRoles[i]);
			if(data != null)
			{
				// Each mode reads life from its own source. A role with no life record in BOSS,
				// TREASURE_ACTIVE or MIRROR is still placed, but GUILDWAR needs a positive HP
				// value.
				if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.BOSS)
				{
					CDuplicateNMRQRoleUnitData roleData = CData.duplicate.GetNMRQRoleByID(data.nID);
					if(roleData != null && roleData.nLife <= 0)
					{
						continue;
					}
				}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUILDWAR)
				{
					int nState=0;
					int nLife = CData.guildwar.GetRoleHp(data.nID, ref nState);
					if(nLife <= 0)
					{
						continue;
					}
				}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.TREASURE_ACTIVE)
				{
					stGeneralLeftLife roleData = CData.duplicate.GetGeneralLeftLife(data.nID);
					if(roleData != null && roleData.nLife <= 0)
					{
						continue;
					}
				}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.MIRROR)
				{
					CRoleUnitData roleData = CData.role.GetRoleByID(data.nID);
					if(roleData != null && roleData.nExpeditionLeftLife <= 0)
					{
						continue;
					}
				}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.PHALANX_TEMP)
				{
					//陣法設定臨時佈陣需要拿到被選中的武將並放到第一個選擇框中
					//begin
					if(data.nID == CGlobalData.nPhalanxRoleID)
					{
						selectRoles[0].SetData(data.nID);
					}
					//end
					continue;
				}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
				{
					// Life is looked up by role type in the current city's official info. With no
					// info or type id 0, nHp stays 0 and the role is skipped.
					float nHp = 0;
					if(CData.cityInfo.nowCityOfficalInfo != null){
						int nRoleType = data.nTypeID;
						if(nRoleType != 0)
							nHp = CData.cityInfo.nowCityOfficalInfo.GetMasterRoleLife(nRoleType);
					}
					if(nHp <= 0)
					{
						continue;
					}
				}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUI_ZHEN)
				{
					// GUI_ZHEN never fills slots. It only redraws the role card once per default
					// entry, from the global selection.
					if(CGlobalData.nGuiZhenSelectRoleData != null)
					{
						SetSelectGuiZhenRoleInfo(CGlobalData.nGuiZhenSelectRoleData.nID);
					}
					continue;
				}
				
				// Defaults beyond the slot count are dropped.
				if(nCnt < selectRoles.Count)
				{
					selectRoles[nCnt].SetData(data.nID);
					nCnt++;
				}
			}else {
				// An unknown id in this mode still takes a slot as empty, so defender positions
				// stay aligned. For example, defaults [A, missing, B] give slots A, 0, B.
				if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
				{
					if(nCnt < selectRoles.Count)
					{
						selectRoles[nCnt].SetData((long)0);
						nCnt++;
					}
				}
			}
		}
		
		// Any slots after the last default are cleared so that stale ids do not remain.
		if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
		{
			for(int i = nCnt ; i < selectRoles.Count ; i++)
			{
				selectRoles[i].SetData((long)0);
			}
		}

		UpdateForce();
	}
	
	/// <summary>
	/// For each slot, adds the role's force without phalanx bonus plus the phalanx bonus for its
	/// slot index and attack type. The bonus part is skipped in PHALANX_TEMP. Empty slots still
	/// advance the index.
	/// </summary>
	void UpdateForce()
	{
		m_nTotalForce = 0;
		int nPhalanxForce = 0;
		int index = 0;
		for(int i = 0 ; i < selectRoles.Count ; i++)
		{
			long nRoleID = selectRoles[i].GetRoleID();
			if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK
			   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
			{
				// In city-master modes the defender group restarts at phalanx index 0. For
				// example, if MASTER_COPY_ROLE_POS_MAIN_NUM were 3, slot 3 (the fourth) would use
				// index 0.
				if(i == GuardDefineBase.MASTER_COPY_ROLE_POS_MAIN_NUM)
				{
					index = 0;
				}
			}
			CRoleUnitData data = CData.role.GetRoleByID(nRoleID);
			if(data != null)
			{
				// The base force is queried without the phalanx bonus, so the bonus is added once,
				// separately, below.
				m_nTotalForce += data.GetRoleForce(ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS);
				
				if(CGlobalData.roleBattleSelectPanelOpenModel != OPEN_MODEL.PHALANX_TEMP) //tip不需要加成
				{
					CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(data.nTypeID);
					if(config != null)
					{
						m_nTotalForce += CData.role.GetSinglePhalanxForceBouns(index, config.nAttackType);
						nPhalanxForce += CData.role.GetSinglePhalanxForceBouns(index, config.nAttackType);
					}
				}
			}
			
			index++;
		}
		m_labelTotalForce.text = m_nTotalForce.ToString();
		// The phalanx label shows 0 until the player level system is open, but the total still
		// includes the bonus.
		if(CData.playerInfo.IsFunOpen(FUNCTION_OPEN_INDEX_DEFINE.PlayerLevelSystem))
		{
			m_labelPhalanxForce.text = nPhalanxForce.ToString();
		}else{
			m_labelPhalanxForce.text = "0";
		}

		// The required-force line appears only when a non-zero requirement is set. It shows the
		// requirement followed by either the can-battle text in green or the shortfall in red; for
		// example, need 5000 and total 4200 gives -800.
		if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK
		   && CGlobalData.nowCityMasterRoleSelectForceNeed != 0)
		{
			m_labelCityMasterRoleForceNeed.alpha = 1;
			string strValue = Utils.FormatString("[ffd97d]", CGlobalData.nowCityMasterRoleSelectForceNeed);
			if(m_nTotalForce >= CGlobalData.nowCityMasterRoleSelectForceNeed)
			{
				strValue = Utils.FormatString(strValue, "(", "[a2ff00]", CConfig.CString.GetStr("arena_can_battle"), "[-]", ")");
			}else 
			{
				strValue = Utils.FormatString(strValue, "(", "[ff3131]", "-", CGlobalData.nowCityMasterRoleSelectForceNeed - m_nTotalForce, "[-]", ")");
			}
			m_labelCityMasterRoleForceNeed.text = strValue;
		}
	}
	
	/// <summary>
	/// With isReset it rebuilds the whole list for the current profession filter. Without it, it
	/// only refreshes the selection flags on the cells already shown.
	/// </summary>
	public void UpdateDisplay(bool isReset = false)
	{
		if(isReset)
		{
			ResetDisplayObject();
			
			//-----
			List<CRoleUnitData> roleList = CData.role.GetProfessionRoles(m_nNowSelectProfressType);
			// Inside this branch roleList is the local list of role data, not the cell pool field.
			// It is sorted with defaults first, then by force, star and level.
			roleList.Sort(SortRoleByData);
			//-----
			
			for(int i = 0 ; i < roleList.Count ; i++)
			{
				// Filters by mode first, so filtered roles never take a cell.
				if(!CanRolesAdd(roleList[i]))
				{
					continue;
				}
				// GUI_ZHEN checks the role or the weapon depending on CGlobalData.isGuiZhenRole,
				// and records that at least one role passed.
				if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUI_ZHEN)
				{
					if(!CData.guiZhen.IsCanRoleGuiZhen(roleList[i]) && CGlobalData.isGuiZhenRole)
					{
						continue;
					}
					if(!CData.guiZhen.IsCanWeaponGuiZhen(roleList[i]) && !CGlobalData.isGuiZhenRole)
					{
						continue;
					}
					CGlobalData.isGuiZhenSelectPanelHasData = true;
				}
				BattleRoleItem item = GetCell();
				
				// ResetDisplayObject clears data on pooled cells, so they are given this role's
				// guard record here, which is the shared instance when one exists.
				if(item.data == null) 
				{
					item.data = GetGuardRoleInfoByRoleId(roleList[i].nID);
				}
				
				if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.BOSS)
				{
					CDuplicateNMRQRoleUnitData roleData = CData.duplicate.GetNMRQRoleByID(roleList[i].nID);
					if(roleData != null)
					{
						item.UpdateHP(roleData.nLife, roleData.nMaxLife, true);
					}
				}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUILDWAR)
				{
					int nState = 0;
					int nLife = CData.guildwar.GetRoleHp(roleList[i].nID, ref nState);
					if(nLife >= 0)
					{
						// Guild war HP is shown out of a fixed 1000, and the cell is also given
						// the role's guard state.
						item.UpdateHP(nLife, 1000, false);
						item.SetGuildWarModel(nState);
					}
				}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.MIRROR)
				{
					CRoleUnitData roleData = CData.role.GetRoleByID(roleList[i].nID);
					if(roleData != null)
					{
						// Expedition remaining life is shown against the role's full life as the
						// maximum.
						item.UpdateHP(roleData.nExpeditionLeftLife, roleData.nLife, true); //特殊的写法
					}
				}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.TREASURE_ACTIVE)
				{
					CRoleUnitData roleData = roleList[i];
					if(roleData != null)
					{
						stGeneralLeftLife leftLife = CData.duplicate.GetGeneralLeftLife(roleList[i].nID);
						if(leftLife != null)
						{
							item.UpdateHP(leftLife.nLife, leftLife.nMaxLife, true);
						}else {
							item.UpdateHP(roleData.nLife, roleData.nLife, true);
						}
					}
				}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE) //攻城首席武將列表
				{
					// The master role life is scaled by 1000 against a maximum of 1000, so a value
					// of 0.35 shows as 350 of 1000.
					float nLife = 0.0f;
					if(CData.cityInfo.nowCityOfficalInfo != null){
						int nRoleType = item.GetRoleTypeID();
						if(nRoleType != 0)
							nLife = CData.cityInfo.nowCityOfficalInfo.GetMasterRoleLife(nRoleType);
					}
					int nLifePercent = (int)(nLife * 1000);
					int nLiftPercentMax = 1000;
					item.UpdateHP(nLifePercent, nLiftPercentMax, true);
				}

				// In PHALANX_TEMP, default roles other than the one being placed are marked
				// non-selectable and skip the selection check, so they cannot be picked again.
				if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_MAIN_ATTACK || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK)
				{
					item.isCityMode = true;
				}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.PHALANX_TEMP)
				{
					bool isDefaultSelect = false;
					List<long> defaultRoleIDs = CGlobalData.roleBattleSelectPanelDefaultSelectRoles;
					for(int j = 0 ; j < defaultRoleIDs.Count ; j++)
					{
						if(roleList[i].nID == defaultRoleIDs[j] && defaultRoleIDs[j] != CGlobalData.nPhalanxRoleID)
						{
							item.isZhenFaMode = false;
							isDefaultSelect = true;
							break;
						}
					}
					if(isDefaultSelect) continue;
					item.isZhenFaMode = true;
				}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUI_ZHEN)
				{
					// GUI_ZHEN marks only the role held in the global selection and skips the
					// slot-based check below.
					if(CGlobalData.nGuiZhenSelectRoleData != null)
					{
						item.isSelect = item.data.nRoleID == CGlobalData.nGuiZhenSelectRoleData.nID;
					}
					continue;
				}

				// A role counts as selected when it sits in a slot or already guards a city in the
				// occupy modes.
				if(CheckSelect(roleList[i].nID) || CheckCityGuard(roleList[i].nID))
				{
					item.isSelect = true;
				}else {
					item.isSelect = false;
				}
			}

			// Shows the not-conform text when no role passed the GUI_ZHEN filters, then resets the
			// flag for the next rebuild.
			if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUI_ZHEN)
			{
				if(CGlobalData.isGuiZhenSelectPanelHasData)
				{
					m_txtGuiZhenDesc.text = string.Empty;
				}else{
					m_txtGuiZhenDesc.text = CConfig.CString.FormatStr("guizhen_not_conform");
				}
				CGlobalData.isGuiZhenSelectPanelHasData = false;
			}
		}else{
			// Here roleList is the cell pool. Only visible cells with data are updated; no cells
			// are added or moved.
			for(int i = 0 ; i < roleList.Count ; i++)
			{
				if(roleList[i].IsActive && roleList[i].data != null)
				{
					CRoleUnitData data = CData.role.GetRoleByID(roleList[i].data.nRoleID);
					if(data != null)
					{
						if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.PHALANX_TEMP)
						{
							bool isDefaultSelect = false;
							List<long> defaultRoleIDs = CGlobalData.roleBattleSelectPanelDefaultSelectRoles;
							for(int j = 0 ; j < defaultRoleIDs.Count ; j++)
							{
								if(data.nID == defaultRoleIDs[j] && defaultRoleIDs[j] != CGlobalData.nPhalanxRoleID)
								{
									roleList[i].isZhenFaMode = false;
									isDefaultSelect = true;
									break;
								}
							}
							if(isDefaultSelect) continue;
							roleList[i].isZhenFaMode = true;
						}
						if(CheckSelect(data.nID) || CheckCityGuard(data.nID))
						{
							roleList[i].isSelect = true;
						}else {
							roleList[i].isSelect = false;
						}
					}
				}
			}			
		}
		
		// Refreshes the scroll view's panel after cells change, when it has one.
		if(m_scrollView.panel != null)
		{
			m_scrollView.panel.Refresh();
		}
	}
	
	/// <summary>
	/// Groups guard records by city id. Roles with no record get a fresh record from
	/// GetGuardRoleInfoByRoleId, so they fall under its default city id.
	/// </summary>
	private Dictionary<int, List<GuardRoleInfo>> GetCityRoles(List<CRoleUnitData> roleList)
	{
		Dictionary<int, List<GuardRoleInfo>> infos = new Dictionary<int, List<GuardRoleInfo>>();
		for(int i = 0 ; i < roleList.Count ; i++)
		{
			GuardRoleInfo info = GetGuardRoleInfoByRoleId(roleList[i].nID);
			if(infos.ContainsKey(info.nCityID))
			{
				infos[info.nCityID].Add(info);
			}else {
				List<GuardRoleInfo> tempInfos = new List<GuardRoleInfo>();
				tempInfos.Add(info);
				infos.Add(info.nCityID, tempInfos);
			}
		}
		return infos;
	}
	
	/// <summary>
	/// 排序规则
	/// 选中布阵的武将 --> 根据战力排序(阵法加成无关) --> 根据星等排序 --> 根据等级排序 
	/// </summary>
	/// <returns>The role by data.</returns>
	/// <param name="rData1">R data1.</param>
	/// <param name="rData2">R data2.</param>
	private int SortRoleByData(CRoleUnitData rData1, CRoleUnitData rData2)
	{
		// Contains is a linear scan of the default list and runs for every comparison.
		bool isDefault1 = CGlobalData.roleBattleSelectPanelDefaultSelectRoles.Contains(rData1.nID);
		bool isDefault2 = CGlobalData.roleBattleSelectPanelDefaultSelectRoles.Contains(rData2.nID);
		if(isDefault1 && !isDefault2)
		{
			return -1;
		}
		else if(!isDefault1 && isDefault2)
		{
			return 1;
		}
		else
		{
			// Ties on force, star and level return 0, and List.Sort is not stable, so equal roles
			// may appear in any order.
			int rForce1 = rData1.GetRoleForce(ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS);
			int rForce2 = rData2.GetRoleForce(ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS);
			if (rForce1 > rForce2)
			{
				return -1;
			}
			else if (rForce1 < rForce2)
			{
				return 1;
			}
			else if (rData1.RoleStar > rData2.RoleStar)
			{
				return -1;
			}
			else if (rData1.RoleStar < rData2.RoleStar)
			{
				return 1;
			}
			else if (rData1.nLevel > rData2.nLevel)
			{
				return -1;
			}
			else if (rData1.nLevel < rData2.nLevel)
			{
				return 1;
			}
		}

		return 0;
	}


	/// <summary>
	/// Id 0 matches any empty slot, so callers pass real role ids.
	/// </summary>
	bool CheckSelect(long nRoleID)
	{
		for(int i = 0 ; i < selectRoles.Count ; i++)
		{
			if(selectRoles[i].GetRoleID() == nRoleID)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Only the three occupy modes consult guard data. A role already assigned to a city (nCityID
	/// not 0) counts as selected.
	/// </summary>
	bool CheckCityGuard(long nRoleID)
	{
		bool bCheck = false;
		if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_MAIN_ATTACK 
		   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK
		   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
		{
			if(m_dictGuardRoles != null && m_dictGuardRoles.ContainsKey(nRoleID))
			{
				GuardRoleInfo info = m_dictGuardRoles[nRoleID];
				if(info != null && info.nCityID != 0)
				{
					bCheck = true;
				}
			}
		}
		return bCheck;
	}
	
	#region event
	/// <summary>
	/// The four filter buttons set the profession type and then redraw both the highlight and the
	/// list.
	/// </summary>
	void OnBtnAllClick(GameObject go)
	{
		m_nNowSelectProfressType = 0;
		UpdateIdleRoles();
	}
	
	void OnBtnWarriorClick(GameObject go)
	{
		m_nNowSelectProfressType = 1;
		UpdateIdleRoles();
	}
	
	void OnBtnMageClick(GameObject go)
	{
		m_nNowSelectProfressType = 2;
		UpdateIdleRoles();
	}
	
	void OnBtnHealerClick(GameObject go)
	{
		m_nNowSelectProfressType = 3;
		UpdateIdleRoles();
	}
	
	void UpdateIdleRoles()
	{
		SwitchCurrentSelectBtn();
		UpdateDisplay(true);
	}
	
	/// <summary>
	/// Highlights exactly one of the four buttons. Any value outside 1 to 3 highlights All.
	/// </summary>
	private void SwitchCurrentSelectBtn()
	{
		switch(m_nNowSelectProfressType)
		{
		case 1:
			SelectToggleShow(m_goBtnAll, false);
			SelectToggleShow(m_goBtnWarrior, true);
			SelectToggleShow(m_goBtnMage, false);
			SelectToggleShow(m_goBtnHealer, false);
			break;
		case 2:
			SelectToggleShow(m_goBtnAll, false);
			SelectToggleShow(m_goBtnWarrior, false);
			SelectToggleShow(m_goBtnMage, true);
			SelectToggleShow(m_goBtnHealer, false);
			break;
		case 3:
			SelectToggleShow(m_goBtnAll, false);
			SelectToggleShow(m_goBtnWarrior, false);
			SelectToggleShow(m_goBtnMage, false);
			SelectToggleShow(m_goBtnHealer, true);
			break;
		default:
			SelectToggleShow(m_goBtnAll, true);
			SelectToggleShow(m_goBtnWarrior, false);
			SelectToggleShow(m_goBtnMage, false);
			SelectToggleShow(m_goBtnHealer, false);
			break;
		}
	}
	/// <summary>
	/// Each button needs Label, bg (with a TweenAlpha) and Sprite children. The selected one gets
	/// the larger font, a forward tween and a visible marker.
	/// </summary>
	private void SelectToggleShow(GameObject btn, bool isSelect)
	{
		UILabel label = btn.transform.FindChild("Label").GetComponent<UILabel>();
		SelectLabelShow(label, isSelect);
		UISprite bg = btn.transform.FindChild("bg").GetComponent<UISprite>();
		TweenAlpha tween = bg.gameObject.GetComponent<TweenAlpha>();
		if(isSelect)
		{
			
			tween.PlayForward();
		}else
		{
			tween.PlayReverse();
		}
		UISprite mask = btn.transform.FindChild("Sprite").GetComponent<UISprite>();
		mask.alpha = isSelect ? 1 : 0;
	}
	
	/// <summary>
	/// Only the font size differs between states; the gradient is turned on in both.
	/// </summary>
	private void SelectLabelShow(UILabel label, bool isSelect)
	{
		if(isSelect)
		{
			label.applyGradient = true;
			label.fontSize = 24;
		}else
		{
			label.applyGradient = true;
			label.fontSize = 20;
		}
	}

	/// <summary>
	/// Nothing is sent when every life is already full. Otherwise the player confirms, and the
	/// reset request goes out through ResetHP.
	/// </summary>
	void OnBtnResetHP(GameObject go)
	{
		if(CData.duplicate.isGeneralLeftLifeFull())
		{
			CUIPanelContral.ShowTipByKey("treasure_role_hp_full");
			return;
		}
		string title = CConfig.CString.GetStr("comm_prompt");
		string content = CConfig.CString.GetStr("treasure_reset_hp");
		CUIPanelContral.ShowConfirmDialogWithOKCancel(title, content, ResetHP);
	}

	void ResetHP()
	{
		CData.duplicate.ResetHPBattleTreasureActive();
	}

	/// <summary>
	/// Each mode requires at least one filled slot, sends its own request and closes. The
	/// city-master modes instead check both teams, and PHALANX_TEMP accepts an empty selection.
	/// </summary>
	void OnBtnOKClick(GameObject go)
	{
		CSoundManager.singleton.PlayBattleEffect();
		
		// Only active slots with a positive id are included, in slot order.
		List<long> lRoles = GetSelectRoleList();
		if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_MAIN_ATTACK)
		{
			if(lRoles.Count == 0)
			{
				CUIPanelContral.ShowTipByKey("city_act_set_battle_role_tip");
				return;
			}
			// Occupying a city uses the city and fight position stored globally by whoever opened
			// the panel.
			CData.cityInfo.CityOccupyStart(CGlobalData.nowCityMasterRoleSelectCityID, CGlobalData.nowCityMastFightPosIndex, lRoles);
			OnHiddenDone();
		}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.BGMZ)
		{
			if(lRoles.Count <= 0)
			{
				CUIPanelContral.ShowTipByKey("city_act_set_battle_role_tip");
				return;
			}
			CData.role.UpdateTreamDuplicateEstablish(lRoles[0]);
			OnHiddenDone();
		}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.COMMON_PHALANX_TEAM_SET)
		{
			if(lRoles.Count <= 0)
			{
				CUIPanelContral.ShowTipByKey("city_act_set_battle_role_tip");
				return;
			}
			CData.role.UpdateMilitrayEstablish(lRoles[0]);
			OnHiddenDone();
		}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.BOSS)
		{
			if(lRoles.Count <= 0)
			{
				CUIPanelContral.ShowTipByKey("city_act_set_battle_role_tip");
				return;
			}
			
			CData.duplicate.QueryFightNMRQ(CData.duplicate.nNMRQFightDuplicateID, lRoles);
			OnHiddenDone();
		}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUILDWAR)
		{
			if(lRoles.Count <= 0)
			{
				CUIPanelContral.ShowTipByKey("city_act_set_battle_role_tip");
				return;
			}
			CData.guildwar.SetGuildWarGuard(CGlobalData.nGuildWarTowerID, CGlobalData.nGuildWarSelectRolesGuardID, CGlobalData.nGuildWarCastleID, lRoles);
			OnHiddenDone();
		}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.ARENA)
		{
			if(lRoles.Count <= 0)
			{
				CUIPanelContral.ShowTipByKey("city_act_set_battle_role_tip");
				return;
			}
			// The arena request always takes three ids, so missing ones are passed as 0.
			long lRole1 = lRoles.Count > 0 ? lRoles[0] : 0;
			long lRole2 = lRoles.Count > 1 ? lRoles[1] : 0;
			long lRole3 = lRoles.Count > 2 ? lRoles[2] : 0;
			CData.role.UpdateArenaEstablish(lRole1, lRole2, lRole3);
			OnHiddenDone();
		}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.TREASURE_ACTIVE)
		{
			if(lRoles.Count == 0)
			{
				CUIPanelContral.ShowTipByKey("city_act_set_battle_role_tip");
				return;
			}
			
			// The role list is saved before the duplicate is entered, using the step and bought
			// buff already held in CData.duplicate.
			CData.role.UpdateTreasureActiveRoles(lRoles);
			
			CData.duplicate.EnterTreasureActiveDuplicate(CData.duplicate.treasureActiveDuplicateStep, CData.duplicate.treasureActiveBuyBuff, lRoles);
			
			OnHiddenDone();
		}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.BOSS_BASE)
		{
			if(lRoles.Count == 0)
			{
				CUIPanelContral.ShowTipByKey("city_act_set_battle_role_tip");
				return;
			}
			
			CData.role.UpdateRoleBossRoles(lRoles);
			
			CData.duplicate.JoinBossFigthAsk(lRoles);
			
			OnHiddenDone();
		}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.MIRROR)
		{
			if(lRoles.Count == 0)
			{
				CUIPanelContral.ShowTipByKey("city_act_set_battle_role_tip");
				return;
			}
			
			int nDuplicateID = CData.duplicate.nExpeditionDuplicateID;
			
			CData.role.UpdateExpeditionRoleList(lRoles);
			
			CData.duplicate.QueryFightExpedition(nDuplicateID, lRoles);
			
			OnHiddenDone();
		}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.DUPLICATE_STATE)
		{
			if(lRoles.Count == 0)
			{
				CUIPanelContral.ShowTipByKey("city_act_set_battle_role_tip");
				return;
			}
			
			int nDuplicateID = CData.duplicate.nStateDuplicateID;
			
			CData.role.UpdateStateRoleList(lRoles);
			
			CData.duplicate.EnterDuplicate(nDuplicateID, lRoles);
			
			OnHiddenDone();
			
			// Dispatched after the panel is destroyed.
			EventDispatcher.GameWorld.DispatchEvent("event_enter_state_duplicate", null);
		}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.DUPLICATE_BGMZ)
		{
			if(lRoles.Count == 0)
			{
				CUIPanelContral.ShowTipByKey("city_act_set_battle_role_tip");
				return;
			}
			
			int nDuplicateID = CData.duplicate.nBGMZDuplicateID;
			
			CData.duplicate.QueryFightBGMZ(nDuplicateID, lRoles);
			CUIManager.singleton.ShowPanelLoadingPanel();
			OnHiddenDone();
		}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.PHALANX_TEMP)
		{
			// An empty selection sends role 0 for the stored row and position, which clears that
			// phalanx place.
			if(lRoles.Count > 0)
			{
				CData.role.SetPhalanxGeneral(lRoles[0], CGlobalData.nPhalanxRow, CGlobalData.nPhalanxPos);
			}else
			{
				CData.role.SetPhalanxGeneral(0, CGlobalData.nPhalanxRow, CGlobalData.nPhalanxPos);
			}
			
			OnHiddenDone();
		}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
		{
			// Team lists keep empty slots as 0 so that their positions match the slots.
			List<long> lMasterCopyMasterRoles = GetSelectRoleList(1);
			List<long> lMasterCopyDefenderRoles = GetSelectRoleList(2);
			
			bool isCheckMasterCopyMasterRoles = false;
			for(int i = 0 ; i < lMasterCopyMasterRoles.Count ; i++)
			{
				if(lMasterCopyMasterRoles[i] > 0)
				{
					isCheckMasterCopyMasterRoles = true;
					break;
				}
			}
			
			bool isCheckMasterCopyDefenderRoles = false;
			for(int i = 0 ; i < lMasterCopyDefenderRoles.Count ; i++)
			{
				if(lMasterCopyDefenderRoles[i] > 0)
				{
					isCheckMasterCopyDefenderRoles = true;
					break;
				}
			}
			
			// Both the main team and the defender team need at least one positive id.
			if(!isCheckMasterCopyMasterRoles || !isCheckMasterCopyDefenderRoles)
			{
				CUIPanelContral.ShowTipByKey("city_act_set_city_master_battle_role_tip");
				return;
			}
			
			if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK)
			{
				// The attack is refused while the summed force is below the requirement set when
				// the panel was opened.
				if(m_nTotalForce < CGlobalData.nowCityMasterRoleSelectForceNeed)
				{
					CUIPanelContral.ShowTipByKey("city_master_occupy_need_force");
					return;
				}
				CData.cityInfo.CityMasterOccupyStart(CGlobalData.nowCityMasterRoleSelectCityID, CGlobalData.nowCityMastFightPosIndex, lMasterCopyMasterRoles, lMasterCopyDefenderRoles);
			}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
			{
				// Builds one guard record per position. Main positions come first with nPosIdx
				// from 1, and defenders continue the count. For example, with 3 main and 2
				// defender positions, nPosIdx runs 1 to 5. Missing ids become 0.
				List<GuardRoleInfo> roleList = new List<GuardRoleInfo>();
				int nPosIdx = 1;
				for(int i = 0 ; i < GuardDefineBase.MASTER_COPY_ROLE_POS_MAIN_NUM ; i++)
				{
					GuardRoleInfo info = new GuardRoleInfo();
					info.nCityID = CGlobalData.nowCityMasterRoleSelectCityID;
					// nGuardPos is 1 for every record built here.
					info.nGuardPos = 1;
					info.nPosIdx = nPosIdx;
					if(i < lMasterCopyMasterRoles.Count)
					{
						info.nRoleID = lMasterCopyMasterRoles[i];
					}else{
						info.nRoleID = 0;
					}
					roleList.Add(info);
					nPosIdx += 1;
				}
				for(int i = 0 ; i < GuardDefineBase.MASTER_COPY_ROLE_POS_DEFENDER_NUM ; i++)
				{
					GuardRoleInfo info = new GuardRoleInfo();
					info.nCityID = CGlobalData.nowCityMasterRoleSelectCityID;
					info.nGuardPos = 1;
					info.nPosIdx = nPosIdx;
					if(i < lMasterCopyDefenderRoles.Count)
					{
						info.nRoleID = lMasterCopyDefenderRoles[i];
					}else{
						info.nRoleID = 0;
					}
					roleList.Add(info);
					nPosIdx += 1;
				}
				CData.cityInfo.SetCityGuardRoles(roleList);
			}
			OnHiddenDone();
		}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUI_ZHEN)
		{
			// Needs a role chosen on the card. m_isGuiZhenClickOK is set before OnHiddenDone so
			// that the selection survives the close.
			if(CGlobalData.nGuiZhenSelectRoleData == null)
			{
				CUIPanelContral.ShowTipByKey("guizhen_none_select");
				return;
			}
			CUIPanelContral.ShowGuiZhenPanel();
			m_isGuiZhenClickOK = true;
			OnHiddenDone();
		}
	}
	
	/// <summary>
	/// Team 0 returns only active filled slots. Teams 1 and 2 return the main and defender ranges
	/// of the slot list with empty slots kept as 0, skipping indexes past the list's end.
	/// </summary>
	List<long> GetSelectRoleList(int nTeam = 0)
	{
		List<long> lRoles = new List<long>();
		if(nTeam == 0)
		{
			for(int i = 0 ; i < selectRoles.Count ; i++)
			{
				BattleRoleSelectIcon cell = selectRoles[i];
				if(cell == null)
				{
					continue;
				}
				if(cell.gameObject.activeInHierarchy && cell.GetRoleID() > 0)
				{
					lRoles.Add(cell.GetRoleID());
				}
			}
		}else if(nTeam == 1)
		{
			for(int i = 0 ; i < GuardDefineBase.MASTER_COPY_ROLE_POS_MAIN_NUM ; i++)
			{
				if(i >= selectRoles.Count)
				{
					continue;
				}
				
				BattleRoleSelectIcon cell = selectRoles[i];
				if(cell == null)
				{
					continue;
				}
				lRoles.Add(cell.GetRoleID());
			}
		}else if(nTeam == 2)
		{
			// The defender range covers slots MASTER_COPY_ROLE_POS_MAIN_NUM to
			// MASTER_COPY_ROLE_POS_NUM-1.
			for(int i = GuardDefineBase.MASTER_COPY_ROLE_POS_MAIN_NUM ; i < GuardDefineBase.MASTER_COPY_ROLE_POS_NUM ; i++)
			{
				if(i >= selectRoles.Count)
				{
					continue;
				}
				
				BattleRoleSelectIcon cell = selectRoles[i];
				if(cell == null)
				{
					continue;
				}
				lRoles.Add(cell.GetRoleID());
			}
		}
		return lRoles;
	}
	
	/// <summary>
	/// Runs when a force reply arrives. It recomputes totals, rebuilds the list, advances a pending
	/// staged load and refreshes force text on every pooled cell.
	/// </summary>
	private object OnUpdateRoleForceEvent(params object[] objs)
	{
		UpdateForce();
		UpdateDisplay(true);

		// The stored step event is fired once and then cleared, so repeated force replies do not
		// count extra load steps.
		if (!string.IsNullOrEmpty(strQueryPhalanxForceEvent))
		{
			EventDispatcher.GameWorld.DispatchEvent(strQueryPhalanxForceEvent, strQueryPhalanxForceEvent); 
			strQueryPhalanxForceEvent = string.Empty;
		}

		for(int i = 0 ; i < roleList.Count ; i++)
		{
			roleList[i].UpdateRoleForce();
		}
		return null;
	}
	
	private object onCityBattleEvent(params object[]objs)
	{
		OnHiddenDone();
		return null;
	}
	
	private object onSetCityDefinedRolesEvent(params object[]objs)
	{
		OnClickMaskEvent(null);
		return null;
	}
	
	/// <summary>
	/// Swaps the roles of the two slots whose 1-based index values match the event parameters. If
	/// the indexes are equal or either one is not found, nothing is swapped, but the global drag
	/// index is still reset.
	/// </summary>
	private object onDragFaceEvent(params object[] objs)
	{
		int nIdx1 = EventDispatcher.GetParamValue<int>(0,objs);
		int nIdx2 = EventDispatcher.GetParamValue<int>(1,objs);
		
		BattleRoleSelectIcon target1 = null;
		BattleRoleSelectIcon target2 = null;
		for(int i = 0 ; i < selectRoles.Count ; i++)
		{
			if(selectRoles[i].index == nIdx1)
			{
				target1 = selectRoles[i];
			}else if(selectRoles[i].index == nIdx2)
			{
				target2 = selectRoles[i];
			}
		}

		if(target1 != null && target2 != null)
		{
			long nRoleID1 = target1.GetRoleID();
			target1.SetData(target2.GetRoleID());
			target2.SetData(nRoleID1);
		}

		CGlobalData.roleBattleDragRoleIndex = 0;

		return null;
	}
	#endregion
	
	#region roleList
	/// <summary>
	/// Moves the grid cursor back to the template cell, scrolls to the top and hides every pooled
	/// cell with its data and selection cleared.
	/// </summary>
	private void ResetDisplayObject()
	{
		Vector3 localPos = m_itemCell.transform.localPosition;
		xNow = (int)(localPos.x);
		yNow = (int)(localPos.y);
		nowIndex = 0;
		if(m_scrollView != null)
		{
			m_scrollView.ResetPosition();
		}
		for(int i = 0 ; i < roleList.Count ; i++)
		{
			roleList[i].data = null;
			roleList[i].isSelect = false;
			roleList[i].IsActive = false;
			roleList[i].transform.localPosition = localPos;
		}	
	}
	
	private int nowIndex = 0;
	/// <summary>
	/// Hands out the next pooled cell, cloning the template when the pool is exhausted, and places
	/// it on a three-column grid.
	/// </summary>
	BattleRoleItem GetCell()
	{
		BattleRoleItem item;
		if(roleList.Count > nowIndex)
		{
			item = roleList[nowIndex];
		}else {
			// Clones get their click handler once, when they are created, and stay in the pool for
			// reuse.
			item = NGUITools.AddChild(m_scrollView.gameObject, m_itemCell.gameObject).GetComponent<BattleRoleItem>();
			Utils.UIOnClick(item.gameObject, OnClickItemEvent, true);
			roleList.Add(item);
		}
		nowIndex += 1;
		
		if(item != null)
		{
			item.transform.localPosition = new Vector3(xNow, yNow, 0);
			item.IsActive = true;
			// After every third cell the cursor returns to the template's x and drops nHeight. For
			// example, cells 0, 1 and 2 sit at x0, x0+223 and x0+446, and cell 3 starts the next
			// row 120 lower.
			if(nowIndex % 3 == 0)
			{
				yNow -= nHeight;
				xNow = (int)m_itemCell.transform.localPosition.x;
			}else {
				xNow += nWidth;
			}
		}
		return item;
	}
	
	/// <summary>
	/// Finds the first shown slot with no role. Slots hidden by InitScreen are never offered.
	/// </summary>
	bool CheckHasCanSelect(ref int nEmptyIdx)
	{
		for(int i = 0 ; i < selectRoles.Count ; i++)
		{
			if(selectRoles[i].gameObject.activeSelf && selectRoles[i].GetRoleID() == 0)
			{
				nEmptyIdx = i;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Empties the first slot that holds the role. In OCCUPY_CITY_MASTER_ATTACK_DEFINE it also
	/// drops the local guard assignment and refreshes that cell's data.
	/// </summary>
	void ClearRoleSelect(GuardRoleInfo defInfo)
	{
		if(defInfo != null)
		{
			for(int i = 0 ; i < selectRoles.Count ; i++)
			{
				if(selectRoles[i].GetRoleID() == defInfo.nRoleID)
				{
					if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
					{
						ReduceCityGuard(defInfo.nRoleID);
						UpdateDisplaySingleRoleItem(defInfo.nRoleID);
					}
					selectRoles[i].SetData((long)0);
					break;
				}
			}
			UpdateForce();
		}
	}
	
	/// <summary>
	/// Copies the server's guard list into separate GuardRoleInfo objects, then adds records for
	/// owned roles the list lacks, using GetDataByRoleID.
	/// </summary>
	void InitRoleData()
	{
		m_dictGuardRoles.Clear();
		foreach(KeyValuePair<long, GuardRoleInfo> kvp in CData.cityInfo.dictGuardRoleList)
		{
			if(m_dictGuardRoles.ContainsKey(kvp.Key))
			{
				m_dictGuardRoles[kvp.Key].CopyFrom(kvp.Value);
			}else {
				GuardRoleInfo info = new GuardRoleInfo();
				info.CopyFrom(kvp.Value);
				m_dictGuardRoles.Add(kvp.Key, info);
			}
		}
		
		List<CRoleUnitData> roleList = CData.role.GetProfessionRoles(0);
		for(int i = 0 ; i < roleList.Count ; i++)
		{
			if(roleList[i] == null)
			{
				continue;
			}
			if(!m_dictGuardRoles.ContainsKey(roleList[i].nID))
			{
				GuardRoleInfo info = CData.cityInfo.GetDataByRoleID(roleList[i].nID);
				if(info != null)
				{
					SetGuardRoleInfo(info);
				}
			}
		}
	}
	
	/// <summary>
	/// A null role is never added. MIRROR needs the configured minimum level, and GUILDWAR excludes
	/// roles whose type already guards a tower unless they are among the defaults.
	/// </summary>
	bool CanRolesAdd(CRoleUnitData roleData)
	{
		bool bCheck = false; 
		if(roleData != null)
		{
			if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.MIRROR)
			{
				bCheck = (roleData.nLevel >= CConfig.Config.expeditionDuplicateRolesBottomLevel);
			}
			else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUILDWAR)
			{
				bCheck = (!CData.guildwar.IsRoleGuildWarTowerGuard(roleData.nTypeID) || CGlobalData.roleBattleSelectPanelDefaultSelectRoles.Contains(roleData.nID));
			}
			else
			{
				bCheck = true;
			}
		}
		return bCheck;
	}
	
	/// <summary>
	/// Returns the stored instance, so changes to it affect m_dictGuardRoles. Unknown ids and ids
	/// of 0 or less get a new record with all other fields 0.
	/// </summary>
	GuardRoleInfo GetGuardRoleInfoByRoleId(long roleId)
	{
		if(m_dictGuardRoles.ContainsKey(roleId) && roleId > 0)
		{
			return m_dictGuardRoles[roleId];
		}else
		{
			return new GuardRoleInfo(roleId,0,0,0,0);
		}
	}
	
	/// <summary>
	/// Clears the selection mark on every pooled cell. In PHALANX_TEMP, locked default roles other
	/// than the one being placed keep their mark.
	/// </summary>
	void ClearRoleSelect()
	{
		for(int i = 0 ; i < roleList.Count ; i++)
		{
			if(roleList[i].isSelect)
			{
				bool isDefault = true;
				if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.PHALANX_TEMP)
				{
					List<long> defaultRoleIDs = CGlobalData.roleBattleSelectPanelDefaultSelectRoles;
					for(int j = 0 ; j < defaultRoleIDs.Count ; j++)
					{
						if(roleList[i].data.nRoleID == defaultRoleIDs[j] && roleList[i].data.nRoleID != CGlobalData.nPhalanxRoleID)
						{
							isDefault = false;
							break;
						}
					}
				}
				if(!isDefault) continue;
				roleList[i].isSelect = false;
			}
		}
	}
	
	/// <summary>
	/// Puts the role into the first empty slot, checking the whole list. In
	/// OCCUPY_CITY_MASTER_ATTACK_DEFINE it records the 1-based slot number as the guard position
	/// index.
	/// </summary>
	void AddRoleSelect(GuardRoleInfo defInfo)
	{
		if(defInfo != null)
		{
			CRoleUnitData roleData = CData.role.GetRoleByID(defInfo.nRoleID);
			if(roleData != null)
			{
				for(int i = 0 ; i < selectRoles.Count ; i++)
				{
					if(selectRoles[i].GetRoleID() == 0)
					{
						if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
						{
							AddCityGuard(defInfo.nRoleID, i + 1);
							UpdateDisplaySingleRoleItem(defInfo.nRoleID);
						}
						selectRoles[i].SetData(defInfo.nRoleID);
						break;
					}
				}
			}
			UpdateForce();
		}
	}
	
	/// <summary>
	/// Replaces the role in the first shown slot. It is used when only one slot is allowed and it
	/// is already filled.
	/// </summary>
	void ChangeRoleSelect(GuardRoleInfo defInfo)
	{
		if(defInfo != null)
		{
			CRoleUnitData roleData = CData.role.GetRoleByID(defInfo.nRoleID);
			if(roleData != null)
			{
				for(int i = 0 ; i < selectRoles.Count ; i++)
				{
					if(selectRoles[i].gameObject.activeSelf)
					{
						selectRoles[i].SetData(defInfo.nRoleID);
						break;
					}
				}
			}
			UpdateForce();
		}
	}
	
	/// <summary>
	/// Clicking a filled slot empties it. In OCCUPY_CITY_MASTER_ATTACK_DEFINE the role's guard
	/// assignment is also dropped.
	/// </summary>
	void OnClickSelectRoleEvent(GameObject go)
	{
		BattleRoleSelectIcon icon = go.GetComponent<BattleRoleSelectIcon>();
		if(icon != null)
		{
			long nRoleID = icon.GetRoleID();
			if(nRoleID > 0)
			{
				if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
				{
					ReduceCityGuard(nRoleID);
					UpdateDisplaySingleRoleItem(nRoleID);
				}
				icon.SetData((long)0);
				// A flag-only refresh is enough, because the list of roles itself does not change.
				UpdateDisplay();
				UpdateForce();
			}
		}
	}
	
	/// <summary>
	/// Selectable cells toggle. A selected cell is removed from its slot; an unselected one fills
	/// an empty slot, or replaces the only slot when one role is allowed, and otherwise nothing
	/// happens. Non-selectable cells show a mode-specific tip.
	/// </summary>
	void OnClickItemEvent(GameObject go)
	{
		BattleRoleItem item = go.GetComponent<BattleRoleItem>();
		if(item != null)
		{
			if(item.canSelect)
			{
				if(item.isSelect) //取消
				{
					item.isSelect = false;
					ClearRoleSelect(item.data);
					if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUI_ZHEN)
					{
						SetSelectGuiZhenRoleInfo(0);
					}
				}else
				{
					// GUI_ZHEN allows one role: all other marks are cleared and the card shows the
					// new role, and no slot is touched.
					if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUI_ZHEN)
					{
						ClearRoleSelect();
						item.isSelect = true;
						SetSelectGuiZhenRoleInfo(item.data.nRoleID);
						return;
					}
					int nEmptyIdx = 0;
					if(CheckHasCanSelect(ref nEmptyIdx))
					{
						item.isSelect = true;
						AddRoleSelect(item.data);
					}else if(maxSelectRoles == 1)
					{
						// With one slot already filled, the old mark is cleared and the new role
						// takes the slot.
						ClearRoleSelect();
						item.isSelect = true;
						ChangeRoleSelect(item.data);
					}
				}
			}else {
				if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_MAIN_ATTACK 
				   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_SUB_ATTACK
				   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK
				   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
				{
					CUIPanelContral.ShowTipByKey("city_act_can_not_set_role");
				}else if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.PHALANX_TEMP)
				{
					CUIPanelContral.ShowTipByKey("str_phalanx_cannot_select");
				}
			}
		}
	}
	
	/// <summary>
	/// Shows a tip with the phalanx bonus for a slot index when that bonus is positive. In
	/// city-master modes, defender indexes are shifted back to start at 0, and attack type 0 is
	/// passed.
	/// </summary>
	private void ShowPlahanxForceBounsText(int idx = 0)
	{
		if(CGlobalData.roleBattleSelectPanelOpenModel != OPEN_MODEL.PHALANX_TEMP)
		{
			if(CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK 
			   || CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE)
			{
				if(idx >= GuardDefineBase.MASTER_COPY_ROLE_POS_MAIN_NUM)
				{
					idx -= GuardDefineBase.MASTER_COPY_ROLE_POS_MAIN_NUM;
				}
			}
			
			int addForce = CData.role.GetSinglePhalanxForceBouns(idx, 0);
			if(addForce > 0)
			{
				string str = CConfig.CString.FormatStr("battle_role_select_phalanx_bouns", addForce);
				CUIPanelContral.ShowTip(str);
			}
		}
	}

	#endregion
	
	/// <summary>
	/// Grid spacing used by GetCell. xNow and yNow hold the position for the next cell.
	/// </summary>
	int nWidth = 223;
	int nHeight = 120;
	private int xNow, yNow;

	/// <summary>
	/// Requests force values for the roles CData.role reports as searchable. GUILDWAR queries only
	/// the first of them; other modes query the whole list.
	/// </summary>
	private void UpdateFullRolesForce()
	{
		List<long> roleIDs = CData.role.GetCanSearchForceRoles();
		if(roleIDs.Count > 0) 
		{
			if (CGlobalData.roleBattleSelectPanelOpenModel == OPEN_MODEL.GUILDWAR)
			{
				CData.role.QueryRoleForce(CData.playerInfo.nAccountID, roleIDs[0], ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS, 0);
			}
			else
			{
				CData.role.QueryRoleListForce(CData.playerInfo.nAccountID, roleIDs, ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS, 0);
			}

		} 
	}
	
	/// <summary>
	/// Replaces the map with the occupied-city map. AddCityGuard reads it to look up the guard
	/// position for the selected city.
	/// </summary>
	void InitCityGuardData()
	{
		if(m_dictCitys == null)
		{
			m_dictCitys = new Dictionary<int,int>();
		}
		m_dictCitys = CData.cityInfo.GetTotalOccupationCity();
	}
	
	/// <summary>
	/// Writes back a copy of the role's record with city, guard position and index zeroed, so
	/// CheckCityGuard no longer treats the role as a guard.
	/// </summary>
	void ReduceCityGuard(long roleId)
	{
		if(m_dictGuardRoles.ContainsKey(roleId))
		{
			GuardRoleInfo info = new GuardRoleInfo();
			info.CopyFrom(m_dictGuardRoles[roleId]);
			info.nCityID = 0;
			info.nGuardPos = 0;
			info.nPosIdx = 0;
			SetGuardRoleInfo(info);
		}
	}
	
	/// <summary>
	/// Assigns the role to the selected city only when both the role record and the city's entry
	/// exist, taking the guard position from m_dictCitys.
	/// </summary>
	void AddCityGuard(long roleId, int posIdx)
	{
		if(m_dictGuardRoles.ContainsKey(roleId) && m_dictCitys.ContainsKey(CGlobalData.nowCityMasterRoleSelectCityID))
		{
			GuardRoleInfo info = new GuardRoleInfo();
			info.CopyFrom(m_dictGuardRoles[roleId]);
			info.nCityID = CGlobalData.nowCityMasterRoleSelectCityID;
			info.nGuardPos = m_dictCitys[CGlobalData.nowCityMasterRoleSelectCityID];
			info.nPosIdx = posIdx;
			SetGuardRoleInfo(info);
		}
	}
	
	/// <summary>
	/// Points matching visible cells at the current record, so their display reflects local guard
	/// edits.
	/// </summary>
	void UpdateDisplaySingleRoleItem(long roleId)
	{
		for(int i = 0 ; i < roleList.Count ; i++)
		{
			if(roleList[i].IsActive && roleList[i].data != null && roleList[i].data.nRoleID == roleId)
			{
				roleList[i].data = GetGuardRoleInfoByRoleId(roleList[i].data.nRoleID);
			}
		}
	}
	
	/// <summary>
	/// Copies into the existing record when there is one, so references held by cells stay valid;
	/// otherwise it stores a new copy under the role id.
	/// </summary>
	void SetGuardRoleInfo(GuardRoleInfo info)
	{
		if(m_dictGuardRoles.ContainsKey(info.nRoleID))
		{
			m_dictGuardRoles[info.nRoleID].CopyFrom(info);
		}else{
			GuardRoleInfo tempInfo = new GuardRoleInfo();
			tempInfo.CopyFrom(info);
			m_dictGuardRoles.Add(tempInfo.nRoleID, tempInfo);
		}
	}
	
	#region 桂振
	
	/// <summary>
	/// A known role id fills the card and stores the role in CGlobalData.nGuiZhenSelectRoleData.
	/// Any other id, including 0, clears both the card and the global selection.
	/// </summary>
	void SetSelectGuiZhenRoleInfo(long nRoleID = 0)
	{
		CRoleUnitData data = CData.role.GetRoleByID(nRoleID);
		if(data != null)
		{
			CGlobalData.nGuiZhenSelectRoleData = data;
			m_GuiZhenRoleFaceIcon.roleID = nRoleID;
			m_GuiZhenRoleFaceIcon.roleType = data.nTypeID;
			m_GuiZhenRoleFaceIcon.roleLevel = data.nLevel;
			m_GuiZhenRoleFaceIcon.roleRank = data.nRank;
			m_GuiZhenRoleFaceIcon.UpdateRoleStar();
			m_GuiZhenRoleName.text = data.GetRoleFullName();
			m_GuiZhenRoleLevel.text = CConfig.CString.FormatStr("comm_level_ex_cn", data.nLevel);
			Utils.SetActiveSafety(m_GuiZhenRoleForce.gameObject,true);
			m_GuiZhenRoleForce.text = data.GetRoleForce(ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS).ToString();

			GuardRoleInfo info = GetGuardRoleInfoByRoleId(data.nID);
			// The guarded city's name is shown only when the role's record has a city.
			if (info.nCityID != 0)
			{
				m_GuiZhenGuardCity.alpha = 1;
				m_GuiZhenGuardCity.text = CConfig.CityType.GetCityName(info.nCityID);
			}
			else
			{
				m_GuiZhenGuardCity.alpha = 0;
			}
		}else {
			// The guarded-city label is left as it was when the card is cleared.
			CGlobalData.nGuiZhenSelectRoleData = null;
			m_GuiZhenRoleFaceIcon.roleID = 0;
			m_GuiZhenRoleFaceIcon.roleType = 0;
			m_GuiZhenRoleFaceIcon.roleLevel = 0;
			m_GuiZhenRoleFaceIcon.roleRank = 0;
			m_GuiZhenRoleName.text = string.Empty;
			m_GuiZhenRoleLevel.text = string.Empty;
			m_GuiZhenRoleForce.text = string.Empty;
			Utils.SetActiveSafety(m_GuiZhenRoleForce.gameObject,false);
		}
	}

	/// <summary>
	/// Clicking the card's face removes the choice and clears the marks in the list.
	/// </summary>
	void OnBtnGuiZhenSelectRoleClick(GameObject go)
	{
		SetSelectGuiZhenRoleInfo(0);
		ClearRoleSelect();
	}
	#endregion
}
