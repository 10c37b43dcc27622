/*
 * Answers targeting queries for skills aimed at the opposing side: every search passes
 * m_role.GetEnemyRoleFront() as the front filter, plus the caster's roleID, to the
 * CFightStage.singleton lookups. HaveTargetToCast and HaveLifeScaleTargetToCast report
 * availability. Their CheckHave... counterparts run the same search and raise
 * "fightDataHaveTargetToCastSkill" on success. The GetAttackRole... methods return the targets for
 * a line, sector or round area. Availability requires CanCast(); target fetches need only
 * Correct().
 */
using System.Collections.Generic;
using UnityEngine;

public class CFightEnemyTargetSkill : CFightSkill
{
    //是否有目标可以施放
    public override bool HaveTargetToCast()
    {
        if (CanCast())
        {
            // GetEnemyRoleFront() is read on every call, so a change to the caster's front takes
            // effect at once; nDistance 2000 becomes a radius of 2.0.
            CFightRole nearestRole = CFightStage.singleton.GetRoleInAttackRange(m_role.roleID, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, m_role.GetEnemyRoleFront());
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
            // Same range search with a life fraction added, e.g. 0.5 for a cure flag of 500 in
            // CFightRoleSkill.
            CFightRole nearestRole = CFightStage.singleton.GetLifeScaleRoleInAttackRange(m_role.roleID, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, m_role.GetEnemyRoleFront(), lifeScale);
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
            CFightRole nearestRole = CFightStage.singleton.GetRoleInAttackRange(m_role.roleID, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, m_role.GetEnemyRoleFront());
            if (nearestRole != null)
            {
                // Signals instead of returning; with no target in range nothing is sent.
                EventDispatcher.GameWorld.DispatchEvent("fightDataHaveTargetToCastSkill", m_role.roleID, index);
            }
        }
    }
    //检测是否有目标可以施放(要指定血量百分比的目标),并且派发时间
    public override void CheckHaveLifeScaleTargetToCast(float lifeScale)
    {
        if (CanCast())
        {
            CFightRole nearestRole = CFightStage.singleton.GetLifeScaleRoleInAttackRange(m_role.roleID, m_role.transform.position, skillEffectCfg.nDistance * 0.001f, m_role.GetEnemyRoleFront(), lifeScale);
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
            // Returns null when Correct() fails, without consulting CanCast().
            return CFightStage.singleton.GetNearestRoleInAttackRange(m_role.roleID, m_role.transform.position,
                skillEffectCfg.nDistance * 0.001f, m_role.GetEnemyRoleFront(), true);
        }
        return null;
    }
    //获得范围内的敌人（直线）
    public override List<CFightRole> GetAttackRoleInAttackLine(Vector3 targetPos)
    {
        List<CFightRole> roleList = new List<CFightRole>();
        if (Correct())
        {
            // Both nAngle and nRadius are divided by 1000 here, so 1500 becomes 1.5.
            roleList = CFightStage.singleton.GetRolesInAttackLine(m_role.roleID, targetPos,
            skillEffectCfg.nAngle * 0.001f, skillEffectCfg.nRadius * 0.001f, m_role.GetEnemyRoleFront());
        }
        return roleList;
    }
    //获得范围内的敌人（扇形）
    public override List<CFightRole> GetAttackRoleInAttackSector(Vector3 targetPos)
    {
        List<CFightRole> roleList = new List<CFightRole>();
        if (Correct())
        {
            roleList = CFightStage.singleton.GetRolesInAttackSector(m_role.roleID, targetPos, m_role.transform.forward,
                skillEffectCfg.nAngle, skillEffectCfg.nRadius * 0.001f, m_role.GetEnemyRoleFront());
        }
        return roleList;
    }
    //获得范围内的敌人（圆形）
    public override List<CFightRole> GetAttackRoleInAttackRound(Vector3 targetPos)
    {
        // Callers get this empty list, not null, if Correct() fails.
        List<CFightRole> roleList = new List<CFightRole>();
        if (Correct())
        {
            roleList = CFightStage.singleton.GetRolesInAttackRound(m_role.roleID, targetPos, skillEffectCfg.nRadius * 0.001f, m_role.GetEnemyRoleFront());
        }
        return roleList;
    }
}
