/*
 * Target-selection variants of CFightSkill, chosen by Create from the effect's nTarget value. Each
 * answers whether the skill has something to cast on, using CanCast plus, where needed, a
 * CFightStage range query with nDistance scaled by 0.001. When the answer is yes, the Check
 * methods announce it through the fightDataHaveTargetToCastSkill event with the caster's role ID
 * and skill index. They also gather hit lists for line, sector and round shapes. The
 * self-and-teammate variant passes 0 where the teammate variant passes the caster's role ID, and
 * it appends the caster to each shape list; the self variant returns only the caster.
 */
using UnityEngine;
using System.Collections.Generic;

public class CFightSelfAndTeammateTargetSkill : CFightSkill
{
    /// <summary>
    /// Reports a target when CanCast passes and the stage finds a role within nDistance × 0.001 of
    /// the caster; for example, 5000 becomes a range of 5.0.
    /// </summary>
    public override bool HaveTargetToCast()
    {
        if (CanCast())
        {
            //获取范围内最近非自己转身对象
            CFightRole role = CFightStage.singleton.GetRoleInAttackRange(0, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, m_role.GetSelfRoleFront());
            if (role != null)
                return true;
        }
        return false;
    }

    public override bool HaveLifeScaleTargetToCast(float lifeScale)
    {
        if (CanCast())
        {
            //获取范围内最近非自己转身对象
            CFightRole role = CFightStage.singleton.GetLifeScaleRoleInAttackRange(0, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, m_role.GetSelfRoleFront(), lifeScale);
            if (role != null)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Unlike HaveTargetToCast, raises the event on CanCast alone, with no range query.
    /// </summary>
    public override void CheckHaveTargetToCast()
    {
        if (CanCast())
        {
            EventDispatcher.GameWorld.DispatchEvent("fightDataHaveTargetToCastSkill",
                                                    m_role.roleID, this.index);
        }
    }

    /// <summary>
    /// Fires the event only when the stage finds a role in range that also meets lifeScale by its
    /// own test.
    /// </summary>
    public override void CheckHaveLifeScaleTargetToCast(float lifeScale)
    {
        if (CanCast())
        {
            //获取范围内最近非自己转身对象
            CFightRole role = CFightStage.singleton.GetLifeScaleRoleInAttackRange(0, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, m_role.GetSelfRoleFront(), lifeScale);
            if (role != null)
                EventDispatcher.GameWorld.DispatchEvent("fightDataHaveTargetToCastSkill",
                                                        m_role.roleID, this.index);
        }
    }

    /// <summary>
    /// The caster itself is the nearest target whenever the configs are present.
    /// </summary>
    public override CFightRole GetNearestAttackRoleInAttackRange()
    {
        if (Correct())
        {
            return m_role;
        }
        return null;
    }

    /// <summary>
    /// Takes the stage's line hits with nAngle and nRadius scaled by 0.001, then appends the
    /// caster; with missing configs the result is an empty list rather than null.
    /// </summary>
    public override List<CFightRole> GetAttackRoleInAttackLine(Vector3 targetPos)
    {
        List<CFightRole> targetRoleList = new List<CFightRole>();
        if (Correct())
        {
            targetRoleList = CFightStage.singleton.GetRolesInAttackLine(m_role.roleID,
                targetPos, skillEffectCfg.nAngle * 0.001f, skillEffectCfg.nRadius * 0.001f, m_role.GetSelfRoleFront());
            targetRoleList.Add(m_role);
        }
        return targetRoleList;
    }

    /// <summary>
    /// nAngle is passed unscaled here, while nRadius is scaled by 0.001; the caster is appended
    /// after the stage query.
    /// </summary>
    public override List<CFightRole> GetAttackRoleInAttackSector(Vector3 targetPos)
    {
        List<CFightRole> targetRoleList = new List<CFightRole>();
        if (Correct())
        {
            targetRoleList = CFightStage.singleton.GetRolesInAttackSector(m_role.roleID, targetPos,
                m_role.transform.forward, skillEffectCfg.nAngle, skillEffectCfg.nRadius * 0.001f, m_role.GetSelfRoleFront());
            targetRoleList.Add(m_role);
        }
        return targetRoleList;
    }

    /// <summary>
    /// The round shape uses only the radius, scaled by 0.001, and the caster is appended.
    /// </summary>
    public override List<CFightRole> GetAttackRoleInAttackRound(Vector3 targetPos)
    {
        List<CFightRole> targetRoleList = new List<CFightRole>();
        if (Correct())
        {
            targetRoleList = CFightStage.singleton.GetRolesInAttackRound(m_role.roleID, targetPos,
                skillEffectCfg.nRadius * 0.001f, m_role.GetSelfRoleFront());
            targetRoleList.Add(m_role);
        }
        return targetRoleList;
    }
}


/// <summary>
/// Self-only targeting keeps the base HaveTargetToCast, so readiness alone counts as having a
/// target.
/// </summary>
public class CFightSelfTargetSkill : CFightSkill
{
    public override bool HaveLifeScaleTargetToCast(float lifeScale)
    {
        if (CanCast())
        {
            // The maxLife > 0 guard keeps the division defined, and the test is at or above the
            // scale. A caster at 600 of 1000 life has a ratio of 0.6, so it qualifies for
            // lifeScale 0.5 but not 0.7.
            if (m_role.maxLife > 0 && ((float)m_role.life) / m_role.maxLife >= lifeScale)
                return true;
        }
        return false;
    }

    public override void CheckHaveTargetToCast()
    {
        if (CanCast())
        {
            EventDispatcher.GameWorld.DispatchEvent("fightDataHaveTargetToCastSkill",
                                                    m_role.roleID, this.index);
        }
    }

    public override void CheckHaveLifeScaleTargetToCast(float lifeScale)
    {
        if (CanCast())
        {
            if(m_role.maxLife > 0 && ((float)m_role.life) / m_role.maxLife >= lifeScale)
            {
                EventDispatcher.GameWorld.DispatchEvent("fightDataHaveTargetToCastSkill",
                                                        m_role.roleID, this.index);
            }
        }
    }

    public override CFightRole GetNearestAttackRoleInAttackRange()
    {
        if (Correct())
        {
            return m_role;
        }
        return null;
    }

    /// <summary>
    /// Every shape ignores targetPos and returns just the caster, or an empty list when the configs
    /// are missing.
    /// </summary>
    public override List<CFightRole> GetAttackRoleInAttackLine(Vector3 targetPos)
    {
        List<CFightRole> targetRoleList = new List<CFightRole>();
        if (Correct())
        {
            targetRoleList.Add(m_role);
        }
        return targetRoleList;
    }

    public override List<CFightRole> GetAttackRoleInAttackSector(Vector3 targetPos)
    {
        List<CFightRole> targetRoleList = new List<CFightRole>();
        if (Correct())
        {
            targetRoleList.Add(m_role);
        }
        return targetRoleList;
    }

    public override List<CFightRole> GetAttackRoleInAttackRound(Vector3 targetPos)
    {
        List<CFightRole> targetRoleList = new List<CFightRole>();
        if (Correct())
        {
            targetRoleList.Add(m_role);
        }
        return targetRoleList;
    }
}


/// <summary>
/// Teammate targeting passes the caster's role ID to every stage query, uses the same nDistance and
/// nRadius scaling, and never appends the caster to its lists.
/// </summary>
public class CFightTeammateTargetSkill : CFightSkill
{

    public override bool HaveTargetToCast()
    {
        if (CanCast())
        {
            //获取范围内最近非自己转身对象
            CFightRole role = CFightStage.singleton.GetRoleInAttackRange(m_role.roleID, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, m_role.GetSelfRoleFront());
            if (role != null)
                return true;
        }
        return false;
    }

    public override bool HaveLifeScaleTargetToCast(float lifeScale)
    {
        if (CanCast())
        {
            //获取范围内最近非自己转身对象
            CFightRole role = CFightStage.singleton.GetLifeScaleRoleInAttackRange(m_role.roleID, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, m_role.GetSelfRoleFront(), lifeScale);
            if (role != null)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Unlike the self-and-teammate variant, the plain check also runs the range query before
    /// raising the event.
    /// </summary>
    public override void CheckHaveTargetToCast()
    {
        if (CanCast())
        {
            //获取范围内最近非自己转身对象
            CFightRole role = CFightStage.singleton.GetRoleInAttackRange(m_role.roleID, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, m_role.GetSelfRoleFront());
            if (role != null)
                EventDispatcher.GameWorld.DispatchEvent("fightDataHaveTargetToCastSkill",
                                                        m_role.roleID, this.index);
        }
    }

    public override void CheckHaveLifeScaleTargetToCast(float lifeScale)
    {
        if (CanCast())
        {
            //获取范围内最近非自己转身对象
            CFightRole role = CFightStage.singleton.GetLifeScaleRoleInAttackRange(m_role.roleID, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, m_role.GetSelfRoleFront(), lifeScale);
            if (role != null)
                EventDispatcher.GameWorld.DispatchEvent("fightDataHaveTargetToCastSkill",
                                                        m_role.roleID, this.index);
        }
    }

    /// <summary>
    /// Returns whichever role the stage's nearest-role query yields, or null when the configs are
    /// missing.
    /// </summary>
    public override CFightRole GetNearestAttackRoleInAttackRange()
    {
        if (Correct())
        {
            //获取范围内最近非自己转身对象
            return CFightStage.singleton.GetNearestRoleInAttackRange(m_role.roleID, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, m_role.GetSelfRoleFront(), true);
        }
        return null;
    }

    /// <summary>
    /// The stage's list replaces the empty default as is; with missing configs the caller gets an
    /// empty list rather than null.
    /// </summary>
    public override List<CFightRole> GetAttackRoleInAttackLine(Vector3 targetPos)
    {
        List<CFightRole> targetRoleList = new List<CFightRole>();
        if (Correct())
        {
            targetRoleList = CFightStage.singleton.GetRolesInAttackLine(m_role.roleID,
                targetPos, skillEffectCfg.nAngle * 0.001f, skillEffectCfg.nRadius * 0.001f, m_role.GetSelfRoleFront());
        }
        return targetRoleList;
    }

    public override List<CFightRole> GetAttackRoleInAttackSector(Vector3 targetPos)
    {
        List<CFightRole> targetRoleList = new List<CFightRole>();
        if (Correct())
        {
            targetRoleList = CFightStage.singleton.GetRolesInAttackSector(m_role.roleID, targetPos,
                m_role.transform.forward, skillEffectCfg.nAngle, skillEffectCfg.nRadius * 0.001f, m_role.GetSelfRoleFront());
        }
        return targetRoleList;
    }

    public override List<CFightRole> GetAttackRoleInAttackRound(Vector3 targetPos)
    {
        List<CFightRole> targetRoleList = new List<CFightRole>();
        if (Correct())
        {
            targetRoleList = CFightStage.singleton.GetRolesInAttackRound(m_role.roleID, targetPos,
                skillEffectCfg.nRadius * 0.001f, m_role.GetSelfRoleFront());
        }
        return targetRoleList;
    }
}
