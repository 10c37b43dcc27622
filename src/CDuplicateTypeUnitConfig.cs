/*
 * Holds one row of the duplicate type table and derives chapter and level numbers from it. Init
 * reads the row's columns in fixed order through one advancing index and skips six columns by
 * advancing the index alone. Afterwards it turns literal backslash-n sequences in the description
 * and star texts into newlines. Properties return the stored fields, while ChapterIndex,
 * DuplicateLevel, PointID and the normal and elite chapter numbers derive theirs with integer
 * division, remainder and clamping. Three lookup methods pick a star slot's values by slot number,
 * and SetEssenceIndex is the only member besides Init that changes state.
 */
using UnityEngine;

//---所有的填写的内容都很重要
//---不能否认有些值对于整个游戏来说比较特殊，所以，正是因为你的细致
//---才让游戏更完美
public class CDuplicateTypeUnitConfig
{
    private int				m_nID;
    private int				m_nType;
    private int				m_nBattleType;
    private int				m_nBattleTime;
    private int				m_nLimitTimes;
    private int				m_nLevReq;
    private int             m_nStrengthReq;
    /// <summary>
    /// IDs of up to two prerequisite duplicates, stored as read; nothing here checks that they
    /// exist.
    /// </summary>
    private int				m_nAskPreDuplicateID;
    private int				m_nAskPreDuplicateID2;
    private int				m_nMapID;
    private int				m_nMapIndex;
    /// <summary>
    /// Three star conditions, each a type plus two data values. GetStarTypeByIndex and its two
    /// sibling methods choose among them by slot 1 to 3.
    /// </summary>
    private int				m_nStarType1;
    private int             m_nStarTypeData11;
    private int             m_nStarTypeData12;
    private int				m_nStarType2;
    private int             m_nStarTypeData21;
    private int             m_nStarTypeData22;
    private int				m_nStarType3;
    private int             m_nStarTypeData31;
    private int             m_nStarTypeData32;
    /// <summary>
    /// The only 64-bit field in the row; Init reads it with GetValueL, while every other number
    /// uses GetValueI.
    /// </summary>
    private long			m_nMapLockFlag;
    private int				m_nAwardMoney;
    private int				m_nAwardPlayerEXP;
    private int				m_nAwardRoleEXP;
    private int				m_nCommonPoint;
    private int				m_nBossStage;
    /// <summary>
    /// Ten event and trigger pairs kept as separate fields; Init reads them alternately, each event
    /// before its trigger.
    /// </summary>
    private int				m_nEvent1;
    private int				m_nEventTrigger1;
    private int				m_nEvent2;
    private int				m_nEventTrigger2;
    private int				m_nEvent3;
    private int				m_nEventTrigger3;
    private int				m_nEvent4;
    private int				m_nEventTrigger4;
    private int				m_nEvent5;
    private int				m_nEventTrigger5;
    private int				m_nEvent6;
    private int				m_nEventTrigger6;
    private int				m_nEvent7;
    private int				m_nEventTrigger7;
    private int				m_nEvent8;
    private int				m_nEventTrigger8;
    private int				m_nEvent9;
    private int				m_nEventTrigger9;
    private int				m_nEvent10;
    private int				m_nEventTrigger10;
    private int				m_nAirWall;
    private int				m_nPoint;
    private int				m_nBattleWin;
    private int				m_nBattleLose;
    private int				m_nRoleAbility;
    private int				m_nDuplicateRescure;
    private int				m_nDropType;
    private int				m_nLuckDropType;
    private int             m_nBloodBottleFlag;   
    private int             m_nSmallArmyFlag;     
    private int             m_nArmySkillFlag;  
    
    private int				m_nChapterDuplicateAmount;
    private int				m_nNeedForce;


    /// <summary>
    /// Starts as an empty string so strMusic is not null before Init runs; the other string fields
    /// are initialised the same way.
    /// </summary>
    private string			m_strMusic = string.Empty;
    
    private int				m_nOutFightEnemyFullLife;

    private int				m_nLimitHeroCount;
    private int				m_nModelID;
    private int				m_nOpenShow;
    private int				m_nDeadFlagPlayer;
    private int				m_nDeadFlagMonster;
    private int				m_nNeedForceFlag;
    /// <summary>
    /// Source of every chapter-derived property below. It comes straight from the table rather than
    /// being computed from m_nID.
    /// </summary>
    private int				m_nChapterIndex;
    private int				m_nDuplicateIndex;
    private int				m_nNextDuplicateID;

    private int             m_nCameraFollow;                    //镜头要跟随那个目标对象

    private int             m_nBossLimieTrigger;        //限时BOSS 的倒计时触发条件
    private int             m_nBossLimiteTime;          //限时BOSS的执行时间 为0 表示不适用时间做限定

    private string          m_strName = string.Empty;
    private string			m_strStarDesc1 = string.Empty;
    private string			m_strStarDesc2 = string.Empty;
    private string			m_strStarDesc3 = string.Empty;
    private string			m_strDesc = string.Empty;

    private int             m_nStartUIEffect = 0;               //进入战斗的时候播放某个特效
    private int             m_nControlFlag = 0;                 //参考 CHUD_GameInteractPanel.STATE_NORNAL
    private int             m_nLogFlag = 0;                     //如果是0就不打log 否则打log
    private int             m_nIntitateFlag = 0;                //开始是是否启动状态机制  从而控制副本的开启
    private int             m_nTimeType = 0;                    //时间类型 决定计时器用什么类型来算 关联 TimeManager.TimeType

    private int             m_nDuplicateBuff;                   //对于整个副本有什么buff
    private int             m_nAniCheatingFlag;                 //是否开启动画反作弊
    private int             m_nOverTimeFlag;

    private int             m_nEssenceIndex = 0;                //每个配置文件一个随机种子
    /// <summary>
    /// Leaves every integer field at zero and every string empty until Init is called.
    /// </summary>
    public CDuplicateTypeUnitConfig()
    {
    }

    public int    nID
    {
        get
        {
            return m_nID;
        }
    }

    public int    nType
    {
        get
        {
            return m_nType;
        }
    }

    public int    nBattleType
    {
        get
        {
            return m_nBattleType;
        }
    }

    public int    nBattleTime
    {
        get
        {
            return m_nBattleTime;
        }
    }

    public int    nLimitTimes
    {
        get
        {
            return m_nLimitTimes;
        }
    }

    public int    nLevReq
    {
        get
        {
            return m_nLevReq;
        }
    }

    public int    nStrengthReq
    {
        get
        {
            return m_nStrengthReq;
        }
    }

    public int    nAskPreDuplicateID
    {
        get
        {
            return m_nAskPreDuplicateID;
        }
    }

    public int    nAskPreDuplicateID2
    {
        get
        {
            return m_nAskPreDuplicateID2;
        }
    }

    public int    nMapID
    {
        get
        {
            return m_nMapID;
        }
    }

    public int nMapIndex
    {
        get
        {
            return m_nMapIndex;
        }
    }

    public int  nStarType1
    {
        get
        {
            return m_nStarType1;
        }
    }

    public int nStarTypeData11
    {
        get
        {
            return m_nStarTypeData11;
        }
    }

    public int nStarTypeData12
    {
        get
        {
            return m_nStarTypeData12;
        }
    }

    public int nStarType2
    {
        get
        {
            return m_nStarType2;
        }
    }

    public int nStarTypeData21
    {
        get
        {
            return m_nStarTypeData21;
        }
    }

    public int nStarTypeData22
    {
        get
        {
            return m_nStarTypeData22;
        }
    }

    public int nStarType3
    {
        get
        {
            return m_nStarType3;
        }
    }

    public int nStarTypeData31
    {
        get
        {
            return m_nStarTypeData31;
        }
    }

    public int nStarTypeData32
    {
        get
        {
            return m_nStarTypeData32;
        }
    }

    /// <summary>
    /// Returns a long; storing it in an int needs an explicit cast and can lose the upper bits.
    /// </summary>
    public long    nMapLockFlag
    {
        get
        {
            return m_nMapLockFlag;
        }
    }

    public int    nAwardMoney
    {
        get
        {
            return m_nAwardMoney;
        }
    }

    public int    nAwardPlayerEXP
    {
        get
        {
            return m_nAwardPlayerEXP;
        }
    }

    public int    nAwardRoleEXP
    {
        get
        {
            return m_nAwardRoleEXP;
        }
    }

    public int    nCommonPoint
    {
        get
        {
            return m_nCommonPoint;
        }
    }

    public int    nBossStage
    {
        get
        {
            return m_nBossStage;
        }
    }

    public int    nEvent1
    {
        get
        {
            return m_nEvent1;
        }
    }

    public int    nEventTrigger1
    {
        get
        {
            return m_nEventTrigger1;
        }
    }

    public int    nEvent2
    {
        get
        {
            return m_nEvent2;
        }
    }

    public int    nEventTrigger2
    {
        get
        {
            return m_nEventTrigger2;
        }
    }

    public int    nEvent3
    {
        get
        {
            return m_nEvent3;
        }
    }

    public int    nEventTrigger3
    {
        get
        {
            return m_nEventTrigger3;
        }
    }

    public int    nEvent4
    {
        get
        {
            return m_nEvent4;
        }
    }

    public int    nEventTrigger4
    {
        get
        {
            return m_nEventTrigger4;
        }
    }

    public int    nEvent5
    {
        get
        {
            return m_nEvent5;
        }
    }

    public int    nEventTrigger5
    {
        get
        {
            return m_nEventTrigger5;
        }
    }
    public int    nEvent6
    {
        get
        {
            return m_nEvent6;
        }
    }

    public int    nEventTrigger6
    {
        get
        {
            return m_nEventTrigger6;
        }
    }

    public int    nEvent7
    {
        get
        {
            return m_nEvent7;
        }
    }

    public int    nEventTrigger7
    {
        get
        {
            return m_nEventTrigger7;
        }
    }

    public int    nEvent8
    {
        get
        {
            return m_nEvent8;
        }
    }

    public int    nEventTrigger8
    {
        get
        {
            return m_nEventTrigger8;
        }
    }
    public int    nEvent9
    {
        get
        {
            return m_nEvent9;
        }
    }

    public int    nEventTrigger9
    {
        get
        {
            return m_nEventTrigger9;
        }
    }
    public int    nEvent10
    {
        get
        {
            return m_nEvent10;
        }
    }

    public int    nEventTrigger10
    {
        get
        {
            return m_nEventTrigger10;
        }
    }

    public int        nAirWall
    {
        get
        {
            return m_nAirWall;
        }
    }

    public int        nPoint
    {
        get
        {
            return m_nPoint;
        }
    }

    public int        nBattleWin
    {
        get
        {
            return m_nBattleWin;
        }
    }

    public int        nBattleLose
    {
        get
        {
            return m_nBattleLose;
        }
    }

    public int        nRoleAbility
    {
        get
        {
            return m_nRoleAbility;
        }
    }

    public int        nDuplicateRescure
    {
        get
        {
            return m_nDuplicateRescure;
        }
    }

    public int        nDropType
    {
        get
        {
            return m_nDropType;
        }
    }

    public int        nLuckDropType
    {
        get
        {
            return m_nLuckDropType;
        }
    }

    public int        nBloodBottleFlag
    {
        get
        {
            return m_nBloodBottleFlag;
        }
    }

    public int        nSmallArmyFlag
    {
        get
        {
            return m_nSmallArmyFlag;
        }
    }

    public int        nArmySkillFlag
    {
        get
        {
            return m_nArmySkillFlag;
        }
    }


    public int nChapterDuplicateAmount
    {
        get
        {
            return m_nChapterDuplicateAmount;
        }
    }

    public int nNeedForce
    {
        get
        {
            return m_nNeedForce;
        }
    }


    public string strMusic
    {
        get
        {
            return m_strMusic;
        }
    }


    public int        nOutFightEnemyFullLife
    {
        get
        {
            return m_nOutFightEnemyFullLife;
        }
    }

    public int nLimitHeroCount
    {
        get
        {
            return m_nLimitHeroCount;
        }
    }

    public int nModelID
    {
        get
        {
            return m_nModelID;
        }
    }
    public int nOpenShow
    {
        get
        {
            return m_nOpenShow;
        }
    }

    public int  nDeadFlagPlayer
    {
        get
        {
            return m_nDeadFlagPlayer;
        }
    }
    public int nDeadFlagMonster
    {
        get
        {
            return m_nDeadFlagMonster;
        }
    }
    public int  nNeedForceFlag
    {
        get
        {
            return m_nNeedForceFlag;
        }
    }
    public int nChapterIndex
    {
        get
        {
            return m_nChapterIndex;
        }
    }

    public int nDuplicateIndex
    {
        get
        {
            return m_nDuplicateIndex;
        }
    }
    public int nNextDuplicateID
    {
        get
        {
            return m_nNextDuplicateID;
        }
    }

    public int nCameraFollow
    {
        get
        {
            return m_nCameraFollow;
        }
    }

    public int nBossLimieTrigger
    {
        get
        {
            return m_nBossLimieTrigger;
        }
    }

    public int nBossLimiteTime
    {
        get
        {
            return m_nBossLimiteTime;
        }
    }

    public int nStartUIEffect
    {
        get
        {
            return m_nStartUIEffect;
        }
    }

    public int nControlFlag
    {
        get
        {
            return m_nControlFlag;
        }
    }
    public int nLogFlag
    {
        get
        {
            return m_nLogFlag;
        }
    }

    public int nIntitateFlag
    {
        get
        {
            return m_nIntitateFlag;
        }
    }

    public int nTimeType
    {
        get
        {
            return m_nTimeType;
        }
    }

    public int nDuplicateBuff
    {
        get
        {
            return m_nDuplicateBuff;
        }
    }
    
    public int nAniCheatingFlag
    {
        get
        {
            return m_nAniCheatingFlag;
        }
    }

    public int nOverTimeFlag
    {
        get
        {
            return m_nOverTimeFlag;
        }
    }	

    public string strName
    {
        get
        {
            return m_strName;
        }
    }

    public string strStarDesc1
    {
        get
        {
            return m_strStarDesc1;
        }
    }

    public string strStarDesc2
    {
        get
        {
            return m_strStarDesc2;
        }
    }

    public string strStarDesc3
    {
        get
        {
            return m_strStarDesc3;
        }
    }

    public string strDesc
    {
        get
        {
            return m_strDesc;
        }
    }


    public int nEssenceIndex
    {
        get
        {
            return m_nEssenceIndex;
        }
    }

    /// <summary>
    /// Reads the row strictly left to right: pos starts at 0 and is incremented after each GetValue
    /// call, so each statement takes the next column. Moving, adding or removing a line here
    /// changes which column every later field receives, and this method raises no error when that
    /// happens.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int pos=0;
        // The ID comes first; DuplicateLevel later keeps only its last three digits.
        m_nID = td.GetValueI(pos++);
        m_strName = td.GetValue(pos++);
        m_nType = td.GetValueI(pos++);

        m_nBattleType = td.GetValueI(pos++);
        m_nBattleTime = td.GetValueI(pos++);
        m_nLimitTimes = td.GetValueI(pos++);
        
        // Level and strength requirements, then the two prerequisite IDs, each read as an integer
        // and stored unchecked.
        m_nLevReq = td.GetValueI(pos++);
        m_nStrengthReq = td.GetValueI(pos++);
        m_nAskPreDuplicateID = td.GetValueI(pos++);
        m_nAskPreDuplicateID2 = td.GetValueI(pos++);


        m_nMapID = td.GetValueI(pos++);            //用以找到对应的地图编号	
        m_nMapIndex = td.GetValueI(pos++);          //地图编号
        
        // Each star slot takes four consecutive columns: the type, two data values, then its
        // description text.
        m_nStarType1 = td.GetValueI(pos++);
        m_nStarTypeData11 = td.GetValueI(pos++);
        m_nStarTypeData12 = td.GetValueI(pos++);
        m_strStarDesc1 = td.GetValue(pos++);

        m_nStarType2 = td.GetValueI(pos++);
        m_nStarTypeData21 = td.GetValueI(pos++);
        m_nStarTypeData22 = td.GetValueI(pos++);
        m_strStarDesc2 = td.GetValue(pos++);
        
        m_nStarType3 = td.GetValueI(pos++);
        m_nStarTypeData31 = td.GetValueI(pos++);
        m_nStarTypeData32 = td.GetValueI(pos++);
        m_strStarDesc3 = td.GetValue(pos++);

        // The general description follows the third star's text; its backslash-n sequences are
        // converted only at the end of Init.
        m_strDesc = td.GetValue(pos++);

        m_nMapLockFlag = td.GetValueL(pos++);


        m_nAwardMoney = td.GetValueI(pos++);
        m_nAwardPlayerEXP = td.GetValueI(pos++);
        m_nAwardRoleEXP = td.GetValueI(pos++);
        m_nCommonPoint = td.GetValueI(pos++);
        m_nBossStage = td.GetValueI(pos++);

        // Events and triggers alternate column by column, from event 1 and trigger 1 up to event
        // 10 and trigger 10: twenty columns in all.
        m_nEvent1 = td.GetValueI(pos++);
        m_nEventTrigger1 = td.GetValueI(pos++);
        m_nEvent2 = td.GetValueI(pos++);
        m_nEventTrigger2 = td.GetValueI(pos++);
        m_nEvent3 = td.GetValueI(pos++);
        m_nEventTrigger3 = td.GetValueI(pos++);
        m_nEvent4 = td.GetValueI(pos++);
        m_nEventTrigger4 = td.GetValueI(pos++);
        m_nEvent5 = td.GetValueI(pos++);
        m_nEventTrigger5 = td.GetValueI(pos++);
        m_nEvent6 = td.GetValueI(pos++);
        m_nEventTrigger6 = td.GetValueI(pos++);
        m_nEvent7 = td.GetValueI(pos++);
        m_nEventTrigger7 = td.GetValueI(pos++);
        m_nEvent8 = td.GetValueI(pos++);
        m_nEventTrigger8 = td.GetValueI(pos++);
        m_nEvent9 = td.GetValueI(pos++);
        m_nEventTrigger9 = td.GetValueI(pos++);
        m_nEvent10 = td.GetValueI(pos++);
        m_nEventTrigger10 = td.GetValueI(pos++);

        m_nAirWall = td.GetValueI(pos++);  

        m_nPoint = td.GetValueI(pos++);
        m_nBattleWin = td.GetValueI(pos++);
        m_nBattleLose = td.GetValueI(pos++);
        // These six increments pass over six columns without reading them. They keep the later
        // columns aligned; removing them would move m_nRoleAbility and every field after it onto
        // the wrong column.
        pos++;
        pos++;
        pos++;
        pos++;
        pos++;
        pos++;

        m_nRoleAbility = td.GetValueI(pos++);
        m_nDuplicateRescure = td.GetValueI(pos++);
        m_nDropType = td.GetValueI(pos++);
        m_nLuckDropType = td.GetValueI(pos++);

        // The three flag columns are plain integers; any value, not just 0 or 1, is passed through
        // as read.
        m_nBloodBottleFlag = td.GetValueI(pos++);
        m_nSmallArmyFlag = td.GetValueI(pos++);
        m_nArmySkillFlag = td.GetValueI(pos++);
        m_nChapterDuplicateAmount = td.GetValueI(pos++);
        m_nNeedForce = td.GetValueI(pos++);
        // The music name is kept as text exactly as read; neither it nor m_strName gets the
        // backslash-n conversion.
        m_strMusic = td.GetValue(pos++);
        m_nOutFightEnemyFullLife = td.GetValueI(pos++);
        m_nLimitHeroCount = td.GetValueI(pos++);
        m_nModelID = td.GetValueI(pos++);
        m_nOpenShow = td.GetValueI(pos++);
        m_nDeadFlagPlayer = td.GetValueI(pos++);
        m_nDeadFlagMonster = td.GetValueI(pos++);
        m_nNeedForceFlag = td.GetValueI(pos++);
        m_nChapterIndex = td.GetValueI(pos++);
        m_nDuplicateIndex = td.GetValueI(pos++);
        m_nNextDuplicateID = td.GetValueI(pos++);

        // The fields from here to the end have their meaning noted where they are declared. A new
        // trailing column can be read by adding a statement after the last one without disturbing
        // any earlier mapping.
        m_nCameraFollow = td.GetValueI(pos++);
        
        m_nBossLimieTrigger = td.GetValueI(pos++);
        m_nBossLimiteTime = td.GetValueI(pos++);

        m_nStartUIEffect = td.GetValueI(pos++);
        m_nControlFlag = td.GetValueI(pos++);
        m_nLogFlag = td.GetValueI(pos++);
        m_nIntitateFlag = td.GetValueI(pos++);
        m_nTimeType = td.GetValueI(pos++);
        m_nDuplicateBuff = td.GetValueI(pos++);
        m_nAniCheatingFlag = td.GetValueI(pos++);
        m_nOverTimeFlag = td.GetValueI(pos++);


        // The conversion runs after all reads, so it does not affect pos. Each literal backslash
        // followed by n becomes a newline, and only the description and the three star texts are
        // converted.
        m_strDesc = m_strDesc.Replace("\\n", "\n");                             //描述
        m_strStarDesc1 = m_strStarDesc1.Replace("\\n","\n");
        m_strStarDesc2 = m_strStarDesc2.Replace("\\n", "\n");
        m_strStarDesc3 = m_strStarDesc3.Replace("\\n", "\n");
    }

    /// <summary>
    /// Keeps the last two digits of the chapter index, e.g. 305 gives 5 and 712 gives 12;
    /// ChapterID, by contrast, returns the whole stored value.
    /// </summary>
    public int ChapterIndex
    {
        get
        {
            return m_nChapterIndex % 100;           //全局章节是2个0结尾。比如300的第3章 返回的是0     返回的都是：301-310这样的章节
        }
    }
    /// <summary>
    /// Returns m_nChapterIndex unchanged; NormalChapterID and EliteChapterID both start from this
    /// value.
    /// </summary>
    public int ChapterID
    {
        get
        {
            return m_nChapterIndex;
        }
    }

    /// <summary>
    /// Last three digits of the duplicate ID: 3005 gives 5 and 12034 gives 34, while an ID below
    /// 1000 is returned whole.
    /// </summary>
    public int DuplicateLevel               //返回每章副本关卡
    {
        get
        {
            return nID % 1000;
        }
    }

    /// <summary>
    /// Maps star slot 1, 2 or 3 to that slot's type. Any other number returns 0, which looks the
    /// same as a slot configured with type 0.
    /// </summary>
    public int GetStarTypeByIndex(int i)
    {
        switch (i)
        {
            case 1:
                return nStarType1;
            case 2:
                return nStarType2;
            case 3:
                return nStarType3;
        }
        return 0;
    }

    /// <summary>
    /// Same slot mapping for the first data value of each star, e.g. slot 2 gives nStarTypeData21;
    /// slots outside 1 to 3 give 0.
    /// </summary>
    public int GetStarTypeData1ByIndex(int i)
    {
        switch (i)
        {
            case 1:
                return nStarTypeData11;
            case 2:
                return nStarTypeData21;
            case 3:
                return nStarTypeData31;
        }
        return 0;
    }

    /// <summary>
    /// Second data value of slot 1 to 3, e.g. slot 3 gives nStarTypeData32; other slots give 0.
    /// </summary>
    public int GetStarTypeData2ByIndex(int i)
    {
        switch (i)
        {
            case 1:
                return nStarTypeData12;
            case 2:
                return nStarTypeData22;
            case 3:
                return nStarTypeData32;
        }
        return 0;

    }

    /// <summary>
    /// Init never assigns m_nEssenceIndex, so a value set here survives a later Init; until this is
    /// first called, it stays 0.
    /// </summary>
    public void SetEssenceIndex(int nIndex)
    {
        m_nEssenceIndex = nIndex;
    }

    /// <summary>
    /// The division happens before the remainder: 1234 / 10 = 123 and 123 % 100 = 23; for 305 the
    /// result is 30 % 100 = 30.
    /// </summary>
    public int PointID
    {
        get
        {
            return m_nChapterIndex / 10 % 100;
        }

    }

    /// <summary>
    /// Counts from chapter index 101 as the first: 101 gives 1 and 105 gives 5. Any index below 101
    /// is clamped to 0.
    /// </summary>
    public int NormalChapterID
    {
        get
        {
            int id = ChapterID - 101 + 1;			//这里是从1开始的。。。
            // Mathf.Max keeps the result at 0 or above, so callers never get a negative chapter
            // number.
            id = Mathf.Max(0, id);

            return id;
        }
    }

    /// <summary>
    /// Same scheme with 701 as the first elite chapter: 703 gives 3, while a normal index such as
    /// 105 gives 105 - 700 = -595, which is clamped to 0.
    /// </summary>
    public int EliteChapterID
    {
        get
        {
            int id = ChapterID - 701 + 1;
            id = Mathf.Max(0, id);

            return id;
        }
    }

	// Battle types of a duplicate (CData.fight.GetDuplicateBattleType()): the numbers in the names,
	// CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_PURSUIT / _ESCORT.
	public const int DUPLICATE_TYPE13_PURSUIT = CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_PURSUIT;	// 13
	public const int DUPLICATE_TYPE14_ESCORT = CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_ESCORT;		// 14
	// Boss fights FightHudMainPanelSubLifeRoleBoss tells apart (the numbers in the names).
	public const int DUPLICATE_TYPE11_WORLD_BOSS = 11;
	public const int DUPLICATE_TYPE12_WORLD_BOSS_INNER = 12;

	// Duplicate types (CData.fight.GetDuplicateType()) CLoadingManager picks a loading tip by:
	// CDuplicateTypeConfig.DUPLICATE_TYPE_*, matched by the tip each gets (the red cloud mountain is
	// the expedition; the three family resource fights are the family boss/res boss/res PVP types).
	public enum DUPLICATE_TYPE
	{
		/// <summary>
		/// Each member takes its value from a CDuplicateTypeConfig constant. Casting a duplicate
		/// type number to this enum therefore matches the member whose constant has that value.
		/// </summary>
		MILITARY = CDuplicateTypeConfig.DUPLICATE_TYPE_RANK_ACTIVITY,			// 3
		TEAMBOSS = CDuplicateTypeConfig.DUPLICATE_TYPE_TEAM_ACTIVITY,			// 4
		ACTIVITYBG = CDuplicateTypeConfig.DUPLICATE_TYPE_BGMZ_NORMAL_DOOR,		// 5
		ACTIVITYTREASURE = CDuplicateTypeConfig.DUPLICATE_TYPE_TREASURE_CHALLENGE,	// 8
		ACTIVITYWAR = CDuplicateTypeConfig.DUPLICATE_TYPE_MAN_ZU,				// 9, NMRQ
		ROLEPVP = CDuplicateTypeConfig.DUPLICATE_TYPE_ARENA,					// 10
		OFFLINEPVP = CDuplicateTypeConfig.DUPLICATE_TYPE_SINGLE_BOSS,			// 11
		FAMILYRES3 = CDuplicateTypeConfig.DUPLICATE_TYPE_FAMILY_BOSS,			// 24
		FAMILYRES1 = CDuplicateTypeConfig.DUPLICATE_TYPE_FAMILY_RES_BOSS,		// 26
		FAMILYRES2 = CDuplicateTypeConfig.DUPLICATE_TYPE_FAMILY_RES_PVP,		// 27
		REDCLOUDMOUTAIN = CDuplicateTypeConfig.DUPLICATE_TYPE_EXPEDITION,		// 30
	}
}
