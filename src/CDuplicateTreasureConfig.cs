/*
 * Loads dungeon treasure rows into a list so that several rows may share one nID. The constants
 * name the unlock type codes 1 to 3.
 */
using System.Collections.Generic;

public class CDuplicateTreasureConfig : SingletonConfig<CDuplicateTreasureConfig>, IConfigLoader
{
	public const int UNLOCK_TYPE_NEAR = 1;//靠近
	public const int UNLOCK_TYPE_KILL_MONSTER = 2;//击杀触发怪
	public const int UNLOCK_TYPE_KILL_STEP_MONSTER = 3;//击杀阶段触发怪

	public string strFileName = "duplicate_treasure.csv";
	private List<CDuplicateTreasureUnitConfig> configList = new List<CDuplicateTreasureUnitConfig>();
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
		
		// The list is cleared only once parsing has produced records, so old rows are kept
		// otherwise.
		configList.Clear();
		foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in csv.mapData)
		{
			CDuplicateTreasureUnitConfig unitConfig = new CDuplicateTreasureUnitConfig();
			unitConfig.Init(kvp.Value);
			AppendData(unitConfig);
		}
	}
	#endregion

	/// <summary>
	/// There is no key check: each row is appended, duplicates included.
	/// </summary>
	public void AppendData(CDuplicateTreasureUnitConfig unit)
	{
		//目前有不同阶段的问题，不能用ID索引
		configList.Add( unit );
	}
	//id对应多个
	public List<CDuplicateTreasureUnitConfig> GetData(int nID)
	{
		List<CDuplicateTreasureUnitConfig> list = new List<CDuplicateTreasureUnitConfig>();
		// Returns all rows with a matching nID in load order, and an empty list, never null, when
		// none match.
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
