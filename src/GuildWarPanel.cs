/*
 * Drives the guild-war overview screen: a castle map, the player's own and target castle names, a
 * declare-war hint, an open-time countdown and a battle button. When the UI-complete event reports
 * this panel's UI ID, it builds one map item per configured castle, starts a one-second timer and
 * asks for corps and castle data. The castle-list replies arrive as events, and they refresh the
 * items, the labels and the battle button. The battle button checks the player's corps and castle
 * state, then raises an event with a theme flag that opens GuildWarPanelSubBattlePanel in attack
 * or defend mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildWarPanel : MonoBehaviour
{
    /// <summary>
    /// Interval in seconds for m_timer, so the countdown and the battle-button state are refreshed
    /// once per second.
    /// </summary>
    private const float TICK = 1.0f;
    private readonly Vector3 VEC3_BTN_BATTLE_POS = new Vector3(476, -232, 0);

    /// <summary>
    /// Whether the last UpdateBattleBtn call found the activity open. Update uses it to decide
    /// whether the left-time label shows a countdown or the fighting tip.
    /// </summary>
    private bool m_bBattleOpen = false;

    private GameObject m_goCastleItem;
    private GameObject m_goMap;
    private GameObject m_goSubBattlePanel;

    /// <summary>
    /// Castle map items keyed by castle ID. InitCastles fills it once per ID, and
    /// UpdateSingleCastle looks items up here, so an ID with no item is silently skipped.
    /// </summary>
    private Dictionary<int, GuildWarPanelSubCastleItem> m_dictCastles = new Dictionary<int, GuildWarPanelSubCastleItem>();

    private UILabel m_labelGuildCastle;
    private UILabel m_labelTargetCastle;
    private UILabel m_labelTip;
    private UILabel m_labelOpenTime;
    private UILabel m_labelLeftTime;
    private Transform m_transBtnBattle;
    private GameObject m_BtnEffect; // 特效

    private GuildWarPanelSubCastleInfo m_subCastleInfoPanel;
    private GuildWarPanelSubLink m_subLinkPanel;
    /// <summary>
    /// Cached castle ID list from config. Read it through lstCastleID, not directly.
    /// </summary>
    private List<int> m_lstCastleID;

    private CTimer m_timer = new CTimer();

    /// <summary>
    /// Loads the list lazily. A null or empty cache is fetched again on every access, so an empty
    /// config list is re-queried each time it is read.
    /// </summary>
    private List<int> lstCastleID
    {
        get
        {
            if (m_lstCastleID == null || m_lstCastleID.Count == 0)
            {
                m_lstCastleID = CConfig.CorpsCastle.GetCastleIDList();
            }

            return m_lstCastleID;
        }
    }

    /// <summary>
    /// CreateUI runs before the handlers are registered, so every field they touch is already
    /// bound. OnDestroy removes the same three handlers.
    /// </summary>
    private void Awake()
    {
        CreateUI();

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("event_query_corps_all_castles_list_info", OnEventQueryAllCastle);
        EventDispatcher.GameWorld.Regist("event_query_single_corps_single_castles_list_info", OnEventQuerySingleCastle);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("event_query_corps_all_castles_list_info", OnEventQueryAllCastle);
        EventDispatcher.GameWorld.UnRegist("event_query_single_corps_single_castles_list_info", OnEventQuerySingleCastle);
    }

    /// <summary>
    /// Nothing happens while hidden. Ticks only come from m_timer, which InitScreen starts only on
    /// days the activity is configured to open.
    /// </summary>
    private void Update()
    {
        if (!this.gameObject.activeInHierarchy)
            return;

        if (m_timer.IsTimeOut())
        {
            m_timer.ToNextTime();

            // This runs before the countdown branch so that m_bBattleOpen reflects the current
            // activity state. Once the activity is open, the label keeps the fighting tip written
            // by UpdateBattleBtn instead of a countdown.
            UpdateBattleBtn();

            if (!m_bBattleOpen)
            {
                int nOpenSec = CData.guildwar.GetNextGuildWarActivityOpenSeconds();
                m_labelLeftTime.text = Utils.FormatTimeBySec(nOpenSec, ":", true, true, true);
            }
        }
    }

    /// <summary>
    /// Binds child widgets by hierarchy path and wires click handlers. These paths must match the
    /// panel prefab, or the later field accesses will fail.
    /// </summary>
    private void CreateUI()
    {
        Utils.AttachGameObjectByPath(ref m_goCastleItem, this.transform, "TextureMap/CastleItem");
        // The castle item is a template that InitCastles clones. It is moved to the disabled-load
        // position so the template itself is not shown on the map.
        m_goCastleItem.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        Utils.AttachGameObjectByPath(ref m_goSubBattlePanel, this.transform, "PanelBattle");
        Utils.AttachComponentByPath(ref m_labelGuildCastle, this.transform, "LabelGuildCastle");
        Utils.AttachComponentByPath(ref m_labelTargetCastle, this.transform, "LabelTargetCastle");
        Utils.AttachComponentByPath(ref m_labelTip, this.transform, "LabelTip");
        // The declare tip stays hidden until UpdateDeclareTip decides, after the all-castles reply
        // arrives.
        m_labelTip.alpha = 0;
        Utils.AttachComponentByPath(ref m_transBtnBattle, this.transform, "PanelBtn/BtnBattle");
        m_transBtnBattle.localPosition = VEC3_BTN_BATTLE_POS;
        m_BtnEffect = m_transBtnBattle.FindChild("UI_FanRen").gameObject;
        Utils.AttachComponentByPath(ref m_subCastleInfoPanel, this.transform, "TextureMap/PanelInfo");
        Utils.AttachComponentByPath(ref m_subLinkPanel, this.transform, "TextureMap/Link");
        Utils.AttachComponentByPath(ref m_labelOpenTime, this.transform, "LabelOpenTime");
        Utils.AttachComponentByPath(ref m_labelLeftTime, this.transform, "LabelLeftTime");
        Utils.AttachGameObjectByPath(ref m_goMap, this.transform, "TextureMap");

        Utils.UIOnClick(m_transBtnBattle.gameObject, OnClickBtnBattle);
        Utils.UIOnClick(this.gameObject, "BtnHelp", OnClickBtnHelp);
        Utils.UIOnClick(this.gameObject, "BtnAward", OnClickBtnAward);
    }

    /// <summary>
    /// LoadUIComplete is global, so only this panel's UI ID triggers setup. The screen is built
    /// first, and then the corps detail and all-castles queries are sent. Their replies come back
    /// later as events.
    /// </summary>
    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nUIID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIID == CUIIDDefine.UI_GUILD_WAR_PANEL)
        {
            InitScreen();
            CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
            CData.guildwar.QueryAllCorpsCastleInfo();
        }

        return null;
    }

    /// <summary>
    /// Full refresh once the all-castles list has arrived. The guard-castle query is sent first,
    /// and then every castle item, the declare tip, the castle name labels and the battle button
    /// are redrawn from the current data.
    /// </summary>
    private object OnEventQueryAllCastle(params object[] objs)
    {
        CData.guildwar.QueryHasGuardCastleID();
        UpdateCastles();
        UpdateDeclareTip();
        UpdateCastleTip();
        UpdateBattleBtn();
        return null;
    }

    /// <summary>
    /// A single-castle reply updates only the castle items and the name labels. The declare tip and
    /// battle button are left alone.
    /// </summary>
    private object OnEventQuerySingleCastle(params object[] objs)
    {
        UpdateCastles();
        UpdateCastleTip();
        return null;
    }

    /// <summary>
    /// The checks run in order: the player has a corps, the corps owns or targets a castle, and the
    /// activity is open. Each failure shows its own tip and stops.
    /// </summary>
    private void OnClickBtnBattle(GameObject go)
    {
        if (CData.playerInfo.nCorpsID == 0)
        {
            CUIPanelContral.ShowTipByKey("guild_war_join_fail_no_guild");
            return;
        }

        if (CData.guildwar.nCorpCastleID == 0 && CData.guildwar.nCorpTargetCastleID == 0)
        {
            CUIPanelContral.ShowTipByKey("guild_war_join_battle_fail_no_castle");
            return;
        }

        if (!CData.guildwar.CheckGuildWarActivityOpen())
        {
            CUIPanelContral.ShowTipByKey("guild_war_out_of_time");
            return;
        }

        // The stored occupy flag is the default. Flag 2 is used when the corps only owns a castle,
        // and flag 1 when it only has a target. These match THEME_STATE_DEFEND and
        // THEME_STATE_ATTACK in GuildWarPanelSubBattlePanel, which reads the value as its theme.
        int ucFlag = CData.guildwar.ucGuildWarOccupyFlag;
        {
            if (CData.guildwar.nCorpTargetCastleID == 0 && CData.guildwar.nCorpCastleID != 0)
            {
                ucFlag = 2;
            }

            if (CData.guildwar.nCorpTargetCastleID != 0 && CData.guildwar.nCorpCastleID == 0)
            {
                ucFlag = 1;
            }
        }

        //Do Open Panel
        EventDispatcher.GameWorld.DispatchEvent("event_show_guild_war_joint_panel", ucFlag);
    }

    private void OnClickBtnHelp(GameObject go)
    {
        // show help dialog
        CUIPanelContral.ShowHelpPanel(4024);
    }

    private void OnClickBtnAward(GameObject go)
    {
        CUIPanelContral.ShowGuildWarAwardPanel();
    }

    /// <summary>
    /// Resets and restarts the countdown timer each time the panel loads. The timer starts only if
    /// the first fixed-activity config entry for the guild-war function says it opens today, so on
    /// other days no tick ever runs.
    /// </summary>
    private void InitScreen()
    {
        InitCastles();
        m_labelOpenTime.text = CConfig.CString.GetStr("guild_war_open_time");
        m_timer.Clear();
        List<CFixAcitivityUnitConfig> lstFixConfig = CConfig.fixActivity.GetActivityByFunOpenID(CFunOpenConfig.FUN_TYPE_GUILD_WAR);
        if (lstFixConfig != null && lstFixConfig.Count > 0 && lstFixConfig[0] != null && lstFixConfig[0].IsOpenToday())
            m_timer.Startup(TICK);
    }

    /// <summary>
    /// Clones the template once per configured castle ID under the map and names each clone by its
    /// ID. IDs that already have an item are skipped, so repeated loads add nothing. IDs with no
    /// config, no clone or no item component get no dictionary entry and are never updated.
    /// </summary>
    private void InitCastles()
    {
        if (lstCastleID != null && lstCastleID.Count > 0)
        {
            for (int i = 0; i < lstCastleID.Count; ++i)
            {
                int nCastleID = lstCastleID[i];
                if (m_dictCastles.ContainsKey(nCastleID))
                    continue;

                CCorpsCastleUnitConfig corpsCastleUnitConfig = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(nCastleID);
                if (corpsCastleUnitConfig == null)
                    continue;

                GameObject goNew = NGUITools.AddChild(m_goMap, m_goCastleItem);
                if (goNew == null)
                    continue;

                GuildWarPanelSubCastleItem normalItem = goNew.GetComponent<GuildWarPanelSubCastleItem>();
                if (normalItem == null)
                    continue;

                goNew.name = nCastleID.ToString();
                normalItem.UpdateUIConfig(corpsCastleUnitConfig);

                m_dictCastles.Add(nCastleID, normalItem);
            }
        }
    }

    private void UpdateCastles()
    {
        if (lstCastleID != null && lstCastleID.Count > 0)
        {
            for (int i = 0; i < lstCastleID.Count; ++i)
            {
                UpdateSingleCastle(lstCastleID[i]);
            }
        }
    }

    /// <summary>
    /// Data comes from the cached guild-war store. When it returns null for a castle, that item
    /// keeps its previous display.
    /// </summary>
    private void UpdateSingleCastle(int nCastleID)
    {
        if (!m_dictCastles.ContainsKey(nCastleID) || m_dictCastles[nCastleID] == null)
            return;

        CCorpsCastleUnitData corpsCastleUnitData = CData.guildwar.GetCorpsCastleUnitData(nCastleID);
        if (corpsCastleUnitData == null)
            return;

        m_dictCastles[nCastleID].UpdateUIData(corpsCastleUnitData);
    }

    /// <summary>
    /// The tip is shown only while the activity is closed. Positions 1 and 2 get the select-castle
    /// text, except that a corps whose castle config has level 3 gets the top-level text. Any other
    /// position gets the not-leader text.
    /// </summary>
    private void UpdateDeclareTip()
    {
        if (CData.guildwar.CheckGuildWarActivityOpen())
        {
            m_labelTip.alpha = 0;
        }
        else
        {
            m_labelTip.alpha = 1.0f;
            string strText = string.Empty;
            int nPos = CData.corps.GetMyPosition();
            if (nPos == 1 || nPos == 2)
            {
                strText = CConfig.CString.GetStr("guild_war_select_castle_to_declare_war");
                if (CData.guildwar.nCorpCastleID != 0)
                {
                    CCorpsCastleUnitConfig config = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(CData.guildwar.nCorpCastleID);
                    if (config != null && config.nFrontCastleID == 0)
                    {
                        strText = CConfig.CString.GetStr("guild_war_select_castle_to_declare_war");
                    }

                    if (config != null && config.nLevel == 3)
                    {
                        strText = CConfig.CString.GetStr("guild_war_can_not_declare_war_top_level");
                    }
                }
            }
            else
            {
                strText = CConfig.CString.GetStr("guild_war_can_not_declare_war_not_leader");
            }

            m_labelTip.text = strText;
        }
    }

    /// <summary>
    /// Each label shows the castle's config name. An ID of 0, or one with no config, falls back to
    /// the shared no-target string.
    /// </summary>
    private void UpdateCastleTip()
    {
        CCorpsCastleUnitConfig myCastleUnitConfig = null;
        int nMyCastleID = CData.guildwar.nCorpCastleID;
        if (nMyCastleID != 0)
        {
            myCastleUnitConfig = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(nMyCastleID);
        }

        if (myCastleUnitConfig != null)
        {
            m_labelGuildCastle.text = myCastleUnitConfig.strName;
        }
        else
        {
            m_labelGuildCastle.text = CConfig.CString.GetStr("guild_war_no_traget");
        }

        CCorpsCastleUnitConfig targetCastleUnitConfig = null;
        int nTargetCastleID = CData.guildwar.nCorpTargetCastleID;
        if (nTargetCastleID != 0)
        {
            targetCastleUnitConfig = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(nTargetCastleID);
        }

        if (targetCastleUnitConfig != null)
        {
            m_labelTargetCastle.text = targetCastleUnitConfig.strName;
        }
        else
        {
            m_labelTargetCastle.text = CConfig.CString.GetStr("guild_war_no_traget");
        }
    }

    /// <summary>
    /// The fighting tip is written only on the closed-to-open transition, so it is not rewritten
    /// every tick. While the activity is closed, each call clears the flag and hides the effect,
    /// and Update then writes the countdown.
    /// </summary>
    private void UpdateBattleBtn()
    {
        if (m_transBtnBattle == null)
            return;

        if (CData.guildwar.CheckGuildWarActivityOpen())
        {
            if (!m_bBattleOpen)
            {
                m_bBattleOpen = true;
                Utils.SetActiveSafety(m_BtnEffect, true);
                m_labelLeftTime.text = CConfig.CString.FormatStr("guild_war_is_fighting_tip");
            }
        }
        else
        {
            m_bBattleOpen = false;
            Utils.SetActiveSafety(m_BtnEffect, false);
        }
    }
}
