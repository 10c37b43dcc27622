/// <summary>
/// emAwardPrizeType, as its callers use it (FightResultPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum emAwardPrizeType
{
	AwardPrizeType_Exp = 0,
	AwardPrizeType_Money = 1,
	AwardPrizeType_CommonExp = 2,
	AwardPrizeType_Item_Begin = 3,
}
