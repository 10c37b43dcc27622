/// <summary>
/// One ranking entry holding rank, two values, user and corps details, and three hero slots.
/// GetRankUnitData returns the first slot whose nGeneralsType matches, or null. The slots start out
/// null, so all three must be filled before it is called.
/// </summary>
public class CRankUnitData
{
    public int nRank;
    public int nValue;
    public int nValue2;
    public long userID;
    public int nUserLookface;
    public int nUserLev;
    public int nCorpMemberAmount;
    public int nCorpMemberLimit;
    public string userName;
    public string strCorpName;

    public CRankSubUnitData[] rank_list_sub_arr = new CRankSubUnitData[3];

    public CRankSubUnitData GetRankUnitData(int nRoleTypeID)
    {
        for(int i = 0; i < rank_list_sub_arr.Length; i++)
        {
            if(rank_list_sub_arr[i].nGeneralsType == nRoleTypeID)
            {
                return rank_list_sub_arr[i];
            }
        }
        return null;
    }
}
