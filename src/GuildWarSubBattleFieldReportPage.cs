/*
 * Keeps a text log of battle reports for one tower and lays it out as cloned labels in a scroll
 * view. When the battlefield page finishes loading, it takes the current tower ID, destroys the
 * existing labels, rebuilds the message list from every stored report for that tower and redraws.
 * Each later report event appends the latest stored report if it belongs to the same tower.
 * UpdateUIReport reuses labels by index through GetCell, then stacks them downward from the
 * template while their total height fits the panel, or upward from the panel's bottom edge once it
 * does not.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildWarSubBattleFieldReportPage : MonoBehaviour 
{
	/// <summary>
	/// Message list cap; AppendReport drops the oldest only when Count already exceeds it, so the
	/// list holds up to 11 entries (at 10 it adds to 11, at 11 it removes one and adds one).
	/// </summary>
	private const int MAX_REPORT = 10;
	/// <summary>
	/// Gap added after each label's height when stacking.
	/// </summary>
	private const int LINE_SPACE = 10;
	
	/// <summary>
	/// -1 until the load event sets it; only reports whose nTowerID matches are kept.
	/// </summary>
	private int m_nTowerID = -1;
	/// <summary>
	/// Panel height, left at 0 if Scroll View has no UIPanel; used as the fit threshold and to
	/// place the bottom edge at minus half of it.
	/// </summary>
	private float m_nScrollHeight;
	private GameObject m_goReportItem;
	private GameObject m_goScrollView;
	
	private List<UILabel> m_lstReports = new List<UILabel>();
	// report message
	private List<string> m_lstReportMessage = new List<string>();


	#region Unity Callback
	
	private void Awake()
	{
		CreateUI();

		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
		EventDispatcher.GameWorld.Regist("event_guild_war_receive_battle_report", OnEventReceiveReport);

	}
	
	private void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
		EventDispatcher.GameWorld.UnRegist("event_guild_war_receive_battle_report", OnEventReceiveReport);

	}
	
	private void CreateUI()
	{
		Utils.AttachGameObjectByPath(ref m_goScrollView, this.transform, "Scroll View", false, true);
		UIPanel pl = m_goScrollView.GetComponent<UIPanel>();
		if (pl != null)
		{
			m_nScrollHeight = pl.height;
		}
		Utils.AttachGameObjectByPath(ref m_goReportItem, this.transform, "Scroll View/LabelReport", false, true);
	}
	
	#endregion
	
	#region Event Callback
	
	private object OnLoadUICompleteEvent(params object[] objs)
	{
		// Only the load of the battlefield page rebuilds the log; other page IDs are ignored.
		int nPageID = EventDispatcher.GetParamValue<int>(PARAM_INDEX.ZERO, objs);
		switch (nPageID)
		{
		case (int)UIPageEnum.PAGEGuildSubWarBattleField:
			{
				m_nTowerID = CGlobalData.nGuildWarTowerID;
				// The message list and its labels are cleared before the reports are appended again.
				m_lstReportMessage.Clear();
				for (int i = 0; i < m_lstReports.Count; i++)
				{
					if (m_lstReports[i] != null) NGUITools.Destroy(m_lstReports[i].gameObject);
				}
				m_lstReports.Clear();
				AppendAllReport();
				UpdateUIReport();
			}	
			break;
		default:
			break;
		}
		return null;
	}
	
	private object OnEventReceiveReport(params object[] objs)
	{
		// Reads only the newest stored report; the event arguments are not used.
		CGuildWarSubBattleReportData data = CData.guildwar.GetLatestBattleReportData();
		if (data != null)
		{
			if (data.nTowerID == m_nTowerID)
			{
				string strReport = CData.guildwar.GetBattleReportText(data, true);
				if (!string.IsNullOrEmpty(strReport))
				{
					AppendReport (strReport);
					UpdateUIReport ();
				}
			}
		}

		return null;
	}
	
	#endregion

	private void AppendReport (string strReport)
	{
		if( m_lstReportMessage.Count > MAX_REPORT )
		{
			m_lstReportMessage.RemoveAt(0);
		}
		
		m_lstReportMessage.Add( strReport );
	}

	private void AppendAllReport ()
	{
		List<CGuildWarSubBattleReportData> datas = CData.guildwar.GetBattleReport();
		if (datas != null)
		{
			for (int i = 0; i < datas.Count; i++)
			{
				CGuildWarSubBattleReportData data = datas[i];
				if (data == null) continue;
				
				if (data.nTowerID != m_nTowerID)
				{
					continue;
				}

				string strReport = CData.guildwar.GetBattleReportText(data, true);
				if (!string.IsNullOrEmpty(strReport))
				{
					AppendReport (strReport);
				}
			}
		}
	}

	private void UpdateUIReport()
	{
		// With no messages the labels are left as they were.
		if (m_lstReportMessage == null || m_lstReportMessage.Count == 0)
		{
			return;
		}
		
		int nIndex = 0;
		for (int i = 0; i < m_lstReportMessage.Count; i++)
		{
			if (string.IsNullOrEmpty(m_lstReportMessage[i]))
			{
				continue;
			}
			
			// nIndex advances only for non-empty messages, so labels stay packed with no gaps for
			// skipped entries.
			UILabel reportCell = GetCell(nIndex);
			if (reportCell != null)
			{
				reportCell.text = m_lstReportMessage[i];

				nIndex++;
			}
		}

		// update pos
		int nNeedHeight = 0;
		// Stays true while the running height fits; e.g. a 200-high panel with 40-high labels plus
		// 10 spacing fits four (4 × 50 = 200, not above 200) and turns false at the fifth (250).
		bool bOutOfScroll = true;
		for (int i = 0; i < m_lstReports.Count; i++)
		{
			if (m_lstReports[i] == null)
			{
				continue;
			}

			nNeedHeight += m_lstReports[i].height + LINE_SPACE;
			if (nNeedHeight > m_nScrollHeight)
			{
				bOutOfScroll = false;
				break;
			}
		}

		if (bOutOfScroll) 
		{
			// Fitting case: first label at the template's position, each next one lower by its
			// height plus LINE_SPACE.
			float fX = m_goReportItem.transform.localPosition.x;
			float fY = m_goReportItem.transform.localPosition.y;
			for (int i = 0; i < m_lstReports.Count; i++)
			{
				UILabel reportCell = m_lstReports[i];
				if (reportCell == null)
				{
					continue;
				}
				reportCell.transform.localPosition = new Vector3(fX, fY, 0f);
				fY -= (reportCell.height + LINE_SPACE);
			}
		}
		else
		{
			float fX = m_goReportItem.transform.localPosition.x;
			// Overflow case: iterates from the newest label backwards, stepping up before placing,
			// so the newest sits one step above the bottom edge and older ones rise past the top.
			float fY = -m_nScrollHeight * 0.5f;
			for (int i = m_lstReports.Count - 1; i >= 0; i--)
			{
				UILabel reportCell = m_lstReports[i];
				if (reportCell == null)
				{
					continue;
				}
				fY += (reportCell.height + LINE_SPACE);
				reportCell.transform.localPosition = new Vector3(fX, fY, 0f);
			}
		}
	}
	
	/// <summary>
	/// Returns the label at idx, or clones the template under the scroll view and appends it when
	/// idx is past the end or that slot is null.
	/// </summary>
	private UILabel GetCell(int idx)
	{
		UILabel reportCell = null;

		if (idx < m_lstReports.Count)
		{
			reportCell = m_lstReports[idx];
		}

		if (reportCell == null)
		{
			GameObject goReportCell = NGUITools.AddChild(m_goScrollView, m_goReportItem);
			if (goReportCell != null)
			{
				reportCell = goReportCell.GetComponent<UILabel>();
				if (reportCell != null)
				{
					m_lstReports.Add(reportCell);
				}
			}
		}

		return reportCell;
	}


}
