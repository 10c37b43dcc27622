/*
 * Lets the player pick up to four experience items to feed an artifact's strengthening. On the
 * load event it reads the target item and the preselected IDs from global data, lays pooled cells
 * out in a two-column grid and marks the preselected ones. Item clicks, auto select and auto
 * cancel toggle cells, with IsSuccess capping the count and ChangeChooseButtonVisible hiding
 * unselected choose buttons once the cap is hit. OK sends the IDs of visible selected cells in the
 * strEquipStrengthEXPItemSelected event, then pops the panel.
 */
using UnityEngine;
using System.Collections.Generic;

/*
装备强化经验材料面板处理类
*/


public class EquipExpItemSelectPanel : MonoBehaviour {
	
	private GameObject m_goMask;										//遮罩界面
	private GameObject m_goPanel;										//主显示面板
	private ExButton m_btnClose;										//关闭按钮
	
	private UIScrollView m_scItemList;									//道具列表
	private GameObject m_goItemCell;									//原始单元
	
	private ExButton m_btnOK;											//确认按钮
	private ExButton m_btnAutoSelect;									//自动选择按钮
	private ExButton m_btnAutoCancel;									//取消自动选择按钮
	
	private long m_saveItemID;											//保存强化装备的道具ID
	private int nowIndex = 0;											//当前位置索引
	private int xNow;													//x坐标
	private int yNow;													//y坐标
	/// <summary>
	/// Pool of cells. Entries at or beyond nowIndex stay hidden and are reused on the next refresh.
	/// </summary>
	private List<EquipExpItemSelectSubItemCell> m_itemList = new List<EquipExpItemSelectSubItemCell>();	//道具列表
	private int m_maxSelectCount = 4;									//道具选择最大数量
	private List<long> m_defaultSelectList = new List<long>();			//默认选择道具ID列表列表
	//道具单元控件间隔
	private int nHeight = 125;
	private int nWidth = 320;

	#region UNITY_FUNC
	void Awake()
	{
		//创建界面
		CreateUI();

		//注册事件
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
	}
	#endregion

	#region EVENT_FUNC
	//界面被选中
	private object OnLoadUICompleteEvent(params object[] objs)
	{
		int nFormID = EventDispatcher.GetParamValue<int>(0, objs);
		if (nFormID == CUIIDDefine.UI_EQUIP_EXP_ITEM_SELECT_PANEL)
		{
			UpdateUI();
		}
		return null;
	}
	#endregion EVENT_FUNC

	#region FUNC
	//更新界面
	void UpdateUI()
	{
		CreateUI();

		m_saveItemID = CGlobalData.nowSelectItemID;
		m_defaultSelectList = CGlobalData.nowSelectExpItemIDList;

		//重置控件显示
		ResetDisplayObject();

		List<CItemUnitData> itemList = new List<CItemUnitData>();
		CItemUnitData itemData = CData.item.GetItemByID(m_saveItemID);
		// Only artifacts get a material list; for any other item, or an unknown ID, the grid stays
		// empty.
		if (itemData != null && itemData.SpecificType == (int)EItemSpecific.ES_ARTIFACT)
		{
			itemList = CData.item.GetArtifactStrengthEXPItems();
		}
		

		//设置显示
		for(int i=0; i<itemList.Count; i++)
		{
			EquipExpItemSelectSubItemCell cell = GetCell();
			cell.SetData(itemList[i]);
			// Preselection is set directly and does not pass through the four-item check in
			// OnClickItemEvent.
			cell.isSelect = IsDefaultSelect(itemList[i]);
		}

		// IsFullSelect counts positive IDs in the preselected list, not the cells actually marked,
		// to decide which auto button shows.
		if(IsFullSelect())
		{
			m_btnAutoSelect.gameObject.SetActive(false);
			m_btnAutoCancel.gameObject.SetActive(true);
		}
		else
		{
			m_btnAutoSelect.gameObject.SetActive(true);
			m_btnAutoCancel.gameObject.SetActive(false);
		}
		ChangeChooseButtonVisible(!IsSuccess());
	}

	//创建本身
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
			UIEventListener.Get(m_btnClose.gameObject).onClick = OnBtnCloseClickEvent;
		}

		if(m_scItemList == null)
		{
			m_scItemList = transform.FindChild("MainPanel/Scroll View").GetComponent<UIScrollView>();
		}

		if(m_goItemCell == null)
		{
			m_goItemCell = transform.FindChild("MainPanel/Scroll View/EXPItemCell").gameObject;
			// The template cell stays hidden; GetCell clones it into the scroll view.
			m_goItemCell.SetActive(false);
		}

		if(m_btnOK == null)
		{
			m_btnOK = transform.FindChild("MainPanel/btnOK").GetComponent<ExButton>();
			m_btnOK.onClick.Add(new EventDelegate(OnBtnOKClick));
		}

		if(m_btnAutoSelect == null)
		{
			m_btnAutoSelect = transform.FindChild("MainPanel/btnAutoSelect").GetComponent<ExButton>();
			m_btnAutoSelect.onClick.Add(new EventDelegate(OnBtnAutoSelectClick));
			m_btnAutoSelect.gameObject.SetActive(false);
		}

		if(m_btnAutoCancel == null)
		{
			m_btnAutoCancel = transform.Find("MainPanel/btnAutoCancelSelect").GetComponent<ExButton>();
			m_btnAutoCancel.onClick.Add(new EventDelegate(OnBtnAutoCancelClick));
			m_btnAutoCancel.gameObject.SetActive(false);
		}
	}

	//遮罩点击
	private void OnClickMaskEvent(GameObject go)
	{
		DestroySelfPanel();
	}
	
	private void OnBtnCloseClickEvent(GameObject go)
	{
		DestroySelfPanel();
	}

	//销毁本身
	private void DestroySelfPanel()
	{
		CUIManager.singleton.PopUIPanel(gameObject);
	}

	//确认点击
	private void OnBtnOKClick()
	{
		//发送选中道具
		SendSelectItems();

		//弹出本身
		DestroySelfPanel();
	}

	//自动选择
	private void OnBtnAutoSelectClick()
	{
		//选择道具数量超过4个不可以选择,else 选择未超过4个道具可选
		for ( int i=0; i<m_itemList.Count; ++i )
		{
			// Cells are selected in list order until four are selected, and cells already selected
			// count toward the four.
			if(!IsSuccess())
			{
				m_itemList[i].isSelect = true;
			}
			else
			{
				break;
			}
		}

		// If fewer than four cells exist, the buttons stay as they are.
		if(IsSuccess())
		{
			ChangeChooseButtonVisible(false);
			m_btnAutoSelect.gameObject.SetActive(false);
			m_btnAutoCancel.gameObject.SetActive(true);
		}
	}

	//取消自动选择
	private void OnBtnAutoCancelClick()
	{
		for ( int i=0; i<m_itemList.Count; ++i )
		{
			m_itemList[i].isSelect = false;
		}

		m_btnAutoSelect.gameObject.SetActive(true);
		m_btnAutoCancel.gameObject.SetActive(false);

		ChangeChooseButtonVisible(true);
	}

	//选中道具
	private void SendSelectItems()
	{
		List<long> arrUseItemID = new List<long>();
		for(int i=0; i<m_itemList.Count; i++)
		{
			// Hidden pooled cells are skipped because ResetDisplayObject leaves them in the list.
			if(m_itemList[i].gameObject.activeSelf && m_itemList[i].isSelect)
			{
				arrUseItemID.Add(m_itemList[i].GetItemID());
			}
		}

		EventDispatcher.GameWorld.DispatchEvent("strEquipStrengthEXPItemSelected", arrUseItemID);
	}

	//判断是否为默认选中
	private bool IsDefaultSelect(CItemUnitData itemData)
	{
		if(itemData == null)
		{
			return false;
		}

		for(int i=0; i<m_defaultSelectList.Count; i++)
		{
			if(m_defaultSelectList[i] == itemData.nItemID)
			{
				return true;
			}
		}

		return false;
	}

	//判断默认选中的是否已经达到4个道具
	private bool IsFullSelect()
	{
		int nSelectCount = 0;
		for(int i=0; i<m_defaultSelectList.Count; i++)
		{
			if(m_defaultSelectList[i] > 0)
			{
				nSelectCount ++;
			}
		}

		return nSelectCount >= m_maxSelectCount;
	}

	//重置显示控件
	private void ResetDisplayObject()
	{
		// The template's position is the grid's starting corner. Every pooled cell is unselected,
		// hidden and moved back there before the grid is refilled.
		Vector3 pos = m_goItemCell.transform.localPosition;
		xNow = (int)pos.x;
		yNow = (int)pos.y;
		nowIndex = 0;

		if(m_scItemList != null)
		{
			m_scItemList.ResetPosition();
		}

		for(int i=0; i<m_itemList.Count; i++)
		{
			m_itemList[i].isSelect = false;
			m_itemList[i].gameObject.SetActive(false);
			m_itemList[i].transform.localPosition = pos;
			m_itemList[i].SetChooseButtonVisible(true);
		}
	}

	//获得一个新Cell， 如果列表长度大于索引取一个新Cell，没有克隆一个
	private EquipExpItemSelectSubItemCell GetCell()
	{
		EquipExpItemSelectSubItemCell cell = null;
		// Reuses the pooled cell at nowIndex, or clones the template when the pool is used up. The
		// click handler is registered once, when a cell is cloned.
		if(m_itemList.Count > nowIndex)
		{
			cell = m_itemList[nowIndex];
		}
		else
		{
			cell = NGUITools.AddChild(m_scItemList.gameObject, m_goItemCell).GetComponent<EquipExpItemSelectSubItemCell>();
			UIEventListener.Get(cell.gameObject).onClick = OnClickItemEvent;
			m_itemList.Add(cell);
		}

		++nowIndex;

		if (cell != null)
		{
			cell.transform.localPosition = new Vector3(xNow, yNow, 0);
			cell.gameObject.SetActive(true);
			// Two columns: after an odd count the next cell moves right by nWidth, and after an
			// even count it returns to the template's x and drops by nHeight. From start (x,y):
			// cell 0 is at (x,y), cell 1 at (x+320,y), cell 2 at (x,y-125).
			if((nowIndex%2)==0)
			{
				xNow = (int)m_goItemCell.transform.localPosition.x;
				yNow -= nHeight;
			}
			else
			{
				xNow += nWidth;
			}
		}
		return cell;
	}

	//道具点击
	private void OnClickItemEvent(GameObject go)
	{
		EquipExpItemSelectSubItemCell cell = go.GetComponent<EquipExpItemSelectSubItemCell>();
		if(cell != null)
		{
			// Deselecting is always allowed; selecting is refused once four are chosen.
			if(cell.isSelect)
			{
				cell.isSelect = false;
			}
			else if(!IsSuccess())
			{
				cell.isSelect = true;
			}

			ChangeChooseButtonVisible(!IsSuccess());
		}
	}

	//判断是否达到条件
	private bool IsSuccess()
	{
		int nSelectCount = 0;
		for(int i=0; i<m_itemList.Count; i++)
		{
			if(m_itemList[i].gameObject.activeSelf && m_itemList[i].isSelect)
			{
				nSelectCount ++;
			}
		}

		// Counts only visible selected cells; four or more means the cap is reached.
		return nSelectCount >= m_maxSelectCount;
	}

	//隐藏未选中道具的选择按钮
	private void ChangeChooseButtonVisible(bool isVisible)
	{
		for(int i=0; i<m_itemList.Count; i++)
		{
			// true restores every choose button. false hides only those of unselected cells, so
			// selected cells can still be cleared.
			if(isVisible)
			{
				m_itemList[i].SetChooseButtonVisible(true);
			}
			else if(!m_itemList[i].isSelect)
			{
				m_itemList[i].SetChooseButtonVisible(false);
			}
		}
	}
	#endregion
}
