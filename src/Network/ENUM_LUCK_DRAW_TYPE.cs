namespace Network
{
    /// <summary>
    /// What a lucky draw row gives (CLuckyDrawUnitConfig.nItemType, LotteryGeneralPanel):
    /// CLuckDrawConfig.DRAW_ID.
    /// </summary>
    public enum ENUM_LUCK_DRAW_TYPE
    {
        ENUM_LUCK_DRAW_TYPE_PROP = 1,                   // ITEM_TYPE_OBJECT
        ENUM_LUCK_DRAW_TYPE_ROLE = 2,                   // ITEM_TYPE_GENERALS
        ENUM_LUCK_DRAW_TYPE_JADE = 3,                   // ITEM_TYPE_FRAGMENT
        ENUM_LUCK_DRAW_TYPE_GENERALS_FRAGMENT = 4,      // ITEM_TYPE_COMMON_FRAGMENT
    }
}
