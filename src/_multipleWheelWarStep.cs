/// <summary>
/// _multipleWheelWarStep, as its callers use it (FightHudMainPanelSubInfoCityMaster). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum _multipleWheelWarStep
{
	STEP_1 = 0,
	STEP_2 = 1,
}
