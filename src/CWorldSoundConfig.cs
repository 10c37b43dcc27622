/*
 * Loads the world sound table from CSV keyed by nID and returns either single rows by ID or a list
 * of every row.
 */
using System.Collections.Generic;

//! 世界音效表
public class CWorldSoundConfig : SingletonConfig<CWorldSoundConfig>, IConfigLoader
{
    public string strFileName = "world_sound.csv";

    Dictionary<int, CWorldSoundUnitConfig> mapConfig = new Dictionary<int, CWorldSoundUnitConfig>();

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
            CWorldSoundUnitConfig stItem = new CWorldSoundUnitConfig();
            stItem.Init(oData);
            AppendData(stItem);
        }

        return;
    }
	
	public void AppendData(CWorldSoundUnitConfig unit)
	{
		// A repeated nID overwrites the earlier row, so the table holds at most one row per ID.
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
	/// ContainsKey guards the indexer, so an unknown nID returns null rather than throwing
	/// KeyNotFoundException.
	/// </summary>
	public CWorldSoundUnitConfig  GetData(int nID)
	{
		if(mapConfig.ContainsKey(nID) == true)
        {
            return mapConfig[nID];
        }
        return null;
	}

    /// <summary>
    /// Builds a new list on each call, in the dictionary's enumeration order, skipping null values.
    /// The caller may change the list without affecting the table.
    /// </summary>
    public List<CWorldSoundUnitConfig> GetAllData()
    {
        List<CWorldSoundUnitConfig> all = new List<CWorldSoundUnitConfig>();
        foreach(KeyValuePair<int,CWorldSoundUnitConfig> pair in mapConfig)
        {
            if (pair.Value != null)
            {
                all.Add(pair.Value);
            }
        }
        return all;
    }
}
