/// <summary>
/// CORPS_RESOURCE_OPT_EXTEND_TYPE, as its callers use it (CCorpsData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CORPS_RESOURCE_OPT_EXTEND_TYPE
{
	CORPS_RESOURCE_OPT_EXTEND_BOSS_APPEAR = 0,
	CORPS_RESOURCE_OPT_EXTEND_BOSS_INFO_HP = 1,
	CORPS_RESOURCE_OPT_EXTEND_BOSS_FIGHT_BEGIN = 2,
	CORPS_RESOURCE_OPT_EXTEND_BATTLE_BEGIN_USER = 3,
}
