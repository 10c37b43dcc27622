/// <summary>
/// Operations of the duplicate message (CMsgDuplicateOpt, 1012), as CDuplicateData sends them. The
/// server answers with the same code, so the numbers are those NetworkMgr's MSG_DUPLICATE_OPT
/// handler reads (0 enter done, 1 buy times, 2/3 normal/essence steps, 4 buy times, 5 fight times,
/// 6 auto fight, 8 military steps, 9 reset, 10 buy reset, 11 treasure box, 13 highest level,
/// 14 military sweep, 15/16 expedition reset/query, 18 expedition sweep). Entering the military
/// duplicate (no answer handled) takes 7, the essence duplicate purchase the free 12.
/// </summary>
public enum EDuplicateOpt
{
	EDO_Enter = 0,
	EDO_BuyDuplicateTimes = 1,
	EDO_QueryNormalDuplicateStep = 2,
	EDO_QueryEssenceDuplicateStep = 3,
	EDO_QueryDuplicateBuyTimes = 4,
	EDO_QueryDuplicateFightTimes = 5,
	EDO_AutoFight = 6,
	EDO_EnterMilitrayDuplicate = 7,
	EDO_QueryMilitrayDuplicateStep = 8,
	EDO_ResetMilitrayDuplicateStep = 9,
	EDO_BuyMilitrayDuplicateResetTimes = 10,
	EDO_DuplicateTreasurBox = 11,
	EDO_BuyEssenceDuplicateTimes = 12,
	EDO_QueryMilitrayDuplicateHighestLevel = 13,
	EDO_MilitrayDuplicateSweep = 14,
	EDO_ResetExpeditionDuplicateStep = 15,
	EDO_QueryExpeditionDuplicateStep = 16,
	EDO_ExpeditionDuplicateSweep = 18,
}
