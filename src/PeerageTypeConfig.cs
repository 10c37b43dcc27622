/*
 * Loads title rows into an ID-keyed map and answers questions about the chain of titles and their
 * privileges. Each row names its successor through nNextID, and the next-title helpers walk that
 * chain. GetNextPrivilegeUnitConfig recurses until it finds a title with privileges, and
 * GetNextFunOpenUnitByID loops until CConfig.FunOpen reports an unlock for a title. Privilege
 * lookups read each title's privilege ID list and resolve it through CConfig.PeeragePrivilege, so
 * their results depend on that config being loaded too. A failed parse returns before clearing,
 * leaving the earlier map.
 */
using System.Collections.Generic;
using System;

public class CPeerageTypeConfig : SingletonConfig<CPeerageTypeConfig>, IConfigLoader
{
    public const int UPGRADE_MODEL_AUTO = 1;
    public const int UPGRADE_MODEL_HAND_SHOW_PANEL = 2;
    public const int UPGRADE_MODEL_HAND_NOW_SHOW_PANEL = 3;

    public const int GUIDE_TYPE_OPEN = 1;
    public const int GUIDE_TYPE_NO = 2;

    public const int RESURE_CLOSE_TO_HUD = 1;
    public const int RESURE_CLOSE_TO_WORLD = 2;
    public const int RESURE_NO_CLOSE = 3;

    // 当名称过长时，如何换行显示 每一行最大能容纳的汉字数目
    public const int DESC_LINE_MAX_CHAR = 15;

    public string strFileName = "title.csv";
    private Dictionary<int, CPeerageTypeUnitConfig> mapConfig = new Dictionary<int, CPeerageTypeUnitConfig>();

    public CPeerageTypeConfig()
    { }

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
        CSVFileHelper csvHelper = new CSVFileHelper();
        bool bSuccess = csvHelper.open(buf);

        if (!bSuccess)
        {
            return;
        }

        mapConfig.Clear();
        foreach (var item in csvHelper.mapData)
        {
            CSVFileHelper.stTrunkData data = item.Value;
            CPeerageTypeUnitConfig unit = new CPeerageTypeUnitConfig();
            unit.Init(data);
            AppendData(unit);
        }
    }

    public void AppendData(CPeerageTypeUnitConfig unit)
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

    public CPeerageTypeUnitConfig GetPeerageUnitConfig(int peerageId)
    {
        if (mapConfig.ContainsKey(peerageId))
        {
            return mapConfig[peerageId];
        }
        return null;
    }

    public List<CPeerageTypeUnitConfig> GetAllConfig()
    {
        List<CPeerageTypeUnitConfig> list = new List<CPeerageTypeUnitConfig>();
        foreach (KeyValuePair<int, CPeerageTypeUnitConfig> var in mapConfig)
        {
            list.Add(var.Value);
        }

        // Sorted by ascending nID, so the result follows ID order, not file order or the nNextID
        // links.
        list.Sort(SortByIndex);
        return list;
    }

    private int SortByIndex(CPeerageTypeUnitConfig cfg1, CPeerageTypeUnitConfig cfg2)
    {
        if (cfg1.nID < cfg2.nID)
        {
            return -1;
        }
        if (cfg1.nID > cfg2.nID)
        {
            return 1;
        }
        return 0;
    }

    public string GetPeerageNameByID(int nPeerageID, bool isAboutStar = false)
    {
        CPeerageTypeUnitConfig cfg = GetPeerageUnitConfig(nPeerageID);
        if (cfg != null)
        {
            return cfg.GetColorName(isAboutStar, string.Empty, string.Empty);
        }
        // An unknown ID gives an empty string rather than null.
        return string.Empty;
    }

    //获取下一个职位
    public CPeerageTypeUnitConfig GetNextPeerageTypeConfig(int nPeerageTypeID)
    {
        CPeerageTypeUnitConfig cfg = GetPeerageUnitConfig(nPeerageTypeID);
        if (cfg != null)
        {
            // Also returns null when nNextID names a title that is not in the map.
            return GetPeerageUnitConfig(cfg.nNextID);
        }
        return null;
    }

    //根据ID获取基础俸禄
    public List<AwardInfo> GetBaseSalaryByID(int nPeerTypeID)
    {
        CPeerageTypeUnitConfig cfg = GetPeerageUnitConfig(nPeerTypeID);
        if (cfg != null)
        {
            return cfg.GetAwardList();
        }

        // An unknown ID yields a new empty list, so callers can iterate over the result without a
        // null check.
        return new List<AwardInfo>();
    }

    public List<CPeerageTypeUnitConfig> GetClassConfigsByType(int nPeerageType)
    {
        List<CPeerageTypeUnitConfig> list = new List<CPeerageTypeUnitConfig>();
        foreach (KeyValuePair<int, CPeerageTypeUnitConfig> var in mapConfig)
        {
            // Compares peerageType, not nID; the result follows the map's enumeration order and is
            // not sorted.
            if (var.Value.peerageType == nPeerageType)
            {
                list.Add(var.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// 获取指定ID权限第一次出现时的爵位配置
    /// </summary>
    public CPeerageTypeUnitConfig GetFirstConfigByPrivilegeType(int nPrivilegeTypeID)
    {
        // Returns the first title, in the map's enumeration order, whose privilege list holds an
        // ID whose privilege nType equals the argument, or null if there is none.
        foreach (KeyValuePair<int, CPeerageTypeUnitConfig> var in mapConfig)
        {
            if (var.Value != null)
            {
                List<int> list = var.Value.GetPrivilegeList();
                for (int i = 0; i < list.Count; i++)
                {
                    CPeeragePrivilegeUnitConfig cfg = CConfig.PeeragePrivilege.GetConfigByID(list[i]);
                    if (cfg != null && cfg.nType == nPrivilegeTypeID)
                    {
                        return var.Value;
                    }
                }
            }
        }
        return null;
    }

    public List<int> GetPeerageAllClassTypeList()
    {
        // The dictionary only serves as a set to drop repeated peerageType values; for example,
        // types 2, 1, 2, 3 across rows give the sorted list 1, 2, 3.
        Dictionary<int, bool> mapType = new Dictionary<int, bool>();
        foreach (KeyValuePair<int, CPeerageTypeUnitConfig> var in mapConfig)
        {
            int nType = var.Value.peerageType;
            if (!mapType.ContainsKey(nType))
            {
                mapType.Add(nType, true);
            }
        }
        List<int> list = new List<int>();
        foreach (KeyValuePair<int, bool> var in mapType)
        {
            list.Add(var.Key);
        }

        list.Sort(SortByNumber);
        return list;
    }

    private int SortByNumber(int a, int b)
    {
        if (a < b)
        {
            return -1;
        }
        if (a > b)
        {
            return 1;
        }
        return 0;
    }

    public CPeerageTypeUnitConfig GetUnitByPrivilegeTypeID(int nPrivilegeTypeID)
    {
        foreach (KeyValuePair<int, CPeerageTypeUnitConfig> var in mapConfig)
        {
            // Only nRight_1 is compared, and it is compared directly with the argument, unlike
            // GetFirstConfigByPrivilegeType, which scans the whole privilege list and compares
            // privilege types.
            if (var.Value.nRight_1 == nPrivilegeTypeID)
            {
                return var.Value;
            }
        }
        return null;
    }

    public List<PrivilegeInfo> GetAllPrivilegeType()
    {
        List<PrivilegeInfo> list = new List<PrivilegeInfo>();
        foreach (KeyValuePair<int, CPeerageTypeUnitConfig> var in mapConfig)
        {
            List<int> privilegeList = var.Value.GetPrivilegeList();
            if (privilegeList.Count > 0)
            {
                for (int i = 0; i < privilegeList.Count; i++)
                {
                    // Zero and negative entries are skipped, and a privilege ID listed under
                    // several titles gives one entry per title.
                    if (privilegeList[i] > 0)
                    {
                        list.Add(new PrivilegeInfo(privilegeList[i], var.Value.nID));
                    }
                }
            }
        }
        return list;
    }

    //根据职位（爵位）ID，获下一个有权限的职位
    public CPeerageTypeUnitConfig GetNextPrivilegeUnitConfig(int nPeerageTypeID)
    {
        CPeerageTypeUnitConfig cfgNext = GetNextPeerageTypeConfig(nPeerageTypeID);
        // The nID comparison stops a title that names itself as next from recursing forever, and a
        // missing next title ends the walk with null.
        if (cfgNext != null && cfgNext.nID != nPeerageTypeID)
        {
            if (cfgNext.GetPrivilegeList().Count > 0)
            {
                return cfgNext;
            }
            else
            {
                return GetNextPrivilegeUnitConfig(cfgNext.nID);
            }
        }
        else
        {
            return null;
        }
    }

    //根据爵位ID。查找下一个相关ID
    public CPeerageTypeUnitConfig GetNextFunOpenUnitByID(int nPeerageTypeID)
    {
        int nPeetageTypeID = nPeerageTypeID;
        // The loop runs at most as many times as there are titles, so a chain that cycles back
        // cannot loop forever. Example: from title 1 with the chain 1→2→3, where FunOpen reports
        // true only for 3, the loop checks 2 and then 3, and returns 3.
        for (int i = 0; i < mapConfig.Count; ++i)
        {
            CPeerageTypeUnitConfig cfgNext = GetNextPeerageTypeConfig(nPeetageTypeID);
            if (cfgNext != null)
            {
                nPeetageTypeID = cfgNext.nID;
                if (CConfig.FunOpen.IsHasFunOpenByPeeragetTypeID(nPeetageTypeID))
                {
                    return cfgNext;
                }
            }
            else
            {
                return null;
            }
        }

        return null;
    }
}

/// <summary>
/// Pairs a privilege ID with the title ID whose list contains it; GetAllPrivilegeType creates one
/// for each positive entry and leaves both flags false.
/// </summary>
public class PrivilegeInfo
{
    public int nPrivilegeID;        // 权限ID
    public int nPeerageTypeID;      // 爵位ID
    public bool isActive = false;   // 玩家已经拥有该权限
    public bool isUnlocked = false; // 属于功能开启

    public PrivilegeInfo(int nPriID, int nTitleID)
    {
        nPrivilegeID = nPriID;
        nPeerageTypeID = nTitleID;
    }
}
