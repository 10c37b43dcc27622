/// <summary>
/// Treasure functions (TreasureItemInfoPanel, TreasureMainPanel): function open ids of CFunOpenConfig.
/// </summary>
public enum FunOpenType
{
	eTreaseUpgrade = CFunOpenConfig.FUN_TYPE_TREASURE_UPGRADE_STAR,		// 2010
	eTreaseWash = CFunOpenConfig.FUN_TYPE_TREASURE_WASH,				// 2011
}

public enum funOpenType
{
	TYPE_TREASURE_UPGRADE_STAR = CFunOpenConfig.FUN_TYPE_TREASURE_UPGRADE_STAR,	// 2010
	TYPE_TREASURE_COMPOSE = CFunOpenConfig.FUN_TYPE_TREASURE_COMPOSE,			// 2015
	TYPE_TREASURE_INHERIT = CFunOpenConfig.FUN_TYPE_TREASURE_INHERIT,			// 2016
}
