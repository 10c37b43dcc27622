using System.Collections.Generic;

/// <summary>
/// 角色野心技能类
/// </summary>
public class CFightRoleAmbitSkill
{
    /// <summary>
    /// 常驻
    /// </summary>
    public const int CONDITION_TYPE_FOR_EVER = 0;

    /// <summary>
    /// 发动普攻
    /// </summary>
    public const int CONDITION_TYPE_ATTACK = 1;

    /// <summary>
    /// 受到普攻
    /// </summary>
    public const int CONDITION_TYPE_UNDER_ATTACK = 2;

    /// <summary>
    /// 间隔时间
    /// </summary>
    public const int CONDITION_TYPE_INTERVAL = 3;

    /// <summary>
    /// 死亡
    /// </summary>
    public const int CONDITION_TYPE_DEAD = 4;
    /// <summary>
    /// 状态效果-触发状态-发动伤害-全部
    /// </summary>
    public const int EFFECT_ATTACK_TYPE_ALL = 1;

    /// <summary>
    /// 状态效果-触发状态-发动伤害-普攻
    /// </summary>
    public const int EFFECT_ATTACK_TYPE_ATTACK = 2;

    /// <summary>
    /// 状态效果-触发状态-发动伤害-三连击攻击
    /// </summary>
    public const int EFFECT_ATTACK_TYPE_LAST_COMBO_ATTACK = 3;

    /// <summary>
    /// 状态效果-触发状态-发动伤害-技能攻击
    /// </summary>
    public const int EFFECT_ATTACK_TYPE_SKILL_ATTACK = 4;

    /// <summary>
    /// 状态效果-触发状态-发动伤害-暴击
    /// </summary>
    public const int EFFECT_ATTACK_TYPE_CRIT_ATTACK = 5;

    /// <summary>
    /// 状态效果-触发状态-发动伤害-非暴击
    /// </summary>
    public const int EFFECT_ATTACK_TYPE_NO_CRIT_ATTACK = 6;

    /// <summary>
    /// 状态效果-触发状态-受到伤害-全部
    /// </summary>
    public const int EFFECT_UNDER_ATTACK_TYPE_ALL = 1;

    /// <summary>
    /// 状态效果-触发状态-受到伤害-普攻
    /// </summary>
    public const int EFFECT_UNDER_ATTACK_TYPE_ATTACK = 2;

    /// <summary>
    /// 状态效果-触发状态-受到伤害-技能
    /// </summary>
    public const int EFFECT_UNDER_ATTACK_TYPE_SKILL_ATTACK = 3;

    /// <summary>
    /// 状态效果-触发状态-受到伤害-暴击
    /// </summary>
    public const int EFFECT_UNDER_ATTACK_TYPE_CRIT_ATTACK = 4;

    /// <summary>
    /// 状态效果-触发状态-受到伤害-物理
    /// </summary>
    public const int EFFECT_UNDER_ATTACK_TYPE_IPHYSICAL_ATTACK = 5;

    /// <summary>
    /// 状态效果-触发状态-受到伤害-魔法
    /// </summary>
    public const int EFFECT_UNDER_ATTACK_TYPE_MAGIC_ATTACK = 6;

    /// <summary>
    /// 状态效果-触发状态-受到伤害-无视
    /// </summary>
    public const int EFFECT_UNDER_ATTACK_TYPE_IGNORE_ATTACK = 7;

    /// <summary>
    /// 技能1
    /// </summary>
    public const int SKILL_ONE = 1;

    /// <summary>
    /// 技能2
    /// </summary>
    public const int SKILL_TWO = 2;

    /// <summary>
    /// 技能3
    /// </summary>
    public const int SKILL_THREE = 3;

    /// <summary>
    /// 技能4
    /// </summary>
    public const int SKILL_FOUR = 4;

    /// <summary>
    /// 角色
    /// </summary>
    CFightRole m_role;

    /// <summary>
    /// Always holds exactly four entries after Init, one per ambit skill slot 1 to 4, including
    /// slots with no configured skill.
    /// </summary>
    List<CFightAmbitSkill> m_skillList = new List<CFightAmbitSkill>();

    /// <summary>
    /// 构造
    /// </summary>
    public CFightRoleAmbitSkill()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="fightRole"></param>
    public void Init(CFightRole fightRole)
    {
        m_role = fightRole;

        // Slots with ID 0 or missing config still get an object; it fails Correct() and is skipped
        // everywhere.
        CFightAmbitSkill fightAmbitSkill1 = CFightAmbitSkill.Create(m_role.ambitSkillID1);
        fightAmbitSkill1.Init(m_role, m_role.ambitSkillID1, 1);

        CFightAmbitSkill fightAmbitSkill2 = CFightAmbitSkill.Create(m_role.ambitSkillID2);
        fightAmbitSkill2.Init(m_role, m_role.ambitSkillID2, 2);

        CFightAmbitSkill fightAmbitSkill3 = CFightAmbitSkill.Create(m_role.ambitSkillID3);
        fightAmbitSkill3.Init(m_role, m_role.ambitSkillID3, 3);

        CFightAmbitSkill fightAmbitSkill4 = CFightAmbitSkill.Create(m_role.ambitSkillID4);
        fightAmbitSkill4.Init(m_role, m_role.ambitSkillID4, 4);

        // Cleared after the new skills are built, so calling Init again replaces the list instead
        // of adding to it.
        m_skillList.Clear();

        m_skillList.Add(fightAmbitSkill1);
        m_skillList.Add(fightAmbitSkill2);
        m_skillList.Add(fightAmbitSkill3);
        m_skillList.Add(fightAmbitSkill4);
    }

    /// <summary>
    /// 检查技能前摇时间
    /// </summary>
    /// <param name="checkIntervalTime">刷新间隔时间</param>
    public void CheckSkillCastTime(float checkIntervalTime)
    {
        // checkIntervalTime is not passed on; each skill times itself against the game clock.
        for (int i = 0; i < m_skillList.Count; ++i)
        {
            m_skillList[i].CheckSkillCastTime();
        }
    }

    /// <summary>
    /// 设置攻击目标
    /// 攻击类型attack N 次攻击
    /// </summary>
    /// <param name="targetRole"></param>
    /// <param name="attackIndex">第几段攻击</param>
    /// <param name="crit">是否暴击</param>
    public void SetAttackTarget(CFightRole targetRole, int attackIndex, bool crit)
    {
        // Every slot that can cast is tried, so several treasure skills may fire on one hit.
        for (int i = 0; i < m_skillList.Count; ++i)
        {
            if (m_skillList[i].CanCast() == true)
            {
                m_skillList[i].SetAttackTarget(targetRole, attackIndex, crit);
            }
        }
    }

    /// <summary>
    /// 设置技能目标
    /// 攻击类型skill 技能会触发多次攻击时调用
    /// </summary>
    /// <param name="targetRole"></param>
    public void SetSkillAttackTarget(CFightRole targetRole, CFightSkill skill, bool crit)
    {
        for (int i = 0; i < m_skillList.Count; ++i)
        {
            if (m_skillList[i].CanCast() == true)
            {
                m_skillList[i].SetSkillAttackTarget(targetRole, crit);
            }
        }
    }

    /// <summary>
    /// 设置受到攻击目标
    /// 受到攻击类型attack N 次攻击
    /// </summary>
    /// <param name="attackRole"></param>
    public void SetUnderAttack(CFightRole attackRole, int attackIndex, bool crit)
    {
        for (int i = 0; i < m_skillList.Count; ++i)
        {
            if (m_skillList[i].CanCast() == true)
            {
                m_skillList[i].SetUnderAttack(attackRole, attackIndex, crit);
            }
        }
    }

    /// <summary>
    /// 设置受到技能攻击目标
    /// 受到攻击类型skill 技能会触发多次攻击时调用
    /// </summary>
    public void SetUnderSkillAttack(CFightRole attackRole, CFightSkill skill, bool crit)
    {
        for (int i = 0; i < m_skillList.Count; ++i)
        {
            if (m_skillList[i].CanCast() == true)
            {
                m_skillList[i].SetUnderSkillAttack(attackRole, skill, crit);
            }
        }
    }

    /// <summary>
    /// 处理角色死亡
    /// 是否复活
    /// </summary>
    public bool SetRoleDead()
    {
        // The first slot that revives stops the loop, so only one revive is spent per death, taken
        // from the lowest slot.
        for (int i = 0; i < m_skillList.Count; ++i)
        {
            if (m_skillList[i].CanCast() == true)
            {
                if (m_skillList[i].SetRoleDead() == true)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
