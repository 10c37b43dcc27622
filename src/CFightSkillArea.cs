/********************************************************************
	created:	#DATE#
	file base:	#FILE#
	file ext:	cs
	
	purpose:	战斗动作-技能范围
*********************************************************************/
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skill zone in the world. After optional start and damage delays it moves, scans for roles on
/// the configured side and applies the attacker's skill to them. It removes itself when its
/// lifetime ends or its hit budget runs out.
/// </summary>
public class CFightSkillArea : MonoBehaviour
{
    // 攻击目标类型-敌方
    public const int TARGET_TYPE_ENEMY = 1;
    // 攻击目标类型-战友
    public const int TARGET_TYPE_TEAMMATE = 2;
    // 持续类型-第一次进入范围
    public const int SKILL_AREA_TYPE_IN = 1;
    // 持续类型-定时
    public const int SKILL_AREA_TYPE_TIMER = 2;
    // 范围类型-矩形-对自己
    public const int AREA_TYPE_SELF_RECT = 1;
    // 范围类型-矩形-对目标
    public const int AREA_TYPE_TARGET_RECT = 2;
    // 范围类型-圆形-对自己
    public const int AREA_TYPE_SELF_ROUND = 3;
    // 范围类型-圆形-对目标
    public const int AREA_TYPE_TARGET_ROUND = 4;
    // 范围类型-矩形-朝前方向的范围
    public const int AREA_TYPE_SELF_FOWARD_RECT = 5;

    /// <summary>
    /// Must be set before Init, which destroys the zone when it is null. Integer fields are scaled
    /// by 0.001, so a radius of 3000 becomes 3.0 and a time of 500 becomes half a second.
    /// </summary>
    public CSkillAreaUnitConfig skillAreaCfg;
    public int id;
    /// <summary>
    /// Each hit path requires attackRole to exist and pass CanBeEnemy, and skill to pass Correct.
    /// Otherwise scans still run but nobody is hit.
    /// </summary>
    public CFightRole attackRole;
    public CFightSkill skill;
    
    // 开始延迟完毕
    private bool m_startComplete;
    // 延迟完毕
    private bool m_delayComplete;
    // 运行次数
    private int m_runTimes;
    // 延迟时间
    private float m_delayTime;
    // 间隔时间
    private float m_intervalTime;
    // 进内时间
    private float m_intervalInTime;
    // 最后更新时间
    private float m_lastTime;
    // 毁灭时间
    private float m_destroyTime;
    // 检测销毁时间
    private float m_checkDestroyLastTime;

    // 导航senAgent
    private NavMeshAgent m_navMeshAgent;
    // 移动速度
    private Vector3 m_moveSpeed = Vector3.zero;
    // 检测范围-进内
    private List<CFightRoleCheckTimeUnit> m_checkList = new List<CFightRoleCheckTimeUnit>();

    // ID
    public static int ID = 1;

    // 检测战斗范围单元的单位是否在检测范围内
    private bool IsRoleInCheckList(long roleID)
    {
        // Linear search by role ID. IsRoleInList below works the same way, so each entry-mode scan
        // costs the number of listed roles times the number of tracked roles.
        for (int i = 0; i < m_checkList.Count; i++)
        {
            if (m_checkList[i].roleID == roleID)
            {
                return true;
            }
        }
        return false;
    }

    // 检测单位是否存在在列表中
    private bool IsRoleInList(long roleID, List<CFightRole> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].roleID == roleID)
            {
                return true;
            }
        }
        return false;
    }

    // 获取技能范围单元目标
    private List<CFightRole> GetSkillAreaTarget()
    {
        // The list starts empty, so a missing attacker or an unmatched range or target type gives
        // no targets instead of null.
        List<CFightRole> list = new List<CFightRole>();
        // 获取目标
        if (attackRole != null)
        {
            // Self and target rectangle types share one query. Every query is centred on this
            // zone's own transform, and the attacker's enemy or own-side list picks the
            // candidates.
            if (skillAreaCfg.nSkillRangeType == AREA_TYPE_SELF_RECT || skillAreaCfg.nSkillRangeType == AREA_TYPE_TARGET_RECT)
            {
                if (skillAreaCfg.nTargetType == TARGET_TYPE_ENEMY)
                {
                    // Both nAngle and nRadius are scaled by 0.001 before being passed to the stage
                    // query.
                    list = CFightStage.singleton.GetRoleInRectArea(transform.position, transform.rotation, skillAreaCfg.nAngle * 0.001f, skillAreaCfg.nRadius * 0.001f, 0, attackRole.GetEnemyRoleFront());
                }
                else if (skillAreaCfg.nTargetType == TARGET_TYPE_TEAMMATE)
                {
                    list = CFightStage.singleton.GetRoleInRectArea(transform.position, transform.rotation, skillAreaCfg.nAngle * 0.001f, skillAreaCfg.nRadius * 0.001f, 0, attackRole.GetSelfRoleFront());
                }
            }
            else if (skillAreaCfg.nSkillRangeType == AREA_TYPE_SELF_ROUND || skillAreaCfg.nSkillRangeType == AREA_TYPE_TARGET_ROUND)
            {
                if (skillAreaCfg.nTargetType == TARGET_TYPE_ENEMY)
                {
                    list = CFightStage.singleton.GetRoleInRoundArea(transform.position, skillAreaCfg.nRadius * 0.001f, 0, attackRole.GetEnemyRoleFront());
                }
                else if (skillAreaCfg.nTargetType == TARGET_TYPE_TEAMMATE)
                {
                    list = CFightStage.singleton.GetRoleInRoundArea(transform.position, skillAreaCfg.nRadius * 0.001f, 0, attackRole.GetSelfRoleFront());
                }
            }
            else if (skillAreaCfg.nSkillRangeType == AREA_TYPE_SELF_FOWARD_RECT)
            {
                if (skillAreaCfg.nTargetType == TARGET_TYPE_ENEMY)
                {
                    list = CFightStage.singleton.GetRoleInForwardRect(transform.position, transform.rotation, skillAreaCfg.nAngle * 0.001f, skillAreaCfg.nRadius * 0.001f, attackRole.GetEnemyRoleFront());
                }
                else if (skillAreaCfg.nTargetType == TARGET_TYPE_TEAMMATE)
                {
                    list = CFightStage.singleton.GetRoleInForwardRect(transform.position, transform.rotation, skillAreaCfg.nAngle * 0.001f, skillAreaCfg.nRadius * 0.001f, attackRole.GetSelfRoleFront());
                }
            }
        }
        return list;
    }

    // 添加循环次数
    private bool AddRunTimes()
    {
        // Zero or less means unlimited; otherwise hits beyond the limit are refused, so a
        // limit of 3 allows 3 hits.
        if (skillAreaCfg.nRunTimes > 0)
        {
            // Each call uses up one hit. Entry and in-zone repeat hits call this once per target,
            // while timer mode calls it once per tick however many roles that tick hits.
            m_runTimes++;
            if (m_runTimes > skillAreaCfg.nRunTimes)
            {
                return false;
            }
        }

        return true;
    }

    // ----------进内执行目标效果------------
    private void SkillAreaRunRole(long roleID)
    {
        // The attacker and skill are checked first, then the target must still exist and have life
        // above zero. A dead target uses up no hit.
        if (attackRole != null && attackRole.CanBeEnemy() && skill != null && skill.Correct())
        {
            CFightRole target = CFightStage.singleton.GetRole(roleID);
            if (target != null)
            {
                // 血量大于0
                if(target.life > 0)
                {
                    // 进内触发
                    if (AddRunTimes())
                    {
                        // 发送减血请求
                        // 不播放攻击动作，不处理击中
                        CFightStage.singleton.SetRoleUnderSkillAttack(attackRole, target, skill, STskillclient.eBOOLEAN_FALSE);
                        // 改变目标状态
                        if (target.CanBeEnemy())
                        {
                            // Only the first positive status is applied, checked as 1, then 2,
                            // then 3. For example, with nStatus1 0 and both nStatus2 and nStatus3
                            // set, only nStatus2 is added.
                            if (skillAreaCfg.nStatus1 > 0)
                            {
                                target.AddStatus(skillAreaCfg.nStatus1, attackRole, null);
                            }
                            else if (skillAreaCfg.nStatus2 > 0)
                            {
                                target.AddStatus(skillAreaCfg.nStatus2, attackRole, null);
                            }
                            else if (skillAreaCfg.nStatus3 > 0)
                            {
                                target.AddStatus(skillAreaCfg.nStatus3, attackRole, null);
                            }

                            // 如果需要击飞
                            if (skillAreaCfg.nEffect == 1)
                            {
                                // The push runs from the zone centre to the target and is scaled
                                // by nEffectPower. A target exactly at the centre gets a zero
                                // vector.
                                target.SetHitBack((target.transform.position - transform.position).normalized * skillAreaCfg.nEffectPower);
                            }
                            // 目标光效
                            if (skillAreaCfg.nBeFightLight > 0)
                            {
                                // The hit effect has no parent, so it stays where the target
                                // stood.
                                CFightStage.singleton.CreateLightingEffect(skillAreaCfg.nBeFightLight, target.transform.position, transform.rotation, null, 0.1f, 1, 1);
                            }
                        }
                    }
                    else
                    {
                        // 直接删除
                        DestroySelf();
                    }
                }
            }
        }
    }

    // ----------定时执行目标效果------------
    private void SkillAreaTimesRunRoleList(List<CFightRole> list)
    {
        // The budget is charged before the list is walked. Once it is exceeded, the zone is
        // destroyed instead of hitting anyone on that tick.
        if (AddRunTimes())
        {
            if (attackRole != null && attackRole.CanBeEnemy() && skill != null && skill.Correct())
            {
                CFightRole target = null;
                // Unlike the entry and in-zone paths, this loop does not check life, so every
                // listed role gets the attack request.
                for (int i = 0; i < list.Count; i++)
                {
                    // 发送减血请求
                    // 不播放攻击动作，不处理击中
                    CFightStage.singleton.SetRoleUnderSkillAttack(attackRole, list[i], skill, STskillclient.eBOOLEAN_FALSE);

                    target = list[i];
                    if (target != null)
                    {
                        // 必须是敌人
                        if (target.CanBeEnemy() && target.CanBeEnemy())
                        {
                            if (skillAreaCfg.nStatus1 > 0)
                            {
                                target.AddStatus(skillAreaCfg.nStatus1, attackRole, null);
                            }
                            else if (skillAreaCfg.nStatus2 > 0)
                            {
                                target.AddStatus(skillAreaCfg.nStatus2, attackRole, null);
                            }
                            else if (skillAreaCfg.nStatus3 > 0)
                            {
                                target.AddStatus(skillAreaCfg.nStatus3, attackRole, null);
                            }

                            // 如果需要击飞
                            if (skillAreaCfg.nEffect == 1)
                            {
                                // Pushes the target away from the zone centre, as the entry push does.
                                target.SetHitBack((target.transform.position - transform.position).normalized * skillAreaCfg.nEffectPower);
                            }
                            // 目标光效
                            if (skillAreaCfg.nBeFightLight > 0)
                            {
                                CFightStage.singleton.CreateLightingEffect(skillAreaCfg.nBeFightLight, target.transform.position, transform.rotation, null, 0.1f, 1, 1);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // 直接删除
            DestroySelf();
        }
    }

    // ----------定时在范围内执行目标效果------------
    private void SkillAreaRunRoleCheckList()
    {
        CFightRole target = null;
        // Repeat hits for roles still inside. Each tracked entry keeps its own timer, started when
        // the role entered, so a role that stays is hit every m_intervalInTime seconds.
        for (int i = 0; i < m_checkList.Count; i++)
        {
            // 定时
            if (Time.time - m_checkList[i].time >= m_intervalInTime)
            {
                // The timer is reset before the other checks, so a role that fails them waits a
                // full interval before it is tried again.
                m_checkList[i].time = Time.time;
                target = CFightStage.singleton.GetRole(m_checkList[i].roleID);
                if (target != null && attackRole != null && attackRole.CanBeEnemy() && skill != null && skill.Correct())
                {
                    // 血量大于0
                    if (target.life > 0)
                    {
                        // Here the budget is charged after the life check, so dead roles use up no
                        // hits.
                        if (AddRunTimes())
                        {
                            // 发送减血请求
                            // 不播放攻击动作，不处理击中
                            CFightStage.singleton.SetRoleUnderSkillAttack(attackRole, target, skill, STskillclient.eBOOLEAN_FALSE);
                            // 改变目标状态
                            if (target.CanBeEnemy())
                            {
                                if (skillAreaCfg.nStatus1 > 0)
                                {
                                    target.AddStatus(skillAreaCfg.nStatus1, attackRole, null);
                                }
                                else if (skillAreaCfg.nStatus2 > 0)
                                {
                                    target.AddStatus(skillAreaCfg.nStatus2, attackRole, null);
                                }
                                else if (skillAreaCfg.nStatus3 > 0)
                                {
                                    target.AddStatus(skillAreaCfg.nStatus3, attackRole, null);
                                }

                                // 目标光效
                                if (skillAreaCfg.nBeFightLight > 0)
                                {
                                    CFightStage.singleton.CreateLightingEffect(skillAreaCfg.nBeFightLight, target.transform.position, transform.rotation, null, 0.1f, 1, 1);
                                }
                            }
                        }
                        else
                        {
                            // 直接删除
                            DestroySelf();
                            // Stops the walk once the zone is being destroyed.
                            break;
                        }
                    }
                }
            }
        }
    }

    // --------------
    private void OnStartDelayComplete()
    {
        // Runs once, either from Init or after the start delay. It sets the step, lifetime and
        // intervals that Update reads. The lifetime counts from here: with nContinueTime 2000 and
        // nDelayTime 500, the zone ends 2.5 seconds after this call.
        m_startComplete = true;
        // 如果没有移动，那么直接将速度赋予
        if (skillAreaCfg.nFollowFlag == 0 && skillAreaCfg.nMoveSpeed > 0)
        {
            // A per-frame step along the current forward, so nMoveSpeed 100 moves 0.1 units every
            // Update. With nFollowFlag set, m_moveSpeed stays zero and Update adds nothing.
            m_moveSpeed = transform.forward * skillAreaCfg.nMoveSpeed * 0.001f;
        }
        // 持续光效图
        CFightStage.singleton.CreateLightingEffect(skillAreaCfg.nLight, transform.position, transform.rotation, transform, 0.1f, 1, 1);
        // 延迟启动执行伤害
        m_delayTime = skillAreaCfg.nDelayTime * 0.001f;
        // 毁灭时间
        m_destroyTime = Time.time + skillAreaCfg.nContinueTime * 0.001f + m_delayTime;
        // 类型
        if (skillAreaCfg.nType == SKILL_AREA_TYPE_IN)
        {
            // 进内检测时间
            m_intervalInTime = skillAreaCfg.nInteralTime * 0.001f;
            // 进内特效执行一次
            CFightStage.singleton.CreateLightingEffect(skillAreaCfg.nFightLight, transform.position, transform.rotation, transform, 0.1f, 1, 1);
        }
        else if (skillAreaCfg.nType == SKILL_AREA_TYPE_TIMER)
        {
            // 定时检测时间
            m_intervalTime = skillAreaCfg.nInteralTime * 0.001f;
        }


        // 延迟时间
        if (m_delayTime == 0)
        {
            // Setting m_lastTime one interval back makes the first timer-mode tick fire on the
            // next Update. In entry mode m_intervalTime stays 0, so the first scan waits one
            // NORMAL_UPDATE_LIMIT_TIME.
            m_lastTime = Time.time - m_intervalTime;
            m_delayComplete = true;
        }
        else
        {
            // OnDelayComplete is invoked by name, so renaming it stops the damage phase from ever
            // starting.
            Invoke("OnDelayComplete", m_delayTime);
        }
    }

    // 延迟到达
    private void OnDelayComplete()
    {
        // Sets m_lastTime back the same way as the no-delay path, so timing is the same in both
        // cases.
        m_lastTime = Time.time - m_intervalTime;
        m_delayComplete = true;
        // 延迟到了不需要再启动特效
    }

    // 初始化操作
    public void Init()
    {
        // 自己的特效不要碰撞了
        m_navMeshAgent = gameObject.AddComponent<NavMeshAgent>();
        m_navMeshAgent.radius = 0;

        if (skillAreaCfg != null)
        {
            // The start phase is used only when both a start light and a start delay are positive.
            // Otherwise OnStartDelayComplete runs at once and no start light is shown.
            if(skillAreaCfg.nStartLight > 0 && skillAreaCfg.nStartDelayTime > 0)
            {
                CFightStage.singleton.CreateLightingEffect(skillAreaCfg.nStartLight, transform.position, transform.rotation, transform, 0.1f, 1, 1);
                Invoke("OnStartDelayComplete", skillAreaCfg.nStartDelayTime * 0.001f);
            }
            else
            {
                OnStartDelayComplete();
            }
        }
        else
        {
            // Without configuration the zone removes itself. Update would do nothing anyway,
            // because the start flag never turns true.
            DestroySelf();
        }
    }

    /// <summary>
    /// Nothing happens until both the start delay and the damage delay are over. Movement, scanning
    /// and the lifetime check all wait for them.
    /// </summary>
    public void Update()
    {
        // 延迟完毕
        if (m_startComplete && m_delayComplete)
        {
            if (skillAreaCfg != null)
            {
                // 如果要运动
                if (skillAreaCfg.nMoveSpeed > 0)
                {
                    // Moves once per frame, not per second, so the distance covered depends on
                    // frame rate.
                    transform.position += m_moveSpeed;
                }

                if (skillAreaCfg.nType == SKILL_AREA_TYPE_IN)
                {
                    // 检测时间达到
                    if (Time.time - m_lastTime >= CStageDefine.NORMAL_UPDATE_LIMIT_TIME)
                    {
                        // Entry mode rescans at the NORMAL_UPDATE_LIMIT_TIME rate. nInteralTime
                        // only paces repeat hits on roles already inside.
                        m_lastTime = Time.time;

                        List<CFightRole> list = GetSkillAreaTarget();

                        // 选出新进入范围的单位
                        for (int i = 0; i < list.Count; i++)
                        {
                            // 第一次目标进入
                            if (!IsRoleInCheckList(list[i].roleID))
                            {
                                // 执行
                                SkillAreaRunRole(list[i].roleID);
                                // 执行一次进内特效
                                CFightStage.singleton.CreateLightingEffect(skillAreaCfg.nFightLight, transform.position, transform.rotation, transform, 0.1f, 1, 1);
                                // 加入单位
                                CFightRoleCheckTimeUnit unit = new CFightRoleCheckTimeUnit();
                                // A new entry starts its repeat timer now, so its first in-zone
                                // repeat hit comes one m_intervalInTime after the entry hit.
                                unit.roleID = list[i].roleID;
                                unit.time = Time.time;
                                m_checkList.Add(unit);
                            }
                        }
                        // 选出已经离开范围的单位
                        for (int i = 0; i < m_checkList.Count; i++)
                        {
                            // Roles that left are dropped, so coming back counts as a fresh entry
                            // with a new entry hit. The i-- keeps the index on the element that
                            // shifted into the removed slot.
                            if (!IsRoleInList(m_checkList[i].roleID, list))
                            {
                                // 移除单位
                                m_checkList.RemoveAt(i);
                                i--;
                            }
                        }
                        // 检测定时在范围内的单位
                        SkillAreaRunRoleCheckList();
                    }
                }
                else if (skillAreaCfg.nType == SKILL_AREA_TYPE_TIMER)
                {
                    // 检测时间达到
                    if (m_intervalTime > 0 && Time.time - m_lastTime >= m_intervalTime)
                    {
                        // Timer mode fires only with a positive interval. With nInteralTime 0 it
                        // never hits anyone.
                        m_lastTime = Time.time;

                        List<CFightRole> list = GetSkillAreaTarget();
                        // GameObject.Destroy takes effect at the end of the frame, so the tick
                        // effect below still plays on the tick that exhausts the budget.
                        SkillAreaTimesRunRoleList(list);

                        // 执行定时特效
                        CFightStage.singleton.CreateLightingEffect(skillAreaCfg.nFightLight, transform.position, transform.rotation, transform, 0.1f, 1, 1);
                    }
                }
            }

            // 检测毁灭
            if (Time.time - m_checkDestroyLastTime >= CStageDefine.NORMAL_UPDATE_LIMIT_TIME)
            {
                m_checkDestroyLastTime = Time.time;
                // Lifetime is checked only at the NORMAL_UPDATE_LIMIT_TIME rate, so the zone can
                // outlive m_destroyTime by up to one such period.
                if(Time.time >= m_destroyTime)
                {
                    DestroySelf();
                }
            }
        }
    }

    // 立即销毁
    public void DestroySelf()
    {
        // 结束结束光效
        if (skillAreaCfg != null && skillAreaCfg.nEndLight > 0)
        {
            // Without a parent, the end effect survives the destruction of this object.
            CFightStage.singleton.CreateLightingEffect(skillAreaCfg.nEndLight, transform.position, transform.rotation, null, 0.1f, 1, 1);
        }

        // 销毁节点
        GameObject.Destroy(gameObject);
    }

    // 静态创建范围ID
    public static int GetID()
    {
        // Post-increment means the first call returns 1 and the next returns 2. The counter is
        // static and shared by every zone.
        return ID++;
    }
}
