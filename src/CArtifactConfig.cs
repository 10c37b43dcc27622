/*
 * Holds two artifact tables: dict_artifact.csv keyed by artifact ID, and dict_artifact_refine.csv
 * keyed by refine row ID. Each class loads its own file and replaces a duplicate ID with the later
 * row. A failed parse leaves the previous table untouched. The artifact table serves a sorted ID
 * list and lookup by ID, and the refine table is searched by artifact ID plus refine type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CArtifactConfig : SingletonConfig<CArtifactConfig>, IConfigLoader
{
    //神兵解锁条件
    public enum ARTIFACT_UNLOCK_REQUEST_TYPE
    {
        NONE = 0,                   //不合法的类型
        PLAYER_LEVEL = 1,           //主公等级条件
        GENERALS_ACTIVE = 2,        //单个武将激活条件
        GENERALS_STAR_TOTAL = 3,    //所有将领等级总条件
        JING_JIE_LEVEL = 4,         //主公境界等级条件
        EQUIP_UPGRADE_TOTAL = 5,    //装备总强化等级
        FIGHT_FORCE = 6,            //战力

        NORMAL_DUPLICATE_PASS = 7,  //通过普通副本几章
        ESSENSE_DUPLICATE_PASS = 8, //通过精英副本几章
    };

    public const int MAX_ARTIFACT_CNT = 10;
    public const int MAX_ARTIFACT_ATTR_CNT = 5;
    public const int ARTIFACT_NIL = -1;

    public string strFileName = "dict_artifact.csv";

    private Dictionary<int, CArtifactUnitConfig> mapConfig = new Dictionary<int, CArtifactUnitConfig>();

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
        CSVFileHelper data = new CSVFileHelper();
        bool results = data.open(buf);
        if (results == false)
        {
            return;
        }

        mapConfig.Clear();
        foreach (var item in data.mapData)
        {
            CArtifactUnitConfig unit = new CArtifactUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    /// <summary>
    /// A repeated nID overwrites the earlier row instead of throwing.
    /// </summary>
    private void AppendData(CArtifactUnitConfig unit)
    {
        int key = unit.nID;
        if (mapConfig.ContainsKey(key))
        {
            mapConfig[key] = unit;
        }
        else
        {
            mapConfig.Add(key, unit);
        }
    }

    /// <summary>
    /// Skips key 0, so a row with ID 0 never appears in the list, and sorts the rest in ascending
    /// order. An empty table gives an empty list.
    /// </summary>
    public List<int> GetArtifactIDList()
    {
        List<int> tyArtifactIDList = new List<int>();
        foreach (KeyValuePair<int, CArtifactUnitConfig> item in mapConfig)
        {
            if (item.Key != 0)
            {
                tyArtifactIDList.Add(item.Key);
            }
        }

        if (tyArtifactIDList.Count > 0)
        {
            tyArtifactIDList.Sort();
        }
     
        return tyArtifactIDList;
    }

    /// <summary>
    /// Returns null for an unknown ID.
    /// </summary>
    public CArtifactUnitConfig GetArtifactUnitConfigByID(int nID)
    {
        CArtifactUnitConfig tyArtifactUnitConfig = null;
        if (mapConfig.ContainsKey(nID))
        {
            tyArtifactUnitConfig = mapConfig[nID];
        }
        return tyArtifactUnitConfig;
    }
}

public class CArtifactRefineConfig : SingletonConfig<CArtifactRefineConfig>, IConfigLoader
{
    /// <summary>
    /// These values are compared with a row's nType as ints, so they must match the type column of
    /// the refine file.
    /// </summary>
    public enum REFINE_TYPE
    {
        STONE = 1,           // 石头洗炼
        MONEY = 2,           // 铜币洗炼
        EMONEY = 3,         // emoney洗炼
    }

    public string strFileName = "dict_artifact_refine.csv";

    private Dictionary<int, CArtifactRefineUnitConfig> mapConfig = new Dictionary<int, CArtifactRefineUnitConfig>();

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
        CSVFileHelper data = new CSVFileHelper();
        bool results = data.open(buf);
        if (results == false)
        {
            return;
        }

        mapConfig.Clear();
        foreach (var item in data.mapData)
        {
            CArtifactRefineUnitConfig unit = new CArtifactRefineUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    /// <summary>
    /// As in the artifact table, a later row with the same nID replaces the earlier one.
    /// </summary>
    private void AppendData(CArtifactRefineUnitConfig unit)
    {
        int key = unit.nID;
        if (mapConfig.ContainsKey(key))
        {
            mapConfig[key] = unit;
        }
        else
        {
            mapConfig.Add(key, unit);
        }
    }

    /// <summary>
    /// Linear scan that returns the first row with both a matching artifact ID and a matching
    /// refine type, or null. If several rows match, the one returned follows the dictionary's
    /// enumeration order.
    /// </summary>
    public CArtifactRefineUnitConfig GetArtifactRefineConfig(int nArtifactID, REFINE_TYPE forgeType)
    {
        foreach (KeyValuePair<int, CArtifactRefineUnitConfig> item in mapConfig)
        {
            if (item.Value.nArtifactID == nArtifactID && item.Value.nType == (int)forgeType)
            {
                return item.Value;
            }
        }
        return null;
    }
}
