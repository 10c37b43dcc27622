/// <summary>
/// EDataType, as its callers use it (CorpSubGiftPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class EDataType
{
	public const int EDT_FunOpenCorpGift = 0;
}
