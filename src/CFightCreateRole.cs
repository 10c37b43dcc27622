/// <summary>
/// Holds a role ID and a flag named create, with no behavior.
/// </summary>
public class CFightCreateRole
{
	public long roleID;

    public bool create;
}
