/// <summary>
/// Holds one row of a role ability table. Init copies nine columns, in order, into private fields
/// through one index that advances after each read, and read-only properties return them unchanged.
/// The fourth column is kept as text and all others as integers, so the table must keep this column
/// order.
/// </summary>
public class CDuplicateRoleAbilityUnitConfig
{
    private int				m_nID;
    private int				m_nMonsterID;
    private int				m_nType;
    private string			m_strTips = string.Empty;
    private int				m_nData1;
    private int				m_nData2;
    private int				m_nData3;
    private int				m_nData4;
    private int				m_nTime;

    public CDuplicateRoleAbilityUnitConfig()
	{
		
	}
	
	public int nID
	{
		get
		{
			return m_nID;
		}
	}

    public int nMonsterID
    {
        get
        {
            return m_nMonsterID;
        }
    }

    public int nType
    {
        get
        {
            return m_nType;
        }
    }

    public string strTips
    {
        get
        {
            return m_strTips;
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

    public int nData4
    {
        get
        {
            return m_nData4;
        }
    } 

    public int nTime
    {
        get
        {
            return m_nTime;
        }
    }

    public void Init(CSVFileHelper.stTrunkData td)
    {
		int pos=0;
        m_nID = td.GetValueI(pos++);
        m_nMonsterID = td.GetValueI(pos++);
        m_nType = td.GetValueI(pos++);
        // The tip text is stored exactly as read, with no backslash-n conversion, unlike the text
        // columns of the duplicate info and type rows.
        m_strTips = td.GetValue(pos++);
        m_nData1 = td.GetValueI(pos++);
        m_nData2 = td.GetValueI(pos++);
        m_nData3 = td.GetValueI(pos++);
        m_nData4 = td.GetValueI(pos++);
        m_nTime = td.GetValueI(pos++);

	}
}
