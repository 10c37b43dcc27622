/// <summary>
/// Equipment position of the artifact (7, the position the item code treats apart).
/// </summary>
public enum EquipmentPosition
{
	ePOSITION_ARTIFACT = 7,
}
