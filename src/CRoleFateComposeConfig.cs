/*
 * Loads dict_generals_fate_compose.csv into a two-level map: the outer key is a unit's nType, the
 * inner key its nID. LoaderSuccess parses the buffer with CSVFileHelper and files each row through
 * AppendRoleFateData. The typed getters look up one inner map directly. GetComoseByID(int) and
 * GetFateByID search every type. GetFateByRoleType and GetFateIDByRoleAndSoul scan rows by their
 * compose fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRoleFateComposeConfig : SingletonConfig<CRoleFateComposeConfig>, IConfigLoader
{
    public string strFileName = "dict_generals_fate_compose.csv";

    /// <summary>
    /// The outer key is nType, compared against EHERO_COMPOSE_TYPE values, and the inner key is
    /// nID. The same nID may appear under different types.
    /// </summary>
    Dictionary<int, Dictionary<int, CRoleFateComposeUnitConfig>> mapConfig = new Dictionary<int, Dictionary<int, CRoleFateComposeUnitConfig>>();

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
        if (bOpen == false)
            return;

        mapConfig.Clear();

        // read data
        foreach (var item in helper.mapData)
        {
            CRoleFateComposeUnitConfig unit = new CRoleFateComposeUnitConfig();
            unit.Init(item.Value);
            AppendRoleFateData(unit);
        }
    }

    void AppendRoleFateData(CRoleFateComposeUnitConfig unit)
    {
        if (unit == null)
            return;

        // Within one type a repeated nID replaces the earlier unit. A type seen for the first time
        // gets a new inner dictionary holding this unit.
        if (mapConfig.ContainsKey(unit.nType))
        {
            Dictionary<int, CRoleFateComposeUnitConfig> mapFateConfig = mapConfig[unit.nType];
            if (mapFateConfig.ContainsKey(unit.nID))
            {
                mapFateConfig[unit.nID] = unit;
            }
            else
            {
                mapFateConfig.Add(unit.nID, unit);
            }
        }
        else
        {
            Dictionary<int, CRoleFateComposeUnitConfig> mapFateConfig =  new Dictionary<int, CRoleFateComposeUnitConfig>();
            if (mapFateConfig.ContainsKey(unit.nID))
            {
                mapFateConfig[unit.nID] = unit;
            }
            else
            {
                mapFateConfig.Add(unit.nID, unit);
            }
            mapConfig.Add(unit.nType, mapFateConfig);
        }
    }
    #endregion

    /// <summary>
    /// These thin wrappers fix the compose type to EHCT_FATE, EHCT_FATE_EQUIPMENT or
    /// EHCT_FATE_TREASURE and delegate to GetComoseByID(nType, nFateID).
    /// </summary>
    public CRoleFateComposeUnitConfig GetRoleComoseByID(int nFateID)
    {
        return GetComoseByID((int)EHERO_COMPOSE_TYPE.EHCT_FATE, nFateID);
    }

    public CRoleFateComposeUnitConfig GetRoleEquipmentComoseByID(int nFateID)
    {
        return GetComoseByID((int)EHERO_COMPOSE_TYPE.EHCT_FATE_EQUIPMENT, nFateID);
    }

    public CRoleFateComposeUnitConfig GetRoleTreasureComoseByID(int nFateID)
    {
        return GetComoseByID((int)EHERO_COMPOSE_TYPE.EHCT_FATE_TREASURE, nFateID);
    }

    /// <summary>
    /// Returns null if either the type or the ID within that type is absent.
    /// </summary>
    public CRoleFateComposeUnitConfig GetComoseByID(int nType, int nFateID)
    {
        if (mapConfig.ContainsKey(nType))
        {
            Dictionary<int, CRoleFateComposeUnitConfig> mapComoseConfig = mapConfig[nType];
            if (mapComoseConfig.ContainsKey(nFateID))
                return mapComoseConfig[nFateID];
        }
        return null;
    }

    /// <summary>
    /// Searches every type for the ID and returns the first hit in the outer dictionary's
    /// enumeration order. When the same nID exists under several types, the result is not tied to a
    /// particular type.
    /// </summary>
    public CRoleFateComposeUnitConfig GetComoseByID(int nFateID)
    {
        foreach(KeyValuePair<int, Dictionary<int, CRoleFateComposeUnitConfig>> pair in mapConfig)
        {
            if (pair.Value.ContainsKey(nFateID))
            {
                return pair.Value[nFateID];
            }
        }
        return null;
    }

    /// <summary>
    /// Collects all units, across all types, whose nCompose1 equals nRoleType. The list is empty,
    /// never null, when nothing matches.
    /// </summary>
    public List<CRoleFateComposeUnitConfig> GetFateByRoleType(int nRoleType)
    {
        List<CRoleFateComposeUnitConfig> mapFate = new List<CRoleFateComposeUnitConfig>();
        foreach (KeyValuePair<int, Dictionary<int, CRoleFateComposeUnitConfig>> pair1 in mapConfig)
        {
            Dictionary<int, CRoleFateComposeUnitConfig> mapComoseConfig = pair1.Value;
            foreach (KeyValuePair<int, CRoleFateComposeUnitConfig> pair in mapComoseConfig)
            {
                if (pair.Value.nCompose1 == nRoleType)
                {
                    mapFate.Add(pair.Value);
                    
                }
            }
        }
        return mapFate;
    }

    /// <summary>
    /// Checks equipment entries first and treasure entries second, and returns the first matching
    /// nID. Returns 0 when neither table exists or neither has a match.
    /// </summary>
    public int GetFateIDByRoleAndSoul(int nRoleType, int nItemType , int nStar)
    {
        if (mapConfig.ContainsKey((int)EHERO_COMPOSE_TYPE.EHCT_FATE_EQUIPMENT))
        {
            Dictionary<int, CRoleFateComposeUnitConfig> mapComoseConfig = mapConfig[(int)EHERO_COMPOSE_TYPE.EHCT_FATE_EQUIPMENT];
            foreach (KeyValuePair<int, CRoleFateComposeUnitConfig> pair in mapComoseConfig)
            {
                // For equipment rows nCompose2 is integer-divided by 100 before comparison, so
                // nCompose2 1203 matches nItemType 12. The star value is read from nAdditional2_3.
                if (pair.Value.nCompose1 == nRoleType &&
                    pair.Value.nCompose2 / 100 == nItemType &&
                    pair.Value.nAdditional2_3 == nStar)
                    return pair.Value.nID;
            }
        }
        if (mapConfig.ContainsKey((int)EHERO_COMPOSE_TYPE.EHCT_FATE_TREASURE))
        {
            Dictionary<int, CRoleFateComposeUnitConfig> mapComoseConfig = mapConfig[(int)EHERO_COMPOSE_TYPE.EHCT_FATE_TREASURE];
            foreach (KeyValuePair<int, CRoleFateComposeUnitConfig> pair in mapComoseConfig)
            {
                // Treasure rows compare nCompose2 as is and take the star value from
                // nAdditional2_1.
                if (pair.Value.nCompose1 == nRoleType &&
                    pair.Value.nCompose2 == nItemType &&
                    pair.Value.nAdditional2_1 == nStar)
                    return pair.Value.nID;
            }
        }
        return 0;
    }

    /// <summary>
    /// A linear scan over every unit that matches on the unit's own nID. Like GetComoseByID(int),
    /// it returns the first match in enumeration order, or null.
    /// </summary>
    public CRoleFateComposeUnitConfig GetFateByID(int nFateID)
    {

        foreach (KeyValuePair<int, Dictionary<int, CRoleFateComposeUnitConfig>> pair1 in mapConfig)
        {
            Dictionary<int, CRoleFateComposeUnitConfig> mapComoseConfig = pair1.Value;
            foreach (KeyValuePair<int, CRoleFateComposeUnitConfig> pair in mapComoseConfig)
            {
                if (pair.Value.nID == nFateID)
                {
                    return pair.Value;
                }
            }
        }
        return null;
    }
}
