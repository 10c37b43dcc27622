/// <summary>
/// Duplicate types the fight HUD switches on (CData.fight.GetDuplicateType()): the numbers of
/// CDuplicateTypeConfig.DUPLICATE_TYPE_* where the comments name the same mode (main line, treasure
/// challenge, NMRQ/ManZu, arena ranking, city guard, world boss, budokai, guild PVP; the ruins fight
/// is the guild resource war's, whose boss panel is the ruins boss's, CUIRegister). The modes
/// CDuplicateTypeConfig does not list take free numbers (29, then 31 on) in the order they are
/// declared here. E_JIU_GUAN / E_SHANG_LU are map event task types (CTaskTemplateConfig.MAP_EVENT_*)
/// that BigMapPanel reads from a map event's nRequireType.
/// </summary>
public static class EDuplicateType
{
	public const int DUPLICATE_TYPE_START = CDuplicateTypeConfig.DUPLICATE_TYPE_NORMAL;				// 0
	public const int DUPLICATE_TYPE_CITYGUARD = CDuplicateTypeConfig.DUPLICATE_TYPE_CITY_GUARD;		// 6 城池攻防战
	public const int DUPLICATE_TYPE_TREASURE = CDuplicateTypeConfig.DUPLICATE_TYPE_TREASURE_CHALLENGE;	// 8
	public const int DUPLICATE_TYPE_NMRQ = CDuplicateTypeConfig.DUPLICATE_TYPE_MAN_ZU;				// 9
	public const int NMRQ = CDuplicateTypeConfig.DUPLICATE_TYPE_MAN_ZU;								// 9
	public const int DUPLICATE_TYPE_RANKINGLIST = CDuplicateTypeConfig.DUPLICATE_TYPE_ARENA;		// 10 排行榜 (arena)
	public const int DUPLICATE_TYPE_BOSS = CDuplicateTypeConfig.DUPLICATE_TYPE_WORLD_BOSS;			// 12
	public const int BUDOKAI = CDuplicateTypeConfig.DUPLICATE_TYPE_BUDOKAI;							// 22
	public const int DUPLICATE_TYPE_GUILDPVP = CDuplicateTypeConfig.DUPLICATE_TYPE_FAMILY_PVP;		// 28

	public const int DUPLICATE_TYPE_LUCK = 29;
	public const int DUPLICATE_TYPE_TISHENSHOU = 31;
	public const int DUPLICATE_TYPE_STORETOWER = 32;
	public const int DUPLICATE_TYPE_VIP = 33;
	public const int DUPLICATE_TYPE_BAIGUIYEXING = 34;
	public const int DUPLICATE_TYPE_TIANJIANTA = 35;
	public const int DUPLICATE_TYPE_CHALLENGE = 36;
	public const int DUPLICATE_TYPE_PVP = 37;
	public const int DUPLICATE_TYPE_CITYPVP = 38;
	public const int DUPLICATE_TYPE_CITYPVP_ATTACK = 39;
	public const int DUPLICATE_TYPE_CITYPVP_DEFEND = 40;
	public const int DUPLICATE_TYPE_MILITARY = 41;
	public const int CHAOS_CAMP = 42;
	public const int NEW_CHAOS_CAMP = 43;
	public const int ELITE_CAMP = 44;
	public const int MULT_CAMP = 45;
	public const int ANCIENT_TOWER = CDuplicateTypeConfig.DUPLICATE_TYPE_FAMILY_RES_PVP;				// 27 遗迹战 (the resource war's fight)
	public const int DUEL_CAMP = 47;
	public const int TRIAL_CAMP = CDuplicateTypeConfig.DUPLICATE_TYPE_ARENA;						// 10 试炼场 (CFightStage's arena fight)

	public const int E_SHANG_LU = CTaskTemplateConfig.MAP_EVENT_TRADE;	// 1006 商队交易
	public const int E_JIU_GUAN = CTaskTemplateConfig.MAP_EVENT_PUB;	// 1008 酒馆
}
