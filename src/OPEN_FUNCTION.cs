/// <summary>
/// Resource recovery (SignPanel): CFunOpenConfig's back-find function.
/// </summary>
public enum OPEN_FUNCTION
{
	OF_RESOURCE_RECOVERY = CFunOpenConfig.FUN_TYPE_ACTIVITY_BACK_FIND,	// 10000
}
