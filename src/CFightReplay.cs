/*
 * Plays back stored yes/no outcomes for one fight role so that a replayed fight repeats the same
 * rolls. Init fetches one bool sequence per roll category from CData.fight by the role's server
 * ID. Each Get method hands out the next value of its own category and advances a private cursor
 * that wraps to the start after the last element. The seven list-and-cursor pairs are independent,
 * so only the order of calls within one category decides which value a caller gets. The lists
 * start empty, so calls made before Init yield false.
 */
using System.Collections.Generic;
using System;

public class CFightReplay
{
    /// <summary>
    /// Read cursors, one per list below. Each one points at the element its Get method will return
    /// next, and once a value has been read it stays between 0 and Count - 1.
    /// </summary>
    private int m_fightReplayAttackRandomIndex = 0;
    private int m_fightReplaySkillAttackRandomIndex = 0;
    private int m_fightReplayHitDodgeRandomIndex = 0;
    private int m_fightReplayStatusRandomIndex = 0;
    private int m_fightReplayAttendantHitStatusRandomIndex = 0;
    private int m_fightReplayAttendantUnderAttackStatusRandomIndex = 0;
    private int m_fightReplayAmbitSkillRandomIndex = 0;
    /// <summary>
    /// Outcome sequences per category. They are empty until Init replaces them.
    /// </summary>
    private List<bool> m_fightReplayAttackRandomList = new List<bool>();
    private List<bool> m_fightReplaySkillAttackRandomList = new List<bool>();
    private List<bool> m_fightReplayHitDodgeRandomList = new List<bool>();
    private List<bool> m_fightReplayStatusRandomList = new List<bool>();
    private List<bool> m_fightReplayAttendantHitStatusRandomList = new List<bool>();
    private List<bool> m_fightReplayAttendantUnderAttackStatusRandomList = new List<bool>();
    private List<bool> m_fightReplayAmbitSkillRamdomList = new List<bool>();

    /// <summary>
    /// Replaces all seven lists with the ones stored for roleServerID, each fetched by its
    /// EFightReplayRandomType value cast to int. The cursors are left as they are.
    /// </summary>
    public void Init(long roleServerID)
    {
        m_fightReplayAttackRandomList = CData.fight.GetFightRoleRandomList(roleServerID, (int)EFightReplayRandomType.FIGHT_REPLAY_RANDOM_ATTACK);
        m_fightReplaySkillAttackRandomList = CData.fight.GetFightRoleRandomList(roleServerID, (int)EFightReplayRandomType.FIGHT_REPLAY_RANDOM_SKILLATTACK);
        m_fightReplayHitDodgeRandomList = CData.fight.GetFightRoleRandomList(roleServerID, (int)EFightReplayRandomType.FIGHT_REPLAY_RANDOM_HIT_DODGE);
        m_fightReplayStatusRandomList = CData.fight.GetFightRoleRandomList(roleServerID, (int)EFightReplayRandomType.FIGHT_REPLAY_RANDOM_STATUS);
        m_fightReplayAttendantHitStatusRandomList = CData.fight.GetFightRoleRandomList(roleServerID, (int)EFightReplayRandomType.FIGHT_REPLAY_RANDOM_ATTENDANT_HIT_STATUS);
        m_fightReplayAttendantUnderAttackStatusRandomList = CData.fight.GetFightRoleRandomList(roleServerID, (int)EFightReplayRandomType.FIGHT_REPLAY_RANDOM_ATTENDANT_UNDERATTACK_STATUS);
        m_fightReplayAmbitSkillRamdomList = CData.fight.GetFightRoleRandomList(roleServerID, (int)EFightReplayRandomType.FIGHT_REPLAY_RANDOM_AMIBT_SKILL);
    }

    /// <summary>
    /// Returns the next attack outcome and advances the cursor. With the list [true, false, true],
    /// successive calls give true, false, true, then true again as the cursor wraps from 3 back to
    /// 0. An empty list gives false and the cursor does not move.
    /// </summary>
    public bool GetFightReplayAttackRandom()
    {
        if (m_fightReplayAttackRandomList.Count > 0)
        {
            bool isHit = m_fightReplayAttackRandomList[m_fightReplayAttackRandomIndex++];
            // The wrap happens after the read rather than before it, so the last element is still
            // returned once before the cursor restarts at 0.
            if (m_fightReplayAttackRandomIndex >= m_fightReplayAttackRandomList.Count)
            {
                m_fightReplayAttackRandomIndex = 0;
            }
            if (isHit == true)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Same read, advance and wrap scheme as GetFightReplayAttackRandom, applied to the skill
    /// attack sequence.
    /// </summary>
    public bool GetFightReplaySkillAttackRandom()
    {
        if (m_fightReplaySkillAttackRandomList.Count > 0)
        {
            bool isHit = m_fightReplaySkillAttackRandomList[m_fightReplaySkillAttackRandomIndex++];
            if (m_fightReplaySkillAttackRandomIndex >= m_fightReplaySkillAttackRandomList.Count)
            {
                m_fightReplaySkillAttackRandomIndex = 0;
            }
            if (isHit == true)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Same cursor scheme over the hit/dodge sequence. An empty list gives false.
    /// </summary>
    public bool GetFightReplayHitDodgeRandom()
    {
        if (m_fightReplayHitDodgeRandomList.Count > 0)
        {
            bool isHitDodge = m_fightReplayHitDodgeRandomList[m_fightReplayHitDodgeRandomIndex++];
            if (m_fightReplayHitDodgeRandomIndex >= m_fightReplayHitDodgeRandomList.Count)
            {
                m_fightReplayHitDodgeRandomIndex = 0;
            }
            if (isHitDodge == true)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Same cursor scheme over the status sequence. An empty list gives false.
    /// </summary>
    public bool GetFightReplayStatusRandom()
    {
        if (m_fightReplayStatusRandomList.Count > 0)
        {
            bool isStatus = m_fightReplayStatusRandomList[m_fightReplayStatusRandomIndex++];
            if (m_fightReplayStatusRandomIndex >= m_fightReplayStatusRandomList.Count)
            {
                m_fightReplayStatusRandomIndex = 0;
            }
            if (isStatus == true)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Same cursor scheme over the attendant hit status sequence.
    /// </summary>
    public bool GetFightReplayAttendantHitStatusRandom()
    {
        if (m_fightReplayAttendantHitStatusRandomList.Count > 0)
        {
            bool isHit = m_fightReplayAttendantHitStatusRandomList[m_fightReplayAttendantHitStatusRandomIndex++];
            if (m_fightReplayAttendantHitStatusRandomIndex >= m_fightReplayAttendantHitStatusRandomList.Count)
            {
                m_fightReplayAttendantHitStatusRandomIndex = 0;
            }
            if (isHit == true)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Same cursor scheme over the attendant under-attack status sequence.
    /// </summary>
    public bool GetFightReplayAttendantUnderAttackStatusRandom()
    {
        if (m_fightReplayAttendantUnderAttackStatusRandomList.Count > 0)
        {
            bool isUnderAttack = m_fightReplayAttendantUnderAttackStatusRandomList[m_fightReplayAttendantUnderAttackStatusRandomIndex++];
            if (m_fightReplayAttendantUnderAttackStatusRandomIndex >= m_fightReplayAttendantUnderAttackStatusRandomList.Count)
            {
                m_fightReplayAttendantUnderAttackStatusRandomIndex = 0;
            }
            if (isUnderAttack == true)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Same cursor scheme over the list filled from FIGHT_REPLAY_RANDOM_AMIBT_SKILL in Init.
    /// </summary>
    public bool GetFightReplayAmbitSkillRandom()
    {
        if (m_fightReplayAmbitSkillRamdomList.Count > 0)
        {
            bool isHit = m_fightReplayAmbitSkillRamdomList[m_fightReplayAmbitSkillRandomIndex++];
            if(m_fightReplayAmbitSkillRandomIndex >= m_fightReplayAmbitSkillRamdomList.Count)
            {
                m_fightReplayAmbitSkillRandomIndex = 0;
            }
            if (isHit == true)
            {
                return true;
            } 
            return false;

        }
        return false;
    }
}
