/// <summary>
/// Lineups CRoleData asks for and sets: Network.stGeneralsEstablish.TYPE (the same numbers as
/// CommonDefine.ESTABLISH_TYPE).
/// </summary>
public enum enGeneralsEstablishType
{
	EST_DUPLICATE = (int)Network.stGeneralsEstablish.TYPE.TYPE_DUPLICATE,				// 1
	EST_TEAMBOSS_DUPLICATE = (int)Network.stGeneralsEstablish.TYPE.TYPE_TEAM_DUPLICATE,	// 2
	EST_MILITARY_DUPLATE = (int)Network.stGeneralsEstablish.TYPE.TYPE_RANK_DUPLICATE,	// 3
	EST_ARENA_DUPLATE = (int)Network.stGeneralsEstablish.TYPE.TYPE_ARENA,				// 4
}
