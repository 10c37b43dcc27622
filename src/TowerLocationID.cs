/// <summary>
/// Guild war towers (ids 0-6, GlobalDefine.TOWER_ID) in the order GuildWarSubBattleInfoPanel lists
/// them (the same as CDefinGuildWar's).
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
