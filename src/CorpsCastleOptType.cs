/// <summary>
/// Castle list queries of CGuildWarData (CMsgCorpsCastleListInfo): Network.stCorpsCastleList.TYPE
/// (1 the list, 2 one castle).
/// </summary>
public enum CorpsCastleOptType
{
	CorpsCastleOpt_All = 1,		// Network.stCorpsCastleList.TYPE.TYPE_QUERY_CASTLE_LIST
	CorpsCastleOpt_Single = 2,	// Network.stCorpsCastleList.TYPE.TYPE_QUERY_SINGLE_CASTLE
}
