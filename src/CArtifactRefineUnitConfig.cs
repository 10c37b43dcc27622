/// <summary>
/// Holds one refine row for an artifact: ID, artifact ID, stone cost, type and data cost, then a
/// min and max attribute count, then min and max bounds for five attributes. Init reads all 17
/// integer columns in order, and the getters only expose them.
/// </summary>
public class CArtifactRefineUnitConfig
{
	private int m_nID;
	private int m_nArtifactID;
	private int m_nStoneCost;
	private int m_nType;
	private int m_nDataCost;
	private int m_nAttrNumMin;
	private int m_nAttrNumMax;
	/// <summary>
	/// Attribute k's bounds sit at column 5+2k for the min and 6+2k for the max: attribute 1 at
	/// columns 7 and 8, attribute 5 at columns 15 and 16.
	/// </summary>
	private int m_nAttr1Min;
	private int m_nAttr1Max;
	private int m_nAttr2Min;
	private int m_nAttr2Max;
	private int m_nAttr3Min;
	private int m_nAttr3Max;
	private int m_nAttr4Min;
	private int m_nAttr4Max;
	private int m_nAttr5Min;
	private int m_nAttr5Max;

	public int nID
	{
		get { return m_nID; }
	}

	public int nArtifactID
	{
		get { return m_nArtifactID; }
	}

	public int nType
	{
		get { return m_nType; }
	}

	public int nStoneCost
	{
		get { return m_nStoneCost; }
	}

	public int nDataCost
	{
		get { return m_nDataCost; }
	}

	public int nAttrNumMin
	{
		get { return m_nAttrNumMin; }
	}

	public int nAttrNumMax
	{
		get { return m_nAttrNumMax; }
	}

	public int nAttr1Min
	{
		get { return m_nAttr1Min; }
	}

	public int nAttr1Max
	{
		get { return m_nAttr1Max; }
	}

	public int nAttr2Min
	{
		get { return m_nAttr2Min; }
	}

	public int nAttr2Max
	{
		get { return m_nAttr2Max; }
	}

	public int nAttr3Min
	{
		get { return m_nAttr3Min; }
	}

	public int nAttr3Max
	{
		get { return m_nAttr3Max; }
	}

	public int nAttr4Min
	{
		get { return m_nAttr4Min; }
	}

	public int nAttr4Max
	{
		get { return m_nAttr4Max; }
	}

	public int nAttr5Min
	{
		get { return m_nAttr5Min; }
	}

	public int nAttr5Max
	{
		get { return m_nAttr5Max; }
	}

	public void Init (CSVFileHelper.stTrunkData data)
	{
		int i = 0;
		m_nID = data.GetValueI (i++);
		m_nArtifactID = data.GetValueI (i++);
		// Stone cost is read before type (columns 2 then 3) even though the nType getter is
		// declared first; the read order, not the property order, decides the column.
		m_nStoneCost = data.GetValueI (i++);
		m_nType = data.GetValueI (i++);
		m_nDataCost = data.GetValueI (i++);
		m_nAttrNumMin = data.GetValueI (i++);
		m_nAttrNumMax = data.GetValueI (i++);
		m_nAttr1Min = data.GetValueI (i++);
		m_nAttr1Max = data.GetValueI (i++);
		m_nAttr2Min = data.GetValueI (i++);
		m_nAttr2Max = data.GetValueI (i++);
		m_nAttr3Min = data.GetValueI (i++);
		m_nAttr3Max = data.GetValueI (i++);
		m_nAttr4Min = data.GetValueI (i++);
		m_nAttr4Max = data.GetValueI (i++);
		m_nAttr5Min = data.GetValueI (i++);
		m_nAttr5Max = data.GetValueI (i++);
	}
}
