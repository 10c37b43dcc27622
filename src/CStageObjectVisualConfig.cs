/*
 * Loads the stage object visual table into a map keyed by nID: LoaderConfig passes the file name
 * to LoadConfigData, LoaderSuccess parses the bytes with CSVFileHelper and adds one unit per row
 * through AppendData, and GetData looks rows up.
 */
using System.Collections.Generic;

public class CStageObjectVisualConfig : SingletonConfig<CStageObjectVisualConfig>, IConfigLoader
{
    public string strFileName = "stage_object_visual.csv";
    Dictionary<int, CStageObjectVisualUnitConfig> mapConfig = new Dictionary<int, CStageObjectVisualUnitConfig>();
    #region mothed
    public CStageObjectVisualConfig()
    {
    }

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
        bool bCheck = helper.open(buf);
        // A failed parse returns before Clear, keeping the earlier rows.
        if (!bCheck)
        {
            return;
        }
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in helper.mapData)
        {
            CStageObjectVisualUnitConfig unitData = new CStageObjectVisualUnitConfig();
            unitData.Init(item.Value);
            AppendData(unitData);
        }
    }

    /// <summary>
    /// Replaces any row with the same nID, so a duplicate ID keeps the last one added.
    /// </summary>
    public void AppendData(CStageObjectVisualUnitConfig unit)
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

    /// <summary>
    /// Null when no row has this nID.
    /// </summary>
    public CStageObjectVisualUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }
    #endregion
}
