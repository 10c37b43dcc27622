/*
 * Describes one weapon upgrade step for a role, loaded from a parsed CSV row, plus a small holder
 * pairing a talent type with an unlock rank and star. The row ID packs a general type, a rank and
 * a star as decimal digits, and the derived properties split them apart. GetItemCost turns the
 * money, fragment and up to three item costs into AwardInfo entries, and the attribute helpers
 * look up the linked config through CConfig.Attrib by nAttribTypeID. Init must run before any of
 * these, since they read only the loaded fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleWeaponTelentInfo
{
    public int nTelentTypeID;
    public int nUnlockRank;
    public int nUnlockStar;
    public bool isUnlocked;

    public RoleWeaponTelentInfo(int nTypeID, int nRank, int nStar, bool bLocked)
    {
        nTelentTypeID = nTypeID;
        nUnlockRank = nRank;
        nUnlockStar = nStar;
        isUnlocked = bLocked;
    }
}
public class CRoleWeaponUnitConfig
{
    private int m_nID;
    private string m_strName = string.Empty;
    private int m_nAttribTypeID;
    private int m_nForce;
    private int m_nRoleStarLimit;
    private int m_nRoleLevelLimit;
    private int m_nRoleFragmentCost;
    private int m_nMoneyCost;
    private int m_nConsumeItemType1;
    private int m_nConsumeItemAmount1;
    private int m_nConsumeItemType2;
    private int m_nConsumeItemAmount2;
    private int m_nConsumeItemType3;
    private int m_nConsumeItemAmount3;
    private int m_nTelent1;
    private int m_nTelent2;
    private int m_nTelent3;
    private int m_nRoleSkillID;
    private int m_nVisualID;
    private int m_nEXPCost;

    public int nID { get { return m_nID; } }
    public int nAttribTypeID { get { return m_nAttribTypeID; } }
    public int nForce { get { return m_nForce; } }
    public int nRoleStarLimit { get { return m_nRoleStarLimit; } }
    public int nRoleLevelLimit { get { return m_nRoleLevelLimit; } }
    public int nRoleFragmentCost { get { return m_nRoleFragmentCost; } }
    public int nMoneyCost { get { return m_nMoneyCost; } }
    public int nConsumeItemType1 { get { return m_nConsumeItemType1; } }
    public int nConsumeItemAmount1 { get { return m_nConsumeItemAmount1; } }
    public int nConsumeItemType2 { get { return m_nConsumeItemType2; } }
    public int nConsumeItemAmount2 { get { return m_nConsumeItemAmount2; } }
    public int nConsumeItemType3 { get { return m_nConsumeItemType3; } }
    public int nConsumeItemAmount3 { get { return m_nConsumeItemAmount3; } }
    public int nTelent1 { get { return m_nTelent1; } }
    public int nTelent2 { get { return m_nTelent2; } }
    public int nTelent3 { get { return m_nTelent3; } }
    public int nRoleSkillID { get { return m_nRoleSkillID; } }
    public int nVisualID { get { return m_nVisualID; } }
    public int nEXPCost { get { return m_nEXPCost; } }
    public string strName { get { return m_strName; } }

    /// <summary>
    /// Reads twenty columns in field order with a post-incremented cursor; column 1 is the only
    /// text column and is read with GetValue instead of GetValueI, so any column moved in the data
    /// shifts every later field.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nCurIndex = 0;

        m_nID = td.GetValueI(nCurIndex++);
        m_strName = td.GetValue(nCurIndex++);
        m_nAttribTypeID = td.GetValueI(nCurIndex++);
        m_nForce = td.GetValueI(nCurIndex++);
        m_nRoleStarLimit = td.GetValueI(nCurIndex++);
        m_nRoleLevelLimit = td.GetValueI(nCurIndex++);
        m_nRoleFragmentCost = td.GetValueI(nCurIndex++);
        m_nMoneyCost = td.GetValueI(nCurIndex++);
        m_nConsumeItemType1 = td.GetValueI(nCurIndex++);
        m_nConsumeItemAmount1 = td.GetValueI(nCurIndex++);
        m_nConsumeItemType2 = td.GetValueI(nCurIndex++);
        m_nConsumeItemAmount2 = td.GetValueI(nCurIndex++);
        m_nConsumeItemType3 = td.GetValueI(nCurIndex++);
        m_nConsumeItemAmount3 = td.GetValueI(nCurIndex++);
        m_nTelent1 = td.GetValueI(nCurIndex++);
        m_nTelent2 = td.GetValueI(nCurIndex++);
        m_nTelent3 = td.GetValueI(nCurIndex++);
        m_nRoleSkillID = td.GetValueI(nCurIndex++);
        m_nVisualID = td.GetValueI(nCurIndex++);
        m_nEXPCost = td.GetValueI(nCurIndex++);
    }

    /// <summary>
    /// Integer division drops the last four digits of the ID; for nID 1020305 this gives 102.
    /// </summary>
    public int GeneralType
    {
        get
        {
            return this.nID / 10000;
        }
    }

    /// <summary>
    /// Keeps the last four digits and then drops the last two, leaving the hundreds and thousands
    /// digits; for nID 1020305 this is 305 / 100 = 3.
    /// </summary>
    public int RankLevel
    {
        get
        {
            return (this.nID % 10000) / 100;
        }
    }

    /// <summary>
    /// Last two digits of the ID, so only a star from 0 to 99 can be packed; for nID 1020305 this
    /// is 5.
    /// </summary>
    public int Star
    {
        get
        {
            return this.nID % 100;
        }
    }

    /// <summary>
    /// Last three digits of the ID, holding the star plus only the lowest rank digit; for nID
    /// 1020305 it is 305.
    /// </summary>
    public int RankAndStar
    {
        get
        {
            return this.nID % 1000;
        }
    }

    /// <summary>
    /// Looks the config up again on every read instead of caching it.
    /// </summary>
    public CAttribUnitConfig AttribConfig
    {
        get
        {
            return CConfig.Attrib.GetAttrubByID(nAttribTypeID);
        }
    }

    /// <summary>
    /// Builds a new list on each call in a fixed order: money, fragments, then item slots 1 to 3.
    /// Zero or negative costs are left out, so a step with no costs yields an empty list rather
    /// than null.
    /// </summary>
    public List<AwardInfo> GetItemCost()
    {
        List<AwardInfo> itemCost = new List<AwardInfo>();

        if (this.nMoneyCost > 0)
        {
            itemCost.Add(new AwardInfo(1, this.nMoneyCost, 0));
        }
        if (this.nRoleFragmentCost > 0)
        {
            itemCost.Add(new AwardInfo(8, this.nRoleFragmentCost, 0));
        }
        // An item slot counts only when both its type and its amount are positive; a type with a
        // zero amount is skipped.
        if (this.nConsumeItemType1 > 0 && this.nConsumeItemAmount1 > 0)
        {
            itemCost.Add(new AwardInfo(this.nConsumeItemType1, this.nConsumeItemAmount1, 0));
        }
        if (this.nConsumeItemType2 > 0 && this.nConsumeItemAmount2 > 0)
        {
            itemCost.Add(new AwardInfo(this.nConsumeItemType2, this.nConsumeItemAmount2, 0));
        }
        if (this.nConsumeItemType3 > 0 && this.nConsumeItemAmount3 > 0)
        {
            itemCost.Add(new AwardInfo(this.nConsumeItemType3, this.nConsumeItemAmount3, 0));
        }

        return itemCost;
    }

    /// <summary>
    /// Passes both strings and two true flags on to GetAdditionDescList; when no attribute config
    /// exists for nAttribTypeID, the result is a fresh empty list instead of null.
    /// </summary>
    public List<string> GetAttribDesc(string strAdd = "", string strAdd2 = "")
    {
        CAttribUnitConfig attribAddConfig = CConfig.Attrib.GetAttrubByID(this.nAttribTypeID);
        if (attribAddConfig != null)
        {
            return attribAddConfig.GetAdditionDescList(strAdd, strAdd2, true, true);
        }

        return new List<string>();
    }
}
