/*
 * Holds skill_sound.csv rows as CSkillSoundUnitConfig objects in a dictionary keyed by nID.
 * LoaderSuccess parses the buffer, empties the map and passes every row to AppendData; GetData
 * returns the unit for an ID or null.
 */
using System.Collections.Generic;

/// <summary>
/// 技能资源配置数据类
/// </summary>
public class CSkillSoundConfig : SingletonConfig<CSkillSoundConfig>, IConfigLoader
{
	public string strFileName = "skill_sound.csv";
	
	private Dictionary<int, CSkillSoundUnitConfig> mapConfig = new Dictionary<int, CSkillSoundUnitConfig>();
	
	public CSkillSoundConfig() { }
	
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
            // Returning here skips Clear, so a bad buffer does not wipe rows already loaded.
            return;
        }
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in file.mapData)
        {
            CSkillSoundUnitConfig unit = new CSkillSoundUnitConfig();
            unit.Init(pair.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CSkillSoundUnitConfig unit)
    {
        // A repeated nID overwrites the stored unit instead of failing, so the last one added is
        // kept.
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
    public CSkillSoundUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }
    #endregion
}
