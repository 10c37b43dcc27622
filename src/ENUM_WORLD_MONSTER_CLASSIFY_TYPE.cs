/// <summary>
/// ENUM_WORLD_MONSTER_CLASSIFY_TYPE, as its callers use it (WorldMonsterMapPanel): numbered as
/// CWorldMonsterData's MONSTER_CLASSIFY_* and CConfigConfig.GetWorldMonsterBattleAward number the
/// classes (1 normal, 2 essence, 3 boss; dict_monster_npc.csv's Classify).
/// </summary>
public enum ENUM_WORLD_MONSTER_CLASSIFY_TYPE
{
	ENUM_WORLD_MONSTER_CLASSIFY_NORMAL = 1,
	ENUM_WORLD_MONSTER_CLASSIFY_ESSENCE = 2,
	ENUM_WORLD_MONSTER_CLASSIFY_BOSS = 3,
}
