/*
 * Loads action.csv into a map keyed by action ID and serves lookups by that ID. LoaderConfig
 * passes the file name to the base class's LoadConfigData. LoaderSuccess parses the returned bytes
 * with CSVFileHelper, builds one CActionUnitConfig per row and adds each through AppendData.
 * GetData then reads the map.
 */
using System.Collections.Generic;
using UnityEngine;

public class CActionConfig : SingletonConfig<CActionConfig>, IConfigLoader
{
    public string strFileName = "action.csv";

    public const int ACTION_TYPE_NULL = 0;
    public const int ACTION_TYPE_MOVE = 1;
    public const int ACTION_TYPE_SLIP_MOVE = 2;
    public const int ACTION_TYPE_PORTAL = 3;
    public const int ACTION_TYPE_DISAPPEAR = 4;
    public const int ACTION_TYPE_DEAD = 5;

    public const int EFFECT_TARGET_TYPE_TRAP_POS = 0;
    public const int EFFECT_TARGET_TYPE_ROLE_POS = 1;
    public const int EFFECT_TARGET_TYPE_POS = 2;

    public const int TARGET_DAMAGE_TYPE_DAMAGE = 1;
    public const int TARGET_DAMAGE_TYPE_CURE = 2;

    public static int TARGET_TYPE_NULL = 0;
    public static int TARGET_TYPE_PLAYER = 1;
    public static int TARGET_TYPE_MONSTER = 2;

    private Dictionary<int, CActionUnitConfig> mapConfig = new Dictionary<int, CActionUnitConfig>();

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
        // A failed parse returns before Clear, so the previously loaded map stays in use.
        if (results == false)
        {
            return;
        }

        mapConfig.Clear();
        foreach (var item in data.mapData)
        {
            CActionUnitConfig unit = new CActionUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    /// <summary>
    /// A later row with the same nID replaces the earlier one instead of throwing, so the last
    /// duplicate row wins.
    /// </summary>
    public void AppendData(CActionUnitConfig unit)
    {
        int sName = unit.nID;
        if (mapConfig.ContainsKey(sName))
        {
            mapConfig[sName] = unit;
        }
        else
        {
            mapConfig.Add(sName, unit);
        }
    }

    /// <summary>
    /// Returns null for an unknown ID, so callers must check the result.
    /// </summary>
    public CActionUnitConfig GetData(int nID)
     {
         if (mapConfig.ContainsKey(nID))
         {
             return mapConfig[nID];
         }
         return null;
     }
}
