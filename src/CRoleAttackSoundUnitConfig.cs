/// <summary>
/// Holds one attack-sound row: three stages of cast, trajectory and hit values, followed by a
/// single volume for the row. Init reads eleven integer columns in order into the fields that the
/// getters expose.
/// </summary>
public class CRoleAttackSoundUnitConfig
{
	private int m_nID;

	private int m_nAttackCast1;

	private int m_nAttackTrajectory1;

	private int m_nAttackHit1;

	private int m_nAttackCast2;

	private int m_nAttackTrajectory2;

	private int m_nAttackHit2;

	private int m_nAttackCast3;

	private int m_nAttackTrajectory3;

	private int m_nAttackHit3;

	/// <summary>
	/// One value for the whole row, not one per stage.
	/// </summary>
	private int m_nVolume;

	public int nID
	{
		get
		{
			return this.m_nID;
		}
	}

	public int nAttackCast1
	{
		get
		{
			return this.m_nAttackCast1;
		}
	}

	public int nAttackTrajectory1
	{
		get
		{
			return this.m_nAttackTrajectory1;
		}
	}

	public int nAttackHit1
	{
		get
		{
			return this.m_nAttackHit1;
		}
	}

	public int nAttackCast2
	{
		get
		{
			return this.m_nAttackCast2;
		}
	}

	public int nAttackTrajectory2
	{
		get
		{
			return this.m_nAttackTrajectory2;
		}
	}

	public int nAttackHit2
	{
		get
		{
			return this.m_nAttackHit2;
		}
	}

	public int nAttackCast3
	{
		get
		{
			return this.m_nAttackCast3;
		}
	}

	public int nAttackTrajectory3
	{
		get
		{
			return this.m_nAttackTrajectory3;
		}
	}

	public int nAttackHit3
	{
		get
		{
			return this.m_nAttackHit3;
		}
	}

	public int nVolume
	{
		get
		{
			return this.m_nVolume;
		}
	}

	/// <summary>
	/// Stages take three columns each, starting at column 1, so stage 2's cast is column 4 and
	/// stage 3's hit is column 9. Volume sits last, at column 10, after every stage.
	/// </summary>
	public void Init(CSVFileHelper.stTrunkData td)
	{
		int nIndex = 0;
		this.m_nID = td.GetValueI(nIndex++);
		this.m_nAttackCast1 = td.GetValueI(nIndex++);
		this.m_nAttackTrajectory1 = td.GetValueI(nIndex++);
		this.m_nAttackHit1 = td.GetValueI(nIndex++);
		this.m_nAttackCast2 = td.GetValueI(nIndex++);
		this.m_nAttackTrajectory2 = td.GetValueI(nIndex++);
		this.m_nAttackHit2 = td.GetValueI(nIndex++);
		this.m_nAttackCast3 = td.GetValueI(nIndex++);
		this.m_nAttackTrajectory3 = td.GetValueI(nIndex++);
		this.m_nAttackHit3 = td.GetValueI(nIndex++);
		this.m_nVolume = td.GetValueI(nIndex++);
	}
}
