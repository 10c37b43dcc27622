/// <summary>
/// Holds one phalanx level row. Init reads thirteen integer cells in order into private fields that
/// read-only properties return. Columns 0 to 4 hold the ID, type, level, team level requirement and
/// attribute ID. Four consume slots follow as pairs of item type ID and amount, so slot n's ID is
/// in column 3 + 2n and its amount in column 4 + 2n: slot 1 uses columns 5 and 6, and slot 4 uses
/// columns 11 and 12. The slots are kept as separate fields with no list accessor, so a caller has
/// to check all four pairs and decide how to treat a zero ID. Only Init writes the fields.
/// </summary>
public class CPhalanxLevUnitConfig
{
    private int m_nID = 0;
    private int m_nTyppe = 0;
    private int m_nLevel = 0;
    private int m_nTeamLevReq = 0;
    private int m_nAttrID = 0;
    private int m_nConsumeItemTypeID1 = 0;
    private int m_nConsumeItemTypeAmount1 = 0;
    private int m_nConsumeItemTypeID2 = 0;
    private int m_nConsumeItemTypeAmount2 = 0;
    private int m_nConsumeItemTypeID3 = 0;
    private int m_nConsumeItemTypeAmount3 = 0;
    private int m_nConsumeItemTypeID4 = 0;
    private int m_nConsumeItemTypeAmount4 = 0;

    public int nID
    {
        get { return m_nID; }
    }
    public int nTyppe
    {
        get { return m_nTyppe; }
    }
    public int nLevel
    {
        get { return m_nLevel; }
    }
    public int nTeamLevReq
    {
        get { return m_nTeamLevReq; }
    }
    public int nAttrID
    {
        get { return m_nAttrID; }
    }
    public int nConsumeItemTypeID1
    {
        get { return m_nConsumeItemTypeID1; }
    }
    public int nConsumeItemTypeAmount1
    {
        get { return m_nConsumeItemTypeAmount1; }
    }
    public int nConsumeItemTypeID2
    {
        get { return m_nConsumeItemTypeID2; }
    }
    public int nConsumeItemTypeAmount2
    {
        get { return m_nConsumeItemTypeAmount2; }
    }
    public int nConsumeItemTypeID3
    {
        get { return m_nConsumeItemTypeID3; }
    }
    public int nConsumeItemTypeAmount3
    {
        get { return m_nConsumeItemTypeAmount3; }
    }
    public int nConsumeItemTypeID4
    {
        get { return m_nConsumeItemTypeID4; }
    }
    public int nConsumeItemTypeAmount4
    {
        get { return m_nConsumeItemTypeAmount4; }
    }

    public void Init(CSVFileHelper.stTrunkData data)
    {
        int nColumn = 0;

        m_nID = data.GetValueI(nColumn++);
        m_nTyppe = data.GetValueI(nColumn++);
        m_nLevel = data.GetValueI(nColumn++);
        m_nTeamLevReq = data.GetValueI(nColumn++);
        m_nAttrID = data.GetValueI(nColumn++);
        m_nConsumeItemTypeID1 = data.GetValueI(nColumn++);
        m_nConsumeItemTypeAmount1 = data.GetValueI(nColumn++);
        m_nConsumeItemTypeID2 = data.GetValueI(nColumn++);
        m_nConsumeItemTypeAmount2 = data.GetValueI(nColumn++);
        m_nConsumeItemTypeID3 = data.GetValueI(nColumn++);
        m_nConsumeItemTypeAmount3 = data.GetValueI(nColumn++);
        m_nConsumeItemTypeID4 = data.GetValueI(nColumn++);
        m_nConsumeItemTypeAmount4 = data.GetValueI(nColumn++);
    }
}
