/*
 * Shows a confirmation popup for lowering an equipment item's star level. When this form reports
 * loaded, it captures the selected item ID and shows the diamond cost from config. Confirming
 * compares the player's nEMoney with that cost, then either requests the down-star or opens the
 * pay tips panel. The panel closes itself on the success event, or on a mask, close or cancel
 * click.
 */
using UnityEngine;

/*
装备减星面板表现层处理
*/

public class EquipDownStarPanel : MonoBehaviour {
		
	private GameObject m_goMask;			//遮罩界面
	private GameObject m_goPanel;			//主显示
	private ExButton m_btnClose;			//关闭按钮

	private UILabel m_labelCost;			//花费界面

	private ExButton m_btnCancel;			//取消按钮
	private ExButton m_btnOK;				//确认按钮


	private long m_saveItemID;				//保留道具ID，只在确认时才使用

	#region UNITY_FUNCS
	void Awake()
	{
		//创建界面
		CreateUI();
		//注册事件
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
		EventDispatcher.GameWorld.Regist("itemDownStarSuccess", OnEquaipDownStarSuccess);
	}
	
	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
		EventDispatcher.GameWorld.UnRegist("itemDownStarSuccess", OnEquaipDownStarSuccess);
	}
	#endregion

	#region EVENT_FUNC
	//界面被选中
	private object OnLoadUICompleteEvent(params object[] objs)
	{
		int nFormID = EventDispatcher.GetParamValue<int>(0, objs);
		if (nFormID == CUIIDDefine.UI_EQUIP_DOWN_STAR_PANEL)
		{
			UpdateUI();
		}
		return null;
	}

	//装备减星成功
	private object OnEquaipDownStarSuccess(params object[] objs)
	{
		DestroySelfPanel();
		return null;
	}
	#endregion EVENT_FUNC

	#region FUNC
	//更新界面
	void UpdateUI()
	{
		// Captured at load time, so a later change to the global selection does not change which
		// item OK acts on.
		m_saveItemID = CGlobalData.nowSelectItemID;

		//创建界面
		CreateUI();

		m_labelCost.text = CConfig.Config.nEquipDownStarMaterialNeed.ToString();
	}

	//创建界面
	private void CreateUI()
	{
		if(m_goMask == null)
		{
			m_goMask = transform.FindChild("sprMask").gameObject;
			UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
		}

		if(m_goPanel == null)
		{
			m_goPanel = transform.FindChild("MainPanel").gameObject;
		}

		if(m_btnClose == null)
		{
			m_btnClose = transform.FindChild("MainPanel/btnClose").GetComponent<ExButton>();
			UIEventListener.Get(m_btnClose.gameObject).onClick = OnClickMaskEvent;
		}

		if(m_labelCost == null)
		{
			m_labelCost = transform.FindChild("MainPanel/txtInfo/txtValue").GetComponent<UILabel>();
			m_labelCost.text = string.Empty;
		}

		if(m_btnCancel == null)
		{
			m_btnCancel = transform.FindChild("MainPanel/btnCancel").GetComponent<ExButton>();
			m_btnCancel.onClick.Add(new EventDelegate(OnBtnCancelClick));
		}

		if(m_btnOK == null)
		{
			m_btnOK = transform.FindChild("MainPanel/btnOK").GetComponent<ExButton>();
			m_btnOK.onClick.Add(new EventDelegate(OnBtnOKClick));
		}
	}
	
	//遮罩点击事件
	private void OnClickMaskEvent(GameObject go)
	{
		DestroySelfPanel();
	}

	//销毁本身
	private void DestroySelfPanel()
	{
		CUIManager.singleton.PopUIPanel(gameObject);
	}

	//取消点击
	private void OnBtnCancelClick()
	{
		DestroySelfPanel();
	}
	
	//确认点击
	private void OnBtnOKClick()
	{
		CItemUnitData itemData = CData.item.GetItemByID(m_saveItemID);
		if(itemData != null)
		{
			// With too few diamonds no request is sent and the panel stays open; an unknown item
			// ID skips both branches.
			if(CData.playerInfo.nEMoney >= CConfig.Config.nEquipDownStarMaterialNeed)	//钻石足够
			{
				CData.item.DownStarItem(CGlobalData.nowSelectRoleID, m_saveItemID);
			}
			else	//钻石不足
			{
				CUIPanelContral.ShowPayTipsPanel(string.Empty);
			}
		}
	}
	#endregion
}
