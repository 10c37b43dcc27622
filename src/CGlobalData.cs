/*
 * Keeps client-wide UI and session state in public static fields, so one panel can store a
 * selection, a callback or a reward list and another panel can read it later. Server reward
 * messages enter through ShowAwardCommonPrize and ShowLuckyDrawAwardCommonPrize. These sort the
 * rewards into per-channel lists, raise GameWorld events, show text tips, or set bCommonAward and
 * ask CUIManager to check function tips. Newer award packets are collected by AppendAwardPrize,
 * broadcast by AppendAwardPrizeEnd and emptied by ClearAwardPrize. Clear resets part of this
 * state, and ClearAwardCommonPrize empties most of the channel reward lists. ItemTipsInfo and
 * ItemInfo are plain data holders used alongside this state.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Describes one item for a tips panel. The constructor fills only some fields: nQuality,
/// nStrengthLev, nUpgradeStar, nMaxAmount, nBreachLev and nActiveSuitCount. nRefineCnt, the five
/// refine type/value pairs and nGoldHeart stay at 0 unless a caller assigns them afterwards.
/// </summary>
public class ItemTipsInfo
{
    public int nItemTypeID;
    public long nItemID;
    public int nStrengthLev;
    public int nUpgradeStar;
    public int nQuality;
    public int nRefineCnt;
    public int nRefineAttribType_1;
    public int nRefineAttribValue_1;
    public int nRefineAttribType_2;
    public int nRefineAttribValue_2;
    public int nRefineAttribType_3;
    public int nRefineAttribValue_3;
    public int nRefineAttribType_4;
    public int nRefineAttribValue_4;
    public int nRefineAttribType_5;
    public int nRefineAttribValue_5;
    public int nMaxAmount;
    public int nBreachLev;
    public int nGoldHeart;
    /// <summary>
    /// The initializer value 1 matches the constructor's nSuitCount default, so the field reads 1
    /// whether or not a caller passes a suit count.
    /// </summary>
    public int nActiveSuitCount = 1;
    /// <summary>
    /// The unique item ID comes first and the type ID second, which is the reverse of the field
    /// order above. strengthLev defaults to -1 rather than 0, so a tip built without a strength
    /// level can be told apart from one at level 0.
    /// </summary>
    public ItemTipsInfo(long itemID,int itemTypeID, int nMaxNum = 0, int strengthLev = -1, int star = 0, int nBreakThoughLev = 0, int nQualityLev = 0, int nSuitCount = 1 )
    {
        nItemTypeID = itemTypeID;
        nItemID = itemID;
        nStrengthLev = strengthLev;
        nUpgradeStar = star;
        nMaxAmount = nMaxNum;
        nBreachLev = nBreakThoughLev;
        nQuality = nQualityLev;
        nActiveSuitCount = nSuitCount;
    }
}

/// <summary>
/// A pair of an item type ID and a count, both starting at 0.
/// </summary>
public class ItemInfo
{
    public int nItemTypeID;
    public int nItemNum;
    public ItemInfo()
    {
        nItemTypeID = 0;
        nItemNum = 0;
    }
}

public class CGlobalData
{
    /// <summary>
    /// Chooses how the common buy panel closes, through commonBuyType. AutoClose is value 0 and is
    /// also the default of that field.
    /// </summary>
    public enum CommonBuyType
    {
        AutoClose = 0,
        Customize
    }

    public static bool bShowOfficerBouns;
    public static CommonDefine.BGMZ_CHOOSE_TYPE bgmzChooseType;

    //玩家武将相关
    public static long nowSelectRoleID = 0L;
    public static int nowViewFateRolePartnerType = 0;        //0:未查看缘分,1:缘分上阵武将,2:缘分候选武将
    public static bool isViewFateModel = false;
    public static int nowDragRoleIndex = 0;
    public static int nowSelectRoleTypeID = 0;               //当前选中武将分类ID，用于显示技能界面
    public static int nowSelectRoleTotalPhysicalAttack = 0;  //当前选中武将的初始总物攻
    public static int nowSelectRoleTotalMagicAttack = 0;     //当前选中武将的初始总法攻
    public static bool isFastEquipAction = false;            //当前是否在展示装备

    //绘制武将时得用到
    public static int nowRoleInfoDisplayModel = 0;           //当前武将显示方式，0为显示全部，1为仅显示玩家拥有武将
    /// <summary>
    /// Holds unique role IDs, not type IDs. Both UpdateNowDisplayRoles overloads empty and rebuild
    /// it.
    /// </summary>
    public static List<long> nowDisplayRolesIDList = new List<long>();      //全局唯一武将ID
    public static int nowRoleListSelectProfession = 0;      //0:全部 1：步兵 2：骑兵 3：弓兵 4：谋士 5：控制 6：辅助 7：杂兵

    //武将技能
    public static RoleSkillInfo nowSelectRoleSkill = null;

    public static int nowShowSkillRoleTypeID = 0;
    public static int nowShowSkillRolePhysicalAttack = 0;
    public static int nowShowSkillRoleMagicAttack = 0;

    //物品提示
    public static ItemTipsInfo nowShowTipsItemInfo = null;
    public static bool nowShowTipsIsShowDropBtn = false;
    public static bool nowShowTipsIsShowDropPanel = false;
    public static bool nowShowTipsIsShowDropJumpBtn = true;
    //提示显示
    public static List<AwardInfo> nowShowBoxTipAwardInfoList = new List<AwardInfo>();
    public static string nowShowBoxTipsTitleDesc = string.Empty;

    //系统tips
    public static List<string> nowTipsTextList = new List<string>();

    /// <summary>
    /// Paired with nFunTipTypeDoing. Clear resets only the type back to FUN_TIP_TYPE_NONE and
    /// leaves this time value as it is.
    /// </summary>
    public static float fLastFunTipDoingTime = 0;
    public static CommonDefine.FUN_TIP_TYPE nFunTipTypeDoing = CommonDefine.FUN_TIP_TYPE.FUN_TIP_TYPE_NONE;
    
    public static int savePlayerLevel = 0;//用于判定玩家等级是否发生变化
    public static bool bUpdateLevel = false;//等级升级判断

    //上一次显示的战力值
    public static int nPrevDisplayForce = 0;

    //玩家爵爷相关
    public static bool bUpgradePeerage = false;           //爵爷是否能升级
    public static int  nowCheckPeerageTypeID = 0;         //客户端当前查看详细面板的爵爷ID
    public static bool isAutoShowPanel = false;//是否为自动升级面板展示
    public static int nowDisplayTitleType = 0;//爵位确认界面，爵位显示类型
    public static int savePeerageActivePrivilegeTypeID;    //目前选中可激活的特权ID   

    //历练面板显示
    public static long nowSelectTaskID = 0;//显示豪杰面板时的历练数据
    public static int nowActionTaskTalkID = 0;//选择与谁对话
    public static int nowAnswerTrueTimes = 0;//一共回答正确多少道题目
    public static bool nowTaskFastComplete = false;//快速完成当前历练
    public static int nowActionPanelOpenSubPage = 0;//新做的历练系统需要出去时保留当前打开的经典历练
    public static bool nowActionTaskIsFinish = false;//当前选中历练是否完成
    public static bool nowActionTaskBeginQuestion = false;//出发好友历练之后，是否直接回答问题
	public static bool nowActionTaskEnterDuplicate = false;//出发好友历练之后，是否直接进入副本

    //触发剧情对话框的ID
    public static int nDialogueIDDramaDialog = 0;
    public static bool bFightOperaDramaDialog = true;

    //对话面板显示模式
    public static int nTalkDialogPanelDisplayModel = 0;     //0为求助对话界面，1为剧情对话界面
    public static VoidDelegateEventHandler eventHandlerTalkPanelReturn = null;//返回按钮响应

    //聊天面板
    public static ChatPanel.CHAT_PAGE_TYPE nStateCur = ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_ALL;//当前显示的聊天页

    //商城系统
    public static int nowShopType = 1;              //正在查看的商店类型
    public static int nowShopLevel = 0;             //正在查看的商店等级
    public static int nowShopDisplayLevel = 0;      //正在查看的商店等级

    //选择他人看的数据
    public static COtherPlayerInfoUnitData nowDisplayOtherPlayer = new COtherPlayerInfoUnitData();

    //选择他人看的阵型
    public static CommonDefine.ESTABLISH_TYPE nowDisplayOtherPlayerEstablishType = CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS;

//客户端自己维护的聊天冷却时间
    public static float fLastTalkTime = 0;
    /// <summary>
    /// Kept next to fLastTalkTime as a second client-side timestamp. Neither value is reset by
    /// Clear.
    /// </summary>
    public static float fLastSearchTime = 0;

    /// <summary>
    /// A one-slot array whose slot stays null until something assigns an atlas to index 0.
    /// </summary>
    public static UIAtlas[] lstFaceAtlas = new UIAtlas[1];

    //综合弹出框
    public static int nConfirmDialogType = 0;
    public static string strDialogTitle = string.Empty;
    public static string strDialogInfo = string.Empty;
    public static int nItemTypeID = 0;
    /// <summary>
    /// The screen position used by the combined confirm dialog, alongside nItemTypeID,
    /// strDialogTitle and strDialogInfo above.
    /// </summary>
    public static Vector3 vecItemPos = Vector3.zero; 
    /// <summary>
    /// The OK callback for the combined confirm dialog. It stays null until a caller sets it, and
    /// nothing in this class invokes or resets it.
    /// </summary>
    public static VoidDelegateEventHandler eventHandlerDialogOk = null;
    //取消的时候需要调用的方法
    public static VoidDelegateEventHandler eventHandlerDialogCancel = null;

    //系统奖励显示
    public static List<AwardInfo> listAward = new List<AwardInfo>();
    //buff说明
    public static List<AwardInfo> awardBuffList = new List<AwardInfo>();
    //当前军团ID
    public static long nowSelectCorpID = 0;
    //当前搜索军团
    public static long nowSearchCorpID = 0;
    //当前搜索军团文字
    public static string strCorpSearchKey = string.Empty;

    //当前军团成员ID
    public static long nowSelectCorpMemberID = 0;

    //军团当前打开页签
    public static int nowCorpOpenPage = 0;
    //军团自动移动至团长
    public static bool bAutoMoveToCorpBoss = false;

    //上次提示最大服限时活动已经显示
    public static bool bShowedOperateActiveInHud = false;
    public static bool bShowedContinueLoginInHud = false;

    public static int nTypeTurnCriclePage = 1;//1:等级转盘 2:战力转盘


    /// <summary>
    /// Each entry is one group of rewards, appended by the default branch of ShowAwardCommonPrize
    /// for each message it handles. Neither Clear nor ClearAwardCommonPrize empties this list, so
    /// groups accumulate across messages.
    /// </summary>
    public static List<List<AwardInfo>> lstAwardList = new List<List<AwardInfo>>();

    //排名副本通关奖励显示
    //这里显示的奖励不会累加啥的，直接用后端发送的评分显示
    public static List<AwardInfo> awardListRankDuplicate = new List<AwardInfo>();


    /// <summary>
    /// Filled by the TEAM_DUPLICATE channel of ShowAwardCommonPrize. It is emptied by both Clear
    /// and ClearAwardCommonPrize.
    /// </summary>
    public static List<AwardInfo> awardListTeamDuplicate = new List<AwardInfo>();
    /// <summary>
    /// Filled only by the TEAM_DUPLICATE_EX channel and kept separate from awardListTeamDuplicate,
    /// so the two reward sets can be shown apart.
    /// </summary>
    public static List<AwardInfo> awardListTeamDuplicateEx = new List<AwardInfo>();

    /// <summary>
    /// Filled by ShowLuckyDrawAwardCommonPrize for the four expedition lucky-draw types, with one
    /// entry per draw result whose config is found.
    /// </summary>
    public static List<AwardInfo> awardListExpedition = new List<AwardInfo>();

    /// <summary>
    /// Filled by ShowLuckyDrawAwardCommonPrize for lucky-draw types 1001 to 2000 inclusive.
    /// </summary>
    public static List<AwardInfo> awardListBaGua = new List<AwardInfo>();
    /// <summary>
    /// awardListWorldBoss, awardListFamilyBoss, awardListDuplicateFirst and
    /// awardListTreasureDuplicateFirst are emptied by ClearAwardCommonPrize but not by Clear.
    /// </summary>
    public static List<AwardInfo> awardListWorldBoss = new List<AwardInfo>();
    public static List<AwardInfo> awardListFamilyBoss = new List<AwardInfo>();
    public static List<AwardInfo> awardListDuplicateFirst = new List<AwardInfo>();
    public static List<AwardInfo> awardListTreasureDuplicateFirst = new List<AwardInfo>();
    /// <summary>
    /// Filled by the BUDOKAI channel. Neither ClearAwardCommonPrize nor Clear empties it.
    /// </summary>
    public static List<AwardInfo> awardListBudokai = new List<AwardInfo>();

    /// <summary>
    /// Keyed by the raw nAwardType of the five boss damage prize channels, with each key holding
    /// the rewards of every message received for it.
    /// </summary>
    public static Dictionary<int, List<AwardInfo>> awardListBoss = new Dictionary<int, List<AwardInfo>>();

    /// <summary>
    /// Set back to null by Clear. No method in this class assigns it.
    /// </summary>
    public static AwardInfo awardMine = null;
    public static string strCommonAwardPanelTitle = string.Empty;

    #region 新奖励显示
    /// <summary>
    /// Private, so it can only be reached through AppendAwardPrize, AppendAwardPrizeEnd,
    /// GetAwardPrizeData and ClearAwardPrize, and Clear also empties it.
    /// </summary>
    private static List<CAwardPrizeData> lstAwardPrize = new List<CAwardPrizeData>();
    #endregion

    //配置表提示
    public static CommonDefine.FUN_CONFIG_FEE_ENOUGH_ERROR nFunConfigFeeEnoughError = CommonDefine.FUN_CONFIG_FEE_ENOUGH_ERROR.FUN_CONFIG_FEE_ENOUGH_ERROR_COMMON;

    //选择影响阵型的武将
    public static long nMinOperaRoleID = 0;
    public static long saveMilitrayDuplicateRoleID = 0;

    //选中的城池
    public static CCityTypeUnitConfig nowSelectCity = null;



    
    //副本显示基本参数
    public static float nDuplicatePressStartPosX = 0;

    public static int nDuplicateInfoCfgID = 0;//副本配置ID
    public static int nDuplicateWipeModel = 0;//副本扫荡模式
    public static int nDuplicateWipeItemTypeID = 0;//副本扫荡消耗物品ID
    public static int nDuplicateWipeMaxItemNum = 0;//副本扫荡最大次数
    /// <summary>
    /// DUPLICATE_MODEL_ESSENCE at the end of the class gives the int form of one of its values, for
    /// comparisons.
    /// </summary>
    public static int nDuplicateModel = 0;
    public static bool bSelectDuplicateWipeContinueTick = false;
    public static int nShowNormalDuplicateID = 0;
    public static int nShowEssenceDuplicateID = 0;
    public static bool bDuplicateShieldClick = false;//屏蔽副本点击
    public static bool bShowTipReturnFromDuplicate = false;

    //记录当前攻城战防守阵型武将索引
    public static int nLastGuardIndexCurrentCity = -1;
    public static int nowCityMastFightPosIndex = 0;

    public static int nowCityMasterRoleSelectCityID = 0;//奉命选中的城池
    public static int nowCityMasterRoleSelectForceNeed = 0;//奉命选定武将的战力需求
    public static int nCityMasterBoxAwardID = 0;//奉命宝箱奖励ID

    public static int nEventPageIndex = 0;//每日活动排名页面保存

    public static int nowPhalanxID = 0;
    public static int nPhalanxRow = 0;
    public static int nPhalanxPos = 0;
    public static long nPhalanxRoleID = 0;


    public static int nowVIPPanelOpenLevel = 0;

    public static int nowAutoOpenCityActionPanel = 0;//是否自动打开城池界面
    public static int nowAutoOpenCityID = 0;



    /// <summary>
    /// The roles preselected when the battle role selection panel opens. Clear empties it, while
    /// the open model and drag index beside it are left as they are.
    /// </summary>
    public static List<long> roleBattleSelectPanelDefaultSelectRoles = new List<long>();
    public static int roleBattleSelectPanelOpenModel = 0;
    public static int roleBattleDragRoleIndex = 0;


    public static int rankPanelDefaultPage = 1;

    public static int nPreviewAwardPage = 1;

    /// <summary>
    /// 通用购买面板数据
    /// </summary>
    public static VoidDelegateEventHandler commonBuyPanelFuncOKEvent = null;//购买成功之后回调函数
    public static int commonBuyPanelBuyTimes = 0;//允许购买次数
    public static int commonBuyPanelFunConfigTypeID = 0;//关键触发点
    public static string commonBuyPanelTimesTip = string.Empty;

    /// <summary>
    /// Read together with the CommonBuyType enum. It starts as AutoClose and is not reset by Clear.
    /// </summary>
    public static CommonBuyType commonBuyType = CommonBuyType.AutoClose;//购买界面关闭方式




    /// <summary>
    /// 通用清楚CD数据
    /// </summary>
    public static VoidDelegateEventHandler commonClearCDTimeFuncOKEvent = null;

    /// <summary>
    /// Paired with commonClearCDTimeFuncOKEvent: one holds the cost to show and the other the
    /// callback to run when the player confirms.
    /// </summary>
    public static int commonClearCDTimeCost = 0;

    /// <summary>
    /// 通用消耗面板数据
    /// </summary>
    public static VoidDelegateEventHandler commonCostFunOKEvent = null;
    /// <summary>
    /// Paired with commonCostFunOKEvent, with commonCostTimesTips and commonCostTipDesc supplying
    /// the panel's text.
    /// </summary>
    public static int commonCostPanelEMoney = 0;
    public static string commonCostTimesTips = string.Empty;
    public static string commonCostTipDesc = string.Empty;

    /// <summary>
    /// 简单提示面板数据
    /// </summary>
    public static int simpleTipsPanelOpenModel = 1;

    /// <summary>
    /// The anchor position for the simple tips panel. Like simpleTipsPanelOpenModel, it keeps its
    /// last value until a caller changes it.
    /// </summary>
    public static Vector3 simpleTipsPanelBasePosition = Vector3.zero;



    /// <summary>
    /// nowShowHelpFunOpenID, nowShowHelpStringKey and nowShowHelpPrivilegeID together select what
    /// the help panel shows. The string key starts as null, not empty.
    /// </summary>
    public static int nowShowHelpFunOpenID = 0;
    /// <summary>
    /// 帮助面板字符串描述
    /// </summary>
    public static string nowShowHelpStringKey = null;

    //帮助面板VIP特权ID
    public static int nowShowHelpPrivilegeID = 0;

    public static int nowFightSkillTypeID = 0;

    //战报面板显示数据
    public static int forceTotalOld = 0;
    /// <summary>
    /// Compared with forceTotalOld when a fight report shows how the total changed. Both start at 0
    /// and are not reset by Clear.
    /// </summary>
    public static int forceTotalNew = 0;

    //战报显示错误：上次进入的类型，如果不是ARENA，战斗结束也要跳出来
    public static CommonDefine.FIGHT_REPORT_TYPE nFightReportType = CommonDefine.FIGHT_REPORT_TYPE.FIGHT_REPORT_TYPE_NONE;
    /// <summary>
    /// Time and attacker user ID for an arena report, with a matching pair below for city guard
    /// reports. nFightReportType tells which pair applies.
    /// </summary>
    public static int nFightReportArenaTime = 0;
    public static long nFightReportArenaAttackUserID = 0;
    public static int nFightReportCityGuardTime = 0;
    public static long nFightReportCityGuardAttackUserID = 0;

    //玩家操作UserID
    public static long nPlayerOperaUesrID = 0;
    /// <summary>
    /// The user ID, name and operation type recorded when the player acts on another player. The
    /// type defaults to the chat operation.
    /// </summary>
    public static string strPlayerOperaUserName = string.Empty;
    public static CommonDefine.PLAYER_OPERA_TYPE nPlayerOperaType = CommonDefine.PLAYER_OPERA_TYPE.PLAYER_OPERA_TYPE_CHAT;

    //聊天界面私聊对象名
    public static string strChatPersonName = string.Empty;

    //成员面板和军团面板共用代码
    public static int nowCorpJoinPanelOpenModel = 1;

    public static bool bSignDaysLock = false;
    public static bool bContinueDayLock = false;
    /// <summary>
    /// Set true by BeginCommonAward and back to false at the start of every ShowAwardCommonPrize
    /// call, so it is true only between those two calls.
    /// </summary>
    public static bool bBeginCommonAward = false;
    /// <summary>
    /// Set true by ShowAwardCommonPrize when a reward message takes the delayed path, just before
    /// CUIManager is asked to check function tips. Nothing in this class sets it back to false.
    /// </summary>
    public static bool bCommonAward = false;
    public static int nowDisplayAbstractType = 0;
    public static bool isUpgradeArenaLevelSucces = false;
    public static CommonDefine.CHANGE_GENERAL_SKIN_PANEL_TYPE nChangeGeneralSkinPanelType = CommonDefine.CHANGE_GENERAL_SKIN_PANEL_TYPE.CHANGE_GENERAL_SKIN_PANEL_TYPE_PREVIEW;
    public static long nowSelectTreasureItemID = 0;
    public static int nowSelectTreasureAction = 0;

    /// <summary>
    /// Resets session-scoped selections, flags and reward lists. Some fields set here, such as the
    /// guild war and chapter fields, are declared further down the class; static fields can be
    /// referenced regardless of declaration order. bReLoginServer decides the final step: when true
    /// the treasure wash results are cleared, and when false needShowGuideDesc is turned back on.
    /// Fields this method does not touch, such as lstAwardList, awardListBudokai and the buy panel
    /// callbacks, keep their values across the call.
    /// </summary>
    public static void Clear(bool bReLoginServer)
    {
        nFunTipTypeDoing = CommonDefine.FUN_TIP_TYPE.FUN_TIP_TYPE_NONE;
        bUpdateLevel = false;
        bShowedOperateActiveInHud = false;
        bShowedContinueLoginInHud = false;

        nowSelectRoleSkill = null;

        // A new instance is assigned rather than the old one being emptied, so any holder of the
        // previous object keeps the old data and later reads of this field see a fresh object.
        nowDisplayOtherPlayer = new COtherPlayerInfoUnitData();
        nowSelectCity = null;
        nowTipsTextList.Clear();
        listAward.Clear();
		awardBuffList.Clear();
        awardListRankDuplicate.Clear();
        awardListTeamDuplicate.Clear();
        awardListTeamDuplicateEx.Clear();
        awardListExpedition.Clear();
        awardListBaGua.Clear();
        awardListBoss.Clear();
        awardMine = null;
        lstAwardPrize.Clear();
        roleBattleSelectPanelDefaultSelectRoles.Clear();

        nowCheckPeerageTypeID = 0;
        isAutoShowPanel = false;

        nowSelectTaskID = 0;
        nowActionTaskTalkID = 0;
        nowAnswerTrueTimes = 0;
        nowTaskFastComplete = false;
        nowActionPanelOpenSubPage = 0;
        nowActionTaskIsFinish = false;
        nowActionTaskEnterDuplicate = false;//出发好友历练之后，是否直接进入副本
        nowActionTaskBeginQuestion = false;

        nPrevDisplayForce = 0;
        nowCorpOpenPage = 0;

        // These restore the guild war and chapter fields to their declared initial values; the
        // guard role ID goes back to -1, not 0.
        nGuildWarCastleID = 0;
        nGuildWarTowerID = 0;
		nGuildWarSelectRolesGuardID = -1;
        nGuildWarCommandUIModel = 0;

        nCurrentNormalDuplicateChapterID = 0;
        nCurrentEssenceDuplicateChapterID = 0;

        //退出游戏的时候清除宝物洗练数据
        if (bReLoginServer)
        {
            // CTreasureWashData's own Clear is used, so the same instance stays assigned to
            // saveTreasureWashData.
            saveTreasureWashData.Clear();
        }
        else
        {
            // In the non-relogin case the wash data is kept and only the guide description flag is
            // turned back on.
            needShowGuideDesc = true;
        }
    }

    
    /// <summary>
    /// Rebuilds nowDisplayRolesIDList from config entries, looking up the player's role for each
    /// type ID through CData.role.GetRoleByTypeID. Types whose lookup returns null are skipped, so
    /// the list follows config order and can be shorter than rList. For example, with three configs
    /// where only the first and third resolve, the list ends up with two unique IDs. rList must not
    /// be null, because its Count is read directly.
    /// </summary>
    public static void UpdateNowDisplayRoles(List<CRoleTypeUnitConfig> rList)
    {
        nowDisplayRolesIDList.Clear();
        for (int i = 0; i < rList.Count; ++i)
        {
            CRoleUnitData pData = CData.role.GetRoleByTypeID(rList[i].nID);
            if (pData != null)
            {
                nowDisplayRolesIDList.Add(pData.nID);
            }
        }
    }

    /// <summary>
    /// Same rebuild as the overload above, but it starts from unique role IDs and keeps only those
    /// that GetRoleByID resolves, in array order. The stored value is pData.nID taken from the
    /// lookup result.
    /// </summary>
    public static void UpdateNowDisplayRoles(long[] roleIDList)
    {
        nowDisplayRolesIDList.Clear();
        for (int i = 0; i < roleIDList.Length; ++i)
        {
            CRoleUnitData pData = CData.role.GetRoleByID(roleIDList[i]);
            if (pData != null)
            {
                nowDisplayRolesIDList.Add(pData.nID);
            }
        }
    }

    /// <summary>
    /// Handles a lucky-draw result by its nLuckyDrawType, in three branches checked in order. Types
    /// 2001 to 3000 show a text tip for each entry whose config is an item. Types 1001 to 2000
    /// append rewards to awardListBaGua. The four expedition types append to awardListExpedition.
    /// Any other type, or a null argument, does nothing. The bounds are inclusive, so type 2000
    /// goes to BaGua and type 2001 goes to tips.
    /// </summary>
    public static void ShowLuckyDrawAwardCommonPrize(Network.stLuckyDrawOpt optAward)
    {
        if(optAward == null)
        {
            return;
        }

        // This range is tested first, so a type in 2001 to 3000 never reaches the later branches
        // even if it equals one of the expedition enum values.
        if(optAward.nLuckyDrawType >= 2001 && 
            optAward.nLuckyDrawType <= 3000)
        {
            foreach (var unit in optAward.lstList)
            {
                if(unit == null)
                {
                    continue;
                }
                CLuckyDrawUnitConfig pLuckDrawConfig = CConfig.LuckDraw.GetLuckDrawByID(unit.nLuckDrawID);
                if(pLuckDrawConfig == null)
                {
                    continue;
                }
                int nItemType = pLuckDrawConfig.nItemType;
                // Only entries whose config item type is the plain item kind get a tip; other
                // kinds of draw results in this range produce nothing.
                if(nItemType != (int)CommonDefine.LUCK_DRAW_ITEM_TYPE.LUCK_DRAW_ITEM_TYPE_ITEM)
                {
                    continue;    
                }

                CItemTypeUnitConfig pItemTypeConfig = CConfig.ItemType.GetItemTypeByID(pLuckDrawConfig.nItemTypeID);
                if(pItemTypeConfig == null)
                {
                    continue;
                }
                // The item name is formatted according to its quality by CStringUtils before it is
                // inserted into the "commonAwardTypeItem" tip text.
                CUIPanelContral.AddTextTipsByKey("commonAwardTypeItem", CStringUtils.GetStringByItemQuality(pItemTypeConfig.strName, pItemTypeConfig.quality));
            }
        }
        else if(optAward.nLuckyDrawType >= 1001 &&
            optAward.nLuckyDrawType <= 2000)
        {

            // This branch checks lstList for null before looping, while the other two branches
            // iterate it directly.
            if(optAward.lstList != null)
            {
                for(int index = 0; index < optAward.lstList.Count; ++index)
                {
                    if(optAward.lstList[index] == null)
                    {
                        continue;
                    }

                    CLuckyDrawUnitConfig pLuckyDrawTypeUnitInfo = CConfig.LuckDraw.GetLuckDrawByID(optAward.lstList[index].nLuckDrawID);
                    if(pLuckyDrawTypeUnitInfo != null)
                    {
                        // The reward is recorded by item type ID and the count taken from the draw
                        // result, not from the config.
                        awardListBaGua.Add(new AwardInfo(pLuckyDrawTypeUnitInfo.nItemTypeID,optAward.lstList[index].nNum));
                    }
                }
            }
        }
        else if(optAward.nLuckyDrawType == (int)CommonDefine.LUCK_DRAW_TYPE.LUCK_DRAW_TYPE_EXPEDITION_STAR ||
                optAward.nLuckyDrawType == (int)CommonDefine.LUCK_DRAW_TYPE.LUCK_DRAW_TYPE_EXPEDITION_TOP ||
                optAward.nLuckyDrawType == (int)CommonDefine.LUCK_DRAW_TYPE.LUCK_DRAW_TYPE_EXPEDITION_PASS_AWARD ||
                optAward.nLuckyDrawType == (int)CommonDefine.LUCK_DRAW_TYPE.LUCK_DRAW_TYPE_EXPEDITION_RANK_EX)
        {
            foreach (var unit in optAward.lstList)
            {
                if (unit == null)
                {
                    continue;
                }
                CLuckyDrawUnitConfig pLuckDrawConfig = CConfig.LuckDraw.GetLuckDrawByID(unit.nLuckDrawID);
                if (pLuckDrawConfig != null)
                {
                    awardListExpedition.Add(new AwardInfo(pLuckDrawConfig.nItemTypeID, unit.nNum));
                }
            }
        }
    }

    //通用奖励显示服务器数据
    public static void BeginCommonAward()
    {
        bBeginCommonAward = true;
    }

    /// <summary>
    /// Turns a common prize message into AwardInfo entries built from each (nPrizeType, nAmount1)
    /// pair. It then routes them by nAwardType: into a channel list, a GameWorld event, text tips,
    /// or the delayed path. Only the WORLD_PRIZE_DRAW case and the default case keep
    /// bDelayAwardCommonPrize true. Those two set bCommonAward and call CheckFunTip, and every
    /// other case clears the flag so no delayed display is requested. The same AwardInfo objects
    /// are shared by reference between awardList and whichever list receives them.
    /// </summary>
    public static void ShowAwardCommonPrize(Network.stAwardCommonPrize awardCommonPrize)
    {
        // bBeginCommonAward is cleared first, so the begin/show pair ends even when the message
        // routes to a branch that does nothing else.
        bBeginCommonAward = false;

        List<AwardInfo> awardList = new List<AwardInfo>();

        if (awardCommonPrize != null)
        {
            for (int index = 0; index < awardCommonPrize.lstAwardPrize.Count; ++index)
            {
                awardList.Add(new AwardInfo(awardCommonPrize.lstAwardPrize[index].nPrizeType, awardCommonPrize.lstAwardPrize[index].nAmount1));
            }
        }

        // Defaults to the delayed display, so an unlisted award type ends up in lstAwardList and
        // also triggers the delayed display check.
        bool bDelayAwardCommonPrize = true;
        bool bShowAddTextTips = false;
        

        // nAwardType is an int from the message; the boss damage cases below cast CAwardConfig
        // constants into the same enum so they can share this switch.
        switch ((CommonDefine.COMMON_PRIZE_CHANNEL_TYPE)awardCommonPrize.nAwardType)
        {
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_CORPS_BOSS:
                {
                    //军团BOSS奖励
                    bDelayAwardCommonPrize = false;
                }
                break;
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_DUPLICATE:
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_DUPLICATE_FIRSTPASS:
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_ESSENCE_DUPLICATE:
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_ESSENCE_FIRSTPASS:
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_BOX:
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_LOGINAWARD:
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_BOX2:           
            // All these channels only cancel the delayed display; their rewards are not stored in
            // any list here.
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_CITYCALLBOX://关卡副本首通不滚动
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_CITY_DENFENSE_RESULT://攻城战结算界面退出不需要滚动
                {
                    bDelayAwardCommonPrize = false;//证明不是通过滚动条滚动出奖励
                }
                break;
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_DUPLICATE_RANK:
                {
                    //副本通关评分奖励
                    bDelayAwardCommonPrize = false;

                    for (int index = 0; index < awardList.Count; ++index)
                    {
                        AwardInfo info = awardList[index];
                        if(info == null)
                        {
                            continue;
                        }

						// Rewards from repeated messages on this channel are appended rather than
						// replacing earlier ones, until Clear or ClearAwardCommonPrize runs.
						awardListRankDuplicate.Add(info);
                    }
                }
                break;
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_TEAM_DUPLICATE:
                {
                    //小队副本奖励
                    bDelayAwardCommonPrize = false;

                    for (int index = 0; index < awardList.Count; ++index)
                    {
                        AwardInfo info = awardList[index];
                        if (info == null)
                        {
                            continue;
                        }

                        awardListTeamDuplicate.Add(info);
                    }
                }
                break;
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_TEAM_DUPLICATE_EX:
                {
                    //小队副本大于5颗星奖励
                    bDelayAwardCommonPrize = false;

                    for (int index = 0; index < awardList.Count; ++index)
                    {
                        AwardInfo info = awardList[index];
                        if (info == null)
                        {
                            continue;
                        }

                        awardListTeamDuplicateEx.Add(info);
                    }
                }
                break;
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_WORLD_BOSS:
                {
                    //世界BOSS 鼓舞奖励
                    bDelayAwardCommonPrize = false;

                    for (int index = 0; index < awardList.Count; ++index)
                    {
                        AwardInfo info = awardList[index];
                        if (info == null)
                        {
                            continue;
                        }
                        awardListWorldBoss.Add(info);
                    }
                }
                break;
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_FAMILY_BOSS_PANEL:
                {
                    //教会BOSS 鼓舞奖励
                    bDelayAwardCommonPrize = false;

                    for (int index = 0; index < awardList.Count; ++index)
                    {
                        AwardInfo info = awardList[index];
                        if (info == null)
                        {
                            continue;
                        }
                        awardListFamilyBoss.Add(info);
                    }
                }
                break;
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_TREASURE_DUPLICATE:
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_TREASURE_DUPLICATE_FIRST_PASS:
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_UNIVERSE_DUPLICATE_FIRSTPASS:
                {
                    //宝物副本首通奖励
                    bDelayAwardCommonPrize = false;

                    for (int index = 0; index < awardList.Count; ++index)
                    {
                        AwardInfo info = awardList[index];
                        if (info == null)
                        {
                            continue;
                        }
                        awardListDuplicateFirst.Add(info);
                    }
                }
                break;
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_TREASURE_CHALLENGE:
                {
                    //宝物军团试炼奖励
                    bDelayAwardCommonPrize = false;

                    for (int index = 0; index < awardList.Count; ++index)
                    {
                        AwardInfo info = awardList[index];
                        if (info == null)
                        {
                            continue;
                        }
                        awardListTreasureDuplicateFirst.Add(info);
                    }
                }
                break;
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_UPGRADE_CORPS_TECH:
                {
                    //军团科技升级显示
                    bDelayAwardCommonPrize = false;
                    // This is the only case that turns on the text tips loop after the switch.
                    bShowAddTextTips = true;
                }
                break;
            // All five boss damage channels share awardListBoss, keyed by the raw nAwardType value
            // so each channel keeps its own list.
            case (CommonDefine.COMMON_PRIZE_CHANNEL_TYPE)CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_1:
            case (CommonDefine.COMMON_PRIZE_CHANNEL_TYPE)CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_2:
            case (CommonDefine.COMMON_PRIZE_CHANNEL_TYPE)CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_3:
            case (CommonDefine.COMMON_PRIZE_CHANNEL_TYPE)CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_4:
            case (CommonDefine.COMMON_PRIZE_CHANNEL_TYPE)CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_5:
                {
                    //Boss 鼓舞奖励
                    bDelayAwardCommonPrize = false;

                    // The first message for a key creates its list, and later messages append to
                    // it. For example, two PRIZE_1 messages of 2 rewards each leave one key
                    // holding 4 entries.
                    if (!awardListBoss.ContainsKey(awardCommonPrize.nAwardType))
                    {
                        List<AwardInfo> addList = new List<AwardInfo>();
                        for (int bossIndex = 0; bossIndex < awardList.Count; ++bossIndex)
                        {
                            AwardInfo bossInfo = awardList[bossIndex];
                            if (bossInfo == null)
                            {
                                continue;
                            }
                            addList.Add(bossInfo);
                        }
                        awardListBoss.Add(awardCommonPrize.nAwardType, addList);
                    }
                    else
                    {
                        List<AwardInfo> tempInfoList = awardListBoss[awardCommonPrize.nAwardType];
                        for (int bossIndex = 0; bossIndex < awardList.Count; ++bossIndex)
                        {
                            AwardInfo bossInfo = awardList[bossIndex];
                            if (bossInfo == null)
                            {
                                continue;
                            }
                            tempInfoList.Add(bossInfo);
                        }
                        
                    }
                }
                break;
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_BUDOKAI:
                {
                    //奥义大乱斗 奖励显示
                    bDelayAwardCommonPrize = false;

                    for (int index = 0; index < awardList.Count; ++index)
                    {
                        AwardInfo info = awardList[index];
                        if (info == null)
                        {
                            continue;
                        }
                        awardListBudokai.Add(info);
                       
                    }
                }
                break;





            #region 攻城战专区
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_BATTLE_CITY_OCCUPY:

			case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_BATTLE_CITY_ACTIVE_END_OKAY:
			case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_BATTLE_CITY_PERSONAL_OKAY:
			case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_BATTLE_CITY_OCCUPY_BOSS:
			case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_BATTLE_CITY_OCCUPY_OFFICER: 
			case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_REBELLION_KILL_SN:    //击杀第N名军官（叛军阵营）
			case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_BATTLE_CITY_OCCUPY_ROLE:     //击杀名将      
				{
					//城池战，退出界面，不滚动
					bDelayAwardCommonPrize = false;

					// All seven city battle channels pass the unfiltered awardList itself as the
					// event argument.
					EventDispatcher.GameWorld.DispatchEvent("strActCityPrefecterBox", awardList);
				}
				break;
			#endregion




            #region 成长之路
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_RTASK_LEVEL:
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_RTASK_WING:
                {
                    bDelayAwardCommonPrize = false;
                    // The level and wing task channels both raise the same event with awardList,
                    // and nothing is stored here.
                    EventDispatcher.GameWorld.DispatchEvent("GrowUpRoadTaskAwardInfo", awardList);
                }
                break;
            #endregion

            #region 胜者为王
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_WORLD_PRIZE_DRAW:
                {
                    // This case copies the rewards into a new list for the event and leaves
                    // bDelayAwardCommonPrize true, so it also sets bCommonAward and calls
                    // CheckFunTip.
                    List<AwardInfo> prizeList = new List<AwardInfo>();

                    for (int index = 0; index < awardList.Count; ++index)
                    {
                        AwardInfo info = awardList[index];
                        if (info == null)
                        {
                            continue;
                        }
                        prizeList.Add(info);
                    }

                    EventDispatcher.GameWorld.DispatchEvent("worldPrizeDrawPrize", prizeList);
                }
                break;	
            #endregion


            #region 城主奉命退出结算面板
            case CommonDefine.COMMON_PRIZE_CHANNEL_TYPE.COMMON_PRIZE_CHANNEL_TYPE_COMMAND:
                bDelayAwardCommonPrize = false;
                // Uses the same event name as the city battle channels, so the same listeners
                // receive command rewards.
                EventDispatcher.GameWorld.DispatchEvent("strActCityPrefecterBox", awardList);
                break;
			#endregion
            default:
                {
                    // Each unmatched message becomes one new group in lstAwardList, which keeps
                    // groups from separate messages apart.
                    List<AwardInfo> infoList = new List<AwardInfo>();

                    for (int index = 0; index < awardList.Count; ++index)
                    {
                        AwardInfo info = awardList[index];
                        if (info == null)
                        {
                            continue;
                        }
                        infoList.Add(info);
                    }

                    lstAwardList.Add(infoList);
                }
                break;
        }

        // Only reached with true from the WORLD_PRIZE_DRAW case or the default case.
        if (bDelayAwardCommonPrize)
        {
            bCommonAward = true;
            CUIManager.singleton.CheckFunTip();
        }

        if (bShowAddTextTips)
        {
            // Shows one text tip for each reward, chosen by awardTypeID and filled with
            // awardValue. Types not listed here and below AWARD_TYPE_ITEM_BEGIN produce no tip.
            foreach (var unit in awardList)
            {
                switch (unit.awardTypeID)
                {
                    case (int)CommonDefine.AWARD_POLICY_ENUM.AWARD_POLICY_ENUM_MONEY:
                        CUIPanelContral.AddTextTipsByKey("commonAwardTypeMoney", unit.awardValue);
                        break;
                    case (int)CommonDefine.AWARD_POLICY_ENUM.AWARD_POLICY_ENUM_EMONEY:
                        CUIPanelContral.AddTextTipsByKey("commonAwardTypeEMoney", unit.awardValue);
                        break;
                    case (int)CommonDefine.AWARD_POLICY_ENUM.AWARD_POLICY_ENUM_TASKINT:
                        CUIPanelContral.AddTextTipsByKey("commonAwardTypeTaskIntegral", unit.awardValue);
                        break;
                    case (int)CommonDefine.AWARD_POLICY_ENUM.AWARD_POLICY_ENUM_COMPETITIVE:
                        CUIPanelContral.AddTextTipsByKey("commonAwardTypeArena", unit.awardValue);
                        break;
                    case (int)CommonDefine.AWARD_POLICY_ENUM.AWARD_POLICY_ENUM_EXP:
                        CUIPanelContral.AddTextTipsByKey("commonAwardTypeExp", unit.awardValue);
                        break;
                    case (int)CommonDefine.AWARD_POLICY_ENUM.AWARD_POLICY_ENUM_FGENEX:
                        CUIPanelContral.AddTextTipsByKey("commonAwardTypeFightGeneralsExp", unit.awardValue);
                        break;
                    case (int)CommonDefine.AWARD_POLICY_ENUM.AWARD_POLICY_ENUM_NEW_GENERAL:
                        {
                            // For a new role reward, awardValue is used as the role type ID; a
                            // missing config means no tip.
                            CRoleTypeUnitConfig pRoleConfig = CConfig.RoleType.GetRoleTypeByID(unit.awardValue);
                            if (pRoleConfig != null)
                            {
								CUIPanelContral.AddTextTipsByKey("commonAwardTypeItem", CStringUtils.GetRoleName(pRoleConfig.nID, 3));
                            }
                        }
                        break;
                    case (int)CommonDefine.AWARD_POLICY_ENUM.AWARD_POLICY_ENUM_GENERAL_FRAGMENT:
                        {
                            CRoleTypeUnitConfig pRoleConfig = CConfig.RoleType.GetRoleTypeByID(unit.awardValue);
                            if (pRoleConfig != null)
                            {
								// Unlike the new role case, the fragment tip also passes
								// awardValue as a further argument to the text.
								CUIPanelContral.AddTextTipsByKey("commonAwardTypeItem", CStringUtils.GetRoleName(pRoleConfig.nID, 3), unit.awardValue);
                            }
                            
                        }
                        break;
                    case (int)CommonDefine.AWARD_POLICY_ENUM.AWARD_POLICY_ENUM_TIME:
                        CUIPanelContral.AddTextTipsByKey("commonAwardTypeMinTime", unit.awardValue);
                        break;
                    case (int)CommonDefine.AWARD_POLICY_ENUM.AWARD_POLICY_ENUM_CORPSCONTRT:
                        CUIPanelContral.AddTextTipsByKey("commonAwardTypeCommonPoint", unit.awardValue);
                        break;
                    case (int)CommonDefine.AWARD_POLICY_ENUM.AWARD_POLICY_ENUM_GENEX_NEW:
                        CUIPanelContral.AddTextTipsByKey("commonAwardTypeRankExp", unit.awardValue);
                        break;
                    case (int)CommonDefine.AWARD_POLICY_ENUM.AWARD_POLICY_ENUM_GENERAL_DEBRIS:
                        CUIPanelContral.AddTextTipsByKey("commonAwardTypeCommonGeneralsFragment", unit.awardValue);
                        break;
                    case (int)CommonDefine.AWARD_POLICY_ENUM.AWARD_POLICY_ENUM_TREASUREPHYSIC:
                        CUIPanelContral.AddTextTipsByKey("commonAwardTypeTreasureChanllenge", unit.awardValue);
                        break;
                    default:
                        // Type IDs at or above AWARD_TYPE_ITEM_BEGIN are looked up as item types
                        // and shown by their quality-formatted name.
                        if(unit.awardTypeID >= CommonDefine.AWARD_TYPE_ITEM_BEGIN)
                        {
                            CItemTypeUnitConfig pConfig = CConfig.ItemType.GetItemTypeByID(unit.awardTypeID);
                            if(pConfig != null)
                            {
                                CUIPanelContral.AddTextTipsByKey("commonAwardTypeItem", CStringUtils.GetStringByItemQuality(pConfig.strName,pConfig.quality));
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Empties the channel lists filled by the two Show methods. awardListBudokai, lstAwardList and
    /// lstAwardPrize are left untouched.
    /// </summary>
    public static void ClearAwardCommonPrize()
    {
		awardListRankDuplicate.Clear();
        awardListTeamDuplicate.Clear();
        awardListTeamDuplicateEx.Clear();
        awardListExpedition.Clear();
        awardListBaGua.Clear();
        awardListBoss.Clear();
        awardListWorldBoss.Clear();
        awardListFamilyBoss.Clear();
        awardListDuplicateFirst.Clear();
        awardListTreasureDuplicateFirst.Clear();
    }

    #region 新奖励显示
    /// <summary>
    /// Copies one award packet into a CAwardPrizeData, with one CAwardPrizeDataSub for each entry,
    /// and appends it to lstAwardPrize. The expected order is ClearAwardPrize, then
    /// AppendAwardPrize for each packet, then AppendAwardPrizeEnd. Nothing here clears the list, so
    /// skipping ClearAwardPrize makes the next dispatch carry the earlier packets too. ucEndFlag is
    /// copied as data only and does not trigger the dispatch.
    /// </summary>
    public static void AppendAwardPrize(Network.stAwardPrize awradPrize)
    {
        CAwardPrizeData pAwardPrizeData = new CAwardPrizeData();
        pAwardPrizeData.ucType = awradPrize.ucType;
        pAwardPrizeData.nCondition = awradPrize.nCondition;
        pAwardPrizeData.nStar = awradPrize.nStar;
        pAwardPrizeData.ucEndFlag = awradPrize.ucEndFlag;
        foreach(var unit in awradPrize.lstAwardPrize)
        {
            CAwardPrizeDataSub pAwardPrizeDataSub = new CAwardPrizeDataSub();
            pAwardPrizeDataSub.ucExtra = unit.ucExtra;
            pAwardPrizeDataSub.nPrizeType = unit.nPrizeType;
            pAwardPrizeDataSub.nAmount = unit.nAmount;
            pAwardPrizeData.lstAwardPrize.Add(pAwardPrizeDataSub);
        }

        lstAwardPrize.Add(pAwardPrizeData);
    }

    public static void AppendAwardPrizeEnd()
    {
        // Sends the stored list object itself, not a copy, so listeners see later appends and
        // clears made to it.
        EventDispatcher.GameWorld.DispatchEvent("awardPrizeSync", lstAwardPrize);
    }

    public static List<CAwardPrizeData> GetAwardPrizeData()
    {
        // Returns the stored list object itself, so a caller that changes it changes the stored
        // data.
        return lstAwardPrize;
    }

    public static void ClearAwardPrize()
    {
        lstAwardPrize.Clear();
    }
    #endregion

    //普通购买面板购买类型
    public static int nCommonNormalBuyPanelType = 0;
    public static string strCommonNormalBuyTitle = string.Empty;
    public static string strCommonNormalBuyContent = string.Empty;

    public static Vector3 vecCommonNormalBuySpritePos;

    /// <summary>
    /// A list of ints for the normal buy panel message, which keeps its contents until a caller
    /// changes it.
    /// </summary>
    public static List<int> listCommonNormalBuyMessageParamData = new List<int>();

    public static string payPanelTitle = string.Empty;

    //是否需要显示引导对话的描述
    public static bool needShowGuideDesc = true;

    /// <summary>
    /// Used with the isGuiZhen flags below during the formation guide. It starts as null and is not
    /// reset by Clear.
    /// </summary>
    public static CRoleUnitData nGuiZhenSelectRoleData = null;

    //布阵界面引导的值
    public static bool isGuiZhenRole = false;
    public static bool isGuiZhenUseItemModel = false;
    public static bool isGuiZhenSelectPanelHasData = false;

    public static int nHonorAreaID = 0;

    //回收物品
    public static long nSellItemID = 0;
    public static int nBagPageType = 0;

    public static int nowOpenTreasurePanelModel = 1;//1酒馆 2宝物

    public static int funcOpenType = 0;


    //声望信息反馈
    public static int savePrevPeerageID;//当前武将声望ID
    /// <summary>
    /// Kept together with savePrevPeerageID and the two role snapshots, to compare the state before
    /// and after an upgrade.
    /// </summary>
    public static int saveNextPeerageID;//要升级到的武将声望ID
    public static CRoleUnitData savePrevRoleInfo;//当前角色
    public static CRoleUnitData saveNextRoleInfo;//要升级到的角色

    public static bool isPeerageAutoUpgradeModel = false;//声望自动升级模式，目前仅国王可使用    

    public static long nowSelectItemID = 0;
    /// <summary>
    /// The selected item IDs used as experience material. Clear does not empty this list.
    /// </summary>
    public static List<long> nowSelectExpItemIDList = new List<long>();


    //服务器开启信息保存
    public static bool isSaveCostNeedChange = true;
    /// <summary>
    /// isSaveCostNeedChange starts true, and nSaveOpenSVRCost and nSaveOpenSVRCostRank hold saved
    /// values until changed.
    /// </summary>
    public static int nSaveOpenSVRCost = 0;
    public static int nSaveOpenSVRCostRank = 0;
    public static bool isOpenRankActivePanel = false;

    //VIP多倍购买ID
    public static int nCommMultipleBuyShopItemID = 0;

    //是否从布阵界面进入的大世界界面 0 1 2
    public static int nBigMapOpenModel = 0;


    public static int nNowShowCityMasterBattleRankCityID = 0;
    public static int nCityMasterGoldNum = 0;//当前城主金币数


    #region 宝物洗练
    //存储宝物洗练结果
    public static CTreasureWashData saveTreasureWashData = new CTreasureWashData();
    #endregion

    //当前购买类型
    public static CommonDefine.COMM_BUY_TYPE nowCommBuyPanelType = CommonDefine.COMM_BUY_TYPE.BUY_NONE;
    /// <summary>
    /// Paired with nowCommBuyPanelType and the OK callback below, which stays null until a caller
    /// assigns it.
    /// </summary>
    public static int nowCommBuyNormalTotalCost = 0;
    public static VoidDelegateEventHandler nowCommBuyPanelOKFunc = null;

    //当前兑换ID
    public static int nowExchangeShopItemID = 0;

    #region 商城红点提示
    /// <summary>
    /// Starts true; lastShowShopTime below holds an int time and starts at 0.
    /// </summary>
    public static bool isShowHUDShopRedFlag = true;

    //3号位打开商城时间
    public static int lastShowShopTime = 0;
    #endregion
    //军团战
    public static int nGuildWarCastleID = 0;
    /// <summary>
    /// nGuildWarCastleID, nGuildWarTowerID, nGuildWarSelectRolesGuardID and nGuildWarCommandUIModel
    /// are all reset by Clear to these same initial values.
    /// </summary>
    public static int nGuildWarTowerID = 0;
    public static int nGuildWarSelectRolesGuardID = -1;//将关卡内的加强武将ID
    public static int nGuildWarCommandUIModel = 0;//军团战连接面板需要的默认状态

    /// <summary>
    /// Not reset by Clear, so once set it holds for the rest of the process.
    /// </summary>
    public static bool isHasAutoShowFirstChargePanel = false;

    //副本相关
    public static int nCurrentNormalDuplicateChapterID = 0;
    /// <summary>
    /// Reset to 0 by Clear along with the normal chapter ID.
    /// </summary>
    public static int nCurrentEssenceDuplicateChapterID = 0;

    //退出副本设定下次进入的章节，仅此次显示滑动效果
    public static bool bNormalDuplicateFirstChangeChapter = false;

    //副本布阵相关基础数值
    public static Vector3 vecDuplicatePressPos = Vector3.zero;//双按钮按下位置信息
    /// <summary>
    /// nMaxNormalDuplicatePointID and nMaxEssenceDuplicatePointID are separate maximums for normal
    /// and essence duplicates, both starting at 0.
    /// </summary>
    public static int nMaxNormalDuplicatePointID = 0;
    public static int nMaxEssenceDuplicatePointID = 0;


    /// <summary>
    /// The "first" flags here start true and are not touched by Clear.
    /// </summary>
    public static bool bSkipModel = false;
    public static bool bFirstPassNormalDuplicate = true;
    public static bool bFirstPassEssenceDuplicate = true;
    public static bool bFirstOpenDuplicatePanel = true;



    public static int nDuplicateShowModel = 0;//0 来至于副本界面 1 来至于大世界界面 2 来至于日常任务
    /// <summary>
    /// Paired with bSkipModel above, but kept as a separate flag.
    /// </summary>
    public static bool bSkipModelFromItemSource = false;


    // The essence duplicate mode of nDuplicateModel: CommonDefine.DUPLICATE_MODEL.
    public const int DUPLICATE_MODEL_ESSENCE = (int)CommonDefine.DUPLICATE_MODEL.DUPLICATE_MODEL_ESSENCE;
}
