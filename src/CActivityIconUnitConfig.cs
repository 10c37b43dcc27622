/// <summary>
/// Holds one row read by Init: two text columns at 0 and 1, then two integer columns at 2 and 3; sw
/// returns the column-3 value.
/// </summary>
public class CActivityIconUnitConfig
{
	private string m_btn_name;
	private string m_desc;
	private int m_priority;
	private int m_switch;

	public string btnName
	{
		get { return m_btn_name; }
	}

	public string desc
	{
		get { return m_desc; }
	}

	public int priority
	{
		get { return m_priority; }
	}

	public int sw
	{
		get { return m_switch; }
	}

	public void Init(CSVFileHelper.stTrunkData td)
	{
		int i = 0;
		m_btn_name = td.GetValue(i++);
		m_desc = td.GetValue(i++);
		m_priority = td.GetValueI(i++);
		m_switch = td.GetValueI(i++);
	}
}
