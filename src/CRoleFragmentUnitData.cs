/// <summary>
/// Fragment count held for one hero type; RoleType divides the type ID by ten.
/// </summary>
public class CRoleFragmentUnitData
{
    public int nGeneralsTypeID;
    public int nNum;

    public int RoleType
    {
        get
        {
            return nGeneralsTypeID / 10;
        }
    }
}
