/*
 * Holds a treasure's refine count and up to five secondary attribute type and value pairs, with
 * GetType and GetValue giving indexed access to the pairs.
 */
using UnityEngine;
using Network;

public class CTreasureWashUnitData
{
    public int nRefineCnt;		// 共洗练的次数
    public int nType_1;		// 副属性类型1
    public int nValue_1;	// 副属性值1
    public int nType_2;		// 副属性类型2
    public int nValue_2;	// 副属性值2
    public int nType_3;		// 副属性类型3
    public int nValue_3;	// 副属性值3
    public int nType_4;		// 副属性类型4
    public int nValue_4;	// 副属性值4
    public int nType_5;		// 副属性类型5
    public int nValue_5;	// 副属性值5
    public CTreasureWashUnitData()
    { }
    public int GetType(int nIndex)
    {
        // Indexes are zero-based: 0 maps to nType_1 and 4 to nType_5; any other index, including
        // negatives, returns 0.
        if (nIndex == 0)
        {
            return this.nType_1;
        }
        else if (nIndex == 1)
        {
            return this.nType_2;
        }
        else if (nIndex == 2)
        {
            return this.nType_3;
        }
        else if (nIndex == 3)
        {
            return this.nType_4;
        }
        else if (nIndex == 4)
        {
            return this.nType_5;
        }
        return 0;
    }

    public int GetValue(int nIndex)
    {
        // Same mapping as GetType, so GetValue(2) returns nValue_3 and GetValue(5) returns 0;
        // pairing GetType(i) with GetValue(i) reads one attribute.
        if (nIndex == 0)
        {
            return this.nValue_1;
        }
        else if (nIndex == 1)
        {
            return this.nValue_2;
        }
        else if (nIndex == 2)
        {
            return this.nValue_3;
        }
        else if (nIndex == 3)
        {
            return this.nValue_4;
        }
        else if (nIndex == 4)
        {
            return this.nValue_5;
        }
        return 0;
    }
}
