/*
 * Holds one row of the wash and breach table. Init reads 24 integer columns in a fixed order into
 * private fields, which read-only properties expose without change. GetWashConsumes and
 * GetBreachConsumes turn item-id and amount pairs into lists of AwardInfo. A pair is included only
 * when both numbers are positive. The stat maximums, the money costs and the top and bottom bounds
 * are returned as read. Nothing here checks their ranges or how they relate to each other.
 */
using System.Collections.Generic;

public class CItemWashUnitConfig
{
    private int m_nID = 0;
    private int m_nItemTypeID = 0;

    private int m_nBreachTimes = 0;
    private int m_nUserLev = 0;

    /// <summary>
    /// Five per-stat maximums, stored exactly as read, with no clamping or validation.
    /// </summary>
    private int m_nLifeMax = 0;
    private int m_nPhysicalAttackMax = 0;
    private int m_nMagicAttackMax = 0;
    private int m_nPhysicalDefenseMax = 0;
    private int m_nMagicDefenseMax = 0;

    /// <summary>
    /// The two currency costs and the wash item pair are kept apart. Only the item pair is turned
    /// into a list, by GetWashConsumes.
    /// </summary>
    private int m_nMoneyWashCost = 0;
    private int m_nEMoneyWashCost = 0;
    private int m_nWashConsumeItemTypeID = 0;
    private int m_nWashConsumeItemAmount = 0;
    /// <summary>
    /// Reachable only through its property. Neither list builder reads it.
    /// </summary>
    private int m_nWashConsumeItemReturnTotal = 0;

    /// <summary>
    /// Top and bottom values for each currency are stored as given. Nothing here requires bottom to
    /// be no greater than top.
    /// </summary>
    private int m_nMoneyWashTop = 0;
    private int m_nMoneyWashBottom = 0;

    private int m_nEMoneyWashTop = 0;
    private int m_nEMoneyWashBottom = 0;

    /// <summary>
    /// Three breach slots, each an item id paired with an amount. GetBreachConsumes reads them in
    /// this order.
    /// </summary>
    private int m_nBreachConsumeItemTypeID1 = 0;
    private int m_nBreachConsumeItemAmount1 = 0;
    private int m_nBreachConsumeItemTypeID2 = 0;
    private int m_nBreachConsumeItemAmount2 = 0;
    private int m_nBreachConsumeItemTypeID3 = 0;
    private int m_nBreachConsumeItemAmount3 = 0;

    public int nID
    {
        get { return m_nID; }
    }
    public int nItemTypeID
    {
        get { return m_nItemTypeID; }
    }
    public int nBreachTimes
    {
        get { return m_nBreachTimes; }
    }
    public int nUserLev
    {
        get { return m_nUserLev; }
    }

    public int nLifeMax
    {
        get { return m_nLifeMax; }
    }

    public int nPhysicalAttackMax
    {
        get { return m_nPhysicalAttackMax; }
    }

    public int nMagicAttackMax
    {
        get { return m_nMagicAttackMax; }
    }

    public int nPhysicalDefenseMax
    {
        get { return m_nPhysicalDefenseMax; }
    }

    public int nMagicDefenseMax
    {
        get { return m_nMagicDefenseMax; }
    }

    public int nMoneyWashCost
    {
        get { return m_nMoneyWashCost; }
    }
    public int nEMoneyWashCost
    {
        get { return m_nEMoneyWashCost; }
    }

    public int nMoneyWashTop
    {
        get { return m_nMoneyWashTop; }
    }

    public int nMoneyWashBottom
    {
        get { return m_nMoneyWashBottom; }
    }

    public int nEMoneyWashTop
    {
        get { return m_nEMoneyWashTop; }
    }

    public int nEMoneyWashBottom
    {
        get { return m_nEMoneyWashBottom; }
    }

    public int nWashConsumeItemTypeID
    {
        get { return m_nWashConsumeItemTypeID; }
    }

    public int nWashConsumeItemAmount
    {
        get { return m_nWashConsumeItemAmount; }
    }
    public int nWashConsumeItemReturnTotal
    {
        get { return m_nWashConsumeItemReturnTotal; }
    }


    public int nBreachConsumeItemTypeID1
    {
        get { return m_nBreachConsumeItemTypeID1; }
    }

    public int nBreachConsumeItemAmount1
    {
        get { return m_nBreachConsumeItemAmount1; }
    }

    public int nBreachConsumeItemTypeID2
    {
        get { return m_nBreachConsumeItemTypeID2; }
    }

    public int nBreachConsumeItemAmount2
    {
        get { return m_nBreachConsumeItemAmount2; }
    }

    public int nBreachConsumeItemTypeID3
    {
        get { return m_nBreachConsumeItemTypeID3; }
    }

    public int nBreachConsumeItemAmount3
    {
        get { return m_nBreachConsumeItemAmount3; }
    }

    /// <summary>
    /// Reads columns 0 to 23, all with GetValueI. The position of each line decides which column it
    /// reads, so adding a field anywhere except the end shifts every later value.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int i = 0;
        m_nID = td.GetValueI(i++);
        m_nItemTypeID = td.GetValueI(i++);
        m_nBreachTimes = td.GetValueI(i++);
        m_nUserLev = td.GetValueI(i++);
        m_nLifeMax = td.GetValueI(i++);
        m_nPhysicalAttackMax = td.GetValueI(i++);
        m_nMagicAttackMax = td.GetValueI(i++);
        m_nPhysicalDefenseMax = td.GetValueI(i++);
        m_nMagicDefenseMax = td.GetValueI(i++);
        m_nMoneyWashCost = td.GetValueI(i++);
        m_nEMoneyWashCost = td.GetValueI(i++);
        m_nWashConsumeItemTypeID = td.GetValueI(i++);
        m_nWashConsumeItemAmount = td.GetValueI(i++);
        m_nWashConsumeItemReturnTotal = td.GetValueI(i++);
        m_nMoneyWashTop = td.GetValueI(i++);
        m_nMoneyWashBottom = td.GetValueI(i++);
        m_nEMoneyWashTop = td.GetValueI(i++);
        m_nEMoneyWashBottom = td.GetValueI(i++);
        m_nBreachConsumeItemTypeID1 = td.GetValueI(i++);
        m_nBreachConsumeItemAmount1 = td.GetValueI(i++);
        m_nBreachConsumeItemTypeID2 = td.GetValueI(i++);
        m_nBreachConsumeItemAmount2 = td.GetValueI(i++);
        m_nBreachConsumeItemTypeID3 = td.GetValueI(i++);
        m_nBreachConsumeItemAmount3 = td.GetValueI(i++);
    }

    /// <summary>
    /// Returns a new list with at most one entry. Example: item 3001 with amount 2 gives
    /// [(3001,2)]. Item 3001 with amount 0, or item 0 with any amount, gives an empty list.
    /// </summary>
    public List<AwardInfo> GetWashConsumes()
    {
        List<AwardInfo> consumes = new List<AwardInfo>();
        if (m_nWashConsumeItemTypeID > 0 && m_nWashConsumeItemAmount > 0)
        {
            consumes.Add(new AwardInfo(m_nWashConsumeItemTypeID, m_nWashConsumeItemAmount, 0));
        }
        return consumes;
    }

    /// <summary>
    /// Checks the three breach slots in order and adds each slot whose id and amount are both above
    /// zero. Example: slots (4001,5), (0,0), (4002,1) give two entries. Skipped slots leave no gap,
    /// so the list position does not tell you the slot number.
    /// </summary>
    public List<AwardInfo> GetBreachConsumes()
    {
        List<AwardInfo> consumes = new List<AwardInfo>();
        if (m_nBreachConsumeItemTypeID1 > 0 && m_nBreachConsumeItemAmount1 > 0)
        {
            consumes.Add(new AwardInfo(m_nBreachConsumeItemTypeID1, m_nBreachConsumeItemAmount1, 0));
        }
        if (m_nBreachConsumeItemTypeID2 > 0 && m_nBreachConsumeItemAmount2 > 0)
        {
            consumes.Add(new AwardInfo(m_nBreachConsumeItemTypeID2, m_nBreachConsumeItemAmount2, 0));
        }
        if (m_nBreachConsumeItemTypeID3 > 0 && m_nBreachConsumeItemAmount3 > 0)
        {
            consumes.Add(new AwardInfo(m_nBreachConsumeItemTypeID3, m_nBreachConsumeItemAmount3, 0));
        }
        return consumes;
    }
}
