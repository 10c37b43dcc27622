/*
 * Loads time trigger rows into a list instead of a dictionary, because one nID can own several
 * rows. GetData collects every row for an ID.
 */
using System.Collections.Generic;

public class CDuplicateTimeTriggerConfig : SingletonConfig<CDuplicateTimeTriggerConfig>, IConfigLoader
{
	public const int TRIGGER_TYPE_OPEN_TRAP = 1;	//开启机关
	public const int TRIGGER_TYPE_CLOSE_TRAP = 2;	//关闭机关

	public string strFileName = "duplicate_time_trigger.csv";
	private List<CDuplicateTimeTriggerUnitConfig> configList = new List<CDuplicateTimeTriggerUnitConfig>();

	#region IConfigLoader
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
		CSVFileHelper csv = new CSVFileHelper();
		bool bHaveRecord = csv.open(buf);
		if (!bHaveRecord)
		{
			return;
		}
		
		// The list is emptied only after a successful parse and is then refilled with every parsed
		// row.
		configList.Clear();
		foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in csv.mapData)
		{
			CDuplicateTimeTriggerUnitConfig unitConfig = new CDuplicateTimeTriggerUnitConfig();
			unitConfig.Init(kvp.Value);
			AppendData(unitConfig);
		}
	}
	#endregion

	/// <summary>
	/// Appends without any ID check, so rows sharing an nID coexist in load order.
	/// </summary>
	public void AppendData(CDuplicateTimeTriggerUnitConfig unit)
	{
		//目前有不同阶段的问题，不能用ID索引
		configList.Add( unit );
	}

	//id对应多个
	public List<CDuplicateTimeTriggerUnitConfig> GetData(int nID)
	{
		List<CDuplicateTimeTriggerUnitConfig> list = new List<CDuplicateTimeTriggerUnitConfig>();
		// Makes a linear scan over all rows, so matches keep load order, and an unknown ID gives
		// an empty list rather than null.
		for( int i = 0; i < configList.Count; i++ )
		{
			if( configList[ i ].nID == nID )
			{
				list.Add( configList[ i ] );
			}	
		}
		return list;
	}
}
