/// <summary>
/// Guild war requests of CGuildWarData (CMsgCorpsBattle): the server's codes, Network.stCorpsBattle.TYPE
/// (1 enter the castle battle, 2 fight a guard, 4 set a flag, 5 the occupier's flag).
/// </summary>
public enum CorpsBattleOptType
{
	CorpsBattleOpt_AttackCastle = (int)Network.stCorpsBattle.TYPE.TYPE_JOIN_BATTLE,
	CorpsBattleOpt_AttackGuard = (int)Network.stCorpsBattle.TYPE.TYPE_FIGHT,
	CorpsBattleOpt_SetFlag = (int)Network.stCorpsBattle.TYPE.TYPE_SET_FLAG,
	CorpsBattleOpt_SetCastleFlag = (int)Network.stCorpsBattle.TYPE.TYPE_SET_OCCUPY_FLAG,
}
