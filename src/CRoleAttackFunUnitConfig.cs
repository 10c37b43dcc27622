/// <summary>
/// Holds one attack-function row: an ID followed by three stages, each with hit target amount, hit
/// area width, move, hit type effect and hit power. Init reads sixteen consecutive integer columns
/// into the fields, and the getters are the only outside access.
/// </summary>
public class CRoleAttackFunUnitConfig
{
	private int m_nID;

	private int m_nHitTargetAmount1;

	private int m_nHitAreaWidth1;

	private int m_nMove1;

	private int m_nHitTypeEffect1;

	private int m_nHitPower1;

	private int m_nHitTargetAmount2;

	private int m_nHitAreaWidth2;

	private int m_nMove2;

	private int m_nHitTypeEffect2;

	private int m_nHitPower2;

	private int m_nHitTargetAmount3;

	private int m_nHitAreaWidth3;

	private int m_nMove3;

	private int m_nHitTypeEffect3;

	private int m_nHitPower3;

	public int nID
	{
		get
		{
			return this.m_nID;
		}
	}

	public int nHitTargetAmount1
	{
		get
		{
			return this.m_nHitTargetAmount1;
		}
	}

	public int nHitAreaWidth1
	{
		get
		{
			return this.m_nHitAreaWidth1;
		}
	}

	public int nMove1
	{
		get
		{
			return this.m_nMove1;
		}
	}

	public int nHitTypeEffect1
	{
		get
		{
			return this.m_nHitTypeEffect1;
		}
	}

	public int nHitPower1
	{
		get
		{
			return this.m_nHitPower1;
		}
	}

	public int nHitTargetAmount2
	{
		get
		{
			return this.m_nHitTargetAmount2;
		}
	}

	public int nHitAreaWidth2
	{
		get
		{
			return this.m_nHitAreaWidth2;
		}
	}

	public int nMove2
	{
		get
		{
			return this.m_nMove2;
		}
	}

	public int nHitTypeEffect2
	{
		get
		{
			return this.m_nHitTypeEffect2;
		}
	}

	public int nHitPower2
	{
		get
		{
			return this.m_nHitPower2;
		}
	}

	public int nHitTargetAmount3
	{
		get
		{
			return this.m_nHitTargetAmount3;
		}
	}

	public int nHitAreaWidth3
	{
		get
		{
			return this.m_nHitAreaWidth3;
		}
	}

	public int nMove3
	{
		get
		{
			return this.m_nMove3;
		}
	}

	public int nHitTypeEffect3
	{
		get
		{
			return this.m_nHitTypeEffect3;
		}
	}

	public int nHitPower3
	{
		get
		{
			return this.m_nHitPower3;
		}
	}

	/// <summary>
	/// Each stage occupies five adjacent columns, so stage n starts at column 1 + 5 * (n - 1). For
	/// example, stage 3 begins at column 11 with its hit target amount and ends at column 15 with
	/// its hit power.
	/// </summary>
	public void Init(CSVFileHelper.stTrunkData td)
	{
		int nIndex = 0;
		// Column 0 is the ID, and stage 1 follows in columns 1 to 5.
		this.m_nID = td.GetValueI(nIndex++);
		this.m_nHitTargetAmount1 = td.GetValueI(nIndex++);
		this.m_nHitAreaWidth1 = td.GetValueI(nIndex++);
		this.m_nMove1 = td.GetValueI(nIndex++);
		this.m_nHitTypeEffect1 = td.GetValueI(nIndex++);
		this.m_nHitPower1 = td.GetValueI(nIndex++);
		// Stage 2 block, columns 6 to 10.
		this.m_nHitTargetAmount2 = td.GetValueI(nIndex++);
		this.m_nHitAreaWidth2 = td.GetValueI(nIndex++);
		this.m_nMove2 = td.GetValueI(nIndex++);
		this.m_nHitTypeEffect2 = td.GetValueI(nIndex++);
		this.m_nHitPower2 = td.GetValueI(nIndex++);
		// Stage 3 block, columns 11 to 15, which are the last columns this method reads.
		this.m_nHitTargetAmount3 = td.GetValueI(nIndex++);
		this.m_nHitAreaWidth3 = td.GetValueI(nIndex++);
		this.m_nMove3 = td.GetValueI(nIndex++);
		this.m_nHitTypeEffect3 = td.GetValueI(nIndex++);
		this.m_nHitPower3 = td.GetValueI(nIndex++);
	}
}
