/// <summary>
/// ENUM_WORLD_MONSTER_CLASSIFY_TYPE, as its callers use it (WorldMonsterMapPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ENUM_WORLD_MONSTER_CLASSIFY_TYPE
{
	ENUM_WORLD_MONSTER_CLASSIFY_NORMAL = 0,
	ENUM_WORLD_MONSTER_CLASSIFY_ESSENCE = 1,
	ENUM_WORLD_MONSTER_CLASSIFY_BOSS = 2,
}
