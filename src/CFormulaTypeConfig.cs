/*
 * Loads formula-type rows from a CSV buffer and indexes each row twice: by nFormulaID and, when it
 * is set, by its first material id. A row can then be found from either key.
 */
using System.Collections.Generic;
using UnityEngine;

public class CFormulaTypeConfig : SingletonConfig<CFormulaTypeConfig>, IConfigLoader
{
    public string strFileName = "formula_type.csv";

    private Dictionary<int, CFormulaTypeUnitConfig> mapFormulaType = new Dictionary<int, CFormulaTypeUnitConfig>();
    /// <summary>
    /// Maps nMaterialID_1 to the row that uses it; rows with a first material of 0 or less are not
    /// added.
    /// </summary>
    private Dictionary<int, CFormulaTypeUnitConfig> mapFormulaTypeEx = new Dictionary<int, CFormulaTypeUnitConfig>();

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
        // A failed parse returns before any map is touched.
        if (!res)
        {
            return;
        }
        mapFormulaType.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csvLoader.mapData)
        {
            CFormulaTypeUnitConfig unit = new CFormulaTypeUnitConfig();
            unit.Init(item.Value);

            if (mapFormulaType.ContainsKey(unit.nFormulaID))
            {
                mapFormulaType[unit.nFormulaID] = unit;
            }
            else
            {
                mapFormulaType.Add(unit.nFormulaID, unit);
            }

            // When several formulas share the same first material, the one enumerated last owns
            // that key. For example, if formulas 7 and 9 both use material 500,
            // GetFormulaTypeUnitConfigEx(500) returns whichever of the two came later.
            if (unit.nMaterialID_1 > 0)
            {
                if (mapFormulaTypeEx.ContainsKey(unit.nMaterialID_1))
                {
                    mapFormulaTypeEx[unit.nMaterialID_1] = unit;
                }
                else
                {
                    mapFormulaTypeEx.Add(unit.nMaterialID_1, unit);
                }
            }
        }
    }

    public CFormulaTypeUnitConfig GetFormulaTypeUnitConfig(int iFormulaID)
    {
        if (mapFormulaType.ContainsKey(iFormulaID))
        {
            return mapFormulaType[iFormulaID];
        }
        return null;
    }

    /// <summary>
    /// Looks up by material id, not by formula id, and returns null when no row lists that id as
    /// its first material.
    /// </summary>
    public CFormulaTypeUnitConfig GetFormulaTypeUnitConfigEx(int iMaterialID)
    {
        if (mapFormulaTypeEx.ContainsKey(iMaterialID))
        {
            return mapFormulaTypeEx[iMaterialID];
        }
        return null;
    }
}
