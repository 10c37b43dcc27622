/*
 * Holds one row of a star-upgrade table keyed by role type. Each row has a fragment count and six
 * item type/amount slots, which Init fills from 14 columns. The slots are split two ways:
 * GetMaterials lists every valid slot whose item type is not 1, and GetMoneyCost returns the
 * amount from the first valid slot whose type is 1. m_nFragmentAmount is stored apart and appears
 * in neither result.
 */
using System.Collections.Generic;

public class CRoleUpgradeStarUnitConfig
{
    private int m_nRoleTypeID;//猎魂类型编号
    private int m_nFragmentAmount;//升级所需碎片数量
    private int m_nConsumeItemType1;
    private int m_nConsumeAmount1;
    private int m_nConsumeItemType2;
    private int m_nConsumeAmount2;
    private int m_nConsumeItemType3;
    private int m_nConsumeAmount3;
    private int m_nConsumeItemType4;
    private int m_nConsumeAmount4;
    private int m_nConsumeItemType5;
    private int m_nConsumeAmount5;
    private int m_nConsumeItemType6;
    private int m_nConsumeAmount6;

    /// <summary>
    /// Leaves every field at 0 until Init, so GetMaterials returns an empty list and GetMoneyCost
    /// returns 0 on a fresh object.
    /// </summary>
    public CRoleUpgradeStarUnitConfig()
    {
     	
    }
    public int nRoleTypeID
    {
        get { return m_nRoleTypeID; }
    }
    public int nFragmentAmount
    {
        get { return m_nFragmentAmount; }
    }
    public int nConsumeItemType1
    {
        get { return m_nConsumeItemType1; }
    }
    public int nConsumeAmount1
    {
        get { return m_nConsumeAmount1; }
    }
    public int nConsumeItemType2
    {
        get { return m_nConsumeItemType2; }
    }
    public int nConsumeAmount2
    {
        get { return m_nConsumeAmount2; }
    }
    public int nConsumeItemType3
    {
        get { return m_nConsumeItemType3; }
    }
    public int nConsumeAmount3
    {
        get { return m_nConsumeAmount3; }
    }
    public int nConsumeItemType4
    {
        get { return m_nConsumeItemType4; }
    }
    public int nConsumeAmount4
    {
        get { return m_nConsumeAmount4; }
    }
    public int nConsumeItemType5
    {
        get { return m_nConsumeItemType5; }
    }
    public int nConsumeAmount5
    {
        get { return m_nConsumeAmount5; }
    }
    public int nConsumeItemType6
    {
        get { return m_nConsumeItemType6; }
    }
    public int nConsumeAmount6
    {
        get { return m_nConsumeAmount6; }
    }

    /// <summary>
    /// Reads column 0 as the role type and column 1 as the fragment amount, then the six pairs at
    /// columns 2 to 13, type before amount.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIndex = 0;
        m_nRoleTypeID = td.GetValueI(nIndex++);	
        m_nFragmentAmount = td.GetValueI(nIndex++);
        m_nConsumeItemType1 = td.GetValueI(nIndex++);
        m_nConsumeAmount1 = td.GetValueI(nIndex++);
        m_nConsumeItemType2 = td.GetValueI(nIndex++);
        m_nConsumeAmount2 = td.GetValueI(nIndex++);
        m_nConsumeItemType3 = td.GetValueI(nIndex++);
        m_nConsumeAmount3 = td.GetValueI(nIndex++);
        m_nConsumeItemType4 = td.GetValueI(nIndex++);
        m_nConsumeAmount4 = td.GetValueI(nIndex++);
        m_nConsumeItemType5 = td.GetValueI(nIndex++);
        m_nConsumeAmount5 = td.GetValueI(nIndex++);
        m_nConsumeItemType6 = td.GetValueI(nIndex++);
        m_nConsumeAmount6 = td.GetValueI(nIndex++);
    }
    /// <summary>
    /// Returns a new list on each call, built from slots 1 to 6 in order. A slot is added only if
    /// its type is positive, its amount is positive and its type is not 1. Example: slot1 type 1
    /// amount 500 and slot2 type 4001 amount 3 give a single entry, 4001×3, and the 500 is reported
    /// by GetMoneyCost instead. An empty list comes back when no slot qualifies.
    /// </summary>
    public List<AwardInfo> GetMaterials()
    {
        List<AwardInfo> materialsList = new List<AwardInfo>();
        if (nConsumeItemType1 > 0 && nConsumeAmount1 > 0 && nConsumeItemType1 != 1)
        {
            materialsList.Add(new AwardInfo(nConsumeItemType1, nConsumeAmount1, 0));
        }
        if (nConsumeItemType2 > 0 && nConsumeAmount2 > 0 && nConsumeItemType2 != 1)
        {
            materialsList.Add(new AwardInfo(nConsumeItemType2, nConsumeAmount2, 0));
        }
        if (nConsumeItemType3 > 0 && nConsumeAmount3 > 0 && nConsumeItemType3 != 1)
        {
            materialsList.Add(new AwardInfo(nConsumeItemType3, nConsumeAmount3, 0));
        }
        if (nConsumeItemType4 > 0 && nConsumeAmount4 > 0 && nConsumeItemType4 != 1)
        {
            materialsList.Add(new AwardInfo(nConsumeItemType4, nConsumeAmount4, 0));
        }
        if (nConsumeItemType5 > 0 && nConsumeAmount5 > 0 && nConsumeItemType5 != 1)
        {
            materialsList.Add(new AwardInfo(nConsumeItemType5, nConsumeAmount5, 0));
        }
        if (nConsumeItemType6 > 0 && nConsumeAmount6 > 0 && nConsumeItemType6 != 1)
        {
            materialsList.Add(new AwardInfo(nConsumeItemType6, nConsumeAmount6, 0));
        }
        return materialsList;
    }

    /// <summary>
    /// Stops at the first slot, checking 1 to 6 in order, whose type is 1 and whose amount is
    /// positive, and returns that amount. If no slot qualifies it returns 0. Amounts are not added
    /// up: slot2 type 1 amount 500 and slot4 type 1 amount 300 return 500. A type-1 slot with an
    /// amount of 0 or less is skipped, and the search goes on to the next slot.
    /// </summary>
    public int GetMoneyCost()
    {
        if (nConsumeItemType1 > 0 && nConsumeAmount1 > 0 && nConsumeItemType1 == 1)
        {
            return nConsumeAmount1;
        }
        if (nConsumeItemType2 > 0 && nConsumeAmount2 > 0 && nConsumeItemType2 == 1)
        {
            return nConsumeAmount2;
        }
        if (nConsumeItemType3 > 0 && nConsumeAmount3 > 0 && nConsumeItemType3 == 1)
        {
            return nConsumeAmount3;
        }
        if (nConsumeItemType4 > 0 && nConsumeAmount4 > 0 && nConsumeItemType4 == 1)
        {
            return nConsumeAmount4;
        }
        if (nConsumeItemType5 > 0 && nConsumeAmount5 > 0 && nConsumeItemType5 == 1)
        {
            return nConsumeAmount5;
        }
        if (nConsumeItemType6 > 0 && nConsumeAmount6 > 0 && nConsumeItemType6 == 1)
        {
            return nConsumeAmount6;
        }
        return 0;
    }

}
