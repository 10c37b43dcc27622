/// <summary>
/// Steps through a configured skill rotation whose positions run from 1 to the config's maximum and
/// wrap back to 1. Order() starts the cooldown stored for the current position and then advances.
/// ChangeNext() advances with the cooldown cleared, and UpdateCoolDownTime counts the cooldown down
/// to 0. Init must succeed before Order, which reads the config without a null check.
/// </summary>
public class CFightRoleSkillOrder
{
    /// <summary>
    /// 技能序列
    /// </summary>
    private int m_skillAutoCastOrderID;
    /// <summary>
    /// 技能序列配置
    /// </summary>
    private CRoleSkillOrderUnitConfig m_skillAutoCastOrderCfg;
    /// <summary>
    /// 技能序列采用技能
    /// </summary>
    private float m_skillAutoCastCoolDownTime = 0;
    /// <summary>
    /// 技能序列编号
    /// </summary>
    private int m_skillAutoCastIndex = 1;
    /// <summary>
    /// 技能序列最大编号
    /// </summary>
    private int m_skillAutoCastMaxIndex = 1;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <returns></returns>
    public bool Init(int skillOrderID)
    {
        m_skillAutoCastOrderID = skillOrderID;
        m_skillAutoCastOrderCfg = CConfig.RoleSkillOrder.GetData(m_skillAutoCastOrderID);
        if (m_skillAutoCastOrderCfg != null)
        {
            m_skillAutoCastMaxIndex = m_skillAutoCastOrderCfg.GetMaxIndex();
            return true;
        }
        // On a missing config, CFightRoleSkill discards this object, so the default fields are
        // never used.
        return false;
    }
    /// <summary>
    /// 使用技能
    /// </summary>
    public void Order()
    {
        // The cooldown comes from the position being left, not the next one; e.g. with max 3 at
        // index 3, the cooldown is GetTime(3) and the index wraps to 1.
        m_skillAutoCastCoolDownTime = m_skillAutoCastOrderCfg.GetTime(m_skillAutoCastIndex);
        m_skillAutoCastIndex++;
        if (m_skillAutoCastIndex > m_skillAutoCastMaxIndex)
        {
            m_skillAutoCastIndex = 1;
        }
    }
    /// <summary>
    /// 更新冷却时间
    /// </summary>
    /// <param name="intervalTime"></param>
    public void UpdateCoolDownTime(float intervalTime)
    {
        if (m_skillAutoCastCoolDownTime > 0)
        {
            m_skillAutoCastCoolDownTime -= intervalTime;
            // Clamped, so a cooldown of 0.1 ticked by 0.2 ends at 0, not -0.1.
            if (m_skillAutoCastCoolDownTime < 0)
            {
                m_skillAutoCastCoolDownTime = 0;
            }
        }
    }
    /// <summary>
    /// 获取当前技能
    /// </summary>
    /// <returns></returns>
    public int GetCurrentSkill()
    {
        if (m_skillAutoCastOrderCfg != null)
        {
            return m_skillAutoCastOrderCfg.GetSkill(m_skillAutoCastIndex);
        }
        return 0;
    }
    /// <summary>
    /// 获取冷却时间
    /// </summary>
    /// <returns></returns>
    public float GetCoolDownTime()
    {
        return m_skillAutoCastCoolDownTime;
    }
    /// <summary>
    /// 切换到下一技能
    /// </summary>
    public void ChangeNext()
    {
        m_skillAutoCastCoolDownTime = 0;
        m_skillAutoCastIndex++;
        if (m_skillAutoCastIndex > m_skillAutoCastMaxIndex)
        {
            m_skillAutoCastIndex = 1;
        }
    }
}
