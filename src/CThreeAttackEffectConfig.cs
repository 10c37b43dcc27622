/*
 * Loads three_attack_effect.csv into a map of CThreeAttackEffectUnitConfig keyed by nID.
 * LoaderSuccess clears the map only after the CSV opens, then adds one unit per row through
 * AppendData. GetData returns the unit for an ID, or null when the ID is absent.
 */
using System.Collections.Generic;

public class CThreeAttackEffectConfig : SingletonConfig<CThreeAttackEffectConfig>, IConfigLoader
{
	//配置文件名
	public  string strFileName = "three_attack_effect.csv";

	//数据词典
	Dictionary<int,CThreeAttackEffectUnitConfig> mapConfig = new Dictionary<int, CThreeAttackEffectUnitConfig>();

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
			CThreeAttackEffectUnitConfig unit = new CThreeAttackEffectUnitConfig();
			unit.Init(pair.Value);
			AppendData(unit);
		}
	}

	/// <summary>
	/// A repeated nID replaces the earlier unit, so the last row with that ID wins.
	/// </summary>
	public void AppendData(CThreeAttackEffectUnitConfig unit)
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

	public CThreeAttackEffectUnitConfig GetData(int nID)
	{
		if(mapConfig.ContainsKey(nID))
		{
			return mapConfig[nID];
		}
		return null;
	}
}
