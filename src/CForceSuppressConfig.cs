/*
 * Loads force-suppression rows from a CSV buffer into a map keyed by nID, then finds the row whose
 * type matches and whose range holds a given value.
 */
using System.Collections.Generic;
using UnityEngine;

public class CForceSuppressConfig : SingletonConfig<CForceSuppressConfig>, IConfigLoader
{
    /// <summary>
    /// These values are matched against each row's nType in GetForceSuppressData.
    /// </summary>
    public const int TYPE_PVP = 1;
    public const int TYPE_PVE_PLAYER = 2;
    public const int TYPE_PVE_MONSTER = 3;

    public string strFileName = "force_suppress.csv";

    private Dictionary<int, CForceSuppressUnitConfig> mapConfig = new Dictionary<int, CForceSuppressUnitConfig>();

    /// <summary>
    /// IConfigLoader接口成员函数
    /// </summary>
    /// <returns></returns>
    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    /// <summary>
    /// IConfigLoader接口成员函数
    /// </summary>
    public void LoaderConfig()
    {
        LoadConfigData(strFileName);

    }

    /// <summary>
    /// IConfigLoader接口成员函数
    /// </summary>
    /// <param name="strFileName"></param>
    /// <param name="buf"></param>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper csvLoader = new CSVFileHelper();
        bool res = csvLoader.open(buf);
        // A failed parse returns before Clear, so the previous rows are kept.
        if (!res)
        {
            return;
        }
        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csvLoader.mapData)
        {
            CForceSuppressUnitConfig unit = new CForceSuppressUnitConfig();
            unit.Init(item.Value);

            AppendData(unit);
        }
    }

    public void AppendData(CForceSuppressUnitConfig unit)
    {
        // Rows sharing an nID overwrite each other, and the one enumerated last is kept.
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
    }

    public CForceSuppressUnitConfig GetForceSuppressData(int type, int param)
    {
        foreach (KeyValuePair<int, CForceSuppressUnitConfig> item in mapConfig)
        {
            CForceSuppressUnitConfig unit = item.Value;
            // Both bounds are exclusive: with nMin 10 and nMax 20, param 15 matches but 10 and 20
            // do not. If ranges of one type overlap, the row the map enumerates first wins. Null
            // means no row covers param.
            if (unit.nType == type && param > unit.nMin && param < unit.nMax)
            {
                return unit;
            }
        }
        return null;
    }
}
