//时间触发事件表
public class CDuplicateTimeTriggerUnitConfig
{
    private int				m_nID;
    private int				m_nTime;
    private int				m_nType;
    private int				m_nData1;

    public CDuplicateTimeTriggerUnitConfig()
	{
	}
	
	public int nID
	{
		get
		{
			return m_nID;
		}
	}

    public int nTime
    {
        get
        {
            return m_nTime;
        }
    }

    public int nType
    {
        get
        {
            return m_nType;
        }
    }

    public int nData1
    {
        get
        {
            return m_nData1;
        }
    }

    /// <summary>
    /// Reads four integer columns in order: ID, time, type and data. pos advances after each read,
    /// so a reordered table gives each field its neighbour's value.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
		int pos=0;
        m_nID = td.GetValueI(pos++);
        m_nTime = td.GetValueI(pos++);
        m_nType = td.GetValueI(pos++);
        m_nData1 = td.GetValueI(pos++);

    }
}
