/// <summary>
/// Holds one world-tour row: Init reads eleven integer columns from a parsed CSV row, and the
/// getters return them unchanged.
/// </summary>
public class CWorldTourUnitConfig
{
	private int m_nID;
	private int m_nPosX;
	private int m_nPosY;
	private int m_nPosZ;
	private int m_nEffect;
	private int m_nRoleEffect;
	private int m_nAngle;
	private int m_nScale;
	/// <summary>
	/// The last three values are plain integers kept exactly as read; the class does no check and
	/// no conversion to flags, so any value in the table passes through.
	/// </summary>
	private int m_nHighQuality;
	private int m_nAnimatorEnable;
	private int m_nWeaponEffectEnable;
	public int nID
	{
		get
		{
			return this.m_nID;
		}
	}
	public int nPosX
	{
		get
		{
			return this.m_nPosX;
		}
	}
	public int nPosY
	{
		get
		{
			return this.m_nPosY;
		}
	}
	public int nPosZ
	{
		get
		{
			return this.m_nPosZ;
		}
	}
	public int nEffect
	{
		get
		{
			return this.m_nEffect;
		}
	}
	public int nRoleEffect
	{
		get
		{
			return this.m_nRoleEffect;
		}
	}
	public int nAngle
	{
		get
		{
			return this.m_nAngle;
		}
	}
	public int nScale
	{
		get
		{
			return this.m_nScale;
		}
	}
	public int nHighQuality
	{
		get
		{
			return this.m_nHighQuality;
		}
	}
	public int nAnimatorEnable
	{
		get
		{
			return this.m_nAnimatorEnable;
		}
	}
	public int nWeaponEffectEnable
	{
		get
		{
			return this.m_nWeaponEffectEnable;
		}
	}
	/// <summary>
	/// The column order is ID 0, position X, Y and Z at 1 to 3, effect 4, role effect 5, angle 6,
	/// scale 7, high quality 8, animator enable 9 and weapon effect enable 10. Reordering these
	/// reads changes which column feeds each field.
	/// </summary>
	public void Init(CSVFileHelper.stTrunkData td)
	{
		int nIndex = 0;
		this.m_nID = td.GetValueI(nIndex++);
		this.m_nPosX = td.GetValueI(nIndex++);
		this.m_nPosY = td.GetValueI(nIndex++);
		this.m_nPosZ = td.GetValueI(nIndex++);
		this.m_nEffect = td.GetValueI(nIndex++);
		this.m_nRoleEffect = td.GetValueI(nIndex++);
		this.m_nAngle = td.GetValueI(nIndex++);
		this.m_nScale = td.GetValueI(nIndex++);
		this.m_nHighQuality = td.GetValueI(nIndex++);
		this.m_nAnimatorEnable = td.GetValueI(nIndex++);
		this.m_nWeaponEffectEnable = td.GetValueI(nIndex++);
	}
}
