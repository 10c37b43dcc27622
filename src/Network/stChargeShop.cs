/*
 * Wraps a single list of charge shop entries, created empty.
 */
using System.Collections.Generic;

namespace Network
{
    public class stChargeShop
    {
        public List<stChargeShopSub> charge_shop_list = new List<stChargeShopSub>();
    }
}
