//----------------------------------
// GameLogic
//----------------------------------
public class CCorpAuctionItem
{
    public long n64ID;
    public int nItemTypeID;
    /// <summary>
    /// usItemCnt, usTotalLmt and usBuyLmt are 16-bit shorts, so values above 32767 do not fit.
    /// </summary>
    public short usItemCnt;
    public int nDeadTimestamp;
    public int nCurPrice;
    public int nFinalPrice;
    public byte ucAuctioned;
    public short usTotalLmt;
    public short usBuyLmt;
}
