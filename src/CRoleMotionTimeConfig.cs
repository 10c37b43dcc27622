/*
 * Loads role_motion_time.csv into CRoleMotionTimeUnitConfig objects keyed by nID, and exposes the
 * per-role timing, shake and effect values through small getters. LoaderSuccess parses the buffer
 * with CSVFileHelper and stores one unit per row via AppendData, replacing on a duplicate nID.
 * Every int getter returns 0 when the ID is unknown or, for indexed ones, when an index is out of
 * range. A missing entry therefore cannot be told apart from a configured 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRoleMotionTimeConfig : SingletonConfig<CRoleMotionTimeConfig>, IConfigLoader
{
    public string strFileName = "role_motion_time.csv";
    /// <summary>
    /// Holds one unit per role motion ID and is refilled only after the buffer opens successfully.
    /// </summary>
    Dictionary<int, CRoleMotionTimeUnitConfig> mapConfig = new Dictionary<int, CRoleMotionTimeUnitConfig>();

    #region Load
    public bool IsNeedConvertEncoding()
    {
        return true;
    }
    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper helper = new CSVFileHelper();

        // open
        bool bOpen = helper.open(buf);
        // When the buffer cannot be opened the method returns before Clear, so a failed reload
        // keeps the earlier timings in place.
        if (bOpen == false)
            return;

        mapConfig.Clear();

        // read data
        foreach (var item in helper.mapData)
        {
            // create unit
            CRoleMotionTimeUnitConfig unit = new CRoleMotionTimeUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    /// <summary>
    /// Overwrites rather than throws when a row repeats an nID.
    /// </summary>
    public void AppendData(CRoleMotionTimeUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
    }
    #endregion


    /// <summary>
    /// Returns the whole unit or null. The int getters below read single fields from the same map.
    /// </summary>
    public CRoleMotionTimeUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
            return mapConfig[nID];

        return null;
    }

    /// <summary>
    /// Maps attackIndex 1, 2 and 3 to nAttackHit1, nAttackHit2 and nAttackHit3. For example,
    /// attackIndex 2 returns nAttackHit2, and attackIndex 4 falls through to 0.
    /// </summary>
    public int GetAttackHitTime(int nID, int attackIndex)
    {
        // Besides the key lookup, the stored unit's nID must equal the requested ID before any
        // field is read.
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            if (attackIndex == 1)
            {
                return mapConfig[nID].nAttackHit1;
            }
            else if (attackIndex == 2)
            {
                return mapConfig[nID].nAttackHit2;
            }
            else if(attackIndex == 3)
            {
                return mapConfig[nID].nAttackHit3;
            }
        }
        // Zero is the fallback for an unknown ID or an attackIndex other than 1, 2 or 3.
        return 0;
    }

    /// <summary>
    /// Uses the same 1 to 3 selection as GetAttackHitTime, reading the nAttackCancel fields.
    /// </summary>
    public int GetAttackCancelTime(int nID, int attackIndex)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            if (attackIndex == 1)
            {
                return mapConfig[nID].nAttackCancel1;
            }
            else if (attackIndex == 2)
            {
                return mapConfig[nID].nAttackCancel2;
            }
            else if (attackIndex == 3)
            {
                return mapConfig[nID].nAttackCancel3;
            }
        }
        return 0;
    }

    /// <summary>
    /// Selects nAttackShake1 to nAttackShake3 by attackIndex; other indices give 0.
    /// </summary>
    public int GetAttackShake(int nID, int attackIndex)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            if (attackIndex == 1)
            {
                return mapConfig[nID].nAttackShake1;
            }
            else if (attackIndex == 2)
            {
                return mapConfig[nID].nAttackShake2;
            }
            else if (attackIndex == 3)
            {
                return mapConfig[nID].nAttackShake3;
            }
        }
        return 0;
    }

    /// <summary>
    /// Selects nAttackOver1 to nAttackOver3 by attackIndex; other indices give 0.
    /// </summary>
    public int GetAttackOverTime(int nID , int attackIndex)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            if (attackIndex == 1)
            {
                return mapConfig[nID].nAttackOver1;
            }
            else if (attackIndex == 2)
            {
                return mapConfig[nID].nAttackOver2;
            }
            else if (attackIndex == 3)
            {
                return mapConfig[nID].nAttackOver3;
            }
        }
        return 0;
    }

    /// <summary>
    /// A two-level selection: skillAttackIndex 1 to 3 chooses the group and index 1 to 5 the hit
    /// within it. The field read is nSkillAttackHit followed by both digits, so skillAttackIndex 3
    /// with index 2 returns nSkillAttackHit32.
    /// </summary>
    public int GetSkillAttackHitTime(int nID, int skillAttackIndex,int index)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            if (skillAttackIndex == 1)
            {
                // Inside a group the index chain mirrors the group chain: values 1 to 5 pick the
                // second digit of the field name.
                if (index == 1)
                {
                    return mapConfig[nID].nSkillAttackHit11;
                }
                else if (index == 2)
                {
                    return mapConfig[nID].nSkillAttackHit12;
                }
                else if (index == 3)
                {
                    return mapConfig[nID].nSkillAttackHit13;
                }
                else if (index == 4)
                {
                    return mapConfig[nID].nSkillAttackHit14;
                }
                else if (index == 5)
                {
                    return mapConfig[nID].nSkillAttackHit15;
                }
            }
            else if(skillAttackIndex == 2)
            {
                if (index == 1)
                {
                    return mapConfig[nID].nSkillAttackHit21;
                }
                else if (index == 2)
                {
                    return mapConfig[nID].nSkillAttackHit22;
                }
                else if (index == 3)
                {
                    return mapConfig[nID].nSkillAttackHit23;
                }
                else if (index == 4)
                {
                    return mapConfig[nID].nSkillAttackHit24;
                }
                else if (index == 5)
                {
                    return mapConfig[nID].nSkillAttackHit25;
                }
            }
            else if(skillAttackIndex == 3)
            {
                if (index == 1)
                {
                    return mapConfig[nID].nSkillAttackHit31;
                }
                else if (index == 2)
                {
                    return mapConfig[nID].nSkillAttackHit32;
                }
                else if (index == 3)
                {
                    return mapConfig[nID].nSkillAttackHit33;
                }
                else if (index == 4)
                {
                    return mapConfig[nID].nSkillAttackHit34;
                }
                else if (index == 5)
                {
                    return mapConfig[nID].nSkillAttackHit35;
                }
            }
        }
        // Reached for an unknown ID, a skillAttackIndex outside 1 to 3, or an index outside 1 to 5
        // within a valid group.
        return 0;
    }

    /// <summary>
    /// Uses the same 3 by 5 selection as GetSkillAttackHitTime, reading the nSkillAttackShake
    /// fields. For example, (1, 5) returns nSkillAttackShake15.
    /// </summary>
    public int GetSkillAttackShake(int nID, int skillAttackIndex, int index)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            if (skillAttackIndex == 1)
            {
                if (index == 1)
                {
                    return mapConfig[nID].nSkillAttackShake11;
                }
                else if (index == 2)
                {
                    return mapConfig[nID].nSkillAttackShake12;
                }
                else if (index == 3)
                {
                    return mapConfig[nID].nSkillAttackShake13;
                }
                else if (index == 4)
                {
                    return mapConfig[nID].nSkillAttackShake14;
                }
                else if (index == 5)
                {
                    return mapConfig[nID].nSkillAttackShake15;
                }
            }
            else if (skillAttackIndex == 2)
            {
                if (index == 1)
                {
                    return mapConfig[nID].nSkillAttackShake21;
                }
                else if (index == 2)
                {
                    return mapConfig[nID].nSkillAttackShake22;
                }
                else if (index == 3)
                {
                    return mapConfig[nID].nSkillAttackShake23;
                }
                else if (index == 4)
                {
                    return mapConfig[nID].nSkillAttackShake24;
                }
                else if (index == 5)
                {
                    return mapConfig[nID].nSkillAttackShake25;
                }
            }
            else if (skillAttackIndex == 3)
            {
                if (index == 1)
                {
                    return mapConfig[nID].nSkillAttackShake31;
                }
                else if (index == 2)
                {
                    return mapConfig[nID].nSkillAttackShake32;
                }
                else if (index == 3)
                {
                    return mapConfig[nID].nSkillAttackShake33;
                }
                else if (index == 4)
                {
                    return mapConfig[nID].nSkillAttackShake34;
                }
                else if (index == 5)
                {
                    return mapConfig[nID].nSkillAttackShake35;
                }
            }
        }
        return 0;
    }


    /// <summary>
    /// Only the skill group matters here: skillAttackIndex 1 to 3 selects nSkillAttackOver1 to
    /// nSkillAttackOver3.
    /// </summary>
    public int GetSkillAttackOverTime(int nID, int skillAttackIndex)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            if (skillAttackIndex == 1)
            {
                return mapConfig[nID].nSkillAttackOver1;
            }
            else if (skillAttackIndex == 2)
            {
                return mapConfig[nID].nSkillAttackOver2;
            }
            else if (skillAttackIndex == 3)
            {
                return mapConfig[nID].nSkillAttackOver3;
            }
        }
        return 0;
    }

    /// <summary>
    /// The single-field getters from here on take only the role ID and return the named field, or 0
    /// for an unknown ID.
    /// </summary>
    public int GetUnderAttackOverTime(int nID)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            return mapConfig[nID].nUnderAttack;
        }
        return 0;
    }
    /// <summary>
    /// The open-show values come through three getters: time, effect and shadow time. Only the
    /// shadow time is passed through Mathf.Abs.
    /// </summary>
    public int GetOpenShowTime(int nID)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            return mapConfig[nID].nOpenShow;
        }
        return 0;
    }
    public int GetOpenShowEffect(int nID)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            return mapConfig[nID].nOpenShowEffect;
        }
        return 0;
    }

    public int GetAttackInteralTime(int nID)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            return mapConfig[nID].nAttackInterval;
        }
        return 0;
    }

    public int GetComboTime(int nID)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            return mapConfig[nID].nCombo;
        }
        return 0;
    }

    public int GetMeaningTime(int nID)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            return mapConfig[nID].nMeaningTime;
        }
        return 0;
    }

    /// <summary>
    /// Free-motion time and effect are returned unchanged, including negative values, unlike the
    /// two shadow-time getters.
    /// </summary>
    public int GetFreeMotionTime(int nID)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            return mapConfig[nID].nFreeMotionTime;
        }
        return 0;
    }

    public int GetFreeMotionEffect(int nID)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            return mapConfig[nID].nFreeMotionEffect;
        }
        return 0;
    }


    /// <summary>
    /// The configured value is returned as its absolute value, so a stored -300 yields 300. Callers
    /// never receive a negative shadow time from here.
    /// </summary>
    public int GetJumpHideShadowTime(int nID)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            return  Mathf.Abs(mapConfig[nID].nJumpHideShadowTime);
        }
        return 0;
    }

    /// <summary>
    /// Also made non-negative with Mathf.Abs, so -150 becomes 150.
    /// </summary>
    public int GetOpenShowShadowTime(int nID)
    {
        if (mapConfig.ContainsKey(nID) && mapConfig[nID].nID == nID)
        {
            return Mathf.Abs( mapConfig[nID].nOpenShowShadowTime);
        }
        return 0;
    }

}
