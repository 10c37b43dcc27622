/*
 * Privilege page with a two-column wrapping scroll list of privilege cells on the left and a
 * detail page for the selected privilege on the right. It listens on the global event dispatcher.
 * When the Privilage UI finishes loading it resets the list and queries the data, a sync event
 * refreshes the list without resetting the scroll, and an upgrade success plays an effect, selects
 * the upgraded privilege and queries again. m_lstDisplay holds (privilege ID, active flag) pairs,
 * and m_nSelectPrivilageID is the selection shared by the cells and the detail page.
 */
using UnityEngine;
using System.Collections.Generic;
public class TitlePrivilageListPanel : MonoBehaviour
{
	const int PRIVILAGE_NUM_PER_LINE = 2;
	
	UIScrollView m_scPrivilageList;
	GameObject m_goPrivilageCell;
	
	ScrollViewWrapContent m_scWrap;
	
	List<TitlePrivilageInfoCell> m_cellList = new List<TitlePrivilageInfoCell>();
	
	List<KeyValuePair<int,bool> > m_lstDisplay = new List<KeyValuePair<int, bool> >();
	
	TitlePrivilageSelectInfoPage m_subSelectInfo;
	
	GameObject m_goEffectUpgrade;
	GameObject m_goEffectActive;
	
	/// <summary>
	/// 0 means nothing is selected yet, and InitScrollViewWrapInfo then selects the first entry.
	/// </summary>
	int m_nSelectPrivilageID;
	
	void Awake()
	{
		CreateUI ();
		
		EventDispatcher.GameWorld.Regist("LoadUIComplete",new MyEventHandler(this.OnLoadUICompleteEvent));
		EventDispatcher.GameWorld.Regist("strPrivilageListSync",new MyEventHandler(this.OnUpdateListEvent));
		EventDispatcher.GameWorld.Regist("strPrivilageUpgradeSuccess",new MyEventHandler(this.OnUpgradeSuccessEvent));
	}
	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete",new MyEventHandler(this.OnLoadUICompleteEvent));
		EventDispatcher.GameWorld.UnRegist("strPrivilageListSync",new MyEventHandler(this.OnUpdateListEvent));
		EventDispatcher.GameWorld.UnRegist("strPrivilageUpgradeSuccess",new MyEventHandler(this.OnUpgradeSuccessEvent));
	}
	object OnLoadUICompleteEvent(params object[] objs)
	{
		int nUIID = EventDispatcher.GetParamValue<int>(0,objs);
		if(nUIID == (int)eUIID.UTUIName.Privilage)
		{
			UpdateDisplay(true);
			
			CData.playerInfo.QueryPrivilageList();
		}
		return null;
	}
	object OnUpdateListEvent(params object[] objs)
	{
		UpdateDisplay(false);
		
		return null;
	}
	object OnUpgradeSuccessEvent(params object[] objs)
	{
		int nPrivilageID = EventDispatcher.GetParamValue<int>(0,objs);
		
		// Cancelling first keeps a hide queued by an earlier upgrade from cutting the new effect
		// short.
		CancelInvoke("HiddenEffect");
		
		CTitleRightExtentionUnitConfig cfg = CConfig.TitleRight.GetConfigByID(nPrivilageID);
		if(cfg != null)
		{
			// Network-benefit privileges get no effect. Level 1 plays the activation effect and
			// higher levels the upgrade effect, and both are hidden after 1.5 seconds.
			if(cfg.nType != (int)TitleConstValue.PRIVILAGE_TYPE.PRIVILAGE_NETWORK_BENEFITS)
			{
				if(cfg.nLev == 1)
				{
					Utils.SetActiveSafety(m_goEffectActive,true);
				}
				else
				{
					Utils.SetActiveSafety(m_goEffectUpgrade,true);
				}
				Invoke("HiddenEffect",1.5f);
			}
		}
		
		// The upgraded privilege is selected and flagged active before the list is queried again.
		UpdateSelect(nPrivilageID,true);
		
		CData.playerInfo.QueryPrivilageList();
		
		return null;
	}
	void HiddenEffect()
	{
		Utils.SetActiveSafety(m_goEffectActive,false);
		Utils.SetActiveSafety(m_goEffectUpgrade,false);
	}
	
	void UpdateDisplay(bool isReset)
	{
		m_lstDisplay = CData.playerInfo.GetPrivilageList();
		
		InitScrollViewWrapInfo(isReset);
	}
	
	
	void CreateUI()
	{
		Utils.AttachComponentByPath<UIScrollView>(ref m_scPrivilageList,transform,"Anchor-Left/GameObject/PeerageList/Scroll View",false,true);
		Utils.AttachComponentByPath<ScrollViewWrapContent>(ref m_scWrap,transform,"Anchor-Left/GameObject/PeerageList/Scroll View/GameObject",false,true);
		Utils.AttachGameObjectByPath(ref m_goPrivilageCell,transform,"Anchor-Left/GameObject/PeerageList/PrivilabeCell",false,true);
		Utils.AttachComponentByPath<TitlePrivilageSelectInfoPage>(ref m_subSelectInfo,transform,"Anchor-Right/GameObject",false,true);
		
		Utils.AttachGameObjectByPath(ref m_goEffectActive,transform,"EffectPanel/UI_JiHuoChengGong",false,true);
		Utils.AttachGameObjectByPath(ref m_goEffectUpgrade,transform,"EffectPanel/UI_ShengJiChengGong",false,true);
		Utils.SetActiveSafety(m_goEffectActive,false);
		Utils.SetActiveSafety(m_goEffectUpgrade,false);
		
		int nItemWidth = 195;
		int nItemHeight = 260;
		
		m_scWrap.onInitializeItem = OnInitializeItem;
		// The cells are built once here from the template, and every cell gets the same click
		// handler.
		m_cellList = m_scWrap.InitChilds<TitlePrivilageInfoCell>(m_goPrivilageCell,5,PRIVILAGE_NUM_PER_LINE,nItemWidth,nItemHeight,false);
		for(int i = 0; i< m_cellList.Count; i++)
		{
			UIEventListener.Get(m_cellList[i].gameObject).onClick = OnCellClickEvent;
		}
		
		m_scWrap.InitWrapInfo(nItemWidth,string.Empty);
		
		Utils.SetActiveSafety(m_goPrivilageCell,false);
	}
	void InitScrollViewWrapInfo(bool isReset)
	{
		// A reset destroys any SpringPanel so that an ongoing spring motion stops, then returns
		// the panel to its origin with no clip offset.
		if(isReset)
		{
			SpringPanel sp = m_scPrivilageList.GetComponent<SpringPanel>();
			if(sp != null)
			{
				Destroy(sp);
			}
			m_scPrivilageList.transform.localPosition = Vector3.zero;
			UIPanel panel = m_scPrivilageList.GetComponent<UIPanel>();
			if(panel != null)
			{
				panel.clipOffset = Vector2.zero;
			}
		}
		
		m_scWrap.minIndex = 0;
		// The row count is the item count divided by two, rounded up: 5 items give 2, plus 1 for
		// the remainder, so 3 rows.
		m_scWrap.maxIndex = m_lstDisplay.Count/PRIVILAGE_NUM_PER_LINE;
		if((m_lstDisplay.Count%PRIVILAGE_NUM_PER_LINE)>0)
		{
			m_scWrap.maxIndex ++;
		}
		m_scWrap.SortBasedOnScrollMovement();
		
		if(m_nSelectPrivilageID == 0 && m_lstDisplay.Count > 0)
		{
			UpdateSelect(m_lstDisplay[0].Key,m_lstDisplay[0].Value);
		}
	}
	/// <summary>
	/// Fills one row. realIndex is the row, and its children named 0 and 1 take items realIndex*2
	/// and realIndex*2+1, so row 2 gets items 4 and 5. A slot past the end of the list is hidden,
	/// so an odd count leaves the last row half empty.
	/// </summary>
	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		if (null != go)
		{
			go.SetActive(true);
			
			// A negative row is left active but not filled.
			if(realIndex < 0)
			{
				return;
			}
			
			int beginIndex = realIndex  * PRIVILAGE_NUM_PER_LINE;
			for(int i = 0; i< PRIVILAGE_NUM_PER_LINE; i++)
			{
				int index = beginIndex + i;
				
				Transform obj = go.transform.FindChild((index % PRIVILAGE_NUM_PER_LINE).ToString());
				if(obj != null)
				{
					TitlePrivilageInfoCell cell = obj.GetComponent<TitlePrivilageInfoCell>();
					if(null != cell)
					{
						Utils.SetActiveSafety(cell,true);
						if(index < m_lstDisplay.Count && index >= 0)
						{
							cell.SetData(m_lstDisplay[index].Key,m_lstDisplay[index].Value);
							cell.isSelect = m_lstDisplay[index].Key == m_nSelectPrivilageID;
						}
						else
						{
							Utils.SetActiveSafety(cell,false);
						}
					}
				}
			}
		}
	}
	
	void OnCellClickEvent(GameObject go)
	{
		TitlePrivilageInfoCell clickCell = go.GetComponent<TitlePrivilageInfoCell>();
		if(clickCell != null)
		{
			int selectPrivilageID = clickCell.GetData();
			bool isActive = clickCell.GetActiveFlag();
			
			// Clicking the cell that is already selected does nothing.
			if(selectPrivilageID == m_nSelectPrivilageID)
			{
				return;
			}
			
			UpdateSelect(selectPrivilageID,isActive);
		}
	}
	
	/// <summary>
	/// Stores the selection, highlights only the cells whose data matches it, and passes the ID and
	/// active flag to the detail page.
	/// </summary>
	void UpdateSelect(int nPrivilageID,bool isActive)
	{
		m_nSelectPrivilageID = nPrivilageID;
		
		for(int i = 0; i < m_cellList.Count; i++)
		{
			m_cellList[i].isSelect = m_cellList[i].GetData() == m_nSelectPrivilageID;
		}
		
		m_subSelectInfo.SetData(nPrivilageID,isActive);
		
	}
}
