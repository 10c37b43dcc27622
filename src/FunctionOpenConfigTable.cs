/// <summary>
/// FunctionOpenConfigTable, as its callers use it (MainHUDMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class FunctionOpenConfigTable
{
	public enum SceneFunType
	{
		SceneFunFamiliy = 0,
		SceneFunActive = 1,
		SceneFunHongguan = 2,
	}
}
