/// <summary>
/// Simple tip panel models MainHUDMainPanel opens (CUIPanelContral.ShowSimpleTipPanel), as
/// SimpleTipsPanel reads them: 1 strength, 2 energy, 3 coins, 4 gold (CommonDefine.ESimpleTipType).
/// </summary>
public static class CCommonTipPanel
{
	public enum Type
	{
		TYPE_STRENGTH = 1,
		TYPE_SHOUSTRENGTH = 2,
		TYPE_MONEY = 3,
		TYPE_EMONEY = 4,
	}
}
