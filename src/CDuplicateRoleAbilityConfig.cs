/*
 * Loads the dungeon role ability CSV into a dictionary keyed by nID. The constants name the
 * ability type codes 0 to 5 and the role type codes.
 */
using System.Collections.Generic;

public class CDuplicateRoleAbilityConfig : SingletonConfig<CDuplicateRoleAbilityConfig>, IConfigLoader
{
	public const int TYPE_NULL = 0;
	public const int TYPE_PURSUIT = 1;			//追击
	public const int TYPE_DEFEND_NPC = 2;		//守护NPC
	public const int TYPE_RESCUE_ROLE = 3;		//营救玩家
	public const int TYPE_RESCUE_NPC = 4;		//营救NPC
	public const int TYPE_ESCORT = 5;			//护送
	
	public const int ROLE_TYPE2 = 2;			//仙剑派
	public const int ROLE_TYPE3 = 3;			//兰陵派
	public const int ROLE_TYPE23 = 4;			//仙剑兰陵

	public string strFileName = "duplicate_role_ability.csv";
	private Dictionary<int, CDuplicateRoleAbilityUnitConfig> mapConfig = new Dictionary<int, CDuplicateRoleAbilityUnitConfig>();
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
		// Returns before Clear on a buffer with no records, so an earlier table is kept.
		if (!bHaveRecord)
		{
			return;
		}
		
		mapConfig.Clear();
		foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in csv.mapData)
		{
			CDuplicateRoleAbilityUnitConfig unitConfig = new CDuplicateRoleAbilityUnitConfig();
			unitConfig.Init(kvp.Value);
			AppendData(unitConfig);
		}
	}
	#endregion

	public void AppendData(CDuplicateRoleAbilityUnitConfig unit)
	{
		// Repeated nIDs overwrite, and because AppendData is public it can change the table after
		// a load.
		if (mapConfig.ContainsKey(unit.nID))
		{
			mapConfig[unit.nID] = unit;
		}
		else
		{
			mapConfig.Add(unit.nID, unit);
		}
	}

	public CDuplicateRoleAbilityUnitConfig GetData(int nID)
	{
		// Unknown IDs return null instead of throwing.
		if (mapConfig.ContainsKey(nID))
		{
			return mapConfig[nID];
		}
		return null;
	}
}
