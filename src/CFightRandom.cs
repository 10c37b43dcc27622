/*
 * Decides the random outcomes of combat rolls on a per-mille scale: crit, skill crit, hit versus
 * dodge, status, two attendant checks and the ambit skill. In live play each method draws an
 * integer from 0 to 999 and succeeds when it falls below a threshold built from role stats or a
 * passed chance. It then logs the attacker's roleServerID, a roll-type code from 1 to 7 and the
 * 0/1 outcome through CData.fight.AppendFightRandomInfo. When CData.fight reports a replay, no
 * number is drawn and the outcome is read from the attacker's fightReplay instead. A null attacker
 * always yields false and logs nothing.
 */
using UnityEngine;

public class CFightRandom
{
    #region Function
    //获得暴击信息
    public bool GetCrit(CFightRole attackRole, CFightRole targetRole)
    {
        // A null attacker fails before any replay data is read or any log entry is written.
        if (attackRole == null)
        {
            return false;
        }
        // Replay mode skips the draw entirely: the result comes from attackRole.fightReplay, so no
        // new random value is produced or logged.
        if (CData.fight.GetFightReplay())
        {
            //战斗回放相同概率内，实际计算判断当前随机值是否相同
            if (attackRole.fightReplay.GetFightReplayAttackRandom())
            {
                return true;
            }
            return false;
        }

        // Random.Range with integer arguments excludes the upper bound, so r is 0..999 and every
        // threshold below reads as per-mille.
        int r = Random.Range(0, 1000);
        // Crit minus the target's crit resist is the threshold: crit 300 and resist 100 give 200,
        // so r in 0..199 succeeds, a 20% chance; a threshold of 0 or less never succeeds and 1000
        // or more always does.
        if (r < attackRole.GetCrit() - targetRole.GetResistCrit())
        {
            //记录随机值
            CData.fight.AppendFightRandomInfo(attackRole.roleServerID, 1, 1);
            return true;
        }
        else
        {
            //记录随机值
            CData.fight.AppendFightRandomInfo(attackRole.roleServerID, 1, 0);
            return false;
        }
    }

    public bool GetSkillCrit(CFightRole attackRole, CFightRole targetRole, CFightSkill skill)
    {
        if (attackRole == null)
        {
            return false;
        }
        if (skill == null)
        {
            return false;
        }
        // A skill that fails Correct() never crits, and nothing is logged or read from replay for
        // it.
        if (!skill.Correct())
        {
            return false;
        }
        if (CData.fight.GetFightReplay())
        {
            //战斗回放相同概率内，实际计算判断当前随机值是否相同
            if (attackRole.fightReplay.GetFightReplaySkillAttackRandom())
            {
                return true;
            }
            return false;
        }

        int r = Random.Range(0, 1000);
        // Same threshold as GetCrit plus the skill's nCritAddtion: crit 300, resist 100 and
        // addition 50 give 250, a 25% chance.
        if (r < attackRole.GetCrit() - targetRole.GetResistCrit() + skill.skillEffectCfg.nCritAddtion)
        {
            //记录随机值
            CData.fight.AppendFightRandomInfo(attackRole.roleServerID, 2, 1);
            return true;
        }
        else
        {
            //记录随机值
            CData.fight.AppendFightRandomInfo(attackRole.roleServerID, 2, 0);
            return false;
        }
    }

    public bool GetHitDodge(CFightRole attackRole, CFightRole targetRole)
    {
        if (attackRole == null)
        {
            return false;
        }
        if (CData.fight.GetFightReplay())
        {
            //战斗回放相同概率内，实际计算判断当前随机值是否相同
            if (attackRole.fightReplay.GetFightReplayHitDodgeRandom())
            {
                return true;
            }
            return false;
        }

        int r = Random.Range(0, 1000);
        // Hit minus dodge plus the configured base fightNormalHit: hit 100, dodge 150 and base 900
        // give 850, an 85% chance; success here means the attack lands.
        if (r < attackRole.GetHit() - targetRole.GetDodge() + CConfig.Config.fightNormalHit)
        {
            //记录随机值
            CData.fight.AppendFightRandomInfo(attackRole.roleServerID, 3, 1);
            return true;
        }
        else
        {
            //记录随机值
            CData.fight.AppendFightRandomInfo(attackRole.roleServerID, 3, 0);
            return false;
        }
    }

    public bool GetStatus(CFightRole attackRole, int statusChance)
    {
        if (attackRole == null)
        {
            return false;
        }
        if (CData.fight.GetFightReplay())
        {
            //战斗回放相同概率内，实际计算判断当前随机值是否相同
            if (attackRole.fightReplay.GetFightReplayStatusRandom())
            {
                return true;
            }
            return false;
        }
        int r = Random.Range(0, 1000);
        // statusChance is scaled by the factor CData.fight returns for the attacker's roleFront; a
        // chance of 500 with a factor of 0.8 gives 400, a 40% chance.
        if (r < statusChance * CData.fight.GetFightPowerFrontSuppressStatusResist(attackRole.roleFront))
        {
            //记录随机值
            CData.fight.AppendFightRandomInfo(attackRole.roleServerID, 4, 1);
            return true;
        }
        else
        {
            //记录随机值
            CData.fight.AppendFightRandomInfo(attackRole.roleServerID, 4, 0);
            return false;
        }
    }

    public bool GetAttendantHitStatus(CFightRole attackRole, int hitChance)
    {
        if (attackRole == null)
        {
            return false;
        }
        if (CData.fight.GetFightReplay())
        {
            //战斗回放相同概率内，实际计算判断当前随机值是否相同
            if (attackRole.fightReplay.GetFightReplayAttendantHitStatusRandom())
            {
                return true;
            }
            return false;
        }
        int r = Random.Range(0, 1000);
        // hitChance is the raw per-mille threshold, so 150 gives a 15% chance; code 5 tags this
        // roll.
        if (r < hitChance)
        {
            //记录随机值
            CData.fight.AppendFightRandomInfo(attackRole.roleServerID, 5, 1);
            return true;
        }
        else
        {
            //记录随机值
            CData.fight.AppendFightRandomInfo(attackRole.roleServerID, 5, 0);
            return false;
        }
    }

    public bool GetAttendantUnderAttackStatus(CFightRole attackRole, int underAttackChance)
    {
        if (attackRole == null)
        {
            return false;
        }
        if (CData.fight.GetFightReplay())
        {
            //战斗回放相同概率内，实际计算判断当前随机值是否相同
            if (attackRole.fightReplay.GetFightReplayAttendantUnderAttackStatusRandom())
            {
                return true;
            }
            return false;
        }

        int r = Random.Range(0, 1000);
        // underAttackChance is used directly as the per-mille threshold; code 6 tags this roll.
        if (r < underAttackChance)
        {
            //记录随机值
            CData.fight.AppendFightRandomInfo(attackRole.roleServerID, 6, 1);
            return true;
        }
        else
        {
            //记录随机值
            CData.fight.AppendFightRandomInfo(attackRole.roleServerID, 6, 0);
            return false;
        }
    }

    public bool GetAmbitSkill(CFightRole attackRole, int ambitChance)
    {
        if (attackRole == null)
        {
            return false;
        }
        if (CData.fight.GetFightReplay())
        {
            //战斗回放相同概率内，实际计算判断当前随机值是否相同
            if (attackRole.fightReplay.GetFightReplayAmbitSkillRandom())
            {
                return true;
            }
            return false;
        }
        int r = Random.Range(0, 1000);
        // ambitChance is used directly as the per-mille threshold; code 7 tags this roll.
        if (r < ambitChance)
        {
            //记录随机值
            CData.fight.AppendFightRandomInfo(attackRole.roleServerID, 7, 1);
            return true;
        }
        else
        {
            //记录随机值
            CData.fight.AppendFightRandomInfo(attackRole.roleServerID, 7, 0);
            return false;
        }
    }
    #endregion
}
