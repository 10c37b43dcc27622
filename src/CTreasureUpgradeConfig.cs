/*
 * Loads the treasure upgrade table from CSV into a dictionary keyed by nID. Rows can be found by
 * ID or by scanning for item type and star. The scans are linear over all rows and return the
 * first match in the dictionary's enumeration order.
 */
using System.Collections.Generic;

//! 圣物升级表
public class CTreasureUpgradeConfig : SingletonConfig<CTreasureUpgradeConfig>, IConfigLoader
{
    public string strFileName = "dict_meaning_upgrade.csv";

    Dictionary<int, CTreasureUpgradeUnitConfig> mapConfig = new Dictionary<int, CTreasureUpgradeUnitConfig>();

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
        CSVFileHelper readerHelper = new CSVFileHelper();
        if (readerHelper.open(buf) == false)
        {
            return;
        }

        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in readerHelper.mapData)
        {
            CSVFileHelper.stTrunkData oData = pair.Value;
            CTreasureUpgradeUnitConfig stItem = new CTreasureUpgradeUnitConfig();
            stItem.Init(oData);
            AppendData(stItem);
        }

        return;
    }
	
	public void AppendData(CTreasureUpgradeUnitConfig unit)
	{
		if(mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
	}

    public CTreasureUpgradeUnitConfig GetUnitByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }

        return null;
    }

    /// <summary>
    /// Matches both nItemTypeID and nStar. Returns null if no row has that pair, for example a star
    /// value the table has no row for.
    /// </summary>
    public CTreasureUpgradeUnitConfig GetConfigByInfo(int nItemTypeID, int nStar)
    {
        foreach (KeyValuePair<int, CTreasureUpgradeUnitConfig> pair in mapConfig)
        {
            if (pair.Value.nItemTypeID == nItemTypeID && pair.Value.nStar == nStar)
            {
                return pair.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// Ignores nStar, so when an item type has rows for several stars, which one comes back depends
    /// on enumeration order rather than on star value.
    /// </summary>
    public CTreasureUpgradeUnitConfig GetUnitByType(int nItemTypeID)
    {
        foreach (KeyValuePair<int, CTreasureUpgradeUnitConfig> pair in mapConfig)
        {
            if (pair.Value.nItemTypeID == nItemTypeID)
            {
                return pair.Value;
            }
        }

        return null;
    }
}
