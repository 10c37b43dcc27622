/// <summary>
/// Holds one VIP guide row: Init reads the VIP level from column 0, a description string from
/// column 1 and the link integer from column 2.
/// </summary>
public class CVIPGuideUnitConfig
{
	private int m_viplv;
	private int m_link;
	private string m_desc = string.Empty;
	public int vipLv
	{
		get
		{
			return this.m_viplv;
		}
	}
	public string desc
	{
		get
		{
			return this.m_desc;
		}
	}
	public int link
	{
		get
		{
			return this.m_link;
		}
	}
	public void Init(CSVFileHelper.stTrunkData td)
	{
		int num = 0;
		this.m_viplv = td.GetValueI(num++);
		this.m_desc = td.GetValue(num++);
		this.m_link = td.GetValueI(num++);
	}
}
