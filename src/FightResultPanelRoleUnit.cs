/// <summary>
/// Per-role fight result record: role ID, level and experience before and after the fight,
/// experience awarded, rank, star and name, which starts empty rather than null.
/// </summary>
public class FightResultPanelRoleUnit
{
    public long nRoleID;

    public int nLookface;

    public int nLevLast;

    public int nExpLast;

    public int nLevNew;

    public int nExpNew;

    public int nExpAward;

    public int nRank;

    public int nRoleTypeID;

    public int nStar;

    public int nQuery;

    public string strName = string.Empty;
}
