/*
 * Resolves skill hits and related fight events on the stage. SetRoleUnderSkillAttack walks a
 * skill's five configured effect slots, turning each into damage, a heal, or a change based on
 * maximum life for the target or the attacker. Every damage amount it applies is recorded in
 * CData.fight's dealt and received ledgers. After the loop it rolls the skill's enemy statuses
 * through SetRoleSkillStatus and notifies both roles' roleAmbitSkill. The other methods handle
 * status ticks, area damage when a shield breaks, forced movement (hit-fly, knock-back, swap,
 * pull, portal), relive and death with control hand-over, forwarding of fight records, and queries
 * to m_opera. Most damage and status entry points do nothing unless m_isStart is set and m_isEnd
 * is not, and roles passed by ID go through GetRole and are skipped when not found.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class CFightStage : CStage
{
    /// <summary>
    /// 设置角色受技能攻击
    /// </summary>
    /// <param name="attackRole"></param>
    /// <param name="targetRole"></param>
    /// <param name="skill"></param>
    public void SetRoleUnderSkillAttack(CFightRole attackRole, CFightRole targetRole, CFightSkill skill, int currentSkillHitTimes = 0)
    {
        // Nothing below runs before m_isStart is set or once m_isEnd is set, so hits that arrive
        // outside a running fight are dropped.
        if (m_isStart && !m_isEnd)
        {
            // skill.Correct() must also pass; when any argument is null or that check fails, the
            // call returns with no side effects.
            if (attackRole != null && targetRole != null && skill != null && skill.Correct())
            {
                // isGiveDamage is raised before the pursue-reset, invincibility and immunity exits
                // below, so it is set even when the hit is later ignored.
                attackRole.isGiveDamage = true;
                if (attackRole.roleFront != targetRole.roleFront)
                {
                    // InFight is called only for hits across fronts; a heal aimed at an ally
                    // through this path does not trigger it.
                    InFight();
                }

                // An enemy-front target whose pursueResetting flag is set ignores the hit
                // entirely, after isGiveDamage and InFight have already run.
                if (targetRole.roleFront == CFightRole.ROLE_FRONT_ENEMY && targetRole.pursueResetting)
                {
                    return;
                }

                // Targets for which CanBeEnemy fails get no effects, no statuses and no
                // roleAmbitSkill notification.
                if (attackRole != null && targetRole != null && targetRole.CanBeEnemy())
                {
                    // Invincible targets return here, before any flash, marking or effect.
                    if (targetRole.roleStatus.HaveInvincibleStatus())
                    {
                        return;
                    }

                    // Feedback for the controlled role: when it hits any other role, that target
                    // flashes. When the hit count is non-zero, the target is also passed to
                    // m_roleMarking.SetEnemyRound.
                    if (CFightRole.controlRole != null && CFightRole.controlRole.roleID == attackRole.roleID &&
                        targetRole != null && CFightRole.controlRole.roleID != targetRole.roleID)
                    {
                        targetRole.Flash();
                        if (currentSkillHitTimes != 0)
                        {
                            m_roleMarking.SetEnemyRound(targetRole);
                        }
                    }

                    //免疫技能攻击
                    if (targetRole.roleStatus.HaveImmuneSkillEffectStatus())
                    {
                        return;
                    }

                    // Targets immune to skill effects have already flashed above, but they receive
                    // none of the effects. The counter named damage indexes the five slots, so
                    // effects[i] (from skillEffectCfg) and effectsData[i] (from skillCfg) always
                    // describe the same slot.
                    int damage = 0;
                    List<int> effects = new List<int>();
                    List<int> effectsData = new List<int>();
                    
                    effects.Add(skill.skillEffectCfg.nEffect1);
                    effects.Add(skill.skillEffectCfg.nEffect2);
                    effects.Add(skill.skillEffectCfg.nEffect3);
                    effects.Add(skill.skillEffectCfg.nEffect4);
                    effects.Add(skill.skillEffectCfg.nEffect5);

                    effectsData.Add(skill.skillCfg.nEffectData1);
                    effectsData.Add(skill.skillCfg.nEffectData2);
                    effectsData.Add(skill.skillCfg.nEffectData3);
                    effectsData.Add(skill.skillCfg.nEffectData4);
                    effectsData.Add(skill.skillCfg.nEffectData5);

                    // Server IDs are cached so the rebound branches can credit the target as
                    // dealer and the attacker as receiver.
                    long attackRoleID = attackRole.roleServerID;
                    long targetRoleID = targetRole.roleServerID;
                    // These accumulators are shared by every slot. finalSumDamage adds up the
                    // damage credited by effects 1 and 5 and by the hostile branches of 9 and 10.
                    // Effect 4 reads that sum, so a vampire-cure slot placed after damage slots
                    // heals from their total. crit keeps the last roll made by effect 1 or 9,
                    // stays false otherwise, and is what roleAmbitSkill receives after the loop.
                    int sumDamage = 0;
                    int finalDamage = 0;
                    int cure = 0;
                    int giveCure = 0;
                    int vampireDamage = 0;
                    int reboundDamage = 0;
                    int finalSumDamage = 0;
                    bool crit = false;
                    // Slot codes other than 1 to 10 match no branch and do nothing, so a slot
                    // holding 0 is simply skipped.
                    for(damage = 0 ; damage < effects.Count; damage ++)
                    {
                        // Effect 1: rolled skill damage against the target, with crit, special
                        // bonus, front suppression, vampire and rebound.
                        if (effects[damage] == 1)
                        {
                            // SetFollowAttack runs for hits across fronts even when the immunity
                            // check just below skips the damage.
                            if (attackRole.roleFront != targetRole.roleFront)
                            {
                                SetFollowAttack(attackRole, targetRole);
                            }

                            // Immunity to the skill's nDamageType skips only this slot; later
                            // slots, including heals, still run.
                            if (targetRole.roleStatus.HaveImmuneDamageStatus(skill.skillEffectCfg.nDamageType))
                            {
                                continue;
                            }
                            // The crit roll is taken first because it is an input to
                            // GetSkillDamage and is also passed on with the damage.
                            crit = m_fightRandom.GetSkillCrit(attackRole, targetRole, skill);
                            sumDamage = CFightCalculate.GetSkillDamage(attackRole, targetRole, skill, crit);
                            // Bonus when the target carries the status named by nSpecialAttack.
                            // With nSpecialType 1 that status is consumed. Both special effect
                            // statuses are added for every type. nSpecialDamage packs a flat bonus
                            // above 10000 and a per-mille bonus below it.
                            if (skill.skillEffectCfg.nSpecialAttack > 0 && targetRole.roleStatus.HaveStatus(skill.skillEffectCfg.nSpecialAttack))
                            {
                                if (skill.skillEffectCfg.nSpecialType == 1)
                                {
                                    targetRole.roleStatus.RemoveStatus(skill.skillEffectCfg.nSpecialAttack);
                                }
                                targetRole.AddStatus(skill.skillEffectCfg.nSpecialEffects1, attackRole);
                                targetRole.AddStatus(skill.skillEffectCfg.nSpecialEffects2, attackRole);

                                if (skill.skillEffectCfg.nSpecialDamage > 0)
                                {
                                    // Worked example: nSpecialDamage 250300 gives a flat 25 and
                                    // 300 per mille. A base of 1000 becomes 1025, then 1025 +
                                    // (int)(0.3 * 1025) = 1332, so the percentage applies to the
                                    // sum after the flat part.
                                    int firstSpecialDamage = skill.skillEffectCfg.nSpecialDamage / 10000;
                                    int secondSpecialDamage = skill.skillEffectCfg.nSpecialDamage % 10000;
                                    if (firstSpecialDamage > 0)
                                    {
                                        sumDamage += firstSpecialDamage;
                                    }

                                    if (secondSpecialDamage > 0)
                                    {
                                        sumDamage += (int)(secondSpecialDamage * 0.001f * sumDamage);
                                    }
                                }
                            }
                            // 前后衰减
                            sumDamage = (int)(CData.fight.GetFightPowerFrontSuppressRatio(targetRole.roleFront) * sumDamage);

                            // The front suppression ratio just above scales the damage after the
                            // special bonus, and the int cast truncates. The value returned by Up
                            // for the target, not sumDamage, is what gets accumulated and
                            // submitted.
                            finalDamage = targetRole.Up(2, skill.skillCfg.nID, sumDamage, attackRole.roleID, crit, skill.skillEffectCfg.nDamageType, false, true);
                            // Vampire is computed from sumDamage after suppression, while rebound
                            // below is computed from the returned finalDamage.
                            vampireDamage = CFightCalculate.GetVampire(attackRole, skill.skillEffectCfg.nDamageType, sumDamage);
                            reboundDamage = targetRole.GetReboundDamageStatusDamage(skill.skillEffectCfg.nDamageType, finalDamage);
                            targetRole.SetUnderSkillAttack(attackRole, skill.skillCfg);

                            if (vampireDamage > 0)
                            {
                                // The vampire amount goes to the attacker's Down with code 5 and
                                // the target's roleID as source.
                                attackRole.Down(5, 0, vampireDamage, targetRole.roleID, false, true);
                            }
                            // Both ledgers are updated for every hit: dealt damage under the
                            // attacker's server ID and received damage under the target's.
                            finalSumDamage += finalDamage;
                            CData.fight.AppendSubmitDamage(attackRole.roleServerID, finalDamage);
                            CData.fight.AppendSubmitGetDamage(targetRole.roleServerID, finalDamage);

                            // Rebound goes back to the attacker through Up with code 4. It is
                            // submitted with the roles swapped: the target is credited as dealer
                            // and the attacker as receiver.
                            if (reboundDamage > 0)
                            {
                                attackRole.Up(4, 0, reboundDamage, targetRole.roleID, false, 0, false, true);
                                CData.fight.AppendSubmitDamage(targetRoleID, reboundDamage);
                                CData.fight.AppendSubmitGetDamage(attackRoleID, reboundDamage);
                            }
                        }
                        else if (effects[damage] == 3)
                        {
                            // Effect 3: the slot's data value is used directly as the amount. It
                            // gets no crit, no immunity check, no special bonus, no suppression,
                            // no vampire, no rebound, and no addition to finalSumDamage.
                            sumDamage = effectsData[damage];
                            finalDamage = targetRole.Up(2, skill.skillCfg.nID, sumDamage, attackRole.roleID, false, skill.skillEffectCfg.nDamageType, false, true);

                            CData.fight.AppendSubmitDamage(attackRole.roleServerID, finalDamage);
                            // Effect 3 still records the returned amount in both ledgers, so it
                            // counts toward submitted damage even though effect 4 cannot see it.
                            CData.fight.AppendSubmitGetDamage(targetRole.roleServerID, finalDamage);
                        }
                        else if (effects[damage] == 2)
                        {
                            // Effect 2: the GetSkillCure result goes to the target's Down,
                            // whatever front the target is on.
                            cure = CFightCalculate.GetSkillCure(attackRole, targetRole, skill);
                            giveCure = targetRole.Down(2, skill.skillCfg.nID, cure, attackRole.roleID, false, true);
                        }
                        else if (effects[damage] == 4)
                        {
                            // Effect 4 heals the attacker. If earlier slots dealt damage,
                            // GetSkillVampireCure derives the heal from finalSumDamage and this
                            // slot's data. If none did, for example because the target was immune,
                            // it falls back to a plain skill cure of the attacker by itself.
                            if (finalSumDamage > 0)
                            {
                                cure = CFightCalculate.GetSkillVampireCure(attackRole, finalSumDamage, effectsData[damage]);
                            }
                            else
                            {
                                cure = CFightCalculate.GetSkillCure(attackRole, attackRole, skill);
                            }
                            giveCure = attackRole.Down(2, skill.skillCfg.nID, cure, attackRole.roleID, false, true);
                        }
                        else if (effects[damage] == 5)
                        {
                            // Effect 5: damage equal to effectsData per mille of the target's
                            // maxLife. Unlike effect 1, the immunity and rebound checks use the
                            // attacker's roleDamageType, and there is no crit and no vampire.
                            if (attackRole.roleFront != targetRole.roleFront)
                            {
                                SetFollowAttack(attackRole, targetRole);
                            }

                            if (targetRole.roleStatus.HaveImmuneDamageStatus(attackRole.roleDamageType))
                            {
                                continue;
                            }
                            // Example: maxLife 20000 and data 50 give 20000 * 50 * 0.001 = 1000,
                            // before the special bonus and suppression.
                            sumDamage = (int)(targetRole.maxLife * effectsData[damage] * 0.001f);
                            if (skill.skillEffectCfg.nSpecialAttack > 0 && targetRole.roleStatus.HaveStatus(skill.skillEffectCfg.nSpecialAttack))
                            {
                                if (skill.skillEffectCfg.nSpecialType == 1)
                                {
                                    targetRole.roleStatus.RemoveStatus(skill.skillEffectCfg.nSpecialAttack);
                                }
                                targetRole.AddStatus(skill.skillEffectCfg.nSpecialEffects1, attackRole);
                                targetRole.AddStatus(skill.skillEffectCfg.nSpecialEffects2, attackRole);

                                if (skill.skillEffectCfg.nSpecialDamage > 0)
                                {
                                    int firstSpecialDamage = skill.skillEffectCfg.nSpecialDamage / 10000;
                                    int secondSpecialDamage = skill.skillEffectCfg.nSpecialDamage % 10000;
                                    if (firstSpecialDamage > 0)
                                    {
                                        sumDamage += firstSpecialDamage;
                                    }

                                    if (secondSpecialDamage > 0)
                                    {
                                        sumDamage += (int)(secondSpecialDamage * 0.001f * sumDamage);
                                    }
                                }
                            }

                            //前后衰减
                            sumDamage = (int)(CData.fight.GetFightPowerFrontSuppressRatio(targetRole.roleFront) * sumDamage);

                            // The skill's nDamageType is still what Up receives here, even though
                            // immunity was tested against the attacker's type.
                            finalDamage = targetRole.Up(2, skill.skillCfg.nID, sumDamage, attackRole.roleID, false, skill.skillEffectCfg.nDamageType, false, true);
                            reboundDamage = targetRole.GetReboundDamageStatusDamage(attackRole.roleDamageType, finalDamage);
                            targetRole.SetUnderSkillAttack(attackRole, skill.skillCfg);

                            // Percentage damage adds to finalSumDamage like effect 1, so a later
                            // effect 4 slot heals from it.
                            finalSumDamage += finalDamage;
                            CData.fight.AppendSubmitDamage(attackRole.roleServerID, finalDamage);
                            CData.fight.AppendSubmitGetDamage(targetRole.roleServerID, finalDamage);

                            if (reboundDamage > 0)
                            {
                                attackRole.Up(4, 0, reboundDamage, targetRole.roleID, false, 0, false, true);
                                CData.fight.AppendSubmitDamage(targetRoleID, reboundDamage);
                                CData.fight.AppendSubmitGetDamage(attackRoleID, reboundDamage);
                            }
                        }
                        else if (effects[damage] == 7)
                        {
                            // Effect 7: the attacker damages itself by effectsData per mille of
                            // its own maxLife. This does not add to finalSumDamage, and the
                            // attacker is recorded as both dealer and receiver.
                            sumDamage = (int)(attackRole.maxLife * effectsData[damage] * 0.001f);
                            finalDamage = attackRole.Up(2, skill.skillCfg.nID, sumDamage, attackRole.roleID, false, skill.skillEffectCfg.nDamageType, false, true);
                            // Vampire from the self-damage heals the attacker through Down with
                            // code 2 and the skill ID, unlike the code 5 used for vampire in
                            // effects 1 and 9.
                            vampireDamage = CFightCalculate.GetVampire(attackRole, skill.skillEffectCfg.nDamageType, sumDamage);

                            if (vampireDamage > 0)
                            {
                                attackRole.Down(2, skill.skillCfg.nID, vampireDamage, attackRole.roleID, false, true);
                            }

                            CData.fight.AppendSubmitDamage(attackRole.roleServerID, finalDamage);
                            CData.fight.AppendSubmitGetDamage(attackRole.roleServerID, finalDamage);
                        }
                        else if (effects[damage] == 6)
                        {
                            // Effect 6: a heal on the target of effectsData per mille of its
                            // maxLife, then scaled by GetLifeCure in thousandths. Example: maxLife
                            // 10000 and data 100 give 1000; a GetLifeCure of 1200 makes it 1200,
                            // and 1000 leaves it unchanged.
                            sumDamage = (int)(targetRole.maxLife * effectsData[damage] * 0.001f);
                            sumDamage = (int)(sumDamage * targetRole.GetLifeCure() * 0.001f);

                            giveCure = targetRole.Down(2, skill.skillCfg.nID, sumDamage, attackRole.roleID, false, true);
                        }
                        else if (effects[damage] == 8)
                        {
                            // Effect 8: the same percentage heal as effect 6, applied to the
                            // attacker with its own maxLife and GetLifeCure.
                            sumDamage = (int)(attackRole.maxLife * effectsData[damage] * 0.001f);
                            sumDamage = (int)(sumDamage * attackRole.GetLifeCure() * 0.001f);

                            giveCure = attackRole.Down(2, skill.skillCfg.nID, sumDamage, attackRole.roleID, false, true);
                        }
                        else if (effects[damage] == 9)
                        {
                            // Effect 9 switches on GetSelfRoleFront. A target on the same side
                            // gets the effect 2 skill cure. Any other target takes the full effect
                            // 1 damage path with crit, special bonus, vampire and rebound.
                            if (attackRole.GetSelfRoleFront() == targetRole.GetSelfRoleFront())
                            {
                                cure = CFightCalculate.GetSkillCure(attackRole, targetRole, skill);
                                giveCure = targetRole.Down(2, skill.skillCfg.nID, cure, attackRole.roleID, false, true);
                            }
                            else
                            {
                                // The side test above uses GetSelfRoleFront, but SetFollowAttack
                                // here still needs the raw roleFront values to differ.
                                if (attackRole.roleFront != targetRole.roleFront)
                                {
                                    SetFollowAttack(attackRole, targetRole);
                                }

                                if (targetRole.roleStatus.HaveImmuneDamageStatus(skill.skillEffectCfg.nDamageType))
                                {
                                    continue;
                                }
                                // A crit rolled here overwrites any earlier roll from the same
                                // skill, and it is the value later handed to roleAmbitSkill.
                                crit = m_fightRandom.GetSkillCrit(attackRole, targetRole, skill);
                                sumDamage = CFightCalculate.GetSkillDamage(attackRole, targetRole, skill, crit);
                                if (skill.skillEffectCfg.nSpecialAttack > 0 && targetRole.roleStatus.HaveStatus(skill.skillEffectCfg.nSpecialAttack))
                                {
                                    if (skill.skillEffectCfg.nSpecialType == 1)
                                    {
                                        targetRole.roleStatus.RemoveStatus(skill.skillEffectCfg.nSpecialAttack);
                                    }
                                    targetRole.AddStatus(skill.skillEffectCfg.nSpecialEffects1, attackRole);
                                    targetRole.AddStatus(skill.skillEffectCfg.nSpecialEffects2, attackRole);

                                    if (skill.skillEffectCfg.nSpecialDamage > 0)
                                    {
                                        int firstSpecialDamage = skill.skillEffectCfg.nSpecialDamage / 10000;
                                        int secondSpecialDamage = skill.skillEffectCfg.nSpecialDamage % 10000;
                                        if (firstSpecialDamage > 0)
                                        {
                                            sumDamage += firstSpecialDamage;
                                        }

                                        if (secondSpecialDamage > 0)
                                        {
                                            sumDamage += (int)(secondSpecialDamage * 0.001f * sumDamage);
                                        }
                                    }
                                }

                                //前后衰减
                                sumDamage = (int)(CData.fight.GetFightPowerFrontSuppressRatio(targetRole.roleFront) * sumDamage);

                                // As in effect 1, the returned amount, not sumDamage, feeds
                                // finalSumDamage and the ledgers, and rebound is derived from it.
                                finalDamage = targetRole.Up(2, skill.skillCfg.nID, sumDamage, attackRole.roleID, crit, skill.skillEffectCfg.nDamageType, false, true);
                                vampireDamage = CFightCalculate.GetVampire(attackRole, skill.skillEffectCfg.nDamageType, sumDamage);
                                reboundDamage = targetRole.GetReboundDamageStatusDamage(skill.skillEffectCfg.nDamageType, finalDamage);
                                targetRole.SetUnderSkillAttack(attackRole, skill.skillCfg);

                                if (vampireDamage > 0)
                                {
                                    attackRole.Down(5, 0, vampireDamage, targetRole.roleID, false, true);
                                }

                                finalSumDamage += finalDamage;
                                CData.fight.AppendSubmitDamage(attackRole.roleServerID, finalDamage);
                                CData.fight.AppendSubmitGetDamage(targetRole.roleServerID, finalDamage);

                                if (reboundDamage > 0)
                                {
                                    attackRole.Up(4, 0, reboundDamage, targetRole.roleID, false, 0, false, true);
                                    CData.fight.AppendSubmitDamage(targetRoleID, reboundDamage);
                                    CData.fight.AppendSubmitGetDamage(attackRoleID, reboundDamage);
                                }
                            }
                        }
                        else if (effects[damage] == 10)
                        {
                            // Effect 10 mirrors effect 9 for percentage values. A target on the
                            // same side gets the effect 6 heal; other targets take effect 5 style
                            // damage based on maxLife.
                            if (attackRole.GetSelfRoleFront() == targetRole.GetSelfRoleFront())
                            {
                                sumDamage = (int)(targetRole.maxLife * effectsData[damage] * 0.001f);
                                sumDamage = (int)(sumDamage * targetRole.GetLifeCure() * 0.001f);

                                giveCure = targetRole.Down(2, skill.skillCfg.nID, sumDamage, attackRole.roleID, false, true);
                            }
                            else
                            {
                                if (attackRole.roleFront != targetRole.roleFront)
                                {
                                    SetFollowAttack(attackRole, targetRole);
                                }

                                if (targetRole.roleStatus.HaveImmuneDamageStatus(attackRole.roleDamageType))
                                {
                                    continue;
                                }
                                sumDamage = (int)(targetRole.maxLife * effectsData[damage] * 0.001f);

                                // Unlike the other damage branches, effect 10 handles four special
                                // types. Type 1 removes the status and adds the effects. Type 2
                                // adds them and keeps the status. Types 3 and 4 do the same for a
                                // status type tested with HaveStatusType. Any other type adds
                                // nothing. The nSpecialDamage bonus applies whenever the outer
                                // HaveStatus test passed, even when the type test then fails.
                                if (skill.skillEffectCfg.nSpecialAttack > 0 && targetRole.roleStatus.HaveStatus(skill.skillEffectCfg.nSpecialAttack))
                                {
                                    if (skill.skillEffectCfg.nSpecialType == 1)
                                    {
                                        if (targetRole.roleStatus.HaveStatus(skill.skillEffectCfg.nSpecialAttack))
                                        {
                                            targetRole.roleStatus.RemoveStatus(skill.skillEffectCfg.nSpecialAttack);
                                            targetRole.AddStatus(skill.skillEffectCfg.nSpecialEffects1, attackRole);
                                            targetRole.AddStatus(skill.skillEffectCfg.nSpecialEffects2, attackRole);
                                        }
                                    }
                                    else if (skill.skillEffectCfg.nSpecialType == 2)
                                    {
                                        if (targetRole.roleStatus.HaveStatus(skill.skillEffectCfg.nSpecialAttack))
                                        {
                                            targetRole.AddStatus(skill.skillEffectCfg.nSpecialEffects1, attackRole);
                                            targetRole.AddStatus(skill.skillEffectCfg.nSpecialEffects2, attackRole);
                                        }
                                    }
                                    else if (skill.skillEffectCfg.nSpecialType == 3)
                                    {
                                        if (targetRole.roleStatus.HaveStatusType(skill.skillEffectCfg.nSpecialAttack))
                                        {
                                            targetRole.roleStatus.RemoveStatusType(skill.skillEffectCfg.nSpecialAttack);
                                            targetRole.AddStatus(skill.skillEffectCfg.nSpecialEffects1, attackRole);
                                            targetRole.AddStatus(skill.skillEffectCfg.nSpecialEffects2, attackRole);
                                        }
                                    }
                                    else if (skill.skillEffectCfg.nSpecialType == 4)
                                    {
                                        if (targetRole.roleStatus.HaveStatusType(skill.skillEffectCfg.nSpecialAttack))
                                        {
                                            targetRole.AddStatus(skill.skillEffectCfg.nSpecialEffects1, attackRole);
                                            targetRole.AddStatus(skill.skillEffectCfg.nSpecialEffects2, attackRole);
                                        }
                                    }

                                    if (skill.skillEffectCfg.nSpecialDamage > 0)
                                    {
                                        int firstSpecialDamage = skill.skillEffectCfg.nSpecialDamage / 10000;
                                        int secondSpecialDamage = skill.skillEffectCfg.nSpecialDamage % 10000;
                                        if (firstSpecialDamage > 0)
                                        {
                                            sumDamage += firstSpecialDamage;
                                        }

                                        if (secondSpecialDamage > 0)
                                        {
                                            sumDamage += (int)(secondSpecialDamage * 0.001f * sumDamage);
                                        }
                                    }
                                }

                                //前后衰减
                                sumDamage = (int)(CData.fight.GetFightPowerFrontSuppressRatio(targetRole.roleFront) * sumDamage);

                                finalDamage = targetRole.Up(2, skill.skillCfg.nID, sumDamage, attackRole.roleID, false, skill.skillEffectCfg.nDamageType, false, true);
                                // Rebound here is keyed on the attacker's roleDamageType, matching
                                // the immunity check of this branch.
                                reboundDamage = targetRole.GetReboundDamageStatusDamage(attackRole.roleDamageType, finalDamage);
                                targetRole.SetUnderSkillAttack(attackRole, skill.skillCfg);

                                finalSumDamage += finalDamage;
                                CData.fight.AppendSubmitDamage(attackRole.roleServerID, finalDamage);
                                CData.fight.AppendSubmitGetDamage(targetRole.roleServerID, finalDamage);

                                if (reboundDamage > 0)
                                {
                                    attackRole.Up(4, 0, reboundDamage, targetRole.roleID, false, 0, false, true);
                                    CData.fight.AppendSubmitDamage(targetRoleID, reboundDamage);
                                    CData.fight.AppendSubmitGetDamage(attackRoleID, reboundDamage);
                                }
                            }
                        }
                    }

                    // Skill statuses are rolled only while the target is still alive after the
                    // loop, and only on a hit count of 0 or 1, so later hits of a multi-hit skill
                    // do not reapply them.
                    if (targetRole.life > 0 && currentSkillHitTimes <= 1)
                    {
                        SetRoleSkillStatus(attackRole, targetRole, skill.skillCfg);
                    }

                    // Both roles' roleAmbitSkill hear about the hit, with the last crit value,
                    // only if both can still be enemies after the effects.
                    if (attackRole != null && attackRole.CanBeEnemy() && targetRole != null && targetRole.CanBeEnemy())
                    {
                        attackRole.roleAmbitSkill.SetSkillAttackTarget(targetRole, skill, crit);
                        targetRole.roleAmbitSkill.SetUnderSkillAttack(attackRole, skill, crit);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置角色技能自身状态
    /// </summary>
    /// <param name="attackRole"></param>
    /// <param name="skillCfg"></param>
    public void SetRoleSkillSelfStatus(CFightRole attackRole, CWuSkillUnitConfig skillCfg)
    {
        // Applies the skill's statuses aimed at the caster or its side. Statuses aimed at enemies
        // are applied by SetRoleSkillStatus instead. A null config does nothing.
        if (skillCfg != null)
        {
            List<int> statusList = new List<int>();
            statusList.Add(skillCfg.nStatus1);
            statusList.Add(skillCfg.nStatus2);
            statusList.Add(skillCfg.nStatus3);
            for (int i = 0; i < statusList.Count; i ++)
            {
                // Status IDs of zero or below mark an empty slot, and IDs with no SingleStatus
                // config are skipped as well.
                if (statusList[i] > 0)
                {
                    CSingleStatusUnitConfig statusConfig = CConfig.SingleStatus.GetData(statusList[i]);
                    if (statusConfig != null)
                    {
                        List<CFightRole> roleList;
                        bool retStatus = false;
                        //对自身
                        if (statusConfig.nTarget == CFightStatus.TARGET_TYPE_SELF || statusConfig.nTarget == CFightStatus.TARGET_TYPE_SELF_ALL)
                        {
                            // A self-targeted status gets one chance roll from m_fightRandom using
                            // the status's nStatusChance.
                            retStatus = m_fightRandom.GetStatus(attackRole, statusConfig.nStatusChance);
                            if (retStatus)
                            {
                                attackRole.AddStatus(statusList[i], attackRole, skillCfg);
                            }
                        }

                        //队友
                        if (statusConfig.nTarget == CFightStatus.TARGET_TYPE_TEAMMATE || statusConfig.nTarget == CFightStatus.TARGET_TYPE_SELF_ALL)
                        {
                            // TARGET_TYPE_SELF_ALL matches both this block and the one above. The
                            // caster gets its roll there, and every role returned by GetAllRoles
                            // gets its own independent roll here.
                            roleList = GetAllRoles(attackRole.roleID, attackRole.GetSelfRoleFront());
                            for (int j = 0; j < roleList.Count; j++)
                            {
                                retStatus = m_fightRandom.GetStatus(attackRole, statusConfig.nStatusChance);
                                if (retStatus)
                                {
                                    roleList[j].AddStatus(statusList[i], attackRole, skillCfg);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置角色技能状态
    /// </summary>
    /// <param name="attackRole"></param>
    /// <param name="targetRole"></param>
    /// <param name="skillCfg"></param>
    public void SetRoleSkillStatus(CFightRole attackRole, CFightRole targetRole, CWuSkillUnitConfig skillCfg)
    {
        // Applies only statuses whose nTarget is TARGET_TYPE_ENEMY, with one chance roll per
        // status, to targetRole. SetRoleUnderSkillAttack calls it after its effect loop.
        if (skillCfg != null)
        {
            List<int> statusList = new List<int>();
            statusList.Add(skillCfg.nStatus1);
            statusList.Add(skillCfg.nStatus2);
            statusList.Add(skillCfg.nStatus3);
            for (int i = 0; i < statusList.Count; i++)
            {
                if (statusList[i] > 0)
                {
                    CSingleStatusUnitConfig statusConfig = CConfig.SingleStatus.GetData(statusList[i]);
                    if (statusConfig != null)
                    {
                        bool retStatus = false;
                        //对目标
                        if (statusConfig.nTarget == CFightStatus.TARGET_TYPE_ENEMY)
                        {
                            retStatus = m_fightRandom.GetStatus(attackRole, statusConfig.nStatusChance);
                            if (retStatus)
                            {
                                targetRole.AddStatus(statusList[i], attackRole, skillCfg);
                            }
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// 设置角色护盾破碎伤害
    /// </summary>
    /// <param name="attackRole"></param>
    /// <param name="damage"></param>
    /// <param name="radius"></param>
    public void SetRoleShieldBrokenDamage(CFightRole attackRole, int damage, float radius, int lightingEffect, int hitLightEffect)
    {
        // Shield-break damage requires a running fight and an attacker that passes CanBeEnemy.
        if (m_isStart && !m_isEnd)
        {
            if (attackRole != null && attackRole.CanBeEnemy())
            {
                // The burst effect is placed at the attacker's position and rotation without a
                // parent transform.
                CreateLightingEffect(lightingEffect, attackRole.transform.position, attackRole.transform.rotation, null, 0.1f, 1f, 1f);

                float distance = 0f;
                int finalDamage = 0;
                long attackRoleID = attackRole.roleServerID;
                long targetRoleID = 0;
                foreach (KeyValuePair<long, CFightRole> kvp in m_roleList)
                {
                    // Every other role on a different front that passes CanBeEnemy is a candidate;
                    // roles on the attacker's own front are never hit.
                    if (kvp.Value != null && kvp.Value.roleID != attackRole.roleID 
                        && kvp.Value.roleFront != attackRole.roleFront && kvp.Value.CanBeEnemy())
                    {
                        // Vector3.Distance measures full 3D distance, so height differences count,
                        // and a target exactly at radius is still hit.
                        distance = Vector3.Distance(attackRole.transform.position, kvp.Value.transform.position);
                        if (distance <= radius)
                        {
                            // Each target in range receives the same damage with code 6, with no
                            // falloff by distance. The hit effect is parented to the target and
                            // uses the attacker's rotation.
                            finalDamage = kvp.Value.Up(6, 0, damage, attackRole.roleID, false, 0, false, true);
                            CreateLightingEffect(hitLightEffect, kvp.Value.transform.position, attackRole.transform.rotation, kvp.Value.transform, 0.1f, 1f, 1f);

                            targetRoleID = kvp.Value.roleServerID;
                            // The returned amount is submitted per target, so the attacker's
                            // credited total grows with each role caught in the radius.
                            CData.fight.AppendSubmitDamage(attackRoleID, finalDamage);
                            CData.fight.AppendSubmitGetDamage(targetRoleID, finalDamage);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置角色状态扣血
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="lifeChange"></param>
    /// <param name="statusID"></param>
    /// <param name="statusTypeID"></param>
    public void RoleStatusDown(long roleID, int lifeChange, long attackRoleID, int statusID, int statusTypeID)
    {
        // Status ticks are ignored outside a running fight and for missing or dead roles.
        if (m_isStart && !m_isEnd)
        {
            CFightRole role = GetRole(roleID);
            if (role != null && role.life > 0)
            {
                // lifeChange is scaled by GetLifeCure in thousandths before it reaches Down; for
                // example, 500 with 1200 gives 600, and with 1000 it stays 500.
                int finalDamage = (int)(lifeChange * role.GetLifeCure() * 0.001f);

                role.Down(3, statusTypeID, finalDamage, attackRoleID, true, true);
            }
        }
    }

    /// <summary>
    /// 设置角色状态加血
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="lifeChange"></param>
    /// <param name="statusID"></param>
    /// <param name="statusTypeID"></param>
    public int RoleStatusUp(long roleID, int lifeChange, long attackRoleID, int statusID, int statusTypeID, int damageType)
    {
        // Returns 0 when the fight is not running. When the role is missing or already dead,
        // lifeChange comes back unchanged and no role is touched. Otherwise the value returned by
        // Up replaces it.
        if (m_isStart && !m_isEnd)
        {
            CFightRole role = GetRole(roleID);
            if (role != null)
            {
                if (role.life > 0)
                {
                    lifeChange = role.Up(3, statusTypeID, lifeChange, attackRoleID, false, damageType, true, true);
                }
            }
            return lifeChange;
        }
        return 0;
    }

    #region 控制技能

    /// <summary>
    /// 设置角色浮空（击飞）
    /// </summary>
    /// <param name="attackPos"></param>
    /// <param name="targetRole"></param>
    public void SetRoleHitFly(Vector3 attackPos, long targetRoleID, int hitPower)
    {
        // Hit-fly, knock-back, disperse, swap and pull all return early when a role is missing,
        // fails CanBeEnemy, or the target has a non-zero immunePassiveMove.
        CFightRole targetRole = GetRole(targetRoleID);
        if (targetRole != null && targetRole.CanBeEnemy())
        {
            if (targetRole.immunePassiveMove != 0)
            {
                return;
            }
            // The source point's height is replaced by HIT_FLY_POS_Y before taking the direction,
            // so the push gains a vertical part from that difference. Its length is hitPower, and
            // a target sitting on that point gets a zero vector.
            attackPos.y = CStageDefine.HIT_FLY_POS_Y;
            Vector3 hitPos = (targetRole.transform.position - attackPos).normalized * hitPower;
            targetRole.SetHitFly(hitPos);
        }
    }

    /// <summary>
    /// 设置角色击退
    /// </summary>
    /// <param name="attackPos"></param>
    /// <param name="targetRole"></param>
    public void SetRoleHitBack(Vector3 attackPos, long targetRoleID, int hitPower)
    {
        CFightRole targetRole = GetRole(targetRoleID);
        if (targetRole != null && targetRole.CanBeEnemy())
        {
            if (targetRole.immunePassiveMove != 0)
            {
                return;
            }
            // The push points from attackPos to the target with length hitPower. Heights are not
            // flattened, so a height difference tilts it.
            Vector3 hitPos = (targetRole.transform.position - attackPos).normalized * hitPower;
            targetRole.SetHitBack(hitPos);
        }
    }

    /// <summary>
    /// 设置角色中心击退
    /// </summary>
    /// <param name="attackPos"></param>
    /// <param name="targetRole"></param>
    public void SetRoleMidHitBack(long attackRoleID, long targetRoleID, int hitPower)
    {
        CFightRole attackRole = GetRole(attackRoleID);
        CFightRole targetRole = GetRole(targetRoleID);
        if (attackRole != null && attackRole.CanBeEnemy() && targetRole != null && targetRole.CanBeEnemy())
        {
            if (targetRole.immunePassiveMove != 0)
            {
                return;
            }
            Vector3 hitPos = Vector3.zero;
            // The y of the cross product tells the side. With forward (0,0,1) and the target at
            // offset (2,0,3), y = 1*2 - 0*3 = 2 > 0, so the target is on the attacker's right and
            // is pushed right. Zero, meaning straight ahead or behind, falls to the left push.
            float dir = Vector3.Cross(attackRole.transform.forward, targetRole.transform.position - attackRole.transform.position).y;
            if (dir <= 0)
            {
                // The push runs along the attacker's local left or right axis with length
                // hitPower, not directly away from the attacker.
                hitPos = attackRole.transform.rotation * Vector3.left * hitPower;
            }
            else
            {
                hitPos = attackRole.transform.rotation * Vector3.right * hitPower;
            }
            targetRole.SetHitBack(hitPos);
        }
    }

    /// <summary>
    /// 设置角色击飞四散（炸开） （用距离影响距离）
    /// </summary>
    /// <param name="attackPos"></param>
    /// <param name="targetRole"></param>
    public void SetRoleHitDisperse(Vector3 attackPos, long targetRoleID, int hitPower)
    {
        CFightRole targetRole = GetRole(targetRoleID);
        if (targetRole != null && targetRole.CanBeEnemy())
        {
            if (targetRole.immunePassiveMove != 0)
            {
                return;
            }
            // Computed exactly like SetRoleHitBack: away from attackPos with length hitPower,
            // whatever the distance.
            Vector3 hitPos = (targetRole.transform.position - attackPos).normalized * hitPower;
            targetRole.SetHitBack(hitPos);
        }
    }

    /// <summary>
    /// 设置角色换位置
    /// </summary>
    /// <param name="attackRole">攻击者</param>
    /// <param name="targetRole">目标角色</param>
    public void SetRoleChangePos(long attackRoleID, long targetRoleID)
    {
        CFightRole attackRole = GetRole(attackRoleID);
        CFightRole targetRole = GetRole(targetRoleID);
        if (attackRole != null && attackRole.CanBeEnemy() && targetRole != null && targetRole.CanBeEnemy())
        {
            if (targetRole.immunePassiveMove != 0)
            {
                return;
            }
            // Both positions are read before either move, so the second SetPortalTo gets the
            // attacker's original spot. Only the target's immunePassiveMove is checked; the
            // attacker moves regardless.
            Vector3 attackRolePos = attackRole.transform.position;
            Vector3 targetRolePos = targetRole.transform.position;
            attackRole.SetPortalTo(targetRolePos);
            targetRole.SetPortalTo(attackRolePos);
        }
    }

    /// <summary>
    /// 设置角色拉人
    /// </summary>
    /// <param name="attackRole"></param>
    /// <param name="targetRole"></param>
    public void SetRolePullRole(long attackRoleID, long targetRoleID)
    {
        CFightRole attackRole = GetRole(attackRoleID);
        CFightRole targetRole = GetRole(targetRoleID);
        if (attackRole != null && attackRole.CanBeEnemy() && targetRole != null && targetRole.CanBeEnemy())
        {
            if (targetRole.immunePassiveMove != 0)
            {
                return;
            }
            // The target is sent to the point FIGHT_PULL_ROLE_DISTANCE_LIMIT along the attacker's
            // forward direction from the attacker's position.
            targetRole.SetPullPortalTo(attackRole.transform.position + attackRole.transform.forward * CStageDefine.FIGHT_PULL_ROLE_DISTANCE_LIMIT);
        }
    }

    /// <summary>
    /// 设置角色传送
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="pos"></param>
    public void SetRolePortalTo(long roleID, Vector3 pos)
    {
        CFightRole role = GetRole(roleID);
        if (role != null && role.CanBeEnemy())
        {
            // After the role moves, every living attendant whose attendantFollowRoleID equals this
            // roleID is told to stop and follow it.
            role.SetPortalTo(pos);
            //现同伴都跟随
            foreach (KeyValuePair<long, CFightRole> kvp in m_roleList)
            {
                if (kvp.Value != null && kvp.Value.isAttendant && kvp.Value.attendantFollowRoleID == roleID && kvp.Value.life > 0)
                {
                    kvp.Value.SetAttendantStopAnytingStandToFollowRole();
                }
            }
        }
    }

    /// <summary>
    /// 设置角色移动(与传送用一种方法)
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="pos"></param>
    public void SetRoleMoveTo(long roleID, Vector3 pos)
    {
        CFightRole role = GetRole(roleID);
        if (role != null && role.CanBeEnemy())
        {
            // Unlike SetRolePortalTo, attendants following this role are not notified of the move.
            role.SetMoveTo(pos);
        }
    }

    /// <summary>
    /// 设置角色复活
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="life"></param>
    public void SetRoleRelive(long roleID, int life)
    {
        // No fight-state or CanBeEnemy check is made: any role found by ID is passed to Relive
        // with the given life.
        CFightRole role = GetRole(roleID);
        if (role != null)
        {
            role.Relive(life);
        }
    }

    /// <summary>
    /// 设置角色死亡
    /// </summary>
    /// <param name="roleID"></param>
    public void SetRoleDead(long roleID, long attackRoleID = 0)
    {
        // No fight-state check is made. RoleAttendantDead and CallRoleDead run first with this
        // roleID, then Dead. Next come the end stats with life 0 and the statistics entry, then
        // the fightDataRoleDie event carrying roleID, type ID, step, markID, attacker ID and the
        // call-role flag.
        CFightRole role = GetRole(roleID);
        if (role != null)
        {
            RoleAttendantDead(roleID);
            CallRoleDead(roleID);
            role.Dead();
            CData.fight.SetFightRoleEnd(role.roleServerID, 0, role.maxLife, role.physicalAttack, role.magicAttack, role.physicalDefend, role.magicDefend, role.moveSpeed, role.crit, role.critDamage);
            m_fightStatistics.AppendDeadRole(role.roleServerID, role.roleFront, role.roleTypeID, role.roleType, role.isAttendant);

            EventDispatcher.GameWorld.DispatchEvent("fightDataRoleDie", new object[] { roleID, role.roleTypeID, role.step, role.markID, attackRoleID, role.isCallRole });
            
            // The remaining steps apply only to roles that are not attendants: the death is added
            // to CData.fight, control may be handed over, and the step and fight-over checks run.
            if (!role.isAttendant)
            {
                CData.fight.AppendFightDeadRole(role.roleServerID);
                // When no role is controlled, or the dead role was the controlled one, the self
                // round marking is cleared. Control then goes to the first role in m_roleList
                // enumeration order that is on the same front and passes CanBeEnemy. If there is
                // none, the camera target is cleared.
                if (CFightRole.controlRole == null || (CFightRole.controlRole != null && CFightRole.controlRole.roleID == role.roleID))
                {
                    m_roleMarking.ClearSelfRound();
                    bool retStatus = false;
                    foreach (KeyValuePair<long, CFightRole> kvp in m_roleList)
                    {
                        if (kvp.Value != null && kvp.Value.roleID != roleID && kvp.Value.roleFront == role.roleFront && kvp.Value.CanBeEnemy())
                        {
                            SetControlRole(kvp.Value, false);
                            retStatus = true;
                            break;
                        }
                    }
                    if (!retStatus)
                    {
                        SetCameraTarget(null);
                    }
                }
                // The step-role check runs before the fight-over check, using the dead role's ID.
                CheckCreateStepRoleByDeadRole(roleID);
                CheckRoleDeadFightOver(role, false);
            }
        }
    }

    #endregion

    #region 到服务器的数据
    /// <summary>
    /// Converts local role IDs to server IDs before recording. A role that is not found is recorded
    /// as 0, crit is sent as 1 or 0, and the current fightTime is attached.
    /// </summary>
    public void AppendFightRoleDamageData(int castType, long roleID, long targetRoleID, int actionData, int damage, bool crit)
    {
        CFightRole role = GetRole(roleID);
        CFightRole targetRole = GetRole(targetRoleID);
        long roleServerID = 0;
        long targetRoleServerID = 0;
        if (role != null)
        {
            roleServerID = role.roleServerID;
        }
        if (targetRole != null)
        {
            targetRoleServerID = targetRole.roleServerID;
        }
        CData.fight.AppendFightRoleDamageData(castType, roleServerID, targetRoleServerID, actionData, fightTime, damage, crit ? 1 : 0);
    }

    /// <summary>
    /// Forwards the action type and data to CData.fight unchanged.
    /// </summary>
    public void AppendFightRoleActionData(int actionType, int actionData)
    {
        CData.fight.AppendFightRoleActionData(actionType, actionData);
    }

    /// <summary>
    /// Records m_fightTime multiplied by 1000 and truncated to int; for example, 12.3456 becomes
    /// 12345.
    /// </summary>
    public void AppendFightRoleTimeData()
    {
        CData.fight.AppendFightRoleTimeData((int)(m_fightTime * 1000));
    }

    #endregion

    /// <summary>
    /// 设置剧情动作角色死亡
    /// </summary>
    /// <param name="roleID"></param>
    public void SetOperaActionRoleDead(long roleID)
    {
        // CancelInvoke restarts the delay, so several deaths in quick succession produce one
        // completion call, ROLE_DEAD_OPEAR_DELAY_TIME after the last. Invoke finds the method by
        // its string name, so renaming SetOperaActionRoleDeadComplete silently breaks this.
        CancelInvoke("SetOperaActionRoleDeadComplete");
        Invoke("SetOperaActionRoleDeadComplete", CStageDefine.ROLE_DEAD_OPEAR_DELAY_TIME);
    }

    public void SetOperaActionRoleDeadComplete()
    {
        // The opera runs only when m_opera exists, reports HaveOpera, and no win opera is already
        // running.
        if (m_opera != null && !m_opera.IsWinOperaRun() && m_opera.HaveOpera())
        {
            m_opera.RunOpera();
        }
    }

    /// <summary>
    /// 剧情是否有加载
    /// </summary>
    public bool IsOperaRun()
    {
        // This query and the two below simply forward to m_opera and report false when no m_opera
        // exists.
        if (m_opera != null)
        {
            return m_opera.IsOperaRun();
        }
        return false;
    }

    public bool IsOperaNextExit()
    {
        if (m_opera != null)
        {
            return m_opera.IsOperaNextExit();
        }
        return false;
    }

    public bool IsOperaNextEventWait()
    {
        if (m_opera != null)
        {
            return m_opera.IsOperaNextEventWait();
        }
        return false;
    }

    /// <summary>
    /// 可以结束战斗的判断语句
    /// </summary>
    public bool CheckFightOverOpera()
    {
        // SetFightWin is always called before HaveOpera is checked. If an opera remains, it is run
        // and true is returned; false means there was no opera to run.
        m_opera.SetFightWin();
        if (m_opera.HaveOpera())
        {
            m_opera.RunOpera();
            return true;
        }
        else
        {
            return false;
        }
    }
}
