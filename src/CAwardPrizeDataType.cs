/// <summary>
/// Prize types of an award line (CAwardPrizeDataSub.nPrizeType) that are not items: the same codes
/// as CommonDefine's AWARD_TYPE_ constants. Items are 100000 and up.
/// </summary>
public enum CAwardPrizeDataType
{
	eAWARD_PRIZE_MONEY = CommonDefine.AWARD_TYPE_MONEY,
	eAWARD_PRIZE_EXP = CommonDefine.AWARD_TYPE_EXP,
}
