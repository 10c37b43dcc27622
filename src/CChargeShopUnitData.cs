/// <summary>
/// Holds a shop item ID, its purchase count and an end time.
/// </summary>
public class CChargeShopUnitData
{
    public int nShoppItemID;//商品Id
    public int nAmount;//购买次数
    public int nEndTime;//终止时间

    public CChargeShopUnitData()
    {
        
    }
}
