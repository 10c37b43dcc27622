/// <summary>
/// CONSTANTVALUE, as its callers use it (CorpSubRedPacketViewPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CONSTANTVALUE
{
	SYNDICATE_FIRED_PAPER_HELP_ID = 0,
}
