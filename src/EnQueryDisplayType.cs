/// <summary>
/// Other-player queries of CRoleData (MSG_QUERY_DISPLAY): Network.stOthersGeneralsOpt.TYPE
/// (0 generals, 1 player, 3 simple player).
/// </summary>
public enum EnQueryDisplayType
{
	QD_GENERALS = (int)Network.stOthersGeneralsOpt.TYPE.QUERY_DISPLAY_GENERALS,
	QD_PLAYER = (int)Network.stOthersGeneralsOpt.TYPE.QUERY_DISPLAY_PLAYER,
	QD_SIMPLE_PLAYER = (int)Network.stOthersGeneralsOpt.TYPE.QUERY_DISPLAY_SIMPLE_PLAYER,
}
