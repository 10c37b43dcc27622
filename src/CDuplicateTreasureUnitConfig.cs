/// <summary>
/// Holds one row of a treasure table: Init reads fifteen integer columns in a fixed order through
/// an index that advances after each read, and read-only properties return the stored values
/// untouched. Nothing is derived or validated here, so any conversion of position, direction or
/// model size is left to the code that reads the properties.
/// </summary>
public class CDuplicateTreasureUnitConfig
{
    private int				m_nID;
    private int				m_nTreasureID;
    private int				m_nModel ;
    private int             m_nEffect;
    private int				m_nPosX;
    private int				m_nPosY;
    private int				m_nPosZ;
    private int				m_nDirection;
    private int				m_nTreasureDropout;
    private int				m_nUnlockType;
    /// <summary>
    /// Three data columns read right after the unlock type; this class attaches no meaning to them
    /// and only stores them.
    /// </summary>
    private int				m_nData1;
    private int				m_nData2;
    private int				m_nData3;
    private int				m_nModelSize;
    private int				m_nOpenEffect;

    public CDuplicateTreasureUnitConfig()
	{
    }
	
    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public int nTreasureID
    {
        get
        {
            return m_nTreasureID;
        }
    }


    public int  nModel
    {
        get
        {
            return m_nModel ;
        }
    }

    public int nEffect
    {
        get
        {
            return m_nEffect;
        }
    }

    public int nPosX
    {
        get
        {
            return m_nPosX;
        }
    }

    public int nPosY
    {
        get
        {
            return m_nPosY;
        }
    }


    public int nPosZ
    {
        get
        {
            return m_nPosZ;
        }
    }

    public int nDirection
    {
        get
        {
            return m_nDirection;
        }
    }


    public int nTreasureDropout
    {
        get
        {
            return m_nTreasureDropout;
        }
    }

    public int nUnlockType
    {
        get
        {
            return m_nUnlockType;
        }
    }

    public int nData1
    {
        get
        {
            return m_nData1;
        }
    }

    public int nData2
    {
        get
        {
            return m_nData2;
        }
    }

    public int nData3
    {
        get
        {
            return m_nData3;
        }
    }

    public int nModelSize
    {
        get
        {
            return m_nModelSize;
        }
    }

    public int nOpenEffect
    {
        get
        {
            return m_nOpenEffect;
        }
    }

    /// <summary>
    /// The order of these reads is the contract with the table. Inserting a column anywhere but
    /// after the last one shifts every later field by one, and nothing here raises an error.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
		int pos=0;
        m_nID = td.GetValueI(pos++);
        m_nTreasureID = td.GetValueI(pos++);
        m_nModel  = td.GetValueI(pos++);
        m_nEffect = td.GetValueI(pos++);
        m_nPosX = td.GetValueI(pos++);
        m_nPosY = td.GetValueI(pos++);
        m_nPosZ = td.GetValueI(pos++);
        m_nDirection = td.GetValueI(pos++);
        m_nTreasureDropout = td.GetValueI(pos++);
        m_nUnlockType = td.GetValueI(pos++);
        m_nData1 = td.GetValueI(pos++);
        m_nData2 = td.GetValueI(pos++);
        m_nData3 = td.GetValueI(pos++);
        m_nModelSize = td.GetValueI(pos++);
        m_nOpenEffect = td.GetValueI(pos++);
    }
}
