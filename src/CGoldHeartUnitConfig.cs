/*
 * Holds one level of a gold heart chain from a CSV chunk, linked to the following level by
 * nNextID. Each level records the user level it needs, the item and amount consumed per step, the
 * experience gained per step and the experience needed to level up. GetUnlockTreasureList collects
 * the up to three treasure types this level unlocks, and GetFullName joins the name with a level
 * label formatted from the string table.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class CGoldHeartUnitConfig
{
    private int m_nID;
	/// <summary>
	/// Id of the next level's row; this class only stores it and does not walk the chain.
	/// </summary>
	private int m_nNextID;
    private string m_strName = string.Empty;
	private int m_nRank;
	private int m_nLevel;
	private int m_nUserLevel;
    private int m_nAttribTypeID;
    private int m_nConsumeItemTypeID;
    private int m_nConsumeItemAmount;
    private int m_nExpAddOnce;
	private int m_nExpUpLevelNeed;

	private int m_nUnlockItemType1;
	private int m_nUnlockItemType2;
	private int m_nUnlockItemType3;

    public int nID
    {
        get
        {
            return m_nID;
        }
    }
    
    public int nNextID
    {
        get
        {
            return m_nNextID;
        }
        
    }

    public string strName
    {
        get
        {
            return m_strName;
        }
    }
    
    public int nRank
    {
        get
        {
            return m_nRank;
        }
        
    }
    
    public int nLevel
    {
        get
        {
            return m_nLevel;
        }
        
    }
    
    public int nUserLevel
    {
        get
        {
            return m_nUserLevel;
        }
        
    }
    
    public int nAttribTypeID
    {
        get
        {
            return m_nAttribTypeID;
        }
        
    }

	public int nConsumeItemTypeID
	{
		get
		{
			return m_nConsumeItemTypeID;
		}
		
	}

	public int nConsumeItemAmount
	{
		get
		{
			return m_nConsumeItemAmount;
		}
		
	}

	public int nExpAddOnce
	{
		get
		{
			return m_nExpAddOnce;
		}
		
	}

	public int nExpUpLevelNeed
	{
		get
		{
			return m_nExpUpLevelNeed;
		}
		
	}
    
    public int nUnlockItemType1
    {
        get
        {
            return m_nUnlockItemType1;
        }
        
    }
    
    public int nUnlockItemType2
    {
        get
        {
            return m_nUnlockItemType2;
        }
        
    }
    
    public int nUnlockItemType3
    {
        get
        {
            return m_nUnlockItemType3;
        }        
    }

    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;

        m_nID = td.GetValueI( nIndex++ );
        m_nNextID = td.GetValueI( nIndex++ );
		m_strName = td.GetValue( nIndex++ );
		m_nRank = td.GetValueI( nIndex++ );
        m_nLevel = td.GetValueI( nIndex++ );
        m_nUserLevel = td.GetValueI( nIndex++ );
        m_nConsumeItemTypeID = td.GetValueI( nIndex++ );
        m_nConsumeItemAmount = td.GetValueI( nIndex++ );
        m_nExpAddOnce = td.GetValueI( nIndex++ );
		m_nExpUpLevelNeed = td.GetValueI( nIndex++ );
        // The attribute type id is read after the experience columns, although it is declared
        // before the consume fields, so the CSV order differs from the declaration order.
        m_nAttribTypeID = td.GetValueI( nIndex++ );
        m_nUnlockItemType1 = td.GetValueI( nIndex++ );
        m_nUnlockItemType2 = td.GetValueI( nIndex++ );
        m_nUnlockItemType3 = td.GetValueI( nIndex++ );
    }

    public List<int> GetUnlockTreasureList()
    {
        List<int> list = new List<int>();
        // Slots with zero or negative ids are skipped, so the new list built on each call holds 0
        // to 3 ids in slot order.
        if( m_nUnlockItemType1 > 0 )
        {
            list.Add( m_nUnlockItemType1 );
        }

        if ( m_nUnlockItemType2 > 0 )
        {
            list.Add( m_nUnlockItemType2 );
        }

        if ( m_nUnlockItemType3 > 0 )
        {
            list.Add( m_nUnlockItemType3 );
        }

        return list;
    }

	public string GetFullName()
	{
		// The level is first formatted through the comm_level_ex_cn string entry, and that text is
		// then passed to Utils.FormatString together with the name.
		return Utils.FormatString( strName,
								   CConfig.CString.FormatStr( "comm_level_ex_cn", nLevel ) );
	}
}
