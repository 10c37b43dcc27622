/*
 * Loads one role's attack data from several config tables in Init and serves it through getters
 * keyed by attack or skill index. Init reads the role's effect, motion-time and sound IDs plus a
 * status-effect ID, and multiplies many integer table values by 0.001f into floats. It stores them
 * in fixed slots for three normal attacks and three skills. Normal-attack getters compare the
 * index with CFightRole.ATTACK_ONE, ATTACK_TWO and ATTACK_THREE, while skill getters compare with
 * the literals 1 to 3; any other index gets 0, an empty string or an empty list. Init must run
 * before any getter, since until then every value is 0 and every skill list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

//角色攻击时间类
public class CFightRoleAttack
{
    /// <summary>
    /// Owning role, read only inside Init for its roleAttackEffectID, roleMotionTimeID and
    /// roleAttackSoundID; no getter exposes it.
    /// </summary>
    private CFightRole m_role;

    /// <summary>
    /// Hit, cancel and over times for normal attack 1, with slots 2 and 3 below following the same
    /// pattern. Each is the motion-time table value times 0.001f, so it stays 0 when Init has not
    /// run.
    /// </summary>
    private float m_attackHitTime1;
    private float m_attackCancelTime1;
    private float m_attackOverTime1;

    private float m_attackHitTime2;
    private float m_attackCancelTime2;
    private float m_attackOverTime2;

    private float m_attackHitTime3;
    private float m_attackCancelTime3;
    private float m_attackOverTime3;

    /// <summary>
    /// Shake values for the three normal attacks, copied from the motion-time table as integers
    /// with no scaling.
    /// </summary>
    private int m_attackShake1;
    private int m_attackShake2;
    private int m_attackShake3;

    /// <summary>
    /// One hit-time list per skill index. Init fills lists 1 to 3 with five entries each, in hit
    /// order 1 to 5, so entry i-1 belongs to hit i.
    /// </summary>
    private List<float> m_skillAttackHitTime1 = new List<float>();
    private List<float> m_skillAttackHitTime2 = new List<float>();
    private List<float> m_skillAttackHitTime3 = new List<float>();
    private List<float> m_skillAttackHitTime4 = new List<float>();
    /// <summary>
    /// Shake values per skill hit, laid out like the hit-time lists and read through
    /// GetSkillAttackShake with a 1-based hit counter.
    /// </summary>
    private List<int> m_skillAttackShake1 = new List<int>();
    private List<int> m_skillAttackShake2 = new List<int>();
    private List<int> m_skillAttackShake3 = new List<int>();
    private List<int> m_skillAttackShake4 = new List<int>();
    /// <summary>
    /// End times of skills 1 to 3, scaled by 0.001f in Init like the other timings.
    /// </summary>
    private float m_skillAttackOverTime1;
    private float m_skillAttackOverTime2;
    private float m_skillAttackOverTime3;
    private float m_skillAttackOverTime4;

    /// <summary>
    /// Role-wide timings not tied to an attack index: this one and the opening show, interval,
    /// combo and meaning times below, all scaled by 0.001f in Init.
    /// </summary>
    private float m_underAttackOverTime;

    private float m_openShowTime;
    private float m_attackIntervalTime;
    private float m_comboTime;
    private float m_meaningTime;

    /// <summary>
    /// Effect IDs per attack slot from the attack-effect table. A getter returning 0 may mean
    /// either an empty slot or an unknown index.
    /// </summary>
    private int m_castEffect1;
    private int m_castEffect2;
    private int m_castEffect3;

    private int m_trajectoryEffect1;
    private int m_trajectoryEffect2;
    private int m_trajectoryEffect3;

    private int m_hitEffect1;
    private int m_hitEffect2;
    private int m_hitEffect3;

    private int m_endEffect1;
    private int m_endEffect2;
    private int m_endEffect3;

    /// <summary>
    /// Per-slot integers from the attack-function table, returned unchanged by GetAttackHitMove,
    /// GetAttackHitTypeEffect, GetAttackHitPower and GetAttackHitTargetAmount.
    /// </summary>
    private int m_move1;
    private int m_move2;
    private int m_move3;

    private int m_hitTypeEffect1;
    private int m_hitTypeEffect2;
    private int m_hitTypeEffect3;

    private int m_hitPower1;
    private int m_hitPower2;
    private int m_hitPower3;

    private int m_hitTargetAmount1;
    private int m_hitTargetAmount2;
    private int m_hitTargetAmount3;

    /// <summary>
    /// Copied from the table's integer field into a float without the 0.001f scaling used for
    /// trajectory height and speed, so a table value of 300 stays 300f.
    /// </summary>
    private float m_hitAreaWidth1;
    private float m_hitAreaWidth2;
    private float m_hitAreaWidth3;

    /// <summary>
    /// Trajectory height and speed, scaled by 0.001f: a table value of 1500 becomes 1.5f.
    /// </summary>
    private float m_trajectoryHigh1;
    private float m_trajectoryHigh2;
    private float m_trajectoryHigh3;

    private float m_trajectorySpeed1;
    private float m_trajectorySpeed2;
    private float m_trajectorySpeed3;

    /// <summary>
    /// Status IDs per attack slot. These stay 0 unless Init receives a positive attackStatusEffect
    /// whose config row exists.
    /// </summary>
    private int m_attackStatus1;
    private int m_attackStatus2;
    private int m_attackStatus3;

    /// <summary>
    /// Sound IDs kept as ints and turned into strings only when a sound getter is called.
    /// </summary>
    private int m_castSound1;
    private int m_castSound2;
    private int m_castSound3;

    private int m_trajectorySound1;
    private int m_trajectorySound2;
    private int m_trajectorySound3;

    private int m_hitSound1;
    private int m_hitSound2;
    private int m_hitSound3;
    /// <summary>
    /// Volume from the sound table, one value shared by all three attacks.
    /// </summary>
    private int m_soundVolume;

    public CFightRoleAttack()
    {

    }

    /// <summary>
    /// Fills every field from config tables keyed by the role's IDs. Each table is read
    /// independently: a missing effect, function, status or sound row leaves that group at its
    /// current values, while the motion-time fields are always assigned. m_role is dereferenced for
    /// every lookup, so a null fightRole throws at the first one.
    /// </summary>
    public void Init(CFightRole fightRole, int attackStatusEffect)
    {
        m_role = fightRole;
        CRoleAttackEffectUnitConfig roleAttackEffectUnitConfig = CConfig.RoleAttackEffect.GetData(m_role.roleAttackEffectID);
        if (roleAttackEffectUnitConfig != null)
        {
            m_castEffect1 = roleAttackEffectUnitConfig.nCast1;
            m_castEffect2 = roleAttackEffectUnitConfig.nCast2;
            m_castEffect3 = roleAttackEffectUnitConfig.nCast3;

            m_trajectoryEffect1 = roleAttackEffectUnitConfig.nTrajectory1;
            m_trajectoryEffect2 = roleAttackEffectUnitConfig.nTrajectory2;
            m_trajectoryEffect3 = roleAttackEffectUnitConfig.nTrajectory3;

            m_hitEffect1 = roleAttackEffectUnitConfig.nHit1;
            m_hitEffect2 = roleAttackEffectUnitConfig.nHit2;
            m_hitEffect3 = roleAttackEffectUnitConfig.nHit3;

            m_endEffect1 = roleAttackEffectUnitConfig.nEnd1;
            m_endEffect2 = roleAttackEffectUnitConfig.nEnd2;
            m_endEffect3 = roleAttackEffectUnitConfig.nEnd3;

            m_trajectoryHigh1 = roleAttackEffectUnitConfig.nTrajectoryHigh1*0.001f;
            m_trajectoryHigh2 = roleAttackEffectUnitConfig.nTrajectoryHigh2*0.001f;
            m_trajectoryHigh3 = roleAttackEffectUnitConfig.nTrajectoryHigh3 * 0.001f;

            m_trajectorySpeed1 = roleAttackEffectUnitConfig.nTrajectorySpeed1 * 0.001f;
            m_trajectorySpeed2 = roleAttackEffectUnitConfig.nTrajectorySpeed2 * 0.001f;
            m_trajectorySpeed3 = roleAttackEffectUnitConfig.nTrajectorySpeed3 * 0.001f;
        }
        // Looked up with roleAttackEffectID, the same key as the effect table above. A null result
        // leaves move, hit type, power, target amount and area width unchanged.
        CRoleAttackFunUnitConfig roleAttckFunUnitConfig = CConfig.RoleAttackFun.GetData(m_role.roleAttackEffectID);
        if (roleAttckFunUnitConfig != null)
        {
            m_hitTargetAmount1 = roleAttckFunUnitConfig.nHitTargetAmount1;
            m_hitTargetAmount2 = roleAttckFunUnitConfig.nHitTargetAmount2;
            m_hitTargetAmount3 = roleAttckFunUnitConfig.nHitTargetAmount3;

            m_hitAreaWidth1 = roleAttckFunUnitConfig.nHitAreaWidth1;
            m_hitAreaWidth2 = roleAttckFunUnitConfig.nHitAreaWidth2;
            m_hitAreaWidth3 = roleAttckFunUnitConfig.nHitAreaWidth3;

            m_move1 = roleAttckFunUnitConfig.nMove1;
            m_move2 = roleAttckFunUnitConfig.nMove2;
            m_move3 = roleAttckFunUnitConfig.nMove3;

            m_hitTypeEffect1 = roleAttckFunUnitConfig.nHitTypeEffect1;
            m_hitTypeEffect2 = roleAttckFunUnitConfig.nHitTypeEffect2;
            m_hitTypeEffect3 = roleAttckFunUnitConfig.nHitTypeEffect3;

            m_hitPower1 = roleAttckFunUnitConfig.nHitPower1;
            m_hitPower2 = roleAttckFunUnitConfig.nHitPower2;
            m_hitPower3 = roleAttckFunUnitConfig.nHitPower3;
        }

        // These calls pass literal attack numbers 1 to 3, while the getters below match against
        // CFightRole.ATTACK_ONE/TWO/THREE. The two numberings must correspond for a getter to
        // return the slot filled here. Example: a hit time of 350 is stored as 0.35f.
        m_attackHitTime1 = CConfig.RoleMotionTime.GetAttackHitTime(m_role.roleMotionTimeID,1) * 0.001f;
        m_attackCancelTime1 = CConfig.RoleMotionTime.GetAttackCancelTime(m_role.roleMotionTimeID, 1) * 0.001f;
        m_attackOverTime1 = CConfig.RoleMotionTime.GetAttackOverTime(m_role.roleMotionTimeID, 1) * 0.001f;

        m_attackHitTime2 = CConfig.RoleMotionTime.GetAttackHitTime(m_role.roleMotionTimeID, 2) * 0.001f;
        m_attackCancelTime2 = CConfig.RoleMotionTime.GetAttackCancelTime(m_role.roleMotionTimeID, 2) * 0.001f;
        m_attackOverTime2 = CConfig.RoleMotionTime.GetAttackOverTime(m_role.roleMotionTimeID, 2) * 0.001f;

        m_attackHitTime3 = CConfig.RoleMotionTime.GetAttackHitTime(m_role.roleMotionTimeID, 3) * 0.001f;
        m_attackCancelTime3 = CConfig.RoleMotionTime.GetAttackCancelTime(m_role.roleMotionTimeID, 3) * 0.001f;
        m_attackOverTime3 = CConfig.RoleMotionTime.GetAttackOverTime(m_role.roleMotionTimeID, 3) * 0.001f;

        m_attackShake1 = CConfig.RoleMotionTime.GetAttackShake(m_role.roleMotionTimeID, 1);
        m_attackShake2 = CConfig.RoleMotionTime.GetAttackShake(m_role.roleMotionTimeID, 2);
        m_attackShake3 = CConfig.RoleMotionTime.GetAttackShake(m_role.roleMotionTimeID, 3);

        // Each skill list gets exactly five entries here, for hits 1 to 5. The lists are appended
        // to rather than cleared, so a second Init call would leave ten entries with the old ones
        // first.
        m_skillAttackHitTime1.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 1, 1) * 0.001f);
        m_skillAttackHitTime1.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 1, 2) * 0.001f);
        m_skillAttackHitTime1.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 1, 3) * 0.001f);
        m_skillAttackHitTime1.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 1, 4) * 0.001f);
        m_skillAttackHitTime1.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 1, 5) * 0.001f);

        m_skillAttackHitTime2.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 2, 1) * 0.001f);
        m_skillAttackHitTime2.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 2, 2) * 0.001f);
        m_skillAttackHitTime2.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 2, 3) * 0.001f);
        m_skillAttackHitTime2.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 2, 4) * 0.001f);
        m_skillAttackHitTime2.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 2, 5) * 0.001f);

        m_skillAttackHitTime3.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 3, 1) * 0.001f);
        m_skillAttackHitTime3.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 3, 2) * 0.001f);
        m_skillAttackHitTime3.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 3, 3) * 0.001f);
        m_skillAttackHitTime3.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 3, 4) * 0.001f);
        m_skillAttackHitTime3.Add(CConfig.RoleMotionTime.GetSkillAttackHitTime(m_role.roleMotionTimeID, 3, 5) * 0.001f);

        // Shake lists mirror the hit-time lists with five entries per skill. GetSkillAttackShake's
        // bounds check uses the Count these calls produce.
        m_skillAttackShake1.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 1, 1));
        m_skillAttackShake1.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 1, 2));
        m_skillAttackShake1.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 1, 3));
        m_skillAttackShake1.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 1, 4));
        m_skillAttackShake1.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 1, 5));

        m_skillAttackShake2.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 2, 1));
        m_skillAttackShake2.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 2, 2));
        m_skillAttackShake2.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 2, 3));
        m_skillAttackShake2.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 2, 4));
        m_skillAttackShake2.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 2, 5));

        m_skillAttackShake3.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 3, 1));
        m_skillAttackShake3.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 3, 2));
        m_skillAttackShake3.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 3, 3));
        m_skillAttackShake3.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 3, 4));
        m_skillAttackShake3.Add(CConfig.RoleMotionTime.GetSkillAttackShake(m_role.roleMotionTimeID, 3, 5));

        m_skillAttackOverTime1 = CConfig.RoleMotionTime.GetSkillAttackOverTime(m_role.roleMotionTimeID, 1) * 0.001f;
        m_skillAttackOverTime2 = CConfig.RoleMotionTime.GetSkillAttackOverTime(m_role.roleMotionTimeID, 2) * 0.001f;
        m_skillAttackOverTime3 = CConfig.RoleMotionTime.GetSkillAttackOverTime(m_role.roleMotionTimeID, 3) * 0.001f;

        m_underAttackOverTime = CConfig.RoleMotionTime.GetUnderAttackOverTime(m_role.roleMotionTimeID) * 0.001f;

        m_openShowTime = CConfig.RoleMotionTime.GetOpenShowTime(m_role.roleMotionTimeID) * 0.001f;

        m_attackIntervalTime = CConfig.RoleMotionTime.GetAttackInteralTime(m_role.roleMotionTimeID) * 0.001f;
        m_comboTime = CConfig.RoleMotionTime.GetComboTime(m_role.roleMotionTimeID) * 0.001f;
        m_meaningTime = CConfig.RoleMotionTime.GetMeaningTime(m_role.roleMotionTimeID) * 0.001f;

        // A non-positive attackStatusEffect skips the status table entirely, so all three status
        // slots keep their values (0 on a fresh instance).
        if (attackStatusEffect > 0)
        {
            CThreeAttackEffectUnitConfig roleThreeAttackEffectUnitConfig = CConfig.ThreeAttackEffect.GetData(attackStatusEffect);
            if (roleThreeAttackEffectUnitConfig != null)
            {
                m_attackStatus1 = roleThreeAttackEffectUnitConfig.nEffect1;
                m_attackStatus2 = roleThreeAttackEffectUnitConfig.nEffect2;
                m_attackStatus3 = roleThreeAttackEffectUnitConfig.nEffect3;
            }
        }

        // Sounds use a separate key, roleAttackSoundID. A missing row leaves every sound ID and
        // the volume at their current values.
        CRoleAttackSoundUnitConfig roleAttackSoundUnitConfig = CConfig.RoleAttackSound.GetData(m_role.roleAttackSoundID);
        if (roleAttackSoundUnitConfig != null)
        {
            m_castSound1 = roleAttackSoundUnitConfig.nAttackCast1;
            m_castSound2 = roleAttackSoundUnitConfig.nAttackCast2;
            m_castSound3 = roleAttackSoundUnitConfig.nAttackCast3;

            m_trajectorySound1 = roleAttackSoundUnitConfig.nAttackTrajectory1;
            m_trajectorySound2 = roleAttackSoundUnitConfig.nAttackTrajectory2;
            m_trajectorySound3 = roleAttackSoundUnitConfig.nAttackTrajectory3;

            m_hitSound1 = roleAttackSoundUnitConfig.nAttackHit1;
            m_hitSound2 = roleAttackSoundUnitConfig.nAttackHit2;
            m_hitSound3 = roleAttackSoundUnitConfig.nAttackHit3;

            m_soundVolume = roleAttackSoundUnitConfig.nVolume;
        }
    }

    /// <summary>
    /// Maps an attack index to its slot by comparing it with the CFightRole attack constants in
    /// order. Any other value returns 0. The indexed getters that follow use the same mapping and
    /// fallback.
    /// </summary>
    public int GetAttackCastEffectID(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_castEffect1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_castEffect2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_castEffect3;
        }
        return 0;
    }

    /// <summary>
    /// Returns 0 both for an unknown index and for a slot whose table value was 0.
    /// </summary>
    public int GetAttackTrajectoryEffectID(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_trajectoryEffect1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_trajectoryEffect2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_trajectoryEffect3;
        }
        return 0;
    }

    public int GetAttackHitEffectID(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_hitEffect1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_hitEffect2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_hitEffect3;
        }
        return 0;
    }

    /// <summary>
    /// Returns the end effect loaded from the table's nEnd fields for the matching slot.
    /// </summary>
    public int GetAttackTrajectoryEndEffectID(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_endEffect1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_endEffect2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_endEffect3;
        }
        return 0;
    }

    public int GetAttackHitMove(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_move1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_move2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_move3;
        }
        return 0;
    }

    public int GetAttackHitTypeEffect(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_hitTypeEffect1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_hitTypeEffect2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_hitTypeEffect3;
        }
        return 0;
    }

    /// <summary>
    /// Raw power value from the function table; an index outside the three constants gives 0.
    /// </summary>
    public int GetAttackHitPower(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_hitPower1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_hitPower2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_hitPower3;
        }
        return 0;
    }

    public int GetAttackHitTargetAmount(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_hitTargetAmount1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_hitTargetAmount2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_hitTargetAmount3;
        }
        return 0;
    }

    /// <summary>
    /// Returns the unscaled width; an unknown index gives 0 widened to 0f.
    /// </summary>
    public float GetAttackHitAreaWidth(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_hitAreaWidth1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_hitAreaWidth2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_hitAreaWidth3;
        }
        return 0;
    }

    /// <summary>
    /// Returns the already-scaled height, so callers must not scale it again.
    /// </summary>
    public float GetTrajectoryHigh(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_trajectoryHigh1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_trajectoryHigh2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_trajectoryHigh3;
        }
        return 0;
    }

    public float GetTrajectorySpeed(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_trajectorySpeed1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_trajectorySpeed2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_trajectorySpeed3;
        }
        return 0;
    }

    /// <summary>
    /// Returns the scaled hit time for the slot. Example: a table value of 350 for the second
    /// attack returns 0.35f. An unknown index returns 0f.
    /// </summary>
    public float GetAttackHitTime(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_attackHitTime1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_attackHitTime2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_attackHitTime3;
        }
        return 0;
    }
    
    /// <summary>
    /// Cancel time for the slot, scaled the same way as the hit time.
    /// </summary>
    public float GetAttackCancelTime(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_attackCancelTime1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_attackCancelTime2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_attackCancelTime3;
        }
        return 0;
    }

    /// <summary>
    /// Shake is returned as the raw integer, and 0 doubles as the unknown-index result.
    /// </summary>
    public int GetAttackShake(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_attackShake1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_attackShake2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_attackShake3;
        }
        return 0;
    }

    /// <summary>
    /// Over time for the slot, scaled by 0.001f like the hit and cancel times.
    /// </summary>
    public float GetAttackOverTime(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_attackOverTime1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_attackOverTime2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_attackOverTime3;
        }
        return 0;
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so a caller that adds or removes entries changes
    /// what later calls see. Skill indices are the literals 1 to 3, and any other value gets a new
    /// empty list on every call.
    /// </summary>
    public List<float> GetSkillAttackHitTime(int skillAttackIndex)
    {
        if (skillAttackIndex == 1)
        {
            return m_skillAttackHitTime1;
        }
        else if (skillAttackIndex == 2)
        {
            return m_skillAttackHitTime2;
        }
        else if (skillAttackIndex == 3)
        {
            return m_skillAttackHitTime3;
        }
        return new List<float>();
    }

    /// <summary>
    /// Reads the shake for hit skillAttackTimes of skill skillAttackIndex, counted from 1. Example:
    /// skill 2, hit 3 returns m_skillAttackShake2[2]. A hit number of 0, a negative one or one
    /// above the list Count (5 after one Init) returns 0, as does any skill index other than 1 to
    /// 3.
    /// </summary>
    public int GetSkillAttackShake(int skillAttackIndex, int skillAttackTimes)
    {
        if (skillAttackIndex == 1)
        {
            if (skillAttackTimes > 0 && skillAttackTimes <= m_skillAttackShake1.Count)
            {
                return m_skillAttackShake1[skillAttackTimes - 1];
            }
        }
        else if (skillAttackIndex == 2)
        {
            if (skillAttackTimes > 0 && skillAttackTimes <= m_skillAttackShake2.Count)
            {
                return m_skillAttackShake2[skillAttackTimes - 1];
            }
        }
        else if (skillAttackIndex == 3)
        {
            if (skillAttackTimes > 0 && skillAttackTimes <= m_skillAttackShake3.Count)
            {
                return m_skillAttackShake3[skillAttackTimes - 1];
            }
        }
        return 0;
    }

    /// <summary>
    /// Same 1 to 3 literal mapping as the other skill getters; other indices return 0f.
    /// </summary>
    public float GetSkillAttackOverTime(int skillAttackIndex)
    {
        if (skillAttackIndex == 1)
        {
            return m_skillAttackOverTime1;
        }
        else if (skillAttackIndex == 2)
        {
            return m_skillAttackOverTime2;
        }
        else if (skillAttackIndex == 3)
        {
            return m_skillAttackOverTime3;
        }
        return 0;
    }

    /// <summary>
    /// Plain accessors for the role-wide timings loaded in Init. Each returns 0 until Init runs.
    /// </summary>
    public float GetUnderAttackOverTime()
    {
        return m_underAttackOverTime;
    }

    public float GetOpenShowTime()
    {
        return m_openShowTime;
    }

    public float GetMeaningTime()
    {
        return m_meaningTime;
    }

    public float GetAttackIntervalTime()
    {
        return m_attackIntervalTime;
    }

    public float GetComboTime()
    {
        return m_comboTime;
    }

    /// <summary>
    /// Status for the slot. It is 0 when Init got no positive attackStatusEffect or the status row
    /// was missing.
    /// </summary>
    public int GetAttackStatusEffect(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_attackStatus1;
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_attackStatus2;
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_attackStatus3;
        }
        return 0;
    }

    /// <summary>
    /// Converts the stored ID with int.ToString, so an unset slot yields "0" while an unknown
    /// attack index yields string.Empty. Example: a cast sound ID of 1203 returns "1203".
    /// </summary>
    public string GetAttackCastSound(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_castSound1.ToString();
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_castSound2.ToString();
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_castSound3.ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// Same conversion and fallbacks as GetAttackCastSound, applied to the trajectory sound IDs.
    /// </summary>
    public string GetAttacTrajectorySound(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_trajectorySound1.ToString();
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_trajectorySound2.ToString();
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_trajectorySound3.ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// Same conversion and fallbacks as GetAttackCastSound, applied to the hit sound IDs.
    /// </summary>
    public string GetAttackHitSound(int attackIndex)
    {
        if (attackIndex == CFightRole.ATTACK_ONE)
        {
            return m_hitSound1.ToString();
        }
        else if (attackIndex == CFightRole.ATTACK_TWO)
        {
            return m_hitSound2.ToString();
        }
        else if (attackIndex == CFightRole.ATTACK_THREE)
        {
            return m_hitSound3.ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// Volume is returned as the raw table integer with no scaling.
    /// </summary>
    public int GetAttackVolume()
    {
        return m_soundVolume;
    }

	// Hit counter value of a skill's first hit (CFightRole counts the hits from 1).
	public const int FIRST_HIT_TIME = 1;
}
