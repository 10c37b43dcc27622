/*
 * Caches world monsters, the monster activity state, the battle cooldown end time and the next
 * refresh time, and raises GameWorld events when they change. UpdateMonsterList rebuilds the
 * gather-monster map from a full list, and UpdateActivifyData then applies status changes to
 * existing entries. UpdateActivifyState stores the activity state and clears both monster maps
 * when the activity ends. Fight and cooldown requests go out through the network manager and the
 * player-info cooldown queries.
 */
using System.Collections.Generic;
using Network;

/// <summary>
/// 世界怪物相关数据
/// </summary>
public class CWorldMonsterData : Singleton<CWorldMonsterData>
{
    /// <summary>
    /// 怪物类型 采集怪
    /// </summary>
    public const int MONSTER_TYPE_ACTIVE = 1;
    /// <summary>
    /// 怪物类型 宝箱怪
    /// </summary>
    public const int MONSTER_TYPE_TREASURE = 2;

    /// <summary>
    /// 怪物状态 空闲
    /// </summary>
    public const int MONSTER_STATE_FREE = 0;
    /// <summary>
    /// 怪物状态 战斗中
    /// </summary>
    public const int MONSTER_STATE_BATTLE = 1;
    /// <summary>
    /// 怪物状态 Miss了 被抢了或者被攻打的
    /// </summary>
    public const int MONSTER_STATE_DEAD = 2;

    /// <summary>
    /// 怪物分类 普通怪
    /// </summary>
    public const int MONSTER_CLASSIFY_NORMAL = 1;
    /// <summary>
    /// 怪物分类 精英怪
    /// </summary>
    public const int MONSTER_CLASSIFY_ESSENCE = 2;
    /// <summary>
    /// 怪物分类 Boss
    /// </summary>
    public const int MONSTER_CLASSIFY_BOSS = 3;
    /// <summary>
    /// 采集怪物缓存
    /// </summary>
    private Dictionary<int, CWorldMonsterUnitData> mapMonster = new Dictionary<int, CWorldMonsterUnitData>();

    /// <summary>
    /// 宝箱怪物列表 列表项var：CWorldMonsterUnitData
    /// </summary>
    private Dictionary<int, CWorldMonsterUnitData> mapTreasureMonster = new Dictionary<int, CWorldMonsterUnitData>();

    /// <summary>
    /// 采集怪物活动状态
    /// </summary>
    private int m_nActifvifyState = 0;     //@see ACTIFVIFY_WORLD_MONSTER_STATE

    /// <summary>
    /// 战斗CD结束的时间
    /// </summary>
    private int m_nBattleCDTime = 0;

    /// <summary>
    /// 下次刷新时间
    /// </summary>
    private int m_nLastRefreshTime = 0;
    
    /// <summary>
    /// 清理缓存的数据
    /// </summary>
    public void Clear()
    {
        mapMonster.Clear();
        mapTreasureMonster.Clear();
    }

    /// <summary>
    /// 更新采集怪物怪物列表
    /// </summary>
    /// <param name="st"></param>
    public void UpdateMonsterList(stWorldMonsterList st)
    {
        if (st != null)
        {
            // Stored in m_nLastRefreshTime and returned by GetNextRefreshTime.
            m_nLastRefreshTime = st.nNextRefreshTime;
            mapMonster.Clear();

            for (int i = 0; i < st.subList.Count; ++i)
            {
                CWorldMonsterUnitData data = new CWorldMonsterUnitData();

                // Every entry from this list is typed as a gather monster, which is the type
                // GetAllActivifyMonster filters on.
                data.nMonsterType = MONSTER_TYPE_ACTIVE;
                data.nID = st.subList[i].nID;
                data.nBatchID = st.subList[i].nBatchID;
                data.nNpcID = st.subList[i].nNpcID;
                data.nStatus = st.subList[i].ucStatus;
                // Called after nNpcID and the other fields have been assigned.
                data.InitConfigData();

                // Duplicate IDs in one response keep the last entry instead of throwing.
                if (mapMonster.ContainsKey(data.nID))           //防止报错
                {
                    mapMonster[data.nID] = data;
                }
                else
                {
                    mapMonster.Add(data.nID, data);                         //防止异常情况
                }
            }

            // Dispatched once, after the whole map is rebuilt, not once per entry.
            EventDispatcher.GameWorld.DispatchEvent("strWorldMonsterNpcUpdateList");
        }
    }

    public int GetNextRefreshTime()
    {
        return m_nLastRefreshTime;
    }

    /// <summary>
    /// 更新采集怪活动
    /// </summary>
    /// <param name="st"></param>
    public void UpdateActivifyData(stWorldMonsterList st)
    {
        if (st != null)
        {
            for (int i = 0; i < st.subList.Count; ++i)
            {
                // Status 2, the MONSTER_STATE_DEAD value, removes the monster instead of updating
                // it.
                if (st.subList[i].ucStatus == 2)
                {
                    RemoveMonsterData(st.subList[i].nID);                       //移除相应的采集boss
                }
                else
                {
                    int nMonsterID = st.subList[i].nID;
                    // Statuses for IDs not in the cache are ignored, so this method never adds
                    // monsters; only UpdateMonsterList does.
                    if (mapMonster.ContainsKey(nMonsterID))
                    {
                        mapMonster[nMonsterID].nStatus = st.subList[i].ucStatus;           //同步怪物状态

                        // The event carries the monster ID so listeners can update that single
                        // monster.
                        EventDispatcher.GameWorld.DispatchEvent("strWorldMonsterNpcStateSync", nMonsterID);
                    }
                }
            }
        }
    }

    public void RemoveMonsterData(int nID)
    {
        // The remove event fires only when an entry was actually removed.
        if (mapMonster.ContainsKey(nID))
        {
            mapMonster.Remove(nID);
            EventDispatcher.GameWorld.DispatchEvent("strWorldMonsterNpcRemove", nID);
        }
    }

    /// <summary>
    /// 根据ID获取相应的怪物数据
    /// </summary>
    public CWorldMonsterUnitData GetMonsterByID(int nID)
    {
        if (mapMonster.ContainsKey(nID))
        {
            return mapMonster[nID];
        }
        return null;
    }

    /// <summary>
    /// 获取所有采集怪物信息
    /// </summary>
    public List<CWorldMonsterUnitData> GetAllActivifyMonster()
    {
        List<CWorldMonsterUnitData> newlist = new List<CWorldMonsterUnitData>();
        foreach (KeyValuePair<int, CWorldMonsterUnitData> pair in mapMonster)      //采集怪物
        {
            // Also filters by type, although UpdateMonsterList assigns the gather type to every
            // entry.
            if (pair.Value != null && pair.Value.nMonsterType == MONSTER_TYPE_ACTIVE)
            {
                newlist.Add(pair.Value);
            }
        }
        return newlist;
    }

    /// <summary>
    /// 获取所有宝箱怪物信息
    /// </summary>
    public List<CWorldMonsterUnitData> GetAllTreasureMonster()
    {
        List<CWorldMonsterUnitData> newlist = new List<CWorldMonsterUnitData>();
        foreach (KeyValuePair<int, CWorldMonsterUnitData> pair in mapTreasureMonster)      //宝箱怪物
        {
            if (pair.Value != null && pair.Value.nMonsterType == MONSTER_TYPE_TREASURE)
            {
                newlist.Add(pair.Value);
            }
        }
        return newlist;
    }

    /// <summary>
    /// 刷新世界采集怪活动状态
    /// </summary>
    public void UpdateActivifyState(int nState)
    {
        m_nActifvifyState = nState;

        // The end state clears both maps before the end event, so listeners see an empty cache.
        // Other values are only stored.
        if (nState == (int)GameDefine.ACTIFVIFY_WORLD_MONSTER_STATE.ACTIFVIFY_END)
        {
            Clear();

            EventDispatcher.GameWorld.DispatchEvent("strWorldMonsterActivifyEnd");
        }
        else if (nState == (int)GameDefine.ACTIFVIFY_WORLD_MONSTER_STATE.ACTIFVIFY_START)
        {
            EventDispatcher.GameWorld.DispatchEvent("strWorldMonsterActivifyStart");
        }
    }

    /// <summary>
    /// 获取世界怪物活动状态
    /// </summary>
    public int GetActivifyState()
    {
        return m_nActifvifyState;
    }

    /// <summary>
    /// 攻打世界怪物(采集怪物，精英怪，boss怪物)
    /// </summary>
    /// <param name="nMonsterID"></param>
    public void SendFightWorldMonster(int nMonsterID)
    {
        // Sends only the monster ID; no local state changes.
        CMsgFightWorldMonster msg = new CMsgFightWorldMonster();
        msg.Create(nMonsterID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 更新战斗冷却时间
    /// </summary>
    public void SetCDTime(int nCDTime)
    {
        // Stores the value as given and notifies listeners; GetCDTime returns it unchanged.
        m_nBattleCDTime = nCDTime;

        EventDispatcher.GameWorld.DispatchEvent("strWorldMonsterBattleCDTimeSync");
    }

    /// <summary>
    /// 获取结束战斗CD的时间
    /// </summary>
    public int GetCDTime()
    {
        return m_nBattleCDTime;
    }
    /// <summary>
    /// 询问战斗CD
    /// </summary>
    public void QueryWorldMonsterCDTime()
    {
        // Asks for the single world-monster free cooldown type through player info.
        List<int> question = new List<int>();
        question.Add((int)GameDefine.CTIMER_ASK_TYPE.CD_ASK_WORLD_MONSTER_FREE);
        CData.playerInfo.QueryCDInfo(question);
    }
    /// <summary>
    /// 清理战斗CD
    /// </summary>
    public void ClearWorldMonsterCDTime()
    {
        // Uses the same single cooldown type as QueryWorldMonsterCDTime, but clears it.
        List<int> question = new List<int>();
        question.Add((int)GameDefine.CTIMER_ASK_TYPE.CD_ASK_WORLD_MONSTER_FREE);
        CData.playerInfo.ClearCDAsk(question);
    }
}
