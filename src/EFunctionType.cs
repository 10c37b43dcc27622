/// <summary>
/// EFunctionType, as its callers use it (CorpMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EFunctionType
{
	dayCorpTask = 0,
	DuplicateCorpBossMaxTime = 1,
	myGuildInfo = 2,
	activity_4 = 3,
	kindAction = 4,
	redCorpPacket = 5,
}
