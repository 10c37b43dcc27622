/*
 * Loads the weapon visual table from CSV into a dictionary keyed by nID and returns single rows by
 * ID, with null when the ID is absent.
 */
using System.Collections.Generic;

//! 武器化妆表
public class CWeaponVisualConfig : SingletonConfig<CWeaponVisualConfig>, IConfigLoader
{
    public string strFileName = "weapon_visual.csv";

    Dictionary<int, CWeaponVisualUnitConfig> mapConfig = new Dictionary<int, CWeaponVisualUnitConfig>();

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
        // A failed parse returns early, before Clear, so the table still holds its last successful
        // load.
        if (readerHelper.open(buf) == false)
        {
            return;
        }

        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in readerHelper.mapData)
        {
            CSVFileHelper.stTrunkData oData = pair.Value;
            CWeaponVisualUnitConfig stItem = new CWeaponVisualUnitConfig();
            stItem.Init(oData);
            AppendData(stItem);
        }

        return;
    }
	
	/// <summary>
	/// Public entry point that replaces the row for an existing nID instead of adding a second one.
	/// </summary>
	public void AppendData(CWeaponVisualUnitConfig unit)
	{
		if(mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
	}
	
	public CWeaponVisualUnitConfig GetData(int nID)
	{
		if(mapConfig.ContainsKey(nID) == true)
        {
            return mapConfig[nID];
        }
        return null;
	}
}
