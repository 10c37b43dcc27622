/*
 * Loads map.csv into entries keyed by nID and resolves a map id to its entry, scene id and map
 * type. GetMapConfigByMapID is the common entry point for the scene and type getters. Any id at or
 * above the family-zone head reported by CConfig.Config is redirected to the single family-zone
 * map id. A later row with a repeated nID replaces the earlier one, and a parse failure leaves the
 * previous data.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMapConfig : SingletonConfig<CMapConfig>, IConfigLoader 
{
    public string strFileName = "map.csv";
    //配置数据
    private Dictionary<int, CMapUnitConfig> mapConfig = new Dictionary<int, CMapUnitConfig>();

    public CMapConfig()
    {
    }

    #region 接口实现

    public bool IsNeedConvertEncoding() 
    {
		return(true);
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper helper = new CSVFileHelper();
        bool ret = helper.open(buf);

        if (false == ret)
        {
            return;
        }

        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in helper.mapData)
        {
            CMapUnitConfig unit	= new CMapUnitConfig ();
			unit.Init(item.Value);
			AppendData(unit);
		}
    }
    #endregion

    #region 数据操作

    public void AppendData(CMapUnitConfig unit)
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

    public CMapUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }

        return null;
    }

    public CMapUnitConfig GetMapConfigByMapID(int nMapID)
    {
        // Every id from the head upward shares one config, so ids in that range need no rows of
        // their own; lower ids are looked up as given.
        if(nMapID >= CConfig.Config.GetFamilyZoneMapIDHead())
        {
            return GetData(CConfig.Config.GetFamilyZoneMapID());
        }

        return GetData(nMapID);
    }

    public int GetSceneIDByMapID(int nMapID)
    {
        CMapUnitConfig data = GetMapConfigByMapID(nMapID);
        if(data != null)
        {
            return data.nSceneID;
        }

        // Returns 0 when the map id resolves to no entry.
        return 0;
    }

    public int GetMapTypeByMapID(int nMapID)
    {
        CMapUnitConfig data = GetMapConfigByMapID(nMapID);
        if (data != null)
        {
            return data.nType;
        }

        // Returns 0 when no entry is found, the same fallback as GetSceneIDByMapID.
        return 0;
    }


    #endregion
}
