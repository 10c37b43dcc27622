/// <summary>
/// Generals action code CRoleData.CheckLoseFate tells apart: the fate activation of
/// Network.stRoleOpt.TYPE (the fate is looked up one star higher).
/// </summary>
public enum ENGENERALSOPT_TYPE
{
	ACT_GENERALS_QISHUN = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_FATE_ACTIVE,		// 21
}
