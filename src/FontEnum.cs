/// <summary>
/// Quality colours a selection is made of (CConfigConfig.GetItemQualityListBySelect): the quality
/// numbers of CStringUtils.GetStringByQuality (0 white, 1 green, 2 blue, 3 purple, 4 orange, 5 red).
/// </summary>
public enum FontEnum
{
	WHITE = 0,
	GREEN = 1,
	BLUE = 2,
	PURPLE = 3,
	ORANGE = 4,
	RED = 5,
}
