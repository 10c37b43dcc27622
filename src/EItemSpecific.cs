/// <summary>
/// Specific type of an artifact (CItemTypeUnitConfig.nSpecificType 7; CItemUnitData: page 1, specific 7).
/// </summary>
public enum EItemSpecific
{
	ES_ARTIFACT = 7,
}
