/*
 * Plain data classes with public fields and no methods, for player, map, rank, shop, task, battle
 * and other game records. Each nested enum names the codes that a sibling byte, short or int field
 * carries, but no field is typed as an enum, so values are cast in and out. Each List field starts
 * as an empty list. Count fields such as ucAmount or nAmount are stored apart from those lists,
 * and nothing here keeps them equal to Count. Several classes declare a FLAG enum (0 = more to
 * come, 1 = last) for chunked lists, and a byte ucEndFlag holds it where the class has one.
 */
namespace Network
{
	/// <summary>
	/// Records a change to one player attribute: usAttribType selects which attribute and nData
	/// carries its value.
	/// </summary>
	public class stPlayerAttribChange
	{
		/// <summary>
		/// Codes are sparse, not a dense range: 0x9, 0x12, 0x13, 0x15 and 0x18 have no member, and
		/// the last entry jumps from 0x28 to 0x64 (100). A range check like "between first and
		/// last" would therefore accept unnamed codes.
		/// </summary>
		public enum TYPE
		{
			ATTRIB_TYPE_MONEY = 0x1,
			ATTRIB_TYPE_EMONEY = 0x2,
			ATTRIB_TYPE_STRENGTH = 0x3,
			ATTRIB_TYPE_CORPS_DONATE = 0x4,
			ATTRIB_TYPE_LEV = 0x5,
			ATTRIB_TYPE_EXP = 0x6,
			ATTRIB_TYPE_EMONEY_PAY = 0x7,
			ATTRIB_TYPE_VIP = 0x8,
			ATTRIB_TYPE_ARENA_SCORE = 0xa,
			ATTRIB_TYPE_PROACTIVE_POINT = 0xb,
			ATTRIB_TYPE_WONDER_POINT = 0xc,
			ATTRIB_TYPE_FRIEND_LEV = 0xd,
			ATTRIB_TYPE_FRIEND_EXP = 0xe,
			ATTRIB_TYPE_ARMY_SCIENCE_POINT = 0xf,
			ATTRIB_TYPE_BLESS = 0x10,
			ATTRIB_TYPE_ACHIEVEMENT_COMPLETE_TIMES = 0x11,
			ATTRIB_TYPE_TITLE = 0x14,
			ATTRIB_TYPE_OFFICAL_MONEY = 0x16,
			ATTRIB_TYPE_GENERALS_POINT = 0x17,
			ATTRIB_TYPE_EXPEDITION_SCORE = 0x19,
			ATTRIB_TYPE_TITLE_STATE_EXP = 0x1a,
			ATTRIB_TYPE_HONOR_LAND = 0x1b,
			ATTRIB_TYPE_HONOR_WATER = 0x1c,
			ATTRIB_TYPE_HONOR_SEA = 0x1d,
			ATTRIB_TYPE_HONOR_WINE = 0x1e,
			ATTRIB_TYPE_HONOR_MOUNTAIN = 0x1f,
			ATTRIB_TYPE_HONOR_CLOUD = 0x20,
			ATTRIB_TYPE_GOLD_HEART = 0x21,
			ATTRIB_TYPE_GOLD_HEART_EXP = 0x22,
			ATTRIB_TYPE_TALENT = 0x23,
			ATTRIB_TYPE_TALENT_LAST_RECOVER_TIME = 0x24,
			ATTRIB_TYPE_PHALANX_ROW_LEV_1 = 0x25,
			ATTRIB_TYPE_PHALANX_ROW_LEV_2 = 0x26,
			ATTRIB_TYPE_PHALANX_ROW_LEV_3 = 0x27,
			ATTRIB_TYPE_MAIN_BATTLE_FORCE = 0x28,
			ATTRIB_TYPE_SKILL_POINT = 0x64,
		}

		/// <summary>
		/// Holds a TYPE code as a 16-bit short, so it needs an explicit cast. The largest code,
		/// 0x64 = 100, fits easily.
		/// </summary>
		public short usAttribType;
		public int nData;
	}

	/// <summary>
	/// Flat snapshot of a player's account state in one record, with one field per value. Many
	/// fields mirror the codes in stPlayerAttribChange.TYPE, such as money, level, exp and VIP.
	/// </summary>
	public class stPlayerInfo
	{
		/// <summary>
		/// Account and corps IDs are 64-bit longs, while most counters here are 32-bit ints.
		/// </summary>
		public long nAccountID;
		public int nLev;
		public int nExp;
		public int nFace;
		public int nCorpsDonate;
		public int nMoney;
		public int nEmoney;
		public int nEMoneyPay;
		public int nVip;
		public int nArenaScore;
		public int nStrength;
		public int nSignTimes;
		public int nSkillPoint;
		public int nDrawItemFreeTime;
		public int nDrawGeneralsFreeTime;
		public int nProactivePoint;
		public int nEnsureGeneralsFlag;
		public int nMapID;
		public long nCorpsID;
		public int nCorpFireMapID;
		public string strPlayerName;
		public string strNewGuideProcess;
		public int nBlessValue;
		public int nWonderPoint;
		public int nNewbieGuideFlag;
		public int nFriendLev;
		public int nFriendExp;
		public int nArmySciencePoint;
		public int nAutoBattle;
		public int nTitle;
		public int nTitleStateExp;
		public int nOfficalMoney;
		public int nAchievementCompleteTimes;
		public int nWorldGeneralsTypeID;
		public int nWorldSkin;
		public string strAccountName;
		public int nGeneralsPoint;
		public int nExpeditionScore;
		public int nServerTime;
	}

	public class stPlayerMapOpt
	{
		/// <summary>
		/// Only values 0, 1 and 3 are named. TYPE_ENTER_MAP and TYPE_LEAVE_MAP take 0 and 1
		/// implicitly, value 2 has no member, and TYPE_UPDATE is set to 3 explicitly.
		/// </summary>
		public enum TYPE
		{
			TYPE_ENTER_MAP,
			TYPE_LEAVE_MAP,
			TYPE_UPDATE = 3
		}

		/// <summary>
		/// Byte slot for a TYPE value, cast from the enum.
		/// </summary>
		public byte ucType;
		public long nPlayerID;
		public int nMapID;
		public int nPosX;
		public int nPosY;
		public int nPosZ;
		/// <summary>
		/// Direction and link ID are 16-bit shorts, so each is limited to -32768..32767.
		/// </summary>
		public short usDirection;
		public short usLinkID;
		public byte ucStatus;
		public int nGeneralsTypeID;
		public int nGeneralsSkinID;
		public int nVipLev;
		public int nUserLev;
		public int nTitle;
		public int nMountID;
		public long nCorpsID;
		public string strPlayerName;
		public string strCorpName;
	}

	/// <summary>
	/// Position update with the same ID, map and coordinate fields as stPlayerMapOpt, minus the
	/// display data.
	/// </summary>
	public class stPlayerMove
	{
		public long nPlayerID;
		public int nMapID;
		public int nPosX;
		public int nPosY;
		public int nPosZ;
		public short usDirection;
	}

	public class stQueryArenaKernel
	{
		public System.Collections.Generic.List<stQueryArenaKernelSub> lstList = new System.Collections.Generic.List<stQueryArenaKernelSub>();
	}

	public class stQueryChapterInfo
	{
		/// <summary>
		/// Implicit values: DUPLICATE_TYPE_NORMAL = 0, DUPLICATE_TYPE_ESSENSE = 1. This enum is
		/// stored in the byte ucDuplciateType below.
		/// </summary>
		public enum TYPE
		{
			DUPLICATE_TYPE_NORMAL,
			DUPLICATE_TYPE_ESSENSE
		}

		public byte ucDuplciateType;
		public System.Collections.Generic.List<stQueryChapterInfoSub> listInfo = new System.Collections.Generic.List<stQueryChapterInfoSub>();
	}

	public class stQueryCityTask
	{
		/// <summary>
		/// FLAG is declared here, but the class has no end-flag field to hold it.
		/// </summary>
		public enum FLAG
		{
			FLAG_MSG_NOT_END,
			FLAG_MSG_END
		}

		/// <summary>
		/// Implicit values run 0..4 in declaration order, so CITY_TASK_PUBLISH_COMPLETE = 4.
		/// Inserting a member anywhere but the end renumbers those after it.
		/// </summary>
		public enum PUBLISH_STATE
		{
			CITY_TASK_CAN_PUBLISH,
			CITY_TASK_PUBLISH,
			CITY_TASK_PUBLISH_ACCEPT,
			CITY_TASK_PUBLISH_INIT,
			CITY_TASK_PUBLISH_COMPLETE
		}

		/// <summary>
		/// Byte count, limited to 0..255, kept separately from taskList.Count.
		/// </summary>
		public byte ucAmount;
		public System.Collections.Generic.List<stCityTaskSub> taskList = new System.Collections.Generic.List<stCityTaskSub>();
	}

	public class stQueryCityTaskProcess
	{
		public enum FLAG
		{
			FLAG_MSG_NOT_END,
			FLAG_MSG_END
		}

		public int nPublishID;
		public byte ucAmount;
		public System.Collections.Generic.List<stCityTaskProcessSub> infoList = new System.Collections.Generic.List<stCityTaskProcessSub>();
	}

	public class stQueryCorpsResource
	{
		/// <summary>
		/// QUERY = 0 and ADD = 1. ucAddition holds one of these as a byte.
		/// </summary>
		public enum ADDITION
		{
			QUERY,
			ADD
		}

		public byte ucAddition;
		public int nAmount;
		public System.Collections.Generic.List<stQueryCorpsResourceSub> subList = new System.Collections.Generic.List<stQueryCorpsResourceSub>();
	}

	public class stQueryCorpsResourceCanFight
	{
		public int nAmount;
		public System.Collections.Generic.List<stQueryCorpsResourceCanFightSub> subList = new System.Collections.Generic.List<stQueryCorpsResourceCanFightSub>();
	}

	public class stQueryCorpsResourceRank
	{
		public enum FLAG
		{
			FLAG_MSG_NOT_END,
			FLAG_MSG_END
		}

		/// <summary>
		/// Rank and score sit beside the chunked subList, and ucEndFlag says whether this is the
		/// last chunk (FLAG_MSG_END = 1).
		/// </summary>
		public int nRank;
		public int nScore;
		public byte ucEndFlag;
		public int nAmount;
		public System.Collections.Generic.List<stQueryCorpsResourceRankSub> subList = new System.Collections.Generic.List<stQueryCorpsResourceRankSub>();
	}

	public class stQueryDrunkeryInfo
	{
		public int nCityID;
		public int nGeneralsFragment;
		/// <summary>
		/// Unlike the other uc-prefixed fields in this file, this one is a 32-bit int, not a byte.
		/// </summary>
		public int ucType;
		public int nValue;
		public byte ucBigTimes;
		public byte ucLittleTimes;
		public byte ucSureWinTimes;
		public int nWinFlag;
		public int nAwardFlag;
		public int nLucketDrawID;
	}

	public class stQueryExpeditionOtherPlayerInfo
	{
		public int nDuplicateID;
		/// <summary>
		/// 64-bit user ID alongside a 32-bit duplicate ID, level and force.
		/// </summary>
		public long n64UserID;
		public int nUserLev;
		public string strPlayerName;
		public int nForce;
		public System.Collections.Generic.List<stQueryExpeditionOtherPlayerInfoSub> lstSubInfo = new System.Collections.Generic.List<stQueryExpeditionOtherPlayerInfoSub>();
	}

	public class stQueryGeneralsLeftLife
	{
		/// <summary>
		/// Starts at 1, so TYPE_TREASURE = 1, TYPE_TREASURE_MONSTER = 2 and TYPE_CORPS_BATTLE = 3.
		/// A zero ucType matches no member.
		/// </summary>
		public enum TYPE
		{
			TYPE_TREASURE = 1,
			TYPE_TREASURE_MONSTER,
			TYPE_CORPS_BATTLE
		}

		public byte ucType;
		public byte ucAmount;
		public System.Collections.Generic.List<stGeneralLeftLife> m_lstUnit = new System.Collections.Generic.List<stGeneralLeftLife>();
	}

	/// <summary>
	/// Per-general life entry used by stQueryGeneralsLeftLife.m_lstUnit: current and maximum life,
	/// plus a die time stored as an int.
	/// </summary>
	public class stGeneralLeftLife
	{
		public long n64GeneralsID;
		public int nLife;
		public int nMaxLife;
		public int nDieTime;
	}

	public class stQueryGeneralsRoleSkin
	{
		public long nGeneralID;
		public System.Collections.Generic.List<int> listSkinID = new System.Collections.Generic.List<int>();
	}

	public class stQueryLuckyDrawLog
	{
		/// <summary>
		/// Begin and end type IDs bound a span of lucky-draw types, and the entries go in subList.
		/// </summary>
		public int nLuckyDrawTypeBegin;
		public int nLuckyDrawTypeEnd;
		public byte ucAmount;
		public System.Collections.Generic.List<stQueryLuckDrawLogSub> subList = new System.Collections.Generic.List<stQueryLuckDrawLogSub>();
	}

	public class stQueryRecommend
	{
		public byte ucAmount;
		public System.Collections.Generic.List<stQueryRecommendUnitData> userList = new System.Collections.Generic.List<stQueryRecommendUnitData>();
	}

	public class stQueryShopItemOpt
	{
		public byte ucShopType;
		/// <summary>
		/// Refresh time is a plain int, with no time type attached.
		/// </summary>
		public int nRefreshTime;
		public System.Collections.Generic.List<stShopItemSub> shop_item_list = new System.Collections.Generic.List<stShopItemSub>();
	}

	public class stQueryTitleRightExtension
	{
		/// <summary>
		/// nAmount is a separate count that has no link to idList.Count.
		/// </summary>
		public int nAmount;
		public System.Collections.Generic.List<int> idList = new System.Collections.Generic.List<int>();
	}

	public class stQueryUserBuyShop
	{
		public byte ucShopType;
		public int nAmount;
		public System.Collections.Generic.List<stQueryUserBuyShopSub> itemList = new System.Collections.Generic.List<stQueryUserBuyShopSub>();
	}

	public class stQueryUserCorpsResource
	{
		public enum ADDITION
		{
			QUERY,
			ADD
		}

		/// <summary>
		/// Same QUERY = 0 / ADD = 1 scheme as stQueryCorpsResource, but at user level.
		/// </summary>
		public byte ucAddition;
		public int nAmount;
		public System.Collections.Generic.List<stQueryUserCorpsResourceSub> subList = new System.Collections.Generic.List<stQueryUserCorpsResourceSub>();
	}

	public class stQueryUserCorpsResourceRank
	{
		public enum FLAG
		{
			FLAG_MSG_NOT_END,
			FLAG_MSG_END
		}

		public int nRank;
		public int nScore;
		public byte ucEndFlag;
		public int nAmount;
		public System.Collections.Generic.List<stQueryUserCorpsResourceRankSub> subList = new System.Collections.Generic.List<stQueryUserCorpsResourceRankSub>();
	}

	/// <summary>
	/// Only an enum lives here: USER_RELATION_FRIEND = 0, USER_RELATION_BLACK = 1.
	/// </summary>
	public class stQueryUserRelationOpt
	{
		public enum TYPE
		{
			USER_RELATION_FRIEND,
			USER_RELATION_BLACK
		}
	}

	public class stQueryUserTradeInfo
	{
		public int nBuyCityID;
		public int nSaleCityID;
		public int nGoodsID;
		public int nNewsLev;
		public int nTradeBuyTimes;
		public int nTradeRefreshTimes;
	}

	/// <summary>
	/// One rank row. nValue and nValue2 are generic slots whose meaning depends on the rank type in
	/// the enclosing list.
	/// </summary>
	public class stRankInfo
	{
		public int nRank;
		public int nValue;
		public int nValue2;
		public long userID;
		public int nUserLookface;
		public int nUserLev;
		public int nCorpMemberAmount;
		public int nCorpMemberLimit;
		public string userName;
		public string strCorpName;
		/// <summary>
		/// Fixed length of 3. Until assigned, each slot holds the element type's default value.
		/// </summary>
		public stRankListSub[] rank_list_sub_arr = new stRankListSub[3];
	}

	public class stRankList
	{
		public enum FLAG
		{
			FLAG_MSG_NOT_END,
			FLAG_MSG_END
		}

		/// <summary>
		/// Byte slot for an stRankOpt.TYPE code, cast from that enum.
		/// </summary>
		public byte ucRankType;
		public int typeValue;
		public int nValue2;
		public byte ucEndFlag;
		/// <summary>
		/// Current and previous rank sit next to each other, so the difference can be computed from
		/// one record.
		/// </summary>
		public int currentRank;
		public int oldRank;
		public System.Collections.Generic.List<stRankInfo> rankList = new System.Collections.Generic.List<stRankInfo>();
	}

	public class stRankOpt
	{
		/// <summary>
		/// Codes 0x7 through 0xb are unnamed, so the values jump from RANK_TYPE_ARENA = 6 to
		/// RANK_TYPE_CORPS = 12. The highest, RANK_TYPE_ACTIVITY_SCORE = 0x1e = 30, still fits the
		/// byte ucRankType.
		/// </summary>
		public enum TYPE
		{
			RANK_TYPE_GENERALS_FORCE = 0x1,
			RANK_TYPE_PLAYER_LEVEL = 0x2,
			RANK_TYPE_TREASURE_ACTIVE = 0x3,
			RANK_TYPE_GONG_XUN = 0x4,
			RANK_TYPE_DUPLICATE_STAR = 0x5,
			RANK_TYPE_ARENA = 0x6,
			RANK_TYPE_CORPS = 0xc,
			RANK_TYPE_ZHEN_FA = 0xd,
			RANK_TYPE_HONOR_LAND = 0xe,
			RANK_TYPE_HONOR_WATER = 0xf,
			RANK_TYPE_HONOR_SEA = 0x10,
			RANK_TYPE_HONOR_WINE = 0x11,
			RANK_TYPE_HONOR_MOUNTAIN = 0x12,
			RANK_TYPE_HONOR_CLOUD = 0x13,
			RANK_TYPE_CORPS_FORCE = 0x14,
			RANK_TYPE_OPEN_SVR_EMONEY_SPEND = 0x15,
			RANK_TYPE_OPEN_SVR_GENERALS_FORCE = 0x16,
			RANK_TYPE_LEAGUE_BRONZE = 0x17,
			RANK_TYPE_LEAGUE_SILVER = 0x18,
			RANK_TYPE_LEAGUE_GOLD = 0x19,
			RANK_TYPE_LEAGUE_PLATINUM = 0x1a,
			RANK_TYPE_LEAGUE_KING = 0x1b,
			RANK_TYPE_GENERAL_FORCE = 0x1c,
			RANK_TYPE_RANK_DUPLICATE = 0x1d,
			RANK_TYPE_ACTIVITY_SCORE = 0x1e
		}
	}

	public class stRechargeBuySuccess
	{
		public int nRechargeID;
		public int nEMoney;
		/// <summary>
		/// The order ID is a string, while the recharge ID and e-money amount are ints.
		/// </summary>
		public string strOrderID;
	}

	public class stRedPacket
	{
		/// <summary>
		/// Implicit values 0..4, from ACT_QUERY_ME = 0 to ACT_QUERY_SPLIT = 4, stored in ucActType.
		/// </summary>
		public enum TYPE
		{
			ACT_QUERY_ME,
			ACT_QUERY_CORPS,
			ACT_PAY,
			ACT_SPLIT,
			ACT_QUERY_SPLIT
		}

		public byte ucActType;
		/// <summary>
		/// Generic payload slots: one 64-bit and two 32-bit values whose meaning depends on
		/// ucActType.
		/// </summary>
		public long n64Data;
		public int nData;
		public int nData2;
	}

	public class stRedPacketCorps
	{
		public string strName;
		public byte ucEnd;
		public System.Collections.Generic.List<stRedPacketInofSub> lstRedPacketCorps = new System.Collections.Generic.List<stRedPacketInofSub>();
	}

	public class stRedPacketMine
	{
		public byte ucEnd;
		public System.Collections.Generic.List<stRedPacketInofSub> lstRedPacketMine = new System.Collections.Generic.List<stRedPacketInofSub>();
	}

	public class stRedPacketSplit
	{
		public byte ucEnd;
		/// <summary>
		/// Totals and remainders are paired: nTotalEmoney with nRemainEmoney, and the byte
		/// ucTotalSplit with ucRemainSplit, so split counts are limited to 0..255.
		/// </summary>
		public int nTotalEmoney;
		public int nRemainEmoney;
		public byte ucTotalSplit;
		public byte ucRemainSplit;
		public System.Collections.Generic.List<stRedPacketSplitSub> lstRedPacketSplit = new System.Collections.Generic.List<stRedPacketSplitSub>();
	}

	public class stRefreshArenaRank
	{
		public System.Collections.Generic.List<stPlayerInfoSub> playerList = new System.Collections.Generic.List<stPlayerInfoSub>();
	}

	public class stRefreshArenaRankOpt
	{
		public enum TYPE
		{
			/// <summary>
			/// TYPE_NORMAL = 1 and TYPE_PROMOTION = 2, and 0 is unnamed.
			/// </summary>
			TYPE_NORMAL = 1,
			TYPE_PROMOTION
		}

		public byte ucActType;
		public System.Collections.Generic.List<stPlayerInfoSub> competitor_line_list = new System.Collections.Generic.List<stPlayerInfoSub>();
	}

	public class stRegister
	{
		/// <summary>
		/// Value 0 is the request (TYPE_REGISTER) and 1..4 are outcomes. For example, a repeated
		/// name maps to TYPE_REGISTER_FAIL_NAMEIREPEAT = 4.
		/// </summary>
		public enum TYPE
		{
			TYPE_REGISTER,
			TYPE_REGISTER_SUCCESS,
			TYPE_REGISTER_FAIL_NAMELENGTHLIMIT,
			TYPE_REGISTER_FAIL_NAMEILLEGAL,
			TYPE_REGISTER_FAIL_NAMEIREPEAT
		}

		public byte ucType;
		public int nRoleType;
		public int nFace;
		public string strPlayerName;
		public string strLoginInfo;
	}

	public class stRoleAttribute
	{
		/// <summary>
		/// Starts at 1 and runs to GENERALS_ATTRIBUTE_WEAPON_LEV = 6.
		/// </summary>
		public enum TYPE
		{
			GENERALS_ATTRIBUTE_LEV = 0x1,
			GENERALS_ATTRIBUTE_EXP,
			GENERALS_ATTRIBUTE_RANK_EXP,
			GENERALS_ATTRIBUTE_RANK_LEV,
			GENERALS_ATTRIBUTE_WEAPON_EXP,
			GENERALS_ATTRIBUTE_WEAPON_LEV
		}

		public byte ucActionType;
		public long nGeneralsID;
		public int nData;
		/// <summary>
		/// Secondary value paired with nData, with meaning set by ucActionType.
		/// </summary>
		public int nDataExtra;
	}

	public class stRoleForce
	{
		public int nDuplicateTypeID;
		public byte bFlag;
		public System.Collections.Generic.List<stRoleForceSub> lstList = new System.Collections.Generic.List<stRoleForceSub>();
	}

	public class stRoleFragmentListInfo
	{
		public enum FLAG
		{
			FLAG_MSG_NOT_END,
			FLAG_MSG_END
		}

		public int nDataAddition;
		public byte ucEndFlag;
		public System.Collections.Generic.List<stRoleFragmentListInfoSub> lstList = new System.Collections.Generic.List<stRoleFragmentListInfoSub>();
	}

	/// <summary>
	/// One int per combat stat for a single general of one user, with both IDs as 64-bit longs.
	/// </summary>
	public class stRoleFullAttrib
	{
		public long nUserID;
		public long nGeneralsID;
		public int nDuplicateType;
		public int nLife;
		public int nMoveSpeed;
		public int nPhysicalAttack;
		public int nMagicAttack;
		public int nPhysicalDefense;
		public int nMagicDefense;
		public int nPhysicalThrough;
		public int nMagicThrough;
		public int nCrit;
		public int nCounterCrit;
		public int nCritDamage;
		public int nHit;
		public int nDoge;
		public int nPhysicalVampire;
		public int nMagicVampire;
		public int nAttackSpeed;
		public int nSkillCoolTime;
		public int nNormalAttackAddition;
		public int nPhysicalProtective;
		public int nMagicProtective;
		public int nPhysicalDamageRebound;
		public int nMagicDamageRebound;
		public int nLifeCover;
	}

	public class stRoleList
	{
		public enum FLAG
		{
			FLAG_MSG_NOT_END,
			FLAG_MSG_END
		}

		public int nDataAddition;
		public byte ucEndFlag;
		public System.Collections.Generic.List<stRoleListSub> lstList = new System.Collections.Generic.List<stRoleListSub>();
	}

	public class stRoleOpt
	{
		/// <summary>
		/// Declaration order is not numeric order. Entries 1..9 run implicitly, then ADVANCED = 23,
		/// SKILL_UPGRADE = 24, SKILL_POINT_BUY = 25, CHANGE_ARMY = 27, TRANSFER_LEV = 28 and
		/// TRANSFER_RANK_LEV = 29. TRANSFER_ALL resets to 10 and COMPOSE to 11, so the following
		/// members count 12..17. SKIN_ACTIVE_TO_CLIENT = 19 then gives 20 and 21. Values 18, 22 and
		/// 26 have no member. Adding an implicit entry after any explicit one takes the next number
		/// after it and can collide with a later group.
		/// </summary>
		public enum TYPE
		{
			ACT_GENERALS_STAR_UPGRADE = 1,
			ACT_GENERALS_RANK_UPGRADE,
			ACT_GENERALS_LEV_UPGRADE,
			ACT_GENERALS_LEV_UPGRADE_ONE_KEY,
			ACT_GENERALS_PHALANX_ACTIVE,
			ACT_GENERALS_PHALANX_LEV_UPDATE,
			ACT_GENERALS_ORIGINAL_BACK,
			ACT_GENERALS_ORIGINAL_ITEM_BACK,
			ACT_GENERALS_MAP,
			ACT_GENERALS_ADVANCED = 23,
			ACT_GENERALS_SKILL_UPGRADE,
			ACT_GENERALS_SKILL_POINT_BUY,
			ACT_GENERALS_CHANGE_ARMY = 27,
			ACT_GENERALS_TRANSFER_LEV,
			ACT_GENERALS_TRANSFER_RANK_LEV,
			ACT_GENERALS_TRANSFER_ALL = 10,
			ACT_GENERALS_COMPOSE = 0xb,
			ACT_GENERALS_FRAGMENT_RANK_CONVERT,
			ACT_GENERALS_COMMON_RANK_CONVERT,
			ACT_GENERALS_CHANGE_SKIN,
			ACT_GENERALS_BUY_SKIN,
			ACT_GENERALS_WEAPON_UPDATE,
			ACT_GENERALS_SAVE_WORLD_SKIN,
			ACT_GENERALS_SKIN_ACTIVE_TO_CLIENT = 19,
			ACT_GENERALS_WEAPON_ACTIVE_TO_CLIENT,
			ACT_GENERALS_FATE_ACTIVE
		}

		public byte ucActionType;
		public long nGeneralsID;
		/// <summary>
		/// Here nData is a 64-bit long, unlike the int nData in stRoleAttribute.
		/// </summary>
		public long nData;
		public int nDataAdd;
	}

	public class stConfigInfo
	{
		/// <summary>
		/// Count stored apart from m_lstConfig.
		/// </summary>
		public int nAmount;
		public System.Collections.Generic.List<stServerConfig> m_lstConfig = new System.Collections.Generic.List<stServerConfig>();
	}

	/// <summary>
	/// One config row: a type code and five generic int slots whose meaning depends on nType.
	/// </summary>
	public class stServerConfig
	{
		public int nType;
		public int nData1;
		public int nData2;
		public int nData3;
		public int nData4;
		public int nData5;
	}

	public class stSetBattleGenerals
	{
		public enum FLAG
		{
			FLAG_MSG_NOT_END,
			FLAG_MSG_END
		}

		public byte ucEndFlag;
		public System.Collections.Generic.List<stSetBattleGeneralsSub> lstList = new System.Collections.Generic.List<stSetBattleGeneralsSub>();
	}

	public class stShopItemOpt
	{
		public enum TYPE
		{
			/// <summary>
			/// Starts at 1: ACT_SHOP_ITEM_REFRESH = 1, ACT_SHOP_ITEM_BUY = 2, ACT_SHOP_NEW_SYR_BUY
			/// = 3.
			/// </summary>
			ACT_SHOP_ITEM_REFRESH = 1,
			ACT_SHOP_ITEM_BUY,
			ACT_SHOP_NEW_SYR_BUY
		}

		public byte ucActType;
		public byte ucShopType;
		public int nShopItemID;
		public int nItemTypeID;
		public int nBuyTimes;
	}

	public class stSignInfo
	{
		public int nTodaySign;
		public int nSignAward;
		public int nRunningDays;
		public int nRuninngDaysAward;
	}

	public class stSignOpt
	{
		public enum TYPE
		{
			/// <summary>
			/// Starts at 1, running to ACT_DAYS_REPLENISH_SIGN = 3.
			/// </summary>
			ACT_DAYS_SIGN = 1,
			ACT_DAYS_RUNING_SIGN,
			ACT_DAYS_REPLENISH_SIGN
		}

		public byte ucActType;
		public int nSignDay;
		public int nSignAward;
	}

	public class stSingleBattle
	{
		/// <summary>
		/// Three byte flags and a 16-bit size sit ahead of the battle message string.
		/// </summary>
		public byte ucSetInfo;
		public byte ucType;
		public byte ucBtFlag;
		public int nBattleID;
		public int nID;
		/// <summary>
		/// usSize is a short stored alongside szbattleMsg, and nothing here ties it to the string's
		/// length.
		/// </summary>
		public short usSize;
		public string szbattleMsg;
	}

	public class stStrengthOpt
	{
		public enum TYPE
		{
			/// <summary>
			/// Implicit values 0..8: strength buying and present operations come first, then
			/// OPERATE_PROACTIVE_BUY = 7 and OPERATE_PROACTIVE_QUERY_BUY_TIMES = 8.
			/// </summary>
			OPERATE_STRENGTH_BUY,
			OPERATE_STRENGTH_PRESENT_START,
			OPERATE_STRENGTH_PRESENT_OVER,
			OPERATE_STRENGTH_PRESENT_QUERY_STATE,
			OPERATE_STRENGTH_PRESENT_GET,
			OPERATE_STRENGTH_PRESENT_REPAIR,
			OPERATE_STRENGTH_QUERY_BUY_TIMES,
			OPERATE_PROACTIVE_BUY,
			OPERATE_PROACTIVE_QUERY_BUY_TIMES
		}

		public enum STRENGTH_GET_FLAG
		{
			/// <summary>
			/// NONE = 0 and GET = 1, small enough for the byte data slots below.
			/// </summary>
			STRENGTH_GET_FLAG_NONE,
			STRENGTH_GET_FLAG_GET
		}

		public byte ucOperateType;
		/// <summary>
		/// Both data slots are bytes, so each value must fit 0..255.
		/// </summary>
		public byte ucData1;
		public byte ucData2;
	}

	public class stTalentOpt
	{
		public enum ACTIVE_TYPE
		{
			/// <summary>
			/// Implicit values 0..3, with ACT_TALENT_ASSIGN_QUICK = 3.
			/// </summary>
			ACT_TALENT_QUERY,
			ACT_TALENT_ASSIGN,
			ACT_TALENT_BUY,
			ACT_TALENT_ASSIGN_QUICK
		}

		public byte ucType;
		public long nRoleID;
		public int nData1;
		public int nData2;
	}

	public class stTaskInfo
	{
		public long taskID;
		public int nTaskTemplateID;
		public int nData1;
		public int nData2;
		public int nData3;
		public int nData4;
		/// <summary>
		/// Completion is a byte flag, not a bool.
		/// </summary>
		public byte ucComplete;
		public int nTime;
		public string strUserName;
	}

	public class stTaskList
	{
		public enum FLAG
		{
			FLAG_MSG_NOT_END,
			FLAG_MSG_END
		}

		public int nDataAddition;
		public byte ucEndFlag;
		public System.Collections.Generic.List<stTaskInfo> taskList = new System.Collections.Generic.List<stTaskInfo>();
	}

	public class stTaskOpt
	{
		/// <summary>
		/// Every member is implicit, from ACT_TASK_QUERY = 0 through ACT_CITY_TASK_QUICK_COMPLETE =
		/// 27. For example, ACT_CITY_TASK_PUBLISH is the fifteenth entry and equals 14. Any
		/// insertion or reordering shifts every later code.
		/// </summary>
		public enum TYPE
		{
			ACT_TASK_QUERY,
			ACT_TASK_COMPLATE,
			ACT_TASK_DATA_SYNC,
			ACT_TASK_INTERGARL_QUERY,
			ACT_TASK_INTERGARL_AWARD,
			ACT_TASK_PROACTIVE_POINT_QUERY,
			ACT_TASK_PROACTIVE_REFRESH,
			ACT_TASK_PROACTIVE_AWARD,
			ACT_TASK_PROACTIVE_DROP,
			ACT_TASK_PROACTIVE_EXECUTE,
			ACT_TASK_MAP_EVENT_GET,
			ACT_TASK_CORPS_QUICKLY_COMPLETE,
			ACT_TASK_CORPS_QUICKLY_COMPLETE_ALL,
			ACT_CITY_TASK_QUERY_CAN_PUBLISH,
			ACT_CITY_TASK_PUBLISH,
			ACT_CITY_TASK_CANCEL,
			ACT_CITY_TASK_ACCEPT,
			ACT_CITY_TASK_NO_EXIST,
			ACT_TASK_PROACTIVE_ACCEPT,
			ACT_CITY_TASK_ACCEPT_DROP,
			ACT_CITY_TASK_PUBLISH_REFRESH,
			ACT_CITY_TASK_ACCEPT_REFRESH,
			ACT_TASK_CORPS_COMPLETE_ALL_AWARD,
			ACT_CITY_TASK_DRAW_PRIZE,
			ACT_TASK_GROW_BASE_AWARD,
			ACT_TASK_GROW_ADD_AWARD,
			ACT_CITY_TASK_COMPLETE_NOTICE,
			ACT_CITY_TASK_QUICK_COMPLETE
		}

		public byte ucActType;
		/// <summary>
		/// A 64-bit action value, such as a task ID, plus four int data slots and a time int.
		/// </summary>
		public long n64ActData;
		public int nData1;
		public int nData2;
		public int nData3;
		public int nData4;
		public int nTime;
	}

	public class stTeamBossFromFriendInviteOpt
	{
		public enum FLAG
		{
			FLAG_MSG_NOT_END,
			FLAG_MSG_END
		}

		public byte ucEndFlag;
		public System.Collections.Generic.List<stFromFriendInviteSub> inviteList = new System.Collections.Generic.List<stFromFriendInviteSub>();
	}

	public class stTeamBossTeamateOpt
	{
		public enum FLAG
		{
			FLAG_MSG_NOT_END,
			FLAG_MSG_END
		}

		/// <summary>
		/// Team leader is a 64-bit ID while the team ID is a 32-bit int.
		/// </summary>
		public long teamLeaderID;
		public int teamID;
		public System.Collections.Generic.List<stTeamBossTeamateInfoSub> teamateList = new System.Collections.Generic.List<stTeamBossTeamateInfoSub>();
	}

	public class stTipInfoOpt
	{
		public enum TIP_CODE
		{
			/// <summary>
			/// Codes run 1..15 in declaration order. For example,
			/// TIP_CODE_ALREADY_DUPLICATE_AUTO_BATTLE is the fifteenth and equals 15. nTipCode is
			/// an int, so it is cast from this enum.
			/// </summary>
			TIP_CODE_CHAT_USER_NOT_EXIST = 0x1,
			TIP_CODE_MATERIAL_NOTENOUGH,
			TIP_CODE_DISPLAYITEM_NOTFOUND,
			TIP_CODE_LEV_REQ,
			TIP_CODE_URER_RELATION_IN_TARGET_USER_BLACK,
			TIP_CODE_URER_NOTFOUND,
			TIP_CODE_GENERALS_NOTFOUND,
			TIP_CODE_FIGHTING,
			TIP_CODE_TARGET_FIGHTING,
			TIP_CODE_ALREADY_BATTLEING,
			TIP_CODE_PROHIBIT_SPEAK,
			TIP_CODE_CHANNEL_WORD_PROHIBIT_SPEAK,
			TIP_CODE_GENERALS_BODY_LIMIT,
			TIP_CODE_NOTARMY,
			TIP_CODE_ALREADY_DUPLICATE_AUTO_BATTLE
		}

		public enum TIP_TYPE
		{
			/// <summary>
			/// NORMAL = 0 and DIALOG = 1. stTipStrInfo.TYPE repeats the same pair as a separate
			/// enum type.
			/// </summary>
			TIP_TYPE_NORMAL,
			TIP_TYPE_DIALOG
		}

		public byte ucTipType;
		public int nTipCode;
		public int nTipData;
	}

	public class stTipStrInfo
	{
		public enum TYPE
		{
			TIP_TYPE_NORMAL,
			TIP_TYPE_DIALOG
		}

		public byte ucTipType;
		/// <summary>
		/// 16-bit size stored next to strTipDesc. This class does not derive it from the string.
		/// </summary>
		public short usTipSize;
		public string strTipDesc;
	}

	public class stTitleOpt
	{
		public enum OptType
		{
			/// <summary>
			/// Starts at 1, running to TYPE_QUERY_TITLE_STATE_LEV = 4.
			/// </summary>
			TYPE_UPGRADE_TITLE = 0x1,
			TYPE_UPGRADE_TITLE_STATE_LEV,
			TYPE_UPGRADE_TITLE_STATE_LEV_FAIL,
			TYPE_QUERY_TITLE_STATE_LEV
		}

		public byte ucType;
		public int nData;
		public System.Collections.Generic.List<stTitleOptInfo> stUnitList = new System.Collections.Generic.List<stTitleOptInfo>();
	}

	public class stTitleRightExtensionOpt
	{
		public int nTitleRightID;
	}

	public class stTopPlayerShow
	{
		/// <summary>
		/// MAX_AMOUNT equals 3, but rankList below is sized with the literal 3, not this constant,
		/// so changing one does not change the other.
		/// </summary>
		public const int MAX_AMOUNT = 3;

		/// <summary>
		/// Byte count of filled entries, separate from the fixed rankList length of 3.
		/// </summary>
		public byte ucAmount;
		public stTopPlayerShowSub[] rankList = new stTopPlayerShowSub[3];
	}
}
