/*
 * Holds the item type table read from a CSV buffer and answers lookups on it. LoaderSuccess parses
 * the buffer with CSVFileHelper, clears the shared collections, and passes each row, built as a
 * CItemTypeUnitConfig, into an ID map, a treasure list (when IsTreasure is true) and a pool of
 * names for GetRandomName. Every query reads that shared state, mostly by scanning the whole map
 * and filtering on nPageType, so results follow dictionary enumeration order and reflect the last
 * successful load. GetItemAddEXP and GetComposeRandomBook also read player state through CData.
 */
using System;
using System.Collections.Generic;

//物品类型表

/// <summary>
/// 物品类型表(物品模板表)
/// </summary>
public class CItemTypeConfig : SingletonConfig<CItemTypeConfig>, IConfigLoader
{

    public const int QUALITY_ALL    = -1;       //所有宝石
    /// <summary>
    /// Weapon slots 1 and 2 are treated as interchangeable by FindEquipBySlotId.
    /// </summary>
    public const int POS_WEAPON_LEFT= 1;        //装备部位:武器左
    public const int POS_WEAPON_RIGHT = 2;      //装备部位:武器右
    public const int POS_HELMENT    = 3;        //装备部位:头盔
    public const int POS_CLOTHES    = 4;        //装备部位:衣服
    public const int POS_SHOES      = 5;        //装备部位:鞋子
    public const int POS_JEWELY     = 6;        //装备部位:饰品

    public const int POS_ARTIFACT   = 7;        //装备部位:神兵
    
    // 物品页签对应(item_page 中的 page_id)
    public const int ITEM_PAGE_TYPE_EQUIPMENT = 1;          // 装备
    public const int ITEM_PAGE_TYPE_SOUL_STONE = 3;         // 元魂石
    public const int ITEM_PAGE_TYPE_CONSUMABLES = 4;        // 消耗品
    public const int ITEM_PAGE_TYPE_FRAGMENT = 5;           // 碎片（武将伙伴碎）
    public const int ITEM_PAGE_TYPE_GIFT = 9;               // 宝物
    public const int ITEM_PAGE_TYPE_WEAPON_ACTION = 10;     // 武器动作
    /// <summary>
    /// AppendItemTypeData also compares a row's quality against this value, so changing it changes
    /// which names GetRandomName can return.
    /// </summary>
    public const int ITEM_PAGE_TYPE_ROLE_ACTION = 11;       // 角色动作
    public const int ITEM_PAGE_TYPE_MONEY_PACK = 12;        // 金钱卡
    public const int ITEM_PAGE_TYPE_ITEM_FRAGMENT = 13;     // 紫，橙碎片
    public const int ITEM_PAGE_TYPE_ROLE_EXP_ITEM = 14;     // 角色经验道具
    public const int ITEM_PAGE_TYPE_METHOD_STRENGTH_EXP_ITEM = 15;     // 功法强化经验道具
    public const int ITEM_PAGE_TYPE_CHEATS_STRENGTH_EXP_ITEM = 16;     // 天书强化经验道具
    public const int ITEM_PAGE_TYPE_TREASURE_ACTIVE = 17;   // 主动宝物
    public const int ITEM_PAGE_TYPE_TREASURE_PASSIVE = 18;  // 被动宝物
    public const int ITEM_PAGE_TYPE_TREASURE_FRAGMENT = 19;  // 宝物碎片
    public const int ITEM_PAGE_TYPE_TREASURE_CONSUME = 20;  // 宝物消耗品
    public const int ITEM_PAGE_TYPE_HONOR = 21;  // 荣誉

    public const int ITEM_PAGE_TYPE_TITLE_STATE_EXP = 22;  // 境界
    public const int ITEM_PAGE_TYPE_ARTIFACT_STRENGTH_EXP_ITEM = 23;  // 神兵强化经验道具
    public const int ITEM_PAGE_TYPE_ITEM_STRENGTH=24;       // 装备强化道具
    public const int ITEM_PAGE_TYPE_ITEM_PROACTIVE=25;     // 主动技能升级道具
    public const int ITEM_PAGE_TYPE_ITEM_GONG_XUN=26;       // 战功道具
    public const int ITEM_PAGE_TYPE_LUCKY_DRAW=27;          // 抽奖道具
    public const int ITEM_PAGE_TYPE_ARENA=28;               // 竞技场兑换道具
    public const int ITEM_PAGE_TYPE_MOUNT=29;               // 坐骑道具


    /// <summary>
    /// GetComposeRandomBook computes the page as 30 plus a quality, so quality 0 to 4 reaches white
    /// to orange in turn; these five values must stay consecutive.
    /// </summary>
    public const int ITEM_PAGE_TYPE_SCROLL_CONSUME_WHITE = 30;  // 卷轴白色,宝物消耗品
    public const int ITEM_PAGE_TYPE_SCROLL_CONSUME_GREEN = 31;  // 卷轴绿色,宝物消耗品
    public const int ITEM_PAGE_TYPE_SCROLL_CONSUME_BLUE = 32;  // 卷轴蓝色,宝物消耗品
    public const int ITEM_PAGE_TYPE_SCROLL_CONSUME_PURPLE = 33;  // 卷轴紫色,宝物消耗品
    public const int ITEM_PAGE_TYPE_SCROLL_CONSUME_ORANGE = 34;  // 卷轴橙色,宝物消耗品

    

    public const int ITEM_CHANGE_NAME_ID = 200010;   // 改名卡道具ID
    public const int ITEM_MIN_PICK_GOLD = 400003;   //金币小袋子
    public const int ITEM_MIN_PICK_SILVER = 400002;     //银币小袋子
    public const int ITEM_MIN_PICK_COPPER = 400001;     //铜币小袋子 
    public const int ITEM_ACTION = 99;                  // 动作道具
    public const int ITEM_LIQUID_EXP_1 = 141102; // 经验液小瓶          	-- 经验液类型分类
    public const int ITEM_LIQUID_EXP_2 = 141103; // 经验液中瓶          	-- 经验液类型分类
    public const int ITEM_LIQUID_EXP_3 = 141105; // 经验液大瓶          	-- 经验液类型分类
    public const int ITEM_LIQUID_EXP_4 = 141108; // 经验液巨瓶          	-- 经验液类型分类

    public const int ITEM_GODWEAPON_EXP_1 = 232102; // 铁精石          	-- 神兵经验液类型分类
    public const int ITEM_GODWEAPON_EXP_2 = 232103; // 兹铁石          	-- 神兵经验液类型分类
    public const int ITEM_GODWEAPON_EXP_3 = 232105; // 曜金石          	-- 神兵经验液类型分类
    public const int ITEM_GODWEAPON_EXP_4 = 232108; // 神金石          	-- 神兵经验液类型分类

    public const int ITEM_GUIZHEN_ROLE = 405003;// 角色定制
    public const int ITEM_GUIZHEN_WEAPON = 405004;

    public string strFileName = "dict_item_type.csv";
    /// <summary>
    /// Rows keyed by nID; on a duplicate ID the later row replaces the earlier one.
    /// </summary>
    private Dictionary<int, CItemTypeUnitConfig> mapConfig = new Dictionary<int, CItemTypeUnitConfig>();
    /// <summary>
    /// Every row whose IsTreasure is true, in load order, including rows whose ID was later
    /// overwritten in mapConfig.
    /// </summary>
    private List<CItemTypeUnitConfig> _treasure_list = new List<CItemTypeUnitConfig>();
    /// <summary>
    /// Names of equipment-page rows whose quality matches the check in AppendItemTypeData;
    /// GetRandomName draws from this list.
    /// </summary>
    private List<string> m_nameList = new List<string>();

    // 构造函数
    public CItemTypeConfig()
    {

    }

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        //文件载入成功

        //编码要求：strFileName以及string内部数据只能以英文+_以及数字组成，不要有特殊符号和空格

        //csv文件解析
        CSVFileHelper file_helper = new CSVFileHelper();
        // On a failed parse the method returns before clearing, so data from an earlier load stays
        // in use.
        bool ret = file_helper.open(buf);
        if (ret == false)
        {
            return;
        }

        //数据初始化
        mapConfig.Clear();
        // All three collections are cleared together so a reload cannot mix rows from two files.
        _treasure_list.Clear();
        m_nameList.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> itData in file_helper.mapData)
        {
            CItemTypeUnitConfig config_unit = new CItemTypeUnitConfig();
            config_unit.Init((CSVFileHelper.stTrunkData)itData.Value);
            // Each row is offered to both append methods, so one row can land in the map, the name
            // pool and the treasure list at once.
            AppendItemTypeData(config_unit);
            AppendTreasureItemTypeData(config_unit);
        }
    }

    /// <summary>
    /// 增加一条物品类型 配置数据
    /// </summary>
    /// <param name="unit"></param>
    private void AppendItemTypeData(CItemTypeUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }

        // The quality field is compared against ITEM_PAGE_TYPE_ROLE_ACTION, whose value is 11;
        // duplicate rows add their name again, which makes that name more likely to be drawn.
        if (unit.nPageType == ITEM_PAGE_TYPE_EQUIPMENT && unit.quality == ITEM_PAGE_TYPE_ROLE_ACTION)
        {
            m_nameList.Add(unit.strName);
        }
    }

    public string GetRandomName()
    {
        if (m_nameList.Count > 0)
        {
            // The integer overload of UnityEngine.Random.Range excludes the upper bound, so the
            // index runs from 0 to Count - 1.
            int index = UnityEngine.Random.Range(0, (m_nameList.Count));
            return m_nameList[index];
        }

        // An empty string is returned when no row qualified for the pool.
        return string.Empty;
    }

    /// <summary>
    /// 增加宝物只有一条物品类型 配置数据
    /// </summary>
    /// <param name="unit"></param>
    private void AppendTreasureItemTypeData(CItemTypeUnitConfig unit)
    {
        // IsTreasure decides membership; the list is not keyed, so duplicate rows appear twice.
        if (unit.IsTreasure())
        {
            _treasure_list.Add(unit);
        }
    }

    public CItemTypeUnitConfig GetItemTypeByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }

        // Callers must handle null for an unknown ID.
        return null;
    }

    /// <summary>
    /// 根据Item_type id 获取物品的模型编号
    /// </summary>
    /// <param name="nID"></param>
    /// <returns></returns>
    public int GetItemLookFaceByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID].nLookFace;
        }

        // An unknown ID falls back to being its own model number, so callers always get a value to
        // try.
        return nID;
    }

    public List<CItemTypeUnitConfig> GetTreasureList()
    {
        // Copies the list so callers can add or remove entries without changing _treasure_list;
        // the unit objects themselves are shared.
        List<CItemTypeUnitConfig> temp_list = new List<CItemTypeUnitConfig>();
        for (int index = 0; index < _treasure_list.Count; ++index)
        {
            temp_list.Add(_treasure_list[index]);
        }

        return temp_list;
    }

    public bool IsCanStack(int nItemTypeID)
    {
        CItemTypeUnitConfig unit = GetItemTypeByID(nItemTypeID);
        if (unit != null)
        {
            return unit.IsCanStack();
        }

        // Unknown IDs count as not stackable.
        return false;
    }

    //将物品类型表中的NAME和qulity组合成一个新的字符串
    public string GetItemQulityName(int nItemTypeID, bool isUseQuery = true)
    {
        string str = string.Empty;
        // An unknown ID yields an empty string whatever isUseQuery is.
        if (mapConfig.ContainsKey(nItemTypeID))
        {
            if (isUseQuery)
                str = CStringUtils.GetStringByItemQuality(mapConfig[nItemTypeID].strName, mapConfig[nItemTypeID].nQuery);
            else
                str = mapConfig[nItemTypeID].strName;
        }
        return str;
    }

    /// <summary>
    /// 分解宝物
    /// </summary>
    /// <param name="iItemTypeID"></param>
    /// <param name="iDebris"></param>
    /// <param name="iEssence1"></param>
    /// <param name="iEssence2"></param>
    /// <param name="iEssence3"></param>
    public void DisassembTreasure(int iItemTypeID, ref int iDebris, ref int iEssence1, ref int iEssence2, ref int iEssence3)
    {
        // The ref totals are added to, never reset, so a caller can sum several treasures by
        // calling repeatedly with the same variables; ID 0 and unknown IDs leave them unchanged.
        if (iItemTypeID != 0)
        {
            CItemTypeUnitConfig itc = CConfig.ItemType.GetItemTypeByID(iItemTypeID);
            if (itc != null)
            {
                if (itc.nEssence1 != 0)
                {
                    iEssence1 += itc.nEssence1;
                }
                if (itc.nEssence2 != 0)
                {
                    iEssence2 += itc.nEssence2;
                }
                if (itc.nEssence3 != 0)
                {
                    iEssence3 += itc.nEssence3;
                }

                // The debris count comes from another config table, looked up by the row's quality
                // field.
                iDebris += CConfig.Config.GetTreasureDismantFragment(itc.quality);
            }
        }
    }


    /// <summary>
    /// 根据槽位ID查找出页面类型是装备的物品
    /// </summary>
    public List<int> FindEquipBySlotId(int nItemTypePosition)
    {
        List<int> idList = new List<int>();
        foreach (KeyValuePair<int, CItemTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.nPageType == ITEM_PAGE_TYPE_EQUIPMENT)
            {
                // An exact match on nSpecificType always counts; the branch below adds the other
                // weapon slot.
                if (item.Value.nSpecificType == nItemTypePosition)
                {
                    idList.Add(item.Value.nID);
                }
                else if (nItemTypePosition == POS_WEAPON_LEFT || nItemTypePosition == POS_WEAPON_RIGHT)
                {
                    if (item.Value.nSpecificType == POS_WEAPON_LEFT || item.Value.nSpecificType == POS_WEAPON_RIGHT)
                    {
                        idList.Add(item.Value.nID);
                    }
                }
            }
        }

        return idList;
    }

    /// <summary>
    /// 获取角色经验道具
    /// </summary>
    /// <returns></returns>
    public List<int> GetRoleEXPItems()
    {
        List<int> idList = new List<int>();
        foreach (KeyValuePair<int, CItemTypeUnitConfig> item in mapConfig)
        {
            // Returns IDs in dictionary enumeration order; an empty list means no such rows.
            if (item.Value.nPageType == CItemTypeConfig.ITEM_PAGE_TYPE_ROLE_EXP_ITEM)
            {
                idList.Add(item.Value.nID);
            }
        }

        return idList;
    }

    /// <summary>
    /// 获取神兵强化经验道具
    /// </summary>
    /// <returns></returns>
    public List<int> GetEquipArtifactEXPItems()
    {
        List<int> idList = new List<int>();
        foreach (KeyValuePair<int, CItemTypeUnitConfig> item in mapConfig)
        {
            // Same filter pattern as GetRoleEXPItems, on the artifact strengthening page.
            if (item.Value.nPageType == CItemTypeConfig.ITEM_PAGE_TYPE_ARTIFACT_STRENGTH_EXP_ITEM)
            {
                idList.Add(item.Value.nID);
            }
        }

        return idList;
    }

    /// <summary>
    /// 获取功法强化经验道具
    /// </summary>
    /// <returns></returns>
    public CItemTypeUnitConfig GetMethodStrengthEXPItemBaseItemTypeID()
    {
        // Keeps the row with the smallest nQuery on the page; on equal values the first one met in
        // enumeration order stays, and null means the page has no rows.
        CItemTypeUnitConfig tempUnit=null;
        foreach (KeyValuePair<int, CItemTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.nPageType == CItemTypeConfig.ITEM_PAGE_TYPE_METHOD_STRENGTH_EXP_ITEM)
            {
                if(tempUnit != null)
                {
                    if(tempUnit.nQuery > item.Value.nQuery)
                    {
                        tempUnit = item.Value;
                    }
                }
                else
                {
                    tempUnit = item.Value;
                }
            }
        }

        return tempUnit;
    }

    /// <summary>
    /// 获取天书强化经验道具
    /// </summary>
    /// <returns></returns>
    public CItemTypeUnitConfig GetCheatsStrengthEXPItemBaseItemTypeID()
    {
        // Same minimum-nQuery search as the method above, on the cheats strengthening page.
        CItemTypeUnitConfig tempUnit = null;
        foreach (KeyValuePair<int, CItemTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.nPageType == CItemTypeConfig.ITEM_PAGE_TYPE_CHEATS_STRENGTH_EXP_ITEM)
            {
                if (tempUnit != null)
                {
                    if (tempUnit.nQuery > item.Value.nQuery)
                    {
                        tempUnit = item.Value;
                    }
                }
                else
                {
                    tempUnit = item.Value;
                }
            }
        }

        return tempUnit;
    }

    /// <summary>
    /// 神兵强化经验道具
    /// </summary>
    /// <returns></returns>
    public CItemTypeUnitConfig GetArtifactStrengthEXPItemBaseItemTypeID()
    {
        // Same minimum-nQuery search, on the artifact strengthening page.
        CItemTypeUnitConfig tempUnit = null;
        foreach (KeyValuePair<int, CItemTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.nPageType == CItemTypeConfig.ITEM_PAGE_TYPE_ARTIFACT_STRENGTH_EXP_ITEM)
            {
                if (tempUnit != null)
                {
                    if (tempUnit.nQuery > item.Value.nQuery)
                    {
                        tempUnit = item.Value;
                    }
                }
                else
                {
                    tempUnit = item.Value;
                }
            }
        }

        return tempUnit;
    }

    /// <summary>
    /// 获取使用道具增加的经验
    /// </summary>
    /// <param name="nItemTypeID"></param>
    /// <returns></returns>
    public int GetItemAddEXP(int nItemTypeID)
    {
        CItemTypeUnitConfig unit = GetItemTypeByID(nItemTypeID);
        if (unit != null)
        {
            // The privilege score is read as thousandths: a score of 200 gives a factor of 1.2, so
            // an item worth 1000 experience yields 1200.
            float outerFruit = 1f + CData.playerInfo.GetPrivilegeAddExpItemScore() * 0.001f;
            // The cast truncates toward zero, so fractional experience is dropped.
            return (int)(unit.nEXP * outerFruit);
        }

        return 0;
    }

    /// <summary>
    /// 根据页面类型获取对应类型的宝物列表
    /// </summary>
    public List<int> GetTreasureIDListByPageType(int nPageType)
    {
        List<int> idList = new List<int>();
        foreach (KeyValuePair<int, CItemTypeUnitConfig> item in mapConfig)
        {
            // Matches any page type passed in, not only treasure pages.
            if (item.Value.nPageType == nPageType)
            {
                idList.Add(item.Value.nID);
            }
        }

        return idList;
    }

    ///主动被动宝物中最高品质值(主要用于碎片合成的最低品质限制)
    public int GetMaxTreasureQuality()
    {
        // Starts from 0, so 0 is returned when there are no treasure rows or none has a positive
        // nQuery.
        int quality = 0;
        foreach (KeyValuePair<int, CItemTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.nPageType == ITEM_PAGE_TYPE_TREASURE_ACTIVE
                || item.Value.nPageType == ITEM_PAGE_TYPE_TREASURE_PASSIVE)
            {
                // Uses nQuery as the quality value.
                if (item.Value.nQuery > quality)
                {
                    quality = item.Value.nQuery;
                }
            }
        }

        return quality;
    }

    //获取随机卷轴列表
    public List<int> GetComposeRandomBook(int nQuality, long nSelectItemTypeID)
    {
        List<int> _temp_itemtype_list = new List<int>();
        foreach (KeyValuePair<int, CItemTypeUnitConfig> item in mapConfig)
        {
            // Picks scroll rows of one colour: nQuality 2 selects page 32.
            if (item.Value.nPageType == ITEM_PAGE_TYPE_SCROLL_CONSUME_WHITE + nQuality)
            {
                _temp_itemtype_list.Add(item.Key);
            }
        }

        // A bubble sort over a three-level key: the selected ID first, then scrolls with a
        // positive amount from CData.item, then the rest, keeping enumeration order within each
        // level. Example: [A, B, C] with C selected and only B held becomes [A, C, B], then [C, A,
        // B], then [C, B, A].
        for (int i = 1; i < _temp_itemtype_list.Count; i++)
        {
            for (int j = _temp_itemtype_list.Count - 1; j >= i; j--)
            {
                bool isExchange = false;
                if (nSelectItemTypeID != 0)
                {
                    if (_temp_itemtype_list[j] == nSelectItemTypeID)
                    {
                        isExchange = true;
                    }
                    else if (_temp_itemtype_list[j - 1] == nSelectItemTypeID)
                    {
                        // The selected ID never moves back, so it is not swapped with the element
                        // after it.
                        continue;
                    }
                    else if (CData.item.GetAmountByTypeID(_temp_itemtype_list[j]) > 0 && CData.item.GetAmountByTypeID(_temp_itemtype_list[j - 1]) == 0)
                    {
                        isExchange = true;
                    }
                }
                else if (CData.item.GetAmountByTypeID(_temp_itemtype_list[j]) > 0 && CData.item.GetAmountByTypeID(_temp_itemtype_list[j - 1]) == 0)
                {
                    isExchange = true;
                }

                if (isExchange)
                {
                    int temp = _temp_itemtype_list[j - 1];
                    _temp_itemtype_list[j - 1] = _temp_itemtype_list[j];
                    _temp_itemtype_list[j] = temp;
                }
            }
        }


        return _temp_itemtype_list;
    }
}
