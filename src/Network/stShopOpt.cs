namespace Network
{
    /// <summary>
    /// Shop types and their price units as ShopMainPanel uses them. TYPE is the shop type column of
    /// the shop rows (CShopItemConfig.SHOP_TYPE_*); the code names no number for the mine and mystery
    /// shops: they take the free codes 2 to 6 below the corps shop. PRICE_UINT is the reward/item type
    /// of each shop's currency (CommonDefine.AWARD_TYPE_*, SPECIAL_TYPE_*), as ShopCurrencyUnitItem
    /// draws it.
    /// </summary>
    public class stShopOpt
    {
        public enum TYPE
        {
            SHOP_ARENA = 1,                     // CShopItemConfig.SHOP_TYPE_ARENA
            SHOP_MYSTERY_NORMAL = 2,
            SHOP_MYSTERY_GOLD = 5,
            SHOP_MINE = 6,
            SHOP_CORPS = 7,                     // CShopItemConfig.SHOP_TYPE_CORPS
            SHOP_TREASURE_CHALLENGE = 8,        // CShopItemConfig.SHOP_TYPE_TREASURE_CHALLENGE
            SHOP_OFFICAL_MONEY = 10,            // CShopItemConfig.SHOP_TYPE_PEERAGE
            SHOP_FRAGMENT_MAIE = 15,            // CShopItemConfig.SHOP_TYPE_GENERALS_FRAGMENT_CONVERT
            SHOP_FRAGMENT_EQUIPMENT = 18,       // CShopItemConfig.SHOP_TYPE_EQUIP_CONVERT
            SHOP_EXPEDITION = 21,               // CShopItemConfig.SHOP_TYPE_EXPEDITION
        }

        public enum PRICE_UINT
        {
            PRICE_UINT_ARENA = 4,                       // CommonDefine.AWARD_TYPE_ARENA
            PRICE_UINT_TREASURE_CHALLENGE = 13,         // CommonDefine.AWARD_TYPE_TREASURE_CHALLENGE
            PRICE_UINT_OFFICAL_MONEY = 16,              // CommonDefine.AWARD_TYPE_OFFICAL_MONEY
            PRICE_UINT_CORPS_DONATE = 20,               // CommonDefine.AWARD_TYPE_CORPS_DONATE
            PRICE_UINT_EXPEDITION = 21,                 // CommonDefine.AWARD_TYPE_EXPEDITION_MONEY
            PRICE_UINT_FRAGMENT_EQUIPMENT = 200004,     // CommonDefine.SPECIAL_TYPE_ITEM_FRAGEMNT
            PRICE_UINT_FRAGMENT_MAIE = 300004,          // CommonDefine.SPECIAL_TYPE_ROLE_FRAGMENT
        }
    }
}
