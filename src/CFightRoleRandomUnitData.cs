/*
 * Turns a '|'-separated text of seven digit strings into seven boolean lists for one role. SetInfo
 * splits the text and appends one flag per character, with a non-zero digit becoming true. The
 * segment order matches the seven roll strings that CFightSubmitUnitData.GetInfo joins with '|'.
 */
using System;
using System.Collections.Generic;

public class CFightRoleRandomUnitData 
{
    public long roleID;
    /// <summary>
    /// Each list gets one flag per character of its segment, in text order.
    /// </summary>
    public List<bool> attackList = new List<bool>();
    public List<bool> skillAttackList = new List<bool>();
    public List<bool> hitDodgeList = new List<bool>();
    public List<bool> statusList = new List<bool>();
    public List<bool> attendantHitStatusList = new List<bool>();
    public List<bool> attendantUnderAttackStatusList = new List<bool>();
    public List<bool> ambitSkillList = new List<bool>();

    /// <summary>
    /// Needs at least seven segments because arr[6] is read; fewer throw IndexOutOfRangeException,
    /// and a null info throws before splitting. Lists are appended to, not cleared, so a second
    /// call adds to the flags of the first.
    /// </summary>
    public void SetInfo(string info)
    {
        string[] arr = info.Split('|');
        string all = arr[0];
        string skillAttack = arr[1];
        string hitDodge = arr[2];
        string status = arr[3];
        string attendantHitStatus = arr[4];
        string attendantUnderAttackStatus = arr[5];
        string ambitSkill = arr[6];

        while (all.Length > 0)
        {
            // Each character is parsed alone, so a non-digit throws FormatException. For example,
            // the segment "101" adds true, false, true.
            int ret = Convert.ToInt32(all.Substring(0, 1));
            if (ret != 0)
            {
                attackList.Add(true);
            }
            else
            {
                attackList.Add(false);
            }

            // Removing the first character drives the loop, and an empty segment adds nothing.
            all = all.Remove(0, 1);
        }

        // The loops below repeat this per-character parse, each for its own segment and list.
        while (skillAttack.Length > 0)
        {
            int ret = Convert.ToInt32(skillAttack.Substring(0, 1));
            if (ret != 0)
            {
                skillAttackList.Add(true);
            }
            else
            {
                skillAttackList.Add(false);
            }

            skillAttack = skillAttack.Remove(0, 1);
        }

        while (hitDodge.Length > 0)
        {
            int ret = Convert.ToInt32(hitDodge.Substring(0, 1));
            if (ret != 0)
            {
                hitDodgeList.Add(true);
            }
            else
            {
                hitDodgeList.Add(false);
            }
            hitDodge = hitDodge.Remove(0, 1);
        }

        while (status.Length > 0)
        {
            int ret = Convert.ToInt32(status.Substring(0, 1));
            if (ret != 0)
            {
                statusList.Add(true);
            }
            else
            {
                statusList.Add(false);
            }
            status = status.Remove(0, 1);
        }

        while (attendantHitStatus.Length > 0)
        {
            int ret = Convert.ToInt32(attendantHitStatus.Substring(0, 1));
            if (ret != 0)
            {
                attendantHitStatusList.Add(true);
            }
            else
            {
                attendantHitStatusList.Add(false);
            }
            attendantHitStatus = attendantHitStatus.Remove(0, 1);
        }

        while (attendantUnderAttackStatus.Length > 0)
        {
            int ret = Convert.ToInt32(attendantUnderAttackStatus.Substring(0, 1));
            if (ret != 0)
            {
                attendantUnderAttackStatusList.Add(true);
            }
            else
            {
                attendantUnderAttackStatusList.Add(false);
            }
            attendantUnderAttackStatus = attendantUnderAttackStatus.Remove(0, 1);
        }

        while (ambitSkill.Length > 0)
        {
            int ret = Convert.ToInt32(ambitSkill.Substring(0, 1));
            if (ret != 0)
            {
                ambitSkillList.Add(true);
            }
            else
            {
                ambitSkillList.Add(false);
            }

            ambitSkill = ambitSkill.Remove(0, 1);
        }
    }
}
