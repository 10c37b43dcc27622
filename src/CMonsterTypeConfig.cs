/*
 * Holds monster type rows from a CSV file keyed by ID, and lets callers pick out the ones tied to
 * a given duplicate ID. LoaderConfig asks the inherited loader for the file, and LoaderSuccess
 * parses the bytes it is given. If parsing fails, LoaderSuccess returns before clearing, so the
 * earlier data stays in place. Otherwise each row goes through AppendData, where a later row with
 * a repeated ID replaces the earlier one.
 */
using System.Collections.Generic;
using UnityEngine;

public class CMonsterTypeConfig : SingletonConfig<CMonsterTypeConfig>, IConfigLoader
{
    public string strFileName = "monster_type.csv";
    private Dictionary<int, CMonsterTypeUnitConfig> mapConfig = new Dictionary<int, CMonsterTypeUnitConfig>();

    public CMonsterTypeConfig()
    { }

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
        CSVFileHelper csvHelper = new CSVFileHelper();
        bool bSuccess = csvHelper.open(buf);

        if (!bSuccess)
        {
            return;
        }

        mapConfig.Clear();
        foreach (var item in csvHelper.mapData)
        {
            CMonsterTypeUnitConfig unit = new CMonsterTypeUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    private void AppendData(CMonsterTypeUnitConfig unit)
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

    //获取在副本内显示的怪物
    public List<CMonsterTypeUnitConfig> GetMonsterInDuplicateData(int nDuplicateID)
    {
        // A new list is built on each call and is empty when nothing matches; its order follows
        // the dictionary's enumeration order.
        List<CMonsterTypeUnitConfig> KList = new List<CMonsterTypeUnitConfig>();
        foreach (var v in mapConfig)
        {
            if (v.Value != null)
            {
                if (v.Value.nDuplicateID == nDuplicateID)
                {
                    KList.Add(v.Value);
                }
            }
        }
        return KList;
    }
}
