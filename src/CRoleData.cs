/*
 * Keeps the client-side cache of the player's generals and the data attached to them. This covers
 * the general table keyed by ID, fragment counts, owned skins, formation slots, the three-slot
 * lineups for each mode, force values per mode and fate state. Server data enters through the
 * Append, Sync and Update methods, which overwrite the cached arrays and dictionaries. The Query,
 * Upgrade and other command methods only build a message and pass it to NetworkMgr, leaving local
 * state alone. Most read helpers walk mapRole or a lineup array, resolve IDs through GetRoleByID,
 * and return null, 0 or false when nothing matches. Fate state is rebuilt by InitRoleFate and then
 * extended by CheckRoleFateActiveByRole, which queues newly active fates and opens the fate panel.
 */
using System.Collections.Generic;
using Network;
using static CommonDefine;
using System;

/// <summary>
/// 武将数据信息
/// </summary>
public class CRoleData : Singleton<CRoleData>
{
	/// <summary>
	/// Single general ID for the military duplicate lineup. SyncMiliDupEstablish sets it from the
	/// first ID of a lineup message, and Clear resets it to 0.
	/// </summary>
	public long nowSaveMilitrayDuplicateRoleId = 0;

	/// <summary>
	/// General ID for the team-boss lineup, written by SyncTeamBossEstablish and read by
	/// GetTeamBossEstablish; 0 means nothing is stored.
	/// </summary>
	long m_lTeamBossGeneralID = 0;

    /// <summary>
    /// While this is 0, the next UpdateTotalForceChange call only records the new value and shows
    /// no change panel.
    /// </summary>
    public int saveTotalForce = 0;//用于比较是否变化

    /// <summary>
    /// AppendRoleData sets this when a batch that is not flagged 1 brings a general ID that is not
    /// cached yet. SyncRoleData uses it to run the fate check once per batch and then resets it.
    /// </summary>
    bool bGainNewRole = false;
    /// <summary>
    /// All owned generals keyed by general ID. AppendRoleData replaces whole entries, so a
    /// reference taken before an update keeps the old object.
    /// </summary>
    Dictionary<long, CRoleUnitData> mapRole = new Dictionary<long, CRoleUnitData>();

    /// <summary>
    /// Holds at most one entry per general type ID, because AppendRoleFragmentListInfo removes the
    /// old entry before adding the new one.
    /// </summary>
    List<CRoleFragmentUnitData> lstRoleFragment = new List<CRoleFragmentUnitData>();

	/// <summary>
	/// GeneralHaveSkin and UpdateBuyGeneralSkin look up the outer key by role type. The inner
	/// dictionary works as a set of skin IDs; every value written here is 0. Clear does not empty
	/// it.
	/// </summary>
	Dictionary<long, Dictionary<int, byte>> dictGeneralSkin = new Dictionary<long, Dictionary<int, byte>>();

    /// <summary>
    /// Three-slot lineups, one per mode, where a slot holding 0 is empty. Readers skip zero or
    /// non-positive IDs. Clear replaces these arrays with fresh zeroed ones.
    /// </summary>
    public long[] nowSaveDuplicateAttRoleList = new long[3];
    public long[] nowSaveArenaRoleList = new long[3];
    public long[] nowSaveTreasureActiveRoleList = new long[3];
    public long[] nowSaveRoleBossRoleList = new long[3];
    public long[] nowSaveExpeditionRoleList = new long[3];

    /// <summary>
    /// Row bonus table. The first index is the row (0..2); in the second index, 0 holds the
    /// physical bonus and 1 the magic bonus, as written by UpdatePhalanxForceBouns.
    /// </summary>
    public  int[,] nowSavePhalanxForceBouns = new int[3, 2];

    /// <summary>
    /// Lineup for the state system, filled by UpdateStateRoleList; Clear does not reset it.
    /// </summary>
    public long[] nowSaveStateRoleList = new long[3];

    /// <summary>
    /// Formation slots keyed by the phalanx ID that CConfig.Phalanx derives from row and position.
    /// The value is the general ID, or 0 for an empty slot. UpdatePhalanx rebuilds it as a whole.
    /// </summary>
    private Dictionary<int, long> m_dictPhalanxRoles = new Dictionary<int, long>();

    /// <summary>
    /// Outer key is the general ID and inner key is ESTABLISH_TYPE cast to int. Only SetRoleForce
    /// and GetRoleForce touch it.
    /// </summary>
    Dictionary<long, Dictionary<int, int>> m_dictRoleForce = new Dictionary<long, Dictionary<int, int>>();  // 这是没有在阵型里追加的战斗力

    /// <summary>
    /// Stays true until the first CheckRoleForceChange call that actually sends queries. That call
    /// sends flag 1 and every later call sends 0. Clear does not reset it.
    /// </summary>
    bool m_isLoginSearchForce = true;

    /// <summary>
    /// Currently active fates keyed by fate config ID. InitRoleFate and
    /// CheckRoleFateActiveByGainNewCompose fill it, and CheckLoseFate removes entries.
    /// </summary>
    Dictionary<int, CFateUnitData> mapFateRole = new Dictionary<int, CFateUnitData>();
    /// <summary>
    /// Cache of fate configs that InitRoleFate has seen active. Entries are only ever added, Clear
    /// leaves it alone, and GetAllFateEveryLevelByID reads it before doing config lookups.
    /// </summary>
    Dictionary<int, CRoleFateComposeUnitConfig> mapFateRoleConfig = new Dictionary<int, CRoleFateComposeUnitConfig>();
    /// <summary>
    /// Tip queues drained from the front by the GetNewRoleFate and GetLoseRoleFateActive methods.
    /// While any queue is non-empty, CheckShowRoleFateTip may open the fate panel.
    /// </summary>
    List<CFateUnitData> lstFateRoleNewActive = new List<CFateUnitData>();
    List<CFateUnitData> lstFateRoleLoseActive = new List<CFateUnitData>();
    List<CFateUnitData> lstFateRoleNewUpStar = new List<CFateUnitData>();

    public CRoleData()
    {

    }

    public void OnTimer()
    {
    }

    /// <summary>
    /// Empties the general, fragment and fate collections and the force cache. The five lineup
    /// arrays and the bonus table are replaced with new zeroed arrays rather than zeroed in place,
    /// so a caller still holding an old array keeps the old values. Skins, formation slots, the
    /// fate config cache, the state lineup and the login force flag carry over unchanged.
    /// </summary>
    public void Clear()
    {
        bGainNewRole = false;
        mapRole.Clear();
        lstRoleFragment.Clear();
        mapFateRole.Clear();
        lstFateRoleNewActive.Clear();
        lstFateRoleLoseActive.Clear();
        lstFateRoleNewUpStar.Clear();
        m_dictRoleForce.Clear();

        nowSaveDuplicateAttRoleList = new long[3];
        nowSaveArenaRoleList = new long[3];
        nowSaveTreasureActiveRoleList = new long[3];
        nowSaveRoleBossRoleList = new long[3];
        nowSaveExpeditionRoleList = new long[3];
        nowSavePhalanxForceBouns = new int[3, 2];

        m_lTeamBossGeneralID = 0;
        nowSaveMilitrayDuplicateRoleId = 0;
        saveTotalForce = 0;
    }

    /// <summary>
    /// 拉取整个武将列表
    /// </summary>
    public void QueryRoleList()
    {
        // Only sends the request for the full general list; mapRole is not touched here.
        CMsgAction msgAction = new CMsgAction();
        msgAction.Create((int)enActionType.ACT_GETGENERALSLIST, 0, 1);
        NetworkMgr.singleton.SendMsg(msgAction);
    }

    /// <summary>
    /// 同步添加武将数据信息
    /// </summary>
    public void SyncRoleData(int nDataAddition)
    {
        // The fate check runs only for a batch not flagged 1, and only if AppendRoleData saw at
        // least one new general ID. Clearing the flag afterwards makes the next batch start fresh.
        if (nDataAddition != 1)     // 添加表示以前没有的武将
        {
            if (bGainNewRole)
            {
                CheckRoleFateActiveByRole();
                bGainNewRole = false;
            }
        }
    }
    /// <summary>
    /// 追加武将数据信息
    /// </summary>
    public void AppendRoleData(int nDataAddition, stRoleListSub stSub)
    {
        // A new unit is built from the packet fields instead of patching the cached one. Any field
        // not copied here, or carried over below, therefore starts at its default after each
        // update.
        CRoleUnitData newRole = new CRoleUnitData();
        newRole.nID = stSub.nID;
        newRole.nTypeID = stSub.nTypeID;
        newRole.nLookface = stSub.nLookface;
        newRole.nLevel = stSub.ucLevel;
        newRole.nPos = stSub.ucPos;
        newRole.nExp = stSub.nExp;
        newRole.nWuSkill1 = stSub.nWuSkill1;
        newRole.nWuSkill2 = stSub.nWuSkill2;
        newRole.nWuSkill3 = stSub.nWuSkill3;
        newRole.strRoleName = stSub.strName;
        newRole.nRank = stSub.nRank;
        newRole.nRankEXP = stSub.nRankEXP;
        newRole.nSkinID = stSub.nSkinID;
        newRole.nWeaponLevel = stSub.nWeapon;
        newRole.nWeaponEXP = stSub.nWeaponExp;
        newRole.nExpeditionLeftLife = stSub.nExpeditionLeftLife;
        newRole.nLife = stSub.nLife;
        
        newRole.nTalentType1 = stSub.nTalentType1;
        newRole.nTalentType2 = stSub.nTalentType2;
        newRole.nTalentType3 = stSub.nTalentType3;
        newRole.nTalentType4 = stSub.nTalentType4;
        newRole.nTalentType5 = stSub.nTalentType5;
        newRole.nTalentType6 = stSub.nTalentType6;
        newRole.nTalentType7 = stSub.nTalentType7;

        // For a known ID, the two total-attack values are copied from the cached unit before the
        // entry is replaced, because nothing above sets them from stSub. The old entry is
        // overwritten, not merged.
        if (mapRole.ContainsKey(newRole.nID))
        {
            // 现有武将结构数据赋值
            CRoleUnitData role = mapRole[newRole.nID] as CRoleUnitData;
            newRole.nTotalPhysicalAttack = role.nTotalPhysicalAttack;
            newRole.nTotalMagicAttack = role.nTotalMagicAttack;
            mapRole[newRole.nID] = newRole;
        }
        else
        {
            // Only a batch not flagged 1 marks a new general, so the first full list does not
            // trigger the fate check. Example: nDataAddition 2 with an unseen ID 501 sets
            // bGainNewRole, while nDataAddition 1 just adds 501.
            if (nDataAddition != 1)     // 添加表示以前没有的武将
            {
                bGainNewRole = true;
            }

            mapRole.Add(newRole.nID, newRole);
        }
    }
    /// <summary>
    /// 通过武将ID获取武将数据
    /// </summary>
    public CRoleUnitData GetRoleByID(long nID)
    {
        // Unknown IDs, such as the 0 held by empty lineup slots, return null; callers in this
        // class check for it before use.
        if (mapRole.ContainsKey(nID))
        {
            return mapRole[nID];
        }
        return null;
    }
    /// <summary>
    /// 获取武将总数
    /// </summary>
    public int GetRoleAmount()
    {
        return mapRole.Count;
    }
    /// <summary>
    /// 获取所有武将的星级
    /// </summary>
    /// <returns></returns>
    public int GetRoleStarTotal()
    {
        // Adds up the RoleStar of every cached general; the result is 0 when none are cached.
        int nTotalStar = 0;
        foreach (var role in mapRole)
        {
            nTotalStar += role.Value.RoleStar;
        }
        return nTotalStar;
    }

    public List<long> GetCanSearchForceRoles()
    {
        // Collects the IDs of generals whose IsCanSearchForce allows a force query.
        // CheckRoleForceChange sends this list to the server.
        List<long> roleIDList = new List<long>();
        foreach(var item in mapRole)
        {
           if(item.Value != null && item.Value.IsCanSearchForce())
           {
               roleIDList.Add(item.Value.nID);
           }
        }

        return roleIDList;
    }
    /// <summary>
    /// 查询出出战上阵的所有英雄武将信息
    /// </summary>
    /// <returns></returns>
    public List<long> GetDuplicateBattleRoleList()
    {
        // Copies all three slots in order, including 0 for empty ones, so the result always has
        // three entries. GetDuplicateBattleRoleCount gives the number of filled slots.
        List<long> roleIDList=new List<long>();
        for (int i = 0; i < nowSaveDuplicateAttRoleList.Length; ++i)
        {
            roleIDList.Add(nowSaveDuplicateAttRoleList[i]);
        }
        return roleIDList;
    }
    /// <summary>
    /// 查询客户端出战上阵的武将数量
    /// </summary>
    /// <returns></returns>
    public int GetDuplicateBattleRoleCount()
    {
        // Counts non-zero slots. Example: {101, 0, 205} gives 2.
        int count = 0;
        for (int i = 0; i < nowSaveDuplicateAttRoleList.Length; ++i)
        {
            if (nowSaveDuplicateAttRoleList[i] != 0)
            {
                ++count;
            }
        }
        return count;
    }
    /// <summary>
    /// 按照等级查询出所有的上阵角色
    /// </summary>
    /// <param name="nMinLevel"></param>
    /// <param name="nMaxLevel"></param>
    /// <returns></returns>
    public List<CRoleUnitData> GetRolesByLevel(int nMinLevel,int nMaxLevel,int nMaxRankLevel)
    {
        // A general is included when its level lies within [nMinLevel, nMaxLevel]. Otherwise it is
        // included when its rank is below nMaxRankLevel. Example: with range 10..20 and
        // nMaxRankLevel 5, a level-25 general of rank 3 is kept and a level-25 general of rank 5
        // is dropped.
        List<CRoleUnitData> rolelist = new List<CRoleUnitData>();
        foreach (var role in mapRole)
        {
            if (role.Value != null)
            {
                if (role.Value.nLevel >= nMinLevel && role.Value.nLevel <= nMaxLevel)
                {
                    rolelist.Add(role.Value);
                }   
                else if (role.Value.nRank < nMaxRankLevel)
                {
                    rolelist.Add(role.Value);
                }   
            }
        }
        return rolelist;
    }
    /// <summary>
    /// 查询所有出战角色的装备是否都已经穿戴了
    /// </summary>
    /// <returns></returns>
    public bool IsBattleRolesSuccess()
    {
        // Returns true as soon as a lineup general has any of six options: equipment strength,
        // level, equipment star, rank, star or equipping. Empty or unknown slots are skipped;
        // false means none of the three has any option.
        long[] roleList = nowSaveDuplicateAttRoleList;
        for (int i = 0; i < roleList.Length; ++i)
        {
            CRoleUnitData role = GetRoleByID(roleList[i]);
            if (role != null)
            {
                if (role.IsCanEquipmentStrength() || role.IsCanUpdateLevel() || role.IsCanEquipmentUpgradeStar() || role.IsCanUpgradeRank() ||
                    role.IsCanUpgradeStar() || role.IsCanUseEquipment())
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 查询所有已上场的所有武将是否已经能穿装备
    /// </summary>
    /// <returns></returns>
    public bool IsHasEquipmentRole()
    {
        // True if any cached general can equip something, checked through IsCanEquipmentByRoleID;
        // the scan stops at the first hit.
        foreach (var item in mapRole)
        {
            if (item.Value != null)
            {
                if (IsCanEquipmentByRoleID(item.Value.nID))
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 检查武将是不是可以提升
    /// </summary>
    /// <returns></returns>
    public bool IsHasUpdateStarRole()
    {
        // Same scan as IsHasEquipmentRole, but it checks for star upgrades.
        foreach (var item in mapRole)
        {
            if (item.Value != null)
            {
                if (IsCanUpdateStarByRoleID(item.Value.nID))
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 某个武将是不是可以装备物品
    /// </summary>
    /// <param name="nRoleID">武将ID</param>
    /// <returns></returns>
    public bool IsCanEquipmentByRoleID(long nRoleID)
    {
        // Each per-ID check below resolves the general first and returns false for an unknown ID
        // instead of throwing.
        CRoleUnitData role=GetRoleByID(nRoleID);
        if (role != null)
        {
            return role.IsCanUseEquipment();
        }
        return false;
    }

    /// <summary>
    /// 某个武将是不是有可以强化的物品
    /// </summary>
    /// <param name="nRoleID"></param>
    /// <returns></returns>
    public bool IsCanEquipmentStrengthByRoleID(long nRoleID)
    {
        CRoleUnitData role = GetRoleByID(nRoleID);
        if (role != null)
        {
            return role.IsCanEquipmentStrength();
        }
        return false;
    }
    /// <summary>
    /// 检查某个武将是否能升星
    /// </summary>
    /// <param name="nRoleID"></param>
    /// <returns></returns>
    public bool IsCanUpdateStarByRoleID(long nRoleID)
    {
        CRoleUnitData role = GetRoleByID(nRoleID);
        if (role != null)
        {
            return  role.IsCanUpgradeStar();
        }
        return false;
    }
    /// <summary>
    /// Rank check through IsCanUpgradeRank; returns false when the ID is not cached.
    /// </summary>
    public bool IsCanUpdateMilitrayByRoleID(long nRoleID)
    {
        CRoleUnitData role = GetRoleByID(nRoleID);
        if (role != null)
        {
            return role.IsCanUpgradeRank();
        }
        return false;
    }
    /// <summary>
    /// Level check through IsCanUpdateLevel; returns false when the ID is not cached.
    /// </summary>
    public bool IsCanUpdateLevelByRoleID(long nRoleID)
    {
        CRoleUnitData role = GetRoleByID(nRoleID);
        if (role != null)
        {
            return role.IsCanUpdateLevel();
        }
        return false;
    }
    /// <summary>
    /// 是否有武将可以激活
    /// </summary>
    /// <returns></returns>
    public bool IsHasActiveRole()
    {
        // Walks every original-role config and returns true for the first general that meets all
        // three conditions. It is not owned yet, matched by partner type; its partner type is
        // marked as shown in the list; and the bag holds at least nActiveSoulNeed of its
        // fragments. Fragment counts come from CData.item by the config's fragment type ID, not
        // from lstRoleFragment. Example: need 30 and bag 30 gives true; bag 29 moves on to the
        // next config.
        List<CRoleOriginalItemUnitConfig> listRole =  CConfig.RoleOriginal.GetAllConfig();
        for (int i = 0; i < listRole.Count; ++i)
        {
            CRoleUnitData roleUnit =  GetRoleByPartentTypeID(listRole[i].nPartnerType);
            if (roleUnit == null)
            {
                CRoleTypeUnitConfig roleConfig =  CConfig.RoleType.GetRoleTypeByID(listRole[i].nRoleTypeID);
                if (roleConfig != null && CConfig.RoleOriginal.IsShowInListByPartnerType(roleConfig.nPartnerType))
                {
                    int nFragmentAmount = CData.item.GetAmountByTypeID(roleConfig.nFragMentTypeID);
                    if (nFragmentAmount >= listRole[i].nActiveSoulNeed)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 检查使用武将是否有提示
    /// </summary>
    /// <returns></returns>
    public bool IsHasDuplicateRoleUpgrade()
    {
        // Checks the three lineup generals in slot order against nine options and returns on the
        // first hit. Compared with IsBattleRolesSuccess, it also covers breach, talent and
        // treasure wash.
        for (int i = 0; i < this.nowSaveDuplicateAttRoleList.Length; i++)
        {
            CRoleUnitData role = GetRoleByID(nowSaveDuplicateAttRoleList[i]);
            if (role != null)
            {
                //检查武将是否能强化
                if (role.IsCanEquipmentStrength())
                {
                    return true;
                }
                //检查武将是否能突破
                if (role.IsCanEquipmentBreach())
                {
                    return true;
                }
                //检查武将是否能升星
                if (role.IsCanEquipmentUpgradeStar())
                {
                    return true;
                }
                //检查武将是否能升级
                if (role.IsCanUpdateLevel())
                {
                    return true;
                }
                //检查武将是否能军阶升级
                if (role.IsCanUpgradeRank())
                {
                    return true;
                }
                //检查武将是否能升星
                if (role.IsCanUpgradeStar())
                {
                    return true;
                }
                //检查武将是否能升级天赋
                if (role.IsCanUpgradeTalent())
                {
                    return true;
                }
                //检查武将是能穿装备
                if (role.IsCanUseEquipment())
                {
                    return true;
                }
                //检查武将宝物有可以培养的
                if (role.IsHasTreasureCanWash())
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Queries the force of every searchable general twice, once for DUPLICATE and once for
    /// NO_PHALANX_BOUNS, so both force variants refresh together. Nothing is sent when no general
    /// qualifies.
    /// </summary>
    public void CheckRoleForceChange()
    {
        List<long> idList = GetCanSearchForceRoles();
        if (idList.Count > 0) {

            // The login flag is cleared before either query goes out. Both queries of the first
            // sending call therefore carry 1, and every later call carries 0.
            int nFlag = m_isLoginSearchForce ? 1 : 0;
            m_isLoginSearchForce = false;
            this.QueryRoleListForce(CData.playerInfo.nAccountID, idList, ESTABLISH_TYPE.ESTABLISH_TYPE_DUPLICATE, nFlag);
            this.QueryRoleListForce(CData.playerInfo.nAccountID, idList, ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS, nFlag);    
        } 
    }

    /// <summary>
    /// Casts the reply's type ID to ESTABLISH_TYPE and stores each entry for the local account on
    /// its cached general with SetRoleFace. Entries for other accounts or uncached generals are
    /// dropped, and a null reply does nothing.
    /// </summary>
    public void UpdateRoleForce(stRoleForce stList)
    {
        if (null == stList) {
            return;
        }

        ESTABLISH_TYPE establishType = (ESTABLISH_TYPE)stList.nDuplicateTypeID;
        for (int i = 0; i < stList.lstList.Count; ++i ) {
            if (stList.lstList[i].nUserID == CData.playerInfo.nAccountID ) {
                CRoleUnitData role = this.GetRoleByID(stList.lstList[i].nRoleID);
                if (null != role) {
                    role.SetRoleFace(stList.lstList[i].nForce, establishType);                    
                }
            }
        }
    }

    /// <summary>
    /// The panel opens only when old and new values are both positive, they differ, the new one is
    /// higher, and the player is in neither a fight nor a loading scene. A drop lowers
    /// CGlobalData.nPrevDisplayForce only when the new value is below it. Example: saved 1000 and
    /// new 1200 shows the panel 1000→1200; saved 1000, new 900 and nPrevDisplayForce 950 sets it to
    /// 900. The new value is saved in every case, including 0.
    /// </summary>
    public void UpdateTotalForceChange(int newTotalFight)
    {
        int prevTotalFight = this.saveTotalForce;
   
        if (newTotalFight > 0 && prevTotalFight != newTotalFight && this.saveTotalForce > 0) {
            if (newTotalFight > prevTotalFight) {
                if (!CSceneManager.singleton.IsInFightScene() && !CSceneManager.singleton.IsInLoadingScene()) {
                    CUIPanelContral.ShowForceChangePanel(prevTotalFight, newTotalFight);    
                }
            }
            else if (newTotalFight < CGlobalData.nPrevDisplayForce) {
                CGlobalData.nPrevDisplayForce = newTotalFight;
            }            
        }
        
        this.saveTotalForce = newTotalFight;
    }
    #region 武将碎片
    /// <summary>
    /// 查询武将碎片列表
    /// </summary>
    public void QueryRoleFragmentList()
    {
        CMsgAction msgAction = new CMsgAction();
        msgAction.Create((int)enActionType.ACT_GENERALSFRAGMENT, 0, 0);
        NetworkMgr.singleton.SendMsg(msgAction);
    }
    /// <summary>
    /// 追加武将碎片信息
    /// </summary>
    /// <param name="stSub"></param>
    public void AppendRoleFragmentListInfo(stRoleFragmentListInfoSub stSub)
    {
        // Removing an existing entry first keeps one entry per general type, and the refreshed
        // entry moves to the end of the list. A count of 0 is still stored as an entry.
        DelRoleFragmentListInfo(stSub.nGeneralsTypeID);
        CRoleFragmentUnitData roleFragment = new CRoleFragmentUnitData();
        roleFragment.nGeneralsTypeID = stSub.nGeneralsTypeID;
        roleFragment.nNum = stSub.nNum;
        lstRoleFragment.Add(roleFragment);
    }
    /// <summary>
    /// 删除本地缓存的武将碎片数据
    /// </summary>
    void DelRoleFragmentListInfo(int nRoleTypeID)
    {
        // Removes only the first matching entry and stops, which is enough under the
        // one-entry-per-type rule kept by AppendRoleFragmentListInfo.
        for (int i = 0; i < lstRoleFragment.Count; ++i)
        {
            if (lstRoleFragment[i].nGeneralsTypeID == nRoleTypeID)
            {
                lstRoleFragment.RemoveAt(i);
                break;
            }
        }
    }
    /// <summary>
    /// 查询武将碎片数量
    /// </summary>
    /// <returns></returns>
    public int GetFragmentAmount(int nRoleTypeID)
    {
        // Linear search that returns 0 when nothing matches, so a missing type and an empty stack
        // give the same result.
        for (int i = 0; i < lstRoleFragment.Count; ++i)
        {
            if (lstRoleFragment[i].RoleType == nRoleTypeID)
            {
                return lstRoleFragment[i].nNum;
            }
        }
        return 0;
    }
    #endregion
    #region 武将属性同步
    /// <summary>
    /// ucActionType selects the field to set: 1 level, 2 experience, 3 rank experience, 4 rank, 5
    /// weapon experience, 6 weapon level. Any other value changes nothing.
    /// </summary>
    public void RoleAttributeSync(stRoleAttribute roleAttribute)
    {
        CRoleUnitData role = GetRoleByID(roleAttribute.nGeneralsID);
        // Only level, rank and weapon-level changes raise generalsAttributeSync, so
        // experience-only updates send no event. An uncached general ID also leaves the flag
        // false, so nothing is dispatched.
        bool bProduceLevelUp = false;
        if (null != role)
        {
            switch (roleAttribute.ucActionType)
            {
                case 1:
                    role.nLevel = roleAttribute.nData;
                    bProduceLevelUp = true;
                    break;
                case 2:
                    role.nExp = roleAttribute.nData;
                    break;
                case 3:
                    role.nRankEXP = roleAttribute.nData;
                    break;
                case 4:
                    role.nRank = roleAttribute.nData;
                    bProduceLevelUp = true;
                    break;
                case 5:
                    role.nWeaponEXP = roleAttribute.nData;
                    break;
                case 6:
                    role.nWeaponLevel = roleAttribute.nData;
                    bProduceLevelUp = true;
                    break;
                default:
                    break;
            }
        }
        if (bProduceLevelUp)
        {
            EventDispatcher.GameWorld.DispatchEvent("generalsAttributeSync", roleAttribute);
        }
    }
    #endregion
    #region 武将上线
    /// <summary>
    /// 同步当前副本上阵武将
    /// </summary>
    /// <param name="opt"></param>
    public void SyncDuplicateEstablish(stGeneralsEstablish opt)
    {
        // The slots are written before the event fires, so strDuplicateEstablishSync listeners
        // read the new lineup. Avatar loading runs afterwards with that lineup already in place.
        nowSaveDuplicateAttRoleList[0] = opt.nGeneralsID1;
        nowSaveDuplicateAttRoleList[1] = opt.nGeneralsID2;
        nowSaveDuplicateAttRoleList[2] = opt.nGeneralsID3;       
        EventDispatcher.GameWorld.DispatchEvent("strDuplicateEstablishSync");
        Singleton<CLoadingModelLoadManager>.singleton.LoadRoleAvatarDuplicateEstablish( );
    }
    /// <summary>
    /// 查询当前副本上阵武将
    /// </summary>
    public void QueryDuplicateEstablishForce()
    {
        // Skips empty slots so only real generals are queried. When every slot is empty, an empty
        // list still goes to QueryRoleListForce, which sends it if the player level is at least 1.
        List<long> roleIDList = new List<long>();
        for (int i = 0; i < nowSaveDuplicateAttRoleList.Length; ++i) {
            if (nowSaveDuplicateAttRoleList[i] > 0) {
                roleIDList.Add(nowSaveDuplicateAttRoleList[i]);
            }
        }
        QueryRoleListForce(CData.playerInfo.nAccountID, roleIDList, ESTABLISH_TYPE.ESTABLISH_TYPE_DUPLICATE);
    }
	/// <summary>
	/// Stores the team-boss general, then notifies listeners through strTeamBossEstablishSync.
	/// </summary>
	public void SyncTeamBossEstablish(long lTeamBossGeneralID)
	{
		m_lTeamBossGeneralID = lTeamBossGeneralID;
		EventDispatcher.GameWorld.DispatchEvent("strTeamBossEstablishSync");
	}
	public long GetTeamBossEstablish()
	{
		return m_lTeamBossGeneralID;
	}
    /// <summary>
    /// Stores the arena lineup; unlike the duplicate lineup, no event is raised.
    /// </summary>
    public void SyncArenaEstablish(stGeneralsEstablish opt)
    {
        nowSaveArenaRoleList[0] = opt.nGeneralsID1;
        nowSaveArenaRoleList[1] = opt.nGeneralsID2;
        nowSaveArenaRoleList[2] = opt.nGeneralsID3;
    }

	/// <summary>
	/// Keeps only the first general of the message, because the military duplicate lineup holds a
	/// single general.
	/// </summary>
	public void SyncMiliDupEstablish(stGeneralsEstablish opt)
	{
		nowSaveMilitrayDuplicateRoleId = opt.nGeneralsID1;
        EventDispatcher.GameWorld.DispatchEvent("strMiliDupEstablishSync");
	}
	#endregion
	#region 武将功能界面接口
	/// <summary>
	/// 武将进阶
	/// </summary>
	/// <param name="nRoleID"></param>
	public void AdvancedRole(long nRoleID)
	{
		// Each role-operation command sends one CMsgRoleOpt built from an operation type, a
		// general ID and one extra integer. No local data changes here; any local update depends
		// on what the server sends back.
		CMsgRoleOpt msg = new CMsgRoleOpt();
		msg.Create((byte)enGeneralsOptType.ACT_GENERALS_ADVANCED, nRoleID, 0);
		NetworkMgr.singleton.SendMsg(msg);
	}
	/// <summary>
	/// 武将升星
	/// </summary>
	/// <param name="nRoleID"></param>
	public void UpgradeRoleStar(long nRoleID)
	{
		CMsgRoleOpt msg = new CMsgRoleOpt();
		msg.Create((byte)enGeneralsOptType.ACT_GENERALS_STARUP, nRoleID, 0);
		NetworkMgr.singleton.SendMsg(msg);
	}
	/// <summary>
	/// 军阶升级
	/// </summary>
	/// <param name="nRoleID"></param>
	public void UpgradeRoleRank(long nRoleID)
	{
		CMsgRoleOpt msg = new CMsgRoleOpt();
		msg.Create((byte)enGeneralsOptType.ACT_GENERALS_RANKUP, nRoleID, 0);
		NetworkMgr.singleton.SendMsg(msg);
	}
	/// <summary>
	/// 武将升级
	/// </summary>
	/// <param name="nRoleID"></param>
	public void UpgradeRoleLevel(long nRoleID)
	{
		CMsgRoleOpt msg = new CMsgRoleOpt();
		msg.Create((byte)enGeneralsOptType.ACT_GENERALS_LEVELUP, nRoleID, 0);
		NetworkMgr.singleton.SendMsg(msg);
	}
	/// <summary>
	/// 武将一键升级
	/// </summary>
	/// <param name="nRoleID"></param>
	public void UpgradeRoleLevelOneKey(long nRoleID)
	{
		CMsgRoleOpt msg = new CMsgRoleOpt();
		msg.Create((byte)enGeneralsOptType.ACT_GENERALS_ALLLEVELUP, nRoleID, 0);
		NetworkMgr.singleton.SendMsg(msg);
	}
	/// <summary>
	/// 主动技能升级
	/// </summary>
	/// <param name="nRoleID"></param>
	public void SkillUpgrade(long nRoleID,int upgradeSkillID)
	{
		CMsgRoleOpt msg = new CMsgRoleOpt();
		msg.Create((byte)enGeneralsOptType.ACT_JNUPGRADE, nRoleID, upgradeSkillID);
		NetworkMgr.singleton.SendMsg(msg);
	}
	/// <summary>
	/// 技能点购买
	/// </summary>
	/// <param name="nRoleID"></param>
	public void SkillPointBuy(long nRoleID)
	{
		CMsgRoleOpt msg = new CMsgRoleOpt();
		msg.Create((byte)enGeneralsOptType.ACT_JNBUYJNDIAN, nRoleID, 0);
		NetworkMgr.singleton.SendMsg(msg);
	}
	/// <summary>
	/// 突破军阶上限
	/// </summary>
	/// <param name="nRoleID"></param>
	public void RankUpgrade(long nRoleID)
	{
		CMsgRoleOpt msg = new CMsgRoleOpt();
		// Sends the same operation type as UpgradeRoleRank.
		msg.Create((byte)enGeneralsOptType.ACT_GENERALS_RANKUP, nRoleID, 0);
		NetworkMgr.singleton.SendMsg(msg);
	}
    public void MilitrayEXPConvertByRoleSoul(long nRoleID)
    {
        CMsgRoleOpt msg = new CMsgRoleOpt();
        // Both experience conversions pass 1 as the extra value.
        msg.Create((byte)enGeneralsOptType.ACT_GENERALS_MILITARYEXP_CONVERT_BYSOUL, nRoleID,1);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void MilitrayEXPConvertByCommonSoul(long nRoleID)
    {
        CMsgRoleOpt msg = new CMsgRoleOpt();
        msg.Create((byte)enGeneralsOptType.ACT_GENERALS_MILITARYEXP_CONVERT_BYCMNSLV, nRoleID, 1);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void ChangeArmy(long nRoleID,int nArmyTypeID)
    {
        CMsgRoleOpt msg = new CMsgRoleOpt();
        // The target army type travels as the extra value.
        msg.Create((byte)enGeneralsOptType.ACT_GENERALS_CHANGE_ARMY, nRoleID, nArmyTypeID);
        NetworkMgr.singleton.SendMsg(msg);
    }
	/// <summary>
	/// 武将等级、军阶、天赋洗练
	/// </summary>
	/// <param name="nLeftRoleID"></param>
	/// <param name="nRightRoleID"></param>
	public void RoleLevelTransfer(long nLeftRoleID,long nRightRoleID)
	{
		// The right general's ID goes in the general slot and the left one in the extra slot, the
		// reverse of the parameter order. The two transfer variants below use the same layout.
		CMsgRoleOpt msg = new CMsgRoleOpt();
		msg.Create((byte)enGeneralsOptType.ACT_GENERALS_LEVELWASH, nRightRoleID, nLeftRoleID);
		NetworkMgr.singleton.SendMsg(msg);
	}

	public void RoleRankLevelTransfer(long nLeftRoleID,long nRightRoleID)
	{
		CMsgRoleOpt msg = new CMsgRoleOpt();
        msg.Create((byte)enGeneralsOptType.ACT_GENERALS_RANKLEVELWASH, nRightRoleID, nLeftRoleID);
		NetworkMgr.singleton.SendMsg(msg);
	}

    public void RoleLevelAndRankTransfer(long nLeftRoleID, long nRightRoleID)
    {
        CMsgRoleOpt msg = new CMsgRoleOpt();
        msg.Create((byte)enGeneralsOptType.ACT_GENERALS_LEVELRANKLEVELWASH, nRightRoleID, nLeftRoleID);
        NetworkMgr.singleton.SendMsg(msg);
    }
	/// <summary>
	/// 武将激活
	/// </summary>
	/// <param name="nRoleTypeID"></param>
	public void ActiveRole(int nRoleTypeID)
	{
		CMsgRoleOpt msg = new CMsgRoleOpt();
		// Activation has no general ID yet, so 0 goes in the general slot and the general type ID
		// in the extra slot.
		msg.Create((byte)enGeneralsOptType.ACT_GENERALS_ACTIVE, 0, nRoleTypeID);
		NetworkMgr.singleton.SendMsg(msg);
	}

    public void ActiveRoleMap(int nRoleTypeID)
    {
        CMsgRoleOpt msg = new CMsgRoleOpt();
        // Same layout as ActiveRole, but with the ACTIVE_MAP operation.
        msg.Create((byte)enGeneralsOptType.ACT_GENERALS_ACTIVE_MAP, 0, nRoleTypeID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 查询副本组合技
    /// </summary>
    public void QueryDuplicateEstablish()
    {
        // Lineup queries send EST_OPT_QUERY_GENERALS with the lineup type and three zero IDs.
        CMsgGeneralsEstablishOpt msg = new CMsgGeneralsEstablishOpt();
        msg.Create((byte)enGeneralsEstablishOptType.EST_OPT_QUERY_GENERALS, (int)enGeneralsEstablishType.EST_DUPLICATE, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }
    //军团战斗队
    public void QueryMilitrayEstablish()
    {
        CMsgGeneralsEstablishOpt msg = new CMsgGeneralsEstablishOpt();
        msg.Create((byte)enGeneralsEstablishOptType.EST_OPT_QUERY_GENERALS, (int)enGeneralsEstablishType.EST_MILITARY_DUPLATE, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }
	// 查询组队PVE阵型
	public void QueryTeamBossEstablish()
	{
		CMsgGeneralsEstablishOpt msg = new CMsgGeneralsEstablishOpt();
		msg.Create((byte)enGeneralsEstablishOptType.EST_OPT_QUERY_GENERALS, (int)enGeneralsEstablishType.EST_TEAMBOSS_DUPLICATE, 0, 0, 0);
		NetworkMgr.singleton.SendMsg(msg);
	}
    // 跨服战阵型查询
    public void QueryArenaDefinedEstablish()
    {
        CMsgGeneralsEstablishOpt msg = new CMsgGeneralsEstablishOpt();
        msg.Create((byte)enGeneralsEstablishOptType.EST_OPT_QUERY_GENERALS, (int)enGeneralsEstablishType.EST_ARENA_DUPLATE, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }
    /// <summary>
    /// 更新副本阵容武将
    /// </summary>
    /// <param name="nRoleID1"></param>
    /// <param name="nRoleID2"></param>
    /// <param name="nRoleID3"></param>
    public void UpdateDuplicateEstablish(long nRoleID1, long nRoleID2, long nRoleID3)
    {
        // Modify requests carry the three general IDs in slot order; the local lineup array is not
        // changed here.
        CMsgGeneralsEstablishOpt msg = new CMsgGeneralsEstablishOpt();
        msg.Create((byte)enGeneralsEstablishOptType.EST_OPT_MODIFY_GENERALS, (int)enGeneralsEstablishType.EST_DUPLICATE, nRoleID1, nRoleID2, nRoleID3);
        NetworkMgr.singleton.SendMsg(msg);
    }
    /// <summary>
    /// 更新跨服战阵容
    /// </summary>
    /// <param name="nRoleID1"></param>
    /// <param name="nRoleID2"></param>
    /// <param name="nRoleID3"></param>
    public void UpdateArenaEstablish(long nRoleID1, long nRoleID2, long nRoleID3)
    {
        CMsgGeneralsEstablishOpt msg = new CMsgGeneralsEstablishOpt();
        msg.Create((byte)enGeneralsEstablishOptType.EST_OPT_MODIFY_GENERALS, (int)enGeneralsEstablishType.EST_ARENA_DUPLATE, nRoleID1, nRoleID2, nRoleID3);
        NetworkMgr.singleton.SendMsg(msg);
    }
    /// <summary>
    /// 更新军团副本出战阵容
    /// </summary>
    /// <param name="nRoleID"></param>
    public void UpdateMilitrayEstablish(long nRoleID)
    {
        // Single-general lineups fill only the first ID and pad the other two with zeros.
        CMsgGeneralsEstablishOpt msg = new CMsgGeneralsEstablishOpt();
        msg.Create((byte)enGeneralsEstablishOptType.EST_OPT_MODIFY_GENERALS, (int)enGeneralsEstablishType.EST_MILITARY_DUPLATE, nRoleID, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }
	// 更新组队副本阵容
	public void UpdateTreamDuplicateEstablish(long lRoleID)
	{
		CMsgGeneralsEstablishOpt msg = new CMsgGeneralsEstablishOpt();
		msg.Create((byte)enGeneralsEstablishOptType.EST_OPT_MODIFY_GENERALS, (int)enGeneralsEstablishType.EST_TEAMBOSS_DUPLICATE, lRoleID, 0, 0);
		NetworkMgr.singleton.SendMsg(msg);
	}
    #endregion
    #region 按不同情况获取武将信息接口
    /// <summary>
    /// Returns the value at position nIndex in the dictionary's enumeration order, or null for a
    /// negative or too large index. That order is not sorted by ID, so an index stays valid only
    /// while mapRole is unchanged.
    /// </summary>
    public CRoleUnitData GetRoleByIndex(int nIndex)
    {
        int nNextRole = 0;
        foreach (var role in mapRole)
        {
            if (nNextRole++ == nIndex)
            {
                return role.Value;
            }
        }
        return null;
    }
    /// <summary>
    /// 通过武将TypeID获取武将
    /// </summary>
    /// <param name="nRoleTypeID"></param>
    /// <returns></returns>
    public CRoleUnitData GetRoleByTypeID(int nRoleTypeID)
    {
        // Maps a general type ID to its partner type through the role-type config and finds the
        // owned general by that. When no config exists, the input itself is used as the partner
        // type.
        CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
        if (config != null)
        {
            return GetRoleByPartentTypeID(config.nPartnerType);
        }
        return GetRoleByPartentTypeID(nRoleTypeID);
    }
    public CRoleUnitData GetRoleByPartentTypeID(int nRolePartnerType)
    {
        // Returns the first cached general whose RoleType equals the given value, or null.
        foreach (var role in mapRole)
        {
            if (role.Value != null)
            {
                if (role.Value.RoleType == nRolePartnerType)
                {
                    return role.Value;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 通过职业获得拥有的武将列表
    /// </summary>
    /// <returns></returns>
    public List<CRoleUnitData> GetProfessionRoles(int nProfressTypeID = 0)
    {
        // With nProfressTypeID 0, every general whose type config exists is returned; otherwise
        // only those whose config nProfressType matches. Generals without a config are left out in
        // both cases.
        List<CRoleUnitData> listRole = new List<CRoleUnitData>();
        foreach (var role in mapRole)
        {
            CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(role.Value.nTypeID);
            if (config != null)
            {
                if (nProfressTypeID == 0 || config.nProfressType == nProfressTypeID)
                {
                    listRole.Add(role.Value);
                }
            }
        }
        return listRole;
    }
    /// <summary>
    /// 获取战斗武将
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public CRoleUnitData GetDuplicateAttRoleByIndex(int nIndex)
    {
        // An out-of-range index returns null, and so does a slot whose ID is not in mapRole.
        if (nIndex < 0 || nIndex >= nowSaveDuplicateAttRoleList.Length)
        {
            return null;
        }
        long nRoleID = nowSaveDuplicateAttRoleList[nIndex];
        return GetRoleByID(nRoleID);
    }
    /// <summary>
    /// 是否有出战武将
    /// </summary>
    /// <returns></returns>
    public bool HaveDuplicateAttRole()
    {
        // True when any of the three slots is non-zero, even if that ID is not in mapRole.
        for (int i = 0; i < nowSaveDuplicateAttRoleList.Length; i++)
        {
            if (nowSaveDuplicateAttRoleList[i] != 0)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    #region 武将语音
    public void PlayStandSound(int nModelID)
    {
        // UnityEngine.Random.Range with ints excludes the upper bound, so nIndex is 1..9. Values
        // 6..9 (four of nine) play nStandDialog1 and 1..5 play nStandDialog3. Nothing plays when
        // the model has no config.
        CSoundEffectUnitConfig config = CConfig.SoundEffect.GetRoleSoundEffect(nModelID);
        if (config != null)
        {
            int nIndex = UnityEngine.Random.Range(1, 10);
            if (nIndex > 5)
            {
                CSoundManager.singleton.PlayStaticEffect(config.nStandDialog1.ToString());
            }
            else
            {
                CSoundManager.singleton.PlayStaticEffect(config.nStandDialog3.ToString());
            }
        }
    }
    #endregion
    #region 查询关注武将信息
    public void QueryOtherGeneralsInfo(long accountID, long nGeneralsID, CommonDefine.ESTABLISH_TYPE establishType = ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS)
    {
        // Queries another account's general for display, with establishType choosing the force
        // variant.
        CMsgQueryDisplay msg = new CMsgQueryDisplay();
        msg.Create((int)EnQueryDisplayType.QD_GENERALS, accountID, nGeneralsID, (int)establishType);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryOtherPlayerInfo(long nAccountID, string strPlayerName)
    {
        // Records the displayed player and marks the display as DUPLICATE, while the request
        // itself asks for the NO_PHALANX_BOUNS variant.
        CGlobalData.nowDisplayOtherPlayer.nAccountID = nAccountID;
        CGlobalData.nowDisplayOtherPlayer.strPlayerName = strPlayerName;
        CGlobalData.nowDisplayOtherPlayerEstablishType = ESTABLISH_TYPE.ESTABLISH_TYPE_DUPLICATE;
        QueryOtherPlayerInfo(nAccountID, CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS);
    }
    private void QueryOtherPlayerInfo(long nAccountID, CommonDefine.ESTABLISH_TYPE establishType= ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS)
    {
    	// Shows the loading panel before sending. The number after the account ID differs by query
    	// kind: 1 here, 4 for arena, 5 for city guard.
    	CUIManager.singleton.ShowPanelLoadingPanel();
        CMsgQueryDisplay msg = new CMsgQueryDisplay();
        msg.Create((int)EnQueryDisplayType.QD_PLAYER, nAccountID, 1, (int)establishType);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryArenaPlayerInfo(long nAccountID, string strPlayerName)
    {
        // Same flow as QueryOtherPlayerInfo, but it marks and requests the ARENA variant.
        CGlobalData.nowDisplayOtherPlayer.nAccountID = nAccountID;
        CGlobalData.nowDisplayOtherPlayer.strPlayerName = strPlayerName; 
        CGlobalData.nowDisplayOtherPlayerEstablishType = ESTABLISH_TYPE.ESTABLISH_TYPE_ARENA;
        QueryArenaPlayerInfo(nAccountID, CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_ARENA);
    }
    private void QueryArenaPlayerInfo(long nAccountID, CommonDefine.ESTABLISH_TYPE establishType = ESTABLISH_TYPE.ESTABLISH_TYPE_ARENA)
    {
    	CUIManager.singleton.ShowPanelLoadingPanel();
        CMsgQueryDisplay msg = new CMsgQueryDisplay();
        msg.Create((int)EnQueryDisplayType.QD_PLAYER, nAccountID, 4, (int)establishType);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryCityGuardPlayerinfo(long nAccountID, string strUserName, ESTABLISH_TYPE establishType = ESTABLISH_TYPE.ESTABLISH_TYPE_CITY_GUARD)
    {
        // The global display type is always set to CITY_GUARD, while the request uses the
        // establishType argument.
        CGlobalData.nowDisplayOtherPlayer.nAccountID = nAccountID;
        CGlobalData.nowDisplayOtherPlayer.strPlayerName = strUserName; 
        CGlobalData.nowDisplayOtherPlayerEstablishType = ESTABLISH_TYPE.ESTABLISH_TYPE_CITY_GUARD;
    	CUIManager.singleton.ShowPanelLoadingPanel();
        CMsgQueryDisplay msg = new CMsgQueryDisplay();
        msg.Create((int)EnQueryDisplayType.QD_PLAYER, nAccountID, 5, (int)establishType);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QuerySimpleOtherPlayerInfo(long accountID, CommonDefine.ESTABLISH_TYPE establishType= ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS)
    {
        // Sends a simple-player query without setting the display globals or showing the loading
        // panel.
        CMsgQueryDisplay msg = new CMsgQueryDisplay();
        msg.Create((int)EnQueryDisplayType.QD_SIMPLE_PLAYER, accountID, 0, (int)establishType);
        NetworkMgr.singleton.SendMsg(msg);
    }
    #endregion
    #region 按条件获取角色信息
    /// <summary>
    /// 查询出出战梯队中的一个武将信息
    /// </summary>
    /// <returns></returns>
    public long GetDuplicateMainGeneralID()
    {
        // Returns the first non-zero slot in slot order, or 0 when all slots are empty. Example:
        // {0, 305, 412} gives 305.
        for (int i = 0; i < nowSaveDuplicateAttRoleList.Length; ++i)
        {
            if (nowSaveDuplicateAttRoleList[i] != 0)
            {
                return nowSaveDuplicateAttRoleList[i];
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取武将名称
    /// </summary>
    /// <param name="nRoleID"></param>
    /// <returns></returns>
    public string GetRoleNameByID(long nRoleID)
    {
        // Returns an empty string for an unknown ID.
        CRoleUnitData role=GetRoleByID(nRoleID);
        if (role != null)
        {
            return role.strRoleName;
        }
        return string.Empty;
    }
    #endregion
    
    /// <summary>
    /// 外部玩家武将查看属性
    /// </summary>
    /// <param name="nRoleID"></param>
    public void QueryRoleFullAttrib(long nUserAccessID, long nRoleID, ESTABLISH_TYPE establishType = ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS)
    {
        // Sends an attribute query for any account's general; nothing is cached here.
        CMsgQueryGeneralsAttr msg = new CMsgQueryGeneralsAttr();
        msg.Create(nUserAccessID, nRoleID, (int)establishType);
        NetworkMgr.singleton.SendMsg(msg);
    }
    /// <summary>
    /// 查询武将战斗力
    /// </summary>
    /// <param name="nRoleID"></param>
    public void QueryRoleForce(long nUserAccessID, long nRoleID,  ESTABLISH_TYPE establishType = ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS, int nFlag = 0)
    {
        // Players below level 1 send no force query; QueryRoleListForce has the same guard.
        if (CData.playerInfo.nLev < 1) {
            return;
        }

        List<long> roleIDList = new List<long>();
        roleIDList.Add(nRoleID);
        CMsgQueryGeneralsForce msg = new CMsgQueryGeneralsForce();
        msg.Create(nUserAccessID, roleIDList, (int)establishType, nFlag);
        NetworkMgr.singleton.SendMsg(msg);
    }
    /// <summary>
    /// 查询武将战斗力
    /// </summary>
    /// <param name="idList"></param>
    public void QueryRoleListForce(long nUserAccessID, List<long> idList, ESTABLISH_TYPE establishType = ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS, int nFlag = 0)
    {
        if (CData.playerInfo.nLev < 1) {
            return;
        }

        // A list of fewer than 50 IDs goes out in one message, even when empty. Longer lists are
        // split into batches of 50 plus a final remainder. Example: 120 IDs are sent as 50, 50,
        // 20; exactly 50 IDs give one batch and no remainder.
        if (idList.Count < 50) {
            CMsgQueryGeneralsForce msg = new CMsgQueryGeneralsForce();
            msg.Create(nUserAccessID, idList, (int)establishType, nFlag);
            NetworkMgr.singleton.SendMsg(msg);     
        }
        else {
            List<long> roleList = new List<long>();
            for (int i = 0; i < idList.Count; ++i) {
                if (roleList.Count < 50) {
                    roleList.Add(idList[i]);
                }
                
                // Sending as soon as 50 IDs are collected keeps every batch at 50 except the last.
                if (roleList.Count == 50) {
                    CMsgQueryGeneralsForce msg = new CMsgQueryGeneralsForce();
                    msg.Create(nUserAccessID, roleList, (int)establishType, nFlag);
                    NetworkMgr.singleton.SendMsg(msg); 

                    roleList.Clear();
                }
            }
            
            // Sends whatever IDs are left after the last full batch.
            if (roleList.Count > 0) {
                 CMsgQueryGeneralsForce msg = new CMsgQueryGeneralsForce();
                 msg.Create(nUserAccessID, roleList, (int)establishType, nFlag);
                 NetworkMgr.singleton.SendMsg(msg);                
            }
        }
    }
	#region 武将皮肤
	/// <summary>
	/// 更换武将皮肤
	/// </summary>
	public void ChangeGeneralSkin(long nGeneralID, int nSkinID)
	{
		// Skin commands send the general ID and skin ID. The local skin sets change only through
		// UpdateGeneralSkinList and UpdateBuyGeneralSkin.
		CMsgRoleOpt msg = new CMsgRoleOpt();
		msg.Create((byte)enGeneralsOptType.ACT_GENERALS_CHANGESKIN, nGeneralID, nSkinID);
		NetworkMgr.singleton.SendMsg(msg);
	}
	/// <summary>
	/// 购买武将皮肤
	/// </summary>
	public void BuyGeneralSkin(long nGeneralID, int nSkinID)
	{
		CMsgRoleOpt msg = new CMsgRoleOpt();
		msg.Create((byte)enGeneralsOptType.ACT_GENERALS_BUYSKIN, nGeneralID, nSkinID);
		NetworkMgr.singleton.SendMsg(msg);
	}
	/// <summary>
	/// 保存副本NPC武将皮肤
	/// </summary>
	public void SaveWorldSkin(long lGeneralID, int nSkinID)
	{
		CMsgRoleOpt msg = new CMsgRoleOpt();
		msg.Create((byte)enGeneralsOptType.ACT_GENERALS_SAVESKIN, lGeneralID, nSkinID);
		NetworkMgr.singleton.SendMsg(msg);
	}
	public void QueryGeneralSkinList(long nGeneralID)
	{
		CMsgQueryGeneralsRoleSkinOpt msg = new CMsgQueryGeneralsRoleSkinOpt();
		msg.Create(nGeneralID);
		NetworkMgr.singleton.SendMsg(msg);
	}
    /// <summary>
    /// 提升武将武器等级
    /// </summary>
    /// <param name="nGeneralID"></param>
    public void UpgradeRoleWeaponLevel(long nGeneralID)
    {
        CMsgRoleOpt msg = new CMsgRoleOpt();
        msg.Create((byte)enGeneralsOptType.ACT_GENERALS_WEAPON_UPGRADE, nGeneralID, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }
	public void UpdateGeneralSkinList(stQueryGeneralsRoleSkin opt)
	{
		// Builds a new skin set from the reply, dropping repeated IDs, and replaces any existing
		// set under that key, so the stored set matches the server's list exactly. Example: [3, 5,
		// 3] is stored as {3, 5}.
		Dictionary<int, byte> list = new Dictionary<int, byte>();
		for (int i = 0; i < opt.listSkinID.Count; ++i)
		{
			if (!list.ContainsKey(opt.listSkinID[i]))
			{
				list.Add(opt.listSkinID[i], 0);
			}
		}

		if (dictGeneralSkin.ContainsKey(opt.nGeneralID))
		{
			dictGeneralSkin[opt.nGeneralID] = list;
		}
		else
		{
			dictGeneralSkin.Add(opt.nGeneralID, list);
		}
	}
	public bool GeneralHaveSkin(int nGeneralTypeID, int nSkinID)
	{
		// Translates the general type ID to its config RoleType and checks that set. A type
		// without config, or a RoleType with no stored set, returns false.
		CRoleTypeUnitConfig roleConfig = CConfig.RoleType.GetRoleTypeByID(nGeneralTypeID);
		if (roleConfig != null && dictGeneralSkin.ContainsKey(roleConfig.RoleType)
			&& dictGeneralSkin[(long)roleConfig.RoleType].ContainsKey(nSkinID))
		{
			return true;
		}
		return false;
	}
	public int GetGeneralDressOnSkinID(long lGeneralID)
	{
		// Returns 0 when the general is not cached.
		if (mapRole.ContainsKey(lGeneralID))
		{
			return mapRole[lGeneralID].nSkinID;
		}
		return 0;
	}
	public void UpdateGeneralDressOnSkin(long lGeneralID, int nSkinID)
	{
		// Only cached generals are updated; unknown IDs are ignored.
		if (mapRole.ContainsKey(lGeneralID))
		{
			mapRole[lGeneralID].nSkinID = nSkinID;
		}
	}
	/// <summary>
	/// 皮肤有两种有效方式（活动、购买）
	/// </summary>
	public void UpdateBuyGeneralSkin(long lGeneralID, int nSkinID)
	{
		// Adds one skin to the set for the general's RoleType, creating the set when needed. An
		// already owned skin, or an unknown general or config, changes nothing.
		CRoleUnitData roleUnitData = CData.role.GetRoleByID(lGeneralID);
		if (roleUnitData != null)
		{
			CRoleTypeUnitConfig roleConfig = CConfig.RoleType.GetRoleTypeByID(roleUnitData.nTypeID);
			if (roleConfig != null)
			{
				int nGeneralTypeID = roleConfig.RoleType;
				if (dictGeneralSkin.ContainsKey(nGeneralTypeID))
				{
					if (!dictGeneralSkin[nGeneralTypeID].ContainsKey(nSkinID))
					{
						dictGeneralSkin[nGeneralTypeID].Add(nSkinID, 0);
					}
				}
				else
				{
					Dictionary<int, byte> list = new Dictionary<int, byte>();
					list.Add(nSkinID, 0);
					dictGeneralSkin.Add(nGeneralTypeID, list);
				}
			}
		}
	}
	public void ShowSkinActivityTips(int nGeneralID, int nSkinID)
	{
		string strGeneralName = string.Empty;
		string strSkinName = string.Empty;
        // The role-type config key is nGeneralID * 1000 + 5, and it is used for both the name
        // lookup and the skin lookup. Example: nGeneralID 12 gives 12005. A missing config leaves
        // that name empty in the tip.
        int SkinTypeId = nGeneralID * 1000 + 5;
        CRoleTypeUnitConfig roleConfig = CConfig.RoleType.GetRoleTypeByID(SkinTypeId);
        if (roleConfig != null)
		{
			strGeneralName = roleConfig.strName;
		}
        CRoleSkinUnitConfig skinConfig = CConfig.RoleSkin.GetRoleTypeByID(SkinTypeId, nSkinID);
		if (skinConfig != null)
		{
			strSkinName = skinConfig.strSkinName;
		}
		CUIPanelContral.ShowTipByKey("general_skin_activity_tips", strGeneralName, strSkinName);
	}
	public void ShowWeaponActivityTips(long lGeneralID, int nWeaponID)
	{
		string strGeneralName = string.Empty;
		string strWeaponName = string.Empty;
		// Uses the cached general's full name; an unknown general or weapon leaves that part of
		// the tip empty.
		CRoleUnitData roleUnitData = CData.role.GetRoleByID(lGeneralID);
		if (roleUnitData != null)
		{
			strGeneralName = roleUnitData.GetRoleFullName();
		}
		CRoleWeaponUnitConfig weaponConfig = CConfig.RoleWeapon.GetRoleWeaponConfigByID(nWeaponID);
		if (weaponConfig != null)
		{
			strWeaponName = weaponConfig.strName;
		}
		CUIPanelContral.ShowTipByKey("general_skin_activity_tips", strGeneralName, strWeaponName);
	}
	#endregion
	#region 阵法系统
	public void QueryPhalanx()
	{
        // Only sends the request; UpdatePhalanx is what stores formation data.
        CMsgQueryUserPhalanx msg = new CMsgQueryUserPhalanx();
        msg.Create();
        NetworkMgr.singleton.SendMsg(msg);
	}
	public void SetPhalanxGeneral(long n64GeneralID, int nRow, int nPos)
	{
        CMsgRoleOpt msg = new CMsgRoleOpt();
        // Places a general at the given row and position, passing both coordinates as extra
        // values.
        msg.Create((byte)enGeneralsOptType.ACT_GENERALS_EMBATTLE, n64GeneralID, nRow,nPos);
        NetworkMgr.singleton.SendMsg(msg);
	}
    public void SendUpdateLevPhalanxMsg(int nPhalanxType)
    {
        CMsgRoleOpt msg = new CMsgRoleOpt();
        msg.Create((byte)enGeneralsOptType.ACT_GENERALS_PHALANX_UPGRADE, nPhalanxType);
        NetworkMgr.singleton.SendMsg(msg);
    }
    /// <summary>
    /// 查询玩家阵型的影响力
    /// </summary>
    public void QueryPhalanxForce()
    {
        CMsgQueryPhalanxForce msg = new CMsgQueryPhalanxForce();
        msg.Create();
        NetworkMgr.singleton.SendMsg(msg);
    }
	public long GetPhalanxRoleByID(int phalanxID)
	{
		// Returns 0 for an empty slot or an unknown phalanx ID.
		long roleID = 0;

		if (m_dictPhalanxRoles.ContainsKey(phalanxID))
		{
			roleID = m_dictPhalanxRoles[phalanxID];
		}

		return roleID;
	}
	public long GetPhalanxRoleByRowAndPos(int row, int pos)
	{
		// Converts row and position to a phalanx ID through config, then reads that slot.
		int phalanxID = CConfig.Phalanx.GetPhalanxIDByRowAndPos(row, pos);

		return this.GetPhalanxRoleByID(phalanxID);
	}
	/// <summary>
	/// Counts occupied slots across the whole formation.
	/// </summary>
	private int GetPhalanxRolesNumber(int zhenfaId)
	{
		int nCount = 0;

		foreach (KeyValuePair<int, long> pair in m_dictPhalanxRoles)
		{
			if (pair.Value != 0)
			{
				++nCount;
			}
		}
		return nCount;
	}
	public void UpdatePhalanx(stPhalanx st)
	{
		// An amount of 0 is expanded into nine empty nodes covering rows 1..3 and positions 1..3,
		// so the dictionary still gets a key for every slot. These nodes are appended to the
		// caller's st.lstPhalanxNodes.
		if (st.ucAmount == 0)
		{
			for (int i = 1; i <= 3; ++i)
			{
				for (int j = 1; j <= 3; ++j)
				{
					stPhalanxSub phalanxSub = new stPhalanxSub();
					phalanxSub.nRow = i;
					phalanxSub.nPos = j;
					phalanxSub.n64GeneralsID = 0;
					
                    st.lstPhalanxNodes.Add(phalanxSub);                    
				}
			}
		}

		// The old formation is dropped completely, because the message is treated as a full
		// snapshot.
		m_dictPhalanxRoles.Clear();

		// Null nodes are skipped. Each node must map to a distinct phalanx ID, because
		// Dictionary.Add throws on a repeated key.
		for (int i = 0; i < st.lstPhalanxNodes.Count; ++i)
		{
			if (st.lstPhalanxNodes[i] == null)
			{
				continue;
			}

			stPhalanxSub phalanxSub = st.lstPhalanxNodes[i];
			int phalanxID = CConfig.Phalanx.GetPhalanxIDByRowAndPos(phalanxSub.nRow, phalanxSub.nPos);

			m_dictPhalanxRoles.Add(phalanxID, phalanxSub.n64GeneralsID);
		}
	}
	public bool IsInPhalanx(long roleID)
	{
		// Searches the values of all slots, so an ID of 0 matches any empty slot.
		return m_dictPhalanxRoles.ContainsValue(roleID);
	}
	public int GetPhalanxRolesCount()
	{
		// Counts non-zero slots, which is the number of placed generals.
		int nCount = 0;
		foreach (KeyValuePair<int, long> pair in m_dictPhalanxRoles)
		{
			if (pair.Value != 0)
			{
				++nCount;
			}
		}

		return nCount;
	}
	public bool IsPhalanxHint(int phalanxID)
	{
		// A slot gets a hint only when three conditions hold: the player's title reaches the
		// slot's required title, fewer generals are placed than owned, and this slot is empty.
		// Example: 5 owned, 4 placed, empty slot, title met gives true; with 5 placed it gives
		// false. Unknown phalanx IDs return false.
		bool bValid = false;
		CPhalanxUnitConfig phalanxConfig = CConfig.Phalanx.GetPhalanxByID(phalanxID);
		if (phalanxConfig != null)
		{
			if (CData.playerInfo.nTitle >= phalanxConfig.nTitle)
			{
				if (this.GetPhalanxRolesCount() < this.GetRoleAmount())
				{
					if (this.GetPhalanxRoleByID(phalanxID) == 0)
					{
						bValid = true;
					}
				}
			}
		}
		return bValid;
	}
	public bool IsAllPhalanxHint()
	{
		// Checks the nine row and position pairs and returns true if any slot has a hint.
		bool bValid = false;
		int phalanxID = 0;
		for (int i = 1; i <= 3; ++i)
		{
			for (int j = 1; j <= 3; ++j)
			{
				phalanxID = CConfig.Phalanx.GetPhalanxIDByRowAndPos(i, j);

				if (this.IsPhalanxHint(phalanxID))
				{
					bValid = true;
					break;
				}
			}
		}

		return bValid;
	}
    public int GetPhalanxIDByRoleID(long roleID)
    {
        // Returns the phalanx ID that holds the general, or 0 when the general is not placed.
        // Passing 0 returns the first empty slot found.
        int phalanxID = 0;

        foreach (KeyValuePair<int, long> pair in m_dictPhalanxRoles)
        {
            if (pair.Value == roleID)
            {
                phalanxID = pair.Key;
                break;
            }
        }

        return phalanxID;
    }
	#endregion
	#region 派遣武将
	/// <summary>
	/// 更新派遣武将列表
	/// </summary>
	public void UpdateTreasureActiveRoles(List<long> roleIDList)
	{
		// Copies up to three IDs into the array and zero-fills the rest. Extra IDs are dropped,
		// and null leaves the array unchanged. Example: [7, 9] is stored as {7, 9, 0}.
		if (null != roleIDList)
		{
			for (int i = 0; i < nowSaveTreasureActiveRoleList.Length; ++i)
			{
				if (i < roleIDList.Count)
				{
					nowSaveTreasureActiveRoleList[i] = roleIDList[i];
				}
				else
				{
					nowSaveTreasureActiveRoleList[i] = 0;
				}
			}
		}
	}

	/// <summary>
	/// 获得当前副本阵形
	/// </summary>
	public List<long> GetTreasureActiveRoleList()
	{
		// Starts from the duplicate lineup and switches to the treasure lineup only if at least
		// one of its IDs is a cached general. It then returns the positive IDs of the chosen
		// array. Example: treasure {0, 0, 0} falls back to the duplicate lineup.
		long[] roleList = this.nowSaveDuplicateAttRoleList;
        for (int j = 0; j < CData.role.nowSaveTreasureActiveRoleList.Length; ++j) {
            CRoleUnitData role = CData.role.GetRoleByID(CData.role.nowSaveTreasureActiveRoleList[j]);
            if (role != null) {
                roleList = this.nowSaveTreasureActiveRoleList;
                break;
            }
        }


		List<long> roleIDList = new List<long>();
		for (int i = 0; i < roleList.Length; ++i )
		{
			if (roleList[i] > 0)
			{
				roleIDList.Add(roleList[i]);
			}
		}

		return roleIDList;
	}

	/// <summary>
	/// 更新派遣武将列表
	/// </summary>
	public void UpdateRoleBossRoles(List<long> roleIDList)
	{
		// Same copy-and-pad rule as UpdateTreasureActiveRoles, applied to the role-boss lineup.
		if (null != roleIDList)
		{
			for (int i = 0; i < nowSaveRoleBossRoleList.Length; ++i)
			{
				if (i < roleIDList.Count)
				{
					nowSaveRoleBossRoleList[i] = roleIDList[i];
				}
				else
				{
					nowSaveRoleBossRoleList[i] = 0;
				}
			}
		}
	}

	/// <summary>
	/// 获得当前副本阵形
	/// </summary>
	public List<long> GetRoleBossRoleList()
	{
		// Same fallback as GetTreasureActiveRoleList, using the role-boss lineup.
		long[] roleList = this.nowSaveDuplicateAttRoleList;
        for (int j = 0; j < CData.role.nowSaveRoleBossRoleList.Length; ++j) {
            CRoleUnitData role = CData.role.GetRoleByID(CData.role.nowSaveRoleBossRoleList[j]);
            if (role != null) {
                roleList = this.nowSaveRoleBossRoleList;
                break;
            }
        }


		List<long> roleIDList = new List<long>();
		for (int i = 0; i < roleList.Length; ++i )
		{
			if (roleList[i] > 0)
			{
				roleIDList.Add(roleList[i]);
			}
		}

		return roleIDList;
	}
	#endregion

    #region 缘分系统
    /// <summary>
    /// 获得启动配置
    /// </summary>
    /// <param name="roleFate"></param>
    /// <returns></returns>
    private List<CRoleFateComposeUnitConfig> GetRoleFateCompose(CRoleFateUnitConfig roleFate)
    {
        // Null input gives null rather than an empty list, and GetAllRoleFateComposeByID passes
        // that null on.
        if (null == roleFate)
        {
            return null;
        }

        List<CRoleFateComposeUnitConfig> lisCompose = new List<CRoleFateComposeUnitConfig>();

		CRoleFateComposeUnitConfig composeConfig = null;

        // The six fate slots are checked in order. A slot of 0, or an ID without a compose config,
        // is skipped, so the list holds 0 to 6 entries in slot order.
        if (roleFate.nFateID1 != 0)
        {
            composeConfig =  CConfig.RoleFateCompose.GetRoleComoseByID(roleFate.nFateID1);
            if (null != composeConfig)
            {
                lisCompose.Add(composeConfig);  
            }
        }

        if (roleFate.nFateID2 != 0)
        {
            composeConfig = CConfig.RoleFateCompose.GetRoleComoseByID(roleFate.nFateID2);
            if (null != composeConfig)
            {
                lisCompose.Add(composeConfig);  
            }
        }

        if (roleFate.nFateID3 != 0)
        {
            composeConfig = CConfig.RoleFateCompose.GetRoleComoseByID(roleFate.nFateID3);
            if (null != composeConfig)
            {
                lisCompose.Add(composeConfig);  
            }
        }

        if (roleFate.nFateID4 != 0)
        {
            composeConfig = CConfig.RoleFateCompose.GetRoleComoseByID(roleFate.nFateID4);
            if (null != composeConfig)
            {
                lisCompose.Add(composeConfig);  
            }
        }

        if (roleFate.nFateID5 != 0)
        {
            composeConfig = CConfig.RoleFateCompose.GetRoleComoseByID(roleFate.nFateID5);
            if (null != composeConfig)
            {
                lisCompose.Add(composeConfig);  
            }
        }

        if (roleFate.nFateID6 != 0)
        {
            composeConfig = CConfig.RoleFateCompose.GetRoleComoseByID(roleFate.nFateID6);
            if (null != composeConfig)
            {
                lisCompose.Add(composeConfig);  
            }
        }
      return lisCompose;
    }

    /// <summary>
    /// 获得启动配置
    /// </summary>
    /// <param name="roleFate"></param>
    /// <returns></returns>
    private List<CRoleFateComposeUnitConfig> GetRoleTreasureFateCompose(CRoleFateUnitConfig roleFate)
    {
        // Same as GetRoleFateCompose, but each slot is resolved through the treasure compose
        // lookup.
        if (null == roleFate)
        {
            return null;
        }

        List<CRoleFateComposeUnitConfig> lisCompose = new List<CRoleFateComposeUnitConfig>();

		CRoleFateComposeUnitConfig composeConfig = null;

        if (roleFate.nFateID1 != 0)
        {
            composeConfig =  CConfig.RoleFateCompose.GetRoleTreasureComoseByID(roleFate.nFateID1);
            if (null != composeConfig)
            {
                lisCompose.Add(composeConfig);  
            }
        }

        if (roleFate.nFateID2 != 0)
        {
            composeConfig = CConfig.RoleFateCompose.GetRoleTreasureComoseByID(roleFate.nFateID2);
            if (null != composeConfig)
            {
                lisCompose.Add(composeConfig);  
            }
        }

        if (roleFate.nFateID3 != 0)
        {
            composeConfig = CConfig.RoleFateCompose.GetRoleTreasureComoseByID(roleFate.nFateID3);
            if (null != composeConfig)
            {
                lisCompose.Add(composeConfig);  
            }
        }

        if (roleFate.nFateID4 != 0)
        {
            composeConfig = CConfig.RoleFateCompose.GetRoleTreasureComoseByID(roleFate.nFateID4);
            if (null != composeConfig)
            {
                lisCompose.Add(composeConfig);  
            }
        }

        if (roleFate.nFateID5 != 0)
        {
            composeConfig = CConfig.RoleFateCompose.GetRoleTreasureComoseByID(roleFate.nFateID5);
            if (null != composeConfig)
            {
                lisCompose.Add(composeConfig);  
            }
        }

        if (roleFate.nFateID6 != 0)
        {
            composeConfig = CConfig.RoleFateCompose.GetRoleTreasureComoseByID(roleFate.nFateID6);
            if (null != composeConfig)
            {
                lisCompose.Add(composeConfig);  
            }
        }
      return lisCompose;
    }

    /// <summary>
    /// 依据武将查询缘分列表
    /// </summary>
    /// <param name="nRoleType"></param>
    /// <returns></returns>
    public List<CRoleFateComposeUnitConfig> GetAllFateComposeByID(int nRoleType)
    {
        // Resolves each fate ID listed for the role type to its compose config, dropping IDs that
        // have none.
        List<int> lstFate = CConfig.RoleFate.GetFatesByRole(nRoleType);

        List<CRoleFateComposeUnitConfig> lstCompose = new List<CRoleFateComposeUnitConfig>();
        for (int i = 0; i < lstFate.Count; i++)
        {
            CRoleFateComposeUnitConfig composeUnit = CConfig.RoleFateCompose.GetComoseByID(lstFate[i]);
            if (null != composeUnit)
            {
                lstCompose.Add(composeUnit);
            }
        }
        return lstCompose;
    }
    /// <summary>
    /// 依据武将查询缘分列表（分等级）
    /// </summary>
    /// <param name="nRoleType"></param>
    /// <returns></returns>
    public List<CRoleFateComposeUnitConfig> GetAllFateEveryLevelByID(int nRoleType)
    {
        List<int> lstFate = CConfig.RoleFate.GetFatesByRole(nRoleType);

        List<CRoleFateComposeUnitConfig> lstCompose = new List<CRoleFateComposeUnitConfig>();
        for (int i = 0; i < lstFate.Count; i++)
        {
            // A config cached from an earlier activation is used on its own. Otherwise the first
            // config is always added, then the nNext_id chain is followed until 0 or a missing
            // config, adding only links that pass isSatisfy(0). Example: chain 101→102→103 with
            // only 103 satisfied yields 101 and 103.
            if (mapFateRoleConfig.ContainsKey(lstFate[i]))
            {
                lstCompose.Add(mapFateRoleConfig[lstFate[i]]);
            }
            else
            {
                CRoleFateComposeUnitConfig composeUnit = CConfig.RoleFateCompose.GetComoseByID(lstFate[i]);
                if (null != composeUnit)
                {
                    lstCompose.Add(composeUnit);

                    while (composeUnit.nNext_id != 0)
                    {
                        composeUnit = CConfig.RoleFateCompose.GetComoseByID(composeUnit.nNext_id);
                        if (null == composeUnit)
                        {
                            break;
                        }

                        if (composeUnit.isSatisfy(0))
                        {
                            lstCompose.Add(composeUnit);
                        }
                    }

                }
            }
        }


        return lstCompose;
    }
    /// <summary>
    /// 依据武将查询缘分列表
    /// </summary>
    /// <param name="nRoleType"></param>
    /// <returns></returns>
    public List<CRoleFateComposeUnitConfig> GetAllRoleFateComposeByID(int nRoleType)
    {
        // Returns null when the role type has no fate config, so callers must treat null
        // separately from an empty list.
        CRoleFateUnitConfig fateUnit = CConfig.RoleFate.GetRoleFateByID(nRoleType);
        if (null != fateUnit)
        {            
            return GetRoleFateCompose(fateUnit);
        }
        return null;        
    }

    public List<CRoleFateComposeUnitConfig> GetAllRoleTreasureFateComposeByID(int nRoleType)
    {
        // Treasure version; it also returns null when no treasure fate config exists.
        CRoleFateUnitConfig fateUnit = CConfig.RoleFate.GetRoleTreasureFateByID(nRoleType);
        if (null != fateUnit)
        {            
            return GetRoleTreasureFateCompose(fateUnit);
        }
        return null;        
    }
    /// <summary>
    /// 依据配置判断是否激活(激活武将)
    /// </summary>
    /// <param name="nCompose">组合:<武将类配置ID>,<缘分物品配置ID>,使用武将时这个就配置成为武将的RoleTypeID</param>
    /// <param name="nAdditional1">附加1：武将星级</param>
    /// <param name="nAdditional2">武将进阶阶级</param>
    /// <returns></returns>
    public bool isActiveFateRole(int nCompose, int nAdditional1, int nAdditional2)
    {
        // nCompose 0 means no requirement and counts as met. Otherwise an owned general of that
        // type needs at least nAdditional1 stars and at least rank nAdditional2. Example: a
        // requirement of 3 stars and rank 2 fails for a 4-star, rank-1 general because of the
        // rank.
        if (nCompose == 0)
        {
            return true;
        }

        CRoleUnitData role = CData.role.GetRoleByTypeID(nCompose);
        if (null == role)
        {
            return false;
        }

        if (role.RoleStar < nAdditional1)
        {
            return false;
        }

        if (role.nRank < nAdditional2)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// 依据配置判断是否激活(激活缘分商铺配置物品)
    /// </summary>
    /// <returns></returns>
    public bool isActiveFateSoul(int nCompose, int nAdditional1, int nAdditional2, int nAdditional3, long lRoldID = 0)
    {
        // nCompose 0 counts as met. Otherwise the treasure-upgrade config gives an item type. Some
        // item of that type with star at least nAdditional1 must be saved on lRoldID, or on
        // CGlobalData.nowSelectRoleID when lRoldID is 0.
        if (nCompose == 0)
        {
            return true;
        }

        //始皇陵魂ID关联体系
        CTreasureUpgradeUnitConfig treaurerConfig = CConfig.TreasureUpgrade.GetUnitByType(nCompose);
        if (null == treaurerConfig)
        {
            return false;
        }

        //取对应物品的宝物
        List<CItemUnitData> lstItem = CData.item.GetItemByItemTypeID(treaurerConfig.nItemTypeID);

        for (int i = 0; i < lstItem.Count; i++)
        {
            if (lstItem[i].nStar >= nAdditional1)
            {
                if (lRoldID != 0)
                {
                    if (lstItem[i].nSaverID == lRoldID)
                    {
                        return true;
                    }
                }
                else
                {
                    if (lstItem[i].nSaverID == CGlobalData.nowSelectRoleID)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 依据配置判断是否激活(激活装备系统)
    /// </summary>
    /// <returns></returns>
    public bool isActiveFateEquip(int nCompose, int nAdditional1, int nAdditional2, int nAdditional3,int RoleType)
    {
        if (nCompose == 0)
        {
            return true;
        }

        // nCompose 0 counts as met. Otherwise a single item of the configured type must meet all
        // three minimums: strength level at least nAdditional1, quality at least nAdditional2 and
        // star at least nAdditional3. The item does not have to belong to any particular general.
        CItemUpgradeStarUnitConfig equipmentConfig = CConfig.ItemUpgradeStar.GetItemConfig(nCompose);
        if (null == equipmentConfig)
        {
            return false;
        }

        List<CItemUnitData> listEquipment = CData.item.GetItemByItemTypeID(equipmentConfig.nItemTypeID);

        for (int i = 0; i < listEquipment.Count; i++)
        {
            if (listEquipment[i].nStrengthLev >= nAdditional1 &&
                listEquipment[i].nQuality >= nAdditional2 &&
                listEquipment[i].nStar >= nAdditional3)
            {
                return true;
            }
        }
        return false;
    }
    #region 武将缘分回调

    /// <summary>
    /// 依据配置判断激活武将缘分
    /// </summary>
    /// <param name="fateConfig"></param>
    /// <returns></returns>
    public bool IsRoleFateActive(CRoleFateComposeUnitConfig fateConfig, long nRoleID)
    {
        // Every compose entry must pass, using the rule chosen by the config nType. Type 1 needs
        // an owned general of that type with rank at least nAdditional1. Type 3 needs an item of
        // that type held by nRoleID, which is never met when nRoleID is 0. Any other type fails,
        // and a config with no entries returns true.
        if (null == fateConfig)
        {
            return false;
        }
        //查找需求配置
        List<CRoleFateComposeUnitConfig.ComposeInfo> composeInfo = fateConfig.GetComposes();

        for (int i = 0; i < composeInfo.Count; i++)
        {
            switch (fateConfig.nType)
            {
                case 1:                  //武将限制
                    CRoleUnitData role = CData.role.GetRoleByTypeID(composeInfo[i].nCompose);
                    if (null == role)
                    {
                        return false;
                    }

                    if (role.nRank < composeInfo[i].nAdditional1)
                    {
                        return false;
                    }
                    break;
                case 3:
                    List<CItemUnitData> lstItem = CData.item.GetItemByItemTypeID(composeInfo[i].nCompose);

                    bool isLeft = false;
                    for (int j = 0; null != lstItem && j < lstItem.Count; j++)
                    {
                        if (nRoleID != 0)
                        {
                            if (lstItem[j].nSaverID == nRoleID)
                            {
                                isLeft = true;
                            }
                        }
                    }

                    if (!isLeft)
                    {
                        return false;
                    }
                    
                    break;
                default:
                    return false;
            }
        }
        return true;

    }
    /// <summary>
    /// 计算哪些是新产生的缘分
    /// </summary>
    public void InitRoleFate()
    {
        // Rebuilds active fates from scratch and empties all tip queues, so a later
        // CheckRoleFateActiveByRole reports only fates that became active after this call.
        mapFateRole.Clear();
        lstFateRoleNewActive.Clear();
        lstFateRoleLoseActive.Clear();
        lstFateRoleNewUpStar.Clear();

        foreach (var roleData in mapRole)
        {
            CRoleUnitData role = roleData.Value;
            if (role == null)
            {
                continue;
            }


            // For each owned general, every fate config of its role type is tested with isSatisfy
            // on that general's ID.
            List<CRoleFateComposeUnitConfig> fatecomposes = CConfig.RoleFateCompose.GetFateByRoleType(role.RoleType);
            for (int i = 0; fatecomposes != null && i < fatecomposes.Count; i++)
            {
                CRoleFateComposeUnitConfig fateConfig = fatecomposes[i];
                if (fateConfig == null)
                {
                    continue;
                }

                //计算每一级到几X
                int nFateStar = fateConfig.nID % 10;
                

                bool bActive = fateConfig.isSatisfy(role.nID);
                if (bActive)
                {
                    // The star is the last decimal digit of the config ID. Example: ID 3042 gives
                    // star 2, and AddNewFateRole treats 3042 as level group 304.
                    CFateUnitData fateData = new CFateUnitData();
                    fateData.nRoleID = role.nID;
                    fateData.nRoleType = role.RoleType;
                    fateData.nType = fateConfig.nType;
                    fateData.nID = fateConfig.nID;//CRoleFateComposeUnitConfig
                    fateData.nStar = nFateStar;

                    // When several generals satisfy the same config ID, the first one found keeps
                    // the entry.
                    if (!mapFateRole.ContainsKey(fateData.nID))
                    {
                        mapFateRole.Add(fateData.nID, fateData);
                    }

                    //保存缘分配置
                    if (!mapFateRoleConfig.ContainsKey(fateData.nID))
                    {
                        mapFateRoleConfig.Add(fateData.nID, fateConfig);
                    }

                }

            }
        }


    }


    /// <summary>
    /// 依据配置查询的缘分数据
    /// </summary>
    /// <param name="nFateID"></param>
    /// <returns></returns>
    public CFateUnitData GetFateUnitByID(int nFateID)
    {
        if (mapFateRole.ContainsKey(nFateID))
        {
            return mapFateRole[nFateID];
        }

        return null;
    }

    public bool isHaveFateByID(int nFateID)
    {
        return mapFateRole.ContainsKey(nFateID);
    }
    /// <summary>
    /// 依据丢失的要素处理缘分丢失
    /// </summary>
    public void CheckLoseFate(long lRoleID, long lItemID, byte ucActType)
    {
        // Looks up the fate tied to the general's partner type and to the removed item's type and
        // star. For the QISHUN operation the star used is one above the item's current star. An
        // active fate found this way moves to the lose queue before the panel check. An unknown
        // item ID returns early without the panel check.
        CRoleUnitData role = CData.role.GetRoleByID(lRoleID);

        CItemUnitData unit = CData.item.GetItemByID(lItemID);
        if (unit == null)
        {
            return;
        }
        
        int nFateID = 0;

        if(ucActType == (byte)ENGENERALSOPT_TYPE.ACT_GENERALS_QISHUN)
        {
            nFateID = CConfig.RoleFateCompose.GetFateIDByRoleAndSoul(role.PartnetType, unit.nItemTypeID, unit.nStar + 1); 

        }
        else
        {
            nFateID = CConfig.RoleFateCompose.GetFateIDByRoleAndSoul(role.PartnetType, unit.nItemTypeID,unit.nStar);
        }

        if (mapFateRole.ContainsKey(nFateID))
        {
            lstFateRoleLoseActive.Add(mapFateRole[nFateID]);
            mapFateRole.Remove(nFateID);
        }

        CheckShowRoleFateTip();
    }

    /// <summary>
    /// 接收到武将改变后的逻辑
    /// </summary>
    public void CheckRoleFateActiveByRole()
    {
        // Runs the incremental check against the fates InitRoleFate already recorded; SyncRoleData
        // calls it after new generals arrive.
        CheckRoleFateActiveByGainNewCompose();
    }

    private void CheckRoleFateActiveByGainNewCompose()
    {
        foreach (var roleData in mapRole)
        {
            CRoleUnitData role = roleData.Value;
            if (role == null)
            {
                continue;
            }


            List<CRoleFateComposeUnitConfig> fatecomposes = CConfig.RoleFateCompose.GetFateByRoleType(role.RoleType);
            for (int i = 0; fatecomposes != null && i < fatecomposes.Count; i++)
            {
                CRoleFateComposeUnitConfig fateConfig = fatecomposes[i];
                if (fateConfig == null)
                {
                    continue;
                }

                // Fates already recorded are skipped, so only newly satisfied ones are added and
                // queued. This also stops a config shared by two generals from being added twice.
                if (mapFateRole.ContainsKey(fateConfig.nID))
                {
                    continue;
                }

                //计算每一级到几X
                int nFateStar = fateConfig.nID % 10;
               

                bool bActive = fateConfig.isSatisfy(role.nID);
                if (bActive)
                {
                    CFateUnitData fateData = new CFateUnitData();
                    fateData.nRoleID = role.nID;
                    fateData.nRoleType = role.RoleType;
                    fateData.nType = fatecomposes[i].nType;
                    fateData.nID = fatecomposes[i].nID;
                    fateData.nStar = nFateStar;
                    mapFateRole.Add(fateData.nID, fateData);

                    AddNewFateRole(fateData);
                }

            }
        }

        // The panel check runs once after the whole scan and returns at once when nothing is
        // queued.
        CheckShowRoleFateTip();


    }

    /// <summary>
    /// 是否存在有新数据
    /// </summary>
    /// <returns></returns>
    public bool IsExistNewRoleFate()
    {
        // True when any of the three tip queues holds an entry.
        return lstFateRoleNewActive.Count > 0 || lstFateRoleNewUpStar.Count > 0 || lstFateRoleLoseActive.Count > 0;
    }
    private void AddNewFateRole(CFateUnitData unit)
    {
        // A queued fate in the same group (same nID / 10) with a lower star is overwritten, so one
        // tip shows the highest level reached. Example: with 3042 (star 2) queued, a new 3045
        // replaces it. A new 3041 (star 1) is in the group but fails the star test, so it is
        // appended as a second entry.
        bool bReplace = false;
        for (int i = 0; i < lstFateRoleNewActive.Count; i++)
        {
            if (lstFateRoleNewActive[i].nID / 10 == unit.nID / 10 && lstFateRoleNewActive[i].nStar < unit.nStar)
            {
                lstFateRoleNewActive[i] = unit;
                bReplace = true;
            }
        }

        if (!bReplace)
        {
            lstFateRoleNewActive.Add(unit);
        }
    }

    /// <summary>
    /// 获取新产生的武将缘分提示对象
    /// </summary>
    /// <returns></returns>
    public CFateUnitData GetNewRoleFateActive()
    {
        // The three pop methods remove from the front, giving tips in the order they were queued;
        // each returns null when its queue is empty.
        if (lstFateRoleNewActive.Count > 0)
        {
            CFateUnitData fateData = lstFateRoleNewActive[0];
            lstFateRoleNewActive.RemoveAt(0);
            return fateData;
        }
        return null;
    }
    public CFateUnitData GetNewRoleFateUpStar()
    {
        if (lstFateRoleNewUpStar.Count > 0)
        {
            CFateUnitData fateData = lstFateRoleNewUpStar[0];
            lstFateRoleNewUpStar.RemoveAt(0);
            return fateData;
        }
        return null;
    }
    public CFateUnitData GetLoseRoleFateActive()
    {
        if (lstFateRoleLoseActive.Count > 0)
        {
            CFateUnitData fateData = lstFateRoleLoseActive[0];
            lstFateRoleLoseActive.RemoveAt(0);
            return fateData;
        }
        return null;
    }
    /// <summary>
    /// Drops pending tips without touching mapFateRole.
    /// </summary>
    public void ClearRoleFateTip()
    {
        lstFateRoleNewActive.Clear();
        lstFateRoleNewUpStar.Clear();
        lstFateRoleLoseActive.Clear();
    }

    private void CheckShowRoleFateTip()
    {
        //有数据才打开
        if (!IsExistNewRoleFate())
        {
            return;
        }

        //提示界面已打开
        if (CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_ROLE_FATE_PANEL_ID))
        {
            return;
        }

        // The panel is loaded only when a tip is queued and the panel is not already visible, so
        // repeated checks do not load it again.
        CUIManager.singleton.LoadUIPanelToScene(CUIIDDefine.UI_ROLE_FATE_PANEL_ID);
    }
    #endregion
    #endregion

    #region 远征系统
    /// <summary>
    /// 更新派遣武将列表
    /// </summary>
    public void UpdateExpeditionRoleList(List<long> roleIDList)
    {
        // Same copy-and-pad rule as the other lineups, for the expedition lineup.
        if (null != roleIDList)
        {
            for (int i = 0; i < nowSaveExpeditionRoleList.Length; ++i)
            {
                if (i < roleIDList.Count)
                {
                    nowSaveExpeditionRoleList[i] = roleIDList[i];
                }
                else
                {
                    nowSaveExpeditionRoleList[i] = 0;
                }
            }
        }
    }

    /// <summary>
    /// 获得当前放置阵形
    /// </summary>
    public List<long> GetExpeditionRoleList()
    {
        // Returns positive IDs only, in slot order.
        List<long> roleIDList = new List<long>();
        for (int i = 0; i < nowSaveExpeditionRoleList.Length; ++i)
        {
            if (nowSaveExpeditionRoleList[i] > 0)
            {
                roleIDList.Add(nowSaveExpeditionRoleList[i]);
            }
        }

        return roleIDList;
    }
    #endregion
    #region 状态系统
    /// <summary>
    /// 更新派遣武将列表
    /// </summary>
    public void UpdateStateRoleList(List<long> roleIDList)
    {
		// Null leaves the state lineup unchanged; otherwise the same copy-and-pad rule applies.
		if(null == roleIDList)
		{
			return;
		}
		
        for (int i = 0; i < nowSaveStateRoleList.Length; ++i)
        {
            if (i < roleIDList.Count)
            {
                nowSaveStateRoleList[i] = roleIDList[i];
            }
            else
            {
                nowSaveStateRoleList[i] = 0;
            }
        }
    }

    /// <summary>
    /// 获得当前状态阵形
    /// </summary>
    public List<long> GetStateRoleList()
    {
        List<long> roleIDList = new List<long>();
        for (int i = 0; i < nowSaveStateRoleList.Length; ++i)
        {
            if (nowSaveStateRoleList[i] > 0)
            {
                roleIDList.Add(nowSaveStateRoleList[i]);
            }
        }
        return roleIDList;
    }
    #endregion
    #region 武将天赋
    public void QueryTalentPoint()
    {
        // Talent messages carry a command, a general ID and a talent type, with 0 in the fields a
        // command does not use.
        CMsgTalent msg = new CMsgTalent();
        msg.Create((byte)enGeneralsCmd.EN_GETPOINT, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void UpgradeRoleTalent(long nRoleID, int nTalentTypeID)
    {
        CMsgTalent msg = new CMsgTalent();
        msg.Create((byte)enGeneralsCmd.EN_UPGRADE_TALENT, nRoleID, nTalentTypeID, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void BuyTalentPoint()
    {
        CMsgTalent msg = new CMsgTalent();
        msg.Create((byte)enGeneralsCmd.EN_BUY_TALENT_POINT, 0, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void UpgradeRoleTalentOneKey(long nRoleID)
    {
        CMsgTalent msg = new CMsgTalent();
        msg.Create((byte)enGeneralsCmd.EN_ALLUPGRADE_TALENT, nRoleID, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }
    #endregion
    #region
    /// <summary>
    /// 依据星级依据活动的数量（从右往左数）
    /// </summary>
    /// <param name="nStar"></param>
    /// <returns></returns>
    public int GetActiveRoleFateByStar(int nStar)
    {
        // For every cached general, counts the fate configs of its role type that pass
        // isSatisfy(0). A config shared by two owned generals is counted once for each.
        int nRet = 0;
        foreach (var roleData in mapRole)
        {
            CRoleUnitData role = roleData.Value;
            
            List<CRoleFateComposeUnitConfig> fatecomposes = CData.role.GetAllFateComposeByID(role.RoleType);
            for(int i=0;i<fatecomposes.Count;i++)
            {
                if (fatecomposes[i].isSatisfy(0))
                {
                    nRet++;
                }
            }
            
        }

        return nRet;
    }
    public int GetTotalRolesByStar( int nStar = 0)
    {
        // nStar 0 is a shortcut that returns the count of all generals.
        if (nStar == 0)
        {
            return mapRole.Count; 
        }
        int nTotal = 0;
        foreach (var roleData in mapRole)
        {
            if (roleData.Value.RoleStar >= nStar)
            {
                nTotal++;
            }
        }
        return nTotal;
    }
    public int GetBattleRoleTotalLevel()
    {
        // Adds up the levels of cached generals in the duplicate lineup; empty or unknown slots
        // add nothing.
        int nTotalLev = 0;
        for (int j = 0; j < CData.role.nowSaveDuplicateAttRoleList.Length; ++j)
        {
            CRoleUnitData role = CData.role.GetRoleByID(CData.role.nowSaveDuplicateAttRoleList[j]);
            if (null!=role)
            {
                nTotalLev += role.nLevel;
            }
        }
        return nTotalLev;
    }
    public int GetBattleRoleTotalStar()
    {
        // Adds up the stars of cached generals in the duplicate lineup, skipping empty or unknown
        // slots.
        int nTotalStar = 0;
        for (int j = 0; j < CData.role.nowSaveDuplicateAttRoleList.Length; ++j)
        {
            CRoleUnitData role = CData.role.GetRoleByID(CData.role.nowSaveDuplicateAttRoleList[j]);
            if (null!=role)
            {
                nTotalStar += role.RoleStar;
            }
        }
        return nTotalStar;
    }
	public int GetTotalRoleByRankLevel(int nRankLevel)
	{
        // Compares the raw nRank value. GetRoleAmountByRank instead compares the config rank type
        // and level.
        int nCount = 0;
		foreach (var roleData in mapRole)
		{
			if(roleData.Value.nRank >= nRankLevel)
			{
                nCount++;
			}
		}
        return nCount;
	}
    /// <summary>
    /// 获得武将战斗力
    /// </summary>
    /// <param name="roleID"></param>
    /// <returns></returns>
    public int GetRoleForce(long roleID, ESTABLISH_TYPE establishType = ESTABLISH_TYPE.ESTABLISH_TYPE_DUPLICATE) {
        // Returns 0 when no force is stored for the general or for that ESTABLISH_TYPE, so a 0 can
        // also mean the value is not known.
        int roleForce = 0;
        int saveEstablishType = (int)establishType;

        if (m_dictRoleForce.ContainsKey(roleID)) {
            Dictionary<int, int> dict = m_dictRoleForce[roleID];
            if (dict.ContainsKey(saveEstablishType)) {
                roleForce = dict[saveEstablishType];
            }
        }


        return roleForce;
    }
    /// <summary>
    /// 设定武将战斗力
    /// </summary>
    /// <param name="roleID"></param>
    public void SetRoleForce(long roleID, int force, ESTABLISH_TYPE establishType = ESTABLISH_TYPE.ESTABLISH_TYPE_DUPLICATE) {
        // Creates the inner dictionary on first use and overwrites any existing value, so the
        // latest reported force wins.
        int saveEstablishType = (int)establishType;

        if (m_dictRoleForce.ContainsKey(roleID)) {
            Dictionary<int, int> dict = m_dictRoleForce[roleID];
            if (dict.ContainsKey(saveEstablishType)) {
                dict[saveEstablishType] = force;
            }
            else {
                dict.Add(saveEstablishType, force);
            }
        }
        else {
            Dictionary<int, int> dict = new Dictionary<int, int>();
            dict.Add(saveEstablishType, force);

            m_dictRoleForce.Add(roleID, dict);
        }
    }
    public int GetRoleAmountByLevel(int nLevel)
    {
        // Counts generals whose level is at or above nLevel.
        int nCount = 0;
        foreach (var roleData in mapRole)
        {
            if (roleData.Value.nLevel >= nLevel)
            {
                nCount++;
            }
        }
        return nCount;
    }
    public int GetRoleAmountByRank(int nRank)
    {
        // nRank is split into tens and above as the rank type and the last digit as the rank
        // level. A general counts when its config rank type is higher, or the type is equal and
        // the level is at least the target. Example: nRank 23 gives type 2, level 3; configs (3,0)
        // and (2,4) count, (2,2) does not. Generals without a rank config are skipped.
        int nRankType = nRank / 10;
        int nRankLevel = nRank % 10;
        int nCount = 0;
        foreach (var roleData in mapRole)
        {
            CRoleUpgradeRankUnitConfig rankConfig = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(roleData.Value.nRank);
            if (rankConfig != null)
            {
                if (rankConfig.nRankType > nRankType)
                {
                    nCount++;
                }
                else if (rankConfig.nRankType == nRankType)
                {
                    if (rankConfig.nRankLevel >= nRankLevel)
                    {
                        nCount++;
                    }
                }

            }
        }
        return nCount;
    }
    /// <summary>
    /// 获得所有武将中能力最高的战斗力（排行榜使用）
    /// </summary>
    /// <returns></returns>
    public int GetMaxRoleSingleForce()
    {
        // Returns 0 when no general is cached or none has a positive roleForce.
        int maxForce = 0;
        foreach (var roleData in mapRole)
        {
            if (roleData.Value.roleForce > maxForce) {
                maxForce = roleData.Value.roleForce;
            }
        }

        return maxForce;
    }

    public int GetTotalForce(bool bUsePhysicalRole, bool bUseMagicRole)
    {
        // Adds roleBaseForce by attack type from the role-type config: type 1 counts when
        // bUsePhysicalRole is set and type 2 when bUseMagicRole is set. Example: physical 500 and
        // magic 300 with both flags set gives 800. Generals without a config add nothing.
        int totalForce = 0;

        foreach (var roleData in mapRole)
        {

            CRoleTypeUnitConfig unitConfig = CConfig.RoleType.GetRoleTypeByID(roleData.Value.nTypeID);
            if (unitConfig != null)
            {
                if (unitConfig.nAttackType == 1 && bUsePhysicalRole)
                {
                    totalForce += roleData.Value.roleBaseForce;
                }

                if (unitConfig.nAttackType == 2 && bUseMagicRole)
                {
                    totalForce += roleData.Value.roleBaseForce;
                }
            }

        }

        return totalForce;
    }


    /// <summary>
    /// 获得指定资质以上的武将数量
    /// </summary>
    /// <param name="nAptitude"></param>
    /// <returns></returns>
    public int GetRoleAmountByAptitude(int nAptitude)
    {
        // Uses the aptitude from the role-type config, whereas GetRoleAptitudeCount reads the
        // unit's own nAptitude.
        int nCount = 0;
        foreach (var roleData in mapRole)
        {
            CRoleTypeUnitConfig aptConfig = CConfig.RoleType.GetRoleTypeByID(roleData.Value.nTypeID);
            if (aptConfig != null && aptConfig.nAptitude >= nAptitude)
            {
                nCount++;
            }
        }
        return nCount;
    }
    /// <summary>
    ///  更新阵型加乘信息
    /// </summary>
    /// <param name="st"></param>
    public void UpdatePhalanxForceBouns(stPhalanxForce st)
    {
        // idx is post-incremented on each magic write, so each pair of statements fills one row:
        // the first pair fills row 0, the second row 1, the third row 2.
        int idx = 0;

        this.nowSavePhalanxForceBouns[idx, 0] = st.nRow1AddPhysicalForce;
        this.nowSavePhalanxForceBouns[idx++ , 1] = st.nRow1AddMagicForce;
        
        this.nowSavePhalanxForceBouns[idx, 0] = st.nRow2AddPhysicalForce;
        this.nowSavePhalanxForceBouns[idx++ , 1] = st.nRow2AddMagicForce;
        
        this.nowSavePhalanxForceBouns[idx, 0] = st.nRow3AddPhysicalForce;
        this.nowSavePhalanxForceBouns[idx++ , 1] = st.nRow3AddMagicForce;
    }

    public int GetSinglePhalanxForceBouns(int idx, int nAttackType = 0) {
        // A row outside 0..2, or an attack type other than 1 (physical, column 0) or 2 (magic,
        // column 1), returns 0. The default nAttackType of 0 therefore always returns 0.
        if (idx < 0 || idx >= this.nowSavePhalanxForceBouns.GetLength(0)) {
            return 0;
        }

        if (nAttackType < 1 || nAttackType > 2) {
            return 0;
        }

        return this.nowSavePhalanxForceBouns[idx, nAttackType - 1];
    }

    public int GetTotalPhalanxRoleForce()
    {
        int force = 0;

        // Adds up the DUPLICATE force of every placed general, then subtracts all six stored row
        // bonuses. Example: placed forces 1000 + 1200 with bonuses 50/30, 20/0 and 0/0 gives 2200
        // − 100 = 2100. Empty slots add nothing.
        foreach (KeyValuePair<int, long> pair in m_dictPhalanxRoles)
        {
            CRoleUnitData tmpRole = this.GetRoleByID(pair.Value);
            if (null != tmpRole)
            {
                force += tmpRole.GetRoleForce(CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_DUPLICATE);
            }
        }

        for (int i = 0; i < this.nowSavePhalanxForceBouns.GetLength(0); ++i)
        {
            force -= this.nowSavePhalanxForceBouns[i, 0] + this.nowSavePhalanxForceBouns[i, 1];
        }

        return force;
    }

    //等级大于等于nLevel的武将的个数
    public int GetRoleLevCount(int nLevel)
    {
        // Counts generals whose level is at or above nLevel, skipping null entries.
        int nCount = 0;
        foreach (var roleData in mapRole)
        {
            if(null != roleData.Value)
            {
                if(roleData.Value.nLevel >= nLevel)
                {
                    nCount++;
                }
            }
        }
        return nCount;
    }

    //资质大于等于nAptitude的武将的个数
    public int GetRoleAptitudeCount(int nAptitude)
    {
        int nCount = 0;
        foreach (var roleData in mapRole)
        {
            if(null != roleData.Value)
            {
                if(roleData.Value.nAptitude >= nAptitude)
                {
                    nCount++;
                }
            }
            
        }
        return nCount;
    }

    //品质大于等于nQuality的武将的个数
    public int GetRoleQualityCount(int nQuality)
    {
        // Compares each general's RoleQuery against nQuality.
        int nCount = 0;
        foreach (var roleData in mapRole)
        {
            if(null != roleData.Value)
            {
                if(roleData.Value.RoleQuery >= nQuality)
                {
                    nCount++;
                }
            }
        }
        return nCount;
    }

    //星级大于等于nStar的武将的个数
    public int GetRoleStarCount(int nStar)
    {
        int nCount = 0;
        foreach (var roleData in mapRole)
        {
            if(null != roleData.Value)
            {
                if(roleData.Value.RoleStar >= nStar)
                {
                    nCount++;
                }
            }
        }
        return nCount;
    }
    //等阶大于big_lev + 小阶大于等于small_lev 的武将的个数
    public int GetRoleRankCount(int big_lev , int little_lev)
    {
        // Same ordering rule as GetRoleAmountByRank, but the rank type and level are passed
        // separately. Example: big_lev 2 and little_lev 3 count configs (3,0) and (2,3) but not
        // (2,2).
        int nCount = 0;
        foreach (var roleData in mapRole)
        {
            if(null != roleData.Value)
            {
                CRoleUpgradeRankUnitConfig rankConfig = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(roleData.Value.nRank);
                if(rankConfig.nRankType > big_lev)
                {
                    nCount++;
                }
                
                else if(rankConfig.nRankType == big_lev && rankConfig.nRankLevel >= little_lev)
                {
                    nCount++;
                }
            }
        }
        return nCount;
    }

    //查找武将是否是出战武将
    public bool IsInDuplicateAttackRoles(long nRoleID)
    {
        // A non-positive ID is never treated as part of the lineup; otherwise the result is true
        // when any slot holds the ID.
        if (nRoleID > 0)
        {
            for (int i = 0; i < nowSaveDuplicateAttRoleList.Length; ++i)
            {
                if (nowSaveDuplicateAttRoleList[i] > 0 && nowSaveDuplicateAttRoleList[i] == nRoleID)
                {
                    return true;
                }
            }
        }

        return false;
    }
    
    /// <summary>
    /// 鬼阵挑战胜利之后,更新被搞定对象武将等级和阶
    /// </summary>
    public void UpdateRoleDataAfterGuiZhen(int nProfressTypeID = 0)
    {
        // Finds the cached general that matches both the ID and the type ID of
        // CGlobalData.nGuiZhenSelectRoleData. It sets that general's level to 1 and its rank to
        // RoleType * 1000 (RoleType 12 gives 12000), then stops. Only the value object changes,
        // not the dictionary itself, so the write inside the foreach is allowed.
        CRoleUnitData role = CGlobalData.nGuiZhenSelectRoleData;
        
        foreach (var roleData in mapRole)
        {
            if(roleData.Value.nID == role.nID&&roleData.Value.nTypeID == role.nTypeID)
            {
                mapRole[roleData.Key].nLevel = 1;
                mapRole[roleData.Key].nRank = roleData.Value.RoleType * 1000;
                return;
            }
        }
    }
    #endregion
}
