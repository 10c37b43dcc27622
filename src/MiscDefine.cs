/// <summary>
/// Colour tag of the blue status text of GameActiveItem (the NGUI colour prefix it formats in front
/// of the times): the blue of CStringUtils.GetStringByQuality.
/// </summary>
public static class MiscDefine
{
	public const string MAIN_UI_TEXT_EFFECT_BLUE = "[00a2ff]";
}
