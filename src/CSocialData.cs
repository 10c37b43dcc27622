/*
 * Tracks the player's current social map and the other players seen on each map, and holds the
 * mine rob and revenge lists. Entering a map first clears that map's cached players and sends a
 * request. The server then answers with Sync* calls that rebuild the per-map lists and raise
 * GameWorld events, but only for the current map. The bEnterSocialMapByLogin flag decides whether
 * the player's own entry confirmation loads the scene, or whether the calling entry path has
 * already handled it. The mine queries clear their list before sending, so reply batches
 * accumulate from empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Network;

public class CSocialData : Singleton<CSocialData>
{
    public const int DEFAULT_WORLD_MAP_ID = 1000;
    public const int DEFAULT_FAMILY_MAP_ID = 1020;
    public const int DEFAULT_MINE_MAP_ID = 1021;
    public const int DEFAULT_FAMILY_PVP_MAP_ID = 1024;


    /// <summary>
    /// Map type codes compared against CConfig.Map.GetMapTypeByMapID in the IsIn*Map checks.
    /// </summary>
    public const int MAP_TYPE_DUPLICATE =   0;
    public const int MAP_TYPE_WORLD =       1;
    public const int MAP_TYPE_MINE =        2;
    public const int MAP_TYPE_FAMILY =      3;
    public const int MAP_TYPE_FAMILY_PVP = 4;
    
    /// <summary>
    /// When true, the player's own entry confirmation in SyncEnterMap does not load a scene; only
    /// EnterMap sets it back to false.
    /// </summary>
    private bool bEnterSocialMapByLogin = false;    //登录进入地图标识
    private int nMapIDCurrent = 0;                  //玩家当前地图ID

    /// <summary>
    /// Map ID to the players currently known on that map; one entry per player ID within a list.
    /// </summary>
    private Dictionary<int, List<CMapPlayerUnitData>> dictMapPlayerList = new Dictionary<int, List<CMapPlayerUnitData>>();

    public byte ucMinRobLeftTimes = 0;
    public byte ucMinRevengeLeftTimes = 0;

    public List<CMinItemUnitData> lstMinItem = new List<CMinItemUnitData>();

    /// <summary>
    /// Keyed by user ID so add messages overwrite and delete messages remove by ID.
    /// </summary>
    private Dictionary<long, CMinPlayerListUnitData> lstMinPlayer = new Dictionary<long, CMinPlayerListUnitData>(); 

    private List<CMinRevengePlayerListUnitData> lstMinRevengePlayer = new List<CMinRevengePlayerListUnitData>();

    public bool isMinAttackSuccess = false;

    public int nRefreshLeftCDTime = 0;

    public int bigMapFilterCityLevel = 0;


    public void Clear()
    {
        dictMapPlayerList.Clear();

        bigMapFilterCityLevel = 0;

        ucMinRevengeLeftTimes = 0;
        ucMinRobLeftTimes = 0;

        lstMinItem.Clear();
        lstMinPlayer.Clear();
        lstMinRevengePlayer.Clear();

        isMinAttackSuccess = false;
    }

    // 获取当前地图ID
    public int GetCurrentMapID()
    {
        return nMapIDCurrent;
    }

    // 获取当前地图的场景ID
    public int GetSceneID()
    {
        // Before any map is entered nMapIDCurrent is 0, so the scene of the default world map 1000
        // is used instead.
        int nMapID = nMapIDCurrent;
        if (nMapID == 0)
        {
            nMapID = DEFAULT_WORLD_MAP_ID;
        }

        return CConfig.Map.GetSceneIDByMapID(nMapID);
    }

    // 获取当前地图的类型
    public int GetCurrentMapType()
    {
        // Unlike GetSceneID, this passes 0 through unchanged when no map has been entered.
        return CConfig.Map.GetMapTypeByMapID(nMapIDCurrent);
    }

    public bool IsInWorldMap()
    {
        return GetCurrentMapType() == MAP_TYPE_WORLD;
    }

    public bool IsInMinMap()
    {
        return GetCurrentMapType() == MAP_TYPE_MINE;
    }

    public bool IsInFamilyMap()
    {
        return GetCurrentMapType() == MAP_TYPE_FAMILY;
    }

    public bool IsInGuildWarMap()
    {
        return GetCurrentMapType() == MAP_TYPE_FAMILY_PVP;
    }

    // 是否为有效社交玩家 不显示GM
    bool IsVaildPlayer(long nUserID, string strName)
    {
        // 自己
        if (nUserID == CData.playerInfo.nAccountID)
        {
            // The player's own entry is always kept, whatever the name.
            return true;
        }

        // GM
        if (strName.Length > 0 && strName.IndexOf('[') == 0 && strName.IndexOf(']') == strName.Length - 1)
        {
            // Names wrapped in square brackets are filtered out; e.g. "[Ab]" starts with '[' and
            // ends with ']' and is rejected, while "A[b]" is kept because '[' is not at index 0.
            return false;
        }

        return true;
    }

    // 加载社交场景
    void LoadSocialScene()
    {
        // Login, reconnect and newbie entry paths set the flag and either load the scene
        // themselves or skip loading, so only an entry through EnterMap loads here.
        if (!bEnterSocialMapByLogin)
        {         
            int nSceneID = CConfig.Map.GetSceneIDByMapID(nMapIDCurrent);
            
            Singleton<CSceneManager>.singleton.LoadSocialScene(nSceneID);
        }
    }

    //离开社交界面
    void LeaveSocialScene()
    {

    }

    // 进入地图 从静态文件读的社交地图
    public void EnterMap(int nMapID , short usLinkID = 0)
    {
        if (CSocialRole.controlRole != null)
        {
            // The controlled role is stopped before the map change so it is not left moving.
            CSocialRole.controlRole.StopToStand();
        }
        // Clearing the flag lets the server's confirmation of the player's own entry load the new
        // scene in LoadSocialScene.
        bEnterSocialMapByLogin = false;
        RequestEnterMap(nMapID, usLinkID);
    }

    public void EnterMapByNewbieGuideDrama()
    {
        int mapID = DEFAULT_WORLD_MAP_ID;
        bEnterSocialMapByLogin = true;

        // Sets the current map and loads the world scene locally without sending an enter-map
        // request.
        nMapIDCurrent = mapID;
        int nSceneID = CConfig.Map.GetSceneIDByMapID(mapID);

        Singleton<CSceneManager>.singleton.LoadSocialScene(nSceneID);
    }

    public void EnterMapByNewbieGuideDuplicate()
    {
        int mapID = DEFAULT_WORLD_MAP_ID;
        bEnterSocialMapByLogin = true;
        // Sends the request with the flag set, so the later self-entry confirmation will not load
        // a scene.
        RequestEnterMap(mapID, 0);
        nMapIDCurrent = mapID;
    }

    // 断线重连进入地图
    public void EnterMapByDisconnect(int nMapID)
    {

        bEnterSocialMapByLogin = true;
        RequestEnterMap(nMapID, 0);
        nMapIDCurrent = nMapID;
    }


    // 登录进入地图
    public void EnterMapByLogin(int nMapID)
    {
        // A map ID of 0 falls back to the default world map 1000.
        if (nMapID == 0)
        {
            nMapID = DEFAULT_WORLD_MAP_ID;
        }

        bEnterSocialMapByLogin = true;
        RequestEnterMap(nMapID, 0);
        nMapIDCurrent = nMapID;

        // The scene is loaded here directly because the flag makes the later self-entry
        // confirmation skip LoadSocialScene.
        int nSceneID = CConfig.Map.GetSceneIDByMapID(nMapIDCurrent);
        Singleton<CSceneManager>.singleton.LoadSocialScene(nSceneID);
    }

    // 请求进入地图
    void RequestEnterMap(int nMapID, short usLinkID)
    {
        // Drops the cached players of the target map so the server's replies rebuild the list from
        // scratch.
        ClearMapPlayerList(nMapID);
        CMsgPlayerMapOpt msg = new CMsgPlayerMapOpt();
        msg.Create((byte)Network.enPlayerMapOpt.PLAYER_INTO_MAP, CData.playerInfo.nAccountID, nMapID, usLinkID);
        Singleton<Network.NetworkMgr>.singleton.SendMsg(msg);
    }

    // 同步玩家进入地图（自己和其他玩家）
    public void SyncEnterMap(Network.stPlayerMapOpt opt)
    {
        if (opt != null)
        {
            // 创建新的玩家数据
            CMapPlayerUnitData data = new CMapPlayerUnitData();
            data.nPlayerID          = opt.nPlayerID;
            data.nPosX              = opt.nPosX;
            data.nPosY              = opt.nPosY;
            data.nPosZ              = opt.nPosZ;
            data.usDirection        = opt.usDirection;
            data.ucStatus           = opt.ucStatus;
            data.nGeneralsTypeID    = opt.nGeneralsTypeID;
            data.nGeneralsSkinID    = opt.nGeneralsSkinID;
            data.nCorpsID           = opt.nCorpsID;
            data.nVipLev            = opt.nVipLev;
            data.nUserLev           = opt.nUserLev;
            data.nTitle             = opt.nTitle;			    // 称号
            data.nMountID           = opt.nMountID;
            data.strPlayerName      = opt.strPlayerName;
            data.strCorpName        = opt.strCorpName;

            // 添加进入地图玩家
            AddMapPlayerList(opt.nMapID, data);

            // The player's own entry makes that map current before the check below, so the own
            // entry always raises EnterMapSync.
            if (opt.nPlayerID == CData.playerInfo.nAccountID)
            {
                nMapIDCurrent = opt.nMapID;
                LoadSocialScene();
            }

            // 通知玩家进入地图
            if (opt.nMapID == nMapIDCurrent)
            {
                EventDispatcher.GameWorld.DispatchEvent("EnterMapSync", new object[] { opt.nPlayerID });
            }
        }
        // Raised for every call, including a null reply.
        EventDispatcher.GameWorld.DispatchEvent("enterMapComplete", new object[] { "enterMapComplete" });
    }

    // 同步玩家离开地图
    public void SyncLeaveMap(Network.stPlayerMapOpt opt)
    {
        //  删除离开地图玩家
        DelMapPlayerByLeaveMap(opt.nMapID, opt.nPlayerID);

        // 通知玩家离开地图
        if (opt.nMapID == nMapIDCurrent)
        {
            // Events are raised only for the current map, although the cache of other maps is
            // still updated above.
            EventDispatcher.GameWorld.DispatchEvent("LeaveMapSync", new object[] { opt.nPlayerID });
        }
    }

    // 同步社交地图玩家更新
    public void SyncMapPlayerUpdate(Network.stPlayerMapOpt opt)
    {
        // Updates for maps other than the current one are dropped entirely and not cached.
        if (opt.nMapID != GetCurrentMapID())
        {
            return;
        }

        CMapPlayerUnitData data = GetMapPlayerByID(opt.nMapID, opt.nPlayerID);
        if (data != null)
        {
            // Existing entries are updated in place, so references already held elsewhere see the
            // new values.
            data.nPosX = opt.nPosX;
            data.nPosY = opt.nPosY;
            data.nPosZ = opt.nPosZ;
            data.usDirection = opt.usDirection;
            data.ucStatus = opt.ucStatus;
            data.nGeneralsTypeID = opt.nGeneralsTypeID;
            data.nGeneralsSkinID = opt.nGeneralsSkinID;
            data.nVipLev = opt.nVipLev;
            data.nUserLev = opt.nUserLev;
            data.nTitle = opt.nTitle;				// 称号
            data.nCorpsID = opt.nCorpsID;
            data.nMountID = opt.nMountID;
            data.strPlayerName = opt.strPlayerName;
            data.strCorpName = opt.strCorpName;
        }
        else
        {
            // 创建新的玩家数据
            data = new CMapPlayerUnitData();
            data.nPlayerID = opt.nPlayerID;
            data.nPosX = opt.nPosX;
            data.nPosY = opt.nPosY;
            data.nPosZ = opt.nPosZ;
            data.usDirection = opt.usDirection;
            data.ucStatus = opt.ucStatus;
            data.nGeneralsTypeID = opt.nGeneralsTypeID;
            data.nGeneralsSkinID = opt.nGeneralsSkinID;
            data.nCorpsID = opt.nCorpsID;
            data.nVipLev = opt.nVipLev;
            data.nUserLev = opt.nUserLev;
            data.nTitle = opt.nTitle;				// 称号
            data.nMountID = opt.nMountID;
            data.strPlayerName = opt.strPlayerName;
            data.strCorpName = opt.strCorpName;

            // 添加进入地图玩家
            AddMapPlayerList(opt.nMapID, data);

            // 通知玩家进入地图
            if (opt.nMapID == nMapIDCurrent)
            {
                EventDispatcher.GameWorld.DispatchEvent("EnterMapSync", new object[] { opt.nPlayerID });
            }
        }

        // Raised after both the in-place update and the creation branch.
        EventDispatcher.GameWorld.DispatchEvent("UpdateMapSync", new object[] { opt.nPlayerID });
    }
    
    //已经修改过名字的要同步到自己窗口中
    public void SyncMapPlayerUpdateSelf()
    {
        // Rewrites the player's own cached name on every map from CData.playerInfo.
        foreach (KeyValuePair<int, List<CMapPlayerUnitData>> item in dictMapPlayerList)
        {
            List<CMapPlayerUnitData> lstMapPlayer = item.Value;
            foreach (CMapPlayerUnitData mapPlayer in lstMapPlayer)
            {
                if (mapPlayer.nPlayerID == CData.playerInfo.nAccountID)
                {
                    mapPlayer.strPlayerName = CData.playerInfo.strPlayerName;
                }
            }
        }
    }

    //  离开地图删除玩家处理
    void DelMapPlayerByLeaveMap(int nMapID, long nPlayerID)
    {
        // The player's own departure drops the whole map list; DelMapPlayerList ignores the
        // player's own ID, so it cannot be used here.
        if (nPlayerID == CData.playerInfo.nAccountID)
        {
            ClearMapPlayerList(nMapID);
        }
        else
        {
            DelMapPlayerList(nMapID, nPlayerID);
        }
    }

    // 同步社交地图玩家列表
    public void SyncMapPlayerList(Network.stMapPlayerList opt)
    {
        if (opt == null)
        {
            return;
        }

        // Merged into any existing list for that map instead of replacing it.
        AddMapPlayerList(opt.nMapID, opt.lstList);
    }

    // 获取玩家自己对应的地图玩家
    public CMapPlayerUnitData GetHeroMapPlayer()
    {
        // Returns null when the player's own entry is not cached for the current map.
        return GetMapPlayerByID(GetCurrentMapID(), CData.playerInfo.nAccountID);
    }

    // 获取社交玩家数据
    public CMapPlayerUnitData GetMapPlayerByID(int nMapID, long nPlayerID)
    {
        // Linear search by player ID; returns null for an unknown map or player.
        if (dictMapPlayerList.ContainsKey(nMapID))
        {
            List<CMapPlayerUnitData> lstMapPlayer = dictMapPlayerList[nMapID];
            foreach (CMapPlayerUnitData data in lstMapPlayer)
            {
                if (data.nPlayerID == nPlayerID)
                {
                    return data;
                }
            }
        }

        return null;
    }

    public List<CMapPlayerUnitData> GetAllMapPlayerByMapID(int nMapID)
    {
        if (dictMapPlayerList.ContainsKey(nMapID))
        {
            // Returns the live cached list, so changes made by callers alter the cache.
            return dictMapPlayerList[nMapID];
        }
        else
        {
            // A fresh empty list that is not stored, so adding to it has no effect on the cache.
            return new List<CMapPlayerUnitData>();
        }
    }

    //分地图过滤创建及删players
    void AddMapPlayerToList(List<CMapPlayerUnitData> lstMapPlayer, CMapPlayerUnitData mapPlayer)
    {
        // Null entries and filtered names are skipped, so they never reach the list.
        if (mapPlayer == null ) return;

        if (!IsVaildPlayer(mapPlayer.nPlayerID, mapPlayer.strPlayerName))
        {
            return;
        }

        bool bExistList = false;
        for (int i = 0; i < lstMapPlayer.Count; i++)
        {
            if(lstMapPlayer[i].nPlayerID == mapPlayer.nPlayerID)
            {
                bExistList = true;
                // An existing ID is replaced in its current position rather than appended, keeping
                // one entry per player.
                lstMapPlayer[i] =  mapPlayer;
                break;
            }
        }

        if(!bExistList)
        {
            lstMapPlayer.Add(mapPlayer);
        }
       
    }

    // 更新玩家地图列表
    void AddMapPlayerList(int nMapID, CMapPlayerUnitData mapPlayer)
    {
        if (dictMapPlayerList.ContainsKey(nMapID))
        {
            List<CMapPlayerUnitData> lstMapPlayer = dictMapPlayerList[nMapID];
            AddMapPlayerToList(lstMapPlayer, mapPlayer);
        }
        else
        {
            // The list is registered even when the player was filtered out, leaving an empty list
            // for that map.
            List<CMapPlayerUnitData> lstMapPlayer = new List<CMapPlayerUnitData>();
            AddMapPlayerToList(lstMapPlayer, mapPlayer);
            dictMapPlayerList.Add(nMapID, lstMapPlayer);
        }
    }

    void AddMapPlayerList(int nMapID, List<stMapPlayerListSub> lstMapPlayerCur)
    {
        List<CMapPlayerUnitData> lstMapPlayer = null;
        if (dictMapPlayerList.ContainsKey(nMapID))
        {
            lstMapPlayer = dictMapPlayerList[nMapID];
        }
        else
        {
            lstMapPlayer = new List<CMapPlayerUnitData>();
            dictMapPlayerList.Add(nMapID, lstMapPlayer);
        }

        // Each entry is converted and run through the same filter and de-duplication as single
        // entries.
        foreach (stMapPlayerListSub tmp in lstMapPlayerCur)
        {
            CMapPlayerUnitData data = new CMapPlayerUnitData();

            data.nPlayerID          = tmp.nPlayerID;
            data.nPosX              = tmp.nPosX;
            data.nPosY              = tmp.nPosY;
            data.nPosZ              = tmp.nPosZ;
            data.usDirection        = tmp.usDirection;
            data.ucStatus           = tmp.ucStatus;
            data.nGeneralsTypeID    = tmp.nGeneralsTypeID;
            data.nGeneralsSkinID    = tmp.nGeneralsSkinID;
            data.nVipLev            = tmp.nVipLev;
            data.nUserLev           = tmp.nUserLev;
            data.nTitle             = tmp.nTitle;				// 称号
            data.nMountID           = tmp.nMountID;
            data.strPlayerName      = tmp.strPlayerName;
            data.strCorpName        = tmp.strCorpName;

            AddMapPlayerToList(lstMapPlayer, data);
        }
    }

    // 删除玩家地图列表
    public void DelMapPlayerList(int nMapID, long nPlayerID)
    {
        // The player's own entry is never removed by this method.
        if (nPlayerID == CData.playerInfo.nAccountID)
        {
            return;
        }

        if (dictMapPlayerList.ContainsKey(nMapID))
        {
            List<CMapPlayerUnitData> lstMapPlayer = dictMapPlayerList[nMapID];

            foreach (CMapPlayerUnitData data in lstMapPlayer)
            {
                if (data.nPlayerID == nPlayerID)
                {
                    // Removing inside the foreach is followed at once by break, so enumeration
                    // does not continue over the changed list.
                    lstMapPlayer.Remove(data);
                    break;
                }
            }
        }
    }

    // 清空玩家地图列表
    void ClearMapPlayerList(int nMapID)
    {
        if (dictMapPlayerList.ContainsKey(nMapID))
        {
            dictMapPlayerList.Remove(nMapID);
        }
    }

    // 自己本地位置改变
    public void MapPlayerMove(int nMapID, int nPosX, int nPosY, int nPosZ, short usDirection)
    {
        // Only sends the new position; the local cache is not changed here.
        CMsgPlayerMove msg = new CMsgPlayerMove();

        msg.Create(CData.playerInfo.nAccountID, nMapID, nPosX, nPosY, nPosZ, usDirection);
        Singleton<Network.NetworkMgr>.singleton.SendMsg(msg);
    }

    // 同步玩家位置移动
    public void SyncMapPlayerMove(Network.stPlayerMove opt)
    {
        if (opt == null)
        {
            return;
        }

        // Players not in the cache are not added, but the move event below is still raised for the
        // current map.
        CMapPlayerUnitData data = GetMapPlayerByID(opt.nMapID, opt.nPlayerID);
        if (data != null)
        {
            data.nPosX          = opt.nPosX;
            data.nPosY          = opt.nPosY;
            data.nPosZ          = opt.nPosZ;
            data.usDirection    = opt.usDirection;
        }

        // 通知玩家移动
        if (opt.nMapID == nMapIDCurrent)
        {
            // Direction is cast to int in the event payload.
            EventDispatcher.GameWorld.DispatchEvent("MapPlayerMoveSync", new object[] { opt.nPlayerID, opt.nPosX, opt.nPosY, opt.nPosZ, (int)opt.usDirection });
        }
    }

    // 更新自己的大地图模型换肤
    public void UpdateSelfWorldSkin(int nGeneralsType, int nWorldSkin)
    {
        // Does nothing if the player's own entry is not cached for the current map.
        CMapPlayerUnitData data = GetHeroMapPlayer();
        if (data != null)
        {
            data.nGeneralsTypeID = nGeneralsType;
            data.nGeneralsSkinID = nWorldSkin;
        }
    }

    // 查询内服大地图消息接收开关同步
    public void QuerySyncRecvBigWorldMsg(bool bRecv)
    {
        CMsgAction msg = new CMsgAction();
        // The flag is sent as 1 for receive and 0 for not receive.
        msg.Create((byte)Network.EActionType.ACTION_TALK_BIGWORLD, bRecv ? 1 : 0, 0);
        Singleton<Network.NetworkMgr>.singleton.SendMsg(msg);
    }

    // 查询攻城信息
    public void QueryMinInfo()
    {
        ClearMinInfo();
        CMsgQueryMinInfo msg = new CMsgQueryMinInfo();
        msg.Create();
        Singleton<Network.NetworkMgr>.singleton.SendMsg(msg);
    }

    public void ClearMinInfo()
    {
    }

    public void UpdateMinInfo(Network.stMinInfo opt)
    {
        // The reply is not stored; listeners of the QueryMinInfo event receive it as is.
        EventDispatcher.GameWorld.DispatchEvent("QueryMinInfo", new object[] { opt });
    }

    // 查询攻城物品
    public void QueryMinItemInfo()
    {
        // Cleared before sending so that reply batches in UpdateMinItem accumulate from empty.
        lstMinItem.Clear();
        CMsgQueryMinItem msg = new CMsgQueryMinItem();
        msg.Create();
        Singleton<Network.NetworkMgr>.singleton.SendMsg(msg);
    }

    public void UpdateMinItem(Network.stMinItem opt)
    {
        // Replies can come in several batches; each batch is appended, and sorting waits for the
        // end flag.
        foreach (Network.stMinItemSub tmp in opt.min_item_list)
        {
            CMinItemUnitData data = new CMinItemUnitData();
            data.nItemTypeID = tmp.nItemTypeID;
            data.nAmount = tmp.nAmount;

            lstMinItem.Add(data);
        }

        //收到数据后从左到右进行排序
        if (lstMinItem.Count > 0 && opt.ucEndFlag == (byte)EProState.PRO_QUERY_END_FLG)
        {
            SortMinItems(ref lstMinItem);
        }
    }

    /// <summary>
    /// Bubble sort that puts item type IDs of 5 or less first, and orders each group by descending
    /// ID. For example [7, 3, 5] becomes [7, 5, 3], then [5, 7, 3], then [5, 3, 7]. A null earlier
    /// element never causes a swap.
    /// </summary>
    void SortMinItems(ref List<CMinItemUnitData> lstItem)
    {
        for (int i = 1; i < lstItem.Count; ++i)
        {
            for (int j = lstItem.Count - 1; j >= i; --j)
            {
                bool bSwap = false;

                CMinItemUnitData before = lstItem[j - 1];
                CMinItemUnitData after = lstItem[j];
                if (before != null)
                {
                    if (before.nItemTypeID <= 5 && after.nItemTypeID <= 5)
                    {
                        if (after.nItemTypeID > before.nItemTypeID)
                        {
                            bSwap = true;
                        }
                    }
                    else if (before.nItemTypeID > 5 && after.nItemTypeID > 5)
                    {
                        if (after.nItemTypeID > before.nItemTypeID)
                        {
                            bSwap = true;
                        }
                    }
                    else if (before.nItemTypeID > 5 && after.nItemTypeID <= 5)
                    {
                        bSwap = true;
                    }
                }

                if (bSwap)
                {
                    CMinItemUnitData temp = new CMinItemUnitData();
                    temp = lstItem[(j - 1)];
                    lstItem[(j - 1)] = lstItem[j];
                    lstItem[j] = temp;
                }
            }
        }
    }

    public void MinAttackAsk(long nPlayerID)
    {
        CMsgMinOccupy msg = new CMsgMinOccupy();
        msg.Create((byte)enMinOccupyOpt.OPT_ATTACK,nPlayerID);
        Singleton<Network.NetworkMgr>.singleton.SendMsg(msg);
    }

    //发送请求查看竞技场核心战斗数据命令
    public void QueryArenaKernel()
    {
        CMsgQueryArenaKernel msg = new CMsgQueryArenaKernel();
        msg.Create();
        Singleton<Network.NetworkMgr>.singleton.SendMsg(msg);
    }

    // 查询攻城玩家
    public void QueryMinPlayerInfo()
    {
        lstMinPlayer.Clear();
        CMsgQueryMinPlayerList msg = new CMsgQueryMinPlayerList();
        msg.Create();
        Singleton<Network.NetworkMgr>.singleton.SendMsg(msg);
    }

    public void UpdateMinPlayerList(Network.stMinPlayerList opt)
    {
        // Add list types insert or overwrite by user ID, the delete type removes by ID, and any
        // other type leaves the dictionary unchanged.
        foreach (Network.stMinPlayerListSub tmp in opt.playerList)
        {
            CMinPlayerListUnitData data = new CMinPlayerListUnitData();
            data.n64UserID = tmp.n64UserID;
            data.ucLev = tmp.ucLev;
            data.ucVipLev = tmp.ucVipLev;
            data.nForce = tmp.nForce;
            data.strPlayerName = tmp.strPlayerName;

            if (opt.ucType == (byte)enMinPlayerList.LIST_ADD_ATTACK_LIST ||
            opt.ucType == (byte)enMinPlayerList.LIST_ADD_REVENGE_LIST)
            {
                if (lstMinPlayer.ContainsKey(data.n64UserID))
                {
                    lstMinPlayer[data.n64UserID] = data;
                }
                else
                {
                    lstMinPlayer.Add(data.n64UserID, data);
                }
            }
            else if (opt.ucType == (byte)enMinPlayerList.LIST_DEL_ATTACK_LIST)
            {
                lstMinPlayer.Remove(data.n64UserID);
            }
        }
    }

    public List<CMinPlayerListUnitData> GetMinPlayerList()
    {
        // Returns a new list of the non-null values, in the dictionary's enumeration order;
        // changing it does not affect the cache.
        List<CMinPlayerListUnitData> lstTemp = new List<CMinPlayerListUnitData>();
        foreach (KeyValuePair<long, CMinPlayerListUnitData> item in lstMinPlayer)
        {
            if (item.Value != null)
            {
                lstTemp.Add(item.Value);
            }
        }
        return lstTemp;
    }

    public void QueryMinRevengePlayerInfo()
    {
        lstMinRevengePlayer.Clear();
        CMsgQueryMinRevengePlayerList msg = new CMsgQueryMinRevengePlayerList();
        msg.Create();
        Singleton<Network.NetworkMgr>.singleton.SendMsg(msg);
    }

    public void UpdateMinRevengePlayerList(Network.stMinRevengePlayerList opt)
    {
        // Entries are appended without any check for duplicates; QueryMinRevengePlayerInfo clears
        // the list before each query.
        foreach (Network.stMinRevengePlayerListSub tmp in opt.minRevengePlayerList)
        {
            CMinRevengePlayerListUnitData data = new CMinRevengePlayerListUnitData();
            data.n64UserID = tmp.n64UserID;
            data.nLookface = tmp.nLookface;
            data.nForce = tmp.nForce;
            data.nFightTime = tmp.nFightTime;
            data.nTypeID = tmp.nTypeID;
            data.nAmount = tmp.nAmount;
            data.strPlayerName = tmp.strPlayerName;

            lstMinRevengePlayer.Add(data);
        }
    }

    public List<CMinRevengePlayerListUnitData> GetMinRevengePlayerList()
    {
        // Returns the live list rather than a copy.
        return lstMinRevengePlayer;
    }

    public int GetMinLeftTimes()
    {
        int nTimes = 0;
        // Takes the left times of the first MIN_ROB activity config in the begin state; if none is
        // in that state the result is 0.
        List<CFixAcitivityUnitConfig> lstConfig = CConfig.fixActivity.GetActivityByFunOpenID((int)EActivity.MIN_ROB);

        for (int i = 0; i < lstConfig.Count; i++)
        {
            if (lstConfig[i].GetState() == (int)EFixActivityState.STATE_BEGIN)
            {
                nTimes = lstConfig[i].GetLeftTimes();
                break;
            }
        }

        return nTimes;
    }

    public void MinRobFight()
    {
        // Checks run in order: rob times, then activity time of 0, then under 60, each showing its
        // own tip and stopping before the attack request.
        if (ucMinRobLeftTimes <= 0)
        {
            CUIPanelContral.ShowTipByKey("MinNoRobTimes");
            return;
        }

        if (GetMinLeftTimes() == 0)
        {
            CUIPanelContral.ShowTipByKey("MinTimeIsUp");
            return;   
        }

        if (GetMinLeftTimes() < 60)
        {
            CUIPanelContral.ShowTipByKey("MinRobNoLeftTime");
            return;
        }

        // The attack target is the user ID stored in CGlobalData.nPlayerOperaUesrID.
        CData.social.MinAttackAsk(CGlobalData.nPlayerOperaUesrID);
    }

}
