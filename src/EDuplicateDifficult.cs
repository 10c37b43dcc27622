/// <summary>
/// EDuplicateDifficult, as its callers use it (CorpSubGiftPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EDuplicateDifficult
{
	EDD_OPEN = 0,
}
