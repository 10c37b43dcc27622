/// <summary>
/// GAME_MAIL_ITEM_TYPE, as its callers use it (Mail). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum GAME_MAIL_ITEM_TYPE
{
	PLAYER_MONEY = 0,
	PLAYER_EMONEY = 1,
	PLAYER_ARE_ASCORE = 2,
}
