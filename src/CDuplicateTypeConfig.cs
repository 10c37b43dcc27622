/*
 * Loads duplicate_type.csv into a table of CDuplicateTypeUnitConfig rows keyed by ID, and answers
 * the lookups other code makes over it. LoaderSuccess parses the bytes with CSVFileHelper and
 * clears the old tables. It then feeds every row through AppendDuplicateData, and only after that
 * walks the next-ID chain in SetEssenceIndex, because that walk needs every row present. Rows of
 * type DUPLICATE_TYPE_NORMAL (0) and DUPLICATE_TYPE_ESSENSE (1) are also grouped by ChapterID and
 * then by nDuplicateIndex; the chapter-list and next-duplicate queries read those groups, while
 * the other queries scan the flat ID table. The public constants name the type, battle type, step
 * and UI codes that rows and callers compare against.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 副本类型配置。
/// </summary>
public class CDuplicateTypeConfig : SingletonConfig<CDuplicateTypeConfig>, IConfigLoader
{
	// 副本次数不限
	public const int DUPLICATE_TYPE_TIMES_LIMIT_NOT = 99;
	
	// 副本类型定义
	public const int DUPLICATE_TYPE_NORMAL = 0;						// 普通
	public const int DUPLICATE_TYPE_ESSENSE = 1;					// 精英
	/// <summary>
	/// Type codes run from 0 to 28 and then 30. Within this class only 0 and 1 get chapter groups,
	/// while 3 and 8 are picked out by GetMilitrayDuplicates and GetNextTreasureDuplicate.
	/// </summary>
	public const int DUPLICATE_TYPE_THEME = 2;
	public const int DUPLICATE_TYPE_RANK_ACTIVITY = 3;
	public const int DUPLICATE_TYPE_TEAM_ACTIVITY = 4;
	public const int DUPLICATE_TYPE_BGMZ_NORMAL_DOOR = 5;
	public const int DUPLICATE_TYPE_CITY_GUARD = 6;
	public const int DUPLICATE_TYPE_TREASURE_MAP = 7;
	public const int DUPLICATE_TYPE_TREASURE_CHALLENGE = 8;
	public const int DUPLICATE_TYPE_MAN_ZU = 9;
	public const int DUPLICATE_TYPE_ARENA = 10;
	public const int DUPLICATE_TYPE_SINGLE_BOSS = 11;
	public const int DUPLICATE_TYPE_WORLD_BOSS = 12;
	public const int DUPLICATE_TYPE_NEWBIE = 13;
	public const int DUPLICATE_TYPE_FIRST_WORLD = 14;
	public const int DUPLICATE_TYPE_WHEEL_WAR = 15;
	public const int DUPLICATE_TYPE_TIME_CAMPAIGN = 16;
	public const int DUPLICATE_TYPE_MULTIPLE_WHEEL_WAR = 17;
	public const int DUPLICATE_TYPE_TITLE = 18;
	public const int DUPLICATE_TYPE_MINE = 19;
	public const int DUPLICATE_TYPE_ACTION_TASK = 20;
	public const int DUPLICATE_TYPE_CITY_TASK = 21;
	public const int DUPLICATE_TYPE_BUDOKAI = 22;
	public const int DUPLICATE_TYPE_WORLD_ACTIVITY_MONSTER = 23;
	public const int DUPLICATE_TYPE_FAMILY_BOSS = 24;
	public const int DUPLICATE_TYPE_FAMILY_TASK = 25;
	public const int DUPLICATE_TYPE_FAMILY_RES_BOSS = 26;
	public const int DUPLICATE_TYPE_FAMILY_RES_PVP = 27;
	public const int DUPLICATE_TYPE_FAMILY_PVP = 28;
	public const int DUPLICATE_TYPE_EXPEDITION = 30;
	
	// 副本战斗类型定义
	public const int DUPLICATE_BATTLE_TYPE_NORMAL = 1;
	/// <summary>
	/// Battle type codes are not contiguous: they are 1 to 3, then 10, 11, 13 and 14.
	/// </summary>
	public const int DUPLICATE_BATTLE_TYPE_DEFINE = 2;
	public const int DUPLICATE_BATTLE_TYPE_DEFINE_NPC = 3;
	public const int DUPLICATE_BATTLE_TYPE_RESCUE_ROLE = 10;
	public const int DUPLICATE_BATTLE_TYPE_RESCUE_NPC = 11;
	public const int DUPLICATE_BATTLE_TYPE_PURSUIT = 13;
	public const int DUPLICATE_BATTLE_TYPE_ESCORT = 14;
	
	public const int NEED_FORCE_TYPE_NULL = 0;
	public const int NEED_FORCE_TYPE_PVE = 1;
	public const int NEED_FORCE_TYPE_PVP = 2;
	
	/// <summary>
	/// The win step has the value 2, the same as BUDOKAI_STEP_TWO.
	/// </summary>
	public const int BUDOKAI_WIN_STEP = 2;
	public const int BUDOKAI_STEP_ONE = 1;
	public const int BUDOKAI_STEP_TWO = 2;
	public const int BUDOKAI_STEP_THREE = 3;
	
	/// <summary>
	/// As with the budokai steps, the win step equals MULTIPLE_WHEEL_WAR_STEP_TWO.
	/// </summary>
	public const int MULTIPLE_WHEEL_WAR_WIN_STEP = 2;
	public const int MULTIPLE_WHEEL_WAR_STEP_ONE = 1;
	public const int MULTIPLE_WHEEL_WAR_STEP_TWO = 2;
	
	public const int DUPLICATE_TIME_UI_TYPE_NORMAL = 0;
	public const int DUPLICATE_TIME_UI_TYPE_PVP = 1;
	public const int DUPLICATE_TIME_UI_TYPE_COUNT_DOWN = 2;
	
	// 配置文件名
	public string strFileName = "duplicate_type.csv";
	
	// 副本数据
	private Dictionary<int, CDuplicateTypeUnitConfig> mapConfig = new Dictionary<int, CDuplicateTypeUnitConfig>();
	
	// 普通副本按章节分组（章节ID -> 副本序号 -> 数据）
	private Dictionary<int, Dictionary<int, CDuplicateTypeUnitConfig>> dicNormalChapter = new Dictionary<int, Dictionary<int, CDuplicateTypeUnitConfig>>();
	
	// 精英副本按章节分组（章节ID -> 副本序号 -> 数据）
	private Dictionary<int, Dictionary<int, CDuplicateTypeUnitConfig>> dicEssenseChapter = new Dictionary<int, Dictionary<int, CDuplicateTypeUnitConfig>>();
	
	/// <summary>
	/// All three tables start empty, so lookups find no rows until LoaderSuccess has filled them.
	/// </summary>
	public CDuplicateTypeConfig()
	{
		
	}
	
	/// <summary>
	/// 当前文件需要转化编码
	/// </summary>
	/// <returns>需要</returns>
	public bool IsNeedConvertEncoding()
	{
		return true;
	}
	
	/// <summary>
	/// 加载配置 
	/// </summary>
	public void LoaderConfig()
	{
		LoadConfigData(strFileName);
	}
	
	/// <summary>
	/// 加载配置成功
	/// </summary>
	/// <param name="strFileName">文件名</param>
	/// <param name="buf">内容</param>
	public void LoaderSuccess(string strFileName, byte[] buf)
	{
		CSVFileHelper helper = new CSVFileHelper();
		bool bRet = helper.open(buf);
		// A parse failure returns before anything is cleared, so the tables from the previous load
		// stay in use.
		if (!bRet) return;
		
		// The three tables are cleared together so the chapter groups never point at rows from an
		// earlier load.
		mapConfig.Clear();
		dicNormalChapter.Clear();
		dicEssenseChapter.Clear();
		
		// The helper's row key is not used. Each row's own nID, read by Init, becomes the table
		// key.
		foreach(KeyValuePair<int, CSVFileHelper.stTrunkData> pair in helper.mapData)
		{
			CDuplicateTypeUnitConfig unitConfig = new CDuplicateTypeUnitConfig();
			unitConfig.Init(pair.Value);
			AppendDuplicateData(unitConfig);
		}
		
		// This runs last because it follows nNextDuplicateID links across rows that must all be in
		// mapConfig already.
		SetEssenceIndex();
	}
	
	/// <summary>
	/// 增加副本数据
	/// </summary>
	/// <param name="unit">副本数据</param>
	public void AppendDuplicateData(CDuplicateTypeUnitConfig unit)
	{
		// A repeated nID replaces the earlier row in mapConfig. The earlier row can still remain
		// in a chapter group if its ChapterID or nDuplicateIndex differed.
		if (mapConfig.ContainsKey(unit.nID))
		{
			mapConfig[unit.nID] = unit;
		}
		else
		{
			mapConfig.Add(unit.nID, unit);
		}
		
		int nChapterID = unit.ChapterID;
		// dicChapter stays null for every type other than 0 and 1, so those rows live only in
		// mapConfig.
		Dictionary<int, CDuplicateTypeUnitConfig> dicChapter = null;
		
		if (unit.nType == DUPLICATE_TYPE_NORMAL)
		{
			if (dicNormalChapter.ContainsKey(nChapterID))
			{
				dicChapter = dicNormalChapter[nChapterID];
			}
			else
			{
				// A chapter group is created on the first row seen for that chapter.
				dicChapter = new Dictionary<int, CDuplicateTypeUnitConfig>();
				dicNormalChapter.Add(nChapterID, dicChapter);
			}
		}
		else if (unit.nType == DUPLICATE_TYPE_ESSENSE)
		{
			if (dicEssenseChapter.ContainsKey(nChapterID))
			{
				dicChapter = dicEssenseChapter[nChapterID];
			}
			else
			{
				dicChapter = new Dictionary<int, CDuplicateTypeUnitConfig>();
				dicEssenseChapter.Add(nChapterID, dicChapter);
			}
		}
		
		if (dicChapter != null)
		{
			// Within a chapter the key is nDuplicateIndex, so two rows sharing a chapter and an
			// index keep only the later one in the group, though both stay in mapConfig under
			// their IDs.
			if (dicChapter.ContainsKey(unit.nDuplicateIndex))
			{
				dicChapter[unit.nDuplicateIndex] = unit;
			}
			else
			{
				dicChapter.Add(unit.nDuplicateIndex, unit);
			}
		}
	}
	
	/// <summary>
	/// 沿下一副本链设置精英副本序号
	/// </summary>
	public void SetEssenceIndex()
	{
		// The walk starts at the fixed ID 701010 and numbers each row reached through
		// nNextDuplicateID as 1, 2, 3 and so on. For example, if 701010 links to X and X links to
		// 0, then 701010 gets 1 and X gets 2.
		int nDuplicateID = 701010;
		int nIndex = 1;
		
		while (true)
		{
			CDuplicateTypeUnitConfig config = GetDuplicateTypeByID(nDuplicateID);
			// The walk stops at an ID missing from the table. If the start ID itself is missing,
			// no row is numbered.
			if (config == null) break;
			
			config.SetEssenceIndex(nIndex);
			// A next ID of 0 ends the chain. The data must reach 0 or an unknown ID, since visited
			// IDs are not tracked.
			if (config.nNextDuplicateID == 0) break;
			
			nDuplicateID = config.nNextDuplicateID;
			nIndex++;
		}
	}
	
	/// <summary>
	/// 根据ID获取副本数据
	/// </summary>
	/// <param name="nID">副本ID</param>
	/// <returns>副本数据</returns>
	public CDuplicateTypeUnitConfig GetDuplicateTypeByID(int nID)
	{
		// Returns null for an unknown ID. The walks and queries in this class use that null as
		// their stop signal.
		if (mapConfig.ContainsKey(nID))
		{
			return mapConfig[nID];
		}
		
		return null;
	}
	
	/// <summary>
	/// 根据章节ID获取副本ID列表
	/// </summary>
	/// <param name="nChapterID">章节ID</param>
	/// <returns>副本ID列表</returns>
	public List<int> GetDuplicateIDByChapterID(int nChapterID)
	{
		List<int> listRet = new List<int>();
		// The start ID comes from CData.duplicate, not from this table. If that ID is not in
		// mapConfig, the result is an empty list.
		int nDuplicateID = CData.duplicate.GetChapterFirstDuplicateID(nChapterID);
		
		while (true)
		{
			CDuplicateTypeUnitConfig config = GetDuplicateTypeByID(nDuplicateID);
			if (config == null) break;
			
			listRet.Add(nDuplicateID);
			
			// The walk stops at a missing next row or when the next row's nChapterIndex differs,
			// so the list holds one linked run of rows that share nChapterIndex.
			CDuplicateTypeUnitConfig nextConfig = GetDuplicateTypeByID(config.nNextDuplicateID);
			if (nextConfig == null) break;
			if (config.nChapterIndex != nextConfig.nChapterIndex) break;
			
			nDuplicateID = nextConfig.nID;
		}
		
		return listRet;
	}
	
	/// <summary>
	/// 获取章节的副本数量
	/// </summary>
	/// <param name="nChapterID">章节ID</param>
	/// <returns>副本数量</returns>
	public int GetDuplicateCountByChapter(int nChapterID)
	{
		// Counts rows of every type whose ChapterID matches, not only normal ones, by scanning the
		// whole table.
		int nCount = 0;
		
		foreach(KeyValuePair<int, CDuplicateTypeUnitConfig> pair in mapConfig)
		{
			if (pair.Value.ChapterID == nChapterID)
			{
				nCount++;
			}
		}
		
		return nCount;
	}
	
	/// <summary>
	/// 获取章节最大星数
	/// </summary>
	/// <param name="nChapterID">章节ID</param>
	/// <returns>最大星数</returns>
	public int GetChapterMaxStarCount(int nChapterID)
	{
		// Three stars per counted duplicate: a chapter with 8 matching rows gives 24.
		return GetDuplicateCountByChapter(nChapterID) * 3;
	}
	
	/// <summary>
	/// 获取类型为DUPLICATE_TYPE_RANK_ACTIVITY的副本列表
	/// </summary>
	/// <returns>副本列表</returns>
	public List<CDuplicateTypeUnitConfig> GetMilitrayDuplicates()
	{
		List<CDuplicateTypeUnitConfig> listRet = new List<CDuplicateTypeUnitConfig>();
		
		// Rows come back in mapConfig enumeration order, not sorted by ID.
		foreach(CDuplicateTypeUnitConfig config in mapConfig.Values)
		{
			if (config.nType == DUPLICATE_TYPE_RANK_ACTIVITY)
			{
				listRet.Add(config);
			}
		}
		
		return listRet;
	}
	
	/// <summary>
	/// 获取下一个宝藏挑战副本ID
	/// </summary>
	/// <param name="nNowDuplicateID">当前副本ID</param>
	/// <returns>副本ID，没有则为0</returns>
	public int GetNextTreasureDuplicate(int nNowDuplicateID)
	{
		int nRet = 0;
		
		foreach(KeyValuePair<int, CDuplicateTypeUnitConfig> pair in mapConfig)
		{
			// Keeps the smallest treasure-challenge ID above nNowDuplicateID. With such IDs 800,
			// 805 and 812 and an input of 805, the result is 812; when none is larger, the result
			// is 0.
			if (pair.Value.nType == DUPLICATE_TYPE_TREASURE_CHALLENGE && pair.Key > nNowDuplicateID)
			{
				if (nRet == 0 || pair.Key < nRet)
				{
					nRet = pair.Key;
				}
			}
		}
		
		return nRet;
	}
	
	/// <summary>
	/// 获取章节第一个副本ID
	/// </summary>
	/// <param name="nChapterID">章节ID</param>
	/// <returns>副本ID，没有则为0</returns>
	public int GetFirstDuplicateIDByChapter(int nChapterID)
	{
		foreach(KeyValuePair<int, CDuplicateTypeUnitConfig> pair in mapConfig)
		{
			// Matches the argument against nChapterIndex, while the other chapter queries use
			// ChapterID. Returns the first index-1 row found in table enumeration order.
			if (pair.Value.nDuplicateIndex == 1 && pair.Value.nChapterIndex == nChapterID)
			{
				return pair.Value.nID;
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// 获取章节最后一个副本ID
	/// </summary>
	/// <param name="nChapterID">章节ID</param>
	/// <returns>副本ID，没有则为0</returns>
	public int GetChapterLastDuplicateID(int nChapterID)
	{
		int nRet = 0;
		int nMaxIndex = 0;
		
		foreach(KeyValuePair<int, CDuplicateTypeUnitConfig> pair in mapConfig)
		{
			// A row wins only if its index is above the running maximum. Rows with index 0 or less
			// are never returned, and on equal indices the row enumerated first is kept.
			if (pair.Value.ChapterID == nChapterID && pair.Value.nDuplicateIndex > nMaxIndex)
			{
				nRet = pair.Value.nID;
				nMaxIndex = pair.Value.nDuplicateIndex;
			}
		}
		
		return nRet;
	}
	
	/// <summary>
	/// 获取副本名称
	/// </summary>
	/// <param name="nDuplicateTypeID">副本ID</param>
	/// <returns>副本名称</returns>
	public string GetDuplicateNameByID(int nDuplicateTypeID)
	{
		if (mapConfig.ContainsKey(nDuplicateTypeID))
		{
			return mapConfig[nDuplicateTypeID].strName;
		}
		
		// An unknown ID yields an empty string rather than null.
		return string.Empty;
	}
	
	/// <summary>
	/// 获取副本消耗体力
	/// </summary>
	/// <param name="nDuplicateTypeID">副本ID</param>
	/// <returns>消耗体力</returns>
	public int GetStrengthUseByID(int nDuplicateTypeID)
	{
		if (mapConfig.ContainsKey(nDuplicateTypeID))
		{
			return mapConfig[nDuplicateTypeID].nStrengthReq;
		}
		
		// An unknown ID reports a cost of 0.
		return 0;
	}
	
	/// <summary>
	/// 是否是章节内最后一个副本点
	/// </summary>
	/// <param name="nDuplicatePointID">副本点ID</param>
	/// <returns>是否最后一个</returns>
	public bool IsLastDuplicatePointInChapter(int nDuplicatePointID)
	{
		// ID 0 is never treated as last.
		if (nDuplicatePointID == 0) return false;
		
		// The next point in the chapter is taken to be this ID plus 10, so 5020 is last only when
		// 5030 is absent. Any nonzero unknown ID also counts as last.
		CDuplicateTypeUnitConfig config = GetDuplicateTypeByID(nDuplicatePointID + 10);
		return config == null;
	}
	
	/// <summary>
	/// 是否是最后一个副本点
	/// </summary>
	/// <param name="nDuplicatePointID">副本点ID</param>
	/// <returns>是否最后一个</returns>
	public bool IsLastDuplicatePoint(int nDuplicatePointID)
	{
		if (IsLastDuplicatePointInChapter(nDuplicatePointID))
		{
			CDuplicateTypeUnitConfig config = GetDuplicateTypeByID(nDuplicatePointID);
			if (config != null)
			{
				// The next chapter's first point is built as (ChapterID + 1) * 1000 + 10; for
				// ChapterID 3 that is 4010. Only when that ID is missing is the point the last of
				// all.
				config = GetDuplicateTypeByID((config.ChapterID + 1) * 1000 + 10);
				if (config == null)
				{
					return true;
				}
			}
		}
		
		// Also false when the ID itself is unknown, even though IsLastDuplicatePointInChapter
		// returned true for it.
		return false;
	}
	
	/// <summary>
	/// 获取普通章节的副本列表（按序号排序）
	/// </summary>
	/// <param name="nChapterID">章节ID</param>
	/// <returns>副本列表</returns>
	public List<CDuplicateTypeUnitConfig> GetNormalChapterDuplicateList(int nChapterID)
	{
		List<CDuplicateTypeUnitConfig> listRet = new List<CDuplicateTypeUnitConfig>();
		
		if (dicNormalChapter.ContainsKey(nChapterID))
		{
			// The group's values are copied into a new list and sorted by nDuplicateIndex, so
			// callers can change the list without touching the group. An unknown chapter gives an
			// empty list.
			listRet = new List<CDuplicateTypeUnitConfig>(dicNormalChapter[nChapterID].Values);
			listRet.Sort(SortByIndex);
		}
		
		return listRet;
	}
	
	/// <summary>
	/// 获取精英章节的副本列表（按序号排序）
	/// </summary>
	/// <param name="nChapterID">章节ID</param>
	/// <returns>副本列表</returns>
	public List<CDuplicateTypeUnitConfig> GetEssenseChapterDuplicateList(int nChapterID)
	{
		List<CDuplicateTypeUnitConfig> listRet = new List<CDuplicateTypeUnitConfig>();
		
		if (dicEssenseChapter.ContainsKey(nChapterID))
		{
			listRet = new List<CDuplicateTypeUnitConfig>(dicEssenseChapter[nChapterID].Values);
			// Same copy-and-sort as the normal list, over dicEssenseChapter.
			listRet.Sort(SortByIndex);
		}
		
		return listRet;
	}
	
	/// <summary>
	/// 按副本序号排序
	/// </summary>
	private int SortByIndex(CDuplicateTypeUnitConfig cfg1, CDuplicateTypeUnitConfig cfg2)
	{
		// A null on either side compares as equal.
		if (cfg1 != null && cfg2 != null)
		{
			if (cfg1.nDuplicateIndex < cfg2.nDuplicateIndex) return -1;
			if (cfg1.nDuplicateIndex > cfg2.nDuplicateIndex) return 1;
		}
		
		return 0;
	}
	
	/// <summary>
	/// 获取下一个副本（同章节下一个，否则下一章节的第一个）
	/// </summary>
	/// <param name="nDuplicateID">副本ID</param>
	/// <returns>下一个副本，没有则为null</returns>
	public CDuplicateTypeUnitConfig GetNextDuplicateByID(int nDuplicateID)
	{
		CDuplicateTypeUnitConfig config = GetDuplicateTypeByID(nDuplicateID);
		if (config == null) return null;
		
		int nChapterID = config.ChapterID;
		// First tries index + 1 in the same chapter group, for example index 4 to index 5 in
		// chapter 2.
		int nNextIndex = config.nDuplicateIndex + 1;
		Dictionary<int, CDuplicateTypeUnitConfig> dicChapter = null;
		
		if (config.nType == DUPLICATE_TYPE_NORMAL)
		{
			if (dicNormalChapter.ContainsKey(nChapterID))
			{
				dicChapter = dicNormalChapter[nChapterID];
			}
		}
		else if (config.nType == DUPLICATE_TYPE_ESSENSE && dicEssenseChapter.ContainsKey(nChapterID))
		{
			dicChapter = dicEssenseChapter[nChapterID];
		}
		
		if (dicChapter != null && dicChapter.ContainsKey(nNextIndex))
		{
			return dicChapter[nNextIndex];
		}
		
		// Otherwise it moves to ChapterID + 1 only. If that chapter has no group, the result is
		// null even when a later chapter exists.
		nChapterID++;
		List<CDuplicateTypeUnitConfig> listNext = null;
		
		// Rows of any other type leave listNext null, so they never have a next duplicate.
		if (config.nType == DUPLICATE_TYPE_NORMAL)
		{
			listNext = GetNormalChapterDuplicateList(nChapterID);
		}
		else if (config.nType == DUPLICATE_TYPE_ESSENSE)
		{
			listNext = GetEssenseChapterDuplicateList(nChapterID);
		}
		
		if (listNext != null && listNext.Count > 0)
		{
			// The list is sorted, so element 0 is the lowest index in the next chapter, not
			// necessarily index 1.
			return listNext[0];
		}
		
		return null;
	}
	
	/// <summary>
	/// 获取普通副本最大章节ID
	/// </summary>
	public int GetNormalMaxChapterID()
	{
		// Returns 0 when no normal chapters are loaded. Chapter IDs of 0 or below never replace
		// the starting value.
		int nMax = 0;
		
		foreach(KeyValuePair<int, Dictionary<int, CDuplicateTypeUnitConfig>> pair in dicNormalChapter)
		{
			if (pair.Key > nMax)
			{
				nMax = pair.Key;
			}
		}
		
		return nMax;
	}
	
	/// <summary>
	/// 获取精英副本最大章节ID
	/// </summary>
	public int GetEssenceMaxChapterID()
	{
		// Same scan as the normal maximum, over the ESSENSE groups.
		int nMax = 0;
		
		foreach(KeyValuePair<int, Dictionary<int, CDuplicateTypeUnitConfig>> pair in dicEssenseChapter)
		{
			if (pair.Key > nMax)
			{
				nMax = pair.Key;
			}
		}
		
		return nMax;
	}
	
	/// <summary>
	/// 是否是最后一个副本
	/// </summary>
	/// <param name="nDuplicateID">副本ID</param>
	/// <returns>是否最后一个</returns>
	public bool IsLastDuplicate(int nDuplicateID)
	{
		// True for unknown IDs and for every type other than 0 and 1, since GetNextDuplicateByID
		// returns null for them.
		return GetNextDuplicateByID(nDuplicateID) == null;
	}
	
	/// <summary>
	/// 星级条件类型
	/// </summary>
	public enum TYPE_STAR
	{
		TYPE_STAR_REQ_KILL_MONSTER_AMOUNT = 1,
		TYPE_STAR_REQ_KILL_TARGET_MONSTER_ID = 2,
		TYPE_STAR_REQ_OPEN_BOX_AMOUNT = 3,
		TYPE_STAR_REQ_MY_DEFENSE_TOWER_BE_DESTROY_AMOUNT = 4,
		TYPE_STAR_REQ_MY_GENERALS_DIE_AMOUNT = 5,
		TYPE_STAR_REQ_CLEARANCE_TIME = 6,
		TYPE_STAR_REQ_GENERALS_LOWEST_LIFE_PERCENT = 7,
		TYPE_STAR_REQ_DESTROY_TARGET_BUILDING_AMOUNT = 8,
		TYPE_STAR_REQ_USE_GENERALS_AMOUNT = 20,
		TYPE_STAR_REQ_RESCUE_GENERALS_USE_TIME = 21,
		TYPE_STAR_REQ_NPC_GENERALS_LOWEST_LIFE_PERCENT = 30,
		TYPE_STAR_REQ_NPC_NOT_DIE = 31,
		TYPE_STAR_REQ_NPC_FRIEND_ALIVE_AMOUNT = 32,
	}
}
