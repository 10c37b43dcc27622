/*
 * Moves a skill projectile through the scene and applies its hits. After the spawner sets the
 * public fields, Init chooses the side to aim at, plays the launch sound and starts an iTween move
 * chosen by trajectoryCfg.nType; the move's onComplete names a handler by string. Normal flights
 * hit at the end of a line or arc, and jump flights chain from one target to the next. Collide and
 * bounce flights strike every role they pass, which Update checks each frame. m_attackList, shared
 * by the jump and per-frame paths, keeps a role from being struck twice. The flight handlers end
 * in DestroySelf, whose object destruction triggers OnDestroy to unregister the id from
 * CFightStage.
 */
using UnityEngine;
using System.Collections.Generic;

public class CFightTrajectory : MonoBehaviour
{
    /// <summary>
    /// 飞行方式
    /// </summary>
    public const int TRAJECTORY_FLY_TYPE_LINE = 1;             /// 直线
    public const int TRAJECTORY_FLY_TYPE_PARABOLA = 2;         /// 抛物线

    /// <summary>
    /// 飞行类型
    /// </summary>
    public const int TRAJECTORY_TYPE_NORMAL = 1;               /// 普通
    public const int TRAJECTORY_TYPE_COLLIDE = 2;              /// 碰撞
    public const int TRAJECTORY_TYPE_JUMP = 3;                 /// 跳跃
    public const int TRAJCETORY_TYPE_BOUNCE = 4;               /// 回弹

    /// <summary>
    /// Key passed back to CFightStage.DestroySkillTrajectory when this object is destroyed.
    /// </summary>
    public int id;
    public CFightRole attackRole;
    public CFightRole targetRole;
    public CFightSkill skill;
    public CTrajectoryTypeUnitConfig trajectoryCfg;

    private bool m_trajectoryMoving = false;
    /// <summary>
    /// Destination for normal and jump flights and must be set before Init. Collide and bounce
    /// flights overwrite it with a point ahead of them.
    /// </summary>
    public Vector3 targetPos = Vector3.zero;
    /// <summary>
    /// Side whose roles can be hit, set in Init from nTarget: no side for ANY, the enemy side for
    /// TARGET, and the attacker's own side otherwise.
    /// </summary>
    private int m_targetRoleFront = CFightRole.ROLE_FRONT_NONE;
    /// <summary>
    /// Role IDs already struck. The jump chain skips them when picking the next target, and Update
    /// skips them so a passing projectile hits each role once. Bounce clears the list at its
    /// turnaround, so roles can be hit again on the way back.
    /// </summary>
    private List<long> m_attackList = new List<long>();
    /// <summary>
    /// Jump search radius and hop counters, filled in Init from nEffect2 and nEffect1.
    /// </summary>
    private float m_jumpRange = 0;
    private int m_jumpTimes = 0;
    private int m_maxJumpTimes = 0;

    /// <summary>
    /// Offset added to role positions so that flights aim SKILL_MOVE_TARGET_UP_POS above a role's
    /// position.
    /// </summary>
    private Vector3 m_upPos = new Vector3(0f, CStageDefine.SKILL_MOVE_TARGET_UP_POS, 0f);
    private CSkillSoundUnitConfig m_skillSoundCfg = null;
    /// <summary>
    /// Set when a hit call falls back to targetRole (argument null). It suppresses the end effect
    /// in DestroySelf.
    /// </summary>
    private bool m_haveHitTargetYet = false;

    /// <summary>
    /// Next value GetID will return. It starts at 1 and is shared by every instance.
    /// </summary>
    public static int ID = 0x1;

    private bool HaveRoleInAttackList(long roleID)
    {
        for (int i = 0; i < m_attackList.Count; ++i)
        {
            if (m_attackList[i] == roleID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 碰撞目标
    /// </summary>
    private void TrajectroyHitTargetRole(CFightRole fightTargetRole = null)
    {
        // Nothing is applied unless the attacker can still be an enemy and the skill reports
        // Correct. A null argument means the main target: targetRole is used and
        // m_haveHitTargetYet is set.
        if (attackRole != null && attackRole.CanBeEnemy() && skill != null && skill.Correct() == true)
        {
            if (fightTargetRole == null)
            {
                fightTargetRole = targetRole;
                m_haveHitTargetYet = true;
            }
            if (fightTargetRole != null)
            {
                // A positive nBombRadius turns the hit into a splash. The radius is scaled by
                // 0.001, so 1500 gives 1.5 units around the struck role, searched on that role's
                // own side. Each role found takes the skill and gets the hit light.
                if (trajectoryCfg.nBombRadius > 0)
                {
                    List<CFightRole> fightTargetRoleList = CFightStage.singleton.GetRolesInAttackRound(attackRole.roleID, fightTargetRole.transform.position, ((float)trajectoryCfg.nBombRadius) * 0.001f, fightTargetRole.GetSelfRoleFront());
                    for (int i = 0; i < fightTargetRoleList.Count; ++i)
                    {
                        CFightStage.singleton.SetRoleUnderSkillAttack(attackRole, fightTargetRoleList[i], skill);
                        if (skill.skillEffectCfg.nUnderAttackLight > 0)
                        {
                            CFightStage.singleton.CreateLightingEffect(skill.skillEffectCfg.nUnderAttackLight, fightTargetRoleList[i].transform.position, transform.rotation);
                        }
                    }
                }
                else
                {
                    CFightStage.singleton.SetRoleUnderSkillAttack(attackRole, fightTargetRole, skill);
                    if (skill.skillEffectCfg.nUnderAttackLight > 0)
                    {
                        CFightStage.singleton.CreateLightingEffect(skill.skillEffectCfg.nUnderAttackLight, fightTargetRole.transform.position, transform.rotation);
                    } 
                }    
            }
        }
    }

    /// <summary>
    /// 普通飞行结束
    /// </summary>
    private void OnNormalFlyComplete()
    {
        // A hit lands only if the target is still a valid enemy and the projectile stopped within
        // TRAJECTORY_HIT_RADIUS of it. A target that moved away during the flight is missed, but
        // the projectile is still destroyed at the end of this method.
        if (attackRole != null && targetRole != null && targetRole.CanBeEnemy() && Vector3.Distance(targetRole.transform.position, transform.position) < CStageDefine.TRAJECTORY_HIT_RADIUS)
        {
            TrajectroyHitTargetRole(null);

            if (skill.skillEffectCfg.nUnderAttackLight > 0)
            {
                CFightStage.singleton.CreateLightingEffect(skill.skillEffectCfg.nUnderAttackLight, targetRole.transform.position, attackRole.transform.rotation);
            }
            if (m_skillSoundCfg != null)
            {
                if(m_skillSoundCfg.nSkillHit > 0)
                {
                    CSoundManager.singleton.PlayEffect(m_skillSoundCfg.nSkillHit.ToString(), m_skillSoundCfg.nVolume);
                }
            }
            // A positive nAreaNo spawns a skill area after the hit, placed according to nTarget.
            // For TARGET, FIRST and ANY it goes at a role found within nDistance (scaled by 0.001)
            // of the landing point, or at the landing point if none is found. For SELF and FRIEND
            // it goes at the landing point and aroundRole stays null. TARGET and FIRST search
            // m_targetRoleFront, while ANY searches every side.
            if (skill.skillEffectCfg.nAreaNo > 0)
            {
                Vector3 pos = Vector3.zero;
                CFightRole aroundRole = null;
                if (skill.skillEffectCfg.nTarget == (int)Pos_Target_Charge.TARGET_CHARGE_TARGET)
                {
                    aroundRole = CFightStage.singleton.GetRoleInAttackRange(attackRole.roleID, transform.position, ((float)skill.skillEffectCfg.nDistance) * 0.001f, m_targetRoleFront);
                    if (aroundRole != null)
                    {
                        pos = aroundRole.transform.position;
                    }
                    else
                    {
                        pos = transform.position;
                    }   
                }
                else if (skill.skillEffectCfg.nTarget == (int)Pos_Target_Charge.TARGET_CHARGE_SELF || skill.skillEffectCfg.nTarget == (int)Pos_Target_Charge.TARGET_CHARGE_FRIEND)
                {
                    pos = transform.position;
                }
                else if (skill.skillEffectCfg.nTarget == (int)Pos_Target_Charge.TARGET_CHARGE_FIRST)
                {
                    aroundRole = CFightStage.singleton.GetRoleInAttackRange(attackRole.roleID, transform.position, ((float)skill.skillEffectCfg.nDistance) * 0.001f, m_targetRoleFront);
                    if (aroundRole != null)
                    {
                        pos = aroundRole.transform.position;
                    }
                    else
                    {
                        pos = transform.position;
                    }   
                }
                else if (skill.skillEffectCfg.nTarget == (int)Pos_Target_Charge.TARGET_CHARGE_ANY)
                {
                    aroundRole = CFightStage.singleton.GetRoleInAttackRange(attackRole.roleID, transform.position, ((float)skill.skillEffectCfg.nDistance) * 0.001f, CFightRole.ROLE_FRONT_NONE);
                    if (aroundRole != null)
                    {
                        pos = aroundRole.transform.position;
                    }
                    else
                    {
                        pos = transform.position;
                    }
                }
                CFightStage.singleton.CreateSkillArea(pos, attackRole, aroundRole, skill);         
            }
        }
        m_trajectoryMoving = false;
        DestroySelf();
    }

    /// <summary>
    /// 普通飞行结束
    /// </summary>
    private void OnNormalTrajectoryFlyComplete()
    {
        // Completion handler named by the parabola move. It does the same work as the end of a
        // straight line flight.
        OnNormalFlyComplete();
    }

    /// <summary>
    /// 碰撞飞行结束
    /// </summary>
    private void OnCollideFlyComplete()
    {
        // Collide flights do their hitting in Update as they pass roles, so the end of the move
        // only removes the projectile.
        m_trajectoryMoving = false;
        DestroySelf();
    }

    /// <summary>
    /// 跳跃飞行结束
    /// </summary>
    private void OnJumpFlyComplete()
    {
        // The count rises before the hit, so with nEffect1 = 3 the third landing calls
        // DestroySelf, yet the hit below still runs in this call before it returns.
        m_jumpTimes++;
        if (m_jumpTimes >= m_maxJumpTimes)
        {
            m_trajectoryMoving = false;
            DestroySelf();
        }

        if (targetRole != null && targetRole.CanBeEnemy() == true)
        {
            m_attackList.Add(targetRole.roleID);
            TrajectroyHitTargetRole(null);
            if (m_skillSoundCfg != null)
            {
                if (m_skillSoundCfg.nSkillHit > 0)
                {
                    CSoundManager.singleton.PlayEffect(m_skillSoundCfg.nSkillHit.ToString(), m_skillSoundCfg.nVolume);
                }
            }
        }

        if (m_jumpTimes >= m_maxJumpTimes)
        {
            return;
        }

        // Picks the nearest role within m_jumpRange on the target side that is not in
        // m_attackList. The new move names this same handler, so the chain continues until the hop
        // count or the candidates run out.
        targetRole = CFightStage.singleton.GetNearestRoleInRangeExcept(transform.position, m_jumpRange, m_targetRoleFront, m_attackList);
        if (targetRole != null)
        {
            transform.LookAt(targetRole.transform.position);
            // Time is distance divided by speed, with nFlySpeed scaled by 0.001. For example, 6
            // units at nFlySpeed 3000 takes 2 seconds.
            float moveTime = Vector3.Distance(transform.position, targetRole.transform.position + m_upPos) / (((float)trajectoryCfg.nFlySpeed) * 0.001f);
            iTween.MoveTo(gameObject, iTween.Hash("position", targetRole.transform.position + m_upPos, "easetype", iTween.EaseType.linear, "time", moveTime, "onComplete", "OnJumpFlyComplete"));   
            if (m_skillSoundCfg != null)
            {
                if (m_skillSoundCfg.nSkillTrajectory > 0)
                {
                    CSoundManager.singleton.PlayEffect(m_skillSoundCfg.nSkillTrajectory.ToString(), m_skillSoundCfg.nVolume);
                }
            }
        }
        else
        {
            m_trajectoryMoving = false;
            DestroySelf();
        }  
    }

    /// <summary>
    /// 回弹飞行结束
    /// </summary>
    private void OnBounceHalfFlyComplete()
    {
        // At the outward end the projectile turns back toward the attacker. Clearing m_attackList
        // lets Update strike the same roles again on the return leg, which ends in
        // OnBounceFlyComplete. If the attacker is gone, the projectile is destroyed here instead.
        if (attackRole != null)
        {
            m_attackList.Clear();
            transform.LookAt(attackRole.transform.position);
            float moveTime = Vector3.Distance(transform.position, attackRole.transform.position + m_upPos) / (((float)trajectoryCfg.nFlySpeed) * 0.001f);
                iTween.MoveTo(gameObject, iTween.Hash("position", attackRole.transform.position + m_upPos, "easetype", iTween.EaseType.linear, "time", moveTime, "onComplete", "OnBounceFlyComplete"));   
            if (m_skillSoundCfg != null)
            {
                if (m_skillSoundCfg.nSkillTrajectory > 0)
                {
                    CSoundManager.singleton.PlayEffect(m_skillSoundCfg.nSkillTrajectory.ToString(), m_skillSoundCfg.nVolume);
                }
            }
        }
        else
        {
            m_trajectoryMoving = false;
            DestroySelf();
        }   
    }

    /// <summary>
    /// 回弹飞行结束
    /// </summary>
    private void OnBounceFlyComplete()
    {
        // Hits on the return leg are done in Update, so arrival only removes the projectile.
        m_trajectoryMoving = false;
        DestroySelf();
    }

    /// <summary>
    /// 初始化技能弹道
    /// </summary>
    public void Init()
    {
        // Expects skill, trajectoryCfg and attackRole to be set first, along with targetPos for
        // normal and jump flights. A missing or incorrect skill destroys the projectile at once.
        if (skill != null && skill.Correct() == true)
        {
            if (skill.skillEffectCfg.nTarget == (int)Pos_Target_Charge.TARGET_CHARGE_ANY)
            {
                m_targetRoleFront = CFightRole.ROLE_FRONT_NONE;
            }
            else if (skill.skillEffectCfg.nTarget == (int)Pos_Target_Charge.TARGET_CHARGE_TARGET)
            {
                m_targetRoleFront = attackRole.GetEnemyRoleFront();
            }
            else
            {
                m_targetRoleFront = attackRole.GetSelfRoleFront();
            }

            // The launch sound plays only when the skill has a sound entry with a positive
            // trajectory sound ID.
            m_skillSoundCfg = CConfig.SkillSound.GetData(skill.skillEffectCfg.nSkillSound);
            if (m_skillSoundCfg != null)
            {
                if (m_skillSoundCfg.nSkillTrajectory > 0)
                {
                    CSoundManager.singleton.PlayEffect(m_skillSoundCfg.nSkillTrajectory.ToString(), m_skillSoundCfg.nVolume);
                }
            }
            {
                float moveTime = 0;
                if (trajectoryCfg.nType == TRAJECTORY_TYPE_NORMAL)                         
                {                                
                    if (trajectoryCfg.nFlyType == TRAJECTORY_FLY_TYPE_LINE) // 直线                                      
                    { 
                        {
                            m_trajectoryMoving = true;
                            transform.LookAt(targetPos);
                            // Both the aim and the duration use the point raised by m_upPos.
                            moveTime = Vector3.Distance(transform.position, targetPos + m_upPos) / (((float)trajectoryCfg.nFlySpeed) * 0.001f);
                            iTween.MoveTo(gameObject, iTween.Hash("position", targetPos + m_upPos, "easetype", iTween.EaseType.linear, "time", moveTime, "onComplete", "OnNormalFlyComplete"));  
                        }   
                    }                                                   
                    else if (trajectoryCfg.nFlyType == TRAJECTORY_FLY_TYPE_PARABOLA) // 抛物线          
                    {    
                        {
                            Vector3 endPostion = targetPos; 
                            m_trajectoryMoving = true;
                            // The arc passes through the midpoint, raised by PARABOLA_UP_DISTANCE.
                            // When nParabolaHeighFlag is set, the rise scales with the flight
                            // distance over the skill's nDistance, so a flight of half the skill
                            // range rises half of PARABOLA_UP_DISTANCE.
                            float middleX = transform.position.x + (endPostion.x - transform.position.x) / 2;         
                            float middleY = transform.position.y + (endPostion.y - transform.position.y) / 2;         
                            float middleZ = transform.position.z + (endPostion.z - transform.position.z) / 2;         
                            if (trajectoryCfg.nParabolaHeighFlag != 0)  
                            {      
                                float range = Vector3.Distance(transform.position, endPostion) / (((float)skill.skillEffectCfg.nDistance) * 0.001f); 
                                middleY += (CStageDefine.PARABOLA_UP_DISTANCE * range);       
                            }      
                            else         
                            {     
                                middleY += CStageDefine.PARABOLA_UP_DISTANCE;         
                            }        
                            Vector3[] path = new Vector3[3];                         
                            path[0] = transform.position;         
                            path[1] = new Vector3(middleX, middleY, middleZ);         
                            // The arc ends at targetPos itself, not the raised point, while
                            // moveTime below is measured to the raised point.
                            path[2] = endPostion;   
                            moveTime = Vector3.Distance(transform.position, endPostion + m_upPos) / (((float)trajectoryCfg.nFlySpeed) * 0.001f); 
                            iTween.MoveTo(gameObject, iTween.Hash("path", path, "time", moveTime, "movetopath", true, "orienttopath", true, "easetype", iTween.EaseType.linear, "onComplete", "OnNormalTrajectoryFlyComplete"));
                        }
                    }
                }                                
                else if (trajectoryCfg.nType == TRAJECTORY_TYPE_COLLIDE)                                            
                {
                    {          
                        // Collide flights ignore the caller's targetPos and travel nEffect2
                        // (scaled by 0.001) along the attacker's forward direction, so 5000 gives
                        // 5 units.
                        targetPos = transform.position + attackRole.transform.forward * ((float)trajectoryCfg.nEffect2) * 0.001f; 
                        m_trajectoryMoving = true;
                        transform.LookAt(targetPos);
                        moveTime = Vector3.Distance(transform.position, targetPos) / (((float)trajectoryCfg.nFlySpeed) * 0.001f);
                        iTween.MoveTo(gameObject, iTween.Hash("position", targetPos, "easetype", iTween.EaseType.linear, "time", moveTime, "onComplete", "OnCollideFlyComplete"));   
                    }    
                }                        
                else if (trajectoryCfg.nType == TRAJECTORY_TYPE_JUMP)                  
                {          
                    {         
                        m_jumpTimes = 0;        
                        // nEffect1 is the number of landings before the chain stops, and nEffect2
                        // is the search radius for the next hop.
                        m_maxJumpTimes = trajectoryCfg.nEffect1;       
                        m_jumpRange = (((float)trajectoryCfg.nEffect2) * 0.001f);  
                        m_trajectoryMoving = true;
                        transform.LookAt(targetPos);
                        moveTime = Vector3.Distance(transform.position, targetPos + m_upPos) / (((float)trajectoryCfg.nFlySpeed) * 0.001f);
                        iTween.MoveTo(gameObject, iTween.Hash("position", targetPos + m_upPos, "easetype", iTween.EaseType.linear, "time", moveTime, "onComplete", "OnJumpFlyComplete"));
                    }    
                }                            
                else if (trajectoryCfg.nType == TRAJCETORY_TYPE_BOUNCE)               
                {     
                    {          
                        // Bounce travels nEffect2 along the projectile's own forward direction,
                        // not the attacker's, and then turns back in OnBounceHalfFlyComplete.
                        targetPos = transform.position + transform.forward * ((float)trajectoryCfg.nEffect2) * 0.001f; 
                        m_trajectoryMoving = true;
                        transform.LookAt(targetPos);
                        moveTime = Vector3.Distance(transform.position, targetPos) / (((float)trajectoryCfg.nFlySpeed) * 0.001f);
                        iTween.MoveTo(gameObject, iTween.Hash("position", targetPos, "easetype", iTween.EaseType.linear, "time", moveTime, "onComplete", "OnBounceHalfFlyComplete"));
                    }           
                }
            }     
        }
        else
        {
            DestroySelf();
        }
    }

    public void Update()
    {
        // Only collide and bounce projectiles hit during flight. Each frame, Update gathers roles
        // on the target side within nEffect1 (scaled by 0.001) of the projectile and strikes any
        // not yet listed. Each role is added to the list before it is struck, so it is hit once
        // per pass.
        if (attackRole != null)
        {
            if (trajectoryCfg.nType != TRAJECTORY_TYPE_COLLIDE && trajectoryCfg.nType != TRAJCETORY_TYPE_BOUNCE)
            {
                return;
            }
            List<CFightRole> roleList = CFightStage.singleton.GetRolesInAttackRange(attackRole.roleID, transform.position, ((float)trajectoryCfg.nEffect1) * 0.001f, m_targetRoleFront);
            for (int i = 0; i < roleList.Count; ++i)  
            {   
                if (HaveRoleInAttackList(roleList[i].roleID) == false)
                {
                    m_attackList.Add(roleList[i].roleID);  
                    TrajectroyHitTargetRole(roleList[i]);  
                }                                     
            }    
        }
        else
        {
            DestroySelf();
        }
    }

    /// <summary>
    /// 销毁弹道
    /// </summary>
    public void DestroySelf()
    {
        // The end effect plays only if the main target was never struck. A skill area at the end
        // point needs a positive nEndEffect as well as a positive nSkillArea.
        if (trajectoryCfg != null)
        {
            if (trajectoryCfg.nEndEffect > 0)
            {
                if (!m_haveHitTargetYet)
                {
                    CFightStage.singleton.CreateLightingEffect(trajectoryCfg.nEndEffect, transform.position, Quaternion.identity);
                }
                if (trajectoryCfg.nSkillArea > 0)
                {
                    CFightStage.singleton.CreateSkillArea(transform.position, attackRole, null, skill);
                }
            }
        }
        // Destroying the game object triggers OnDestroy, which unregisters this id.
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// 当弹道销毁时会调用本函数
    /// </summary>
    public void OnDestroy()
    {
        CFightStage.singleton.DestroySkillTrajectory(id);
    }

    /// <summary>
    /// 得到弹道ID
    /// </summary>
    public static int GetID()
    {
        // Post-increment returns the current counter and then raises it, so the first call gives 1
        // and the next gives 2.
        return ID++;
    }
}
