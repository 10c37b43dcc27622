/// <summary>
/// Use counter of the corps donations: CommonDefine.FUN_USER_TYPE.FUN_USER_TYPE_CORPS_DONATE_TIMES (35).
/// </summary>
public static class E_USE_FUN_TYPE
{
	public const int E_FUN_CORP_DONATION = 35;
}
