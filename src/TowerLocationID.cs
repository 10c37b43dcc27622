/// <summary>
/// TowerLocationID, as its callers use it (GuildWarSubBattleInfoPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum TowerLocationID
{
	BigLeft = 0,
	MidLeft = 1,
	MidRight = 2,
	TinyLeftTop = 3,
	TinyLeftBottom = 4,
	TinyRightTop = 5,
	TinyRightBottom = 6,
}
