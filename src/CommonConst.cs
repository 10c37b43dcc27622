/// <summary>
/// Use counter of the mystery shop refreshes: CommonDefine.FUN_USER_TYPE.FUN_USER_TYPE_MYSTER_SHOP (48).
/// </summary>
public static class CommonConst
{
	public enum FUN_TIMES_TYPE
	{
		FUN_TIMES_TYPE_SMYSTER_REFRUSH = 48,
	}
}
