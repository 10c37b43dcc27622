/// <summary>
/// EItemSpecific, as its callers use it (EquipExpItemSelectPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EItemSpecific
{
	ES_ARTIFACT = 0,
}
