/*
 * Loads the world event table from CSV into a plain list rather than a dictionary. Several rows
 * may share one nID, and all of them are kept in load order.
 */
using System.Collections.Generic;

//! 世界事件表
public class CWorldEventConfig : SingletonConfig<CWorldEventConfig>, IConfigLoader
{
    public string strFileName = "world_event.csv";

	List<CWorldEventUnitConfig> configList = new List<CWorldEventUnitConfig>();
	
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

        // Without this Clear a reload would append the new rows after the old ones, because the
        // list never overwrites.
        configList.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in readerHelper.mapData)
        {
            CSVFileHelper.stTrunkData oData = pair.Value;
            CWorldEventUnitConfig stItem = new CWorldEventUnitConfig();
            stItem.Init(oData);
            AppendData(stItem);
        }

        return;
    }
	
	public void AppendData(CWorldEventUnitConfig unit)
	{
		configList.Add(unit);
	}
	
	/// <summary>
	/// Collects every row whose nID matches, in list order. An unknown ID gives an empty list,
	/// never null.
	/// </summary>
	public List<CWorldEventUnitConfig>  GetData(int nID)
	{
		List<CWorldEventUnitConfig> outUnitList = new List<CWorldEventUnitConfig>();
		for(int i = 0;i < configList.Count ; i++)
		{
			if(configList[i].nID == nID)
			{
				outUnitList.Add(configList[i]);
			}
		}
		return outUnitList;
	}
}
