namespace Network
{
    /// <summary>
    /// General draws sent with CMsgLuckyDrawOpt and read back from stLuckyDrawOpt.nLuckyDrawType
    /// (LotteryGeneralPanel): the rows' types, CLuckDrawConfig.TYPE. The free and item single draw's
    /// reply is the newbie general draw, as the item panel reads its newbie draw (19) beside the free one.
    /// </summary>
    public enum ENUM_LUCK_DRAW_GENERAL
    {
        ENUM_LOTTERY_GENERAL_FREE_SINGLE = 5,           // LUCKY_DRAW_TYPE_GENERAL_EMONEY_FREE
        ENUM_LOTTERY_GENERAL_MONEY_SINGLE = 6,          // LUCKY_DRAW_TYPE_GENERAL_EMONEY_NORMAL
        ENUM_LOTTERY_GENERAL_MONEY_MULTI = 7,           // LUCKY_DRAW_TYPE_GENERAL_EMONEY_TEN
        ENUM_LOTTERY_GENERAL_MONEY_SINGLE_ITEM = 18,    // LUCKY_DRAW_TYPE_NEW_PLAYER_GENERAL
    }
}
