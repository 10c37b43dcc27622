/// <summary>
/// Steps of the multiple wheel war (FightHudMainPanelSubInfoCityMaster):
/// CDuplicateTypeConfig.MULTIPLE_WHEEL_WAR_STEP_ONE / _TWO.
/// </summary>
public enum _multipleWheelWarStep
{
	STEP_1 = 1,
	STEP_2 = 2,
}
