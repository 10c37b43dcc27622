/// <summary>
/// Kinds of a life change (FightHudMainPanelSubLifePopLife): CFightRole's POP_LIFE_TYPE_* (2 critical
/// damage, 3 cure, i.e. life regained).
/// </summary>
public static class FightPopLifeData
{
	public enum LifeType
	{
		CRIT = 2,		// CFightRole.POP_LIFE_TYPE_CRIT_DAMAGE
		REGAIN = 3,		// CFightRole.POP_LIFE_TYPE_CURE
	}
}
