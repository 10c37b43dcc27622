/*
 * Loads title privilege rows into an ID-keyed map and resolves privileges for a given title.
 * GetUnitConfigByTitleAndRight gets the title's privilege ID list from CConfig.PeerageType, looks
 * each ID up here, and returns the first one whose nType matches the requested kind. A failed
 * parse returns before clearing, so the earlier map survives, and a repeated ID keeps the last
 * row.
 */
using System.Collections.Generic;
using UnityEngine;

public class CPeeragePrivilegeConfig : SingletonConfig<CPeeragePrivilegeConfig>, IConfigLoader
{
    public const int TYPE_SALARY = 1;
    public const int TYPE_AWARD = 2;
    public const int TYPE_LIFE = 3;
    public const int TYPE_ATTACK = 4;
    public const int TYPE_DEFINED = 5;
    public const int TYPE_KING = 6;

    public string strFileName = "title_right.csv";
    private Dictionary<int, CPeeragePrivilegeUnitConfig> mapConfig = new Dictionary<int, CPeeragePrivilegeUnitConfig>();

    public CPeeragePrivilegeConfig()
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
            CPeeragePrivilegeUnitConfig unit = new CPeeragePrivilegeUnitConfig();
            unit.Init(data);
            AppendData(unit);
        }
    }

    public void AppendData(CPeeragePrivilegeUnitConfig unit)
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

    public CPeeragePrivilegeUnitConfig GetConfigByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }

    /// <summary>
    /// Returns the nAdditionPercent of the first entry, in the map's enumeration order, that has a
    /// lower ID and the same nType and nAdditionType as cfgNow. It returns 0 for a null cfgNow or
    /// when no such entry exists.
    /// </summary>
    public int GetPrevPrivilegePercent(CPeeragePrivilegeUnitConfig cfgNow)
    {
        if (cfgNow != null)
        {
            foreach (KeyValuePair<int, CPeeragePrivilegeUnitConfig> var in mapConfig)
            {
                if (var.Value.nID < cfgNow.nID && var.Value.nType == cfgNow.nType && var.Value.nAdditionType == cfgNow.nAdditionType)
                {
                    return var.Value.nAdditionPercent;
                }
            }
        }
        return 0;
    }

    public CPeeragePrivilegeUnitConfig GetUnitConfigByTitleAndRight(int nTitle, int nRightType)
    {
        CPeeragePrivilegeUnitConfig cfgTo = null;
        CPeerageTypeUnitConfig cfg = CConfig.PeerageType.GetPeerageUnitConfig(nTitle);
        if (cfg != null)
        {
            List<int> list = cfg.GetPrivilegeList();
            // List order decides the result when a title lists several privileges of the same
            // type; IDs missing from this map are skipped.
            for (int i = 0; i < list.Count; i++)
            {
                CPeeragePrivilegeUnitConfig cfgP = GetConfigByID(list[i]);
                if (cfgP != null && cfgP.nType == nRightType)
                {
                    cfgTo = cfgP;
                    break;
                }
            }
        }
        return cfgTo;
    }
}
