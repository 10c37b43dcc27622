/// <summary>
/// Task types (CTaskTemplateUnitConfig.nTaskType) as the task screens ask for them:
/// CTaskTemplateConfig.TYPE_*.
/// </summary>
public enum taskType
{
	MainTask = CTaskTemplateConfig.TYPE_MAIN,			// 1
	dayTask = CTaskTemplateConfig.TYPE_DAY,				// 3
	actionTask = CTaskTemplateConfig.TYPE_ACTION,		// 4
	corpTask = CTaskTemplateConfig.TYPE_CORP,			// 6
	ctiyTask = CTaskTemplateConfig.TYPE_CITY_TASK,		// 7
	achieveTask = CTaskTemplateConfig.TYPE_AHIEVE,		// 8
}
