/*
 * Loads the dungeon camera CSV into a dictionary keyed by nID and returns single entries by ID.
 */
using System.Collections.Generic;

public class CDuplicateCameraConfig : SingletonConfig<CDuplicateCameraConfig>, IConfigLoader
{
    public string strFileName = "duplicate_camera.csv";
    private Dictionary<int, CDuplicateCameraUnitConfig> mapConfig = new Dictionary<int, CDuplicateCameraUnitConfig>();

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
        bool bHaveRecord = csv.open(buf);
        // A buffer with no records leaves the existing map untouched, because Clear comes after
        // this check.
        if (!bHaveRecord)
        {
            return;
        }

		mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in csv.mapData)
        {
            CDuplicateCameraUnitConfig unitConfig = new CDuplicateCameraUnitConfig();
            unitConfig.Init(kvp.Value);
           	AppendDuplicateData(unitConfig);
        }
    }

	private void AppendDuplicateData(CDuplicateCameraUnitConfig unit)
	{
		// Later rows with the same nID replace earlier ones.
		if( mapConfig.ContainsKey( unit.nID ) )
		{
			mapConfig[ unit.nID ] = unit;
		}
		else
		{
			mapConfig.Add( unit.nID, unit );
		}
	}

	/// <summary>
	/// Returns the whole unit config, or null when the ID is absent.
	/// </summary>
	public CDuplicateCameraUnitConfig GetDuplicateTypeByID( int nID )
	{
		if( mapConfig.ContainsKey( nID ) )
		{
			return mapConfig[ nID ];
		}
		return null;
	}
}
