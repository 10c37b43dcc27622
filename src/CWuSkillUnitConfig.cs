/// <summary>
/// Holds one skill-level row: Init reads fourteen integer columns from a parsed CSV row in order,
/// and the getters return them unchanged; before Init they are all 0.
/// </summary>
public class CWuSkillUnitConfig
{
	private int m_nID;
	private int m_nWuSkillEffectID;
	private int m_nLevel;
	/// <summary>
	/// The five effect data values and three status values are stored raw in column order; the
	/// class gives them no meaning of its own.
	/// </summary>
	private int m_nEffectData1;
	private int m_nEffectData2;
	private int m_nEffectData3;
	private int m_nEffectData4;
	private int m_nEffectData5;
	private int m_nStatus1;
	private int m_nStatus2;
	private int m_nStatus3;
	private int m_nSkillDamageAddition;
	private int m_nPhysicalAttackFactor;
	private int m_nMagicAttackFactor;
	public int nID
	{
		get
		{
			return this.m_nID;
		}
	}
	public int nWuSkillEffectID
	{
		get
		{
			return this.m_nWuSkillEffectID;
		}
	}
	public int nLevel
	{
		get
		{
			return this.m_nLevel;
		}
	}
	public int nEffectData1
	{
		get
		{
			return this.m_nEffectData1;
		}
	}
	public int nEffectData2
	{
		get
		{
			return this.m_nEffectData2;
		}
	}
	public int nEffectData3
	{
		get
		{
			return this.m_nEffectData3;
		}
	}
	public int nEffectData4
	{
		get
		{
			return this.m_nEffectData4;
		}
	}
	public int nEffectData5
	{
		get
		{
			return this.m_nEffectData5;
		}
	}
	public int nStatus1
	{
		get
		{
			return this.m_nStatus1;
		}
	}
	public int nStatus2
	{
		get
		{
			return this.m_nStatus2;
		}
	}
	public int nStatus3
	{
		get
		{
			return this.m_nStatus3;
		}
	}
	public int nSkillDamageAddition
	{
		get
		{
			return this.m_nSkillDamageAddition;
		}
	}
	public int nPhysicalAttackFactor
	{
		get
		{
			return this.m_nPhysicalAttackFactor;
		}
	}
	public int nMagicAttackFactor
	{
		get
		{
			return this.m_nMagicAttackFactor;
		}
	}
	/// <summary>
	/// The column order is ID 0, nWuSkillEffectID 1, level 2, effect data 1 to 5 at 3 to 7, status
	/// 1 to 3 at 8 to 10, damage addition 11, physical attack factor 12 and magic attack factor 13.
	/// The factors are kept as integers, with no scaling here.
	/// </summary>
	public void Init(CSVFileHelper.stTrunkData td)
	{
		int nIndex = 0;
		this.m_nID = td.GetValueI(nIndex++);
		this.m_nWuSkillEffectID = td.GetValueI(nIndex++);
		this.m_nLevel = td.GetValueI(nIndex++);
		this.m_nEffectData1 = td.GetValueI(nIndex++);
		this.m_nEffectData2 = td.GetValueI(nIndex++);
		this.m_nEffectData3 = td.GetValueI(nIndex++);
		this.m_nEffectData4 = td.GetValueI(nIndex++);
		this.m_nEffectData5 = td.GetValueI(nIndex++);
		this.m_nStatus1 = td.GetValueI(nIndex++);
		this.m_nStatus2 = td.GetValueI(nIndex++);
		this.m_nStatus3 = td.GetValueI(nIndex++);
		this.m_nSkillDamageAddition = td.GetValueI(nIndex++);
		this.m_nPhysicalAttackFactor = td.GetValueI(nIndex++);
		this.m_nMagicAttackFactor = td.GetValueI(nIndex++);
	}
}
