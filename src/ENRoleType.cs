/// <summary>
/// Profession types of a role (CRoleTypeUnitConfig.nProfressType), as FightResultPanelSubWinNMRQRole
/// switches on them. Numbered after the profession icons the code names for them ("pIcon" +
/// nProfressType: Military pIcon1, Politics pIcon3, Civil pIcon4).
/// </summary>
public enum ENRoleType
{
	Military = 1,
	Politics = 3,
	Civil = 4,
}
