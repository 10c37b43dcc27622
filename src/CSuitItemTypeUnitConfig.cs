/*
 * Describes an equipment set: an ID, a name, six item-type slots and three attribute-type IDs,
 * loaded by position in Init. GetSuitItemsAmount treats a slot as empty when its value is zero or
 * below. IsFindByItemType and GetAmountBySuit compare item types against all six slots directly.
 * The three attribute helpers look their IDs up through CConfig.Attrib and return an empty string
 * when no record comes back.
 */
using System.Collections.Generic;

/// <summary>
/// 装备类型
/// </summary>
public class CSuitItemTypeUnitConfig
{
    /// <summary>
    /// These fields are public, so outside code can write them after Init, and the getters will
    /// return whatever was written.
    /// </summary>
    public int m_nID = 0;
    public int m_nItemType_1 = 0;
    public int m_nItemType_2 = 0;
    public int m_nItemType_3 = 0;
    public int m_nItemType_4 = 0;
    public int m_nItemType_5 = 0;
    public int m_nItemType_6 = 0;
    public int m_nAttribType_1 = 0;
    public int m_nAttribType_2 = 0;
    public int m_nAttribType_3 = 0;
    public string m_strName = string.Empty;

    public CSuitItemTypeUnitConfig() { }
    public int nID { get { return m_nID; } }
    public int nItemType_1 { get { return m_nItemType_1; } }
    public int nItemType_2 { get { return m_nItemType_2; } }
    public int nItemType_3 { get { return m_nItemType_3; } }
    public int nItemType_4 { get { return m_nItemType_4; } }
    public int nItemType_5 { get { return m_nItemType_5; } }
    public int nItemType_6 { get { return m_nItemType_6; } }
    public int nAttribType_1 { get { return m_nAttribType_1; } }
    public int nAttribType_2 { get { return m_nAttribType_2; } }
    public int nAttribType_3 { get { return m_nAttribType_3; } }
    public string strName { get { return m_strName; } }

    /// <summary>
    /// The name is read at index 1, right after the ID and before the six item types, which differs
    /// from the declaration order.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int index = 0;
        m_nID = td.GetValueI(index++);
        m_strName = td.GetValue(index++);
        m_nItemType_1 = td.GetValueI(index++);
        m_nItemType_2 = td.GetValueI(index++);
        m_nItemType_3 = td.GetValueI(index++);
        m_nItemType_4 = td.GetValueI(index++);
        m_nItemType_5 = td.GetValueI(index++);
        m_nItemType_6 = td.GetValueI(index++);
        m_nAttribType_1 = td.GetValueI(index++);
        m_nAttribType_2 = td.GetValueI(index++);
        m_nAttribType_3 = td.GetValueI(index++);
    }

    /// <summary>
    /// 得到一套装备的总件数
    /// </summary>
    /// <returns></returns>
    public int GetSuitItemsAmount()
    {
        // Counts only slots greater than zero. For example, slots 101, 102, 0, 0, -1, 103 give 3.
        int amount = 0;
        if (nItemType_1 > 0)
        {
            amount++;
        }
        if (nItemType_2 > 0)
        {
            amount++;
        }
        if (nItemType_3 > 0)
        {
            amount++;
        }
        if (nItemType_4 > 0)
        {
            amount++;
        }
        if (nItemType_5 > 0)
        {
            amount++;
        }
        if (nItemType_6 > 0)
        {
            amount++;
        }
        return amount;
    }

    public string GetFirstAttribDesc()
    {
        return GetAttribDesc(nAttribType_1);
    }

    public string GetSecendAttribDesc()
    {
        return GetAttribDesc(nAttribType_2);
    }

    public string GetThirdAttribDesc()
    {
        return GetAttribDesc(nAttribType_3);
    }

    private string GetAttribDesc(int nAttribTypeID)
    {
        // A null result, for example an ID with no attribute record, falls through to the
        // empty-string return.
        CAttribUnitConfig attriConfig = CConfig.Attrib.GetAttrubByID(nAttribTypeID);
        if (attriConfig != null)
        {
            return attriConfig.strDesc;
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns true on the first slot equal to the argument. Passing 0 returns true for any set
    /// that has a slot left at 0.
    /// </summary>
    public bool IsFindByItemType(int nItemTypeID)
    {
        if (nItemType_1 == nItemTypeID)
        {
            return true;
        }
        if (nItemType_2 == nItemTypeID)
        {
            return true;
        }
        if (nItemType_3 == nItemTypeID)
        {
            return true;
        }
        if (nItemType_4 == nItemTypeID)
        {
            return true;
        }
        if (nItemType_5 == nItemTypeID)
        {
            return true;
        }
        if (nItemType_6 == nItemTypeID)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts each non-zero list entry that equals any of the six slots. Duplicates each count, so
    /// [101, 101, 0, 999] against a set containing 101 gives 2. A null list throws when Count is
    /// read.
    /// </summary>
    public int GetAmountBySuit(List<int> itemTypeList)
    {
        int nAmount = 0;
        for (int i = 0; i < itemTypeList.Count; i++)
        {
            if (itemTypeList[i] != 0)
            {
                if (itemTypeList[i] == nItemType_1 ||
                    itemTypeList[i] == nItemType_2 ||
                    itemTypeList[i] == nItemType_3 ||
                    itemTypeList[i] == nItemType_4 ||
                    itemTypeList[i] == nItemType_5 ||
                    itemTypeList[i] == nItemType_6
                    )
                {
                    nAmount++;
                }
            }
        }
        return nAmount;
    }
}
