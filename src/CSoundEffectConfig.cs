/*
 * Loads sound_effect.csv into soundConfig, a dictionary of CSoundEffectUnitConfig keyed by nID. A
 * role's entry is found by comparing its role type ID with each row's nID. LoaderSuccess parses
 * with CSVFileHelper, clears the map and adds rows through the private AppendData, so entries come
 * only from a load.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 人物配音配置数据类
/// </summary>
public class CSoundEffectConfig : SingletonConfig<CSoundEffectConfig>, IConfigLoader
{
    public string strFileName = "sound_effect.csv";

    private Dictionary<int, CSoundEffectUnitConfig> soundConfig = new Dictionary<int, CSoundEffectUnitConfig>();

    public CSoundEffectConfig() { }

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
            // A failed parse returns before Clear, keeping the entries from the earlier load.
            return;
        }
        soundConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in file.mapData)
        {
            CSoundEffectUnitConfig unit = new CSoundEffectUnitConfig();
            unit.Init(pair.Value);
            AppendData(unit);
        }
    }

    private void AppendData(CSoundEffectUnitConfig unit)
    {
        if (soundConfig.ContainsKey(unit.nID))
        {
            soundConfig[unit.nID] = unit;
        }
        else
        {
            soundConfig.Add(unit.nID, unit);
        }
    }
    #endregion

    #region 业务
    public CSoundEffectUnitConfig GetRoleSoundEffect(int nRoleTypeID)
    {
        // Scans every entry and returns the first whose nID equals nRoleTypeID, or null when none
        // does; since entries are keyed by their nID, at most one can match.
        foreach (KeyValuePair<int, CSoundEffectUnitConfig> pair in soundConfig)
        {
            if (pair.Value.nID == nRoleTypeID)
            {
                return pair.Value;
            }
        }
        return null;
    }
    #endregion
}
