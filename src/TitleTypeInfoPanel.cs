/*
 * Popup listing the titles of one type, read from CGlobalData.nowDisplayTitleType when the
 * TitleTypeInfo UI finishes loading. The configs are sorted by star count and shown in up to five
 * fixed cells, and the panel title is built from the first config's name. The close button and the
 * background mask both pop the panel through CUIManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitleTypeInfoPanel : MonoBehaviour 
{
	UILabel m_labelTitle;
	ExButton m_btnClose;
	
	GameObject m_goMask;
	
	List<TitleTypeInfoCell> m_cellList = new List<TitleTypeInfoCell>();
	
	bool m_bCreateUI = false;
	
	void Awake()
	{
		if(!m_bCreateUI)
		{
			CreateUI();
		}
		
		EventDispatcher.GameWorld.Regist("LoadUIComplete",new MyEventHandler(this.OnLoadUICompleteEvent));
	}
	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete",new MyEventHandler(this.OnLoadUICompleteEvent));
	}
	
	void CreateUI()
	{
		m_bCreateUI = true;
		
		Utils.AttachGameObjectByPath(ref m_goMask,transform,"BGPanel/bgMask",false,true);
		Utils.AttachComponentByPath<UILabel>(ref m_labelTitle,transform,"PanelMain/sprTitle/title",false,true);
		Utils.AttachComponentByPath<ExButton>(ref m_btnClose,transform,"PanelMain/sprTitle/btnClose",false,true);
		
		m_labelTitle.text = string.Empty;
		
		Utils.UIOnClick(m_btnClose.gameObject,OnBtnCloseClickEvent);
		Utils.UIOnClick(m_goMask,OnBtnCloseClickEvent);
		
		// Cells are found by path, TreasureCell_1 to TreasureCell_5, and start hidden; only those
		// that have a TitleTypeInfoCell are kept.
		for(int i = 1; i <= 5; i++)
		{
			string strCellPath = "PanelMain/TreasureList/Scroll View/TreasureCell_" + i;
			TitleTypeInfoCell cell = transform.FindChild(strCellPath).GetComponent<TitleTypeInfoCell>();
			if(cell != null)
			{
				m_cellList.Add(cell);
				Utils.SetActiveSafety(cell,false);
			}
		}
	}
	
	void OnBtnCloseClickEvent(GameObject go)
	{
		CUIManager.singleton.PopUIPanel(gameObject);
	}
	
	object OnLoadUICompleteEvent(params object[] objs)
	{
		int nUIID = EventDispatcher.GetParamValue<int>(0,objs);
		if(nUIID == (int)eUIID.UTUIName.TitleTypeInfo)
		{
			UpdateDisplay();
		}
		return null;
	}
	
	void UpdateDisplay()
	{
		if(!m_bCreateUI)
		{
			CreateUI();
		}
		
		List<CPeerageTypeUnitConfig> cfgList = CConfig.PeerageType.GetClassConfigsByType(CGlobalData.nowDisplayTitleType);
		
		cfgList.Sort(SortByStar);

		if(cfgList.Count > 0)
		{
			for(int i = 0; i < m_cellList.Count; i++)
			{
				// The title is set inside the cell loop, so if no cells were found it keeps the
				// empty text set by CreateUI.
				if(i == 0)
				{
					m_labelTitle.text = CConfig.CString.FormatStr("title_type_info_panel_title",cfgList[i].strName);
				}
				
				// Cells beyond the config count are hidden, so a shorter list after a longer one
				// shows no old cells.
				if(i < cfgList.Count)
				{
					Utils.SetActiveSafety(m_cellList[i],true);
					m_cellList[i].SetData(cfgList[i]);
				}
				else
				{
					Utils.SetActiveSafety(m_cellList[i],false);
				}
			}
		}
		else
		{
			for(int i = 0; i < m_cellList.Count; i++)
			{
				Utils.SetActiveSafety(m_cellList[i],false);
			}
		}
	}
	
	/// <summary>
	/// Orders by ascending star count and returns 0 on ties. List.Sort is not stable, so titles
	/// with equal stars may appear in any order.
	/// </summary>
	int SortByStar(CPeerageTypeUnitConfig cfg1, CPeerageTypeUnitConfig cfg2) 
	{
		if(cfg1.star < cfg2.star)
		{
			return -1;
		}
		else if(cfg1.star > cfg2.star)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
}
