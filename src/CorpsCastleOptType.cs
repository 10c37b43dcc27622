/// <summary>
/// CorpsCastleOptType, as its callers use it (CGuildWarData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CorpsCastleOptType
{
	CorpsCastleOpt_All = 0,
	CorpsCastleOpt_Single = 1,
}
