/// <summary>
/// CDType, as its callers use it (CorpBossPanel): a cooldown type is its CD config row, as
/// NetworkMgr matches the reply's types (CConstDefineServer.eCDTimeType).
/// </summary>
public enum CDType
{
	CD_TYPE_CORP_BOSS = CConfigConfig.CONFIG_TYPE_CD_CORP_BOSS,
}
