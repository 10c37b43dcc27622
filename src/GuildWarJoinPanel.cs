/*
 * Shows a guild-war panel where a player picks whether to join the corps' attack castle or its own
 * defended castle, and where a leader or vice leader can set the corps-wide strategy flag. The
 * show event seeds both the personal choice (m_nState) and the strategy (m_nFlag), forcing them to
 * whichever castle exists, and UpdateUIData then derives m_nCastleID and both labels from m_nFlag.
 * While the panel is active and m_nCastleID is nonzero, Update can re-query that castle on each
 * timer timeout, and the query event reloads m_nFlag from guild-war data and redraws. The join
 * button reads m_nState, not m_nFlag, to choose the castle to enter.
 */
using UnityEngine;

public class GuildWarJoinPanel : MonoBehaviour
{
    public const int    THEME_STATE_ATTACK                              = 1;
    public const int    THEME_STATE_DEFEND                              = 2;

    /// <summary>
    /// Interval passed to m_checkTimer.Startup each time the panel is shown; Update only checks for
    /// a refresh when that timer reports a timeout.
    /// </summary>
    private const float CHECK_TIME                                      = 1f;

    /// <summary>
    /// Values compared with CData.corps.GetMyPosition(); only these two positions see the strategy
    /// controls and can change m_nFlag.
    /// </summary>
    private const int   POSITION_LEADER                                 = 1;
    private const int   POSITION_VICE_LEADER                            = 2;

    private UILabel m_lableAttackName;
    private UILabel m_lableDefendName;

    private GameObject m_goAttackSelect;
    private GameObject m_goDefendSelect;

    private GameObject m_goAttackStrategy;
    private GameObject m_goAttackStrategySelect;
    private GameObject m_goAttackStrategyBg;
    private GameObject m_goDefendStrategy;
    private GameObject m_goDefendStrategySelect;
    private GameObject m_goDefendStrategyBg;

    private GameObject m_goAttackType;
    private GameObject m_goDefendType;

    private int m_nState = THEME_STATE_ATTACK;                              // 申请的目标主题状态
    private int m_nFlag = THEME_STATE_ATTACK;                               // 当前的主题状态
    /// <summary>
    /// Castle that Update re-queries; UpdateUIData sets it from m_nFlag, OnClickBtnBattle
    /// overwrites it from m_nState, and a value of 0 stops the polling.
    /// </summary>
    private int m_nCastleID;
    /// <summary>
    /// Compared with server time in Update; UpdateUIData resets it to 0.
    /// </summary>
    private int m_nTimeStamp;
    /// <summary>
    /// Cached corps position, refreshed only by UpdateUIData and read by the strategy click
    /// handlers.
    /// </summary>
    private int m_myPosition;

    private CTimer m_checkTimer = new CTimer();                             // 定时检查主题状态

    private void Awake()
    {
        CreateUI();
        // Hidden right after building, so the panel becomes visible only through the show event
        // registered next.
        CloseMe();
        EventDispatcher.GameWorld.Regist("event_show_guild_war_joint_panel", OnEventShowJointWarPanel);
        EventDispatcher.GameWorld.Regist("event_query_single_corps_single_castles_list_info", OnEventQuerySingleCastle);
    }

    private void OnDestroy()
    {
        // Mirrors the registrations in Awake so neither event reaches this panel after it is
        // destroyed.
        EventDispatcher.GameWorld.UnRegist("event_show_guild_war_joint_panel", OnEventShowJointWarPanel);
        EventDispatcher.GameWorld.UnRegist("event_query_single_corps_single_castles_list_info", OnEventQuerySingleCastle);
    }

    private void Update()
    {
        // All three conditions must hold: a hidden panel or a zero castle ID does no polling.
        if(gameObject.activeInHierarchy && m_nCastleID != 0 && m_checkTimer.IsTimeOut())
        {
            // The timer is advanced on every timeout, whether or not a query is sent below.
            m_checkTimer.ToNextTime();
            // Example: server time 1000, m_nTimeStamp 940 and nCorpsCastleRefreshTime 30 give |60|
            // > 30, so the castle is queried again.
            if (Mathf.Abs(Utils.GetServerTimeStamp() - m_nTimeStamp) > CConfig.Config.nCorpsCastleRefreshTime)
            {
                CData.guildwar.QuerySingleCorpsCastleInfo(m_nCastleID);
            }
        }
    }

    private void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_lableAttackName, transform, "attack/name");
        Utils.AttachComponentByPath(ref m_lableDefendName, transform, "defend/name");

        // The mask closes the panel; the attack and defend backgrounds change only the personal
        // choice, the Strategy backgrounds change the corps flag, and BtnJoin tries to enter the
        // battle map.
        Utils.UIOnClick(gameObject, "Mask", OnClickBtnClose);
        Utils.UIOnClick(gameObject, "attack/bg", OnClickBtnAttack);
        Utils.UIOnClick(gameObject, "defend/bg", OnClickBtnDefend);
        Utils.UIOnClick(gameObject, "attack/Strategy/bg", OnClickTypeAttack);
        Utils.UIOnClick(gameObject, "defend/Strategy/bg", OnClickTypeDefend);
        Utils.UIOnClick(gameObject, "BtnJoin", OnClickBtnBattle);

        m_goAttackSelect = transform.FindChild("attack/select").gameObject;
        m_goDefendSelect = transform.FindChild("defend/select").gameObject;

        // Both Strategy groups stay hidden until UpdateUIData shows them for a leader or vice
        // leader.
        m_goAttackStrategy = transform.FindChild("attack/Strategy").gameObject;
        m_goAttackStrategy.SetActive(false);
        m_goDefendStrategy = transform.FindChild("defend/Strategy").gameObject;
        m_goDefendStrategy.SetActive(false);

        m_goAttackStrategySelect = m_goAttackStrategy.transform.FindChild("select").gameObject;
        m_goAttackStrategySelect.SetActive(false);
        m_goDefendStrategySelect = m_goDefendStrategy.transform.FindChild("select").gameObject;
        m_goDefendStrategySelect.SetActive(false);

        // The strategy highlight is clickable too and routes to the same handlers as the Strategy
        // background, so a click on either area has the same effect.
        UIEventListener.Get(m_goAttackStrategySelect).onClick = OnClickTypeAttack;
        UIEventListener.Get(m_goDefendStrategySelect).onClick = OnClickTypeDefend;

        m_goAttackType = transform.FindChild("attack/type").gameObject;
        m_goDefendType = transform.FindChild("defend/type").gameObject;
    }

    private void CloseMe()
    {
        Utils.SetActiveSafety(gameObject, false);
    }

    private object OnEventShowJointWarPanel(params object[] objs)
    {
        // The requested theme from the event first sets both the personal choice and the strategy;
        // the strategy is then forced to whichever castle actually exists, and the personal choice follows it.
        m_nFlag = EventDispatcher.GetParamValue<int>(0, objs);
        m_nState = m_nFlag;
        // With neither castle set, the tip is shown and the method returns before the panel is
        // activated, so it stays hidden and both fields keep the requested value.
        if (CData.guildwar.nCorpTargetCastleID == 0 && CData.guildwar.nCorpCastleID == 0)
        {
            CUIPanelContral.ShowTipByKey("guild_war_join_battle_fail_no_castle");
            return null;
        }

        // Example: a request for attack while only nCorpCastleID is set turns both the flag and
        // the choice into defend; with both castles set the request stands.
        if (CData.guildwar.nCorpTargetCastleID == 0)
        {
            m_nFlag = THEME_STATE_DEFEND;
        }
        else if (CData.guildwar.nCorpCastleID == 0)
        {
            m_nFlag = THEME_STATE_ATTACK;
        }
        m_nState = m_nFlag;

        Utils.SetActiveSafety(gameObject, true);
        // Clearing before Startup restarts the polling interval on every showing.
        m_checkTimer.Clear();
        m_checkTimer.Startup(CHECK_TIME);
        // Only the chosen side's castle is queried here, and only when its ID is nonzero; the
        // selection highlight, strategy marker and type icon are all set to that side.
        if (m_nFlag == THEME_STATE_ATTACK)
        {
            if (CData.guildwar.nCorpTargetCastleID != 0)
            {
                CData.guildwar.QuerySingleCorpsCastleInfo(CData.guildwar.nCorpTargetCastleID);
            }
            Utils.SetActiveSafety(m_goAttackType, true);
            Utils.SetActiveSafety(m_goDefendType, false);
            Utils.SetActiveSafety(m_goAttackSelect, true);
            Utils.SetActiveSafety(m_goDefendSelect, false);
            Utils.SetActiveSafety(m_goAttackStrategySelect, true);
            Utils.SetActiveSafety(m_goDefendStrategySelect, false);
        }
        else if (m_nFlag == THEME_STATE_DEFEND)
        {
            if (CData.guildwar.nCorpCastleID != 0)
            {
                CData.guildwar.QuerySingleCorpsCastleInfo(CData.guildwar.nCorpCastleID);
            }
            Utils.SetActiveSafety(m_goAttackType, false);
            Utils.SetActiveSafety(m_goDefendType, true);
            Utils.SetActiveSafety(m_goAttackSelect, false);
            Utils.SetActiveSafety(m_goDefendSelect, true);
            Utils.SetActiveSafety(m_goAttackStrategySelect, false);
            Utils.SetActiveSafety(m_goDefendStrategySelect, true);
        }
        UpdateUIData();
        return null;
    }

    private object OnEventQuerySingleCastle(params object[] objs)
    {
        // Results are ignored while the panel is hidden; when it is shown, the corps flag from
        // guild-war data replaces m_nFlag, but m_nState, the player's own choice, stays as it was.
        if (gameObject.activeInHierarchy)
        {
            m_nFlag = CData.guildwar.ucGuildWarOccupyFlag;
            UpdateUIData();
        }
        return null;
    }

    /// <summary>
    /// Changes only m_nState and its highlight; nothing is sent, and the choice matters only when
    /// BtnJoin is pressed. Without an attack target, a tip is shown and the choice stays.
    /// </summary>
    private void OnClickBtnAttack(GameObject go)
    {
        if (CData.guildwar.nCorpTargetCastleID == 0)
        {
            CUIPanelContral.ShowTipByKey("guild_war_no_attack_target");
            return ;
        }
        if (m_nState != THEME_STATE_ATTACK)
        {
            m_nState = THEME_STATE_ATTACK;
            Utils.SetActiveSafety(m_goAttackSelect, true);
            Utils.SetActiveSafety(m_goDefendSelect, false);
        }
    }

    /// <summary>
    /// Defend counterpart of OnClickBtnAttack; it requires the corps' own castle instead of an
    /// attack target.
    /// </summary>
    private void OnClickBtnDefend(GameObject go)
    {
        if (CData.guildwar.nCorpCastleID == 0)
        {
            CUIPanelContral.ShowTipByKey("guild_war_no_defend_target");
            return ;
        }
        if (m_nState != THEME_STATE_DEFEND)
        {
            m_nState = THEME_STATE_DEFEND;
            Utils.SetActiveSafety(m_goAttackSelect, false);
            Utils.SetActiveSafety(m_goDefendSelect, true);
        }
    }

    /// <summary>
    /// Changes the corps-wide strategy. A member who is not leader or vice leader gets no effect
    /// and no tip, and a click on the side that is already active sends nothing. Otherwise m_nFlag,
    /// the strategy marker and the type icon switch to attack, and SetCorpsCastleFlag reports the
    /// change.
    /// </summary>
    private void OnClickTypeAttack(GameObject go)
    {
        if (CData.guildwar.nCorpTargetCastleID == 0)
        {
            CUIPanelContral.ShowTipByKey("guild_war_no_attack_target");
            return;
        }
        // Uses the position cached by UpdateUIData, so a change of position takes effect only
        // after the next refresh.
        if (m_myPosition == POSITION_LEADER || m_myPosition == POSITION_VICE_LEADER)
        {
            if (m_nFlag != THEME_STATE_ATTACK)
            {
                m_nFlag = THEME_STATE_ATTACK;
                Utils.SetActiveSafety(m_goAttackStrategySelect, true);
                Utils.SetActiveSafety(m_goDefendStrategySelect, false);
                CData.guildwar.SetCorpsCastleFlag(THEME_STATE_ATTACK);
                Utils.SetActiveSafety(m_goAttackType, true);
                Utils.SetActiveSafety(m_goDefendType, false);
            }
        }
    }

    /// <summary>
    /// Defend counterpart of OnClickTypeAttack; it needs nCorpCastleID to be set rather than an
    /// attack target.
    /// </summary>
    private void OnClickTypeDefend(GameObject go)
    {
        if (CData.guildwar.nCorpCastleID == 0)
        {
            CUIPanelContral.ShowTipByKey("guild_war_no_defend_target");
            return;
        }
        if (m_myPosition == POSITION_LEADER || m_myPosition == POSITION_VICE_LEADER)
        {
            if (m_nFlag != THEME_STATE_DEFEND)
            {
                m_nFlag = THEME_STATE_DEFEND;
                Utils.SetActiveSafety(m_goAttackStrategySelect, false);
                Utils.SetActiveSafety(m_goDefendStrategySelect, true);
                CData.guildwar.SetCorpsCastleFlag(THEME_STATE_DEFEND);
                Utils.SetActiveSafety(m_goAttackType, false);
                Utils.SetActiveSafety(m_goDefendType, true);
            }
        }
    }

    private void OnClickBtnClose(GameObject go)
    {
        CloseMe();
    }

    /// <summary>
    /// Picks the castle from m_nState, the player's own choice, not from the strategy flag: for
    /// example, m_nState set to defend with nCorpCastleID 5 sets m_nCastleID to 5. The chosen ID
    /// also replaces the one Update polls, so a 0 here stops the polling.
    /// </summary>
    private void OnClickBtnBattle(GameObject go)
    {
        if (m_nState == THEME_STATE_ATTACK)
        {
            m_nCastleID = CData.guildwar.nCorpTargetCastleID;
        }
        else
        {
            m_nCastleID = CData.guildwar.nCorpCastleID;
        }
        if (m_nCastleID != 0)
        {
            // A castle that cannot be joined shows a tip, while a closed guild-war function
            // returns with no tip.
            if (!CData.guildwar.CanJoinBattleByCastleID(m_nCastleID))
            {
                CUIPanelContral.ShowTipByKey("guild_war_has_guard_in_other_castle");
                return ;
            }
            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_GUILD_WAR))
            {
                return ;
            }
            CCorpsCastleUnitConfig castleConfig = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(m_nCastleID);
            // A missing config or a map ID of 0 ends the click silently; otherwise the castle ID
            // is stored globally before EnterMap is called.
            if (castleConfig != null && castleConfig.nMapID != 0)
            {
                CGlobalData.nGuildWarCastleID = m_nCastleID;
                CData.social.EnterMap(castleConfig.nMapID, 0);
            }
        }
    }

    /// <summary>
    /// Rebuilds the panel from m_nFlag and current guild-war data; it leaves the attack and defend
    /// selection highlights alone, since those follow m_nState only.
    /// </summary>
    private void UpdateUIData()
    {
        // m_nTimeStamp stays at 0 for Update's comparison, and m_nCastleID is set again below from
        // the flag.
        m_nCastleID = 0;
        m_nTimeStamp = 0;
        m_myPosition = CData.corps.GetMyPosition();
        // 如果是军团长-设置策略按钮可见状态
        if (m_myPosition == POSITION_LEADER || m_myPosition == POSITION_VICE_LEADER)
        {
            Utils.SetActiveSafety(m_goAttackStrategy, true);
            Utils.SetActiveSafety(m_goDefendStrategy, true);
        }
        else
        {
            Utils.SetActiveSafety(m_goAttackStrategy, false);
            Utils.SetActiveSafety(m_goDefendStrategy, false);
        }
        // Any flag other than attack, including a value read from ucGuildWarOccupyFlag, is treated
        // as defend.
        if (m_nFlag == THEME_STATE_ATTACK)
        {
            m_nCastleID = CData.guildwar.nCorpTargetCastleID;
            Utils.SetActiveSafety(m_goAttackStrategySelect, true);
            Utils.SetActiveSafety(m_goDefendStrategySelect, false);
            Utils.SetActiveSafety(m_goAttackType, true);
            Utils.SetActiveSafety(m_goDefendType, false);
        }
        else
        {
            m_nCastleID = CData.guildwar.nCorpCastleID;
            Utils.SetActiveSafety(m_goAttackStrategySelect, false);
            Utils.SetActiveSafety(m_goDefendStrategySelect, true);
            Utils.SetActiveSafety(m_goAttackType, false);
            Utils.SetActiveSafety(m_goDefendType, true);
        }

        // Both labels are filled whatever the flag is; when no config is found for an ID, the
        // localized comm_key_no text is shown instead of a name.
        CCorpsCastleUnitConfig castleConfig = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(CData.guildwar.nCorpTargetCastleID);
        if (castleConfig != null)
        {
            m_lableAttackName.text = castleConfig.strName;
        }
        else
        {
            m_lableAttackName.text = CConfig.CString.FormatStr("comm_key_no");
        }

        castleConfig = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(CData.guildwar.nCorpCastleID);
        if (castleConfig != null)
        {
            m_lableDefendName.text = castleConfig.strName;
        }
        else
        {
            m_lableDefendName.text = CConfig.CString.FormatStr("comm_key_no");
        }
    }
}
