/*
 * Holds a shop's byte type, a list of stSvrShopItem entries and a short ucAmount, with a lookup by
 * shop item ID.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 商店操作
    // </sumary>  
    public class stNewSvrShopOpt
    {
        public stNewSvrShopOpt()
        {
        }

        public byte ucShopType;
        public System.Collections.Generic.List<Network.stSvrShopItem> lstShopItem = new System.Collections.Generic.List<Network.stSvrShopItem>();
        public short ucAmount;



        /// <summary>
        /// Linear scan: returns the first entry whose nShopItemId equals id, and returns null when
        /// there is no match, including for an empty list.
        /// </summary>
        public stSvrShopItem GetShopItemByID(int id)
        {
            for (int i = 0; i < lstShopItem.Count; i++)
            {
                if (lstShopItem[i].nShopItemId == id)
                {
                    return lstShopItem[i];
                }
            }
            return null;
        }
    }
}
