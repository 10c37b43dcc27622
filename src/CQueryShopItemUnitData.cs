/*
 * Shop query result: the shop type, its refresh time and the list of item entries.
 */
using System.Collections.Generic;
using UnityEngine;
public class CQueryShopItemUnitData
{
    public byte ucShopType;
    public int nRefreshTime;
    public List<CShopItemSubUnitData> shop_item_list = new List<CShopItemSubUnitData>();
}
