/*
 * Counts down to the end of the guild war window on the HUD and drives periodic refreshes. The
 * HUD-loaded event reads the end time from the first activity config, as seconds after the start
 * of the server day, and starts a timer. Update then ticks while the object is active and
 * refreshes the label. It also re-queries scoreboard and tower info when their last update is
 * older than the configured interval, and opens the battle-over panel once.
 */
using UnityEngine;
using System;

public class GuildWarHUDSubTimer : MonoBehaviour
{
    const float TICK = 1;

    /// <summary>
    /// Absolute end time on the server clock, recomputed from m_nEndSeconds once it has passed.
    /// </summary>
    int m_nEndTimeStamp = 0;
    /// <summary>
    /// Offset from the start of the server day. A value of 0 stops Update from ticking, which is
    /// what happens when no config is found.
    /// </summary>
    int m_nEndSeconds   = 0;
    /// <summary>
    /// Set once the battle-over panel opens and never cleared here, so the panel opens at most once
    /// per component.
    /// </summary>
    bool m_bShowBattleOver = false;


    UIWidget    m_widget    = null;
    UILabel     m_labelTime = null;
    
    CTimer      m_timer = new CTimer();

	void Awake () 
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("event_load_complete_guild_war_hud_main_panel_ui", OnLoadUICompleteEvent);
	}

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("event_load_complete_guild_war_hud_main_panel_ui", OnLoadUICompleteEvent);
    }

	void Update ()
    {
        if(gameObject.activeInHierarchy && m_nEndSeconds != 0 && m_timer.IsTimeOut())
        {
            m_timer.ToNextTime();
            UpdateTime();

            UpdateBattleOver();
        }
	}

    void CreateUI()
    {
        Utils.AttachComponentByPath<UIWidget>(ref m_widget, transform);
        Utils.AttachComponentByPath<UILabel>(ref m_labelTime, transform, "LabelTime");
        m_widget.alpha = 0;
    }

    object OnLoadUICompleteEvent(object[] objs)
    {
        m_widget.alpha = 1;
        InitScreen();
        return null;
    }

    void InitScreen()
    {
        m_nEndTimeStamp = 0;
        m_nEndSeconds = 0;

        System.Collections.Generic.List<CFixAcitivityUnitConfig> lstConfigs = CConfig.fixActivity.GetActivityByFunOpenID(CFunOpenConfig.FUN_TYPE_GUILD_WAR);
        if(lstConfigs == null || lstConfigs.Count == 0)
        {
            return;
        }
        CFixAcitivityUnitConfig config = lstConfigs[0];
        m_nEndSeconds = config.nEndTime;

        m_timer.Clear();
        m_timer.Startup(TICK);
    }

    void UpdateTime()
    {
        int nServerTimeStamp = Utils.GetServerTimeStamp();
        // Example: with m_nEndSeconds at 72000 and a server day start of T, the end is T+72000.
        // Past that point the recomputed end is still not ahead of the server time, so the widget
        // is hidden.
        if(m_nEndTimeStamp < nServerTimeStamp)
        {
            DateTime now = Utils.GetServerTime();
            DateTime date = new DateTime(now.Year, now.Month, now.Day);
            int nTodayTimeStamp = Utils.GetTimeStamp(date);
            m_nEndTimeStamp = nTodayTimeStamp + m_nEndSeconds;
        }
        if(m_nEndTimeStamp > nServerTimeStamp)
        {
            int nRemainTime = m_nEndTimeStamp - nServerTimeStamp;
            if(nRemainTime < 0)
            {
                nRemainTime = 0;
            }
            m_widget.alpha = 1;
            m_labelTime.text = Utils.FormatTimeBySec(nRemainTime, ":", false, true, false);

            if(nRemainTime == 0)
            {
                return;
            }

            // Queries are re-issued from this tick only while the countdown runs.
            if(nServerTimeStamp - CData.guildwar.nLastUpdateScoreboardTimeStamp > CConfig.Config.nCorpsCastleRefreshTime)
            {
                CData.guildwar.QueryGuildWarScoreboard();
            }

            if(nServerTimeStamp - CData.guildwar.nLastUpdateTowerBriefInfoTimeStamp > CConfig.Config.nCorpsCastleRefreshTime)
            {
                CData.guildwar.QueryGuildWarTowerBriefInfo();
            }
        }
        else
        {
            m_widget.alpha = 0;
        }
    }

    void UpdateBattleOver()
    {
        // Requires battle-over data whose castle ID matches CGlobalData.nGuildWarCastleID.
        if(!m_bShowBattleOver && CData.guildwar.battleOverData != null && CData.guildwar.battleOverData.bHasData
            && CData.guildwar.battleOverData.nWarCastleID == CGlobalData.nGuildWarCastleID)
        {
            m_bShowBattleOver = true;
            CUIPanelContral.ShowGuildWarBattleOverPanel();
        }
    }
}
