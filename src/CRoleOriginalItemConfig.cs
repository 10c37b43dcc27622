/*
 * Parses a CSV buffer into CRoleOriginalItemUnitConfig rows and keeps two indexes over the same
 * objects, one keyed by nRoleTypeID and one keyed by nPartnerType. LoaderConfig asks the base
 * loader to fetch the file, and LoaderSuccess then rebuilds both indexes from the bytes it
 * receives; if the buffer cannot be opened, the old contents stay. Several queries first resolve a
 * role type ID through CConfig.RoleType and then look up its partner type here, so any role type
 * ID that shares a partner type maps to the same row. Lookups that miss return null, 0, false or
 * an empty string instead of throwing.
 */
using System.Collections.Generic;

public class CRoleOriginalItemConfig : SingletonConfig<CRoleOriginalItemConfig>, IConfigLoader
{
    public string strFileName = "dict_generals_original_item.csv";
    /// <summary>
    /// Keyed by nRoleTypeID; when two rows share an ID, the row appended later replaces the earlier
    /// one.
    /// </summary>
    private Dictionary<int, CRoleOriginalItemUnitConfig> mapConfig = new Dictionary<int, CRoleOriginalItemUnitConfig>();
    /// <summary>
    /// Holds the same unit objects keyed by nPartnerType. If several rows share a partner type,
    /// only the last one appended stays here, while mapConfig still keeps each distinct role type
    /// ID.
    /// </summary>
    private Dictionary<int, CRoleOriginalItemUnitConfig> mapPartnerTypeConfig = new Dictionary<int, CRoleOriginalItemUnitConfig>();

    public CRoleOriginalItemConfig()
    {
    }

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
        CSVFileHelper csvFileHelper = new CSVFileHelper();
        bool bOpen = csvFileHelper.open(buf);
        if (!bOpen)
        {
            return;
        }
        // Both maps are cleared only after the buffer opens, so a failed parse leaves the previous
        // data in place. Clearing them together keeps the two indexes in step.
        mapConfig.Clear();
        mapPartnerTypeConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> data in csvFileHelper.mapData)
        {
            CRoleOriginalItemUnitConfig unit = new CRoleOriginalItemUnitConfig();
            unit.Init(data.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CRoleOriginalItemUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nRoleTypeID))
        {
            mapConfig[unit.nRoleTypeID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nRoleTypeID, unit);
        }
        if (mapPartnerTypeConfig.ContainsKey(unit.nPartnerType))
        {
            mapPartnerTypeConfig[unit.nPartnerType] = unit;
        }
        else
        {
            mapPartnerTypeConfig.Add(unit.nPartnerType, unit);
        }
    }

    /// <summary>
    /// Builds a new list on each call, so callers can change it without touching the index; the
    /// order follows dictionary enumeration.
    /// </summary>
    public List<CRoleOriginalItemUnitConfig> GetAllConfig()
    {
        List<CRoleOriginalItemUnitConfig> list = new List<CRoleOriginalItemUnitConfig>();
        foreach (KeyValuePair<int, CRoleOriginalItemUnitConfig> item in mapConfig)
        {
            list.Add(item.Value);
        }
        return list;
    }

    public CRoleOriginalItemUnitConfig GetConfigByID(int nRoleTypeID)
    {
        if (mapConfig.ContainsKey(nRoleTypeID))
        {
            return mapConfig[nRoleTypeID];
        }
        return null;
    }

    public CRoleOriginalItemUnitConfig GetConfigByPartnerType(int nPartnerType)
    {
        if (mapPartnerTypeConfig.ContainsKey(nPartnerType))
        {
            return mapPartnerTypeConfig[nPartnerType];
        }
        return null;
    }

    public int GetRoleWayType(int nPartnerType)
    {
        CRoleOriginalItemUnitConfig unit = GetConfigByPartnerType(nPartnerType);
        if (unit != null)
        {
            return unit.nGetWay;
        }
        return 0;
    }

    /// <summary>
    /// Resolves each row's nRoleTypeID through CConfig.RoleType and keeps the role types whose
    /// nProfressType matches. Passing 0 returns every role type that resolves, and rows whose role
    /// type is not found are skipped.
    /// </summary>
    public List<CRoleTypeUnitConfig> GetProfessionRoles(int nProfressTypeID)
    {
        List<CRoleTypeUnitConfig> list = new List<CRoleTypeUnitConfig>();
        foreach (KeyValuePair<int, CRoleOriginalItemUnitConfig> item in mapConfig)
        {
            if (item.Value != null)
            {
                CRoleTypeUnitConfig roleTypeByID = CConfig.RoleType.GetRoleTypeByID(item.Value.nRoleTypeID);
                if (roleTypeByID != null && (roleTypeByID.nProfressType == nProfressTypeID || nProfressTypeID == 0))
                {
                    list.Add(roleTypeByID);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Goes through the role type's partner type rather than using mapConfig directly, and returns
    /// 0 when either lookup misses.
    /// </summary>
    public int GetRoleActiveSoulNeed(int nRoleTypeID)
    {
        CRoleOriginalItemUnitConfig roleOriginalConfigByRoleTypeID = GetRoleOriginalConfigByRoleTypeID(nRoleTypeID);
        if (roleOriginalConfigByRoleTypeID != null)
        {
            return roleOriginalConfigByRoleTypeID.nActiveSoulNeed;
        }
        return 0;
    }

    /// <summary>
    /// The path runs from role type ID to CRoleTypeUnitConfig, then to its nPartnerType, then to
    /// mapPartnerTypeConfig. Because of this, a role type ID that is not itself a key in mapConfig
    /// still finds the row of its partner type.
    /// </summary>
    public CRoleOriginalItemUnitConfig GetRoleOriginalConfigByRoleTypeID(int nRoleTypeID)
    {
        CRoleTypeUnitConfig roleTypeByID = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
        if (roleTypeByID != null)
        {
            CRoleOriginalItemUnitConfig configByPartnerType = GetConfigByPartnerType(roleTypeByID.nPartnerType);
            if (configByPartnerType != null)
            {
                return configByPartnerType;
            }
        }
        return null;
    }

    /// <summary>
    /// Scans every row and returns true as soon as one row's nPosition_7 equals the given item
    /// type.
    /// </summary>
    public bool isWeapon(int nItemType)
    {
        foreach (KeyValuePair<int, CRoleOriginalItemUnitConfig> item in mapConfig)
        {
            if (item.Value.nPosition_7 == nItemType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Positions 8 to 11 map in order to nTreasureGroup_1 to nTreasureGroup_4; for example, nPos 10
    /// returns nTreasureGroup_3. Any other position, or a role with no row, gives 0.
    /// </summary>
    public int GetTreasureGroupTypeByPos(int nRoleTypeID, int nPos)
    {
        CRoleOriginalItemUnitConfig roleOriginalConfigByRoleTypeID = GetRoleOriginalConfigByRoleTypeID(nRoleTypeID);
        if (roleOriginalConfigByRoleTypeID != null)
        {
            if (nPos == 8)
            {
                return roleOriginalConfigByRoleTypeID.nTreasureGroup_1;
            }
            if (nPos == 9)
            {
                return roleOriginalConfigByRoleTypeID.nTreasureGroup_2;
            }
            if (nPos == 10)
            {
                return roleOriginalConfigByRoleTypeID.nTreasureGroup_3;
            }
            if (nPos == 11)
            {
                return roleOriginalConfigByRoleTypeID.nTreasureGroup_4;
            }
        }
        return 0;
    }

    /// <summary>
    /// Reverse lookup on nPosition_7 that returns the nPartnerType of the first match in dictionary
    /// enumeration order, or 0 when nothing matches.
    /// </summary>
    public int GetRolePartnerTypeByArtifactTypeID(int nItemTypeID)
    {
        foreach (KeyValuePair<int, CRoleOriginalItemUnitConfig> item in mapConfig)
        {
            if (item.Value != null && item.Value.nPosition_7 == nItemTypeID)
            {
                return item.Value.nPartnerType;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns string.Empty rather than null when the partner type has no row.
    /// </summary>
    public string GetRoleDescInfo(int nPartnerType)
    {
        CRoleOriginalItemUnitConfig unit = GetConfigByPartnerType(nPartnerType);
        if (unit != null)
        {
            return unit.strDesc;
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns false for an unknown partner type, so callers treat missing rows as hidden.
    /// </summary>
    public bool IsShowInListByPartnerType(int nPartnerType)
    {
        CRoleOriginalItemUnitConfig unit = GetConfigByPartnerType(nPartnerType);
        if (unit != null)
        {
            return unit.bShowInList;
        }
        return false;
    }
}
