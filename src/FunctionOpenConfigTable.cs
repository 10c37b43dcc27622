/// <summary>
/// FunctionOpenConfigTable, as its callers use it (MainHUDMainPanel): function ids of fun_open.csv, the
/// ones CFunOpenConfig names for the guild (FUN_CONFIG_TYPE_CORPS), the events (FUN_TYPE_OPERATE_ACTIVE)
/// and the league the team check queries (FUN_TYPE_LEAGUE_BUDOKAI).
/// </summary>
public static class FunctionOpenConfigTable
{
	public enum SceneFunType
	{
		SceneFunFamiliy = CFunOpenConfig.FUN_CONFIG_TYPE_CORPS,
		SceneFunActive = CFunOpenConfig.FUN_TYPE_OPERATE_ACTIVE,
		SceneFunHongguan = CFunOpenConfig.FUN_TYPE_LEAGUE_BUDOKAI,
	}
}
