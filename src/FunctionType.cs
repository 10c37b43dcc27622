/// <summary>
/// Function whose CD CTaskData clears: CFunOpenConfig's city task.
/// </summary>
public enum FunctionType
{
	CityTask = CFunOpenConfig.FUN_TYPE_CITY_TASK,		// 1002
}
