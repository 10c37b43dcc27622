/// <summary>
/// CAsynBattleData, as its callers use it (CFightStage.2). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CAsynBattleData
{
	public enum eLOSEMETHOD
	{
		TIME = 0,
	}
	public enum eWINMETHOD
	{
		TIME = 0,
	}
}
