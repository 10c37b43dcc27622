/// <summary>
/// CHAT_EX_DATA_TYPE, as its callers use it (TeamBossAnnounce). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CHAT_EX_DATA_TYPE
{
	CHAT_EX_DATA_TYPE_TEAM_BOSS_INVITE_REQ = 0,
}
