/// <summary>
/// Role growth functions of RoleGrowUpMainPanel: function open ids of CFunOpenConfig (raising the
/// star is the role upgrade, the talent the awakened talent).
/// </summary>
public static class EFuncitonOpenType
{
	public const int enRole_UpgradeStar = CFunOpenConfig.FUN_TYPE_ROLE_UPDATE_STAT;		// 2001
	public const int enRole_Telent = CFunOpenConfig.FUN_TYPE_ROLE_TALENT;				// 2003
}
