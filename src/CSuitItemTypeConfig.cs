/*
 * Loads suit definitions from suit_item_type.csv into a map keyed by each unit's nID. It then
 * answers which suit contains an item type and how many of a list of item types that suit counts.
 * LoaderSuccess clears the map only after the CSV opens, so a failed open keeps the old data.
 */
using System.Collections.Generic;

public class CSuitItemTypeConfig : SingletonConfig<CSuitItemTypeConfig>, IConfigLoader
{
	//配置文件名
	public  string strFileName = "suit_item_type.csv";

	//数据词典
	Dictionary<int,CSuitItemTypeUnitConfig> mapConfig = new Dictionary<int, CSuitItemTypeUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
	{
		LoadConfigData(strFileName);
	}

	public void LoaderSuccess(string strFileName,byte[] buf)
	{
		//打开文件
		CSVFileHelper csv = new CSVFileHelper();
		bool bIsOpenSuc = csv.open(buf);
		if(!bIsOpenSuc)
		{
			return;
		}

		//释放
		mapConfig.Clear();

		foreach (KeyValuePair<int,CSVFileHelper.stTrunkData> pair in csv.mapData) 
		{
			CSuitItemTypeUnitConfig unit = new CSuitItemTypeUnitConfig();
			unit.Init(pair.Value);
			AppendRoleTypeData(unit);
		}
	}

	void AppendRoleTypeData(CSuitItemTypeUnitConfig unit)
	{
		if(mapConfig.ContainsKey(unit.nID))
		{
			mapConfig[unit.nID] = unit;
		}
		else
		{
			mapConfig.Add(unit.nID,unit);
		}
	}

	public CSuitItemTypeUnitConfig GetUnitConfigByID(int nID)
	{
		if(mapConfig.ContainsKey(nID))
		{
			return mapConfig[nID];
		}
		return null;
	}

	//ItemType转换为 套装
	public CSuitItemTypeUnitConfig GetUnitConfigByItemTypeID(int nItemTypeID)
	{
		// Scans linearly in dictionary enumeration order and returns the first suit whose
		// IsFindByItemType accepts the type, or null when none does. GetAmountBySuit then gives 0
		// for such an item type.
		foreach(KeyValuePair<int,CSuitItemTypeUnitConfig> pair in mapConfig)
		{
			if(pair.Value.IsFindByItemType(nItemTypeID))
			{
				return pair.Value;
			}
		}
		return null;
	}

	public int GetAmountBySuit(int nItemTypeID,List<int>lstItemTypes)
	{
		CSuitItemTypeUnitConfig unit = GetUnitConfigByItemTypeID(nItemTypeID);
		if(unit != null)
		{
			return unit.GetAmountBySuit(lstItemTypes);
		}
		return 0;
	}
}
