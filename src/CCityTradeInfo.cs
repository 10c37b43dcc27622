//----------------------------------
// GameLogic
//----------------------------------
public class CCityTradeInfo
{
    /// <summary>
    /// Buy and sale city ids, a goods id and counters; all ints default to 0.
    /// </summary>
    public int nBuyCityID;
    public int nSaleCityID;
    public int nGoodsID;
    public int nNewsLev;
    public int nTradeBuyTimes;
    public int nTradeRefreshTimes;
}
