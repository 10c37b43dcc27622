/// <summary>
/// CORPS_RESOURCE_CD_TIME_TYPE, as its callers use it (CCorpsData): a cooldown type is its CD config
/// row, as NetworkMgr matches the reply's types (CDTimeType 908/909).
/// </summary>
public enum CORPS_RESOURCE_CD_TIME_TYPE
{
	CORPS_RESOURCE_CD_TIME_TYPE_ATTACK_SUM_BOSS = CConfigConfig.CONFIG_TYPE_CD_CORPS_TREASURE_BOSS,
	CORPS_RESOURCE_CD_TIME_TYPE_ATTACK_SUM_USER = CConfigConfig.CONFIG_TYPE_CD_CORP_TREASURE_USER,
}
