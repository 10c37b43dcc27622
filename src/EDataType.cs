/// <summary>
/// Use counter of the corps gift (CorpSubGiftPanel). Not in CommonDefine.FUN_USER_TYPE: a free
/// counter id (82 is EFunctionType's).
/// </summary>
public static class EDataType
{
	public const int EDT_FunOpenCorpGift = 83;
}
