/// <summary>
/// Activity id of the gold lucky circle (57, as MainHUDMainPanel reads it).
/// </summary>
public enum ActiveType
{
	LUCK_DRAW_CRICLE_EMONEY = 57,
}
