/*
 * Loads the death skill CSV table into a dictionary keyed by nID and serves single-row lookups
 * through GetData.
 */
using System.Collections.Generic;

public class CDeathSkillConfig : SingletonConfig<CDeathSkillConfig>, IConfigLoader
{
    public const int TARGET_TYPE_FRIENDLY = 1;  //友方目标，队伍中全部
    public const int TARGET_TYPE_ENEMY = 2;     //敌方目标

    public string strFileName = "death_skill.csv";
    private Dictionary<int, CDeathSkillUnitConfig> mapConfig = new Dictionary<int, CDeathSkillUnitConfig>();
	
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
        // An empty or unreadable buffer returns before Clear, keeping any earlier table.
        bool bHaveRecord = csv.open(buf);
        if (!bHaveRecord)
        {
            return;
        }

		mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in csv.mapData)
        {
            CDeathSkillUnitConfig unitConfig = new CDeathSkillUnitConfig();
            unitConfig.Init(kvp.Value);
            AppendData(unitConfig);
        }
    }
    #endregion
	public void AppendData(CDeathSkillUnitConfig unit)
	{
		// A duplicate nID replaces the earlier entry, and because AppendData is public, rows can
		// also be added or replaced after loading.
		if( mapConfig.ContainsKey( unit.nID ) )
		{
			mapConfig[ unit.nID ] = unit;
		}
		else
		{
			mapConfig.Add( unit.nID, unit );
		}
	}

	//获取数据
	public CDeathSkillUnitConfig GetData( int nID )
	{
		// Returns null rather than throwing for an unknown ID.
		if( mapConfig.ContainsKey( nID ) )
		{
			return mapConfig[ nID ];
		}
		return null;
	}
}
