/*
 * Spawns and tracks projectile trajectories under one container created by Init. Skill
 * trajectories are driven by a skill's trajectory config, while attack trajectories are described
 * entirely by their call arguments. Each Create method resolves the attacker by roleID through
 * CFightStage and builds a GameObject with a fresh id. It then initializes the trajectory
 * component, attaches its light effect and records it in its own dictionary. The matching Destroy
 * method destroys and removes it by that id, and an unknown attacker or missing config creates
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

//轨迹
public class CFightStageTrajectory
{
    #region Field
    //轨迹容器
    private GameObject m_trajectoryContainer = null;
    //技能轨迹集合
    private Dictionary<int, CFightTrajectory> m_trajectoryList = new Dictionary<int, CFightTrajectory>();
    //攻击轨迹集合
    private Dictionary<int, CFightAttackTrajectory> m_attackTrajectoryList = new Dictionary<int, CFightAttackTrajectory>();
    #endregion

    #region Function
    //初始化轨迹容器
    public void Init(GameObject fightContainer)
    {
        m_trajectoryContainer = new GameObject();
        m_trajectoryContainer.name = "trajectoryContainer";
        m_trajectoryContainer.transform.parent = fightContainer.transform;
    }

    public void CreateSkill(long roleID, Vector3 attackPos, CFightRole targetRole, Vector3 targetPos, CFightSkill skill)
    {
        CFightRole attackRole = CFightStage.singleton.GetRole(roleID);
        if (attackRole != null)
        {
            // skill is dereferenced without a check, so it must be non-null; its nTrajectoryNo
            // selects the trajectory config.
            CTrajectoryTypeUnitConfig trajectoryTypeUnitConfig = CConfig.TrajectoryType.GetData(skill.skillEffectCfg.nTrajectoryNo);
            if (trajectoryTypeUnitConfig != null)
            {
                int id = CFightTrajectory.GetID();
                GameObject trajectoryGameObject = new GameObject();
                trajectoryGameObject.name = "trajectory" + id.ToString();
                trajectoryGameObject.transform.parent = m_trajectoryContainer.transform;
                // The spawn point is attackPos pushed along the attacker's facing by
                // nTrajectoryForward and raised by nTrajectroyHeight, both in thousandths: 500 and
                // 1200 give 0.5 forward and 1.2 up.
                trajectoryGameObject.transform.position = attackPos + (attackRole.transform.forward * trajectoryTypeUnitConfig.nTrajectoryForward * 0.001f) + new Vector3(0f, trajectoryTypeUnitConfig.nTrajectroyHeight * 0.001f, 0f);
                // The trajectory starts with the attacker's rotation.
                trajectoryGameObject.transform.rotation = attackRole.transform.rotation;
                CFightTrajectory trajectory = trajectoryGameObject.AddComponent<CFightTrajectory>();
                trajectory.id = id;
                trajectory.attackRole = attackRole;
                trajectory.targetRole = targetRole;
                trajectory.targetPos = targetPos;
                trajectory.skill = skill;
                trajectory.trajectoryCfg = trajectoryTypeUnitConfig;
                // Init runs after all fields are assigned and before the light effect loader is
                // attached.
                trajectory.Init(); 
                trajectoryGameObject.AddComponent<CStageLightingEffectLoader>().Create(trajectoryTypeUnitConfig.nLighttingEffect, 1.0f, 1.0f, -1);
                // Dictionary.Add throws if the id is already present.
                m_trajectoryList.Add(trajectory.id, trajectory);
            }
        }
    }

    public void DestroySkillTrajectory(int trajectoryID)
    {
        if (m_trajectoryList.ContainsKey(trajectoryID))
        {
            // The component is destroyed before its entry is removed; unknown ids are ignored.
            m_trajectoryList[trajectoryID].DestroySelf();
            m_trajectoryList.Remove(trajectoryID);
        }
    }

    public void CreateAttack(long roleID, Vector3 attackPos, CFightRole targetRole, Vector3 targetPos, int attackIndex, int lightingEffect, int destroyLightingEffect, float flyTime, int hitShake)
    {
        CFightRole attackRole = CFightStage.singleton.GetRole(roleID);
        if (attackRole != null)
        {            
            // Attack trajectories live in their own dictionary, so an attack id and a skill
            // trajectory id can coincide without clashing.
            int id = CFightAttackTrajectory.GetID();
            GameObject trajectoryGameObject = new GameObject();
            trajectoryGameObject.name = "trajectory" + id.ToString();
            trajectoryGameObject.transform.parent = m_trajectoryContainer.transform;
            // Unlike skill trajectories, this starts exactly at attackPos, with no offset and no
            // rotation set.
            trajectoryGameObject.transform.position = attackPos;
            CFightAttackTrajectory trajectory = trajectoryGameObject.AddComponent<CFightAttackTrajectory>();
            trajectory.id = id;
            trajectory.attackRole = attackRole;
            trajectory.targetRole = targetRole;
            trajectory.targetPos = targetPos;
            trajectory.attackIndex = attackIndex;
            trajectory.flyTime = flyTime;
            trajectory.destroyLightingEffect = destroyLightingEffect;
            trajectory.hitShake = hitShake;
            trajectory.Init();
            trajectoryGameObject.AddComponent<CStageLightingEffectLoader>().Create(lightingEffect, 1.0f, 1.0f, -1);
            m_attackTrajectoryList.Add(trajectory.id, trajectory);
        }
    }

    public void DestroyAttackTrajectory(int trajectoryID)
    {
        if (m_attackTrajectoryList.ContainsKey(trajectoryID))
        {
            m_attackTrajectoryList[trajectoryID].DestroySelf();
            // Removal follows DestroySelf, mirroring DestroySkillTrajectory; unknown ids are
            // ignored.
            m_attackTrajectoryList.Remove(trajectoryID);
        }
    }
    #endregion
}
