/*
 * Builds a client-side preview of the items returned by a GuiZhen of the selected role or of that
 * role's weapon, and sends the matching GuiZhen request to the server. The public preview methods
 * clear a result map and then run private calculators. Those calculators read
 * CGlobalData.nGuiZhenSelectRoleData, config tables and player data, and pass every result through
 * AddDataToLstItem, which merges amounts by item type. CGlobalData.isGuiZhenRole decides which map
 * receives results at add time, so that flag and the selected role must be set before a preview is
 * requested. Every return ratio is a config value multiplied in and truncated to int.
 */
using System.Collections.Generic;
using UnityEngine;
using Network;

// 鬼砖数据处理
public class CGuiZhenData : Singleton<CGuiZhenData>
{
    // 武将物品龟砖统一数据模型
    private Dictionary<int, CItemUnitData> lstRoleGuizhenItem = new Dictionary<int, CItemUnitData>();
    // 装备物品龟砖统一数据模型
    private Dictionary<int, CItemUnitData> lstGodWeaponGuizhenItem = new Dictionary<int, CItemUnitData>();
    public CGuiZhenData()
    {

    }

    // 清理
    public void Clear()
    {
        // Both maps are emptied here, while each preview method clears only its own map.
        lstGodWeaponGuizhenItem.Clear();
        lstRoleGuizhenItem.Clear();
    }

    // 将统计数据加到物品表中，相同的物品类型类型累加，如果面板上还有神兵或者武将角色的话，需要加数据
    private void AddDataToLstItem(CItemUnitData rData)
    {
        // Null input is ignored, so callers may pass lookups that failed.
        if (rData == null)
		{
			return;
		}
        // The global flag chooses the target map, not the calling preview method.
        if (CGlobalData.isGuiZhenRole)
        {
            if  (lstRoleGuizhenItem.ContainsKey(rData.nItemTypeID))
            {
                // The first object added for a type becomes the stored entry, and later amounts
                // are added into it; for example, adding 3 and then 2 of one type leaves that
                // entry at 5.
                lstRoleGuizhenItem[rData.nItemTypeID].nAmount += rData.nAmount;
            }
            else
            {
                //列表中的id为key
                lstRoleGuizhenItem.Add(rData.nItemTypeID, rData);
            }
        }
        else
        {
            if (lstGodWeaponGuizhenItem.ContainsKey(rData.nItemTypeID))
            {
                lstGodWeaponGuizhenItem[rData.nItemTypeID].nAmount += rData.nAmount;
            }
            else
            {
                //列表中的id为key
                lstGodWeaponGuizhenItem.Add(rData.nItemTypeID, rData);
            }
        }
    }

    /// <summary>
    /// Converts EXP into as many items of one type as fit and writes the remainder back through
    /// ref. For example, with 2500 EXP and nEXP 1000, it adds 2 items and leaves 500. With isLast
    /// set, a positive remainder below one item's EXP becomes one item and zero. No caller here
    /// passes isLast, so the last remainder is dropped.
    /// </summary>
    private void AddEXPItemUData(ref int nTotalEXP, int nItemTypeID, bool isLast = false)
    {
        // An unknown item type adds nothing and leaves the total untouched for the next call.
        CItemTypeUnitConfig rItemType = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
		if (rItemType != null)
		{
            if (nTotalEXP >= rItemType.nEXP)
            {
                CItemUnitData thisData = new CItemUnitData();
                thisData.nItemTypeID = rItemType.nID;
                thisData.nAmount = nTotalEXP / rItemType.nEXP;
                AddDataToLstItem(thisData);
                nTotalEXP = nTotalEXP - thisData.nAmount * rItemType.nEXP;
            }
            else if (isLast && nTotalEXP > 0)
            {
                CItemUnitData thisData = new CItemUnitData();
                thisData.nItemTypeID = rItemType.nID;
                thisData.nAmount = 1;
                AddDataToLstItem(thisData);
                nTotalEXP = 0;
            }
		}
	}

    /// <summary>
    /// Rebuilds the selected role's total EXP, scales it by the return ratio and turns it into EXP
    /// items.
    /// </summary>
    private void GetRoleEXPReturn()
    {
        float fBili = CConfig.Config.nGuiZhenRoleEXPReturnPer;
        int nlev = CGlobalData.nGuiZhenSelectRoleData.nLevel;
        int nTotalEXP = 0;
        // Only levels below the current one are summed, and progress within the current level
        // comes from nExp. For example, at level 3 with level costs 100 and 200 and nExp 50, the
        // total is 350.
        for (int i = 1; i < nlev; ++i)
        {
            nTotalEXP += CConfig.LevUp.GetRoleExp(i);
        }
        nTotalEXP += CGlobalData.nGuiZhenSelectRoleData.nExp;
        // The cast truncates, so with a ratio of 0.8 the 350 above becomes 280.
        nTotalEXP = (int)(nTotalEXP * fBili);
        // Each call consumes what its item type can hold and passes the rest on, so later calls
        // see only what earlier calls left.
        AddEXPItemUData(ref nTotalEXP, CItemTypeConfig.ITEM_LIQUID_EXP_4);
        AddEXPItemUData(ref nTotalEXP, CItemTypeConfig.ITEM_LIQUID_EXP_3);
        AddEXPItemUData(ref nTotalEXP, CItemTypeConfig.ITEM_LIQUID_EXP_2);
        AddEXPItemUData(ref nTotalEXP, CItemTypeConfig.ITEM_LIQUID_EXP_1);
    }

    /// <summary>
    /// Sums the consume items of every rank config in the role's rank group and type up to its rank
    /// level, then scales each summed item and adds it.
    /// </summary>
    private void GetRoleAdvanceMaterial()
    {
        //获取武将进化消耗的物品升级等级
        int nUpLev = 0;
        float fBili = CConfig.Config.nGuiZhenRoleMaterialReturnPer;
        CRoleUnitData roleData = CData.role.GetRoleByTypeID(CGlobalData.nGuiZhenSelectRoleData.nTypeID);
        // 不能用武将的类型表取升阶数据，而应该用武将的实例取，否则都根据默认类型返回了，会导致没开启的武将可以预览到龟砖结果;再此武将类型表只需要关注品阶，而因为还有一些需要区分武将，如义弟的
        if (roleData != null)
        {
            CRoleUpgradeRankUnitConfig rConfig = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(roleData.nRank);
            if (rConfig != null)
            {
                nUpLev = rConfig.nRankLevel;
                Dictionary<int, int> itemgg = new Dictionary<int, int>();
                // Rank configs come from the role instance's group, type and rank level, as the
                // comment above requires.
                List<CRoleUpgradeRankUnitConfig> lstRankConfig = CConfig.RoleUpdateRank.GetLstRoleUpgradeRankConfigByRankGroup(rConfig.nRankGroup, rConfig.nRankType, nUpLev);
                for (int i = 0; i < lstRankConfig.Count; ++i)
                {
                    int nID = lstRankConfig[i].nConsumeItemType1;
                    int nAmount = lstRankConfig[i].nAmount1;
                    // Slots with a non-positive amount are skipped whatever their item ID is, and
                    // the same rule holds for the next three slots.
                    if (nAmount > 0)
                    {
                        if (itemgg.ContainsKey(nID))
                        {
                            itemgg[nID] += nAmount;
                        }
                        else
                        {
                            itemgg.Add(nID, nAmount);
                        }
                    }
                    nID = lstRankConfig[i].nConsumeItemType2;
                    nAmount = lstRankConfig[i].nAmount2;
                    if (nAmount > 0)
                    {
                        if (itemgg.ContainsKey(nID))
                        {
                            itemgg[nID] += nAmount;
                        }
                        else
                        {
                            itemgg.Add(nID, nAmount);
                        }
                    }
                    nID = lstRankConfig[i].nConsumeItemType3;
                    nAmount = lstRankConfig[i].nAmount3;
                    if (nAmount > 0)
                    {
                        if (itemgg.ContainsKey(nID))
                        {
                            itemgg[nID] += nAmount;
                        }
                        else
                        {
                            itemgg.Add(nID, nAmount);
                        }
                    }
                    nID = lstRankConfig[i].nConsumeItemType4;
                    nAmount = lstRankConfig[i].nAmount4;
                    if (nAmount > 0)
                    {
                        if (itemgg.ContainsKey(nID))
                        {
                            itemgg[nID] += nAmount;
                        }
                        else
                        {
                            itemgg.Add(nID, nAmount);
                        }
                    }
                }
                foreach (var item in itemgg)
                {
                    CItemUnitData thisData = new CItemUnitData();
                    thisData.nItemTypeID = item.Key;
                    // The amount is scaled per summed item type, not per rank, and truncated. For
                    // example, 7 with a ratio of 0.5 gives 3, and items that reach 0 are left out.
                    thisData.nAmount = (int)(item.Value * fBili);
                    if (thisData.nAmount != 0)
                    {
                        AddDataToLstItem(thisData);
                    }
                }
            }
        }
    }

    // 武将金钱返还
    private void GetRoleMoney()
    {
        int total = 0;
        float fBili = CConfig.Config.nGuiZhenRoleMoneyReturnPer;
        // This lookup uses the role instance ID, while the material lookup uses the type ID.
        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nGuiZhenSelectRoleData.nID);
        if (roleData != null)
        {
            //这里存储了武将的天赋
            List<int> talentgroup = roleData.GetTalents();
            //进阶天赋可能为多组
            for (int i = 0; i < talentgroup.Count; ++i)
            {
                // Each talent value packs a group and a level, so 12003 gives group 12 and level
                // 3.
                int ngroupID = talentgroup[i] / 1000;
                int ntalentLev = talentgroup[i] % 1000;
                CRoleTalentUnitConfig rTalentConfig = CConfig.RoleTalent.GetConfigByID(ngroupID);
                if (rTalentConfig != null)
                {
                    // Money costs are summed for every talent level from 1 up to the current
                    // level, and configs that are missing add nothing.
                    for (int j = 1; j <= ntalentLev; ++j)
                    {
                        CRoleTalentCostUnitConfig rCostConfig = CConfig.RoleTalentCost.GetConfigByInfo(rTalentConfig.nCostType, j);
                        if (rCostConfig != null)
                        {
                            total += rCostConfig.nReqMoney;
                        }
                    }
                }
            }
        }
        // The ratio is applied once to the whole sum, and nothing is added when no talent cost was
        // found.
        if (total > 0)
        {
            total = (int)(total * fBili);
            CItemUnitData thisData = new CItemUnitData();
            //针对灵龟砖给钱的ID是1;
            thisData.nItemTypeID = 1;
            thisData.nAmount = total;
            AddDataToLstItem(thisData);
        }
    }

    // 获取武将的物品
    public List<CItemUnitData> GetPreViewRolelstItem()
    {
        // Only the role map is cleared, and the weapon calculators also run, so weapon returns
        // merge into the same entries while isGuiZhenRole is set.
        lstRoleGuizhenItem.Clear();
        GetRoleAdvanceMaterial();
        GetRoleEXPReturn();
        GetRoleMoney();
        GetGodWeaponAdvanceMaterial();
        GetGodWeaponEXPReturn();
        List<CItemUnitData> reWardlstItem = new List<CItemUnitData>();
        //武将的面板吸收神兵的也在里头，神兵单独sever的数据是统计好了可以给出一个消耗清单
        foreach (var item in lstRoleGuizhenItem)
        {
            // The returned list holds the same objects stored in the map.
            if (item.Value != null)
            {
                reWardlstItem.Add(item.Value);
            }
        }
        return reWardlstItem;
    }

    // 神兵经验返还
    private void GetGodWeaponEXPReturn()
    {
        // Rebuilds the strengthening EXP of the weapon in the selected role's weapon slot and
        // returns it as weapon EXP items. With no weapon, nothing is added.
        int total = 0;
        float fBili = CConfig.Config.nGuiZhenWeaponEXPReturnPer;
        CItemUnitData itemdata = CData.item.GetRoleEqumentByPos(CGlobalData.nGuiZhenSelectRoleData.nID, (int)EEquipPosType.EquipWeaponPos);
        if (itemdata != null)
        {
            // Unlike the role EXP loop, this loop includes both level 0 and the current strength
            // level.
            for (int i = 0; i <= itemdata.nStrengthLev; ++i)
            {
                total += CConfig.ItemStrength.GetStrengthEXP(itemdata.nItemTypeID, i);
            }
            total += itemdata.nStrengthExp;
            total = (int)(total * fBili);
            // Uses the same remainder-passing chain as the role EXP return, here with the weapon
            // EXP item types.
            AddEXPItemUData(ref total, CItemTypeConfig.ITEM_GODWEAPON_EXP_4);
            AddEXPItemUData(ref total, CItemTypeConfig.ITEM_GODWEAPON_EXP_3);
            AddEXPItemUData(ref total, CItemTypeConfig.ITEM_GODWEAPON_EXP_2);
            AddEXPItemUData(ref total, CItemTypeConfig.ITEM_GODWEAPON_EXP_1);
        }
    }

    //神兵进阶材料升级
    private void GetGodWeaponAdvanceMaterial()
    {
        // Sums the consume items of every quality upgrade from quality 2 up to the weapon's
        // quality, so a quality 1 weapon returns no materials.
        float fBili = CConfig.Config.nGuiZhenWeaponMaterialReturnPer;
        CItemUnitData itemdata = CData.item.GetRoleEqumentByPos(CGlobalData.nGuiZhenSelectRoleData.nID, (int)EEquipPosType.EquipWeaponPos);
        if (itemdata != null)
        {
            Dictionary<int, int> itemgg = new Dictionary<int, int>();
            for (int i = 2; i <= itemdata.nQuality; ++i) 
            {
                // Qualities with no upgrade config are skipped, and the others still count.
                CItemUpgradeQualityUnitConfig rConfig = CConfig.ItemUpgradeQuality.GetItemUpgradeQualityConfig(itemdata.nItemTypeID, i);
                if (rConfig != null)
                {
                    int nID = rConfig.nConsumeItem1;
                    int nAmount = rConfig.nConsumeItemAmount1;
                    if (nAmount>0)
                    {
                        if (itemgg.ContainsKey(nID))
                        {
                            itemgg[nID] += nAmount;
                        }
                        else
                        {
                            itemgg.Add(nID, nAmount);
						}
                    }
                    nID = rConfig.nConsumeItem2;
                    nAmount = rConfig.nConsumeItemAmount2;
					if (nAmount > 0)
					{
						if (itemgg.ContainsKey(nID))
						{
							itemgg[nID] += nAmount;
						}
						else
						{
							itemgg.Add(nID, nAmount);
						}
					}
					nID = rConfig.nConsumeItem3;
					nAmount = rConfig.nConsumeItemAmount3;
					if (nAmount > 0)
					{
						if (itemgg.ContainsKey(nID))
						{
							itemgg[nID] += nAmount;
						}
						else
						{
							itemgg.Add(nID, nAmount);
						}
					}
					nID = rConfig.nConsumeItem4;
					nAmount = rConfig.nConsumeItemAmount4;
					if (nAmount > 0)
					{
						if (itemgg.ContainsKey(nID))
						{
							itemgg[nID] += nAmount;
						}
						else
						{
							itemgg.Add(nID, nAmount);
						}
					}
				}
            }
            // Scaling and dropping zero amounts work as in the role material return.
            foreach (var item in itemgg)
            {
                CItemUnitData thisData = new CItemUnitData();
                thisData.nItemTypeID = item.Key;
                thisData.nAmount = (int)(item.Value * fBili);
                if (thisData.nAmount != 0)
                {
                    AddDataToLstItem(thisData);
                }
            }
        }
    }

    // 获取神兵的物品
    public List<CItemUnitData> GetPreViewGodWeaponlstItem()
    {
        // Results land in this map only while isGuiZhenRole is false.
        lstGodWeaponGuizhenItem.Clear();
        GetGodWeaponAdvanceMaterial();
        GetGodWeaponEXPReturn();
        List<CItemUnitData> reWardlstItem = new List<CItemUnitData>();
        foreach (var item in lstGodWeaponGuizhenItem)
        {
            if (item.Value != null)
            {
                reWardlstItem.Add(item.Value);
            }
        }
        return reWardlstItem;
    }

    // 武将是1级且也没有进阶没有额外经验的话不能鬼砖
    public bool IsCanRoleGuiZhen(CRoleUnitData roleData)
    {
        // A null role is allowed. A role is blocked only when it has level 1, RoleQuery 0 and no
        // EXP all at once.
        if (roleData != null)
        {
            if (roleData.nLevel == 1 && roleData.RoleQuery == 0 && roleData.nExp == 0)
                return false;
        }
        return true;
    }

    // 武将身上的神兵都是默认状态不做鬼砖
    public bool IsCanWeaponGuiZhen(CRoleUnitData roleData)
    {
        if (roleData != null)
        {
            // A null role or an empty weapon slot is allowed. Only a weapon with strength level 0,
            // quality 1 and no strength EXP is blocked.
            CItemUnitData itemdata = CData.item.GetRoleEqumentByPos(roleData.nID, (int)EEquipPosType.EquipWeaponPos);
            if (itemdata != null)
            {
                if (itemdata.nStrengthLev == 0 && itemdata.nQuality == 1 && itemdata.nStrengthExp == 0)
                    return false;
            }
        }
        return true;
    }

    // 发送鬼砖武将的消息
    public void SendRoleGuiZhenMsg(long nRoleID)
    {
        // Only the operation code and role ID are sent, and none of the preview results go to the
        // server.
        CMsgRoleOpt msg = new CMsgRoleOpt();
        msg.Create((byte)EM_OPERATIONG_TYPE.EMOT_GUILDBRICKS, nRoleID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    // 发送鬼砖神兵的消息
    public void SendWeaponGuiZhenMsg(long nRoleID)
    {
        // Same as the role request, but with the weapon operation code.
        CMsgRoleOpt msg = new CMsgRoleOpt();
        msg.Create((byte)EM_OPERATIONG_TYPE.EMOT_GUIBRICKSTHEWEIAPONS, nRoleID);
        NetworkMgr.singleton.SendMsg(msg);
    }
}
