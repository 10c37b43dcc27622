/// <summary>
/// Tower guard queries of CGuildWarData (CMsgCorpsBattleTowerGuard): Network.stCorpsBattleTowerGuard.TYPE
/// (1 one tower, 2 my guards).
/// </summary>
public enum CorpsBattleGuardOptType
{
	CorpsBattleOpt_Single = (int)Network.stCorpsBattleTowerGuard.TYPE.TYPE_QUERY_ONE_TOWER,
	CorpsBattleOpt_All = (int)Network.stCorpsBattleTowerGuard.TYPE.TYPE_QUERY_MY_GUARD,
}
