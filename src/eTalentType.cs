/// <summary>
/// Talent operation in stTalentOpt.ucType (NetworkMgr, MSG_TALENT): Network.stTalentOpt.ACTIVE_TYPE, 0 to 3.
/// </summary>
public enum eTalentType
{
	TALENT_QUERY = 0,		// ACT_TALENT_QUERY
	TALENT_UPGRADE = 1,		// ACT_TALENT_ASSIGN
	TALENT_BUY = 2,		// ACT_TALENT_BUY
	TALENT_ONE_KEY_UPGRADE = 3,		// ACT_TALENT_ASSIGN_QUICK
}
