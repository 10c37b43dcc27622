/*
 * Declares further public-field data holders: activity and award rows, friend-apply and relation
 * lists, achievement, cooldown and get-back lists, and world boss, monster and prize records.
 * Several list types pair an amount or end-flag field with a List created empty in its
 * initializer, and nothing here checks that the amount equals the list's Count. Nested enums name
 * the byte codes held in fields such as ucType, ucActType, ucOperate and ucEndFlag, so comparing
 * those fields with enum members needs an explicit cast. stArtifactSub and stWorldBossKillerInfo
 * use fixed arrays instead: five zeroed ints and three null references respectively.
 */
using System.Collections.Generic;

namespace Network
{
    public class stActiveInfo
    {
        public int nActiveID; //活动 名称
        public int nData;   //  总剩余资源， 次数等
        public int nAward;  //奖励
        public int nAdditionData;  //奖励对应 奖励 剩余资源
        public int nStartTime; //开始 时间
        public int nOverTime;  //关闭时间
        public byte ucClick;// 是否参与
    };
    public class stActivityTimeSub
    {
        public int nFunID;
        public int nEndTime;// toTime
    }
    public class stAwardPrizeSub
    {
        public byte ucExtra;
        public int nPrizeType;
        public int nAmount;
    };
    //======================================================================================//
    public class stArmyInfoSub
    {
        public int nArmyTypeID;
        public byte ucStar;
    };
    //======================================================================================//
    public class stArtifactSub
    {
        public int nID;
        /// <summary>
        /// Allocated at five ints, all zero until written. Indexing past 4 throws
        /// IndexOutOfRangeException unless the array is replaced.
        /// </summary>
        public int[] arryAttrib = new int[5];
    };
    //======================================================================================//
    public class stAwardCommonPrizeSub
    {
        public int nPrizeType;
        public int nAmount1;
        public int nAmount2;
        public int nGeneralsID1;
        public int nGeneralsID2;
    }
    /// <summary>
    /// bEndFlag is a plain byte with no enum of its own, unlike ucEndFlag in stUserAchievement and
    /// stUserRelationList, each of which has a nested FLAG enum.
    /// </summary>
    public class stFriendApplyAllInfo
    {
        public int nAmount;
        public byte bEndFlag;
        public List<stFriendApplyInfo> lstInfo = new List<stFriendApplyInfo>();
    }
    public class stFriendApplyInfo
    {
        public long lUserID;
        public int nFace;
        public int nlevel;
        public int nVip;
        public int nApplyTime;
        /// <summary>
        /// Declared as int here, while the field of the same name on stUserRelationInfo is a byte.
        /// </summary>
        public int ucOnline;
        public string strUserName;
    }
    public class stUserAchievement
    {
        /// <summary>
        /// Names 0 and 1 for the end flag. Comparing ucEndFlag with these members needs a cast, as
        /// in ucEndFlag == (byte)FLAG.FLAG_MSG_END.
        /// </summary>
        public enum FLAG
        {
            FLAG_MSG_NOT_END = 0,
            FLAG_MSG_END = 1,
        }
        /// <summary>
        /// The values run from 0 to 14 without gaps, so each one fits the byte ucAchievementType on
        /// stUserAchievementSub.
        /// </summary>
        public enum TYPE
        {
            ACHIEVEMENT_TYPE_UPGRADE_ITEM_STAR_TIMES = 0,
            ACHIEVEMENT_TYPE_FIGHT_ARENA_TIMES = 1,
            ACHIEVEMENT_TYPE_PROACTIVE_TASK_TIMES = 2,
            ACHIEVEMENT_TYPE_CITY_OFFICER_TIME_LEV_1 = 3,
            ACHIEVEMENT_TYPE_CITY_OFFICER_TIME_LEV_2 = 4,
            ACHIEVEMENT_TYPE_CITY_OFFICER_TIME_LEV_3 = 5,
            ACHIEVEMENT_TYPE_CITY_OFFICER_TIME_LEV_4 = 6,
            ACHIEVEMENT_TYPE_CITY_OFFICER_TIME_LEV_5 = 7,
            ACHIEVEMENT_TYPE_ARENA_SCORE = 8,
            ACHIEVEMENT_TYPE_RANK_DUPLICATE_TIMES = 9,
            ACHIEVEMENT_TYPE_SINGLE_BOSS_TIMES = 10,
            ACHIEVEMENT_TYPE_TEAM_DUPLICATE_TIMES = 11,
            ACHIEVEMENT_TYPE_TREASURE_DUPLICATE_TIMES = 12,
            ACHIEVEMENT_TYPE_EXPEDITION = 13,
            ACHIEVEMENT_TYPE_BZMS_DUPLICATE_TIMES = 14,
        }
        public byte ucEndFlag;
        public int nAmount;
        public List<stUserAchievementSub> subList = new List<stUserAchievementSub>();
    }
    public class stUserCDTimeOpt
    {
        /// <summary>
        /// OPERATE_FLAG names 0 and 1, while TYPE below starts at 1, so a ucOperate of 0 matches no
        /// TYPE member.
        /// </summary>
        public enum OPERATE_FLAG
        {
            USER_CD_TIME_CANDO = 0,
            USER_CD_TIME_CANNOTDO = 1,
        }
        public enum TYPE
        {
            OPERATE_CD_QUERY = 1,
            OPERATE_CD_ZERO = 2,
            OPERATE_CD_CANNOT_DO_TO_DO = 3,
        }
        public byte ucOperate;
        /// <summary>
        /// ucAmonut is a byte and so holds at most 255, while cd_list has no such limit.
        /// </summary>
        public byte ucAmonut;
        public List<stUserCDTimeSub> cd_list = new List<stUserCDTimeSub>();
    }
    public class stUserGetBackAward
    {
        public int nAmount;
        public List<stUserGetBackAwardSub> subList = new List<stUserGetBackAwardSub>();
    }
    public class stUserRelationList
    {
        public enum FLAG
        {
            FLAG_MSG_NOT_END = 0,
            FLAG_MSG_END = 1,
        }
        //----------------------------------------//
        public enum STATE
        {
            USER_STATE_NOT_IN_TEAM = 0,
            USER_STATE_IN_TEAM = 1,
        }
        //----------------------------------------//
        public byte ucRelationType;
        public byte ucEndFlag;
        public string strTargetName;
        public List<stUserRelationInfo> userRelationList = new List<stUserRelationInfo>();
    };
    public class stUserRelationInfo
    {
        public byte ucOperate;
        public byte ucRelationType;
        public string strTargetUserName;
        public long targetUserID;
        public int nTargetUserFace;
        public int nTargetUserLev;
        public int nTargetUserVip;
        public byte ucOnline;
        public byte ucState;//0无队伍 1有队伍
        public byte ucStrengthFlag1;
        public byte ucStrengthFlag2;
        public int nCreateSec;
        public int nForce;
    }

    public class stUserRelationOpt
    {
        /// <summary>
        /// stUserRelationOpt has no fields, only this enum and TYPE. Their members can be cast to
        /// byte for the ucRelationType and ucOperate fields of the relation list and info types.
        /// TYPE runs from 1 to 20 without gaps.
        /// </summary>
        public enum RELATION_TYPE
        {
            USER_RELATION_FRIEND = 0,
            USER_RELATION_BLACK = 1,
        }
        public enum TYPE
        {
            OPERATE_USER_RELATION_ADD = 1,						//添加朋友	
            OPERATE_USER_RELATION_DEL = 2,						//其他向您发起删除好友
            OPERATE_USER_RELATION_TO_TAREGT = 3,				//添加黑名单
            OPERATE_USER_RELATION_OTHER_ADD = 4,                    //其他玩家添加好友
            PERATE_USER_RELATION_GIVE_STRENGTH = 5,				//单个赠送体力
            OPERATE_USER_RELATION_GIVE_STRENGTH_ONE_KEY = 6,		//一键赠送体力
            OPERATE_USER_RELATION_DRAW_GIVE_STRENGTH = 7,		//领取体力
            OPERATE_USER_RELATION_DRAW_GIVE_STRENGTH_ONE_KEY = 8,  //一键领取体力
            OPERATE_USER_RELATION_APPLY_ADD = 9,      //申请添加朋友		
            OPERATE_USER_RELATION_APPLY_ADD_FAIL_APPLY_FULL = 10, //申请添加人数已达上限 等玩家回复		
            OPERATE_USER_RELATION_APPLY_ADD_FAIL_FRIEND_FULL = 11, //发申请 我方好友数已达上限		
            OPERATE_USER_RELATION_AGREE_ADD_FAIL_FULL = 12, //同意 操作时 玩家 发现好友已达上限
            OPERATE_USER_RELATION_QUERY_APPLY_LIST = 13,			//查询申请列表
            OPERATE_USER_RELATION_AGREE_ADD_ONE_KEY = 14, //一键通过
            OPERATE_USER_RELATION_REFUSE_ADD_ONE_KEY = 15,//一键拒绝好友
            OPERATE_USER_RELATION_APPLY_ADD_FAIL_IN_BLACK = 16,	//在黑名单中
            OPERATE_USER_RELATION_BLACK_DELETE_ONE_KEY = 17, //一键删除黑名单
            OPERATE_USER_RELATION_APPLY_ADD_FAIL_IN_MY_BLACK = 18,//在我的黑名单中
            OPERATE_USER_RELATION_AGREE_ADD = 19, //同意加好友
            OPERATE_USER_RELATION_REFUSE_ADD = 20,//拒绝好友
        }
    }
    public class stUserTradeOpt
    {
        /// <summary>
        /// The values 0 to 2 fit the byte ucActType and must be cast to byte to be stored there.
        /// </summary>
        public enum TYPE
        {
            ACT_TRADE_BUY = 0,
            ACT_TRADE_SALE = 1,
            ACT_TRADE_REFRESH = 2,
        }
        //------------------于Client中只有购买和显示功能-----------------//
        public byte ucActType;
    	public int nData1;//ID
    	public int nData2;//分类
    	public int nData3;//页码
    }
    public class stVipOpt
    {
        public enum TYPE
        {
            ACT_VIP_LEV_QUERY = 0,
            ACT_VIP_LEV_AWARD = 1,
        }
        public byte ucActType;
        public int nVipLev;
        public int VipLevAward;
    }
    public class stWorldBossDamageList
    {
        public List<stWorldBossDamageListSub> listWorldBossDamage = new List<stWorldBossDamageListSub>();
    };
    public class stWorldBossKillerInfo
    {
        public string strUserName;
        /// <summary>
        /// Allocated at three slots, but because they hold class references each slot is null until
        /// its own stWorldBossKillerInfoSub is assigned.
        /// </summary>
        public stWorldBossKillerInfoSub[] arrayKillerGenerals = new stWorldBossKillerInfoSub[3];
    }
    public class stWorldBossOpt
    {
        /// <summary>
        /// The values start at 1, so a ucType of 0 matches no member. The meaning of nData1 to
        /// nData5 depends on the operation that ucType selects.
        /// </summary>
        public enum OPT_TYPE
        {
            TYPE_BOSS_APPEAR = 1,
            TYPE_QUERY_LEFT_INFO = 2,
            TYPE_QUERY_DAMAGE_LIST = 3,
            TYPE_FIGHT_BOSS = 4,
            TYPE_MONEY_EXCITE = 5,
            TYPE_EMONEY_EXCITE = 6,
            TYPE_QUERY_EXCITE_ADDITION = 7,
            TYPE_BOSS_DIE = 8,
            TYPE_MONEY_EXCITE_FAIL = 9,
        };
        public byte ucType;
        public int nData1;
        public int nData2;
        public int nData3;
        public int nData4;
        public int nData5;
    };
    public class stWorldBossOverInfo
    {
        public int iTotalDamage;
        public List<stWorldBossOverInfoSub> listWorldBossGeneralDamage = new List<stWorldBossOverInfoSub>();
    };
    //======================================================================================//
    public class stWorldMonsterEvent
    {
        public int nData;
    }
    //======================================================================================//
    public class stWorldMonsterList
    {
        public enum ACT_TYPE
        {
            REFRESH_LIST = 0,
            UPDATE_DATA = 1,
        }
        /// <summary>
        /// Its values 0 to 2 fit the byte ucStatus on stWorldMonsterListSub, and comparing the two
        /// needs a cast.
        /// </summary>
        public enum MONSTER_STATUS
        {
            FREE = 0,
            BATTLE = 1,
            DEAD = 2,
        }
        public byte ucActType;
        /// <summary>
        /// ucAmount is a byte capped at 255, while subList can grow without limit, so the two can
        /// disagree.
        /// </summary>
        public byte ucAmount;
        public int nNextRefreshTime;
        public List<stWorldMonsterListSub> subList = new List<stWorldMonsterListSub>();
    }
    //======================================================================================//
    public class stWorldPrizeOpt
    {
        public enum TYPE
        {
            TYPE_NOTIFY_PRIZE = 1,
            TYPE_DRAW_PRIZE = 2,
        }
        public byte ucType;
		public int nPrefectPrizeFlag;
        public List<stWorldPrizeOptSub> subList = new List<stWorldPrizeOptSub>();
    }
    //======================================================================================//
    public class StRedDotInfoSub
    {
        public byte ucType;
        public int nData;
    }
}
