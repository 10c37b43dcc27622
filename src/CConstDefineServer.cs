/// <summary>
/// The server's constants as NetworkMgr compares them with the CD list's int types
/// (MSG_USER_CD_TIME_OPT): cooldown types are the CD config rows, CConfigConfig.CONFIG_TYPE_CD_*.
/// </summary>
public class CConstDefineServer
{
	public static class eCDTimeType
	{
		public const int CD_TIME_TYPE_ARENA_RANK = 900;					// CONFIG_TYPE_CD_ARENA
		public const int CD_TIME_TYPE_TEAM_BOSS_RANK = 901;				// CONFIG_TYPE_CD_DUPLICATE_TEAM
		public const int CD_TIME_TYPE_OCCUPY_NORMAL = 902;				// CONFIG_TYPE_CD_CITY_BATTLE
		public const int CD_TIME_TYPE_WORLD_BOSS = 903;					// CONFIG_TYPE_CD_WORLD_BOSS
		public const int CD_TIME_TYPE_CITY_TASK_FREE_REFRESH = 904;		// CONFIG_TYPE_CD_CITY_TASK_REFRESH
		public const int CD_TIME_TYPE_CORP_BOSS = 906;					// CONFIG_TYPE_CD_CORP_BOSS
	}
}
