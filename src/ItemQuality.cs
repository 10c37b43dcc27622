/// <summary>
/// Item quality of AwardItemObject's plain names (CStringUtils.GetStringByItemQuality, whose
/// default 0 is the white colour).
/// </summary>
public enum ItemQuality
{
	ItemQ_White = 0,
}
