/// <summary>
/// Holds one row of four integer columns that Init reads in order: column 0 to m_nAwardReqType, 1
/// to m_nAwardIndex, 2 to m_nEmoneyCost and 3 to m_nOriginalEmoneyCost. The fields stay 0 until
/// Init runs and are exposed only through getters.
/// </summary>
public class CActivityAwardReqUnitConfig
{
    private int m_nAwardReqType;
	private int m_nAwardIndex;
    private int m_nEmoneyCost;
    private int m_nOriginalEmoneyCost;

    
    public int nAwardReqType
    {
        get
        {
            return m_nAwardReqType;
        }
    }

    public int nAwardIndex
    {
        get
        {
            return m_nAwardIndex;
        }
    }

    public int nEmoneyCost
    {
        get
        {
            return m_nEmoneyCost;
        }
    }

    public int nOriginalEmoneyCost
    {
        get
        {
            return m_nOriginalEmoneyCost;
        }
    }

    public void Init(CSVFileHelper.stTrunkData td)
    {
        int i = 0;
        m_nAwardReqType = td.GetValueI(i++);
		m_nAwardIndex = td.GetValueI(i++);
        m_nEmoneyCost = td.GetValueI(i++);
        m_nOriginalEmoneyCost = td.GetValueI(i++);
    }
}
