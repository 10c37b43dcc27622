/*
 * Keeps the client's copy of how many times the player has bought each shop item, plus the current
 * mystery shop's city, type and expiry, and sends the requests that refresh them. The Query
 * methods send messages. Server replies come back through the UpdateShopUserTimes overload that
 * takes a reply, and through UpdateMysteryInfo. The other overload adds purchases locally, and the
 * getters read the cached counts to answer limit checks.
 */
using System.Collections.Generic;
using UnityEngine;
using Network;

public class CShopData : Singleton<CShopData>
{
    /// <summary>
    /// Maps shop type ID to that shop's per-item buy counts; each shop type has at most one entry.
    /// </summary>
    private Dictionary<int, CShopBuyUnitData> disBuyTimes = new Dictionary<int, CShopBuyUnitData>();

    public int nMySteryShopType = 0;
    public int nMySteryShopEndTime = 0;
    public int nMySteryShopCityID = 0;

    public void Clear()
    {
        disBuyTimes.Clear();
        nMySteryShopType = 0;
        nMySteryShopEndTime = 0;
    }

    // 更新用户商店购买次数数据
    public void UpdateShopUserTimes(Network.stQueryUserBuyShop st)
    {
        // A null reply is ignored; otherwise the server's data for this shop type replaces the
        // whole entry, discarding any counts added locally through the other overload.
        if (st != null )
        {
            int nShopTypeID = st.ucShopType;
            if (disBuyTimes.ContainsKey(nShopTypeID))
            {
                disBuyTimes.Remove(nShopTypeID);
            }

            CShopBuyUnitData data = new CShopBuyUnitData();
            data.UpdateData(st);
            disBuyTimes.Add(nShopTypeID, data);
        }
    }

    // 更新用户商店购买次数数据
    public void UpdateShopUserTimes(int nShopTypeID, int nShopItemTypeID, int nBuyTimes)
    {
        // Adds nBuyTimes to the stored count, creating the shop or item entry when missing; e.g. a
        // stored count of 2 plus a purchase of 1 gives 3.
        if (disBuyTimes.ContainsKey(nShopTypeID))
        {
            if (disBuyTimes[nShopTypeID].disTimes.ContainsKey(nShopItemTypeID))
            {
                disBuyTimes[nShopTypeID].disTimes[nShopItemTypeID] += nBuyTimes;
            }
            else
            {
                disBuyTimes[nShopTypeID].disTimes.Add(nShopItemTypeID, nBuyTimes);
            }
        }
        else
        {
            CShopBuyUnitData data = new CShopBuyUnitData();
            data.nShopTypeID = nShopTypeID;
            data.disTimes.Add(nShopItemTypeID, nBuyTimes);
            disBuyTimes.Add(nShopTypeID, data);
        }
    }

    public void UpdateMysteryInfo(Network.stMysteryShopOpt st)
    {
        // Only replies carrying the QUERY action update the mystery shop fields; replies with any
        // other action leave them unchanged.
        if (st != null && st.ucAction == (byte)Network.EMysteryShopAction.QUERY)
        {
            nMySteryShopCityID = st.nCityID;
            nMySteryShopType = st.nShopType;
            nMySteryShopEndTime = st.nExpTime;
        }
    }

    // 获取商城里物品购买次数
    public int GetShopItemBuyTimes(int nShopTypeID, int nShopItemID)
    {
        if (disBuyTimes.ContainsKey(nShopTypeID))
        {
            return disBuyTimes[nShopTypeID].GetShopItemTimes(nShopItemID);
        }

        // A shop type with no cached data reports 0 purchases for every item.
        return 0;
    }

    // 获取VIP等级的物品购买次数是否达到上限
    public bool GetVIPLevelShopItemBuyFlag(int nVIPLevel)
    {
        CShopItemUnitConfig config = CConfig.ShopItem.GetVIPShopItem(nVIPLevel);
        if (config != null)
        {
            // The VIP-level item is counted under the diamond shop; with a limit of 1 and 1
            // purchase recorded this returns true. A level with no VIP item config returns false.
            return GetShopItemBuyTimes((int)EShopType.SHOP_DIAMOND, config.nID) >= config.nUseLimitNum;
        }

        return false;
    }

    // 查询用户商店购买次数数据
    public void QueryShopUsers(byte nShopTypeID)
    {
        CMsgQueryUserBuyShop msg = new CMsgQueryUserBuyShop();
        msg.Create(nShopTypeID);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    // 查询神秘商店
    public void QueryMysteryShopInfo()
    {
        CMsgMysteryShopOpt msg = new CMsgMysteryShopOpt();
        msg.Create((byte)EMysteryShopAction.QUERY);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

}
