/*
 * Drives the main screen of a corps resource boss event. It shows the boss's health, a short score
 * feed and a rank list for either the player or the corps, the time left in the event, and the
 * cooldowns of the two battle buttons. Widgets are looked up once in CreateUI and then filled from
 * CData.corps. Queries to CData.corps answer later through events registered in Awake and removed
 * in OnDestroy. A one-second timer in Update counts down cooldowns, refreshes the event clock and
 * polls boss life. m_nRankDisplayModel chooses whether the score text, rank list and queries
 * follow the user or the corps side.
 */
using UnityEngine;

public class CorpResBossPanel : MonoBehaviour
{
    /// <summary>
    /// Values of m_nRankDisplayModel. NONE holds until the panel's first load completes, and while
    /// it holds, UpdateMessage, UpdateScoreData and UpdateRankData do nothing.
    /// </summary>
    const int NONE = 0;
    const int RANK_MODEL_USER = 1;
    const int RANK_MODEL_CORP = 2;

    /// <summary>
    /// Number of recent entries requested for the short score feed in m_labelBattleInfo; the full
    /// history is in CorpResBossSubBattleInfoPanel.
    /// </summary>
    const int MAX_INFO_LINE = 4;

    ExButton m_btnHelp = null;

    UIProgressBar m_barBossHP = null;
    UISprite m_sprBossName = null;
    
    UILabel m_labelBossHP = null;

    ExButton m_btnMyScore = null;
    UILabel m_labelMyScore = null;
    UISprite m_sprSelectMyScore = null;

    ExButton m_btnCorpScore = null;
    UILabel m_labelCorpScore = null;
    UISprite m_sprSelectCorpScore = null;

    ExButton m_btnBattleInfo = null;
    UILabel m_labelBattleInfo = null;
    UILabel m_labelNoBattleInfoTip = null;

    UILabel m_labelLastTime = null;

    ExButton m_btnBattleUser = null;
    UILabel m_labelBattleUserCDTime = null;
    ExButton m_btnBattleUserCDClear = null;

    ExButton m_btnBattleBoss = null;
    UILabel m_labelBattleBossCDTime = null;
    ExButton m_btnBattleBossCDClear = null;

    UIChatModel m_chatModel = null;      // 聊天室

    /// <summary>
    /// Startup(1f) in CreateUI sets its interval. Update does its refresh work only on ticks where
    /// ToNextTime reports that the interval has passed.
    /// </summary>
    CTimer timerCheck = new CTimer();

    CorpResBossSubBattleInfoPanel m_subBattleInfoPanel = null;
    CorpResBossSubScoreBattlePanel m_subScoreBattlePanel = null;

    // 排名
    CorpResBossSubScorePlayerList m_subPlayerScoreList = null;
    CorpResBossSubScoreCorpList m_subCorpScoreList = null;

    /// <summary>
    /// Set to RANK_MODEL_USER on the first completed load, and changed afterwards only by the two
    /// tab buttons.
    /// </summary>
    int m_nRankDisplayModel = NONE;
    /// <summary>
    /// Time.time of the last boss life poll. 0 means unset, and CheckUpdateBossInfo seeds it on its
    /// first run, so the first poll waits one full delay.
    /// </summary>
    float m_lastQualityTime = 0f;
    /// <summary>
    /// Server timestamps at which each cooldown was recorded as starting. 0 means no cooldown is
    /// running, and UpdateCDTimes resets them to 0 when they expire.
    /// </summary>
    int m_nBattleBossCDTimeStamp;
    int m_nBattleUserCDTimeStamp;

    /// <summary>
    /// Makes CreateUI run once, whichever of Awake or UpdateSelectPage reaches it first.
    /// </summary>
    bool m_bCreateUI = false;

    /// <summary>
    /// Builds the widgets if needed, then subscribes to every event this panel reacts to. Each
    /// Regist here has a matching UnRegist in OnDestroy, so a new handler has to be added to both
    /// lists.
    /// </summary>
    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);

        EventDispatcher.GameWorld.Regist("CorpResBossUpdateStatus", OnGetCorpResBossInfoEvent);
        EventDispatcher.GameWorld.Regist("CorpResBossDie", OnGetCorpResBossDieEvent);

        EventDispatcher.GameWorld.Regist("strQueryUserCorpsResourceSync", OnQueryUserCorpsResourceSyncEvent);
        EventDispatcher.GameWorld.Regist("strQueryCorpsResourceSync", OnQueryCorpsResourceSyncEvent);
        EventDispatcher.GameWorld.Regist("strQueryUserCorpsResourceRankSync", OnQueryUserCorpsResourceRankSyncEvent);
        EventDispatcher.GameWorld.Regist("strQueryCorpsResourceRankSync", OnQueryCorpsResourceRankSyncEvent);
        EventDispatcher.GameWorld.Regist("strCorpResBossUpdateBattleBossCDTime", OnSyncCorpResBossBattleBossCDTimeEvent);
        EventDispatcher.GameWorld.Regist("strCorpResBossUpdateBattleUserCDTime", OnSyncCorpResBossBattleUserCDTimeEvent);
        
        // 积分变化
        EventDispatcher.GameWorld.Regist("strCorpResBossScoreSync", OnSyncInfoEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);

        EventDispatcher.GameWorld.UnRegist("CorpResBossUpdateStatus", OnGetCorpResBossInfoEvent);
        EventDispatcher.GameWorld.UnRegist("CorpResBossDie", OnGetCorpResBossDieEvent);

        EventDispatcher.GameWorld.UnRegist("strQueryUserCorpsResourceSync", OnQueryUserCorpsResourceSyncEvent);
        EventDispatcher.GameWorld.UnRegist("strQueryCorpsResourceSync", OnQueryCorpsResourceSyncEvent);
        EventDispatcher.GameWorld.UnRegist("strQueryUserCorpsResourceRankSync", OnQueryUserCorpsResourceRankSyncEvent);
        EventDispatcher.GameWorld.UnRegist("strQueryCorpsResourceRankSync", OnQueryCorpsResourceRankSyncEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpResBossUpdateBattleBossCDTime", OnSyncCorpResBossBattleBossCDTimeEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpResBossUpdateBattleUserCDTime", OnSyncCorpResBossBattleUserCDTimeEvent);

        // 积分变化
        EventDispatcher.GameWorld.UnRegist("strCorpResBossScoreSync", OnSyncInfoEvent);
    }

    /// <summary>
    /// Hides the boss avatar that ShowRoleModel requested, whenever the panel is disabled.
    /// </summary>
    void OnDisable()
    {
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle");
    }

    void Update()
    {
        // All periodic work runs at most once per timer interval, not every frame.
        if (timerCheck.ToNextTime())
        {
            UpdateCDTimes();
            UpdateActivyTime();
            CheckUpdateBossInfo();
        }
    }

    /// <summary>
    /// Remaining time for each cooldown is its configured length minus the seconds since its stored
    /// timestamp. For example, a 300 second cooldown recorded 120 seconds ago leaves 180: the
    /// battle button is hidden and the label shows the countdown. At zero or below, the timestamp
    /// is cleared, the button shows again and the label is hidden.
    /// </summary>
    void UpdateCDTimes()
    {
        int nMaxTime = 0;
        int nLeftTime = 0;

        // 血战CD
        if (m_nBattleBossCDTimeStamp > 0)
        {
            nMaxTime = CData.corps.GetResBossBattleBossCDTime();
            // Uses server time on both sides, so the local clock does not affect the countdown.
            nLeftTime = nMaxTime - (Utils.GetServerTimeStamp() - m_nBattleBossCDTimeStamp);
            if (nLeftTime <= 0)
            {
                m_nBattleBossCDTimeStamp = 0;
                Utils.SetActiveSafety<ExButton>(m_btnBattleBoss, true);
                Utils.SetActiveSafety<UILabel>(m_labelBattleBossCDTime, false);
            }
            else
            {
                Utils.SetActiveSafety<ExButton>(m_btnBattleBoss, false);
                Utils.SetActiveSafety<UILabel>(m_labelBattleBossCDTime, true);

                // The hour field appears only when 3600 or more seconds remain. 180 seconds shows
                // as minutes and seconds, while 3700 seconds includes the hour.
                int nHour = nLeftTime / 3600;
                bool isHourShow = false;
                if (nHour > 0) isHourShow = true;
                string colorTime = Utils.FormatString("[a2ff00]", Utils.FormatTimeBySec(nLeftTime, ":", isHourShow, false, true));
                m_labelBattleBossCDTime.text = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("arena_battle_cd_time", colorTime));
            }
        }
        else
        {
            Utils.SetActiveSafety<ExButton>(m_btnBattleBoss, true);
            Utils.SetActiveSafety<UILabel>(m_labelBattleBossCDTime, false);
        }

        // 普通战CD
        if (m_nBattleUserCDTimeStamp > 0)
        {
            nMaxTime = CData.corps.GetResBossBattleUserCDTime();
            nLeftTime = nMaxTime - (Utils.GetServerTimeStamp() - m_nBattleUserCDTimeStamp);
            if (nLeftTime <= 0)
            {
                m_nBattleUserCDTimeStamp = 0;
                Utils.SetActiveSafety<ExButton>(m_btnBattleUser, true);
                Utils.SetActiveSafety<UILabel>(m_labelBattleUserCDTime, false);
            }
            else
            {
                Utils.SetActiveSafety<ExButton>(m_btnBattleUser, false);
                Utils.SetActiveSafety<UILabel>(m_labelBattleUserCDTime, true);

                int nHour = nLeftTime / 3600;
                bool isHourShow = false;
                if (nHour > 0) isHourShow = true;
                string colorTime = Utils.FormatString("[a2ff00]", Utils.FormatTimeBySec(nLeftTime, ":", isHourShow, false, true));
                m_labelBattleUserCDTime.text = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("arena_battle_cd_time", colorTime));
            }
        }
        else
        {
            Utils.SetActiveSafety<ExButton>(m_btnBattleUser, true);
            Utils.SetActiveSafety<UILabel>(m_labelBattleUserCDTime, false);
        }

        // 活动结束
        int nStatus = CData.corps.GetCorpResBossStatus();
        // Status 0 or 2 is the same pair CheckActifyEnd treats as the event being over. The
        // buttons are greyed rather than hidden, so they stay visible next to the end dialog.
        if ((nStatus == 2) || (nStatus == 0))
        {
            m_btnBattleBoss.isGrayModel = true;
            m_btnBattleUser.isGrayModel = true;

            // 弹出提示
            CheckActifyEnd();
        }
    }

    /// <summary>
    /// Reads the remaining event seconds from CData.corps each tick and always formats them with an
    /// hour field.
    /// </summary>
    void UpdateActivyTime()
    {
        int lefttime = CData.corps.GetCorpResBossLastTime();
        m_labelLastTime.text = Utils.FormatTimeBySec(lefttime, ":", true, true);
    }

    /// <summary>
    /// Polls boss life after a delay that depends on the life fraction. Above
    /// CStageDefine.UI_BOSS_FAST_LIFE_SCALE the delay is UI_BOSS_CHECK_LIST_TIME, and at or below
    /// it the delay is UI_BOSS_CHECK_LIST_TIME_FAST. Each poll also calls UpdateMessage, so score
    /// and rank data are re-queried for the selected tab at the same rate.
    /// </summary>
    void CheckUpdateBossInfo()
    {
        if (m_lastQualityTime == 0f) m_lastQualityTime = Time.time;

        float fBossCurrentLifeScale = CData.corps.GetCorpResBossCurrentLife() * 1f / CData.corps.GetCorpResBossMaxLife() * 1f;
        float fDelayTime = fBossCurrentLifeScale > CStageDefine.UI_BOSS_FAST_LIFE_SCALE ? CStageDefine.UI_BOSS_CHECK_LIST_TIME : CStageDefine.UI_BOSS_CHECK_LIST_TIME_FAST;
        if (( Time.time - m_lastQualityTime) > fDelayTime)
        {
            m_lastQualityTime = Time.time;
            CData.corps.QueryCorpResBossLifeInfo();
            UpdateMessage();
        }
    }

    /// <summary>
    /// On each load completion of this panel, it first checks whether the event is over. If it is,
    /// the end dialog is shown and nothing is drawn. On the first load only, while the mode is
    /// still NONE, the user tab is selected and boss life, boss appearance and both cooldowns are
    /// queried. Later loads skip the queries but always redraw through InitScreen.
    /// </summary>
    object OnLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_CORP_RES_BOSS_PANEL )
        {
            if (!CheckActifyEnd())
            {
                if (m_nRankDisplayModel == NONE)
                {
                    m_nRankDisplayModel = RANK_MODEL_USER;

                    CData.corps.QueryCorpResBossLifeInfo();
                    CData.corps.QueryCorpResBossAppear();
                    CData.corps.QueryResBossBattleBossCDTime();
                    CData.corps.QueryResBossBattleUserCDTime();
                }

                InitScreen();
            }
        }
        return null;
    }

    object OnShowUIEvent(params object[] objs)
    {
        int uiid = EventDispatcher.GetParamValue<int>(0, objs);
        if (uiid == CUIIDDefine.UI_CORP_RES_BOSS_PANEL)
        {
            // Calls DestroyUIByType for both the normal and the top UI types with this panel's ID
            // before the avatar is requested.
            CUIManager.singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL, CUIIDDefine.UI_CORP_RES_BOSS_PANEL);
            CUIManager.singleton.DestroyUIByType(UI_TYPE.UI_TYPE_TOP, CUIIDDefine.UI_CORP_RES_BOSS_PANEL);
            ShowRoleModel();
        }

        return null;
    }

    /// <summary>
    /// Re-sends the avatar request when this panel is asked to update, for example after returning
    /// to it, since OnDisable hid the avatar.
    /// </summary>
    object OnUpdateUI(params object[] objs)
    {
        int uiid = EventDispatcher.GetParamValue<int>(0, objs);
        if (uiid == CUIIDDefine.UI_CORP_RES_BOSS_PANEL)
        {
            ShowRoleModel();
        }

        return null;
    }

    /// <summary>
    /// Redraws every section from the data CData.corps already holds. UpdateSelectPage also sends
    /// new queries for the selected tab, and their replies redraw the score text and rank list
    /// through the sync handlers.
    /// </summary>
    void InitScreen()
    {
        m_chatModel.UpdateChatInfo();
        UpdateSelectPage();
        UpdateCorpBossStatus();
        UpdateRankData();
        UpdateScoreData();
        UpdateActivyTime();
        UpdateCDTimes();
    }

    /// <summary>
    /// Matches the current duplicate ID against the three configured boss IDs to pick the model,
    /// weapon effect and name sprite. When the ID is 0, the name sprite stays hidden and no avatar
    /// event is sent. When it is positive but matches none of the three, the sprite also stays
    /// hidden and nothing is sent, because nModelID remains 0.
    /// </summary>
    void ShowRoleModel()
    {
        Utils.SetActiveSafety<UISprite>(m_sprBossName, false);
        int nDuplicateId = CData.corps.GetCorpResBossDuplicateID();
        if (nDuplicateId > 0)
        {
            int nModelID = 0;
            int nWeaponID = 0;
            if (nDuplicateId == CConfig.Config.socialFamilyResBoss_1_DuplicateID)
            {
                nModelID = CConfig.Config.socialFamilyResBoss_1_Model;
                nWeaponID = CConfig.Config.socialFamilyResBoss_1_Weapon_Effect;

                Utils.SetActiveSafety<UISprite>(m_sprBossName, true);
                m_sprBossName.spriteName = "boss_1";
            }
            else if(nDuplicateId == CConfig.Config.socialFamilyResBoss_2_DuplicateID)
            {
                nModelID = CConfig.Config.socialFamilyResBoss_2_Model;
                nWeaponID = CConfig.Config.socialFamilyResBoss_2_Weapon_Effect;

                Utils.SetActiveSafety<UISprite>(m_sprBossName, true);
                m_sprBossName.spriteName = "boss_2";
            }
            else if (nDuplicateId == CConfig.Config.socialFamilyResBoss_3_DuplicateID)
            {
                nModelID = CConfig.Config.socialFamilyResBoss_3_Model;
                nWeaponID = CConfig.Config.socialFamilyResBoss_3_Weapon_Effect;

                Utils.SetActiveSafety<UISprite>(m_sprBossName, true);
                m_sprBossName.spriteName = "boss_3";
            }

            m_sprBossName.MakePixelPerfect();

            if (nModelID > 0)
            {
                // The avatar itself is shown by whichever listener handles this event. This panel
                // only hides it again through OnDisable.
                EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleCorpResBoss", nModelID, nWeaponID);
            }
        }
    }

    object OnGetCorpResBossInfoEvent(params object[] objs)
    {
        UpdateCorpBossStatus();

        return null;
    }

    /// <summary>
    /// Empties the health bar and label as soon as the boss dies, instead of waiting for the next
    /// life poll.
    /// </summary>
    object OnGetCorpResBossDieEvent(params object[] objs)
    {
        m_barBossHP.value = 0f;
        m_labelBossHP.text = string.Empty;
        return null;
    }
    
    /// <summary>
    /// Both score sync events redraw only the short feed. Which list is read depends on the current
    /// tab, so a reply for the other side still rewrites the text from the selected side's data.
    /// </summary>
    object OnQueryUserCorpsResourceSyncEvent(params object[] objs)
    {
        UpdateScoreData();
        return null;
    }

    object OnQueryCorpsResourceSyncEvent(params object[] objs)
    {
        UpdateScoreData();

        return null;
    }

    object OnQueryUserCorpsResourceRankSyncEvent(params object[] objs)
    {
        UpdateRankData();

        return null;
    }

    object OnQueryCorpsResourceRankSyncEvent(params object[] objs)
    {
        UpdateRankData();

        return null;
    }

    /// <summary>
    /// The sync event carries no time value. The cooldown start is recorded as the server time when
    /// the event arrives.
    /// </summary>
    object OnSyncCorpResBossBattleBossCDTimeEvent(params object[] objs)
    {
        m_nBattleBossCDTimeStamp = Utils.GetServerTimeStamp();
        return null;
    }

    object OnSyncCorpResBossBattleUserCDTimeEvent(params object[] objs)
    {
        m_nBattleUserCDTimeStamp = Utils.GetServerTimeStamp();
        return null;
    }

    /// <summary>
    /// A score change only sends new queries. The redraw happens when the resource and rank sync
    /// events come back.
    /// </summary>
    object OnSyncInfoEvent(params object[] objs)
    {
        UpdateMessage();

        return null;
    }

    /// <summary>
    /// Queries both the score feed and the rank list for the selected side only. In NONE mode
    /// nothing is sent.
    /// </summary>
    void UpdateMessage()
    {
        if (m_nRankDisplayModel == RANK_MODEL_USER)
        {
            CData.corps.QueryUserCorpsResourceInfo();
            CData.corps.QueryUserCorpsResourceRankInfo();
        }
        // 军团
        else if (m_nRankDisplayModel == RANK_MODEL_CORP)
        {
            CData.corps.QueryCorpResourceInfo();
            CData.corps.QueryCorpsResourceRankInfo();
        }
    }

    /// <summary>
    /// Returns true when status is 0 or 2, and shows an OK-only dialog whose callback pops this
    /// panel. The dialog is skipped while a common confirm panel is already open. That matters
    /// because UpdateCDTimes calls this every timer tick once the event is over.
    /// </summary>
    bool CheckActifyEnd()
    {
        int nStatus = CData.corps.GetCorpResBossStatus();
        if ((nStatus == 2) || ( nStatus == 0))
        {
            GameObject tipPanel = CUIManager.singleton.GetUIPanelByID(CUIIDDefine.UI_COMMON_CONFIRM_PANEL_ID);
            if (tipPanel == null)
            {
                string strCaption = CConfig.CString.GetStr("comm_prompt");
                string strTip = CConfig.CString.GetStr("corps_res_boss_actify_end_tip");
                CUIPanelContral.ShowConfirmDialogOnlyOK(strCaption, strTip, OnClosePanelEvent);
            }

            return true;
        }

        return false;
    }

    void OnClosePanelEvent()
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    /// <summary>
    /// Finds each widget by its path under this transform, so the paths must match the prefab
    /// hierarchy. It clears texts and hides the battle buttons, cooldown labels, both sub panels
    /// and both rank lists until data arrives. It wires the click handlers and starts the timer.
    /// The first UpdateCDTimes then shows whichever battle button has no running cooldown.
    /// </summary>
    void CreateUI()
    {
        m_bCreateUI = true;

        // 上面板
        Utils.AttachComponentByPath<ExButton>(ref m_btnHelp, transform, "MainInfoPanel/BossInfo/btnHelp", false, true);

        Utils.AttachComponentByPath<UIProgressBar>(ref m_barBossHP, transform, "MainInfoPanel/BossInfo/hpBar", false, true);
        Utils.AttachComponentByPath<UISprite>(ref m_sprBossName, transform, "MainInfoPanel/BossInfo/sprName", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelBossHP, transform, "MainInfoPanel/BossInfo/hpBar/txtValue", false, true);
        Utils.SetActiveSafety<UISprite>(m_sprBossName, false);
        m_labelBossHP.text = string.Empty;
        m_barBossHP.value = 0f;
        Utils.UIOnClick(m_btnHelp.gameObject, OnBtnHelpClickEvent, true);

        // 表格
        Utils.AttachComponentByPath<ExButton>(ref m_btnMyScore, transform, "MainInfoPanel/ScoreRank/TopBtnList/BtnUser", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelMyScore, transform, "MainInfoPanel/ScoreRank/TopBtnList/BtnUser/Label", false, true);
        Utils.AttachComponentByPath<UISprite>(ref m_sprSelectMyScore, transform, "MainInfoPanel/ScoreRank/TopBtnList/BtnUser/select", false, true);

        Utils.AttachComponentByPath<ExButton>(ref m_btnCorpScore, transform, "MainInfoPanel/ScoreRank/TopBtnList/BtnCorp", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelCorpScore, transform, "MainInfoPanel/ScoreRank/TopBtnList/BtnCorp/Label", false, true);
        Utils.AttachComponentByPath<UISprite>(ref m_sprSelectCorpScore, transform, "MainInfoPanel/ScoreRank/TopBtnList/BtnCorp/select", false, true);

        Utils.UIOnClick(m_btnMyScore.gameObject, OnMyScoreClickEvent, true);
        Utils.UIOnClick(m_btnCorpScore.gameObject, OnCorpScoreClickEvent, true);

        Utils.AttachComponentByPath<ExButton>(ref m_btnBattleInfo, transform, "MainInfoPanel/ScoreRank/BattleInfo/BtnInfo", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelBattleInfo, transform, "MainInfoPanel/ScoreRank/BattleInfo/txtInfo", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelNoBattleInfoTip, transform, "MainInfoPanel/ScoreRank/BattleInfo/txtNoInfoTip", false, true);
        Utils.SetActiveSafety<UILabel>(m_labelNoBattleInfoTip, false);
        m_labelBattleInfo.text = string.Empty;
        Utils.UIOnClick(m_btnBattleInfo.gameObject, OnBattleInfoClickEvent, true);

        Utils.AttachComponentByPath<UILabel>(ref m_labelLastTime, transform, "MainInfoPanel/ScoreRank/ActionButtons/txtLastTime", false, true);

        Utils.AttachComponentByPath<ExButton>(ref m_btnBattleUser, transform, "MainInfoPanel/ScoreRank/ActionButtons/BtnBattleUser", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelBattleUserCDTime, transform, "MainInfoPanel/ScoreRank/ActionButtons/txtUserDelayTime", false, true);
        Utils.AttachComponentByPath<ExButton>(ref m_btnBattleUserCDClear, transform, "MainInfoPanel/ScoreRank/ActionButtons/txtUserDelayTime/BtnClearCDTime", false, true);

        Utils.AttachComponentByPath<ExButton>(ref m_btnBattleBoss, transform, "MainInfoPanel/ScoreRank/ActionButtons/BtnBattleBoss", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelBattleBossCDTime, transform, "MainInfoPanel/ScoreRank/ActionButtons/txtBossDelayTime", false, true);
        Utils.AttachComponentByPath<ExButton>(ref m_btnBattleBossCDClear, transform, "MainInfoPanel/ScoreRank/ActionButtons/txtBossDelayTime/BtnClearCDTime", false, true);

        Utils.SetActiveSafety<ExButton>(m_btnBattleUser, false);
        Utils.SetActiveSafety<ExButton>(m_btnBattleBoss, false);
        Utils.SetActiveSafety<UILabel>(m_labelBattleUserCDTime, false);
        Utils.SetActiveSafety<ExButton>(m_btnBattleUserCDClear, false);
        Utils.SetActiveSafety<UILabel>(m_labelBattleBossCDTime, false);
        Utils.SetActiveSafety<ExButton>(m_btnBattleBossCDClear, false);

        Utils.UIOnClick(m_btnBattleUser.gameObject, OnBtnBattleUserClickEvent, true);
        Utils.UIOnClick(m_btnBattleBoss.gameObject, OnBtnBattleBossClickEvent, true);
        Utils.UIOnClick(m_btnBattleUserCDClear.gameObject, OnBtnBattleUserCDClearClickEvent, true);
        Utils.UIOnClick(m_btnBattleBossCDClear.gameObject, OnBtnBattleBossCDClearClickEvent, true);

        m_labelLastTime.text = string.Empty;
        m_labelBattleUserCDTime.text = string.Empty;
        m_labelBattleBossCDTime.text = string.Empty;

        // 详细弹框
        Utils.AttachComponentByPath<CorpResBossSubBattleInfoPanel>(ref m_subBattleInfoPanel, transform, "BattleInfoPanel", false, true);
        Utils.AttachComponentByPath<CorpResBossSubScoreBattlePanel>(ref m_subScoreBattlePanel, transform, "ScoreBattlePanel", false, true);

        // 排名面板
        Utils.AttachComponentByPath<CorpResBossSubScorePlayerList>(ref m_subPlayerScoreList, transform, "MainInfoPanel/ScoreRank/PlayerScoreList", false, true);
        Utils.AttachComponentByPath<CorpResBossSubScoreCorpList>(ref m_subCorpScoreList, transform, "MainInfoPanel/ScoreRank/CorpScoreList", false, true);

        Utils.SetActiveSafety<CorpResBossSubBattleInfoPanel>(m_subBattleInfoPanel, false);
        Utils.SetActiveSafety<CorpResBossSubScoreBattlePanel>(m_subScoreBattlePanel, false);
        Utils.SetActiveSafety<CorpResBossSubScorePlayerList>(m_subPlayerScoreList, false);
        Utils.SetActiveSafety<CorpResBossSubScoreCorpList>(m_subCorpScoreList, false);

        // Update begins its periodic refresh from this point.
        timerCheck.Startup(1f);

        Utils.AttachComponentByPath<UIChatModel>(ref m_chatModel, transform, "BottomLeftContainer/UIChatModel", false, true);
    }

    void OnBtnHelpClickEvent(GameObject go)
    {
        CUIPanelContral.ShowHelpPanel(4023);
    }

    /// <summary>
    /// Switching tabs sets the mode first, because every following call reads it. The selection,
    /// score text and rank list are then redrawn from cached data, and new queries for that side
    /// are sent.
    /// </summary>
    void OnMyScoreClickEvent(GameObject go)
    {
        m_nRankDisplayModel = RANK_MODEL_USER;
        UpdateSelectPage();
        UpdateScoreData();
        UpdateRankData();
    }

    void OnCorpScoreClickEvent(GameObject go)
    {
        m_nRankDisplayModel = RANK_MODEL_CORP;
        UpdateSelectPage();
        UpdateScoreData();
        UpdateRankData();
    }

    void OnBattleInfoClickEvent(GameObject go)
    {
        m_subBattleInfoPanel.ShowPanel();
    }

    void OnBtnBattleUserClickEvent(GameObject go)
    {
        m_subScoreBattlePanel.ShowPanel();
    }

    /// <summary>
    /// Entry is allowed only at status 1. The cooldown is recomputed here because the button state
    /// can lag by up to one timer tick. With no cooldown running, the timestamp is 0, so the
    /// elapsed value is the whole server timestamp and the remainder is far below zero, which
    /// passes the check.
    /// </summary>
    void OnBtnBattleBossClickEvent(GameObject go)
    {
        int nStatus = CData.corps.GetCorpResBossStatus();
        if (nStatus == 1)
        {
            //检查boss的CD
            int nMaxTime = CData.corps.GetResBossBattleBossCDTime();
            int nLeftTime = nMaxTime - (Utils.GetServerTimeStamp() - m_nBattleBossCDTimeStamp);
            if (nLeftTime <= 0)
            {
                //检查队伍中是否有至少一个真实玩家。
                if (!( CData.role.HaveDuplicateAttRole() ))
                {
                    CUIPanelContral.ShowTipByKey("not_engough_role");
                    return;
                }

                CData.corps.EnterCorpResBossBattle();
            }
            else
            {
                CUIPanelContral.ShowTipByKey("arena_battle_cd_time_enough");
            }
        }
    }

    void OnBtnBattleUserCDClearClickEvent(GameObject go)
    {

    }

    void OnBtnBattleBossCDClearClickEvent(GameObject go)
    {

    }

    /// <summary>
    /// Builds the widgets first if needed, because the selection sprites and rank lists are used
    /// directly below. It then marks the chosen tab, shows only that tab's list and queries its
    /// data.
    /// </summary>
    void UpdateSelectPage()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        m_sprSelectMyScore.spriteName = (m_nRankDisplayModel == RANK_MODEL_USER) ? "sChoose" : "sUnChoose";
        m_sprSelectCorpScore.spriteName = (m_nRankDisplayModel == RANK_MODEL_CORP) ? "sChoose" : "sUnChoose";

        Utils.SetActiveSafety<CorpResBossSubScorePlayerList>(m_subPlayerScoreList, (m_nRankDisplayModel == RANK_MODEL_USER));
        Utils.SetActiveSafety<CorpResBossSubScoreCorpList>(m_subCorpScoreList, (m_nRankDisplayModel == RANK_MODEL_CORP));

        UpdateMessage();
    }

    /// <summary>
    /// The life fraction is clamped to the range 0 to 1. The label shows it as a percentage
    /// truncated to two decimals. For example, 3 of 8 life gives 0.375, which scales to 3750 and is
    /// shown as 37.5%.
    /// </summary>
    void UpdateCorpBossStatus()
    {
        float fBossLifeProgress = CData.corps.GetCorpResBossCurrentLife() * 1f / CData.corps.GetCorpResBossMaxLife() * 1f;
        fBossLifeProgress = fBossLifeProgress < 0f ? 0f : fBossLifeProgress > 1f ? 1f : fBossLifeProgress;
        m_barBossHP.value = fBossLifeProgress;
        m_labelBossHP.text = Utils.FormatString((int)(fBossLifeProgress * 10000f) / 100f, "%");

        // Every status update also runs the end-of-event check, which can raise the closing
        // dialog.
        CheckActifyEnd();
    }

    /// <summary>
    /// Fills the feed with at most MAX_INFO_LINE recent entries for the selected side. The no-info
    /// tip shows when the text is empty, which is also the case in NONE mode.
    /// </summary>
    void UpdateScoreData()
    {
        string strTips = string.Empty;
        if (m_nRankDisplayModel == RANK_MODEL_USER)
        {
            strTips = CData.corps.GetLastUserCorpsResourceList(MAX_INFO_LINE);
        }
        else if (m_nRankDisplayModel == RANK_MODEL_CORP)
        {
            strTips = CData.corps.GetLastCorpsResourceList(MAX_INFO_LINE);
        }

        m_labelBattleInfo.text = strTips;
        Utils.SetActiveSafety<UILabel>(m_labelNoBattleInfoTip, (strTips.Length == 0));
    }

    /// <summary>
    /// Only the visible rank list is redrawn. The hidden one is refreshed when its tab is chosen.
    /// </summary>
    void UpdateRankData()
    {
        if (m_nRankDisplayModel == RANK_MODEL_USER)
        {
            m_subPlayerScoreList.UpdateDisplay();
        }
        else if (m_nRankDisplayModel == RANK_MODEL_CORP)
        {
            m_subCorpScoreList.UpdateDisplay();
        }
    }
}
