/// <summary>
/// MiscDefine, as its callers use it (GameActiveItem). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class MiscDefine
{
	public const int MAIN_UI_TEXT_EFFECT_BLUE = 0;
}
