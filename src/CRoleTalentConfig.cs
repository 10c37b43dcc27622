/*
 * Loads talent rows keyed by nID and returns one by ID, or null when the ID is missing. A reload
 * replaces the table only after the CSV buffer opens, and a repeated ID keeps the last row.
 */
using System.Collections.Generic;

public class CRoleTalentConfig : SingletonConfig<CRoleTalentConfig>, IConfigLoader 
{
    public string strFileName = "dict_talent_new.csv";
    private Dictionary<int, CRoleTalentUnitConfig> mapConfig = new Dictionary<int, CRoleTalentUnitConfig>();


    public CRoleTalentConfig()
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
        CSVFileHelper csvFileHelper = new CSVFileHelper();
        bool bOpen = csvFileHelper.open(buf);
        if (!bOpen)
        {
            return;
        }
        // Cleared only after a successful open, so a bad buffer leaves the old talents in place.
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> data in csvFileHelper.mapData)
        {
            CRoleTalentUnitConfig unit = new CRoleTalentUnitConfig();
            unit.Init(data.Value);
            AppendRoleSkinData(unit);
        }
    }

    void AppendRoleSkinData(CRoleTalentUnitConfig unit)
    {
        // A repeated nID overwrites the earlier row, so the last row in file order wins.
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
    /// Returns null for an unknown talent type ID.
    /// </summary>
    public CRoleTalentUnitConfig GetConfigByID(int nTalentTypeID)
    {
        if (mapConfig.ContainsKey(nTalentTypeID))
        {
            return mapConfig[nTalentTypeID];
        }
        return null;
    }
}
