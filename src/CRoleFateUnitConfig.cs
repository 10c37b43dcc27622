/*
 * Holds one row of a role's fate list. Init reads nine columns in order (id, role type id, type,
 * then six fate ids), and RoleType derives a coarser type by integer-dividing the role type id by
 * 1000.
 */
using UnityEngine;

public class CRoleFateUnitConfig
{
    public int nID
    {
        get
        {
            return this.m_nID;
        }
    }

    public int nRoleTypeID
    {
        get
        {
            return this.m_nRoleTypeID;
        }
    }

    public int nType
    {
        get
        {
            return this.m_nType;
        }
    }

    public int nFateID1
    {
        get
        {
            return this.m_nFateID1;
        }
    }

    public int nFateID2
    {
        get
        {
            return this.m_nFateID2;
        }
    }

    public int nFateID3
    {
        get
        {
            return this.m_nFateID3;
        }
    }

    public int nFateID4
    {
        get
        {
            return this.m_nFateID4;
        }
    }

    public int nFateID5
    {
        get
        {
            return this.m_nFateID5;
        }
    }

    public int nFateID6
    {
        get
        {
            return this.m_nFateID6;
        }
    }

    /// <summary>
    /// The column order must match the table, and the last read uses index 8.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIndex = 0;
        this.m_nID = td.GetValueI(nIndex++);
        this.m_nRoleTypeID = td.GetValueI(nIndex++);
        this.m_nType = td.GetValueI(nIndex++);
        this.m_nFateID1 = td.GetValueI(nIndex++);
        this.m_nFateID2 = td.GetValueI(nIndex++);
        this.m_nFateID3 = td.GetValueI(nIndex++);
        this.m_nFateID4 = td.GetValueI(nIndex++);
        this.m_nFateID5 = td.GetValueI(nIndex++);
        this.m_nFateID6 = td.GetValueI(nIndex++);
    }

    /// <summary>
    /// Integer division drops the last three digits; for example, role type id 12005 gives 12 and
    /// 999 gives 0.
    /// </summary>
    public int RoleType
    {
        get
        {
            return this.nRoleTypeID / 1000;
        }
    }

    private int m_nID;

    private int m_nRoleTypeID;

    private int m_nType;

    private int m_nFateID1;

    private int m_nFateID2;

    private int m_nFateID3;

    private int m_nFateID4;

    private int m_nFateID5;

    private int m_nFateID6;
}
