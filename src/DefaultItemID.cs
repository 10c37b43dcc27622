/// <summary>
/// Item type id of the gold (emoney) cost: CommonDefine.AWARD_TYPE_EMONEY (2).
/// </summary>
public enum DefaultItemID
{
	E_MONEY = 2,
}
