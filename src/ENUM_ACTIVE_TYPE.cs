/// <summary>
/// Activity id of the extreme equipment draw: 50, as its name says.
/// </summary>
public enum ENUM_ACTIVE_TYPE
{
	ENUM_ACTIVE_Active_50 = 50,
}
