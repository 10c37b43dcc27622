/// <summary>
/// Battle types the fight camera follows differently (CFightRole, GetDuplicateBattleType()):
/// CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_* (1 the plain melee, 2 defending, 3 guarding an NPC,
/// 10/11 the rescues, 13 pursuit, 14 escort).
/// </summary>
public static class CFightCameraFlow
{
	public const int BATTLE_TYPE_SCUFFLE = 1;	// CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_NORMAL
	public const int BATTLE_TYPE_DEFEND = 2;	// CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_DEFINE
	public const int BATTLE_TYPE_GUARD = 3;	// CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_DEFINE_NPC
	public const int BATTLE_TYPE_WAIT_RESCUE_TEAMMATE = 10;	// CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_RESCUE_ROLE
	public const int BATTLE_TYPE_WAIT_RESCUE_MONSTER = 11;	// CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_RESCUE_NPC
	public const int BATTLE_TYPE_PURSUIT = 13;	// CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_PURSUIT
	public const int BATTLE_TYPE_ESCORT = 14;	// CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_ESCORT
}
