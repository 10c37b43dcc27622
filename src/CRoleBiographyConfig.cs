/*
 * Loads generals_biographies.csv into CRoleBiographyUnitConfig objects, keyed by each unit's
 * nRoleType rather than by a row ID. LoaderSuccess parses the buffer with CSVFileHelper and stores
 * every row through AppendRoleTypeData. GetUnitConfigByRoleType reads the map.
 */
using System.Collections.Generic;

public class CRoleBiographyConfig : SingletonConfig<CRoleBiographyConfig>, IConfigLoader
{
    public string strFileName = "generals_biographies.csv";

    Dictionary<int, CRoleBiographyUnitConfig> mapConfig = new Dictionary<int, CRoleBiographyUnitConfig>();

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
        // If the buffer cannot be opened, nothing is cleared and earlier data remains.
        if (bOpen == false)
            return;

        mapConfig.Clear();

        // read data
        foreach (var item in helper.mapData)
        {
            // create unit
            CRoleBiographyUnitConfig unit = new CRoleBiographyUnitConfig();
            unit.Init(item.Value);
            //添加
            AppendRoleTypeData(unit);
        }
    }

    void AppendRoleTypeData(CRoleBiographyUnitConfig unit)
    {
        // Only one unit is kept per role type: a later row with the same nRoleType replaces the
        // earlier one.
        if (mapConfig.ContainsKey(unit.nRoleType))
        {
            mapConfig[unit.nRoleType] = unit;
        }
        else
        {
            mapConfig.Add(unit.nRoleType, unit);
        }
    }

    #endregion

    /// <summary>
    /// Null when no row carried this role type.
    /// </summary>
    public CRoleBiographyUnitConfig GetUnitConfigByRoleType(int nRoleType)
    {
        if (mapConfig.ContainsKey(nRoleType))
            return mapConfig[nRoleType];
        return null;
    }
};
