/*
 * Loads the treasure compose table from CSV keyed by nID and offers both a search by target
 * quality and a full listing. Each load clears the table only once the buffer parses, and a
 * repeated nID keeps the last row read.
 */
using System.Collections.Generic;

//! 圣物合成配置表
public class CTreasureComposeConfig : SingletonConfig<CTreasureComposeConfig>, IConfigLoader
{
    public string strFileName = "dict_treasure_compose.csv";

    Dictionary<int, CTreasureComposeUnitConfig> mapConfig = new Dictionary<int, CTreasureComposeUnitConfig>();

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
            CTreasureComposeUnitConfig stItem = new CTreasureComposeUnitConfig();
            stItem.Init(oData);
            AppendData(stItem);
        }

        return;
    }
	
	public void AppendData(CTreasureComposeUnitConfig unit)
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

    /// <summary>
    /// Linear scan that returns the first row, in enumeration order, whose nTargetQuality equals
    /// nQuality. If several rows share that quality, the others are never returned; if none match,
    /// the result is null.
    /// </summary>
    public CTreasureComposeUnitConfig GetConfigByQuality(int nQuality)
    {
        foreach (KeyValuePair<int, CTreasureComposeUnitConfig> pair in mapConfig)
        {
            if (pair.Value.nTargetQuality == nQuality)
            {
                return pair.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns a new list on each call, so adding or removing entries does not touch the table,
    /// although the row objects in it are the same instances the table holds.
    /// </summary>
    public List<CTreasureComposeUnitConfig> GetAllConfig()
    {
        List<CTreasureComposeUnitConfig> cfgList = new List<CTreasureComposeUnitConfig>();
        foreach (KeyValuePair<int, CTreasureComposeUnitConfig> pair in mapConfig)
        {
            cfgList.Add(pair.Value);
        }

        return cfgList;
    }
}
