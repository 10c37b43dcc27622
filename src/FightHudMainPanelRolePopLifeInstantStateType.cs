
/// <summary>
/// Instant state kinds: None, the default zero value, and Dodge.
/// </summary>
public enum FightHudMainPanelRolePopLifeInstantStateType
{
    None,
    Dodge             //闪避
}
