/*
 * Tracks how many times each item was bought in a shop, refreshed from the server's
 * stQueryUserBuyShop reply, plus small records describing shop items. CShopBuyUnitData holds one
 * shop type at a time: UpdateData merges counts into disTimes and GetShopItemTimes reads them
 * back, giving 0 for items never reported.
 */
using System.Collections.Generic;
using Network;

public class CShopBuyUnitData
{
    public int nShopTypeID;		// 商店类型ID
    public Dictionary<int, int> disTimes = new Dictionary<int, int>();		// 购买物品ID 对 购买物品次数
    
    public CShopBuyUnitData()
    {
    }

    public void UpdateData(stQueryUserBuyShop st)
    {
        // A reply for a different shop type discards all counts first; for the same type, items
        // missing from the reply keep their earlier counts.
        if (this.nShopTypeID != st.ucShopType)
        {
            this.disTimes.Clear();
        }
        this.nShopTypeID = st.ucShopType;
        for (int i = 0; i < st.itemList.Count; i++)
        {
            if (this.disTimes.ContainsKey(st.itemList[i].nShopItemID))
            {
                this.disTimes[st.itemList[i].nShopItemID] = st.itemList[i].nTimes;
            }
            else
            {
                this.disTimes.Add(st.itemList[i].nShopItemID, st.itemList[i].nTimes);
            }
        }
    }

    public int GetShopItemTimes(int nShopItemID)
    {
        if (this.disTimes.ContainsKey(nShopItemID))
        {
            return this.disTimes[nShopItemID];
        }
        return 0;
    }
}
public class CShopItemSubUnitData
{
    public int nShopItemID;
    public bool isCanBuy;

    public CShopItemSubUnitData()
    {
    }
}
public class CShopItemUnitData
{
    public byte ucActType;		// 商店类型: 0正常商店、 1悬赏商店、 2远征商店、 3.光荣战试购商店 4.战报积分换将商店  5.矿场商店  6.骂阵战商店 7.魔王之地商店 8.探宝商店
    public byte ucShopType;		// 目前没用
    public int nShopItemID;		// 商店物品ID

    public CShopItemUnitData()
    {
    }
}
