/// <summary>
/// Pos_Target_Charge, as its callers use it (CFightTrajectory). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum Pos_Target_Charge
{
	TARGET_CHARGE_TARGET = 0,
	TARGET_CHARGE_SELF = 1,
	TARGET_CHARGE_FRIEND = 2,
	TARGET_CHARGE_FIRST = 3,
	TARGET_CHARGE_ANY = 4,
}
