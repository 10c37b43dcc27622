/*
 * Holds the rows of role_attack_sound.csv as CRoleAttackSoundUnitConfig objects keyed by nID.
 * LoaderSuccess parses the given buffer with CSVFileHelper, clears the map only after a successful
 * open, and adds one unit per row via AppendData. GetData is the read side.
 */
using System.Collections.Generic;

public class CRoleAttackSoundConfig : SingletonConfig<CRoleAttackSoundConfig>, IConfigLoader
{
    public string strFileName = "role_attack_sound.csv";

    Dictionary<int, CRoleAttackSoundUnitConfig> mapConfig = new Dictionary<int, CRoleAttackSoundUnitConfig>();

    #region Load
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
        CSVFileHelper helper = new CSVFileHelper();

        // open
        bool bOpen = helper.open(buf);
        if (bOpen == false)
            return;

        mapConfig.Clear();

        // read data
        foreach (var item in helper.mapData)
        {
            // create unit
            CRoleAttackSoundUnitConfig unit = new CRoleAttackSoundUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CRoleAttackSoundUnitConfig unit)
    {
        // Duplicate nID values do not throw: the later row overwrites the earlier one.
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

    /// <summary>
    /// Yields null for an unknown nID rather than a default unit.
    /// </summary>
    public CRoleAttackSoundUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
            return mapConfig[nID];

        return null;
    }

}
