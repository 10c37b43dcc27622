/*
 * Loads the world event trigger table from CSV keyed by nID and returns one row per ID, or null
 * for an ID with no row.
 */
using System.Collections.Generic;

//! 事件触发表/地点名称
public class CWorldEventTriggerConfig : SingletonConfig<CWorldEventTriggerConfig>, IConfigLoader
{
    public string strFileName = "world_event_trigger.csv";

    Dictionary<int, CWorldEventTriggerUnitConfig> mapConfig = new Dictionary<int, CWorldEventTriggerUnitConfig>();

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
        // A parse failure leaves the existing rows untouched, because the method returns before
        // Clear.
        if (readerHelper.open(buf) == false)
        {
            return;
        }

        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in readerHelper.mapData)
        {
            CSVFileHelper.stTrunkData oData = pair.Value;
            CWorldEventTriggerUnitConfig stItem = new CWorldEventTriggerUnitConfig();
            stItem.Init(oData);
            AppendData(stItem);
        }

        return;
    }
	
	/// <summary>
	/// Duplicate nIDs do not throw; the later row read replaces the earlier one.
	/// </summary>
	public void AppendData(CWorldEventTriggerUnitConfig unit)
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
	
	public CWorldEventTriggerUnitConfig  GetData(int nID)
	{
		if(mapConfig.ContainsKey(nID) == true)
        {
            return mapConfig[nID];
        }
        return null;
	}
}
