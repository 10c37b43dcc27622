/*
 * Loads the VIP table from CSV keyed by nLevel, so each VIP level has one row and a repeated level
 * keeps the last row read. Callers can look up a level, list the rows that have an ad icon, or ask
 * for the highest level.
 */
using System.Collections.Generic;

//! VIP表
public class CVIPConfig : SingletonConfig<CVIPConfig>, IConfigLoader
{
    public string strFileName = "vip.csv";

    Dictionary<int, CVIPUnitConfig> mapConfig = new Dictionary<int, CVIPUnitConfig>();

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
        CSVFileHelper readerHelper = new CSVFileHelper();
        if (readerHelper.open(buf) == false)
        {
            return;
        }

        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in readerHelper.mapData)
        {
            CSVFileHelper.stTrunkData oData = pair.Value;
            CVIPUnitConfig stItem = new CVIPUnitConfig();
            stItem.Init(oData);
            AppendRoleTypeData(stItem);
        }

        return;
    }

    void AppendRoleTypeData(CVIPUnitConfig unit)
    {
		if(mapConfig.ContainsKey(unit.nLevel))
        {
            mapConfig[unit.nLevel] = unit;
        }
        else
        {
            mapConfig.Add(unit.nLevel, unit);
        } 
    }

    /// <summary>
    /// Returns null for any level without a row.
    /// </summary>
    public CVIPUnitConfig GetVIPConfig(int nVIPLevel)
    {
		if(mapConfig.ContainsKey(nVIPLevel))
        {
            return mapConfig[nVIPLevel];
        }
        return null;
    }

    /// <summary>
    /// Collects the rows whose nADIcon is positive, in enumeration order. A zero or negative
    /// nADIcon excludes the row, and when nothing matches the result is an empty list rather than
    /// null.
    /// </summary>
    public List<CVIPUnitConfig> GetHasADIconConigs()
    {
        List<CVIPUnitConfig> vipGroupConigs = new List<CVIPUnitConfig>();

        foreach (KeyValuePair<int,CVIPUnitConfig> pair in mapConfig)
        {
            if(pair.Value != null && pair.Value.nADIcon > 0)
            {
                vipGroupConigs.Add(pair.Value);
            }
        }

        return vipGroupConigs;
    }

    /// <summary>
    /// Starts from 0, so an empty table, or one with only zero or negative levels, reports 0.
    /// Example: levels 1, 2 and 5 give 5.
    /// </summary>
    public int GetMaxVIPLevel()
    {
        int nMaxLevel = 0;
        foreach (KeyValuePair<int, CVIPUnitConfig> pair in mapConfig)
        {
            if (pair.Value.nLevel > nMaxLevel)
            {
                nMaxLevel = pair.Value.nLevel;
            }
        }
        return nMaxLevel;
    }
}
