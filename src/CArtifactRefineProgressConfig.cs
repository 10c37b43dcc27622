/*
 * Holds artifact refine progress rows keyed by integer ID. LoaderConfig passes the CSV file name
 * to the inherited loader. LoaderSuccess parses the returned bytes, builds one unit per row and
 * stores each through AppendData. GetArtifactRefineProgressUnitConfigByID answers lookups from the
 * same map, which stays empty until a load succeeds.
 */
using System.Collections.Generic;

public class CArtifactRefineProgressConfig : SingletonConfig<CArtifactRefineProgressConfig> 
    , IConfigLoader
{
    public string strFileName = "dict_artifact_refine_progress.csv";
    private Dictionary<int, CArtifactRefineProgressUnitConfig> mapConfig = new Dictionary<int, CArtifactRefineProgressUnitConfig>();

    //interface impl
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
        CSVFileHelper csv	    = new CSVFileHelper();
        bool          bSuccess  = csv.open(buf);
        // If the buffer fails to parse, the method returns before the clear, so rows from an
        // earlier load stay in place.
        if (!bSuccess)
        {
            return;
        }
        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csv.mapData)
        {
            CArtifactRefineProgressUnitConfig unit = new CArtifactRefineProgressUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);

        }
    }

    void AppendData(CArtifactRefineProgressUnitConfig unit)
    {
        // When two rows share an ID, the unit enumerated later replaces the earlier one instead of
        // Add throwing.
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
    }

    #region Module Interface
    public CArtifactRefineProgressUnitConfig GetArtifactRefineProgressUnitConfigByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }
    #endregion
}
