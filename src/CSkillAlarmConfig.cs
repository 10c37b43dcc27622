/*
 * Keeps skill_alarm.csv rows as CSkillAlarmUnitConfig objects in a dictionary keyed by nID.
 * LoaderSuccess fills the dictionary through AppendData, and GetData reads it, returning null for
 * a missing ID.
 */
using System.Collections.Generic;

/// <summary>
/// 技能预警表配置数据类
/// </summary>
public class CSkillAlarmConfig : SingletonConfig<CSkillAlarmConfig>, IConfigLoader
{
	public string strFileName = "skill_alarm.csv";
		
	private Dictionary<int, CSkillAlarmUnitConfig> mapConfig = new Dictionary<int, CSkillAlarmUnitConfig>();

    public const int SKILL_TYPE_SELF     = 0; //作用于自己
    public const int SKILL_TYPE_TARGET   = 1; //作用于目标
	
	public CSkillAlarmConfig() { }
	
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
        // If the buffer fails to parse, the method returns before Clear and the earlier rows stay
        // loaded.
        if (!ret)
        {
            return;
        }
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in file.mapData)
        {
            CSkillAlarmUnitConfig unit = new CSkillAlarmUnitConfig();
            unit.Init(pair.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CSkillAlarmUnitConfig unit)
    {
        // A duplicate nID replaces the stored unit, so the last row in the file with that ID wins;
        // because AppendData is public, units added later can also replace loaded ones.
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
    public CSkillAlarmUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }
    #endregion
}
