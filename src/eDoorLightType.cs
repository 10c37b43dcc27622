/// <summary>
/// eDoorLightType, as its callers use it (CSocialStageCitySelectChecker). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eDoorLightType
{
	Light_None = 0,
}
