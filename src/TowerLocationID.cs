/// <summary>
/// Guild war towers (ids 0-6, GlobalDefine.TOWER_ID) by their place in GuildWarSubBattleInfoPanel's
/// lists: CGuildWarData.GetTowerLevel makes towers 0-3 tiny, 4-5 middle and 6 big (as CDefinGuildWar).
/// </summary>
public enum TowerLocationID
{
	BigLeft = 6,
	MidLeft = 4,
	MidRight = 5,
	TinyLeftTop = 0,
	TinyLeftBottom = 1,
	TinyRightTop = 2,
	TinyRightBottom = 3,
}
