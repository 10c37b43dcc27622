/*
 * Holds one row of a rank-upgrade table and turns its six consumption slots into a list of
 * AwardInfo entries. Init fills all 21 integer fields by position from a parsed CSV row.
 * GetMaterials then reads the slot pairs through the public getters. The class does no lookups; it
 * only stores values and builds the material list on request.
 */
using System.Collections.Generic;

public class CRoleUpgradeRankUnitConfig
{
    /// <summary>
    /// //提升阶位表
    /// </summary>
    private int m_nID; //=--ID
    private int m_nNextID;
    private int m_nRankGroup;
    private int m_nRankType;
    private int m_nRankLevel;
    private int m_nAttribID;
    private int m_nForce; //=战力
    private int m_nStarLimit;
    private int m_nLevLimit;
    /// <summary>
    /// Six item type/amount pairs stored as separate fields. Init reads each pair as two adjacent
    /// columns, type first, starting at column 9.
    /// </summary>
    private int m_nConsumeItemType1;
    private int m_nAmount1;
    private int m_nConsumeItemType2;
    private int m_nAmount2;
    private int m_nConsumeItemType3;
    private int m_nAmount3;
    private int m_nConsumeItemType4;
    private int m_nAmount4;
    private int m_nConsumeItemType5;
    private int m_nAmount5;
    private int m_nConsumeItemType6;
    private int m_nAmount6;
    /// <summary>
    /// Leaves every field at 0 until Init is called, so GetMaterials on a fresh object returns an
    /// empty list.
    /// </summary>
    public CRoleUpgradeRankUnitConfig()
    {
     	
    }
    public int nID
    {
        get { return m_nID; }
    }
    public int nNextID
    {
        get { return m_nNextID; }
    }
    public int nRankGroup
    {
        get { return m_nRankGroup; }
    }
    public int nRankType
    {
        get { return m_nRankType; }
    }
    public int nRankLevel
    {
        get { return m_nRankLevel; }
    }
    public int nAttribID
    {
        get { return m_nAttribID; }
    }
    public int nForce
    {
        get { return m_nForce; }
    }
    public int nStarLimit
    {
        get { return m_nStarLimit; }
    }
    public int nLevLimit
    {
        get { return m_nLevLimit; }
    }
    public int nConsumeItemType1
    {
        get { return m_nConsumeItemType1; }
    }
    public int nAmount1
    {
        get { return m_nAmount1; }
    }
    public int nConsumeItemType2
    {
        get { return m_nConsumeItemType2; }
    }
    public int nAmount2
    {
        get { return m_nAmount2; }
    }
    public int nConsumeItemType3
    {
        get { return m_nConsumeItemType3; }
    }
    public int nAmount3
    {
        get { return m_nAmount3; }
    }
    public int nConsumeItemType4
    {
        get { return m_nConsumeItemType4; }
    }
    public int nAmount4
    {
        get { return m_nAmount4; }
    }
    public int nConsumeItemType5
    {
        get { return m_nConsumeItemType5; }
    }
    public int nAmount5
    {
        get { return m_nAmount5; }
    }
    public int nConsumeItemType6
    {
        get { return m_nConsumeItemType6; }
    }
    public int nAmount6
    {
        get { return m_nAmount6; }
    }

    /// <summary>
    /// Columns are read strictly in order from index 0: ID, next ID, group, type, level, attribute
    /// ID, force, star limit and level limit at 0 to 8, then the six pairs at columns 9 to 20. Any
    /// change to the table's column order has to be repeated here, or later fields will take the
    /// wrong values.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIndex = 0;
        m_nID = td.GetValueI(nIndex++);
        m_nNextID = td.GetValueI(nIndex++);
        m_nRankGroup = td.GetValueI(nIndex++);
        m_nRankType = td.GetValueI(nIndex++);
        m_nRankLevel = td.GetValueI(nIndex++);
        m_nAttribID = td.GetValueI(nIndex++);
        m_nForce = td.GetValueI(nIndex++);
        m_nStarLimit = td.GetValueI(nIndex++);
        m_nLevLimit = td.GetValueI(nIndex++);
        m_nConsumeItemType1 = td.GetValueI(nIndex++);
        m_nAmount1 = td.GetValueI(nIndex++);
        m_nConsumeItemType2 = td.GetValueI(nIndex++);
        m_nAmount2 = td.GetValueI(nIndex++);
        m_nConsumeItemType3 = td.GetValueI(nIndex++);
        m_nAmount3 = td.GetValueI(nIndex++);
        m_nConsumeItemType4 = td.GetValueI(nIndex++);
        m_nAmount4 = td.GetValueI(nIndex++);
        m_nConsumeItemType5 = td.GetValueI(nIndex++);
        m_nAmount5 = td.GetValueI(nIndex++);
        m_nConsumeItemType6 = td.GetValueI(nIndex++);
        m_nAmount6 = td.GetValueI(nIndex++);
    }

    /// <summary>
    /// Builds a new list on every call, checking slots 1 to 6 in order. A slot is added only when
    /// both its item type and its amount are above 0, so a zero or negative value in either one
    /// drops that slot. Example: type1 2001 with amount 5, type2 0 with amount 10, and type3 3002
    /// with amount 1 give two entries, 2001×5 and then 3002×1. A row with no valid slot returns an
    /// empty list, not null. The third AwardInfo argument is always 0.
    /// </summary>
    public List<AwardInfo> GetMaterials()
    {
        List<AwardInfo> materialsList = new List<AwardInfo>();
        if (nConsumeItemType1 > 0 && nAmount1 > 0)
        {
            materialsList.Add(new AwardInfo(nConsumeItemType1, nAmount1, 0));
        }
        if (nConsumeItemType2 > 0 && nAmount2 > 0)
        {
            materialsList.Add(new AwardInfo(nConsumeItemType2, nAmount2, 0));
        }
        if (nConsumeItemType3 > 0 && nAmount3 > 0)
        {
            materialsList.Add(new AwardInfo(nConsumeItemType3, nAmount3, 0));
        }
        if (nConsumeItemType4 > 0 && nAmount4 > 0)
        {
            materialsList.Add(new AwardInfo(nConsumeItemType4, nAmount4, 0));
        }
        if (nConsumeItemType5 > 0 && nAmount5 > 0)
        {
            materialsList.Add(new AwardInfo(nConsumeItemType5, nAmount5, 0));
        }
        if (nConsumeItemType6 > 0 && nAmount6 > 0)
        {
            materialsList.Add(new AwardInfo(nConsumeItemType6, nAmount6, 0));
        }
        return materialsList;
    }
}
