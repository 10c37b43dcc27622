/*
 * Pairs a material ID with a material count as a value type.
 */
using UnityEngine;

public struct CFormulaTypeSubUnitConfig
{
    public int nMaterialID;
    public int nMaterialCount;
}
