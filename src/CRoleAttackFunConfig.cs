/*
 * Parses role_attack_fun.csv into CRoleAttackFunUnitConfig objects keyed by nID and answers
 * lookups by that ID. LoaderConfig forwards strFileName to the inherited LoadConfigData.
 * LoaderSuccess opens the buffer with CSVFileHelper, initialises one unit per row and merges it
 * through AppendData.
 */
using System.Collections.Generic;

public class CRoleAttackFunConfig : SingletonConfig<CRoleAttackFunConfig>, IConfigLoader
{

    public const int HIT_TYPE_EFFECT_HIT_BACK = 1;
    public const int HIT_TYPE_EFFECT_HIT_FLY = 2;

    public string strFileName = "role_attack_fun.csv";

    Dictionary<int, CRoleAttackFunUnitConfig> mapConfig = new Dictionary<int, CRoleAttackFunUnitConfig>();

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
        // On a failed open the old map is left untouched, because the return comes before Clear.
        if (bOpen == false)
            return;

        mapConfig.Clear();

        // read data
        foreach (var item in helper.mapData)
        {
            CRoleAttackFunUnitConfig unit = new CRoleAttackFunUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CRoleAttackFunUnitConfig unit)
    {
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
    /// Returns null when nID was never loaded, so callers must test the result before use.
    /// </summary>
    public CRoleAttackFunUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
            return mapConfig[nID];

        return null;
    }

}
