/*
 * Holds one row of the star-upgrade table. Init copies the row's columns, in a fixed order, into
 * private fields, and read-only properties expose them. Two helpers work on the four consume
 * slots, where each slot is an item id paired with an amount. GetMaterials lists the slots that
 * are filled. GetUpgradeCostMoney adds up the amounts of the slots whose item id is 1. Until Init
 * runs, every value is 0 or an empty string, so both helpers return empty or zero results.
 */
using System.Collections.Generic;

public class CItemUpgradeStarUnitConfig
{
    private int m_nID = 0;
    private int m_nItemTypeID = 0;
    private string m_strNewName = string.Empty;
    private int m_nStar = 0;
    private int m_nRoleType = 0;
    private int m_nConsumeItem1 = 0;
    private int m_nConsumeItemAmount1 = 0;
    private int m_nConsumeItem2 = 0;
    private int m_nConsumeItemAmount2 = 0;
    private int m_nConsumeItem3 = 0;
    private int m_nConsumeItemAmount3 = 0;
    private int m_nConsumeItem4 = 0;
    private int m_nConsumeItemAmount4 = 0;
    private int m_nRate = 0;
    private int m_nForce = 0;
    private int m_nNewIcon = 0;
    private int m_nAttrID = 0;
    private int m_nFateID = 0;

    public int nID
    {
        get { return m_nID; }
    }
    public int nItemTypeID
    {
        get { return m_nItemTypeID; }
    }

    public string strNewName
    {
        get { return m_strNewName; }
    }

    public int nStar
    {
        get { return m_nStar; }
    }

    public int nRoleType
    {
        get { return m_nRoleType; }
    }

    public int nConsumeItem1
    {
        get { return m_nConsumeItem1; }
    }
    public int nConsumeItemAmount1
    {
        get { return m_nConsumeItemAmount1; }
    }
    public int nConsumeItem2
    {
        get { return m_nConsumeItem2; }
    }
    public int nConsumeItemAmount2
    {
        get { return m_nConsumeItemAmount2; }
    }
    public int nConsumeItem3
    {
        get { return m_nConsumeItem3; }
    }
    public int nConsumeItemAmount3
    {
        get { return m_nConsumeItemAmount3; }
    }
    public int nConsumeItem4
    {
        get { return m_nConsumeItem4; }
    }
    public int nConsumeItemAmount4
    {
        get { return m_nConsumeItemAmount4; }
    }
    public int nRate
    {
        get { return m_nRate; }
    }

    public int nForce
    {
        get { return m_nForce; }
    }

    public int nNewIcon
    {
        get { return m_nNewIcon; }
    }

    public int nAttrID
    {
        get { return m_nAttrID; }
    }

    public int nFateID
    {
        get { return m_nFateID; }
    }

    /// <summary>
    /// Reads 18 columns by position. Column 2 is the only one read as text, with GetValue; every
    /// other column goes through GetValueI. Adding or moving a line here shifts every later column,
    /// so the order must match the table layout exactly.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int i = 0;
        m_nID = td.GetValueI(i++);
        m_nItemTypeID = td.GetValueI(i++);
        m_strNewName = td.GetValue(i++);
        m_nStar = td.GetValueI(i++);
        m_nRoleType = td.GetValueI(i++);
        m_nConsumeItem1 = td.GetValueI(i++);
        m_nConsumeItemAmount1 = td.GetValueI(i++);
        m_nConsumeItem2 = td.GetValueI(i++);
        m_nConsumeItemAmount2 = td.GetValueI(i++);
        m_nConsumeItem3 = td.GetValueI(i++);
        m_nConsumeItemAmount3 = td.GetValueI(i++);
        m_nConsumeItem4 = td.GetValueI(i++);
        m_nConsumeItemAmount4 = td.GetValueI(i++);
        m_nRate = td.GetValueI(i++);
        m_nForce = td.GetValueI(i++);
        m_nNewIcon = td.GetValueI(i++);
        m_nAttrID = td.GetValueI(i++);
        m_nFateID = td.GetValueI(i++);
    }

    /// <summary>
    /// Builds a new list on each call, in slot order 1 to 4. A slot is added only when both its
    /// item id and its amount are above zero, so a row with all slots empty gives an empty list.
    /// Example: slots (1,500), (2001,3), (0,0), (2002,-1) give two entries, (1,500) and (2001,3).
    /// </summary>
    public List<AwardInfo> GetMaterials()
    {
        List<AwardInfo> rewards = new List<AwardInfo>();
        if(nConsumeItem1 > 0 && nConsumeItemAmount1 > 0)
        {
            rewards.Add(new AwardInfo(nConsumeItem1, nConsumeItemAmount1, 0));
        }
        if (nConsumeItem2 > 0 && nConsumeItemAmount2 > 0)
        {
            rewards.Add(new AwardInfo(nConsumeItem2, nConsumeItemAmount2, 0));
        }
        if (nConsumeItem3 > 0 && nConsumeItemAmount3 > 0)
        {
            rewards.Add(new AwardInfo(nConsumeItem3, nConsumeItemAmount3, 0));
        }
        if (nConsumeItem4 > 0 && nConsumeItemAmount4 > 0)
        {
            rewards.Add(new AwardInfo(nConsumeItem4, nConsumeItemAmount4, 0));
        }
        return rewards;
    }
    /// <summary>
    /// Sums the amounts of every slot whose item id is exactly 1. No other id counts, and amounts
    /// are not checked for sign. Example: slots (1,500), (2001,3), (1,200), (0,0) give 500 + 200 =
    /// 700. These same id-1 slots also appear in GetMaterials when their amount is positive.
    /// </summary>
    public int GetUpgradeCostMoney()
    {
        int nCost = 0;
        if (nConsumeItem1 == 1)
        {
            nCost += nConsumeItemAmount1;
        }
        if (nConsumeItem2 == 1)
        {
            nCost += nConsumeItemAmount2;
        }
        if (nConsumeItem3 == 1)
        {
            nCost += nConsumeItemAmount3;
        }
        if (nConsumeItem4 == 1)
        {
            nCost += nConsumeItemAmount4;
        }
        return nCost;
    }
}
