/// <summary>
/// Corps resource boss requests of CCorpsData: Network.stCorpsResourceOpt.TYPE (1 boss appearance,
/// 2 time and life left, 3 fight the boss, 5 fight a player).
/// </summary>
public enum CORPS_RESOURCE_OPT_EXTEND_TYPE
{
	CORPS_RESOURCE_OPT_EXTEND_BOSS_APPEAR = (int)Network.stCorpsResourceOpt.TYPE.TYPE_BOSS_APPEAR,
	CORPS_RESOURCE_OPT_EXTEND_BOSS_INFO_HP = (int)Network.stCorpsResourceOpt.TYPE.TYPE_QUERY_LEFT_INFO,
	CORPS_RESOURCE_OPT_EXTEND_BOSS_FIGHT_BEGIN = (int)Network.stCorpsResourceOpt.TYPE.TYPE_FIGHT_BOSS,
	CORPS_RESOURCE_OPT_EXTEND_BATTLE_BEGIN_USER = (int)Network.stCorpsResourceOpt.TYPE.TYPE_FIGHT_PLAYER,
}
