/// <summary>
/// Functions the lost-fight screens point at (FightResultPanel.Sub.Lose*): function open ids of
/// CFunOpenConfig, and for the treasure challenge start the VIP function config id of CFunCostConfig.
/// The mount and gem functions have no id in CFunOpenConfig: the next free ids of its 20xx group.
/// </summary>
public enum ENUM_FunOpenType
{
	S_FUNOPEN_EQUIP = CFunOpenConfig.FUN_TYPE_EQUIP_STRENGTH,								// 2007
	S_FUNOPEN_HORSE = 2017,
	S_FUNOPEN_COST = 2018,
	S_FUNOPEN_TREASURE_CHANLLENGE = CFunOpenConfig.FUN_TYPE_TREASURE_DUPLICATE,			// 3006
	S_FUNOPEN_TREASURE_CHANLLENGE_START = CFunCostConfig.FUN_CONFIG_TYPE_TREASURE_ACTIVE_TIMES,	// 3009
}
