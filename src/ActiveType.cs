/// <summary>
/// ActiveType, as its callers use it (EmoneyCriclePanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ActiveType
{
	LUCK_DRAW_CRICLE_EMONEY = 0,
}
