/*
 * Client-side cache and message hub for the guild (corps) war: it sends corps-battle requests
 * through NetworkMgr and stores the matching server replies for the UI to read. Castle, tower,
 * guard, score, HP, tower-owner and battle-report data each arrive through an Update method and
 * are read back through Get methods. Several replies come in pages: a flag stays true until a page
 * arrives, that page clears the old entries, and a page with ucEndFlag == 1 sets the flag again.
 * Clear resets this shared state, and the activity config is looked up lazily and then kept until
 * the next Clear.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Network;

/// <summary>
/// Single shared instance through Singleton&lt;CGuildWarData&gt;. Tower IDs are used as 0..6
/// throughout, so the send methods, GetMaxGuardByTowerID and GetGuildWarMyAllGuardList all work
/// with seven towers.
/// </summary>
public class CGuildWarData : Singleton<CGuildWarData>
{
    /// <summary>
    /// Number of wanted-corps slots copied per castle in UpdateCorpsCastleInfo.
    /// </summary>
    public const int MAX_SHOW_WANTED_CORPS = 3;
    /// <summary>
    /// UpdateBattleReportData drops the oldest report once the list holds more than this many;
    /// InitTestData also uses it as a row count.
    /// </summary>
    public const int MAX_BATTLE_REPORT = 100;

    /// <summary>
    /// Castle held by the player's own corps, or 0 when none; set and reset by
    /// UpdateCorpsCastleInfo.
    /// </summary>
    public int nCorpCastleID = 0;
    /// <summary>
    /// Castle the player's corps is attacking, taken from each castle-list reply.
    /// </summary>
    public int nCorpTargetCastleID = 0;
	/// <summary>
	/// Tower carrying the attack command flag (ucFlag 1), or -1 when no tower has it;
	/// UpdateTowerOwnerInfo raises an event when it changes.
	/// </summary>
	public int nAttackCommandTowerID = -1;
	public int nDefendCommandTowerID = -1;
	/// <summary>
	/// Server time of the last tower-owner reply and of the last complete scoreboard, for callers
	/// that decide when to query again.
	/// </summary>
	public int nLastUpdateTowerBriefInfoTimeStamp = 0;
    public int nLastUpdateScoreboardTimeStamp = 0;
    public int nGuildWarBattleGainScore = 0;
    /// <summary>
    /// 1-based rank of the player's corps on the guild scoreboard, or 0 until a complete scoreboard
    /// containing it has been received.
    /// </summary>
    public int nGuildScoreRank = 0;
    public byte ucGuildWarOccupyFlag = 0;
    /// <summary>
    /// Result of the last relevant battle; bHasData marks that UpdateBattleOVerData has filled it.
    /// </summary>
    public CGuildWarSubBattleOverData battleOverData = new CGuildWarSubBattleOverData();

    /// <summary>
    /// Cached guild-war activity config, filled on first use by the two activity methods and
    /// dropped by Clear.
    /// </summary>
    private CFixAcitivityUnitConfig m_activityConfig = null;

    /* data */
    private Dictionary<int, CCorpsCastleUnitData> m_dictCastleData = new Dictionary<int, CCorpsCastleUnitData>();
    /// <summary>
    /// Tower detail keyed by tower ID; each entry keeps its guards by guard ID plus a sorted list
    /// of the occupied guard slot IDs.
    /// </summary>
    private Dictionary<int, CGuildWarSubTowerData> m_dictTowerData = new Dictionary<int, CGuildWarSubTowerData>();
	/// <summary>
	/// The player's own guards keyed by tower ID, so it holds at most one guard per tower.
	/// </summary>
	private Dictionary<int, CGuildWarSubTowerGuardData> m_dictMyGuardData = new Dictionary<int,CGuildWarSubTowerGuardData>();
    
    /// <summary>
    /// Latest HP record per general ID; a newer reply replaces the stored record for that ID.
    /// </summary>
    private Dictionary<long, stGeneralLeftLife> m_dictRoleHp = new Dictionary<long, stGeneralLeftLife>();
    private List<CGuildWarSubScoreData> m_lstScoreboardData = new List<CGuildWarSubScoreData>();
    private List<CGuildWarSubPlayerScoreData> m_lstPlayerScoreboardData = new List<CGuildWarSubPlayerScoreData>();
	/// <summary>
	/// Owner corps per tower ID from the tower-owner reply, used to detect ownership changes.
	/// </summary>
	private Dictionary<int, CGuildWarSubTowerInfoData> m_dictTowerBriefInfoData = new Dictionary<int, CGuildWarSubTowerInfoData>();

    /// <summary>
    /// Battle reports in arrival order, oldest first.
    /// </summary>
    private List<CGuildWarSubBattleReportData> m_lstReport = new List<CGuildWarSubBattleReportData>();

    /* combined data */
    private List<int> m_lstHasGuardCastleID = new List<int>();
    /* combined data ended */

    /* flags */
	private bool m_bClearTowerGuardData = true;
	/// <summary>
	/// Paging flags: while true, the next page of that reply kind discards what was stored before;
	/// a page with ucEndFlag == 1 sets the flag back to true.
	/// </summary>
	private bool m_bClearMyAllGuardData = true;
    private bool m_bClearScoreBoardData = true;
	/* flags ended*/


	public void     Clear()
	{
        // Returns the castle IDs, command towers, timestamps, score rank and every cached
        // collection to their starting values.
        nCorpCastleID = 0;
        nCorpTargetCastleID = 0;
		nLastUpdateTowerBriefInfoTimeStamp = 0;
        nLastUpdateScoreboardTimeStamp = 0;
		nAttackCommandTowerID = -1;
		nDefendCommandTowerID = -1;
        nGuildWarBattleGainScore = 0;
        nGuildScoreRank = 0;

        m_activityConfig = null;

		/* reset flags */
		m_bClearTowerGuardData = true;
        // Setting the flags to true makes the first page of the next paged reply start from empty
        // lists.
        m_bClearMyAllGuardData = true;
        m_bClearScoreBoardData = true;

        /* clear battle over data */
        battleOverData.Clear();
		
		/* clear data */
        m_dictCastleData.Clear();
		m_dictTowerData.Clear();
        m_dictMyGuardData.Clear();
        m_dictRoleHp.Clear();
		m_lstScoreboardData.Clear();
		m_dictTowerBriefInfoData.Clear();
        m_lstPlayerScoreboardData.Clear();
        m_lstReport.Clear();
        m_lstHasGuardCastleID.Clear();
	}


    /// <summary>
    /// Sends a declare-war request for a castle; IDs of zero or less are ignored without sending.
    /// </summary>
    public void GuildDeclareWar(int nCastleID)  // 攻城
    {
        if (nCastleID <= 0)
        {
            return;
        }
        CMsgCorpsBattle msg = new CMsgCorpsBattle();
        msg.Create((int)CorpsBattleOptType.CorpsBattleOpt_AttackCastle, nCastleID, 0, 0, null);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }


    /// <summary>
    /// Sends an attack on one guard slot of a tower; roleList goes with the message, and other
    /// calls here pass null when they send no roles.
    /// </summary>
    public void GuildWarAttackTower(int nCastleID, int nTowerID, int nGuardID, List<long> roleList) // 攻打军团成员
    {
        if (nCastleID <= 0)
        {
            return;
        }
        CMsgCorpsBattle msg = new CMsgCorpsBattle();
        msg.Create((int)CorpsBattleOptType.CorpsBattleOpt_AttackGuard, nCastleID, nTowerID, nGuardID, roleList);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Sends a tower flag value for a castle's tower; nFlag travels in the slot that
    /// GuildWarAttackTower uses for the guard ID.
    /// </summary>
    public void GuildWarSetTowerFlag(int nCastleID, int nTowerID, int nFlag)
	{
        if (nCastleID <= 0)
        {
            return;
        }
		CMsgCorpsBattle msg = new CMsgCorpsBattle ();
        msg.Create((int)CorpsBattleOptType.CorpsBattleOpt_SetFlag, nCastleID, nTowerID, nFlag, null);
		Singleton<NetworkMgr>.singleton.SendMsg (msg);
	}


    /// <summary>
    /// The castle flag value is sent in the castle-ID slot of the message; this is the only sender
    /// here that checks nothing before sending.
    /// </summary>
    public void SetCorpsCastleFlag(int nFlag)
    {
        CMsgCorpsBattle msg = new CMsgCorpsBattle();
        msg.Create((int)CorpsBattleOptType.CorpsBattleOpt_SetCastleFlag, nFlag, 0, 0, null);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }



/* ----------------------------------------------- Send ----------------------------------------------- */


	//查询军团城池信息
	public void     QueryAllCorpsCastleInfo()    
	{
        // Requests the whole castle list; the reply is expected to reach UpdateCorpsCastleInfo.
        CMsgCorpsCastleListInfo msg = new CMsgCorpsCastleListInfo();
		msg.Create ((int)CorpsCastleOptType.CorpsCastleOpt_All, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Requests one castle; IDs of zero or less are not sent.
    /// </summary>
    public void     QuerySingleCorpsCastleInfo(int nCastleID)
    {
        if (nCastleID <= 0)
        {
            return;
        }
        CMsgCorpsCastleListInfo msg = new CMsgCorpsCastleListInfo();
        msg.Create((int)CorpsCastleOptType.CorpsCastleOpt_Single, nCastleID, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

	//查询单个炮台部队信息
	public void     QueryGuildWarSingleTowerGuard(int nTowerID, int nCastleID)   
	{
        // Only towers 0..6 are valid, and the ID is narrowed to a byte for the message.
        if (nTowerID < 0 || nTowerID > 6)
        {
			return;
		}

        if (nCastleID <= 0)
        {
            return;
        }

		CMsgCorpsBattleTowerGuard msg = new CMsgCorpsBattleTowerGuard();
		msg.Create((int)CorpsBattleGuardOptType.CorpsBattleOpt_Single, (byte)nTowerID, nCastleID);
		Singleton<NetworkMgr>.singleton.SendMsg(msg);
	}

    /// <summary>
    /// Requests every guard the player has in a castle; the paged reply is handled by
    /// UpdateMyAllGuardData.
    /// </summary>
    public void     QueryGuildWarMyAllGuard(int nCastleID)  
    {
		CMsgCorpsBattleTowerGuard msg = new CMsgCorpsBattleTowerGuard();
		msg.Create((int)CorpsBattleGuardOptType.CorpsBattleOpt_All, 0, nCastleID);
		Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

	public void 	SetGuildWarGuard(int nTowerID, int nGuardID, int nCastleID, List<long> selectRoles)		//设置单个炮台部队
	{
		// Takes at most the first three roles, filling missing positions with 0, so a guard slot
		// carries up to three generals.
		long bRoleID = (selectRoles.Count > 0 ? selectRoles[0] : 0);
		long cRoleID = (selectRoles.Count > 1 ? selectRoles[1] : 0);
		long dRoleID = (selectRoles.Count > 2 ? selectRoles[2] : 0);

		// The tower and castle checks come after the role extraction, so an invalid tower or
		// castle sends nothing.
		if (nTowerID < 0 || nTowerID > 6) 
		{
			return;
		}

        if (nCastleID <= 0)
        {
            return;
        }

		CMsgCorpsBattleGeneralsOpt msg = new CMsgCorpsBattleGeneralsOpt ();
        msg.Create((int)CorpsBattleGuardSlotOptType.CorpsBattleOpt_Set,
                   (byte)nTowerID, nGuardID, nCastleID, bRoleID, cRoleID, dRoleID);
		Singleton<NetworkMgr>.singleton.SendMsg (msg);
	}

	public void 	RetreatGuildWarGuard(int nTowerID, int nGuardID, int nCastleID)				//单个炮台撤下部队信息
	{
        // Retreat uses the Reset operation with all three role IDs at 0, which clears the slot on
        // the server.
        if (nTowerID < 0 || nTowerID > 6)
		{
			return;
		}

        if (nCastleID <= 0)
        {
            return;
        }

		CMsgCorpsBattleGeneralsOpt msg = new CMsgCorpsBattleGeneralsOpt ();
        msg.Create((int)CorpsBattleGuardSlotOptType.CorpsBattleOpt_Reset,
                   (byte)nTowerID, nGuardID, nCastleID, 0, 0, 0);

		Singleton<NetworkMgr>.singleton.SendMsg (msg);
	}

    
    /// <summary>
    /// Asks for the remaining HP of the generals on towers; UpdateRoleHp stores the answer.
    /// </summary>
    public void QueryGuildWarRoleHp()
    {
        CMsgQueryGeneralsLeftLife msg = new CMsgQueryGeneralsLeftLife();

		msg.Create((int)RoleGuildWarLeftLifeOptType.RoleGuildWarLeftLifeOpt_QueryGuildWarTowerRoleHp);
		Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

	public void     QueryGuildWarScoreboard()
	{
        // The war castle comes from CGlobalData, not from this class; while it is 0 the request is
        // not sent and only a debug line is logged.
        if (CGlobalData.nGuildWarCastleID != 0)
        {
		    CMsgCorpsBattleScoreList msg = new CMsgCorpsBattleScoreList ();
		    msg.Create(CGlobalData.nGuildWarCastleID);
		    Singleton<NetworkMgr>.singleton.SendMsg (msg);
        }
        else 
        {
            Logger.Out("Error ! CGlobalData.nGuildWarCastleID is 0 !!!!", LogLevel.DEBUG);

        }
	}

    public void     QueryGuildWarPlayerScoreboard()
    {
        // The player scoreboard request carries no castle ID, unlike the guild scoreboard request.
        CMsgCorpsBattlePlayerScoreList msg = new CMsgCorpsBattlePlayerScoreList();
        msg.Create();
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

	public void		QueryGuildWarTowerBriefInfo()
	{
        // Same castle guard as QueryGuildWarScoreboard; the reply goes to UpdateTowerOwnerInfo.
        if (CGlobalData.nGuildWarCastleID != 0)
        {
            CMsgCorpsBattleTowerOwnerInfo msg = new CMsgCorpsBattleTowerOwnerInfo();
            msg.Create(CGlobalData.nGuildWarCastleID);
            Singleton<NetworkMgr>.singleton.SendMsg(msg);
        }
        else
        {
            Logger.Out("Error ! CGlobalData.nGuildWarCastleID is 0 !!!!", LogLevel.DEBUG);
        }
	}

    public void     QueryHasGuardCastleID()
    {
        // Queries the player's guards in the attacked castle and then in the owned castle. Each
        // completed reply adds its castle to or removes it from m_lstHasGuardCastleID, which
        // CanJoinBattleByCastleID reads; m_dictMyGuardData keeps the entries of whichever reply
        // was paged in last.
        if (this.nCorpTargetCastleID != 0)
        {
            QueryGuildWarMyAllGuard(this.nCorpTargetCastleID);
        }

        if (this.nCorpCastleID != 0)
        {
            QueryGuildWarMyAllGuard(this.nCorpCastleID);
        }
    }



/* ----------------------------------------------- recieve ----------------------------------------------- */
    /**
     * 更新军团城池数据
     */
    public void UpdateCorpsCastleInfo( stCorpsCastleList data ) 
    {
        // Merges a castle-list reply into m_dictCastleData; castles missing from the reply keep
        // their old entries.
        if (data == null) 
        {
            return;
        }

        // The target castle is taken before the list check, so a reply with an empty list still
        // updates it.
        this.nCorpTargetCastleID = data.nTargetCastleID;

        // An empty or missing list stops here and leaves the castle data and nCorpCastleID
        // unchanged.
        if (data.lstCastle == null || data.lstCastle.Count <= 0) 
        {
            return;
        }
        

        for (int i = 0; i < data.lstCastle.Count; ++i) 
        {
            stCorpsCastleListSub itemData = data.lstCastle[i];
            if (itemData == null) 
            {
                continue;
            }

            // This records which castle the player's own corps holds (none once another holds it).
            if (itemData.n64CorpsID == CData.playerInfo.nCorpsID)
            {
                this.nCorpCastleID = itemData.nCastleID;
            }
            else if (itemData.nCastleID == this.nCorpCastleID)
            {
                this.nCorpCastleID = 0;
            }

            // An existing entry is updated in place, so references handed out earlier by
            // GetCorpsCastleUnitData see the new values.
            if (this.m_dictCastleData.ContainsKey(itemData.nCastleID))
            {
                this.m_dictCastleData[itemData.nCastleID].nTimeStamp = Utils.GetServerTimeStamp();
                this.m_dictCastleData[itemData.nCastleID].nCastleID = itemData.nCastleID;
                this.m_dictCastleData[itemData.nCastleID].nWantedAmount = itemData.nWantedAmount;
                this.m_dictCastleData[itemData.nCastleID].nDefenderAmount = itemData.nDefenderAmount;
                this.m_dictCastleData[itemData.nCastleID].n64CorpsID = itemData.n64CorpsID;
                this.m_dictCastleData[itemData.nCastleID].strCorpName = itemData.strCorpName;

                // A null wanted slot in the reply is skipped, and the stored slot keeps whatever
                // it held before. Reading past the array length would throw, so the reply array
                // must have at least MAX_SHOW_WANTED_CORPS entries.
                for (int j = 0; j < CGuildWarData.MAX_SHOW_WANTED_CORPS; ++j)
                {
                    if (itemData.arrayWantedCorps[j] == null)
                    {
                        continue;
                    }

                    CCorpsCastleUnitSubWantedData subWantedData = new CCorpsCastleUnitSubWantedData();

                    subWantedData.nBattleForce = itemData.arrayWantedCorps[j].nBattleForce;
                    subWantedData.nAttackerAmount = itemData.arrayWantedCorps[j].nAttackerAmount;
                    subWantedData.strWantedCorpName = itemData.arrayWantedCorps[j].strWantedCorpName;
                    
                    this.m_dictCastleData[itemData.nCastleID].arrayWantedCorps[j] = subWantedData;
                }
            }
            else
            {
                // A new castle gets the same fields, stamped with the current server time.
                CCorpsCastleUnitData data1 = new CCorpsCastleUnitData();
                data1.nTimeStamp = Utils.GetServerTimeStamp();
                data1.nCastleID = itemData.nCastleID;
                data1.nWantedAmount = itemData.nWantedAmount;
                data1.nDefenderAmount = itemData.nDefenderAmount;
                data1.n64CorpsID = itemData.n64CorpsID;
                data1.strCorpName = itemData.strCorpName;

                for (int j = 0; j < CGuildWarData.MAX_SHOW_WANTED_CORPS; ++j)
                {
                    if (itemData.arrayWantedCorps[j] == null)
                    {
                        continue;
                    }

                    CCorpsCastleUnitSubWantedData subWantedData = new CCorpsCastleUnitSubWantedData();
                    subWantedData.nBattleForce = itemData.arrayWantedCorps[j].nBattleForce;
                    subWantedData.nAttackerAmount = itemData.arrayWantedCorps[j].nAttackerAmount;
                    subWantedData.strWantedCorpName = itemData.arrayWantedCorps[j].strWantedCorpName;

                    data1.arrayWantedCorps[j] = subWantedData;
                }

                this.m_dictCastleData.Add(data1.nCastleID, data1);
            }
        }
    }

    /// <summary>
    /// Returns null for a castle that has not been received.
    /// </summary>
    public CCorpsCastleUnitData GetCorpsCastleUnitData(int nCastleID)
    {
        CCorpsCastleUnitData data = null;

        if (this.m_dictCastleData.ContainsKey(nCastleID))
        {
            data = this.m_dictCastleData[nCastleID];
        }

        return data;
    }


    /**
     * Corps 城池列表
     */ 
    public List<CCorpsCastleUnitData> GetCorpsCastleList()
    {
        // Copies the values into a new list, so sorting it does not change the dictionary.
        List<CCorpsCastleUnitData> data = new List<CCorpsCastleUnitData>();

        foreach( KeyValuePair<int, CCorpsCastleUnitData> kvp in this.m_dictCastleData)
        {
            data.Add(kvp.Value);
        }


     
        //castle level descending
        data.Sort(SortByLevel);


        // List.Sort is not stable, so castles that compare equal (same level, or lacking config)
        // have no fixed order.
        return data;
    }

    /// <summary>
    /// Orders by configured castle level, highest first: level 3 vs level 1 returns -1, putting the
    /// level-3 castle earlier. If either castle has no config, the pair compares as 0.
    /// </summary>
    private int SortByLevel(CCorpsCastleUnitData d1, CCorpsCastleUnitData d2)
    {
        CCorpsCastleUnitConfig data = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(d1.nCastleID);
        CCorpsCastleUnitConfig data1 = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(d2.nCastleID);

        if (data != null && data1 != null)
        {
            if (data.nLevel > data1.nLevel)
            {
                return -1;
            }
            else if (data.nLevel < data1.nLevel)
            {
                return 1;
            }
        }

        return 0;
    }

    /**
     * 更新炮台信息
     */
	public void		UpdateGuildWarTowerData(stCorpsBattleTowerGuard data)
	{
		// Stores one page of a full tower guard listing. The first page after a completed listing
		// clears the tower's guards, and later pages add to them until ucEndFlag == 1.
		if (data == null) 
		{
			return;
		}

        CGuildWarSubTowerData towerData = null;

        // Clearing only matters for a tower already stored, because a new tower entry starts empty
        // anyway.
        if (this.m_dictTowerData.ContainsKey((int)data.ucTowerID))
        {
            towerData = this.m_dictTowerData[(int)data.ucTowerID];
			if(this.m_bClearTowerGuardData)
			{
				towerData.dictGuards.Clear();
				towerData.lstGuardSlot.Clear();
			}
        }
        else
        {
            towerData = new CGuildWarSubTowerData();
            this.m_dictTowerData.Add((int)data.ucTowerID, towerData);
        }

        towerData.nTowerID = data.ucTowerID;
        towerData.nCastleID = data.nCastleID;
        // nFreeTime is relative, so the protection end becomes an absolute server time: 30 added
        // to server time 1000 gives 1030.
        towerData.nProtectTime = (int)data.nFreeTime + Utils.GetServerTimeStamp();
        towerData.nCorpsID = data.n64CorpsID;
        towerData.strCorpsName = data.strCorpsName;

		// Iterates ucAmount entries, so lstSub must hold at least that many items.
		for (int i = 0; i < data.ucAmount; ++i)
		{
			int nGuardID = data.lstSub[i].nGuardID;

			CGuildWarSubTowerGuardData guardData = null;

			if(towerData.dictGuards.ContainsKey(nGuardID))
			{
				guardData = towerData.dictGuards[nGuardID];
			}
			else
			{
				guardData = new CGuildWarSubTowerGuardData();
				towerData.dictGuards.Add(nGuardID, guardData);
			}


			// Both branches above assign a guard object, so this check does not skip anything.
			if(guardData == null)
			{
				continue;
			}

			
			guardData.nStats = (int)data.lstSub[i].ucState;
			guardData.nTowerID = (int)data.lstSub[i].ucTowerID;
			guardData.nGuardID = nGuardID;
			guardData.nUserID = data.lstSub[i].n64UserID;
			guardData.nCorpsID = data.lstSub[i].n64CorpsID;
			guardData.strUserName = data.lstSub[i].strUserName;
			guardData.strCorpsName = data.lstSub[i].strCorpsName;

			// Each guard has three role positions; type, rank and life are copied position by
			// position.
			for(int j = 0; j < 3; ++j)
			{
				guardData.arrRoleTypeID[j] = (int)data.lstSub[i].arrRoleTypeID[j];
                guardData.arrRoleRank[j] = (int)data.lstSub[i].arrRoleRank[j];
                guardData.arrRoleLife[j] = data.lstSub[i].arrRoleLife[j];
			}


            // Contains keeps the slot list free of duplicates when a guard ID appears twice across
            // pages.
            if (!towerData.lstGuardSlot.Contains(guardData.nGuardID))
            {
                towerData.lstGuardSlot.Add(guardData.nGuardID);
            }

        }

        // Kept sorted so slot order is ascending, for example [3, 0, 5] becomes [0, 3, 5].
        towerData.lstGuardSlot.Sort();

        // ucEndFlag == 1 closes the listing, so the next page for any tower clears that tower
        // again; any other value keeps adding to it.
        if (data.ucEndFlag == 1)
        {
            this.m_bClearTowerGuardData = true;
        }
        else
        {
            this.m_bClearTowerGuardData = false;
        }
	}

    /// <summary>
    /// Applies incremental guard changes for one tower without touching the paging flag, so guards
    /// not named in this message stay as they were.
    /// </summary>
    public void     UpdateGuildWarTowerGuardData(stCorpsBattleTowerGuard data)
    {
        if (data == null)
        {
            return;
        }

        CGuildWarSubTowerData towerData = null;

        if (this.m_dictTowerData.ContainsKey((int)data.ucTowerID))
        {
            towerData = this.m_dictTowerData[(int)data.ucTowerID];
        }
        else
        {
            towerData = new CGuildWarSubTowerData();
            this.m_dictTowerData.Add((int)data.ucTowerID, towerData);
        }

        towerData.nTowerID = data.ucTowerID;
        towerData.nCastleID = data.nCastleID;
        towerData.nProtectTime = (int)data.nFreeTime + Utils.GetServerTimeStamp();
        towerData.nCorpsID = data.n64CorpsID;
        towerData.strCorpsName = data.strCorpsName;

        for (int i = 0; i < data.ucAmount; ++i)
        {
			int nGuardID = data.lstSub[i].nGuardID;

            // A guard whose three role type IDs are all 0 counts as removed: it is deleted from
            // dictGuards and lstGuardSlot instead of being stored.
            bool bEmpty = false;

			if (data.lstSub[i].arrRoleTypeID[0] == 0 && data.lstSub[i].arrRoleTypeID[1] == 0 && data.lstSub[i].arrRoleTypeID[2] == 0) 
			{
				bEmpty = true;
			}


            CGuildWarSubTowerGuardData guardData = null;

            // An empty guard that is not stored yet is not added, and guardData stays null on both
            // removal paths.
            if (towerData.dictGuards.ContainsKey(nGuardID))
            {
				if(bEmpty == true)
				{
					towerData.dictGuards.Remove(nGuardID);
				}
				else
				{
                	guardData = towerData.dictGuards[nGuardID];
				}
            }
            else
            {
				if(bEmpty == false)
				{
					guardData = new CGuildWarSubTowerGuardData();
                	towerData.dictGuards.Add(nGuardID, guardData);
				}
            }

			// Removing the slot ID frees it, so GetGuildWarTowerIdleSlot reports it again.
			if(bEmpty == true)
			{
				if(towerData.lstGuardSlot.Contains(nGuardID))
				{
					towerData.lstGuardSlot.Remove(nGuardID);
				}
			}
			else
			{
				if(guardData == null)
				{
					continue;
				}

				guardData.nStats = (int)data.lstSub[i].ucState;
				guardData.nTowerID = (int)data.lstSub[i].ucTowerID;
				guardData.nGuardID = nGuardID;
				guardData.nUserID = data.lstSub[i].n64UserID;
				guardData.nCorpsID = data.lstSub[i].n64CorpsID;
				guardData.strUserName = data.lstSub[i].strUserName;
				guardData.strCorpsName = data.lstSub[i].strCorpsName;
				
				for(int j = 0; j < 3; ++j)
				{
					guardData.arrRoleTypeID[j] = (int)data.lstSub[i].arrRoleTypeID[j];
					guardData.arrRoleRank[j] = (int)data.lstSub[i].arrRoleRank[j];
					guardData.arrRoleLife[j] = data.lstSub[i].arrRoleLife[j];
				}
				

				if (!towerData.lstGuardSlot.Contains(guardData.nGuardID))
				{
					towerData.lstGuardSlot.Add(guardData.nGuardID);
				}
			}
        }

        // Re-sorted after additions and removals so slot IDs stay ascending.
        towerData.lstGuardSlot.Sort();
    }

    /**
     * 获取炮台信息
     */
    public CGuildWarSubTowerData GetGuildWarTowerData(int nTowerID)
    {
        // Returns null for a tower that has no stored data.
        CGuildWarSubTowerData data = null;

        if (this.m_dictTowerData.ContainsKey(nTowerID))
        {
            data = this.m_dictTowerData[nTowerID];
        }

        return data;
    }

    /**
     * 获取炮台上出征部队信息
     */
	public CGuildWarSubTowerGuardData GetGuildWarTowerGuardData(int nTowerID, int nGuardID) 
	{
		CGuildWarSubTowerGuardData guardData = null;
		CGuildWarSubTowerData towerData = GetGuildWarTowerData(nTowerID);

		if (towerData != null && towerData.dictGuards.ContainsKey(nGuardID)) 
		{
			guardData = towerData.dictGuards[nGuardID];
		}

		return guardData;
	}

    // 获取当前炮台部队列表
    public List<CGuildWarSubTowerGuardData> GetGuildWarTowerGuardList(int nTowerID)
    {
        // Returns a new list of the tower's guards in dictionary enumeration order; it is empty
        // for an unknown tower.
        List<CGuildWarSubTowerGuardData> data = new List<CGuildWarSubTowerGuardData>();
        CGuildWarSubTowerData towerData = GetGuildWarTowerData(nTowerID);

        if (towerData != null )
        {
            foreach (KeyValuePair<int, CGuildWarSubTowerGuardData> kvp in towerData.dictGuards)
            {
                data.Add(kvp.Value);
            }
        }

        return data;
    }

    // 获取我的炮台 tower id
    public CGuildWarSubTowerGuardData GetMyGuardByTowerID(int nTowerID)
    {
        // Finds the player's guard on a tower by using the ID list whose first entry is the
        // player's own guard when there is one. The owner check is still needed because, when the
        // player has no guard there, the first entry belongs to someone else.
        CGuildWarSubTowerGuardData data = null;

        if (nTowerID >= 0 && nTowerID <= 6)
        {
           
            List<int> slotIndexList = CData.guildwar.GetGuildWarTowerGuardIDList(nTowerID);

            if (slotIndexList != null && slotIndexList.Count > 0)
            {
                
                CGuildWarSubTowerGuardData guardData = CData.guildwar.GetGuildWarTowerGuardData(nTowerID, slotIndexList[0]);
                if (guardData != null && guardData.nUserID == CData.playerInfo.nAccountID)
                {
                    data = guardData;
                }
            }

        }


        return data;
    }

    // 获取当前炮台 guard slot nGuardID列表
    public List<int> GetGuildWarTowerGuardIDList(int nTowerID)
    {
        // Lists the tower's guard IDs with the player's guard moved to the front. For keys [4, 7,
        // 9] with the player at 7: myIndx = 1 and idx = 7, then the swap gives [7, 4, 9]. With no
        // guard of the player's, the order is left as enumerated.
        List<int> data = new List<int>(); 
        CGuildWarSubTowerData towerData = GetGuildWarTowerData(nTowerID);
        
        if (towerData != null)
        {
            int idx = -1;
            int myIndx = -1;
         

            // If several guards belonged to the player, only the last one seen would be moved to
            // the front.
            foreach (KeyValuePair<int, CGuildWarSubTowerGuardData> kvp in towerData.dictGuards)
            {
				if(kvp.Value.nUserID == CData.playerInfo.nAccountID)
				{
					myIndx = data.Count;
					idx = kvp.Key;
				}
                data.Add(kvp.Key);
            }

			// myIndx always points at an element added to data, so the swap stays in range; when
			// the player's guard is already at index 0 the swap changes nothing.
			if(idx >= 0 && data.Count > 0 && myIndx < data.Count)
			{
				int temp = data[0];
				data[0] = idx;
				data[myIndx] = temp;
			}
        }


        return data;
    }

	// 获取当前炮台 攻方 guard slot nGuardID列表
	public List<int> GetGuildWarTowerAttackerGuardIDList(int nTowerID)
	{
		// Same front-swap as GetGuildWarTowerGuardIDList, but only over guards whose corps is not
		// the tower's owning corps.
		List<int> data = new List<int>(); 
		CGuildWarSubTowerData towerData = GetGuildWarTowerData(nTowerID);
		
		if (towerData != null)
		{
			int idx = -1;
			int myIndx = -1;
			
			
			foreach (KeyValuePair<int, CGuildWarSubTowerGuardData> kvp in towerData.dictGuards)
			{
				// Attackers are decided against towerData.nCorpsID, the tower corps from the last
				// tower guard message, not against the owner data from UpdateTowerOwnerInfo.
				if(kvp.Value.nCorpsID != towerData.nCorpsID)
				{
					if(kvp.Value.nUserID == CData.playerInfo.nAccountID)
					{
						myIndx = data.Count;
						idx = kvp.Key;
					}
					data.Add(kvp.Key);
				}
			}
			
			if(idx >= 0 && data.Count > 0 && myIndx < data.Count)
			{
				int temp = data[0];
				data[0] = idx;
				data[myIndx] = temp;
			}
		}

		return data;
	}

	// 获取当前炮台 守方 guard slot nGuardID列表
	public List<int> GetGuildWarTowerDefenderGuardIDList(int nTowerID)
	{
		// Defender counterpart: guards whose corps equals the tower's corps, with the player's own
		// guard moved to the front.
		List<int> data = new List<int>(); 
		CGuildWarSubTowerData towerData = GetGuildWarTowerData(nTowerID);
		
		if (towerData != null)
		{
			int idx = -1;
			int myIndx = -1;
			
			
			foreach (KeyValuePair<int, CGuildWarSubTowerGuardData> kvp in towerData.dictGuards)
			{
				if(kvp.Value.nCorpsID == towerData.nCorpsID)
				{
					if(kvp.Value.nUserID == CData.playerInfo.nAccountID)
					{
						myIndx = data.Count;
						idx = kvp.Key;
					}
					data.Add(kvp.Key);
				}
			}
			
			if(idx >= 0 && data.Count > 0 && myIndx < data.Count)
			{
				int temp = data[0];
				data[0] = idx;
				data[myIndx] = temp;
			}
		}
		
		return data;
	}

    // 获取当前炮台 idle slot 列表
    public List<int> GetGuildWarTowerIdleSlot(int nTowerID)
    {
        // Free slot IDs run from 0 to the configured maximum minus 1. With a maximum of 5 and
        // occupied slots [0, 2] the result is [1, 3, 4]; an unknown tower gives an empty list.
        List<int> data = new List<int>();
        CGuildWarSubTowerData towerData = GetGuildWarTowerData(nTowerID);

        if (towerData != null)
        {
            List<int> guardIndx = towerData.lstGuardSlot;

            if (guardIndx != null)
            {
                int maxGuarderByTower = GetMaxGuardByTowerID(nTowerID);
                
                for (int i = 0; i < maxGuarderByTower; ++i)
                {
                    if (!guardIndx.Contains(i))
                    {
                        data.Add(i);
                    }
                }
            }
        }

        return data;
    }

    /// <summary>
    /// Maps tower IDs 0..6 to the per-tower capacity from config; any other ID gives 0.
    /// </summary>
    private int GetMaxGuardByTowerID(int nTowerID)
    {
        switch (nTowerID)
        {
            case 0:
                return CConfig.Config.nGuildWarMaxGuardTower1;

            case 1:
                return CConfig.Config.nGuildWarMaxGuardTower2;

            case 2:
                return CConfig.Config.nGuildWarMaxGuardTower3;

            case 3:
                return CConfig.Config.nGuildWarMaxGuardTower4;

            case 4:
                return CConfig.Config.nGuildWarMaxGuardTower5;

            case 5:
                return CConfig.Config.nGuildWarMaxGuardTower6;

            case 6:
                return CConfig.Config.nGuildWarMaxGuardTower7;

            default:
                break;
        }

        return 0;
    }

    /**
     * 积分排行榜数据
     */
    public void UpdateScoreboardData(stCorpsBattleScoreList st)
    {
		// The first page after a completed scoreboard resets the rank and the list; later pages
		// add to them.
		if (m_bClearScoreBoardData)
		{
            nGuildScoreRank = 0;
			m_lstScoreboardData.Clear();
			m_bClearScoreBoardData = false;
		}

        // Null rows are skipped, so the list can end up shorter than the sum of the ucAmount
        // values.
        for (int i = 0; i < st.ucAmount; ++i)
        {
            if (st.lstSub[i] == null)
            {
                continue;
            }

            CGuildWarSubScoreData data = new CGuildWarSubScoreData();
            data.n64CorpsID = st.lstSub[i].n64CorpsID;
            data.nCamp = st.lstSub[i].ucCamp;
            data.nBattleForce = st.lstSub[i].nBattleForce;
            data.nScore = st.lstSub[i].nScore;
            data.nKillAmount = st.lstSub[i].nKillAmount;
            data.strCorpName = st.lstSub[i].strCorpName;

            m_lstScoreboardData.Add(data);
        }

        // On the last page the flag goes back to true, the list is sorted and the player's corps
        // rank is found.
        if (st.ucEndFlag == 1)
        {
			m_bClearScoreBoardData = true;

            //sorting
            if (m_lstScoreboardData.Count > 0)
            {
                // Sorted by score descending: scores 500, 900, 700 become 900, 700, 500, so a
                // corps with 700 gets rank 2.
                m_lstScoreboardData.Sort(ScoreBoardSort);

                for (int i = 0; i < m_lstScoreboardData.Count; ++i)
                {
                    CGuildWarSubScoreData data = m_lstScoreboardData[i];
                    if (data == null)
                    {
                        continue;
                    }

                    // Rank is the 1-based position; if the player's corps is missing, the rank
                    // stays at the 0 set by the first page.
                    if (data.n64CorpsID == CData.playerInfo.nCorpsID)
                    {
                        nGuildScoreRank = i + 1;
                    }
                }

            }
            nLastUpdateScoreboardTimeStamp = Utils.GetServerTimeStamp();
        }
    }

    public void UpdatePlayerScoreboardData(stCorpsBattlePlayerScoreList st)
    {
        // Unlike the guild scoreboard, each message replaces the player scoreboard entirely, with
        // no paging.
        m_lstPlayerScoreboardData.Clear();

        for (int i = 0; i < st.ucAmount; ++i)
        {
            if (st.lstSub[i] == null)
            {
                continue;
            }

            CGuildWarSubPlayerScoreData data = new CGuildWarSubPlayerScoreData();

            data.n64UserID = st.lstSub[i].n64UserID;
            data.nRank = st.lstSub[i].nRank;
            data.nScore = st.lstSub[i].nScore;
            data.nKillAmount = st.lstSub[i].nKillAmount;
            data.nContinueKillAmount = st.lstSub[i].nContinueKillAmount;
            data.strUserName = st.lstSub[i].strUserName;
            data.strCorpsName = st.lstSub[i].strCorpsName;

            m_lstPlayerScoreboardData.Add(data);
        }
    }

    /// <summary>
    /// Comparing data2 with data1 reverses the natural order, which gives the descending score
    /// sort.
    /// </summary>
    private int ScoreBoardSort(CGuildWarSubScoreData data1, CGuildWarSubScoreData data2)
    {
        return data2.nScore.CompareTo(data1.nScore);
    }
    /**
     *  我的所有炮台上出征部队
     */
    public void UpdateMyAllGuardData(stCorpsBattleTowerGuard data)
    {
        if (data == null)
        {
            return;
        }

		// Paged like the tower listing: the first page after a completed reply clears the player's
		// guard map.
		if (m_bClearMyAllGuardData)
		{
			m_bClearMyAllGuardData = false;
			m_dictMyGuardData.Clear();
		}

        // Iterates lstSub.Count rather than ucAmount, unlike the tower handlers.
        for (int i = 0; i < data.lstSub.Count; ++i)
        {
            stCorpsBattleTowerGuardSub subData = data.lstSub[i];
            if (subData == null)
            {
                continue;
            }
            
            // Entries are keyed by tower ID, so a second guard on the same tower overwrites the
            // first one's fields.
            if (this.m_dictMyGuardData.ContainsKey((int)subData.ucTowerID))
            {
                CGuildWarSubTowerGuardData guardData = this.m_dictMyGuardData[(int)subData.ucTowerID];
                {
                    guardData.nStats = (int)subData.ucState;
                    guardData.nTowerID = (int)subData.ucTowerID;
                    guardData.nGuardID = subData.nGuardID;
                    guardData.nUserID = subData.n64UserID;
                    guardData.nCorpsID = subData.n64CorpsID;
                    guardData.strUserName = subData.strUserName;
                    guardData.strCorpsName = subData.strCorpsName;

                    for (int j = 0; j < 3; ++j)
                    {
                        guardData.arrRoleTypeID[j] = subData.arrRoleTypeID[j];
                        guardData.arrRoleRank[j] = subData.arrRoleRank[j];
                        guardData.arrRoleLife[j] = subData.arrRoleLife[j];
                    }
                }
            }
            else
            {
                CGuildWarSubTowerGuardData guardData = new CGuildWarSubTowerGuardData();
                {
                    guardData.nStats = (int)subData.ucState;
                    guardData.nTowerID = (int)subData.ucTowerID;
                    guardData.nGuardID = subData.nGuardID;
                    guardData.nUserID = subData.n64UserID;
                    guardData.nCorpsID = subData.n64CorpsID;
                    guardData.strUserName = subData.strUserName;
                    guardData.strCorpsName = subData.strCorpsName;

                    for (int j = 0; j < 3; ++j)
                    {
                        guardData.arrRoleTypeID[j] = subData.arrRoleTypeID[j];
                        guardData.arrRoleRank[j] = subData.arrRoleRank[j];
                        guardData.arrRoleLife[j] = subData.arrRoleLife[j];
                    }

                    this.m_dictMyGuardData.Add((int)subData.ucTowerID, guardData);
                }
            }
        }

        // Only a completed reply updates m_lstHasGuardCastleID: a castle is added when the player
        // has any guard, and removed when the map ends up empty.
        if (data.ucEndFlag == 1)
        {
            this.m_bClearMyAllGuardData = true;

            // Because the map is cleared per reply, an empty result means the player has no guard
            // in data.nCastleID.
            if (m_dictMyGuardData.Count > 0)
            {
                if (!this.m_lstHasGuardCastleID.Contains(data.nCastleID))
                {
                    this.m_lstHasGuardCastleID.Add(data.nCastleID);
                }
            }
            else
            {
                if (this.m_lstHasGuardCastleID.Contains(data.nCastleID))
                {
                    this.m_lstHasGuardCastleID.Remove(data.nCastleID);
                }
            }
        }
        
    }

	/// <summary>
	/// Returns null when the player has no guard recorded on that tower.
	/// </summary>
	public CGuildWarSubTowerGuardData GetGuildWarMyGuardData(int nTowerID)
	{
		CGuildWarSubTowerGuardData itemData = null;

		if (m_dictMyGuardData.ContainsKey(nTowerID)) 
        {
            itemData = m_dictMyGuardData[nTowerID];
        }

		return itemData;
	}

    public List<CGuildWarSubTowerGuardData> GetGuildWarMyAllGuardList()
    {
        List<CGuildWarSubTowerGuardData> dataList = new List<CGuildWarSubTowerGuardData>();

        // Walks towers 0..6 in order, so the result is sorted by tower ID and skips towers without
        // a guard.
        for (int i = 0; i <= 6; ++i)
        {
            CGuildWarSubTowerGuardData data = GetGuildWarMyGuardData(i);
            if (data == null)
            {
                continue;
            }

            dataList.Add(data);
        }

        return dataList;
    }

	public bool IsRoleGuildWarTowerGuard(int nTypeID)
	{
		// True when any role type in any of the player's guards matches nTypeID; the breaks stop
		// at the first match.
		bool bRes = false;
		List<CGuildWarSubTowerGuardData> guardList = GetGuildWarMyAllGuardList();
		if (guardList != null && guardList.Count > 0) 
		{
            for (int i = 0; i < guardList.Count; ++i)
			{
                CGuildWarSubTowerGuardData data = guardList[i];
                if (data == null)
                {
                    continue;
                }

                for (int j = 0; j < data.arrRoleTypeID.Length; ++j)
				{
					if(nTypeID == data.arrRoleTypeID[j])
					{
						bRes = true;
						break;
					}
				}
				
				if(bRes)
				{
					break;
				}
			}
		}
		
		return bRes;
	}

    /**
     *只能在有我的炮台的城池里攻城
     */
    public bool CanJoinBattleByCastleID(int nCastleID)
    {
        // Join rule: with no guarded castle any castle may be joined; with one, only that castle;
        // with more than one the result is false and a debug line is logged.
        bool bCanJoin = false;

        if (m_lstHasGuardCastleID.Count == 0)
        {
            bCanJoin = true;
        }
        else if (m_lstHasGuardCastleID.Count == 1)
        {
            if (m_lstHasGuardCastleID[0] == nCastleID)
            {
                bCanJoin = true;
            }
        }
        else
        {
            Logger.Out("Error ! player has guard in multi castles !! " + m_lstHasGuardCastleID.ToString(), LogLevel.DEBUG);
        }


        return bCanJoin;
    }

	public string		GetTowerName(int nTowerID)
	{
		// Level decides the color prefix: towers 1–4 get one color, 5–6 another, 7 a third, and
		// level 0 adds no prefix.
		int nLevel = GetTowerLevel (nTowerID);

		string strBound = string.Empty;
		if (nLevel == 1) 
		{
			strBound = "[00a2ff]";
		} 
		else if (nLevel == 2)
		{
			strBound = "[aa65ff]";
		}
		else if (nLevel == 3)
		{
			strBound = "[ffa800]";
		}

		string strRet = string.Empty;
		// Known tower IDs wrap the localized name in the color prefix and the closing [-] tag; any
		// other ID returns an empty string.
		switch (nTowerID) 
		{
		case (int)GlobalDefine.TOWER_ID.TOWER_1:
			strRet = Utils.FormatString(strBound, CConfig.CString.GetStr("guild_war_tower_name_1"),"[-]");
			break;
		case (int)GlobalDefine.TOWER_ID.TOWER_2:
			strRet = Utils.FormatString(strBound, CConfig.CString.GetStr("guild_war_tower_name_2"),"[-]");
			break;
		case (int)GlobalDefine.TOWER_ID.TOWER_3:
			strRet = Utils.FormatString(strBound, CConfig.CString.GetStr("guild_war_tower_name_3"),"[-]");
			break;
		case (int)GlobalDefine.TOWER_ID.TOWER_4:
			strRet = Utils.FormatString(strBound, CConfig.CString.GetStr("guild_war_tower_name_4"),"[-]");
			break;
		case (int)GlobalDefine.TOWER_ID.TOWER_5:
			strRet = Utils.FormatString(strBound, CConfig.CString.GetStr("guild_war_tower_name_5"),"[-]");
			break;
		case (int)GlobalDefine.TOWER_ID.TOWER_6:
			strRet = Utils.FormatString(strBound, CConfig.CString.GetStr("guild_war_tower_name_6"),"[-]");
			break;
		case (int)GlobalDefine.TOWER_ID.TOWER_7:
			strRet = Utils.FormatString(strBound, CConfig.CString.GetStr("guild_war_tower_name_7"),"[-]");
			break;
		}

		return strRet;
	}

	public int 		GetTowerLevel(int nTowerID)
	{
		// Towers 1–4 are level 1, towers 5–6 level 2, tower 7 level 3, and anything else 0.
		int nLevel = 0;
		switch (nTowerID) 
		{
		case (int)GlobalDefine.TOWER_ID.TOWER_1:
		case (int)GlobalDefine.TOWER_ID.TOWER_2:
		case (int)GlobalDefine.TOWER_ID.TOWER_3:
		case (int)GlobalDefine.TOWER_ID.TOWER_4:
			nLevel = 1;
			break;
		case (int)GlobalDefine.TOWER_ID.TOWER_5:
		case (int)GlobalDefine.TOWER_ID.TOWER_6:
			nLevel = 2;
			break;
		case (int)GlobalDefine.TOWER_ID.TOWER_7:
			nLevel = 3;
			break;
		default:
			break;
		}

		return nLevel;
	}

    public void UpdateRoleHp(stQueryGeneralsLeftLife st)
    {
        if (st == null)
        {
            return;
        }

        // Copies each non-null record into a new object before storing it, and inserts or
        // overwrites by general ID.
        for (int i = 0; i < st.m_lstUnit.Count; ++i)
        {
            stGeneralLeftLife subData = st.m_lstUnit[i];
            if (subData == null)
            {
                continue;
            }

            stGeneralLeftLife data = new stGeneralLeftLife();

            data.n64GeneralsID = subData.n64GeneralsID;
            data.nLife = subData.nLife;
            data.nMaxLife = subData.nMaxLife;
            data.nDieTime = subData.nDieTime;

            if (m_dictRoleHp.ContainsKey(data.n64GeneralsID))
            {
                m_dictRoleHp[data.n64GeneralsID] = data;
            }
            else
            {
                m_dictRoleHp.Add(data.n64GeneralsID, data);
            }
        }
    }

    // 血量 pct
    public int GetRoleHp(long nRoleID, ref int nDieTime)
    {
        // Returns HP in thousandths: life 350 of max 1000 gives 0.35 and then 350. An unknown role
        // keeps f at -1 and returns -1000, with nDieTime at 0.
        float f = -1;
        nDieTime = 0;

        if (m_dictRoleHp.ContainsKey(nRoleID))
        {
            f = (float)m_dictRoleHp[nRoleID].nLife / (float)m_dictRoleHp[nRoleID].nMaxLife;

            // reborn time
            nDieTime = 0;
            // A nonzero death time is turned into a revive time by adding the configured reborn
            // delay, for example 5000 + 60 = 5060.
            if (m_dictRoleHp[nRoleID].nDieTime != 0)
            {
                nDieTime = (int)m_dictRoleHp[nRoleID].nDieTime + CConfig.Config.nGuildWarRebornTime;
            }
            
        }
        else
        {
            Logger.Out("error : can not find guild war attack role hp!! role id : " + nRoleID, LogLevel.DEBUG);
        }

        return (int)(f * 1000);   
    }

    public List<int> GetGuildWarMyAllGuardTypeIDInTower()
    {
        // Collects the distinct role type IDs across all the player's guards; a 0 in an unused
        // position is added like any other value.
        List<int> list = new List<int>();
        List<CGuildWarSubTowerGuardData> guardDataList = GetGuildWarMyAllGuardList();


        if (guardDataList != null)
        {
            for (int i = 0; i < guardDataList.Count; ++i)
            {
                CGuildWarSubTowerGuardData guardData = guardDataList[i];
                if (guardData == null)
                {
                    continue;
                }

                for (int j = 0; j < 3; ++j)
                {
                    int nTypeID = guardData.arrRoleTypeID[j];

                    if (!list.Contains(nTypeID))
                    {
                        list.Add(nTypeID);
                    }
                }
            }
        }

        return list;
    }

    public CGuildWarSubScoreData GetGuildScoreboardData(int idx)
    {
        CGuildWarSubScoreData d = null;

        // Returns null for an index outside the list.
        if (idx >= 0 && idx < m_lstScoreboardData.Count)
        {
            d = m_lstScoreboardData[idx];
        }

        return d;
    }

    public List<CGuildWarSubScoreData> GetGuildScoreboardDataList()
    {
        // Returns the stored list itself, so a caller that changes it also changes the cached
        // scoreboard.
        return m_lstScoreboardData;
    }

    // 测试
    public void InitTestData()
    {
        // Replaces the player scoreboard with MAX_BATTLE_REPORT generated rows and the castle map
        // with one entry per configured castle ID.
        m_lstPlayerScoreboardData.Clear();

        for (int i = 0; i < MAX_BATTLE_REPORT; ++i)
        {
            CGuildWarSubPlayerScoreData d = new CGuildWarSubPlayerScoreData();

            d.nRank = i + 1;
            // Scores fall by 3700 per row: row 0 has 1000000, row 1 has 996300, row 99 has 633700.
            d.nScore = 1000000 - 3700*i;
            d.strCorpsName = "Corp_" + i;
            d.strUserName = "User_" + i;
            d.nKillAmount = 1000 - i * 5;
            d.nContinueKillAmount = 20;

            m_lstPlayerScoreboardData.Add(d);
        }


        m_dictCastleData.Clear();

        // Castle entries get only an ID and a generated corps name; the other fields keep their
        // defaults.
        List<int> idList = CConfig.CorpsCastle.GetCastleIDList();

        for (int i = 0; i < idList.Count; ++i)
        {
            CCorpsCastleUnitData data = new CCorpsCastleUnitData();
            data.strCorpName = "Corp_" + i;
            data.nCastleID = idList[i];

            m_dictCastleData.Add(idList[i], data);
        }


    }

    public List<CGuildWarSubPlayerScoreData> GetPlayerScoreboardDataList()
    {
        // Returns the stored list itself, not a copy.
        return m_lstPlayerScoreboardData;
    }

    public void UpdateBattleOVerData(stCorpsBattleOver st)
    {
        // Ignores results for castles that are not the owned castle, the attacked castle or the
        // current war castle.
        if (st.nWarCastleID != this.nCorpCastleID 
            && st.nWarCastleID != this.nCorpTargetCastleID
            && st.nWarCastleID != CGlobalData.nGuildWarCastleID)
        {
            return;
        }

        this.battleOverData.nWarCastleID = st.nWarCastleID;
        this.battleOverData.n64WinnerCorpsID = st.n64WinnerCorpsID;
        this.battleOverData.nScore = st.nScore;
        this.battleOverData.strWinnerCorpsName = st.strWinnerCorpsName;
        this.battleOverData.strWinnerMasterName = st.strWinnerMasterName;

        // The player counts as attacker when the result is for the attacked castle, and as winner
        // when the winning corps is the player's corps.
        this.battleOverData.bAttack = (st.nWarCastleID == nCorpTargetCastleID) ? true : false;
        this.battleOverData.bWin = (st.n64WinnerCorpsID == CData.playerInfo.nCorpsID) ? true : false;
        this.battleOverData.bHasData = true;
    }

	public void UpdateTowerOwnerInfo(stCorpsBattleTowerOwnerInfo st)
	{
		if (st == null || st.lstSub == null)
		{
			return;
		}

		// Locals start at -1 so that a reply with no flagged tower sets the command tower IDs back
		// to -1.
		int nAttackCommandTowerID = -1;
		int nDefendCommandTowerID = -1;

		for (int i = 0; i < st.lstSub.Count; ++i)
		{
			stCorpsBattleTowerOwnerInfoSub data = st.lstSub[i];
			if(data == null)
			{
                continue;
			}
			
			// The owner-change event fires only for towers already known, so the first reply
			// records owners without raising events.
			if(this.m_dictTowerBriefInfoData.ContainsKey((int)data.ucTowerID))
			{
				//check .. update corps color
				if(this.m_dictTowerBriefInfoData[(int)data.ucTowerID].n64CorpsID != data.n64OwnerCorpsID)
				{
					EventDispatcher.GameWorld.DispatchEvent("event_guild_war_tower_owner_change", (int)data.ucTowerID, data.n64OwnerCorpsID);
				}

				this.m_dictTowerBriefInfoData[(int)data.ucTowerID].n64CorpsID = data.n64OwnerCorpsID;
				this.m_dictTowerBriefInfoData[(int)data.ucTowerID].strCorpsName = data.strOwnerCorpsName;
			}
			else
			{
				CGuildWarSubTowerInfoData towerData = new CGuildWarSubTowerInfoData();
				towerData.nTowerID	 	= (int)data.ucTowerID;
				towerData.n64CorpsID	= data.n64OwnerCorpsID;
				towerData.strCorpsName	= data.strOwnerCorpsName;
				this.m_dictTowerBriefInfoData.Add(towerData.nTowerID, towerData);
			}

			// ucFlag 1 marks the attack command tower and 2 the defend command tower; if several
			// towers carry the same flag, the last one in the list wins.
			if(data.ucFlag == 1)
			{
				nAttackCommandTowerID = (int)data.ucTowerID;
			}
			else if(data.ucFlag == 2)
			{
				nDefendCommandTowerID = (int)data.ucTowerID;
			}
		}

		// The events fire only when the command tower ID differs from the stored one.
		if (nAttackCommandTowerID != this.nAttackCommandTowerID)
		{
			this.nAttackCommandTowerID = nAttackCommandTowerID;
			EventDispatcher.GameWorld.DispatchEvent("event_guild_war_attack_tower_command");
		}
		else
		{
			this.nAttackCommandTowerID = nAttackCommandTowerID;
		}

		if (nDefendCommandTowerID != this.nDefendCommandTowerID)
		{
			this.nDefendCommandTowerID = nDefendCommandTowerID;
			EventDispatcher.GameWorld.DispatchEvent("event_guild_war_defend_tower_command");
		}
		else
		{
			this.nDefendCommandTowerID = nDefendCommandTowerID;
		}

		// Stamped after every accepted reply, even one that changed nothing.
		this.nLastUpdateTowerBriefInfoTimeStamp = Utils.GetServerTimeStamp();
	}

	public CGuildWarSubTowerInfoData GetTowerBriefInfo(int nTowerID)
	{
		CGuildWarSubTowerInfoData data = null;
		
		// Returns null for a tower not yet seen in an owner reply.
		if(this.m_dictTowerBriefInfoData.ContainsKey(nTowerID))
		{
			data = this.m_dictTowerBriefInfoData[nTowerID];
		}
		
		return data;
	}

	public long GetTowerOwnerCorpsID(int nTowerID)
	{
		// Returns 0 when the tower's owner is not known.
		long id = 0;
		
		if(this.m_dictTowerBriefInfoData.ContainsKey(nTowerID))
		{
			id = this.m_dictTowerBriefInfoData[nTowerID].n64CorpsID;
		}
		
		return id;
	}

    public void UpdateBattleReportData(stCorpsBattleReport st)
    {
        // Stamps the report with the client's current server time rather than a time from the
        // message.
        CGuildWarSubBattleReportData data = new CGuildWarSubBattleReportData();
        
        data.nType					= st.ucType;
        data.nTowerID				= st.ucTowerID;
        data.nTimeStamp				= Utils.GetServerTimeStamp();
        data.n64AtkUserID			= st.n64AtkUserID;
        data.n64DefUserID			= st.n64DefUserID;
        data.n64AtkCorpsID 			= st.n64AtkCorpsID;
        data.n64DefCorpsID			= st.n64DefCorpsID;
        data.strAtkUserName 		= st.strAtkUserName;
        data.strDefUserName			= st.strDefUserName;
        data.strAtkCorpsName 		= st.strAtkCorpsName;
        data.strDefCorpsName		= st.strDefCorpsName;

        // The oldest report is removed before appending once the count exceeds MAX_BATTLE_REPORT.
        if (m_lstReport.Count > MAX_BATTLE_REPORT)
        {
            m_lstReport.RemoveAt(0);
        }

        m_lstReport.Add(data);
    }

    public List<CGuildWarSubBattleReportData> GetBattleReport()
    {
        // Returns the stored list itself, oldest report first.
        return m_lstReport;
    }

    public CGuildWarSubBattleReportData GetLatestBattleReportData()
    {
        CGuildWarSubBattleReportData data = null;
        // The newest report is the last element; an empty list gives null.
        int nCount = m_lstReport.Count;

        if (nCount > 0)
        {
            data = m_lstReport[nCount - 1];
        }

        return data;
    }

    public string GetBattleReportText(CGuildWarSubBattleReportData data, bool bShowTime = true)
    {
        string str = string.Empty;

        if (data != null)
        {
            // The time prefix is HH:mm:ss wrapped in the two localized style strings and colored;
            // with bShowTime false it is empty.
            DateTime time = Utils.GetTime(data.nTimeStamp);
            string strTime = bShowTime ?

                Utils.FormatString("[ffd97d]", string.Format("{0}{1}{2}", CConfig.CString.GetStr("common_style_2"), time.ToString("HH:mm:ss"), CConfig.CString.GetStr("common_style_3"))) : string.Empty;

            // Report types other than site capture and player death produce an empty string.
            switch (data.nType)
            {
                case (int)CorpsBattleReportType.CorpsBattleRt_CaptureSite:
                    {
                        // A capture between two other corps uses the neutral text with the
                        // attacking corps name.
                        if (data.n64AtkCorpsID != CData.playerInfo.nCorpsID &&
                            data.n64DefCorpsID != CData.playerInfo.nCorpsID)
                        {
                            str = Utils.FormatString(strTime, CConfig.CString.FormatStr(
                                "guild_war_report_occupy_tower", data.strAtkCorpsName, GetTowerName(data.nTowerID)));
                        }
                        else if (data.n64AtkCorpsID == CData.playerInfo.nCorpsID)
                        {
                            // A capture by the player's corps counts as taking an empty tower when
                            // both the defending corps and the defending user IDs are 0.
                            if (data.n64DefCorpsID == 0 && data.n64DefUserID == 0)
                            {
                                // i occupy empty tower
                                str = Utils.FormatString(strTime, CConfig.CString.FormatStr(
                                    "guild_war_report_occupy_empty_tower", data.strAtkUserName, GetTowerName(data.nTowerID)));
                            }
                            else
                            {
                                // i occupy their tower
                                str = Utils.FormatString(strTime, CConfig.CString.FormatStr(
                                    "guild_war_report_i_occupy_tower", GetTowerName(data.nTowerID)));
                            }
                        }
                        else if (data.n64DefCorpsID == CData.playerInfo.nCorpsID)
                        {
                            str = Utils.FormatString(strTime, CConfig.CString.FormatStr(
                                "guild_war_report_enemy_occupy_my_tower", data.strAtkCorpsName, GetTowerName(data.nTowerID)));
                        }
                    }
                    break;

                // Death reports produce text only when the player's corps is the attacker or the
                // defender; otherwise the string stays empty.
                case (int)CorpsBattleReportType.CorpsBattleRt_PlayerDead:
                    {
                        // me attack 
                        if (data.n64AtkCorpsID == CData.playerInfo.nCorpsID)
                        {
                            // me attack somebody
                            str = Utils.FormatString(strTime, CConfig.CString.FormatStr(
                                    "guild_war_report_i_attack_guard_success", data.strAtkUserName, data.strDefUserName));
                        }
                        // me defence
                        else if (data.n64DefCorpsID == CData.playerInfo.nCorpsID)
                        {
                            // somebody attack my defence
                            str = Utils.FormatString(strTime, CConfig.CString.FormatStr(
                                    "guild_war_report_enemy_attack_guard_success", data.strDefUserName, data.strAtkUserName));
                        }
                    }
                    break;
            }
        }

        return str;
    }

    public string GetLatestBattleReoprtText()
    {
        string str = string.Empty;
        // Returns an empty string when there are no reports.
        CGuildWarSubBattleReportData data = GetLatestBattleReportData();
        if (data != null)
        {
            str = GetBattleReportText( data, true);
        }

        return str;
    }

    public bool CheckGuildWarActivityOpen()
    {
        bool bOpen = false;

        //是否开启
        if (m_activityConfig == null)
        {
            // Takes the first activity linked to the guild-war function ID and caches it, so later
            // calls skip the lookup until Clear.
            List<CFixAcitivityUnitConfig> configList = CConfig.fixActivity.GetActivityByFunOpenID(CFunOpenConfig.FUN_TYPE_GUILD_WAR);
            if (configList != null && configList.Count > 0)
            {
                m_activityConfig = configList[0];
            }

        }

        // Open means the cached activity runs today and its GetState() returns 1; without a config
        // the result is false.
        if (m_activityConfig != null && m_activityConfig.IsOpenToday() && m_activityConfig.GetState() == 1 )
        {
            bOpen = true;
        }

        return bOpen;
    }

    public int GetNextGuildWarActivityOpenSeconds()
    {
        int t = -1;

        // Returns -1 when the function is locked in config, not unlocked for the player, or the
        // player has no corps.
        if (CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_GUILD_WAR) || !CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_GUILD_WAR) || CData.playerInfo.nCorpsID == 0)
        {
            return t;
        }

        //是否开启
        if (m_activityConfig == null)
        {
            List<CFixAcitivityUnitConfig> configList = CConfig.fixActivity.GetActivityByFunOpenID(CFunOpenConfig.FUN_TYPE_GUILD_WAR);
            if (configList != null && configList.Count > 0)
            {
                m_activityConfig = configList[0];
            }

        }

        // Still -1 when no activity config exists; otherwise the activity supplies the seconds
        // until it next opens.
        if (m_activityConfig != null)
        {
            t = m_activityConfig.GetNextOpenSeconds();
        }

        return t;
    }
}
