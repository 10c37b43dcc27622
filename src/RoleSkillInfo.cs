/// <summary>
/// Plain holder for one skill entry: type ID, unlock star, unlocked flag and category. The
/// constructor defaults the category to TYPE_ROLE_SKILL and does not set nSkillRoleID, which stays
/// 0 until it is assigned.
/// </summary>
public class RoleSkillInfo
{
    public enum SKILL_TYPE
    {
        TYPE_ROLE_SKILL = 1, //角色技能
        TYPE_TALENT = 2, //猎魂技能
        TYPE_TREASURE_SKILL = 3 //法宝技能-至尊，幻神，圣耀   
    }

    public RoleSkillInfo(int skillTypeID, int star, bool flagUnlocked, SKILL_TYPE skillType = SKILL_TYPE.TYPE_ROLE_SKILL)
    {
        nSkillTypeID = skillTypeID;
        nUnlockStar = star;
        isUnlocked = flagUnlocked;
        nType = skillType;
    }

    public int nSkillTypeID; //技能类型编号
    public int nUnlockStar; //技能解锁星级
    public bool isUnlocked; //标志技能是否解锁

    public long nSkillRoleID;
    public SKILL_TYPE nType;//技能类型，角色或者猎魂
}
