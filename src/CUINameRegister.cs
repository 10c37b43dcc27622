/// <summary>
/// Plain record linking a UI ID and type to its name and HUD panel types.
/// </summary>
public class CUINameRegister
{
    public int nUIID;
    public int nUIType;
    public string strUIName = string.Empty;
    public int nUIHUDTopPanelType;
    public int nUIHUDBackgroundPanelType;
}
