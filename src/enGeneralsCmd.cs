/// <summary>
/// Talent requests of CRoleData: Network.stTalentOpt.ACTIVE_TYPE (0 query, 1 assign, 2 buy, 3 quick
/// assign).
/// </summary>
public enum enGeneralsCmd
{
	EN_GETPOINT = (int)Network.stTalentOpt.ACTIVE_TYPE.ACT_TALENT_QUERY,
	EN_UPGRADE_TALENT = (int)Network.stTalentOpt.ACTIVE_TYPE.ACT_TALENT_ASSIGN,
	EN_BUY_TALENT_POINT = (int)Network.stTalentOpt.ACTIVE_TYPE.ACT_TALENT_BUY,
	EN_ALLUPGRADE_TALENT = (int)Network.stTalentOpt.ACTIVE_TYPE.ACT_TALENT_ASSIGN_QUICK,
}
