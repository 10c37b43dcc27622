/*
 * Shows the end-of-battle result screen and decides what happens when the player dismisses it.
 * Awake caches the background objects and sub-panel components, hides them, hooks the full-screen
 * mask click and registers handlers on EventDispatcher.GameWorld; OnDestroy removes the same
 * handlers. The "fightDataInitComplete" handler records the player's and own roles' level and
 * experience before the fight. The battle-over handlers then pick a sub-panel by duplicate type,
 * and the win path compares those records with current values. Every Show* method sets bWin, hides
 * everything, restarts the click gate, shows one background and one sub-panel. The mask click then
 * returns to the main scene or re-enters the duplicate.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightResultPanel : MonoBehaviour
{
    /// <summary>
    /// Outcome shown by the current result, set by each Show* method before its sub-panel is
    /// updated. OnMaskClick and ReturnToMainScene read it, so it decides both whether a click is
    /// ignored and whether a lost newbie-guide duplicate is re-entered.
    /// </summary>
    private bool bWin;
    /// <summary>
    /// Gate for OnMaskClick: clicks are ignored until this is true. ForceTweenFinish resets it to
    /// false. It becomes true when the "fightHudPanelResultTweenFinish" event arrives or when the
    /// timer scheduled by ForceTweenFinish fires, whichever comes first.
    /// </summary>
    private bool bTweenFinish;
    /// <summary>
    /// Background objects found in Awake under BGPanel/BG. HideAllUI turns every one of them off,
    /// and each Show* method turns on the one it needs, or, on a loss, chooses between the lose and
    /// time-out backgrounds using isTimeUp.
    /// </summary>
    private GameObject objBGWin;
    private GameObject objBGLose;
    private GameObject objBGOver;
    private GameObject objBGWinBGMZ;
    private GameObject objBGLoseBGMZ;
    private GameObject objBGTimeOut;
    private GameObject objEffect;
    /// <summary>
    /// Title textures are turned off by HideAllUI and turned back on at the end of each battle-over
    /// handler, after the sub-panel has been chosen.
    /// </summary>
    private GameObject objWinTitleBg;
    private GameObject objLostTitleBg;
    /// <summary>
    /// Sub-panel components, one per result layout, filled in Awake from children of SubPanel.
    /// HideAllUI deactivates all of them. Each Show* method activates one panel and calls its
    /// UpdateUI, so adding a panel means adding it to Awake, HideAllUI and a Show* method.
    /// </summary>
    private FightResultPanelSubWin uiSubWin;
    private FightResultPanelSubWinMap uiSubWinMap;
    private FightResultPanelSubArena uiSubArena;
    private FightResultPanelSubMine uiSubMine;
    private FightResultPanelSubWinExpedition uiSubWinExpedition;
    private FightResultPanelSubWinNMRQ uiSubWinNMRQ;
    private FightResultPanelSubWinTreasure uiSubWinTreasure;
    private FightResultPanelSubWinMilitray uiSubWinMilitray;
    private FightResultPanelSubWinTeamBoss uiSubWinTeamBoss;
    private FightResultPanelSubWinWorldMission uiSubWinWorldMission;
    private FightResultPanelSubWinBGZ uiSubWinBGZ;
    private FightResultPanelSubWinMonsterInvasion uiSubWinMonsterInvasion;
    private FightResultPanelSubLose uiSubLose;
    private FightResultPanelSubLoseNMRQ uiSubLoseNMRQ;
    private FightResultPanelSubLoseTreasure uiSubLoseTreasure;
    private FightResultPanelSubLoseMilitray uiSubLoseMilitray;
    private FightResultPanelSubWorldBoss uiSubWorldBoss;
    private FightResultPanelSubFamilyBoss uiSubFamilyBoss;
    private FightResultPanelSubWheelWar uiSubWheelWar;
    private FightResultPanelSubCity uiSubCity;
    private FightResultPanelSubBoss uiSubBoss;
    private FightResultPanelSubReportArena uiSubReportArena;
    private FightResultPanelSubBackroom uiSubBackroom;
    private FightResultPanelSubBudokai uiSubBudokai;
    private FightResultPanelSubCorpResBoss uiSubCorpResBoss;
    private FightResultPanelSubCorpResBossPVP uiSubCorpResBossPVP;
    private FightResultPanelSubGuildWar uiSubGuildWar;

    /// <summary>
    /// Duplicate id captured when fight data finishes initialising. ShowWinUI and ShowWinTeamBossUI
    /// pass it on, and ReturnToMainScene uses it to look up the config when deciding whether to
    /// re-enter the duplicate.
    /// </summary>
    private int nDuplicateID;
    /// <summary>
    /// Star value shown on the generic win panel. ShowWinWithAwardPrize resets it to 0 on each call
    /// and then takes the first nonzero nStar among the award prize entries.
    /// </summary>
    private int nStarFlag = 0;
    /// <summary>
    /// One hero record reused across fights. The Last fields are written when fight data is
    /// initialised; the New and award fields are written by ShowWinWithAwardPrize. The win
    /// sub-panels read both sets of values.
    /// </summary>
    private FightResultPanelHeroUnit heroUnit = new FightResultPanelHeroUnit();
    /// <summary>
    /// Own-side roles keyed by roleServerID. The dictionary is rebuilt on each fight-data
    /// initialisation and updated with new level, experience and award values on the award path.
    /// ShowWinUI, the NMRQ panel and the two boss panels receive this same dictionary.
    /// </summary>
    private Dictionary<long, FightResultPanelRoleUnit> dictRoleUnit = new Dictionary<long, FightResultPanelRoleUnit>();

    /// <summary>
    /// Vertical offset used by ShowWinBG and ShowLoseBG. The Center variants use the origin
    /// instead, so the same background object can sit high or centred depending on the layout.
    /// </summary>
    private readonly Vector3 WIN_BG_POSITION = new Vector3(0.0f, 206.0f, 0.0f);
    private readonly Vector3 WIN_BG_POSITION_CENTER = new Vector3(0.0f, 0.0f, 0.0f);

    /// <summary>
    /// Lookups must come before HideAllUI, which deactivates these fields.
    /// FindChild(...).gameObject throws a NullReferenceException if a path is missing from the
    /// prefab, so renaming a child in the prefab breaks Awake.
    /// </summary>
    private void Awake()
    {
        objBGWin = transform.FindChild("BGPanel/BG/Win").gameObject;
        objBGLose = transform.FindChild("BGPanel/BG/Lose").gameObject;
        objBGOver = transform.FindChild("BGPanel/BG/Over").gameObject;
        objBGWinBGMZ = transform.FindChild("BGPanel/BG/WinBGMZ").gameObject;
        objBGLoseBGMZ = transform.FindChild("BGPanel/BG/LoseBGMZ").gameObject;
        objBGTimeOut = transform.FindChild("BGPanel/BG/TimeOut").gameObject;
        objWinTitleBg = transform.FindChild("BGPanel/BG/winTexture").gameObject;
        objLostTitleBg = transform.FindChild("BGPanel/BG/lostTexture").gameObject;
        objEffect = transform.FindChild("BGPanel/maskPanel/UI_ZhanDouShengLi_Di").gameObject;
        NGUITools.RegisterUIEffect(objEffect);

        // Each sub-panel field is filled through ref from the child at the given path. The
        // backroom panel lives under "SubPanel/WinBackRoom", not under a path named after its
        // field.
        Utils.AttachComponentByPath<FightResultPanelSubWin>(ref uiSubWin, transform, "SubPanel/Win");
        Utils.AttachComponentByPath<FightResultPanelSubWinMap>(ref uiSubWinMap, transform, "SubPanel/WinMap");
        Utils.AttachComponentByPath<FightResultPanelSubArena>(ref uiSubArena, transform, "SubPanel/Arena");
        Utils.AttachComponentByPath<FightResultPanelSubMine>(ref uiSubMine, transform, "SubPanel/Mine");
        Utils.AttachComponentByPath<FightResultPanelSubBoss>(ref uiSubBoss, transform, "SubPanel/Boss");
        Utils.AttachComponentByPath<FightResultPanelSubWinNMRQ>(ref uiSubWinNMRQ, transform, "SubPanel/WinNMRQ");
        Utils.AttachComponentByPath<FightResultPanelSubWinTreasure>(ref uiSubWinTreasure, transform, "SubPanel/WinTreasure");
        Utils.AttachComponentByPath<FightResultPanelSubWinMilitray>(ref uiSubWinMilitray, transform, "SubPanel/WinMilitray");
        Utils.AttachComponentByPath<FightResultPanelSubLose>(ref uiSubLose, transform, "SubPanel/Lose");
        Utils.AttachComponentByPath<FightResultPanelSubLoseNMRQ>(ref uiSubLoseNMRQ, transform, "SubPanel/LoseNMRQ");
        Utils.AttachComponentByPath<FightResultPanelSubLoseTreasure>(ref uiSubLoseTreasure, transform, "SubPanel/LoseTreasure");
        Utils.AttachComponentByPath<FightResultPanelSubLoseMilitray>(ref uiSubLoseMilitray, transform, "SubPanel/LoseMilitray");
        Utils.AttachComponentByPath<FightResultPanelSubWinExpedition>(ref uiSubWinExpedition, transform, "SubPanel/WinExpedition");
        Utils.AttachComponentByPath<FightResultPanelSubWinTeamBoss>(ref uiSubWinTeamBoss, transform, "SubPanel/WinTeamBoss");
        Utils.AttachComponentByPath<FightResultPanelSubWinWorldMission>(ref uiSubWinWorldMission, transform, "SubPanel/WinWorldMission");
        Utils.AttachComponentByPath<FightResultPanelSubWinBGZ>(ref uiSubWinBGZ, transform, "SubPanel/WinBGZ");
        Utils.AttachComponentByPath<FightResultPanelSubWinMonsterInvasion>(ref uiSubWinMonsterInvasion, transform, "SubPanel/WinMonsterInvasion");
        Utils.AttachComponentByPath<FightResultPanelSubWorldBoss>(ref uiSubWorldBoss, transform, "SubPanel/WorldBoss");
        Utils.AttachComponentByPath<FightResultPanelSubFamilyBoss>(ref uiSubFamilyBoss, transform, "SubPanel/FamilyBoss");
        Utils.AttachComponentByPath<FightResultPanelSubWheelWar>(ref uiSubWheelWar, transform, "SubPanel/WheelWar");
        Utils.AttachComponentByPath<FightResultPanelSubCity>(ref uiSubCity, transform, "SubPanel/City");
        Utils.AttachComponentByPath<FightResultPanelSubReportArena>(ref uiSubReportArena, transform, "SubPanel/ReportArena");
        Utils.AttachComponentByPath<FightResultPanelSubBackroom>(ref uiSubBackroom, transform, "SubPanel/WinBackRoom");
        Utils.AttachComponentByPath<FightResultPanelSubBudokai>(ref uiSubBudokai, transform, "SubPanel/Budokai");
        Utils.AttachComponentByPath<FightResultPanelSubCorpResBoss>(ref uiSubCorpResBoss, transform, "SubPanel/CorpResBoss");
        Utils.AttachComponentByPath<FightResultPanelSubCorpResBossPVP>(ref uiSubCorpResBossPVP, transform, "SubPanel/CorpResBossPVP");
        Utils.AttachComponentByPath<FightResultPanelSubGuildWar>(ref uiSubGuildWar, transform, "SubPanel/GuildWar");

        // Starts with every panel, background and title hidden, and cancels any pending Invoke, so
        // nothing shows until a battle-over event chooses a layout.
        HideAllUI();

        GameObject objMask = transform.FindChild("BGPanel/maskPanel/mask").gameObject;
        // A click anywhere on the mask is the only dismissal path set up in this class.
        UIEventListener.Get(objMask).onClick = OnMaskClick;

        // Each registration here has a matching UnRegist in OnDestroy with the same handler. A new
        // event needs both, or the dispatcher keeps calling a destroyed component. The corp PvP
        // win and lost events share one score handler.
        EventDispatcher.GameWorld.Regist("fightHudPanelResultTweenFinish", OnResultTweenFinish);
        EventDispatcher.GameWorld.Regist("fightHudPanelResultrReturnMainScene", OnResultReturnMainScene);
        EventDispatcher.GameWorld.Regist("fightDataInitComplete", OnFighDataInitComplete);
        EventDispatcher.GameWorld.Regist("strBattleOverWin", OnBattleOverWin);
        EventDispatcher.GameWorld.Regist("strBattleOverLose", OnBattleOverLose);
        EventDispatcher.GameWorld.Regist("strReportBattleOverWin", OnReportBattleOverWin);
        EventDispatcher.GameWorld.Regist("strReportBattleOverLose", OnReportBattleOverLose);
        EventDispatcher.GameWorld.Regist("strOccupyCityGuardCityFull", OnEventCityGuardChange);
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("strCorpResBossFightBossSuccess", OnCorpResBossFightBossSuccess);
        EventDispatcher.GameWorld.Regist("strCorpResBossFightPvpWin", OnUpdateCorpResPvpBattleScore);
        EventDispatcher.GameWorld.Regist("strCorpResBossFightPvpLost", OnUpdateCorpResPvpBattleScore);
    }

    /// <summary>
    /// CancelInvoke stops a pending OnForceTweenFinish timer before the object goes away.
    /// </summary>
    private void OnDestroy()
    {
        // Stops any pending OnForceTweenFinish call scheduled by ForceTweenFinish.
        CancelInvoke();
        EventDispatcher.GameWorld.UnRegist("fightHudPanelResultTweenFinish", OnResultTweenFinish);
        EventDispatcher.GameWorld.UnRegist("fightHudPanelResultrReturnMainScene", OnResultReturnMainScene);
        EventDispatcher.GameWorld.UnRegist("fightDataInitComplete", OnFighDataInitComplete);
        EventDispatcher.GameWorld.UnRegist("strBattleOverWin", OnBattleOverWin);
        EventDispatcher.GameWorld.UnRegist("strBattleOverLose", OnBattleOverLose);
        EventDispatcher.GameWorld.UnRegist("strReportBattleOverWin", OnReportBattleOverWin);
        EventDispatcher.GameWorld.UnRegist("strReportBattleOverLose", OnReportBattleOverLose);
        EventDispatcher.GameWorld.UnRegist("strOccupyCityGuardCityFull", OnEventCityGuardChange);
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("strCorpResBossFightBossSuccess", OnCorpResBossFightBossSuccess);
        EventDispatcher.GameWorld.UnRegist("strCorpResBossFightPvpWin", OnUpdateCorpResPvpBattleScore);
        EventDispatcher.GameWorld.UnRegist("strCorpResBossFightPvpLost", OnUpdateCorpResPvpBattleScore);
    }

    /// <summary>
    /// Takes the pre-fight snapshot that the win panels compare against, so it must run before any
    /// battle-over event. It clears the global award prize lists so that only awards from this
    /// fight are tallied later. It then records one entry per qualifying own-side role.
    /// </summary>
    private object OnFighDataInitComplete(params object[] objs)
    {
        dictRoleUnit.Clear();

        // Clears the lists that ShowWinWithAwardPrize reads through CGlobalData.GetAwardPrizeData,
        // so awards left over from a previous fight are not added to this one.
        CGlobalData.ClearAwardPrize();
        CGlobalData.ClearAwardCommonPrize();

        nDuplicateID = CData.fight.GetDuplicateID();
        heroUnit.nHeroLevLast = CData.playerInfo.nLev;
        heroUnit.nHeroExpLast = CData.playerInfo.nExp;

        List<CFightRole> lstFightRole = CFightStage.singleton.GetAllRoles(CFightRole.ROLE_FRONT_SELF, true);
        if (null != lstFightRole)
        {
            foreach (CFightRole role in lstFightRole)
            {
                // Skips null slots, attendants, roles whose ability is neither normal nor rescue,
                // and roles with playerID 0. Only the remaining roles get an experience row.
                if (null == role)
                    continue;

                if (role.isAttendant)
                    continue;

                if (role.roleAbility != CFightRole.ROLE_ABILITY_TYPE_NORMAL && role.roleAbility != CFightRole.ROLE_ABILITY_TYPE_RESCUE_ROLE)
                    continue;

                if (0 == role.playerID)
                    continue;

                FightResultPanelRoleUnit roleFRPU = new FightResultPanelRoleUnit();
                roleFRPU.nRoleID = role.roleServerID;
                roleFRPU.nLookface = role.lookface;

                // When the role data is missing, the entry keeps only its id and lookface. The
                // name, rank and Last values keep their defaults, and the award path then copies
                // those defaults into the New fields.
                CRoleUnitData roleUnitData = CData.role.GetRoleByID(roleFRPU.nRoleID);
                if (null != roleUnitData)
                {
                    roleFRPU.nLevLast = roleUnitData.nLevel;
                    roleFRPU.nExpLast = roleUnitData.nExp;
                    roleFRPU.strName = CStringUtils.GetRoleName(roleUnitData.nTypeID, 2, roleUnitData.nRank);
                    roleFRPU.nRank = roleUnitData.nRank;
                    roleFRPU.nRoleTypeID = roleUnitData.nTypeID;
                    roleFRPU.nStar = roleUnitData.RoleStar;
                    roleFRPU.nQuery = roleUnitData.RoleQuery;
                }

                // If the same roleServerID appears twice, the later role replaces the earlier
                // entry instead of throwing on Add.
                if (dictRoleUnit.ContainsKey(roleFRPU.nRoleID))
                {
                    dictRoleUnit[roleFRPU.nRoleID] = roleFRPU;
                }
                else
                {
                    dictRoleUnit.Add(roleFRPU.nRoleID, roleFRPU);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Collects the server ids of the three controlled-role slots in order 1, 2, 3, skipping empty
    /// slots. The result has zero to three ids, and OnBattleOverWin passes it to the forced
    /// role-list query.
    /// </summary>
    private List<long> GetBattleRoleList()
    {
        List<long> lstBattleRole = new List<long>();
        if (CFightRole.controlRole1 != null)
            lstBattleRole.Add(CFightRole.controlRole1.roleServerID);
        if (CFightRole.controlRole2 != null)
            lstBattleRole.Add(CFightRole.controlRole2.roleServerID);
        if (CFightRole.controlRole3 != null)
            lstBattleRole.Add(CFightRole.controlRole3.roleServerID);
        return lstBattleRole;
    }

    /// <summary>
    /// Win entry point. It hides the loading and skill-name panels, swaps music for the win effect,
    /// activates this panel at the origin and starts the click gate. It then picks a layout by
    /// duplicate type, runs newbie-guide and SDK hooks for normal duplicates, and finally requests
    /// fresh role data.
    /// </summary>
    private object OnBattleOverWin(params object[] objs)
    {
        int nDuplicateType = CData.fight.GetDuplicateType();

        CUIManager.singleton.HidePanelLoadingPanel();
        CUIManager.singleton.HideUIByID(CUIInfo.SkillName_Panel);
        CSoundManager.singleton.StopMusic();
        CSoundManager.singleton.PlayBattleWinEffect();

        gameObject.SetActive(true);
        gameObject.transform.localPosition = Vector3.zero;
        // Starts the one-second click gate. Every Show* method restarts it, so this timer only
        // survives if no Show* method runs.
        SetResultInfo();

        // Normal, elite, essence and the other listed types go through ShowWinWithAwardPrize,
        // which switches on the type a second time to choose the actual sub-panel. Normal, elite
        // and essence reach ShowWinUI through its default branch.
        switch (nDuplicateType)
        {
            case CDuplicateData.DUPLICATE_TYPE_NORMAL:
            case (int)CDuplicateData.DUPLICATE_TYPE.DUPLICATE_TYPE_ELITE:
            case CDuplicateData.DUPLICATE_TYPE_ESSENCE:
            case CDuplicateData.DUPLICATE_TYPE_MARTIAL:
            case CDuplicateData.DUPLICATE_TYPE_TEAM_TERRITORY:
            case CDuplicateData.DUPLICATE_TYPE_BAGUA:
            case CDuplicateData.DUPLICATE_TYPE_TREASURE:
            case CDuplicateData.DUPLICATE_TYPE_NMRQ:
            case CDuplicateData.DUPLICATE_TYPE_WORLD_BOSS:
                ShowWinWithAwardPrize();
                // Runs only after ShowWinWithAwardPrize, because the star count is read back from
                // uiSubWin after its UpdateUI has run for this fight.
                if (nDuplicateType == CDuplicateData.DUPLICATE_TYPE_NORMAL ||
                    nDuplicateType == (int)CDuplicateData.DUPLICATE_TYPE.DUPLICATE_TYPE_ELITE ||
                    nDuplicateType == CDuplicateData.DUPLICATE_TYPE_ESSENCE)
                {
                    // The stored star count is raised, never lowered. Example: stored 2 and the
                    // panel reports 3, so 3 is saved; stored 3 and the panel reports 1, so it
                    // stays 3.
                    int nStar = CData.duplicate.GetDuplicateStar(CData.fight.GetDuplicateID());
                    if (uiSubWin.GetDuplicateStarAmount() > nStar)
                        CData.duplicate.SetDuplicateStar(CData.fight.GetDuplicateID(), (byte)uiSubWin.GetDuplicateStarAmount());

                    // The fight count for this duplicate goes up by exactly one per displayed win.
                    CData.duplicate.UpdateDuplicateFigthTimes(CData.fight.GetDuplicateID(),
                        CData.duplicate.GetDuplicateFightTimes(CData.fight.GetDuplicateID()) + 1);

                    // Chapter stars are recalculated only when the duplicate id has a type config.
                    CDuplicateTypeUnitConfig duplicateTypeUnit = CConfig.DuplicateType.GetDuplicateTypeByID(CData.fight.GetDuplicateID());
                    if (duplicateTypeUnit != null)
                        CData.duplicate.UpdateChapterStar(duplicateTypeUnit.ChapterID);

                    // The branch follows CGlobalData.nDuplicateModel, not the duplicate type, so
                    // an elite win updates the normal value unless the model is essence. Each
                    // branch stores 0 when the fought id equals that mode's max duplicate id, and
                    // the fought id otherwise.
                    if (CGlobalData.nDuplicateModel == CGlobalData.DUPLICATE_MODEL_ESSENCE)
                    {
                        if (CData.duplicate.GetEssenceMaxDuplicateID() == CData.fight.GetDuplicateID())
                        {
                            CGlobalData.nShowEssenceDuplicateID = 0;
                        }
                        else
                        {
                            CGlobalData.nShowEssenceDuplicateID = CData.fight.GetDuplicateID();
                        }
                    }
                    else
                    {
                        if (CData.duplicate.GetNormalMaxDuplicateID() == CData.fight.GetDuplicateID())
                        {
                            CGlobalData.nShowNormalDuplicateID = 0;
                        }
                        else
                        {
                            CGlobalData.nShowNormalDuplicateID = CData.fight.GetDuplicateID();
                        }
                    }
                }
                break;
            // Shows the expedition panel first, then asks for the updated expedition step.
            case CDuplicateData.DUPLICATE_TYPE_EXPEDITION:
                ShowWinExpeditionUI();
                CData.duplicate.QueryExpeditionDuplicateStep();
                break;
            case CDuplicateData.DUPLICATE_TYPE_WORLD_MISSION:
            case CDuplicateData.DUPLICATE_TYPE_FAMILY_MISSION:
            case CDuplicateData.DUPLICATE_TYPE_GUILD_TERRITORY_MISSION:
                ShowWinWorldMissionUI();
                break;
            case CDuplicateData.DUPLICATE_TYPE_BOSS:
                ShowBoss();
                break;
            case CDuplicateData.DUPLICATE_TYPE_ARENA:
                ShowWinArena();
                break;
            case CDuplicateData.DUPLICATE_TYPE_CORP_PVP:
                ShowWinCorpResPVPUI();
                break;
            // The enum-cast CITY type uses the backroom panel, which shows no background and sets
            // bWin to true.
            case (int)CDuplicateData.DUPLICATE_TYPE.DUPLICATE_TYPE_CITY:
                ShowBackRoomUI();
                break;
            // FIGHT_CITY and FIRST_WORLD both use the city panel and differ only in the flag
            // passed.
            case CDuplicateData.DUPLICATE_TYPE_FIGHT_CITY:
                ShowWinCity(false);
                break;
            case CDuplicateData.DUPLICATE_TYPE_FIRST_WORLD:
                ShowWinCity(true);
                break;
            case CDuplicateData.DUPLICATE_TYPE_COUNTRY:
                ShowWinCityMasterUI();
                break;
            case CDuplicateData.DUPLICATE_TYPE_CORP_RES_BOSS:
                ShowCorpResBossUI();
                break;
            case CDuplicateData.DUPLICATE_TYPE_GUILD_WAR:
                ShowWinGuildWar();
                break;
            // Any type not listed goes through the award tally, whose own switch also falls back
            // to the generic win panel.
            default:
                {
                    ShowWinWithAwardPrize();
                }break;
        }

        // Only normal duplicates run the newbie-guide checks and the SDK completion sync, all
        // keyed by the current fight's duplicate id.
        switch (nDuplicateType)
        {
            case CDuplicateData.DUPLICATE_TYPE_NORMAL:
                {
                    CNewbieGuideManager.singleton.CheckNewbieGuideDuplicateWin(CData.fight.GetDuplicateID());
                    CNewbieGuideManager.singleton.NewbieGuideSoftTriggerByDuplicate(CData.fight.GetDuplicateID());
                    CNewbieGuideManager.singleton.CheckNewbieGuideSoftCancelByDuplicate(CData.fight.GetDuplicateID());
                    CSDKInterface.singleton.SyncDuplicateComplete(CData.fight.GetDuplicateID());
                }break;
        }

        // The title must be set after the switch. Every Show* method calls HideAllUI, which turns
        // the title off, so setting it earlier would be undone.
        Utils.SetActiveSafety(objWinTitleBg, true);

        // Forces a refresh of the controlled roles for the player's account, so role data reflects
        // the fight's results.
        CData.role.QueryRoleListForce(CData.playerInfo.nAccountID, GetBattleRoleList(), CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS);

        return null;
    }

    /// <summary>
    /// Builds the reward view. Exp, money and common-exp amounts from the server award data are
    /// summed. Item prizes are collected and merged by type when stackable. The global first-win,
    /// exclusive, rank, team, expedition, BaGua, world boss, family boss and Budokai lists are
    /// appended and cleared. The hero and role records get their New values, and one sub-panel is
    /// chosen by duplicate type.
    /// </summary>
    private void ShowWinWithAwardPrize()
    {
        // 显示升星
        nStarFlag = 0;

        int nPrizeExpCount = 0;
        int nPrizeMoneyCount = 0;
        int nPrizeCommonExpCount = 0;

        bool bAwardFirst = false;

        List<AwardInfo> lstSubPanelAwardInfo = new List<AwardInfo>();

        List<CAwardPrizeData> lstAwardPrizeData = CGlobalData.GetAwardPrizeData();
        if (null != lstAwardPrizeData)
        {
            for (int i = 0; i < lstAwardPrizeData.Count; i++)
            {
                CAwardPrizeData awardPrizeData = lstAwardPrizeData[i];
                if (null == awardPrizeData)
                    continue;

                // The star check comes before the null-prize check, so an entry without prizes can
                // still set the flag. Example: entries with nStar 0, 3, 2 give 3, because only the
                // first nonzero value is kept.
                if (0 == nStarFlag)
                    nStarFlag = awardPrizeData.nStar;

                if (null == awardPrizeData.lstAwardPrize)
                    continue;

                for (int j = 0; j < awardPrizeData.lstAwardPrize.Count; j++)
                {
                    CAwardPrizeDataSub awardPrizeDataSub = awardPrizeData.lstAwardPrize[j];
                    if (null == awardPrizeDataSub)
                        continue;

                    // Prize types other than exp, money and common exp that are below
                    // AwardPrizeType_Item_Begin match no branch and are dropped.
                    switch (awardPrizeDataSub.nPrizeType)
                    {
                        case (int)emAwardPrizeType.AwardPrizeType_Exp:
                            nPrizeExpCount += awardPrizeDataSub.nAmount;
                            break;
                        case (int)emAwardPrizeType.AwardPrizeType_Money:
                            nPrizeMoneyCount += awardPrizeDataSub.nAmount;
                            break;
                        case (int)emAwardPrizeType.AwardPrizeType_CommonExp:
                            nPrizeCommonExpCount += awardPrizeDataSub.nAmount;
                            break;
                        default:
                            {
                                // For item prizes the prize type doubles as the item type id.
                                // Stackable types are merged into an existing entry of the same
                                // type. Example: two stackable entries of one type with amounts 5
                                // and 3 become one AwardInfo of 8; a non-stackable type stays as
                                // two entries.
                                if (awardPrizeDataSub.nPrizeType >= (int)emAwardPrizeType.AwardPrizeType_Item_Begin)
                                {
                                    bool bStack = false;
                                    if (CConfig.ItemType.IsCanStack(awardPrizeDataSub.nPrizeType))
                                    {
                                        // The search only covers entries created earlier in this
                                        // same loop, because the list is new for each call and the
                                        // global lists are appended afterwards.
                                        for (int j2 = 0; j2 < lstSubPanelAwardInfo.Count; j2++)
                                        {
                                            AwardInfo awardInfo = lstSubPanelAwardInfo[j2];
                                            if (null == awardInfo)
                                                continue;

                                            if (awardInfo.awardTypeID == awardPrizeDataSub.nPrizeType)
                                            {
                                                awardInfo.awardValue += awardPrizeDataSub.nAmount;
                                                bStack = true;
                                                break;
                                            }
                                        }
                                    }

                                    if (!bStack)
                                    {
                                        AwardInfo awardInfo = new AwardInfo(awardPrizeDataSub.nPrizeType, awardPrizeDataSub.nAmount);
                                        lstSubPanelAwardInfo.Add(awardInfo);
                                    }
                                }
                            }break;
                    }
                }
            }
        }
        //单场首胜奖励
        for (int i = 0; i < CGlobalData.awardListDuplicateFirst.Count; i++)
        {
            // Any non-null first-win entry sets bAwardFirst. Exp and common exp are added to the
            // totals; every other type, money included, is appended as its own entry without
            // stacking.
            AwardInfo awardInfo = CGlobalData.awardListDuplicateFirst[i];
            if (null == awardInfo)
                continue;

            bAwardFirst = true;

            switch (awardInfo.awardTypeID)
            {
                case (int)emAwardPrizeType.AwardPrizeType_Exp:
                    nPrizeExpCount += awardInfo.awardValue;
                    break;
                case (int)emAwardPrizeType.AwardPrizeType_CommonExp:
                    nPrizeCommonExpCount += awardInfo.awardValue;
                    break;
                default:
                    lstSubPanelAwardInfo.Add(awardInfo);
                    break;
            }
        }
        // Cleared after reading so these awards are not counted again by a later result.
        CGlobalData.awardListDuplicateFirst.Clear();

        // New values are read from current player info and compared against the Last values
        // recorded at data init. The award shown is only the summed exp.
        heroUnit.nHeroLevNew = CData.playerInfo.nLev;
        heroUnit.nHeroExpNew = CData.playerInfo.nExp;
        heroUnit.nHeroExpAward = nPrizeExpCount;

        // Every role found in current data gets the same common-exp total as its award. Example:
        // common exp 120 gives each such role an award of 120. A role no longer found keeps its
        // Last values and an award of 0, so it shows no change.
        foreach (KeyValuePair<long, FightResultPanelRoleUnit> pair in dictRoleUnit)
        {
            CRoleUnitData roleUnitData = CData.role.GetRoleByID(pair.Key);
            if (null != roleUnitData)
            {
                pair.Value.nLevNew = roleUnitData.nLevel;
                pair.Value.nExpNew = roleUnitData.nExp;
                pair.Value.nExpAward = nPrizeCommonExpCount;
            }
            else
            {
                pair.Value.nLevNew = pair.Value.nLevLast;
                pair.Value.nExpNew = pair.Value.nExpLast;
                pair.Value.nExpAward = 0;
            }
        }

        //单场专属奖励
        for (int i = 0; i < CGlobalData.awardListTreasureDuplicateFirst.Count; i++)
        {
            // This list and each one after it is appended as-is, without stacking, and then
            // cleared so a later result does not show the same awards again.
            AwardInfo awardInfo = CGlobalData.awardListTreasureDuplicateFirst[i];
            if (null == awardInfo)
                continue;

            lstSubPanelAwardInfo.Add(awardInfo);
        }
        CGlobalData.awardListTreasureDuplicateFirst.Clear();

        //排行榜奖励
        for (int i = 0; i < CGlobalData.awardListRankDuplicate.Count; i++)
        {
            AwardInfo awardInfo = CGlobalData.awardListRankDuplicate[i];
            if (null == awardInfo)
                continue;

            lstSubPanelAwardInfo.Add(awardInfo);
        }
        CGlobalData.awardListRankDuplicate.Clear();

        //Team奖励
        for (int i = 0; i < CGlobalData.awardListTeamDuplicate.Count; i++)
        {
            AwardInfo awardInfo = CGlobalData.awardListTeamDuplicate[i];
            if (null == awardInfo)
                continue;

            lstSubPanelAwardInfo.Add(awardInfo);
        }
        CGlobalData.awardListTeamDuplicate.Clear();

        //远征奖励
        for (int i = 0; i < CGlobalData.awardListExpedition.Count; i++)
        {
            AwardInfo awardInfo = CGlobalData.awardListExpedition[i];
            if (null == awardInfo)
                continue;

            lstSubPanelAwardInfo.Add(awardInfo);
        }
        CGlobalData.awardListExpedition.Clear();

        //八卦奖励
        foreach (AwardInfo awardInfo in CGlobalData.awardListBaGua)
        {
            // This list is appended entry by entry, with no null check, and then cleared like the
            // others.
            lstSubPanelAwardInfo.Add(awardInfo);
        }
        CGlobalData.awardListBaGua.Clear();

        //世界boss奖励
        for (int i = 0; i < CGlobalData.awardListWorldBoss.Count; i++)
        {
            AwardInfo awardInfo = CGlobalData.awardListWorldBoss[i];
            if (null == awardInfo)
                continue;

            lstSubPanelAwardInfo.Add(awardInfo);
        }
        CGlobalData.awardListWorldBoss.Clear();

        //家族boss奖励
        for (int i = 0; i < CGlobalData.awardListFamilyBoss.Count; i++)
        {
            AwardInfo awardInfo = CGlobalData.awardListFamilyBoss[i];
            if (null == awardInfo)
                continue;

            lstSubPanelAwardInfo.Add(awardInfo);
        }
        CGlobalData.awardListFamilyBoss.Clear();

        //武道会奖励
        for (int i = 0; i < CGlobalData.awardListBudokai.Count; i++)
        {
            AwardInfo awardInfo = CGlobalData.awardListBudokai[i];
            if (null == awardInfo)
                continue;

            lstSubPanelAwardInfo.Add(awardInfo);
        }
        CGlobalData.awardListBudokai.Clear();

        // The layout switch happens only after every list has been merged, so each panel gets the
        // full reward list.
        int nDuplicateType = CData.fight.GetDuplicateType();
        switch (nDuplicateType)
        {
            case CDuplicateData.DUPLICATE_TYPE_BAGUA:
                ShowWinBaGuaUI(lstSubPanelAwardInfo);
                break;
            // World boss here uses the enum-cast form of the type constant.
            case (int)CDuplicateData.DUPLICATE_TYPE.DUPLICATE_TYPE_WORLD_BOSS:
                ShowWolrdBossUI(lstSubPanelAwardInfo);
                break;
            case CDuplicateData.DUPLICATE_TYPE_FAMILY_BOSS:
                ShowFamilyBossUI(lstSubPanelAwardInfo);
                break;
            case CDuplicateData.DUPLICATE_TYPE_TREASURE:
                ShowWinTreasureUI(lstSubPanelAwardInfo);
                break;
            // After showing the martial panel, the step, highest level and treasure active score
            // are requested.
            case CDuplicateData.DUPLICATE_TYPE_MARTIAL:
                ShowWinMilitrayUI(lstSubPanelAwardInfo);
                CData.duplicate.QueryMilitrayDuplicateStep();
                CData.duplicate.QueryMilitrayDuplicateHighestLevel();
                CData.duplicate.QueryTreasureActiveScore();
                break;
            case CDuplicateData.DUPLICATE_TYPE_NMRQ:
                ShowWinNMRQ(lstSubPanelAwardInfo);
                break;
            case CDuplicateData.DUPLICATE_TYPE_TEAM_TERRITORY:
                // Team territory also gets the extra team list, which is cleared right after this
                // switch. A panel that keeps the reference instead of copying it will find the
                // list empty.
                ShowWinTeamBossUI(bAwardFirst, lstSubPanelAwardInfo, CGlobalData.awardListTeamDuplicateEx);
                break;
            // ShowBudokaiUI decides between the win and lose layouts itself.
            case CDuplicateData.DUPLICATE_TYPE_BUDOKAI:
                ShowBudokaiUI(lstSubPanelAwardInfo);
                break;
            case CDuplicateData.DUPLICATE_TYPE_MINE:
                ShowWinMinUI();
                break;
            case CDuplicateData.DUPLICATE_TYPE_MONSTER_INVASION:
                ShowWinMonsterInvasion(lstSubPanelAwardInfo);
                break;
            // Generic layout. It gets the star flag, the first-win flag and the extra team list
            // along with the merged rewards.
            default:
                {
                    ShowWinUI(nStarFlag, bAwardFirst, lstSubPanelAwardInfo, CGlobalData.awardListTeamDuplicateEx);
                }break;
        }
        CGlobalData.awardListTeamDuplicateEx.Clear();

        // Step queries run after the panel is shown. Only normal and essence types trigger one
        // here.
        if (nDuplicateType == CDuplicateData.DUPLICATE_TYPE_NORMAL)
        {
            CData.duplicate.QueryNormalDuplicateStep();
        }
        else if (nDuplicateType == CDuplicateData.DUPLICATE_TYPE_ESSENCE)
        {
            CData.duplicate.QueryEssenseDuplicateStep();
        }
    }

    /// <summary>
    /// Thin wrappers that forward to the matching Show*UI method. The flags taken by the city
    /// wrappers are forwarded unchanged.
    /// </summary>
    private void ShowWinArena()
    {
        ShowWinArenaUI();
    }

    private void ShowBoss()
    {
        ShowBossUI();
    }

    private void ShowWinMap()
    {
        ShowWinMapUI();
    }

    private void ShowWinNMRQ(List<AwardInfo> lstAwardInfo)
    {
        ShowWinNMRQUI(lstAwardInfo);
    }

    private void ShowWinWheelWar()
    {
        ShowWinWheelWarUI();
    }

    private void ShowLoseWheelWar()
    {
        ShowLoseWheelWarUI();
    }

    private void ShowWinCity(bool bFirstWorld)
    {
        ShowWinCityUI(bFirstWorld);
    }

    private void ShowLoseCity(bool bFirstWorld)
    {
        ShowLoseCityUI(bFirstWorld);
    }

    private void ShowLoseTreasure()
    {
        ShowLoseTreasureUI();
    }

    private void ShowLoseMilitray()
    {
        ShowLoseMilitrayUI();
    }

    /// <summary>
    /// A time-up counts as a loss even if the last Budokai fight is recorded as won. Because the
    /// lose handler also reaches this method, a Budokai result can show the win layout when that
    /// record says win and time did not run out.
    /// </summary>
    private void ShowBudokaiUI(List<AwardInfo> lstAwardInfo)
    {
        if (!CFightStage.singleton.isTimeUp && CData.martialArts.CheckLastBudokaiFightWin())
        {
            ShowWinBudokaiUI(lstAwardInfo);
        }
        else
        {
            ShowLoseBudokaiUI(lstAwardInfo);
        }
    }

    /// <summary>
    /// Loss entry point. It mirrors the win handler without the win sound effect and without the
    /// role refresh. It picks a layout by type, reports a failure for normal duplicates, then shows
    /// the lost title.
    /// </summary>
    private object OnBattleOverLose(params object[] objs)
    {
        int nDuplicateType = CData.fight.GetDuplicateType();

        CUIManager.singleton.HidePanelLoadingPanel();
        CUIManager.singleton.HideUIByID(CUIInfo.SkillName_Panel);
        CSoundManager.singleton.StopMusic();

        Utils.SetActiveSafety(gameObject, true);
        gameObject.transform.localPosition = Vector3.zero;
        // Starts the click gate; any Show* method called below restarts it.
        SetResultInfo();

        switch (nDuplicateType)
        {
            case CDuplicateData.DUPLICATE_TYPE_NORMAL:
            case (int)CDuplicateData.DUPLICATE_TYPE.DUPLICATE_TYPE_ELITE:
            case CDuplicateData.DUPLICATE_TYPE_ESSENCE:
            case CDuplicateData.DUPLICATE_TYPE_FAMILY_MISSION:
            case CDuplicateData.DUPLICATE_TYPE_MONSTER_INVASION:
            case CDuplicateData.DUPLICATE_TYPE_WORLD_MISSION:
            case (int)CDuplicateData.DUPLICATE_TYPE.DUPLICATE_TYPE_GUILD_TERRITORY_MISSION:
                ShowLoseUI();
                break;
            case CDuplicateData.DUPLICATE_TYPE_BOSS:
                ShowBoss();
                break;
            case CDuplicateData.DUPLICATE_TYPE_EXPEDITION:
                ShowLoseExpeditionUI();
                break;
            case CDuplicateData.DUPLICATE_TYPE_BAGUA:
                ShowLoseBaGuaUI();
                break;
            case CDuplicateData.DUPLICATE_TYPE_NMRQ:
                ShowLoseNMRQUI();
                break;
            case CDuplicateData.DUPLICATE_TYPE_ARENA:
                ShowLoseArenaUI();
                break;
            case CDuplicateData.DUPLICATE_TYPE_MINE:
                ShowLoseMinUI();
                break;
            case CDuplicateData.DUPLICATE_TYPE_WHEELWAR:
                ShowLoseWheelWar();
                break;
            case CDuplicateData.DUPLICATE_TYPE_FIGHT_CITY:
                ShowLoseCity(false);
                break;
            case CDuplicateData.DUPLICATE_TYPE_FIRST_WORLD:
                ShowLoseCity(true);
                break;
            case CDuplicateData.DUPLICATE_TYPE_COUNTRY:
                ShowLoseCityMasterUI();
                break;
            // World boss, Budokai and family boss go through the full award tally even on a loss,
            // so their rewards still show and those layouts set bWin themselves.
            case CDuplicateData.DUPLICATE_TYPE_WORLD_BOSS:
            case CDuplicateData.DUPLICATE_TYPE_BUDOKAI:
            case CDuplicateData.DUPLICATE_TYPE_FAMILY_BOSS:
                  ShowWinWithAwardPrize();
                  break;
            case CDuplicateData.DUPLICATE_TYPE_TREASURE:
                ShowLoseTreasure();
                break;
            case CDuplicateData.DUPLICATE_TYPE_MARTIAL:
                ShowLoseMilitray();
                break;
            // The CITY type uses the same backroom panel for a loss as for a win.
            case (int)CDuplicateData.DUPLICATE_TYPE.DUPLICATE_TYPE_CITY:
                ShowBackRoomUI();
                break;
            // Corp resource boss uses one layout for both outcomes, and that layout sets bWin to
            // true.
            case CDuplicateData.DUPLICATE_TYPE_CORP_RES_BOSS:
                ShowCorpResBossUI();
                break;
            case CDuplicateData.DUPLICATE_TYPE_CORP_PVP:
                ShowLoseCorpResPVPUI();
                break;
            case CDuplicateData.DUPLICATE_TYPE_GUILD_WAR:
                ShowLoseGuildWar();
                break;
            default:
                {
                    ShowLoseUI();
                }break;
        }

        // Only normal duplicates report a failure to the SDK, with the plain-loss reason.
        switch (nDuplicateType)
        {
            case CDuplicateData.DUPLICATE_TYPE_NORMAL:
                {
                    CSDKInterface.singleton.SyncDuplicateFail(CData.fight.GetDuplicateID(), (int)AVG_FAIL_REASON.FAIL_REASON_LOSE);
                }break;
        }

        // Set after the switch for the same reason as the win title: HideAllUI inside the Show*
        // methods turns it off.
        Utils.SetActiveSafety(objLostTitleBg, true);

        return null;
    }

    /// <summary>
    /// Lets the mask accept clicks as soon as the result tween reports it is done, without waiting
    /// for the timer.
    /// </summary>
    private object OnResultTweenFinish(params object[] objs)
    {
        bTweenFinish = true;
        return null;
    }

    /// <summary>
    /// Lets other code end the result screen the same way a mask click does, but without the gate
    /// or the per-type checks.
    /// </summary>
    private object OnResultReturnMainScene(params object[] objs)
    {
        ReturnToMainScene();
        return null;
    }

    /// <summary>
    /// Replay win. For arena it shows the report layout. Other types run no Show* method, so
    /// HideAllUI is not called and only the title is turned on. Unlike the live handlers, it does
    /// not hide the loading panel.
    /// </summary>
    private object OnReportBattleOverWin(params object[] objs)
    {
        int nDuplicateType = CData.fight.GetDuplicateType();

        CUIManager.singleton.HideUIByID(CUIInfo.SkillName_Panel);
        CSoundManager.singleton.StopMusic();
        CSoundManager.singleton.PlayBattleWinEffect();

        Utils.SetActiveSafety(gameObject, true);
        gameObject.transform.localPosition = Vector3.zero;
        SetResultInfo();

        switch (nDuplicateType)
        {
            case CDuplicateData.DUPLICATE_TYPE_ARENA:
                ShowWinReportArena();
                break;
            default:
                break;
        }

        Utils.SetActiveSafety(objWinTitleBg, true);

        return null;
    }

    /// <summary>
    /// Replay loss, with the same arena-only layout choice as the replay win.
    /// </summary>
    private object OnReportBattleOverLose(params object[] objs)
    {
        int nDuplicateType = CData.fight.GetDuplicateType();

        CUIManager.singleton.HideUIByID(CUIInfo.SkillName_Panel);
        CSoundManager.singleton.StopMusic();

        gameObject.SetActive(true);
        gameObject.transform.localPosition = Vector3.zero;
        SetResultInfo();

        switch (nDuplicateType)
        {
            case CDuplicateData.DUPLICATE_TYPE_ARENA:
                ShowLoseReportArena();
                break;
            default:
                break;
        }

        Utils.SetActiveSafety(objLostTitleBg, true);

        return null;
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        int nUIID = EventDispatcher.GetParamValue<int>(0, objs);
        return null;
    }

    /// <summary>
    /// Parameter 0 is the total contribution as a long, narrowed to int for the panel; parameter 1
    /// is the boss kill count.
    /// </summary>
    private object OnCorpResBossFightBossSuccess(params object[] objs)
    {
        long nTotalContribution = EventDispatcher.GetParamValue<long>(0, objs);
        int nKillBoss = EventDispatcher.GetParamValue<int>(1, objs);
        uiSubCorpResBoss.SetBattleScore((int)nTotalContribution, nKillBoss);
        return null;
    }

    /// <summary>
    /// Both corp PvP win and lost events land here. Only the contribution in parameter 0 is used.
    /// </summary>
    private object OnUpdateCorpResPvpBattleScore(params object[] objs)
    {
        long nTotalContribution = EventDispatcher.GetParamValue<long>(0, objs);
        uiSubCorpResBossPVP.SetBattleScore((int)nTotalContribution);
        return null;
    }

    /// <summary>
    /// Called by name through Invoke in ForceTweenFinish. Renaming this method breaks the timer
    /// without any compile error.
    /// </summary>
    private void OnForceTweenFinish()
    {
        bTweenFinish = true;
    }

    /// <summary>
    /// Closes the click gate and schedules it to reopen after fTimeOut seconds. It does not cancel
    /// earlier timers; the Show* methods rely on calling HideAllUI first, which cancels every
    /// pending Invoke. Example: the handler schedules 1 s, then ShowBossUI cancels it and schedules
    /// 30 s, so clicks are ignored for 30 s unless the tween-finish event arrives first.
    /// </summary>
    private void ForceTweenFinish(float fTimeOut = 1.0f)
    {
        bTweenFinish = false;
        Invoke("OnForceTweenFinish", fTimeOut);
    }

    /// <summary>
    /// Opens each battle-over handler by starting the default one-second gate.
    /// </summary>
    private void SetResultInfo()
    {
        ForceTweenFinish();
    }

    /// <summary>
    /// Besides hiding, this cancels every pending Invoke on this component, including the gate
    /// timer. That is why callers must run ForceTweenFinish after it, not before.
    /// </summary>
    private void HideAllUI()
    {
        CancelInvoke();
        Utils.SetActiveSafety(uiSubWin, false);
        Utils.SetActiveSafety(uiSubWinMap, false);
        Utils.SetActiveSafety(uiSubArena, false);
        Utils.SetActiveSafety(uiSubMine, false);
        Utils.SetActiveSafety(uiSubWinExpedition, false);
        Utils.SetActiveSafety(uiSubWinWorldMission, false);
        Utils.SetActiveSafety(uiSubWinNMRQ, false);
        Utils.SetActiveSafety(uiSubWinTreasure, false);
        Utils.SetActiveSafety(uiSubWinMilitray, false);
        Utils.SetActiveSafety(uiSubWinTeamBoss, false);
        Utils.SetActiveSafety(uiSubWinBGZ, false);
        Utils.SetActiveSafety(uiSubWinMonsterInvasion, false);
        Utils.SetActiveSafety(uiSubLose, false);
        Utils.SetActiveSafety(uiSubLoseNMRQ, false);
        Utils.SetActiveSafety(uiSubLoseTreasure, false);
        Utils.SetActiveSafety(uiSubLoseMilitray, false);
        Utils.SetActiveSafety(uiSubWorldBoss, false);
        Utils.SetActiveSafety(uiSubFamilyBoss, false);
        Utils.SetActiveSafety(uiSubWheelWar, false);
        Utils.SetActiveSafety(uiSubCity, false);
        Utils.SetActiveSafety(uiSubBoss, false);
        Utils.SetActiveSafety(uiSubReportArena, false);
        Utils.SetActiveSafety(uiSubBackroom, false);
        Utils.SetActiveSafety(uiSubBudokai, false);
        Utils.SetActiveSafety(uiSubCorpResBoss, false);
        Utils.SetActiveSafety(uiSubCorpResBossPVP, false);
        Utils.SetActiveSafety(uiSubGuildWar, false);

        Utils.SetActiveSafety(objBGWin, false);
        Utils.SetActiveSafety(objBGLose, false);
        Utils.SetActiveSafety(objBGOver, false);
        Utils.SetActiveSafety(objBGWinBGMZ, false);
        Utils.SetActiveSafety(objBGLoseBGMZ, false);
        Utils.SetActiveSafety(objBGTimeOut, false);

        Utils.SetActiveSafety(objWinTitleBg, false);
        Utils.SetActiveSafety(objLostTitleBg, false);
    }

    /// <summary>
    /// Shared pattern of every Show* method: set bWin, hide everything, restart the gate, show a
    /// background, activate one sub-panel and update it. Swapping HideAllUI and ForceTweenFinish
    /// would cancel the new timer, and the mask would then wait for the tween event alone.
    /// </summary>
    private void ShowWinUI(int _starFlag, bool bAwardFirst, List<AwardInfo> lstAwardInfo, List<AwardInfo> lstTeamAwardInfo)
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBG(true);

        uiSubWin.gameObject.SetActive(true);
        uiSubWin.UpdateUI(nDuplicateID, _starFlag, bAwardFirst, lstAwardInfo, lstTeamAwardInfo, heroUnit, dictRoleUnit);

        ShowWinEffect();
    }

    private void ShowWinMapUI()
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBG(true);

        uiSubWinMap.gameObject.SetActive(true);

        ShowWinEffect();
    }

    /// <summary>
    /// Shows no background, and sets bWin to true on both the win and the loss paths that use it.
    /// </summary>
    private void ShowBackRoomUI()
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinEffect();
        uiSubBackroom.gameObject.SetActive(true);
    }

    /// <summary>
    /// Arena layouts use the centred background. OnMaskClick ignores clicks for the arena type, so
    /// the mask never closes this layout.
    /// </summary>
    private void ShowWinArenaUI()
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBGCenter(true);

        Utils.SetActiveSafety(uiSubArena, true);
        uiSubArena.UpdateUI(true);

        ShowWinEffect();
    }

    private void ShowWinCorpResPVPUI()
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBGCenter(true);

        Utils.SetActiveSafety(uiSubCorpResBossPVP, true);
        uiSubCorpResBossPVP.UpdateUI(true);

        ShowWinEffect();
    }

    /// <summary>
    /// The BaGua layout turns on its own background object directly, with no repositioning.
    /// </summary>
    private void ShowWinBaGuaUI(List<AwardInfo> lstAwardInfo)
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        objBGWinBGMZ.SetActive(true);

        Utils.SetActiveSafety(uiSubWinBGZ, true);
        uiSubWinBGZ.UpdateUI(lstAwardInfo);

        ShowWinEffect();
    }

    private void ShowWinMonsterInvasion(List<AwardInfo> lstAwardInfo)
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBG(true);

        Utils.SetActiveSafety(uiSubWinMonsterInvasion, true);
        uiSubWinMonsterInvasion.UpdateUI(lstAwardInfo);

        ShowWinEffect();
    }

    private void ShowWinMinUI()
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBG(true);

        uiSubMine.gameObject.SetActive(true);
        uiSubMine.UpdateUI(true);

        ShowWinEffect();
    }

    /// <summary>
    /// The boss layout waits 30 seconds instead of 1 before the timer opens the gate, and is used
    /// for both win and loss events.
    /// </summary>
    private void ShowBossUI()
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish(30.0f);

        objBGOver.SetActive(true);

        uiSubBoss.gameObject.SetActive(true);
        uiSubBoss.UpdateUI();

        ShowWinEffect();
    }

    /// <summary>
    /// The NMRQ panel gets the role dictionary, so it can show per-role level and experience
    /// changes.
    /// </summary>
    private void ShowWinNMRQUI(List<AwardInfo> lstAwardInfo)
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBG(true);

        uiSubWinNMRQ.gameObject.SetActive(true);
        uiSubWinNMRQ.UpdateUI(dictRoleUnit, lstAwardInfo);

        ShowWinEffect();
    }

    private void ShowWinExpeditionUI()
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        objBGWinBGMZ.SetActive(true);

        uiSubWinExpedition.gameObject.SetActive(true);
        uiSubWinExpedition.UpdateUI();

        ShowWinEffect();
    }

    private void ShowWinWorldMissionUI()
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBG(true);

        uiSubWinWorldMission.gameObject.SetActive(true);
        uiSubWinWorldMission.UpdateUI();

        ShowWinEffect();
    }

    private void ShowWinTreasureUI(List<AwardInfo> lstAwardInfo)
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBG(true);

        uiSubWinTreasure.gameObject.SetActive(true);
        uiSubWinTreasure.UpdateUI(lstAwardInfo);

        ShowWinEffect();
    }

    private void ShowWinMilitrayUI(List<AwardInfo> lstAwardInfo)
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBG(true);

        uiSubWinMilitray.gameObject.SetActive(true);
        uiSubWinMilitray.UpdateUI(lstAwardInfo);
        ShowWinEffect();
    }

    /// <summary>
    /// Team boss passes the duplicate id and first-win flag along with both reward lists.
    /// </summary>
    private void ShowWinTeamBossUI(bool bAwardFirst, List<AwardInfo> lstAwardInfo, List<AwardInfo> lstTeamAwardInfo)
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBGCenter(true);

        Utils.SetActiveSafety(uiSubWinTeamBoss, true);
        uiSubWinTeamBoss.UpdateUI(nDuplicateID, bAwardFirst, lstAwardInfo, lstTeamAwardInfo);

        ShowWinEffect();
    }

    private void ShowWinWheelWarUI()
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBG(true);

        uiSubWheelWar.gameObject.SetActive(true);
        uiSubWheelWar.UpdateUI();

        ShowWinEffect();
    }

    /// <summary>
    /// Uses the raised win background and updates the city panel as a win without the master
    /// variant.
    /// </summary>
    private void ShowWinCityUI(bool bFirstWorld)
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBG(true);

        uiSubCity.gameObject.SetActive(true);
        uiSubCity.UpdateUI(true, false);
        ShowWinEffect();
    }

    /// <summary>
    /// Turns on the win background without repositioning it, so it stays wherever ShowWinBG or
    /// ShowWinBGCenter last placed it.
    /// </summary>
    private void ShowWinCityMasterUI()
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        objBGWin.SetActive(true);

        uiSubCity.gameObject.SetActive(true);
        uiSubCity.UpdateUI(true, true);

        ShowWinEffect();
    }

    /// <summary>
    /// The world and family boss layouts use the Over background and receive the role dictionary.
    /// They set bWin to true whichever handler called them.
    /// </summary>
    private void ShowWolrdBossUI(List<AwardInfo> lstAwardInfo)
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        objBGOver.SetActive(true);

        uiSubWorldBoss.gameObject.SetActive(true);
        uiSubWorldBoss.UpdateUI(lstAwardInfo, dictRoleUnit);

        ShowWinEffect();
    }

    private void ShowFamilyBossUI(List<AwardInfo> lstAwardInfo)
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        objBGOver.SetActive(true);

        uiSubFamilyBoss.gameObject.SetActive(true);
        uiSubFamilyBoss.UpdateUI(lstAwardInfo, dictRoleUnit);

        ShowWinEffect();
    }

    /// <summary>
    /// bWin is set first, so the report panel receives true here.
    /// </summary>
    private void ShowWinReportArena()
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBG(true);

        uiSubReportArena.gameObject.SetActive(true);
        uiSubReportArena.UpdateUI(bWin);

        ShowWinEffect();
    }

    private void ShowWinGuildWar()
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBGCenter(true);

        Utils.SetActiveSafety(uiSubGuildWar, true);
        uiSubGuildWar.UpdateUI(bWin);

        ShowWinEffect();
    }

    /// <summary>
    /// The Budokai panel takes the attack and defence role types, old and new scores, opponent name
    /// and round results from martial-arts data, in both the win and lose layouts.
    /// </summary>
    private void ShowWinBudokaiUI(List<AwardInfo> lstAwardInfo)
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowWinBGCenter(true);

        Utils.SetActiveSafety(uiSubBudokai, true);
        uiSubBudokai.UpdateUI(
            CData.martialArts.battleResultAtkRoleType1,
            CData.martialArts.battleResultAtkRoleType2,
            CData.martialArts.battleResultAtkRoleType3,
            CData.martialArts.battleResultAtkOldScore,
            CData.martialArts.battleResultAtkNowScore,
            CData.martialArts.battleResultDefRoleType1,
            CData.martialArts.battleResultDefRoleType2,
            CData.martialArts.battleResultDefRoleType3,
            CData.martialArts.battleResultDefOldScore,
            CData.martialArts.battleResultDefNowScore,
            CData.martialArts.strBattleResultDefPlayerName,
            CData.martialArts.arrayBattleResult, lstAwardInfo);

        ShowWinEffect();
    }

    /// <summary>
    /// Exactly one of the lose background and the time-out background is turned on, depending on
    /// isTimeUp.
    /// </summary>
    private void ShowLoseUI()
    {
        bWin = false;
        HideAllUI();
        ForceTweenFinish();

        ShowLoseBG(!CFightStage.singleton.isTimeUp);
        objBGTimeOut.SetActive(CFightStage.singleton.isTimeUp);

        uiSubLose.gameObject.SetActive(true);
        uiSubLose.UpdateUI();

        ShowLoseEffect();
    }

    /// <summary>
    /// Like ShowLoseUI, but with the centred lose background and the arena panel in its lose state.
    /// </summary>
    private void ShowLoseArenaUI()
    {
        bWin = false;
        HideAllUI();
        ForceTweenFinish();

        ShowLoseBGCenter(!CFightStage.singleton.isTimeUp);
        objBGTimeOut.SetActive(CFightStage.singleton.isTimeUp);

        Utils.SetActiveSafety(uiSubArena, true);
        uiSubArena.UpdateUI(false);

        ShowLoseEffect();
    }

    private void ShowLoseCorpResPVPUI()
    {
        bWin = false;
        HideAllUI();
        ForceTweenFinish();

        ShowLoseBGCenter(!CFightStage.singleton.isTimeUp);
        objBGTimeOut.SetActive(CFightStage.singleton.isTimeUp);

        Utils.SetActiveSafety(uiSubCorpResBossPVP, true);
        uiSubCorpResBossPVP.UpdateUI(false);

        ShowLoseEffect();
    }

    /// <summary>
    /// Expedition and BaGua losses use their own lose background and the generic lose panel, with
    /// no time-out check.
    /// </summary>
    private void ShowLoseExpeditionUI()
    {
        bWin = false;
        HideAllUI();
        ForceTweenFinish();

        objBGLoseBGMZ.SetActive(true);

        uiSubLose.gameObject.SetActive(true);
        uiSubLose.UpdateUI();

        ShowLoseEffect();
    }

    private void ShowLoseNMRQUI()
    {
        bWin = false;
        HideAllUI();
        ForceTweenFinish();

        ShowLoseBG(!CFightStage.singleton.isTimeUp);
        objBGTimeOut.SetActive(CFightStage.singleton.isTimeUp);

        uiSubLoseNMRQ.gameObject.SetActive(true);
        uiSubLoseNMRQ.UpdateUI();

        ShowLoseEffect();
    }

    /// <summary>
    /// Uses the lose background and time-out check, updates the mine panel with false, and sets
    /// bWin to true.
    /// </summary>
    private void ShowLoseMinUI()
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        ShowLoseBG(!CFightStage.singleton.isTimeUp);
        objBGTimeOut.SetActive(CFightStage.singleton.isTimeUp);

        uiSubMine.gameObject.SetActive(true);
        uiSubMine.UpdateUI(false);

        ShowLoseEffect();
    }

    private void ShowLoseWheelWarUI()
    {
        bWin = false;
        HideAllUI();
        ForceTweenFinish();

        ShowLoseBG(!CFightStage.singleton.isTimeUp);
        objBGTimeOut.SetActive(CFightStage.singleton.isTimeUp);

        uiSubWheelWar.gameObject.SetActive(true);
        uiSubWheelWar.UpdateUI();

        ShowLoseEffect();
    }

    private void ShowLoseCityUI(bool bFirstWorld)
    {
        bWin = false;
        HideAllUI();
        ForceTweenFinish();

        ShowLoseBG(!CFightStage.singleton.isTimeUp);
        objBGTimeOut.SetActive(CFightStage.singleton.isTimeUp);

        uiSubCity.gameObject.SetActive(true);
        uiSubCity.UpdateUI(false, false);
        ShowLoseEffect();
    }

    /// <summary>
    /// Turns on the lose background directly, so its position is whatever the last ShowLoseBG or
    /// ShowLoseBGCenter call left.
    /// </summary>
    private void ShowLoseCityMasterUI()
    {
        bWin = false;
        HideAllUI();
        ForceTweenFinish();

        objBGLose.SetActive(!CFightStage.singleton.isTimeUp);
        objBGTimeOut.SetActive(CFightStage.singleton.isTimeUp);

        uiSubCity.gameObject.SetActive(true);
        uiSubCity.UpdateUI(false, true);

        ShowLoseEffect();
    }

    private void ShowLoseTreasureUI()
    {
        bWin = false;
        HideAllUI();
        ForceTweenFinish();

        ShowLoseBG(!CFightStage.singleton.isTimeUp);
        objBGTimeOut.SetActive(CFightStage.singleton.isTimeUp);

        uiSubLoseTreasure.gameObject.SetActive(true);
        uiSubLoseTreasure.UpdateUI();

        ShowLoseEffect();
    }

    private void ShowLoseMilitrayUI()
    {
        bWin = false;
        HideAllUI();
        ForceTweenFinish();

        ShowLoseBG(!CFightStage.singleton.isTimeUp);
        objBGTimeOut.SetActive(CFightStage.singleton.isTimeUp);

        uiSubLoseMilitray.gameObject.SetActive(true);
        uiSubLoseMilitray.UpdateUI();

        ShowLoseEffect();
    }

    /// <summary>
    /// bWin is set to false first, so the report panel receives false.
    /// </summary>
    private void ShowLoseReportArena()
    {
        bWin = false;
        HideAllUI();
        ForceTweenFinish();

        ShowLoseBG(!CFightStage.singleton.isTimeUp);
        objBGTimeOut.SetActive(CFightStage.singleton.isTimeUp);

        uiSubReportArena.gameObject.SetActive(true);
        uiSubReportArena.UpdateUI(bWin);

        ShowLoseEffect();
    }

    private void ShowLoseBudokaiUI(List<AwardInfo> lstAwardInfo)
    {
        bWin = false;
        HideAllUI();
        ForceTweenFinish();

        ShowLoseBGCenter(!CFightStage.singleton.isTimeUp);
        objBGTimeOut.SetActive(CFightStage.singleton.isTimeUp);

        Utils.SetActiveSafety(uiSubBudokai, true);
        uiSubBudokai.UpdateUI(
            CData.martialArts.battleResultAtkRoleType1,
            CData.martialArts.battleResultAtkRoleType2,
            CData.martialArts.battleResultAtkRoleType3,
            CData.martialArts.battleResultAtkOldScore,
            CData.martialArts.battleResultAtkNowScore,
            CData.martialArts.battleResultDefRoleType1,
            CData.martialArts.battleResultDefRoleType2,
            CData.martialArts.battleResultDefRoleType3,
            CData.martialArts.battleResultDefOldScore,
            CData.martialArts.battleResultDefNowScore,
            CData.martialArts.strBattleResultDefPlayerName,
            CData.martialArts.arrayBattleResult, lstAwardInfo);

        ShowLoseEffect();
    }

    private void ShowLoseBaGuaUI()
    {
        bWin = false;
        HideAllUI();
        ForceTweenFinish();

        objBGLoseBGMZ.SetActive(true);

        uiSubLose.gameObject.SetActive(true);
        uiSubLose.UpdateUI();

        ShowLoseEffect();
    }

    /// <summary>
    /// Used by both battle-over handlers, so this layout shows the Over background and sets bWin to
    /// true after a loss as well.
    /// </summary>
    private void ShowCorpResBossUI()
    {
        bWin = true;
        HideAllUI();
        ForceTweenFinish();

        objBGOver.SetActive(true);

        Utils.SetActiveSafety(uiSubCorpResBoss, true);
        uiSubCorpResBoss.UpdateUI();

        ShowWinEffect();
    }

    private void ShowLoseGuildWar()
    {
        bWin = false;
        HideAllUI();
        ForceTweenFinish();

        ShowLoseBG(!CFightStage.singleton.isTimeUp);
        objBGTimeOut.SetActive(CFightStage.singleton.isTimeUp);

        Utils.SetActiveSafety(uiSubGuildWar, true);
        uiSubGuildWar.UpdateUI(bWin);

        ShowLoseEffect();
    }

    private void ShowWinEffect()
    {

    }

    private void HideWinEffect()
    {

    }

    private void ShowLoseEffect()
    {

    }

    /// <summary>
    /// Ignores clicks until the gate opens. City fight, treasure, NMRQ, arena and guild war never
    /// close from the mask. Martial and BaGua close only after a loss. Example: a martial win is
    /// ignored, while a martial loss returns to the main scene.
    /// </summary>
    private void OnMaskClick(GameObject go)
    {
        if (!bTweenFinish)
            return;

        int nDuplicateType = CData.fight.GetDuplicateType();

        switch (nDuplicateType)
        {
            case CDuplicateData.DUPLICATE_TYPE_FIGHT_CITY:
            case CDuplicateData.DUPLICATE_TYPE_TREASURE:
            case CDuplicateData.DUPLICATE_TYPE_NMRQ:
            case CDuplicateData.DUPLICATE_TYPE_ARENA:
            case CDuplicateData.DUPLICATE_TYPE_GUILD_WAR:
                return;
            case CDuplicateData.DUPLICATE_TYPE_MARTIAL:
            case CDuplicateData.DUPLICATE_TYPE_BAGUA:
                {
                    if (bWin)
                        return;
                }
                break;
            default:
                break;
        }

        ReturnToMainScene();
    }

    /// <summary>
    /// Stops the fight first, then chooses the exit. After a loss while the newbie guide is active,
    /// a duplicate whose config type is normal is entered again. Otherwise, including when no
    /// config exists, the scene switches back.
    /// </summary>
    private void ReturnToMainScene()
    {
        CData.fight.StopFight();
        if (!bWin && CNewbieGuideManager.singleton.IsNewbieGuide())
        {
            CDuplicateTypeUnitConfig duplicateTypeUnitConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
            if (duplicateTypeUnitConfig != null && duplicateTypeUnitConfig.nType == CDuplicateData.DUPLICATE_TYPE_NORMAL)
            {
                CData.duplicate.EnterDuplicate(nDuplicateID);
                return;
            }
        }

        Singleton<CSceneManager>.singleton.SwitchSceneByFightOver();
    }

    private object OnEventCityGuardChange(params object[] objs)
    {
        return null;
    }

    /// <summary>
    /// The background is moved only when SetActiveSafety returns true. The raised layout uses y =
    /// 206 and the centred one uses the origin.
    /// </summary>
    private void ShowWinBG(bool bShow)
    {
        if (Utils.SetActiveSafety(objBGWin, bShow))
        {
            objBGWin.transform.localPosition = WIN_BG_POSITION;
        }
    }

    private void ShowWinBGCenter(bool bShow)
    {
        if (Utils.SetActiveSafety(objBGWin, bShow))
        {
            objBGWin.transform.localPosition = WIN_BG_POSITION_CENTER;
        }
    }

    /// <summary>
    /// The lose background reuses the win positions, so both backgrounds line up in the same
    /// layout.
    /// </summary>
    private void ShowLoseBG(bool bShow)
    {
        if (Utils.SetActiveSafety(objBGLose, bShow))
        {
            objBGLose.transform.localPosition = WIN_BG_POSITION;
        }
    }

    private void ShowLoseBGCenter(bool bShow)
    {
        if (Utils.SetActiveSafety(objBGLose, bShow))
        {
            objBGLose.transform.localPosition = WIN_BG_POSITION_CENTER;
        }
    }
}
