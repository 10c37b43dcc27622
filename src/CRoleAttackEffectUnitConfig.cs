/// <summary>
/// Stores one attack-effect row with three numbered stages. Each stage carries cast, trajectory,
/// hit and end values, plus a trajectory height and speed pair. Init fills all nineteen fields from
/// consecutive columns, and the properties only return them, so callers cannot change an instance
/// once it is loaded.
/// </summary>
public class CRoleAttackEffectUnitConfig
{
	private int m_nID;

	private int m_nCast1;

	private int m_nTrajectory1;

	private int m_nHit1;

	private int m_nEnd1;

	private int m_nCast2;

	private int m_nTrajectory2;

	private int m_nHit2;

	private int m_nEnd2;

	private int m_nCast3;

	private int m_nTrajectory3;

	private int m_nHit3;

	private int m_nEnd3;

	private int m_nTrajectoryHigh1;

	private int m_nTrajectorySpeed1;

	private int m_nTrajectoryHigh2;

	private int m_nTrajectorySpeed2;

	private int m_nTrajectoryHigh3;

	private int m_nTrajectorySpeed3;

	public int nID
	{
		get
		{
			return this.m_nID;
		}
	}

	public int nCast1
	{
		get
		{
			return this.m_nCast1;
		}
	}

	public int nTrajectory1
	{
		get
		{
			return this.m_nTrajectory1;
		}
	}

	public int nHit1
	{
		get
		{
			return this.m_nHit1;
		}
	}

	public int nEnd1
	{
		get
		{
			return this.m_nEnd1;
		}
	}

	public int nCast2
	{
		get
		{
			return this.m_nCast2;
		}
	}

	public int nTrajectory2
	{
		get
		{
			return this.m_nTrajectory2;
		}
	}

	public int nHit2
	{
		get
		{
			return this.m_nHit2;
		}
	}

	public int nEnd2
	{
		get
		{
			return this.m_nEnd2;
		}
	}

	public int nCast3
	{
		get
		{
			return this.m_nCast3;
		}
	}

	public int nTrajectory3
	{
		get
		{
			return this.m_nTrajectory3;
		}
	}

	public int nHit3
	{
		get
		{
			return this.m_nHit3;
		}
	}

	public int nEnd3
	{
		get
		{
			return this.m_nEnd3;
		}
	}

	public int nTrajectoryHigh1
	{
		get
		{
			return this.m_nTrajectoryHigh1;
		}
	}

	public int nTrajectorySpeed1
	{
		get
		{
			return this.m_nTrajectorySpeed1;
		}
	}

	public int nTrajectoryHigh2
	{
		get
		{
			return this.m_nTrajectoryHigh2;
		}
	}

	public int nTrajectorySpeed2
	{
		get
		{
			return this.m_nTrajectorySpeed2;
		}
	}

	public int nTrajectoryHigh3
	{
		get
		{
			return this.m_nTrajectoryHigh3;
		}
	}

	public int nTrajectorySpeed3
	{
		get
		{
			return this.m_nTrajectorySpeed3;
		}
	}

	/// <summary>
	/// The columns are not grouped by stage throughout. Indices 1 to 12 run stage by stage (cast,
	/// trajectory, hit and end for stage 1, then stage 2, then stage 3). Indices 13 to 18 then hold
	/// the height and speed pairs for stages 1, 2 and 3. So stage n's data lives in two separate
	/// column ranges.
	/// </summary>
	public void Init(CSVFileHelper.stTrunkData td)
	{
		int nIndex = 0;
		this.m_nID = td.GetValueI(nIndex++);
		this.m_nCast1 = td.GetValueI(nIndex++);
		this.m_nTrajectory1 = td.GetValueI(nIndex++);
		this.m_nHit1 = td.GetValueI(nIndex++);
		this.m_nEnd1 = td.GetValueI(nIndex++);
		this.m_nCast2 = td.GetValueI(nIndex++);
		this.m_nTrajectory2 = td.GetValueI(nIndex++);
		this.m_nHit2 = td.GetValueI(nIndex++);
		this.m_nEnd2 = td.GetValueI(nIndex++);
		this.m_nCast3 = td.GetValueI(nIndex++);
		this.m_nTrajectory3 = td.GetValueI(nIndex++);
		this.m_nHit3 = td.GetValueI(nIndex++);
		this.m_nEnd3 = td.GetValueI(nIndex++);
		// The height and speed pairs start at column 13, right after stage 3's end value at column
		// 12.
		this.m_nTrajectoryHigh1 = td.GetValueI(nIndex++);
		this.m_nTrajectorySpeed1 = td.GetValueI(nIndex++);
		this.m_nTrajectoryHigh2 = td.GetValueI(nIndex++);
		this.m_nTrajectorySpeed2 = td.GetValueI(nIndex++);
		this.m_nTrajectoryHigh3 = td.GetValueI(nIndex++);
		this.m_nTrajectorySpeed3 = td.GetValueI(nIndex++);
	}
}
