/// <summary>
/// Daily task requirement types (CTaskTemplateUnitConfig.nRequireType) of CTaskData: the
/// CTaskTemplateConfig.EVERYDAY_TASK_* codes (108 month card, 109 life card; CTaskData's own switch
/// lists 101-131 by number and leaves 108/109 to these names). The trade and the tavern are the map
/// events' requirements (CTaskData tests them with IsMapEvent and their data11, as the rumours do).
/// The first recharge gift and the world boss task have no code there: the free 134 and 135 (they
/// are keys of one dictionary, so they must differ).
/// </summary>
public enum taskRequireType
{
	monthVip = CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_MONTH_CARD,		// 108
	evedayVip = CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_ALL_LIFE_CARD,	// 109
	MonthCARD = CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_MONTH_CARD,		// 108
	SUPER_CARD = CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_ALL_LIFE_CARD,	// 109
	CityTrade = CTaskTemplateConfig.MAP_EVENT_TRADE,			// 1006
	CityPub = CTaskTemplateConfig.MAP_EVENT_PUB,				// 1008
	FIRST_GIFT = 134,
	WorldBossDF = 135,
}
