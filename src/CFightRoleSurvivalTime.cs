/// <summary>
/// Counts down a role's remaining lifetime by the interval each check passes and calls
/// SurivvalTimeKill once it runs out; a time of zero or less leaves it off, and it pauses while the
/// role's life is zero or below.
/// </summary>
public class CFightRoleSurvivalTime
{
    CFightRole m_role;
    float m_survivalTime = -1.0f;
    bool m_canRun = false;

    public CFightRoleSurvivalTime()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="fightRole"></param>
    /// <param name="time"></param>
    public void Init(CFightRole fightRole, float time)
    {
        m_role = fightRole;
        m_survivalTime = time;

        if (m_survivalTime > 0.0f)
        {
            m_canRun = true;
        }
    }

    /// <summary>
    /// 检查技能cd
    /// </summary>
    /// <param name="checkIntervalTime">刷新间隔时间</param>
    public void CheckSurvivalTime(float checkIntervalTime)
    {
        if (m_canRun == true && m_survivalTime > 0.0f)
        {
            if (m_role != null && m_role.life > 0)
            {
                m_survivalTime -= checkIntervalTime;

                if (m_survivalTime <= 0.0f)
                {
                    // Clamping to zero fails the outer check afterwards, so the kill runs once.
                    m_survivalTime = 0.0f;
                    m_role.SurivvalTimeKill();
                }
            }
        }
    }
}
