//陷阱番
public class CDuplicateTrapUnitConfig
{
    private int				m_nID;
    private int				m_nOpenVisual;
    private int				m_nCloseVisual;
    private int             m_nDuplicateID;
    /// <summary>
    /// The trap position comes as three separate integer columns and is not turned into a vector or
    /// scaled here, so callers get the raw table numbers.
    /// </summary>
    private int				m_nPosX;
    private int				m_nPosY;
    private int				m_nPosZ;
    private int				m_nArea;
    /// <summary>
    /// This class does not interpret the area or the two size values; they pass through exactly as
    /// read.
    /// </summary>
    private int				m_nSize1;
    private int				m_nSize2;
    private int				m_nOpenFlag;
    /// <summary>
    /// The trigger group of type, unit, parameter and max times is stored as four plain integers
    /// with no checks, so a zero or negative max count reaches callers unchanged.
    /// </summary>
    private int				m_nTriggerType;
    private int				m_nTriggerUnit;
    private int				m_nTriggerPara;
    private int				m_nTriggerMaxTimes;
    private int				m_nAction;

    /// <summary>
    /// Leaves every field at zero; all properties read zero until Init is called with a row.
    /// </summary>
    public CDuplicateTrapUnitConfig()
	{
    }
	
    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public int nOpenVisual
    {
        get
        {
            return m_nOpenVisual;
        }
    }
    public int nCloseVisual
    {
        get
        {
            return m_nCloseVisual;
        }
    }
    public int nDuplicateID
    {
        get
        {
            return m_nDuplicateID;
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

    public int nArea
    {
        get
        {
            return m_nArea;
        }
    }

    public int nSize1
    {
        get
        {
            return m_nSize1;
        }
    }
    public int nSize2
    {
        get
        {
            return m_nSize2;
        }
    }
    public int nOpenFlag
    {
        get
        {
            return m_nOpenFlag;
        }
    }

    public int nTriggerType
    {
        get
        {
            return m_nTriggerType;
        }
    }

    public int nTriggerUnit
    {
        get
        {
            return m_nTriggerUnit;
        }
    }

    public int nTriggerPara
    {
        get
        {
            return m_nTriggerPara;
        }
    }

    public int nTriggerMaxTimes
    {
        get
        {
            return m_nTriggerMaxTimes;
        }
    }

    public int nAction
    {
        get
        {
            return m_nAction;
        }
    }

    /// <summary>
    /// Fills all sixteen fields from one row, reading every column through GetValueI and moving pos
    /// forward after each read. The statement order here is therefore the column order of the
    /// table, and one line moved shifts every field below it.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int pos=0;
        m_nID = td.GetValueI(pos++);
        m_nOpenVisual = td.GetValueI(pos++);
        m_nCloseVisual = td.GetValueI(pos++);
        m_nDuplicateID = td.GetValueI(pos++);
        m_nPosX = td.GetValueI(pos++);
        m_nPosY = td.GetValueI(pos++);
        m_nPosZ = td.GetValueI(pos++);
        m_nArea = td.GetValueI(pos++);
        m_nSize1 = td.GetValueI(pos++);
        m_nSize2 = td.GetValueI(pos++);
        m_nOpenFlag = td.GetValueI(pos++);
        m_nTriggerType = td.GetValueI(pos++);
        m_nTriggerUnit = td.GetValueI(pos++);
        m_nTriggerPara = td.GetValueI(pos++);
        m_nTriggerMaxTimes = td.GetValueI(pos++);
        m_nAction = td.GetValueI(pos++);
    }
}
