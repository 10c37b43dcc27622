/// <summary>
/// Holds one weapon-visual row: Init reads five integer columns in order (ID, model ID, body
/// texture ID, nBodyTextureSID, scale) from a parsed CSV row, and the getters return them
/// unchanged; before Init they are all 0.
/// </summary>
public class CWeaponVisualUnitConfig
{
	private int m_nID;
	private int m_nModelID;
	private int m_nBodyTextureID;
	private int m_nBodyTextureSID;
	private int m_nScale;
	public int nID
	{
		get
		{
			return this.m_nID;
		}
	}
	public int nModelID
	{
		get
		{
			return this.m_nModelID;
		}
	}
	public int nBodyTextureID
	{
		get
		{
			return this.m_nBodyTextureID;
		}
	}
	public int nBodyTextureSID
	{
		get
		{
			return this.m_nBodyTextureSID;
		}
	}
	public int nScale
	{
		get
		{
			return this.m_nScale;
		}
	}
	public void Init(CSVFileHelper.stTrunkData td)
	{
		int nIndex = 0;
		this.m_nID = td.GetValueI(nIndex++);
		this.m_nModelID = td.GetValueI(nIndex++);
		this.m_nBodyTextureID = td.GetValueI(nIndex++);
		this.m_nBodyTextureSID = td.GetValueI(nIndex++);
		this.m_nScale = td.GetValueI(nIndex);
	}
}
