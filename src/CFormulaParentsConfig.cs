/*
 * Loads formula-parent rows from a CSV buffer into a map keyed by iItemID, and
 * GetFormulaTypeUnitConfig looks up a row by that item id.
 */
using System.Collections.Generic;
using UnityEngine;

public class CFormulaParentsConfig : SingletonConfig<CFormulaParentsConfig>, IConfigLoader
{
    public string strFileName = "formula_parents.csv";

    private Dictionary<int, CFormulaParentsUnitConfig> mapFormulaParents = new Dictionary<int, CFormulaParentsUnitConfig>();

    /// <summary>
    /// IConfigLoader接口成员函数
    /// </summary>
    /// <returns></returns>
    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    /// <summary>
    /// IConfigLoader接口成员函数
    /// </summary>
    public void LoaderConfig()
    {
        LoadConfigData(strFileName);

    }

    /// <summary>
    /// IConfigLoader接口成员函数
    /// </summary>
    /// <param name="strFileName"></param>
    /// <param name="buf"></param>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper csvLoader = new CSVFileHelper();
        bool res = csvLoader.open(buf);
        // On a failed parse the method returns before Clear, so the old map is left untouched.
        if (!res)
        {
            return;
        }
        mapFormulaParents.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csvLoader.mapData)
        {
            CFormulaParentsUnitConfig unit = new CFormulaParentsUnitConfig();
            unit.Init(item.Value);

            // The map is keyed by iItemID rather than by a row id, so when two rows share an item
            // id only the later one is kept.
            if (mapFormulaParents.ContainsKey(unit.iItemID))
            {
                mapFormulaParents[unit.iItemID] = unit;
            }
            else
            {
                mapFormulaParents.Add(unit.iItemID, unit);
            }
        }
    }

    public CFormulaParentsUnitConfig GetFormulaTypeUnitConfig(int iItemID)
    {
        // Returns null for an item id with no row, so callers must check the result before using
        // it.
        if (mapFormulaParents.ContainsKey(iItemID))
        {
            return mapFormulaParents[iItemID];
        }
        return null;
    }
}
