/*
 * Reads generals_info.csv into a map from role type to a description string, and returns the text
 * for a role type on request.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRoleInfoConfig : SingletonConfig<CRoleInfoConfig>, IConfigLoader
{
    public string strFileName = "generals_info.csv";

    Dictionary<int, string> disConfig = new Dictionary<int, string>();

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

        disConfig.Clear();

        // read data
        foreach (var item in helper.mapData)
        {
            // create unit
            CSVFileHelper.stTrunkData trunkData = item.Value;
            // Column 0 is parsed as the integer role type and column 1 is taken as the description
            // text.
            int i = 0;
            int nRoleType = trunkData.GetValueI(i++);
            string strDesc = trunkData.GetValue(i++);
            // Unlike the unit-based configs, the first row for a role type is kept and later
            // duplicates are ignored.
            if (!disConfig.ContainsKey(nRoleType))
            {
                disConfig.Add(nRoleType, strDesc);
            }
        }
    }

    #endregion

    /// <summary>
    /// Gives string.Empty, not null, for an unknown role type.
    /// </summary>
    public string GetRoleDesc(int nRoleType)
    {
        if (disConfig.ContainsKey(nRoleType))
        {
            return disConfig[nRoleType];
        }
        return string.Empty;
    }
};
