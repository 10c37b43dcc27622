/// <summary>
/// Holds one refine-progress row: an ID followed by five groups of four integers, each group being
/// a percent, an attribute, an attribute number and a god-power value. Init fills all 21 fields in
/// column order, and the getters expose them read-only. Nothing links one group to another or
/// checks any value.
/// </summary>
public class CArtifactRefineProgressUnitConfig
{
	/// <summary>
	/// Groups are numbered 1 to 5, and group k occupies columns 4k-3 to 4k; for example, group 3
	/// uses columns 9 to 12.
	/// </summary>
	private int m_nID;
	private int m_nPercent1;
	private int m_nPercent1Attr;
	private int m_nPercent1AttrNum;
	private int m_nGodPower1;

	private int m_nPercent2;
	private int m_nPercent2Attr;
	private int m_nPercent2AttrNum;
	private int m_nGodPower2;

	private int m_nPercent3;
	private int m_nPercent3Attr;
	private int m_nPercent3AttrNum;
	private int m_nGodPower3;

	private int m_nPercent4;
	private int m_nPercent4Attr;
	private int m_nPercent4AttrNum;
	private int m_nGodPower4;

	private int m_nPercent5;
	private int m_nPercent5Attr;
	private int m_nPercent5AttrNum;
	private int m_nGodPower5;

	public int nID
	{
		get { return m_nID; }
	}

	public int nPercent1
	{
		get { return m_nPercent1; }
	}

	public int nPercent2
	{
		get { return m_nPercent2; }
	}

	public int nPercent3
	{
		get { return m_nPercent3; }
	}

	public int nPercent4
	{
		get { return m_nPercent4; }
	}

	public int nPercent5
	{
		get { return m_nPercent5; }
	}

	public int nPercent1Attr
	{
		get { return m_nPercent1Attr; }
	}

	public int nPercent2Attr
	{
		get { return m_nPercent2Attr; }
	}

	public int nPercent3Attr
	{
		get { return m_nPercent3Attr; }
	}

	public int nPercent4Attr
	{
		get { return m_nPercent4Attr; }
	}

	public int nPercent5Attr
	{
		get { return m_nPercent5Attr; }
	}

	public int nPercent1AttrNum
	{
		get { return m_nPercent1AttrNum; }
	}

	public int nPercent2AttrNum
	{
		get { return m_nPercent2AttrNum; }
	}

	public int nPercent3AttrNum
	{
		get { return m_nPercent3AttrNum; }
	}

	public int nPercent4AttrNum
	{
		get { return m_nPercent4AttrNum; }
	}

	public int nPercent5AttrNum
	{
		get { return m_nPercent5AttrNum; }
	}

	public int nGodPower1
	{
		get { return m_nGodPower1; }
	}

	public int nGodPower2
	{
		get { return m_nGodPower2; }
	}

	public int nGodPower3
	{
		get { return m_nGodPower3; }
	}

	public int nGodPower4
	{
		get { return m_nGodPower4; }
	}

	public int nGodPower5
	{
		get { return m_nGodPower5; }
	}

	public void Init (CSVFileHelper.stTrunkData data)
	{
		// Each group is read in the order percent, attr, attr-num, god-power, matching the field
		// declarations. The property list is grouped by kind instead, which has no effect on
		// loading. Changing the read order here moves values between fields.
		int i = 0;
		m_nID = data.GetValueI (i++);
		m_nPercent1 = data.GetValueI (i++);
		m_nPercent1Attr = data.GetValueI (i++);
		m_nPercent1AttrNum = data.GetValueI (i++);
		m_nGodPower1 = data.GetValueI (i++);

		m_nPercent2 = data.GetValueI (i++);
		m_nPercent2Attr = data.GetValueI (i++);
		m_nPercent2AttrNum = data.GetValueI (i++);
		m_nGodPower2 = data.GetValueI (i++);

		m_nPercent3 = data.GetValueI (i++);
		m_nPercent3Attr = data.GetValueI (i++);
		m_nPercent3AttrNum = data.GetValueI (i++);
		m_nGodPower3 = data.GetValueI (i++);

		m_nPercent4 = data.GetValueI (i++);
		m_nPercent4Attr = data.GetValueI (i++);
		m_nPercent4AttrNum = data.GetValueI (i++);
		m_nGodPower4 = data.GetValueI (i++);

		m_nPercent5 = data.GetValueI (i++);
		m_nPercent5Attr = data.GetValueI (i++);
		m_nPercent5AttrNum = data.GetValueI (i++);
		// Column 20 is the last one read, so a full row has 21 columns.
		m_nGodPower5 = data.GetValueI (i++);
	}
}
