/*
 * Loads the treasure acquisition-type table from CSV keyed by nID and returns rows by ID, with
 * null for an unknown ID.
 */
using System.Collections.Generic;

//! 圣物获取途径表
public class CTreasureGetTypeConfig : SingletonConfig<CTreasureGetTypeConfig>, IConfigLoader
{
	public const int GET_TYPE_GOLD_HEART = 1;
	public const int GET_TYPE_OPERATE_ACTIVE = 2;
	
    public string strFileName = "dict_treasure_get_type.csv";

    Dictionary<int, CTreasureGetTypeUnitConfig> mapConfig = new Dictionary<int, CTreasureGetTypeUnitConfig>();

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
        // On a parse failure the method returns before Clear, leaving the previous rows in place.
        if (readerHelper.open(buf) == false)
        {
            return;
        }

        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in readerHelper.mapData)
        {
            CSVFileHelper.stTrunkData oData = pair.Value;
            CTreasureGetTypeUnitConfig stItem = new CTreasureGetTypeUnitConfig();
            stItem.Init(oData);
            AppendData(stItem);
        }

        return;
    }
	
	/// <summary>
	/// An existing nID is overwritten, so when several rows share an ID only the last one read is
	/// kept.
	/// </summary>
	public void AppendData(CTreasureGetTypeUnitConfig unit)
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
	/// Single lookup by nID. An unknown ID yields null instead of the exception a bare indexer read
	/// would raise.
	/// </summary>
	public CTreasureGetTypeUnitConfig GetUnitByID(int nID)
	{
		if(mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
		}
		
		return null;
	}
}
