/*
 * Holds skill_area.csv rows as CSkillAreaUnitConfig objects in a dictionary keyed by nID. After
 * CSVFileHelper parses the buffer, LoaderSuccess clears the map and adds each row through
 * AppendData; GetData looks them up by ID.
 */
using System.Collections.Generic;

/// <summary>
/// 技能区域表配置数据类
/// </summary>
public class CSkillAreaConfig : SingletonConfig<CSkillAreaConfig>, IConfigLoader
{
	public string strFileName = "skill_area.csv";
	
	private Dictionary<int, CSkillAreaUnitConfig> mapConfig = new Dictionary<int, CSkillAreaUnitConfig>();

    public const int ACTION_TYPE_NULL          = 0;    //无表现
    public const int ACTION_TYPE_PULL_TO_CENTER = 1;    //拉向中心
	
	public CSkillAreaConfig() { }
	
    #region IConfigLoader 实现
    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    public new void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper file = new CSVFileHelper();
        bool ret = file.open(buf);
        if (!ret)
        {
            // A parse failure leaves the method before Clear, so data from the last good load is
            // kept.
            return;
        }
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in file.mapData)
        {
            CSkillAreaUnitConfig unit = new CSkillAreaUnitConfig();
            unit.Init(pair.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CSkillAreaUnitConfig unit)
    {
        // When two rows share an nID the later one overwrites the earlier, and GetData returns
        // null for IDs never added.
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
    }
    #endregion

    #region 业务
    public CSkillAreaUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }
    #endregion
}
