/// <summary>
/// Function ids of the game activity screen (GameActivePanel / GameActiveItem): the function open
/// ids of CFunOpenConfig (fun_open.csv), which CData.playerInfo keeps their use times under.
/// </summary>
public static class FunOpenConfig
{
	public const int FUN_ID_2007_EQUIP_STRENGTHEN = CFunOpenConfig.FUN_TYPE_EQUIP_STRENGTH;		// 2007
	public const int FUN_ID_2008_EQUIP_STAR = CFunOpenConfig.FUN_TYPE_EQUIP_UPGRADE_STAR;		// 2008
	public const int ARENA = CFunOpenConfig.FUN_TYPE_ARENA;										// 3002
	public const int EXPEDITION = CFunOpenConfig.FUN_TYPE_EXPEDITION;							// 3003
	public const int BOSS = CFunOpenConfig.FUN_TYPE_ROLE_BOSS;									// 3004
	public const int MILITARY = CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE;						// 3005
	public const int GOLD_DUPLICATE = CFunOpenConfig.FUN_TYPE_TREASURE_DUPLICATE;				// 3006, opens the treasure duplicate
	public const int MARTIAL_ARTS = CFunOpenConfig.FUN_TYPE_MARTIALARTS;						// 3009
	public const int KJ_BGMZ = CFunOpenConfig.FUN_TYPE_BGMZ;									// 3010
	public const int KJ_NMRQ = CFunOpenConfig.FUN_TYPE_MAN_ZU;									// 3011
	public const int TEAM_BOSS = 3012;		// not in CFunOpenConfig: the next free id of its group
}
