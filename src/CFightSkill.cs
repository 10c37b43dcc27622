/*
 * Wraps one configured skill of a fight role. Init resolves the skill, effect, alarm and sound
 * configs from the skill ID, and m_skillCastTime acts as the cooldown clock: 0 means ready, and
 * any other value is the time the cooldown started. Cast stamps that time when CanCast passes and
 * the role has no skill-blocking status. CheckSkillCastTime resets it to 0 once the cooldown has
 * elapsed, and StartFight backdates it so the first cast waits only the role's opening delay.
 * Create picks a targeting subclass from the effect's nTarget, and those subclasses override the
 * virtual target queries, which here only check CanCast or return nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 参考资料
SingleStatusUnit 单个状态配置文件
StatusBaseProperty 状态数据
StatusDetailProperty 状态相关数据
StatusEffect 状态类型
StatusCategory 状态分类
StatusSort 状态排序
StatusColone 状态叠加
WuSkillEffect 技能效果
WuSkill 技能基础
 * */
public class CFightSkill
{
    public int index;                                    //技能在数组位置
    public CWuSkillUnitConfig skillCfg;                 //技能配置文件
    public CWuSkillEffectUnitConfig skillEffectCfg;     //技能效果配置文件
    public CSkillAlarmUnitConfig skillAlarmCfg;            //技能效果配置文件
    public CSkillSoundUnitConfig skillSoundCfg;            //技能音效配置文件
    public bool controlClick;

    protected CFightRole m_role;
    /// <summary>
    /// Zero is the ready marker and CanCast only passes at 0; Cast, StartFight and SetSkillCastTime
    /// move it away from 0, while CheckSkillCastTime and ClearSkillCD bring it back.
    /// </summary>
    protected float m_skillCastTime;    //上次释放技能的时间

    public CFightSkill()
    {

    }

    /// <summary>
    /// Each lookup runs only if the previous one found a config. A skillID of 0 or below, or a
    /// missing skill or effect entry, leaves the later configs null and Correct() false, which
    /// blocks casting and effects.
    /// </summary>
    public void Init(CFightRole fightRole, int skillID, int indexID)
    {
        m_role = fightRole;
        index = indexID;

        if (skillID > 0)
        {
            skillCfg = CConfig.Skill.GetWuSkillData(skillID);
            if (skillCfg != null)
            {
                skillEffectCfg = CConfig.SkillEffect.GetWuSkillEffectData(skillCfg.nWuSkillEffectID);
                if (skillEffectCfg != null)
                {
                    skillAlarmCfg = CConfig.SkillAlarm.GetData(skillEffectCfg.nSkillAlarm);
                    skillSoundCfg = CConfig.SkillSound.GetData(skillEffectCfg.nSkillSound);
                }
            }
        }
    }

    public bool Cast()
    {
        if (CanCast())
        {
            // Both control-status checks run after CanCast and before the timestamp, so a blocked
            // cast returns false without starting the cooldown.
            if (m_role.roleStatus.HaveNoAttackAndSkillAttackControlStatus())
                return false;
            if (m_role.roleStatus.HaveNoSkillAttackControlStatus())
                return false;
            m_skillCastTime = Time.time; 
            return true;
        }
        return false;
    }

    public void CheckSkillCastTime()
    {
        // Does nothing while the skill is already ready (time 0) or unconfigured. Apart from
        // ClearSkillCD and SetSkillCastTime, this is the only path that ends a running cooldown,
        // so it has to be called repeatedly.
        if (skillEffectCfg != null && m_role != null && m_skillCastTime != 0)
        {
            // nCDTime is scaled by 0.001 to the seconds of Time.time and shortened by the role's
            // skillCDAddtion. For example, nCDTime 10000 with skillCDAddtion 0.2 gives 10 × 0.8 =
            // 8 seconds before the skill is ready again.
            if(Time.time - m_skillCastTime > skillEffectCfg.nCDTime * 0.001f * (1 - m_role.skillCDAddtion))
            {
                m_skillCastTime = 0f;
            }
        }
    }

    public float GetSkillCastTime()
    {
        return m_skillCastTime;
    }

    public void SetSkillCastTime(float skillCastTime)
    {
        m_skillCastTime = skillCastTime;
    }

    public void ClearSkillCD()
    {
        m_skillCastTime = 0f;
    }

    public bool CanCast()
    {
        if (Correct() && m_skillCastTime == 0 && m_role != null)
            return true;
        return false;
    }


    //返回是否正确
    public bool Correct()
    {
        if (skillCfg != null && skillEffectCfg != null)
            return true;
        return false;
    }

    public void UseSkillEffect(CFightRole targetRole)
    {
        // Invincible or skill-alarm-immune targets get no displacement, and any nFlagEffect
        // outside 1 to 6 does nothing. Kinds 1, 2, 3 and 6 pass nEffectPower, while kinds 4 and 5
        // pass only the two role IDs. Kinds 1 to 3 use the caster's position, where kind 6 uses
        // its role ID.
        if (Correct() && m_role != null && targetRole != null)
        {
            if(targetRole.roleStatus.HaveInvincibleStatus())
            {
                return;
            }
            if(targetRole.GetSkillAlarmImmune())
            {
                return;
            }
            if (skillEffectCfg.nFlagEffect == 1)
            {
                //击飞
                CFightStage.singleton.SetRoleHitFly(m_role.transform.position, targetRole.roleID, skillEffectCfg.nEffectPower);
            }
            else if (skillEffectCfg.nFlagEffect == 2)
            {
                //击退
                CFightStage.singleton.SetRoleHitBack(m_role.transform.position, targetRole.roleID, skillEffectCfg.nEffectPower);
            }
            else if (skillEffectCfg.nFlagEffect == 3)
            {
                //击飞-分散
                CFightStage.singleton.SetRoleHitDisperse(m_role.transform.position, targetRole.roleID, skillEffectCfg.nEffectPower);
            }
            else if (skillEffectCfg.nFlagEffect == 4)
            {
                //交换
                CFightStage.singleton.SetRoleChangePos(m_role.roleID, targetRole.roleID);
            }
            else if (skillEffectCfg.nFlagEffect == 5)
            {
                //牵引
                CFightStage.singleton.SetRolePullRole(m_role.roleID, targetRole.roleID);
            }
            else if( skillEffectCfg.nFlagEffect == 6)
            {
                //击退
                CFightStage.singleton.SetRoleMidHitBack(m_role.roleID, targetRole.roleID, skillEffectCfg.nEffectPower);
            }
        }
    }

    //开战初始化释放技能时间
    public void StartFight()
    {
        // Backdates the cooldown start so the first cast waits intitateCastSkillCD seconds instead
        // of the full cooldown. With nCDTime 10000, an opening delay of 3 and Time.time 5, the
        // stamp becomes 5 − 10 + 3 = −2, and CheckSkillCastTime (with no CD reduction) clears it
        // once Time.time passes 8. A delay of 0 or less leaves the stamp untouched.
        if (m_role != null && skillEffectCfg != null && m_role.intitateCastSkillCD > 0)
            m_skillCastTime = Time.time - skillEffectCfg.nCDTime * 0.001f + m_role.intitateCastSkillCD;
    }

    /// <summary>
    /// The base version only reflects readiness; the targeting subclasses override these queries
    /// with range lookups.
    /// </summary>
    public virtual bool HaveTargetToCast()
    {
        if (CanCast())
        {
            return true;
        }
        return false;
    }

    public virtual bool HaveLifeScaleTargetToCast(float lifeScale)
    {
        if (CanCast())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Left empty, so a skill without a targeting subclass never raises the have-target event.
    /// </summary>
    public virtual void CheckHaveTargetToCast()
    {
        
    }

    public virtual void CheckHaveLifeScaleTargetToCast(float lifeScale)
    {
        
    }

    /// <summary>
    /// The base getters report no target; the list versions build a new empty list on each call.
    /// </summary>
    public virtual CFightRole GetNearestAttackRoleInAttackRange()
    {
        return null;
    }

    public virtual List<CFightRole> GetAttackRoleInAttackLine(Vector3 targetPos)
    {
        return new List<CFightRole>();
    }

    public virtual List<CFightRole> GetAttackRoleInAttackSector(Vector3 targetPos)
    {
        return new List<CFightRole>();
    }

    public virtual List<CFightRole> GetAttackRoleInAttackRound(Vector3 targetPos)
    {
        return new List<CFightRole>();
    }

    //根据技能目标建立不同类技能对象
    static public CFightSkill Create(int skillID)
    {
        // Uses the same config chain as Init, but only to choose the subclass; the returned object
        // has no role or configs until Init is called on it. Missing configs or an nTarget outside
        // 1 to 5 give a plain CFightSkill, whose queries find no target.
        CWuSkillUnitConfig skillCfg = CConfig.Skill.GetWuSkillData(skillID);
        if (skillCfg != null)
        {
            CWuSkillEffectUnitConfig skillEffectCfg = CConfig.SkillEffect.GetWuSkillEffectData(skillCfg.nWuSkillEffectID);
            if (skillEffectCfg != null)
            {
                if (skillEffectCfg.nTarget == 1)
                {
                    return new CFightEnemyTargetSkill();
                }
                else if (skillEffectCfg.nTarget == 2)
                {
                    return new CFightSelfTargetSkill();
                }
                else if (skillEffectCfg.nTarget == 3)
                {
                    return new CFightSelfAndTeammateTargetSkill();
                }
                else if (skillEffectCfg.nTarget == 4)
                {
                    return new CFightTeammateTargetSkill();
                }
                else if (skillEffectCfg.nTarget == 5)
                {
                    return new CFightAllNoSelfTargetSkill();
                }
                else
                {
                    return new CFightSkill();
                }
            }
        }
        return new CFightSkill();
    }
}
