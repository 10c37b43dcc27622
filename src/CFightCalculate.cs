/*
 * CFightCalculate.cs
 * 战斗伤害计算
 * 2017/12/15
 */
using UnityEngine;

public class CFightCalculate
{
    #region 伤害计算

    /// <summary>
    /// 获得伤害
    /// </summary>
    /// <param name="attackRole"></param>
    /// <param name="targetRole"></param>
    /// <param name="attackIndex"></param>
    /// <returns></returns>
    public static int GetDamage(CFightRole attackRole, CFightRole targetRole, int attackIndex, bool crit)
    {
        // Damage stays 0 and 0 is returned when either role is null.
        float damage = 0;
        if (attackRole != null && targetRole != null)
        {
            //计算攻击
            float defendLevelData = CConfig.LevUp.GetDefendData(attackRole.GetCalculateLevel());
            // Base damage is each attack stat plus the attacker's level bonus, weighted by the
            // role's physical and magic scales; e.g. physical 100, bonus 20, physicalScale 1,
            // magicScale 0 gives 120.
            damage = ((attackRole.GetPhysicalAttack() + defendLevelData) * attackRole.physicalScale + (attackRole.GetMagicAttack() + defendLevelData) * attackRole.magicScale);
            // An attackIndex matching none of the three constants leaves the base damage unscaled.
            if (attackIndex == CFightRole.ATTACK_ONE)
            {
                damage = damage * attackRole.attackDamageIndex1;
            }
            else if (attackIndex == CFightRole.ATTACK_TWO)
            {
                damage = damage * attackRole.attackDamageIndex2;
            }
            else if (attackIndex == CFightRole.ATTACK_THREE)
            {
                damage = damage * attackRole.attackDamageIndex3;
            }
            //根据伤害类型计算伤害
            if (attackRole.roleDamageType != (int)eDamageType.System)
            {
                //计算攻防
                float defendRate = 0;
                float penetrationRate = 0;
                // When roleDamageType is neither Physical nor Magic, both rates stay 0, so the
                // multiplication by penetrationRate below drives damage to 0.
                if (attackRole.roleDamageType == (int)eDamageType.Physical)
                {
                    penetrationRate = attackRole.GetPhysicalPenetration() * 1f / targetRole.GetResistPhysicalPenetration();
                    // 1 - defendRate works out to attack / (defense + target level bonus); e.g.
                    // attack 100, defense 150, bonus 50 gives defendRate 0.5, which halves damage.
                    defendRate = (targetRole.GetPhysicalDefend() * 1f + CConfig.LevUp.GetDefendData(targetRole.GetCalculateLevel()) - attackRole.GetPhysicalAttack()) / (targetRole.GetPhysicalDefend() + CConfig.LevUp.GetDefendData(targetRole.GetCalculateLevel()));
                }
                else if (attackRole.roleDamageType == (int)eDamageType.Magic)
                {
                    penetrationRate = attackRole.GetMagicPenetration() * 1f / targetRole.GetResistMagicPenetration();
                    defendRate = (targetRole.GetMagicDefend() * 1f + CConfig.LevUp.GetDefendData(targetRole.GetCalculateLevel()) - attackRole.GetMagicAttack()) / (targetRole.GetMagicDefend() + CConfig.LevUp.GetDefendData(targetRole.GetCalculateLevel()));
                }
                // The defended value is truncated to an int before penetration and finalDamageRate
                // apply; e.g. 120 * 0.5 = 60, then penetration 1.2 and finalDamageRate 1 give 72.
                damage = (int)(damage * (1 - defendRate)) * penetrationRate * CConfig.Config.finalDamageRate;
            }
            //计算暴击
            if (crit)
            {
                // The crit rate is in thousandths and is applied after defense: config 1500 +
                // attacker 200 - target protection 100 = 1600, so damage is multiplied by 1.6 and
                // truncated.
                float critDamageRate = CConfig.Config.critDamageRate + attackRole.GetCritDamage() - targetRole.GetCritDamageProtective();
                damage = (int)(damage * critDamageRate * 0.001f);
            }
            //最终伤害
            if (damage < 0)
            {
                // A negative result, e.g. from a crit rate pushed below 0 by large protection, is
                // floored to 0 here.
                damage = 0;
            }
        }
        return (int)damage;
    }
    #endregion

    #region 技能效果计算

    /// <summary>
    /// 获得伤害
    /// </summary>
    /// <param name="attackRole"></param>
    /// <param name="targetRole"></param>
    /// <param name="skill"></param>
    /// <returns></returns>
    public static int GetSkillDamage(CFightRole attackRole, CFightRole targetRole, CFightSkill skill, bool crit)
    {
        float damage = 0;
        // Any null argument, or a skill whose Correct() fails, yields 0.
        if (attackRole != null && targetRole != null && skill != null && skill.Correct())
        {
            //计算技能攻击
            float defendLevelData = CConfig.LevUp.GetDefendData(attackRole.GetCalculateLevel());
            // Skill factors are in thousandths, and the flat nSkillDamageAddition is added before
            // defense, so defense reduces it too; e.g. attack 100, bonus 20, physical factor 1500
            // gives 180, and an addition of 30 makes 210.
            damage = (attackRole.GetPhysicalAttack() + defendLevelData) * (skill.skillCfg.nPhysicalAttackFactor * 0.001f)
                    + (attackRole.GetMagicAttack() + defendLevelData) * (skill.skillCfg.nMagicAttackFactor * 0.001f) + skill.skillCfg.nSkillDamageAddition;
            // The skill config's damage type decides whether defense applies, and the branch below
            // picks physical or magic by that same type. If the skill's type is
            // neither, both rates stay 0 and the damage becomes 0.
            if (skill.skillEffectCfg.nDamageType != (int)eDamageType.System)
            {
                //计算攻防
                float defendRate = 0;
                float penetrationRate = 0;
                if (skill.skillEffectCfg.nDamageType == (int)eDamageType.Physical)
                {
                    penetrationRate = attackRole.GetPhysicalPenetration() * 1f / targetRole.GetResistPhysicalPenetration();
                    defendRate = (targetRole.GetPhysicalDefend() * 1f + CConfig.LevUp.GetDefendData(targetRole.GetCalculateLevel()) - attackRole.GetPhysicalAttack()) / (targetRole.GetPhysicalDefend() + CConfig.LevUp.GetDefendData(targetRole.GetCalculateLevel()));
                }
                else if (skill.skillEffectCfg.nDamageType == (int)eDamageType.Magic)
                {
                    penetrationRate = attackRole.GetMagicPenetration() * 1f / targetRole.GetResistMagicPenetration();
                    defendRate = (targetRole.GetMagicDefend() * 1f + CConfig.LevUp.GetDefendData(targetRole.GetCalculateLevel()) - attackRole.GetMagicAttack()) / (targetRole.GetMagicDefend() + CConfig.LevUp.GetDefendData(targetRole.GetCalculateLevel()));
                }
                // Truncation to int before penetration and finalDamageRate matches GetDamage, so
                // both paths round at the same step.
                damage = (int)(damage * (1 - defendRate)) * penetrationRate * CConfig.Config.finalDamageRate;
            }
            //计算暴击
            if (crit)
            {
                float critDamageRate = CConfig.Config.critDamageRate + attackRole.GetCritDamage() - targetRole.GetCritDamageProtective();
                // Same thousandths rate as GetDamage: 1000 leaves damage unchanged and 2000
                // doubles it.
                damage = (int)(damage * critDamageRate * 0.001f);
            }
            //最终伤害
            if (damage < 0)
            {
                damage = 0;
            }
        }
        return (int)damage;
    }

    /// <summary>
    /// 计算自身吸血
    /// </summary>
    /// <param name="attackRole"></param>
    /// <param name="damageType"></param>
    /// <param name="damage"></param>
    /// <returns></returns>
    public static int GetVampire(CFightRole attackRole, int damageType, int damage)
    {
        float vampire = 0;
        if (attackRole != null)
        {
            // Leech is a thousandths share of the damage dealt: 500 damage with physical vampire
            // 100 gives 50; any damage type other than Physical or Magic gives 0.
            if (damageType == (int)eDamageType.Physical)
            {
                vampire = damage * (attackRole.GetPhysicalVampire() * 0.001f);
            }
            else if (damageType == (int)eDamageType.Magic)
            {
                vampire = damage * (attackRole.GetMagicVampire() * 0.001f);
            }
        }
        return (int)vampire;
    }

    /// <summary>
    /// 计算治疗量
    /// </summary>
    /// <param name="attackRole"></param>
    /// <param name="targetRole"></param>
    /// <param name="skill"></param>
    /// <returns></returns>
    public static int GetSkillCure(CFightRole attackRole, CFightRole targetRole, CFightSkill skill)
    {
        float life = 0;
        // Healing uses the same factors and flat addition as skill damage, but without the level
        // bonus and without defense or crit.
        if (attackRole != null && targetRole != null && skill != null && skill.Correct())
        {
            //计算技能攻击
            life = attackRole.GetPhysicalAttack() * (skill.skillCfg.nPhysicalAttackFactor * 0.001f)
                    + attackRole.GetMagicAttack() * (skill.skillCfg.nMagicAttackFactor * 0.001f) + skill.skillCfg.nSkillDamageAddition;
            //最终治疗量
            life = life * CConfig.Config.finalDamageRate;
            // The target's cure stat scales incoming healing in thousandths: 250 with life cure
            // 800 becomes 200, and the result is truncated to an int.
            life = life * (targetRole.GetLifeCure() * 0.001f);
        }
        return (int)life;
    }

    /// <summary>
    /// 计算吸血反补
    /// </summary>
    /// <param name="attackRole"></param>
    /// <param name="damage"></param>
    /// <param name="effectData"></param>
    /// <returns></returns>
    public static int GetSkillVampireCure(CFightRole attackRole, int damage, int effectData)
    {
        float life = 0;
        if (attackRole != null)
        {
            // effectData is a thousandths share of the damage: 400 damage with effectData 250
            // returns 100; attackRole is only null-checked.
            life = damage * effectData * 0.001f;
        }
        return (int)life;
    }
    #endregion

    //判断是否在背后
    public static bool IsBackAttackPosition(Vector3 attackPos, Vector3 attackForward, Vector3 targetPos, Vector3 targetForward)
    {
        // Horizontal offset from the target to the attacker; a negative dot product with the
        // target's facing means the attacker is in the half-plane behind it.
        if (Vector3.Dot(targetForward, new Vector3(attackPos.x - targetPos.x, 0, attackPos.z - targetPos.z)) < 0)
        {
            // For a unit targetForward, the y of this cross product is the attacker's signed
            // sideways offset from the target's facing axis, so the +-0.5 band is a strip one unit
            // wide. E.g. target at the origin facing +z, attacker at (0.3,0,-2): the dot product
            // is -2 and y is 0.3, so the result is true.
            Vector3 crossMultiplicationResult = Vector3.Cross(targetForward, attackPos - targetPos);
            if (crossMultiplicationResult.y >= -0.5f && crossMultiplicationResult.y <= 0.5f)
            {
                return true;
            }
        }
        return false;
    }
}
