/// <summary>
/// Function open id a timed map activity carries (MapTimerActivePanel): CFunOpenConfig's world boss.
/// </summary>
public static class GameFunctionType
{
	public const int GFT_WORLDBOSS = CFunOpenConfig.FUN_TYPE_WORLD_BOSS;	// 1006
}
