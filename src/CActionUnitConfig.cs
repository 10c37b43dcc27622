/// <summary>
/// Holds one row of the action table as 29 integers: Init copies them from a parsed CSV row, and
/// the read-only properties expose them afterwards. Only Init sets a field, so every value stays 0
/// until Init runs, and a second Init call overwrites all of them. No ranges are checked and no
/// field depends on another.
/// </summary>
public class CActionUnitConfig
{
	/// <summary>
	/// Each field is filled from the CSV column whose index equals its position in Init's read
	/// order, starting at column 0 for m_nID.
	/// </summary>
	private int m_nID;
	private int m_nTargetStatus;
	private int m_nTargetDamageType;
	private int m_nTargetDamageEffect;
	private int m_nOpenFlag;
	private int m_nOpenTrapID;
	private int m_nOperaID;
	/// <summary>
	/// Ten numbered columns are kept as separate fields rather than an array; they occupy columns 7
	/// through 16, so m_nMonsterMarkID1 is column 7 and m_nMonsterMarkID10 is column 16.
	/// </summary>
	private int m_nMonsterMarkID1;
	private int m_nMonsterMarkID2;
	private int m_nMonsterMarkID3;
	private int m_nMonsterMarkID4;
	private int m_nMonsterMarkID5;
	private int m_nMonsterMarkID6;
	private int m_nMonsterMarkID7;
	private int m_nMonsterMarkID8;
	private int m_nMonsterMarkID9;
	private int m_nMonsterMarkID10;
	private int m_nAction;
	private int m_nPosX;
	private int m_nPosY;
	private int m_nEffect;
	private int m_nEffectTarget;
	private int m_nEffectPosX;
	private int m_nEffectPosY;
	private int m_nChangeCamp;
	private int m_nAward;
	private int m_nTarget;
	private int m_nTargetStatusCheck;
	private int m_nTargetAmount;



	/// <summary>
	/// Getters only: callers can read a loaded row but cannot change it.
	/// </summary>
	public int nID
	{
		get { return m_nID; }
	}

	public int nTargetStatus
	{
		get { return m_nTargetStatus; }
	}

	public int nTargetDamageType
	{
		get { return m_nTargetDamageType; }
	}

	public int nTargetDamageEffect
	{
		get { return m_nTargetDamageEffect; }
	}

	public int nOpenFlag
	{
		get { return m_nOpenFlag; }
	}

	public int nOpenTrapID
	{
		get { return m_nOpenTrapID; }
	}

	public int nOperaID
	{
		get { return m_nOperaID; }
	}

	public int nMonsterMarkID1
	{
		get { return m_nMonsterMarkID1; }
	}

	public int nMonsterMarkID2
	{
		get { return m_nMonsterMarkID2; }
	}

	public int nMonsterMarkID3
	{
		get { return m_nMonsterMarkID3; }
	}

	public int nMonsterMarkID4
	{
		get { return m_nMonsterMarkID4; }
	}

	public int nMonsterMarkID5
	{
		get { return m_nMonsterMarkID5; }
	}

	public int nMonsterMarkID6
	{
		get { return m_nMonsterMarkID6; }
	}

	public int nMonsterMarkID7
	{
		get { return m_nMonsterMarkID7; }
	}

	public int nMonsterMarkID8
	{
		get { return m_nMonsterMarkID8; }
	}

	public int nMonsterMarkID9
	{
		get { return m_nMonsterMarkID9; }
	}

	public int nMonsterMarkID10
	{
		get { return m_nMonsterMarkID10; }
	}

	public int nAction
	{
		get { return m_nAction; }
	}

	public int nPosX
	{
		get { return m_nPosX; }
	}

	public int nPosY
	{
		get { return m_nPosY; }
	}

	public int nEffect
	{
		get { return m_nEffect; }
	}

	public int nEffectTarget
	{
		get { return m_nEffectTarget; }
	}

	public int nEffectPosX
	{
		get { return m_nEffectPosX; }
	}

	public int nEffectPosY
	{
		get { return m_nEffectPosY; }
	}

	public int nChangeCamp
	{
		get { return m_nChangeCamp; }
	}

	public int nAward
	{
		get { return m_nAward; }
	}

	public int nTarget
	{
		get { return m_nTarget; }
	}

	public int nTargetStatusCheck
	{
		get { return m_nTargetStatusCheck; }
	}

	public int nTargetAmount
	{
		get { return m_nTargetAmount; }
	}

	public void Init(CSVFileHelper.stTrunkData td)
	{
		// i starts at 0 and the post-increment advances it after each read, so the n-th assignment
		// takes column n-1. Adding, removing or swapping a line shifts every later field onto the
		// wrong column, so the statement order must match the CSV column order.
		int i = 0;
		m_nID = td.GetValueI(i++);
		m_nTargetStatus = td.GetValueI(i++);
		m_nTargetDamageType = td.GetValueI(i++);
		m_nTargetDamageEffect = td.GetValueI(i++);
		m_nOpenFlag = td.GetValueI(i++);
		m_nOpenTrapID = td.GetValueI(i++);
		m_nOperaID = td.GetValueI(i++);
		m_nMonsterMarkID1 = td.GetValueI(i++);
		m_nMonsterMarkID2 = td.GetValueI(i++);
		m_nMonsterMarkID3 = td.GetValueI(i++);
		m_nMonsterMarkID4 = td.GetValueI(i++);
		m_nMonsterMarkID5 = td.GetValueI(i++);
		m_nMonsterMarkID6 = td.GetValueI(i++);
		m_nMonsterMarkID7 = td.GetValueI(i++);
		m_nMonsterMarkID8 = td.GetValueI(i++);
		m_nMonsterMarkID9 = td.GetValueI(i++);
		m_nMonsterMarkID10 = td.GetValueI(i++);
		m_nAction = td.GetValueI(i++);
		m_nPosX = td.GetValueI(i++);
		m_nPosY = td.GetValueI(i++);
		m_nEffect = td.GetValueI(i++);
		m_nEffectTarget = td.GetValueI(i++);
		m_nEffectPosX = td.GetValueI(i++);
		m_nEffectPosY = td.GetValueI(i++);
		m_nChangeCamp = td.GetValueI(i++);
		m_nAward = td.GetValueI(i++);
		m_nTarget = td.GetValueI(i++);
		m_nTargetStatusCheck = td.GetValueI(i++);
		// The last read uses column 28, so a row needs 29 columns to fill every field.
		m_nTargetAmount = td.GetValueI(i++);
	}
}
