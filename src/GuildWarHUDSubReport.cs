/*
 * Shows a small HUD feed of guild war battle reports with two tabs. One tab lists every report
 * involving the player's corps, and the other lists those where the player is attacker or
 * defender. The widget stays invisible until the HUD-loaded event, which rebuilds both string
 * lists from stored report data; later report events append the newest report to one or both
 * lists. UpdateUIReport renders the active tab through a pool of cloned labels that are hidden
 * rather than destroyed. It stacks them from the top or from the bottom of the scroll view,
 * depending on whether they fit.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildWarHUDSubReport : MonoBehaviour
{
    const int GUILD_REPORT  = 1;
    const int MY_REPORT     = 2;
    const int MAX_REPORT    = 10;
    const int LINE_SPACE    = 10;

    /// <summary>
    /// Active tab is GUILD_REPORT, MY_REPORT, or 0 before the HUD loads; with 0, UpdateUIReport
    /// draws nothing.
    /// </summary>
    int         m_nReportState      = 0;
    UIWidget    m_widget            = null;
    /// <summary>
    /// Height of the scroll view's panel, read once in CreateUI; it stays 0 if the panel component
    /// is missing.
    /// </summary>
    float       m_nScrollHeight     = 0;
    UISprite    m_spriteGuildReport = null;
    UISprite    m_spriteMyReport    = null;
    /// <summary>
    /// Template label: every pooled cell is a clone of it, and its local position is the origin of
    /// the top-down layout.
    /// </summary>
    GameObject  m_goReportItem      = null;
    GameObject  m_goScrollView      = null;

    /// <summary>
    /// Pool of cloned labels, reused by index in GetCell; hidden cells keep their slot.
    /// </summary>
    List<UILabel>   m_lstReports    = new List<UILabel>();
    List<string>    m_lstGuildReport = new List<string>();
    List<string>    m_lstMyReport    = new List<string>();

    void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("event_load_complete_guild_war_hud_main_panel_ui", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("event_guild_war_receive_battle_report", OnEventReceiveReport);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("event_load_complete_guild_war_hud_main_panel_ui", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("event_guild_war_receive_battle_report", OnEventReceiveReport);
    }

    void CreateUI()
    {
        // Hidden until OnLoadUICompleteEvent sets alpha to 1.
        Utils.AttachComponentByPath<UIWidget>(ref m_widget, transform);
        m_widget.alpha = 0;

        Utils.AttachComponentByPath<UISprite>(ref m_spriteGuildReport, transform, "Content/SpriteGuildReport");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteMyReport, transform, "Content/SpriteMyReport");
        Utils.AttachGameObjectByPath(ref m_goScrollView, transform, "Content/Scroll View");
        UIPanel goPanel = m_goScrollView.GetComponent<UIPanel>();
        if(goPanel != null)
        {
            m_nScrollHeight = goPanel.height;
        }
        Utils.AttachGameObjectByPath(ref m_goReportItem, transform, "Content/Scroll View/Label");

        Utils.UIOnClick(gameObject, "Content/BtnTitle", OnClickBtnReport);
        Utils.UIOnClick(gameObject, "Content/BtnReport", OnClickBtnReport);
        Utils.UIOnClick(gameObject, "Content/BtnGuildReport", OnClickBtnGuildReport);
        Utils.UIOnClick(gameObject, "Content/BtnMyReport", OnClickBtnMyReport);
    }
    /// <summary>
    /// Rebuilds both lists from the stored reports.
    /// </summary>
    object OnLoadUICompleteEvent(object[] objs)
    {
        // The lists are cleared before the rebuild so that a repeated load event does not
        // duplicate entries.
        m_widget.alpha = 1;
        m_nReportState = GUILD_REPORT;
        UpdateUIState();
        m_lstGuildReport.Clear();
        m_lstMyReport.Clear();
        // 当前战报
        AppendAllGuildReport();
        // 我的战报
        AppendAllMyReport();
        // 更新界面
        UpdateUIReport();
        return null;
    }

    void UpdateUIState()
    {
        if(m_nReportState == GUILD_REPORT)
        {
            m_spriteGuildReport.alpha = 1;
            m_spriteMyReport.alpha = 0;
        }
        else if(m_nReportState == MY_REPORT)
        {
            m_spriteGuildReport.alpha = 0;
            m_spriteMyReport.alpha = 1;
        }
        else
        {
            m_spriteGuildReport.alpha = 0;
            m_spriteMyReport.alpha = 0;
        }
    }

    void OnClickBtnGuildReport(GameObject go)
    {
        m_nReportState = GUILD_REPORT;
        UpdateUIState();
        UpdateUIReport();
    }

    void OnClickBtnMyReport(GameObject go)
    {
        m_nReportState = MY_REPORT;
        UpdateUIState();
        UpdateUIReport();
    }

    void OnClickBtnReport(GameObject go)
    {
        CUIPanelContral.ShowBattleReportMainPanel();
    }

    object OnEventReceiveReport(object[] objs)
    {
        // Only the latest stored report is read, so each event adds at most one entry, and only if
        // the player's corps attacked or defended.
        CGuildWarSubBattleReportData data = CData.guildwar.GetLatestBattleReportData();
        if(data != null)
        {
			// check corpid
			if (data.n64AtkCorpsID == CData.playerInfo.nCorpsID ||
				data.n64DefCorpsID == CData.playerInfo.nCorpsID)
			{
				string strReport = CData.guildwar.GetBattleReportText(data, true);
				if (!string.IsNullOrEmpty(strReport))
				{
					// in guild
					AppendGuildReport(strReport);

					// my report
					if (data.n64AtkUserID == CData.playerInfo.nAccountID ||
						data.n64DefUserID == CData.playerInfo.nAccountID)
					{
						AppendMyReport(strReport);
					}

					// update ui
					UpdateUIReport();
				}
			}
        }

        return null;
    }

    void AppendGuildReport(string strReport)
    {
        // Trims the oldest entry only when the count exceeds MAX_REPORT before adding, so the list
        // settles at 11 entries: at 11, one is removed and one added.
        if(m_lstGuildReport.Count > MAX_REPORT)
        {
            m_lstGuildReport.RemoveAt(0);
        }
        m_lstGuildReport.Add(strReport);
    }

    void AppendAllGuildReport()
    {
        // Appends in the order GetBattleReport returns, so with more than 11 matching entries the
        // earliest in that order are trimmed and the last 11 remain.
        List<CGuildWarSubBattleReportData> lstDatas = CData.guildwar.GetBattleReport();
        if(lstDatas != null)
        {
            for(int index = 0; index < lstDatas.Count; ++index)
            {
                CGuildWarSubBattleReportData data = lstDatas[index];
                if(data != null)
                {
					// check corpid
					if (data.n64AtkCorpsID == CData.playerInfo.nCorpsID ||
						data.n64DefCorpsID == CData.playerInfo.nCorpsID)
					{
						string strReport = CData.guildwar.GetBattleReportText(data, true);
						if (!string.IsNullOrEmpty(strReport))
						{
							// in guild
							AppendGuildReport(strReport);
						}
					}
                }
            }
        }
    }

    void AppendMyReport(string strReport)
    {
        if(m_lstMyReport.Count > MAX_REPORT)
        {
            m_lstMyReport.RemoveAt(0);
        }
        m_lstMyReport.Add(strReport);
    }

    void AppendAllMyReport()
    {
        // Same pass as AppendAllGuildReport, with the extra check that the player's account is the
        // attacker or defender.
        List<CGuildWarSubBattleReportData> lstDatas = CData.guildwar.GetBattleReport();
        if(lstDatas != null)
        {
            for(int index = 0; index < lstDatas.Count; ++index)
            {
                CGuildWarSubBattleReportData data = lstDatas[index];
                if(data != null)
                {
					// check corpid
					if (data.n64AtkCorpsID == CData.playerInfo.nCorpsID ||
						data.n64DefCorpsID == CData.playerInfo.nCorpsID)
					{
						// check user
						if (data.n64AtkUserID == CData.playerInfo.nAccountID ||
							data.n64DefUserID == CData.playerInfo.nAccountID)
						{
							string strReport = CData.guildwar.GetBattleReportText(data, true);
							if (!string.IsNullOrEmpty(strReport))
							{
								// my report
								AppendMyReport(strReport);
							}
						}
					}
                }
            }
        }
    }

    /// <summary>
    /// Shows the list for the current tab. An empty list hides all cells and returns.
    /// </summary>
    void UpdateUIReport()
    {
        // Any state other than the two tabs returns early and leaves the current cells as they
        // are.
        List<string> lstReport = null;
        if(m_nReportState == GUILD_REPORT)
        {
            lstReport = m_lstGuildReport;
        }
        else if(m_nReportState == MY_REPORT)
        {
            lstReport = m_lstMyReport;
        }
        else
        {
            return;
        }

        if(lstReport == null || lstReport.Count == 0)
        {
            ClearCell();
            return;
        }

        // Every pooled cell is hidden first; GetCell re-shows only the ones filled below, so cells
        // beyond the list's length stay hidden.
        ClearCell();
        int nCellIndex = 0;
        for(int index = 0; index < lstReport.Count; ++index)
        {
            // Empty strings are skipped without using a cell, so nCellIndex counts only filled
            // cells.
            if(string.IsNullOrEmpty(lstReport[index]))
            {
                continue;
            }
            UILabel goCell = GetCell(nCellIndex);
            if(goCell != null)
            {
                goCell.text = lstReport[index];
                nCellIndex++;
            }
        }

        // Sums height plus LINE_SPACE over every non-null pooled label. Example with a scroll
        // height of 200 and labels 30 high: each label adds 40, five labels reach exactly 200 and
        // still fit, and a sixth gives 240 and switches to the bottom-up layout.
        int nUseSpace = 0;
        bool bNewYDirection = true;
        for(int index = 0; index < m_lstReports.Count; ++index)
        {
            if(m_lstReports[index] == null)
            {
                continue;
            }
            nUseSpace += m_lstReports[index].height + LINE_SPACE;
            if(nUseSpace > m_nScrollHeight)
            {                
                bNewYDirection = false;
                break;
            }
        }

        if(bNewYDirection)
        {
            // new -y
            float nX = m_goReportItem.transform.localPosition.x;
            // When the labels fit, visible cells go top-down from the template's position, each
            // one height plus LINE_SPACE below the previous.
            float nY = m_goReportItem.transform.localPosition.y;
            for(int index = 0; index < m_lstReports.Count; ++index)
            {
                UILabel goCell = m_lstReports[index];
                if(goCell == null || goCell.alpha == 0)
                {
                    continue;
                }
                goCell.transform.localPosition = new Vector3(nX, nY, 0);
                nY -= goCell.height + LINE_SPACE;
            }            
        }
        else
        {
            // new +y
            float nX = m_goReportItem.transform.localPosition.x;
            // When they overflow, layout starts at minus half the scroll height and walks the pool
            // backwards, so the last report sits lowest and earlier ones stack above it. With a
            // height of 200 and labels 30 high, the last cell lands at -60.
            float nY = -m_nScrollHeight * 0.5f;
            for(int index = m_lstReports.Count - 1; index >= 0; --index)
            {
                UILabel goCell = m_lstReports[index];
                if(goCell == null || goCell.alpha == 0)
                {
                    continue;
                }
                // Y is raised before placing, so even the lowest cell sits one full step above the
                // starting point.
                nY += goCell.height + LINE_SPACE;
                goCell.transform.localPosition = new Vector3(nX, nY, 0);
            }
        }
    }

    UILabel GetCell(int idx)
    {
        UILabel goCell = null;
        // An index inside the pool reuses that label. Otherwise a clone of the template is made
        // under the scroll view and appended, which keeps the pool index equal to idx when cells
        // are requested in order from 0.
        if(idx < m_lstReports.Count)
        {
            goCell = m_lstReports[idx];
        }

        if(goCell == null)
        {
            GameObject go = NGUITools.AddChild(m_goScrollView, m_goReportItem);
            if(go != null)
            {
                goCell = go.GetComponent<UILabel>();
                if(goCell != null)
                {                    
                    m_lstReports.Add(goCell);
                }
            }
        }

        if(goCell != null)
        {
            // Whether reused or new, the returned cell is made visible; ClearCell is what hides
            // the rest.
            goCell.alpha = 1;
        }

        return goCell;
    }

    void ClearCell()
    {
        // Hides without destroying, so the pool only grows.
        for(int index = 0; index < m_lstReports.Count; ++index)
        {
            m_lstReports[index].alpha = 0;
        }
    }
}
