/*
 * Holds a role's three skills and decides which one it should cast next. Init creates the skills
 * at indices 1 to 3 and, when an order config exists, a CFightRoleSkillOrder. That order object
 * switches GetSkillToCast between following a fixed rotation with its own cooldown and scanning
 * all skills for the highest castable index. CastSkill records the index of the last successful
 * cast, which GetSkill, GetSkillAttackIndex and GetSkillSoundCfg then read. CheckSkillCastTime
 * must be ticked each interval so that both the per-skill cooldowns and the rotation cooldown
 * advance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// SKILL_TYPE_CURE is matched against skillEffectCfg.nType in this class; SKILL_ONE to SKILL_THREE
/// are the slot indices Init assigns.
/// </summary>
public class CFightRoleSkill
{
    #region 技能类型定义
    /// <summary>
    /// 技能类型：伤害类技能
    /// </summary>
    public const int SKILL_TYPE_DAMAGE = 1;
    /// <summary>
    /// 技能类型：治疗类技能 
    /// </summary>
    public const int SKILL_TYPE_CURE = 2;
    /// <summary>
    /// 技能类型：被动类技能
    /// </summary>
    public const int SKILL_TYPE_PASSIVE = 3;
    /// <summary>
    /// 技能类型：状态爆发类技能
    /// </summary>
    public const int SKILL_TYPE_STATE = 4;
    /// <summary>
    /// 技能类型：召唤类技能
    /// </summary>
    public const int SKILL_TYPE_CALL = 5;
    /// <summary>
    /// 技能类型：冲锋类技能
    /// </summary>
    public const int SKILL_TYPE_RUSH = 6;
    /// <summary>
    /// 技能类型：闪现类技能
    /// </summary>
    public const int SKILL_TYPE_JUMP = 7;
    /// <summary>
    /// 技能类型：移动伤害类技能
    /// </summary>
    public const int SKILL_TYPE_MOVE_DAMAGE = 8;
    /// <summary>
    /// 技能类型：连续技能
    /// </summary>
    public const int SKILL_TYPE_REPEATEDLY_RUSH = 9;
    /// <summary>
    /// 技能类型：变身
    /// </summary>
    public const int SKILL_SHAPESHIFT = 10;
    /// <summary>
    /// 技能类型：变形
    /// </summary>
    public const int SKILL_TRANSFORM_VISUAL = 11;
    /// <summary>
    /// 技能类型：不打断连续技
    /// </summary>
    public const int SKILL_CONTINUE_NO_ATTACK = 12;
    #endregion
    #region 技能控制方式
    /// <summary>
    /// 技能控制方式：朝向
    /// </summary>
    public const int CONTROL_TYPE_NORMAL = 0;
    /// <summary>
    /// 技能控制方式：方向
    /// </summary>
    public const int CONTROL_TYPE_DIRECTION = 1;
    /// <summary>
    /// 技能控制方式：区域
    /// </summary>
    public const int CONTROL_TYPE_AREA = 2;
    #endregion
    #region 技能范围类型
    /// <summary>
    /// 技能范围类型：无
    /// </summary>
    public const int RANGE_TYPE_NULL = 0;
    /// <summary>
    /// 技能范围类型：自方直线
    /// </summary>
    public const int RANGE_TYPE_SELF_LINE = 1;
    /// <summary>
    /// 技能范围类型：敌方直线
    /// </summary>
    public const int RANGE_TYPE_TARGET_LINE = 2;
    /// <summary>
    /// 技能范围类型：自方扇形
    /// </summary>
    public const int RANGE_TYPE_SELF_SECTOR = 3;
    /// <summary>
    /// 技能范围类型：敌方扇形
    /// </summary>
    public const int RANGE_TYPE_TARGET_SECTOR = 4;
    /// <summary>
    /// 技能范围类型：自方圆
    /// </summary>
    public const int RANGE_TYPE_SELF_ROUND = 5;
    /// <summary>
    /// 技能范围类型：敌方圆
    /// </summary>
    public const int RANGE_TYPE_TARGET_ROUND = 6;
    #endregion
    #region 技能攻击目标类型
    /// <summary>
    /// 敌对全体
    /// </summary>
    public const int TARGET_TYPE_ENEMY = 1;
    /// <summary>
    /// 自己目标
    /// </summary>
    public const int TARGET_TYPE_SELF = 2;
    /// <summary>
    /// 己方全体(自己+队友)
    /// </summary>
    public const int TARGET_TYPE_SELF_TEAMMATE = 3;
    /// <summary>
    /// 己方全体（不包括自己）
    /// </summary>
    public const int TARGET_TYPE_TEAMMATE = 4;
    /// <summary>
    /// 所有人（除自己）
    /// </summary>
    public const int TARGET_TYPE_ALL_NO_SELF = 5;
    #endregion
    #region 技能效果类型
    /// <summary>
    /// 技能效果类型：无效果
    /// </summary>
    public const int EFFECT_TYPE_NULL = 0;
    /// <summary>
    /// 技能效果类型：目标伤害
    /// </summary>
    public const int EFFECT_TYPE_TARGET_DAMAGE = 1;
    /// <summary>
    /// 技能效果类型：目标恢复
    /// </summary>
    public const int EFFECT_TYPE_TARGET_CURE = 2;
    /// <summary>
    /// 技能效果类型：自身伤害
    /// </summary>
    public const int EFFECT_TYPE_SELF_DAMAGE = 3;
    /// <summary>
    /// 技能效果类型：自身恢复
    /// </summary>
    public const int EFFECT_TYPE_SELF_CURE = 4;
    /// <summary>
    /// 技能效果类型：目标千分比伤害
    /// </summary>
    public const int EFFECT_TYPE_TARGET_PERCENT_DAMAGE = 5;
    /// <summary>
    /// 技能效果类型：目标千分比恢复
    /// </summary>
    public const int EFFECT_TYPE_TARGET_PERCENT_CURE = 6;
    /// <summary>
    /// 技能效果类型：自身千分比伤害
    /// </summary>
    public const int EFFECT_TYPE_SELF_PERCENT_DAMAGE = 7;
    /// <summary>
    /// 技能效果类型：自身千分比恢复
    /// </summary>
    public const int EFFECT_TYPE_SELF_PERCENT_CURE = 8;
    /// <summary>
    /// 技能效果类型：绝对值（伤害或者恢复由效果决定）
    /// </summary>
    public const int EFFECT_TYPE_VALUE = 9;
    /// <summary>
    /// 技能效果类型：千分比值（伤害或者恢复由效果决定）
    /// </summary>
    public const int EFFECT_TYPE_PERCENT_VALUE = 10;
    #endregion
    #region 技能附加效果类型
    /// <summary>
    /// 技能附加效果类型：无效果
    /// </summary>
    public const int FLAG_EFFECT_TYPE_NULL = 0;
    /// <summary>
    /// 技能效果类型：击飞
    /// </summary>
    public const int FLAG_EFFECT_TYPE_HIT_FLY = 1;
    /// <summary>
    /// 技能效果类型：击退
    /// </summary>
    public const int FLAG_EFFECT_TYPE_HIT_BACK = 2;
    /// <summary>
    /// 技能效果类型：分散
    /// </summary>
    public const int FLAG_EFFECT_TYPE_HIT_DISPERSE = 3;
    /// <summary>
    /// 技能效果类型：换位
    /// </summary>
    public const int FLAG_EFFECT_TYPE_CHANGE_POS = 4;
    /// <summary>
    /// 技能效果类型：吸引敌人
    /// </summary>
    public const int FLAG_EFFECT_TYPE_PULL_ROLE = 5;
    /// <summary>
    /// 技能效果类型：普通攻击的击退效果
    /// </summary>
    public const int FLAG_EFFECT_TYPE_MID_HIT_BACK = 6;
    #endregion
    #region 技能（buff）特殊类型
    /// <summary>
    /// 特殊类型：自动清除状态
    /// </summary>
    public const int SPECIAL_TYPE_REMOVE_STATUS = 1;
    /// <summary>
    /// 特殊类型：不自动清除状态
    /// </summary>
    public const int SPECIAL_TYPE_NO_REMOVE_STATUS = 2;
    /// <summary>
    /// 特殊类型：免疫所有并且不自动清除状态
    /// </summary>
    public const int SPECIAL_TYPE_REMOVE_STATUS_EX = 3;
    /// <summary>
    /// 特殊类型：免疫所有并且自动清除状态
    /// </summary>
    public const int SPECIAL_TYPE_NO_REMOVE_STATUS_EX = 4;
    #endregion
    #region 技能序号类型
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
    #endregion
    /// <summary>
    /// 拥有者
    /// </summary>
    private CFightRole m_role;
    /// <summary>
    /// 攻击者技能的序列
    /// </summary>
    private int m_skillAttackIndex;
    /// <summary>
    /// 技能列表
    /// </summary>
    private List<CFightSkill> m_skillList = new List<CFightSkill>();
    /// <summary>
    /// 技能顺序
    /// </summary>
    private CFightRoleSkillOrder m_skillOrder;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="fightRole"></param>
    public void Init(CFightRole fightRole, int skillOrderID)
    {
        // m_role must be set first because the initial cast CD and each skill's Init read from it.
        m_role = fightRole;
        m_role.intitateCastSkillCD = CConfig.Config.GetIntitateCastSkilLCD(m_role.intitateIndex);
        //技能顺序
        m_skillOrder = new CFightRoleSkillOrder();
        // A missing order config leaves m_skillOrder null, which every method here treats as no
        // rotation, falling back to scanning.
        if (!m_skillOrder.Init(skillOrderID))
        {
            m_skillOrder = null;
        }
        //获取技能
        int skillID1 = m_role.skillID1;
        int skillID2 = m_role.skillID2;
        int skillID3 = m_role.skillID3;
        // Each skill is built by CFightSkill.Create from its ID and then given its owner and slot;
        // the other methods match on the slot number, not the list position.
        CFightSkill skillOne = CFightSkill.Create(skillID1);
        skillOne.Init(m_role, skillID1, CFightRoleSkill.SKILL_ONE);
        CFightSkill skillTwo = CFightSkill.Create(skillID2);
        skillTwo.Init(m_role, skillID2, CFightRoleSkill.SKILL_TWO);
        CFightSkill skillThree = CFightSkill.Create(skillID3);
        skillThree.Init(m_role, skillID3, CFightRoleSkill.SKILL_THREE);
        // Clearing first keeps a repeated Init at exactly three entries, in slot order 1, 2, 3,
        // which GetSkillSoundCfg relies on.
        m_skillList.Clear();
        m_skillList.Add(skillOne);
        m_skillList.Add(skillTwo);
        m_skillList.Add(skillThree);
    }
    /// <summary>
    /// 获取被片技能类型。优先级：技能3->技能2->技能1
    /// </summary>
    public int GetSkillToCast()
    {
        //技能排序
        if (m_skillOrder != null)
        {
            // While the rotation cooldown runs, no skill is offered at all, even one that is off
            // its own cooldown.
            if (m_skillOrder.GetCoolDownTime() > 0)
            {
                return 0;
            }
            // A non-positive slot from the rotation skips straight to returning 0.
            int currentSkill = m_skillOrder.GetCurrentSkill();
            if (currentSkill > 0)
            {
                //判断公共CD
                if (m_role.roleSkill.GetSkillCastTime(currentSkill) != 0)
                {
                    // A slot still on its own cooldown is skipped rather than waited for: the
                    // rotation advances with its cooldown reset to 0, so the next call tries the
                    // following slot.
                    m_skillOrder.ChangeNext();
                    return 0;
                }
                //自动战斗判断
                if (m_role.roleFront == (int)eRoleFront.Attack && CFightStage.singleton.autoFightType == (int)eAutoFightType.ArenaAuto)
                {
                    // Under ArenaAuto on the attacking side, slot 3 is never cast from the
                    // rotation; it is skipped in the same way.
                    if (currentSkill == 3)
                    {
                        m_skillOrder.ChangeNext();
                        return 0;
                    }
                    //判断是否可以施法
                    if (CanCastSkill(currentSkill))
                    {
                        return currentSkill;
                    }
                }
                //判断是否可以施法
                else if (CanCastSkill(currentSkill))
                {
                    // If the slot is off cooldown but CanCastSkill fails, 0 is returned without
                    // advancing, so the rotation keeps waiting on that slot.
                    return currentSkill;
                }
            }
            //都在cd中，不能攻击，继续寻找cd最快的技能
            //其他情况，通常cooldown=0，但是发生并行时，就可能进入这个方法到下面
            return 0;
        }
        else //非技能排序
        {
            // Scan mode checks skills in slot order, and each castable one overwrites skillToCast,
            // so the highest castable slot wins; e.g. slots 1 and 3 ready gives 3.
            int skillToCast = 0;
            for (int i = 0; i < m_skillList.Count; i++)
            {
                if (m_skillList[i].Correct())
                {   //checkout auto fight
                    bool checkout = true;
                    // Unlike the rotation path, this ArenaAuto exclusion of slot 3 does not check
                    // which side the role is on.
                    if (CFightStage.singleton.autoFightType == (int)eAutoFightType.ArenaAuto)
                    {   //this is auto fight, can not cast explosion skill
                        if (m_skillList[i].index == 3)
                            checkout = false;
                    }
                    if (checkout)
                    {   //has target
                        // A skill that needs an aim (nSkillAim non-zero) is skipped when no target
                        // is in range.
                        if (m_skillList[i].skillEffectCfg.nSkillAim != 0 && !m_skillList[i].HaveTargetToCast())
                        {
                            continue;
                        }
                        else if (m_skillList[i].skillEffectCfg.nCureFlag > 0 && m_skillList[i].skillEffectCfg.nType == CFightRoleSkill.SKILL_TYPE_CURE && !m_skillList[i].HaveLifeScaleTargetToCast(m_skillList[i].skillEffectCfg.nCureFlag * 0.001f))
                        {
                            // A cure skill with nCureFlag set also needs a target matching the
                            // life fraction nCureFlag/1000, e.g. 400 becomes 0.4; this test runs
                            // only after the aim test passed or was not needed.
                            continue;
                        }
                        else
                        {   //cast
                            if (m_skillList[i].CanCast())
                            {
                                skillToCast = m_skillList[i].index;
                            }
                        }
                    }
                }
            }
            return skillToCast;
        }
    }
    /// <summary>
    /// 是否可以施法指定技能
    /// </summary>
    /// <param name="skillIndex"></param>
    /// <returns></returns>
    public bool CanCastSkill(int skillIndex)
    {
        for (int i = 0; i < m_skillList.Count; i++)
        {
            if (m_skillList[i].Correct() && m_skillList[i].index == skillIndex)
            {
                // Only the aim requirement is tested here; the cure life-fraction test from the
                // scan path is not applied.
                if (m_skillList[i].skillEffectCfg.nSkillAim != 0 && !m_skillList[i].HaveTargetToCast())
                {
                    return false;
                }
                // Returns from the first valid skill holding the slot; when none holds it, the
                // method returns false.
                return m_skillList[i].CanCast();
            }
        }
        return false;
    }
    /// <summary>
    /// 施法指定技能
    /// </summary>
    /// <param name="skillIndex"></param>
    /// <returns></returns>
    public bool CastSkill(int skillIndex)
    {
        for (int i = 0; i < m_skillList.Count; i++)
        {
            if (m_skillList[i].Correct() && m_skillList[i].index == skillIndex)
            {
                if (m_skillList[i].skillEffectCfg.nSkillAim != 0 && !m_skillList[i].HaveTargetToCast())
                {
                    return false;
                }
                //施法
                if (m_skillList[i].Cast())
                {
                    // Recorded only on a successful Cast, so after a failed attempt GetSkill and
                    // the sound lookup still point at the previous skill.
                    m_skillAttackIndex = skillIndex;
                    //判断是否使用技能序列，如果是，则存储并开始cd
                    if (m_skillOrder != null)
                    {
                        // Casting a slot other than the rotation's current one does not advance
                        // the rotation or start its cooldown.
                        if (skillIndex == m_skillOrder.GetCurrentSkill())
                        {
                            m_skillOrder.Order();
                        }
                    }
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 检测技能cd
    /// </summary>
    /// <param name="checkIntervalTime"></param>
    public void CheckSkillCastTime(float checkIntervalTime)
    {
        for (int i = 0; i < m_skillList.Count; i++)
        {
            // Per-skill cooldowns are ticked first, then the rotation cooldown by
            // checkIntervalTime; the individual skills receive no interval.
            m_skillList[i].CheckSkillCastTime();
        }
        //更新技能冷却时间
        if (m_skillOrder != null)
        {
            m_skillOrder.UpdateCoolDownTime(checkIntervalTime);
        }
    }
    /// <summary>
    /// 检测服务器数据是否ok
    /// </summary>
    public void CheckHaveTargetToCast()
    {
        // In rotation mode no target events are dispatched; only scan mode raises
        // fightDataHaveTargetToCastSkill.
        if (m_skillOrder != null)
        {
            return;
        }
        else
        {
            for (int i = 0; i < m_skillList.Count; i++)
            {
                bool checkout = true;
                if (CFightStage.singleton.autoFightType == (int)eAutoFightType.ArenaAuto && m_skillList[i].index == 3)
                    checkout = false;
                if (checkout && m_skillList[i].Correct())
                {
                    // Cure skills with a life flag are checked against the life fraction and all
                    // others with the plain range search; each skill raises its own event.
                    if (m_skillList[i].skillEffectCfg.nCureFlag > 0 && m_skillList[i].skillEffectCfg.nType == CFightRoleSkill.SKILL_TYPE_CURE)
                    {
                        m_skillList[i].CheckHaveLifeScaleTargetToCast(m_skillList[i].skillEffectCfg.nCureFlag * 0.001f);
                    }
                    else
                    {
                        m_skillList[i].CheckHaveTargetToCast();
                    }
                }
            }
        }
    }
    /// <summary>
    /// 清除技能CD
    /// </summary>
    public void ClearSkillCD()
    {
        for (int i = 0; i < m_skillList.Count; i++)
        {
            // Delegates to each skill; the rotation's cooldown and position are left unchanged.
            m_skillList[i].ClearSkillCD();
        }
    }
    /// <summary>
    /// 设置技能cd时间
    /// </summary>
    /// <param name="skillIndex"></param>
    /// <param name="skillCastTime"></param>
    public void SetSkillCastTime(int skillIndex, float skillCastTime)
    {
        for (int i = 0; i < m_skillList.Count; i++)
        {
            // Applies to every skill in that slot and does nothing for an unknown slot.
            if (m_skillList[i].index == skillIndex)
            {
                m_skillList[i].SetSkillCastTime(skillCastTime);
            }
        }
    }
    /// <summary>
    /// 开始战斗（清除cd）
    /// </summary>
    public void StartFight()
    {
        for (int i = 0; i < m_skillList.Count; i++)
        {
            // As with ClearSkillCD, only the three skills are reset; the rotation state is
            // untouched.
            m_skillList[i].StartFight();
        }
    }
    /// <summary>
    /// 获取技能cd
    /// </summary>
    /// <param name="skillIndex"></param>
    /// <returns></returns>
    public float GetSkillCastTime(int skillIndex)
    {
        for (int i = 0; i < m_skillList.Count; i++)
        {
            if (m_skillList[i].index == skillIndex)
            {
                // GetSkillToCast treats any non-zero value from here as still cooling down; an
                // unknown slot returns 0.
                return m_skillList[i].GetSkillCastTime();
            }
        }
        return 0f;
    }
    /// <summary>
    /// 获取技能
    /// </summary>
    /// <returns></returns>
    public CFightSkill GetSkill()
    {
        // Stays 0 until the first successful CastSkill, so null is returned before any cast.
        if (m_skillAttackIndex > 0)
        {
            for (int i = 0; i < m_skillList.Count; i++)
            {
                if (m_skillList[i].index == m_skillAttackIndex)
                {
                    return m_skillList[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 获取技能序列号（1,2,3）
    /// </summary>
    /// <param name="skillID"></param>
    /// <returns></returns>
    public int GetSkillIndex(int skillID)
    {
        for (int i = 0; i < m_skillList.Count; i++)
        {
            // Matches on config ID; skills without a config are skipped, and an unmatched ID
            // returns 0.
            if (m_skillList[i].skillCfg != null && m_skillList[i].skillCfg.nID == skillID)
            {
                return m_skillList[i].index;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取攻击技能序列号
    /// </summary>
    /// <returns></returns>
    public int GetSkillAttackIndex()
    {
        // Holds the slot of the last successful cast; no method here resets it.
        return m_skillAttackIndex;
    }
    /// <summary>
    /// 获取技能音效名称
    /// </summary>
    /// <returns></returns>
    public CSkillSoundUnitConfig GetSkillSoundCfg()
    {
        if (m_skillAttackIndex > 0 && m_skillList.Count >= m_skillAttackIndex)
        {
            // Indexes the list by slot - 1, which is valid because Init adds slots 1, 2, 3 in that
            // order; e.g. slot 2 reads m_skillList[1].
            return m_skillList[m_skillAttackIndex - 1].skillSoundCfg;
        }
        else
        {
            return null;
        }
    }
}
