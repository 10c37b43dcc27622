/// <summary>
/// Panel identifiers as CUIRegister registers them with CUIManager. Every value is the panel's
/// CUIIDDefine number (the numbers the code also uses directly: 1102, 1128, 1546, 6008 ...).
/// </summary>
public enum enUIPanelID
{
    /// <summary>
    /// Every member takes its value from a CUIIDDefine constant, so each of those must be a
    /// compile-time constant that fits in int. Because every value is explicit, the order of
    /// declaration changes no value. A change to one CUIIDDefine number moves this member and every
    /// constant below that is built on the same CUIIDDefine member.
    /// </summary>
    MainHUDPanel = CUIIDDefine.UI_MAIN_HUD_MAIN_PANEL_ID,
    /// <summary>
    /// This is the same number as UIWidgetDefine.UIID_MAIN_HUD_TOP_PANEL, the top bar that an
    /// enCloseUIMode.Single panel brings up.
    /// </summary>
    MainHUDTopPanel = CUIIDDefine.UI_MAIN_HUD_MAIN_TOP_PANEL_ID,
    /// <summary>
    /// This is the same number as UIWidgetDefine.UIID_MAIN_HUD_BACKGROUND_PANEL, the background
    /// that an enFormType.Fixed panel shows.
    /// </summary>
    MainHUDBackgroudPanel = CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID,
    /// <summary>
    /// FightHUDPanel has no counterpart in UIWidgetDefine or EPanelType. Its id is reached only
    /// through this enum.
    /// </summary>
    FightHUDPanel = CUIIDDefine.UI_FIGHT_HUD_MAIN_PANEL_ID,
    /// <summary>
    /// UI_MIN_HUD_MAIN_PANEL_ID is a separate constant from MainHUDPanel's.
    /// UIWidgetDefine.UIID_MIN_HUD_MAIN_PANEL carries the same number as this member.
    /// </summary>
    MinHUDPanel = CUIIDDefine.UI_MIN_HUD_MAIN_PANEL_ID,
    FamilyHUDPanel = CUIIDDefine.UI_FAMILY_HUD_MAIN_PANEL,
    GuildWarHUDPanel = CUIIDDefine.UI_GUILD_WAR_HUD_MAIN_PANEL,
    /// <summary>
    /// Three names carry this one number: this member, UIWidgetDefine.UIID_PLAYER_ACTOR_PANEL and
    /// EPanelType.PANEL_ID.PANEL_PLAYER_ROLE_AVATER.
    /// </summary>
    RoleAvatarPanel = CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID,
    ExitGamePanel = CUIIDDefine.UI_EXIT_GAME_PANEL_ID,
    CityMasterBattleRankPanel = CUIIDDefine.UI_CITY_MASTER_BATTLE_RANK_PANEL,
    CityMasterGoldTipPanel = CUIIDDefine.UI_CITY_MASTER_GOLD_TIP_PANEL,
    /// <summary>
    /// EPanelType.PANEL_ID.PANEL_ROLE_INFO is the same number as this member, despite the different
    /// name.
    /// </summary>
    RoleGrowUpMainPanel = CUIIDDefine.UI_ROLE_INFO_PANEL_ID,
    CommonHelpPanel = CUIIDDefine.UI_COMMON_HELP_PANEL,
    EquipPanel = CUIIDDefine.UI_EQUIP_PANEL_ID,
    UIDuplicatePanel = CUIIDDefine.UI_DUPLICATE_PANEL_ID,
    /// <summary>
    /// Three names share this id: this member, UIWidgetDefine.UIID_PANEL_WIPEOUT and
    /// EPanelType.PANEL_ID.PANEL_DUPLICATE_REPORT. Code that switches on any of them is looking for
    /// the same panel.
    /// </summary>
    UIDuplicateInfoPanel = CUIIDDefine.UI_DUPLICATE_INFO_PANEL_ID,
    LotteryGeneralPanel = CUIIDDefine.UI_LOTTERY_GENERAL_PANEL_ID,
    GeneralShopPanel = CUIIDDefine.UI_GENERAL_SHOP_PANEL_ID,
    LotteryEquipPanel = CUIIDDefine.UI_LOTTERY_EQUIP_PANEL_ID,
    LotteryEquipExtremePanel = CUIIDDefine.UI_LOTTERY_EQUIP_EXTREME_PANEL_ID,
    /// <summary>
    /// UI_SIGN_CONTINUE_DAYS_PANEL_ID is used only here. It is a separate constant from
    /// ContinueLoginPanel, SignPanel and SignMonthPanel, none of which stand in for it.
    /// </summary>
    SignDaysPanel = CUIIDDefine.UI_SIGN_CONTINUE_DAYS_PANEL_ID,
    /// <summary>
    /// This id is the same number as UIWidgetDefine.UIID_BATCH_CHARGE_PANEL and
    /// EPanelType.PANEL_ID.PANEL_CONTINUE_LOGIN.
    /// </summary>
    ContinueLoginPanel = CUIIDDefine.UI_CONTINUE_LOGIN_PANEL_ID,
    FirstChargePanel = CUIIDDefine.UI_FIRST_CHARGE_PANEL_ID,
    SignPanel = CUIIDDefine.UI_SIGN_PANEL_ID,
    WorldBossPanel = CUIIDDefine.UI_WORLD_BOSS_PANEL_ID,
    CorpBossPanel = CUIIDDefine.UI_CORP_BOSS_PANEL_ID,
    SignMonthPanel = CUIIDDefine.UI_SIGN_MONTH_PANEL_ID,
    /// <summary>
    /// This is the player level-up id. LevelUpPanel at the end of this enum is a different
    /// constant, the VIP level-up one.
    /// </summary>
    PlayerLevelUpPanel = CUIIDDefine.UI_PLAYER_LEVEL_UP_PANEL_ID,
    RoleSkillTipsPanel = CUIIDDefine.UI_ROLE_SKILL_TIPS_PANEL,
    /// <summary>
    /// EPanelType.PANEL_ID.PANEL_ENEMY_LIST is the same number as this member.
    /// </summary>
    PlayerOptionPanel = CUIIDDefine.UI_PLAYER_OPTION_PANEL,
    RoleUpdateStarPanel = CUIIDDefine.UI_ROLE_UPDATE_STAR_PANEL,
    /// <summary>
    /// EPanelType.PANEL_ID.PANEL_ROLE_PARTNER is the same number as this member.
    /// </summary>
    RoleMarriagePanel = CUIIDDefine.UI_ROLE_MARRIAGE_PANEL,
    RoleMilitrayPanel = CUIIDDefine.UI_ROLE_MILITRAY_PANEL,
    /// <summary>
    /// UI_EQ_STRENGTH_PANEL and UI_EQ_UPDATE_STAR_PANEL are separate constants from the
    /// UI_EQUIP_STRENGTHEN_PANEL and UI_EQUIP_UPGRADE_STAR_PANEL used further down. The equipment
    /// ids in EPanelType.PANEL_ID refer only to the UI_EQUIP_* ones.
    /// </summary>
    EquipStrengPanel = CUIIDDefine.UI_EQ_STRENGTH_PANEL,
    EquipUpdateStarPanel = CUIIDDefine.UI_EQ_UPDATE_STAR_PANEL,
    MailMainPanel = CUIIDDefine.UI_MAIL_MAIN_PANEL,
    FriendMainPanel = CUIIDDefine.UI_FRIEND_PANEL,
    RankMainPanel = CUIIDDefine.UI_RANK_PANEL,
    VIPMainPanel = CUIIDDefine.UI_VIP_MAIN_PANEL,
    /// <summary>
    /// This id is the same number as EPanelType.PANEL_ID.PANEL_OTHER_PLAYER and
    /// UIWidgetDefine.UIID_OTHER_PLAYER_MAIN_PANEL.
    /// </summary>
    OtherPlayerInfoPanel = CUIIDDefine.UI_OTHER_PALYER_PANEL,
    CommonAwardPanel = CUIIDDefine.UI_COMM_AWARD_PANEL,
    ItemTipsPanel = CUIIDDefine.UI_ITEM_INFO_PANEL,
    BoxAwardPanel = CUIIDDefine.UI_BOX_AWARD_PANEL,
    ArenaPanel = CUIIDDefine.UI_ARENA_PANEL,
    ShopMainPanel = CUIIDDefine.UI_SHOP_MAIN_PANEL,
    /// <summary>
    /// This is the floating text id, the same number as UIWidgetDefine.UIID_MESSAGE_FLOAT_PANEL and
    /// EPanelType.PANEL_ID.PANEL_TEXT_TIPS. TipPanel and SimpleTipsPanel use their own constants.
    /// </summary>
    TextTipsPanel = CUIIDDefine.UI_COMM_TEXT_TIPS_PANEL,
    ActionTaskPanel = CUIIDDefine.UI_ACTION_TASK_PANEL,
    /// <summary>
    /// UIWidgetDefine.UIID_PROACTIVE_BUY_PANEL carries this number. EPanelType has no constant for
    /// this panel.
    /// </summary>
    ProactiveBuyPanel = CUIIDDefine.UI_PROACTIVE_BUY_PANEL_ID,
    ActionTaskTalkPanel = CUIIDDefine.UI_ACTION_TASK_TALK_PANEL,
    ActionTaskCollectPanel = CUIIDDefine.UI_ACTION_TASK_COLLECT_PANEL,
    GameActivePanel = CUIIDDefine.UI_GAME_ACTIVE_PANEL,
    OperateActivePanel = CUIIDDefine.UI_OPERATE_ACTIVE_PANEL,
    BossPanel = CUIIDDefine.UI_BOSS_PANEL_ID,
    TeamBossPanel = CUIIDDefine.UI_TEAM_BOSS_PANEL_ID,
    BossDamageListPanel = CUIIDDefine.UI_BOSS_DAMAGE_RANK_PANEL_ID,
    /// <summary>
    /// EPanelType.PANEL_ID.PANEL_FAMILY and UIWidgetDefine.UIID_CORP_MAIN_PANEL are both this
    /// number.
    /// </summary>
    CorpMainPanel = CUIIDDefine.UI_CORP_MAIN_PANEL,
    RoleTransferPanel = CUIIDDefine.UI_ROLE_TRANSFER_PANEL,
    RoleTransferSuccessPanel = CUIIDDefine.UI_ROLE_TRANSFER_SUCCESS_PANEL,
    RoleListPanel = CUIIDDefine.UI_ROLE_LIST_PANEL_ID,
    MilitrayDuplicateMainPanel = CUIIDDefine.UI_MILITRAY_DUPLICATE_MAIN_PANEL,
    RoleViewPanel = CUIIDDefine.UI_ROLE_VIEW_PANEL_ID,
    MilitrayEXPChangePanel = CUIIDDefine.UI_MILITRAY_EXP_EXCHANGE_PANEL,
    FunOpenPanel = CUIIDDefine.UI_FUN_OPEN_PANEL,
    MapRumourPanel = CUIIDDefine.UI_MAP_RUMOUR_PANEL,
    /// <summary>
    /// EPanelType.PANEL_ID.PANEL_DIALOG_CITY_DETAIL is this number, and PANEL_DIALOG_CITY_JUNYING
    /// is CityBarrackPanel's.
    /// </summary>
    CityMainPanel = CUIIDDefine.UI_CITY_MAIN_PANEL,
    BattleRoleSelectPanel = CUIIDDefine.UI_BATTLE_ROLE_SELECT_PANEL,
    DayTaskMainPanel = CUIIDDefine.UI_DAY_TASK_PANEL,
    /// <summary>
    /// Four names share this id: this member, UIWidgetDefine.UIID_MINI_MAP_PANEL,
    /// EPanelType.PANEL_ID.PANEL_BIG_MAP and EUIPanelID.BigMap.
    /// </summary>
    BigMapPanel = CUIIDDefine.UI_BIG_MAP_PANEL,
    CityTaskPublishPanel = CUIIDDefine.UI_CITY_TASK_PUBLISH_PANEL,
    ActionTaskQuestionPanel = CUIIDDefine.UI_ACTION_TASK_QUESTION_PANEL,
    CityTradePanel = CUIIDDefine.UI_CITY_TRADE_PANEL,
    CityBarrackPanel = CUIIDDefine.UI_CITY_BARRACK_PANEL,
    CityPubPanel = CUIIDDefine.UI_CITY_PUB_PANEL,
    /// <summary>
    /// This id is the same number as EPanelType.PANEL_ID.PANEL_TREASURE_ACTIVE and
    /// UIWidgetDefine.UIID_TREASURE_ACTIVE_PANEL.
    /// </summary>
    TreasureActivePanel = CUIIDDefine.UI_TREASURE_ACTIVE_PANEL,
    CorpJoinPanel = CUIIDDefine.UI_CORP_JOIN_PANEL,
    CorpCreatePanel = CUIIDDefine.UI_CORP_CREATE_PANEL,
    /// <summary>
    /// UI_COMMON_BUY_PANEL (EPanelType PANEL_COMM_BUY) differs from UI_COMMON_BUY_TIMES_PANEL
    /// (UICommBuyPanel, EPanelType PANEL_COMMON_BUY_TIMES). The two names read alike but carry
    /// different constants.
    /// </summary>
    CommonBuyPanel = CUIIDDefine.UI_COMMON_BUY_PANEL,
    CommonNormalBuyPanel = CUIIDDefine.UI_COMMON_NORMAL_BUY_PANEL,
    HonorPanel = CUIIDDefine.UI_HONOR_PANEL_ID,
    /// <summary>
    /// HonorBuyPanel appears only in this enum, while HonorPanel also has
    /// EPanelType.PANEL_ID.PANEL_HONOR.
    /// </summary>
    HonorBuyPanel = CUIIDDefine.UI_HONOR_BUY_PANEL_ID,
    BagPanel = CUIIDDefine.UI_BAG_PANEL_ID,
    SellPanel = CUIIDDefine.UI_SELL_PANEL_ID,
    CommonClearCDTimePanel = CUIIDDefine.UI_COMMON_CLEAR_CD_TIME_PANEL,
    /// <summary>
    /// Both confirm ids, together with ChatPanel and TipPanel, sit in EPanelType.PANEL_ID_POP_PANEL
    /// rather than PANEL_ID.
    /// </summary>
    CommonConfirmItemPanel = CUIIDDefine.UI_COMMON_CONFIRM_ITEM_PANEL_ID,
    CommonConfirmPanel = CUIIDDefine.UI_COMMON_CONFIRM_PANEL_ID,
    ChatPanel = CUIIDDefine.UI_CHAT_PANEL,
    TipPanel = CUIIDDefine.UI_COMMON_TIP_PANEL_ID,
    /// <summary>
    /// UIWidgetDefine.UIID_STRENGTH_BUY_PANEL carries this number. EPanelType has no constant for
    /// it.
    /// </summary>
    StrengthBuyPanel = CUIIDDefine.UI_STRENGTH_BUY_PANEL_ID,
    /// <summary>
    /// The reconnect box belongs to the Dialog layer, yet its EPanelType constant
    /// PANEL_RECONNECT_SERVER sits in PANEL_ID, not in PANEL_ID_POP_PANEL.
    /// </summary>
    ReConnectServerPanel = CUIIDDefine.UI_RECONNECTSERVER_PANEL_ID,
    RoleFatePanel = CUIIDDefine.UI_ROLE_FATE_PANEL_ID,
    FightPausePanel = CUIIDDefine.UI_FIGHT_PAUSE_PANEL_ID,
    FightDramaPanel = CUIIDDefine.UI_FIGHT_DRAMA_PANEL,
    DramaDialogPanel = CUIIDDefine.UI_DRAMA_DIALOG_PANEL_ID,
    /// <summary>
    /// PanelID.BanHeroSelect and PanelID.BornSettingPanel both equal this number.
    /// </summary>
    DramaChooseNamePanel = CUIIDDefine.UI_NEWBIE_GUIDE_CHOOSE_NAME_PANEL_ID,
    NewbieGuidePanel = CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID,
    CommonPanelLoadingPanel = CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID,
    /// <summary>
    /// EUIPanelID.UIPanel_Battle_Result is this number. The other result names in EUIPanelID are
    /// negative and never equal it.
    /// </summary>
    FightResultPanel = CUIIDDefine.UI_FGIHT_RESULT_PANEL_ID,
    /// <summary>
    /// EPanelType.PANEL_ID.PANEL_EXPEDITION and UIWidgetDefine.UIID_PANEL_EXPEDITION_DUPLICATE are
    /// this number.
    /// </summary>
    RedCloudMountainPanel = CUIIDDefine.UI_RED_CLOUD_MOUTAIN_PANEL,
    ArtifactPanel = CUIIDDefine.UI_ARTIFACT_PANEL,
    TreasureInfoTipPanel = CUIIDDefine.UI_TREASURE_INFO_TIP_PANEL_ID,
    PlayerOperaPanel = CUIIDDefine.UI_PLAYER_OPERA_PANEL_ID,
    FightReportPanel = CUIIDDefine.UI_FIGHT_REPORT_PANEL_ID,
    CommonCostPanel = CUIIDDefine.UI_COMMON_COST_PANEL,
    ForceInfoPanel = CUIIDDefine.UI_COMMON_FORCE_PANEL,
    /// <summary>
    /// EPanelType.PANEL_ID.PANEL_PAY is this id (UI_RECHANGE_PANEL, also
    /// UIWidgetDefine.UIID_RECHARGE_PANEL). PayPanel below is PANEL_PAY_TIP, so the names swap
    /// roles between the two files.
    /// </summary>
    RechangePanel = CUIIDDefine.UI_RECHANGE_PANEL,
    PayPanel = CUIIDDefine.UI_PAY_PANEL,
    /// <summary>
    /// UI_COIN_BUY_PANEL is also EPanelType.PANEL_ID.PANEL_MONEY_BUY and
    /// UIWidgetDefine.UIID_MONEY_BUY_PANEL.
    /// </summary>
    MidasPanel = CUIIDDefine.UI_COIN_BUY_PANEL,
    GrowUpRoadPanel = CUIIDDefine.UI_GROW_UP_ROAD_PANEL,
    SevenCarnivalPanel = CUIIDDefine.UI_SEVEN_DAY_CARNIVAL,
    SalaryPanel = CUIIDDefine.UI_SALARY_PANEL,
    /// <summary>
    /// EPanelType names these two ids PANEL_CITY_MASTER_BOX_AWARD and PANEL_CITY_MASTER_BOX.
    /// </summary>
    LairdBoxAwardPanel = CUIIDDefine.UI_LARID_BOX_AWARD_PANEL,
    LairdBoxPanel = CUIIDDefine.UI_LARID_BOX_PANEL,
    MartialArtsPanel = CUIIDDefine.UI_MARTIALARTS_PANEL,
    BGMZActivePanel = CUIIDDefine.UI_BGMZ_ACTIVE_PANEL_ID,
    BGMZChoosePanel = CUIIDDefine.UI_BGMZ_CHOOSE_PANEL_ID,
    BGMZInfoTipPanel = CUIIDDefine.UI_BGMZ_INFO_TIP_PANEL_ID,
    MartialArtsTeamPanel = CUIIDDefine.UI_MARTIALARTS_TEAM_PANEL,
    MartialArtsAwardPanel = CUIIDDefine.UI_MARTIALARTS_AWARD_PANLE,
    MartialArtsRecordPanel = CUIIDDefine.UI_MARTIALARTS_RECORD_PANEL,
    MartialArtsRulePanel = CUIIDDefine.UI_MARTIALARTS_RULE_PANEL,
    /// <summary>
    /// EPanelType.PANEL_ID.PANEL_COMMON_AWARD_REVIEW is this number.
    /// </summary>
    PreviewPanel = CUIIDDefine.UI_PREVIER_AWARD_PANEL,
    /// <summary>
    /// EPanelType.PANEL_ID.PANEL_QICHANG is this number.
    /// </summary>
    LuckDrawCriclePanel = CUIIDDefine.UI_LUCK_DRAW_CRICLE,
    AwakeBoxPanel = CUIIDDefine.UI_AWAKE_BOX_PANEL,
    CorpSubDonationPanel = CUIIDDefine.UI_CORP_SUB_DONATION_PANEL,
    CorpSubHistoryInfoPanel = CUIIDDefine.UI_CORP_SUB_HISTORY_INFO_PANEL,
    CorpSubManagePanel = CUIIDDefine.UI_CORP_SUB_MANAGE_PANEL,
    RoleBiographyPanel = CUIIDDefine.UI_ROLE_BIOGRAPHY_PANEL,
    ChangeGeneralSkinPanel = CUIIDDefine.UI_CHANGE_GENERAL_SKIN,
    /// <summary>
    /// Three names carry this one number: this member, EPanelType.PANEL_ID.PANEL_WEAPON and
    /// UIWidgetDefine.UIID_TREASURE_LIST_PANEL. TreasureItemInfoPanel is PANEL_WEAPON_FORGING.
    /// </summary>
    TreasureMainPanel = CUIIDDefine.UI_TREASURE_MAIN_PANEL_ID,
    TreasureItemInfoPanel = CUIIDDefine.UI_TREASURE_ITEM_INFO_PANEL_ID,
    TalentPointBuyPanel = CUIIDDefine.UI_TALENT_POINT_BUY_PANEL,
    ForceRankActivePanel = CUIIDDefine.UI_FORCE_RANK_ACTIVE_PANEL,
    PeeragePanel = CUIIDDefine.UI_PEERAGE_PANEL,
    /// <summary>
    /// UI_PEERAGE_UPGRADE_PANEL and UI_PEERAGE_PRIVILEGE_TIP_PANEL are used only here. EPanelType's
    /// PANEL_PEERAGE_UPGRADE and PANEL_PEERAGE_PRIVILEGE_TIP carry the Title result and Title
    /// privilege constants instead.
    /// </summary>
    PeerageUpgradePanel = CUIIDDefine.UI_PEERAGE_UPGRADE_PANEL,
    PeeragePrivilegeTipsPanel = CUIIDDefine.UI_PEERAGE_PRIVILEGE_TIP_PANEL,
    /// <summary>
    /// EPanelType.PANEL_ID.PANEL_PEERAGE_PRIVILEGE is this number.
    /// </summary>
    PeerageActivePrivilegePanel = CUIIDDefine.UI_PEERAGE_ACTIVE_PRIVILEGE_PANEL,
    /// <summary>
    /// AppearanceAndMountPanel has no constant elsewhere in these files. MountBuyPanel is
    /// EPanelType.PANEL_ID.PANEL_MOUNT_BUY.
    /// </summary>
    AppearanceAndMountPanel = CUIIDDefine.UI_APPEARANCE_AND_MOUNT_PANEL,
    PhalanxPanel = CUIIDDefine.UI_PHALANX_PANEL,
    MountBuyPanel = CUIIDDefine.UI_MOUNT_BUY_PANEL,
    FightSkillTipPanel = CUIIDDefine.UI_COMMON_FIGHT_TIP_PANEL,
    EquipStrengthenPanel = CUIIDDefine.UI_EQUIP_STRENGTHEN_PANEL,
    EquipExpItemSelectPanel = CUIIDDefine.UI_EQUIP_EXP_ITEM_SELECT_PANEL,
    EquipUpgradeQualityPanel = CUIIDDefine.UI_EQUIP_UPGRADE_QUALITY_PANEL,
    EquipUpgradeStarPanel = CUIIDDefine.UI_EQUIP_UPGRADE_STAR_PANEL,
    /// <summary>
    /// EPanelType.PANEL_ID.PANEL_EQUIPMENT_DOWN_STAR is this number.
    /// </summary>
    EquipDownStarTipPanel = CUIIDDefine.UI_EQUIP_DOWN_STAR_PANEL,
    RoleUpgradeRankSuccessPanel = CUIIDDefine.UI_ROLE_UPGRADE_RANK_SUCCESS_PANEL,
    RoleUpgradeStarSuccessPanel = CUIIDDefine.UI_ROLE_UPGRADE_STAR_SUCCESS_PANEL,
    RoleFragmentExchangePanel = CUIIDDefine.UI_ROLE_FRAGMENT_EXCHANGE_PANEL,
    RoleProfressTypePanel = CUIIDDefine.UI_ROLE_PROFRESS_TYPE_PANEL,
    CommonMultipleBuyPanel = CUIIDDefine.UI_COMMON_MULTIPLE_BUY_PANEL,
    NMRQActivePanel = CUIIDDefine.UI_NMRQ_ACTIVE_PANEL,
    SimpleTipsPanel = CUIIDDefine.UI_COMMON_SIMPLE_TIP_PANEL,
    /// <summary>
    /// UI_BIG_WORLD_PANEL appears only here. It is separate from BigMapPanel and from
    /// WorldMonsterMapPanel, which is PANEL_WORLD_MAP and
    /// UIWidgetDefine.UIID_WORLD_MONSTER_MAP_PANEL.
    /// </summary>
    BigWorldPanel = CUIIDDefine.UI_BIG_WORLD_PANEL,
    TreasureWashTipConfirmPanel = CUIIDDefine.UI_TREASURE_WASH_TIP_CONFIRM_PANEL,
    UICommBuyPanel = CUIIDDefine.UI_COMMON_BUY_TIMES_PANEL,
    /// <summary>
    /// This is the player rename id, EPanelType PANEL_CHANGE_NAME. The guild rename is
    /// CorpChooseNamePanel, which is PANEL_GUILD_CHANGE_NAME and EUIPanelID.ID_CorpChangeNamePanel.
    /// </summary>
    PlayerChangeNamePanel = CUIIDDefine.UI_PLAYER_CHANGE_NAME,
    /// <summary>
    /// The three Min panels appear in no other definition in these files.
    /// </summary>
    MinBagPanel = CUIIDDefine.UI_MIN_BAG_PANEL,
    MinRevengePanel = CUIIDDefine.UI_MIN_REVENGE_PANEL,
    MinRobPanel = CUIIDDefine.UI_MIN_ROB_PANEL,
    WorldMonsterMapPanel = CUIIDDefine.UI_WORLD_MONSTER_MAP,
    UICommTalkDialogPanel = CUIIDDefine.UI_COMMON_TALK_DIALOG_PANEL,
    UIItemExchangePanel = CUIIDDefine.UI_COMMON_ITEM_EXCHANGE_PANEL,
    FamilySubBuyFireBuffPanel = CUIIDDefine.UI_FAMILY_SUB_BUY_FIRE_BUFF_PANEL,
    CommonMinPickBuyPanel = CUIIDDefine.UI_COMMON_MIN_PICK_BUY_PANEL,
    CorpChooseNamePanel = CUIIDDefine.UI_CORP_CHOOSE_NAME_PANEL,
    GuiZhenPanel = CUIIDDefine.UI_GUIZHEN_PANEL,
    /// <summary>
    /// C# names are case-sensitive, so the constant is written with its lowercase p, exactly as
    /// CUIIDDefine spells it. EPanelType.PANEL_ID.PANEL_GUILD_INVITE uses the same constant.
    /// </summary>
    CorpInvitePanel = CUIIDDefine.UI_CORP_INVITE_pANEL,
    CorpSubAuctionRecordPanel = CUIIDDefine.UI_CORP_AUCTION_RECORD_PANEL,
    CommonCorpAuctionConfirmPanel = CUIIDDefine.UI_COMMON_CORP_AUCTION_CONFIRM_PANEL,
    CorpSubRedPacketSendPanel = CUIIDDefine.UI_CORP_SUB_RED_PACKET_SEND_PANEL,
    CorpSubRedPacketViewPanel = CUIIDDefine.UI_CORP_SUB_RED_PACKET_VIEW_PANEL,
    /// <summary>
    /// Each GuildWar* id from here to GuildWarSubCommandPanel has an
    /// EPanelType.PANEL_ID.PANEL_GUILD_WAR* constant with the same number.
    /// </summary>
    GuildWarPanel = CUIIDDefine.UI_GUILD_WAR_PANEL,
    GuildWarSubTowerPanel = CUIIDDefine.UI_GUILD_WAR_SUB_TOWER_PANEL,
    GuildWarSubArmyPanel = CUIIDDefine.UI_GUILD_WAR_SUB_ARMY_PANEL,
    GuildWarSubGuardPanel = CUIIDDefine.UI_GUILD_WAR_SUB_GUARD_PANEL,
    GuildWarSubMapPanel = CUIIDDefine.UI_GUILD_WAR_SUB_MAP_PANEL,
    /// <summary>
    /// EPanelType names this id PANEL_GUILD_WAR_BARRE_OVER.
    /// </summary>
    GuildWarSubBattleOverPanel = CUIIDDefine.UI_GUILD_WAR_SUB_BATTLE_OVER_PANEL,
    GuildWarSubBattleInfoPanel = CUIIDDefine.UI_GUILD_WAR_SUB_BATTLE_INFO_PANEL,
    GuildWarSubScoreboardPanel = CUIIDDefine.UI_GUILD_WAR_SUB_SCOREBOARD_PANEL,
    /// <summary>
    /// This is the battle report id, EPanelType.PANEL_ID.PANEL_BATTLE_REPORT. FightReportPanel is a
    /// separate constant.
    /// </summary>
    CorpBattleReportPanel = CUIIDDefine.UI_BATTLEREPORT_MIAN_PANLE,
    LotteryMoneyPanel = CUIIDDefine.UI_LOTTERY_MONEY_PANEL,
    GuildWarSubAwardPanel = CUIIDDefine.UI_GUILD_WAR_AWARD_PANEL,
    GuildWarSubNewbie = CUIIDDefine.UI_GUILD_WAR_NEW_BIE,
    GuildWarSubCommandPanel = CUIIDDefine.UI_GUILD_WAR_SUB_COMMAND_PANEL,
    /// <summary>
    /// UIPageEnum.PAGEGuildSubWarBattleField and EPanelType.PANEL_ID.PANEL_GUILD_WAR_BATTLE_FIELD
    /// are this same number.
    /// </summary>
    GuildWarSubBattleFieldPanel = CUIIDDefine.UI_GUILD_WAR_SUB_BATTLE_FIELD_PANEL,
    CorpResBossPanel = CUIIDDefine.UI_CORP_RES_BOSS_PANEL,
    /// <summary>
    /// TitleMainPanel has no constant elsewhere in these files. The other three Title ids below are
    /// the ones EPanelType files under PANEL_PEERAGE_*.
    /// </summary>
    TitleMainPanel = CUIIDDefine.UI_TITLE_MAIN_PANEL,
    TitlePrivilageListPanel = CUIIDDefine.UI_TITLE_PRIVILAGE_PANEL,
    TitleUpgradeResultPanel = CUIIDDefine.UI_TITLE_RESULE_PANEL,
    TitleTypeInfoPanel = CUIIDDefine.UI_TITLE_TYPE_INFO_PANEL,
    FunOpenDescPanel = CUIIDDefine.UI_FUN_OPEN_DESC_PANEL,
    PrivilegeDescPanel = CUIIDDefine.UI_PRIVILEGE_DESC_PANEL,
    /// <summary>
    /// CorpBattleScoreRankPanel has no constant elsewhere in these files.
    /// </summary>
    CorpBattleScoreRankPanel = CUIIDDefine.UI_CORP_BATTLE_SCORE_RANK_PANEL,
    /// <summary>
    /// This is the VIP level-up id, the same number as
    /// EPanelType.PANEL_ID_POP_PANEL.PANEL_VIP_LEVEL_UP. It is not PlayerLevelUpPanel's id.
    /// </summary>
    LevelUpPanel = CUIIDDefine.UI_VIP_LEVEL_UP_PANEL,
}

/// <summary>
/// Display layer of a registered panel, the UI_TYPE number CUIManager reads as nUIType (the other
/// registrations pass the raw numbers 0 to 5). Dialog is the top band, 6 (depth 400000, above the
/// newbie guide's 5): the loading cover, the reconnect box and the modal dialogs.
/// </summary>
public enum enUILayer
{
    /// <summary>
    /// Dialog is the only named value, but any int can still be cast to enUILayer. Setting it
    /// beside the raw numbers 0 to 5 takes an explicit (int) cast. Changing 6 moves only the panels
    /// registered through this name.
    /// </summary>
    Dialog = 6,
}

/// <summary>
/// Fourth RegisterUIName value, which CUIManager keeps as the panel's HUD top bar type: a screen
/// shown on its own (Single) brings up the top bar with its return button.
/// </summary>
public enum enCloseUIMode
{
    /// <summary>
    /// Single is the only named value. Any other int, such as the raw values other registrations
    /// may pass, still casts to this type without error.
    /// </summary>
    Single = 2, // UI_HUD_TOP_PANEL_TYPE.UI_HUD_TOP_PANEL_TYPE_SHOW_WITH_RETURN
}

/// <summary>
/// Fifth RegisterUIName value, which CUIManager keeps as the panel's HUD background type: a fixed
/// full screen shows the background panel and hides the main HUD behind it.
/// </summary>
public enum enFormType
{
    /// <summary>
    /// Fixed is the only named value. As with any C# enum, other ints still cast to this type.
    /// </summary>
    Fixed = 1, // UI_HUD_BACKGROUND_PANEL_TYPE.UI_HUD_BACKGROUND_PANEL_TYPE_SHOW
}

/// <summary>
/// Panel identifiers as CUIPanelContral opens them (plain ints, so they go straight to
/// LoadUIPanelToScene and into case labels): the same CUIIDDefine numbers.
/// </summary>
public class EPanelType
{
    /// <summary>
    /// The constants are kept in ordinal name order. The list shares no CUIIDDefine constant with
    /// the five in PANEL_ID_POP_PANEL, so each panel id belongs to exactly one of the two nested
    /// classes.
    /// </summary>
    public class PANEL_ID
    {
        public const int PANEL_ACTION_QUESTION = CUIIDDefine.UI_ACTION_TASK_QUESTION_PANEL;
        public const int PANEL_ARENA_MAIN = CUIIDDefine.UI_ARENA_PANEL;
        public const int PANEL_BAG = CUIIDDefine.UI_BAG_PANEL_ID;
        public const int PANEL_BATTLE_REPORT = CUIIDDefine.UI_BATTLEREPORT_MIAN_PANLE;
        public const int PANEL_BGMZ = CUIIDDefine.UI_BGMZ_ACTIVE_PANEL_ID;
        public const int PANEL_BGMZ_CHOOSE = CUIIDDefine.UI_BGMZ_CHOOSE_PANEL_ID;
        public const int PANEL_BIG_MAP = CUIIDDefine.UI_BIG_MAP_PANEL;
        public const int PANEL_BOSS_MAIN = CUIIDDefine.UI_BOSS_PANEL_ID;
        public const int PANEL_BOX_AWARD = CUIIDDefine.UI_BOX_AWARD_PANEL;
        public const int PANEL_CHANGE_NAME = CUIIDDefine.UI_PLAYER_CHANGE_NAME;
        public const int PANEL_CITY_MASTER_BATTLE_RANK = CUIIDDefine.UI_CITY_MASTER_BATTLE_RANK_PANEL;
        public const int PANEL_CITY_MASTER_BOX = CUIIDDefine.UI_LARID_BOX_PANEL;
        public const int PANEL_CITY_MASTER_BOX_AWARD = CUIIDDefine.UI_LARID_BOX_AWARD_PANEL;
        public const int PANEL_CITY_MASTER_GOLD_TIP = CUIIDDefine.UI_CITY_MASTER_GOLD_TIP_PANEL;
        public const int PANEL_CITY_PUB = CUIIDDefine.UI_CITY_PUB_PANEL;
        public const int PANEL_CITY_TASK = CUIIDDefine.UI_CITY_TASK_PUBLISH_PANEL;
        public const int PANEL_CITY_TRADE = CUIIDDefine.UI_CITY_TRADE_PANEL;
        public const int PANEL_COMMON_AWARD = CUIIDDefine.UI_COMM_AWARD_PANEL;
        public const int PANEL_COMMON_AWARD_REVIEW = CUIIDDefine.UI_PREVIER_AWARD_PANEL;
        public const int PANEL_COMMON_BUY_TIMES = CUIIDDefine.UI_COMMON_BUY_TIMES_PANEL;
        public const int PANEL_COMMON_CLEAR_CD = CUIIDDefine.UI_COMMON_CLEAR_CD_TIME_PANEL;
        public const int PANEL_COMMON_ITEM_EXCHANGE = CUIIDDefine.UI_COMMON_ITEM_EXCHANGE_PANEL;
        public const int PANEL_COMMON_MIN_PICK_BUY = CUIIDDefine.UI_COMMON_MIN_PICK_BUY_PANEL;
        public const int PANEL_COMMON_MULTIPLE_BUY = CUIIDDefine.UI_COMMON_MULTIPLE_BUY_PANEL;
        public const int PANEL_COMMON_NORMAL_BUY = CUIIDDefine.UI_COMMON_NORMAL_BUY_PANEL;
        public const int PANEL_COMMON_ROLE_SELECT = CUIIDDefine.UI_BATTLE_ROLE_SELECT_PANEL;
        public const int PANEL_COMM_BUY = CUIIDDefine.UI_COMMON_BUY_PANEL;
        public const int PANEL_CONTINUE_LOGIN = CUIIDDefine.UI_CONTINUE_LOGIN_PANEL_ID;
        public const int PANEL_CORPS_AUCTION_CONFIRM = CUIIDDefine.UI_COMMON_CORP_AUCTION_CONFIRM_PANEL;
        public const int PANEL_CORPS_AUCTION_RECORD = CUIIDDefine.UI_CORP_AUCTION_RECORD_PANEL;
        public const int PANEL_CORPS_SEND_RED_PACKET = CUIIDDefine.UI_CORP_SUB_RED_PACKET_SEND_PANEL;
        public const int PANEL_CORPS_VIEW_RED_PACKET = CUIIDDefine.UI_CORP_SUB_RED_PACKET_VIEW_PANEL;
        public const int PANEL_COST = CUIIDDefine.UI_COMMON_COST_PANEL;
        public const int PANEL_DIALOG_CITY_DETAIL = CUIIDDefine.UI_CITY_MAIN_PANEL;
        public const int PANEL_DIALOG_CITY_JUNYING = CUIIDDefine.UI_CITY_BARRACK_PANEL;
        public const int PANEL_DUPLICATE_MAIN = CUIIDDefine.UI_DUPLICATE_PANEL_ID;
        public const int PANEL_DUPLICATE_REPORT = CUIIDDefine.UI_DUPLICATE_INFO_PANEL_ID;
        public const int PANEL_ENEMY_LIST = CUIIDDefine.UI_PLAYER_OPTION_PANEL;
        public const int PANEL_EQUIP = CUIIDDefine.UI_EQUIP_PANEL_ID;
        public const int PANEL_EQUIPMENT_DOWN_STAR = CUIIDDefine.UI_EQUIP_DOWN_STAR_PANEL;
        public const int PANEL_EQUIPMENT_STRENGTHEN = CUIIDDefine.UI_EQUIP_STRENGTHEN_PANEL;
        public const int PANEL_EQUIPMENT_STRENGTHEN_EXP_ITEM_SELECT = CUIIDDefine.UI_EQUIP_EXP_ITEM_SELECT_PANEL;
        public const int PANEL_EQUIPMENT_UPGRADE_QUALITY = CUIIDDefine.UI_EQUIP_UPGRADE_QUALITY_PANEL;
        public const int PANEL_EQUIPMENT_UPGRADE_STAR = CUIIDDefine.UI_EQUIP_UPGRADE_STAR_PANEL;
        public const int PANEL_EXPEDITION = CUIIDDefine.UI_RED_CLOUD_MOUTAIN_PANEL;
        public const int PANEL_FAMILY = CUIIDDefine.UI_CORP_MAIN_PANEL;
        public const int PANEL_FAMILY_BOSS = CUIIDDefine.UI_CORP_BOSS_PANEL_ID;
        public const int PANEL_FAMILY_BOSS_MAIN = CUIIDDefine.UI_TEAM_BOSS_PANEL_ID;
        public const int PANEL_FIGHT_DRAMA = CUIIDDefine.UI_FIGHT_DRAMA_PANEL;
        public const int PANEL_FIGHT_PAUSE = CUIIDDefine.UI_FIGHT_PAUSE_PANEL_ID;
        public const int PANEL_FIGHT_REPORT = CUIIDDefine.UI_FIGHT_REPORT_PANEL_ID;
        public const int PANEL_FIGHT_SKILL_TIP = CUIIDDefine.UI_COMMON_FIGHT_TIP_PANEL;
        public const int PANEL_FIRE_BUFF_PURCHASE = CUIIDDefine.UI_FAMILY_SUB_BUY_FIRE_BUFF_PANEL;
        public const int PANEL_FIRST_CHARGE = CUIIDDefine.UI_FIRST_CHARGE_PANEL_ID;
        public const int PANEL_FORCE_CHANGE = CUIIDDefine.UI_COMMON_FORCE_PANEL;
        public const int PANEL_FRIEND = CUIIDDefine.UI_FRIEND_PANEL;
        public const int PANEL_FUN_OPEN = CUIIDDefine.UI_FUN_OPEN_PANEL;
        public const int PANEL_FUN_OPEN_DESC = CUIIDDefine.UI_FUN_OPEN_DESC_PANEL;
        public const int PANEL_GAMEACTIVE = CUIIDDefine.UI_GAME_ACTIVE_PANEL;
        public const int PANEL_GUILD_CHANGE_NAME = CUIIDDefine.UI_CORP_CHOOSE_NAME_PANEL;
        public const int PANEL_GUILD_DONATION = CUIIDDefine.UI_CORP_SUB_DONATION_PANEL;
        public const int PANEL_GUILD_ESTABLISH = CUIIDDefine.UI_CORP_CREATE_PANEL;
        public const int PANEL_GUILD_HISTORY = CUIIDDefine.UI_CORP_SUB_HISTORY_INFO_PANEL;
        public const int PANEL_GUILD_INVITE = CUIIDDefine.UI_CORP_INVITE_pANEL;
        public const int PANEL_GUILD_JOIN = CUIIDDefine.UI_CORP_JOIN_PANEL;
        public const int PANEL_GUILD_MANAGE = CUIIDDefine.UI_CORP_SUB_MANAGE_PANEL;
        public const int PANEL_GUILD_RES_BOSS = CUIIDDefine.UI_CORP_RES_BOSS_PANEL;
        public const int PANEL_GUILD_WAR = CUIIDDefine.UI_GUILD_WAR_PANEL;
        public const int PANEL_GUILD_WAR_ARMY = CUIIDDefine.UI_GUILD_WAR_SUB_ARMY_PANEL;
        public const int PANEL_GUILD_WAR_AWARD = CUIIDDefine.UI_GUILD_WAR_AWARD_PANEL;
        public const int PANEL_GUILD_WAR_BARRE_OVER = CUIIDDefine.UI_GUILD_WAR_SUB_BATTLE_OVER_PANEL;
        public const int PANEL_GUILD_WAR_BATTLE_FIELD = CUIIDDefine.UI_GUILD_WAR_SUB_BATTLE_FIELD_PANEL;
        public const int PANEL_GUILD_WAR_BATTLE_INFO = CUIIDDefine.UI_GUILD_WAR_SUB_BATTLE_INFO_PANEL;
        public const int PANEL_GUILD_WAR_GUARD = CUIIDDefine.UI_GUILD_WAR_SUB_GUARD_PANEL;
        public const int PANEL_GUILD_WAR_MAP = CUIIDDefine.UI_GUILD_WAR_SUB_MAP_PANEL;
        public const int PANEL_GUILD_WAR_NEW_BIE = CUIIDDefine.UI_GUILD_WAR_NEW_BIE;
        public const int PANEL_GUILD_WAR_SCORE_BOARD = CUIIDDefine.UI_GUILD_WAR_SUB_SCOREBOARD_PANEL;
        public const int PANEL_GUILD_WAR_SET_COMMAND = CUIIDDefine.UI_GUILD_WAR_SUB_COMMAND_PANEL;
        public const int PANEL_HELP = CUIIDDefine.UI_COMMON_HELP_PANEL;
        public const int PANEL_HONOR = CUIIDDefine.UI_HONOR_PANEL_ID;
        public const int PANEL_ITEM_INFO = CUIIDDefine.UI_ITEM_INFO_PANEL;
        public const int PANEL_LOTTERY = CUIIDDefine.UI_LOTTERY_GENERAL_PANEL_ID;
        public const int PANEL_LOTTERY_EQUIP = CUIIDDefine.UI_LOTTERY_EQUIP_PANEL_ID;
        public const int PANEL_LOTTERY_EQUIP_EXTREME = CUIIDDefine.UI_LOTTERY_EQUIP_EXTREME_PANEL_ID;
        public const int PANEL_MAIL_LIST = CUIIDDefine.UI_MAIL_MAIN_PANEL;
        public const int PANEL_MAP_RUMOUR = CUIIDDefine.UI_MAP_RUMOUR_PANEL;
        public const int PANEL_MARTIAL_ARTS_AWARD = CUIIDDefine.UI_MARTIALARTS_AWARD_PANLE;
        public const int PANEL_MARTIAL_ARTS_MAIN = CUIIDDefine.UI_MARTIALARTS_PANEL;
        public const int PANEL_MARTIAL_ARTS_RECORD = CUIIDDefine.UI_MARTIALARTS_RECORD_PANEL;
        public const int PANEL_MARTIAL_ARTS_RULE = CUIIDDefine.UI_MARTIALARTS_RULE_PANEL;
        public const int PANEL_MARTIAL_ARTS_TEAM = CUIIDDefine.UI_MARTIALARTS_TEAM_PANEL;
        public const int PANEL_MILITARY_DUPLICATE = CUIIDDefine.UI_MILITRAY_DUPLICATE_MAIN_PANEL;
        public const int PANEL_MONEY_BUY = CUIIDDefine.UI_COIN_BUY_PANEL;
        public const int PANEL_MOUNT_BUY = CUIIDDefine.UI_MOUNT_BUY_PANEL;
        public const int PANEL_NMRQ_MAIN = CUIIDDefine.UI_NMRQ_ACTIVE_PANEL;
        public const int PANEL_OPERATE_ACTIVE = CUIIDDefine.UI_OPERATE_ACTIVE_PANEL;
        public const int PANEL_OTHER_PLAYER = CUIIDDefine.UI_OTHER_PALYER_PANEL;
        public const int PANEL_PAY = CUIIDDefine.UI_RECHANGE_PANEL;
        public const int PANEL_PAY_TIP = CUIIDDefine.UI_PAY_PANEL;
        public const int PANEL_PEERAGE_MAIN = CUIIDDefine.UI_PEERAGE_PANEL;
        public const int PANEL_PEERAGE_OCCUPATION = CUIIDDefine.UI_TITLE_TYPE_INFO_PANEL;
        public const int PANEL_PEERAGE_PRIVILEGE = CUIIDDefine.UI_PEERAGE_ACTIVE_PRIVILEGE_PANEL;
        public const int PANEL_PEERAGE_PRIVILEGE_TIP = CUIIDDefine.UI_TITLE_PRIVILAGE_PANEL;
        public const int PANEL_PEERAGE_UPGRADE = CUIIDDefine.UI_TITLE_RESULE_PANEL;
        public const int PANEL_PHALANX = CUIIDDefine.UI_PHALANX_PANEL;
        public const int PANEL_PLAYER_LEVEL_UP = CUIIDDefine.UI_PLAYER_LEVEL_UP_PANEL_ID;
        public const int PANEL_PLAYER_OPERA = CUIIDDefine.UI_PLAYER_OPERA_PANEL_ID;
        public const int PANEL_PLAYER_ROLE_AVATER = CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID;
        public const int PANEL_PRIVILEFE_DESC = CUIIDDefine.UI_PRIVILEGE_DESC_PANEL;
        public const int PANEL_QICHANG = CUIIDDefine.UI_LUCK_DRAW_CRICLE;
        public const int PANEL_RANK = CUIIDDefine.UI_RANK_PANEL;
        public const int PANEL_RECONNECT_SERVER = CUIIDDefine.UI_RECONNECTSERVER_PANEL_ID;
        public const int PANEL_ROLE_BIOGRAPHY = CUIIDDefine.UI_ROLE_BIOGRAPHY_PANEL;
        public const int PANEL_ROLE_FRAGMENT_EXCHANGE = CUIIDDefine.UI_ROLE_FRAGMENT_EXCHANGE_PANEL;
        public const int PANEL_ROLE_GUIZHEN = CUIIDDefine.UI_GUIZHEN_PANEL;
        public const int PANEL_ROLE_INFO = CUIIDDefine.UI_ROLE_INFO_PANEL_ID;
        public const int PANEL_ROLE_LIST = CUIIDDefine.UI_ROLE_LIST_PANEL_ID;
        public const int PANEL_ROLE_PARTNER = CUIIDDefine.UI_ROLE_MARRIAGE_PANEL;
        public const int PANEL_ROLE_PROGRESS_TYPE = CUIIDDefine.UI_ROLE_PROFRESS_TYPE_PANEL;
        public const int PANEL_ROLE_SKIN_CHANGE = CUIIDDefine.UI_CHANGE_GENERAL_SKIN;
        public const int PANEL_ROLE_TRANSFER = CUIIDDefine.UI_ROLE_TRANSFER_PANEL;
        public const int PANEL_ROLE_UPGRADE_RANK_SUCCESS = CUIIDDefine.UI_ROLE_UPGRADE_RANK_SUCCESS_PANEL;
        public const int PANEL_ROLE_UPGRADE_STAR_SUCCESS = CUIIDDefine.UI_ROLE_UPGRADE_STAR_SUCCESS_PANEL;
        public const int PANEL_ROLE_VIEW = CUIIDDefine.UI_ROLE_VIEW_PANEL_ID;
        public const int PANEL_SALARY = CUIIDDefine.UI_SALARY_PANEL;
        public const int PANEL_SHOP = CUIIDDefine.UI_SHOP_MAIN_PANEL;
        public const int PANEL_SIGN = CUIIDDefine.UI_SIGN_PANEL_ID;
        public const int PANEL_SIMPLE_TIPS = CUIIDDefine.UI_COMMON_SIMPLE_TIP_PANEL;
        public const int PANEL_SKILL_DETAIL = CUIIDDefine.UI_ROLE_SKILL_TIPS_PANEL;
        public const int PANEL_TALK = CUIIDDefine.UI_COMMON_TALK_DIALOG_PANEL;
        public const int PANEL_TASK = CUIIDDefine.UI_ACTION_TASK_PANEL;
        public const int PANEL_TASK_COLLECTION = CUIIDDefine.UI_ACTION_TASK_COLLECT_PANEL;
        public const int PANEL_TEXT_TIPS = CUIIDDefine.UI_COMM_TEXT_TIPS_PANEL;
        public const int PANEL_TREASURE_ACTIVE = CUIIDDefine.UI_TREASURE_ACTIVE_PANEL;
        public const int PANEL_TREASURE_INFO = CUIIDDefine.UI_TREASURE_INFO_TIP_PANEL_ID;
        public const int PANEL_VIP = CUIIDDefine.UI_VIP_MAIN_PANEL;
        public const int PANEL_WEAPON = CUIIDDefine.UI_TREASURE_MAIN_PANEL_ID;
        public const int PANEL_WEAPON_FORGING = CUIIDDefine.UI_TREASURE_ITEM_INFO_PANEL_ID;
        public const int PANEL_WEAPON_WASH_TIP_CONFIRM = CUIIDDefine.UI_TREASURE_WASH_TIP_CONFIRM_PANEL;
        public const int PANEL_WORLD_MAP = CUIIDDefine.UI_WORLD_MONSTER_MAP;
    }

    /// <summary>
    /// The pop-up dialogs.
    /// </summary>
    public class PANEL_ID_POP_PANEL
    {
        /// <summary>
        /// These five ids match ChatPanel, CommonConfirmPanel, CommonConfirmItemPanel, TipPanel and
        /// LevelUpPanel in enUIPanelID.
        /// </summary>
        public const int PANEL_CHAT = CUIIDDefine.UI_CHAT_PANEL;
        public const int PANEL_CONFIRM = CUIIDDefine.UI_COMMON_CONFIRM_PANEL_ID;
        public const int PANEL_CONFIRM_ITEM = CUIIDDefine.UI_COMMON_CONFIRM_ITEM_PANEL_ID;
        public const int PANEL_TIP = CUIIDDefine.UI_COMMON_TIP_PANEL_ID;
        public const int PANEL_VIP_LEVEL_UP = CUIIDDefine.UI_VIP_LEVEL_UP_PANEL;
    }
}

/// <summary>
/// Panel identifiers some panels compare with the id sent with LoadUIComplete / ShowUIToScreen,
/// and CSDKInterface with the visible panels: the same CUIIDDefine numbers.
/// </summary>
public enum PanelID
{
    /// <summary>
    /// A PanelID field that is never assigned holds 0, which is this member only if UI_NONE_ID is
    /// 0. Checks for no panel therefore compare with PanelID_Invalid by name.
    /// </summary>
    PanelID_Invalid = CUIIDDefine.UI_NONE_ID,
    /// <summary>
    /// Panel_RoleProfressTypePanal is the same number as enUIPanelID.RoleProfressTypePanel and
    /// EPanelType.PANEL_ID.PANEL_ROLE_PROGRESS_TYPE.
    /// </summary>
    Panel_RoleProfressTypePanal = CUIIDDefine.UI_ROLE_PROFRESS_TYPE_PANEL,
    /// <summary>
    /// This id equals enUIPanelID.RoleViewPanel, EPanelType.PANEL_ID.PANEL_ROLE_VIEW and
    /// UIWidgetDefine.UIID_ROLE_DETAIL_PANEL.
    /// </summary>
    Panel_RoleDetailInfoPanel = CUIIDDefine.UI_ROLE_VIEW_PANEL_ID,
    /// <summary>
    /// RoleBattleSelectPanel equals enUIPanelID.BattleRoleSelectPanel and
    /// EPanelType.PANEL_ID.PANEL_COMMON_ROLE_SELECT.
    /// </summary>
    RoleBattleSelectPanel = CUIIDDefine.UI_BATTLE_ROLE_SELECT_PANEL,
    // The new player's hero and name choice.
    BanHeroSelect = CUIIDDefine.UI_NEWBIE_GUIDE_CHOOSE_NAME_PANEL_ID,
    /// <summary>
    /// BornSettingPanel has the same value as BanHeroSelect. A switch cannot list both as case
    /// labels, since that is a duplicate-label compile error. Enum.ToString or GetName on that
    /// value returns one of the two names, and which one is not specified.
    /// </summary>
    BornSettingPanel = CUIIDDefine.UI_NEWBIE_GUIDE_CHOOSE_NAME_PANEL_ID,
}

/// <summary>
/// Panel identifiers as CUIManager and CUIManagerMgr use them (checks, case labels, the panel a
/// drop or function jump opens): the same CUIIDDefine numbers.
/// </summary>
public class UIWidgetDefine
{
    /// <summary>
    /// Each constant here names a CUIIDDefine member that enUIPanelID also uses. The cast (int) of
    /// the matching enUIPanelID member therefore always equals it, and no cast is needed here
    /// because these are plain ints.
    /// </summary>
    public const int UIID_MAIN_HUD_MAIN_PANEL = CUIIDDefine.UI_MAIN_HUD_MAIN_PANEL_ID;
    public const int UIID_MAIN_HUD_TOP_PANEL = CUIIDDefine.UI_MAIN_HUD_MAIN_TOP_PANEL_ID;
    public const int UIID_MAIN_HUD_BACKGROUND_PANEL = CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID;
    /// <summary>
    /// UIID_MIN_HUD_MAIN_PANEL is enUIPanelID.MinHUDPanel's number. The family and guild war HUD
    /// ids that follow are FamilyHUDPanel's and GuildWarHUDPanel's.
    /// </summary>
    public const int UIID_MIN_HUD_MAIN_PANEL = CUIIDDefine.UI_MIN_HUD_MAIN_PANEL_ID;
    public const int UIID_FAMILY_HUD_MAIN_PANEL = CUIIDDefine.UI_FAMILY_HUD_MAIN_PANEL;
    public const int UIID_GUILD_WAR_HUD_MAIN_PANEL = CUIIDDefine.UI_GUILD_WAR_HUD_MAIN_PANEL;
    // The player's avatar HUD.
    public const int UIID_PLAYER_ACTOR_PANEL = CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID;
    // The floating prompt, closed whenever a jump opens a panel.
    public const int UIID_MESSAGE_FLOAT_PANEL = CUIIDDefine.UI_COMM_TEXT_TIPS_PANEL;
    public const int UIID_DUPLICATE_MAIN_PANEL = CUIIDDefine.UI_DUPLICATE_PANEL_ID;
    public const int UIID_ACTION_TASK_PANEL = CUIIDDefine.UI_ACTION_TASK_PANEL;
    // The stage screen a sweep (wipe) jump opens: the stage info panel.
    public const int UIID_PANEL_WIPEOUT = CUIIDDefine.UI_DUPLICATE_INFO_PANEL_ID;
    public const int UIID_ROLE_LIST_PANEL = CUIIDDefine.UI_ROLE_LIST_PANEL_ID;
    // The role preview CUIPanelContral.ShowRoleViewPanel opens.
    public const int UIID_ROLE_DETAIL_PANEL = CUIIDDefine.UI_ROLE_VIEW_PANEL_ID;
    public const int UIID_LOTTERY_EXTRACT_GENERAL_PANEL = CUIIDDefine.UI_LOTTERY_GENERAL_PANEL_ID;
    public const int UIID_LOTTERY_EXTRACT_EQUIP_PANEL = CUIIDDefine.UI_LOTTERY_EQUIP_PANEL_ID;
    public const int UIID_EQUIP_PANEL = CUIIDDefine.UI_EQUIP_PANEL_ID;
    public const int UIID_BAG_PANEL = CUIIDDefine.UI_BAG_PANEL_ID;
    // The treasure screen CUIPanelContral.ShowTreasureListPanel opens.
    public const int UIID_TREASURE_LIST_PANEL = CUIIDDefine.UI_TREASURE_MAIN_PANEL_ID;
    public const int UIID_BOSS_MAIN_PANEL = CUIIDDefine.UI_BOSS_PANEL_ID;
    public const int UIID_TEAMBOSS_MAIN_PANEL = CUIIDDefine.UI_TEAM_BOSS_PANEL_ID;
    public const int UIID_GAME_ACTIVE_PANEL = CUIIDDefine.UI_GAME_ACTIVE_PANEL;
    public const int UIID_OPERATE_ACTIVE_PANEL = CUIIDDefine.UI_OPERATE_ACTIVE_PANEL;
    public const int UIID_CORP_MAIN_PANEL = CUIIDDefine.UI_CORP_MAIN_PANEL;
    public const int UIID_CORP_JOIN_PANEL = CUIIDDefine.UI_CORP_JOIN_PANEL;
    public const int UIID_MILITARY_ARMY_MAIN_PANEL = CUIIDDefine.UI_MILITRAY_DUPLICATE_MAIN_PANEL;
    public const int UIID_PANEL_EXPEDITION_DUPLICATE = CUIIDDefine.UI_RED_CLOUD_MOUTAIN_PANEL;
    public const int UIID_ARENA_MAIN_PANEL = CUIIDDefine.UI_ARENA_PANEL;
    public const int UIID_SHOP_PANEL = CUIIDDefine.UI_SHOP_MAIN_PANEL;
    public const int UIID_RANK_LIST_PANEL = CUIIDDefine.UI_RANK_PANEL;
    public const int UIID_OTHER_PLAYER_MAIN_PANEL = CUIIDDefine.UI_OTHER_PALYER_PANEL;
    public const int UIID_TREASURE_ACTIVE_PANEL = CUIIDDefine.UI_TREASURE_ACTIVE_PANEL;
    public const int UIID_BGMZ_PANEL = CUIIDDefine.UI_BGMZ_ACTIVE_PANEL_ID;
    public const int UIID_NMRQ_MAIN_PANEL = CUIIDDefine.UI_NMRQ_ACTIVE_PANEL;
    public const int UIID_MARTIAL_ARTS_MAIN_PANEL = CUIIDDefine.UI_MARTIALARTS_PANEL;
    // The sign-in screen CUIPanelContral.ShowSignPanel opens.
    public const int UIID_SIGN_GIFT_PANEL = CUIIDDefine.UI_SIGN_PANEL_ID;
    // The login rewards screen CUIPanelContral.ShowContinueLoginPanel opens.
    public const int UIID_BATCH_CHARGE_PANEL = CUIIDDefine.UI_CONTINUE_LOGIN_PANEL_ID;
    public const int UIID_FIRST_RECHARGE_PANEL = CUIIDDefine.UI_FIRST_CHARGE_PANEL_ID;
    /// <summary>
    /// UIID_RECHARGE_PANEL is the same number as EPanelType.PANEL_ID.PANEL_PAY, not as
    /// PANEL_PAY_TIP.
    /// </summary>
    public const int UIID_RECHARGE_PANEL = CUIIDDefine.UI_RECHANGE_PANEL;
    public const int UIID_PROACTIVE_BUY_PANEL = CUIIDDefine.UI_PROACTIVE_BUY_PANEL_ID;
    public const int UIID_STRENGTH_BUY_PANEL = CUIIDDefine.UI_STRENGTH_BUY_PANEL_ID;
    public const int UIID_MONEY_BUY_PANEL = CUIIDDefine.UI_COIN_BUY_PANEL;
    /// <summary>
    /// UIID_FORMATION_PANEL is enUIPanelID.PhalanxPanel and EPanelType.PANEL_ID.PANEL_PHALANX.
    /// </summary>
    public const int UIID_FORMATION_PANEL = CUIIDDefine.UI_PHALANX_PANEL;
    // The big map CUIPanelContral.ShowMiniMapPanelWithInterval opens.
    public const int UIID_MINI_MAP_PANEL = CUIIDDefine.UI_BIG_MAP_PANEL;
    public const int UIID_MAP_RUMOUR_PANEL = CUIIDDefine.UI_MAP_RUMOUR_PANEL;
    /// <summary>
    /// UIID_WORLD_MONSTER_MAP_PANEL is EPanelType.PANEL_ID.PANEL_WORLD_MAP. It is not
    /// BigWorldPanel's id.
    /// </summary>
    public const int UIID_WORLD_MONSTER_MAP_PANEL = CUIIDDefine.UI_WORLD_MONSTER_MAP;
    public const int UIID_SALARY_PANEL = CUIIDDefine.UI_SALARY_PANEL;
    public const int UIID_PEERAGE_PANEL = CUIIDDefine.UI_PEERAGE_PANEL;
}

/// <summary>
/// Panel identifiers a few panels compare with the id of the LoadUIComplete / ShowUIToScreen
/// events (plain ints). The result screens all show as the one FightResultPanel; the other result
/// names are kept apart (negative: no panel registers them) so that GameActivePanel's cases stay
/// distinct.
/// </summary>
public static class EUIPanelID
{
    public const int BigMap = CUIIDDefine.UI_BIG_MAP_PANEL;
    /// <summary>
    /// ID_CorpChangeNamePanel is enUIPanelID.CorpChooseNamePanel and
    /// EPanelType.PANEL_ID.PANEL_GUILD_CHANGE_NAME.
    /// </summary>
    public const int ID_CorpChangeNamePanel = CUIIDDefine.UI_CORP_CHOOSE_NAME_PANEL;
    public const int ID_CorpCreatePanel = CUIIDDefine.UI_CORP_CREATE_PANEL;
    public const int UIPanel_GameActive = CUIIDDefine.UI_GAME_ACTIVE_PANEL;
    /// <summary>
    /// UIPanel_Battle_Result is the only result name tied to a CUIIDDefine id, the one
    /// enUIPanelID.FightResultPanel also carries.
    /// </summary>
    public const int UIPanel_Battle_Result = CUIIDDefine.UI_FGIHT_RESULT_PANEL_ID;
    /// <summary>
    /// The values -1 to -7 are one apart and all below zero. They never equal each other, and they
    /// equal a CUIIDDefine-based id only if that constant is negative. A further result name would
    /// take -8 to stay distinct.
    /// </summary>
    public const int UIPanel_Battle_Result_Cehua = -1;
    public const int UIPanel_Battle_Result_Duplicate = -2;
    public const int UIPanel_Battle_Result_Cehua_Indepdence = -3;
    public const int UIPanel_MemorialDuplica = -4;
    public const int UIPanel_ExpeditionResult = -5;
    public const int UIPanel_Arena_Result = -6;
    public const int UIPanel_BossResult = -7;
    // Passed to Utils.JumpPanel as a drop type: the role preview, 201 as the other role links pass it.
    public const int UIPanel_RoleInfoDetail = 201;
}
