/// <summary>
/// Plain record of a panel's ID, depth and show flags.
/// </summary>
public class CUIRecoverPanel
{
    public bool bDisabelPos;
    public int nDepth;
    public int nUIID;
    public bool bShow;
}
