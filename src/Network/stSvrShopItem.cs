/*
 * Holds one shop entry: an integer nShopItemId, which stNewSvrShopOpt.GetShopItemByID matches on,
 * and a short usBuydCnt.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 单个商店信息
    // </sumary>  
    public class stSvrShopItem
    {
        public stSvrShopItem()
        {
        }

        public int nShopItemId;
        public short usBuydCnt;
    }
}
