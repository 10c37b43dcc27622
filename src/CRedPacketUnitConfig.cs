/// <summary>
/// Holds one configuration row read from a CSV trunk: Init copies fifteen columns, in a fixed
/// order, into private fields that the read-only properties then expose. Init is the only place
/// these fields are set, so a fresh instance reports zeros and a null strName until Init has run.
/// </summary>
public class CRedPacketUnitConfig
{
	private int m_nID;

	private int m_nType;

	private int m_nOnce;

	private int m_nComPare;

	private int m_nData;

	private string m_strName;

	private int m_nCost;

	private int m_nSplitMin;

	private int m_nSplitMax;

	private int m_nRate1;

	private int m_nRate2;

	private int m_nRate3;

	private int m_nRate4;

	private int m_nRate5;

	private int m_nRate6;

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

	public int nOnce
	{
		get
		{
			return this.m_nOnce;
		}
	}

	public int nCompare
	{
		get
		{
			return this.m_nComPare;
		}
	}

	public int nData
	{
		get
		{
			return this.m_nData;
		}
	}

	public string strName
	{
		get
		{
			return this.m_strName;
		}
	}

	public int nCost
	{
		get
		{
			return this.m_nCost;
		}
	}

	public int nSplitMin
	{
		get
		{
			return this.m_nSplitMin;
		}
	}

	public int nSplitMax
	{
		get
		{
			return this.m_nSplitMax;
		}
	}

	public int nRate1
	{
		get
		{
			return this.m_nRate1;
		}
	}

	public int nRate2
	{
		get
		{
			return this.m_nRate2;
		}
	}

	public int nRate3
	{
		get
		{
			return this.m_nRate3;
		}
	}

	public int nRate4
	{
		get
		{
			return this.m_nRate4;
		}
	}

	public int nRate5
	{
		get
		{
			return this.m_nRate5;
		}
	}

	public int nRate6
	{
		get
		{
			return this.m_nRate6;
		}
	}

	/// <summary>
	/// Column order is the layout contract. The index starts at 0 and each post-increment moves one
	/// column, so column 5 is read as text through GetValue and the other fourteen through
	/// GetValueI. Inserting or removing a column in the data means shifting every later assignment.
	/// </summary>
	public void Init(CSVFileHelper.stTrunkData data)
	{
		int nIndex = 0;
		this.m_nID = data.GetValueI(nIndex++);
		this.m_nType = data.GetValueI(nIndex++);
		this.m_nOnce = data.GetValueI(nIndex++);
		this.m_nComPare = data.GetValueI(nIndex++);
		this.m_nData = data.GetValueI(nIndex++);
		this.m_strName = data.GetValue(nIndex++);
		this.m_nCost = data.GetValueI(nIndex++);
		this.m_nSplitMin = data.GetValueI(nIndex++);
		this.m_nSplitMax = data.GetValueI(nIndex++);
		this.m_nRate1 = data.GetValueI(nIndex++);
		this.m_nRate2 = data.GetValueI(nIndex++);
		this.m_nRate3 = data.GetValueI(nIndex++);
		this.m_nRate4 = data.GetValueI(nIndex++);
		this.m_nRate5 = data.GetValueI(nIndex++);
		this.m_nRate6 = data.GetValueI(nIndex++);
	}
}
