/// <summary>
/// What the shared role select screen (BattleRoleSelectPanel) is opened for:
/// CGlobalData.roleBattleSelectPanelOpenModel, which the screen compares with these numbers and
/// whose confirm acts on (the city occupy attack, a team lineup, the NMRQ fight ...). The code
/// itself sets 3 for the team lineup (TeamBossTeamate), 6 for the arena lineup (ArenaMainPanel)
/// and 16 for the guizhen items (BagPanelRight); the other numbers only have to differ.
/// CommonDefine.ROLE_BATTLE_SELECT_PANLE_OPEN_MODEL gives the openers' names for the same numbers.
/// </summary>
public static class OPEN_MODEL
{
    public const int OCCUPY_MAIN_ATTACK = 1;                // CData.cityInfo.CityOccupyStart
    public const int OCCUPY_SUB_ATTACK = 2;
    public const int BGMZ = 3;                              // team duplicate lineup
    public const int BOSS = 4;                              // NMRQ fight
    public const int BOSS_BASE = 5;                         // personal boss
    public const int ARENA = 6;
    public const int TREASURE_ACTIVE = 7;
    public const int MIRROR = 8;                            // expedition
    public const int GUILDWAR = 9;
    public const int DUPLICATE_STATE = 10;
    public const int DUPLICATE_BGMZ = 11;
    public const int COMMON_PHALANX_TEAM_SET = 12;          // military duplicate lineup
    public const int PHALANX_TEMP = 13;                     // one phalanx slot
    public const int OCCUPY_CITY_MASTER_ATTACK = 14;
    public const int OCCUPY_CITY_MASTER_ATTACK_DEFINE = 15; // city master defenders
    public const int GUI_ZHEN = 16;
}

/// <summary>
/// The open mode MilitrayDuplicateRoleInfo sets (an OPEN_MODEL number).
/// </summary>
public enum ROLE_BATTLE_SELECT_PANEL_OPEN_MODE
{
    ROLE_BATTLE_SELECT_PANEL_OPEN_MODE_MILITRAY_DUPLICATE = OPEN_MODEL.COMMON_PHALANX_TEAM_SET,
}

/// <summary>
/// Lineup sizes of the role select screen: a main lineup holds CommonDefine.MAX_ESTABLISH_AMOUNT
/// heroes (the code only uses attackers + defenders); a city master lineup holds
/// CommonDefine.MAX_CITY_MASTER_ESTABLISH_AMOUNT, slots 1 .. MAIN_NUM being the main team and the
/// rest the defenders.
/// </summary>
public static class GuardDefineBase
{
    public const int MAIN_COPY_ROLE_POS_ATTACKER_NUM = 3;     // CommonDefine.MAX_ESTABLISH_AMOUNT
    public const int MAIN_COPY_ROLE_POS_DEFENDER_NUM = 0;
    public const int MASTER_COPY_ROLE_POS_NUM = 6;           // CommonDefine.MAX_CITY_MASTER_ESTABLISH_AMOUNT
    public const int MASTER_COPY_ROLE_POS_MAIN_NUM = 3;      // CommonDefine.MAX_ESTABLISH_AMOUNT
    public const int MASTER_COPY_ROLE_POS_DEFENDER_NUM = MASTER_COPY_ROLE_POS_NUM - MASTER_COPY_ROLE_POS_MAIN_NUM;
}
