/*
 * Loads the dungeon buff CSV into a dictionary keyed by nID. The constants give names to the
 * target, range and damage type codes, and in each set the value 3 is the combined case.
 */
using System.Collections.Generic;

public class CDuplicateBuffConfig : SingletonConfig<CDuplicateBuffConfig>, IConfigLoader
{
	public const int TARGET_TYPE_SELF = 1;// 1：自己
	public const int TARGET_TYPE_ENEMY= 2;// 2：敌方
	public const int TARGET_TYPE_ALL = 3;// 3：全体
	
	public const int RANGE_TYPE_NEAR = 1;// 1：近战
	public const int RANGE_TYPE_FAR = 2;// 2：远程
	public const int RANGE_TYPE_ALL = 3;// 3：全部
	
	public const int DAMAGE_TYPE_PHYSICAL = 1;// 物攻
	public const int DAMAGE_TYPE_MAGIC = 2;// 法攻
	public const int DAMAGE_TYPE_ALL = 3;// 物法

	public string strFileName = "duplicate_buff.csv";
	private Dictionary<int, CDuplicateBuffUnitConfig> mapConfig = new Dictionary<int, CDuplicateBuffUnitConfig>();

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
		// Without records the method returns before Clear, so the previous table survives a failed
		// reload.
		if (!bHaveRecord)
		{
			return;
		}
		
		mapConfig.Clear();
		foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in csv.mapData)
		{
			CDuplicateBuffUnitConfig unitConfig = new CDuplicateBuffUnitConfig();
			unitConfig.Init(kvp.Value);
			AppendData(unitConfig);
		}
	}
	#endregion

	public void AppendData(CDuplicateBuffUnitConfig unit)
	{
		// Same-ID rows overwrite, so only one row per nID remains.
		if (mapConfig.ContainsKey(unit.nID))
		{
			mapConfig[unit.nID] = unit;
		}
		else
		{
			mapConfig.Add(unit.nID, unit);
		}
	}

	public CDuplicateBuffUnitConfig GetData(int nID)
	{
		// Null signals a missing ID, so callers must check the result.
		if (mapConfig.ContainsKey(nID))
		{
			return mapConfig[nID];
		}
		return null;
	}
}
