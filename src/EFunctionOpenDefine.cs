/// <summary>
/// VIP function config id of the corps gift (CorpSubGiftPanel). Not in CFunCostConfig: the next
/// free id of its 30xx group.
/// </summary>
public static class EFunctionOpenDefine
{
	public const int etl_CorpGift = 3025;
}
