/// <summary>
/// World functions CSocialStage checks the unlock of: function open ids of CFunOpenConfig.
/// </summary>
public enum FunOpenConst
{
	WORLD_BOSSS = CFunOpenConfig.FUN_TYPE_WORLD_BOSS,			// 1006
	FAMILY_FIRE = CFunOpenConfig.FUN_TYPE_FAMILY_FIRE,			// 1016
	WORLD_MONSTER = CFunOpenConfig.FUN_TYPE_WORLD_MONSTER,		// 1020
	CORP_RES_BOSS = CFunOpenConfig.FUN_TYPE_CORP_RES_BOSS,		// 4023
	CORP_BOSS = CFunOpenConfig.FUN_TYPE_CORP_BOSS,				// 5004
}
