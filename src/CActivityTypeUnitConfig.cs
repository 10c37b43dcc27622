/// <summary>
/// Holds one activity row: Init reads 23 columns in a fixed order, mostly integers, with the name,
/// title and description text at columns 14 to 16. The getters expose the values read-only.
/// isTimeUpData is a separate check that uses no row data.
/// </summary>
public class CActivityTypeUnitConfig
{
	private int m_nID;
	private int m_nTimeType;
	private int m_nStartDay;
	private int m_nEndDay;
	private int m_nStarTime;
	private int m_nEndTime;
	private int m_nTimeSort;
	private int m_nContinueDisplay;
	private int m_nActivityType;
	private int m_nAwardType0;
	private int m_nCompare0;
	private int m_nCompare1;
	private int m_nData;
	private int m_nLayoutType;
	private string m_strName;
	private string m_strTitle;
	private string m_strDesc;
	private int m_nPicture;
	private int m_nDisplay_priority;
	private int m_nSpecial_control;
	private int m_nIcon;
	private int m_nDayClear;
	private int m_nClick;
	
	/// <summary>
	/// The paid-claim type (activity_award_req.csv's type): the special-control column; 0 is a
	/// free claim.
	/// </summary>
	public int nDrawType
	{
		get { return m_nSpecial_control; }
	}

	public int nID
	{
		get { return m_nID; }
	}

	public int nTimeType
	{
		get { return m_nTimeType; }
	}

	public int nStartDay
	{
		get { return m_nStartDay; }
	}

	public int nEndDay
	{
		get { return m_nEndDay; }
	}

	public int nStarTime
	{
		get { return m_nStarTime; }
	}

	public int nEndTime
	{
		get { return m_nEndTime; }
	}

	public int nTimeSort
	{
		get { return m_nTimeSort; }
	}

	public int nContinueDisplay
	{
		get { return m_nContinueDisplay; }
	}

	public int nActivityType
	{
		get { return m_nActivityType; }
	}

	public int nAwardType0
	{
		get { return m_nAwardType0; }
	}

	public int nCompare0
	{
		get { return m_nCompare0; }
	}

	public int nCompare1
	{
		get { return m_nCompare1; }
	}

	public int nData
	{
		get { return m_nData; }
	}

	public int nLayoutType
	{
		get { return m_nLayoutType; }
	}

	public string strName
	{
		get { return m_strName; }
	}

	public string strTitle
	{
		get { return m_strTitle; }
	}

	public string strDesc
	{
		get { return m_strDesc; }
	}

	public int nPicture
	{
		get { return m_nPicture; }
	}

	/// <summary>
	/// Returns the display-priority field, which is column 18.
	/// </summary>
	public int nDisplay
	{
		get { return m_nDisplay_priority; }
	}

	/// <summary>
	/// Returns the same special-control field as nDrawType, so both names always give the same
	/// value.
	/// </summary>
	public int nControl
	{
		get { return m_nSpecial_control; }
	}

	public int nIcon
	{
		get { return m_nIcon; }
	}

	public int nDayClear
	{
		get { return m_nDayClear; }
	}

	public int nClick
	{
		get { return m_nClick; }
	}

	public void Init(CSVFileHelper.stTrunkData td)
	{
		// i advances after each read, so statement order is column order. For example,
		// m_nLayoutType is column 13, m_strName is 14 and m_nClick is 22; reordering any line
		// shifts every later column.
		int i = 0;
		m_nID = td.GetValueI(i++);
		m_nTimeType = td.GetValueI(i++);
		m_nStartDay = td.GetValueI(i++);
		m_nEndDay = td.GetValueI(i++);
		m_nStarTime = td.GetValueI(i++);
		m_nEndTime = td.GetValueI(i++);
		m_nTimeSort = td.GetValueI(i++);
		m_nContinueDisplay = td.GetValueI(i++);
		m_nActivityType = td.GetValueI(i++);
		m_nAwardType0 = td.GetValueI(i++);
		m_nCompare0 = td.GetValueI(i++);
		m_nCompare1 = td.GetValueI(i++);
		m_nData = td.GetValueI(i++);
		m_nLayoutType = td.GetValueI(i++);
		// The text columns use GetValue rather than GetValueI, so they are read as strings instead
		// of integers.
		m_strName = td.GetValue(i++);
		m_strTitle = td.GetValue(i++);
		m_strDesc = td.GetValue(i++);
		m_nPicture = td.GetValueI(i++);
		m_nDisplay_priority = td.GetValueI(i++);
		m_nSpecial_control = td.GetValueI(i++);
		m_nIcon = td.GetValueI(i++);
		m_nDayClear = td.GetValueI(i++);
		m_nClick = td.GetValueI(i++);
	}

    /// <summary>
    /// Returns true only when nTime is an exact multiple of 86400 (60*60*24). For 172800 the
    /// remainder is 0, so the result is true; for 90000 the remainder is 3600, so it is false. Zero
    /// and negative multiples such as -86400 also leave a remainder of 0 and return true.
    /// </summary>
    public bool isTimeUpData(int nTime)
    {
        int ret = nTime % (60 * 60 * 24) ;
        if (0 == ret)
        {
            return true;
        }
        return false;
    }
}
