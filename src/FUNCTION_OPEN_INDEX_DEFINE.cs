/// <summary>
/// Function open id BattleRoleSelectPanel checks: CFunOpenConfig's role level-up.
/// </summary>
public static class FUNCTION_OPEN_INDEX_DEFINE
{
	public const int PlayerLevelSystem = CFunOpenConfig.FUN_TYPE_ROLE_UPDATE_STAT;	// 2001
}
