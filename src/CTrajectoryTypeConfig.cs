/*
 * Loads the trajectory type table from CSV into a dictionary keyed by nID and returns single rows
 * by ID through GetData, or null for an unknown ID.
 */
using System.Collections.Generic;

//! 轨迹类型表
public class CTrajectoryTypeConfig : SingletonConfig<CTrajectoryTypeConfig>, IConfigLoader
{
    public string strFileName = "trajectory_type.csv";

    Dictionary<int, CTrajectoryTypeUnitConfig> mapConfig = new Dictionary<int, CTrajectoryTypeUnitConfig>();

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
        // A buffer that fails to parse returns before Clear, so the earlier data survives a failed
        // reload.
        if (readerHelper.open(buf) == false)
        {
            return;
        }

        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in readerHelper.mapData)
        {
            CSVFileHelper.stTrunkData oData = pair.Value;
            CTrajectoryTypeUnitConfig stItem = new CTrajectoryTypeUnitConfig();
            stItem.Init(oData);
            AppendData(stItem);
        }

        return;
    }
	
	/// <summary>
	/// Public, so rows can be added outside a load as well. An existing nID is overwritten rather
	/// than rejected.
	/// </summary>
	public void AppendData(CTrajectoryTypeUnitConfig unit)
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

	public CTrajectoryTypeUnitConfig GetData(int nID)
	{
		if(mapConfig.ContainsKey(nID) == true)
        {
            return mapConfig[nID];
        }
        return null;
	}
}
