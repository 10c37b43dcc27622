/// <summary>
/// Item type id of the equipment fragments (the 200004 ShopCurrencyUnitItem draws as equipment
/// fragments).
/// </summary>
public static class Constants
{
	public const int EItemID_EquipFragment = 200004;
}
