/// <summary>
/// CFightCameraFlow, as its callers use it (CFightRole). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CFightCameraFlow
{
	public const int BATTLE_TYPE_SCUFFLE = 0;
	public const int BATTLE_TYPE_DEFEND = 1;
	public const int BATTLE_TYPE_GUARD = 2;
	public const int BATTLE_TYPE_WAIT_RESCUE_TEAMMATE = 3;
	public const int BATTLE_TYPE_WAIT_RESCUE_MONSTER = 4;
	public const int BATTLE_TYPE_PURSUIT = 5;
	public const int BATTLE_TYPE_ESCORT = 6;
}
