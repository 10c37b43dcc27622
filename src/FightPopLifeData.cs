/// <summary>
/// FightPopLifeData, as its callers use it (FightHudMainPanelSubLifePopLife). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class FightPopLifeData
{
	public enum LifeType
	{
		CRIT = 0,
		REGAIN = 1,
	}
}
