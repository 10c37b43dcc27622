/*
 * Gives a boss role a rage timer. Start arms it once, with a deadline equal to the current time
 * plus the duplicate's boss anger time. CheckAngerTime, polled repeatedly, raises a warning event
 * when the remaining time falls to the configured notice threshold. When the deadline passes, it
 * applies the configured statuses, sets a rim light and raises a rage event. Each event fires at
 * most once per instance.
 */
using UnityEngine;
// Boss怒气
public class CFightRoleAnger
{
    private CFightRole m_role;
    private float m_angerTime = 0f;
    private bool m_isStart = false;
    private bool m_isOver = false;
    private bool m_isNotice = false;
    private Color m_angerColor = Color.red;

    /// <summary>
    /// Only a boss with a positive anger time arms the timer. A call after arming changes nothing
    /// except m_role.
    /// </summary>
    public void Start(CFightRole role)
    {
        m_role = role;
        if (!m_isStart && m_role != null && m_role.roleType == (int)ERoleType.ROLETYPE_BOSS)
        {
            if (CData.fight.GetDuplicateBossAngerTime() > 0)
            { 
                m_angerTime = Time.time + CData.fight.GetDuplicateBossAngerTime();
                m_angerColor = new Color(CStageDefine.FIGHT_BOSS_ANGER_COLOR_R, CStageDefine.FIGHT_BOSS_ANGER_COLOR_G, CStageDefine.FIGHT_BOSS_ANGER_COLOR_B, CStageDefine.FIGHT_BOSS_ANGER_COLOR_A);
                m_isStart = true;
            }
        }
    }

    public void CheckAngerTime()
    {
        if (m_isStart)
        {
            float remainTime = m_angerTime - Time.time;
            // The notice check comes first, so if one poll finds the time already past zero, both
            // events are dispatched in that single call.
            if (!m_isNotice && remainTime <= CConfig.Config.nBossAngerNoticeTime)
            {
                m_isNotice = true;
                EventDispatcher.GameWorld.DispatchEvent("fightDataBossAngerComming");
            }
            if (!m_isOver && remainTime <= 0f)
            {
                remainTime = 0f;
                m_isOver = true;
                // A status ID of 0 or less in config means that slot is left unused.
                if (m_role != null && CConfig.Config.nBossAngerStatus1 > 0)
                {
                    m_role.AddStatus(CConfig.Config.nBossAngerStatus1);
                }
                if (CConfig.Config.nBossAngerStatus2 > 0)
                {
                    m_role.AddStatus(CConfig.Config.nBossAngerStatus2);
                }
                if (CConfig.Config.nBossAngerStatus3 > 0)
                {
                    m_role.AddStatus(CConfig.Config.nBossAngerStatus3);
                }
                m_role.SetBodyRimLight(m_angerColor, CStageDefine.FIGHT_BOSS_ANGER_POWER);
                EventDispatcher.GameWorld.DispatchEvent("fightDataBossAnger");
            }
        }
    }
}
