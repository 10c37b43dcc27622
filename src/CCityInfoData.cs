/*
 * Caches the client's view of city occupation and related city features, and builds the outgoing
 * requests for them. Server structs arrive through the Update and Sync methods, which copy them
 * into local types. Guard roles go into dictGuardRoleList keyed by role ID, and city summaries go
 * into disCityInfoList keyed by city ID. The open city's officer rows go into nowCityOfficalInfo,
 * alongside trade, tavern, damage-rank and world-prize data. Most query methods derive their
 * answers by scanning dictGuardRoleList, so they reflect only the last guard update. Request
 * methods each build one message and hand it to NetworkMgr.singleton, while QueryCityDamageList
 * also empties the damage list first so the following SyncPlayerDamageList calls and the closing
 * SyncPlayerDamageListEnd rebuild it.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;

public class CCityInfoData : Singleton<CCityInfoData>
{
	/// <summary>
	/// Divisor that IsCityRetreatCDType uses to strip the city and slot digits from a retreat CD
	/// type, leaving only the leading prefix.
	/// </summary>
	private const int kRetreatCDTypeFactor 		= 1000000;
	/// <summary>
	/// Multiplier for the city ID inside a retreat CD type; the slot number occupies the two digits
	/// below it, so slots must stay under 100 for types to stay distinct.
	/// </summary>
	private const int kRetreatCDTypeCityIDFactor = 100;

	/// <summary>
	/// Created at construction and recreated by Clear, so it is non-null here; UpdateCityPubInfo
	/// overwrites its fields in place.
	/// </summary>
	public CCityPubInfo nowPubInfo = new CCityPubInfo();

	public int nBattleCDtime;					//战斗CD
	public int nBattleBuyTimes;					//购买战斗CD次数
	public int nBattleTimes;					//战斗次数
	public int nCityMasterPotionHeal;			//向城主效忠购买的血瓶剩余治疗量
	public int nCityMasterCityID;				//当前效忠的城主所在城ID
	
	/// <summary>
	/// Null whenever the last trade update lacked a buy or sale city, so readers must check for
	/// null.
	/// </summary>
	public CCityTradeInfo nowTradeInfo;
	/// <summary>
	/// Created on demand by the update methods; Clear sets it back to null.
	/// </summary>
	public CCityOfficalInfo nowCityOfficalInfo;

	/// <summary>
	/// Keyed by role ID; each value records the city, guard position, slot and occupy time of one
	/// guard. Role ID 0 is never stored, and a role listed twice keeps its last entry.
	/// </summary>
	public Dictionary<long, GuardRoleInfo> dictGuardRoleList = new Dictionary<long, GuardRoleInfo>();	//当前所有城占领的角色
	/// <summary>
	/// Keyed by city ID; UpdateCityInfo inserts or replaces entries but never removes them.
	/// </summary>
	private Dictionary<int, CCityInfoUnitData> disCityInfoList = new Dictionary<int, CCityInfoUnitData>();	//全部城市数据
	/// <summary>
	/// Keyed by the combined type from GenerateCityRetreatCDType, holding the CD value last stored
	/// with SetCityRetreatCD.
	/// </summary>
	private Dictionary<int, int> dictCityRetreatCD = new Dictionary<int, int>();										//撤退CD

	/// <summary>
	/// Built on first use by InitCityMasterDamageRankAward and not touched by Clear.
	/// </summary>
	private Dictionary<int, float> m_dictCityMasterDamageRankAward;
	/// <summary>
	/// Emptied by QueryCityDamageList, filled by SyncPlayerDamageList and sorted by
	/// SyncPlayerDamageListEnd.
	/// </summary>
	private List<CCityPlayerDamageUnitData> m_lstCityPlayerDamage = new List<CCityPlayerDamageUnitData>();

	/// <summary>
	/// Bit mask from UpdateWorldPrize; box index n is read from bit n-1 in
	/// IsCityPrefecterBoxGetAward.
	/// </summary>
	private int nPrefectPrizeFlag = 0;							//手下奖励领取标记位

	/// <summary>
	/// Starts true so the first officer-info message clears subList; CheckDataReset sets it false
	/// mid-batch and back to true once a message carries ucMsgEndFlag 1.
	/// </summary>
	private bool bReset = true;										//更新城市守卫人员列表时是否重置
	
	/// <summary>
	/// Replaced wholesale by each UpdateWorldPrize call.
	/// </summary>
	public List<CWorldPrizeData> lstWorldPrize = new List<CWorldPrizeData>();	//世界奖励

	/// <summary>
	/// Resets the cached lists and battle counters; nCityMasterPotionHeal, nCityMasterCityID,
	/// nPrefectPrizeFlag, bReset and the damage-rank ratio table keep their values.
	/// </summary>
	public void Clear()
	{
		dictGuardRoleList.Clear();
		disCityInfoList.Clear();
		dictCityRetreatCD.Clear();
		m_lstCityPlayerDamage.Clear();
		lstWorldPrize.Clear();

		nBattleCDtime 		= 0;
		nBattleBuyTimes 	= 0;
		nBattleTimes		= 0;
		nowTradeInfo 		= null;
		nowCityOfficalInfo	= null;
		nowPubInfo	 		= new CCityPubInfo();
	}

	//检查数据是否需要重置
	public void CheckDataReset(stOccupyCityOpt st)
	{
		// Officer rows can arrive over several messages, and the list is cleared only on the first
		// message after a batch ended, so rows from every message in one batch accumulate.
		// Example: three messages with end flags 0, 0, 1 clear once on the first, append all
		// three, and leave bReset true for the next batch.
		if(bReset)
		{
			bReset = false;
			if(nowCityOfficalInfo == null)
			{
				nowCityOfficalInfo = new CCityOfficalInfo();
			}
			if(nowCityOfficalInfo.subList == null)
			{
				nowCityOfficalInfo.subList = new List<CCityOfficalInfoSub>();
			}
			else
			{
				nowCityOfficalInfo.subList.Clear();
			}
		}
		if(st.ucMsgEndFlag == 1)
		{
			bReset = true;
		}
	}

	//更新全局城市信息(在冲突信息中)
	public void UpdateGlobalData(stOccupyCityOpt st)
	{
		// The plain counters are written before CheckDataReset so they track the newest message
		// even mid-batch; the reset must run before rows are appended or this message's rows would
		// be wiped.
		nBattleCDtime		= st.nCDTime;
		nBattleTimes		= st.nFightTimes;
		nBattleBuyTimes		= st.nFightBuyTimes;
		CheckDataReset(st);
		// CheckDataReset creates these objects only when a batch starts, so they are checked again
		// here in case Clear nulled the object mid-batch.
		if(nowCityOfficalInfo == null)
		{
			nowCityOfficalInfo = new CCityOfficalInfo();
		}
		if(nowCityOfficalInfo.subList == null)
		{
			nowCityOfficalInfo.subList = new List<CCityOfficalInfoSub>();
		}

		// These header fields are overwritten by every message, so after a batch they hold the
		// last message's values.
		nowCityOfficalInfo.nCDTime				= st.nCDTime;
		nowCityOfficalInfo.nCityID				= st.nCityID;
		nowCityOfficalInfo.nFightBuyTimes		= st.nFightBuyTimes;
		nowCityOfficalInfo.nFightTimes			= st.nFightTimes;
		nowCityOfficalInfo.nPreferEMoney		= st.nPreferEMoney;
		nowCityOfficalInfo.nLifePercent			= st.nLifePercent;
		nowCityOfficalInfo.nPrefectPrizeFlag	= st.nPrefectPrizeFlag;
		nowCityOfficalInfo.nPrefectChangeGeneralsTime = st.nPrefectChangeGeneralsTime;
		nowCityOfficalInfo.nPreferBuyLifePer	= st.nPreferBuyLifePer;

		if(st.subList != null)
		{
			for (int i = 0; i < st.subList.Count; i++) 
			{
				// Null rows are skipped and so are not counted in nAmount.
				if(st.subList[i] == null)
				{
					continue;
				}
				stOccupyCityOptSub d1			= st.subList[i];
				CCityOfficalInfoSub d2		= new CCityOfficalInfoSub();
				d2.nUserID = d1.n64OccupyID;
				d2.nForce = d1.nForce;
				d2.nFace = d1.nFace;
				d2.nLev = d1.nLev;
				d2.nCityGuardIndex = d1.nCityGuardIndex;
				d2.nWorldGeneralsTypeID	= d1.nWorldGeneralsTypeID;
				d2.nWorldSkinID = d1.nWorldSkinID;
				d2.nOccupyTime = d1.nOccupyTime;
				// The four general arrays are copied element by element into new arrays, so the
				// cached row does not share them with the message struct; each source array is
				// dereferenced without a null check.
				d2.nGeneralsTypeID1		= new int[d1.nGeneralsTypeID1.Length];
				for(int j = 0;j< d1.nGeneralsTypeID1.Length;j++)
				{
					d2.nGeneralsTypeID1[j] = d1.nGeneralsTypeID1[j];
				}
				d2.nGeneralsRank1 = new int[d1.nGeneralsRank1.Length];
				for(int j = 0;j< d1.nGeneralsRank1.Length;j++)
				{
					d2.nGeneralsRank1[j] = d1.nGeneralsRank1[j];
				}
				d2.nGeneralsTypeID2 = new int[d1.nGeneralsTypeID2.Length];
				for(int j = 0;j< d1.nGeneralsTypeID2.Length;j++)
				{
					d2.nGeneralsTypeID2[j] = d1.nGeneralsTypeID2[j];
				}
				d2.nGeneralsRank2 = new int[d1.nGeneralsRank2.Length];
				for(int j = 0;j< d1.nGeneralsRank2.Length;j++)
				{
					d2.nGeneralsRank2[j] = d1.nGeneralsRank2[j];
				}
				d2.strName = d1.strName;

				nowCityOfficalInfo.subList.Add(d2);
			}
		}
		// nAmount is assigned the size of the sub list, which holds every row received so far
		// in the current batch.
		nowCityOfficalInfo.nAmount = nowCityOfficalInfo.subList.Count;
	}

	//更新所有代表信息
	public void UpdateAllDefendRoles(stOccupyCityGeneralsOpt st)
	{
		// A null message or role list leaves the existing guard map untouched; otherwise the map
		// is rebuilt from scratch.
		if (st == null || st.roleList == null)
		{
			return;
		}
		// Clearing first means any role absent from this message disappears, unlike
		// UpdateDefendRole, which replaces only the cities it receives.
		dictGuardRoleList.Clear();
		for (int i = 0; i < st.roleList.Count; i++)
		{
			stOccupyCityGeneralsOptSub cityGuardInfo = st.roleList[i];
			if (cityGuardInfo == null)
			{
				continue;
			}
			//前三位
			for (int j = 0; j < 3; j++)
			{
				// Slots 1 to 3 come from n64GeneralsID1 and slots 4 to 6 from n64GeneralsID2;
				// every entry carries the city, ucPosIndex and occupy time of its message row.
				GuardRoleInfo roleInfo = new GuardRoleInfo(cityGuardInfo.n64GeneralsID1[j], cityGuardInfo.nCityID, cityGuardInfo.ucPosIndex,cityGuardInfo.nCityOccupyTime, j + 1);
				// This test runs before the zero-ID skip and only in the first group, so
				// nCityMasterCityID takes the city of the last first-group slot whose nGuardPos is
				// 1, even when that slot is empty.
				if (roleInfo.nGuardPos == 1)
					nCityMasterCityID = roleInfo.nCityID;
				if (roleInfo.nRoleID == 0)
				{
					continue;
				}
				// A role already seen in another city or slot is overwritten, so the later entry
				// in the message wins.
				if (dictGuardRoleList.ContainsKey(roleInfo.nRoleID))
				{
					dictGuardRoleList[roleInfo.nRoleID] = roleInfo;
				}
				else
				{
					dictGuardRoleList.Add(roleInfo.nRoleID, roleInfo);
				}
			}

			//后3位
			for (int j = 0; j < 3; j++)
			{
				GuardRoleInfo roleInfo = new GuardRoleInfo(cityGuardInfo.n64GeneralsID2[j], cityGuardInfo.nCityID, cityGuardInfo.ucPosIndex, cityGuardInfo.nCityOccupyTime, j + 1 + 3);
				if (roleInfo.nRoleID == 0)
				{
					continue;
				}
				if (dictGuardRoleList.ContainsKey(roleInfo.nRoleID))
				{
					dictGuardRoleList[roleInfo.nRoleID] = roleInfo;
				}
				else
				{
					dictGuardRoleList.Add(roleInfo.nRoleID, roleInfo);
				}
			}
		}
	}
	//更新单个代表信息
	public void UpdateDefendRole(stOccupyCityGeneralsOpt st)
	{
		// Same null guard as UpdateAllDefendRoles, but here only the cities named in the message
		// are replaced and every other guard stays.
		if (st == null || st.roleList == null)
		{
			return;
		}
		for (int i = 0; i < st.roleList.Count; i++)
		{
			stOccupyCityGeneralsOptSub cityGuardInfo = st.roleList[i];
			if (cityGuardInfo == null)
			{
				continue;
			}
			//前移除换位城市的占领信息
			List<long> removeRoleIDs = new List<long>();
			// Matching keys are gathered first and removed after the loop, because removing from a
			// Dictionary while enumerating it throws InvalidOperationException.
			foreach (KeyValuePair<long, GuardRoleInfo> kvp in dictGuardRoleList)
			{
				if (kvp.Value.nCityID == cityGuardInfo.nCityID)
				{
					removeRoleIDs.Add(kvp.Key);
				}
			}

			for (int j = 0; j < removeRoleIDs.Count; j++)
			{
				// Clearing the city before re-adding drops guards who left it; a role that moved
				// here from another city is then overwritten by the adds below.
				dictGuardRoleList.Remove(removeRoleIDs[j]);
			}

			//加入前三位城市人员
			for (int j = 0; j < 3; j++)
			{
				// Unlike UpdateAllDefendRoles, this path does not update nCityMasterCityID.
				GuardRoleInfo roleInfo = new GuardRoleInfo(cityGuardInfo.n64GeneralsID1[j], cityGuardInfo.nCityID, cityGuardInfo.ucPosIndex,cityGuardInfo.nCityOccupyTime, j + 1);
				if (roleInfo.nRoleID == 0)
				{
					continue;
				}
				if (dictGuardRoleList.ContainsKey(roleInfo.nRoleID))
				{
					dictGuardRoleList[roleInfo.nRoleID] = roleInfo;
				}
				else
				{
					dictGuardRoleList.Add(roleInfo.nRoleID, roleInfo);
				}
			}

			//加入后3位城市人员
			for (int j = 0; j < 3; j++)
			{
				GuardRoleInfo roleInfo = new GuardRoleInfo(cityGuardInfo.n64GeneralsID2[j], cityGuardInfo.nCityID, cityGuardInfo.ucPosIndex,cityGuardInfo.nCityOccupyTime, j + 1 + 3);
				if (roleInfo.nRoleID == 0)
				{
					continue;
				}
				if (dictGuardRoleList.ContainsKey(roleInfo.nRoleID))
				{
					dictGuardRoleList[roleInfo.nRoleID] = roleInfo;
				}
				else
				{
					dictGuardRoleList.Add(roleInfo.nRoleID, roleInfo);
				}
			}
		}
	}

	//判断城市是否被城主占领
	public bool IsMasterCity(int nCityID)
	{
		// True if any cached guard in the city has nGuardPos 1, so the answer depends only on the
		// last guard update.
		foreach (KeyValuePair<long, GuardRoleInfo> kvp in dictGuardRoleList)
		{
			if (kvp.Value.nCityID == nCityID && kvp.Value.nGuardPos == 1)
			{
				return true;
			}
		}
		return false;
	}

	public void UpdateCityMasterRolesLife(stCityPrefectOpt opt)
	{
		// Creates the holder on demand so life data can arrive before any officer info.
		if (nowCityOfficalInfo == null)
		{
			nowCityOfficalInfo = new CCityOfficalInfo();
		}
		if (nowCityOfficalInfo.dictMasterRolesLife == null)
		{
			nowCityOfficalInfo.dictMasterRolesLife = new Dictionary<int, float>();
		}

		// Cleared each time, so generals missing from this message lose their entry;
		// opt.lstGenerals is read without a null check.
		nowCityOfficalInfo.dictMasterRolesLife.Clear();

		for (int j = 0; j < opt.lstGenerals.Count; j++)
		{
			stCityPrefectSub generalLife = opt.lstGenerals[j];
			// A zero maximum is skipped to avoid dividing by zero.
			if (generalLife == null || generalLife.nMaxLife == 0)
			{
				continue;
			}

			int 	nGeneralTypeID 	= generalLife.nGeneralsTypeID;
			// Example: life 750 of 1000 gives 0.75, life 1200 of 1000 is clamped to 1, and
			// negative life clamps to 0. Keyed by general type ID, so a repeated type keeps its
			// last ratio.
			float 	nPercent 		= Mathf.Clamp01((float)generalLife.nLife / generalLife.nMaxLife);

			if (nowCityOfficalInfo.dictMasterRolesLife.ContainsKey(nGeneralTypeID))
			{
				nowCityOfficalInfo.dictMasterRolesLife[nGeneralTypeID] = nPercent;
			}
			else
			{
				nowCityOfficalInfo.dictMasterRolesLife.Add(nGeneralTypeID, nPercent);
			}
		}
	}

	/// <summary>
	/// Returns a new list in dictionary enumeration order, empty when nothing matches.
	/// </summary>
	public List<GuardRoleInfo> FindAllGuardInfoByCityId(int cityId)
	{
		List<GuardRoleInfo> allList = new List<GuardRoleInfo>();
		foreach (KeyValuePair<long, GuardRoleInfo> kvp in dictGuardRoleList)
		{
			if (kvp.Value.nCityID == cityId)
			{
				allList.Add(kvp.Value);
			}
		}
		return allList;
	}

	//根据roleid获取当前装备的角色信息
	public GuardRoleInfo GetDataByRoleID(long nRoleID)
	{
		// Role ID 0 and unknown IDs both fall through to a fresh placeholder built with zeros, so
		// callers never get null.
		if (dictGuardRoleList.ContainsKey(nRoleID)  && nRoleID != 0)
		{
			return dictGuardRoleList[nRoleID];
		}
		return new GuardRoleInfo(nRoleID, 0, 0, 0,0);
	}

	//根据cityid获取当前装备的角色信息（主将）
	public List<long> GetCityMasterRolesByCityID(int nCityID)
	{
		List<long> nCityMasterRoles = new List<long>();
		// Produces exactly six entries: entry k holds the role in slot k+1 of this city with
		// nGuardPos 1, or 0 when there is none. The map is scanned once per slot.
		for (int idx = 0; idx < 6; idx++)
		{
			long nRoleID = 0;

			foreach (KeyValuePair<long, GuardRoleInfo> kvp in dictGuardRoleList)
			{
				if (kvp.Value.nCityID == nCityID && kvp.Value.nPosIdx == idx + 1 && kvp.Value.nGuardPos == 1)
				{
					nRoleID = kvp.Value.nRoleID;
					break;
				}
			}
			nCityMasterRoles.Add(nRoleID);
		}
		return nCityMasterRoles;
	}

	//当前主将占领城池
	public List<OccupyCityInfo> GetMyOccupationCityList(bool isOnlyOffice = false)
	{
		// One entry per city, built from whichever guard of that city the enumeration reaches
		// first; Dictionary enumeration order is not guaranteed, so for a city whose guards carry
		// different positions the chosen position is not fixed.
		Dictionary<int, OccupyCityInfo> ideList = new Dictionary<int, OccupyCityInfo>();
		foreach (KeyValuePair<long, GuardRoleInfo> kvp in dictGuardRoleList)
		{
			if (kvp.Value != null)
			{
				if (!ideList.ContainsKey(kvp.Value.nCityID))
				{
					ideList.Add(kvp.Value.nCityID, new OccupyCityInfo(kvp.Value.nCityID, kvp.Value.nGuardPos, kvp.Value.nCityOccupyTime));
				}
			}
		}

		List<OccupyCityInfo> cityIdList = new List<OccupyCityInfo>();

		foreach (KeyValuePair<int, OccupyCityInfo> item in ideList)
		{
			// With isOnlyOffice set, only cities whose nOfficalIndex is between 1 and 5 inclusive
			// are kept.
			if(isOnlyOffice)
			{
				if(item.Value.nOfficalIndex > 0 && item.Value.nOfficalIndex < 6)
					cityIdList.Add(item.Value);
			}
			else
			{
				cityIdList.Add(item.Value);
			}
		}

		return cityIdList;
	}

	//总共占领城池
	public Dictionary<int, int> GetTotalOccupationCity()
	{
		// Maps city ID to the guard position of the first guard enumerated for it, leaving out
		// guards with a city ID of 0 or below; the result is never null.
		Dictionary<int, int> ideList = new Dictionary<int, int>();
		foreach (KeyValuePair<long, GuardRoleInfo> kvp in dictGuardRoleList)
		{
			if (kvp.Value.nCityID > 0)
			{
				if (!ideList.ContainsKey(kvp.Value.nCityID))
				{
					ideList.Add(kvp.Value.nCityID, kvp.Value.nGuardPos);
				}
			}
		}
		return ideList;
	}

	//是否有官爵加成
	public bool HasOfficerBouns()
	{
		bool isOfficer = false;

		// Returns true on the first occupied city whose config level and guard position resolve to
		// an existing officer config; cities missing from the city config are skipped.
		Dictionary<int, int> ideList = GetTotalOccupationCity();
		if(ideList != null && ideList.Count > 0)
		{
			foreach (KeyValuePair<int, int> kvp in ideList)   
			{
				 CCityTypeUnitConfig cityCfg = CConfig.CityType.GetCityByID(kvp.Key);
				if(cityCfg != null)
				{
					int level = cityCfg.nLevel;
					int offcalId = CConfig.Officer.GetOfficerId(level, kvp.Value);
					if(CConfig.Officer.GetOfficalUnitConfigByID(offcalId) != null)
					{
						isOfficer = true;
						break;
					}
				}
			}  
		}
		return isOfficer;
	}

	public string GetStrWithOfficerBouns(string text)
	{
		// When a bonus applies, appends the bracketed tag and the localized string in parentheses,
		// so "Gold" becomes "Gold[a2ff00](<localized text>)"; otherwise the text comes back
		// unchanged.
		return HasOfficerBouns() ? (string.Format("{0}{1}({2})" , text , "[a2ff00]" , CConfig.CString.GetStr("comm_officer_bouns"))) : text;
	}

	//当前选择城是否有驻守
	public bool GetOfficeByCityID(int nCityID)
	{ 
		// True when at least one cached guard belongs to the city.
		List<GuardRoleInfo> cityIdList = FindAllGuardInfoByCityId(nCityID);
		if (cityIdList == null || cityIdList.Count == 0)
		{
			return false;
		}
		return true;
	}

	//获取当前玩家驻守pos
	public int GetCurrentCityGuardPosId()
	{
		// Returns the guard index of the local player's row, taking the last match if the account
		// appears twice, or 0 if it is absent; nowCityOfficalInfo and its subList must already
		// exist.
		int pos = 0;
		for (int i = 0; i < nowCityOfficalInfo.subList.Count; i++)
		{
			if(nowCityOfficalInfo.subList[i] == null)
			{
				continue;
			}
			if(nowCityOfficalInfo.subList[i].nUserID == CData.playerInfo.nAccountID)
			{
				pos = nowCityOfficalInfo.subList[i].nCityGuardIndex;
			}
		}
		return pos;
	}

	//更新城市信息列表
	public void UpdateCityInfo(stCityInfo st)
	{
		// Insert-or-replace per city, so a single-city reply updates just that entry while other
		// cities keep their earlier data; st.cityList must be non-null.
		for (int i = 0; i < st.cityList.Count; i++)
		{
			stCityInfoSub nowData = st.cityList[i];
			if (nowData == null)
			{
				continue;
			}
			CCityInfoUnitData unitData 	= new CCityInfoUnitData();
			unitData.nCityID 			= nowData.nCityID;
			unitData.n64PrefectID 		= nowData.n64PrefectID;
			unitData.nPrefectEMoney		= nowData.nPrefectEMoney;
			unitData.nOccupyTime		= nowData.nOccupyTime;
			unitData.nForce				= nowData.nForce;
			unitData.ucLev				= nowData.ucLev;
			unitData.nFace				= nowData.nFace;
			unitData.nLifePercent		= nowData.nLifePercent;
			unitData.strPrefectName		= nowData.strPrefectName;
			unitData.strCorpName		= nowData.strCorpName;

			if (disCityInfoList.ContainsKey(unitData.nCityID))
			{
				disCityInfoList[unitData.nCityID] = unitData;
			}
			else
			{
				disCityInfoList.Add(unitData.nCityID, unitData);
			}
		}
	}

	//根据城市ID获取城市信息
	public CCityInfoUnitData GetCityInfoByID(int nCityID)
	{
		// Returns null for cities that no UpdateCityInfo call has delivered.
		if (disCityInfoList.ContainsKey(nCityID))
		{
			return disCityInfoList[nCityID];
		}
		return null;
	}

	//更新交易信息
	public void UpdateCityTradeInfo(stQueryUserTradeInfo st)
	{
		if (st != null)
		{
			// A trade is kept only when both the buy and sale city IDs are positive; any other
			// reply, or a null message, clears nowTradeInfo.
			if (st.nBuyCityID > 0 && st.nSaleCityID > 0)
			{
				nowTradeInfo				= new CCityTradeInfo();
				nowTradeInfo.nBuyCityID		= st.nBuyCityID;
				nowTradeInfo.nGoodsID		= st.nGoodsID;
				nowTradeInfo.nNewsLev		= st.nNewsLev;
				nowTradeInfo.nSaleCityID	= st.nSaleCityID;
				nowTradeInfo.nTradeBuyTimes	= st.nTradeBuyTimes;
				nowTradeInfo.nTradeRefreshTimes = st.nTradeRefreshTimes;
	
			}
			else
			{
				nowTradeInfo = null;
			}
		}
		else
		{
			nowTradeInfo = null;
		}
	}
	
	//更新酒馆信息
	public void UpdateCityPubInfo(stQueryDrunkeryInfo st)
	{
		// A null message leaves the previous tavern data in place; otherwise fields are written
		// into the existing object.
		if (st != null)
		{
			nowPubInfo.nCityID = st.nCityID;
			nowPubInfo.nGeneralsTypeID = st.nGeneralsFragment;
			nowPubInfo.nValue = st.nValue;
			nowPubInfo.nBigTimes = st.ucBigTimes;
			nowPubInfo.nLittleTimes = st.ucLittleTimes;
			nowPubInfo.nAwardType = st.ucType;
			nowPubInfo.nSureWinTimes = st.ucSureWinTimes;
			nowPubInfo.nWinFlag = st.nWinFlag;
			nowPubInfo.nAwardFlag = st.nAwardFlag;
			nowPubInfo.nLucketDrawID = st.nLucketDrawID;
		}
	}


	//查询当前城市信息
	public void QueryCityDetail(int nCityID)
	{
		// Each request below builds one message, with the first Create argument selecting the
		// operation, and sends it.
		CMsgOccupyCityOpt msg 	= new CMsgOccupyCityOpt();
		msg.Create(1, nCityID, 0, null, null);
		NetworkMgr.singleton.SendMsg(msg);
	}

	//请求攻略
	public void CityOccupyStart(int nCityID, int nPos, List<long> roleList)
	{
		// Only this request raises the loading panel before sending.
		CUIManager.singleton.ShowPanelLoadingPanel();
		CMsgOccupyCityOpt msg = new CMsgOccupyCityOpt();
		msg.Create(2, nCityID, nPos, roleList, null);
		NetworkMgr.singleton.SendMsg(msg);
	}

	//城主请求攻略
	public void CityMasterOccupyStart(int nCityID, int nPos, List<long> roleList1, List<long> roleList2)
	{
		CMsgOccupyCityOpt msg = new CMsgOccupyCityOpt();
		// Carries two role lists, unlike CityOccupyStart, which sends one and passes null for the
		// second.
		msg.Create(6, nCityID, nPos, roleList1, roleList2);
		NetworkMgr.singleton.SendMsg(msg);
	}

	//请求当前城守卫人员列表
	public void QueryCityGuardRoles()
	{
		CMsgOccupyCityGeneralsOpt msg 	= new CMsgOccupyCityGeneralsOpt();
		msg.Create(1);
		NetworkMgr.singleton.SendMsg(msg);
	}

	//调换当前城守卫人员
	public void ExchangeCityGuardRequest(int nCityID)
	{
		CMsgOccupyCityOpt msg 			= new CMsgOccupyCityOpt();
		msg.Create(5, nCityID, 0, null, null);
		NetworkMgr.singleton.SendMsg(msg);
	}

	//设置当前城守卫角色
	public void SetCityGuardRoles(List<GuardRoleInfo> roleList)
	{
		// City ID and guard position come from the first role in slots 1 to 3 that has a nonzero
		// value; roles in slots 4 to 6 contribute only their IDs. Slots with no matching role are
		// sent as 0.
		int cityId = 0;
		int cityPos = 0;
		List<stOccupyCityGeneralsOptSub> cityGuardRoleList = new List<stOccupyCityGeneralsOptSub>();
		stOccupyCityGeneralsOptSub cityGuardRole = new stOccupyCityGeneralsOptSub();
		//设置第一组
		for (int i = 0; i < 3; i++)
		{
			long roleId = 0;
			// Find returns the first role with that slot number, so any later duplicate for the
			// slot is ignored.
			GuardRoleInfo roleInfo = roleList.Find(x => x.nPosIdx == (i + 1));
			if (roleInfo != null)
			{
				roleId = roleInfo.nRoleID;
				if (cityId == 0 && roleInfo.nCityID != 0)
				{
					cityId = roleInfo.nCityID;
				}
				if (cityPos == 0 && roleInfo.nGuardPos != 0)
				{
					cityPos = roleInfo.nGuardPos;
				}
			}
			cityGuardRole.n64GeneralsID1[i] = roleId;
		}
		//设置第二组
		for (int i = 0; i < 3; i++)
		{
			long roleId = 0;
			GuardRoleInfo roleInfo = roleList.Find(x => x.nPosIdx == (i + 4));
			if (roleInfo != null)
			{
				roleId = roleInfo.nRoleID;
			}
			cityGuardRole.n64GeneralsID2[i] = roleId;
		}

		cityGuardRole.nCityID = cityId;
		// Convert.ToByte throws OverflowException if the position lies outside 0 to 255.
		cityGuardRole.ucPosIndex = System.Convert.ToByte(cityPos);
		cityGuardRoleList.Add(cityGuardRole);
		CMsgOccupyCityGeneralsOpt msg = new CMsgOccupyCityGeneralsOpt();
		msg.Create(2, cityGuardRoleList);
		NetworkMgr.singleton.SendMsg(msg);
	}

	//撤退当前城市驻守
	public void RetreatCityGuard(int cityId)
	{
		// Sends nothing unless the city appears among the cached occupied cities; the position
		// sent is the one GetTotalOccupationCity recorded for it.
		Dictionary<int, int> cityList = GetTotalOccupationCity();
		if (cityList.ContainsKey(cityId))
		{
			List<stOccupyCityGeneralsOptSub> cityGuardRoleRoot = new List<stOccupyCityGeneralsOptSub>();
			stOccupyCityGeneralsOptSub cityGuardRole = new stOccupyCityGeneralsOptSub();
			cityGuardRole.nCityID = cityId;
			cityGuardRole.ucPosIndex = System.Convert.ToByte(cityList[cityId]);
			// All six role IDs are zero, so the request names only the city and position.
			for (int i = 0; i < 3; i++)
			{
				cityGuardRole.n64GeneralsID1[i] = 0;
				cityGuardRole.n64GeneralsID2[i] = 0;
			}
			cityGuardRoleRoot.Add(cityGuardRole);
			CMsgOccupyCityGeneralsOpt msg = new CMsgOccupyCityGeneralsOpt();
			msg.Create(3, cityGuardRoleRoot);
			NetworkMgr.singleton.SendMsg(msg);
		}
	}

	//检查当前城是否可驻扎(官爵,空缺位,等级)
	public bool CheckNowCityStationed()
	{
		// All three must hold: title at least the city's requirement, at least one free slot, and
		// level at least the configured limit. Example: requirement 3, title 4, two free slots,
		// level 40 against limit 30 gives true; title 2 gives false. CGlobalData.nowSelectCity is
		// dereferenced directly for the level, so it must be set first.
		int nPeerageRequest 	= CheckNowCityStationedPeerage();			//爵位
		int nEmptySlotCount 	= GetNowCityStationedSlot();				//空位
		int nLvLimit 			= CConfig.Config.GetCityBattleLevLimit(CGlobalData.nowSelectCity.nLevel);

		//检查爵位和空位
		if (nPeerageRequest <= CData.playerInfo.nTitle && nEmptySlotCount > 0 && CData.playerInfo.nLev >= nLvLimit)
		{
			return true;
		}

		return false;
	}

	//检查当前城爵位需求
	public int CheckNowCityStationedPeerage()
	{
		// Returns 0 when no city is selected or its config is missing.
		int nPeerageRequest = 0;		//爵位
		if (CGlobalData.nowSelectCity != null)
		{
			CCityTypeUnitConfig cityCfg = CConfig.CityType.GetCityByID(CGlobalData.nowSelectCity.nID);
			if (cityCfg != null)
			{
				nPeerageRequest = cityCfg.nPeerageRequest;
			}
		}
		return nPeerageRequest;
	}

	//检查当前城空余未占位(等于满驻守减去HERO数量(一个被城主占了)，加上兵位没占的)
	public int GetNowCityStationedSlot()
	{
		// Free slots equal 5 minus the generals present plus the city's army limit minus the
		// soldiers present. Example: 3 generals, 4 soldiers and a limit of 6 give 2 + 2 = 4.
		// Without officer info the result is 0, without a city config only the general part
		// counts, and overfull counts make it negative.
		int nEmptySlotCount = 0;	//空位
		if (nowCityOfficalInfo != null)
		{
			int nowCityGeneralCount = nowCityOfficalInfo.GetGenerals().Count;
			int nowCitySoldierCount = nowCityOfficalInfo.GetSoldier().Count;
			nEmptySlotCount += 5 - nowCityGeneralCount;
			CCityTypeUnitConfig cityCfg = CConfig.CityType.GetCityByID(nowCityOfficalInfo.nCityID);
			if (cityCfg != null)
			{
				nEmptySlotCount += cityCfg.nGuardArmyLimit - nowCitySoldierCount;
			}
		}

		return nEmptySlotCount;
	}

	//清除战斗CD
	public void ClearCityBattleCDTime()
	{
		// Sends a one-element type list in the clear request, the same shape ClearCityRetreatCD
		// uses for a retreat type.
		List<int> typeList = new List<int>();
		typeList.Add(902);
		CMsgUserCDTimeOpt cityBattleCDTimeMsg = new CMsgUserCDTimeOpt();
		cityBattleCDTimeMsg.Create(2, typeList);
		NetworkMgr.singleton.SendMsg(cityBattleCDTimeMsg);
	}

	//购买城池攻打次数
	public void BuyCityBattleTimes()
	{
		CMsgOccupyCityOpt msg = new CMsgOccupyCityOpt();
		msg.Create(3, 0, 0, null, null);
		NetworkMgr.singleton.SendMsg(msg);
	}

	//查询所有城市列表
	public void QueryCityInfoList()
	{
		CMsgCityList msg = new CMsgCityList();
		msg.Create();
		NetworkMgr.singleton.SendMsg(msg);
	}

	//查询单个城市信息
	public void QueryCityInfoListSingleCity(int nCityID)
	{
		CMsgCityList msg = new CMsgCityList();
		msg.Create(nCityID);
		NetworkMgr.singleton.SendMsg(msg);
	}

	//请求交易信息
	public void QueryCityTradeInfo()
	{
		CMsgQueryUserTradeInfo msg = new CMsgQueryUserTradeInfo();
		msg.Create();
		NetworkMgr.singleton.SendMsg(msg);
	}

	//请求购买交易物品
	public void TradeBuy(int nItemTypeID)
	{
		CMsgUserTradeOpt msg = new CMsgUserTradeOpt();
		// Buying passes the item type, while selling and refreshing pass 0.
		msg.Create(0, nItemTypeID);
		NetworkMgr.singleton.SendMsg(msg);
	}

	//请求出售交易物品
	public void TradeSale()
	{
		CMsgUserTradeOpt msg = new CMsgUserTradeOpt();
		msg.Create(1, 0);
		NetworkMgr.singleton.SendMsg(msg);
	}

	//请求刷新买卖商品
	public void TradeInfoRefresh()
	{
		CMsgUserTradeOpt msg = new CMsgUserTradeOpt();
		msg.Create(2, 0);
		NetworkMgr.singleton.SendMsg(msg);
	}

	//查询酒馆信息
	public void QueryDrunkeryInfo()
	{
		CMsgQueryDrunkeryInfo msg = new CMsgQueryDrunkeryInfo();
		msg.Create();
		NetworkMgr.singleton.SendMsg(msg);
	}

	//赌博奖励请求
	public void DrunkeryOpt(bool isWinModel, byte nTimes)
	{
		CMsgDrunkeryOpt msg = new CMsgDrunkeryOpt();
		// Win mode sends operation 1, otherwise 0; CityPubRefresh and GetCityPubAward use 2 and 3
		// on the same message type.
		if (isWinModel)
		{
			msg.Create(1, nTimes);
		}
		else
		{
			msg.Create(0, nTimes);
		}
		NetworkMgr.singleton.SendMsg(msg);
	}

	//请求刷新数据
	public void CityPubRefresh()
	{
		CMsgDrunkeryOpt msg = new CMsgDrunkeryOpt();
		msg.Create(2, 0);
		NetworkMgr.singleton.SendMsg(msg);
	}

	//领取奖励
	public void GetCityPubAward(int nTime)
	{
		CMsgDrunkeryOpt msg = new CMsgDrunkeryOpt();
		// The cast keeps the low 8 bits in the default unchecked context, so 300 arrives as 44.
		msg.Create(3, (byte)nTime);
		NetworkMgr.singleton.SendMsg(msg);
	}

	//查询酒馆排行信息
	public void QueryDrunkeryRank()
	{
		CMsgQueryDrunkeryRank cityPubMsg = new CMsgQueryDrunkeryRank();
		cityPubMsg.Create();
		NetworkMgr.singleton.SendMsg(cityPubMsg);
	}

	//生成城战锁定CD类型(905000000+城ID*100+撤退位置)
	public int GenerateCityRetreatCDType(int nCityID, int nGuardPos)
	{
		// Example: city 12 and slot 3 give 905000000 + 1200 + 3 = 905001203. City IDs must stay
		// below 10000 or the city part spills into the prefix checked by IsCityRetreatCDType.
		int nTypeID = 905000000 + nCityID * kRetreatCDTypeCityIDFactor + nGuardPos;
		return nTypeID;
	}

	//判断是否是城战CD类型
	public bool IsCityRetreatCDType(int nType)
	{
		// Integer division drops the lower six digits, so 905001203 / 1000000 = 905.
		return nType / kRetreatCDTypeFactor == 905;
	}

	//设置城撤退CD(城ID,守将位置)
	public void SetCityRetreatCD(int nCityID, int nGuardPos, int nCDTimes)
	{
		// Stores the value locally only; nothing is sent.
		int nRetreatCDType = GenerateCityRetreatCDType(nCityID, nGuardPos);
		SetCityRetreatCD(nRetreatCDType, nCDTimes);
	}

	//设置城撤退CD
	public void SetCityRetreatCD(int nRetreatCDType, int nCDTimes)
	{
		// Insert-or-replace, so the latest value for a type wins.
		if (dictCityRetreatCD.ContainsKey(nRetreatCDType))
		{
			dictCityRetreatCD[nRetreatCDType] = nCDTimes;
		}
		else
		{
			dictCityRetreatCD.Add(nRetreatCDType, nCDTimes);
		}
	}

	public int GetCityRetreatCD(int nCityID, int nGuardPos)
	{
		int nRetreatCDType = GenerateCityRetreatCDType(nCityID, nGuardPos);
		return GetCityRetreatCD(nRetreatCDType);
	}

	public int GetCityRetreatCD(int nRetreatCDType)
	{
		// Returns 0 for types never stored, which callers cannot tell apart from a stored 0.
		int nCDTimes = 0;
		if (dictCityRetreatCD.ContainsKey(nRetreatCDType))
		{
			nCDTimes = dictCityRetreatCD[nRetreatCDType];
		}
		return nCDTimes;
	}

	//清除城撤退CD
	public void ClearCityRetreatCD(int nCityID, int nGuardPos)
	{
		// Sends the clear request but leaves dictCityRetreatCD unchanged; the stored value changes
		// only through SetCityRetreatCD.
		int nRetreatCDType = GenerateCityRetreatCDType(nCityID, nGuardPos);
		List<int> lst = new List<int>();
		lst.Add(nRetreatCDType);
		CMsgUserCDTimeOpt cityBattleCDTimeMsg = new CMsgUserCDTimeOpt();
		cityBattleCDTimeMsg.Create(2, lst);
		NetworkMgr.singleton.SendMsg(cityBattleCDTimeMsg);
	}

	public void QueryOneCityRetreatCD(int nCityID)
	{
		List<int> lst = new List<int>();
		// Slots 1 to 5 are always queried, and slots 6 up to the city's nGuardArmyLimit are added
		// when its config exists. Example: a limit of 8 adds slots 6, 7 and 8, giving eight types;
		// a limit of 5 or less adds none.
		for (int i = 0; i < 5; ++i)
		{
			int nRetreatCDType = GenerateCityRetreatCDType(nCityID, i + 1);
			lst.Add(nRetreatCDType);
		}
		CCityTypeUnitConfig cityCfg = CConfig.CityType.GetCityByID(nCityID);
		if (cityCfg != null)
		{
			int nSensusoryAreaN = cityCfg.nGuardArmyLimit - 5;
			for (int i = 0; i < nSensusoryAreaN; ++i)
			{
				int nRetreatCDType = GenerateCityRetreatCDType(nCityID, i + 6);
				lst.Add(nRetreatCDType);
			}
		}
		if (lst.Count > 0)
		{
			CData.playerInfo.QueryCDInfo(lst);	//查询撤退CD
		}
	}

	//城主挑战时间
	public bool IsCityMasterWarTime()
	{
		// The window is measured from midnight of the server date and excludes both ends. Example:
		// start 72000 and end 79200 seconds give 20:00 to 22:00. An end below the start never
		// matches.
		System.DateTime dtNow = Utils.GetServerTime();
		System.DateTime dtStart = new System.DateTime(dtNow.Year, dtNow.Month, dtNow.Day, 0, 0, 0);
		System.DateTime dtWarStart = dtStart.AddSeconds(CConfig.Config.nCityMasterWarStartTime);
		System.DateTime dtWarEnd = dtStart.AddSeconds(CConfig.Config.nCityMasterWarEndTime);
		return dtNow > dtWarStart && dtNow < dtWarEnd;
	}

	public string GetCityMasterWarTimeText()
	{
		System.DateTime dtNow = Utils.GetServerTime();
		// Same window computation as IsCityMasterWarTime, formatted as 24-hour hours and minutes
		// into the localized template.
		System.DateTime dtStart = new System.DateTime(dtNow.Year, dtNow.Month, dtNow.Day, 0, 0, 0);
		System.DateTime dtWarStart = dtStart.AddSeconds(CConfig.Config.nCityMasterWarStartTime);
		System.DateTime dtWarEnd = dtStart.AddSeconds(CConfig.Config.nCityMasterWarEndTime);
		string strTimeFormat = "HH:mm";
		string strWarStart = dtWarStart.ToString(strTimeFormat);
		string strWarEnd = dtWarEnd.ToString(strTimeFormat);
		return CConfig.CString.FormatStr("city_master_occupy_war_time", strWarStart, strWarEnd);
	}

	//城主挑战保护
	public bool IsCityMasterChallengeProtectTime()
	{
		bool bProtectTime = false;
		// Reads officer info through CData.cityInfo; true while fewer than the configured seconds
		// have passed since the master row's occupy time.
		if (CData.cityInfo.nowCityOfficalInfo != null)
		{
			CCityOfficalInfoSub masterInfo = CData.cityInfo.nowCityOfficalInfo.GetMasterInfo();
			if (masterInfo != null)
			{
				int nTimeSpan = Utils.GetServerTimeStamp() - masterInfo.nOccupyTime;
				if (nTimeSpan < CConfig.Config.nCityMasterOccupyProtectTime)
				{
					bProtectTime = true;
				}
			}
		}
		return bProtectTime;
	}

	public bool IsPlayerAlreadyCityMaster()
	{
		// True if any occupied city maps to guard position 1 in GetTotalOccupationCity, which
		// keeps only one position per city.
		Dictionary<int, int> dictOccupationCity = GetTotalOccupationCity();
		bool bAlreadyCityMaster = false;
		foreach (KeyValuePair<int, int> kvp in dictOccupationCity)
		{
			if (kvp.Key != 0 && kvp.Value == 1)
			{
				bAlreadyCityMaster = true;
				break;
			}
		}
		return bAlreadyCityMaster;
	}

	//请求城市伤害列表
	public void QueryCityDamageList(int nCityID)
	{
		// Clearing here means replies are appended to an empty list; SyncPlayerDamageListEnd must
		// follow the last batch to sort it and notify listeners.
		m_lstCityPlayerDamage.Clear();
		CMsgOccupyCityOpt msgCityDamage = new CMsgOccupyCityOpt();
		msgCityDamage.Create(10, nCityID, 0, null, null);
		NetworkMgr.singleton.SendMsg(msgCityDamage);
	}

	//同步城市伤害列表
	public void SyncPlayerDamageList(stCityPlayerDamageList opt)
	{
		// Appends without deduplication, so a row sent twice appears twice; exactly three general
		// and rank entries are copied, so both arrays on each side need at least three elements.
		foreach (stCityPlayerDamageListSub unit in opt.subList)
		{
			CCityPlayerDamageUnitData data = new CCityPlayerDamageUnitData();
			data.nRank = unit.nRank;
			data.nDamage = unit.nDamage;
			data.n64UserID = unit.n64UserID;
			for (int i = 0; i < 3; ++i)
			{
				data.nGeneralsTypeID[i] = unit.nGeneralsTypeID[i];
			}
			for (int i = 0; i < 3; ++i)
			{
				data.nRankID[i] = unit.nRankID[i];
			}
			data.strUserName = unit.strUserName;
			m_lstCityPlayerDamage.Add(data);
		}
	}

	public List<CCityPlayerDamageUnitData> GetCityPlayerDamageList()
	{
		// Returns the live list, so callers see later syncs and any change they make alters the
		// cache.
		return m_lstCityPlayerDamage;
	}

	public int GetSelfCityPlayerDamageRank()
	{
		// Returns the rank of the local player's first row, or 0 if the player is absent.
		foreach (CCityPlayerDamageUnitData unit in m_lstCityPlayerDamage)
		{
			if (unit.n64UserID == CData.playerInfo.nAccountID)
			{
				return unit.nRank;
			}
		}
		return 0;
	}

	/// <summary>
	/// Orders rows by ascending rank, with equal ranks comparing as 0.
	/// </summary>
	private int SortPlayerDamage(CCityPlayerDamageUnitData d1, CCityPlayerDamageUnitData d2)
	{
		if (d1.nRank < d2.nRank)
		{
			return -1;
		}
		else if (d1.nRank > d2.nRank)
		{
			return 1;
		}

		return 0;
	}

	public void SyncPlayerDamageListEnd()
	{
		// List.Sort is unstable, so rows with equal rank may swap; the event fires after sorting
		// so listeners see ranked order.
		m_lstCityPlayerDamage.Sort(SortPlayerDamage);
		EventDispatcher.GameWorld.DispatchEvent("strOccupyDamageListSync");
	}

	//获取手下奖励可以领取的index
	public int GetCityPrefecterBoxCanAwardIndex(int nCityID, int nOccupyTime)
	{
		int nAwardIndex = 0;
		// Keeps the highest box whose configured day count, converted to seconds, is reached by
		// nOccupyTime. Example: days 1, 3 and 7 for boxes 1 to 3 with 345600 seconds give index 2.
		// A box configured with 0 days counts as reached for any non-negative time.
		for (int i = 1; i <= 10; ++ i)
		{
			int nBoxDay = CConfig.Award.GetCityPrefecterBox(nCityID, i);
			if (nOccupyTime >= nBoxDay * 86400)
			{
				nAwardIndex = i;
			}
		}
		return nAwardIndex;
	}

	public bool IsCityPrefecterBoxGetAward(int nIndex)
	{
		int nFlag = 0;
		// Index n selects the value 2^(n-1), and indexes outside 1 to 10 give 0 and so report
		// unclaimed. Example: index 3 uses 4, and a flag of 5 (binary 101) reports it claimed.
		switch (nIndex)
		{
		case 1:
			nFlag = 1;
			break;
		case 2:
			nFlag = 2;
			break;
		case 3:
			nFlag = 4;
			break;
		case 4:
			nFlag = 8;
			break;
		case 5:
			nFlag = 16;
			break;
		case 6:
			nFlag = 32;
			break;
		case 7:
			nFlag = 64;
			break;
		case 8:
			nFlag = 128;
			break;
		case 9:
			nFlag = 256;
			break;
		case 10:
			nFlag = 512;
			break;
		default:
			break;
		}

		return (nFlag & nPrefectPrizeFlag) > 0;
	}

	public void RequestCityPrefectDrawPrize(int awardType, int awardDay)
	{
		// A zero type or day sends nothing.
		if (awardType == 0 || awardDay == 0)
		{
			return;
		}

		CMsgCityPrefectOpt msg = new CMsgCityPrefectOpt();
		msg.Create(2, awardType, awardDay);
		NetworkMgr.singleton.SendMsg(msg);
	}

	public bool CheckPlayerCanGetCityMasterAwardByIndex(int awardIdx)
	{
		Dictionary<int, int> dictOccupationCity = GetTotalOccupationCity();
		// The player must hold some city at guard position 1; the first such city in enumeration
		// order is used.
		if (dictOccupationCity == null || !dictOccupationCity.ContainsValue(1) || awardIdx < 1)
		{
			return false;
		}

		int nCityID = 0;
		foreach (KeyValuePair<int, int> kvp in dictOccupationCity)
		{
			if (kvp.Value == 1)
			{
				nCityID = kvp.Key;
				break;
			}
		}

		if (nCityID == 0)
		{
			return false;
		}

		// Example: awardIdx 1 gives 73, and any index whose shifted value exceeds the configured
		// maximum is rejected.
		int realIdx = awardIdx + 73 - 1;

		if (realIdx > CConfig.Config.nCityMasterOccupyAwardMax)
		{
			return false;
		}

		// Needs both the award config and a city summary previously delivered through
		// UpdateCityInfo, read via CData.cityInfo.
		CAwardUnitConfig awardCfg = CConfig.Award.GetCityPrefecterAward(nCityID, awardIdx);
		CCityInfoUnitData cityInfo = CData.cityInfo.GetCityInfoByID(nCityID);
		if (awardCfg == null || cityInfo == null)
		{
			return false;
		}

		// Claimable once the absolute seconds since occupation reach data1 days and the box bit in
		// nPrefectPrizeFlag is clear. Example: a data1 of 3 needs 259200 seconds.
		int occupyTimeSpan = Mathf.Abs(Utils.GetServerTimeStamp() - cityInfo.nOccupyTime);
		if (occupyTimeSpan >= awardCfg.data1 * 86400 && !IsCityPrefecterBoxGetAward(awardIdx))
		{
			return true;
		}

		return false;
	}

	//请求购买血瓶
	public void RequestCityPrefectBuyPotion(int hp)
	{
		CMsgCityPrefectOpt msg = new CMsgCityPrefectOpt();
		// The hp value travels in the second Create argument, with 0 in the third.
		msg.Create(1, hp, 0);
		NetworkMgr.singleton.SendMsg(msg);
	}

	public void RequestCityMasterRolesLife(int nCityID)
	{
		CMsgCityPrefectOpt msg = new CMsgCityPrefectOpt();
		msg.Create(3, nCityID, 0);
		NetworkMgr.singleton.SendMsg(msg);
	}

	public void UpdateWorldPrize(stWorldPrizeOpt st)
	{
		// A null message keeps the old flag and list; otherwise both are replaced, and st.subList
		// must be non-null.
		if (st == null)
		{
			return;
		}

		nPrefectPrizeFlag = st.nPrefectPrizeFlag;
		lstWorldPrize.Clear();

		for (int i = 0; i < st.subList.Count; ++i)
		{
			stWorldPrizeOptSub uData = st.subList[i];
			if (uData == null)
			{
				continue;
			}

			CWorldPrizeData data = new CWorldPrizeData();

			data.ucPrizeType = uData.ucPrizeType;
			data.nCityID = uData.nCityID;
			data.nCityOfficalIndex = uData.nCityOfficalIndex;
			data.nAmount = uData.nAmount;
			data.nDrawTime = uData.nDrawTime;
			data.nOccupyTime = uData.nOccupyTime;

			lstWorldPrize.Add(data);

		}
	}

	public bool HasWorldPrize()
	{
		bool 	hasPrize = false;
		// Only normal and garrison prizes with a positive amount count, whereas HasSalaryAward
		// counts any type.
		if(lstWorldPrize != null && lstWorldPrize.Count > 0)
		{
			for (int i = 0; i < lstWorldPrize.Count; i++)
			{
				if(lstWorldPrize[i] == null)
				{
					continue;
				}
				CWorldPrizeData data = lstWorldPrize[i];
				if(data.ucPrizeType == (int)CWorldPrizeData.WORLD_PRIZE_TYPE.PRIZE_TYPE_NORMAL|| data.ucPrizeType == (int)CWorldPrizeData.WORLD_PRIZE_TYPE.PRIZE_TYPE_GARRISON)
				{
					if(data.nAmount > 0)
					{
						hasPrize = true;
						break;
					}
				}
			}
		}
		return hasPrize;
	}

	// 根据type获取工资奖励
	public CWorldPrizeData GetSalaryPrizeByType(int nPrizeType, int nCityID = 0)
	{
		for (int i = 0; i < lstWorldPrize.Count; ++i)
		{
			// Normal prizes return the first match; garrison prizes return the first with the
			// given city, or the first of any city when nCityID is 0 or less. Other types return
			// null.
			if (nPrizeType == lstWorldPrize[i].ucPrizeType)
			{
				if (nPrizeType == (int)CWorldPrizeData.WORLD_PRIZE_TYPE.PRIZE_TYPE_NORMAL)
				{
					return lstWorldPrize[i];
				}
				else if (nPrizeType == (int)CWorldPrizeData.WORLD_PRIZE_TYPE.PRIZE_TYPE_GARRISON)
				{
					if (nCityID > 0)
					{
						if (lstWorldPrize[i].nCityID == nCityID)
						{
							return lstWorldPrize[i];
						}
					}
					else
					{
						return lstWorldPrize[i];
					}
				}
			}
		}

		return null;
	}

	// 是否有工资奖励
	public bool HasSalaryAward()
	{
		for (int i = 0; i < lstWorldPrize.Count; ++i)
		{
			// Any prize type with a positive amount counts; entries are not null-checked here,
			// unlike HasWorldPrize.
			if (lstWorldPrize[i].nAmount > 0)
			{
				return true;
			}
		}
		return false;
	}

	// 根据奖励类型获取世界奖励列表
	public List<AwardInfo> GetWorldPrize(CWorldPrizeData.WORLD_PRIZE_TYPE prizeType, int nCityID, int nOfficalIdx, int nAwardAmount = 0)
	{
		// Normal prizes are looked up by the player's title and garrison prizes by the city's
		// level and the officer index; a missing config yields an empty list rather than null.
		List<AwardInfo> awardList = new List<AwardInfo>();
		if (prizeType == CWorldPrizeData.WORLD_PRIZE_TYPE.PRIZE_TYPE_NORMAL)
		{
			CAwardUnitConfig awardCfg = CConfig.Award.GetUniqueAwardByTypeID(CAwardConfig.AWARD_TYPE_WORLD_PRIZE_NORMAL, CData.playerInfo.nTitle);
			if (awardCfg != null)
			{
				awardList = awardCfg.GetAwardList(false);
			}
		}
		else if (prizeType == CWorldPrizeData.WORLD_PRIZE_TYPE.PRIZE_TYPE_GARRISON)
		{
			CCityTypeUnitConfig cityCfg = CConfig.CityType.GetCityByID(nCityID);
			if (cityCfg != null)
			{
				CAwardUnitConfig awardCfg = CConfig.Award.GetUniqueAwardByTypeID(CAwardConfig.AWARD_TYPE_WORLD_PRIZE_GARRISON, cityCfg.nLevel, nOfficalIdx);
				if (awardCfg != null)
				{
					awardList = awardCfg.GetAwardList(false);
				}
			}
		}
		return awardList;
	}

	// 初始化城主伤害量奖励排行表
	private void InitCityMasterDamageRankAward()
	{
		// Reads 15 consecutive config units starting at ID 403, each giving an inclusive rank
		// range in nData1 to nData2 and a ratio in thousandths in nData3. Example: 1, 3, 250 maps
		// ranks 1 to 3 to 0.25. Units with a zero bound are skipped, and later units overwrite
		// overlapping ranks.
		if (m_dictCityMasterDamageRankAward == null)
		{
			m_dictCityMasterDamageRankAward = new Dictionary<int, float>();
			for (int i = 403; i < 403 + 15; ++i)
			{
				CConfigUnitConfig cu = CConfig.Config.GetConfigUnit(i);
				if (cu == null)
				{
					continue;
				}
				int nBeg = cu.nData1;
				int nEnd = cu.nData2;
				if (nBeg == 0 || nEnd == 0)
				{
					continue;
				}
				float fRatio = cu.nData3 * 0.001f;
				for (int rank = nBeg; rank <= nEnd; ++rank)
				{
					if (m_dictCityMasterDamageRankAward.ContainsKey(rank))
					{
						m_dictCityMasterDamageRankAward[rank] = fRatio;
					}
					else
					{
						m_dictCityMasterDamageRankAward.Add(rank, fRatio);
					}
				}
			}
		}
	}

	public float GetCityMasterDamageRankAward(int rank)
	{
		float ratio = 0;
		// The table is built once; if no unit is usable it stays empty, and ranks not listed
		// return 0.
		if (m_dictCityMasterDamageRankAward == null)
		{
			InitCityMasterDamageRankAward();
		}
		if (m_dictCityMasterDamageRankAward != null && m_dictCityMasterDamageRankAward.ContainsKey(rank))
		{
			ratio = m_dictCityMasterDamageRankAward[rank];
		}
		return ratio;
	}
}
