/// <summary>
/// Holds one world-event row: an ID, a type, ten generic integer data values and an action string.
/// Init reads all of them from a parsed CSV row, and getters expose them unchanged.
/// </summary>
public class CWorldEventUnitConfig
{
	private int m_nID;
	private int m_nType;
	/// <summary>
	/// This class gives the ten data slots no meaning of its own; it stores them as raw integers in
	/// column order.
	/// </summary>
	private int m_nData1;
	private int m_nData2;
	private int m_nData3;
	private int m_nData4;
	private int m_nData5;
	private int m_nData6;
	private int m_nData7;
	private int m_nData8;
	private int m_nData9;
	private int m_nData10;
	private string m_strAction = string.Empty;
	public int nID
	{
		get
		{
			return this.m_nID;
		}
	}
	public int nType
	{
		get
		{
			return this.m_nType;
		}
	}
	public int nData1
	{
		get
		{
			return this.m_nData1;
		}
	}
	public int nData2
	{
		get
		{
			return this.m_nData2;
		}
	}
	public int nData3
	{
		get
		{
			return this.m_nData3;
		}
	}
	public int nData4
	{
		get
		{
			return this.m_nData4;
		}
	}
	public int nData5
	{
		get
		{
			return this.m_nData5;
		}
	}
	public int nData6
	{
		get
		{
			return this.m_nData6;
		}
	}
	public int nData7
	{
		get
		{
			return this.m_nData7;
		}
	}
	public int nData8
	{
		get
		{
			return this.m_nData8;
		}
	}
	public int nData9
	{
		get
		{
			return this.m_nData9;
		}
	}
	public int nData10
	{
		get
		{
			return this.m_nData10;
		}
	}
	public string strAction
	{
		get
		{
			return this.m_strAction;
		}
	}
	/// <summary>
	/// The columns are ID 0, type 1, data 1 to 10 at 2 to 11, and action 12. The action text is
	/// kept as read, with no newline conversion, unlike the description fields in the treasure and
	/// skill-effect rows.
	/// </summary>
	public void Init(CSVFileHelper.stTrunkData td)
	{
		int nIndex = 0;
		this.m_nID = td.GetValueI(nIndex++);
		this.m_nType = td.GetValueI(nIndex++);
		this.m_nData1 = td.GetValueI(nIndex++);
		this.m_nData2 = td.GetValueI(nIndex++);
		this.m_nData3 = td.GetValueI(nIndex++);
		this.m_nData4 = td.GetValueI(nIndex++);
		this.m_nData5 = td.GetValueI(nIndex++);
		this.m_nData6 = td.GetValueI(nIndex++);
		this.m_nData7 = td.GetValueI(nIndex++);
		this.m_nData8 = td.GetValueI(nIndex++);
		this.m_nData9 = td.GetValueI(nIndex++);
		this.m_nData10 = td.GetValueI(nIndex++);
		this.m_strAction = td.GetValue(nIndex++);
	}
}
