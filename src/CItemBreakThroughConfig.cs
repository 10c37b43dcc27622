/*
 * Holds item break-through levels from item_break_through.csv, indexed two ways: by row id, and as
 * lists by item type ID. GetData searches one item type's list for a given lev. GetBaseConfig
 * picks the lowest lev, GetNextLvData follows nextLev to another row, and CanBreakThrough checks
 * that a further level exists.
 */
using ICSharpCode.SharpZipLib.GZip;
using System.Collections.Generic;

public class CItemBreakThroughConfig : SingletonConfig<CItemBreakThroughConfig>,IConfigLoader
{
    public string strFileName = "item_break_through.csv";
    private Dictionary<int, CItemBreakThroughUnitConfig> mapConfig = new Dictionary<int, CItemBreakThroughUnitConfig>();
    /// <summary>
    /// Each list holds every row of one item type in load order; a row with a repeated id replaces
    /// the earlier one in mapConfig but is still appended here.
    /// </summary>
    private Dictionary<int, List<CItemBreakThroughUnitConfig>> mapTypeConfig = new Dictionary<int, List<CItemBreakThroughUnitConfig>>();
    
    public bool IsNeedConvertEncoding()
    {
        return true;
    }
    public void LoaderConfig()
    {
        CItemBreakThroughConfig.LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName,byte[] buf)
    {
        CSVFileHelper fileHelper = new CSVFileHelper();
        bool bRet = fileHelper.open(buf);
        if (!bRet)
            return;
        mapConfig.Clear();
        mapTypeConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in fileHelper.mapData)
        {
            CSVFileHelper.stTrunkData row = pair.Value;
            CItemBreakThroughUnitConfig config = new CItemBreakThroughUnitConfig();
            config.Init(row);
            AppendConfig(config);
        }
    }

    private void AppendConfig(CItemBreakThroughUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.id))
            mapConfig[unit.id] = unit;
        else
            mapConfig.Add(unit.id, unit);

        if (mapTypeConfig.ContainsKey(unit.itemTypeID))
            mapTypeConfig[unit.itemTypeID].Add(unit);
        else
        {
            List<CItemBreakThroughUnitConfig> unitList = new List<CItemBreakThroughUnitConfig>();
            unitList.Add(unit);
            mapTypeConfig.Add(unit.itemTypeID,unitList);
        }
    }

    private List<CItemBreakThroughUnitConfig> GetConfigListByItemTypeID(int nItemTypeID)
    {
        if (mapTypeConfig.ContainsKey(nItemTypeID))
            return mapTypeConfig[nItemTypeID];
        // An unknown type yields a fresh empty list, so callers can loop without a null check.
        return new List<CItemBreakThroughUnitConfig>();
    }

    public CItemBreakThroughUnitConfig GetData(int itemTypeID, int breakThroughLev)
    {
        List<CItemBreakThroughUnitConfig> unitList = GetConfigListByItemTypeID(itemTypeID);
        // Returns the first row in load order whose lev matches, or null if none does.
        for (int i = 0; i < unitList.Count; i++)
        {
            if (unitList[i].lev == breakThroughLev)
            {
                return unitList[i];
            }
        }
        return null; 
    }

    /// <summary>
    /// 取得最低级的基础配置
    /// </summary>
    /// <param name="itemTypeID"></param>
    /// <returns></returns>
    public CItemBreakThroughUnitConfig GetBaseConfig(int itemTypeID)
    {
        List<CItemBreakThroughUnitConfig> unitList = GetConfigListByItemTypeID(itemTypeID);
        CItemBreakThroughUnitConfig res = null;
        // Keeps the row with the smallest lev, and on ties the earliest one; the result is null
        // when the type has no rows.
        for (int i = 0; i < unitList.Count; i++)
        {
            if (res == null)
                res = unitList[i];
            if (res.lev > unitList[i].lev)
                res = unitList[i];
        }
        return res;
    }

    public CItemBreakThroughUnitConfig GetNextLvData(int nItemTypeID, int nBreakThroughLev)
    {
        CItemBreakThroughUnitConfig curLevel = GetData(nItemTypeID, nBreakThroughLev);
	    if (curLevel != null)
	    {
	        // The next level is whichever row of the same item type has lev equal to nextLev, so
	        // the level numbers may have gaps.
	        return GetData(nItemTypeID,curLevel.nextLev);
	    }
	    return null;
    }


    public bool CanBreakThrough(int itemTypeID,int breakThroughLev,int strengthLev)
    {
        CItemBreakThroughUnitConfig curLevel = GetData(itemTypeID, breakThroughLev);
        // Requires a row for the current level, strengthLev at least that row's lev, and nextLev
        // greater than lev. For example, lev 2, nextLev 3 and strengthLev 2 give true, while
        // nextLev 2 gives false.
        if (curLevel != null && strengthLev>= curLevel.lev && curLevel.nextLev>curLevel.lev)
        {
            return true;
        }
        return false;
    }
}
