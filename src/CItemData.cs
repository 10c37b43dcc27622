/*
 * Keeps the client-side copy of the player's items, answers queries over it, and sends item, shop,
 * wash and compose requests to the server. Item records arrive through AppendItemData and are
 * stored in mapItem. The same object also goes into mapTreasures when it reports itself as a
 * treasure, so both maps share instances. Request methods only build a message and hand it to
 * NetworkMgr. Local state changes only when a reply handler in the server-return region patches
 * the shared records and then dispatches a GameWorld event. The equipment recommendation sorts
 * read nowSortRoleID, so callers set it just before a Sort and reset it right after.
 */
using System;
using System.Collections.Generic;
using Network;

/// <summary>
/// 玩家身上的道具管理
/// </summary>
public class CItemData : Singleton<CItemData>
{
    /// <summary>
    /// Slot numbers stored in nPosition; POS_BAG (0) means the item sits in the bag rather than in
    /// a slot. GetEqumentByPos and GetEqumentBySpecificType also compare these numbers with a
    /// config's nSpecificType, so a slot value doubles as the kind of equipment that fits it.
    /// </summary>
    public const int POS_BAG = 0;
    public const int POS_WEAPON_LEFT = 1;
    public const int POS_WEAPON_RIGHT = 2;
    public const int POS_HELMENT = 3;
    public const int POS_CLOTHES = 4;
    public const int POS_SHOES = 5;
    public const int POS_JEWELY = 6;
    public const int POS_ARTIFACT = 7;
    /// <summary>
    /// The four treasure slots are consecutive, 8 through 11. GetRoleTreasureTypeList walks them,
    /// and GetTreasuresByGroup offsets its bit index from POS_TREASURE_4.
    /// </summary>
    public const int POS_TREASURE_1 = 8;
    public const int POS_TREASURE_2 = 9;
    public const int POS_TREASURE_3 = 10;
    public const int POS_TREASURE_4 = 11;

    //map<ItemID, CItemUnitData>
    private Dictionary<long, CItemUnitData> mapItem = new Dictionary<long, CItemUnitData>();
    /// <summary>
    /// Holds the same CItemUnitData instances as mapItem (keyed by item ID) for items whose
    /// IsTreasure was true when appended, so treasure queries can skip a full scan. DiscardItemData
    /// removes entries from both maps together.
    /// </summary>
    private Dictionary<long, CItemUnitData> mapTreasures = new Dictionary<long, CItemUnitData>();
    /// <summary>
    /// Latest listing per shop type. UpdateQueryShopItem replaces a listing wholesale and
    /// UpdateShopItemState patches single entries in it.
    /// </summary>
    private Dictionary<byte, CQueryShopItemUnitData> _shop_item_map = new Dictionary<byte, CQueryShopItemUnitData>();
    public stDrawTreasureInfo m_stInfo;
    /// <summary>
    /// Role whose type drives scoring in SortItemData; 0 makes that comparer fall back to
    /// CGlobalData.nowSelectRoleID. The comparer reads this field on every call, so it must be set
    /// before a Sort and put back to 0 afterwards.
    /// </summary>
    private long nowSortRoleID;

    /// <summary>
    /// Item IDs queued by AppendItemData and drained by AutoUseItem.
    /// </summary>
    private List<long> m_lstAutoUseItem = new List<long>();

    public CItemData()
    {

    }

    /// <summary>
    /// Drops every cached item, treasure, shop listing and queued auto-use ID in one go.
    /// </summary>
    public void Clear()
    {
        this.mapItem.Clear();
        this.mapTreasures.Clear();
        this._shop_item_map.Clear();
        this.m_lstAutoUseItem.Clear();
    }

    /// <summary>
    /// 发送查询道具列表的请求
    /// </summary>
    public void QueryItemList()
    {
        // Nothing changes locally here; the item cache is filled only when records are passed to
        // AppendItemData.
        CMsgAction msg = new CMsgAction();
        msg.Create(3, 0, 1);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 增加道具数据
    /// </summary>
    public void AppendItemData(int nDataAddition, stItemListSub stSub)
    {
        // A null record is ignored and the cache stays as it was.
        if (stSub == null)
        {
            return ;
        }

        // A fresh object is built for every record, so an existing entry with the same ID is
        // replaced rather than updated in place. Values set only by other methods, such as the
        // random wash values from SetItemWashInfo, are not carried over from the old object.
        CItemUnitData itemUnitData = new CItemUnitData();

        itemUnitData.nItemID = stSub.nItemID;
        itemUnitData.nItemTypeID = stSub.nItemTypeID;
        itemUnitData.nOwnerID = stSub.nOwnerID;
        itemUnitData.nSaverID = stSub.nSaverID;
        itemUnitData.nAmount = stSub.nAmount;
        itemUnitData.nStrengthLev = stSub.nStrengthLev;
        itemUnitData.nStar = stSub.nStar;
        itemUnitData.nPosition = stSub.nPosition;
        itemUnitData.nQuality = stSub.nQuality;
        itemUnitData.nStrengthExp = stSub.nStrengExp;
        itemUnitData.nBreakThroughLev = stSub.nBreakThroughLev; //突破次数

        //洗练
        itemUnitData.nWashLife = stSub.nLife;
        // The server's life and attack/defense fields feed the five nWash values, and
        // SetItemWashInfo later overwrites these same five fields.
        itemUnitData.nWashPhysicalAttack = stSub.nPhysicalAttack;
        itemUnitData.nWashPhysicalDefense = stSub.nPhysicalDefense;
        itemUnitData.nWashMagicAttack = stSub.nMagicAttack;
        itemUnitData.nWashMagicDefense = stSub.nMagicDefense;

        //锻造
        itemUnitData.nRefineCnt = stSub.nRefineCnt;
        // Five refine slots, each an attribute type paired with the value at the same index.
        // nRefineCnt is the field that the bOnlyWash filters in the treasure queries test.
        itemUnitData.nRefineAttribType_1 = stSub.nRefine_1;
        itemUnitData.nRefineAttribType_2 = stSub.nRefine_2;
        itemUnitData.nRefineAttribType_3 = stSub.nRefine_3;
        itemUnitData.nRefineAttribType_4 = stSub.nRefine_4;
        itemUnitData.nRefineAttribType_5 = stSub.nRefine_5;

        itemUnitData.nRefineAttribValue_1 = stSub.nRefineVal_1;
        itemUnitData.nRefineAttribValue_2 = stSub.nRefineVal_2;
        itemUnitData.nRefineAttribValue_3 = stSub.nRefineVal_3;
        itemUnitData.nRefineAttribValue_4 = stSub.nRefineVal_4;
        itemUnitData.nRefineAttribValue_5 = stSub.nRefineVal_5;


        // Insert or replace keyed by item ID, so a repeated record for one ID leaves a single
        // entry holding the newest data.
        if (this.mapItem.ContainsKey(itemUnitData.nItemID))
        {
            this.mapItem[itemUnitData.nItemID] = itemUnitData;
        }
        else
        {
            this.mapItem.Add(itemUnitData.nItemID, itemUnitData);
        }

        // The same instance goes into mapTreasures, so a change made later through GetItemByID
        // also shows up in the treasure queries.
        if (itemUnitData.IsTreasure() == true)
        {
            if (this.mapTreasures.ContainsKey(itemUnitData.nItemID))
            {
                this.mapTreasures[itemUnitData.nItemID] = itemUnitData;
            }
            else
            {
                this.mapTreasures.Add(itemUnitData.nItemID, itemUnitData);
            }
        }

        // Items whose type ID falls in the VIP card range are queued for AutoUseItem.
        if (this.IsAutoUseItem(itemUnitData) == true)
        {
            this.m_lstAutoUseItem.Add(itemUnitData.nItemID);
        }
    }

    public void SyncItemData(int nDataAddition)
    {
    }

    /// <summary>
    /// Inclusive range test of nItemTypeID against CommonDefine's VIP card bounds; null gives
    /// false.
    /// </summary>
    private bool IsAutoUseItem(CItemUnitData unit)
    {
        if (unit == null)
        {
            return false;
        }

        if (CommonDefine.VIP_CARD_ITEM_BASE <= unit.nItemTypeID && unit.nItemTypeID <= CommonDefine.VIP_CARD_ITEM_END)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Sends a use request for each queued ID with role 0 and the item's whole current amount, then
    /// empties the queue whatever the outcome. IDs no longer in mapItem are skipped. The local
    /// amount is not reduced here; only the server's replies change it.
    /// </summary>
    public void AutoUseItem()
    {
        if (this.m_lstAutoUseItem.Count <= 0)
        {
            return;
        }

        foreach (long nID in this.m_lstAutoUseItem)
        {
            CItemUnitData unit = this.GetItemByID(nID);
            if (unit != null)
            {
                this.UseItem(0, unit.nItemID, unit.nAmount);
            }
        }

        this.m_lstAutoUseItem.Clear();
    }

    //删除道具数据
    private void DiscardItemData(long nItemID, int nAmount)
    {
        // Subtracts nAmount from the stack and removes the item from both maps once the result
        // reaches zero or below. Example: a stack of 5 with nAmount 3 keeps 2, while nAmount 5 or
        // 7 removes the item. An unknown ID is ignored.
        CItemUnitData itemUnitData = this.GetItemByID(nItemID);

        if (itemUnitData != null)
        {
            itemUnitData.nAmount -= nAmount;

            if (itemUnitData.nAmount <= 0)
            {
                //删除
                if (this.mapTreasures.ContainsKey(nItemID))
                {
                    this.mapTreasures.Remove(nItemID);
                }

                this.mapItem.Remove(nItemID);
            }
        }
    }    

    /// <summary>
    /// 所有可强化的装备总强化等级
    /// </summary>
    /// <returns></returns>
    public int GetEquipUpgradeTotal()
    {
        // Adds nStrengthLev once per equipment record, whatever its nAmount. Example: levels 3, 0
        // and 5 give 8.
        int nTotal = 0;
        foreach (KeyValuePair<long, CItemUnitData> pair in this.mapItem)
        {
            if (true == pair.Value.IsEquipment())
            {
                nTotal += pair.Value.nStrengthLev;
            }
        }
        return nTotal;   
    }

    /// <summary>
    /// 通过道具ID取得道具数据
    /// </summary>
    /// <param name="nID"></param>
    /// <returns></returns>
    public CItemUnitData GetItemByID(long nID)
    {
        // Returns null for IDs not in the cache. Most reply handlers below rely on this to skip
        // the local update for items the client does not hold.
        if (this.mapItem.ContainsKey(nID))
        {
            return this.mapItem[nID];
        }
        return null;
    }

    /// <summary>
    /// 得到所有装备（除战法）
    /// </summary>
    public List<CItemUnitData> GetAllEquipment()
    {
        // Collects equipment from mapItem using the type config, leaving out one specific type.
        List<CItemUnitData> listUnit = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            CItemUnitData unit = pair.Value;
            if (unit == null)
            {
                continue;
            }

            // Items whose type is missing from config are left out, as in every config-based list
            // here.
            CItemTypeUnitConfig unitConfig = CConfig.ItemType.GetItemTypeByID(unit.nItemTypeID);
            if (unitConfig == null)
            {
                continue;
            }

            //需要装备
            if (unitConfig.nPageType == 1 && unitConfig.nSpecificType != 7)
            {
                // Page type 1 qualifies unless the specific type is 7, the same value as
                // POS_ARTIFACT.
                listUnit.Add(unit);
            }
        }
        // SortItemSpecial puts worn items first, then orders by higher quality, star and strength
        // level.
        listUnit.Sort(SortItemSpecial);
        return listUnit;
    }

    /// <summary>
    /// Comparer for List.Sort; a negative result puts itemData1 first. An item with nSaverID above
    /// 0 (carried by a role) beats one with 0. Only when both are carried, or both free, do
    /// quality, then star, then strength level decide, higher first in each case. Example: two free
    /// items of quality 4 with stars 2 and 3 put the 3-star one first. A tie on every key returns
    /// 0.
    /// </summary>
    int SortItemSpecial(CItemUnitData itemData1, CItemUnitData itemData2)
    {
        //已经携带排在前面
        if (itemData1.nSaverID > 0 && itemData2.nSaverID == 0)
        {
            return -1;
        }
        //已经携带排在前面
        if (itemData1.nSaverID == 0 && itemData2.nSaverID > 0)
        {
            return 1;
        }

        if (itemData1.nQuality > itemData2.nQuality)
        {
            return -1;
        }
        else if (itemData1.nQuality < itemData2.nQuality)
        {
            return 1;
        }

        if (itemData1.nStar > itemData2.nStar)
        {
            return -1;
        }
        else if (itemData1.nStar < itemData2.nStar)
        {
            return 1;
        }

        if (itemData1.nStrengthLev > itemData2.nStrengthLev)
        {
            return -1;
        }
        else if (itemData1.nStrengthLev < itemData2.nStrengthLev)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// 得到所有装备碎片
    /// </summary>
    public List<CItemUnitData> GetEquipFragmentList()
    {
        // Same scan as GetAllEquipment, but keeps page type 13 and ignores the specific type.
        List<CItemUnitData> listUnit = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            CItemUnitData unit = pair.Value;
            if (unit == null)
            {
                continue;
            }

            CItemTypeUnitConfig unitConfig = CConfig.ItemType.GetItemTypeByID(unit.nItemTypeID);
            if (unitConfig == null)
            {
                continue;
            }

            //对应位置的碎片
            if (unitConfig.nPageType == 13)
            {
                listUnit.Add(unit);
            }
        }
        listUnit.Sort(SortItemSpecial);
        return listUnit;
    }

    /// <summary>
    /// 检查是否已拥有指定道具类型的道具
    /// </summary>
    public bool CheckRoleHaveItemByTypeID(long nRoleID, int RoleTypeID)
    {
        // True once any record of the given item type has nSaverID equal to nRoleID; an empty type
        // list gives false.
        List<CItemUnitData> list = GetItemByItemTypeID(RoleTypeID);
        for (int i = 0; i < list.Count; i++ )
        {
            if (list[i].nSaverID == nRoleID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 根据页面类型找到该页所有宝物的数据
    /// </summary>
    public List<CItemUnitData> GetTreasureListByPageType(int nPageType)
    {
        // Scans only mapTreasures and matches on the record's own PageType property, not on a
        // config lookup.
        List<CItemUnitData> listUnit = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in mapTreasures)
        {
            if (pair.Value.PageType == nPageType)
            {
                listUnit.Add(pair.Value);
            }
        }
        return listUnit;
    }

    /// <summary>
    /// 找到指定一个角色指定位置的装备
    /// </summary>
    public CItemUnitData GetRoleEqumentByPos(long nRoleID, int nPos)
    {
        // Linear scan that returns the first record worn by nRoleID in slot nPos, or null when no
        // record matches.
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            CItemUnitData item = pair.Value;
            if (null != item && item.nSaverID == nRoleID && item.nPosition == nPos)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 找到游戏中所有指定位置的装备
    /// </summary>
    public List<CItemUnitData> GetEqumentByPos(int nItemTypePosition, bool isShowFull = true)
    {
        // Gathers equipment whose config specific type matches the requested slot, optionally
        // restricted to bag items.
        List<CItemUnitData> lists = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            CItemUnitData itemData = pair.Value;
            if (itemData != null)
            {
                // With isShowFull false only bag items (position 0) are kept, and worn ones are
                // skipped before the config lookup.
                if (isShowFull == false && itemData.nPosition != POS_BAG)
                {
                    continue;
                }

                CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(itemData.nItemTypeID);
                // Only page type 1 counts. The left and right weapon slots accept each other's
                // kinds: asking for slot 1 also returns items whose specific type is 2, and the
                // reverse.
                if (itemType != null && itemType.nPageType == 1)
                {
                    if (itemType.nSpecificType == nItemTypePosition)
                    {
                        lists.Add(itemData);
                    }
                    else if (nItemTypePosition == POS_WEAPON_LEFT || nItemTypePosition == POS_WEAPON_RIGHT)
                    {
                        if (itemType.nSpecificType == POS_WEAPON_LEFT || itemType.nSpecificType == POS_WEAPON_RIGHT)
                        {
                            lists.Add(itemData);
                        }
                    }
                }
            }
        }
        return lists;
    }

    /// <summary>
    /// Lists item types that fit a slot and can drop from a stage the player has reached. A type
    /// qualifies when any of its drop entries is type 4 with a parameter from 1 to
    /// nNormalDuplicateStep, or type 5 with a parameter from 1 to nEssenceDuplicateStep. Example:
    /// with nNormalDuplicateStep 12, an entry (4, 10) qualifies and (4, 15) does not.
    /// </summary>
    public List<int> GetEqumentInDuplicateStepByPos(int nItemTypePosition)
    {
        List<int> lists = new List<int>();
        List<int> itemTypeList = CConfig.ItemType.FindEquipBySlotId(nItemTypePosition);
        for (int i = 0; i < itemTypeList.Count;i++)
        {
            int itemTypeID = itemTypeList[i];
            CItemDropUnitConfig itemDropConfig = CConfig.ItemDrop.GetItemDropConfig(itemTypeList[i]);
            if (itemDropConfig != null)
            {
                for (int j = 0; j < itemDropConfig.listItemDrop.Count;j++)
                {
                    int nDropType = itemDropConfig.listItemDrop[j].nDropType;
                    int nDropParam = itemDropConfig.listItemDrop[j].nDropParam;
                    if (nDropType == 4 && nDropParam > 0 && nDropParam <= CData.duplicate.nNormalDuplicateStep)
                    {
                        // Once a type is already listed, the next qualifying entry ends the inner
                        // loop, so each type appears only once.
                        if (lists.Contains(itemTypeID) == true)
                        {
                            break;
                        }

                        lists.Add(itemTypeID);
                    }
                    else if (nDropType == 5 && nDropParam > 0 && nDropParam <= CData.duplicate.nEssenceDuplicateStep)
                    {
                        if (lists.Contains(itemTypeID) == true)
                        {
                            break;
                        }

                        lists.Add(itemTypeID);
                    }
                }
            }
        }
        return lists;
    }

    public List<int> GetAllChangePostion()
    {
        // Returns POS_WEAPON_LEFT through POS_JEWELY and POS_TREASURE_1 through POS_TREASURE_4; 7,
        // the value of POS_ARTIFACT, is left out.
        List<int> lists = new List<int>();
        lists.Add(1);
        lists.Add(2);
        lists.Add(3);
        lists.Add(4);
        lists.Add(5);
        lists.Add(6);
        lists.Add(8);
        lists.Add(9);
        lists.Add(10);
        lists.Add(11);

        return lists;
    }


    /// <summary>
    /// 找到所有的宝物
    /// </summary>
    public List<CItemUnitData> GetAllTreasures(bool bOnlyFree = false)
    {
        // Zero for both type filters means no page or specific-type restriction.
        return GetTreasuresByType(0, 0, bOnlyFree);
    }

    /// <summary>
    /// 找到参数指定宝物类型
    /// </summary>
    /// <param name="nPageType">宝物槽类型，0表示不限制</param>
    /// <param name="nSpecificType">宝物类型，0表示不限制</param>
    /// <param name="bOnlyFree">只显示没有上阵的</param>
    public List<CItemUnitData> GetTreasuresByType(int nPageType, int nSpecificType, bool bOnlyFree = false)
    {
        //传入的参数均不限制
        List<CItemUnitData> listUnit = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in mapTreasures)
        {
            // A zero filter value skips its test, so passing 0 and 0 returns every treasure.
            if (0 != nPageType && pair.Value.PageType != nPageType)
            {
                continue;
            }

            if (nSpecificType != 0 && pair.Value.SpecificType != nSpecificType)
			{
                continue;
			}

            // bOnlyFree keeps only treasures with nSaverID 0, which no role carries.
            if (bOnlyFree)
            {
                if (pair.Value.nSaverID == 0)
                {
                    listUnit.Add(pair.Value);
                }
            }
            else
            {
                listUnit.Add(pair.Value);
            }
        }
        return listUnit;
    }


    /// <summary>
    /// 找到参数指定宝物组类型(与GetTreasuresByType的区别是,GetTreasuresByGroup按组的每一位批量查询,再排除removeTyeList中的类型)
    /// </summary>
    /// <param name="nPageType">宝物槽类型</param>
    /// <param name="nGroup">宝物组，每一位表示一种宝物类型</param>
    /// <param name="removeTyeList">要排除的宝物类型列表</param>
    /// <param name="bOnlyFree">只显示没有上阵的</param>
    public List<CItemUnitData> GetTreasuresByGroup(int nPageType, int nGroup, List<int> removeTyeList, bool bOnlyFree = false)
    {
        // Bit i of nGroup, for i from 0 to 15, selects specific type POS_TREASURE_4 + i, which is
        // 11 + i. Example: nGroup 5 has bits 0 and 2 set, so types 11 and 13 are queried. Each hit
        // is dropped if its item type ID appears in removeTyeList, and a null list excludes
        // nothing. Bits above 15 are not examined.
        List<CItemUnitData> listUnit = new List<CItemUnitData>();
        for (int i = 0; i <= 15; i++)
        {
            if ((nGroup >> i & 1) == 1)
            {
                List<CItemUnitData> list = this.GetTreasuresByType(nPageType, CItemData.POS_TREASURE_4 + i, bOnlyFree);
                if (list.Count > 0)
                {
                    for (int j = 0; j < list.Count; j++)
                    {
                        if (removeTyeList != null)
                        {
                            bool add = true;
                            // The search stops at the first matching excluded type.
                            for (int x = 0; x < removeTyeList.Count; x++)
                            {
                                if (removeTyeList[x] == list[j].nItemTypeID)
                                {
                                    add = false;
                                    break;
                                }
                            }
                            if (add == true)
                            {
                                listUnit.Add(list[j]);
                            }
                        }
                        else
                        {
                            listUnit.Add(list[j]);
                        }
                    }       
                }
            }
        }
        return listUnit;
    }

    /// <summary>
    /// 取得某个武将宝物类型列表
    /// </summary>
    /// <param name="nRoleID">武将编号</param>
    /// <param name="nExclusivePos">当前指定的宝物位置</param>
    /// <returns></returns>
    public List<int> GetRoleTreasureTypeList(long nRoleID, int nExclusivePos)
    {
        // Builds the treasure slot positions other than nExclusivePos. Passing 9 leaves 8, 10 and
        // 11; a value outside 8 to 11 keeps all four.
        List<int> listPos = new List<int>();
        if (nExclusivePos != CItemData.POS_TREASURE_1)
        {
            listPos.Add(CItemData.POS_TREASURE_1);
        }

        if (nExclusivePos != CItemData.POS_TREASURE_2)
        {
            listPos.Add(CItemData.POS_TREASURE_2);
        }

        if (nExclusivePos != CItemData.POS_TREASURE_3)
        {
            listPos.Add(CItemData.POS_TREASURE_3);
        }

        if (nExclusivePos != CItemData.POS_TREASURE_4)
        {
            listPos.Add(CItemData.POS_TREASURE_4);
        }

        List<int> listTreasureTypeID = new List<int>();
        // Empty slots add nothing, so the result holds at most one type ID per remaining slot. The
        // same type can appear twice if two slots hold the same kind.
        for (int i = 0; i < listPos.Count; i++)
        {
            CItemUnitData treasure = GetRoleEqumentByPos(nRoleID, listPos[i]);
            if (treasure != null)
            {
                listTreasureTypeID.Add(treasure.nItemTypeID);
            }
        }
        return listTreasureTypeID;
    }

    /// <summary>
    /// 返回高品质宝物列表
    /// </summary>
    /// <param name="nQuality"></param>
    /// <param name="bOnlyFree"></param>
    /// <param name="bOnlyWash"></param>
    /// <returns></returns>
    public List<CItemUnitData> GetTreasuresSuperQuality(int nQuality, bool bOnlyFree = false, bool bOnlyWash = false, bool bAboutMaxQuality = false)
    {
        // The maximum treasure quality is read from config once per call and used by the
        // bAboutMaxQuality test below.
        int nMaxTreasureQuality = CConfig.ItemType.GetMaxTreasureQuality();
        List<CItemUnitData> listUnit = new List<CItemUnitData>();

        foreach (KeyValuePair<long, CItemUnitData> pair in mapTreasures)
        {
            // nQuality 0 admits every treasure; otherwise only qualities strictly above it pass.
            if (0 == nQuality || pair.Value.nQuality > nQuality)
            {
                // With bAboutMaxQuality true, every treasure that passed the quality test is kept.
                // With false, treasures already at the maximum quality are dropped. Example: with
                // max 6 and nQuality 3, qualities 4 and 5 pass, and 6 passes only when
                // bAboutMaxQuality is true.
                bool isHigh = false;
                if (bAboutMaxQuality == true)
                {
                    isHigh = true;
                }

                if (bAboutMaxQuality == false && pair.Value.nQuality != nMaxTreasureQuality)
                {
                    isHigh = true;
                }

                if (isHigh == true)
                {
                    // bOnlyFree and bOnlyWash combine as AND: free means nSaverID 0, and washed
                    // means nRefineCnt above 0.
                    if (bOnlyFree)
                    {
                        if (pair.Value.nSaverID == 0)
                        {
                            if (bOnlyWash)
                            {
                                if (pair.Value.nRefineCnt > 0)
                                {
                                    listUnit.Add(pair.Value);
                                }
                            }
                            else
                            {
                                listUnit.Add(pair.Value);
                            }
                        }
                    }
                    else if (bOnlyWash)
                    {
                        if (pair.Value.nRefineCnt > 0)
                        {
                            listUnit.Add(pair.Value);
                        }
                    }
                    else
                    {
                        listUnit.Add(pair.Value);
                    }
                }               
            }
        }
        return listUnit;
    }

    /// <summary>
    /// 返回指定品质宝物列表
    /// </summary>
    /// <param name="nQuality"></param>
    /// <param name="bOnlyFree"></param>
    /// <returns></returns>
    public List<CItemUnitData> GetTreasuresBelowQuality(int nQuality, bool bOnlyFree = false, bool bOnlyWash = false)
    {
        //传入的参数均不限制
        List<CItemUnitData> listUnit = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in mapTreasures)
        {
            // Strictly below nQuality, with 0 admitting every treasure; the free and wash filters
            // work as in GetTreasuresSuperQuality.
            if (0 == nQuality || pair.Value.nQuality < nQuality)
            {
                if (bOnlyFree)
                {
                    if (pair.Value.nSaverID == 0)
                    {
                        if (bOnlyWash)
                        {
                            if (pair.Value.nRefineCnt > 0)
                            {
                                listUnit.Add(pair.Value);
                            }
                        }
                        else
                        {
                            listUnit.Add(pair.Value);
                        }
                    }
                }
                else if (bOnlyWash)
                {
                    if (pair.Value.nRefineCnt > 0)
                    {
                        listUnit.Add(pair.Value);
                    }
                }
                else
                {
                    listUnit.Add(pair.Value);
                }               
            }
        }
        return listUnit;
    }


    /// <summary>
    /// 寻找指定品质的宝物
    /// </summary>
    public List<CItemUnitData> GetTreasuresByQuality(int nQuality, bool bOnlyFree = false, bool bOnlyWash = false)
    {
        //传入的参数均不限制
        List<CItemUnitData> listUnit = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in mapTreasures)
        {
            // Exact quality match, with 0 admitting every treasure; the free and wash filters
            // follow the same pattern as the other quality queries.
            if (0 == nQuality || pair.Value.nQuality == nQuality)
            {
                if (bOnlyFree)
                {
                    if (pair.Value.nSaverID == 0)
                    {
                        if (bOnlyWash)
                        {
                            if (pair.Value.nRefineCnt > 0)
                            {
                                listUnit.Add(pair.Value);
                            }
                        }
                        else
                        {
                            listUnit.Add(pair.Value);
                        }
                    }
                }
                else if (bOnlyWash)
                {
                    if (pair.Value.nRefineCnt > 0)
                    {
                        listUnit.Add(pair.Value);
                    }
                }
                else
                {
                    listUnit.Add(pair.Value);
                }               
            }
        }
        return listUnit;
    }


    /// <summary>
    /// 根据道具类型ID寻找道具
    /// </summary>
    /// <param name="nItemTypeID"></param>
    /// <returns></returns>
    public List<CItemUnitData> GetItemByItemTypeID(long nItemTypeID)
    {
        // Returns every stack of a type in dictionary order, since several records can share one
        // type ID.
        List<CItemUnitData> listUnit = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            CItemUnitData unit = pair.Value;
            if (unit == null)
            {
                continue;
            }

            if (pair.Value.nItemTypeID == nItemTypeID)
            {
                listUnit.Add(unit);
            }
        }
        return listUnit;
    }

    /// <summary>
    /// 取得指定道具类型的第一个道具
    /// </summary>
    public CItemUnitData GetFirstItemByItemTypeID(long nItemTypeID)
    {
        // Depends on GetItemByItemTypeID, so "first" means first in dictionary enumeration order.
        List<CItemUnitData> listUnit = this.GetItemByItemTypeID(nItemTypeID);
        if (listUnit.Count > 0)
        {
            return listUnit[0];
        }
        return null;
    }

    /// <summary>
    /// 检测道具类型是否存在
    /// </summary>
    /// <param name="nItemTypeID"></param>
    /// <returns>是否拥有该道具</returns>
    public bool CheckHaveItemByTypeID(int nItemTypeID, long nRoleID = 0)
    {
        // nRoleID 0 accepts any holder, including bag items; a non-zero ID requires nSaverID to
        // match.
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            CItemUnitData unit = pair.Value;
            if (unit == null)
            {
                continue;
            }

            if (pair.Value.nItemTypeID == nItemTypeID)
            {
                if (nRoleID != 0)
                {
                    if (pair.Value.nSaverID == nRoleID)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <param name="nItemTypeID"></param>
    /// <returns>道具数量，0表示没有该道具</returns>
    public int GetAmountByTypeID(long nItemTypeID)
    {
        int amount = 0;
        // Type IDs of 0 or below return 0 without a scan. Otherwise the amounts of every stack are
        // summed, so stacks of 20 and 5 give 25.
        if (nItemTypeID > 0)
        {
            List<CItemUnitData> list = GetItemByItemTypeID(nItemTypeID);
            for (int i = 0; i < list.Count; i++)
            {
                amount += list[i].nAmount;
            }
        }
        return amount;
    }

    /// <summary>
    /// 校验是否拥有某种类型的宝物
    /// </summary>
    /// <param name="nTreasureTypeID"></param>
    /// <returns></returns>
    public bool IsHaveTreasure(int nTreasureTypeID)
    {
        // True when the summed amount across all stacks of the type is above 0.
        return this.GetAmountByTypeID(nTreasureTypeID) > 0;
    }

    /// <summary>
    /// 判断阵上武将是否已经装备了指定的装备
    /// </summary>
    public bool GetRoleHasEquipment(int nItemTypeID)
    {
        //判断玩家有哪些武将
        long[] roleAry = CData.role.nowSaveDuplicateAttRoleList;
        // Role IDs of 0 or below in the list are empty places and are skipped. An item matches
        // only when it sits in a slot (nPosition above POS_BAG), belongs to that role and has the
        // requested type. The first match ends the search.
        for (int i = 0; i < roleAry.Length; i++)
        {
            if (roleAry[i] > 0)
            {
                long nRoleID = roleAry[i];
                foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
                {
                    if (pair.Value.nPosition > 0 && pair.Value.nSaverID == nRoleID && pair.Value.nItemTypeID == nItemTypeID)
                    {
                        return true;
                    }
                }                
            }
        }

        return false;
    }

    /// <summary>
    /// 装备道具
    /// </summary>
    public void EquipItem(long nRoleID, long nItemID, int nPos)
    {
        // Only sends the request; nSaverID and nPosition change when EquipItemSuccess handles the
        // reply. EquipItem and UnEquipItem send the same message class and differ only by the
        // leading code, 15 and 16.
        CMsgItemOpt msg = new CMsgItemOpt();
        msg.Create(15, nRoleID, nItemID, nPos);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 卸下道具
    /// </summary>
    public void UnEquipItem(long nRoleID, long nItemID, int nPos)
    {
        CMsgItemOpt msg = new CMsgItemOpt();
        msg.Create(16, nRoleID, nItemID, nPos);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    public void UseItem(long nRoleID, long nItemID, int nAmount)
    {
        CMsgItemOpt msg = new CMsgItemOpt();
        // The local stack is not reduced here; UseItemSuccess also leaves the amount alone.
        msg.Create(9, nRoleID, nItemID, nAmount);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 武将或者会长改名字 nameType (0玩家姓名 1武将姓名)
    /// </summary>
    public void UseItemChangeName(byte nameType, string strNewName)
    {
        CMsgChangeNameOpt msg = new CMsgChangeNameOpt();
        // nameType selects player or general, as the summary above states, and is passed through
        // unchanged.
        msg.Create(6, nameType, strNewName);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 出售道具
    /// </summary>
    public void SellItem(long nItemID, int nAmount)
    {
        CMsgItemOpt msg = new CMsgItemOpt();
        // The role argument is 0 and the amount goes in the last field; nothing changes locally
        // until a reply arrives.
        msg.Create(10, 0, nItemID, nAmount);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 升星
    /// </summary>
    public void UpgradeStarItem(long nRoleID, long nItemID)
    {
        CMsgItemOpt msg = new CMsgItemOpt();
        // Upgrading and lowering stars share the message class with codes 1 and 12; the success
        // handlers adjust nStar locally by one.
        msg.Create(1, nRoleID, nItemID, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 降星
    /// </summary>
    /// <param name="nRoleID"></param>
    /// <param name="nItemID"></param>
    public void DownStarItem(long nRoleID, long nItemID)
    {
        CMsgItemOpt msg = new CMsgItemOpt();
        msg.Create(12, nRoleID, nItemID, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 随机合成道具
    /// </summary>
    public void ComposeRandomItem(byte ucBless, List<long> listItem)
    {
        CMsgItemTypeCompose msg = new CMsgItemTypeCompose();
        // The random and targeted compose requests differ only in the fourth argument: 0 here,
        // bookItemTypeID in ComposeItem.
        msg.Create(0, 0, ucBless, 0, 0, 0, listItem);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 指定道具合成道具
    /// </summary>
    public void ComposeItem(byte ucBless, int bookItemTypeID, List<long> listItem)
    {
        CMsgItemTypeCompose msg = new CMsgItemTypeCompose();
        msg.Create(0, 0, ucBless, bookItemTypeID, 0, 0, listItem);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 宝物合成
    /// </summary>
    public void ComposeTreasure(int iTargetItemTypeID)
    {
        CMsgItemTypeCompose msg = new CMsgItemTypeCompose();
        // Treasure compose sends a null list while ComposeEquipFragment sends an empty one. The
        // first argument is 0 for both kinds of compose, 1 for forging and 2 for fragments.
        msg.Create(0, iTargetItemTypeID, 0, 0, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 装备锻造
    /// </summary>
    public void ForgeEquip(int iTargetItemTypeID, List<long> listItem)
    {
        CMsgItemTypeCompose msg = new CMsgItemTypeCompose();
        msg.Create(1, iTargetItemTypeID, 0, 0, 0, 0, listItem);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 装备碎片合成
    /// </summary>
    public void ComposeEquipFragment(int iTargetItemTypeID)
    {
        CMsgItemTypeCompose msg = new CMsgItemTypeCompose();
        msg.Create(2, iTargetItemTypeID, 0, 0, 0, 0, new List<long>());
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 强化 只强化一级一类
    /// </summary>
    /// <param name="nRoleID"></param>
    /// <param name="nItemID"></param>
    public void UpgradeStrengthItem(long nRoleID, long nItemID)
    {
        CMsgItemOpt msg = new CMsgItemOpt();
        // The strength requests use codes 3, 5 and 6, and the quality request uses 7. The one-key
        // request carries only the general ID, with item and value both 0.
        msg.Create(3, nRoleID, nItemID, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 强化到顶级
    /// </summary>
    public void UpgradeStrengthItemToTop(long nRoleID, long nItemID)
    {
        CMsgItemOpt msg = new CMsgItemOpt();
        msg.Create(5, nRoleID, nItemID, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 一键强化
    /// </summary>
    public void StrengthEquipmentOneKey(long nGeneralID)
    {
        CMsgItemOpt msg = new CMsgItemOpt();
        msg.Create(6, nGeneralID, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 装备升阶
    /// </summary>
    public void UpgradeEquipQuality(long nGeneralID, long nItemID)
    {
        CMsgItemOpt msg = new CMsgItemOpt();
        msg.Create(7, nGeneralID, nItemID, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryTreasureInfo()
    {
        // Requests treasure chart info; no reply handler for it appears in this class.
        CMsgQueryTreasureChartInfo msg = new CMsgQueryTreasureChartInfo();
        msg.Create();
        NetworkMgr.singleton.SendMsg(msg);
    }

    #region 服务器返回的处理

    /// <summary>
    /// 装备道具成功
    /// </summary>
    public void EquipItemSuccess(stItemOpt itemOpt)
    {
        // A null reply is ignored and no event is sent.
        if (itemOpt == null)
        {
            return;
        }
        
        // The local record is updated before the dispatch, so listeners read the new holder and
        // slot. nItemData carries the slot and is narrowed to int.
        CItemUnitData itemUnitData = this.GetItemByID(itemOpt.nItemID);
        if (itemUnitData != null)
        {
            itemUnitData.nSaverID = itemOpt.nGeneralsID;
            itemUnitData.nPosition = (int)itemOpt.nItemData;
        }

        EventDispatcher.GameWorld.DispatchEvent("itemEquipSuccess", itemOpt);
    }

    /// <summary>
    /// 卸下道具成功
    /// </summary>
    public void UnEquipItemSuccess(stItemOpt itemOpt)
    {
        // Resets the item to no holder and bag position 0, matching the nSaverID 0 and POS_BAG
        // tests used by the queries.
        CItemUnitData itemUnitData = this.GetItemByID(itemOpt.nItemID);
        if (itemUnitData != null)
        {
            itemUnitData.nSaverID = 0;
            itemUnitData.nPosition = 0;
        }

        EventDispatcher.GameWorld.DispatchEvent("itemUnEquipSuccess", itemOpt);
    }

    /// <summary>
    /// 使用道具成功
    /// </summary>
    public void UseItemSuccess(stItemOpt itemOpt)
    {
        //播放音效
        CSoundManager.singleton.PlayUseItemEffect();

        // Only plays the sound and forwards the raw reply; no cached amount changes here.
        EventDispatcher.GameWorld.DispatchEvent("itemUseSuccess", itemOpt);
    }

    /// <summary>
    /// 出售道具成功
    /// </summary>
    public void SellItemSuccess(stItemOpt itemOpt)
    {
        // Dispatches nItemData alone, not the whole reply, and leaves the cache untouched.
        EventDispatcher.GameWorld.DispatchEvent("itemSellSuccess", itemOpt.nItemData);
    }

    /// <summary>
    /// 丢弃道具
    /// </summary>
    public void DiscardItemSync(stItemOpt itemOpt)
    {
        // The cache is reduced before the dispatch, so listeners already see the smaller stack or
        // the removed item. nItemData carries the amount taken.
        this.DiscardItemData(itemOpt.nItemID, (int)itemOpt.nItemData);
        EventDispatcher.GameWorld.DispatchEvent("itemDiscardSuccess", itemOpt);
    }

    /// <summary>
    /// 升星成功
    /// </summary>
    public void UpgradeStarItemSuccess(stItemOpt itemOpt)
    {
        // The star is raised by one locally rather than read from the reply. The event carries the
        // cached record, which is null if the item is not cached.
        CItemUnitData itemData = GetItemByID(itemOpt.nItemID);
        if (itemData != null)
        {
            itemData.nStar++;
        }

        CSoundManager.singleton.PlayUpgradeSuccessEffect();
        EventDispatcher.GameWorld.DispatchEvent("itemUpgradeStarSuccess", itemData);
    }

    /// <summary>
    /// 降星成功
    /// </summary>
    public void DownStarItemSuccess(stItemOpt itemOpt)
    {
        CItemUnitData itemData = GetItemByID(itemOpt.nItemID);
        if (itemData != null)
        {
            // Lowered by one and clamped at 0, so a 0-star item stays at 0.
            itemData.nStar--;
            if (itemData.nStar < 0)
            {
                itemData.nStar = 0;
            }
        }

        EventDispatcher.GameWorld.DispatchEvent("itemDownStarSuccess", itemData);
    }

    /// <summary>
    /// 升星失败
    /// </summary>
    public void UpgradeStarItemFail(stItemOpt itemOpt)
    {
        CItemUnitData itemData = GetItemByID(itemOpt.nItemID);
        // Failure changes nothing locally and only forwards the cached record.
        EventDispatcher.GameWorld.DispatchEvent("itemUpgradeStarFail", itemData);
    }

    /// <summary>
    /// 升阶成功
    /// </summary>
    /// <param name="itemOpt"></param>
    public void UpgradeQualityItemSuccess(stItemOpt itemOpt)
    {
        // Quality is not changed locally; listeners get the cached record as it stands.
        CItemUnitData itemData = GetItemByID(itemOpt.nItemID);

        CSoundManager.singleton.PlayUpgradeSuccessEffect();
        EventDispatcher.GameWorld.DispatchEvent("itemUpgradeQualitySuccess", itemData);
    }

    /// <summary>
    /// 升阶失败
    /// </summary>
    /// <param name="itemOpt"></param>
    public void UpgradeQualityItemFail(stItemOpt itemOpt)
    {
        CItemUnitData itemData = GetItemByID(itemOpt.nItemID);
        EventDispatcher.GameWorld.DispatchEvent("itemUpgradeQualityFail", itemData);
    }

    /// <summary>
    /// 强化成功
    /// </summary>
    public void UpgradeStrengthItemSuccess(stItemOpt itemOpt)
    {
        CSoundManager.singleton.PlayUpgradeSuccessEffect();
        // The strength level is not updated here; the event carries the cached record unchanged.
        CItemUnitData itemData = GetItemByID(itemOpt.nItemID);

        EventDispatcher.GameWorld.DispatchEvent("itemStrengthSuccess", itemData);
    }

    /// <summary>
    /// 强化失败
    /// </summary>
    public void UpgradeStrengthItemFail(stItemOpt itemOpt)
    {
        // Forwards the raw reply rather than the cached record, unlike the success handler.
        EventDispatcher.GameWorld.DispatchEvent("itemStrengthFail", itemOpt);
    }

    /// <summary>
    /// 强化到顶级成功
    /// </summary>
    public void UpgradeStrengthItemToTopSuccess(stItemOpt itemOpt)
    {
        CSoundManager.singleton.PlayUpgradeSuccessEffect();
        // Like UpgradeStrengthItemSuccess, this leaves the cached level unchanged and passes the
        // record on.
        CItemUnitData itemData = GetItemByID(itemOpt.nItemID);

        EventDispatcher.GameWorld.DispatchEvent("itemStrengthToTop", itemData);
    }

    public void StrengthItemOneKey(stItemOpt itemOpt)
    {
        CSoundManager.singleton.PlayUpgradeSuccessEffect();
        // Clears CGlobalData.isFastEquipAction before listeners run, as the fast equip handlers
        // also do.
        CGlobalData.isFastEquipAction = false;
        EventDispatcher.GameWorld.DispatchEvent("itemStrengthOneKey", itemOpt);
    }

    #endregion

    /// <summary>
    /// 取得所有宝物
    /// </summary>
    /// <returns></returns>
    public List<CItemUnitData> GetMyTreasures()
    {
        // Scans mapTreasures and checks IsTreasure again, so an entry whose current IsTreasure is
        // false is left out.
        List<CItemUnitData> listUnit = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in this.mapTreasures)
        {
            CItemUnitData unit = pair.Value;
            if (unit == null)
            {
                continue;
            }
           
            if (pair.Value.IsTreasure() == true)
            {
                listUnit.Add(pair.Value);
            }
        }
        return listUnit;
    }

    /// <summary>
    /// 奖励新道具通知
    /// </summary>
    public void AwardNewItem(int nItemTypeID)
    {
        // Sends the event only for type IDs known to config; other IDs produce nothing.
        CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
        if (itemTypeConfig != null)
        {
            EventDispatcher.GameWorld.DispatchEvent("strAwardNewItem", nItemTypeID);
        }
    }

    /// <summary>
    /// 检查是否有宝物可以合成
    /// </summary>
    /// <returns></returns>
    public bool IsHasTreasureCanCompose()
    {
        return false;
    }

    /// <summary>
    /// 检查小将是否还能提升领悟等级
    /// </summary>
    /// <returns></returns>
    public bool IsGoldHeartCanUpgradeLevel()
    {
        // Looks up the config for the current rank and level, follows nNextID to the next step,
        // and compares the player's total of that step's consume item with the required amount.
        // Owning 30 against a need of 25 gives true. A missing current config, a missing next
        // step, or a next step whose consume type is 0 or less gives false.
        CGoldHeartUnitConfig currentConfig = CConfig.GoldHeart.GetUnitConfig(CData.playerInfo.nGoldHeartRank, CData.playerInfo.nGoldHeartLevel);
        if (currentConfig != null)
        {
            CGoldHeartUnitConfig nextConfig = CConfig.GoldHeart.GetUnitByID(currentConfig.nNextID);
            if (nextConfig != null && nextConfig.nConsumeItemTypeID > 0)
            {
                int totalDropCount = Utils.GetItemTotalAmount(nextConfig.nConsumeItemTypeID);
                return totalDropCount >= nextConfig.nConsumeItemAmount;
            }
        }
        return false;
    }

    /// <summary>
    /// 检查是否还能提升宝物等级
    /// </summary>
    /// <returns></returns>
    public bool IsHasTreasureCanUpgradeLevel()
    {
        return false;
    }

    public void QueryShopItem(byte shop_type)
    {
        CMsgQueryShopItem msg = new CMsgQueryShopItem();
        msg.Create(shop_type);
        NetworkMgr.singleton.SendMsg(msg);
    }


    /// <summary>
    /// A null reply is ignored.
    /// </summary>
    public void UpdateQueryShopItem(stQueryShopItemOpt opt)
    {
        if (opt == null)
        {
            return;
        }

        // Builds a fresh listing that replaces any previous one for the shop type, so states set
        // by UpdateShopItemState on the old listing are discarded.
        CQueryShopItemUnitData obj = new CQueryShopItemUnitData();
        obj.ucShopType = opt.ucShopType;
        obj.nRefreshTime = opt.nRefreshTime;
        for (int i = 0; i < opt.shop_item_list.Count;i++)
        {
            CShopItemSubUnitData shopItem = new CShopItemSubUnitData();
            shopItem.nShopItemID = opt.shop_item_list[i].nShopItemID;
            // ucState 0 marks the entry buyable; any other value marks it not buyable.
            shopItem.isCanBuy = opt.shop_item_list[i].ucState == 0 ? true : false;

            obj.shop_item_list.Add(shopItem);
        }

        if (_shop_item_map.ContainsKey(opt.ucShopType))
        {
            _shop_item_map[opt.ucShopType] = obj;
        }
        else
        {
            _shop_item_map.Add(opt.ucShopType, obj);
        }
    }

    /// <summary>
    /// Only the first entry with the given shop item ID changes. Unknown shop types or IDs leave
    /// everything as it was.
    /// </summary>
    public void UpdateShopItemState(byte ucShopType, int nShopItemID, bool isCanBuy)
    {
        if (_shop_item_map.ContainsKey(ucShopType))
        {
            CQueryShopItemUnitData obj = _shop_item_map[ucShopType];
            for (int i = 0; i < obj.shop_item_list.Count; i++)
            {
                if (obj.shop_item_list[i].nShopItemID == nShopItemID)
                {
                    obj.shop_item_list[i].isCanBuy = isCanBuy;
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Returns null for a shop type with no stored listing.
    /// </summary>
    public CQueryShopItemUnitData GetShowData(byte nShowType)
    {
        if (_shop_item_map.ContainsKey(nShowType))
        {
            return _shop_item_map[nShowType];
        }

        return null;
    }

    /// <summary>
    /// 根据商店类型检查商品够不够钱
    /// </summary>
    /// <param name="saveItemConfig"></param>
    /// <param name="isShowTip"></param>
    /// <returns></returns>
    public bool CheckSpecialShopSuccess(CShopItemUnitConfig saveItemConfig, bool isShowTip = true)
    {
        // Each listed shop type checks one currency against the item's price field and stops at
        // the first shortfall, showing a tip when isShowTip is true. Most types compare
        // nActivePoint, while types 18 and 15 compare nConsumeAmount1. Example: type 1 with
        // nActivePoint 300 and nArenaScore 200 shows the arena tip and returns false. A null
        // config, or any unlisted shop type, returns true.
        if (saveItemConfig != null)
        {
            if (saveItemConfig.nShopType == 1 && saveItemConfig.nActivePoint > CData.playerInfo.nArenaScore)
            {
                if (isShowTip == true)
                {
                    CUIPanelContral.ShowTipByKey("arenaPointNotEnough");
                }

                return false;
            }
            else if (saveItemConfig.nShopType == 8 && saveItemConfig.nActivePoint > CData.duplicate.treasureActivePoint)
            {
                if (isShowTip == true)
                {
                    CUIPanelContral.ShowTipByKey("treasureActivePointNotEnough");
                }

                return false;
            }
            else if (saveItemConfig.nShopType == 7 && saveItemConfig.nActivePoint > CData.playerInfo.nCorpsDonate)
            {
                if (isShowTip == true)
                {
                    CUIPanelContral.ShowTipByKey("corpMoneyNotEnough");
                }

                return false;
            }
            else if (saveItemConfig.nShopType == 21 && saveItemConfig.nActivePoint > CData.playerInfo.nExpeditionScore)
            {
                if (isShowTip == true)
                {
                    CUIPanelContral.ShowTipByKey("expedition_money_not_enough");
                }

                return false;
            }
            else if (saveItemConfig.nShopType == 18 && saveItemConfig.nConsumeAmount1 > CData.item.GetAmountByTypeID(Constants.EItemID_EquipFragment))//玺印店
            {
                // Type 18 checks against the stack total of Constants.EItemID_EquipFragment, read
                // through CData.item.GetAmountByTypeID, rather than a player field.
                if (isShowTip == true)
                {
                    CUIPanelContral.ShowTipByKey("err_item_not_enough", CConfig.ItemType.GetItemQulityName(Constants.EItemID_EquipFragment));
                }

                return false;
            }
            else if (saveItemConfig.nShopType == 15 && saveItemConfig.nConsumeAmount1 > CData.playerInfo.nGeneralsFragmentAmount)
            {
                if (isShowTip == true)
                {
                    CUIPanelContral.ShowTipByKey("common_general_fragment_not_enough");
                }

                return false;
            }
            else if (saveItemConfig.nShopType == 10 && saveItemConfig.nActivePoint > CData.playerInfo.nOfficalMoney)
            {
                if (isShowTip == true)
                {
                    CUIPanelContral.ShowTipByKey("err_item_not_enough", CStringUtils.GetSpecialItemName(16));
                }

                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// CShopItemSubUnitConfig.nID,CShopItemSubUnitConfig.nItemTypeID,Buy Number
    /// </summary>
    public void BuyShopItem(byte shop_type, int item_id,int nItemTypeID = 0, int nBuyTimes = 1)
    {
        // By default the item type is 0 and one purchase is made; the per-item fields come from
        // the shop item config, as the summary notes.
        CMsgShopItem msg = new CMsgShopItem();
        msg.Create(LIMIT_SHOP_BUY_TYPE.LIMIT_SHOP_BUY_TYPE_ITEM_BUY, shop_type, item_id, nItemTypeID, nBuyTimes);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void BuyNewSvrRuchShopItem(int id)
    {
        CMsgShopItem msg = new CMsgShopItem();
        // Rush purchases send shop type 0 and count 0 and identify the entry by id alone.
        msg.Create(LIMIT_SHOP_BUY_TYPE.LIMIT_SHOP_BUY_TYPE_NEW_SVR_RUSH_ITEM_BUY, 0, id, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void RefreshShopItem(byte shop_type)
    {
        CMsgShopItem msg = new CMsgShopItem();
        // Refresh sends only the shop type, with the item fields zeroed.
        msg.Create(LIMIT_SHOP_BUY_TYPE.LIMIT_SHOP_BUY_TYPE_ITEM_REFRESH, shop_type, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void BatchSellItem(Dictionary<long, int> itemIDList)
    {
        // Each batch request sends a dictionary keyed by item ID with an int per item. The second
        // argument is 0 for selling and reducing, the target item for strengthening, and the role
        // for fast equip or unequip.
        CMsgItemBatchOpt msg = new CMsgItemBatchOpt();
        msg.Create(ITEM_BATCH_OPT_TYPE.ITEM_BATCH_OPT_TYPE_SELL, 0, itemIDList);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void BatchDisassemblyItem(Dictionary<long, int> listTreasureID)
    {
        CMsgItemBatchOpt msg = new CMsgItemBatchOpt();
        msg.Create(ITEM_BATCH_OPT_TYPE.ITEM_BATCH_OPT_TYPE_REDUCE, 0, listTreasureID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void StrengthEquipmentByEXP(long nItemID, Dictionary<long, int> disMaterials)
    {
        CMsgItemBatchOpt msg = new CMsgItemBatchOpt();
        msg.Create(ITEM_BATCH_OPT_TYPE.ITEM_BATCH_OPT_TYPE_STRENGTH, nItemID, disMaterials);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void SendRoleFastEquip(long nRoleID, Dictionary<long, int> disMaterials)
    {
        CMsgItemBatchOpt msg = new CMsgItemBatchOpt();
        msg.Create(ITEM_BATCH_OPT_TYPE.ITEM_BATCH_OPT_TYPE_FAST_EQUIP, nRoleID, disMaterials);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void SendRoleFastUnEquip(long nRoleID, Dictionary<long, int> disMaterials)
    {
        CMsgItemBatchOpt msg = new CMsgItemBatchOpt();
        msg.Create(ITEM_BATCH_OPT_TYPE.ITEM_BATCH_OPT_TYPE_FAST_UNEQUIP, nRoleID, disMaterials);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void SetRoleFastEquip(stItemBatchOpt st)
    {
        if (st != null)
        {
            // Each pair maps an item ID to the slot it now occupies, and every cached item gets
            // nActData as its holder. Unknown IDs are skipped.
            foreach (KeyValuePair<long,int> pair in st.itemIDList)
            {
                CItemUnitData itemUnitData = this.GetItemByID(pair.Key);
                if (itemUnitData != null)
                {
                    itemUnitData.nSaverID = st.nActData;
                    itemUnitData.nPosition = pair.Value;
                }
            }

            // The flag reset and the event happen only for a non-null reply.
            CGlobalData.isFastEquipAction = false;
            EventDispatcher.GameWorld.DispatchEvent("strRoleEquipFastEquipSuccess");
        }
    }

    public void SetRoleFastUnEquip(stItemBatchOpt st)
    {
        if (st != null)
        {
            // Every listed item that is in the cache goes back to no holder and position 0.
            foreach (KeyValuePair<long, int> pair in st.itemIDList)
            {
                CItemUnitData itemUnitData = this.GetItemByID(pair.Key);
                if (itemUnitData != null)
                {
                    itemUnitData.nSaverID = 0;
                    itemUnitData.nPosition = 0;
                }
            }
            
            CGlobalData.isFastEquipAction = false;
            EventDispatcher.GameWorld.DispatchEvent("strRoleEquipFastUnEquipSuccess");
        }
    }

    public bool HasTreasureBox()
    {
        int totalBox = 0;
        // The running total is checked after each chest type, so the method returns true as soon
        // as any listed chest has been counted.
        for (int i = 0; i < CommonDefine.speaicalChestIDArray.Length; i++)
        {
            totalBox += CData.item.GetAmountByTypeID((long)CommonDefine.speaicalChestIDArray[i]);
            if (totalBox > 0)
            {
                return true;
            }
        }
        return false;
    }

    public int GetWeaponEXPItemTotalEXP()
    {
        int total = 0;
        // Index i pairs the i-th item type in CommonDefine.weaponEXPItemIDArray with the config
        // EXP value for the same index, so the two orders must match. Example: 3 items worth 50
        // and 2 worth 200 give 550.
        for (int i = 0; i < CommonDefine.weaponEXPItemIDArray.Length; i++)
        {
            int totalItem = GetAmountByTypeID(CommonDefine.weaponEXPItemIDArray[i]);
            int addEXP = CConfig.Config.GetRoleWeaponEXPItemAddEXP(i);
            total += totalItem * addEXP;
        }
        return total;
    }

    public int GetEXPByItemType(int nItemTypeID)
    {
        return CConfig.ItemType.GetItemAddEXP(nItemTypeID);
    }

    public List<CItemUnitData> GetRoleEquipments(long nRoleID)
    {
        List<CItemUnitData> listUnit = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in this.mapItem)
        {
            // nRoleID 0 returns the equipment that no role holds.
            if (pair.Value.nSaverID == nRoleID && pair.Value.IsEquipment() == true)
            {
                listUnit.Add(pair.Value);
            }
        }
        return listUnit;
    }

    public List<CItemUnitData> GetRoleTreasureList(long nRoleID)
    {
        List<CItemUnitData> listUnit = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in this.mapTreasures)
        {
            // Same holder test on mapTreasures only, so 0 yields the free treasures.
            if (pair.Value.nSaverID == nRoleID)
            {
                listUnit.Add(pair.Value);
            }
        }
        return listUnit;
    }

    public List<int> GetRoleEquipTypeList(long nRoleID)
    {
        // One type ID per worn equipment record; repeats stay in the list.
        List<CItemUnitData> listUnit = this.GetRoleEquipments(nRoleID);
        List<int> itemTypeIDList = new List<int>();

        for (int i = 0; i < listUnit.Count; i++)
        {
            itemTypeIDList.Add(listUnit[i].nItemTypeID);
        }

        return itemTypeIDList;
    }

    
    public void QueryItemWashInfo(long nItemID)
    {
        CMsgItemWashOpt msg = new CMsgItemWashOpt();
        // Query and forging share the wash message class with codes 1 and 2 and carry only the
        // item ID.
        msg.Create(1, nItemID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void SendItemForgingByOnce(long nItemID)
    {
        CMsgItemWashOpt msg = new CMsgItemWashOpt();
        msg.Create(2, nItemID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void SendItemWashOnceByMateral(long nItemID)
    {
        // The four wash requests differ only in the third and fourth arguments: a count of 1 or 5,
        // and 0 or 1.
        CMsgItemReal msg = new CMsgItemReal();
        msg.Create(0, nItemID, 1, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void SendItemWashFiveByMateral(long nItemID)
    {
        CMsgItemReal msg = new CMsgItemReal();
        msg.Create(0, nItemID, 5, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void SendItemWashOnceByEMoney(long nItemID)
    {
        CMsgItemReal msg = new CMsgItemReal();
        msg.Create(0, nItemID, 1, 1, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void SendItemWashFiveByEMoney(long nItemID)
    {
        CMsgItemReal msg = new CMsgItemReal();
        msg.Create(0, nItemID, 5, 1, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void OKlItemWashInfo(long nItemID, int nAttPos)
    {
        CMsgItemReal msg = new CMsgItemReal();
        // Confirm and cancel share leading code 1; cancel sends 0 where confirm sends nAttPos.
        msg.Create(1, nItemID, nAttPos, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void CancelItemWashInfo(long nItemID)
    {
        CMsgItemReal msg = new CMsgItemReal();
        msg.Create(1, nItemID, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void SendTreasureInheritOnlyTime(long nItemID,long nItemID2)
    {
        CMsgItemReal msg = new CMsgItemReal();
        // The two inherit requests differ only in the third argument, 0 or 1, and carry the second
        // item's ID in the last field.
        msg.Create(2, nItemID, 0, 0, nItemID2);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void SendTreasureInheritFull(long nItemID, long nItemID2)
    {
        CMsgItemReal msg = new CMsgItemReal();
        msg.Create(2, nItemID, 1, 0, nItemID2);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void SetItemWashInfo(stItemWashOpt st)
    {
        // Overwrites the five wash values and the five random ones on the cached record; null
        // replies and unknown items are ignored. A later AppendItemData for the same item builds a
        // new object, which does not carry the random values over.
        if (st != null)
        {
            CItemUnitData itemUnitData = this.GetItemByID(st.nItemID);
            if (itemUnitData != null)
            {
                itemUnitData.nWashLife = st.nLife;
                itemUnitData.nWashPhysicalAttack = st.nPhysicalAttack;
                itemUnitData.nWashPhysicalDefense = st.nPhysicalDefense;
                itemUnitData.nWashMagicAttack = st.nMagicAttack;
                itemUnitData.nWashMagicDefense = st.nMagicDefense;

                itemUnitData.nWashLiftRandom = st.nLifeRandom;
                itemUnitData.nWashPhysicalAttackRandom = st.nPhysicalAttackRandom;
                itemUnitData.nWashPhysicalDefenseRandom = st.nPhysicalDefenseRandom;
                itemUnitData.nWashMagicAttackRandom = st.nMagicAttackRandom;
                itemUnitData.nWashMagicDefenseRandom = st.nMagicDefenseRandom;
            }
        }
    }



    /// <summary>
    /// 普通武器升级道具
    /// </summary>
    public List<CItemUnitData> GetMethodStrengthEXPItems()
    {
        // Collects page type 15 records sorted by SortByQuality, lowest quality first; the two
        // methods below do the same for page types 16 and 23.
        List<CItemUnitData> lists = new List<CItemUnitData>();
        foreach(KeyValuePair<long,CItemUnitData> pair in mapItem)
        {
            if (pair.Value != null && pair.Value.PageType == 15)
            {
                lists.Add(pair.Value);
            }
        }

        lists.Sort(SortByQuality);

        return lists;
    }

    /// <summary>
    /// 神兵升级道具
    /// </summary>
    public List<CItemUnitData> GetCheatsStrengthEXPItems()
    {
        List<CItemUnitData> lists = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            if (pair.Value != null && pair.Value.PageType == 16)
            {
                lists.Add(pair.Value);
            }
        }

        lists.Sort(SortByQuality);

        return lists;
    }

    /// <summary>
    /// 天将神兵升级道具
    /// </summary>
    public List<CItemUnitData> GetArtifactStrengthEXPItems()
    {
        List<CItemUnitData> lists = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            if (pair.Value != null && pair.Value.PageType == 23)
            {
                lists.Add(pair.Value);
            }
        }

        lists.Sort(SortByQuality);

        return lists;
    }

    /// <summary>
    /// Ascending comparer: lower quality first, the opposite direction from SortItemSpecial and
    /// SortBag.
    /// </summary>
    public int SortByQuality(CItemUnitData t1,CItemUnitData t2)
    {
        if (t1.nQuality < t2.nQuality)
        {
            return -1;
        }
        else if (t1.nQuality > t2.nQuality)
        {
            return 1;
        }
        return 0;
    }

    public bool IsCanUpgradeLevel()
    {
        // True as soon as any page type 14 record with a positive amount is found.
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            if (pair.Value.nAmount > 0 && pair.Value.PageType == 14)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 宝物升阶
    /// </summary>
    /// <param name="nItemID"></param>
    /// <param name="nExMateralID">被吞噬的宝物ID</param>
    public void UpgradeTreasureStar(long nItemID, long nExMateralID = 0)
    {
        CMsgItemOpt msg = new CMsgItemOpt();
        // The role field is 0, and the consumed treasure's ID goes in the last field, 0 when none
        // is given.
        msg.Create(13, 0, nItemID, nExMateralID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 激活宝物
    /// </summary>
    /// <param name="nItemTypeID"></param>
    public void ActiveTreasure(int nItemTypeID)
    {
        CMsgItemOpt msg = new CMsgItemOpt();
        // Activation carries only the type ID in the last field; the item ID is 0.
        msg.Create(14, 0, 0, nItemTypeID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void BreakThroughItem(long nItemID)
    {
        CMsgItemOpt msg = new CMsgItemOpt();
        // Code 17; UpdateTreasureBreachTimes stores the resulting count when the reply arrives.
        msg.Create(17, 0, nItemID, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }


    public void ActiveTreasureSuccess(stItemOpt opt)
    {
        // Builds a one-entry award list from opt.nItemData to show in the award panel, then
        // announces the item ID.
        List<AwardInfo> list = new List<AwardInfo>();
        list.Add(new AwardInfo((int)opt.nItemData, 1, 0));
        CUIPanelContral.ShowAwardPanelByCustom(list, string.Empty);
        EventDispatcher.GameWorld.DispatchEvent("strActiveTreasureSuccess", opt.nItemID);
    }

    public void UpgradeTreasureLevelSuccess(stItemOpt opt)
    {
        // Forwards only the item ID; no cached value changes here.
        EventDispatcher.GameWorld.DispatchEvent("strUpgradeTreasureStarSuccess", opt.nItemID);
    }

    public void UpdateTreasureBreachTimes(stItemOpt opt)
    {
        // Stores the count from the reply instead of adding one, so a repeated reply leaves the
        // same value.
        CItemUnitData item = GetItemByID(opt.nItemID);
        if (item != null)
        {
            item.nBreakThroughLev = (int)opt.nItemData;  
        }  
        EventDispatcher.GameWorld.DispatchEvent("strItemBreachSuccess", opt.nItemID);
    }


    public List<AwardInfo> GetTreasureComposeFailItems(stItemComposeFailOpt opt)
    {
        List<AwardInfo> lists = new List<AwardInfo>();
        // Copies each failed compose entry's type ID and amount into an AwardInfo, keeping the
        // order.
        for (int i = 0; i < opt.listComposeFail.Count;i++)
        {
            AwardInfo obj = new AwardInfo();
            obj.awardTypeID = opt.listComposeFail[i].nItemTypeID;
            obj.awardValue = opt.listComposeFail[i].nAmount;

            lists.Add(obj);
        }

        return lists;
    }


    /// <summary>
    /// 宝物融合
    /// </summary>
    public void SendTreasureComposite(int nQuality, List<long> lstMaterals)
    {
        // Quality and the material ID list go straight into the message.
        CMsgTreasureCompose msg = new CMsgTreasureCompose();
        msg.Create(nQuality, lstMaterals);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public List<CItemUnitData> GetBagItemList()
    {
        List<CItemUnitData> listUnit = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            CItemUnitData unit = pair.Value;
            if (unit == null)
            {
                continue;
            }

            // Items whose type is missing from config are not shown in the bag.
            CItemTypeUnitConfig unitConfig = CConfig.ItemType.GetItemTypeByID(unit.nItemTypeID);
            if (unitConfig == null)
            {
                continue;
            }

            // CGlobalData.nBagPageType 0 shows every tab; otherwise the config's nInventoryList
            // must equal it. Items also need nInventoryShow 1.
            if (CGlobalData.nBagPageType != 0)
            {
                if (unitConfig.nInventoryList != CGlobalData.nBagPageType)
                {
                    continue;
                }
            }

            if (unitConfig.nInventoryShow == 1)
            {
                listUnit.Add(unit);
            }
        }

        listUnit.Sort(SortBag);

        return listUnit;
    }

   

    /// <summary>
    /// Items whose type config has nAction 99 come first, then higher quality, lower page type,
    /// higher item ID and higher amount. If either config is missing, the pair compares equal.
    /// </summary>
    int SortBag(CItemUnitData itemData1, CItemUnitData itemData2)
    {
        CItemTypeUnitConfig itemType1 = CConfig.ItemType.GetItemTypeByID(itemData1.nItemTypeID);
        CItemTypeUnitConfig itemType2 = CConfig.ItemType.GetItemTypeByID(itemData2.nItemTypeID);

        if (itemType1 != null && itemType2 != null)
        {
            if (itemType1.nAction == 99 && itemType2.nAction != 99)
            {
                return -1;
            }
            else if (itemType1.nAction != 99 && itemType2.nAction == 99)
            {
                return 1;
            }

            if (itemData1.nQuality > itemData2.nQuality)
            {
                return -1;
            }
            else if (itemData1.nQuality < itemData2.nQuality)
            {
                return 1;
            }

            if (itemType1.nPageType < itemType2.nPageType)
            {
                return -1;
            }
            else if (itemType1.nPageType > itemType2.nPageType)
            {
                return 1;
            }

            // Item IDs are the keys of mapItem, so for a list built from it this step separates
            // any two items still tied.
            if (itemData1.nItemID > itemData2.nItemID)
            {
                return -1;
            }
            else if (itemData1.nItemID < itemData2.nItemID)
            {
                return 1;
            }

            if (itemData1.nAmount > itemData2.nAmount)
            {
                return -1;
            }
            else if (itemData1.nAmount < itemData2.nAmount)
            {
                return 1;
            }
        }

        return 0;
    }

    /// <summary>
    /// 达到指定品质的装备数量
    /// </summary>
    public int GetEquipAmountByQuality(int nQuality)
    {
        // Counts equipment with quality at or above nQuality, including items in any slot or in
        // the bag.
        int nAmount = 0;
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            if (pair.Value.IsEquipment() == true && pair.Value.nQuality >= nQuality)
            {
                nAmount++;
            }
        }

        return nAmount;
    }

    /// <summary>
    /// 达到指定强化等级装备的数量
    /// </summary>
    public int GetEquipAmountByStrengthLevel(int nStrengthLevel)
    {
        int nAmount = 0;
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            // Counts equipment at or above the strength level, leaving out records sitting in the
            // POS_ARTIFACT slot.
            if (pair.Value.IsEquipment() == true && pair.Value.nStrengthLev >= nStrengthLevel && pair.Value.nPosition != POS_ARTIFACT)
            {
                nAmount++;
            }
        }

        return nAmount;
    }
    /// <summary>
    /// 达到指定星级装备的数量
    /// </summary>
    public int GetEquipAmountByStar(int nStar)
    {
        int nAmount = 0;
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            // Same count by star, also skipping the artifact slot.
            if (pair.Value.IsEquipment() == true && pair.Value.nStar >= nStar && pair.Value.nPosition != POS_ARTIFACT)
            {
                nAmount++;
            }
        }
        return nAmount;
    }

    /// <summary>
    /// 最高的装备强化等级
    /// </summary>
    public int GetEquipmentMaxStrengthLevel()
    {
        // Starts at 0, so a player with no matching equipment gets 0.
        int maxStrengthLevel = 0;
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            if (pair.Value.IsEquipment() == true && pair.Value.nStrengthLev > maxStrengthLevel && pair.Value.nPosition != POS_ARTIFACT)
            {
                maxStrengthLevel = pair.Value.nStrengthLev;
            }
        }
        return maxStrengthLevel;
    }

    public int GetEquipmentMaxStar()
    {
        int maxStar = 0;
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            // Highest star among equipment outside the artifact slot, or 0 if none.
            if (pair.Value.IsEquipment() == true && pair.Value.nStar > maxStar && pair.Value.nPosition != POS_ARTIFACT)
            {
                maxStar = pair.Value.nStar;
            }
        }
        return maxStar;
    }

    /// <summary>
    /// 达到指定强化等级宝物的数量
    /// </summary>
    public int GetTreasureAmountByLevel(int nLevel)
    {
        int nAmount = 0;
        foreach (KeyValuePair<long, CItemUnitData> pair in mapTreasures)
        {
            // Counts from mapTreasures only, with no holder filter.
            if (pair.Value.nStrengthLev >= nLevel)
            {
                nAmount++;
            }
        }

        return nAmount;
    }

    /// <summary>
    /// 达到指定品质宝物的数量
    /// </summary>
    public int GetTreasureAmountByQuailty(int nQuality)
    {
        int nAmount = 0;
        foreach (KeyValuePair<long, CItemUnitData> pair in mapTreasures)
        {
            // Quality threshold is inclusive: nQuality 3 counts qualities 3 and up.
            if (pair.Value.nQuality >= nQuality)
            {
                nAmount++;
            }
        }

        return nAmount;
    }

    /// <summary>
    /// 找到游戏中所有指定位置的装备
    /// </summary>
    public List<CItemUnitData> GetEqumentBySpecificType(int nItemTypePosition, bool isShowFull = true)
    {
        // Unlike GetEqumentByPos, this gates on IsEquipment instead of page type 1. With
        // isShowFull false it drops items with any holder (nSaverID above 0) rather than testing
        // the position.
        List<CItemUnitData> lists = new List<CItemUnitData>();
        foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
        {
            CItemUnitData itemData = pair.Value;
            if (itemData != null && itemData.IsEquipment() == true)
            {
                if (isShowFull == false && itemData.nSaverID > 0)
                {
                    continue;
                }

                CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(itemData.nItemTypeID);
                if (itemType != null)
                {
                    if (itemType.nSpecificType == nItemTypePosition)
                    {
                        lists.Add(itemData);
                    }
                    else if (nItemTypePosition == POS_WEAPON_LEFT || nItemTypePosition == POS_WEAPON_RIGHT)
                    {
                        if (itemType.nSpecificType == POS_WEAPON_LEFT || itemType.nSpecificType == POS_WEAPON_RIGHT)
                        {
                            lists.Add(itemData);
                        }
                    }
                }
            }
        }
        return lists;
    }

    /// <summary>
    /// 找到空闲的指定位置的装备,被指定ID的人穿戴也算空闲
    /// </summary>
    public List<CItemUnitData> GetFreeEqumentList(int nItemTypePosition,long nAboutRoleID = 0)
    {
        // With no role, only bag items are returned. With a role, every item for the slot is
        // fetched and those that are free or held by that role are kept, so the role's own worn
        // piece stays selectable.
        if (nAboutRoleID == 0)
        {
            return GetEqumentByPos(nItemTypePosition, false);
        }

        List<CItemUnitData> lists = GetEqumentByPos(nItemTypePosition);
        List<CItemUnitData> lists2 = new List<CItemUnitData>();
        for (int i = 0; i < lists.Count;i++)
        {
            if (lists[i].nSaverID == 0 || lists[i].nSaverID == nAboutRoleID)
            {
                lists2.Add(lists[i]);
            }
        }
        return lists2;
    }

    /// <summary>
    /// 这个装备有没有更好的替代装备存在
    /// </summary>
    public bool IsCanChangeEquitment(int nItemTypePosition, long nItemID = 0) 
    {
        // With no current item (ID 0 or unknown), any free equipment of the kind is enough.
        // Otherwise the current item joins the free candidates and all are sorted by score for its
        // holder. The result is false if the best has lower quality than the current item or has
        // the same item type, which also covers the current item itself coming out on top.
        CItemUnitData nowItem = GetItemByID(nItemID);
        List<CItemUnitData> lists = GetEqumentBySpecificType(nItemTypePosition, false);
        if (nowItem == null && lists.Count > 0)
        {
            return true;
        }
        else if (nowItem != null)
        {
            // nowSortRoleID must hold the wearer only for the duration of the sort, because
            // SortItemData reads it on each comparison.
            nowSortRoleID = nowItem.nSaverID;
            lists.Add(nowItem);
            lists.Sort(SortItemData);
            nowSortRoleID = 0;

            if (lists.Count > 0)
            {
                if (lists[0].nQuality < nowItem.nQuality || lists[0].nItemTypeID == nowItem.nItemTypeID)
                {
                    return false;
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 这个位置是否有比现在更厉害的装备
    /// </summary>
    public bool IsCanSweepBatterEquip(int nItemTypePosition, long nItemID = 0)
    {
        // The recommended type comes from the reachable drop types for the slot; 0 means nothing
        // better was found.
        int nItemTypeID = GetFirstRecommendEquipByPos(nItemTypePosition, nItemID);
        if (nItemTypeID > 0)
        {
            bool isBetter = true;
            if (nItemID > 0)
            {
                CItemUnitData nowItem = GetItemByID(nItemID);
                //先判断是不是该武将已经穿上的
                if (nowItem != null && nowItem.nSaverID > 0)
                {
                    // For a worn item, the recommended type must score strictly higher for the
                    // wearer's role type than the worn type does. Unworn or unknown items skip
                    // this test and keep isBetter true.
                    CRoleUnitData roleData = CData.role.GetRoleByID(nowItem.nSaverID);
                    if (roleData != null)
                    {
                        int nscore1 = GetItemScoreByRoleType(nItemTypeID, roleData.nTypeID);
                        int nscore2 = GetItemScoreByRoleType(nowItem.nItemTypeID, roleData.nTypeID);

                        //判断装备评分和新装备的评分
                        isBetter = nscore1 > nscore2;
                    }
                }
            }

            // The recommendation also needs GetItemChannelFlag from CChannelData to be true for
            // that type.
            if (isBetter && Singleton<CChannelData>.singleton.GetItemChannelFlag(nItemTypeID))
            {
                return true;
            }
        }
        return false;
    }

    public int GetItemScoreByRoleType(int nItemTypeID, int nRoleTypeID)
    {
        // Picks one of six config scores from the role's nProfressType and nAttackType. Profession
        // 1 selects the tank pair, 2 or 3 the DPS pair, and 4 the healer pair; attack type 1 takes
        // the plain field and 2 the Magic one. Example: profession 3 with attack type 2 returns
        // nMagicDpsScore. Any other combination, or a missing config, returns 0.
        CItemTypeUnitConfig itemConfig = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
        CRoleTypeUnitConfig roleTypeConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);

        if (itemConfig != null && roleTypeConfig != null)
        {
            //符合武将类型跟装备类型，取出配置的分数
            if (roleTypeConfig.nProfressType == 1)
            {
                //肉盾
                if (roleTypeConfig.nAttackType == 1)
                {   
                    return itemConfig.nTankScore;
                }
                else if (roleTypeConfig.nAttackType == 2)
                {   
                    return itemConfig.nMagicTankScore;
                }
            }
            else if (roleTypeConfig.nProfressType == 2 || roleTypeConfig.nProfressType == 3)
            {
                //输出
                if (roleTypeConfig.nAttackType == 1)
                {   
                    return itemConfig.nDpsScore;
                }
                else if (roleTypeConfig.nAttackType == 2)
                {   
                    return itemConfig.nMagicDpsScore;
                }
            }
            else if (roleTypeConfig.nProfressType == 4)
            {
                //奶妈
                if (roleTypeConfig.nAttackType == 1)
                {   
                    return itemConfig.nHealerScore;
                }
                else if (roleTypeConfig.nAttackType == 2)
                {   
                    return itemConfig.nMagicHealerScore;
                }
            }

        }

        return 0;
    }

    /// <summary>
    /// 宝物是否能替换掉
    /// </summary>
    public bool IsCanChangeTreasure(long nItemID)
    {
        // Only worn treasures are considered. Candidates come from page 18, limited to the group
        // configured for the wearer's role type and slot. They must be free and must not share a
        // type with what the role wears in its other treasure slots. Any candidate of strictly
        // higher quality makes the result true.
        CItemUnitData nowItem = GetItemByID(nItemID);
        if (nowItem != null && nowItem.nSaverID > 0)
        {
            List<int> list = CData.item.GetRoleTreasureTypeList(nowItem.nSaverID, nowItem.nPosition);//排除自己的宝物位置
            int page = 18;

            int group = 0;
            CRoleUnitData roleData = CData.role.GetRoleByID(nowItem.nSaverID);
            if (roleData != null)
            {
                // An unknown role leaves group 0, so no bit is set in GetTreasuresByGroup and no
                // candidates are found.
                group = CConfig.RoleOriginal.GetTreasureGroupTypeByPos(roleData.nTypeID, nowItem.nPosition);
            }
            List<CItemUnitData> lists = CData.item.GetTreasuresByGroup(page, group, list, true);
            for (int j = 0; j < lists.Count; j++)
            {
                if (lists[j].nQuality > nowItem.nQuality)
                {
                    return true;
                }
            }
        }
        return false;
    }


    public int SortItemData(CItemUnitData tData1, CItemUnitData tData2)
    {
        // Scores both items for the role in nowSortRoleID, or for CGlobalData.nowSelectRoleID when
        // that field is 0. Higher score comes first, then higher strength level, then higher star.
        // An unknown role gives both items 0, so only strength and star decide.
        long roldID = (nowSortRoleID == 0 ? CGlobalData.nowSelectRoleID : nowSortRoleID);
        int nScore1 = 0;
        int nScore2 = 0;

        CRoleUnitData roleData = CData.role.GetRoleByID(roldID);
        if (roleData != null)
        {
            nScore1 = GetItemScoreByRoleType(tData1.nItemTypeID, roleData.nTypeID);
            nScore2 = GetItemScoreByRoleType(tData2.nItemTypeID, roleData.nTypeID);
        }

        // Each comparison writes the score into nVisualScore on the compared records, so sorting
        // changes these fields on cached items.
        tData1.nVisualScore = nScore1;
        tData2.nVisualScore = nScore2;

        if (nScore1 > nScore2)
        {
            return -1;
        }
        else if (nScore1 < nScore2)
        {
            return 1;
        }
        else
        {
            //装备的分数是一样的时候，用自身的强化等级跟星级排序
            if (tData1.nStrengthLev > tData2.nStrengthLev)
            {
                return -1;
            }
            else if (tData1.nStrengthLev < tData2.nStrengthLev)
            {
                return 1;
            }
            else
            {
                if (tData1.nStar > tData2.nStar)
                {
                    return -1;
                }
                else if (tData1.nStar < tData2.nStar)
                {
                    return 1;
                }
            }
        }

        return 0;
    }

    public int GetFirstRecommendEquipByPos(int nItemTypePosition, long nItemID = 0)
    {
        // Builds throwaway records for each reachable item type for the slot, with only the type
        // ID and quality taken from config.
        List<int> lists = GetEqumentInDuplicateStepByPos(nItemTypePosition);
        List<CItemUnitData> unitList = new List<CItemUnitData>();
        for (int i = 0; i < lists.Count; i++)
        {
            CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(lists[i]);
            if (itemType != null)
            {
                CItemUnitData unit = new CItemUnitData();
                unit.nItemTypeID = itemType.nID;
                unit.nQuality = itemType.nQuery;
                unitList.Add(unit);
            }
        }

        if (unitList.Count > 0)
        {
            if (nItemID == 0)
            {
                // Without an owned item, nowSortRoleID 0 makes SortItemData score for
                // CGlobalData.nowSelectRoleID, and the top candidate's type is returned.
                nowSortRoleID = 0;
                unitList.Sort(SortItemData);

                return unitList[0].nItemTypeID;
            }
            else
            {
                CItemUnitData nowItem = GetItemByID(nItemID);
                if (nowItem != null)
                {
                    // The owned item is sorted among the candidates using its holder's role, and
                    // the field is reset to 0 afterwards.
                    nowSortRoleID = nowItem.nSaverID;
                    unitList.Add(nowItem);
                    unitList.Sort(SortItemData);
                    nowSortRoleID = 0;

                    // Candidates never get nItemID set here, so nItemID 0 on the winner marks a
                    // candidate rather than the owned record. A winner of the same type as the
                    // owned item also gives 0.
                    if (unitList[0].nItemID == 0 && unitList[0].nItemTypeID != nowItem.nItemTypeID)
                    {
                        return unitList[0].nItemTypeID;
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Same score order as SortItemData, but on bare type IDs for CGlobalData.nowSelectRoleID. Ties
    /// fall back to the config nQuery, higher first.
    /// </summary>
    int SortItemTypeID(int nItemTypeID1, int nItemTypeID2)
    {
        int nscore1 = 0;
        int nscore2 = 0;

        CItemTypeUnitConfig itemType1 = CConfig.ItemType.GetItemTypeByID(nItemTypeID1);
        CItemTypeUnitConfig itemType2 = CConfig.ItemType.GetItemTypeByID(nItemTypeID2);

        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (roleData != null)
        {
            nscore1 = GetItemScoreByRoleType(nItemTypeID1, roleData.nTypeID);
            nscore2 = GetItemScoreByRoleType(nItemTypeID2, roleData.nTypeID);
        }

        if (nscore1 > nscore2)
        {
            return -1;
        }
        else if (nscore1 < nscore2)
        {
            return 1;
        }
        else if (itemType1.nQuery > itemType2.nQuery)
        {
            return -1;
        }
        else if (itemType1.nQuery < itemType2.nQuery)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// 得到按品质筛选出来装备列表
    /// </summary>
    /// <returns></returns>
    public List<CItemUnitData> GetEquipListByBigQuality(List<int> bigTypeList)
   {
       // The config returns a dictionary used as a set of quality values, and an equipment record
       // is kept when its quality is one of its keys.
       Dictionary<int , bool> qualityList = CConfig.Config.GetItemQualityListBySelect(bigTypeList);
       List<CItemUnitData> itemList = new List<CItemUnitData>();

       foreach(KeyValuePair<long , CItemUnitData> pair in mapItem)
       {
           if(pair.Value.IsEquipment() == true && qualityList.ContainsKey(pair.Value.nQuality))
           {
               itemList.Add(pair.Value);
           }
       }

       return itemList;
   }

   /// <summary>
   /// 达到强化等级兵书数量
   /// </summary>
   /// <param name="nLevel"></param>
   /// <returns></returns>
   public int GetArtifactAmountByStrengthLevel(int nLevel)
   {
       int nAmount = 0;
       foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
       {
           // Counts by slot position, so only pieces worn in POS_ARTIFACT count, and the level
           // threshold is inclusive.
           if (pair.Value.nPosition == POS_ARTIFACT && pair.Value.nStrengthLev >= nLevel)
           {
               nAmount++;
           }
       }
       return nAmount;
   }

   /// <summary>
   /// 兵书总星级
   /// </summary>
   /// <returns></returns>
   public int GetStarTotalGeneralsWeapon()
   {
       int nTotal = 0;
       foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
       {
           // Sums stars of records in the POS_ARTIFACT slot only.
           if (pair.Value.nPosition == POS_ARTIFACT)
           {
               nTotal += pair.Value.nStar;
           }
       }
       return nTotal;
   }

   /// <summary>
   /// 除战法以后的装备总星级
   /// </summary>
   /// <returns></returns>
   public int GetStarTotalEquip()
   {
       int nTotal = 0;
       foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
       {
           // Sums stars over every record that is neither in the artifact slot nor a treasure,
           // without an IsEquipment test.
           if (pair.Value.nPosition != POS_ARTIFACT && pair.Value.IsTreasure() == false)
           {
               nTotal += pair.Value.nStar;
           }
       }
       return nTotal;
   }

   /// <summary>
   /// 达到宝物星级的数量
   /// </summary>
   /// <param name="nStar"></param>
   /// <returns></returns>
   public int GetTreasureAmountByStar(int nStar)
   {
       int nAmount = 0;
       foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
       {
           // Scans mapItem and tests IsTreasure rather than reading mapTreasures.
           if (pair.Value.IsTreasure() == true&& pair.Value.nStar >= nStar)
           {
               nAmount++;
           }
       }
       return nAmount;
   }

   /// <summary>
   /// 总共强化等级大于等于参数的装备数
   /// </summary>
   /// <param name="nLevel">参数</param>
   /// <returns></returns>
   public int GetEquiptStrengthCount(int nLevel)
   {
       int nCount = 0;
       // Counts inside CData.item's GetAllEquipment result, so that method's page type and
       // specific type filter applies; the threshold is inclusive.
       List<CItemUnitData> itemList = CData.item.GetAllEquipment();
       for (int i = 0; i < itemList.Count; i++)
       {
           if (itemList[i].nStrengthLev >= nLevel)
           {
               nCount++;
           }
       }
       return nCount;
   }

   /// <summary>
   /// 总共品质大于等于参数的装备数
   /// </summary>
   /// <param name="nLevel">参数</param>
   /// <returns></returns>
   public int GetEquiptQualityCount(int nLevel)
   {
       int nCount = 0;
       List<CItemUnitData> itemList = CData.item.GetAllEquipment();
       for (int i = 0; i < itemList.Count; i++)
       {
           if (itemList[i].nQuality >= nLevel)
           {
               nCount++;
           }
       }
       return nCount;
   }
   
   /// <summary>
   /// 总共星级等级大于等于参数的装备数
   /// </summary>
   /// <param name="nStar">参数</param>
   /// <returns></returns>
   public int GetEquiptStarCount(int nStar)
   {
       int nCount = 0;
       List<CItemUnitData> itemList = CData.item.GetAllEquipment();
       for (int i = 0; i < itemList.Count; i++)
       {
           if (itemList[i].nStar >= nStar)
           {
               nCount++;
           }
       }
       return nCount;
   }

   /// <summary>
   /// 总共强化等级大于等于参数的宝物数
   /// </summary>
   /// <param name="nLevel">参数</param>
   /// <returns></returns>
   public int GetStrengthTreasure(int nLevel)
   {
       int nCount = 0;
       // Uses GetAllTreasures with no type or holder filter, so worn and free treasures both
       // count.
       List<CItemUnitData> itemList = CData.item.GetAllTreasures();
       for (int i = 0; i < itemList.Count; i++)
       {
           if (itemList[i].nStrengthLev >= nLevel)
           {
               nCount++;
           }
       }
       return nCount;
   }

   /// <summary>
   /// 总共品质大于等于参数的宝物数
   /// </summary>
   /// <param name="nQuality">参数</param>
   /// <returns></returns>
   public int GetQualityTreasure(int nQuality)
   {
       int nCount = 0;
       List<CItemUnitData> itemList = CData.item.GetAllTreasures();
       for (int i = 0; i < itemList.Count; i++)
       {
           if (itemList[i].nQuality >= nQuality)
           {
               nCount++;
           }
       }
       return nCount;
   }

   /// <summary>
   /// 总共星级大于等于参数的宝物数
   /// </summary>
   /// <param name="nStar">参数</param>
   /// <returns></returns>
   public int GetStarTreasure(int nStar)
   {
       int nCount = 0;
       List<CItemUnitData> itemList = CData.item.GetAllTreasures();
       for (int i = 0; i < itemList.Count; i++)
       {
           if (itemList[i].nStar >= nStar)
           {
               nCount++;
           }
       }
       return nCount;
   }

   public List<CItemUnitData> GetAllMinPickItems()
   {
       List<CItemUnitData> lists = new List<CItemUnitData>();
       foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
       {
           if (pair.Value != null)
           {
               // Keeps records of the three ITEM_MIN_PICK type IDs from CItemTypeConfig.
               if (pair.Value.nItemTypeID == CItemTypeConfig.ITEM_MIN_PICK_GOLD ||
                   pair.Value.nItemTypeID == CItemTypeConfig.ITEM_MIN_PICK_SILVER ||
                   pair.Value.nItemTypeID == CItemTypeConfig.ITEM_MIN_PICK_COPPER)
               {
                   lists.Add(pair.Value);
               }
           }
       }

       return lists;
   }

    /// <summary>
    /// 桂阵确认后，需要变更神兵的方法
    /// </summary>
    public void UpdateGodWeaponInfoAfterGuiZhen()
    {
        // Takes the role in CGlobalData.nGuiZhenSelectRoleData, finds what it wears in
        // POS_ARTIFACT, and resets that record to strength level 0, quality 1 and strength exp 0.
        // No event is dispatched from here.
        CRoleUnitData roleData = CGlobalData.nGuiZhenSelectRoleData;
        if (roleData != null)
        {
            CItemUnitData itemData = CData.item.GetRoleEqumentByPos(roleData.nID, CItemData.POS_ARTIFACT);
            if (itemData != null)
            {
                foreach (KeyValuePair<long, CItemUnitData> pair in mapItem)
                {
                    // mapItem is keyed by item ID, so this match is the same record
                    // GetRoleEqumentByPos returned, and the loop stops there.
                    if (pair.Value.nItemID == itemData.nItemID && pair.Value.nItemTypeID == itemData.nItemTypeID)
                    {
                        mapItem[pair.Key].nStrengthLev = 0;
                        mapItem[pair.Key].nQuality = 1;
                        mapItem[pair.Key].nStrengthExp = 0;
                        break;
                    }
                }
            }
        }
    }
} // end class CItemData
