/// <summary>
/// emAwardPrizeType, as its callers use it (FightResultPanel): the reward codes of CommonDefine.
/// </summary>
public enum emAwardPrizeType
{
	AwardPrizeType_Exp = CommonDefine.AWARD_TYPE_EXP,
	AwardPrizeType_Money = CommonDefine.AWARD_TYPE_MONEY,
	AwardPrizeType_CommonExp = CommonDefine.AWARD_TYPE_FIGHT_GENERALS_EXP,
	AwardPrizeType_Item_Begin = CommonDefine.AWARD_TYPE_ITEM_BEGIN,
}
