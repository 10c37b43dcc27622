//----------------------------------
// GameLogic
//----------------------------------
public class CCorpAuctionLogUnitData
{
    public int nItemTypeID;
    /// <summary>
    /// usItemCnt is a 16-bit short, holding at most 32767.
    /// </summary>
    public short usItemCnt;
    public int nPrice;
    public int nTimestamp;
}
