/*
 * Gathers the game's configuration tables behind one static facade, so callers write CConfig.Map
 * or CConfig.Skill instead of naming the generic holder. Each get-only property returns the object
 * held in the static singleton field of SingletonConfig closed over that table's own type. C#
 * keeps a separate set of static fields for every constructed generic type, so each table type has
 * its own slot and CConfig itself stores no table state. The class also fixes two path constants,
 * for the configuration directory and its zip archive. It carries three small nested declarations
 * that give names to single numeric ids. CConfig neither loads nor fills any table, so when a
 * property returns a usable object is decided by whatever assigns those singleton fields.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using System;

/// <summary>
/// Declared without an access modifier, so as a top-level class it is internal to its assembly.
/// Every member is static or a nested type, so code reaches it through the type name, as in
/// CConfig.Map, and an instance would carry nothing.
/// </summary>
class CConfig
{
    /// <summary>
    /// Relative directory ending in a slash, so appending a file name yields a path under it
    /// without adding a separator. Being const, its value is copied into each referencing site at
    /// compile time.
    /// </summary>
    public const string CONFIG_DIR = "Config/";
    /// <summary>
    /// Written as a full literal rather than built from CONFIG_DIR, so changing the directory
    /// constant leaves this path as it is. The two must be edited together to keep the archive
    /// inside that directory.
    /// </summary>
    public const string ZIP_CONFIG_PATH = "Config/Config.zip";
    /// <summary>
    /// Every accessor below has this shape: a get-only static property whose body reads
    /// SingletonConfig&lt;T&gt;.singleton for its own table type T. Nothing is cached or checked
    /// here, so each access reads the field afresh. A caller that keeps the returned reference
    /// keeps that object even if the field is later assigned another one.
    /// </summary>
    static public CStringConfig CString { get { return SingletonConfig<CStringConfig>.singleton; } }
    /// <summary>
    /// Reached as CConfig.Config: the property is named Config while its type is CConfigConfig.
    /// Searching by the type name finds the declaration here, and searching by the property name
    /// finds the callers.
    /// </summary>
    static public CConfigConfig Config { get { return SingletonConfig<CConfigConfig>.singleton; } }
    /// <summary>
    /// The property StageConfig returns CStageConfigConfig, whose doubled suffix is part of the
    /// type name. SceneConfig on the next line is a separate type with its own singleton slot.
    /// </summary>
    static public CStageConfigConfig StageConfig { get { return SingletonConfig<CStageConfigConfig>.singleton; } }
    static public CSceneConfig SceneConfig { get { return SingletonConfig<CSceneConfig>.singleton; } }
    static public CActionConfig Action { get { return SingletonConfig<CActionConfig>.singleton; } }
    static public CAttribConfig Attrib { get { return SingletonConfig<CAttribConfig>.singleton; } }
    static public CArtifactConfig Artifact { get { return SingletonConfig<CArtifactConfig>.singleton; } }
    static public CCorpsCastleConfig CorpsCastle { get { return SingletonConfig<CCorpsCastleConfig>.singleton; } }
    static public CArtifactRefineConfig ArtifactRefine { get { return SingletonConfig<CArtifactRefineConfig>.singleton; } }
    static public CArtifactRefineProgressConfig ArtifactRefineProgress { get { return SingletonConfig<CArtifactRefineProgressConfig>.singleton; } }
    /// <summary>
    /// The property name and the type name differ here (AttribEnum against CAttributeEnumConfig).
    /// Attrib above is a distinct table of type CAttribConfig, held in a distinct singleton field.
    /// </summary>
    static public CAttributeEnumConfig AttribEnum { get { return SingletonConfig<CAttributeEnumConfig>.singleton; } }
    static public CItemTypeConfig ItemType { get { return SingletonConfig<CItemTypeConfig>.singleton; } }
    static public CRoleTypeConfig RoleType { get { return SingletonConfig<CRoleTypeConfig>.singleton; } }
    static public CRoleSkillOrderConfig RoleSkillOrder { get { return SingletonConfig<CRoleSkillOrderConfig>.singleton; } }
    static public CDuplicateTypeConfig DuplicateType { get { return SingletonConfig<CDuplicateTypeConfig>.singleton; } }
    static public CDuplicateInfoConfig DuplicateInfo { get { return SingletonConfig<CDuplicateInfoConfig>.singleton; } }
    static public CDuplicateTrapConfig DuplicateTrap { get { return SingletonConfig<CDuplicateTrapConfig>.singleton; } }
    static public CDuplicateRoleAbilityConfig DuplicateRoleAbility { get { return SingletonConfig<CDuplicateRoleAbilityConfig>.singleton; } }
    static public CDuplicateTimeTriggerConfig DuplicateTimeTrigger { get { return SingletonConfig<CDuplicateTimeTriggerConfig>.singleton; } }
    static public CDuplicateTreasureConfig DuplicateTreasure { get { return SingletonConfig<CDuplicateTreasureConfig>.singleton; } }
    static public CDuplicateCameraConfig DuplicateCamera { get { return SingletonConfig<CDuplicateCameraConfig>.singleton; } }
    static public CDuplicateBuffConfig DuplicateBuff { get { return SingletonConfig<CDuplicateBuffConfig>.singleton; } }
    static public CBattleWinConfig BattleWin { get { return SingletonConfig<CBattleWinConfig>.singleton; } }
    static public CBattleLoseConfig BattleLose { get { return SingletonConfig<CBattleLoseConfig>.singleton; } }
    static public CForceSuppressConfig ForceSuppress { get { return SingletonConfig<CForceSuppressConfig>.singleton; } }
    static public CMapConfig Map { get { return SingletonConfig<CMapConfig>.singleton; } }
    static public CMapLinkConfig MapLink { get { return SingletonConfig<CMapLinkConfig>.singleton; } }
    static public CMapLockConfig MapLock { get { return SingletonConfig<CMapLockConfig>.singleton; } }
    static public CMapAirWallConfig MapAirWall { get { return SingletonConfig<CMapAirWallConfig>.singleton; } }
    static public CRoleVisualConfig RoleVisual { get { return SingletonConfig<CRoleVisualConfig>.singleton; } }
    static public CRoleVisualEffectConfig RoleVisualEffect { get { return SingletonConfig<CRoleVisualEffectConfig>.singleton; } }
    static public CWeaponVisualConfig WeaponVisual { get { return SingletonConfig<CWeaponVisualConfig>.singleton; } }
    static public CRoleVisualFightEffectConfig RoleVisualFightEffect { get { return SingletonConfig<CRoleVisualFightEffectConfig>.singleton; } }
    static public CRoleMotionTimeConfig RoleMotionTime { get { return SingletonConfig<CRoleMotionTimeConfig>.singleton; } }
    static public CRoleAttackSoundConfig RoleAttackSound { get { return SingletonConfig<CRoleAttackSoundConfig>.singleton; } }
    static public CSkillSoundConfig SkillSound { get { return SingletonConfig<CSkillSoundConfig>.singleton; } }
	static public CRoleAttackFunConfig RoleAttackFun { get { return SingletonConfig<CRoleAttackFunConfig>.singleton; } }
    static public CRoleAttackEffectConfig RoleAttackEffect { get { return SingletonConfig<CRoleAttackEffectConfig>.singleton; } }
    static public CStageObjectVisualConfig StageObjectVisual { get { return SingletonConfig<CStageObjectVisualConfig>.singleton; } }
    static public CMonsterTypeConfig MonsterType { get { return SingletonConfig<CMonsterTypeConfig>.singleton; } }
    static public CMonsterDataConfig MonsterData { get { return SingletonConfig<CMonsterDataConfig>.singleton; } }
    static public CEffectTimeConfig EffectTime { get { return SingletonConfig<CEffectTimeConfig>.singleton; } }
    static public CTrajectoryTypeConfig TrajectoryType { get { return SingletonConfig<CTrajectoryTypeConfig>.singleton; } }
    static public CEventConfig Event { get { return SingletonConfig<CEventConfig>.singleton; } }
    static public CEventVisualConfig EventVisual { get { return SingletonConfig<CEventVisualConfig>.singleton; } }
    static public CEventTriggerConfig EventTrigger { get { return SingletonConfig<CEventTriggerConfig>.singleton; } }
    static public CRoleShapeshiftConfig RoleShapeshift { get { return SingletonConfig<CRoleShapeshiftConfig>.singleton; } }
    static public CRoleTransformVisualConfig RoleTransformVisual { get { return SingletonConfig<CRoleTransformVisualConfig>.singleton; } }
    static public CWorldEventConfig WorldEvent { get { return SingletonConfig<CWorldEventConfig>.singleton; } }
    static public CWorldEventTriggerConfig WorldEventTrigger { get { return SingletonConfig<CWorldEventTriggerConfig>.singleton; } }
    /// <summary>
    /// To add a table, write one more line in this pattern. CConfig has no registration list, so a
    /// new property is only a name for SingletonConfig&lt;NewType&gt;.singleton and does nothing to
    /// fill that field.
    /// </summary>
    static public CSingleStatusConfig SingleStatus { get { return SingletonConfig<CSingleStatusConfig>.singleton; } }

    //武将技能
    static public CCityTypeConfig CityType { get { return SingletonConfig<CCityTypeConfig>.singleton; } }
    /// <summary>
    /// Callers reach CWuSkillConfig through the shorter name Skill, and SkillEffect on the next
    /// line maps to CWuSkillEffectConfig. Renaming either property breaks its callers, while
    /// renaming the type only changes this line.
    /// </summary>
    static public CWuSkillConfig Skill { get { return SingletonConfig<CWuSkillConfig>.singleton; } }
    static public CWuSkillEffectConfig SkillEffect { get { return SingletonConfig<CWuSkillEffectConfig>.singleton; } }
    static public CSkillAreaConfig SkillArea { get { return SingletonConfig<CSkillAreaConfig>.singleton; } }
    static public CSkillAlarmConfig SkillAlarm { get { return SingletonConfig<CSkillAlarmConfig>.singleton; } }
    static public CThreeAttackEffectConfig ThreeAttackEffect { get { return SingletonConfig<CThreeAttackEffectConfig>.singleton; } }
    static public CDeathSkillConfig DeathSkill { get { return SingletonConfig<CDeathSkillConfig>.singleton; } }
    static public CLevUpConfig LevUp { get { return SingletonConfig<CLevUpConfig>.singleton; } }
    static public CFunConfigConfig FunConfig { get { return SingletonConfig<CFunConfigConfig>.singleton; } }
    /// <summary>
    /// Here the property itself keeps the Config suffix (CConfig.FunCostConfig), unlike its
    /// neighbours FunConfig and FunOpen.
    /// </summary>
    static public CFunCostConfig FunCostConfig { get { return SingletonConfig<CFunCostConfig>.singleton; } }
    /// <summary>
    /// CFunOpenConfig also supplies the constant FUN_TYPE_ROLE_MARRIAGE used by FunIDOpenLvTab
    /// below. That constant is read through the type name, while this property gives the table
    /// instance.
    /// </summary>
    static public CFunOpenConfig FunOpen{ get { return SingletonConfig<CFunOpenConfig>.singleton; } }
    static public CExchangeConfig Exchange { get { return SingletonConfig<CExchangeConfig>.singleton; } }
    static public CRoleInfoConfig RoleInfo { get { return SingletonConfig<CRoleInfoConfig>.singleton; } }
    static public CLuckDrawConfig LuckDraw { get { return SingletonConfig<CLuckDrawConfig>.singleton; } }
    static public CItemUpgradeStarConfig ItemUpgradeStar { get { return SingletonConfig<CItemUpgradeStarConfig>.singleton; } }
    static public CItemStrengthConfig ItemStrength { get { return SingletonConfig<CItemStrengthConfig>.singleton; } }
    static public CVIPConfig VIP { get { return SingletonConfig<CVIPConfig>.singleton; } }
    static public CLeagueConfig League { get { return SingletonConfig<CLeagueConfig>.singleton; } }
    /// <summary>
    /// C# names are case-sensitive, so callers must write CConfig.preview in lowercase, as they
    /// must for fixActivity, redPacket and auctions further down.
    /// </summary>
    static public CPreviewAwardConfig preview { get { return SingletonConfig<CPreviewAwardConfig>.singleton; } }
    static public CGeneralsMapConfig GeneralsMap { get { return SingletonConfig<CGeneralsMapConfig>.singleton; } }
    static public CFixActivityConfig fixActivity { get { return SingletonConfig<CFixActivityConfig>.singleton; } }
    static public CTaskTemplateConfig Task { get { return SingletonConfig<CTaskTemplateConfig>.singleton; } }
    static public CAwardConfig Award { get { return SingletonConfig<CAwardConfig>.singleton; } }
    static public CRoleFateConfig RoleFate { get { return SingletonConfig<CRoleFateConfig>.singleton; } }
    static public CRoleFateComposeConfig RoleFateCompose { get { return SingletonConfig<CRoleFateComposeConfig>.singleton; } }
    /// <summary>
    /// The property is spelled RoleUpdateRank although its type is CRoleUpgradeRankConfig. Callers
    /// must use the property's spelling.
    /// </summary>
    static public CRoleUpgradeRankConfig RoleUpdateRank { get { return SingletonConfig<CRoleUpgradeRankConfig>.singleton; } }
    static public CRolePositionConfig RolePosition { get { return SingletonConfig<CRolePositionConfig>.singleton; } }
    static public CShopItemConfig ShopItem { get { return SingletonConfig<CShopItemConfig>.singleton; } }
    static public CDialogueConfig Dialogue { get { return SingletonConfig<CDialogueConfig>.singleton; } }
    static public CRechargeConfig Recharge { get { return SingletonConfig<CRechargeConfig>.singleton; } }
    static public CActivityTypeConfig ActivityType { get { return SingletonConfig<CActivityTypeConfig>.singleton; } }
    static public CSoundEffectConfig SoundEffect { get { return SingletonConfig<CSoundEffectConfig>.singleton; } }
    //新手引导武将战斗
    static public CNewbieGuideConfig NewbieGuide { get { return SingletonConfig<CNewbieGuideConfig>.singleton; } }
    static public CNewbieGuideFightConfig NewbieGuideFight { get { return SingletonConfig<CNewbieGuideFightConfig>.singleton; } }
	static public CNameConfig Name { get { return SingletonConfig<CNameConfig>.singleton; } }
	static public CSensitiveWordsConfig SensitiveWords { get { return SingletonConfig<CSensitiveWordsConfig>.singleton; } }
    static public CFormulaParentsConfig FormulaParent { get { return SingletonConfig<CFormulaParentsConfig>.singleton; } }
    static public CFormulaTypeConfig FormulaType { get { return SingletonConfig<CFormulaTypeConfig>.singleton; } }
    static public CItemDropConfig ItemDrop { get { return SingletonConfig<CItemDropConfig>.singleton; } }
    static public CGoldChartConfig GoldChart { get { return SingletonConfig<CGoldChartConfig>.singleton; } }
    static public CQuestionConfig Question { get { return SingletonConfig<CQuestionConfig>.singleton; } }
    static public CTradeGoodsConfig TradeGoods { get { return SingletonConfig<CTradeGoodsConfig>.singleton; } }
    static public CTradeMessageConfig TradeMessage { get { return SingletonConfig<CTradeMessageConfig>.singleton; } }

    // 玩家位置信息
    static public CBGMZInfoConfig BGMZInfo { get { return SingletonConfig<CBGMZInfoConfig>.singleton; } }
    // 玩家行军试图路径文本集合
    static public CBGMZRoadPathConfig BGMZRoadPath { get { return SingletonConfig<CBGMZRoadPathConfig>.singleton; } }
    static public CWorldSoundConfig WorldSound { get { return SingletonConfig<CWorldSoundConfig>.singleton; } }
    static public CWorldTourConfig WorldTour { get { return SingletonConfig<CWorldTourConfig>.singleton; } }
    static public CPeerageTypeConfig PeerageType { get { return SingletonConfig<CPeerageTypeConfig>.singleton; } }
    static public CPeeragePrivilegeConfig PeeragePrivilege { get { return SingletonConfig<CPeeragePrivilegeConfig>.singleton; } }
    static public CPeerageUpgradeConditionConfig PeerageUpgradeCondition { get { return SingletonConfig<CPeerageUpgradeConditionConfig>.singleton; } }
    static public CLoadingTipConfig LoadingTip { get { return SingletonConfig<CLoadingTipConfig>.singleton; } }
    static public CCityPrizeConfig CityPrize { get { return SingletonConfig<CCityPrizeConfig>.singleton; } }

    // 套装分类 
    static public CSuitItemTypeConfig SuitType { get { return SingletonConfig<CSuitItemTypeConfig>.singleton; } }

    //强化配置
    static public CStrengthenConfig Strengthen { get { return SingletonConfig<CStrengthenConfig>.singleton; } }
    //活动配置
    static public CGameActivityConfig GameActivity { get { return SingletonConfig<CGameActivityConfig>.singleton; } }
    // 描述与传记
    static public CRoleBiographyConfig RoleBiography { get { return SingletonConfig<CRoleBiographyConfig>.singleton; } }
    //皮肤配置
    static public CRoleSkinConfig RoleSkin { get { return SingletonConfig<CRoleSkinConfig>.singleton; } }
    //武器配置
    static public CRoleWeaponConfig RoleWeapon { get { return SingletonConfig<CRoleWeaponConfig>.singleton; } }
    //阵法
    static public CPhalanxConfig Phalanx { get { return SingletonConfig<CPhalanxConfig>.singleton; } }
    // 礼品卡活动
    static public CActivityAwardReqConfig ActivityAwardReq { get { return SingletonConfig<CActivityAwardReqConfig>.singleton; } }
    // 猛将每周推荐
    static public CGeneralsWeeklyConfig GeneralsWeeklyConfig { get { return SingletonConfig<CGeneralsWeeklyConfig>.singleton; } }
    // 官衔
    static public COfficerConfig Officer { get { return SingletonConfig<COfficerConfig>.singleton; } }
    // 洗炼
    static public CItemWashConfig ItemWash { get { return SingletonConfig<CItemWashConfig>.singleton; } }
    // 武将专属装备
    static public CRoleOriginalItemConfig RoleOriginal { get { return SingletonConfig<CRoleOriginalItemConfig>.singleton; } }
    /// <summary>
    /// RoleUpgradeStar and ItemUpgradeStar (above) have separate types and so separate singleton
    /// slots, though their names differ only in the prefix.
    /// </summary>
    static public CRoleUpgradeStarConfig RoleUpgradeStar { get { return SingletonConfig<CRoleUpgradeStarConfig>.singleton; } }
	static public CItemUpgradeQualityConfig ItemUpgradeQuality { get { return SingletonConfig<CItemUpgradeQualityConfig>.singleton; } }
    // 金心转换
    static public CGoldHeartConfig GoldHeart { get { return SingletonConfig<CGoldHeartConfig>.singleton; } }
    //宝物配置
    static public CTreasureGetTypeConfig TreasureGetType { get { return SingletonConfig<CTreasureGetTypeConfig>.singleton; } }
    //宝物超越
    static public CTreasureUpgradeConfig TreasureUpgrade { get { return SingletonConfig<CTreasureUpgradeConfig>.singleton; } }
    //军衔新版
    static public CHonorConfig Honor { get { return SingletonConfig<CHonorConfig>.singleton; } }
    //克制
    static public CHonorAgainstConfig HonorAgainst { get { return SingletonConfig<CHonorAgainstConfig>.singleton; } }
    //奖励
    static public CHonorLvlConfig HonorLvl { get { return SingletonConfig<CHonorLvlConfig>.singleton; } }
    //排名奖励
    static public CHonorRankConfig HonorRank { get { return SingletonConfig<CHonorRankConfig>.singleton; } }
    //专精
    static public CRoleTalentConfig RoleTalent { get { return SingletonConfig<CRoleTalentConfig>.singleton; } }
    //专精vip
    static public CRoleTalentVIPConfig RoleTalentVIP { get { return SingletonConfig<CRoleTalentVIPConfig>.singleton; } }
    //专精附加消耗
    static public CRoleTalentCostConfig RoleTalentCost { get { return SingletonConfig<CRoleTalentCostConfig>.singleton; } }
    //活动入口
    static public CActivityIconConfig ActivityIcon { get { return SingletonConfig<CActivityIconConfig>.singleton; } }
    //坐骑
    static public CMountConfig Mount { get { return SingletonConfig<CMountConfig>.singleton; } }
    static public CPhalanxLevConfig PhalanxLev { get { return SingletonConfig<CPhalanxLevConfig>.singleton; } }
    static public CPhalanxPromotionConfig PhalanxPromotion { get { return SingletonConfig<CPhalanxPromotionConfig>.singleton; } }
    //宝物组合
    static public CTreasureComposeConfig TreasureCompose { get { return SingletonConfig<CTreasureComposeConfig>.singleton; } }
    static public CItemBreakThroughConfig ItemBreakThrough { get { return SingletonConfig<CItemBreakThroughConfig>.singleton; } }
    static public CRoleVisualPosConfig RoleVisualPos { get { return SingletonConfig<CRoleVisualPosConfig>.singleton; } }
    static public CRoleDialogVisualPosConfig RoleDialogVisualPos { get { return SingletonConfig<CRoleDialogVisualPosConfig>.singleton; } }
    //真实战报配置
	static public CItemRealConfig ItemReal { get { return SingletonConfig<CItemRealConfig>.singleton; } }
    //真实战报文字库
    static public CItemRealLibConfig ItemRealLib { get { return SingletonConfig<CItemRealLibConfig>.singleton; } }
    //VIP引导
    static public CVIPGuideConfig VipGuide { get { return SingletonConfig<CVIPGuideConfig>.singleton; } }
    // 宝物特效
    static public CItemEffectConfig ItemEffect { get { return SingletonConfig<CItemEffectConfig>.singleton; } }

    //NPC
    static public CMonsterNPCConfig MonsterNPC { get { return SingletonConfig<CMonsterNPCConfig>.singleton; } }    
    //NPC劫营
    static public CMonsterRefreshConfig MonsterRefresh { get { return SingletonConfig<CMonsterRefreshConfig>.singleton; } }
    //NPC劫营事件
    static public CMonsterEventConfig MonsterEvent { get { return SingletonConfig<CMonsterEventConfig>.singleton; } }

    //推送推图信息
    static public CPushInformationConfig PushInformation { get { return SingletonConfig<CPushInformationConfig>.singleton; } }
    //回归活动
    static public CBackAwardConfig BackAward { get { return SingletonConfig<CBackAwardConfig>.singleton; } }
    //Beta注册有礼活动
    static public CActivityLottery ActivityLottery { get { return SingletonConfig<CActivityLottery>.singleton; } }
    //推图狂热红包
    static public CRedPacketConfig redPacket { get { return SingletonConfig<CRedPacketConfig>.singleton; } }
    /// <summary>
    /// The property TitleRight exposes CTitleRightExtentionConfig. References to the type must use
    /// the type's exact declared spelling.
    /// </summary>
    static public CTitleRightExtentionConfig TitleRight { get { return SingletonConfig<CTitleRightExtentionConfig>.singleton; } }
    //拍卖
    static public CAuctionsConfig auctions { get { return SingletonConfig<CAuctionsConfig>.singleton; } }
    
    

    // Map entering mode of CSocialData.EnterMap (usLinkID): the plain 0 that the other calls
    // entering the same corps fire map pass.
    public enum SOCIAL_ENTER_MAP_FROM
    {
        /// <summary>
        /// The only member, equal to 0, which is also the default value of the enum type. An
        /// unassigned field or default(SOCIAL_ENTER_MAP_FROM) therefore already reads as
        /// SOCIAL_MAP_MERGE. Passing it where a numeric id is expected needs an explicit cast,
        /// which gives 0.
        /// </summary>
        SOCIAL_MAP_MERGE = 0,
    }

    // Function id of the role marriage page: CFunOpenConfig.FUN_TYPE_ROLE_MARRIAGE.
    public static class FunIDOpenLvTab
    {
        /// <summary>
        /// A const initialised from another const, so the compiler substitutes the number at every
        /// use. If CFunOpenConfig.FUN_TYPE_ROLE_MARRIAGE changes, code in another assembly compiled
        /// against the old value keeps it until rebuilt. Being const, it can also serve as a case
        /// label in a switch over function ids.
        /// </summary>
        public const int emFun_RoleMarriageInfo = CFunOpenConfig.FUN_TYPE_ROLE_MARRIAGE;    // 2004
    }

    // Activity type id of the repeat (second) first-charge, the activity FirstChargePanel claims
    // beside the first charge (18): 100.
    public enum TYPE_RECHARGE
    {
        /// <summary>
        /// Comparing with an int activity type needs a cast:
        /// (int)TYPE_RECHARGE.TYPE_REPEAT_RECHARGE yields 100. An int such as 18 cast to this enum
        /// is still legal but matches no named member.
        /// </summary>
        TYPE_REPEAT_RECHARGE = 100,
    }
}
