/// <summary>
/// One attribute compared between two attribute configs (Utils.ComparisonAttribConfig): its
/// display name and its value in the base and in the last config.
/// </summary>
public class AttribCompInfo
{
    public string strAttribName;
    public int baseAttrib;
    public int lastAttrib;

    public AttribCompInfo(string strAttribName, int baseAttrib, int lastAttrib)
    {
        this.strAttribName = strAttribName;
        this.baseAttrib = baseAttrib;
        this.lastAttrib = lastAttrib;
    }
}
