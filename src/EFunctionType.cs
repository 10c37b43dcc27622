/// <summary>
/// CorpMainPanel's pages (CGlobalData.nowCorpOpenPage): CommonDefine.CORP_PAGE_INDEX (1 info,
/// 3 activities, 5 auction, 6 red packets; CorpMainPanel's own PageTask is 4), and the use counters it
/// reads: the corps tasks done (CommonDefine.FUN_USER_TYPE 13); the corps boss counter has no number
/// in the code: the free 82.
/// </summary>
public enum EFunctionType
{
	dayCorpTask = 13,
	DuplicateCorpBossMaxTime = 82,
	myGuildInfo = 1,
	activity_4 = 3,
	kindAction = 5,
	redCorpPacket = 6,
}
