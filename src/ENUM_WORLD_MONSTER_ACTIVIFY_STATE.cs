/// <summary>
/// ENUM_WORLD_MONSTER_ACTIVIFY_STATE, as its callers use it (WorldMonsterMapPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ENUM_WORLD_MONSTER_ACTIVIFY_STATE
{
	ENUM_WORLD_MONSTER_ACTIVIFY_STATE_OPEN = 0,
}
