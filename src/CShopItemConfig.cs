/*
 * Loads shop rows from shop_item.csv into a dictionary keyed by row ID and answers shop queries by
 * scanning it. After each successful parse, LoaderSuccess rebuilds the map and then calls
 * InitGeneralShopList. That method copies the SHOP_TYPE_GENERALS_MIND rows into m_listGeneralShop
 * sorted by nShopLev, and into m_listInitGeneralShop, which keeps that order. GetGeneralShopList
 * reorders the first list in place using the player's current recruitment state from CData.role.
 * GetNextOpenGeneralShopItemInfo reads only the second list and compares nShopLev against
 * CData.playerInfo.nGeneralsPoint. Queries that return the first match depend on dictionary
 * enumeration order when several rows qualify.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商店项配置数据类
/// </summary>
public class CShopItemConfig : SingletonConfig<CShopItemConfig>, IConfigLoader
{
    public string strFileName = "shop_item.csv";
    public const byte SHOP_TYPE_ARENA = 1;			        //竞技场

    public const byte SHOP_TYPE_CORPS = 7;                  //军团商店
    public const byte SHOP_TYPE_TREASURE_CHALLENGE = 8;		//夺宝商店
    public const byte SHOP_TYPE_VIP = 9;					//VIP商店

    public const byte SHOP_TYPE_PEERAGE = 10;				//爵位商店

    public const byte SHOP_TYPE_SPACE_TIME_1 = 11;			//时空锦囊
    public const byte SHOP_TYPE_SPACE_TIME_2 = 12;			//时空玉玺
    public const byte SHOP_TYPE_SPACE_TIME_3 = 13;			//时空符碎
    public const byte SHOP_TYPE_SPACE_TIME_4 = 14;			//时空宝匣

    public const byte SHOP_TYPE_GENERALS_FRAGMENT_CONVERT = 15;             //武将碎片兑换

    public const byte SHOP_TYPE_EQUIP_CONVERT = 18;		//时空天赋

    public const byte SHOP_TYPE_GENERALS_MIND = 19;		//武将内甲

    public const byte SHOP_TYPE_EXPEDITION = 21;		//远征

    public const byte SHOP_TYPE_SOLDIERS_GHOST = 28;	//魑魅

    public const byte SHOP_TYPE_LAND = 29;				//异界大陆通用商店

    public const byte SHOP_TYPE_ORIGIN = 30;			//上古战场

    public const byte SHOP_TYPE_SEA_GOD = 31;			//远航商店

    public const byte SHOP_TYPE_BLOOD_BLADE = 32;       // 嗜血

    public const byte SHOP_TYPE_BLACK_WHITE_MOUNTAIN = 33;  //黑白无常

    public const byte SHOP_TYPE_CLOUD_CITY = 34;        //云城秘宝


    /// <summary>
    /// Declared apart from the other shop types; GetShopItemConfigByItemType prefers rows of this
    /// type when no shop type is given.
    /// </summary>
    public const byte SHOP_TYPE_PIECES = 23;			//碎片商店


    /// <summary>
    /// Rows keyed by nID, cleared and refilled on every successful load; every query and both
    /// general-shop lists are built from it.
    /// </summary>
    private Dictionary<int, CShopItemUnitConfig> mapConfig = new Dictionary<int, CShopItemUnitConfig>();

    public const int BUY_LIMIT_TYPE_NONE = 0;		//无
    public const int BUY_LIMIT_TYPE_OPEN = 1;		//开服
    public const int BUY_LIMIT_TYPE_SERVER = 2;		//合服
    public const int BUY_LIMIT_TYPE_DAY = 3;		//每日
    public const int BUY_LIMIT_TYPE_LIFE = 4;		//终身

    /// <summary>
    /// Values of a row's nShopFlag, the field GetRuchShopItems matches against its nFlag argument.
    /// </summary>
    public const int SHOP_FLAG_NONE = 0;		//无
    public const int SHOP_FLAG_HOT = 1;			//热门
    public const int SHOP_FLAG_TOP = 2;			//推荐
    public const int SHOP_FLAG_LIMIT = 3;		//限购（开服）
    public const int SHOP_FLAG_LIMIT_SERVER = 4;//限购（合服）
    public const int SHOP_FLAG_DAY_LIMIT = 5;	//限购（每日）
    public const int SHOP_FLAG_LIFE_LIMIT = 6;	//限购（终身）

    //武将商店列表（根据商店商品等级排序的list）
    private List<CShopItemUnitConfig> m_listGeneralShop = new List<CShopItemUnitConfig>();
    //武将商店列表备份（上文始终未变）
    private List<CShopItemUnitConfig> m_listInitGeneralShop = new List<CShopItemUnitConfig>();
    public CShopItemConfig() { }

    #region IConfigLoader 实现
    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    /// <summary>
    /// Declared with new, so it hides the base class member and only runs when called through this
    /// type. If CSVFileHelper.open fails, it returns before clearing anything, leaving the previous
    /// map and general-shop lists in place.
    /// </summary>
    public new void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper file = new CSVFileHelper();
        bool ret = file.open(buf);
        if (!ret)
        {
            return;
        }
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in file.mapData)
        {
            CShopItemUnitConfig unit = new CShopItemUnitConfig();
            unit.Init(pair.Value);
            // A repeated nID in the file replaces the earlier row, so the last row with that ID
            // wins.
            if (mapConfig.ContainsKey(unit.nID))
            {
                mapConfig[unit.nID] = unit;
            }
            else
            {
                mapConfig.Add(unit.nID, unit);
            }
        }

        // Must run after the map is filled, because the general-shop lists are built from it;
        // rerunning on reload also drops units from the previous load.
        InitGeneralShopList();
    }
    #endregion

    #region 业务
    public CShopItemUnitConfig GetShopItemByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }

    /// <summary>
    /// Returns rows of the given shop type in dictionary enumeration order, unsorted; each must
    /// also pass its own CheckLevAndVipLev.
    /// </summary>
    public List<CShopItemUnitConfig> GetShopItems(int nShopType, int nLev = 0)
    {
        List<CShopItemUnitConfig> shopItemList = new List<CShopItemUnitConfig>();
        foreach (var v in mapConfig)
        {
            if (v.Value != null)
            {
                if (v.Value.nShopType == nShopType)
                {
                    // nLev 0 means any shop level: GetShopItems(SHOP_TYPE_VIP, 3) keeps only rows
                    // with nShopLev 3, while GetShopItems(SHOP_TYPE_VIP) keeps every VIP row.
                    if (nLev == 0 || nLev == v.Value.nShopLev)
                    {
                        if (v.Value.CheckLevAndVipLev())
                        {
                            shopItemList.Add(v.Value);
                        }
                    }
                }
            }
        }
        return shopItemList;
    }

    /// <summary>
    /// Matches nShopFlag together with a fixed nShopType of 111, and unlike GetShopItems applies no
    /// CheckLevAndVipLev filter.
    /// </summary>
    public List<CShopItemUnitConfig> GetRuchShopItems(int nFlag)
    {
        List<CShopItemUnitConfig> shopItemList = new List<CShopItemUnitConfig>();
        foreach (var v in mapConfig)
        {
            if (v.Value != null)
            {
                if (v.Value.nShopFlag == nFlag && v.Value.nShopType == 111)
                {
                    shopItemList.Add(v.Value);
                }
            }
        }
        return shopItemList;
    }

    /// <summary>
    /// Yields the same rows as GetShopItems(SHOP_TYPE_GENERALS_FRAGMENT_CONVERT): every type-15 row
    /// whose CheckLevAndVipLev passes, at any level.
    /// </summary>
    public List<CShopItemUnitConfig> GetRoleSoulShopItems()
    {
        List<CShopItemUnitConfig> shopItemList = new List<CShopItemUnitConfig>();
        foreach (var v in mapConfig)
        {
            if (v.Value != null)
            {
                if (v.Value.nShopType == SHOP_TYPE_GENERALS_FRAGMENT_CONVERT)
                {
                    if (v.Value.CheckLevAndVipLev())
                    {
                        shopItemList.Add(v.Value);
                    }
                }
            }
        }
        return shopItemList;
    }

    public List<CShopItemUnitConfig> GetRoleWeaponShopItems()
    {
        List<CShopItemUnitConfig> shopItemList = new List<CShopItemUnitConfig>();
        return shopItemList;
    }

    /// <summary>
    /// Uses the default nLev of 0, so rows of every shop level are returned.
    /// </summary>
    public List<CShopItemUnitConfig> GetRoleEquipmentShopItems()
    {
        return GetShopItems(SHOP_TYPE_EQUIP_CONVERT);
    }

    public List<CShopItemUnitConfig> GetPrestigesShopItems()
    {
        List<CShopItemUnitConfig> shopItemList = new List<CShopItemUnitConfig>();
        return shopItemList;
    }

    /// <summary>
    /// Sorts m_listGeneralShop in place and returns that same list, so callers share it and the new
    /// order carries into later calls. When both item type IDs have role configs, unrecruited roles
    /// (no CRoleUnitData) go ahead of recruited ones, ordered by nShopLev within each group.
    /// Example: A lev 10 recruited, B lev 20 unrecruited and C lev 5 unrecruited sort to C, B, A.
    /// </summary>
    public List<CShopItemUnitConfig> GetGeneralShopList()
    {
        List<CShopItemUnitConfig> generalShopList = m_listGeneralShop;
        if (generalShopList.Count > 0)
        {
            // 排序[升序]
            for (int i = 1; i < generalShopList.Count; i++)
            {
                // Backward bubble pass over the adjacent pair j-1, j; a swap needs a strict rule,
                // so equal items keep their relative order.
                for (int j = generalShopList.Count - 1; j >= i; j--)
                {
                    bool bSwap = false;

                    //角色是否招募
                    CRoleTypeUnitConfig roleTypeUnitConfigBefore = CConfig.RoleType.GetRoleBaseTypeByID(generalShopList[j - 1].nItemTypeID);
                    CRoleTypeUnitConfig roleTypeUnitConfigAfter = CConfig.RoleType.GetRoleBaseTypeByID(generalShopList[j].nItemTypeID);
                    // Recruitment is read from live player data, so the same list can sort
                    // differently once a role is recruited.
                    CRoleUnitData roleUnitDataBefore = CData.role.GetRoleByTypeID(generalShopList[j - 1].nItemTypeID);
                    CRoleUnitData roleUnitDataAfter = CData.role.GetRoleByTypeID(generalShopList[j].nItemTypeID);
                    if (roleTypeUnitConfigBefore != null && roleTypeUnitConfigAfter != null)
                    {
                        if (roleUnitDataBefore == null && roleUnitDataAfter == null)
                        {
                            if (generalShopList[j - 1].nShopLev > generalShopList[j].nShopLev)
                            {
                                bSwap = true;
                            }
                        }
                        else
                        {
                            if (roleUnitDataBefore == null && roleUnitDataAfter != null)
                            {
                                // Unrecruited before recruited is already the wanted order, so the
                                // pair is left as is.
                                continue;
                            }
                            else if (roleUnitDataBefore != null && roleUnitDataAfter == null)
                            {
                                // Recruited before unrecruited: swap so the unrecruited role moves
                                // forward.
                                bSwap = true;
                            }
                            else if (roleUnitDataBefore != null && roleUnitDataAfter != null)
                            {
                                if (generalShopList[j - 1].nShopLev > generalShopList[j].nShopLev)
                                {
                                    bSwap = true;
                                }
                            }
                        }
                    }
                    else if (generalShopList[j - 1].nShopLev > generalShopList[j].nShopLev)
                    {
                        // Reached when either item type has no role config; such pairs fall back
                        // to plain nShopLev order regardless of recruitment.
                        bSwap = true;
                    }


                    if (bSwap)
                    {
                        CShopItemUnitConfig _config = new CShopItemUnitConfig();
                        _config = generalShopList[j - 1];
                        generalShopList[j - 1] = generalShopList[j];
                        generalShopList[j] = _config;
                    }
                }
            }
        }
        return generalShopList;
    }

    /// <summary>
    /// 初始化武将商店列表
    /// </summary>
    public void InitGeneralShopList()
    {
        // Both lists are emptied first, so a reload does not append onto the previous contents.
        m_listGeneralShop.Clear();
        m_listInitGeneralShop.Clear();
        //遍历配置表赛选武将商店列表数据
        foreach (var v in mapConfig)
        {
            if (v.Value != null)
            {
                if (v.Value.nShopType == SHOP_TYPE_GENERALS_MIND)
                {
                    m_listGeneralShop.Add(v.Value);
                }
            }
        }

        //排序
        SortGeneralShopList();
        //创建备份
        for (int i = 0; i < m_listGeneralShop.Count; i++)
        {
            // The backup holds the same unit references in pure nShopLev order. GetGeneralShopList
            // reorders only m_listGeneralShop, so GetNextOpenGeneralShopItemInfo can rely on this
            // order.
            m_listInitGeneralShop.Add(m_listGeneralShop[i]);
        }
    }

    /// <summary>
    /// 排序武将商店列表
    /// </summary>
    private void SortGeneralShopList()
    {
        // 排序[升序]
        for (int i = 1; i < m_listGeneralShop.Count; i++)
        {
            // Ascending bubble sort on nShopLev; each backward pass carries the smallest remaining
            // level to index i-1.
            for (int j = m_listGeneralShop.Count - 1; j >= i; j--)
            {
                bool bSwap = false;

                // Swapping only on strictly greater keeps rows of equal level in their dictionary
                // enumeration order.
                if (m_listGeneralShop[j - 1].nShopLev > m_listGeneralShop[j].nShopLev)
                {
                    bSwap = true;
                }

                if (bSwap)
                {
                    CShopItemUnitConfig _config = new CShopItemUnitConfig();
                    _config = m_listGeneralShop[j - 1];
                    m_listGeneralShop[j - 1] = m_listGeneralShop[j];
                    m_listGeneralShop[j] = _config;
                }
            }
        }
    }

    /// <summary>
    /// 获取比当前将魂点值小且最接近的商店数据 和  比当前将魂点值大且最接近的商店数据
    /// </summary>
    /// <param name="configBefore">比当前将魂点值小且最接近的商店数据 [返回]</param>
    /// <param name="configAfter">比当前将魂点值大且最接近的商店数据 [返回]</param>
    public void GetNextOpenGeneralShopItemInfo(ref CShopItemUnitConfig configBefore, ref CShopItemUnitConfig configAfter)
    {
        // Finds the row at or just below the player's nGeneralsPoint and the next higher row whose
        // role is not yet recruited. Example with levels 100, 200, 300 and 150 points: before is
        // the 100 row and after is the 200 row, or the 300 row if the 200 role is already
        // recruited.
        if (m_listInitGeneralShop.Count > 0)
        {
            // Below the lowest level there is no before row, and the lowest row is returned
            // without a recruitment check. At or above the highest level, both outputs are null.
            if (CData.playerInfo.nGeneralsPoint < m_listInitGeneralShop[0].nShopLev)
            {
                //当前将魂点比列表中最小的还小，显示列表中最小的
                configBefore = null;
                configAfter = m_listInitGeneralShop[0];
            }
            else if (CData.playerInfo.nGeneralsPoint >= m_listInitGeneralShop[m_listInitGeneralShop.Count - 1].nShopLev)
            {
                //当前将魂点比列表中最大的还大
                configBefore = null;
                configAfter = null;
            }
            else
            {
                //从列表中最大的开始倒叙遍历
                configBefore = null;
                configAfter = null;
                // Points here lie between the first and last levels, so this backward scan always
                // finds an i whose level is at or below them.
                for (int i = m_listInitGeneralShop.Count - 1; i >= 0; i--)
                {
                    //第一次出现比当前将魂点小的数据时，继续进行正序遍历
                    if (CData.playerInfo.nGeneralsPoint >= m_listInitGeneralShop[i].nShopLev)
                    {
                        //正序遍历，直到第一个比当前将魂点大且没有招募的数据，此时即为最接近的
                        for (int j = i + 1; j < m_listInitGeneralShop.Count; j++)
                        {
                            // Strict less-than skips rows whose level equals the points; those
                            // already count as reached by the >= test above.
                            if (CData.playerInfo.nGeneralsPoint < m_listInitGeneralShop[j].nShopLev)
                            {
                                if (CData.role.GetRoleByTypeID(m_listInitGeneralShop[j].nItemTypeID) == null)
                                {
                                    configBefore = m_listInitGeneralShop[i];
                                    configAfter = m_listInitGeneralShop[j];
                                    return;
                                }
                            }
                        }
                        // If no higher unrecruited row exists, both outputs stay null from the
                        // reset before the loop.
                        break;
                    }
                }
            }
        }
        else
        {
            // An empty list, such as when no type-19 rows were loaded, yields null for both.
            configBefore = null;
            configAfter = null;
        }
    }

    /// <summary>
    /// 获取VIP商店物品信息（通过vip等级）
    /// </summary>
    /// <param name="nVIPLevel">VIP等级</param>
    /// <returns></returns>
    public CShopItemUnitConfig GetVIPShopItem(int nVIPLevel)
    {
        // Returns the first VIP row whose nShopLev equals the level, or null; with several
        // matches, the one returned depends on dictionary order.
        foreach (KeyValuePair<int, CShopItemUnitConfig> pair in mapConfig)
        {
            if (pair.Value != null)
            {
                if (pair.Value.nShopType == SHOP_TYPE_VIP && pair.Value.nShopLev == nVIPLevel)
                {
                    return pair.Value;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 获取武将碎片的商店购买信息（通过碎片类型id）
    /// </summary>
    /// <param name="nFragMentTypeID">武将碎片类型id</param>
    /// <returns></returns>
    public CShopItemUnitConfig GetShopItemByFragMentTypeID(int nFragMentTypeID)
    {
        // Only SHOP_TYPE_GENERALS_FRAGMENT_CONVERT rows are searched; returns null when the
        // fragment has no such row.
        foreach (KeyValuePair<int, CShopItemUnitConfig> pair in mapConfig)
        {
            if (pair.Value != null)
            {
                if (pair.Value.nShopType == SHOP_TYPE_GENERALS_FRAGMENT_CONVERT && pair.Value.nItemTypeID == nFragMentTypeID)
                {
                    return pair.Value;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 获取武将碎片的商店购买信息（通过碎片类型id）
    /// </summary>
    /// <param name="nShopType">最为优先的商店类型，注意碎片获取不要指定该类型warning</param>
    /// <returns></returns>
    public CShopItemUnitConfig GetShopItemConfigByItemType(int nItemTypeID, byte nShopType = 0)
    {
        // When a shop type is given, only a row in that shop counts, and nothing falls back to
        // other shops when none matches.
        if (nShopType > 0)
        {
            foreach (KeyValuePair<int, CShopItemUnitConfig> pair in mapConfig)
            {
                if (pair.Value != null)
                {
                    if (pair.Value.nShopType == nShopType && pair.Value.nItemTypeID == nItemTypeID)
                    {
                        return pair.Value;
                    }
                }
            }
        }
        else
        {
            List<CShopItemUnitConfig> configList = new List<CShopItemUnitConfig>();
            foreach (KeyValuePair<int, CShopItemUnitConfig> pair in mapConfig)
            {
                if (pair.Value != null)
                {
                    if (pair.Value.nItemTypeID == nItemTypeID)
                    {
                        configList.Add(pair.Value);
                    }
                }
            }
            // Without a shop type, a SHOP_TYPE_PIECES row wins over any other; an item sold in
            // shops 15 and 23 returns the shop 23 row.
            if (configList.Count > 0)
            {
                for (int i = 0; i < configList.Count; i++)
                { 
                    //优先碎片商店
                    if (configList[i].nShopType == SHOP_TYPE_PIECES)
                    {
                        return configList[i];
                    }
                }
                // With no pieces-shop row, the first collected match is returned, which follows
                // dictionary enumeration order.
                return configList[0];
            }
        }
        return null;
    }
    #endregion
}
