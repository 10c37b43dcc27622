/// <summary>
/// 战斗野心技能的类
/// </summary>
public class CFightAmbitSkill
{
    /// <summary>
    /// Slot number given to Init (1 to 4 as CFightRoleAmbitSkill sets it up) and passed on to
    /// skill.Init.
    /// </summary>
    public int index = 0;

    /// <summary>
    /// 技能配置
    /// </summary>
    public CTreasureUpgradeUnitConfig treasureUpgradeCfg;

    /// <summary>
    /// 技能
    /// </summary>
    public CFightSkill skill;

    /// <summary>
    /// 角色
    /// </summary>
    CFightRole m_role;
    
    /// <summary>
    /// 间隔发动时间
    /// </summary>
    float m_intervalCastTime = 0.0f;

    /// <summary>
    /// 间隔发动时间
    /// </summary>
    float m_intervalTime = 0.0f;

    /// <summary>
    /// 剩余复活次数
    /// </summary>
    int m_leftRelifeTimes = 0;

    /// <summary>
    /// 构造
    /// </summary>
    public CFightAmbitSkill()
    {

    }

    /// <summary>
    /// 能否发动技能
    /// </summary>
    /// <returns></returns>
    public bool CanCast()
    {
        // True only when the slot loaded a valid config and skill and that skill reports it can
        // cast; CFightRoleAmbitSkill checks this before routing each combat event to the slot.
        if (Correct() == true && skill.CanCast() == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 施放技能
    /// </summary>
    void CastSkill()
    {
        // Reached only from the interval timer in CheckSkillCastTime; it searches for an enemy
        // within the skill's nDistance, which is in thousandths of a unit, so 2500 gives a range
        // of 2.5.
        if (Correct() == true && m_role != null && m_role.CanBeEnemy() == true)
        {
            CFightRole targetRole = CFightStage.singleton.GetRoleInAttackRange(m_role.roleID, m_role.transform.position, skill.skillEffectCfg.nDistance * 0.001f, m_role.GetEnemyRoleFront());

            if (targetRole != null)
            {
                // Cast is called here before any roll; CalculateSkill then rolls against nRate
                // and, only on success, casts again and applies statuses and damage to the found
                // target.
                skill.Cast();

                CalculateSkill(m_role, targetRole, targetRole.transform.position);
            }
            else
            {
                // With no enemy in range the skill still fires, but only its self status is
                // applied and no rate roll is made.
                skill.Cast();

                CFightStage.singleton.SetRoleSkillSelfStatus(m_role, skill.skillCfg);
            }
        }
    }

    /// <summary>
    /// 计算技能是否应该被触发
    /// </summary>
    /// <param name="attackRole"></param>
    /// <param name="targetPos"></param>
    void CalculateSkill(CFightRole attackRole, CFightRole targetRole, UnityEngine.Vector3 targetPos)
    {
        // The fight's shared random source decides from m_role and nRate whether this trigger
        // succeeds; every event path in this class goes through here, so the rate applies to each
        // trigger.
        bool calc = CFightStage.singleton.fightRandom.GetAmbitSkill(m_role,treasureUpgradeCfg.nRate);
        if (calc == true)
        {
            skill.Cast();

            CFightStage.singleton.SetRoleSkillSelfStatus(m_role, skill.skillCfg);

            CFightStage.singleton.SetRoleSkillStatus(m_role, targetRole, skill.skillCfg);

            // Statuses are always set from m_role's side, while damage is computed by attackRole;
            // on the under-attack paths attackRole is the enemy striking m_role and targetRole is
            // m_role itself.
            attackRole.CalculateSkill(skill, targetRole, targetPos);
        }
    }

    /// <summary>
    /// 初始化技能
    /// 进入战斗场景时只需要初始化一次
    /// </summary>
    /// <param name="fightRole"></param>
    /// <param name="ambitSkillID">技能类型 T1-T4</param>
    /// <param name="indexID">属于几号技能 1-4</param>
    public void Init(CFightRole fightRole, int ambitSkillID, int indexID)
    {
        // Called once per slot right after Create; an ambitSkillID of zero or less, a missing
        // upgrade config, or an nSkillID of zero or less leaves treasureUpgradeCfg or skill null,
        // so Correct stays false and every other method of the slot does nothing.
        m_role = fightRole;

        index = indexID;

        if (ambitSkillID > 0)
        {
            treasureUpgradeCfg = CConfig.TreasureUpgrade.GetUnitByID(ambitSkillID);

            if (treasureUpgradeCfg != null)
            {
                if (treasureUpgradeCfg.nSkillID > 0)
                {
                    skill = CFightSkill.Create(treasureUpgradeCfg.nSkillID);
                    // The inner skill is initialised with the same role and slot index as this
                    // wrapper.
                    skill.Init(m_role, treasureUpgradeCfg.nSkillID, index);
                }
            }
        }

        if (Correct() == true)
        {
            // For the interval condition nEffectType holds milliseconds: 4000 gives m_intervalTime
            // 4.0 and a first fire 4 s after Init.
            if (treasureUpgradeCfg.nCondition == CFightRoleAmbitSkill.CONDITION_TYPE_INTERVAL)
            {
                m_intervalTime = treasureUpgradeCfg.nEffectType * 0.001f;

                m_intervalCastTime = UnityEngine.Time.time + m_intervalTime;
            }
            else if (treasureUpgradeCfg.nCondition == CFightRoleAmbitSkill.CONDITION_TYPE_DEAD)
            {
                // For the death condition nEffectType is the number of revives; 2 lets SetRoleDead
                // absorb two deaths.
                m_leftRelifeTimes = treasureUpgradeCfg.nEffectType;
            }
        }
    }

    /// <summary>
    /// 检查技能冷却
    /// </summary>
    public void CheckSkillCastTime()
    {
        // The inner skill advances its own timing first, then the interval timer runs; the timer
        // check is outside Correct, but m_intervalTime can only be above zero if Correct held
        // during Init.
        if (Correct() == true)
        {
            skill.CheckSkillCastTime();
        }

        if (m_intervalTime > 0.0f)
        {
            if (m_intervalCastTime <= UnityEngine.Time.time)
            {
                // The next due time is taken from now, not from the old due time, so a late check
                // shifts the schedule: due at 10.0, checked at 10.3, interval 4.0 gives next due
                // 14.3. It is set before CastSkill, so the timer advances even when CastSkill
                // finds nothing to do.
                m_intervalCastTime = UnityEngine.Time.time + m_intervalTime;

                CastSkill();
            }
        }
    }

    /// <summary>
    /// 设置目标
    /// 攻击类型attack N 次攻击
    /// </summary>
    /// <param name="targetRole"></param>
    /// <param name="attackIndex">第几段攻击</param>
    /// <param name="crit">是否暴击</param>
    public void SetAttackTarget(CFightRole targetRole, int attackIndex,bool crit)
    {
        // Runs on each hit of this role's normal attack; only CONDITION_TYPE_ATTACK slots react,
        // and the effect type picks which hits qualify.
        if (Correct() == true)
        {
            if (m_role != null && targetRole != null)
            {//自己被发动攻击时才会发动技能
                if (m_role.CanBeEnemy() == true && targetRole.CanBeEnemy() == true)
                {
                    if (treasureUpgradeCfg.nCondition == CFightRoleAmbitSkill.CONDITION_TYPE_ATTACK)
                    {//判断条件
                        // ALL and ATTACK both trigger on every normal hit;
                        // EFFECT_ATTACK_TYPE_SKILL_ATTACK is not matched here, so slots with that
                        // type ignore normal hits.
                        if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_ATTACK_TYPE_ALL)
                        {
                            CalculateSkill(m_role,targetRole, targetRole.transform.position);
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_ATTACK_TYPE_ATTACK)
                        {
                            CalculateSkill(m_role, targetRole, targetRole.transform.position);
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_ATTACK_TYPE_LAST_COMBO_ATTACK)
                        {
                            // Only the combo hit whose index equals CFightRole.ATTACK_THREE
                            // qualifies; earlier hits of the combo are ignored.
                            if (attackIndex == CFightRole.ATTACK_THREE)
                            {
                                CalculateSkill(m_role, targetRole, targetRole.transform.position);
                            }
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_ATTACK_TYPE_CRIT_ATTACK)
                        {
                            if (crit == true)
                            {
                                CalculateSkill(m_role, targetRole, targetRole.transform.position);
                            }
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_ATTACK_TYPE_NO_CRIT_ATTACK)
                        {
                            if (crit == false)
                            {
                                CalculateSkill(m_role, targetRole, targetRole.transform.position);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置技能目标
    /// 攻击类型skill 技能会触发多次攻击时调用
    /// </summary>
    /// <param name="targetRole"></param>
    public void SetSkillAttackTarget(CFightRole targetRole, bool crit)
    {
        // Skill-hit counterpart of SetAttackTarget: ALL and SKILL_ATTACK fire on every skill hit,
        // the crit filters work the same, and the normal-attack-only and combo types are not
        // matched.
        if (Correct() == true)
        {
            if (m_role != null && targetRole != null)
            {//自己被发动攻击时才会发动技能
                if (m_role.CanBeEnemy() == true && targetRole.CanBeEnemy() == true)
                {
                    if (treasureUpgradeCfg.nCondition == CFightRoleAmbitSkill.CONDITION_TYPE_ATTACK)
                    {//判断条件
                        if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_ATTACK_TYPE_ALL)
                        {
                            CalculateSkill(m_role, targetRole, targetRole.transform.position);
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_ATTACK_TYPE_SKILL_ATTACK)
                        {
                            CalculateSkill(m_role, targetRole, targetRole.transform.position);
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_ATTACK_TYPE_CRIT_ATTACK)
                        {
                            if (crit == true)
                            {
                                CalculateSkill(m_role, targetRole, targetRole.transform.position);
                            }
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_ATTACK_TYPE_NO_CRIT_ATTACK)
                        {
                            if (crit == false)
                            {
                                CalculateSkill(m_role, targetRole, targetRole.transform.position);
                            }
                        }
                    }
                }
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
        // Runs when this role is struck by a normal attack; the roles are swapped compared with
        // the attack paths, so the attacker becomes attackRole and m_role is both target and
        // position.
        if (Correct() == true)
        {
            if (m_role != null && attackRole != null)
            {//自己被发动攻击时才会发动技能
                if (m_role.CanBeEnemy() == true && attackRole.CanBeEnemy() == true)
                {
                    // The under-attack effect constants reuse the numbers of the attack constants,
                    // so this condition check must come before nEffectType is compared.
                    if (treasureUpgradeCfg.nCondition == CFightRoleAmbitSkill.CONDITION_TYPE_UNDER_ATTACK)
                    {//判断条件
                        if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_UNDER_ATTACK_TYPE_ALL)
                        {
                            CalculateSkill(attackRole, m_role, m_role.transform.position);
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_UNDER_ATTACK_TYPE_ATTACK)
                        {
                            CalculateSkill(attackRole, m_role, m_role.transform.position);
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_UNDER_ATTACK_TYPE_CRIT_ATTACK)
                        {
                            if (crit == true)
                            {
                                CalculateSkill(attackRole, m_role, m_role.transform.position);
                            }
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_UNDER_ATTACK_TYPE_IPHYSICAL_ATTACK)
                        {
                            // Damage kind is taken from the attacker's roleDamageType, which
                            // CFightRoleShapeshift replaces while the attacker is shapeshifted.
                            if (attackRole.roleDamageType == CFightRole.DAMAGE_TYPE_PHYSICAL)
                            {
                                CalculateSkill(attackRole, m_role, m_role.transform.position);
                            }
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_UNDER_ATTACK_TYPE_MAGIC_ATTACK)
                        {
                            if (attackRole.roleDamageType == CFightRole.DAMAGE_TYPE_MAGIC)
                            {
                                CalculateSkill(attackRole, m_role, m_role.transform.position);
                            }
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_UNDER_ATTACK_TYPE_IGNORE_ATTACK)
                        {
                            if (attackRole.roleDamageType == CFightRole.DAMAGE_TYPE_IGNORE)
                            {
                                CalculateSkill(attackRole, m_role, m_role.transform.position);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置受到技能攻击目标
    /// 受到攻击类型skill 技能会触发多次攻击时调用
    /// </summary>
    public void SetUnderSkillAttack(CFightRole attackRole, CFightSkill attackSkill, bool crit)
    {
        // Skill-hit counterpart of SetUnderAttack; SKILL_ATTACK replaces ATTACK, and the
        // damage-kind branches read the attacking skill's nDamageType instead of the attacker's
        // role type.
        if (Correct() == true)
        {
            if (m_role != null && attackRole != null)
            {//自己被发动攻击时才会发动技能
                if (m_role.CanBeEnemy() == true && attackRole.CanBeEnemy() == true)
                {
                    if (treasureUpgradeCfg.nCondition == CFightRoleAmbitSkill.CONDITION_TYPE_UNDER_ATTACK)
                    {//判断条件
                        if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_UNDER_ATTACK_TYPE_ALL)
                        {
                            CalculateSkill(attackRole, m_role, m_role.transform.position);
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_UNDER_ATTACK_TYPE_SKILL_ATTACK)
                        {
                            CalculateSkill(attackRole, m_role, m_role.transform.position);
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_UNDER_ATTACK_TYPE_CRIT_ATTACK)
                        {
                            if (crit == true)
                            {
                                CalculateSkill(attackRole, m_role, m_role.transform.position);
                            }
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_UNDER_ATTACK_TYPE_IPHYSICAL_ATTACK)
                        {
                            // The physical, magic and ignore branches match nDamageType 1, 2 and 3
                            // respectively.
                            if (attackSkill.skillEffectCfg.nDamageType == 1)
                            {
                                CalculateSkill(attackRole, m_role, m_role.transform.position);
                            }
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_UNDER_ATTACK_TYPE_MAGIC_ATTACK)
                        {
                            if (attackSkill.skillEffectCfg.nDamageType == 2)
                            {
                                CalculateSkill(attackRole, m_role, m_role.transform.position);
                            }
                        }
                        else if (treasureUpgradeCfg.nEffectType == CFightRoleAmbitSkill.EFFECT_UNDER_ATTACK_TYPE_IGNORE_ATTACK)
                        {
                            if (attackSkill.skillEffectCfg.nDamageType == 3)
                            {
                                CalculateSkill(attackRole, m_role, m_role.transform.position);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 处理角色死亡
    /// 是否复活
    /// </summary>
    public bool SetRoleDead()
    {
        // Returns true when a revive is spent; CFightRoleAmbitSkill stops at the first slot that
        // returns true, so one death consumes at most one charge.
        if (Correct() == true)
        {
            if (m_role != null)
            {
                if (treasureUpgradeCfg.nCondition == CFightRoleAmbitSkill.CONDITION_TYPE_DEAD && m_leftRelifeTimes > 0)
                {//判断条件
                    // The count drops before reviving: starting from 2, the first two deaths
                    // return true and the third returns false.
                    --m_leftRelifeTimes;

                    // Life is set to 1 before the skill is applied to the role itself; the revive
                    // and the true result do not depend on CalculateSkill's rate roll succeeding.
                    m_role.life = 1;
                        
                    CalculateSkill(m_role, m_role, m_role.transform.position);

                    // The light effect is shown whenever a revive happens and the skill config
                    // names one, independent of the roll.
                    if (skill.skillEffectCfg.nMagicLight > 0)
                    {
                        CFightStage.singleton.CreateLightingEffect(
                            skill.skillEffectCfg.nMagicLight,
                            m_role.transform.position,
                            m_role.transform.rotation,
                            m_role.transform,
                            0.1f,
                            1.0f,
                            1.0f);
                    }

                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 是否合法数据
    /// </summary>
    /// <returns></returns>
    public bool Correct()
    {
        // The && order keeps skill.Correct from being called when skill is null.
        if (treasureUpgradeCfg != null && skill != null && skill.Correct() == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// skillID is ignored; all loading happens in Init, which must be called before the slot does
    /// anything.
    /// </summary>
    public static CFightAmbitSkill Create(int skillID)
    {
        return new CFightAmbitSkill();
    }
}
