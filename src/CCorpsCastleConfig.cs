/*
 * Holds the castle rows of a CSV table in a dictionary keyed by row ID and answers lookups over
 * them. LoaderConfig hands the file name to the base loader, and LoaderSuccess then parses the
 * returned bytes, rebuilds the dictionary and fills it row by row through AppendData. The query
 * methods only read that dictionary, so they return empty results until a load has succeeded.
 */
using System;
using System.Collections.Generic;

public class CCorpsCastleConfig : SingletonConfig<CCorpsCastleConfig>, IConfigLoader
{
    public string strFileName = "dict_corp_war.csv";
	private Dictionary<int, CCorpsCastleUnitConfig> mapConfig = new Dictionary<int, CCorpsCastleUnitConfig>();

    #region IConfigLoader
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
        // If the buffer yields no record, the method returns before Clear, so data from an earlier
        // successful load stays in place.
        if (!bHaveRecord)
        {
            return;
        }

		mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in csv.mapData)
        {
            CCorpsCastleUnitConfig unitConfig = new CCorpsCastleUnitConfig();
            unitConfig.Init(kvp.Value);
            AppendData(unitConfig);
        }
    }
    #endregion

	private void AppendData(CCorpsCastleUnitConfig unit)
	{
		// A repeated nID overwrites instead of throwing, so the row enumerated last wins.
		if( mapConfig.ContainsKey( unit.nID ) )
		{
			mapConfig[ unit.nID ] = unit;
		}
		else
		{
			mapConfig.Add( unit.nID, unit );
		}
	}

	public CCorpsCastleUnitConfig GetCorpsCastleUnitConfigByID( int nID )
	{
		CCorpsCastleUnitConfig config = null;
		if( mapConfig.ContainsKey( nID ) )
		{
			config = mapConfig[ nID ];
		}
		return config;
	}

	public List<int> GetCastleIDList()
	{
		List<int> listCastleID = new List<int>();
		foreach( KeyValuePair<int, CCorpsCastleUnitConfig> kvp in mapConfig )
		{
            // Key 0 is left out of the list, and GetCastleIDByMapID also uses 0 to mean no match.
            if(kvp.Key != 0)
            {
                listCastleID.Add(kvp.Key);
            }
		}
		//排序
		if( listCastleID.Count > 0 )
		{
			listCastleID.Sort();
		}

		return listCastleID;
	}

	public int GetCastleIDByMapID( int nMapID )
	{
		// Returns the key of the first entry, in dictionary enumeration order, whose nMapID
		// matches, and 0 when none does.
		foreach( KeyValuePair<int, CCorpsCastleUnitConfig> kvp in mapConfig )
		{
			if( kvp.Value != null && kvp.Value.nMapID == nMapID )
			{
				return kvp.Key;
			}
		}
		return 0;
	}

	public string GetCastleLevelText( int nCityLevel )
	{
		string strLevel = string.Empty;
		// Only levels 1 to 3 have a text; any other level returns an empty string.
		if( nCityLevel == 1 )
		{
			strLevel = CConfig.CString.GetStr( "city_level_1" );
		}
		else if( nCityLevel == 2 )
		{
			strLevel = CConfig.CString.GetStr( "city_level_2" );
		}
		else if( nCityLevel == 3 )
		{
			strLevel = CConfig.CString.GetStr( "city_level_3" );
		}

		return strLevel;
	}
}
