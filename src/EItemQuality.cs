/// <summary>
/// Quality colours of TreasureWashReponseCell: the quality numbers of CStringUtils.GetStringByQuality
/// (0 white, 1 green, 2 blue, 3 purple, 4 orange, 5 red).
/// </summary>
public enum EItemQuality
{
	WHITE = 0,
	GREEN = 1,
	BLUE = 2,
	PURPLE = 3,
	ORANGE = 4,
	RED = 5,
}
