/*
 * Loads dict_generals_fate.csv into a two-level map whose outer key is a unit's nType and whose
 * inner key is its role type ID. LoaderSuccess parses the buffer with CSVFileHelper and stores
 * each row via AppendRoleFateData. GetFateByID and its three typed wrappers read one entry.
 * GetFatesByRole gathers the fate IDs a role has across every type.
 */
using System.Collections.Generic;

public class CRoleFateConfig : SingletonConfig<CRoleFateConfig>, IConfigLoader
{
    public string strFileName = "dict_generals_fate.csv";
    //type 1 英雄缘分  2 装备缘分    3 宝物缘分
    Dictionary<int, Dictionary<int, CRoleFateUnitConfig>> mapConfig = new Dictionary<int, Dictionary<int, CRoleFateUnitConfig>>();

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
        // A failed open returns before Clear, leaving the old entries.
        if (bOpen == false)
            return;

        mapConfig.Clear();

        // read data
        foreach (var item in helper.mapData)
        {
            CRoleFateUnitConfig unit = new CRoleFateUnitConfig();
            unit.Init(item.Value);
            AppendRoleFateData(unit);
        }
    }

    void AppendRoleFateData(CRoleFateUnitConfig unit)
    {
        // Each type holds at most one unit per nRoleTypeID. A later row with the same type and
        // role replaces the earlier one.
        if (mapConfig.ContainsKey(unit.nType))
        {
            Dictionary<int, CRoleFateUnitConfig> addRolefateUnit = mapConfig[unit.nType];
            if (addRolefateUnit.ContainsKey(unit.nRoleTypeID))
            {
                addRolefateUnit[unit.nRoleTypeID] = unit;
            }
            else
            {
                addRolefateUnit.Add(unit.nRoleTypeID, unit);
            }
        }
        else
        {
            Dictionary<int, CRoleFateUnitConfig> addRolefateUnit = new Dictionary<int, CRoleFateUnitConfig>();
            if (addRolefateUnit.ContainsKey(unit.RoleType))
            {
                addRolefateUnit[unit.RoleType] = unit;
            }
            else
            {
                addRolefateUnit.Add(unit.nRoleTypeID, unit);
            }
            mapConfig.Add(unit.nType, addRolefateUnit);
        }
    }
    #endregion

    /// <summary>
    /// Each wrapper fixes the type to an EHERO_FATE_TYPE value and passes the role type through to
    /// GetFateByID.
    /// </summary>
    public CRoleFateUnitConfig GetRoleFateByID(int nRoleType)
    {
        return GetFateByID((int)EHERO_FATE_TYPE.EHFT_FATE, nRoleType);
    }

    public CRoleFateUnitConfig GetRoleEquipmentFateByID(int nRoleType)
    {
        return GetFateByID((int)EHERO_FATE_TYPE.EHFT_FATE_EQUIPMENT, nRoleType);
    }

    public CRoleFateUnitConfig GetRoleTreasureFateByID(int nRoleType)
    {
        return GetFateByID((int)EHERO_FATE_TYPE.EHFT_FATE_TREASURE, nRoleType);
    }

    /// <summary>
    /// Null when the type, or the role type within it, is missing.
    /// </summary>
    public CRoleFateUnitConfig GetFateByID(int nType, int nRoleType)
    {
        if (mapConfig.ContainsKey(nType))
        {
            Dictionary<int, CRoleFateUnitConfig> mapRoleConfig = mapConfig[nType];
            if (mapRoleConfig.ContainsKey(nRoleType))
                return mapRoleConfig[nRoleType];
        }
        return null;
    }

    /// <summary>
    /// Walks every type that holds the role and appends that unit's fate IDs in order 1 to 6.
    /// nFateID1 is added even when it is 0, while IDs 2 to 6 are skipped when 0. For example,
    /// FateID1 5, FateID2 0, FateID3 9 and the rest 0 yield 5 and 9 for that type. Results from
    /// different types are concatenated without removing duplicates.
    /// </summary>
    public List<int> GetFatesByRole(int nRoleType)
    {
        List<int> mapFate = new List<int>();
        foreach (KeyValuePair<int, Dictionary<int, CRoleFateUnitConfig>> pair1 in mapConfig)
        {
            if (pair1.Value.ContainsKey(nRoleType))
            {
                mapFate.Add(pair1.Value[nRoleType].nFateID1);
                if (pair1.Value[nRoleType].nFateID2 != 0)
                {
                    mapFate.Add(pair1.Value[nRoleType].nFateID2);
                }            
                if (pair1.Value[nRoleType].nFateID3 != 0)
                {
                    mapFate.Add(pair1.Value[nRoleType].nFateID3);
                }
                if (pair1.Value[nRoleType].nFateID4 != 0)
                {
                    mapFate.Add(pair1.Value[nRoleType].nFateID4);
                }
                if (pair1.Value[nRoleType].nFateID5 != 0)
                {
                    mapFate.Add(pair1.Value[nRoleType].nFateID5);
                }
                if (pair1.Value[nRoleType].nFateID6 != 0)
                {
                    mapFate.Add(pair1.Value[nRoleType].nFateID6);
                }
            }
        }
        return mapFate;
    }
}
