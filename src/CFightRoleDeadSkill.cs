/*
 * Holds one death skill loaded from the death-skill table. When Cast runs, it spawns the skill's
 * lighting effect at the role's position and rotation and adds its status to roles found within
 * the scaled radius. Init must run first; otherwise m_role is null and Cast does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

//角色死亡技能类
public class CFightRoleDeadSkill
{
    private CFightRole m_role;
    private int m_targetType;
    private float m_radius;
    private int m_status;
    private int m_lightEffectID;

    public CFightRoleDeadSkill()
    {

    }

    public void Init(CFightRole fightRole,int deadSkill)
    {
        m_role = fightRole;
        CDeathSkillUnitConfig roleDeadSkillConfig = CConfig.DeathSkill.GetData(deadSkill);
        if (roleDeadSkillConfig != null)
        {
            m_targetType = roleDeadSkillConfig.nTarget;
            // Scaled by 0.001f: a table value of 2500 gives 2.5f.
            m_radius = roleDeadSkillConfig.nRadius * 0.001f;
            m_status = roleDeadSkillConfig.nEffect;
            m_lightEffectID = roleDeadSkillConfig.nEffectLight;
        }
    }

    /// <summary>
    /// 释放技能
    /// </summary>
    public void Cast()
    {
        if (m_role != null)
        {
            if (m_lightEffectID > 0)
            {
                CFightStage.singleton.CreateLightingEffect(m_lightEffectID, m_role.transform.position, m_role.transform.rotation,null);
            }
            if (m_targetType > 0 && m_status > 0)
            {
                List<CFightRole> targetRoles = new List<CFightRole>();
                // Type 1 searches with the role's own front and type 2 with the enemy front. Any
                // other positive type leaves the list empty, so no status is added, though the
                // lighting effect above still plays.
                if (m_targetType == 1)   
                {
                    targetRoles = CFightStage.singleton.GetRolesInAttackRange(m_role.roleID, m_role.transform.position, m_radius, m_role.GetSelfRoleFront());
                }
                else if (m_targetType == 2)
                {
                    targetRoles = CFightStage.singleton.GetRolesInAttackRange(m_role.roleID, m_role.transform.position, m_radius, m_role.GetEnemyRoleFront());
                }

                for (int i = 0; i < targetRoles.Count; i++)
                {
                    targetRoles[i].AddStatus(m_status, m_role);
                }
            }
        }
    }
}
