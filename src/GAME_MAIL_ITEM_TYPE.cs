/// <summary>
/// GAME_MAIL_ITEM_TYPE, as its callers use it (Mail): a mail's coins, gold and arena points, shown and
/// awarded as the game's award types (CommonDefine AWARD_TYPE_MONEY, _EMONEY, _ARENA).
/// </summary>
public enum GAME_MAIL_ITEM_TYPE
{
	PLAYER_MONEY = CommonDefine.AWARD_TYPE_MONEY,
	PLAYER_EMONEY = CommonDefine.AWARD_TYPE_EMONEY,
	PLAYER_ARE_ASCORE = CommonDefine.AWARD_TYPE_ARENA,
}
