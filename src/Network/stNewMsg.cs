/*
 * Declares the record types used in the Network namespace for players, ranks, corps, cities,
 * items, mail, the map, shops and bosses, each as public fields with no constructor. Behaviour
 * appears in only two places: stCorpsLogSub.day, which turns nLogTime into a month/day string
 * through Utils.GetTime, and stItemRealResponseSub.GetType and GetValue, which map an index from 0
 * to 4 onto five numbered field pairs. Collections are created in field initializers, so lists
 * start empty and fixed arrays start at their stated length with default elements. stPhalanxSub is
 * declared between the two Network blocks, so it lives in the global namespace.
 */
using System;
using System.Collections.Generic;

namespace Network
{
    /// <summary>
    /// No field has an initializer, so strPlayerName is null until set, and ucLev and ucVipLev,
    /// being bytes, hold only 0 to 255.
    /// </summary>
    public class stMinPlayerListSub
    {
        public long n64UserID;
        public byte ucLev;
        public byte ucVipLev;
        public int nForce;
        public string strPlayerName; 
    };
    
    public class stMinRevengePlayerListSub
    {
        public long n64UserID;
        public int nLookface;
        public int nForce;
        public int nFightTime;
        public int nTypeID;
        public int nAmount;
        public string strPlayerName;
    };
    
    /// <summary>
    /// Both flag fields are plain bytes with their meanings noted beside them. No enum backs them,
    /// so nothing here limits them to 0 and 1.
    /// </summary>
    public class stArenaRankRecSub
    {
        public int nID;
        public int nTime;
        public long n64UserID;
        public int nOldRank;
        public byte ucArenaFlag;		//0是挑战 1PVP
        public long n64TargetID;
        public int nTargetLookface;
        public int nTargetLev;
        public byte ucWinFlag; //0败 1胜
        public int nRank;
        public string szTargetName;
    };
    /// <summary>
    /// nGeneralIDList is created empty with each object, so it can be counted or appended to at
    /// once. Damage and iBossLife are signed 32-bit ints, so they cannot hold values above
    /// 2147483647.
    /// </summary>
    public class stBossDamageListSub
    {
        public int nRank;
        public int nTime;
        public int Damage; 
        public int iBossLife;
        public long n64UserID;
        public string szUserName;
        public List<int> nGeneralIDList = new List<int>();
    };
    public class stQueryArenaKernelSub
    {
		public int nArena;				//竞技场名次
        public int nKernelTime;	//抽取次数
    };	

    public class stChargeShopSub
    {
        public int nItemID;
        public int nCount;
        public int nEndTime;        //禁售 (0 代表未开启)
    };

    public class stCityInfoSub
    {
        public int nCityID;
        public long n64PrefectID;
        public int nPrefectEMoney;
        public int nOccupyTime;
        public int nForce;
        public byte ucLev;
        public int nFace;
        public int nLifePercent;
        public string strPrefectName;
        public string strCorpName;
    }
    /// <summary>
    /// Both arrays are allocated at length 3 and filled with zeros, so indexes 0 to 2 can be read
    /// before any data is written. strUserName starts as an empty string rather than null.
    /// </summary>
    public class stCityPlayerDamageListSub
    {
        public int nRank;							//排名
        public int nDamage;						//伤害
        public long n64UserID;
        public int[] nGeneralsTypeID = new int[3];
        public int[] nRankID = new int[3];
        public string strUserName = "";
    };
    public class stCityPrefectSub
    {
        public int nGeneralsTypeID;

        public int nLife;
        public int nMaxLife;
    };
    public class stCityPubRankSub
    {
        public string szUserName;
        public int nAmount;
    };
    public class stCityTaskProcessSub
    {
        public long nUserID;
        public string strUserName;
    }
    public class stCityTaskSub
    {
        public int nCityLevel;
        public int nPublishID;
        public int nTaskTemplateID;
        public byte ucCompleteTimes;
        public byte ucDrawPrizeTime;
        public byte ucTaskState;
    };   
    /// <summary>
    /// usItemCnt, usTotalLmt and usBuyLmt are declared short, so they range from -32768 to 32767.
    /// </summary>
    public class stCorpAuctionItem
    {
        public long n64ID;
	    public int nItemTypeID;
        public short usItemCnt;
	    public int nDeadTimestamp;
        public int nCurPrice;
        public int nFinalPrice;
	    public byte ucAuctioned;//0尚未被竞拍， 1被竞拍

        public short usTotalLmt;   //总限购数
        public short usBuyLmt;     //个人限购数
        
        /// <summary>
        /// Names the two states noted on ucAuctioned. Because ucAuctioned is a byte, a comparison
        /// needs a cast, as in ucAuctioned == (byte)TYPE_AUCTIONED.AUCTIONED.
        /// </summary>
        public enum TYPE_AUCTIONED
        {
            NO_AUCTION = 0,
            AUCTIONED = 1,
        }
    };   
    public class stCorpAuctionLogSub
    {
        public int nItemTypeID;
	    public short usItemCnt;
        public int nPrice;
        public int nTimestamp;
    };
    public class stCorpBossDamageListSub
    {
        public int iRank;
        public int iDamage;
        public long lUserID;
        public string strUserName;
    };   
    public class stCorpBossOverInfoSub
    {
        public long lGeneralsID;
        public int iDamage;
    };
    public class stCorpInfo
    {
        public long nCorpID;
        public int nMemberNum;
        public int nFace;
        public int nLevel;
        public int nJointType;	//加入类型：0请求加入  1：直接加入 
        public int nNeedForce;
        public string strCorpsName;
        public string strMasterName;
        public string strNotice;

        public bool isApplyFlag;//是否已申请
    };
    /// <summary>
    /// Repeats every field of stCorpInfo and adds nNeedLev, nRank and nCorpsMapID. The two types
    /// share no base class, so moving data from one to the other is done field by field.
    /// </summary>
    public class stCorpInfoSub
    {
        public long nCorpID;
        public int nMemberNum;
        public int nFace;
        public int nLevel;
        public int nJointType;	//申请类型 0请求加入  1：直接加入 
        public int nNeedForce;
        public int nNeedLev;
        public int nRank;
        public string strCorpsName;
        public string strMasterName;
        public string strNotice;
        public bool isApplyFlag;//是否已申请

        public int nCorpsMapID;
    };

    /// <summary>
    /// nLoginTime and nJoinDelate are plain ints. Within this file, only stCorpsLogSub.day turns
    /// such a stored time into a date.
    /// </summary>
    public class stCorpMemberDetail
    {
        public long n64UserID;
        public string strUserName;
        public int nFace;
        public int nLevel;
        public int nPosition;                 //军团职位
        public int nAllDonate;						//累计贡献
        public byte ucOffline;						//0在线， 1下线
        public int nLoginTime;						//上次登录时间
        public int nVip;							//vip等级
        public int nForce;							//战力
        public int nJoinDelate;						//入团时间
        public int nCycleDonate;					//周贡献
    };
    public class stCorpsApplyDetailSub
    {
        public long nUserID;
        public int nFace;
        public int nLevel;
        public int nApplyTime;
        public int nForce;
        public string strUserName;
    };
    public class stCorpsCastleListSub
    {
        public int nCastleID;
        public int nWantedAmount;						//参战军团数
        public int nDefenderAmount;					//城主欧冠数
        public long n64CorpsID;						//城主公共iD
        /// <summary>
        /// The array holds class references, so its three slots start as null. Each slot needs its
        /// own stCorpsCastleListSubWanted before any field on it can be set.
        /// </summary>
        public stCorpsCastleListSubWanted[] arrayWantedCorps = new stCorpsCastleListSubWanted[3];
        public string strCorpName;	             	        //城主军团名
    };
    public class stCorpsCastleListSubWanted
    {
        public int nBattleForce;						//参战军团战力
        public int nAttackerAmount;					//攻击军团战力
        public string strWantedCorpName;		        //攻击军团名
    };
    public class stCorpsLogSub
    {
        /// <summary>
        /// The values start at 1, so a ucType of 0 matches no member. Because ucType is a byte,
        /// comparing it with a member needs a cast such as (byte)LOG_TYPE.LOG_TYPE_JOIN.
        /// </summary>
        public enum LOG_TYPE
        {
            LOG_TYPE_JOIN = 1,
            LOG_TYPE_QUIT = 2,
            LOG_TYPE_CORPS_POSITION_UP = 3,
            LOG_TYPE_CORPS_POSITION_DOWN = 4,
            LOG_TYPE_CORPS_DONATE_ADD = 5,
        }
        public byte ucType;
        public byte ucCorpsPosition;//职位
        public string strHappenName;
        public string strExecuteName;
        public int nCount;
        public int nLogTime;
    
        /// <summary>
        /// Computed on every read and never cached. Utils.GetTime turns nLogTime into a DateTime,
        /// and the format string "{0:M}" applies the current culture's month/day pattern. For
        /// example, a date of 15 June gives "June 15" under en-US, and the year and time of day are
        /// dropped.
        /// </summary>
        public string day
        {
            get
            {
                DateTime dt = Utils.GetTime(nLogTime);
                return string.Format("{0:M}", dt);
            }
        }
    }
    public class stDuplicateStarSub
    {
	    public int nDuplicateID;
        public byte ucDuplicateStar;
    };

    public class stFromFriendInviteSub
    {
        public long n64UserID;
        public int nUserFace;
        public int nUserLev;
	    public int nTime;
	    public int nTeamID;
	    public string szUserName;
    };
    public class stFunUsersSub
    {
        public byte ucType;
        public short usTimes;
    };

    public class stGeneralInfoSub
    {
        public int nGeneralsTypeID;
        public int nGeneralsLev;
        public byte ucStarLev;
    };
    public class stItemComposeFailSub
    {
        public int nItemTypeID;
        public int nAmount;
    }
    public class stItemListSub
    {
        public long nItemID;
        public int nItemTypeID;
        public long nOwnerID;
        public long nSaverID;
        public int nAmount;
        public int nStrengthLev;		    //强化等级
        public int nStar;                   //武器被附魔的东西
        public int nPosition;
        public int nQuality;			    //装备品质
        public int nStrengExp;			    //强化经验（武器此处保存 被附魔的东西）
        public int nBreakThroughLev;	    //突破等级
        public int nLife;
        public int nPhysicalAttack;
        public int nPhysicalDefense;
        public int nMagicAttack;
        public int nMagicDefense;
        /// <summary>
        /// The five refine slots are separate numbered type/value fields rather than an array.
        /// nRefineCnt is a separate count, and nothing here keeps it between 0 and 5 or in step
        /// with the filled slots.
        /// </summary>
        public int nRefineCnt;
        public int nRefine_1;
        public int nRefineVal_1;
        public int nRefine_2;
        public int nRefineVal_2;
        public int nRefine_3;
        public int nRefineVal_3;
        public int nRefine_4;
        public int nRefineVal_4;
        public int nRefine_5;
        public int nRefineVal_5;
    };
    /// <summary>
    /// Stores up to five refine entries as numbered pairs. GetType and GetValue let a loop over
    /// indexes 0 to 4 reach the entries without naming each field.
    /// </summary>
    public class stItemRealResponseSub
    {
        public int nRefineCnt;
        public int nType_1;
        public int nValue_1;
        public int nType_2;
        public int nValue_2;
        public int nType_3;
        public int nValue_3;
        public int nType_4;
        public int nValue_4;
        public int nType_5;
        public int nValue_5;

        /// <summary>
        /// Maps a zero-based index to nType_1 through nType_5, so GetType(2) returns nType_3. Any
        /// index outside 0 to 4, negative ones included, returns 0, the same result as a stored 0.
        /// The method takes an int, so it overloads object.GetType() rather than replacing it.
        /// nRefineCnt is not consulted, so an index past the count but below 5 still returns
        /// whatever that field holds.
        /// </summary>
        public int GetType(int nIndex)
        {
            if (nIndex == 0)
            {
                return nType_1;
            }
            else if (nIndex == 1)
            {
                return nType_2;
            }
            else if (nIndex == 2)
            {
                return nType_3;
            }
            else if (nIndex == 3)
            {
                return nType_4;
            }
            else if (nIndex == 4)
            {
                return nType_5;
            }
            return 0;
        }

        /// <summary>
        /// Uses the same mapping as GetType for the value fields: GetValue(0) returns nValue_1,
        /// GetValue(4) returns nValue_5, and every other index gives 0. Called with the same index,
        /// GetType and GetValue return one matching type/value pair.
        /// </summary>
        public int GetValue(int nIndex)
        {
            if (nIndex == 0)
            {
                return nValue_1;
            }
            else if (nIndex == 1)
            {
                return nValue_2;
            }
            else if (nIndex == 2)
            {
                return nValue_3;
            }
            else if (nIndex == 3)
            {
                return nValue_4;
            }
            else if (nIndex == 4)
            {
                return nValue_5;
            }
            return 0;
        }
    }
    public class stLotteryRecoedSub
    {
        public string szUserName;
        public int nEMoney;
    }
    public class stLuckyDrawSub
    {
        public int nLuckDrawID;
        public byte ucFragment;
        public int nNum;
    };
    public class stMailListSub
    {
        public long nID;
        public int nMailIconItemTypeID;
        public int nSendTime;
        public int nRecvTime;
        public string strSendName;
        public string strTitle;
    };
    public class stManZuOptSub
    {
        public long nGeneralsID;
        public int nLife;
        public int nMaxLife;
    };
    public class stMapPlayerListSub
    {
        public long nPlayerID;
        public int nPosX;
        public int nPosY;
        public int nPosZ;
        public short usDirection;
        public byte ucStatus;
        public int nGeneralsTypeID;
        public int nGeneralsSkinID;
        public int nVipLev;
        public int nUserLev;
        public int nTitle;

        public int nMountID;

        public string strPlayerName;	//名字
        public string strCorpName;	//所属军团
    };
    public class stMinItemSub
    {
	    public int nItemTypeID;
	    public int nAmount;
    }
    public class stMountSub
    {
	    public int	nMountID;
	    public byte	ucMountState;
    }
    public class stOccupyCityGeneralsOptSub
    {
        public int nCityID;					                //所属城池
        public int nCityOccupyTime;						    //据守时间
        public byte ucPosIndex;						        //名次
        public long[] n64GeneralsID1 = new long[3];//攻
        public long[] n64GeneralsID2 = new long[3];//守
    };
    public class stOccupyCityOptSub
    {
	    public long n64OccupyID;					//玩家id
	    public int nForce;							//战力
	    public int nFace;							//头像
	    public int nLev;			     			//等级
	    public int nCityGuardIndex;				    //第几个城(向上查找 为大城id)
            			//前3个大城id, 后3个该城id (0 即是此城未据守)
	    public int nWorldGeneralsTypeID;			//世界冠军 的武将模型
	    public int nWorldSkinID;					//世界冠军 的武将皮肤
	    public int nOccupyTime;					//据守时间
	    public string strName;						//玩家名字
	    public int[] nGeneralsTypeID1 = new int[3];//攻
	    public int[] nGeneralsRank1 = new int[3];
	    public int[] nGeneralsTypeID2= new int[3];
	    public int[] nGeneralsRank2 = new int[3];
    };
    /// <summary>
    /// Holds a subset of stItemListSub's data under different names, such as n64ItemID,
    /// nBreakThoughLev and nRefineAttribType_n. It has no nOwnerID, nStrengExp, nLife or attack and
    /// defense stats, and this file has no conversion between the two types.
    /// </summary>
    public class stOthersGeneralsInfoSub
    {
        public long n64ItemID;
        public int nItemTypeID;
        public long n64SaverID;
        public int nAmount;
        public int nPosition;
        public int nStrengthLev;		    //强化等级
        public int nStar;                   //武器被附魔的东西
        public int nQuality;			    //装备品质
        public int nBreakThoughLev;	        //突破等级
        public int nRefineCnt;				//放入属性数
        public int nRefineAttribType_1;		//放入属性1
        public int nRefineAttribValue_1;
        public int nRefineAttribType_2;		//放入属性2
        public int nRefineAttribValue_2;
        public int nRefineAttribType_3;		//放入属性3
        public int nRefineAttribValue_3;
        public int nRefineAttribType_4;		//放入属性4
        public int nRefineAttribValue_4;
        public int nRefineAttribType_5;		//放入属性5
        public int nRefineAttribValue_5;
    }
    public class stPeerageSub
    {
        public int nReqType;
        public int nCurrentData;
    }
}
//----------------------//
public class stPhalanxSub
{
    /// <summary>
    /// This type sits in the global namespace between the two Network blocks, so code inside
    /// Network reaches it by its bare name without a using directive.
    /// </summary>
    public int nRow;
    public int nPos;
    public long n64GeneralsID;
}
namespace Network
{
    //-----------------------------//
	public class stDefendEstablishUnit
	{
		public int nGeneralsTypeID;
		/// <summary>
		/// The level is stored as a byte and holds 0 to 255, while ucStar beside it is also a byte.
		/// </summary>
		public byte nGeneralsLev;
        public byte ucStar;
	}
    /// <summary>
    /// defendEstablishUnitList is created empty with each object. nFace and nLev are bytes, so face
    /// ids and levels above 255 cannot be stored here.
    /// </summary>
    public class stPlayerInfoSub
    {
        public long n64UserID;
        public byte nFace;
        public byte nLev;
        public int nRank;
        public int nForce;
        public string szUserName;
        public List<stDefendEstablishUnit> defendEstablishUnitList = new List<stDefendEstablishUnit>();
    }
    public class stQueryChapterInfoSub
    {
        public int nChapterID;
        public byte ucStar;
        public byte ucAwardFlag;
    };
    public class stQueryCorpsResourceCanFightSub
    {
        public long n64UserID;				//玩家ID
        public string strUserName;	//玩家名字
        public int nTitle;						//玩家称号
        public int nScore;						//积分
        public int nRank;						//国家排名
        public int nForce;						//军团战力
        /// <summary>
        /// roleList starts empty, and the type has no count field to check against roleList.Count.
        /// </summary>
        public List<stQueryCorpsResourceCanFightSubRoleInfo> roleList = new List<stQueryCorpsResourceCanFightSubRoleInfo>();
    }

    //====================================================================>
    public class stQueryCorpsResourceCanFightSubRoleInfo
    {
        public int nGeneralsTypeID;
        public int nGeneralsRank;
        public byte ucGeneralsLev;
        public byte ucStarLev;
    }
    //====================================================================>
    public class stQueryCorpsResourceRankSub
    {
        public int nRank;						//军团名次
        public string strCorpName;	//军团名字
        public int nScore;						//军团资源积分
    }
    public class stQueryCorpsResourceSub
    {
        public string strSourceUserName;
        public byte ucType;							//返还资源类型
        public string strTargetUserName;
        public int nScore;						//返还军团资源积分
    };
    public class stQueryLuckDrawLogSub
    {
        public int nLuckDrawID;
        public int nNum;
        public byte ucFragment;
    };
    public class stQueryRecommendUnitData
    {
        public string strUserName;
        public long nUserID;
        public int nUserFace;
        public int nUserLev;
        public int nUserVip;
        public byte nOnLine;
    };

    // 查询商店购买记录
    public class stQueryUserBuyShopSub
    {
        public int nShopItemID;
        public int nTimes;
    };
    public class stQueryUserCorpsResourceRankSub
    {
        public int nRank;						//军团名次
        public string strUserName;				//玩家名字
        public string strCorpName;				//军团名字
        public int nScore;						//军团资源积分
    }

    public class stQueryUserCorpsResourceSub
    {
		public byte ucType;							//返还资源类型
        public string strUserName;//被攻击玩家名字
		public int nScore;						//返还军团资源积分
	};
    public class stRankListSub
    {
        public long n64GeneralsID;
        public int nGeneralsType;
        public int nFace;
        public int nLevel;
        public int nGeneralsRank;
    };
    public class stRedPacketInofSub
    {
        public long n64ID;
        public int nDeadTimestamp;
        public int nEMoney;
        /// <summary>
        /// strName starts as an empty string rather than null. In this file, only
        /// stCityPlayerDamageListSub.strUserName is initialized the same way.
        /// </summary>
        public string strName = "";
        public byte ucMultiply;
        public byte ucSplit;
        public byte ucRedTypeID;
        public byte ucTag;
    }
    public class stRedPacketSplitSub
    {
        public string strName;
        public int nEmoney;
    }
    public class stRoleForceSub
    {
        public long nUserID;
        public long nRoleID;
        public int nForce;
    }
    public class stRoleFragmentListInfoSub
    {
        public int nGeneralsTypeID;
        public int nNum;
    }
    public class stRoleListSub
    {
        public long nID;
        public int nTypeID;
        public int nLookface;
        public int nRank;
        public int nRankEXP;
        public byte ucLevel;
        public byte ucPos;
        public int nExp;
        public int nWuSkill1;
        public int nWuSkill2;
        public int nWuSkill3;
        public int nSkinID;
        public int nWeapon;
        public int nWeaponExp;
        public int nExpeditionLeftLife;
        public int nLife;
        public string strName;	            //武将名字
        /// <summary>
        /// The seven talent types are separate numbered fields with no count or index accessor,
        /// unlike the refine pairs that stItemRealResponseSub reads through GetType.
        /// </summary>
        public int nTalentType1;			//天赋类型
        public int nTalentType2;
        public int nTalentType3;
        public int nTalentType4;
        public int nTalentType5;
        public int nTalentType6;
        public int nTalentType7;
    }
    public class stSetBattleGeneralsSub
    {
	    public int nUnitType;
	    /// <summary>
	    /// nGeneralsID and nOwnerID are 32-bit ints here, while other types in this file hold ids
	    /// such as n64GeneralsID as long. Copying a long id into these fields needs an explicit
	    /// narrowing cast, which drops the high bits of large values.
	    /// </summary>
	    public int nGeneralsID;
	    public int nGeneralsTypeID;
	    public int nOwnerID;
	    public int nPosX;
	    public int nPosY;
	    public int nDirection;
	    public int nStep;
	    public int nLookface;
	    public int nModel;
	    public int nTexture;
	    public int nType;			//武将类型
	    public int nAttackType;		//攻击类型
	    public int nLev;			//等级
	    public int nLife;			//生命
	    public int nPhysicalAttack;	//物攻
	    public int nMagicAttack;	//魔攻
	    public int nPhysicalDefense;//物防
	    public int nMagicDefense;	//魔防
	    public int nAttackFrequency;//攻击频率
	    public int nMoveSpeed;		//移动速度
	    public int nAttackDist;		//攻击距离
	    public int nFieldVision;	//视野
	    public int nChaseField;		//追击范围
	    public int nCrit;			//暴击
	    public int nHit;			//命中
	    public int nDodge;			//闪避
	    public int nWuSkill1;		//武技1
	    public int nWuSkill2;		//武技2
	    public int nWuSkill3;		//武技3
        public int nWuSkill4;       //武技4
        public int nDeadAction;		//死亡表现
        public int nDropFlag;	    //死亡后是否消失
        public string strName;
    };
    //----------------------//
    public class stShopItemSub
    {
        public int nShopItemID;
        public byte ucState;
    }
    public class stTeamBossTeamateInfoSub
    {
        public long n64UserID;
        public int nUserFace;
        public int nUserLev;
        public int nTimes;					// 队伍点赞次数 0 没赞过 ， 1赞过
        public int nGeneralsTypeID;
        public string szUserName;
        public int nGeneralsLev;
        public int nGeneralsRank;
        public int nGeneralsStar;
        public int nBattleForce;				// 队员战斗力	
    };
    public class stTitleOptInfo
    {
        public int nState;		  //0已经获得 1未获得
        public int nWishValue;	  //祝福值
        /// <summary>
        /// Stored as a byte, so title levels range from 0 to 255.
        /// </summary>
        public byte usLev;		  //称号级别
    }
    public class stTopPlayerShowSub
    {
        public long nUserID;
        public int nVip;
        public int nGeneralsTypeID;
        public int nGeneralSkinID;
        public string szUserName;
    };
    public class stTreasureSub
    {
        public int treasureTypeID;
        public byte ucStar;
        public byte ucActive;
    };
    //----------------------//
    public class stUserAchievementSub
    {
        public byte ucAchievementType;
        public int nCount;
    }
    public class stUserCDTimeSub
    {
        public int nType;
        public int nCDTime;
        public byte ucOperateFlag;
    }
    public class stUserGetBackAwardSub
    {
        public int nFunOpenId;
        public int nTimes;
    }
    /// <summary>
    /// Has the same fields as stCorpBossDamageListSub, just as stWorldBossOverInfoSub matches
    /// stCorpBossOverInfoSub. Each pair shares no base type, so one cannot be passed where the
    /// other is expected.
    /// </summary>
    public class stWorldBossDamageListSub
    {
        public int iRank;
        public int iDamage;
        public long lUserID;
        public string strUserName;
    };
    /// <summary>
    /// Matches stRankListSub field for field, except that the level is named nLev here and nLevel
    /// there.
    /// </summary>
    public class stWorldBossKillerInfoSub
    {
        public long n64GeneralsID;
        public int nGeneralsType;
        public int nFace;
        public int nLev;
        public int nGeneralsRank;
    };   
    public class stWorldBossOverInfoSub
    {
        public long lGeneralsID;
        public int iDamage;
    };
    public class stWorldMonsterListSub
    {
        public int nID;
        public int nBatchID;
        public int nNpcID;
        public byte ucStatus;
    };
    public class stWorldPrizeOptSub
    {
	    public byte ucPrizeType;       //1 城主仓库道具 2城主 3世界冠军 4世界冠军 仓库道具
	    public int nCityID;
	    public int nCityOfficalIndex;  //仓库道具的 页码
	    public int nAmount;
	    public int nDrawTime;
	    public int nOccupyTime;			//据守时间
    };
}
