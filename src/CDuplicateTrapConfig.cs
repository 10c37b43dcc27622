/*
 * Loads dungeon trap rows into a dictionary keyed by nID. It supports lookup by trap ID and a scan
 * for every trap of one dungeon.
 */
using System.Collections.Generic;

public class CDuplicateTrapConfig : SingletonConfig<CDuplicateTrapConfig>, IConfigLoader
{
	public string strFileName = "duplicate_trap.csv";
	private Dictionary<int, CDuplicateTrapUnitConfig> mapConfig = new Dictionary<int, CDuplicateTrapUnitConfig>();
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
		// Leaves the existing map in place when the buffer holds no records.
		if (!bHaveRecord)
		{
			return;
		}
		
		mapConfig.Clear();
		foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in csv.mapData)
		{
			CDuplicateTrapUnitConfig unitConfig = new CDuplicateTrapUnitConfig();
			unitConfig.Init(kvp.Value);
			AppendData(unitConfig);
		}
	}
	#endregion

	private void AppendData(CDuplicateTrapUnitConfig unit)
	{
		// A later row with the same nID replaces the earlier one.
		if (mapConfig.ContainsKey(unit.nID))
		{
			mapConfig[unit.nID] = unit;
		}
		else
		{
			mapConfig.Add(unit.nID, unit);
		}
	}

	public CDuplicateTrapUnitConfig GetData(int nID)
	{
		if (mapConfig.ContainsKey(nID))
		{
			return mapConfig[nID];
		}
		return null;
	}

	public List<CDuplicateTrapUnitConfig> GetDuplicateTrapList( int nDuplicateID )
	{
		List<CDuplicateTrapUnitConfig> list = new List<CDuplicateTrapUnitConfig>();
		// Scans every entry, since the map is keyed by trap ID and not by dungeon ID. The order
		// follows dictionary enumeration, and no match gives an empty list.
		foreach(KeyValuePair<int, CDuplicateTrapUnitConfig> kvp in mapConfig)
		{
			if( kvp.Value.nDuplicateID == nDuplicateID )
			{
				list.Add( kvp.Value );
			}
		}
		return list;
	}
}
