/// <summary>
/// ELuckyDrawType, as its callers use it (LotteryEquipExtremePanel): the extreme draws' lucky-draw
/// types (CLuckDrawConfig.TYPE), sent in MSG_LUCKY_DRAW_OPT and matched in its reply.
/// </summary>
public enum ELuckyDrawType
{
	ELDT_Extreme_One = (int)CLuckDrawConfig.TYPE.LUCKY_DRAW_TYPE_EXTREME_ITEM_EMONEY_NORMAL,
	ELDT_Extreme_Ten = (int)CLuckDrawConfig.TYPE.LUCKY_DRAW_TYPE_EXTREME_ITEM_EMONEY_TEN,
}
