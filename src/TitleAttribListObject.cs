/*
 * Builds a vertical list of attribute rows that compares the player's current title with the next
 * title. UpdateDisplay reads the title and builds two attribute sets from the configs. It asks
 * CAttribData.CompAttribData for their differences, clears the pooled rows through
 * ResetAttribList, and fills one row per difference through GetCell. Rows are clones of a hidden
 * template cell kept in m_attList and reused across refreshes, and nowIndex, xNow and yNow form a
 * layout cursor shared by those two methods. CreateUI runs lazily from Awake, UpdateDisplay or
 * dragFlag, whichever comes first.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitleAttribListObject : MonoBehaviour
{
	UIScrollView m_scAttribList;
	GameObject m_goAttribCell;
	
	bool m_bCreateUI = false;
	
	List<TitleAttribTextCell> m_attList = new List<TitleAttribTextCell>();
	
	int m_nCellHeight  = 32;
	
	int nowIndex = 0;
	int xNow=0;
	int yNow=0;
	
	/// <summary>
	/// Title ID the list was last built for; the initial -1 forces the first build.
	/// </summary>
	int m_savePeerageTypeID = -1;
	
	void Awake()
	{
		if(!m_bCreateUI)
		{
			CreateUI();
		}
	}
	
	
	public void UpdateDisplay()
	{
		// Skips the rebuild only when the title is unchanged and positive, so a title of 0 or
		// below is rebuilt on every call.
		if(m_savePeerageTypeID == CData.playerInfo.nTitle && CData.playerInfo.nTitle > 0)
		{
			return;
		}
		if(!m_bCreateUI)
		{
			CreateUI();
		}
		
		m_savePeerageTypeID = CData.playerInfo.nTitle;
		
		CPeerageTypeUnitConfig nowCfg 	= CConfig.PeerageType.GetPeerageUnitConfig(m_savePeerageTypeID);
		CPeerageTypeUnitConfig nextCfg 	= CConfig.PeerageType.GetNextPeerageTypeConfig(m_savePeerageTypeID);
		
		CAttribUnitData dataBase 		= new CAttribUnitData();
		CAttribUnitData dataChange 		= new CAttribUnitData();
		
		if(nowCfg != null)
		{
			dataBase.InitBytAttribID(nowCfg.nAttribTypeID);
		}
		// At max level, or with no next config, the current attributes are compared against
		// themselves.
		if(nextCfg != null && !CData.playerInfo.IsMaxPeerageLevel())
		{
			dataChange.InitBytAttribID(nextCfg.nAttribTypeID);
		}
		else if(nowCfg != null)
		{
			dataChange.InitBytAttribID(nowCfg.nAttribTypeID);
		}
		
		List<CAttribChangeInfoData> compList = CAttribData.CompAttribData(dataBase,dataChange,false);
		
		ResetAttribList();
		for(int i = 0; i < compList.Count; i++)
		{
			TitleAttribTextCell cell = GetCell();
			cell.SetData(compList[i],string.Empty,"[5fd1ff]",false);
		}
		
		// ResetAttribList hid the scroll view, and it is shown again only after every row is
		// placed.
		m_scAttribList.gameObject.SetActive(true);
	}
	
	public bool dragFlag
	{
		set
		{
			if(!m_bCreateUI)
			{
				CreateUI();
			}
			m_scAttribList.disableDragIfFits = value;		
		}
	}
	
	void CreateUI()
	{
		m_bCreateUI = true;
		
		Utils.AttachComponentByPath<UIScrollView>(ref m_scAttribList,transform,"AttScrollView",false,true);
		Utils.AttachGameObjectByPath(ref m_goAttribCell,transform,"AttScrollView/attribCell",false,true);
		
		
		Utils.SetActiveSafety(m_goAttribCell,false);
	}
	
	
	void ResetAttribList()
	{
		// The template's position is the origin of the first row, and pooled cells are parked
		// there too.
		Vector3 vec 	= m_goAttribCell.transform.localPosition;
		xNow 			= (int)vec.x;
		yNow 			= (int)vec.y;
		nowIndex 		= 0;
	
		m_scAttribList.gameObject.SetActive(false);
		m_scAttribList.ResetPosition();
		
		for(int i = 0; i < m_attList.Count; i++)
		{
			m_attList[i].SetData(null);
			m_attList[i].gameObject.SetActive(false);
			m_attList[i].transform.localPosition = vec;
		}
	}
	/// <summary>
	/// Returns the pooled cell at nowIndex, or clones the template under the scroll view when the
	/// pool is short, then moves the cursor down by m_nCellHeight. With the template at y 0, three
	/// calls place rows at 0, -32 and -64.
	/// </summary>
	TitleAttribTextCell GetCell()
	{
		TitleAttribTextCell cell = null;
		if(m_attList.Count > nowIndex)
		{
			cell = m_attList[nowIndex];
		}
		else
		{
			cell = NGUITools.AddChild(m_scAttribList.gameObject,m_goAttribCell).GetComponent<TitleAttribTextCell>();
			m_attList.Add(cell);
		}
		nowIndex ++;
		if(cell != null)
		{
			cell.transform.localPosition = new Vector3(xNow,yNow);
			cell.gameObject.SetActive(true);
			yNow -= m_nCellHeight;
		}
		return cell;
	}
}
