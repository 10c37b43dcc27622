/*
 * Holds a mystery shop operation: a one-byte action with TYPE codes 1 to 3, a city ID, an integer
 * nExpTime and a shop type.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 神秘商店操作
    // </sumary>  
    public class stMysteryShopOpt
    {
        public stMysteryShopOpt()
        {
        }

        public enum TYPE
        {
            OPERATE_MYSTERY_SHOP_START = 0x01,              // 开启神秘商店
            OPERATE_MYSTERY_SHOP_OVER  = 0x02,              // 关闭神秘商店
            OPERATE_MYSTERY_SHOP_QUERY = 0x03,              // 查询开启的商店
        };

        public byte ucAction;
        public int nCityID;
        public int nExpTime;
        public int nShopType;
    }
}
