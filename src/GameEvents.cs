/// <summary>
/// Event keys passed to EventDispatcher. Each key is a const string, and a listener meets a sender
/// on the string value, so a key here carries the value its listeners register with (in most cases
/// its own name; where a listener registers a string literal or an EventDefine value under another
/// spelling, that value).
/// </summary>

public class CEvent
{
    /// <summary>
    /// The value equals the constant's own name, so a dispatch of the literal
    /// "UserLoginPanel_LoadingIconShow" and one through CEvent.UserLoginPanel_LoadingIconShow reach
    /// the same listeners. Each const string here is a compile-time constant whose literal is
    /// compiled into every place that uses it, so changing a value means rebuilding every assembly
    /// that refers to it, not just this one.
    /// </summary>
    public const string UserLoginPanel_LoadingIconShow = "UserLoginPanel_LoadingIconShow";
}

/// <summary>
/// Two fight-data keys kept apart from EventDispatcher's fight keys. fightDataRoleDie has the same
/// value as EventDispatcher.EVENT_FIGHT_DATA_ROLE_DIE, so the two constants name one event: a
/// dispatch through either class reaches a listener registered through the other.
/// </summary>
public class CFightDataEvents
{
    /// <summary>
    /// This key has no twin among EventDispatcher's fight constants, so code that wants it must use
    /// this class or the exact literal.
    /// </summary>
    public const string fightDataControlRoleSkillClearCD = "fightDataControlRoleSkillClearCD";
    /// <summary>
    /// Same string as EventDispatcher.EVENT_FIGHT_DATA_ROLE_DIE. If one of the two values is
    /// changed, the other must change with it, or senders using one constant and listeners using
    /// the other stop meeting.
    /// </summary>
    public const string fightDataRoleDie = "fightDataRoleDie";
}

/// <summary>
/// Corps keys for create, apply, join, member, notice, transfer and fire-buff results. Every value
/// here is distinct and equal to its name. These are separate strings from CCorpEvent.EventName
/// below, so a listener for one class's keys never hears the other's.
/// </summary>
public class ECorpEvent
{
    public const string strCorpAddDonate = "strCorpAddDonate";
    /// <summary>
    /// Every apply outcome has a key of its own. A screen that must react to all of them has to
    /// register each one, because one key does not cover another that starts with the same letters.
    /// </summary>
    public const string strCorpApplyChange = "strCorpApplyChange";
    public const string strCorpApplyJoin = "strCorpApplyJoin";
    public const string strCorpApplyJoinOneKey = "strCorpApplyJoinOneKey";
    public const string strCorpApplyJoinOneKeyFail = "strCorpApplyJoinOneKeyFail";
    public const string strCorpApplyVerifyHasTop = "strCorpApplyVerifyHasTop";
    public const string strCorpApplyVerifyPass = "strCorpApplyVerifyPass";
    /// <summary>
    /// The ToTarget key is a different string from strCorpApplyVerifyPass. A listener on
    /// strCorpApplyVerifyPass gets no dispatch sent under this one, and the same holds for the
    /// Refuse and DriveOut pairs.
    /// </summary>
    public const string strCorpApplyVerifyPassToTarget = "strCorpApplyVerifyPassToTarget";
    public const string strCorpApplyVerifyRefuse = "strCorpApplyVerifyRefuse";
    public const string strCorpApplyVerifyRefuseToTarget = "strCorpApplyVerifyRefuseToTarget";
    public const string strCorpCallOffDelate = "strCorpCallOffDelate";
    public const string strCorpCancelJoin = "strCorpCancelJoin";
    public const string strCorpChangeNameSuccess = "strCorpChangeNameSuccess";
    /// <summary>
    /// Each create failure cause (name error, length limit, repeat) is its own key, beside
    /// strCorpCreateSuccess. Code that shows every outcome of a create registers all four.
    /// </summary>
    public const string strCorpCreateFailNameError = "strCorpCreateFailNameError";
    public const string strCorpCreateFailNameLengthLimit = "strCorpCreateFailNameLengthLimit";
    public const string strCorpCreateFailNameRepeat = "strCorpCreateFailNameRepeat";
    public const string strCorpCreateSuccess = "strCorpCreateSuccess";
    public const string strCorpDeleteSuccess = "strCorpDeleteSuccess";
    public const string strCorpDeputyMasterAppoint = "strCorpDeputyMasterAppoint";
    public const string strCorpDeputyMasterRelieve = "strCorpDeputyMasterRelieve";
    public const string strCorpDriveOut = "strCorpDriveOut";
    public const string strCorpDriveOutToTarget = "strCorpDriveOutToTarget";
    public const string strCorpJoinDelate = "strCorpJoinDelate";
    public const string strCorpJoinFailOutNum = "strCorpJoinFailOutNum";
    public const string strCorpMemberChange = "strCorpMemberChange";
    public const string strCorpModifyNoticeFailError = "strCorpModifyNoticeFailError";
    public const string strCorpModifyNoticeFailLength = "strCorpModifyNoticeFailLength";
    public const string strCorpModifyOptionSuccess = "strCorpModifyOptionSuccess";
    public const string strCorpModifySuccess = "strCorpModifySuccess";
    public const string strCorpQueryApplyDetail = "strCorpQueryApplyDetail";
    public const string strCorpQueryListSuccess = "strCorpQueryListSuccess";
    public const string strCorpQueryLogs = "strCorpQueryLogs";
    public const string strCorpQueryMemberDetail = "strCorpQueryMemberDetail";
    public const string strCorpQuit = "strCorpQuit";
    public const string strCorpTransferSuccess = "strCorpTransferSuccess";
    /// <summary>
    /// The last three values are snake_case while the rest of the class is camelCase. The spelling
    /// must stay as it is, since a listener meets a sender only on the exact string.
    /// </summary>
    public const string str_corp_apply_over = "str_corp_apply_over";
    public const string str_corp_buy_fire_buff = "str_corp_buy_fire_buff";
    public const string str_corp_query_fire_buff_add = "str_corp_query_fire_buff_add";
}

/// <summary>
/// Keys of the new-version check, download point, compress and decompress steps. Each step has
/// separate Fail, Success or Sync strings, and strNewVersionBigVersionUpdate stands alone, so code
/// that follows a whole step has to register each ending it cares about.
/// </summary>
public class EGameEvent
{
    public const string strNewVersionBigVersionUpdate = "strNewVersionBigVersionUpdate";
    public const string strNewVersionCheckFail = "strNewVersionCheckFail";
    public const string strNewVersionCheckNone = "strNewVersionCheckNone";
    public const string strNewVersionCheckSuccess = "strNewVersionCheckSuccess";
    public const string strNewVersionCheckUpdate = "strNewVersionCheckUpdate";
    public const string strNewVersionCompressFail = "strNewVersionCompressFail";
    public const string strNewVersionCompressSync = "strNewVersionCompressSync";
    public const string strNewVersionDecompressFileFail = "strNewVersionDecompressFileFail";
    public const string strNewVersionDecompressFileSuccess = "strNewVersionDecompressFileSuccess";
    public const string strNewVersionDecompressFileSync = "strNewVersionDecompressFileSync";
    public const string strNewVersionPointDownFail = "strNewVersionPointDownFail";
    public const string strNewVersionPointDownSync = "strNewVersionPointDownSync";
}

/// <summary>
/// The two keys here differ from their constant names, which makes them the case where the value
/// and not the name is what matters.
/// </summary>
public class ENUM_GamwWorld_Event
{
    /// <summary>
    /// The name carries a strType prefix that the value lacks. A handler registered with
    /// "fightHudPanelResultTweenFinish" receives this event, while one registered with the string
    /// "strTypeFightHudPanelResultTweenFinish" would never hear it.
    /// </summary>
    public const string strTypeFightHudPanelResultTweenFinish = "fightHudPanelResultTweenFinish";
    /// <summary>
    /// The value is spelled "ResultrReturn", and it is used exactly as written. Any literal used
    /// elsewhere for this event has to match it character for character.
    /// </summary>
    public const string strTypeFightHudPanelResultrReturnMainScene = "fightHudPanelResultrReturnMainScene";
}

/// <summary>
/// Keys of the login and server-select flow. strServerSelect and str_server_select_group_change are
/// two unrelated strings in different naming styles, not one event in two spellings.
/// </summary>
public class EventID
{
    public const string LoadUIComplete = "LoadUIComplete";
    public const string loginStringConfigReloadComplete = "loginStringConfigReloadComplete";
    public const string loginTipPanelClose = "loginTipPanelClose";
    public const string strServerSelect = "strServerSelect";
    public const string str_server_select_group_change = "str_server_select_group_change";
}

/// <summary>
/// The largest key table. The C* classes below each nest a class also named EventName. Inside such
/// an outer class, C# resolves the simple name EventName to the nested class first, so there
/// EventName.X means the nested constant. Outside those classes it names this top-level class.
/// </summary>
public class EventName
{
    public const string ActTypeDrawAchPrize = "ActTypeDrawAchPrize";
    public const string ArenaFightError = "ArenaFightError";
    public const string ArenaFightFail = "ArenaFightFail";
    public const string ArenaFightWin = "ArenaFightWin";
    public const string BossDamageList = "BossDamageList";
    public const string BuyArenaFightTime = "BuyArenaFightTime";
    public const string BuyShopItem = "BuyShopItem";
    public const string BuyShopItemSucc = "BuyShopItemSucc";
    /// <summary>
    /// The CorpBoss keys run parallel to the WorldBoss keys further down (Die, ExciteFail,
    /// ExciteSucc, Info, Inspire, Status), but every value differs. A panel serving both boss kinds
    /// has to register both sets.
    /// </summary>
    public const string CorpBossDie = "CorpBossDie";
    public const string CorpBossExciteFail = "CorpBossExciteFail";
    public const string CorpBossExciteSucc = "CorpBossExciteSucc";
    public const string CorpBossInfo = "CorpBossInfo";
    public const string CorpBossInspire = "CorpBossInspire";
    public const string CorpBossStatus = "CorpBossStatus";
    public const string DrawPeerageBuffEvent = "DrawPeerageBuffEvent";
    public const string DuplicateTeamCreateTeam = "DuplicateTeamCreateTeam";
    public const string DuplicateTeamLeaveTeam = "DuplicateTeamLeaveTeam";
    public const string DuplicateTeamStartBattle = "DuplicateTeamStartBattle";
    /// <summary>
    /// The value is "strEquipShowEquipmentListPanel": it has a str prefix the name lacks, and
    /// "Show" is cased differently from the name's "SHow". Callers must use this constant or that
    /// exact string.
    /// </summary>
    public const string EquipSHowEquipmentListPanel = "strEquipShowEquipmentListPanel";
    public const string GongXunQueryEvent = "GongXunQueryEvent";
    public const string MyBossDamageInfo = "MyBossDamageInfo";
    public const string OperateArenaCDStatusChange = "OperateArenaCDStatusChange";
    public const string OperateCityBattleStatusChange = "OperateCityBattleStatusChange";
    /// <summary>
    /// The value repeats the name letter for letter, including its spelling. A literal written
    /// elsewhere for this event must use that same spelling to be matched.
    /// </summary>
    public const string QeryRedDotIinfo = "QeryRedDotIinfo";
    public const string QueryShopItem = "QueryShopItem";
    public const string RefreshArenaRank = "RefreshArenaRank";
    public const string RefreshShopItem = "RefreshShopItem";
    /// <summary>
    /// The value adds a str prefix to the name: "strRoleInfoSelectEquipment". A listener registered
    /// with "RoleInfoSelectEquipment" would not meet it.
    /// </summary>
    public const string RoleInfoSelectEquipment = "strRoleInfoSelectEquipment";
    /// <summary>
    /// Unlike str_occupy_city_prefer_fail_force and _time below, this value is upper case. The
    /// three are separate strings and are each registered on their own.
    /// </summary>
    public const string STR_OCCUPY_CITY_PREFER_FAIL_CD = "STR_OCCUPY_CITY_PREFER_FAIL_CD";
    public const string StartArenaFight = "StartArenaFight";
    /// <summary>
    /// These four talent keys carry the same values as strTalentBuySuccess, strTalentSync,
    /// strTalentUpgradeOneKeySuccess and strTalentUpgradeSuccess lower in this class. For example,
    /// TalentSync and strTalentSync are both "strTalentSync", so either constant reaches the same
    /// listeners.
    /// </summary>
    public const string TalentBuySuccess = "strTalentBuySuccess";
    public const string TalentSync = "strTalentSync";
    public const string TalentUpgradeOneKeySuccess = "strTalentUpgradeOneKeySuccess";
    public const string TalentUpgradeSuccess = "strTalentUpgradeSuccess";
    /// <summary>
    /// Each CD-time update key serves one feature: arena here, team boss below, and city battle,
    /// city task refresh, world boss and city retreat further down. They share no common key, so
    /// each feature is refreshed only by its own.
    /// </summary>
    public const string UpdateArenaCDTime = "UpdateArenaCDTime";
    public const string UpdateArenaRank = "UpdateArenaRank";
    public const string UpdateArenaRankInfo = "UpdateArenaRankInfo";
    public const string UpdateArenaRankRec = "UpdateArenaRankRec";
    public const string UpdateTeamBossCDTime = "UpdateTeamBossCDTime";
    /// <summary>
    /// WorldBossDamageRank is a top-level EventName key, while the corps boss rank key lives under
    /// CCorpBossEvent.EventName. The two are therefore written with different qualifiers even
    /// though their names run in parallel.
    /// </summary>
    public const string WorldBossDamageRank = "WorldBossDamageRank";
    public const string WorldBossDie = "WorldBossDie";
    public const string WorldBossExciteFail = "WorldBossExciteFail";
    public const string WorldBossExciteSucc = "WorldBossExciteSucc";
    public const string WorldBossInfo = "WorldBossInfo";
    public const string WorldBossInspire = "WorldBossInspire";
    public const string WorldBossStatus = "WorldBossStatus";
    public const string actBuyBossBattleTime = "actBuyBossBattleTime";
    public const string actDealGetVipLevRewardReturn = "actDealGetVipLevRewardReturn";
    public const string actDealQueryVipLevRewardGetStatusReturn = "actDealQueryVipLevRewardGetStatusReturn";
    public const string actQueryOthersGeneralsInfo = "actQueryOthersGeneralsInfo";
    public const string actTypeTreasureInheritSuccess = "actTypeTreasureInheritSuccess";
    public const string actTypeTreasureWashConfirm = "actTypeTreasureWashConfirm";
    public const string actTypeTreasureWashRefine = "actTypeTreasureWashRefine";
    public const string actTypeTreasureWashRefineReponse = "actTypeTreasureWashRefineReponse";
    /// <summary>
    /// Another snake_case value in a mostly camelCase table. Values are kept exactly as they are
    /// used, not brought to one style.
    /// </summary>
    public const string award_common_prize_sync = "award_common_prize_sync";
    public const string backAwardPrizeSync = "backAwardPrizeSync";
    public const string eventGuizhenRoleSuccess = "eventGuizhenRoleSuccess";
    public const string eventGuizhenWeaponSuccess = "eventGuizhenWeaponSuccess";
    public const string event_family_fire_award = "event_family_fire_award";
    /// <summary>
    /// One key per login failure cause. The login code must register each cause it shows; there is
    /// no catch-all loginFail key in this table.
    /// </summary>
    public const string loginFailByCommon = "loginFailByCommon";
    public const string loginFailByOnlineFull = "loginFailByOnlineFull";
    public const string loginFailByProhibit = "loginFailByProhibit";
    public const string loginFailByRegisterFull = "loginFailByRegisterFull";
    public const string loginFailByRoleNotExist = "loginFailByRoleNotExist";
    public const string loginFailByWallow = "loginFailByWallow";
    public const string luckyDrawOpt = "luckyDrawOpt";
    public const string queryMysteryShopOpt = "queryMysteryShopOpt";
    public const string query_phalanx = "query_phalanx";
    public const string set_phalanx = "set_phalanx";
    public const string strActCityTaskAccept = "strActCityTaskAccept";
    public const string strActCityTaskAcceptDrop = "strActCityTaskAcceptDrop";
    public const string strActCityTaskAcceptRefresh = "strActCityTaskAcceptRefresh";
    public const string strActCityTaskCancel = "strActCityTaskCancel";
    public const string strActCityTaskNoExist = "strActCityTaskNoExist";
    public const string strActCityTaskPublish = "strActCityTaskPublish";
    public const string strActCityTaskPublishQuery = "strActCityTaskPublishQuery";
    public const string strActCityTaskPublishRefresh = "strActCityTaskPublishRefresh";
    public const string strActCityTaskSync = "strActCityTaskSync";
    public const string strActItemWashCancel = "strActItemWashCancel";
    public const string strActItemWashOK = "strActItemWashOK";
    public const string strActItemWashQueryInfo = "strActItemWashQueryInfo";
    public const string strActQueryCityTask = "strActQueryCityTask";
    public const string strActQueryCityTaskProcess = "strActQueryCityTaskProcess";
    public const string strActTaskCorpsQuicklyComplete = "strActTaskCorpsQuicklyComplete";
    public const string strActTaskCorpsQuicklyCompleteAll = "strActTaskCorpsQuicklyCompleteAll";
    public const string strActTaskMapEventGet = "strActTaskMapEventGet";
    public const string strArenaEstablishSync = "strArenaEstablishSync";
    public const string strBattleOverLose = "strBattleOverLose";
    public const string strBattleOverWin = "strBattleOverWin";
    public const string strCityListQuery = "strCityListQuery";
    public const string strCityListUpdate = "strCityListUpdate";
    public const string strCommonFunUsersSync = "strCommonFunUsersSync";
    public const string strCorpGiftLuckDraw = "strCorpGiftLuckDraw";
    public const string strDrunkeryOptGetAward = "strDrunkeryOptGetAward";
    public const string strDrunkeryOptQueryRank = "strDrunkeryOptQueryRank";
    public const string strDrunkeryOptRefresh = "strDrunkeryOptRefresh";
    public const string strDrunkeryOptResult = "strDrunkeryOptResult";
    public const string strFunOpenSync = "strFunOpenSync";
    public const string strHUDfailRemind = "strHUDfailRemind";
    public const string strMysteryShopOver = "strMysteryShopOver";
    public const string strMysteryShopStart = "strMysteryShopStart";
    public const string strOccupyBattle = "strOccupyBattle";
    public const string strOccupyBuyBattleTimes = "strOccupyBuyBattleTimes";
    public const string strOccupyCityGuardCityFull = "strOccupyCityGuardCityFull";
    public const string strOccupyCityRoleQuery = "strOccupyCityRoleQuery";
    public const string strOccupyCityRoleSet = "strOccupyCityRoleSet";
    public const string strOperateActiveAwakeBox = "strOperateActiveAwakeBox";
    public const string strOperateActiveRushShopQuery = "strOperateActiveRushShopQuery";
    public const string strOperateLuckDrawCricleCoin = "strOperateLuckDrawCricleCoin";
    public const string strOperateLuckDrawCricleEmoney = "strOperateLuckDrawCricleEmoney";
    public const string strPhalanxSetFight = "strPhalanxSetFight";
    public const string strQueryActivitySuccess = "strQueryActivitySuccess";
    public const string strQueryArenaKernelSync = "strQueryArenaKernelSync";
    public const string strQueryDrunkeryInfo = "strQueryDrunkeryInfo";
    public const string strQueryUserTradeInfo = "strQueryUserTradeInfo";
    public const string strRechargeBuySuccess = "strRechargeBuySuccess";
    /// <summary>
    /// Duplicates in value of TalentBuySuccess, TalentSync, TalentUpgradeOneKeySuccess and
    /// TalentUpgradeSuccess above. Keeping both spellings of each constant lets either be used, as
    /// long as the values stay equal.
    /// </summary>
    public const string strTalentBuySuccess = "strTalentBuySuccess";
    public const string strTalentSync = "strTalentSync";
    public const string strTalentUpgradeOneKeySuccess = "strTalentUpgradeOneKeySuccess";
    public const string strTalentUpgradeSuccess = "strTalentUpgradeSuccess";
    public const string strTradeBuy = "strTradeBuy";
    public const string strTradeRefresh = "strTradeRefresh";
    public const string strTradeSale = "strTradeSale";
    /// <summary>
    /// This key shares the strType prefix of the treasure challenge keys in CActiveEvent.EventName,
    /// but it sits in the top-level EventName, so it is written
    /// EventName.strTypeTreasureChallengeLuckDraw.
    /// </summary>
    public const string strTypeTreasureChallengeLuckDraw = "strTypeTreasureChallengeLuckDraw";
    public const string strUpdateActitySuccess = "strUpdateActitySuccess";
    /// <summary>
    /// The snake_case city keys are distinct from the camelCase strOccupy* keys above. For example,
    /// str_occupy_city_clear_cd and strOccupyBuyBattleTimes are separate events.
    /// </summary>
    public const string str_city_prefect_opt_buy_life = "str_city_prefect_opt_buy_life";
    public const string str_occupy_city_clear_cd = "str_occupy_city_clear_cd";
    public const string str_occupy_city_master_event = "str_occupy_city_master_event";
    public const string str_occupy_city_prefer_fail_force = "str_occupy_city_prefer_fail_force";
    public const string str_occupy_city_prefer_fail_time = "str_occupy_city_prefer_fail_time";
    public const string syncPlayerInfo = "syncPlayerInfo";
    public const string updateCityBattleCDTime = "updateCityBattleCDTime";
    public const string updateCityTaskFreeRefreshCDTime = "updateCityTaskFreeRefreshCDTime";
    public const string updateWorldBossCDTime = "updateWorldBossCDTime";
    public const string update_city_retreat_cd_time = "update_city_retreat_cd_time";
    public const string worldPrizeAward = "worldPrizeAward";
    public const string worldPrizeNotifyPrize = "worldPrizeNotifyPrize";
    public const string world_boss_query_killer = "world_boss_query_killer";
}

/// <summary>
/// Every outer class from here on holds only a nested EventName class, apart from CUserCDTimeEvent,
/// which also holds an enum. Keys are written in full, for example
/// CActiveEvent.EventName.strTypeAwardTreasureChallenge. Because of that qualifier, two nested
/// EventName classes could even hold a member of the same name without clashing.
/// </summary>
public class CActiveEvent
{
    public class EventName
    {
        /// <summary>
        /// Treasure challenge keys for award, buff, reset and challenge-time purchases, enter,
        /// query and reset. Each value equals its name.
        /// </summary>
        public const string strTypeAwardTreasureChallenge = "strTypeAwardTreasureChallenge";
        public const string strTypeBuyTreasureChallengeBuff = "strTypeBuyTreasureChallengeBuff";
        public const string strTypeBuyTreasureChallengeResetTimes = "strTypeBuyTreasureChallengeResetTimes";
        public const string strTypeBuyTreasureChallengeTimes = "strTypeBuyTreasureChallengeTimes";
        public const string strTypeEnterTreasureChallengeDuplicate = "strTypeEnterTreasureChallengeDuplicate";
        public const string strTypeQueryTreasureChallengeDuplicate = "strTypeQueryTreasureChallengeDuplicate";
        public const string strTypeQueryTreasureChallengeScore = "strTypeQueryTreasureChallengeScore";
        public const string strTypeResetGeneralsLeftLife = "strTypeResetGeneralsLeftLife";
        public const string strTypeResetTreasureChallengeDuplicate = "strTypeResetTreasureChallengeDuplicate";
    }
}

public class CArenaEvent
{
    public class EventName
    {
        /// <summary>
        /// The only key of this class. Its value is spelled "Dayily" and is used exactly as
        /// written.
        /// </summary>
        public const string ActTypeDrawDayilyPrize = "ActTypeDrawDayilyPrize";
    }
}

public class CArtifactEvent
{
    public class EventName
    {
        /// <summary>
        /// The artifact keys are all success events in snake_case. This class holds no failure key.
        /// </summary>
        public const string event_artifact_query_success = "event_artifact_query_success";
        public const string event_artifact_refine_success = "event_artifact_refine_success";
        public const string event_artifact_save_success = "event_artifact_save_success";
        public const string event_artifact_unlock_success = "event_artifact_unlock_success";
    }
}

public class CBGMZEvent
{
    public class EventName
    {
        public const string actBGMZBuyTimeSuccess = "actBGMZBuyTimeSuccess";
        public const string strActBGMZFight = "strActBGMZFight";
        public const string strActBGMZNotifyDuplicate = "strActBGMZNotifyDuplicate";
        public const string strActBGMZQueryLuckyDrawLog = "strActBGMZQueryLuckyDrawLog";
        public const string strActBGMZSweep = "strActBGMZSweep";
        public const string strActBGMZreadyQuery = "strActBGMZreadyQuery";
    }
}

public class CBuyDataEvent
{
    public class EventName
    {
        public const string BuyNormalDuplicateTimesSucc = "BuyNormalDuplicateTimesSucc";
        public const string coinBuySuccess = "coinBuySuccess";
        public const string coinQueryBuyTimes = "coinQueryBuyTimes";
    }
}

public class CChatEvent
{
    public class EventName
    {
        public const string actChatUserNotExist = "actChatUserNotExist";
    }
}

public class CCityEvent
{
    public class EventName
    {
        public const string strOccupyCityGuardExchangeDone = "strOccupyCityGuardExchangeDone";
        public const string strOccupyCityQuery = "strOccupyCityQuery";
    }
}

public class CCorpBossEvent
{
    public class EventName
    {
        /// <summary>
        /// The only corps-boss key kept in a nested class. The other CorpBoss* keys are in the
        /// top-level EventName, so callers qualify them differently.
        /// </summary>
        public const string CorpBossDamageRank = "CorpBossDamageRank";
    }
}

public class CCorpEvent
{
    public class EventName
    {
        public const string strCorpAuctionActAuction = "strCorpAuctionActAuction";
        public const string strCorpAuctionActAutionOnce = "strCorpAuctionActAutionOnce";
        public const string strCorpAuctionAuctionBonus = "strCorpAuctionAuctionBonus";
        public const string strCorpAuctionItemList = "strCorpAuctionItemList";
        public const string strCorpAuctionLogList = "strCorpAuctionLogList";
        public const string strCorpAuctionPriceChange = "strCorpAuctionPriceChange";
        public const string strCorpRedPacketActPay = "strCorpRedPacketActPay";
        public const string strCorpRedPacketQueryCorpsSuccess = "strCorpRedPacketQueryCorpsSuccess";
        public const string strCorpRedPacketQueryMineSuccess = "strCorpRedPacketQueryMineSuccess";
        public const string strCorpRedPacketSplitList = "strCorpRedPacketSplitList";
        public const string strCorpResBossFightBossSuccess = "strCorpResBossFightBossSuccess";
        public const string strCorpResBossFightPvpLost = "strCorpResBossFightPvpLost";
        public const string strCorpResBossFightPvpWin = "strCorpResBossFightPvpWin";
        public const string strCorpResBossScoreSync = "strCorpResBossScoreSync";
    }
}

public class CDepotEvent
{
    public class EventName
    {
        /// <summary>
        /// The compose results come as separate Fail and Success keys for treasures, beside
        /// itemTypeComposeSucc. A listener wanting both treasure outcomes registers both.
        /// </summary>
        public const string SellItemBatch = "SellItemBatch";
        public const string actTreasureComposeFail = "actTreasureComposeFail";
        public const string actTreasureComposeSuccess = "actTreasureComposeSuccess";
        public const string itemTypeComposeSucc = "itemTypeComposeSucc";
        public const string itemUseSuccess = "itemUseSuccess";
    }
}

public class CDrawTreasureEvent
{
    public class EventName
    {
        public const string drawTreasureInfo = "drawTreasureInfo";
        public const string drawTreasureSuccess = "drawTreasureSuccess";
    }
}

public class CDuplicateEvent
{
    public class EventName
    {
        /// <summary>
        /// The duplicate keys mix camelCase, PascalCase and snake_case values. Each is matched as
        /// written, including "event_sewwp_expedition_duplicate" and "strActManZuqQueryRoleList".
        /// </summary>
        public const string DuplicateAutoFight = "DuplicateAutoFight";
        public const string DuplicateTeamBuyFightTimes = "DuplicateTeamBuyFightTimes";
        public const string DuplicateTeamQueryLeftTimes = "DuplicateTeamQueryLeftTimes";
        public const string OpenDuplicateTreasureBoxSucc = "OpenDuplicateTreasureBoxSucc";
        public const string QueryDuplicateTimes = "QueryDuplicateTimes";
        public const string SyncDuplicateTimes = "SyncDuplicateTimes";
        public const string TeamBossFromFriendInviteMessageOver = "TeamBossFromFriendInviteMessageOver";
        public const string TeamBossTeamateInfo = "TeamBossTeamateInfo";
        public const string chapterRewardQuery = "chapterRewardQuery";
        public const string chapterRewardaAward = "chapterRewardaAward";
        public const string eventMilitrayDuplicateBuyResetTimeSuccess = "eventMilitrayDuplicateBuyResetTimeSuccess";
        public const string eventMilitrayDuplicateReset = "eventMilitrayDuplicateReset";
        public const string eventQueryHistoryHighestRankDuplicateStep = "eventQueryHistoryHighestRankDuplicateStep";
        public const string eventQueryMilitrayDuplicateStep = "eventQueryMilitrayDuplicateStep";
        public const string event_militray_duplicate_sweep = "event_militray_duplicate_sweep";
        public const string event_query_expedition_duplicate_step = "event_query_expedition_duplicate_step";
        public const string event_query_expedition_other_player_info = "event_query_expedition_other_player_info";
        public const string event_reset_expedition_duplicate_step = "event_reset_expedition_duplicate_step";
        public const string event_sewwp_expedition_duplicate = "event_sewwp_expedition_duplicate";
        public const string strActManZuAutoBattle = "strActManZuAutoBattle";
        public const string strActManZuBuyTimes = "strActManZuBuyTimes";
        public const string strActManZuFight = "strActManZuFight";
        public const string strActManZuQueryStep = "strActManZuQueryStep";
        public const string strActManZuResetStep = "strActManZuResetStep";
        public const string strActManZuqQueryRoleList = "strActManZuqQueryRoleList";
    }
}

public class CEventUnderDigEvent
{
    public class EventName
    {
        public const string strDigQueryMinPlayer = "strDigQueryMinPlayer";
        public const string strDigQueryMinRevenge = "strDigQueryMinRevenge";
    }
}

public class CGuildWarEvent
{
    public class EventName
    {
        /// <summary>
        /// Most guild war set and retreat results have separate success and fail keys. A not-owner
        /// failure has its own string beside the general set failure.
        /// </summary>
        public const string event_broadcast_guild_war_over = "event_broadcast_guild_war_over";
        public const string event_corps_declare_war = "event_corps_declare_war";
        public const string event_guild_war_attack_tower_fail_no_defender = "event_guild_war_attack_tower_fail_no_defender";
        public const string event_guild_war_map_set_flag = "event_guild_war_map_set_flag";
        public const string event_guild_war_receive_battle_report = "event_guild_war_receive_battle_report";
        public const string event_query_corps_all_castles_list_info = "event_query_corps_all_castles_list_info";
        public const string event_query_guard_war_generals_hp_success = "event_query_guard_war_generals_hp_success";
        public const string event_query_guard_war_my_all_guard = "event_query_guard_war_my_all_guard";
        public const string event_query_guild_war_player_score_board_success = "event_query_guild_war_player_score_board_success";
        public const string event_query_guild_war_score_board_success = "event_query_guild_war_score_board_success";
        public const string event_query_guild_war_single_tower_guard = "event_query_guild_war_single_tower_guard";
        public const string event_query_guild_war_tower_brief_info = "event_query_guild_war_tower_brief_info";
        public const string event_query_single_corps_single_castles_list_info = "event_query_single_corps_single_castles_list_info";
        public const string event_retreat_guild_war_battle_generals_fail = "event_retreat_guild_war_battle_generals_fail";
        public const string event_retreat_guild_war_battle_generals_success = "event_retreat_guild_war_battle_generals_success";
        public const string event_set_corps_battle_generals_not_owner_fail = "event_set_corps_battle_generals_not_owner_fail";
        public const string event_set_guild_war_battle_generals_fail = "event_set_guild_war_battle_generals_fail";
        public const string event_set_guild_war_battle_generals_success = "event_set_guild_war_battle_generals_success";
        public const string event_update_guild_war_single_tower_guard = "event_update_guild_war_single_tower_guard";
    }
}

public class CLotteryEvent
{
    public class EventName
    {
        public const string activityLottery = "activityLottery";
        public const string activityLotteryQuery = "activityLotteryQuery";
    }
}

public class CMailEvent
{
    public class EventName
    {
        public const string actMailDelete = "actMailDelete";
        public const string actMailExtract = "actMailExtract";
        public const string actMailInfo = "actMailInfo";
        public const string actMailListQuery = "actMailListQuery";
        public const string strGetMailOneKey = "strGetMailOneKey";
    }
}

public class CMartialArtsEvent
{
    public class EventName
    {
        public const string strLeagueHistory = "strLeagueHistory";
        public const string strLeagueRivalMatch = "strLeagueRivalMatch";
        public const string str_league_base_info = "str_league_base_info";
    }
}

public class CMinMapEvent
{
    public class EventName
    {
        public const string ActMinAttackBattleingAttack = "ActMinAttackBattleingAttack";
        public const string ActMinAttackBattleingDefense = "ActMinAttackBattleingDefense";
        public const string ActMinAttackEd = "ActMinAttackEd";
        public const string ActMinAttackFail = "ActMinAttackFail";
        public const string ActMinAttackNoInMap = "ActMinAttackNoInMap";
        public const string ActMinAttackNoItemType = "ActMinAttackNoItemType";
        public const string ActMinAttackNoPassiveTimes = "ActMinAttackNoPassiveTimes";
        public const string ActMinAttackSuccess = "ActMinAttackSuccess";
        public const string MinAttack = "MinAttack";
        public const string QueryMinIem = "QueryMinIem";
    }
}

public class CMountEvent
{
    public class EventName
    {
        public const string saveMount = "saveMount";
        public const string strMountGetSuccess = "strMountGetSuccess";
        public const string strMountQuery = "strMountQuery";
        public const string strMountSetState = "strMountSetState";
    }
}

public partial class CNewbieGuideEvent
{
    /// <summary>
    /// CNewbieGuideEvent is declared partial, so other declarations of the class may add members to
    /// it. Any other part that also declared a non-partial nested class named EventName would fail
    /// to compile against this one.
    /// </summary>
    public class EventName
    {
        /// <summary>
        /// The name-choice outcomes (change success, illegal, length limit, repeat) are four
        /// separate keys. They mirror the corps create failures in style but are distinct strings.
        /// </summary>
        public const string syncNewbieGuideChangeNameSuccess = "syncNewbieGuideChangeNameSuccess";
        public const string syncNewbieGuideChooseNameIllegal = "syncNewbieGuideChooseNameIllegal";
        public const string syncNewbieGuideChooseNameLengthLimit = "syncNewbieGuideChooseNameLengthLimit";
        public const string syncNewbieGuideChooseNameRepeat = "syncNewbieGuideChooseNameRepeat";
    }
}

public class CPeerageEvent
{
    public class EventName
    {
        public const string strPrivilageUpgradeSuccess = "strPrivilageUpgradeSuccess";
    }
}

public class CPlayerEvent
{
    public class EventName
    {
        /// <summary>
        /// SaveWorldSkin is the only PascalCase value in this class; the rest start in lower case.
        /// The spelling is matched exactly.
        /// </summary>
        public const string SaveWorldSkin = "SaveWorldSkin";
        public const string actGeneralsWeaponUpdate = "actGeneralsWeaponUpdate";
        public const string actRoleUpgradeLevelOneKeySuccess = "actRoleUpgradeLevelOneKeySuccess";
        public const string actRoleUpgradeLevelSuccess = "actRoleUpgradeLevelSuccess";
        public const string actRoleUpgradeRankSuccess = "actRoleUpgradeRankSuccess";
        public const string actRoleUpgradeStarSuccess = "actRoleUpgradeStarSuccess";
        public const string generalsChangeArmySuccess = "generalsChangeArmySuccess";
        public const string generalsComposeSuccess = "generalsComposeSuccess";
        public const string generalsFragmentListSync = "generalsFragmentListSync";
        public const string generalsListSync = "generalsListSync";
        public const string generalsRankConvertSuccess = "generalsRankConvertSuccess";
        public const string generalsRankUpgradeSuccess = "generalsRankUpgradeSuccess";
        public const string generalsSkillPointBuySuccess = "generalsSkillPointBuySuccess";
        public const string generalsSkillUpgradeSuccess = "generalsSkillUpgradeSuccess";
        public const string generalsTransferSuccess = "generalsTransferSuccess";
        public const string generalsbuyskin = "generalsbuyskin";
        public const string generalschangeskin = "generalschangeskin";
        public const string itemListSync = "itemListSync";
        public const string updategeneralskinlist = "updategeneralskinlist";
    }
}

public class CRankEvent
{
    public class EventName
    {
        public const string actRankQuery = "actRankQuery";
    }
}

public class CRoleEvent
{
    public class EventName
    {
        /// <summary>
        /// The two role queries, force and full attributes, are separate keys, so a listener of one
        /// is not called for the other.
        /// </summary>
        public const string strGetRoleForce = "strGetRoleForce";
        public const string strGetRoleFullAttrib = "strGetRoleFullAttrib";
    }
}

public class CSignEvent
{
    public class EventName
    {
        public const string SignMonthReplenish = "SignMonthReplenish";
        public const string SignMonthSign = "SignMonthSign";
    }
}

public class CTaskEvent
{
    public class EventName
    {
        public const string ActTaskProactiveAward = "ActTaskProactiveAward";
        public const string ActTaskProactiveDrop = "ActTaskProactiveDrop";
        public const string ActTaskProactiveExcute = "ActTaskProactiveExcute";
        public const string ActTaskProactivePointQuery = "ActTaskProactivePointQuery";
        public const string ActTaskProactiveRefresh = "ActTaskProactiveRefresh";
        public const string GrowUpRoadTaskAward = "GrowUpRoadTaskAward";
        public const string GrowUpRoadTaskListQuery = "GrowUpRoadTaskListQuery";
        public const string actCompleteTask = "actCompleteTask";
        public const string actTaskListQuery = "actTaskListQuery";
        public const string actUpdateTask = "actUpdateTask";
        public const string actUpdateTaskIntergarl = "actUpdateTaskIntergarl";
        public const string actUpdateTaskIntergarlReward = "actUpdateTaskIntergarlReward";
        public const string strGoldHeartUpgradeSuccess = "strGoldHeartUpgradeSuccess";
    }
}

public class CTreasureBaoKuEvent
{
    public class EventName
    {
        public const string UpdateTreasureBaokam = "UpdateTreasureBaokam";
    }
}

/// <summary>
/// This class holds both string event keys and an int enum. The enum values are CD type numbers,
/// not event keys, and are not passed to EventDispatcher as names.
/// </summary>
public class CUserCDTimeEvent
{
    public class EventName
    {
        public const string QueryUserBuyItemSuccess = "QueryUserBuyItemSuccess";
    }

    // Cooldown types in the CD list (NetworkMgr, MSG_USER_CD_TIME_OPT): the CD config rows.
    public enum CDTimeType
    {
        /// <summary>
        /// This number is 907, the same as GameDefine.CTIMER_ASK_TYPE.CD_ASK_WORLD_MONSTER_FREE. A
        /// world monster CD asked for with that value is read back under this one, so the two must
        /// stay equal.
        /// </summary>
        CD_TIME_TYPE_WORLD_MONSTER = 907,   // CConfigConfig.CONFIG_TYPE_CD_WORLD_MONSTER
    }
}

public class CUserRelationEvent
{
    /// <summary>
    /// The relation keys include both request results and notifications. For example,
    /// actUserRelationOtherAdd and actUserRelationToTarget are distinct strings, each heard only by
    /// its own listeners.
    /// </summary>
    public class EventName
    {
        public const string actUserInfoQuery = "actUserInfoQuery";
        public const string actUserRelationAddFriend = "actUserRelationAddFriend";
        public const string actUserRelationDelFriend = "actUserRelationDelFriend";
        public const string actUserRelationListQuery = "actUserRelationListQuery";
        public const string actUserRelationOtherAdd = "actUserRelationOtherAdd";
        public const string actUserRelationToTarget = "actUserRelationToTarget";
        public const string strActQueryFriendApplyList = "strActQueryFriendApplyList";
        public const string strActQueryRecommendSuccess = "strActQueryRecommendSuccess";
        public const string strHaveFriendApply = "strHaveFriendApply";
    }
}

/// <summary>
/// Event keys and parameter positions the fight HUD reads from EventDispatcher itself: the same
/// values as EventDefine's STR_FIGHT_DATA_* / STR_OPERA_UI_* keys the fight code dispatches.
/// </summary>
public partial class EventDispatcher
{
    /// <summary>
    /// These are positions in the parameter list an event carries, counted from 0, so
    /// EVENT_PARAM_INDEX_1 is the second argument. Readers and senders must agree on them.
    /// </summary>
    public const int EVENT_PARAM_INDEX_0 = 0;
    public const int EVENT_PARAM_INDEX_1 = 1;
    public const int EVENT_PARAM_INDEX_2 = 2;

    /// <summary>
    /// The values are camelCase while the names are upper snake case. For example,
    /// EVENT_FIGHT_DATA_ROLE_DIE is "fightDataRoleDie", the same string as
    /// CFightDataEvents.fightDataRoleDie.
    /// </summary>
    public const string EVENT_FIGHT_DATA_INIT_COMPLETE = "fightDataInitComplete";
    public const string EVENT_FIGHT_DATA_CONTROL_ROLE_UPDATE = "fightDataControlRoleUpdate";
    public const string EVENT_FIGHT_DATA_CONTROL_ROLE_CHANGE = "fightDataControlRoleChange";
    public const string EVENT_FIGHT_DATA_UPDATE_CONTROL_ROLE = "fightDataUpdateControlRole";
    /// <summary>
    /// The pop-up kind that travels with this key takes the numbers of
    /// FightHudMainPanelRolePopLifeLifeType (1, 2, 3) and FightPopLifeData.LifeType (2, 3). Those
    /// enums must keep the same numbers for a critical hit or a cure to be told apart.
    /// </summary>
    public const string EVENT_FIGHT_DATA_LIFE_CHANGE = "fightDataLifeChange";
    public const string EVENT_FIGHT_DATA_ROLE_DIE = "fightDataRoleDie";
    /// <summary>
    /// The wait-rescue and rescue keys are two separate strings. A listener tracking a role from
    /// waiting to rescued registers both.
    /// </summary>
    public const string EVENT_FIGHT_DATA_ROLE_WAIT_RESCUE = "fightDataRoleWaitRescue";
    public const string EVENT_FIGHT_DATA_ROLE_RESCUE = "fightDataRoleRescue";
    public const string EVENT_FIGHT_HUD_PANEL_UI_CLICK_ROLE = "fightHudPanelUIClickRole";
    // Named like its sibling "event_fight_hud_battle_field_buff_icon_load_success".
    public const string EVENT_FIGHT_HUD_BATTLE_FIELD_BUFF_ANIM_FINISH = "event_fight_hud_battle_field_buff_anim_finish";
    /// <summary>
    /// The show and hide keys form a pair, as do the lock and unlock keys below. Each half is its
    /// own string, so reacting to both directions needs two registrations.
    /// </summary>
    public const string EVENT_OPERA_UI_SHOW_SET = "operaUIShowSet";
    public const string EVENT_OPERA_UI_HIDE_SET = "operaUIHideSet";
    public const string EVENT_OPERA_UI_LOCK_ALL_ATTACK = "operaUILockAllAttack";
    /// <summary>
    /// The value is "operaUIUnLockAllAttack", with a capital L in "UnLock". It must be written that
    /// way wherever the literal is used instead of this constant.
    /// </summary>
    public const string EVENT_OPERA_UI_UNLOCK_ALL_ATTACK = "operaUIUnLockAllAttack";
    public const string EVENT_OPERA_UI_SHOW_EFFECT_SELECT_ROLE = "operaUIShowEffectSelectRole";
}
