/// <summary>
/// E_USE_FUN_TYPE, as its callers use it (CorpSubDonationPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class E_USE_FUN_TYPE
{
	public const int E_FUN_CORP_DONATION = 0;
}
