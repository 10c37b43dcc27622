/*
 * Loads the world tour table from CSV into a dictionary keyed by nID and returns rows by ID, or
 * null for an ID that is not in the table.
 */
using System.Collections.Generic;

//! 世界巡游表
public class CWorldTourConfig : SingletonConfig<CWorldTourConfig>, IConfigLoader
{
    public string strFileName = "world_tour.csv";

    Dictionary<int, CWorldTourUnitConfig> mapConfig = new Dictionary<int, CWorldTourUnitConfig>();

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
        // If the CSV buffer cannot be opened, the method returns before Clear and the previous
        // rows remain.
        if (readerHelper.open(buf) == false)
        {
            return;
        }

        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in readerHelper.mapData)
        {
            CSVFileHelper.stTrunkData oData = pair.Value;
            CWorldTourUnitConfig stItem = new CWorldTourUnitConfig();
            stItem.Init(oData);
            AppendData(stItem);
        }

        return;
    }
	
	/// <summary>
	/// Existing nIDs are overwritten, so when the CSV repeats an ID only the last row read is kept.
	/// </summary>
	public void AppendData(CWorldTourUnitConfig unit)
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
	
	public CWorldTourUnitConfig  GetData(int nID)
	{
		if(mapConfig.ContainsKey(nID) == true)
        {
            return mapConfig[nID];
        }
        return null;
	}
}
