/*
 * Answers targeting queries for a skill whose every stage search passes CFightRole.ROLE_FRONT_NONE
 * as the front filter, together with the caster's own roleID, to the CFightStage.singleton
 * lookups. The Have... methods return a yes or no. The CheckHave... methods run the same search
 * but dispatch "fightDataHaveTargetToCastSkill" with the role ID and skill index instead of
 * returning. The GetAttackRole... methods return the actual targets for a line, sector or round
 * area. Availability checks need CanCast() to pass; target fetches need only Correct().
 */
using System.Collections.Generic;
using UnityEngine;

public class CFightAllNoSelfTargetSkill : CFightSkill
{
    //是否有目标可以施放
    public override bool HaveTargetToCast()
    {
        if (CanCast())
        {
            // Config distances are stored scaled by 1000, so nDistance 3500 becomes a search
            // radius of 3.5; only whether a role is found matters, not which one.
            CFightRole nearestRole = CFightStage.singleton.GetRoleInAttackRange(m_role.roleID, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, CFightRole.ROLE_FRONT_NONE);
            if (nearestRole != null)
            {
                return true;
            }
        }
        return false;
    }
    //是否有目标可以施放(要指定血量百分比的目标)
    public override bool HaveLifeScaleTargetToCast(float lifeScale)
    {
        if (CanCast())
        {
            // lifeScale is a fraction; CFightRoleSkill passes nCureFlag * 0.001f, so a flag of 300
            // arrives here as 0.3.
            CFightRole nearestRole = CFightStage.singleton.GetLifeScaleRoleInAttackRange(m_role.roleID, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, CFightRole.ROLE_FRONT_NONE, lifeScale);
            if (nearestRole != null)
            {
                return true;
            }
        }
        return false;
    }
    //检测是否有目标可以施放,并且派发时间
    public override void CheckHaveTargetToCast()
    {
        if (CanCast())
        {
            CFightRole nearestRole = CFightStage.singleton.GetRoleInAttackRange(m_role.roleID, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, CFightRole.ROLE_FRONT_NONE);
            if (nearestRole != null)
            {
                // Nothing is returned; the listener receives the role ID and this skill's index,
                // which CFightRoleSkill.Init sets to 1, 2 or 3.
                EventDispatcher.GameWorld.DispatchEvent("fightDataHaveTargetToCastSkill", m_role.roleID, index);
            }
        }
    }
    //检测是否有目标可以施放(要指定血量百分比的目标),并且派发时间
    public override void CheckHaveLifeScaleTargetToCast(float lifeScale)
    {
        if (CanCast())
        {
            CFightRole nearestRole = CFightStage.singleton.GetLifeScaleRoleInAttackRange(m_role.roleID, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, CFightRole.ROLE_FRONT_NONE, lifeScale);
            if (nearestRole != null)
            {
                EventDispatcher.GameWorld.DispatchEvent("fightDataHaveTargetToCastSkill", m_role.roleID, index);
            }
        }
    }
    //获得范围内最近的敌人
    public override CFightRole GetNearestAttackRoleInAttackRange()
    {
        if (Correct())
        {
            // Gated on Correct() rather than CanCast(), so a target can be fetched even when
            // CanCast() would fail.
            return CFightStage.singleton.GetNearestRoleInAttackRange(m_role.roleID, m_role.transform.position,
                skillEffectCfg.nDistance * 0.001f, CFightRole.ROLE_FRONT_NONE, true);
        }
        return null;
    }
    //获得范围内的敌人（直线）
    public override List<CFightRole> GetAttackRoleInAttackLine(Vector3 targetPos)
    {
        // Starts as an empty list so callers get an empty, non-null result when Correct() fails;
        // on success it is replaced by the list the stage returns.
        List<CFightRole> roleList = new List<CFightRole>();
        if (Correct())
        {
            roleList = CFightStage.singleton.GetRolesInAttackLine(m_role.roleID, targetPos,
            skillEffectCfg.nAngle * 0.001f, skillEffectCfg.nRadius * 0.001f, CFightRole.ROLE_FRONT_NONE);
        }
        return roleList;
    }
    //获得范围内的敌人（扇形）
    public override List<CFightRole> GetAttackRoleInAttackSector(Vector3 targetPos)
    {
        List<CFightRole> roleList = new List<CFightRole>();
        if (Correct())
        {
            // The sector is aimed along the caster's current transform.forward, so turning the
            // caster before this call changes which roles are hit.
            roleList = CFightStage.singleton.GetRolesInAttackSector(m_role.roleID, targetPos, m_role.transform.forward,
                skillEffectCfg.nAngle, skillEffectCfg.nRadius * 0.001f, CFightRole.ROLE_FRONT_NONE);
        }
        return roleList;
    }
    //获得范围内的敌人（圆形）
    public override List<CFightRole> GetAttackRoleInAttackRound(Vector3 targetPos)
    {
        List<CFightRole> roleList = new List<CFightRole>();
        if (Correct())
        {
            roleList = CFightStage.singleton.GetRolesInAttackRound(m_role.roleID, targetPos, skillEffectCfg.nRadius * 0.001f, CFightRole.ROLE_FRONT_NONE);
        }
        return roleList;
    }
}
