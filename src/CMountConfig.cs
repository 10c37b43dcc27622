/*
 * Loads mount rows from a CSV file into an ID-keyed map, and serves them one at a time or as a
 * list sorted by display order. LoaderSuccess parses the bytes and returns with the old map
 * untouched if parsing fails. Otherwise it clears the map and refills it, and a repeated ID keeps
 * the last row. TYPE_PRECONDITION lists numbered precondition kinds that the code here does not
 * read.
 */
using System.Collections.Generic;
using UnityEngine;

public class CMountConfig : SingletonConfig<CMountConfig>, IConfigLoader
{
    public enum TYPE_PRECONDITION
    {
        VIP = 1,
        FIRST_CHARGE = 2,
        TITLE = 3,
        ACTIVE = 4,
    }

    public string strFileName = "dict_mount.csv";
    private Dictionary<int, CMountUnitConfig> mapConfig = new Dictionary<int, CMountUnitConfig>();

    public CMountConfig()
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
            CMountUnitConfig unit = new CMountUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    private void AppendData(CMountUnitConfig unit)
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

    public CMountUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }

        return null;
    }

    public List<CMountUnitConfig> GetMountList()
    {
        List<CMountUnitConfig> list = new List<CMountUnitConfig>();
        foreach (var v in mapConfig)
        {
            list.Add(v.Value);
        }

        // The list is sorted by ascending nOrder; List.Sort is not stable, so mounts with equal
        // nOrder may come back in any relative order.
        list.Sort(SortByOrder);
        return list;
    }

    private int SortByOrder(CMountUnitConfig a, CMountUnitConfig b)
    {
        if (a.nOrder < b.nOrder)
        {
            return -1;
        }
        if (a.nOrder > b.nOrder)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Scans every entry comparing nID and returns the first match or null; because the map is
    /// keyed by each unit's nID, this gives the same result as GetData.
    /// </summary>
    public CMountUnitConfig GetMountConfigByID(int nMountID)
    {
        CMountUnitConfig temp = null;
        foreach (var item in mapConfig)
        {
            if (nMountID == item.Value.nID)
            {
                temp = item.Value;
                break;
            }
        }
        return temp;
    }
}
