#region Logs
// CreateDate:      8/30/2016  11:38:23 AM
// Description:     主界面名望克制配置表
#endregion
using System.Collections.Generic;

/// <summary>
/// Stores counter relations between fame types, keyed by the pair (nHonorID, nAgainstID).
/// </summary>
public class CHonorAgainstConfig : SingletonConfig<CHonorAgainstConfig>, IConfigLoader
{
    public string strFileName = "dict_honor_against.csv";

    Dictionary<KeyValuePair<int, int>, CHonorAgainstUnitConfig> mapConfig = new Dictionary<KeyValuePair<int, int>, CHonorAgainstUnitConfig>();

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
        bool ret = csv.open(buf);
        if (!ret)
            return;

        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csv.mapData)
        {
            CHonorAgainstUnitConfig unit = new CHonorAgainstUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CHonorAgainstUnitConfig unit)
    {
        // A repeated pair replaces the earlier row; the reversed pair is a separate key.
        KeyValuePair<int, int> Key = new KeyValuePair<int, int>(unit.nHonorID, unit.nAgainstID);
        if (mapConfig.ContainsKey(Key))
        {
            mapConfig[Key] = unit;
        }
        else
        {
            mapConfig.Add(Key, unit);
        }
    }

    /// <summary>
    /// 根据名望获得克制名望ID和克制比值
    /// </summary>
    /// <param name="nAreaID"></param>
    /// <param name="nRate"></param>
    /// <returns></returns>
    public int GetAgainstID(int nAreaID, ref int nRate)
    {
        int nAgainstID = 0;
        nRate = 0;
        // Matches the area on either side of the pair and returns the other side, together with
        // that row's rate. The rate is the same whichever side matched. Example: row (3,5) with
        // rate 20 and nAreaID 5 gives 3 and nRate 20. If several rows match, the last one visited
        // wins; if none match, both outputs are 0.
        foreach (var item in mapConfig)
        {
            if (item.Key.Key == nAreaID || item.Key.Value == nAreaID)
            {
                nRate = item.Value.nAgainstRate;
                if (item.Key.Key == nAreaID)
                {
                    nAgainstID = item.Key.Value;
                }
                else
                {
                    nAgainstID = item.Key.Key;
                }
            }
        }
        return nAgainstID;
    }
}
