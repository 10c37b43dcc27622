/*
 * Holds one formula row from a CSV chunk: up to eight material id and amount pairs, a money cost,
 * a success rate and the product it yields. Init reads the columns in an order that differs from
 * the field declarations, putting the eight pairs before money and rate. GetMaterials turns the
 * cost side into a list of AwardInfo entries for callers, with money first as gold and empty slots
 * skipped.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class CFormulaTypeUnitConfig
{
    //配方类型

	private int m_nID;
	//序號

	private int m_nFormulaID;
	//關連物資

	private int m_nMoney;
	//花費金錢

	private int m_nSuccRate;
	//成功機率

	private int m_nMaterialID_1;

	/// <summary>
	/// Each material slot is an id plus an amount, and GetMaterials ignores a slot unless both are
	/// positive.
	/// </summary>
	private int m_nMaterialAmount_1;
    
	private int m_nMaterialID_2;
    
	private int m_nMaterialAmount_2;
    
	private int m_nMaterialID_3;
    
	private int m_nMaterialAmount_3;
    
	private int m_nMaterialID_4;
    
	private int m_nMaterialAmount_4;
    
	private int m_nMaterialID_5;
    
	private int m_nMaterialAmount_5;
    
	private int m_nMaterialID_6;
    
	private int m_nMaterialAmount_6;
    
	private int m_nMaterialID_7;

	private int m_nMaterialAmount_7;
    
	private int m_nMaterialID_8;
    
	private int m_nMaterialAmount_8;
    
	/// <summary>
	/// Product id and type are read last, and GetMaterials does not use them because it covers only
	/// the cost side.
	/// </summary>
	private int m_nProductID;
	//product obj
    
	private int m_nProductType;
	//product type
    

    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public int nFormulaID
    {
        get
        {
            return m_nFormulaID;
        }

    }

    public int nMoney
    {
        get
        {
            return m_nMoney;
        }

    }

    public int nSuccRate
    {
        get
        {
            return m_nSuccRate;
        }

    }

    public int nMaterialID_1
    {
        get
        {
            return m_nMaterialID_1;
        }

    }

    public int nMaterialAmount_1
    {
        get
        {
            return m_nMaterialAmount_1;
        }

    }

    public int nMaterialID_2
    {
        get
        {
            return m_nMaterialID_2;
        }

    }

    public int nMaterialAmount_2
    {
        get
        {
            return m_nMaterialAmount_2;
        }

    }

    public int nMaterialID_3
    {
        get
        {
            return m_nMaterialID_3;
        }

    }

    public int nMaterialAmount_3
    {
        get
        {
            return m_nMaterialAmount_3;
        }

    }

    public int nMaterialID_4
    {
        get
        {
            return m_nMaterialID_4;
        }

    }

    public int nMaterialAmount_4
    {
        get
        {
            return m_nMaterialAmount_4;
        }

    }

    public int nMaterialID_5
    {
        get
        {
            return m_nMaterialID_5;
        }

    }

    public int nMaterialAmount_5
    {
        get
        {
            return m_nMaterialAmount_5;
        }

    }

    public int nMaterialID_6
    {
        get
        {
            return m_nMaterialID_6;
        }

    }

    public int nMaterialAmount_6
    {
        get
        {
            return m_nMaterialAmount_6;
        }

    }

    public int nMaterialID_7
    {
        get
        {
            return m_nMaterialID_7;
        }

    }

    public int nMaterialAmount_7
    {
        get
        {
            return m_nMaterialAmount_7;
        }

    }

    public int nMaterialID_8
    {
        get
        {
            return m_nMaterialID_8;
        }

    }

    public int nMaterialAmount_8
    {
        get
        {
            return m_nMaterialAmount_8;
        }

    }

    public int nProductID
    {
        get
        {
            return m_nProductID;
        }

    }

    public int nProductType
    {
        get
        {
            return m_nProductType;
        }

    }

    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;

        m_nID = td.GetValueI( nIndex++ );
        m_nFormulaID = td.GetValueI( nIndex++ );
        // The eight material pairs come straight after the formula id, id then amount for each
        // slot, even though money and success rate are declared before them.
        m_nMaterialID_1 = td.GetValueI( nIndex++ );
        m_nMaterialAmount_1 = td.GetValueI( nIndex++ );
        m_nMaterialID_2 = td.GetValueI( nIndex++ );
        m_nMaterialAmount_2 = td.GetValueI( nIndex++ );
        m_nMaterialID_3 = td.GetValueI( nIndex++ );
        m_nMaterialAmount_3 = td.GetValueI( nIndex++ );
        m_nMaterialID_4 = td.GetValueI( nIndex++ );
        m_nMaterialAmount_4 = td.GetValueI( nIndex++ );
        m_nMaterialID_5 = td.GetValueI( nIndex++ );
        m_nMaterialAmount_5 = td.GetValueI( nIndex++ );
        m_nMaterialID_6 = td.GetValueI( nIndex++ );
        m_nMaterialAmount_6 = td.GetValueI( nIndex++ );
        m_nMaterialID_7 = td.GetValueI( nIndex++ );
        m_nMaterialAmount_7 = td.GetValueI( nIndex++ );
        m_nMaterialID_8 = td.GetValueI( nIndex++ );
        m_nMaterialAmount_8 = td.GetValueI( nIndex++ );
        // Money is at column index 18 and success rate at 19, after the sixteen material values at
        // indexes 2 to 17; product id and type end the row at 20 and 21.
        m_nMoney = td.GetValueI( nIndex++ );
        m_nSuccRate = td.GetValueI( nIndex++ );
        m_nProductID = td.GetValueI( nIndex++ );
        m_nProductType = td.GetValueI( nIndex++ );
    }

    /// <summary>
    /// Builds a new list on each call, so callers may change it without affecting this config.
    /// </summary>
    public List<AwardInfo> GetMaterials()
    {
        List<AwardInfo> list = new List<AwardInfo>();
        // Money goes first as a gold entry, so the list order is gold and then materials 1 to 8;
        // zero or negative money adds no entry.
        if ( nMoney > 0 )
        {
            list.Add( new AwardInfo( ( int )GameDefine_Globe.ITEM_IDENTITY.GOLD, nMoney, 0 ) );
        }
        // Both id and amount must be positive; e.g. id 2001 with amount 0 is dropped, so a formula
        // with no money and no filled slots returns an empty list.
        if ( nMaterialID_1 > 0 && nMaterialAmount_1 > 0)
        {
            list.Add( new AwardInfo( nMaterialID_1, nMaterialAmount_1, 0 ) );
        }
        if ( nMaterialID_2 > 0 && nMaterialAmount_2 > 0 )
        {
            list.Add( new AwardInfo( nMaterialID_2, nMaterialAmount_2, 0 ) );
        }
        if ( nMaterialID_3 > 0 && nMaterialAmount_3 > 0 )
        {
            list.Add( new AwardInfo( nMaterialID_3, nMaterialAmount_3, 0 ) );
        }
        if ( nMaterialID_4 > 0 && nMaterialAmount_4 > 0 )
        {
            list.Add( new AwardInfo( nMaterialID_4, nMaterialAmount_4, 0 ) );
        }
        if ( nMaterialID_5 > 0 && nMaterialAmount_5 > 0 )
        {
            list.Add( new AwardInfo( nMaterialID_5, nMaterialAmount_5, 0 ) );
        }
        if ( nMaterialID_6 > 0 && nMaterialAmount_6 > 0 )
        {
            list.Add( new AwardInfo( nMaterialID_6, nMaterialAmount_6, 0 ) );
        }
        if ( nMaterialID_7 > 0 && nMaterialAmount_7 > 0 )
        {
            list.Add( new AwardInfo( nMaterialID_7, nMaterialAmount_7, 0 ) );
        }
        if ( nMaterialID_8 > 0 && nMaterialAmount_8 > 0 )
        {
            list.Add( new AwardInfo( nMaterialID_8, nMaterialAmount_8, 0 ) );
        }

        // Holds between zero and nine entries.
        return list;
    }
}
