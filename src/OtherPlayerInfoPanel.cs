/*
 * Coordinates the view of another player's roles: a role list on the left, and on the right a base
 * info bar, a detail attribute panel, an equipment list and a 3D avatar. Selecting a role icon
 * looks the role up in CGlobalData.nowDisplayOtherPlayer, redraws every subpanel and asks the
 * server for full attributes; a stRoleFullAttrib arriving on strGetRoleFullAttrib updates the
 * stored attack values and the detail panel. The avatar is requested only when a role is selected
 * and the ShowUIToScreen event for this panel has arrived, whichever comes last. The detail and
 * equipment panels share one slot and are swapped by moving them between x 0 and x 500.
 */
using UnityEngine;

public class OtherPlayerInfoPanel : MonoBehaviour
{
	//------------------------------------------------
	const int PANEL_X_SHOW		= 0;
	/// <summary>
	/// A panel moved to this x is out of view; OnChangeDetailPanelVisibleEvent treats any x above 0
	/// as hidden.
	/// </summary>
	const int PANEL_X_HIDDEN	= 500;

	//------------------------------------------------
	OtherPlayerSubBaseInfoPanel m_subBaseInfoPanel		= null;
	OtherPlayerSubDetailInfoPanel m_subDetailInfoPanel	= null;
	OtherPlayerSubEquipListPanel m_subEquipListPanel	= null;
	OtherPlayerSubPlayerInfoPanel m_subPlayerInfoPanel	= null;

	/// <summary>
	/// Role currently shown; while it is null, UpdateUI refreshes only the left list.
	/// </summary>
	COtherPlayerRoleUnitData m_selectRoleData			= null;

	/// <summary>
	/// Set only in OnShowUIEvent; ShowRoleModel requires it, so no avatar is requested before this
	/// panel has been shown.
	/// </summary>
	bool m_bShowUIToScreen = false;

	//------------------------------------------------
	void Awake()
	{
		CreateUI();

		// 注册事件
		EventDispatcher.GameWorld.Regist("LoadUIComplete",					OnLoadUICompleteEvent);
		EventDispatcher.GameWorld.Regist("ShowUIToScreen",					OnShowUIEvent);
		EventDispatcher.GameWorld.Regist("otherPanelSelectRoleIcon",		OnChangeRoleInfoEvent);
		EventDispatcher.GameWorld.Regist("strGetRoleFullAttrib",			OnGetRoleFullAttrib);
		EventDispatcher.GameWorld.Regist("otherPanelSetDetailsPanelVisible",OnChangeDetailPanelVisibleEvent);
		EventDispatcher.GameWorld.Regist("actQueryOthersGeneralsInfo",		OnUpdateDisplayEvent);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete",				OnLoadUICompleteEvent);
		EventDispatcher.GameWorld.UnRegist("ShowUIToScreen",				OnShowUIEvent);
		EventDispatcher.GameWorld.UnRegist("otherPanelSelectRoleIcon",		OnChangeRoleInfoEvent);
		EventDispatcher.GameWorld.UnRegist("strGetRoleFullAttrib",			OnGetRoleFullAttrib);
		EventDispatcher.GameWorld.UnRegist("otherPanelSetDetailsPanelVisible",	OnChangeDetailPanelVisibleEvent);
		EventDispatcher.GameWorld.UnRegist("actQueryOthersGeneralsInfo",	OnUpdateDisplayEvent);
	}

	void OnDisable()
	{
		// The avatar is hidden whenever this panel is disabled.
		EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle");
	}

	//------------------------------------------------
	void CreateUI()
	{
		// Each lookup runs only while its field is null, so once all four are set, later calls
		// from UpdateUI change nothing.
		if(m_subBaseInfoPanel == null)
		{
			m_subBaseInfoPanel		= transform.FindChild("Anchor-Right/GameObject/RoleForceInfo")	.GetComponent<OtherPlayerSubBaseInfoPanel>();
		}
		if(m_subDetailInfoPanel == null)
		{
			m_subDetailInfoPanel	= transform.FindChild("Anchor-Right/GameObject/RoleDetailInfoPanel").GetComponent<OtherPlayerSubDetailInfoPanel>();
		}
		if(m_subEquipListPanel == null)
		{
			m_subEquipListPanel		= transform.FindChild("Anchor-Right/GameObject/RoleAttribInfoPanel")	 .GetComponent<OtherPlayerSubEquipListPanel>();
		}
		if(m_subPlayerInfoPanel == null)
		{
			m_subPlayerInfoPanel	= transform.FindChild("Anchor-Left/GameObject")							 .GetComponent<OtherPlayerSubPlayerInfoPanel>();
		}
	}

	// 当UI加载完成
	object OnLoadUICompleteEvent(params object[] objs)
	{
		int nUIID = EventDispatcher.GetParamValue<int>(0,objs);
		if(nUIID == CUIIDDefine.UI_OTHER_PALYER_PANEL)
		{
			// Starts with the equipment list in the shown slot when this panel finishes loading.
			m_subEquipListPanel.transform.localPosition = Vector3.zero;

			UpdateUI();
		}

		return null;
	}

	// 当UI即将弹出的时候
	object OnShowUIEvent(params object[] objs)
	{
		int nUIID = EventDispatcher.GetParamValue<int>(0,objs);
		switch(nUIID)
		{
			case CUIIDDefine.UI_OTHER_PALYER_PANEL:
			{
				m_bShowUIToScreen = true;
				ShowRoleModel();
			}break;
		}

		return null;
	}
	
	//------------------------------------------------
	// 当选中一个角色头像图标
	object OnChangeRoleInfoEvent (params object[] objs)
	{
		int nGeneralID = EventDispatcher.GetParamValue<int>(0,objs);

		// An ID with no matching role leaves the current selection and display unchanged.
		COtherPlayerRoleUnitData roleData = CGlobalData.nowDisplayOtherPlayer.GetRoleByTypeID(nGeneralID);

		if(roleData != null)
		{
			m_selectRoleData = roleData;
			UpdateUI();
			ShowRoleModel();
		}

		return null;
	}

	// 服务端返回角色详细属性
	object OnGetRoleFullAttrib(params object[] objs)
	{
		Network.stRoleFullAttrib attribData = EventDispatcher.GetParamValue<Network.stRoleFullAttrib>(0,objs);;
		if(attribData != null && m_selectRoleData != null)
		{
			// The server's attack values are copied onto the cached role so they stay with it for
			// later redraws.
			m_selectRoleData.nTotalPhysicalAttack	= attribData.nPhysicalAttack;
			m_selectRoleData.nTotalMagicAttack		= attribData.nMagicAttack;

			m_subDetailInfoPanel.UpdateAttrib(attribData);
		}

		return null;
	}

	//------------------------------------------------
	// 当点击打开详细属性界面
	object OnChangeDetailPanelVisibleEvent(params object[] objs)
	{
		// A detail panel to the right of 0 is hidden, so this shows it, hides the base bar and
		// moves the equipment list out; otherwise it does the reverse.
		if(m_subDetailInfoPanel.transform.localPosition.x > 0)
		{
			m_subBaseInfoPanel.SetDisplay(false);

			m_subDetailInfoPanel.transform.localPosition	= new Vector3(PANEL_X_SHOW,0,0);
			m_subDetailInfoPanel.ResetPosition();
			
			m_subEquipListPanel.transform.localPosition		= new Vector3(PANEL_X_HIDDEN,0,0);

		}
		else
		{
			m_subBaseInfoPanel.SetDisplay(true);

			m_subDetailInfoPanel.transform.localPosition	= new Vector3(PANEL_X_HIDDEN,0,0);
			
			m_subEquipListPanel.transform.localPosition		= new Vector3(PANEL_X_SHOW,0,0);
		}

		return null;
	}

	// 更新界面显示
	object OnUpdateDisplayEvent(params object[] objs)
	{
		UpdateUI();

		return null;
	}

	//------------------------------------------------ 功能函数
	// 更新界面
	void UpdateUI()
	{
		CreateUI();

		// 左侧角色列表
		m_subPlayerInfoPanel.UpdateDisplay();

		// The detail panel first gets the role's local values here; a full stRoleFullAttrib passed
		// with strGetRoleFullAttrib then overwrites them.
		if(m_selectRoleData != null)
		{
			// 右侧角色信息
			m_subPlayerInfoPanel.UpdateSelectRoleInfo(m_selectRoleData);

			// 基本信息条
			m_subBaseInfoPanel.UpdateDisplay(m_selectRoleData);

			// 详细属性面板
			m_subDetailInfoPanel.UpdateAttrib(m_selectRoleData);

			// 装备列表
			m_subEquipListPanel.UpdateDisplay(m_selectRoleData);

			// 询问服务端角色属性
			CData.role.QueryRoleFullAttrib(CGlobalData.nowDisplayOtherPlayer.nAccountID,m_selectRoleData.nGeneralsID,CGlobalData.nowDisplayOtherPlayerEstablishType); 
		}
	}

	// 刷新3D角色模型
	void ShowRoleModel()
	{
		if(m_selectRoleData != null && m_bShowUIToScreen)
		{
			EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleOther",m_selectRoleData.nGeneralsTypeID,m_selectRoleData.nSkinID);
		}
	}
}
