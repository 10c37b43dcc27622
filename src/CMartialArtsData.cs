/*
 * Holds the client state for a league lineup and sends league requests to the server. Eighteen
 * role-id slots form two halves, 0–8 for team type 0 and 9–17 for team type 1, each split into
 * three groups of three; m_curListRoleID is the editable copy and m_saveListRoleID the last
 * confirmed one. Local edits change only the current list, SetLeagueEstablish normalises it and
 * sends it when it differs, and UpdateLeagueInfo then either commits it into the saved list or
 * rolls it back. Server updates for rivals, battle results and the rival's generals are copied
 * into public fields and announced through GameWorld events.
 */
using System;
using System.Collections.Generic;
using Network;
using UnityEngine;


public class CMartialArtsData : Singleton<CMartialArtsData>
{
    /// <summary>
    /// 武道会阵营上限
    /// </summary>
    public const int MAX_ROLES_COUNT = 18;
    /// <summary>
    /// 武道会显示奖励的数量
    /// </summary>
    public const int MAX_SHOW_AWARD = 5;

    /// <summary>
    /// 战报数量
    /// </summary>
    public const int MAX_SHOW_BATTLE = 3;
    /// <summary>
    /// 没有战斗
    /// </summary>
    public const int BATTLE_RESULT_NONE = 0;
    /// <summary>
    /// 获胜
    /// </summary>
    public const int BATTLE_RESULT_WIN = 1;
    /// <summary>
    /// 输了
    /// </summary>
    public const int BATTLE_RESULT_LOSE = 2;

    public int m_nRivalForce = 0;

    /// <summary>
    /// 玩家保存数据
    /// </summary>
    public List<long> m_saveListRoleID = new List<long>();
    /// <summary>
    /// 玩家当前选择需要保存数据
    /// </summary>
    public List<long> m_curListRoleID = new List<long>();

    /// <summary>
    /// 个人历史战绩
    /// </summary>
    public List<stLeagueHistory> m_lstHistoryRecord = new List<stLeagueHistory>();

    /// <summary>
    /// 对手列表
    /// </summary>
    public List<LeagueRival> m_curRivalList = new List<LeagueRival>();
    public long m_lRivalID = 0;
    /// <summary>
    /// 对手武将数据
    /// </summary>
    public List<int> m_lstRivalGenerals = new List<int>();

    /// <summary>
    /// Filled by UpdateWatchRival from the entries after the first nine; entry i pairs with
    /// m_lstRivalGenerals[i].
    /// </summary>
    public List<int> m_lstRivalGeneralsRank = new List<int>();

    /// <summary>
    /// Rebuilt by UpdateWatchRival from the two lists above and kept sorted by SortRivalGenerals.
    /// </summary>
    public List<RivalGenerals> m_lstRivalGeneralsInfo = new List<RivalGenerals>();
    public string m_strRivalName = string.Empty;
    public bool m_isAddFriend = false;

    /// <summary>
    /// 当前队伍类型 0、为初始班底 1、为替补武将
    /// </summary>
    public int m_nCurTeamType = 1;

    /// <summary>
    /// One result per round, in order, set by UpdateLeagueBattleResult and counted by
    /// CheckLastBudokaiFightWin against the BATTLE_RESULT values.
    /// </summary>
    public int[] arrayBattleResult = new int[MAX_SHOW_BATTLE];
    public int battleResultAtkRoleType1 = 0;
    public int battleResultAtkRoleType2 = 0;
    public int battleResultAtkRoleType3 = 0;
    public int battleResultDefRoleType1 = 0;
    public int battleResultDefRoleType2 = 0;
    public int battleResultDefRoleType3 = 0;
    public int battleResultAtkOldScore = 0;
    public int battleResultAtkNowScore = 0;
    public int battleResultDefOldScore = 0;
    public int battleResultDefNowScore = 0;
    public string strBattleResultDefPlayerName = string.Empty;

    public LeagueBaseInfo m_BaseInfo = new LeagueBaseInfo();
    public CMartialArtsData()
    {
        m_BaseInfo = new LeagueBaseInfo();
        // Both lists get their full eighteen slots here, because every other method indexes them
        // directly and never adds or removes elements.
        for (int i = 0; i < MAX_ROLES_COUNT; i++)
        {
            m_saveListRoleID.Add(0);
            m_curListRoleID.Add(0);
        }
    }

    public void Clear()
    {
        // Clear sets the team type back to 1, the value the field starts at on a fresh instance.
        m_nCurTeamType = 1;
        
        for (int i = 0; i < MAX_ROLES_COUNT; i++)
        {
            m_saveListRoleID[i] = 0;
            m_curListRoleID[i] = 0;
        }

        // The slot lists keep their length; history, base info, battle results, rival name and the
        // rival rank and info lists are left as they are.
        m_curRivalList.Clear();
        m_lstRivalGenerals.Clear();
    }

    public void QueryLeagueBase()
    {
        // Only the base and lineup queries check that the league feature is open; the other
        // senders go out unconditionally.
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LEAGUE_BUDOKAI))
        {
            return;
        }
        CMsgLeague cmd = new CMsgLeague();
        cmd.Create(6, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(cmd);
    }

    public void BuyLeagueTimes()
    {
        CMsgLeague cmd = new CMsgLeague();
        cmd.Create(7, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(cmd);
    }

    public void QueryLeagueRivals(int nData = 0)
    {
        CMsgLeague cmd = new CMsgLeague();
        cmd.Create(2, 0, nData);
        Singleton<NetworkMgr>.singleton.SendMsg(cmd);
    }

    public void SelectLeagueRival(long lRivalID)
    {
        CMsgLeague cmd = new CMsgLeague();
        cmd.Create(3, lRivalID, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(cmd);
    }

    public void QueryLeagueHistory()
    {
        CMsgLeague cmd = new CMsgLeague();
        cmd.Create(5, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(cmd);
    }

    public void StartBattle()
    {
        CMsgLeague cmd = new CMsgLeague();
        // Sends whatever m_lRivalID holds at the moment, which starts at 0.
        cmd.Create(4, m_lRivalID, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(cmd);
    }

    /// <summary>
    /// 查询联赛的阵营
    /// </summary>
    public void QueryLeagueEstablish()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LEAGUE_BUDOKAI))
        {
            return;
        }
        CMsgLeague cmd = new CMsgLeague();
        cmd.Create(1, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(cmd);
    }

    /// <summary>
    /// 设置联赛阵营
    /// </summary>
    public void SetLeagueEstablish()
    {
        // CheckRoleInTeam runs first so the lineup is normalised before the comparison. If that
        // leaves both lists equal, nothing is sent, although CheckRoleInTeam has already
        // dispatched its events.
        CheckRoleInTeam();
        if (!isChangeCurTeam())
        {
            return;
        }

        CMsgLeagueEstablish cmd = new CMsgLeagueEstablish();
        cmd.Create(m_curListRoleID);

        Singleton<NetworkMgr>.singleton.SendMsg(cmd);
    }

    public void UpdateLeagueEstablish(stGeneralsEstablish opt)
    {
        // Types 6, 7 and 8 write one group into both halves; for example, type 7 sets slots 3–5
        // and 12–14 to the same three ids. Types 9, 10 and 11 write only the second-half group.
        // Any other type changes nothing but still triggers the copy and event below.
        if (opt.ucType == 6)
        {
            m_saveListRoleID[0] = opt.nGeneralsID1;
            m_saveListRoleID[1] = opt.nGeneralsID2;
            m_saveListRoleID[2] = opt.nGeneralsID3;

            m_saveListRoleID[9] = opt.nGeneralsID1;
            m_saveListRoleID[10] = opt.nGeneralsID2;
            m_saveListRoleID[11] = opt.nGeneralsID3;
        }

        if (opt.ucType == 7)
        {
            m_saveListRoleID[3] = opt.nGeneralsID1;
            m_saveListRoleID[4] = opt.nGeneralsID2;
            m_saveListRoleID[5] = opt.nGeneralsID3;

            m_saveListRoleID[12] = opt.nGeneralsID1;
            m_saveListRoleID[13] = opt.nGeneralsID2;
            m_saveListRoleID[14] = opt.nGeneralsID3;
        }

        if (opt.ucType == 8)
        {
            m_saveListRoleID[6] = opt.nGeneralsID1;
            m_saveListRoleID[7] = opt.nGeneralsID2;
            m_saveListRoleID[8] = opt.nGeneralsID3;

            m_saveListRoleID[15] = opt.nGeneralsID1;
            m_saveListRoleID[16] = opt.nGeneralsID2;
            m_saveListRoleID[17] = opt.nGeneralsID3;
        }

        if (opt.ucType == 9)
        {
            m_saveListRoleID[9] = opt.nGeneralsID1;
            m_saveListRoleID[10] = opt.nGeneralsID2;
            m_saveListRoleID[11] = opt.nGeneralsID3;
        }

        if (opt.ucType == 10)
        {
            m_saveListRoleID[12] = opt.nGeneralsID1;
            m_saveListRoleID[13] = opt.nGeneralsID2;
            m_saveListRoleID[14] = opt.nGeneralsID3;
        }

        if (opt.ucType == 11)
        {
            m_saveListRoleID[15] = opt.nGeneralsID1;
            m_saveListRoleID[16] = opt.nGeneralsID2;
            m_saveListRoleID[17] = opt.nGeneralsID3;
        }

        // The current list is overwritten with the saved one, so any unsent edits in
        // m_curListRoleID are discarded.
        for (int i = 0; i < MAX_ROLES_COUNT; i++)
        {
            m_curListRoleID[i] = m_saveListRoleID[i];
        }
        EventDispatcher.GameWorld.DispatchEvent("strLeagueInfoUpDate");
    }

    public void UpdateLeagueInfo(stLeagueOpt opt)
    {
        if (opt.ucOperateType == 0)
        {
            // An nData of 0 rolls the current list back to the saved one; any other value commits
            // the current list as saved. Other operation types are ignored.
            if (opt.nData == 0)
            {
                for (int i = 0; i < MAX_ROLES_COUNT; i++)
                {
                    m_curListRoleID[i] = m_saveListRoleID[i];
                }
                EventDispatcher.GameWorld.DispatchEvent("strLeagueSetTeamLose");
            }
            else
            {
                for (int i = 0; i < MAX_ROLES_COUNT; i++)
                {
                    m_saveListRoleID[i] = m_curListRoleID[i];
                }
                EventDispatcher.GameWorld.DispatchEvent("strLeagueSetTeamSuccess");
            }
        }
    }

    public void UpdateLeagueRivals(stLeagueRivals opt)
    {
        // The list always ends with exactly three rivals, built from the three numbered field sets
        // without checking whether they are filled.
        m_curRivalList.Clear();

        LeagueRival rival1 = new LeagueRival();
        rival1.n64UserID = opt.n64UserID_1;
        rival1.strUserName = opt.strUserName_1;
        rival1.nForce = opt.nForce_1;
        rival1.nScore = opt.nScore_1;
        rival1.nGeneralType = opt.nGeneralType_1;
        rival1.nVIP = opt.nVIP_1;

        LeagueRival rival2 = new LeagueRival();
        rival2.n64UserID = opt.n64UserID_2;
        rival2.strUserName = opt.strUserName_2;
        rival2.nForce = opt.nForce_2;
        rival2.nScore = opt.nScore_2;
        rival2.nGeneralType = opt.nGeneralType_2;
        rival2.nVIP = opt.nVIP_2;

        LeagueRival rival3 = new LeagueRival();
        rival3.n64UserID = opt.n64UserID_3;
        rival3.strUserName = opt.strUserName_3;
        rival3.nForce = opt.nForce_3;
        rival3.nScore = opt.nScore_3;
        rival3.nGeneralType = opt.nGeneralType_3;
        rival3.nVIP = opt.nVIP_3;

        m_curRivalList.Add(rival1);
        m_curRivalList.Add(rival2);
        m_curRivalList.Add(rival3);

        EventDispatcher.GameWorld.DispatchEvent("strLeagueRivalUpdate");
    }

    public void UpdateLeagueBattleResult(stLeagueBattleResult opt)
    {
        battleResultAtkRoleType1 = opt.nAtkGeneralType_1;
        battleResultAtkRoleType2 = opt.nAtkGeneralType_2;
        battleResultAtkRoleType3 = opt.nAtkGeneralType_3;
        battleResultAtkOldScore = opt.nAtkOldScore;
        battleResultAtkNowScore = opt.nAtkScore;

        battleResultDefRoleType1 = opt.nDefGeneralType_1;
        battleResultDefRoleType2 = opt.nDefGeneralType_2;
        battleResultDefRoleType3 = opt.nDefGeneralType_3;
        battleResultDefOldScore = opt.nDefOldScore;
        battleResultDefNowScore = opt.nDefScore;
        strBattleResultDefPlayerName = opt.strUserName;

        int nIndex = 0;
        arrayBattleResult[nIndex++] = opt.ucRes_1;
        arrayBattleResult[nIndex++] = opt.ucRes_2;
        arrayBattleResult[nIndex++] = opt.ucRes_3;

        EventDispatcher.GameWorld.DispatchEvent("str_league_battle_result_update");
    }

    public int GetCurRoleCount()
    {
        int nCount = 0;
        // Type 0 counts the positive ids in slots 0–8; any other type counts slots 9–17, so six
        // filled second-half slots give 6 regardless of the first half.
        if (m_nCurTeamType == 0)
        {
            for (int i = 0; i < 9; i++)
            {
                if (m_curListRoleID[i] > 0)
                {
                    nCount++;
                }
            }
        }
        else
        {
            for (int i = 9; i < m_curListRoleID.Count; i++)
            {
                if (m_curListRoleID[i] > 0)
                {
                    nCount++;
                }
            }
        }
        return nCount;
    }

    public bool IsInCurTeam(long lRoleID, int nTeamType = -1)
    {
        // A negative argument means the current team type, and a type other than 0 or 1 always
        // gives false. Searching for id 0 returns true when the half has any empty slot.
        if (nTeamType < 0)
        {
            nTeamType = m_nCurTeamType;
        }

        if (nTeamType == 0)
        {
            for (int i = 0; i < 9; i++)
            {
                if (m_curListRoleID[i] == lRoleID)
                {
                    return true;
                }
            }
        }
        else if (nTeamType == 1)
        {
            for (int i = 9; i < m_curListRoleID.Count; i++)
            {
                if (m_curListRoleID[i] == lRoleID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 获取武将所在队伍
    /// </summary>
    /// <param name="lRoleID">L role identifier.</param>
    /// <param name="nTeamType">队伍类型.</param>
    public int GetTeamByRole(long lRoleID, int nTeamType = -1)
    {
        int nTeam = 0;
        if (nTeamType < 0)
        {
            nTeamType = m_nCurTeamType;
        }

        if (nTeamType == 0)
        {
            for (int i = 0; i < 9; i++)
            {
                if (m_curListRoleID[i] == lRoleID)
                {
                    // The slot index maps to group number 1–3 within its half, so slot 4 gives
                    // 4/3+1 = 2; for the second half 9 is subtracted first, so slot 13 gives
                    // (13−9)/3+1 = 2. A return of 0 means the role was not found.
                    nTeam = (i / 3) + 1;
                    return nTeam;
                }
            }
        }
        else if (nTeamType == 1)
        {
            for (int i = 9; i < m_curListRoleID.Count; i++)
            {
                if (m_curListRoleID[i] == lRoleID)
                {
                    nTeam = ((i - 9) / 3) + 1;
                    return nTeam;
                }
            }
        }
        return nTeam;
    }
    /// <summary>
    /// 获取没有武将的队伍
    /// </summary>
    /// <returns>The have empty team.</returns>
    public int GetHaveEmptyTeam()
    {
        // Returns the 1-based group holding the first empty slot in the current half, so slot 7
        // being the first empty one gives 7/3+1 = 3. It returns 0 when every slot is filled or the
        // team type is neither 0 nor 1.
        int nTeam = 0;
        if (m_nCurTeamType == 0)
        {
            for (int i = 0; i < 9; i++)
            {
                if (m_curListRoleID[i] == 0)
                {
                    nTeam = (i / 3) + 1;
                    return nTeam;
                }
            }
        }
        else if (m_nCurTeamType == 1)
        {
            for (int i = 9; i < m_curListRoleID.Count; i++)
            {
                if (m_curListRoleID[i] == 0)
                {
                    nTeam = ((i - 9)/ 3) + 1;
                    return nTeam;
                }
            }
        }
        return nTeam;
    }

    public List<CRoleUnitData> GetRolesData()
    {
        List<CRoleUnitData> lstData = CData.role.GetProfessionRoles(0);
        // The list from GetProfessionRoles(0) is sorted in place by force, highest first, with
        // equal force ordered by ascending type id. GetRoleIDWithOutTeam and SelectRoleIntoTeam
        // walk roles in this order, so they pick the strongest free role first.
        lstData.Sort(delegate(CRoleUnitData x, CRoleUnitData y)
        {
            int nResult = y.roleForce.CompareTo(x.roleForce);
            if (nResult == 0)
            {
                nResult = x.nTypeID.CompareTo(y.nTypeID);
            }
            return nResult;
        });
        return lstData;
    }

    /// <summary>
    /// 获取数值最大的武将ID
    /// </summary>
    /// <returns>The max force role identifier.</returns>
    /// <param name="nIndexTeam">队伍编号.</param>
    public long GetMaxForceRoleID(int nIndexTeam)
    {
        // nIndexTeam counts groups across all eighteen slots: 0–2 are in the first half and 3–5 in
        // the second, so group 4 reads slots 12, 13 and 14.
        if (nIndexTeam > 5)
        {
            return 0;
        }
        long lRoleID = 0;
        int nForce = 0;
        int nIndex = nIndexTeam * 3;
        CRoleUnitData role1 = CData.role.GetRoleByID(m_curListRoleID[nIndex]);
        CRoleUnitData role2 = CData.role.GetRoleByID(m_curListRoleID[nIndex + 1]);
        CRoleUnitData role3 = CData.role.GetRoleByID(m_curListRoleID[nIndex + 2]);
        // The strongest present role wins. The comparison is strict, so on equal force the earlier
        // slot is kept. Returns 0 when no slot resolves to a role.
        if (role1 != null)
        {
            lRoleID = role1.nID;
            nForce = role1.roleForce;
        }
        if (role2 != null)
        {
            if (nForce < role2.roleForce)
            {
                lRoleID = role2.nID;
                nForce = role2.roleForce;
            }
        }
        if (role3 != null)
        {
            if (nForce < role3.roleForce)
            {
                lRoleID = role3.nID;
            }
        }
        return lRoleID;
    }

    /// <summary>
    /// 获取战力值
    /// </summary>
    /// <returns>The force by team.</returns>
    /// <param name="nIndexTeam">队伍编号.</param>
    public int GetForceByTeam(int nIndexTeam)
    {
        if (nIndexTeam > 5)
        {
            return 0;
        }
        int nForce = 0;
        int nIndex = nIndexTeam * 3;
        CRoleUnitData role1 = CData.role.GetRoleByID(m_curListRoleID[nIndex]);
        CRoleUnitData role2 = CData.role.GetRoleByID(m_curListRoleID[nIndex + 1]);
        CRoleUnitData role3 = CData.role.GetRoleByID(m_curListRoleID[nIndex + 2]);
        // Each present role adds its own force plus a position bonus looked up by its slot within
        // the group (0, 1 or 2) and its attack type. With forces 100, 200 and 300 and bonuses 5, 0
        // and 10, the result is 615. Missing roles add nothing.
        if (role1 != null)
        {
            nForce += role1.roleForce;
            CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(role1.nTypeID);
            if (config != null)
            {
                nForce += CData.role.GetSinglePhalanxForceBouns(0, config.nAttackType);
            }
        }
        if (role2 != null)
        {
            nForce += role2.roleForce;
            CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(role2.nTypeID);
            if (config != null)
            {
                nForce += CData.role.GetSinglePhalanxForceBouns(1, config.nAttackType);
            }
        }
        if (role3 != null)
        {
            nForce += role3.roleForce;
            CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(role3.nTypeID);
            if (config != null)
            {
                nForce += CData.role.GetSinglePhalanxForceBouns(2, config.nAttackType);
            }
        }
        return nForce;
    }

    /// <summary>
    /// 获取武将ID
    /// </summary>
    /// <returns>The role identifier with out team.</returns>
    /// <param name="nTeamType">队伍类型.</param>
    public long GetRoleIDWithOutTeam(int nTeamType)
    {
        // Returns the first role in GetRolesData order whose id is not in the given half, which is
        // the strongest unplaced one, or 0 when every role is placed.
        List<CRoleUnitData> roleList = GetRolesData();
        for (int i = 0; i < roleList.Count; i++)
        {
            if (IsInCurTeam(roleList[i].nID, nTeamType) == false)
            {
                return roleList[i].nID;
            }
        }
        return 0;
    }

    /// <summary>
    /// 离开队伍
    /// </summary>
    /// <param name="nRoleID">角色编号.</param>
    public void LeaveTeam(long nRoleID)
    {
        // Every slot holding the id is zeroed in both halves. Only the current list changes; the
        // saved list stays as it was until a commit through UpdateLeagueInfo.
        for (int i = 0; i < m_curListRoleID.Count; i++)
        {
            if (m_curListRoleID[i] == nRoleID)
            {
                m_curListRoleID[i] = 0;
            }
        }
        EventDispatcher.GameWorld.DispatchEvent("strLeagueInfoUpDate");
    }

    public bool isChangeCurTeam()
    { 
        // Returns true at the first slot where the two lists differ, so a reordering also counts
        // as a change.
        for (int i = 0;i < MAX_ROLES_COUNT;i ++)
        {
            if(m_saveListRoleID[i] != m_curListRoleID[i])
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 检查武将队伍是否为空，如果为空加入队伍队列
    /// </summary>
    public void CheckRoleInTeam()
    {
        bool isLoseRole = false;

        // Slots 9–17 are copied over 0–8 first, so after this call the first half mirrors the
        // second and anything set only in slots 0–8 is lost.
        m_curListRoleID[0] = m_curListRoleID[9];
        m_curListRoleID[1] = m_curListRoleID[10];
        m_curListRoleID[2] = m_curListRoleID[11];
        m_curListRoleID[3] = m_curListRoleID[12];
        m_curListRoleID[4] = m_curListRoleID[13];
        m_curListRoleID[5] = m_curListRoleID[14];
        m_curListRoleID[6] = m_curListRoleID[15];
        m_curListRoleID[7] = m_curListRoleID[16];
        m_curListRoleID[8] = m_curListRoleID[17];

        // A group whose three slots are all 0 gets the strongest role not yet in its half written
        // into its first slot. Because the first-half checks run against the mirrored copy, an
        // empty group 9–11 also empties 0–2. Slot 0 is then filled from team type 0 and slot 9
        // separately from team type 1, which may yield the same role. If no role is free, the slot
        // stays 0 but the lose event still fires.
        if (m_curListRoleID[0] == 0 && m_curListRoleID[1] == 0 && m_curListRoleID[2] == 0)
        {
            m_curListRoleID[0] = GetRoleIDWithOutTeam(0);
            isLoseRole = true;
        }
        if (m_curListRoleID[3] == 0 && m_curListRoleID[4] == 0 && m_curListRoleID[5] == 0)
        {
            m_curListRoleID[3] = GetRoleIDWithOutTeam(0);
            isLoseRole = true;
        }
        if (m_curListRoleID[6] == 0 && m_curListRoleID[7] == 0 && m_curListRoleID[8] == 0)
        {
            m_curListRoleID[6] = GetRoleIDWithOutTeam(0);
            isLoseRole = true;
        }
        if (m_curListRoleID[9] == 0 && m_curListRoleID[10] == 0 && m_curListRoleID[11] == 0)
        {
            m_curListRoleID[9] = GetRoleIDWithOutTeam(1);
            isLoseRole = true;
        }
        if (m_curListRoleID[12] == 0 && m_curListRoleID[13] == 0 && m_curListRoleID[14] == 0)
        {
            m_curListRoleID[12] = GetRoleIDWithOutTeam(1);
            isLoseRole = true;
        }
        if (m_curListRoleID[15] == 0 && m_curListRoleID[16] == 0 && m_curListRoleID[17] == 0)
        {
            m_curListRoleID[15] = GetRoleIDWithOutTeam(1);
            isLoseRole = true;
        }
        // The info event is sent on every call; the lose event is sent only when at least one
        // group had to be filled.
        EventDispatcher.GameWorld.DispatchEvent("strLeagueInfoUpDate");
        if (isLoseRole)
        {
            EventDispatcher.GameWorld.DispatchEvent("strLeagueSetTeamLose");
        }
    }
    /// <summary>
    /// 选中列表中武将至队伍中
    /// </summary>
    /// <param name="nIndexTeam">队伍编号.</param>
    public void SelectRoleIntoTeam(int nIndexTeam)
    {
        long lRoleID1 = 0;
        long lRoleID2 = 0;
        long lRoleID3 = 0;
        List<CRoleUnitData> roleList = GetRolesData();
        // Walks roles strongest first and keeps the first three not already in the current team
        // type, stopping once the third is found.
        for (int i = 0; i < roleList.Count;i ++)
        {
            if (IsInCurTeam(roleList[i].nID) == false)
            {
                if (lRoleID1 == 0)
                {
                    lRoleID1 = roleList[i].nID;
                }
                else if (lRoleID2 == 0)
                {
                    lRoleID2 = roleList[i].nID;
                }
                else if (lRoleID3 == 0)
                {
                    lRoleID3 = roleList[i].nID;
                    break;
                }
            }
        }

        // Only the slots for roles that were found are overwritten; with two free roles, slot
        // nIndex+2 keeps its old id. With none, a tip is shown and no slot or event changes.
        int nIndex = nIndexTeam * 3;
        if (lRoleID1 != 0)
        {
            CData.martialArts.m_curListRoleID[nIndex] = lRoleID1;
        }
        else
        {
            CUIPanelContral.ShowTipByKey("league_no_role_in_team");
            return;
        }

        if (lRoleID2 != 0)
        {
            CData.martialArts.m_curListRoleID[nIndex + 1] = lRoleID2;
        }

        if (lRoleID3 != 0)
        {
            CData.martialArts.m_curListRoleID[nIndex + 2] = lRoleID3;
        }

        EventDispatcher.GameWorld.DispatchEvent("strLeagueRoleJoinTema", nIndexTeam, lRoleID1, lRoleID2, lRoleID3);
        EventDispatcher.GameWorld.DispatchEvent("strMartialArtsRoleList");
    }

    /// <summary>
    /// 交换同队伍中两个武将的停留位置
    /// </summary>
    /// <param name="role1">界面显示Role1</param>
    /// <param name="role2">界面显示Role2</param>
    public void ExchangeTeamRole(MartialArtsRoleDrag role1, MartialArtsRoleDrag role2)
    {
        // Uses the index and id each drag object carries rather than values re-read from the list,
        // so both objects must match the list's current contents.
        m_curListRoleID[role1.m_nIndex] = role2.m_lRoleID;
        m_curListRoleID[role2.m_nIndex] = role1.m_lRoleID;
        EventDispatcher.GameWorld.DispatchEvent("strLeagueInfoUpDate");
    }

    /// <summary>
    /// 交换两个队伍的停留位置
    /// </summary>
    public void ExChangeTeam(MartialArtsTeamDrag team1, MartialArtsTeamDrag team2)
    {
        // The three ids of team1's group are saved first so team2's group can overwrite them. The
        // swap then goes through SetLeagueEstablish, whose CheckRoleInTeam copies slots 9–17 over
        // 0–8, so only swaps between groups 3–5 remain in the sent lineup.
        long role0 = m_curListRoleID[team1.m_nIndex * 3];
        long role1 = m_curListRoleID[team1.m_nIndex * 3 + 1];
        long role2 = m_curListRoleID[team1.m_nIndex * 3 + 2];

        m_curListRoleID[team1.m_nIndex * 3 + 0] = m_curListRoleID[team2.m_nIndex * 3 + 0];
        m_curListRoleID[team1.m_nIndex * 3 + 1] = m_curListRoleID[team2.m_nIndex * 3 + 1];
        m_curListRoleID[team1.m_nIndex * 3 + 2] = m_curListRoleID[team2.m_nIndex * 3 + 2];

        m_curListRoleID[team2.m_nIndex * 3 + 0] = role0;
        m_curListRoleID[team2.m_nIndex * 3 + 1] = role1;
        m_curListRoleID[team2.m_nIndex * 3 + 2] = role2;
        SetLeagueEstablish();
    }


    public bool CheckLastBudokaiFightWin()
    { 
        int nWin = 0;
        int nlose = 0;

        int nIndex = 0;
        int nBattleResult_1 = arrayBattleResult[nIndex++];
        int nBattleResult_2 = arrayBattleResult[nIndex++];
        int nBattleResult_3 = arrayBattleResult[nIndex++];
        // Results other than WIN or LOSE count toward neither side, and a strict majority is
        // needed. WIN, NONE, LOSE gives 1 against 1 and returns false, while WIN, NONE, NONE
        // returns true.
        if (nBattleResult_1 == BATTLE_RESULT_WIN)
        {
            nWin += 1;
        }
        else if(nBattleResult_1 == BATTLE_RESULT_LOSE)
        {
            nlose += 1;
        }
        if (nBattleResult_2 == BATTLE_RESULT_WIN)
        {
            nWin += 1;
        }
        else if (nBattleResult_2 == BATTLE_RESULT_LOSE)
        {
            nlose += 1;
        }
        if (nBattleResult_3 == BATTLE_RESULT_WIN)
        {
            nWin += 1;
        }
        else if (nBattleResult_3 == BATTLE_RESULT_LOSE)
        {
            nlose += 1;
        }

        if (nWin > nlose)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void UpdateWatchRival(List<int> lstTemp)
    {
        m_lstRivalGenerals.Clear();
        m_lstRivalGeneralsRank.Clear();
        m_lstRivalGeneralsInfo.Clear();
        // The first nine entries (MAX_ROLES_COUNT / 2) are role types and the rest are ranks, so
        // twelve entries give nine types and three ranks.
        for (int i = 0;i < lstTemp.Count;i ++)
        {
            if (i < CMartialArtsData.MAX_ROLES_COUNT / 2)
            {
                m_lstRivalGenerals.Add(lstTemp[i]);
            }
            else
            {
                m_lstRivalGeneralsRank.Add(lstTemp[i]);
            }
        }

        // Only as many entries are paired as the shorter list holds, so the twelve-entry case
        // yields three rivals.
        int nMaxCount = m_lstRivalGenerals.Count <= m_lstRivalGeneralsRank.Count ? m_lstRivalGenerals.Count : m_lstRivalGeneralsRank.Count;
        for (int i = 0;i < nMaxCount;i ++)
        {
            RivalGenerals info = new RivalGenerals();
            info.nRoleType = m_lstRivalGenerals[i];
            info.nRoleRank = m_lstRivalGeneralsRank[i];
            CRoleUpgradeRankUnitConfig rankCfg = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(info.nRoleRank);
            if (rankCfg != null)
            {
                // Quality combines rank type and level as type*10 + level, so type 3 and level 2
                // give 32. Without a rank config it is left unset.
                info.nRoleQuality = rankCfg.nRankType * 10 + rankCfg.nRankLevel;
            }
            m_lstRivalGeneralsInfo.Add(info);
        }
        m_lstRivalGeneralsInfo.Sort(SortRivalGenerals);
    }

    public static int SortRivalGenerals(RivalGenerals a, RivalGenerals b)
    {
        int nReturn = 0;
        // Orders by quality, highest first, and breaks ties by role type, also highest first.
        if (a.nRoleQuality == b.nRoleQuality)
        {
            nReturn = b.nRoleType.CompareTo(a.nRoleType);
        }
        else
        {
            nReturn = b.nRoleQuality.CompareTo(a.nRoleQuality);
        }
        return nReturn;
    }
    public string GetCurStateString()
    { 
        string strTip = string.Empty;
        LeagueUnitConfig cfg = CConfig.League.GetLeagueUnitConfigByGroup(m_BaseInfo.ucGroup);
        if(cfg != null)
        {
            // nData3 and nData4 are rank thresholds read from the group config, and each later
            // check overrides an earlier one. With nData3 = 10 and nData4 = 50, rank 8 gives the
            // will-up tip, rank 25 the need-up tip with 10 and 15, and rank 50 the will-down tip.
            // An empty string comes back when no check matches or the config is missing.
            if (cfg.nData3 !=0 && m_BaseInfo.nRank <= cfg.nData3)
            {
                strTip = CConfig.CString.FormatStr("league_group_will_up",cfg.nData3);
            }
            if (cfg.nData3 != 0 && m_BaseInfo.nRank > cfg.nData3 && m_BaseInfo.nRank < cfg.nData4)
            {
                strTip = CConfig.CString.FormatStr("league_group_need_up",cfg.nData3, (m_BaseInfo.nRank - cfg.nData3));
            }
            if (cfg.nData4 != 0 && m_BaseInfo.nRank >= cfg.nData4)
            {
                strTip = CConfig.CString.FormatStr("league_group_will_down", cfg.nData4);
            }
        }
        return strTip;
        
    }
}
