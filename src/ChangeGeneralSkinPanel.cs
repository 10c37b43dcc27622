/*
 * Shows one general's outfits as a carousel of face cells and drives the detail labels, action
 * buttons and 3D model preview for the centred one. Awake caches child objects, requests the
 * outfit list and registers six world events. LoadUIComplete then builds the cells with the worn
 * outfit centred, and ChooseGeneralSkin rotates the slots when ChangeSkinDragAction fires.
 * m_skinPosIdxList maps each config index to a slot, while m_nChooseIndex and m_nChooseSkinID name
 * the config in slot 0, which the button handlers read. Wear, buy and world-image requests go out
 * through CData.role, and the generalschangeskin, generalsbuyskin and SaveWorldSkin handlers
 * refresh the buttons.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 武将换肤面板
/// </summary>
public class ChangeGeneralSkinPanel : MonoBehaviour
{
	#region 成员变量

	private const float START_UI_TIME = 0.2f;
	private const int SKIN_CELL_WITH = 156;
	private const int MAX_SHOW_CHILD_COUNT = 3;	// 最多显示每个面板的武将皮肤对象

	private GameObject				    m_goSkinInfo;			// 皮肤信息
	private GameObject				    m_goParent;			
	private GameObject				    m_goSkinDesc;			// 皮肤描述
	private GameObject				    m_goOpBtn;				// 操作按钮面板

	private UILabel					    m_labelDescSkinName;	// 皮肤名称标签
	private UILabel					    m_labelDescSkinDesc;	// 皮肤描述标签
	private GameObject				    m_goSaveAvataBtn;		// 保存形象
	private GameObject				    m_goBuyBtn;				// 购买按钮面板
	private GameObject				    m_getBtn;				// 获得按钮
	private UILabel					    m_labelBuyPrice;		// 购买价格
	private UILabel					    m_labelUnActivity;		// 未激活
	/// <summary>
	/// Index into both m_listSkin and m_listSkinInfo of the outfit in slot 0; handlers bounds-check
	/// it because both lists stay empty when setup stops early.
	/// </summary>
	private int 						m_nChooseIndex;			// 当前列表选项

	// 「世界」
	private GameObject					m_goWorldAvatar;
	/// <summary>
	/// Check mark for the outfit being the player's world image; OnClickChooseWorldAvatar reads its
	/// active state as that flag.
	/// </summary>
	private GameObject					m_goWorldAvatarTick;

	// 保存中
	private GameObject 					m_goHaveSave;

	// 武将皮肤信息列表
	private List<SkinInfoCell> m_listSkinInfo = new List<SkinInfoCell>();
	/// <summary>
	/// Outfit configs for the general in the order the config returns them; entry i pairs with cell
	/// m_listSkinInfo[i] and slot m_skinPosIdxList[i].
	/// </summary>
	private List<CRoleSkinUnitConfig> m_listSkin = new List<CRoleSkinUnitConfig>();
	/// <summary>
	/// Entry i is the slot of config i: 0 is the centre, 1 the left side and 2 the right side,
	/// matching the positions in SkinInfoCell.
	/// </summary>
	private List<int> m_skinPosIdxList = new List<int>();

	/// <summary>
	/// Stays -1 until InitSkinList reads the worn outfit; ShowRoleModel draws nothing for values
	/// not above 0.
	/// </summary>
	private int m_nChooseSkinID = -1;                          // 当前选中的武将皮肤ID
	#endregion

	#region 成员方法

	// 当界面加载完毕后，绑定事件监听
	private void Awake()
	{
		m_goSkinInfo = transform.Find("GeneralShopItem").gameObject;
		m_goParent = transform.Find("ParentGameObject").gameObject;
		m_goSkinDesc = transform.Find("SkinDesc").gameObject;
		m_goOpBtn = transform.Find("OpBtn").gameObject;

		m_labelDescSkinName = m_goSkinDesc.transform.Find("SkinNameLabel").GetComponent<UILabel>();
		m_labelDescSkinDesc = m_goSkinDesc.transform.Find("SkinDescLabel").GetComponent<UILabel>();
		m_goSaveAvataBtn = m_goOpBtn.transform.Find("SaveAvataBtn").gameObject;
		m_goBuyBtn = m_goOpBtn.transform.Find("BuyBtn").gameObject;
		m_getBtn = m_goOpBtn.transform.Find("GetBtn").gameObject;
		m_labelBuyPrice = m_goBuyBtn.transform.Find("PriceLabel").GetComponent<UILabel>();
		m_labelUnActivity = m_goOpBtn.transform.Find("UnActivity").GetComponent<UILabel>();
        m_goWorldAvatar = m_goOpBtn.transform.Find("WorldAvatar").gameObject;
        m_goWorldAvatarTick = m_goWorldAvatar.transform.Find("Tick").gameObject;

		m_goHaveSave = m_goOpBtn.transform.Find("HaveSave").gameObject;

		UIEventListener.Get(m_goSaveAvataBtn).onClick = OnClickSaveAvatar;
		UIEventListener.Get(m_goWorldAvatar).onClick = OnClickChooseWorldAvatar;
		UIEventListener.Get(m_goBuyBtn).onClick = OnClickBuySkin;
		UIEventListener.Get(m_getBtn).onClick = OnClickBuySkin1;

		// The template stays hidden; InitSkinList activates each clone it makes from it.
		m_goSkinInfo.SetActive(false);

		// The outfit list is requested as soon as the panel is created; when the type ID has no
		// role-type config, no request is made.
		int generalTypeID = GetGeneralTypeID();

		CRoleTypeUnitConfig roleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(generalTypeID);
		if (roleTypeUnitConfig != null)
		{
			CData.role.QueryGeneralSkinList(roleTypeUnitConfig.GeneralType);
		}

		/************************************************************************/
		/* 注册事件监听
		/************************************************************************/
		// UI加载完成
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);

		// 显示UI到屏幕上
		EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);

		// 选择武将皮肤
		EventDispatcher.GameWorld.Regist("ChooseGeneralSkin", ChooseGeneralSkin);

		// 切换武将皮肤
		EventDispatcher.GameWorld.Regist("generalschangeskin", ChangeGeneralSkin);

		// 购买武将皮肤
		EventDispatcher.GameWorld.Regist("generalsbuyskin", BuyGeneralSkin);

		// 保存武将世界形象皮肤
		EventDispatcher.GameWorld.Regist("SaveWorldSkin", SaveWorldSkin);
	}

	// 当界面释放时，移除事件监听
	private void OnDestroy()
	{
		/************************************************************************/
		/* 移除事件监听
		/************************************************************************/
		// UI加载完成
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);

		// 显示UI到屏幕上
		EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);

		// 选择武将皮肤
		EventDispatcher.GameWorld.UnRegist("ChooseGeneralSkin", ChooseGeneralSkin);

		// 切换武将皮肤
		EventDispatcher.GameWorld.UnRegist("generalschangeskin", ChangeGeneralSkin);

		// 购买武将皮肤
		EventDispatcher.GameWorld.UnRegist("generalsbuyskin", BuyGeneralSkin);

		// 保存武将世界形象皮肤
		EventDispatcher.GameWorld.UnRegist("SaveWorldSkin", SaveWorldSkin);
	}

	// 当界面隐藏时
	private void OnDisable()
	{
		/************************************************************************/
		/* 隐藏武将皮肤展示
		/************************************************************************/
		EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle");
	}

	/// <summary>
	/// UI加载完成时
	/// </summary>
	/// <param name="objs">参数集合</param>
	private object OnLoadUIComplete(params object[] objs)
	{
        // Parameter 0 carries a panel ID, and loads of any other panel are ignored.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID != (int)CPanelManager.PANEL_ID.GENERAL_SKIN_PANEL)
        {
            return null;
        }


		// 设置UI位置
        m_goParent.transform.localPosition = new Vector3(-332.0f, 0.0f, 0.0f);
        m_goSkinDesc.transform.localPosition = new Vector3(-327.0f, -247.0f, 0.0f);
        m_goOpBtn.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);


		// A null list, as when GetGeneralTypeID resolves to 0, stops setup before any cell is
		// built.
		m_listSkin = GetSkinList();
		if (m_listSkin == null)
		{
			return null;
		}
		InitSkinList();
		// The description is shown from the worn outfit ID, which InitSkinList also makes the
		// chosen index.
		ChangeSkinInfo(m_nChooseSkinID);

		return null;
	}

	/// <summary>
	/// 显示UI到屏幕事件
	/// </summary>
	/// <param name="objs">参数集合</param>
	private object OnShowUIEvent(params object[] objs)
	{
		int panelId = EventDispatcher.GetParamValue<int>(0, objs);
		// 如果不是武将换肤界面，退出
		if (panelId != (int)CPanelManager.PANEL_ID.GENERAL_SKIN_PANEL)
		{
			return null;
		}

		// Redraws the model when the panel is shown again, because OnDisable hides it; before
		// setup the ID is still -1 and nothing is drawn.
		ShowRoleModel(m_nChooseSkinID);
		
		return null;
	}


	/// <summary>
	/// 切换武将皮肤
	/// </summary>
	/// <param name="objs">参数集合</param>
	private object ChangeGeneralSkin(params object[] objs)
	{
		// Shows the success tip, then re-runs ChangeSkinHaveStatus for the centred outfit so the
		// buttons follow the worn and owned state now held in CData.role.
		CUIPanelContral.ShowTipByKey("role_skin_change_succ");

		if (m_nChooseIndex >= 0 && m_nChooseIndex < m_listSkinInfo.Count && m_nChooseIndex < m_listSkin.Count)
		{
			CRoleSkinUnitConfig config = m_listSkin[m_nChooseIndex];

			ChangeSkinHaveStatus(config.nSkinID, config.nUnLock, config.nData1, config.strSkinDropDesc);
		}

		return null;
	}

	/// <summary>
	/// 选择武将皮肤
	/// </summary>
	/// <param name="objs">参数集合</param>
	private object ChooseGeneralSkin(params object[] objs)
	{
		// Parameter 0 is a rotation step from ChangeSkinDragAction: with three cells, 1 brings the
		// left cell to the centre and 2 the right cell; 0 is ignored.
		int dir = EventDispatcher.GetParamValue<int>(0, objs);
		if (dir == 0)
		{
			return null;
		}

		RotationPosList(ref m_skinPosIdxList, dir);

		// Every cell gets its config again with its new slot so it tweens there, and the one now
		// in slot 0 becomes the selection; if InitSkinList stopped early the slot list is empty
		// and nothing changes.
		for ( int i = 0; i < m_skinPosIdxList.Count; i++)
		{
			int posIdx = m_skinPosIdxList[i];
			CRoleSkinUnitConfig config = m_listSkin[i];
			SkinInfoCell skinInfoCell = m_listSkinInfo[i];
			skinInfoCell.SetData(posIdx, config);

			if (posIdx == 0)
			{
				m_nChooseSkinID = config.nSkinID;
				m_nChooseIndex = i;
			}
		}
		
		// Runs after the loop so that ShowRoleModel, reached through ChangeSkinDescInfo, already
		// sees the new m_nChooseSkinID.
		UpdateSkin();

		return null;
	}

	private void InitSkinList()
	{
		// The worn outfit decides which cell starts centred; if it is not in the config list, no
		// cells are built and the slot list stays empty.
		m_nChooseSkinID = CData.role.GetGeneralDressOnSkinID(CGlobalData.nowSelectRoleID);
		int choosePosIdx = m_listSkin.FindIndex(n => { return n.nSkinID == m_nChooseSkinID; });
		if (choosePosIdx < 0)
		{
			return;
		}
		m_nChooseIndex = choosePosIdx;
		m_skinPosIdxList = CreatePosIdxList(m_listSkin.Count, choosePosIdx);
		for (int i = 0; i < m_skinPosIdxList.Count; i++ )
		{
			int posIdx = m_skinPosIdxList[i];
			CRoleSkinUnitConfig config = m_listSkin[i];
			// Each cell is a clone of the hidden template under m_goParent; a clone without a
			// SkinInfoCell component is shown but never added to m_listSkinInfo.
			GameObject go = NGUITools.AddChild(m_goParent, m_goSkinInfo);
			go.SetActive(true);
				
			SkinInfoCell skinInfoCell = go.GetComponent<SkinInfoCell>();
			if (skinInfoCell != null)
			{
				skinInfoCell.SetData(posIdx, config);
				m_listSkinInfo.Add(skinInfoCell);
			}
		}
	}

	/// <summary>
	/// 改变皮肤描述情况
	/// </summary>
	/// <param name="strSkinName"></param>
	/// <param name="strSkinDesc"></param>
	private void ChangeSkinDescInfo(string strSkinName, string strSkinDesc)
	{
		m_labelDescSkinName.text = strSkinName;
		m_labelDescSkinDesc.text = strSkinDesc;
		// The model is always redrawn from m_nChooseSkinID rather than from the label data, so
		// callers must update that field first.
		ShowRoleModel(m_nChooseSkinID);
	}

	/// <summary>
	/// 显示人物模型
	/// </summary>
	/// <param name="skinID"></param>
	private void ShowRoleModel(int skinID)
	{
		// Zero or negative IDs, such as the initial -1, draw no model.
		if (skinID > 0)
		{
			int generalTypeID = GetGeneralTypeID();
			EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleChangeGeneralSkin", generalTypeID, skinID);
		}
	}

	/// <summary>
	/// 改变皮肤拥有状态
	/// </summary>
	/// <param name="nSkinID"></param>
	/// <param name="nUnLock"></param>
	/// <param name="nData1"></param>
	private void ChangeSkinHaveStatus(int nSkinID, int nUnLock, int nData1, string strSkinDropDesc)
	{
		int generalTypeID = GetGeneralTypeID();
		// Type ID 0 means no general could be resolved, and the buttons are left as they were.
		if (generalTypeID == 0)
		{
			return;
		}

		CRoleUnitData generalRoleUnit = CData.role.GetRoleByTypeID(generalTypeID);
		// Without role data for this general type, the whole button panel is hidden.
		if (generalRoleUnit == null)
		{
			m_goOpBtn.SetActive(false);
			return;
		}

		// The worn outfit is re-read on each call, and the branches below follow from it: the worn
		// outfit shows only the saved marker, an owned outfit shows the save button, and anything
		// else hides the world-image button and depends on nUnLock.
		int dressOnSkinID = CData.role.GetGeneralDressOnSkinID(CGlobalData.nowSelectRoleID);

		// 武将形象
		bool isAvatarOpen = (generalTypeID == CData.playerInfo.nWorldGeneralsTypeID && CData.playerInfo.nWorldSkin == nSkinID);
		m_goWorldAvatar.SetActive(true);
		m_goWorldAvatarTick.SetActive(isAvatarOpen);

		// 如果为穿戴皮肤
		if (nSkinID == dressOnSkinID)
		{
			m_goOpBtn.SetActive(true);
			m_goSaveAvataBtn.SetActive(false);
			m_goBuyBtn.SetActive(false);
			m_labelUnActivity.gameObject.SetActive(false);
			m_getBtn.gameObject.SetActive(false);
			m_labelDescSkinName.gameObject.SetActive(true);
			m_labelDescSkinDesc.gameObject.SetActive(true);
			m_goHaveSave.SetActive(true);
		}
		else
		{
			m_goOpBtn.SetActive(true);

			// 如果已经拥有了皮肤
			if (CData.role.GeneralHaveSkin(GetGeneralTypeID(), nSkinID))
			{
				m_goSaveAvataBtn.SetActive(true);
				m_goHaveSave.gameObject.SetActive(false);
				m_goBuyBtn.SetActive(false);
				m_labelUnActivity.gameObject.SetActive(false);
				m_getBtn.gameObject.SetActive(false);
				m_labelDescSkinName.gameObject.SetActive(true);
				m_labelDescSkinDesc.gameObject.SetActive(true);

			}
			else
			{
				m_goSaveAvataBtn.SetActive(false);
				m_goHaveSave.SetActive(false);

				// 不可获得
				m_goWorldAvatar.SetActive(false);

				// 可购买
				if (nUnLock == 2)
				{
					m_goBuyBtn.SetActive(true);
					// nUnLock 2 means buyable with nData1 as the price, so a value of 300 shows
					// "300"; OnClickBuySkin charges the same field.
					m_labelBuyPrice.text = nData1.ToString();
					m_labelUnActivity.gameObject.SetActive(false);
					m_getBtn.gameObject.SetActive(false);
					m_labelDescSkinName.gameObject.SetActive(true);
					m_labelDescSkinDesc.gameObject.SetActive(true);
				}
				// 不可购买，可获得
				else if (nUnLock == 3)
				{
					// nUnLock 3 hides the name and description and shows the not-activated label
					// with the get button; any other value hides the whole button panel.
					m_goBuyBtn.SetActive(false);
					m_labelUnActivity.gameObject.SetActive(true);
					m_getBtn.gameObject.SetActive(true);
					m_labelDescSkinName.gameObject.SetActive(false);
					m_labelDescSkinDesc.gameObject.SetActive(false);
				}
				else
				{
					// 不可达到条件
					m_goOpBtn.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// 更新当前皮肤
	/// </summary>
	private void UpdateSkin()
	{
		// The index must be valid for both the config and cell lists; otherwise labels, model and
		// buttons stay unchanged.
		if (m_nChooseIndex >= 0 && m_nChooseIndex < m_listSkin.Count && m_nChooseIndex < m_listSkinInfo.Count)
		{
			ChangeSkinDescInfo(m_listSkin[m_nChooseIndex].strSkinName, m_listSkin[m_nChooseIndex].strSkinDesc);
			ChangeSkinHaveStatus(m_listSkin[m_nChooseIndex].nSkinID, m_listSkin[m_nChooseIndex].nUnLock, m_listSkin[m_nChooseIndex].nData1, m_listSkin[m_nChooseIndex].strSkinDropDesc);
		}
	}

	/// <summary>
	/// 购买武将皮肤
	/// </summary>
	/// <param name="objs">参数集合</param>
	private object BuyGeneralSkin(params object[] objs)
	{
		// Parameter 1 is the bought outfit ID and is used only to name it in the tip; the button
		// refresh above is for the centred outfit.
		int skinID = EventDispatcher.GetParamValue<int>(1, objs);

		if (m_nChooseIndex >= 0 && m_nChooseIndex < m_listSkinInfo.Count && m_nChooseIndex < m_listSkin.Count)
		{
			ChangeSkinHaveStatus(m_listSkin[m_nChooseIndex].nSkinID, m_listSkin[m_nChooseIndex].nUnLock, m_listSkin[m_nChooseIndex].nData1, m_listSkin[m_nChooseIndex].strSkinDropDesc);
		}

		int nGeneralTypeID = GetGeneralTypeID();
		if (nGeneralTypeID == 0)	
		{
			return null;
		}
		CRoleSkinUnitConfig config = CConfig.RoleSkin.GetRoleTypeByID(nGeneralTypeID, skinID);
		if (config != null)
		{
			CUIPanelContral.ShowTipByKey("role_skin_buy_succ", config.strSkinName);
		}
		return null;
	}

	/// <summary>
	/// 选择武将世界形象
	/// </summary>
	/// <param name="go"></param>
	private void OnClickChooseWorldAvatar(GameObject go)
	{
		// An active tick means this outfit is already the world image, so the request is refused
		// with a tip.
		if (m_goWorldAvatarTick.activeSelf)
		{
			CUIPanelContral.ShowTipByKey("role_skin_world_cannot_change");
			return;
		}

		if (CGlobalData.nChangeGeneralSkinPanelType == CommonDefine.CHANGE_GENERAL_SKIN_PANEL_TYPE.CHANGE_GENERAL_SKIN_PANEL_TYPE_INFO)
		{
			if (m_nChooseIndex >= 0 && m_nChooseIndex < m_listSkin.Count)
			{
				CRoleUnitData roleUnitData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
				if (roleUnitData == null)
				{
					return;
				}
				// When the world image is already this general with outfit 1 and outfit 1 is
				// centred, only the tick is set and no request is sent.
				if (CData.playerInfo.nWorldGeneralsTypeID == roleUnitData.nTypeID && CData.playerInfo.nWorldSkin == 1 &&
					m_listSkin[m_nChooseIndex].nSkinID == 1)
				{
					m_goWorldAvatarTick.SetActive(true);
				}
				else
				{
					if (!m_goWorldAvatarTick.activeSelf)
					{
						// The tick is set by the SaveWorldSkin event handler, not here.
						CData.role.SaveWorldSkin(CGlobalData.nowSelectRoleID, m_listSkin[m_nChooseIndex].nSkinID);
					}
				}
			}
		}
	}

	/// <summary>
	/// Parameter 0 is a general type ID and parameter 1 an outfit ID; the tick turns on only when
	/// both match the selected role and the centred outfit, and turns off otherwise.
	/// </summary>
	private object SaveWorldSkin(params object[] objs)
	{
		CUIPanelContral.ShowTipByKey("role_skin_change_world_succ");

		if (CGlobalData.nChangeGeneralSkinPanelType == CommonDefine.CHANGE_GENERAL_SKIN_PANEL_TYPE.CHANGE_GENERAL_SKIN_PANEL_TYPE_INFO)
		{
			if (m_nChooseIndex >= 0 && m_nChooseIndex < m_listSkinInfo.Count && m_nChooseIndex < m_listSkin.Count)
			{
				int nGeneralTypeID = EventDispatcher.GetParamValue<int>(0, objs);
				int nGeneralSkinID = EventDispatcher.GetParamValue<int>(1, objs);

				CRoleUnitData roleUnitData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
				if (roleUnitData != null)
				{
					if (nGeneralTypeID == roleUnitData.nTypeID && m_listSkin[m_nChooseIndex].nSkinID == nGeneralSkinID)
					{
						m_goWorldAvatarTick.SetActive(true);
					}
					else
					{
						m_goWorldAvatarTick.SetActive(false);
					}
				}
			}
		}

		return null;
	}

	/// <summary>
	/// 购买皮肤
	/// </summary>
	/// <param name="go"></param>
	private void OnClickBuySkin(GameObject go)
	{
		// Acts only in info mode and while the buy button is visible, so outfits that are owned or
		// not buyable cannot start a purchase here.
		if (CGlobalData.nChangeGeneralSkinPanelType == CommonDefine.CHANGE_GENERAL_SKIN_PANEL_TYPE.CHANGE_GENERAL_SKIN_PANEL_TYPE_INFO)
		{
			if (m_goBuyBtn.activeSelf)
			{
				if (m_nChooseIndex >= 0 && m_nChooseIndex < m_listSkin.Count)
				{
					// Example: nData1 500 with nEMoney 800 opens the cost dialog, while with
					// nEMoney 400 the pay prompt opens instead.
					int needEmoney = m_listSkin[m_nChooseIndex].nData1;

					// 检验玩家是否有了足够的金条
					if (CData.playerInfo.nEMoney >= needEmoney)
					{
						// The confirm callback reads m_nChooseIndex when it fires, not the value
						// it had at this click.
						CUIPanelContral.ShowCostPanel(needEmoney, OnSureBuySkin, CConfig.CString.GetStr("buy_general_skin_tips"));
					}
					else
					{
						// 玩家元宝不足，提示充值
						CUIPanelContral.ShowPayTipsPanel();
					}
				}
			}
		}
	}

	private void OnClickBuySkin1(GameObject go)
	{
	}

	/// <summary>
	/// 点击确认扣除元宝购买武将皮肤
	/// </summary>
	private void OnSureBuySkin()
	{
		if (CGlobalData.nChangeGeneralSkinPanelType == CommonDefine.CHANGE_GENERAL_SKIN_PANEL_TYPE.CHANGE_GENERAL_SKIN_PANEL_TYPE_INFO)
		{
			if (m_nChooseIndex >= 0 && m_nChooseIndex < m_listSkin.Count)
			{
				CData.role.BuyGeneralSkin(CGlobalData.nowSelectRoleID, m_listSkin[m_nChooseIndex].nSkinID);
			}
		}
	}

	/// <summary>
	/// 保存形象
	/// </summary>
	/// <param name="go"></param>
	private void OnClickSaveAvatar(GameObject go)
	{
		if (CGlobalData.nChangeGeneralSkinPanelType == CommonDefine.CHANGE_GENERAL_SKIN_PANEL_TYPE.CHANGE_GENERAL_SKIN_PANEL_TYPE_INFO)
		{
			if (m_nChooseIndex >= 0 && m_nChooseIndex < m_listSkin.Count)
			{
					// Only sends the wear request; the buttons change in ChangeGeneralSkin when
					// the generalschangeskin event is handled.
					CData.role.ChangeGeneralSkin(CGlobalData.nowSelectRoleID, m_listSkin[m_nChooseIndex].nSkinID);
			}
		}
	}

	/// <summary>
	/// 改变皮肤信息界面
	/// </summary>
	/// <param name="nSkinID"></param>
	private void ChangeSkinInfo(int nSkinID)
	{
		// Looks the outfit up by general type and ID through CConfig rather than in m_listSkin; a
		// missing type or config blanks both labels and hides the buttons.
		int generalTypeID = GetGeneralTypeID();

		if	(generalTypeID == 0)
		{
			ChangeSkinDescInfo(string.Empty, string.Empty);
			m_goOpBtn.SetActive(false);
			return;
		}

		CRoleSkinUnitConfig config = CConfig.RoleSkin.GetRoleTypeByID(generalTypeID, nSkinID);
		if (config != null)
		{
			ChangeSkinDescInfo(config.strSkinName, config.strSkinDesc);
			ChangeSkinHaveStatus(nSkinID, config.nUnLock, config.nData1, config.strSkinDropDesc);
		}
		else
		{
			ChangeSkinDescInfo(string.Empty, string.Empty);
			m_goOpBtn.SetActive(false);
		}
	}

	/// <summary>
	/// 获得皮肤列表
	/// </summary>
	/// <returns></returns>
	private List<CRoleSkinUnitConfig> GetSkinList()
	{
		// Resolves the type the same way as GetGeneralTypeID: the selected role's type in info
		// mode and the preview type ID in preview mode; otherwise 0, which returns null.
		int generalTypeID = 0;
		if (CGlobalData.nChangeGeneralSkinPanelType == CommonDefine.CHANGE_GENERAL_SKIN_PANEL_TYPE.CHANGE_GENERAL_SKIN_PANEL_TYPE_INFO)
		{
			CRoleUnitData roleUnitData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
			if (roleUnitData != null)
			{
				generalTypeID = roleUnitData.nTypeID;
			}
		}
		else if (CGlobalData.nChangeGeneralSkinPanelType == CommonDefine.CHANGE_GENERAL_SKIN_PANEL_TYPE.CHANGE_GENERAL_SKIN_PANEL_TYPE_PREVIEW)
		{
			generalTypeID = CGlobalData.nowSelectRoleTypeID;
		}

		if (generalTypeID == 0)
		{
			return null;
		}

		List<CRoleSkinUnitConfig> listConfig = CConfig.RoleSkin.GetSkinList(generalTypeID);
		return listConfig;
	}

	private int GetGeneralTypeID()
	{
		// Any other panel mode, or info mode with no role found, returns 0, which callers treat as
		// no general.
		int generalTypeID = 0;
		if (CGlobalData.nChangeGeneralSkinPanelType == CommonDefine.CHANGE_GENERAL_SKIN_PANEL_TYPE.CHANGE_GENERAL_SKIN_PANEL_TYPE_INFO)
		{
			CRoleUnitData roleUnitData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
			if (roleUnitData != null)
			{
				generalTypeID = roleUnitData.nTypeID;
			}
		}
		else if (CGlobalData.nChangeGeneralSkinPanelType == CommonDefine.CHANGE_GENERAL_SKIN_PANEL_TYPE.CHANGE_GENERAL_SKIN_PANEL_TYPE_PREVIEW)
		{
			generalTypeID = CGlobalData.nowSelectRoleTypeID;
		}
		return generalTypeID;
	}

	/// <summary>
	/// Builds the slot list so that config startIdx gets slot 0 and the others follow in order. With
	/// count 3 and startIdx 2 the result is [1,2,0], so config i goes to slot list[i] and config 2 is
	/// the one centred.
	/// </summary>
	private List<int> CreatePosIdxList(int count, int startIdx)
	{
		List<int> list = new List<int>();
		for ( int i = 0; i < count; i++ )
		{
			// Adding count keeps the left side non-negative, since C# % keeps its sign: i 0, count
			// 3, startIdx 2 gives (0+3-2)%3 = 1.
			list.Add((i + count - startIdx) % count);
		}
		return list;
	}

	private void RotationPosList(ref List<int> list, int index)
	{
		int count = list.Count;
		for (int i = 0; i < count; i++)
		{
			// Shifts every slot down by index and wraps around: [1,2,0] with index 1 becomes
			// [0,1,2] and centres config 0, while index 2 with three entries shifts each slot up
			// by one instead.
			list[i] = (list[i] + count - index) % count;
		}
	}
	#endregion
}
