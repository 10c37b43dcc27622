//----------------------------------
// GameLogic
//----------------------------------
public class CFightRoleCastSkillUnitData
{
    public int type;
    public int crit;
    /// <summary>
    /// Caster and target are role ids held as longs; the rest are plain ints.
    /// </summary>
    public long roleID;
    public long targetRoleID;
    public int skillID;
    public int time;
    public int damage;
}
