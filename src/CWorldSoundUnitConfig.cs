/// <summary>
/// Holds one world-sound row: Init reads the ID, the X, Y and Z position and the range as integers
/// from columns 0 to 4, then the sound name string from column 5; the getters return them
/// unchanged.
/// </summary>
public class CWorldSoundUnitConfig
{
	private int m_nID;
	private int m_nPosX;
	private int m_nPosY;
	private int m_nPosZ;
	private int m_nRange;
	private string m_strSound = string.Empty;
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
	public int nRange
	{
		get
		{
			return this.m_nRange;
		}
	}
	public string strSound
	{
		get
		{
			return this.m_strSound;
		}
	}
	public void Init(CSVFileHelper.stTrunkData td)
	{
		int nIndex = 0;
		this.m_nID = td.GetValueI(nIndex++);
		this.m_nPosX = td.GetValueI(nIndex++);
		this.m_nPosY = td.GetValueI(nIndex++);
		this.m_nPosZ = td.GetValueI(nIndex++);
		this.m_nRange = td.GetValueI(nIndex++);
		this.m_strSound = td.GetValue(nIndex++);
	}
}
