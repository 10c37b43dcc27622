/*
 * Registers the game's UI panels with the shared CUIManager instance. Each enUIPanelID value is
 * paired with a layer number and a panel name string, and some entries also get a close mode and a
 * form type. One static method makes one call per panel, straight through with no branching or
 * loops, so nothing outside these calls decides what is registered. Every argument is cast to int
 * before the call, so enum values and raw literals fill the same parameter slots. Each call goes
 * through CUIManager.singleton, so that instance has to exist before RegisterUIName is invoked.
 */
using UnityEngine;

/// <summary>
/// Has no fields or instance members. Its only member is the static RegisterUIName, so callers
/// never need to construct it.
/// </summary>
public class CUIRegister
{
    /// <summary>
    /// Goes down the panel list top to bottom and passes each entry to
    /// CUIManager.singleton.RegisterUIName. It returns nothing and keeps no state of its own. Calls
    /// come in three shapes: three arguments (id, layer, name); five arguments, which add a close
    /// mode and a form type; and four arguments, used only for CorpResBossPanel, which add the
    /// close mode alone. Calling this method twice issues every registration again, and the manager
    /// decides how a repeated id is handled.
    /// </summary>
    public static void RegisterUIName()
    {
        // The second argument is the layer slot, the same one later entries fill with
        // (int)enUILayer.Dialog. The name string is not built from the enum member: MainHUDPanel
        // is registered as "MainHUDMainPanel". Renaming an enum member therefore leaves the
        // registered name as it was, so the two must be edited separately.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MainHUDPanel, 2, "MainHUDMainPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MainHUDTopPanel, 2, "MainHUDMainTopPanel");
        // This is the only entry that passes layer 0. Every other HUD panel in this opening group
        // passes 2.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MainHUDBackgroudPanel, 0, "MainHUDMainBackgroundPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.FightHUDPanel, 2, "FightHUDMainPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MinHUDPanel, 2, "MinHUDMainPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.FamilyHUDPanel, 2, "FamilyHUDMainPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GuildWarHUDPanel, 2, "GuildWarHUDMainPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleAvatarPanel, 2, "RoleAvatarPanel");
        // ExitGamePanel is the first entry whose layer comes from enUILayer rather than a literal.
        // Both forms are cast to int, so the manager receives plain numbers either way. Changing
        // the value of enUILayer.Dialog moves every entry that names it at once, while entries
        // that pass literals stay where they are.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ExitGamePanel, (int)enUILayer.Dialog , "ExitGamePanel");
        // Both city master panels use layer 1 with the three-argument form. Their close mode and
        // form type are whatever that overload of RegisterUIName supplies.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CityMasterBattleRankPanel, 1, "CityMasterBattleRankPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CityMasterGoldTipPanel, 1, "CityMasterGoldTipPanel");

        // This is the first five-argument entry: (int)enCloseUIMode.Single as the close mode and a
        // raw 0 as the form type. The fifth slot is filled three ways in this method: literal 0,
        // literal 1 (RankMainPanel and RechangePanel) and (int)enFormType.Fixed. A change to
        // enFormType's values therefore affects only the entries that name the enum.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleGrowUpMainPanel, 1, "RoleGrowUpMainPanel", (int)enCloseUIMode.Single, 0);
        // CommonHelpPanel uses layer 3 while the entries around it use 1. Layers are set per
        // panel, not per group, so a panel's position in this list says nothing about its layer.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CommonHelpPanel, 3, "CommonHelpPanel");
        // EquipPanel names enFormType.Fixed for its form type, where RoleGrowUpMainPanel just
        // above passes a literal 0.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.EquipPanel, 1, "EquipPanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);

        // Only the main duplicate panel carries a close mode and the Fixed form type.
        // UIDuplicateInfoPanel on the next line uses the three-argument form, even though both
        // share layer 1.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.UIDuplicatePanel, 1, "UIDuplicatePanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.UIDuplicateInfoPanel, 1, "UIDuplicateInfoPanel");
        // LotteryGeneralPanel and the two lottery entries below it pass identical trailing
        // arguments: Single close mode and form type 0. GeneralShopPanel, placed between them,
        // takes the three-argument form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.LotteryGeneralPanel, 1, "LotteryGeneralPanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GeneralShopPanel, 1, "GeneralShopPanel");

        // Copying one of the lottery lines for a new panel copies its layer, close mode and form
        // type exactly. Only the id and name string need to change.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.LotteryEquipPanel, 1, "LotteryEquipPanel", (int)enCloseUIMode.Single, 0);

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.LotteryEquipExtremePanel, 1, "LotteryEquipExtremePanel", (int)enCloseUIMode.Single, 0);

        // SignDaysPanel and ContinueLoginPanel pass no close mode or form type. SignPanel further
        // down is the only sign entry that names enFormType.Fixed.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.SignDaysPanel, 1, "SignDaysPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ContinueLoginPanel, 1, "ContinueLoginPanel");

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.FirstChargePanel, 1, "FirstChargePanel", (int)enCloseUIMode.Single, 0);

        // SignPanel takes the Fixed form type. SignMonthPanel, registered a few lines later, uses
        // the short form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.SignPanel, 1, "SignPanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);

        // WorldBossPanel and CorpBossPanel share layer 1, Single close mode and form type 0.
        // BossPanel and TeamBossPanel further down repeat the same arguments.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.WorldBossPanel, 1, "WorldBossPanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpBossPanel, 1, "CorpBossPanel", (int)enCloseUIMode.Single, 0);


        CUIManager.singleton.RegisterUIName((int)enUIPanelID.SignMonthPanel, 1, "SignMonthPanel");

        // PlayerLevelUpPanel is placed on the Dialog layer. LevelUpPanel, much further down, is a
        // separate enUIPanelID member with its own registration on the same layer.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.PlayerLevelUpPanel, (int)enUILayer.Dialog , "PlayerLevelUpPanel");

        // The role and equipment sub-panels from here through EquipUpdateStarPanel all use layer 1
        // with the three-argument form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleSkillTipsPanel, 1, "RoleSkillTipsPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.PlayerOptionPanel, 1, "PlayerOptionPanel");

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleUpdateStarPanel, 1, "RoleUpdateStarPanel");

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleMarriagePanel, 1, "RoleMarriagePanel");

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleMilitrayPanel, 1, "RoleMilitrayPanel");

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.EquipStrengPanel, 1, "EquipStrengPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.EquipUpdateStarPanel, 1, "EquipUpdateStarPanel");

        // MailMainPanel and FriendMainPanel use the short form. RankMainPanel passes a literal 1
        // in the form-type slot instead of 0 or enFormType.Fixed.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MailMainPanel, 1, "MailMainPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.FriendMainPanel, 1, "FriendMainPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RankMainPanel, 1, "RankMainPanel", (int)enCloseUIMode.Single, 1);
        // VIPMainPanel pairs layer 3 with a close mode. Most other layer-3 entries, such as
        // CommonBuyPanel or CommonConfirmPanel, use the three-argument form; RechangePanel is the
        // other exception.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.VIPMainPanel, 3, "VIPMainPanel", (int)enCloseUIMode.Single, 0);

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.OtherPlayerInfoPanel, 1, "OtherPlayerInfoPanel", (int)enCloseUIMode.Single, 0);


        // CommonAwardPanel and ItemTipsPanel name enUILayer.Dialog, while BoxAwardPanel on the
        // next line passes a literal 3. Related award panels therefore end up on different layer
        // values.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CommonAwardPanel, (int)enUILayer.Dialog, "CommonAwardPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ItemTipsPanel, (int)enUILayer.Dialog, "ItemTipsPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.BoxAwardPanel, 3, "BoxAwardPanel");

        // ArenaPanel and ShopMainPanel both take the Fixed form type. TextTipsPanel, registered
        // between them and the action task entries, goes on the Dialog layer.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ArenaPanel, 1, "ArenaPanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ShopMainPanel, 1, "ShopMainPanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.TextTipsPanel, (int)enUILayer.Dialog, "TextTipsPanel");

        // Within the action task group, only ActionTaskPanel passes a close mode.
        // ProactiveBuyPanel sits on layer 3, and the talk and collect panels use the short form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ActionTaskPanel, 1, "ActionTaskPanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ProactiveBuyPanel, 3, "ProactiveBuyPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ActionTaskTalkPanel, 1, "ActionTaskTalkPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ActionTaskCollectPanel, 1, "ActionTaskCollectPanel");
        // GameActivePanel passes form type 0, while OperateActivePanel on the next line names
        // enFormType.Fixed. The two activity panels differ only in that slot.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GameActivePanel, 1, "GameActivePanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.OperateActivePanel, 1, "OperateActivePanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);


        CUIManager.singleton.RegisterUIName((int)enUIPanelID.BossPanel, 1, "BossPanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.TeamBossPanel, 1, "TeamBossPanel", (int)enCloseUIMode.Single, 0);
        // BossDamageListPanel leaves out close mode and form type, unlike the two boss panels
        // above it.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.BossDamageListPanel, 1, "BossDamageListPanel");

        // CorpMainPanel takes the Fixed form type. CorpJoinPanel and CorpCreatePanel, registered
        // later, use the short form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpMainPanel, 1, "CorpMainPanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleTransferPanel, 1, "RoleTransferPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleTransferSuccessPanel, 1, "RoleTransferSuccessPanel");

        // RoleListPanel takes the Fixed form type, while RoleViewPanel below it passes form type
        // 0.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleListPanel, 1, "RoleListPanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);
        
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MilitrayDuplicateMainPanel, 1, "MilitrayDuplicateMainPanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleViewPanel, 1, "RoleViewPanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MilitrayEXPChangePanel, 1, "MilitrayEXPChangePanel");
        // FunOpenPanel names the Dialog layer. FunOpenDescPanel near the end of the method uses
        // layer 1.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.FunOpenPanel, (int)enUILayer.Dialog , "FunOpenPanel");

        // The city panels in this stretch pass Single and form type 0 when they take the long
        // form. CityTaskPublishPanel is the exception and uses the short form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MapRumourPanel, 1, "MapRumourPanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CityMainPanel, 1, "CityMainPanel", (int)enCloseUIMode.Single, 0);

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.BattleRoleSelectPanel, 1, "BattleRoleSelectPanel");

        // DayTaskMainPanel names enFormType.Fixed, while BigMapPanel on the next line passes 0.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.DayTaskMainPanel, 1, "DayTaskMainPanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.BigMapPanel, 1, "BigMapPanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CityTaskPublishPanel, 1, "CityTaskPublishPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ActionTaskQuestionPanel, 1, "ActionTaskQuestionPanel");

        // CityTradePanel, CityBarrackPanel, CityPubPanel and TreasureActivePanel repeat the same
        // four trailing values.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CityTradePanel, 1, "CityTradePanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CityBarrackPanel, 1, "CityBarrackPanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CityPubPanel, 1, "CityPubPanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.TreasureActivePanel, 1, "TreasureActivePanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpJoinPanel, 1, "CorpJoinPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpCreatePanel, 1, "CorpCreatePanel");

        // The common buy panels pass layer 3. CommonMultipleBuyPanel and CommonMinPickBuyPanel,
        // registered later, use layer 1, so matching on name prefix does not predict the layer.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CommonBuyPanel, 3, "CommonBuyPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CommonNormalBuyPanel, 3, "CommonNormalBuyPanel");
        // HonorPanel takes the Fixed form type, while HonorBuyPanel below it sits on layer 3 with
        // the short form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.HonorPanel, 1, "HonorPanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.HonorBuyPanel, 3, "HonorBuyPanel");
        // BagPanel takes the Fixed form type. MinBagPanel, registered near the end, uses the short
        // form on layer 1.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.BagPanel, 1, "BagPanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.SellPanel, 1, "SellPanel");

        // The three common confirmation and cooldown panels all pass layer 3 with no close mode or
        // form type.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CommonClearCDTimePanel, 3, "CommonClearCDTimePanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CommonConfirmItemPanel, 3, "CommonConfirmItemPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CommonConfirmPanel, 3, "CommonConfirmPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ChatPanel, 1, "ChatPanel");

        // TipPanel, ReConnectServerPanel and RoleFatePanel all name enUILayer.Dialog, so changing
        // that enum value moves all three together.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.TipPanel, (int)enUILayer.Dialog, "TipPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.StrengthBuyPanel, 3, "StrengthBuyPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ReConnectServerPanel, (int)enUILayer.Dialog, "ReConnectServerPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleFatePanel, (int)enUILayer.Dialog, "RoleFatePanel");

        // The fight and drama panels use layer 1, except DramaChooseNamePanel, which names the
        // Dialog layer.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.FightPausePanel, 1, "FightPausePanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.FightDramaPanel, 1, "FightDramaPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.DramaDialogPanel, 1, "DramaDialogPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.DramaChooseNamePanel, (int)enUILayer.Dialog , "DramaChooseNamePanel");
        // NewbieGuidePanel is the only entry with layer 5, the highest literal layer passed
        // anywhere in this method.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.NewbieGuidePanel, 5, "NewbieGuidePanel");

        // CommonPanelLoadingPanel names the Dialog layer. FightResultPanel after it uses layer 1
        // with the short form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CommonPanelLoadingPanel, (int)enUILayer.Dialog , "CommonPanelLoadingPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.FightResultPanel, 1, "FightResultPanel");
        // RedCloudMountainPanel takes the Fixed form type, while ArtifactPanel two lines down
        // passes 0.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RedCloudMountainPanel, 1, "RedCloudMountainPanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ArtifactPanel, 1, "ArtifactPanel", (int)enCloseUIMode.Single, 0);

        // TreasureInfoTipPanel and PlayerOperaPanel pass layer 4. SimpleTipsPanel later in the
        // method is the only other entry with that literal.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.TreasureInfoTipPanel, 4, "TreasureInfoTipPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.PlayerOperaPanel, 4, "PlayerOperaPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.FightReportPanel, 3, "FightReportPanel");

        // CommonCostPanel uses layer 3, and ForceInfoPanel names the Dialog layer.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CommonCostPanel, 3, "CommonCostPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ForceInfoPanel, (int)enUILayer.Dialog , "ForceInfoPanel");
        // RechangePanel is one of two entries with a literal 1 in the form-type slot, and the only
        // layer-3 entry to do so. PayPanel and MidasPanel below it use the short form on the same
        // layer.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RechangePanel, 3, "RechangePanel", (int)enCloseUIMode.Single, 1);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.PayPanel, 3, "PayPanel");

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MidasPanel, 3, "MidasPanel");

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GrowUpRoadPanel, 1, "GrowUpRoadPanel");//主角成长
        // SevenCarnivalPanel names enFormType.Fixed, while the salary and laird box entries after
        // it use the three-argument form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.SevenCarnivalPanel, 1, "SevenCarnivalPanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);//七日狂欢
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.SalaryPanel, 1, "SalaryPanel");//公爵俸禄
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.LairdBoxAwardPanel, 1, "LairdBoxAwardPanel");//爵位礼包领取界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.LairdBoxPanel, 1, "LairdBoxPanel");//爵位礼包
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MartialArtsPanel, 1, "MartialArtsPanel", (int)enCloseUIMode.Single, 0);//武道大会
        // All three BGMZ panels pass identical trailing arguments: layer 1, Single and form type
        // 0.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.BGMZActivePanel, 1, "BGMZActivePanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.BGMZChoosePanel, 1, "BGMZChoosePanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.BGMZInfoTipPanel, 1, "BGMZInfoTipPanel", (int)enCloseUIMode.Single, 0);
        // The martial arts team and award panels take the Fixed form type. MartialArtsPanel above
        // them passes 0, and the record and rule panels use the short form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MartialArtsTeamPanel, 1, "MartialArtsTeamPanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);//武道大会内部队伍选择面板
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MartialArtsAwardPanel, 1, "MartialArtsAwardPanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);//武道大会奖励界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MartialArtsRecordPanel, 1, "MartialArtsRecordPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MartialArtsRulePanel, 1, "MartialArtsRulePanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.PreviewPanel, 1, "PreviewPanel");
        // LuckDrawCriclePanel and AwakeBoxPanel both use Single close mode with form type 0.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.LuckDrawCriclePanel, 1, "LuckDrawCriclePanel", (int)enCloseUIMode.Single, 0);//转盘界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.AwakeBoxPanel, 1, "AwakeBoxPanel", (int)enCloseUIMode.Single, 0);//墨水界面
        // The corp sub-panels in this group pass only id, layer and name.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpSubDonationPanel, 1, "CorpSubDonationPanel");//捐赠界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpSubHistoryInfoPanel, 1, "CorpSubHistoryInfoPanel");//历史留言界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpSubManagePanel, 1, "CorpSubManagePanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleBiographyPanel, 1, "RoleBiographyPanel");//武将传记界面
        // ChangeGeneralSkinPanel and TreasureMainPanel pass form type 0, while
        // TreasureItemInfoPanel below them uses layer 3 with the short form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ChangeGeneralSkinPanel, 1, "ChangeGeneralSkinPanel", (int)enCloseUIMode.Single, 0);//武将皮肤界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.TreasureMainPanel, 1, "TreasureMainPanel", (int)enCloseUIMode.Single, 0);//宝物主界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.TreasureItemInfoPanel, 3, "TreasureItemInfoPanel");//宝物信息界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.TalentPointBuyPanel, 1, "TalentPointBuyPanel");
        // ForceRankActivePanel takes the Fixed form type, while PeeragePanel on the next line
        // passes 0.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.ForceRankActivePanel, 1, "ForceRankActivePanel", (int)enCloseUIMode.Single, (int)enFormType.Fixed);//强力榜界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.PeeragePanel, 1, "PeeragePanel", (int)enCloseUIMode.Single, 0);//爵位界面
        // The three peerage sub-panels name enUILayer.Dialog rather than a literal layer.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.PeerageUpgradePanel, (int)enUILayer.Dialog , "PeerageUpgradePanel");//升级爵位界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.PeeragePrivilegeTipsPanel, (int)enUILayer.Dialog , "PeeragePrivilegeTipsPanel");//tips界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.PeerageActivePrivilegePanel, (int)enUILayer.Dialog , "PeerageActivePrivilegePanel");//激活爵位特权界面
        // AppearanceAndMountPanel and PhalanxPanel use Single with form type 0, while
        // MountBuyPanel uses the short form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.AppearanceAndMountPanel, 1, "AppearanceAndMountPanel", (int)enCloseUIMode.Single, 0);//外观界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.PhalanxPanel, 1, "PhalanxPanel", (int)enCloseUIMode.Single, 0);//编队界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MountBuyPanel, 1, "MountBuyPanel");//坐骑培养丹购买界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.LevelUpPanel, (int)enUILayer.Dialog , "·LevelUpPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.FightSkillTipPanel, 1, "FightSkillTipPanel");//战斗UI技能提示
        // The equipment strengthening, material, quality and star panels all use layer 1 with the
        // three-argument form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.EquipStrengthenPanel, 1, "EquipStrengthenPanel");//道具强化
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.EquipExpItemSelectPanel, 1, "EquipExpItemSelectPanel");//强化材料选择
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.EquipUpgradeQualityPanel, 1, "EquipUpgradeQualityPanel");//装备进阶
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.EquipUpgradeStarPanel, 1, "EquipUpgradeStarPanel");//装备升星
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.EquipDownStarTipPanel, 1, "EquipDownStarTipPanel");
        // The role success, exchange and breakthrough panels also use layer 1 with the short form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleUpgradeRankSuccessPanel, 1, "RoleUpgradeRankSuccessPanel");//武将进阶成功界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleUpgradeStarSuccessPanel, 1, "RoleUpgradeStarSuccessPanel");//武将升星成功界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleFragmentExchangePanel, 1, "RoleFragmentExchangePanel");//武将碎片兑换界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.RoleProfressTypePanel, 1, "RoleProfressTypePanel");//武将突破界面
        // CommonMultipleBuyPanel passes layer 1, unlike CommonBuyPanel and CommonNormalBuyPanel,
        // which pass 3.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CommonMultipleBuyPanel, 1, "CommonMultipleBuyPanel");//通用复数购买界面
        // NMRQActivePanel uses Single with form type 0. SimpleTipsPanel after it passes layer 4.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.NMRQActivePanel, 1, "NMRQActivePanel", (int)enCloseUIMode.Single, 0);//N码热卖
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.SimpleTipsPanel, 4, "SimpleTipsPanel");//简易提示框

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.BigWorldPanel, 1, "BigWorldPanel");//大地图界面
        // TreasureWashTipConfirmPanel and UICommBuyPanel both name the Dialog layer, as does
        // PlayerChangeNamePanel below.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.TreasureWashTipConfirmPanel, (int)enUILayer.Dialog , "TreasureWashTipConfirmPanel");//宝物洗练说明界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.UICommBuyPanel, (int)enUILayer.Dialog , "UICommBuyPanel");

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.PlayerChangeNamePanel, (int)enUILayer.Dialog , "PlayerChangeNamePanel");

        // The three Min-prefixed panels share layer 1 and the short form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MinBagPanel, 1, "MinBagPanel");//城内背包界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MinRevengePanel, 1, "MinRevengePanel");//城内复仇界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.MinRobPanel, 1, "MinRobPanel");//城内打劫界面

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.WorldMonsterMapPanel, 1, "WorldMonsterMapPanel");//野外地图信息界面

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.UICommTalkDialogPanel, 1, "UICommTalkDialogPanel");//通用对话框（武将，npc）

        // UIItemExchangePanel and the FamilySubBuyFireBuffPanel entry after it pass layer 2. That
        // literal is otherwise used only by the HUD and avatar panels at the top of the method.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.UIItemExchangePanel, 2, "UIItemExchangePanel");//通用兑换界面

        //军团27需求，军团烽火购买buff
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.FamilySubBuyFireBuffPanel, 2, "FamilySubBuyFireBuffPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CommonMinPickBuyPanel, 1, "CommonMinPickBuyPanel");//最小采集购买界面
        // CorpChooseNamePanel names the Dialog layer, the same as DramaChooseNamePanel and
        // PlayerChangeNamePanel.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpChooseNamePanel, (int)enUILayer.Dialog , "CorpChooseNamePanel");//军团命名界面

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GuiZhenPanel, 1, "GuiZhenPanel");//鬼针草

        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpInvitePanel, 1, "CorpInvitePanel");//武将分享邀请界面


        // The auction and red packet entries use layer 1, except CommonCorpAuctionConfirmPanel,
        // which passes 3.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpSubAuctionRecordPanel, 1, "CorpSubAuctionRecordPanel");//拍卖记录界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CommonCorpAuctionConfirmPanel, 3, "CommonCorpAuctionConfirmPanel");//军团公共购买
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpSubRedPacketSendPanel, 1, "CorpSubRedPacketSendPanel");//军团公告发送界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpSubRedPacketViewPanel, 1, "CorpSubRedPacketViewPanel");//查看军团公告界面

        // GuildWarPanel passes Single with form type 0. Every GuildWarSub entry that follows uses
        // the short form on layer 1.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GuildWarPanel, 1, "GuildWarPanel", (int)enCloseUIMode.Single, 0);//巨城战页面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GuildWarSubTowerPanel, 1, "GuildWarSubTowerPanel");//巨城战防御塔页面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GuildWarSubArmyPanel, 1, "GuildWarSubArmyPanel");//巨城战军队页面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GuildWarSubGuardPanel, 1, "GuildWarSubGuardPanel");//巨城战守护者页面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GuildWarSubMapPanel, 1, "GuildWarSubMapPanel");//巨城战地图页面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GuildWarSubBattleOverPanel, 1, "GuildWarSubBattleOverPanel");//巨城战战斗结束
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GuildWarSubBattleInfoPanel, 1, "GuildWarSubBattleInfoPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GuildWarSubScoreboardPanel, 1, "GuildWarSubScoreboardPanel");//巨城战得分榜
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpBattleReportPanel, 1, "CorpBattleReportPanel");//军团战事记
        // LotteryMoneyPanel matches the other lottery entries, with Single and form type 0, even
        // though it is registered among the guild war panels.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.LotteryMoneyPanel, 1, "LotteryMoneyPanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GuildWarSubAwardPanel, 1, "GuildWarSubAwardPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GuildWarSubNewbie, 1, "GuildWarSubNewbie");//巨城战新手引导
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GuildWarSubCommandPanel, 1, "GuildWarSubCommandPanel");//巨城战军令页面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.GuildWarSubBattleFieldPanel, 1, "GuildWarSubBattleFieldPanel");//巨城战战场页面

        // This is the only four-argument call: it passes the close mode but no form type. The form
        // type therefore comes from whatever that overload of RegisterUIName supplies.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpResBossPanel, 1, "CorpResBossPanel", (int)enCloseUIMode.Single);//遗迹boss页面

        //称号需求
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.TitleMainPanel, 1, "TitleMainPanel", (int)enCloseUIMode.Single, 0);
        // TitleMainPanel and TitlePrivilageListPanel pass Single and 0, while the upgrade result
        // and type info panels below use the short form.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.TitlePrivilageListPanel, 1, "TitlePrivilageListPanel", (int)enCloseUIMode.Single, 0);
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.TitleUpgradeResultPanel, 1, "TitleUpgradeResultPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.TitleTypeInfoPanel, 1, "TitleTypeInfoPanel");
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.FunOpenDescPanel, 1, "FunOpenDescPanel");//功能开放详细界面
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.PrivilegeDescPanel, 1, "PrivilegeDescPanel");

        // This is the last registration. A new panel is added by appending a call with its
        // enUIPanelID member, and a panel left out of this method is never passed to the manager
        // by this code.
        CUIManager.singleton.RegisterUIName((int)enUIPanelID.CorpBattleScoreRankPanel, 1, "CorpBattleScoreRankPanel");//军团战积分榜
    }

}
