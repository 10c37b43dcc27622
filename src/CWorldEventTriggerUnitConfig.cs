/// <summary>
/// Holds one world-event trigger row: Init reads five integer columns in order (ID, event, trigger
/// map, task type and task), and the getters return them as read; before Init they are all 0.
/// </summary>
public class CWorldEventTriggerUnitConfig
{
	private int m_nID;
	private int m_nEvent;
	private int m_nTiggerMap;
	private int m_nTaskType;
	private int m_nTask;
	public int nID
	{
		get
		{
			return this.m_nID;
		}
	}
	public int nEvent
	{
		get
		{
			return this.m_nEvent;
		}
	}
	public int nTiggerMap
	{
		get
		{
			return this.m_nTiggerMap;
		}
	}
	public int nTaskType
	{
		get
		{
			return this.m_nTaskType;
		}
	}
	public int nTask
	{
		get
		{
			return this.m_nTask;
		}
	}
	public void Init(CSVFileHelper.stTrunkData td)
	{
		int nIndex = 0;
		this.m_nID = td.GetValueI(nIndex++);
		this.m_nEvent = td.GetValueI(nIndex++);
		this.m_nTiggerMap = td.GetValueI(nIndex++);
		this.m_nTaskType = td.GetValueI(nIndex++);
		this.m_nTask = td.GetValueI(nIndex++);
	}
}
