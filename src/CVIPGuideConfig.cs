/*
 * Loads the VIP guide table from CSV keyed by vipLv and returns either the row for a given VIP
 * level or the first row in the table.
 */
using System.Collections.Generic;

//! VIP引导表
public class CVIPGuideConfig : SingletonConfig<CVIPGuideConfig>, IConfigLoader
{
    public string strFileName = "vip_guide.csv";

    Dictionary<int, CVIPGuideUnitConfig> mapConfig = new Dictionary<int, CVIPGuideUnitConfig>();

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
            CVIPGuideUnitConfig stItem = new CVIPGuideUnitConfig();
            stItem.Init(oData);
            AppendData(stItem);
        }

        return;
    }
	
	void AppendData(CVIPGuideUnitConfig unit)
	{
		// Keyed by vipLv, so two rows for the same level leave only the later one.
		if(mapConfig.ContainsKey(unit.vipLv))
        {
            mapConfig[unit.vipLv] = unit;
        }
        else
        {
            mapConfig.Add(unit.vipLv, unit);
        }
	}

	/// <summary>
	/// TryGetValue does the lookup in one step; a missing level gives null.
	/// </summary>
	public CVIPGuideUnitConfig GetVIPConfig(int lv) {
		CVIPGuideUnitConfig res;
		if (mapConfig.TryGetValue (lv, out res))
			return res;
		return null;
	}
	/// <summary>
	/// Returns whichever row the dictionary enumerates first, which is not necessarily the lowest
	/// vipLv, or null for an empty table. The foreach exits on its first iteration.
	/// </summary>
	public CVIPGuideUnitConfig GetVIPFirstConfig() {
        foreach (KeyValuePair<int,CVIPGuideUnitConfig> pair in mapConfig)
        {
            return pair.Value;
        }
        return null;
	}
}
