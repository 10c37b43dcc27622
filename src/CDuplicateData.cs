/*
 * Keeps the client's state for the duplicate modes and their boss, team, treasure, NMRQ and BGMZ
 * features, and sends the requests that change or refresh it. Request methods build a CMsg*
 * message and hand it to NetworkMgr. Sync, Update and Set methods take the server structs, copy
 * them into fields, dictionaries and lists, and often fire an EventDispatcher.GameWorld event so
 * views can read the new values. dictDuplicateStar holds per-duplicate stars and, under chapter
 * IDs, chapter totals. Those totals and the reward bit masks in dictDuplicateReward feed
 * disChapterAwardFlags. Chapter layout is read from CConfig on first use and cached in
 * m_duplicateChapter.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;

/// <summary>
/// 副本数据类
/// </summary>
public class CDuplicateData : Singleton<CDuplicateData>
{
    //普通副本当前节点
    private Dictionary<int, int> dictDuplicateStar = new Dictionary<int, int>();
    /// <summary>
    /// SyncNormalDuplicateStep sets this from opt.nDuplicateID. While it is 0,
    /// GetNormalMaxDuplicateID returns the first duplicate of chapter 101.
    /// </summary>
    public int nNormalDuplicateStep;

    /// <summary>
    /// Essence counterpart of nNormalDuplicateStep, set by SyncEssenceDuplicateStep.
    /// NeedQueryDuplicateStar checks type-1 duplicates against it, and GetEssenceMaxDuplicateID
    /// starts from chapter 701 while it is 0.
    /// </summary>
    public int nEssenceDuplicateStep;
    public int nMilitrayDuplicateStep;
    /// <summary>
    /// GetNextMilitrayDuplicateConfig recomputes this as a side effect: it zeroes the value, then
    /// sets it from nMilitrayDuplicateStep. GetNextMilitrayDuplicateBossConfig reads it, so that
    /// method only sees a current value after GetNextMilitrayDuplicateConfig has run.
    /// </summary>
    public int nMilitrayDuplicateNextStep;
    public int nMilitrayDuplicateResetTimes;
    public int nMilitrayDuplicatePurchaseResetTimes;
    public int nMilitrayDuplicateHighestLevelID;   //军团副本历史最高关
    /// <summary>
    /// SyncExpeditionDuplicateData writes this from one reply, together with
    /// nExpeditionSweepDuplicateID (nData1) and nExpeditionBoxContinueDrawTimes (nData3).
    /// </summary>
    public int nExpeditionDuplicateStep;
    public int nExpeditionDuplicateResetTimes;
    public int nExpeditionDuplicateID;    //当前层
    public int nExpeditionHighestID;      //远征最高关
    public int nExpeditionSweepDuplicateID;
    public int nExpeditionBoxContinueDrawTimes;
    public int nExpeditionSelectedDuplicateid;

    public int nStateDuplicateID;      //当前所在副本 0为世界

    /// <summary>
    /// Values are bit masks: CheckDuplicateGetReward reads bit n as reward tier n already taken.
    /// UpdateDuplicateRewardStatus and UpdateChapterStarAndAwardInfo write them, keyed by chapter
    /// ID.
    /// </summary>
    private Dictionary<int, short> dictDuplicateReward = new Dictionary<int, short>();    //副本奖励状态
    /// <summary>
    /// Only UpdateDuplicateFigthTimes writes here. GetDuplicateFightTimes returns 0 for an ID that
    /// has no entry, so a 0 can mean none left or not yet reported.
    /// </summary>
    private Dictionary<int, int> duplicate_fight_times_map = new Dictionary<int, int>();  //副本剩余战斗次数
    /// <summary>
    /// UpdateDuplicateBuyTimes overwrites an entry with the server value.
    /// BuyNormalDuplicateFightTimes adds one locally, starting at 1 for an ID seen for the first
    /// time.
    /// </summary>
    private Dictionary<int, int> m_duplicateBuyTimesDic = new Dictionary<int, int>();    //副本购买战斗次数

    /// <summary>
    /// UpdateDuplicateTeamLeftAndBuyTimes writes both team counters together;
    /// UpdateDuplicateTeamBuyTimes changes only the buy count.
    /// </summary>
    public int nDuplicateTeamFightTimes; 
    public int m_nDuplicateTeamBuyTimes;
    public bool iSeletedRewardOne = true;

    public CDuplicateData()
    {
    }

    /// <summary>
    /// Resets the player's state in the regions below, and the duplicate selection fields kept in
    /// static CGlobalData. Only the fields named here are reset. For example
    /// duplicate_fight_times_map, m_duplicateBuyTimesDic, the expedition sweep fields, the corp
    /// boss fields, the NMRQ counters and the BGMZ lists keep their values across a call.
    /// </summary>
    public void Clear()
    {
        nNormalDuplicateStep = 0;
        nEssenceDuplicateStep = 0;
        nMilitrayDuplicateStep = 0;
        nMilitrayDuplicateNextStep = 0;
        nExpeditionDuplicateStep = 0;
        nExpeditionHighestID = 0;
        nExpeditionDuplicateResetTimes = 0;
        dictDuplicateStar.Clear();
        dictDuplicateReward.Clear();
        nMilitrayDuplicateResetTimes = 0;
        nMilitrayDuplicatePurchaseResetTimes = 0;
        nDuplicateTeamFightTimes = 0;
        m_nDuplicateTeamBuyTimes = 0;
        // Team ID 0 is what DealJoinTeam reads as not being in a team, so this returns the player
        // to that state. The teammate list itself is not emptied here.
        m_myTeamBossTeamID = 0;
        m_dictBossDamage.Clear();
        m_teamBossFromFriendInviteList.Clear();
        m_myTeamBossTeamLeaderID = 0;
        m_iWorldBossMaxLife = 0;
        m_iWorldBossCurrentLife = 0;
        m_iWorldBossStatus = 0;

        // Resets the 巨龙来袭 counters and buff bits. m_myBossData and m_dataBossResult keep the last
        // values written by SetMyBossInfo and SetBossResultInfo.
        m_iRoleBossFightTimes = 0;
        m_iRoleBossBuyTimes = 0;
        m_iRoleBossBuff = 0;
        strWorldBossKillerName = null;
        lstWorldBossKillerGenerals.Clear();

        // The bound 5 matches the size bNMRQUnLockFlag is created with.
        for (int index = 0; index < 5; ++index)
        {
            bNMRQUnLockFlag[index] = false;
        }

        treasureActivePoint = 0;
        treasureActiveShopLevel = 0;
        treasureActiveDuplicateStep = 0;
        treasureActiveUseTimes = 0;
        treasureActiveBuyTimes = 0;
        treasureActiveOldMaxDuplicateID = 0;
        treasureActiveNowMaxDuplicateID = 0;
        treasureActiveResetUseTimes = 0;
        treasureActiveResetBuyTimes = 0;
        treasureActiveGetAwardFlag = false;
        treasureActiveBuyBuff = 0;
        // These empty whatever lists the fields currently hold. UpdateTreasureActiveGeneralsLife
        // and UpdateTreasureActiveMonsterLife store the caller's list reference, so a list passed
        // there is emptied here too.
        m_lstGeneralsLeftLife.Clear();
        m_lstMonsterLeftLife.Clear();
        // Clears the duplicate selection and wipe settings kept in static CGlobalData fields, so
        // none of them carries over.
        CGlobalData.nDuplicateWipeModel = 0;
        CGlobalData.nDuplicateModel = 0;
        CGlobalData.nDuplicateWipeItemTypeID = 0;
        CGlobalData.nDuplicateInfoCfgID = 0;
        CGlobalData.nShowNormalDuplicateID = 0;
        CGlobalData.nShowEssenceDuplicateID = 0;
        CGlobalData.bSelectDuplicateWipeContinueTick = false;
        CGlobalData.bDuplicateShieldClick = false;
    }

    //根据章节ID获取该章节的最大副本ID
    private Dictionary<int, CDuplicateChapterUnitData> m_duplicateChapter = new Dictionary<int, CDuplicateChapterUnitData>();
    private List<int> canGetAwardChapters = new List<int>();
    /// <summary>
    /// Returns how many duplicates a chapter has, asking CConfig once and caching the answer in
    /// m_duplicateChapter. A cached count of 0 means not loaded, so a chapter whose config count is
    /// 0 goes to CConfig on every call. The entry is shared with GetChapterFirstDuplicateID and
    /// GetChapterLastDuplicateID, and each getter fills only its own field. Clear does not empty
    /// this cache.
    /// </summary>
    public int GetChapterDuplicateCount(int nChapterID)
    {
        int nCount = 0;
        if (m_duplicateChapter.ContainsKey(nChapterID))
        {
            // The entry may have been created by one of the other two getters, with only their
            // field set. So the count is tested here, not just the key.
            if (m_duplicateChapter[nChapterID].count > 0)
            {
                return m_duplicateChapter[nChapterID].count;
            }
            else
            {
                nCount = CConfig.DuplicateType.GetDuplicateCountByChapter(nChapterID);
                m_duplicateChapter[nChapterID].count = nCount;
                return nCount;
            }
        }
        else
        {
            nCount = CConfig.DuplicateType.GetDuplicateCountByChapter(nChapterID);
            CDuplicateChapterUnitData unitData = new CDuplicateChapterUnitData();
            unitData.count = nCount;
            m_duplicateChapter.Add(nChapterID, unitData);
            return nCount;
        }
    }

    /// <summary>
    /// Uses the same lazy caching as GetChapterDuplicateCount, for a chapter's first duplicate ID.
    /// A result of 0 is not cached. QueryAllNormalDuplicateChapterAward takes 0 as the end of the
    /// chapter range, so probing past the last chapter asks CConfig each time.
    /// </summary>
    public int GetChapterFirstDuplicateID(int nChapterID)
    {
        int nFirstChapter = 0;
        if (m_duplicateChapter.ContainsKey(nChapterID))
        {
            if (m_duplicateChapter[nChapterID].firstDuplicateID > 0)
            {
                return m_duplicateChapter[nChapterID].firstDuplicateID;
            }
            else
            {
                nFirstChapter = CConfig.DuplicateType.GetFirstDuplicateIDByChapter(nChapterID);
                m_duplicateChapter[nChapterID].firstDuplicateID = nFirstChapter;
                return nFirstChapter;
            }
        }
        else
        {
            nFirstChapter = CConfig.DuplicateType.GetFirstDuplicateIDByChapter(nChapterID);
            CDuplicateChapterUnitData unitData = new CDuplicateChapterUnitData();
            unitData.firstDuplicateID = nFirstChapter;
            m_duplicateChapter.Add(nChapterID, unitData);
            return nFirstChapter;
        }
    }

    /// <summary>
    /// Uses the same lazy caching for the chapter's last duplicate ID. A result that is not
    /// positive is stored, but the next call queries CConfig again.
    /// </summary>
    public int GetChapterLastDuplicateID(int nChapterID)
    {
        int nLastChapter = 0;
        if (m_duplicateChapter.ContainsKey(nChapterID))
        {
            if (m_duplicateChapter[nChapterID].lastDuplicateID > 0)
            {
                return m_duplicateChapter[nChapterID].lastDuplicateID;
            }
            else
            {
                nLastChapter = CConfig.DuplicateType.GetChapterLastDuplicateID(nChapterID);
                m_duplicateChapter[nChapterID].lastDuplicateID = nLastChapter;
                return nLastChapter;
            }
        }
        else
        {
             nLastChapter = CConfig.DuplicateType.GetChapterLastDuplicateID(nChapterID);
            CDuplicateChapterUnitData unitData = new CDuplicateChapterUnitData();
            unitData.lastDuplicateID = nLastChapter;
            m_duplicateChapter.Add(nChapterID, unitData);
            return nLastChapter;
        }
    }

    /// <summary>
    /// A duplicate with no entry yields 0, which looks the same as a stored 0. NeedSearchDuplicate
    /// tests the key itself when that difference matters.
    /// </summary>
    public int GetDuplicateStar(int nDuplicateID)
    {
        int nStar = 0;
        if (dictDuplicateStar.ContainsKey(nDuplicateID))
        {
            nStar = dictDuplicateStar[nDuplicateID];
        }
        return nStar;
    }

    /// <summary>
    /// Reads the chapter total that UpdateChapterStar or UpdateChapterStarAndAwardInfo stored under
    /// the chapter ID, in the same dictionary as duplicate stars. Returns 0 if neither has run for
    /// the chapter.
    /// </summary>
    public int GetDuplicateChapterStar(int nChapterID)
    {
        if (dictDuplicateStar.ContainsKey(nChapterID))
        {
            return dictDuplicateStar[nChapterID];
        }
        return 0;

    }

    /// <summary>
    /// Insert-only: an existing value is kept, unlike SetDuplicateStar, which overwrites. Call
    /// SetDuplicateStar when a newer value must replace the old one.
    /// </summary>
    public void UpdateDuplicateStar(int nDuplicateID, int nStar)
    {
        if (!dictDuplicateStar.ContainsKey(nDuplicateID))
        {
            dictDuplicateStar.Add(nDuplicateID, nStar);
        }
    }

    /// <summary>
    /// Returns true only for a configured duplicate that has no cached star and that
    /// Utils.CheckDuplicateProcess accepts against the matching progress step. Type 1, the value of
    /// DUPLICATE_TYPE_ESSENCE, is checked against nEssenceDuplicateStep; any other type against
    /// nNormalDuplicateStep. Unknown IDs and IDs already in dictDuplicateStar give false.
    /// </summary>
    public bool NeedQueryDuplicateStar(int nDuplicateID)
    {
        CDuplicateTypeUnitConfig duplicateID = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
        if (null != duplicateID)
        {
            if (dictDuplicateStar.ContainsKey(nDuplicateID))
            {
                return false;
            }

            bool bVaild = false;
            //特殊
            if (1 == duplicateID.nType)
            {
                bVaild = Utils.CheckDuplicateProcess(nDuplicateID, CData.duplicate.nEssenceDuplicateStep);
            }
            else
            {
                bVaild = Utils.CheckDuplicateProcess(nDuplicateID, CData.duplicate.nNormalDuplicateStep);
            }
            return bVaild;
        }
        return false;
    }

    /// <summary>
    /// Shows the loading panel first. EDO_Enter is sent only when the ID has a
    /// CDuplicateTypeUnitConfig, with the remaining data slots 0 and no role list.
    /// </summary>
    public void EnterDuplicate(int nDuplicateID)
    {
        CUIManager.singleton.ShowPanelLoadingPanel();

        CDuplicateTypeUnitConfig duplicateID = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
        if (null != duplicateID)
        {
            CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
            msg.Create((int)EDuplicateOpt.EDO_Enter, nDuplicateID, 0, 0, 0, null);
            NetworkMgr.singleton.SendMsg(msg);
        }
    }

    /// <summary>
    /// Works like the one-argument EnterDuplicate but carries roleList in the message.
    /// QueryFightExpedition builds the same message.
    /// </summary>
    public void EnterDuplicate(int nDuplicateID, List<long> roleList)
    {
        CUIManager.singleton.ShowPanelLoadingPanel();

        CDuplicateTypeUnitConfig duplicateID = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
        if (null != duplicateID)
        {
            CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
            msg.Create((int)EDuplicateOpt.EDO_Enter, nDuplicateID, 0, 0, 0, roleList);
            NetworkMgr.singleton.SendMsg(msg);
        }
    }

    /// <summary>
    /// The duplicate ID goes in the first data slot of CMsgDuplicateOpt, as in the other
    /// per-duplicate requests here. Only the opcode differs.
    /// </summary>
    public void BuyNormalDuplicateTimesAsk(int nDuplicateID)
    {
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_BuyDuplicateTimes, nDuplicateID, 0, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }
    /// <summary>
    /// Progress queries carry only the opcode: every data slot is 0 and no role list is sent.
    /// </summary>
    public void QueryNormalDuplicateStep()
    {
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_QueryNormalDuplicateStep, 0, 0, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryEssenseDuplicateStep()
    {
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_QueryEssenceDuplicateStep, 0, 0, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryMilitrayDuplicateStep()
    {
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_QueryMilitrayDuplicateStep, 0, 0, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryMilitrayDuplicateHighestLevel()
    {
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_QueryMilitrayDuplicateHighestLevel, 0, 0, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }
    
    /// <summary>
    /// Builds one CMsgQueryDuplicateStar with an entry for every duplicate ID that CConfig lists
    /// for the chapter, each with star 0. A chapter with no listed IDs still sends a message, with
    /// an empty list.
    /// </summary>
    public void QueryChapterDuplicateStar(int nChapterID)
    {
        List<stDuplicateStarSub> list = new List<stDuplicateStarSub>();

        List<int> chapterIDs = CConfig.DuplicateType.GetDuplicateIDByChapterID(nChapterID);
        foreach (int id in chapterIDs)
        {
            stDuplicateStarSub star = new stDuplicateStarSub();
            star.nDuplicateID = id;
            star.ucDuplicateStar = 0;

            list.Add(star);
        }

        CMsgQueryDuplicateStar msg = new CMsgQueryDuplicateStar();
        msg.Create(list);

        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Single-ID form of QueryChapterDuplicateStar: one entry with star 0 in one message.
    /// </summary>
    public void QuerySingleDuplicateStar(int nDuplicateID)
    {
        List<stDuplicateStarSub> list = new List<stDuplicateStarSub>();

        stDuplicateStarSub star = new stDuplicateStarSub();
        star.nDuplicateID = nDuplicateID;
        star.ucDuplicateStar = 0;
        list.Add(star);

        CMsgQueryDuplicateStar msg = new CMsgQueryDuplicateStar();
        msg.Create(list);

        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Sends one request per duplicate of the chapter through QueryDuplicateFightTimesByID, which
    /// skips IDs without config. QueryDuplicateFightTimes near the end of the class sends for every
    /// listed ID, without that check.
    /// </summary>
    public void QueryChapterFightTimes(int chapter_id)
    {
        List<int> chapterIDs = CConfig.DuplicateType.GetDuplicateIDByChapterID(chapter_id);
        foreach (int id in chapterIDs)
        {
            QueryDuplicateFightTimesByID(id);
        }
    }

    public void QueryDuplicateFightTimesByID(int nDuplicateID)
    {
        CDuplicateTypeUnitConfig duplicateID = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
        if (null != duplicateID)
        {
            CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
            msg.Create((int)EDuplicateOpt.EDO_QueryDuplicateFightTimes, nDuplicateID, 0, 0, 0, null);
            NetworkMgr.singleton.SendMsg(msg);
        }
    }

    /// <summary>
    /// Runs the same per-duplicate loop for purchase counts. QueryDuplicateBuyTimesByID does no
    /// config check, so this sends the same messages as QueryDuplicateBuyTimes.
    /// </summary>
    public void QueryChapterBuyTimes(int chapter_id)
    {
        List<int> chapterIDs = CConfig.DuplicateType.GetDuplicateIDByChapterID(chapter_id);
        foreach (int id in chapterIDs)
        {
            QueryDuplicateBuyTimesByID(id);
        }
    }

    public void QueryDuplicateBuyTimesByID(int nDuplicateID)
    {
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_QueryDuplicateBuyTimes, nDuplicateID, 0, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }
    
    /// <summary>
    /// The repeat count goes in the second data slot, after the duplicate ID.
    /// </summary>
    public void DuplicateAtuoFight(int duplicate_id, int times)
    {
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_AutoFight, duplicate_id, times, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }
    
    public void ExpeditionDuplicateSweep(int nDuplicateID)
    {
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_ExpeditionDuplicateSweep, nDuplicateID, 0, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// The step is stored before the event fires, so handlers of queryNormalDuplicateStep read the
    /// new value. The whole opt travels as the event argument.
    /// </summary>
    public void SyncNormalDuplicateStep(stDuplicateOpt opt)
    {
        nNormalDuplicateStep = opt.nDuplicateID;

        //发个通知，让相关界面刷新显示数据
        EventDispatcher.GameWorld.DispatchEvent("queryNormalDuplicateStep", opt);
    }

    public void SyncEssenceDuplicateStep(stDuplicateOpt opt)
    {
        nEssenceDuplicateStep = opt.nDuplicateID;
        EventDispatcher.GameWorld.DispatchEvent("queryEssenseDuplicateStep", opt);
    }
    
    /// <summary>
    /// Unlike the normal and essence versions, the militray step and highest-level setters fire no
    /// event, so views must read the fields again. GetNextMilitrayDuplicateConfig derives the next
    /// target from this value.
    /// </summary>
    public void SyncMilitrayDuplicateStep(stDuplicateOpt opt)
    {
        nMilitrayDuplicateStep = opt.nDuplicateID;
    }

    public void UpdateMilitrayDuplicateHighestLevel(stDuplicateOpt opt)
    {
        nMilitrayDuplicateHighestLevelID = opt.nDuplicateID;
    }
    
    /// <summary>
    /// The three fields come from different slots of one reply: nDuplicateID, nData1 and nData3.
    /// nData2 is not read.
    /// </summary>
    public void SyncExpeditionDuplicateData(stDuplicateOpt opt)
    {
        nExpeditionDuplicateStep = opt.nDuplicateID;
        nExpeditionSweepDuplicateID = opt.nData1;
        nExpeditionBoxContinueDrawTimes = opt.nData3;
    }

    /// <summary>
    /// Has the same effect as EnterDuplicate with a role list: the loading panel first, then
    /// EDO_Enter with the role IDs, sent only for a configured ID.
    /// </summary>
    public void QueryFightExpedition(int nDuplicateID, List<long> roleList)
    {
        CUIManager.singleton.ShowPanelLoadingPanel();

        CDuplicateTypeUnitConfig duplicateID = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
        if (null != duplicateID)
        {
	        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
            msg.Create((int)EDuplicateOpt.EDO_Enter, nDuplicateID, 0, 0, 0, roleList);
	        NetworkMgr.singleton.SendMsg(msg);
        }
    }
    
    /// <summary>
    /// Sends the same EDO_Enter opcode as EnterDuplicate, with no role list and without showing the
    /// loading panel.
    /// </summary>
    public void QueryAwardExpedition(int nDuplicateID)
    {
        CDuplicateTypeUnitConfig duplicateID = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
        if (null != duplicateID)
        {
	        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
	        msg.Create((int)EDuplicateOpt.EDO_Enter, nDuplicateID, 0, 0, 0, null);
	        NetworkMgr.singleton.SendMsg(msg);
        }


    }
    
    public void ResetExpeditionDuplicateStep()
    {
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_ResetExpeditionDuplicateStep, 0, 0, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }
    
    public void QueryExpeditionDuplicateStep()
    {
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_QueryExpeditionDuplicateStep, 0, 0, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }
    
    public void QueryExpeditionOtherPlayerInfo(int duplicateId)
    {
        CMsgQueryExpeditionOtherPlayerInfo msg = new CMsgQueryExpeditionOtherPlayerInfo();
        msg.Create(duplicateId);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Overwrites each reported star through SetDuplicateStar, then fires syncDuplicateStar once
    /// for the whole batch. A null opt returns before any change or event. Chapter totals are not
    /// recomputed here; UpdateChapterStar does that.
    /// </summary>
    public void SyncDuplicateStar(stDuplicateStar opt)
    {
        if (null == opt)
        {
            return;
        }

        foreach (stDuplicateStarSub star in opt.lstDuplicateStar)
        {
            SetDuplicateStar(star.nDuplicateID, star.ucDuplicateStar);
        }

        EventDispatcher.GameWorld.DispatchEvent("syncDuplicateStar", opt);
    }

    /// <summary>
    /// Inserts or updates one star. The byte widens to int, so stored values lie in 0..255.
    /// </summary>
    public void SetDuplicateStar(int nDuplicateID, byte nStar)
    {
        if (dictDuplicateStar.ContainsKey(nDuplicateID)) 
        {
            dictDuplicateStar[nDuplicateID] = (int)nStar;
        } 
        else 
        {
            dictDuplicateStar.Add(nDuplicateID, (int)nStar);
        }
    }

    /// <summary>
    /// Stores the chapter's reward mask (usChapter cast to short), then recomputes the chapter's
    /// disChapterAwardFlags entry. The recompute must come after the store, because
    /// UpdateChapterAwardFlag reads the mask through CheckDuplicateGetReward.
    /// </summary>
    public void UpdateDuplicateRewardStatus(stChapterReward opt)
    {
        if (dictDuplicateReward.ContainsKey(opt.nChapterID))
        {
            dictDuplicateReward[opt.nChapterID] = (short)(opt.usChapter);
        }
        else
        {
            dictDuplicateReward.Add(opt.nChapterID, (short)(opt.usChapter));
        }

        UpdateChapterAwardFlag(opt.nChapterID);
    }

    /// <summary>
    /// This query sends 0 as the first CMsgChapterReward argument and tier 0.
    /// GetDuplicateChapterReward sends 1 with the requested tier.
    /// </summary>
    public void QueryDuplicateChapterReward(int nChapterID)
    {
        CMsgChapterReward msg = new CMsgChapterReward();
        msg.Create(0, nChapterID, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void GetDuplicateChapterReward(int nChapterID, byte reward_lev)
    {
        CMsgChapterReward msg = new CMsgChapterReward();
        msg.Create(1, nChapterID, reward_lev);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Tests bit lev of the stored mask. Example: mask 5 (binary 101) gives true for lev 0 and 2
    /// and false for lev 1. A chapter with no stored mask always gives false.
    /// </summary>
    public bool CheckDuplicateGetReward(int nChapterID, int lev)
    {
        if (dictDuplicateReward.ContainsKey(nChapterID))
        {
            int nFlag = dictDuplicateReward[nChapterID];
            if (((nFlag >> lev) & 0x1) == 1)
            {
                return true;
            }
        }
        return false;
    }

    //请求打开副本界面时调用
    public void QueryAllNormalDuplicateChapterAward()
    {
        //检查打开的章节的奖励状况
        int nChapterNum = 0;
        // Probes chapters 101, 102, 103 and on in order, sending one reward query per chapter
        // whose first duplicate ID is non-zero and configured. The first chapter that fails either
        // test ends the scan, so chapters must be numbered without gaps from 101.
        // CLoopLimit.CheckLoop also bounds the loop.
        CLoopLimit loop = new CLoopLimit();
        while (loop.CheckLoop())
        {
            int chapterID = nChapterNum + 101;

            int firstID = CData.duplicate.GetChapterFirstDuplicateID(chapterID);
            if (0 == firstID)
            {
                break;
            }

            CDuplicateTypeUnitConfig id = CConfig.DuplicateType.GetDuplicateTypeByID(firstID);
            if (null != id)
            {
                CData.duplicate.QueryDuplicateChapterReward(chapterID);
            }
            else
            {
                break;
            }

            ++nChapterNum;
        }
    }

    /// <summary>
    /// The star threshold for tier index is the chapter's duplicate count times index. Example: a
    /// chapter of 10 duplicates needs 10, 20 and 30 stars for indices 1, 2 and 3; with a stored
    /// total of 24, indices 1 and 2 pass and 3 fails. A chapter whose count is 0 passes every
    /// index.
    /// </summary>
    public bool CheckGetRewardStarIsEnough(int nChapterID, int index)
    {
        int nCount = CData.duplicate.GetChapterDuplicateCount(nChapterID);
        int nNeedStar = nCount * index;
        //计算已得到的星数
        int nChapterStar = GetDuplicateChapterStar(nChapterID);

        if (nChapterStar >= nNeedStar)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Inserts or updates the remaining fight count, then asks CChannelData to refresh that
    /// duplicate. The refresh follows the write, so it sees the new count.
    /// </summary>
    public void UpdateDuplicateFigthTimes(int duplicate_id, int times)
    {
        if (duplicate_fight_times_map.ContainsKey(duplicate_id))
        {
            duplicate_fight_times_map[duplicate_id] = times;
        }
        else
        {
            duplicate_fight_times_map.Add(duplicate_id, times);
        }
        //更新显示次数
        Singleton<CChannelData>.singleton.UpdateDuplicateInfo(duplicate_id);
    }

    public int GetDuplicateFightTimes(int duplicateID)
    {
        if (duplicate_fight_times_map.ContainsKey(duplicateID))
        {
            return duplicate_fight_times_map[duplicateID];
        }
        return 0;
    }

    /// <summary>
    /// Inserts or updates the server's buy count, then triggers the same CChannelData refresh as
    /// the fight count does.
    /// </summary>
    public void UpdateDuplicateBuyTimes(int duplicate_id, int times)
    {
        if (m_duplicateBuyTimesDic.ContainsKey(duplicate_id))
        {
            m_duplicateBuyTimesDic[duplicate_id] = times;
        }
        else
        {
            m_duplicateBuyTimesDic.Add(duplicate_id, times);
        }
        //更新显示次数
        Singleton<CChannelData>.singleton.UpdateDuplicateInfo(duplicate_id);
    }

    /// <summary>
    /// Applies a purchase locally. The buy count goes up by one (1 for a first purchase), and the
    /// stored fight count is set to 0 through UpdateDuplicateFigthTimes, which also triggers the
    /// CChannelData refresh.
    /// </summary>
    public void BuyNormalDuplicateFightTimes(int duplicate_id)
    {
        if (m_duplicateBuyTimesDic.ContainsKey(duplicate_id))
        {
            ++m_duplicateBuyTimesDic[duplicate_id];
        }
        else
        {
            m_duplicateBuyTimesDic.Add(duplicate_id, 1);
        }
        //更新次数战斗次数
        UpdateDuplicateFigthTimes(duplicate_id, 0);
    }

    public int GetNormalDuplicateBuyTimes(int duplicateID)
    {
        if (m_duplicateBuyTimesDic.ContainsKey(duplicateID))
        {
            return m_duplicateBuyTimesDic[duplicateID];
        }
        return 0;
    }

    /// <summary>
    /// 请求开启副本进度宝箱
    /// </summary>
    public void OpenDuplicateTreasureBox(int nDuplicateID,int nBattleID,int nIndex)
    {
        // nBattleID and nIndex fill the second and third data slots.
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_DuplicateTreasurBox, nDuplicateID, nBattleID, nIndex, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }
    /// <summary>
    /// 请求购买精英副本战斗次数
    /// </summary>
    public void BuyEssenceFightTimes()
    {
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_BuyEssenceDuplicateTimes,0,0,0,0,null);
        NetworkMgr.singleton.SendMsg(msg);
    }


    #region 副本管理
    /// <summary>
    /// Picks the furthest normal duplicate the player may open. With step 0 it returns the first
    /// duplicate of chapter 101. Otherwise it returns the configured next duplicate, if it exists
    /// and CData.playerInfo.nLev meets its nLevReq; in every other case it returns the current
    /// step. Example: step A whose next is B with nLevReq 20 gives B at level 25 and A at level 15.
    /// </summary>
    public int GetNormalMaxDuplicateID()
    {
        if (CData.duplicate.nNormalDuplicateStep == 0)
        {
            return CData.duplicate.GetChapterFirstDuplicateID(101);
        }
        else
        {
            CDuplicateTypeUnitConfig unitConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CData.duplicate.nNormalDuplicateStep);
            if (null != unitConfig)
            {
                if (unitConfig.nNextDuplicateID != 0)
                {
                    CDuplicateTypeUnitConfig nextUnitConfig = CConfig.DuplicateType.GetDuplicateTypeByID(unitConfig.nNextDuplicateID);
                    
                    if (nextUnitConfig != null)
                    {
                        if(CData.playerInfo.nLev >= nextUnitConfig.nLevReq)
                        {
							return nextUnitConfig.nID;
						}
                        else
                        {
                        	return CData.duplicate.nNormalDuplicateStep;
                        }
                    }
                    else
                    {
                        return CData.duplicate.nNormalDuplicateStep;
                    }
                }
                else
                {
                    return CData.duplicate.nNormalDuplicateStep;
                }
            }
            else
            {
                return CData.duplicate.nNormalDuplicateStep;
            }
        }
    }

    /// <summary>
    /// Essence version of GetNormalMaxDuplicateID, with chapter 701 as the start while
    /// nEssenceDuplicateStep is 0.
    /// </summary>
    public int GetEssenceMaxDuplicateID()
    {
        if (0 == CData.duplicate.nEssenceDuplicateStep)
        {
            return CData.duplicate.GetChapterFirstDuplicateID(701);
        }
        else
        {
            CDuplicateTypeUnitConfig unitConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CData.duplicate.nEssenceDuplicateStep);
            if (null != unitConfig)
            {
                if (unitConfig.nNextDuplicateID != 0)
                {
                    CDuplicateTypeUnitConfig nextUnitConfig = CConfig.DuplicateType.GetDuplicateTypeByID(unitConfig.nNextDuplicateID);
                    
                    if (nextUnitConfig != null)
                    {
                        if(CData.playerInfo.nLev >= nextUnitConfig.nLevReq)
                        {
							return nextUnitConfig.nID;
						}
                        else
                        {
                        	return CData.duplicate.nEssenceDuplicateStep;
                        }
                    }
                    else
                    {
                        return CData.duplicate.nEssenceDuplicateStep;
                    }
                }
                else
                {
                    return CData.duplicate.nEssenceDuplicateStep;
                }
            }
            else
            {
                return CData.duplicate.nEssenceDuplicateStep;
            }
        }
    }

    /// <summary>
    /// Uses its own opcode, EDO_EnterMilitrayDuplicate, rather than EDO_Enter. As in the other
    /// enter calls, the loading panel is shown before the config check.
    /// </summary>
    public void EnterMilitrayDuplicate(int nDuplicateID)
    {
        CUIManager.singleton.ShowPanelLoadingPanel();

        CDuplicateTypeUnitConfig duplicateID = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
        if (null != duplicateID)
        {
            CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
            msg.Create((int)EDuplicateOpt.EDO_EnterMilitrayDuplicate, nDuplicateID, 0, 0, 0, null);
            NetworkMgr.singleton.SendMsg(msg);
        }

    }

    public void ResetMilitrayDuplicateStep()
    {
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_ResetMilitrayDuplicateStep, 0, 0, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void BuyMilitrayDuplicateTimes()
    {
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_BuyMilitrayDuplicateResetTimes, 0, 0, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }
    
    public void SweepMilitrayDuplicate()
    {
        CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
        msg.Create((int)EDuplicateOpt.EDO_MilitrayDuplicateSweep, 0, 0, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Both counters are replaced together, so a caller must pass the purchase count even when only
    /// the reset count changed.
    /// </summary>
    public void UpdateMilitrayDuplicateTimes(int resetTimes, int purchaseTimes)
    {
        nMilitrayDuplicateResetTimes = resetTimes;
        nMilitrayDuplicatePurchaseResetTimes = purchaseTimes;
    }

	//军团副本关卡右边的图片 是哪个武将 
    public long GetMilitrayDuplicateRoleId()
    {
        // Prefers the role ID saved for the militray duplicate. Otherwise it takes the first
        // non-zero ID among the first three entries of nowSaveDuplicateAttRoleList, which must
        // have at least three entries. Returns 0 when none is set.
        long roleId = 0;
        if (Singleton<CRoleData>.singleton.nowSaveMilitrayDuplicateRoleId > 0)
        {
            roleId = Singleton<CRoleData>.singleton.nowSaveMilitrayDuplicateRoleId;
        }
        else
        {
            for (int i = 0; i < 3; ++i)
            {
                roleId = CData.role.nowSaveDuplicateAttRoleList[i];
                if (roleId != 0)
                {
                    break;
                }
            }
        }
        return roleId;
    }

	//取魔将的ID -> 查配置
	//找 nMilitrayDuplicateNextStep 里面类型是 魔将的 BOSS
    public CMonsterDataUnitConfig GetNextMilitrayDuplicateBossConfig()
    {
        // Returns the data config of the first monster in the next militray duplicate whose
        // CMonsterDataUnitConfig.nType is 4, skipping null entries. Returns null when there is no
        // next step, no monster or no match. It reads nMilitrayDuplicateNextStep, so call
        // GetNextMilitrayDuplicateConfig first.
        CMonsterDataUnitConfig bossConfig = null;

        if (CData.duplicate.nMilitrayDuplicateNextStep != 0)
        {
            List<CMonsterTypeUnitConfig> monsterIDsConfig = CConfig.MonsterType.GetMonsterInDuplicateData(CData.duplicate.nMilitrayDuplicateNextStep);
            if (monsterIDsConfig.Count > 0)
            {
                for (int i = 0; i < monsterIDsConfig.Count; ++i)
                {
                    if (monsterIDsConfig[i] == null)
                    {
                        continue;
                    }

                    CMonsterTypeUnitConfig monsterTypeConfig = monsterIDsConfig[i];
                    CMonsterDataUnitConfig monsterDataConfig = CConfig.MonsterData.GetMonsterTypeByID(monsterTypeConfig.nMonsterID);
                    if (monsterDataConfig != null && monsterDataConfig.nType == 4)
                    {
                        bossConfig = monsterDataConfig;
                        break;
                    }
                }
            }
        }
        return bossConfig;
    }

	//nMilitrayDuplicateStep 当前军团的最高等级关卡ID
	//取顺序表
	//如果nMilitrayDuplicateStep 为0 返回第一个
	//否则找顺序表中 id等于nMilitrayDuplicateStep 并且不是最后一个的 count - 1, 后面的所有
	public CDuplicateTypeUnitConfig GetNextMilitrayDuplicateConfig()
    {
        // Sets nMilitrayDuplicateNextStep and returns its config. With step 0 it picks the first
        // list entry. Otherwise it picks the entry after the one equal to the step, or the step
        // itself when that is the last entry, so the target never runs past the list. Example:
        // list [A, B, C] gives C for step B and also for step C. A step not in the list leaves 0
        // and returns null.
        CDuplicateTypeUnitConfig nextConfig = null;
        //获得所有军团副本数据
        List<CDuplicateTypeUnitConfig> configs = CConfig.DuplicateType.GetMilitrayDuplicates();
        //找到 下一个挑战目标关卡 nMilitrayDuplicateNextStep
        CData.duplicate.nMilitrayDuplicateNextStep = 0;
        for (int i = 0; i < configs.Count; ++i)
        {
            if (configs[i] == null)
            {
                continue;
            }
            CDuplicateTypeUnitConfig unitConfig = configs[i];
            // The i == 0 test depends on configs[0] being non-null. A null first entry is skipped
            // by the continue above, and then step 0 picks nothing.
            if (CData.duplicate.nMilitrayDuplicateStep == 0 && i == 0)
            {
                CData.duplicate.nMilitrayDuplicateNextStep = unitConfig.nID;
            }
            else if (unitConfig.nID == CData.duplicate.nMilitrayDuplicateStep)
            {
                if (i < configs.Count - 1)
                {
                    CDuplicateTypeUnitConfig temp = configs[i + 1];
                    CData.duplicate.nMilitrayDuplicateNextStep = temp.nID;
                }
                else
                {
                    CData.duplicate.nMilitrayDuplicateNextStep = CData.duplicate.nMilitrayDuplicateStep;
                }
            }
        }
        //解锁等级获得数据
        if (CData.duplicate.nMilitrayDuplicateNextStep != 0)
        {
            nextConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CData.duplicate.nMilitrayDuplicateNextStep);
        }
        return nextConfig;
    }
    #endregion

    #region 巨龙来袭
    /// <summary>
    /// 巨龙来袭 counters and the buff bit mask, filled by SetRoleBossData and by the narrower setters
    /// below.
    /// </summary>
    public int m_iRoleBossFightTimes;
    public int m_iRoleBossBuyTimes;
    public int m_iRoleBossBuff;
    private CMyBossUnitData m_myBossData = new CMyBossUnitData();
    private CMyBossResultUnitData m_dataBossResult = new CMyBossResultUnitData();
    /// <summary>
    /// Damage ranking records keyed by group type, each holding entries keyed by rank.
    /// SetBossDamageList merges into them and ClearBossDamageList drops a whole group.
    /// </summary>
    private Dictionary<int, CBossDamageListUnitData> m_dictBossDamage = new Dictionary<int, CBossDamageListUnitData>();

    //世界事件
    public void QueryRoleBossData()
    {
        // The boss requests pass an empty role list rather than null. Only JoinBossFigthAsk sends
        // real role IDs.
        List<long> list = new List<long>();
        CMsgBossOpt msg = new CMsgBossOpt();
        msg.Create((int)EBossOpt.BO_QueryRoleBossData, 0, 0, 0, list);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// All three values are replaced before QueryRoleBossInitData fires, so handlers read a
    /// consistent set.
    /// </summary>
    public void SetRoleBossData(int iFightTimes, int iBuyTimes, int iBuff)
    {
        m_iRoleBossFightTimes = iFightTimes;
        m_iRoleBossBuyTimes = iBuyTimes;
        m_iRoleBossBuff = iBuff;

        EventDispatcher.GameWorld.DispatchEvent("QueryRoleBossInitData");
    }

    public void BuyRoleBossFightTimes()
    {
        List<long> list = new List<long>();
        CMsgBossOpt msg = new CMsgBossOpt();
        msg.Create((int)EBossOpt.BO_BuyFightTimes, 0, 0, 0, list);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Updates only the two counters and then fires QueryRoleBossData, the same name as the request
    /// method. The buff bits are untouched.
    /// </summary>
    public void SetRoleBossFightTimes(int iFightTimes, int iBuyTimes)
    {
        m_iRoleBossFightTimes = iFightTimes;
        m_iRoleBossBuyTimes = iBuyTimes;
        EventDispatcher.GameWorld.DispatchEvent("QueryRoleBossData");
    }
    //获取Buff购买信息
    public void GetRoleBossBuffBuyStatus(ref bool bBuyBaoJi, ref bool bBuyAtk, ref bool bBuyAtkSpeed)
    {
        // Decodes m_iRoleBossBuff: bit 0 gives bBuyBaoJi, bit 1 bBuyAtk, bit 2 bBuyAtkSpeed.
        // Example: 5 (binary 101) gives true, false, true. Every ref argument is assigned on each
        // call, so its incoming value does not matter.
        if ((m_iRoleBossBuff & 0x01) == 1)
        {
            bBuyBaoJi = true;
        }
        else
        {
            bBuyBaoJi = false;
        }

        if (((m_iRoleBossBuff >> 1) & 0x01) == 1)
        {
            bBuyAtk = true;
        }
        else
        {
            bBuyAtk = false;
        }

        if (((m_iRoleBossBuff >> 2) & 0x01) == 1)
        {
            bBuyAtkSpeed = true;
        }
        else
        {
            bBuyAtkSpeed = false;
        }
    }

    /// <summary>
    /// iBuff goes in the first data slot. The stored bits change only when SetRoleBossBuff receives
    /// the new mask.
    /// </summary>
    public void BuyRoleBossBuff(int iBuff)
    {
        List<long> list = new List<long>();
        CMsgBossOpt msg = new CMsgBossOpt();
        msg.Create((int)EBossOpt.BO_BuyBuff, iBuff, 0, 0, list);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void SetRoleBossBuff(int iBuff)
    {
        m_iRoleBossBuff = iBuff;
        EventDispatcher.GameWorld.DispatchEvent("QueryRoleBossBuff");
    }

    /// <summary>
    /// Copies rank, total damage and boss total life from nData1..nData3 into the one result object
    /// that GetBossResult returns.
    /// </summary>
    public void SetBossResultInfo(stBossOpt opt)
    {
        m_dataBossResult.iRank = opt.nData1;
        m_dataBossResult.iTotalDamage = opt.nData2;
        m_dataBossResult.iBossTotalLife = opt.nData3;
    }

    public CMyBossResultUnitData GetBossResult()
    {
        return m_dataBossResult;
    }

    public void QueryMyBossDamage()
    {
        List<long> list = new List<long>();
        CMsgBossOpt msg = new CMsgBossOpt();
        msg.Create((int)EBossOpt.BO_QueryBossDamage, 0, 0, 0, list);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryBossDamageList(int nGroup, int nPage)
    {
        List<long> list = new List<long>();
        CMsgBossOpt msg = new CMsgBossOpt();
        msg.Create((int)EBossOpt.BO_QueryBossDamageList, nGroup, nPage, 0, list);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Takes the value from the nData1 of config entry ECBT_BossDamageListPageSize, or 0 when that
    /// entry is missing. It sends that value in the slot the two-argument overload uses for nPage.
    /// </summary>
    public void QueryBossDamageList(int nGroup)
    {
        CConfigUnitConfig config = CConfig.Config.GetConfigUnit((int)EConfigBaseType.ECBT_BossDamageListPageSize);
        int nPage = config != null ? config.nData1 : 0; 
        List<long> list = new List<long>();
        CMsgBossOpt msg = new CMsgBossOpt();
        msg.Create((int)EBossOpt.BO_QueryBossDamageList, nGroup, nPage, 0, list);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Shows the loading panel, then sends BO_JoinFight with the chosen role IDs.
    /// </summary>
    public void JoinBossFigthAsk(List<long> nowSaveRoleBossRoleList)
    {
        CUIManager.singleton.ShowPanelLoadingPanel();

        CMsgBossOpt msg = new CMsgBossOpt();
        msg.Create((int)EBossOpt.BO_JoinFight, 0, 0, 0, nowSaveRoleBossRoleList);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Overwrites the header fields and rebuilds myBossInfoList from the three flat general and
    /// damage groups in opt. The list then holds three entries, in order 1, 2, 3.
    /// </summary>
    public void SetMyBossInfo(stMyBossOpt opt)
    {
        m_myBossData.n64UserID = opt.n64UserID;
        m_myBossData.nTime = opt.nTime;
        m_myBossData.nBossTotalLife = opt.nBossTotalLife;
        m_myBossData.nUserLev = opt.nUserLev;
        m_myBossData.szUserName = opt.szUserName;

        m_myBossData.myBossInfoList.Clear();

        CMyBossSubUnitData subUnit1 = new CMyBossSubUnitData();
        subUnit1.n64GeneralsID = opt.n64GeneralsID1;
        subUnit1.nGeneralsTypeID = opt.nGeneralsTypeID1;
        subUnit1.nDamage = opt.nDamage1;
        m_myBossData.myBossInfoList.Add(subUnit1);

        CMyBossSubUnitData subUnit2 = new CMyBossSubUnitData();
        subUnit2.n64GeneralsID = opt.n64GeneralsID2;
        subUnit2.nGeneralsTypeID = opt.nGeneralsTypeID2;
        subUnit2.nDamage = opt.nDamage2;
        m_myBossData.myBossInfoList.Add(subUnit2);

        CMyBossSubUnitData subUnit3 = new CMyBossSubUnitData();
        subUnit3.n64GeneralsID = opt.n64GeneralsID3;
        subUnit3.nGeneralsTypeID = opt.nGeneralsTypeID3;
        subUnit3.nDamage = opt.nDamage3;
        m_myBossData.myBossInfoList.Add(subUnit3);
    }

    /// <summary>
    /// Merges a batch of ranking entries into the group's record, keyed by rank, so a later entry
    /// with the same rank replaces the earlier one. nGroupType, nPage and nTotalPage are set only
    /// when the record is first created; merges into an existing record keep its page values. An
    /// empty batch creates nothing. Each entry must carry at least three general IDs.
    /// </summary>
    public void SetBossDamageList(stBossDamageListOpt opt)
    {
        for (int i = 0; i < opt.bossDamageList.Count; i++)
        {
            CBossDamageListSubUnitData subItem = new CBossDamageListSubUnitData();
            subItem.nRank = opt.bossDamageList[i].nRank;
            subItem.nTime = opt.bossDamageList[i].nTime;
            subItem.Damage = opt.bossDamageList[i].Damage;
            subItem.iBossLife = opt.bossDamageList[i].iBossLife;
            subItem.n64UserID = opt.bossDamageList[i].n64UserID;
            for (int j = 0; j < 3; j++)
            {
                subItem.nGeneralIDList.Add(opt.bossDamageList[i].nGeneralIDList[j]);
            }
            subItem.szUserName = opt.bossDamageList[i].szUserName;

            if (!m_dictBossDamage.ContainsKey (opt.nGroupType))
            {
                CBossDamageListUnitData unit = new CBossDamageListUnitData();
                unit.nGroupType = opt.nGroupType;
                unit.nPage = opt.nPage;
                unit.nTotalPage = opt.nTotalPage;
                unit.dictBossDamage.Add(subItem.nRank, subItem);
                m_dictBossDamage.Add(unit.nGroupType, unit);
            }
            else
            {
                if (m_dictBossDamage[opt.nGroupType].dictBossDamage.ContainsKey(subItem.nRank))
                {
                    m_dictBossDamage[opt.nGroupType].dictBossDamage[subItem.nRank] = subItem;
                }
                else
                {
                    m_dictBossDamage[opt.nGroupType].dictBossDamage.Add(subItem.nRank, subItem);
                }
            }
        }
    }

    /// <summary>
    /// Dropping the group lets the next SetBossDamageList create a fresh record with new page
    /// values.
    /// </summary>
    public void ClearBossDamageList(int nGroupType)
    {
        if (m_dictBossDamage.ContainsKey(nGroupType))
        {
            m_dictBossDamage.Remove(nGroupType);
        }
    }

    public CBossDamageListUnitData GetBossDamageList(int nGroupType)
    {
        if (m_dictBossDamage.ContainsKey(nGroupType))
        {
            return m_dictBossDamage[nGroupType];
        }

        return null;
    }

    public CMyBossUnitData GetMyBossInfo()
    {
        return m_myBossData;
    }

    /// <summary>
    /// Left-life lists for the 宝物副本 features. UpdateTreasureActiveGeneralsLife and
    /// UpdateTreasureActiveMonsterLife replace these references, and Clear empties them.
    /// </summary>
    public List<stGeneralLeftLife> m_lstGeneralsLeftLife = new List<stGeneralLeftLife>();
    public List<stGeneralLeftLife> m_lstMonsterLeftLife = new List<stGeneralLeftLife>();
    #endregion

    #region 组队界面
    /// <summary>
    /// Team requests send an opcode, a team ID and a user ID, with 0 in whichever of the two a
    /// request does not use.
    /// </summary>
    public void CreateDuplicateTeamAsk()
    {
        CMsgDuplicateTeamOpt msg = new CMsgDuplicateTeamOpt();
        msg.Create((int)EDuplicateTeamOpt.EDTO_CreateTeam, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void JoinDuplicateTeamAsk(int teamID, long userID)
    {
        CMsgDuplicateTeamOpt msg = new CMsgDuplicateTeamOpt();
        msg.Create((int)EDuplicateTeamOpt.EDTO_JoinTeam, teamID, userID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    //仅仅用来请求离开当前队伍
    public void LeaveDuplicateTeamAsk(int teamID)
    {
        CMsgDuplicateTeamOpt msg = new CMsgDuplicateTeamOpt();
        msg.Create((int)EDuplicateTeamOpt.EDTO_LeaveTeam, teamID, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

	//队长上战场
    public void EnterDuplicateTeamAsk(int teamID)
    {
        // Of the team requests, only this one shows the loading panel before sending.
        CUIManager.singleton.ShowPanelLoadingPanel();

        CMsgDuplicateTeamOpt msg = new CMsgDuplicateTeamOpt();
        msg.Create((int)EDuplicateTeamOpt.EDTO_FightStart, teamID, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryDuplicateTeamLeftTimes(long userID)
    {
        CMsgDuplicateTeamOpt msg = new CMsgDuplicateTeamOpt();
        msg.Create((int)EDuplicateTeamOpt.EDTO_QueryTimes, 0, userID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void TeamBossBuyFightTimesAsk()
    {
        CMsgDuplicateTeamOpt msg = new CMsgDuplicateTeamOpt();
        msg.Create((int)EDuplicateTeamOpt.EDTO_BuyTimes, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void TeamBossInviteFriendAsk(int teamID, long userID)
    {
        CMsgDuplicateTeamOpt msg = new CMsgDuplicateTeamOpt();
        msg.Create((int)EDuplicateTeamOpt.EDTO_InviteFriend, teamID, userID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void TeamBossRefuseTeamAsk(long userID)
    {
        CMsgDuplicateTeamOpt msg = new CMsgDuplicateTeamOpt();
        msg.Create((int)EDuplicateTeamOpt.EDTO_RefuseTeam, 0, userID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryTeamBossTeamMemberInfo(int teamID)
    {
        CMsgQueryDuplicateTeamMember msg = new CMsgQueryDuplicateTeamMember();
        msg.Create(teamID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryTeamBossMyTeamID()
    {
        CMsgDuplicateTeamOpt msg = new CMsgDuplicateTeamOpt();
        msg.Create((int)EDuplicateTeamOpt.EDTO_QueryMyTeamID, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryTeamBossInviteList()
    {
        CMsgQueryDuplicateTeamInvite msg = new CMsgQueryDuplicateTeamInvite();
        msg.Create();
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void UpdateDuplicateTeamLeftAndBuyTimes(int nFightTimes, int nBuyTimes)
    {
        nDuplicateTeamFightTimes = nFightTimes;
        m_nDuplicateTeamBuyTimes = nBuyTimes;
    }

    public void UpdateDuplicateTeamBuyTimes(int nBuyTimes)
    {
        m_nDuplicateTeamBuyTimes = nBuyTimes;
    }

    public List<CTeamBossFromFriendInviteSubUnitData> GetTeamBossFriendInviteList()
    {
        return m_teamBossFromFriendInviteList;
    }

    /// <summary>
    /// 0 means no team. DealOneLeaveTeam writes 0 when the player leaves, and DealJoinTeam tests
    /// for 0 before storing a new ID.
    /// </summary>
    private int m_myTeamBossTeamID;
    private long m_myTeamBossTeamLeaderID;
    private List<CTeamBossFromFriendInviteSubUnitData> m_teamBossFromFriendInviteList = new List<CTeamBossFromFriendInviteSubUnitData>();
    private List<CTeamBossTeamateSubUnitData> m_teamBossTeamateList = new List<CTeamBossTeamateSubUnitData>();

    public void SetTeamBossMyTeamID(int teamID)
    {
        m_myTeamBossTeamID = teamID;
    }

    public int GetTeamBossMyTeamID()
    {
        return m_myTeamBossTeamID;
    }

    public long GetTeamBossTeamLeaderID()
    {
        return m_myTeamBossTeamLeaderID;
    }

    /// <summary>
    /// Rebuilds the teammate list from scratch and records the leader; the server's nTimes is
    /// stored as nLeftTimes.
    /// </summary>
    public void SetTeamBossTeamateInfo(stTeamBossTeamateOpt opt)
    {
        m_teamBossTeamateList.Clear();
        m_myTeamBossTeamLeaderID = opt.teamLeaderID;
        for (int i = 0; i < opt.teamateList.Count; i++)
        {
            CTeamBossTeamateSubUnitData subItem = new CTeamBossTeamateSubUnitData();
            subItem.n64UserID = opt.teamateList[i].n64UserID;
            subItem.nUserFace = opt.teamateList[i].nUserFace;
            subItem.nUserLev = opt.teamateList[i].nUserLev;
            subItem.nLeftTimes = opt.teamateList[i].nTimes;

            subItem.nGeneralsTypeID = opt.teamateList[i].nGeneralsTypeID;
            subItem.szUserName = opt.teamateList[i].szUserName;
            subItem.nGeneralsLev = opt.teamateList[i].nGeneralsLev;
            subItem.nGeneralsRank = opt.teamateList[i].nGeneralsRank;
            subItem.nGeneralsStar = opt.teamateList[i].nGeneralsStar;
            subItem.nBattleForce = opt.teamateList[i].nBattleForce;
            m_teamBossTeamateList.Add(subItem);
        }
    }

    public List<CTeamBossTeamateSubUnitData> GetTeamBossTeamateList()
    {
        return m_teamBossTeamateList;
    }

    //处理离开队伍
    public void DealOneLeaveTeam(long nUserID)
    {
        // When the leaver is this account, local team state is dropped without a server call. For
        // anyone else, the member list is requested again using the team ID still stored.
        if (nUserID == CData.playerInfo.nAccountID)
        {
            m_myTeamBossTeamID = 0;
            m_teamBossTeamateList.Clear();
        }
        else
        {
            CData.duplicate.QueryTeamBossTeamMemberInfo(m_myTeamBossTeamID);
        }
    }

    public void DealJoinTeam(stDuplicateTeamOpt opt)
    {
        // Checked before SetTeamBossMyTeamID overwrites the ID, so the success tip shows only when
        // no team was recorded before this message.
        if (Singleton<CDuplicateData>.singleton.GetTeamBossMyTeamID() == 0)
        {
            CUIPanelContral.ShowTipByKey("team_boss_join_team_success");
        }
        CData.duplicate.SetTeamBossMyTeamID(opt.nData);
        // A team ID of 0 is still stored. In that case the no-condition tip is shown instead of
        // the member query and the DuplicateTeamCreateTeam event.
        if (opt.nData != 0)
        {
            CData.duplicate.QueryTeamBossTeamMemberInfo(opt.nData);
            EventDispatcher.GameWorld.DispatchEvent("DuplicateTeamCreateTeam", opt);
        }
        else
        {
            CUIPanelContral.ShowTipByKey("team_boss_no_condition_team");
        }

        //如果加入队伍的是自己
        if (CData.playerInfo.nAccountID != opt.n64ID)
        {
            return;
        }
		//仅当在世界中才跳转
        if (!Singleton<CSceneManager>.singleton.IsInWorldScene())
        {
            return;
        }

		//队伍id为0 -> 弹窗提醒 没有符合条件的队伍
		//队伍id不为0 -> 如果 组队界面 没打开 -> 自动打开组队界面
        if (!CUIManager.singleton.IsUIPanelVisiableByID((int)EUIPanel.EUIP_TeamBossMainPanel))
        {
            // Reached only for the player's own account, in the world scene, when the team panel
            // is not already visible. The HUD is hidden before the panel opens.
            EventDispatcher.GameWorld.DispatchEvent("strHideHUDPanel");
            CUIPanelContral.ShowTeamBossMainPanel();
        }
    }

    /// <summary>
    /// Removes every invite from userID by copying the other entries to a temporary list and
    /// refilling the field. The list object that GetTeamBossFriendInviteList hands out stays the
    /// same.
    /// </summary>
    private void ClearFromFriendInvite(long userID)
    {
        List<CTeamBossFromFriendInviteSubUnitData> tempList = new List<CTeamBossFromFriendInviteSubUnitData>();
        for (int i = 0; i < m_teamBossFromFriendInviteList.Count; i++)
        {
            if (m_teamBossFromFriendInviteList[i].n64UserID != userID)
            {
                tempList.Add(m_teamBossFromFriendInviteList[i]);
            }
        }
        m_teamBossFromFriendInviteList.Clear();
        for (int i = 0; i < tempList.Count; i++)
        {
            m_teamBossFromFriendInviteList.Add(tempList[i]);
        }
    }
    #endregion


    #region 世界BOSS
    /// <summary>
    /// World boss requests use CMsgWorldBossOpt with an opcode and three data slots; every one of
    /// these sends 0 in all three.
    /// </summary>
    public void QueryWorldBossInfo()
    {
        CMsgWorldBossOpt msg = new CMsgWorldBossOpt();
        msg.Create((int)WorldBossOpt.e_WorldBossCmd_QueryInfo, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryWorldBossStatus()
    {
        CMsgWorldBossOpt msg = new CMsgWorldBossOpt();
        msg.Create((int)WorldBossOpt.e_WorldBossCmd_QueryStatus, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryWorldBossDamageRank()
    {
        CMsgWorldBossOpt msg = new CMsgWorldBossOpt();
        msg.Create((int)WorldBossOpt.e_WorldBossCmd_QueryDamageRank, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void WorldBossFightAsk()
    {
        CMsgWorldBossOpt msg = new CMsgWorldBossOpt();
        msg.Create((int)WorldBossOpt.e_WorldBossCmd_Fight, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void WorldBossNormalInspire()
    {
        CMsgWorldBossOpt msg = new CMsgWorldBossOpt();
        msg.Create((int)WorldBossOpt.e_WorldBossCmd_NormalInspire, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void WorldBossSpecialInspire()
    {
        CMsgWorldBossOpt msg = new CMsgWorldBossOpt();
        msg.Create((int)WorldBossOpt.e_WorldBossCmd_SpecialInspire, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryWorldBossInspire()
    {
        CMsgWorldBossOpt msg = new CMsgWorldBossOpt();
        msg.Create((int)WorldBossOpt.e_WorldBossCmd_QueryInspire, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }
    /// <summary>
    /// State written by the world boss setters below. m_iWorldBossStatus is 2 after
    /// SetWorldBossDie, and 1 is the value at which SetWorldBossInfo fires WorldBossStart.
    /// </summary>
    private Vector3 m_vecWorldBossPos;
    private int m_iWorldBossMaxLife;
    private int m_iWorldBossCurrentLife;
    private int m_iWorldBossStatus;
    private List<CWorldBossDamageRankSubUnitData> m_listWorldBossDamageRank = new List<CWorldBossDamageRankSubUnitData>();
    private int m_iWorldBossInspire;
    private int m_iWorldBossCDTime;
    private CWorldBossOverUnitData m_dataWorldBossOverInfo = new CWorldBossOverUnitData();
    private int m_worldBossDuplicateID;
    /// <summary>
    /// Stores position, max life and duplicate ID, then branches on the status already held: status
    /// 1 fires WorldBossStart, anything else zeroes the inspire count. For the start event to fire,
    /// SetWorldBossStatus must have set status 1 before this call.
    /// </summary>
    public void SetWorldBossInfo(stWorldBossOpt opt)
    {
        m_vecWorldBossPos.x = opt.nData1;
        m_vecWorldBossPos.y = opt.nData2;
        m_vecWorldBossPos.z = opt.nData3;
        m_iWorldBossMaxLife = opt.nData4;
        m_worldBossDuplicateID = opt.nData5;

        if (m_iWorldBossStatus == 1)
        {
            EventDispatcher.GameWorld.DispatchEvent("WorldBossStart");
        }
        else
        {
            m_iWorldBossInspire = 0;
        }
    }

    /// <summary>
    /// Stores status, current life and max life first, then fires WorldBossDie for status 2 or
    /// WorldBossUpdateStatus for any other value.
    /// </summary>
    public void SetWorldBossStatus(stWorldBossOpt opt)
    {
        m_iWorldBossStatus = opt.nData1;
        m_iWorldBossCurrentLife = opt.nData2;
        m_iWorldBossMaxLife = opt.nData3;

        if (m_iWorldBossStatus == 2)
        {
            EventDispatcher.GameWorld.DispatchEvent("WorldBossDie");
        }
        else
        {
            EventDispatcher.GameWorld.DispatchEvent("WorldBossUpdateStatus");
        }
    }

    /// <summary>
    /// Sets only the status: no life values, no event.
    /// </summary>
    public void SetWorldBossStatus(int nStatue)
    {
        m_iWorldBossStatus = nStatue;
    }

    public void SetWorldBossInspire(int iInspire)
    {
        m_iWorldBossInspire = iInspire;
    }

    /// <summary>
    /// Marks the boss dead locally (status 2, current life 0) without firing an event. Max life is
    /// kept.
    /// </summary>
    public void SetWorldBossDie()
    {
        m_iWorldBossStatus = 2;
        m_iWorldBossCurrentLife = 0;
    }

    /// <summary>
    /// Replaces the ranking list, keeping the server's order.
    /// </summary>
    public void SetWorldBossDamageRank(stWorldBossDamageList opt)
    {
        m_listWorldBossDamageRank.Clear();
        for (int i = 0; i < opt.listWorldBossDamage.Count; ++i)
        {
            CWorldBossDamageRankSubUnitData unit = new CWorldBossDamageRankSubUnitData();
            unit.iRank = opt.listWorldBossDamage[i].iRank;
            unit.iDamage = opt.listWorldBossDamage[i].iDamage;
            unit.lUserID = opt.listWorldBossDamage[i].lUserID;
            unit.strUserName = opt.listWorldBossDamage[i].strUserName;

            m_listWorldBossDamageRank.Add(unit);
        }
    }
    public void SetWorldBossCDTime(int iCDTime)
    {
        m_iWorldBossCDTime = iCDTime;
    }

    /// <summary>
    /// Rebuilds the per-general damage list with three entries, so opt must supply at least three.
    /// </summary>
    public void SetWorldBossOverInfo(stWorldBossOverInfo opt)
    {
        m_dataWorldBossOverInfo.listWorldBossGeneralDamage.Clear();
        for (int i = 0; i < 3; ++i)
        {
            CWorldBossOverSubUnitData subData = new CWorldBossOverSubUnitData();
            subData.lGeneralsID = opt.listWorldBossGeneralDamage[i].lGeneralsID;
            subData.iDamage = opt.listWorldBossGeneralDamage[i].iDamage;

            m_dataWorldBossOverInfo.listWorldBossGeneralDamage.Add(subData);
        }
        m_dataWorldBossOverInfo.iTotalDamage = opt.iTotalDamage;
    }

    public CWorldBossOverUnitData GetWorldBossOverInfo()
    {
        return m_dataWorldBossOverInfo;
    }

    public int GetWorldBossStatus()
    {
        return m_iWorldBossStatus;
    }

    public int GetWorldBossDuplicateID()
    {
        return m_worldBossDuplicateID;
    }

    public Vector3 GetWorldBossPos()
    {
        return m_vecWorldBossPos;
    }

    public int GetWorldBossMaxLife()
    {
        return m_iWorldBossMaxLife;
    }

    public int GetWorldBossCurrentLife()
    {
        return m_iWorldBossCurrentLife;
    }

    public List<CWorldBossDamageRankSubUnitData> GetWorldBossDamageRankList()
    {
        return m_listWorldBossDamageRank;
    }

    public int GetWorldBossInspire()
    {
        return m_iWorldBossInspire;
    }

    public int GetWorldBossCDTime()
    {
        return m_iWorldBossCDTime;
    }


    /// <summary>
    /// The world boss and the corp boss share these killer fields. UpdateWorldBossKiller and
    /// UpdateCorpBossKiller both overwrite them, so they hold whichever reply came last.
    /// </summary>
    public string strWorldBossKillerName;
    public List<stWorldBossKillerInfoSub> lstWorldBossKillerGenerals = new List<stWorldBossKillerInfoSub>();
    public void QueryWorldBossKiller()
    {
        CMsgQueryWorldBossLastKillerInfo msg = new CMsgQueryWorldBossLastKillerInfo();
        msg.Create();
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Clears first, so a null info leaves the name null and the list empty. A null general slot
    /// still adds a default stWorldBossKillerInfoSub, which keeps list positions aligned with the
    /// array.
    /// </summary>
    public void UpdateWorldBossKiller(stWorldBossKillerInfo info)
    {
        strWorldBossKillerName = null;
        lstWorldBossKillerGenerals.Clear();
        if (null != info)
        {
            strWorldBossKillerName = info.strUserName;
            if (info.arrayKillerGenerals != null)
            {
                for (int i = 0; i < info.arrayKillerGenerals.Length; i++)
                {
                    stWorldBossKillerInfoSub subGeneral = new stWorldBossKillerInfoSub();
                    if (info.arrayKillerGenerals[i] != null)
                    {
                        subGeneral.n64GeneralsID = info.arrayKillerGenerals[i].n64GeneralsID;
                        subGeneral.nGeneralsType = info.arrayKillerGenerals[i].nGeneralsType;
                        subGeneral.nFace = info.arrayKillerGenerals[i].nFace;
                        subGeneral.nLev = info.arrayKillerGenerals[i].nLev;
                        subGeneral.nGeneralsRank = info.arrayKillerGenerals[i].nGeneralsRank;
                    }
                    lstWorldBossKillerGenerals.Add(subGeneral);
                }
            }
        }
    }

    #endregion

    #region 企业BOSS

    /// <summary>
    /// Corp boss requests mirror the world boss ones, using CMsgCorpBossOpt with the data slots set
    /// to 0.
    /// </summary>
    public void QueryCorpBossInfo()
    {
        CMsgCorpBossOpt msg = new CMsgCorpBossOpt();
        msg.Create((int)CorpBossOpt.e_CorpBossCmd_QueryInfo, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryCorpBossStatus()
    {
        CMsgCorpBossOpt msg = new CMsgCorpBossOpt();
        msg.Create((int)CorpBossOpt.e_CorpBossCmd_QueryStatus, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryCorpBossDamageRank()
    {
        CMsgCorpBossOpt msg = new CMsgCorpBossOpt();
        msg.Create((int)CorpBossOpt.e_CorpBossCmd_QueryDamageRank, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void CorpBossFightAsk()
    {
        CMsgCorpBossOpt msg = new CMsgCorpBossOpt();
        msg.Create((int)CorpBossOpt.e_CorpBossCmd_Fight, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void CorpBossSpecialInspire()
    {
        CMsgCorpBossOpt msg = new CMsgCorpBossOpt();
        msg.Create((int)CorpBossOpt.e_CorpBossCmd_SpecialInspire, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryCorpBossInspire()
    {
        CMsgCorpBossOpt msg = new CMsgCorpBossOpt();
        msg.Create((int)CorpBossOpt.e_CorpBossCmd_QueryInspire, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }
    private Vector3 m_vecCorpBossPos;
    private int m_nCorpBossMaxLife;
    private int m_nCorpBossCurrentLife;
    private int m_nCorpBossStatus;
    private List<CCorpBossDamageRankSubUnitData> m_listCorpBossDamageRank = new List<CCorpBossDamageRankSubUnitData>();
    private int m_nCorpBossInspire;
    private int m_nCorpBossCDTime;
    private CCorpBossOverUnitData m_dataCorpBossOverInfo = new CCorpBossOverUnitData();
    private int m_nCorpBossDuplicateID;
    /// <summary>
    /// Starts true. Only SetCorpBossStatus changes it, making it true when nData5 is 0;
    /// IsCanJoinCorpBoss returns it.
    /// </summary>
    private bool m_bCanJoinBossActive = true;
    /// <summary>
    /// Follows the pattern of SetWorldBossInfo: CorpBossStart fires only when the held status is
    /// already 1, otherwise the inspire count is zeroed.
    /// </summary>
    public void SetCorpBossInfo(stCorpBossOpt opt)
    {
        m_vecCorpBossPos.x = opt.nData1;
        m_vecCorpBossPos.y = opt.nData2;
        m_vecCorpBossPos.z = opt.nData3;
        m_nCorpBossMaxLife = opt.nData4;
        m_nCorpBossDuplicateID = opt.nData5;

        if (m_nCorpBossStatus == 1)
        {
            EventDispatcher.GameWorld.DispatchEvent("CorpBossStart");
        }
        else
        {
            m_nCorpBossInspire = 0;
        }
    }

    /// <summary>
    /// Unlike the world boss version, this also takes the duplicate ID from nData4 and the join
    /// flag from nData5. It then fires CorpBossDie for status 2, or CorpBossUpdateStatus otherwise.
    /// </summary>
    public void SetCorpBossStatus(stCorpBossOpt opt)
    {
        m_nCorpBossStatus = opt.nData1;
        m_nCorpBossCurrentLife = opt.nData2;
        m_nCorpBossMaxLife = opt.nData3;
        m_nCorpBossDuplicateID = opt.nData4;
        m_bCanJoinBossActive = (opt.nData5 == 0);

        if (m_nCorpBossStatus == 2)
        {
            EventDispatcher.GameWorld.DispatchEvent("CorpBossDie");
        }
        else
        {
            EventDispatcher.GameWorld.DispatchEvent("CorpBossUpdateStatus");
        }
    }

    public void SetCorpBossStatus(int nStatus)
    {
        m_nCorpBossStatus = nStatus;
    }
    public void SetCorpBossInspire(int iInspire)
    {
        m_nCorpBossInspire = iInspire;
    }

    public void SetCorpBossDie()
    {
        m_nCorpBossStatus = 2;
        m_nCorpBossCurrentLife = 0;
    }

    public void SetCorpBossDamageRank(stCorpBossDamageList opt)
    {
        m_listCorpBossDamageRank.Clear();
        for (int i = 0; i < opt.listCorpBossDamage.Count; ++i)
        {
            CCorpBossDamageRankSubUnitData unit = new CCorpBossDamageRankSubUnitData();
            unit.iRank = opt.listCorpBossDamage[i].iRank;
            unit.iDamage = opt.listCorpBossDamage[i].iDamage;
            unit.lUserID = opt.listCorpBossDamage[i].lUserID;
            unit.strUserName = opt.listCorpBossDamage[i].strUserName;

            m_listCorpBossDamageRank.Add(unit);
        }
    }
    public void SetCorpBossCDTime(int nCDTime)
    {
        m_nCorpBossCDTime = nCDTime;
    }

    /// <summary>
    /// Rebuilds the per-general damage list with three entries, so opt must supply at least three.
    /// </summary>
    public void SetCorpBossOverInfo(stCorpBossOverInfo opt)
    {
        m_dataCorpBossOverInfo.listCorpBossGeneralDamage.Clear();
        for (int i = 0; i < 3; ++i)
        {
            CCorpBossOverSubUnitData subData = new CCorpBossOverSubUnitData();
            subData.lGeneralsID = opt.listCorpBossGeneralDamage[i].lGeneralsID;
            subData.iDamage = opt.listCorpBossGeneralDamage[i].iDamage;

            m_dataCorpBossOverInfo.listCorpBossGeneralDamage.Add(subData);
        }
        m_dataCorpBossOverInfo.iTotalDamage = opt.iTotalDamage;
    }
    
    public CCorpBossOverUnitData GetCorpBossOverInfo()
    {
        return m_dataCorpBossOverInfo;
    }

    public int GetCorpBossStatus()
    {
        return m_nCorpBossStatus;
    }

    public int GetCorpBossDuplicateID()
    {
        return m_nCorpBossDuplicateID;
    }

    public Vector3 GetCorpBossPos()
    {
        return m_vecCorpBossPos;
    }

    public int GetCorpBossMaxLife()
    {
        return m_nCorpBossMaxLife;
    }

    public int GetCorpBossCurrentLife()
    {
        return m_nCorpBossCurrentLife;
    }

    public List<CCorpBossDamageRankSubUnitData> GetCorpBossDamageRankList()
    {
        return m_listCorpBossDamageRank;
    }

    public int GetCorpBossInspire()
    {
        return m_nCorpBossInspire;
    }

    public int GetCorpBossCDTime()
    {
        return m_nCorpBossCDTime;
    }

    /// <summary>
    /// Writes the same shared killer fields as UpdateWorldBossKiller, with the same null handling.
    /// </summary>
    public void UpdateCorpBossKiller(stWorldBossKillerInfo info)
    {
        strWorldBossKillerName = null;
        lstWorldBossKillerGenerals.Clear();
        if (null != info)
        {
            strWorldBossKillerName = info.strUserName;
            if (info.arrayKillerGenerals != null)
            {
                for (int i = 0; i < info.arrayKillerGenerals.Length; i++)
                {
                    stWorldBossKillerInfoSub subGeneral = new stWorldBossKillerInfoSub();
                    if (info.arrayKillerGenerals[i] != null)
                    {
                        subGeneral.n64GeneralsID = info.arrayKillerGenerals[i].n64GeneralsID;
                        subGeneral.nGeneralsType = info.arrayKillerGenerals[i].nGeneralsType;
                        subGeneral.nFace = info.arrayKillerGenerals[i].nFace;
                        subGeneral.nLev = info.arrayKillerGenerals[i].nLev;
                        subGeneral.nGeneralsRank = info.arrayKillerGenerals[i].nGeneralsRank;
                    }
                    lstWorldBossKillerGenerals.Add(subGeneral);
                }
            }
        }
    }

    #endregion

    #region 满足入侵副本
    /// <summary>
    /// SyncBGMZInfo and FightBGMZ append to lstBGMZDuplicateID. lstBGMZCanFightDuplicateID holds
    /// the non-zero IDs from a three-slot array.
    /// </summary>
    public List<int> lstBGMZDuplicateID = new List<int>();
    public List<int> lstBGMZCanFightDuplicateID = new List<int>();  //可挑战的副本ID
    public int nBGMZDuplicateID;
    public int nBGMZTimes;

    public int nNMRQResetTimes;
    public int nNMRQBuyTimes;
    /// <summary>
    /// Five slots of NMRQ duplicate IDs, read by index through GetNMRQDuplicateIDByPoint and as a
    /// maximum through GetNMRQDuplicateID.
    /// </summary>
    private int[] nNMRQDuplicateID = new int[5];
    public List<CDuplicateNMRQRoleUnitData> lstNMRQRole = new List<CDuplicateNMRQRoleUnitData>();
    public List<long> lstNMRQFightRoleID = new List<long>();
    private int nNMRQHighestDuplicateID;

    public int nNMRQFightType;  //战斗关卡类型  >0-关卡ID  -1-精英怪

    public bool[] bNMRQUnLockFlag = new bool[5];

    /// <summary>
    /// An index outside 0..4 returns 0 instead of throwing.
    /// </summary>
    public int GetNMRQDuplicateIDByPoint(int nIndex)
    {
        if (nIndex >= 0 && nIndex < 5)
        {
            return nNMRQDuplicateID[nIndex];
        }
        return 0;
    }

    /// <summary>
    /// Returns the largest slot value, or 0 when every slot is 0 or negative. Example: slots [3, 0,
    /// 7, 5, 0] give 7.
    /// </summary>
    public int GetNMRQDuplicateID()
    {
        int nID = 0;
        for (int i = 0; i < 5; ++i)
        {
            if (nNMRQDuplicateID[i] > nID)
            {
                nID = nNMRQDuplicateID[i];
            }
        }
        return nID;
    }

    public int nNMRQFightDuplicateID;
    public int GetNMRQHighestDuplicateID()
    {
        return nNMRQHighestDuplicateID;
    }

    /// <summary>
    /// Local NMRQ counters and slots are zeroed before the query is sent, so readers see zeros
    /// rather than old values until a sync fills them.
    /// </summary>
    public void QueryNMRQStep()
    {
        nNMRQResetTimes = 0;
        nNMRQBuyTimes = 0;
        for (int i = 0; i < 5; ++i)
        {
            nNMRQDuplicateID[i] = 0;
        }
        nNMRQHighestDuplicateID = 0;

        CMsgManZuOpt msg = new CMsgManZuOpt();
        msg.Create((int)ManZu.e_ManZuCmd_Query, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// opt.nCurDuplicateID must hold at least five entries. The counters, all five slots and the
    /// highest ID are replaced together.
    /// </summary>
    public void SyncNMRQStep(stManZuOpt opt)
    {
        nNMRQResetTimes = opt.nResetTimes;
        nNMRQBuyTimes = opt.nBuyTimes;
        for (int i = 0; i < 5; ++i)
        {
            nNMRQDuplicateID[i] = opt.nCurDuplicateID[i];
        }
        nNMRQHighestDuplicateID = opt.nHighestDuplicateID;
    }

    public void QueryNMRQLeftLife()
    {
        CMsgManZuOpt msg = new CMsgManZuOpt();
        msg.Create((int)ManZu.e_ManZuCmd_QueryLeftLife, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Rebuilds lstNMRQRole from the reply, skipping null roles. GetNMRQRoleByID searches this
    /// list.
    /// </summary>
    public void SyncNMRQLeftLife(stManZuOpt opt)
    {
        lstNMRQRole.Clear();
        foreach (stManZuOptSub role in opt.roleList)
        {
            if (null == role)
            {
                continue;
            }
            CDuplicateNMRQRoleUnitData roleData = new CDuplicateNMRQRoleUnitData();
            roleData.nGeneralsID = role.nGeneralsID;
            roleData.nLife = role.nLife;
            roleData.nMaxLife = role.nMaxLife;
            lstNMRQRole.Add(roleData);
        }
    }

    /// <summary>
    /// Sends the IDs that the two-argument overload saved in lstNMRQFightRoleID, so it repeats the
    /// last chosen team. Before any such call, that list can be empty.
    /// </summary>
    public void QueryFightNMRQ(int nDuplicateID)
    {
        CUIManager.singleton.ShowPanelLoadingPanel();

        CMsgManZuOpt msg = new CMsgManZuOpt();
        msg.Create((int)ManZu.e_ManZuCmd_Fight, nDuplicateID, lstNMRQFightRoleID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Copies roleList into lstNMRQFightRoleID before sending, for the one-argument overload to
    /// reuse. This overload does not show the loading panel.
    /// </summary>
    public void QueryFightNMRQ(int nDuplicateID,List<long> roleList)
    {
        lstNMRQFightRoleID.Clear();
        foreach(long id in roleList)
        {
            lstNMRQFightRoleID.Add(id);
        }
        CMsgManZuOpt msg = new CMsgManZuOpt();
        msg.Create((int)ManZu.e_ManZuCmd_Fight, nDuplicateID, roleList);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Sends 1 in the data slot for the purchase.
    /// </summary>
    public void QueryBuyTimesNMRQ()
    {
        CMsgManZuOpt msg = new CMsgManZuOpt();
        msg.Create((int)ManZu.e_ManZuCmd_Buy_Times, 1, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void SyncNMRQBuyTimes(stManZuOpt opt)
    {
        nNMRQBuyTimes = opt.nBuyTimes;
    }

    public void QueryAutoNMRQ(int nType)
    {
        CMsgManZuOpt msg = new CMsgManZuOpt();
        msg.Create((int)ManZu.e_ManZuCmd_Auto_Battle, nType, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void SyncNMRQAutoBattle(stManZuOpt opt)
    {
    }

    public void QueryResetNMRQ()
    {
        CMsgManZuOpt msg = new CMsgManZuOpt();
        msg.Create((int)ManZu.e_ManZuCmd_Reset, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Applies the reset result the way SyncNMRQStep applies a step, then requests left life at
    /// once so lstNMRQRole is refreshed afterwards.
    /// </summary>
    public void SyncNMRQReset(stManZuOpt opt)
    {
        nNMRQResetTimes = opt.nResetTimes;
        nNMRQBuyTimes = opt.nBuyTimes;
        for (int i = 0; i < 5; ++i)
        {
            nNMRQDuplicateID[i] = opt.nCurDuplicateID[i];
        }
        nNMRQHighestDuplicateID = opt.nHighestDuplicateID;

        QueryNMRQLeftLife();
    }

    /// <summary>
    /// Linear search by general ID, skipping null units; returns null when there is no match.
    /// </summary>
    public CDuplicateNMRQRoleUnitData GetNMRQRoleByID(long nID)
    {
        foreach (CDuplicateNMRQRoleUnitData unit in lstNMRQRole)
        {
            if (null == unit)
            {
                continue;
            }
            if (unit.nGeneralsID == nID)
            {
                return unit;
            }
        }
        return null;
    }

    /// <summary>
    /// One flag per chapter: true when some tier has enough stars and its reward bit is still
    /// clear. Only UpdateChapterAwardFlag writes it.
    /// </summary>
    public Dictionary<int, bool> disChapterAwardFlags = new Dictionary<int,bool>();
    /// <summary>
    /// 检测副本中是否有可以领取奖励的章节，如果有则返回TRUE，否则返回FALSE
    /// </summary>
    /// <returns></returns>
    public bool IsHasCanGetAwardChapter()
    {
        foreach (var item in disChapterAwardFlags)
        {
            if (item.Value)
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    #region 宝物副本

    /// <summary>
    /// 宝物副本 state, filled by UpdateTreasureActiveInfo and zeroed by Clear.
    /// </summary>
    public int treasureActivePoint;
    public int treasureActiveShopLevel;
    public int treasureActiveDuplicateStep;
    public int treasureActiveUseTimes;
    public int treasureActiveBuyTimes;
    public int treasureActiveOldMaxDuplicateID;
    public int treasureActiveNowMaxDuplicateID;

    /// <summary>
    /// Treasure requests send an opcode, a duplicate ID, one value slot and a role list. The award
    /// level and the buff travel in the value slot.
    /// </summary>
    public void QueryTreasureActive()
    {
        CMsgTreasureChallengeOpt msg = new CMsgTreasureChallengeOpt();
        msg.Create((int)TreasureChallenge.e_TreasureChallenge_Info, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Of the treasure requests, only this one shows the loading panel and passes a role list,
    /// along with the chosen buff.
    /// </summary>
    public void EnterTreasureActiveDuplicate(int nDuplicateID, int nBuff, List<long> idList)
    {
        CUIManager.singleton.ShowPanelLoadingPanel();

        CMsgTreasureChallengeOpt msg = new CMsgTreasureChallengeOpt();
        msg.Create((int)TreasureChallenge.e_TreasureChallenge_Enter, nDuplicateID, nBuff, idList);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void ResetTreasureActive()
    {
        CMsgTreasureChallengeOpt msg = new CMsgTreasureChallengeOpt();
        msg.Create((int)TreasureChallenge.e_TreasureChallenge_Reset, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryTreasureActiveScore()
    {
        CMsgTreasureChallengeOpt msg = new CMsgTreasureChallengeOpt();
        msg.Create((int)TreasureChallenge.e_TreasureChallenge_Query, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void BuyTreasureActiveTimes()
    {
        CMsgTreasureChallengeOpt msg = new CMsgTreasureChallengeOpt();
        msg.Create((int)TreasureChallenge.e_TreasureChallenge_BuyTimes, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void GetTreasureActiveAward(int nLevel)
    {
        CMsgTreasureChallengeOpt msg = new CMsgTreasureChallengeOpt();
        msg.Create((int)TreasureChallenge.e_TreasureChallenge_Award, 0, nLevel, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void BuyTreasureActiveResetTimes()
    {
        CMsgTreasureChallengeOpt msg = new CMsgTreasureChallengeOpt();
        msg.Create((int)TreasureChallenge.e_TreasureChallenge_Reset_BuyTimes, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void BuyTreasureActiveBUFF(int nBuff)
    {
        CMsgTreasureChallengeOpt msg = new CMsgTreasureChallengeOpt();
        msg.Create((int)TreasureChallenge.e_TreasureChallenge_Buy_Buff, 0, nBuff, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void AutoBattleTreasureActive()
    {
        CMsgTreasureChallengeOpt msg = new CMsgTreasureChallengeOpt();
        msg.Create((int)TreasureChallenge.e_TreasureChallenge_Auto_Battle, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    } 

    public void ResetHPBattleTreasureActive()
    {
        CMsgTreasureChallengeOpt msg = new CMsgTreasureChallengeOpt();
        msg.Create((int)TreasureChallenge.e_TreasureChallenge_Reset_Fighter_Life, 0, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public int treasureActiveResetUseTimes;
    public int treasureActiveResetBuyTimes;
    public bool treasureActiveGetAwardFlag;
    public int treasureActiveBuyBuff;

    /// <summary>
    /// The normal query sends 0 and the essence query sends 1 as the CMsgQueryChapterInfo argument.
    /// </summary>
    public void QueryNormalChapterStarAndAwardInfo()
    {
        CMsgQueryChapterInfo msg = new CMsgQueryChapterInfo();
        msg.Create(0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryEssenceChapterStarAndAwardInfo()
    {
        CMsgQueryChapterInfo msg = new CMsgQueryChapterInfo();
        msg.Create(1);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// For each chapter in the reply, writes the server's star total under the chapter ID into
    /// dictDuplicateStar and its award flag byte into dictDuplicateReward, then recomputes the
    /// chapter's award flag. Both writes come first because UpdateChapterAwardFlag reads them.
    /// </summary>
    public void UpdateChapterStarAndAwardInfo(stQueryChapterInfo opt)
    {
        List<stQueryChapterInfoSub> chapterInfoSub = opt.listInfo;
        for (int listIndex = 0; listIndex < chapterInfoSub.Count; listIndex++) 
        {
            if (dictDuplicateStar.ContainsKey(chapterInfoSub[listIndex].nChapterID))
            {
                dictDuplicateStar[chapterInfoSub[listIndex].nChapterID] = (int)(chapterInfoSub[listIndex].ucStar);
            }
            else 
            {
                dictDuplicateStar.Add(chapterInfoSub[listIndex].nChapterID, (int)(chapterInfoSub[listIndex].ucStar));
            }

            if (dictDuplicateReward.ContainsKey(chapterInfoSub[listIndex].nChapterID))
            {
                dictDuplicateReward[chapterInfoSub[listIndex].nChapterID] = (short)(chapterInfoSub[listIndex].ucAwardFlag);
            }
            else
            {
                dictDuplicateReward.Add(chapterInfoSub[listIndex].nChapterID, (short)(chapterInfoSub[listIndex].ucAwardFlag));
            }
            UpdateChapterAwardFlag(chapterInfoSub[listIndex].nChapterID);
        }
    }

    /// <summary>
    /// Checks tiers 1 to 3: tier i+1 counts as claimable when the star threshold is met and bit i
    /// of the reward mask is clear. Example: 10 duplicates, 24 stars, mask 1. Tier 1 is met but
    /// taken, tier 2 is met with bit 1 clear, so the flag is true.
    /// </summary>
    private void UpdateChapterAwardFlag(int nChapterID)
    {
        bool bAwardFlag = false;
        for (int i = 0; i < 3; ++i)
        {
            if (CheckGetRewardStarIsEnough(nChapterID, i + 1) && !CheckDuplicateGetReward(nChapterID, i))
            {
                bAwardFlag = true;
                break;
            }
        }
        if (disChapterAwardFlags.ContainsKey(nChapterID))
        {
            disChapterAwardFlags[nChapterID] = bAwardFlag;
        }
        else
        {
            disChapterAwardFlags.Add(nChapterID, bAwardFlag);
        }
    }

    /// <summary>
    /// Recomputes a chapter total by summing the stored stars of its configured duplicates (missing
    /// ones count 0), and stores it under the chapter ID. With isEnterFromDuplicatePanel true, an
    /// existing total, such as one stored by UpdateChapterStarAndAwardInfo, is kept. A missing
    /// total is added in either case.
    /// </summary>
    public void UpdateChapterStar(int nChapterID,bool isEnterFromDuplicatePanel = false)
    {
        int nChapterStar = 0;
        List<int> duplicateConfig = CConfig.DuplicateType.GetDuplicateIDByChapterID(nChapterID);
        for (int i = 0; i < duplicateConfig.Count; ++i)
        {
            if (dictDuplicateStar.ContainsKey(duplicateConfig[i]))
            {
                nChapterStar = nChapterStar + dictDuplicateStar[duplicateConfig[i]];
            }
        }
        if (dictDuplicateStar.ContainsKey(nChapterID))
        {
            if(!isEnterFromDuplicatePanel)
            {
            dictDuplicateStar[nChapterID] = nChapterStar;
            }
        }
        else
        {
            dictDuplicateStar.Add(nChapterID, nChapterStar);
        }
    }

    /// <summary>
    /// Maps the reply slots: nDuplicateID becomes the server max, nData6 the used times, nData2 the
    /// bought times, nData3 == 1 the award-taken flag, nData5 the local max and nData1 the bought
    /// buff. nData4 is turned into the next duplicate through GetNextTreasureDuplicate. A null st
    /// changes nothing.
    /// </summary>
    public void UpdateTreasureActiveInfo(stTreasureChallengeOpt st)
    {
        if (null != st)
        {
            //当前最大副本id_服务器
            treasureActiveNowMaxDuplicateID = st.nDuplicateID;
            //重置次数   ==剩余挑战次数 = 重置次数+额外购买次数-消耗次数
            treasureActiveUseTimes = st.nData6;
            //额外购买次数
            treasureActiveBuyTimes = st.nData2;
            //宝箱领取状况
            treasureActiveGetAwardFlag = st.nData3 == 1;

            treasureActiveDuplicateStep = CConfig.DuplicateType.GetNextTreasureDuplicate(st.nData4);
            //最大副本ID_本地
            treasureActiveOldMaxDuplicateID = st.nData5;

            treasureActiveBuyBuff = st.nData1;


            // With a positive server max, the shop level becomes the larger of the server and
            // local max IDs, but only if that ID has config. Example: now 305 and old 310 give key
            // 310; if 310 has no config, the previous shop level stays.
            if (st.nDuplicateID > 0)
            {
                int nKey = treasureActiveNowMaxDuplicateID > treasureActiveOldMaxDuplicateID ? treasureActiveNowMaxDuplicateID : treasureActiveOldMaxDuplicateID;
                CDuplicateTypeUnitConfig kk = CConfig.DuplicateType.GetDuplicateTypeByID(nKey);
                if (null != kk)
                {
                    treasureActiveShopLevel = nKey;
                }
            }
        }
    }

    /// <summary>
    /// Stores the given list itself, not a copy. Later changes by the caller show here, and Clear()
    /// empties the caller's list.
    /// </summary>
    public void UpdateTreasureActiveGeneralsLife(List<stGeneralLeftLife> lstTemp)
    {
        m_lstGeneralsLeftLife = lstTemp;
    }

    public void UpdateTreasureActiveMonsterLife(List<stGeneralLeftLife> lstTemp)
    {
        m_lstMonsterLeftLife = lstTemp;
    }

    /// <summary>
    /// Linear search by general ID; returns null when there is no match.
    /// </summary>
    public stGeneralLeftLife GetGeneralLeftLife(long roleID)
    {
        for (int i = 0; i < m_lstGeneralsLeftLife.Count; i++)
        {
            if (m_lstGeneralsLeftLife[i].n64GeneralsID == roleID)
            {
                return m_lstGeneralsLeftLife[i];
            }
        }
        return null;
    }

    /// <summary>
    /// True when every general is at max life, and also when the list is empty.
    /// </summary>
    public bool isGeneralLeftLifeFull()
    {
        for (int i = 0; i < m_lstGeneralsLeftLife.Count; i++)
        {
            if (m_lstGeneralsLeftLife[i].nLife < m_lstGeneralsLeftLife[i].nMaxLife)
            {
                return false;
            }
        }
        return true;
    }

    public stGeneralLeftLife GetMonsterLeftLife(long monsterID)
    {
        for (int i = 0; i < m_lstMonsterLeftLife.Count; i++)
        {
            if (m_lstMonsterLeftLife[i].n64GeneralsID == monsterID)
            {
                return m_lstMonsterLeftLife[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Sends two CMsgQueryGeneralsLeftLife requests, one with 1 and one with 2, one after the
    /// other.
    /// </summary>
    public void QueryTreasureActiveLeftLife()
    {
        CMsgQueryGeneralsLeftLife msg1 = new CMsgQueryGeneralsLeftLife();
        msg1.Create(1);
        NetworkMgr.singleton.SendMsg(msg1);

        CMsgQueryGeneralsLeftLife msg2 = new CMsgQueryGeneralsLeftLife();
        msg2.Create(2);
        NetworkMgr.singleton.SendMsg(msg2);
    }
    #endregion

    #region 迭代副本

    /// <summary>
    /// Clears the count and both lists before querying, because SyncBGMZInfo only appends. Without
    /// this clear, a second sync would add repeated entries.
    /// </summary>
    public void QueryBGMZAleadyJoin()
    {
        nBGMZTimes = 0;
        lstBGMZCanFightDuplicateID.Clear();
        lstBGMZDuplicateID.Clear();

        CMsgBgmzOpt msg = new CMsgBgmzOpt();
        msg.Create((int)Bgmz.e_BgmzCmd_Query, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Skips zero IDs, both in the three-slot can-fight array and in lstDataList; long IDs are
    /// narrowed to int.
    /// </summary>
    public void SyncBGMZInfo(stBgmzOpt opt)
    {
        nBGMZTimes = opt.nData;
        for (int i = 0; i < 3; ++i)
        {
            if (opt.nCanFightDuplicateID[i] == 0)
            {
                continue;
            }

            lstBGMZCanFightDuplicateID.Add(opt.nCanFightDuplicateID[i]);
        }

        foreach (long id in opt.lstDataList)
        {
            if (id == 0)
            {
                continue;
            }
            lstBGMZDuplicateID.Add((int)id);
        }
    }

    /// <summary>
    /// Copies roleList and sends only when it holds at least one ID. A null or empty list sends
    /// nothing.
    /// </summary>
    public void QueryFightBGMZ(int nDuplicateID, List<long> roleList)
    {
        List<long> roles = new List<long>();
        if (null != roleList && roleList.Count > 0)
        {
            foreach (long id in roleList)
            {
                roles.Add(id);
            }

            CMsgBgmzOpt msg = new CMsgBgmzOpt();
            msg.Create((int)Bgmz.e_BgmzCmd_Fight, nDuplicateID, roles);
            NetworkMgr.singleton.SendMsg(msg);
        }
    }

    public void SweepFightBGMZ(int nDuplicateID)
    {
        CMsgBgmzOpt msg = new CMsgBgmzOpt();
        msg.Create((int)Bgmz.e_BgmzCmd_AutoFight, nDuplicateID, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Appends the reply's ID without checking for repeats.
    /// </summary>
    public void FightBGMZ(stBgmzOpt opt)
    {
        lstBGMZDuplicateID.Add(opt.nData);
    }

    /// <summary>
    /// Unlike SyncBGMZInfo, this clears the can-fight list before refilling it from the three
    /// slots.
    /// </summary>
    public void SyncBGMZChoose(stBgmzOpt opt)
    {
        lstBGMZCanFightDuplicateID.Clear();
        for (int i = 0; i < 3; ++i)
        {
            if (opt.nCanFightDuplicateID[i] == 0)
            {
                continue;
            }

            lstBGMZCanFightDuplicateID.Add(opt.nCanFightDuplicateID[i]);
        }
    }

    public void BuyBGMZTimes()
    {
        CMsgBgmzOpt msg = new CMsgBgmzOpt();
        msg.Create((int)Bgmz.e_BgmzCmd_Buy_Times, 0, null);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryBGMZLuckyDrawLog()
    {
        CMsgQueryLuckyDrawLog msg = new CMsgQueryLuckyDrawLog();
        int start = 1001;
        int end = 2000;
        msg.Create(start, end);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public List<CQueryLuckyDrawLogUnitData> listQueryLuckyDrawLog = new List<CQueryLuckyDrawLogUnitData>();

    /// <summary>
    /// Clears first, so a null log leaves the list empty. It reads ucAmount entries from subList,
    /// which must be at least that long, and skips null ones.
    /// </summary>
    public void UpdateBGMZLucyDrawLog(stQueryLuckyDrawLog log)
    {
        listQueryLuckyDrawLog.Clear();
        if (null != log)
        {
            for (int i = 0; i < (int)(log.ucAmount); ++i)
            {
                if (null == log.subList[i])
                {
                    continue;
                }
                CQueryLuckyDrawLogUnitData unitData = new CQueryLuckyDrawLogUnitData();
                unitData.nLuckyDrawID = log.subList[i].nLuckDrawID;
                unitData.nNum = log.subList[i].nNum;
                unitData.ucFragment = log.subList[i].ucFragment;
                listQueryLuckyDrawLog.Add(unitData);
            }
        }
    }
    #endregion


    /// <summary>
    /// Returns the chapter of the duplicate after the normal step if config has one, else the
    /// chapter of the step itself, else 101.
    /// </summary>
    public int GetCurrentNormalMaxChapterID()
    {
        CDuplicateTypeUnitConfig config = CConfig.DuplicateType.GetNextDuplicateByID(nNormalDuplicateStep);
        if (null == config)
        {
            config = CConfig.DuplicateType.GetDuplicateTypeByID(nNormalDuplicateStep);
        }

        if (null != config)
        {
            return config.ChapterID;
        }

        return 101;
    }

    /// <summary>
    /// Essence version of GetCurrentNormalMaxChapterID, falling back to 701.
    /// </summary>
    public int GetCurrentEssenceMaxChapterID()
    {
        CDuplicateTypeUnitConfig config = CConfig.DuplicateType.GetNextDuplicateByID(nEssenceDuplicateStep);
        if (null == config)
        {
            config = CConfig.DuplicateType.GetDuplicateTypeByID(nEssenceDuplicateStep);
        }

        if (null != config)
        {
            return config.ChapterID;
        }

        return 701;
    }

    /// <summary>
    /// Uses the same lookup order as GetCurrentNormalMaxChapterID but returns the duplicate ID.
    /// Unlike GetNormalMaxDuplicateID, it does not check the player's level.
    /// </summary>
    public int GetCurrentNormalMaxDuplicateID()
    {
        CDuplicateTypeUnitConfig config = CConfig.DuplicateType.GetNextDuplicateByID(nNormalDuplicateStep);
        if (null == config)
        {
            config = CConfig.DuplicateType.GetDuplicateTypeByID(nNormalDuplicateStep);
        }

        if (null != config)
        {
            return config.nID;
        }

        return 101010;
    }

    public int GetCurrentEssenceMaxDuplicateID()
    {
        CDuplicateTypeUnitConfig config = CConfig.DuplicateType.GetNextDuplicateByID(nEssenceDuplicateStep);
        if (null == config)
        {
            config = CConfig.DuplicateType.GetDuplicateTypeByID(nEssenceDuplicateStep);
        }

        if (null != config)
        {
            return config.nID;
        }

        return 701010;
    }

    /// <summary>
    /// True when nothing is stored under the ID; a stored 0 still counts as found.
    /// </summary>
    public bool NeedSearchDuplicate(int duplicateID)
    {
        if (dictDuplicateStar.ContainsKey(duplicateID))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Removing the entry makes NeedSearchDuplicate, and NeedQueryDuplicateStar, stop treating the
    /// ID as already stored.
    /// </summary>
    public void ClearDuplicateStar(int nDuplicateID)
    {
        if (dictDuplicateStar.ContainsKey(nDuplicateID))
        {
            dictDuplicateStar.Remove(nDuplicateID);
        }
    }

    /// <summary>
    /// Sends a fight-times request for every listed ID, without the config check done by
    /// QueryDuplicateFightTimesByID.
    /// </summary>
    public void QueryDuplicateFightTimes(int chapter_id)
    {
        List<int> chapterIDs = CConfig.DuplicateType.GetDuplicateIDByChapterID(chapter_id);
        foreach (int id in chapterIDs)
        {
            CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
            msg.Create((int)EDuplicateOpt.EDO_QueryDuplicateFightTimes, id, 0, 0, 0, null);
            NetworkMgr.singleton.SendMsg(msg);
        }
    }

    public void QueryDuplicateBuyTimes(int chapter_id)
    {
        List<int> chapterIDs = CConfig.DuplicateType.GetDuplicateIDByChapterID(chapter_id);
        foreach (int id in chapterIDs)
        {
            CMsgDuplicateOpt msg = new CMsgDuplicateOpt();
            msg.Create((int)EDuplicateOpt.EDO_QueryDuplicateBuyTimes, id, 0, 0, 0, null);
            NetworkMgr.singleton.SendMsg(msg);
        }
    }

    public bool IsCanJoinCorpBoss()
    {
        return m_bCanJoinBossActive;
    }

    // Duplicate types (CDuplicateTypeUnitConfig.nType / CData.fight.GetDuplicateType()) as the fight
    // result screens switch on them: the numbers of CDuplicateTypeConfig.DUPLICATE_TYPE_*. The
    // elite duplicate is the rank duplicate (3), the world mission the action task (20) and the
    // guild territory mission the city task (21), the city battle the city guard (6: the fight HUD's
    // 城池攻防战); the city duplicate, the country war and the martial arts have no type there and
    // take the free numbers 29, 31 and 32.
    public const int DUPLICATE_TYPE_NORMAL = CDuplicateTypeConfig.DUPLICATE_TYPE_NORMAL;                       // 0
    public const int DUPLICATE_TYPE_ESSENCE = CDuplicateTypeConfig.DUPLICATE_TYPE_ESSENSE;                     // 1
    public const int DUPLICATE_TYPE_TEAM_TERRITORY = CDuplicateTypeConfig.DUPLICATE_TYPE_TEAM_ACTIVITY;        // 4
    public const int DUPLICATE_TYPE_BAGUA = CDuplicateTypeConfig.DUPLICATE_TYPE_BGMZ_NORMAL_DOOR;              // 5
    public const int DUPLICATE_TYPE_TREASURE = CDuplicateTypeConfig.DUPLICATE_TYPE_TREASURE_CHALLENGE;         // 8
    public const int DUPLICATE_TYPE_NMRQ = CDuplicateTypeConfig.DUPLICATE_TYPE_MAN_ZU;                         // 9
    public const int DUPLICATE_TYPE_ARENA = CDuplicateTypeConfig.DUPLICATE_TYPE_ARENA;                         // 10
    public const int DUPLICATE_TYPE_BOSS = CDuplicateTypeConfig.DUPLICATE_TYPE_SINGLE_BOSS;                    // 11
    public const int DUPLICATE_TYPE_WORLD_BOSS = CDuplicateTypeConfig.DUPLICATE_TYPE_WORLD_BOSS;               // 12
    public const int DUPLICATE_TYPE_FIRST_WORLD = CDuplicateTypeConfig.DUPLICATE_TYPE_FIRST_WORLD;             // 14
    public const int DUPLICATE_TYPE_WHEELWAR = CDuplicateTypeConfig.DUPLICATE_TYPE_WHEEL_WAR;                  // 15
    public const int DUPLICATE_TYPE_MINE = CDuplicateTypeConfig.DUPLICATE_TYPE_MINE;                           // 19
    public const int DUPLICATE_TYPE_WORLD_MISSION = CDuplicateTypeConfig.DUPLICATE_TYPE_ACTION_TASK;           // 20
    public const int DUPLICATE_TYPE_BUDOKAI = CDuplicateTypeConfig.DUPLICATE_TYPE_BUDOKAI;                     // 22
    public const int DUPLICATE_TYPE_MONSTER_INVASION = CDuplicateTypeConfig.DUPLICATE_TYPE_WORLD_ACTIVITY_MONSTER; // 23
    public const int DUPLICATE_TYPE_FAMILY_BOSS = CDuplicateTypeConfig.DUPLICATE_TYPE_FAMILY_BOSS;             // 24
    public const int DUPLICATE_TYPE_FAMILY_MISSION = CDuplicateTypeConfig.DUPLICATE_TYPE_FAMILY_TASK;          // 25
    public const int DUPLICATE_TYPE_CORP_RES_BOSS = CDuplicateTypeConfig.DUPLICATE_TYPE_FAMILY_RES_BOSS;       // 26
    public const int DUPLICATE_TYPE_CORP_PVP = CDuplicateTypeConfig.DUPLICATE_TYPE_FAMILY_RES_PVP;             // 27
    public const int DUPLICATE_TYPE_GUILD_WAR = CDuplicateTypeConfig.DUPLICATE_TYPE_FAMILY_PVP;                // 28
    public const int DUPLICATE_TYPE_FIGHT_CITY = CDuplicateTypeConfig.DUPLICATE_TYPE_CITY_GUARD;               // 6
    public const int DUPLICATE_TYPE_EXPEDITION = CDuplicateTypeConfig.DUPLICATE_TYPE_EXPEDITION;               // 30
    public const int DUPLICATE_TYPE_COUNTRY = 31;
    public const int DUPLICATE_TYPE_MARTIAL = 32;
    public const int DUPLICATE_TYPE_GUILD_TERRITORY_MISSION = CDuplicateTypeConfig.DUPLICATE_TYPE_CITY_TASK;   // 21

    public enum DUPLICATE_TYPE
    {
        DUPLICATE_TYPE_ELITE = CDuplicateTypeConfig.DUPLICATE_TYPE_RANK_ACTIVITY,                   // 3
        DUPLICATE_TYPE_CITY = 29,
        DUPLICATE_TYPE_WORLD_BOSS = CDuplicateTypeConfig.DUPLICATE_TYPE_WORLD_BOSS,                 // 12
        DUPLICATE_TYPE_GUILD_TERRITORY_MISSION = CDuplicateTypeConfig.DUPLICATE_TYPE_CITY_TASK,     // 21
    }
}
