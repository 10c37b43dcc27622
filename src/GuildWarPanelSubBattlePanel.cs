/*
 * Shows one castle's battle details in a popup, with an attack theme for the corps' target castle
 * and a defend theme for its own castle. The popup hides itself in Awake and is opened by the
 * show-joint-panel event, whose first parameter selects the theme. While visible with a castle
 * chosen, it checks once per second whether that castle's data timestamp is older than the
 * configured refresh time, and if so it asks for fresh data. Replies redraw the data through the
 * single-castle event. The battle button checks eligibility and then enters the castle's map.
 */
using UnityEngine;

public class GuildWarPanelSubBattlePanel : MonoBehaviour
{
    private const string STR_SPRITE_ATTACK = "attack";
    private const string STR_SPRITE_DEFEND = "defend";
    private const float CHECK_TIME = 1f;

    /// <summary>
    /// These values must match the flags GuildWarPanel dispatches with the show-joint-panel event:
    /// 1 for attack, 2 for defend.
    /// </summary>
    public const int THEME_STATE_ATTACK = 1;
    public const int THEME_STATE_DEFEND = 2;
    /// <summary>
    /// Starts at 0. UpdateUITheme treats every value other than THEME_STATE_ATTACK as defend.
    /// </summary>
    private int m_nThemeState = 0;
    /// <summary>
    /// The castle currently displayed, chosen by UpdateUIData from the theme. A value of 0 stops
    /// both the refresh polling and the battle button.
    /// </summary>
    private int m_nCastleID = 0;
    /// <summary>
    /// The server timestamp of the displayed castle's data. It stays 0 when no data is cached, so
    /// the age check in Update triggers on every tick until data arrives.
    /// </summary>
    private int m_nTimeStamp = 0;

    private UISprite m_spriteTheme;
    private UISprite m_spriteBtnAttack;
    private UISprite m_spriteBtnDefend;
    private UILabel m_labelBtnAttackSelect;
    private UILabel m_labelBtnAttackNormal;
    private UILabel m_labelBtnDefendSelect;
    private UILabel m_labelBtnDefendNormal;
    private UILabel m_labelBattleTitle;
    private UILabel m_labelTheme;
    private UILabel m_labelTargetCastle;
    private UILabel m_labelGuild;
    private UILabel m_labelDefendNum;
    private UILabel m_labelBtnBattle;
    /// <summary>
    /// Three wanted-corps rows, filled from the first three entries of the castle's wanted list.
    /// </summary>
    private UILabel[] m_arrLabelGuild = new UILabel[3];
    private UILabel[] m_arrLabelGuildPlayer = new UILabel[3];

    private CTimer m_checkTimer = new CTimer();

    /// <summary>
    /// CloseMe runs in Awake so the popup starts hidden, yet its handlers are still registered and
    /// can open it later.
    /// </summary>
    private void Awake()
    {
        CreateUI();
        CloseMe();

        EventDispatcher.GameWorld.Regist("event_show_guild_war_joint_panel", OnEventShowJointWarPanel);
        EventDispatcher.GameWorld.Regist("event_query_single_corps_single_castles_list_info", OnEventQuerySingleCastle);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("event_show_guild_war_joint_panel", OnEventShowJointWarPanel);
        EventDispatcher.GameWorld.UnRegist("event_query_single_corps_single_castles_list_info", OnEventQuerySingleCastle);
    }

    private void Update()
    {
        if (!this.gameObject.activeInHierarchy)
            return;

        if (m_nCastleID != 0 && m_checkTimer.IsTimeOut())
        {
            m_checkTimer.ToNextTime();

            // For example, with timestamp 1000, server time 1100 and refresh time 60, the
            // difference is 100, which is greater than 60, so a query is sent. Mathf.Abs also
            // triggers a query when the stored stamp is ahead of the server clock.
            if (Mathf.Abs(Utils.GetServerTimeStamp() - m_nTimeStamp) > CConfig.Config.nCorpsCastleRefreshTime)
            {
                CData.guildwar.QuerySingleCorpsCastleInfo(m_nCastleID);
            }
        }
    }

    private void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_spriteTheme, this.transform, "SpriteTheme");
        Utils.AttachComponentByPath(ref m_spriteBtnAttack, this.transform, "BtnAttack");
        Utils.AttachComponentByPath(ref m_spriteBtnDefend, this.transform, "BtnDefend");
        Utils.AttachComponentByPath(ref m_labelBtnAttackSelect, this.transform, "BtnAttack/LabelSelect");
        Utils.AttachComponentByPath(ref m_labelBtnAttackNormal, this.transform, "BtnAttack/LabelNormal");
        Utils.AttachComponentByPath(ref m_labelBtnDefendSelect, this.transform, "BtnDefend/LabelSelect");
        Utils.AttachComponentByPath(ref m_labelBtnDefendNormal, this.transform, "BtnDefend/LabelNormal");
        Utils.AttachComponentByPath(ref m_labelBattleTitle, this.transform, "LabelBattleTitle");
        Utils.AttachComponentByPath(ref m_labelTheme, this.transform, "LabelTheme");
        Utils.AttachComponentByPath(ref m_labelTargetCastle, this.transform, "LabelTargetCastle");
        Utils.AttachComponentByPath(ref m_labelGuild, this.transform, "LabelGuild");
        Utils.AttachComponentByPath(ref m_labelDefendNum, this.transform, "LabelDefenderNum");
        Utils.AttachComponentByPath(ref m_labelBtnBattle, this.transform, "BtnBattle/Label");
        // The child paths are LabelGuild_1 to LabelGuild_3, each with a "LabeNum" child for the
        // attacker count.
        for (int i = 0; i < 3; ++i)
        {
            string strLabelGuildPath = string.Format("LabelGuild_{0}", i + 1);
            string strLabelGuildPlayerPath = string.Format("LabelGuild_{0}/LabeNum", i + 1);
            Utils.AttachComponentByPath(ref m_arrLabelGuild[i], this.transform, strLabelGuildPath);
            Utils.AttachComponentByPath(ref m_arrLabelGuildPlayer[i], this.transform, strLabelGuildPlayerPath);
        }

        Utils.UIOnClick(m_spriteBtnAttack.gameObject, OnClickBtnAttack);
        Utils.UIOnClick(m_spriteBtnDefend.gameObject, OnClickBtnDefend);
        Utils.UIOnClick(this.gameObject, "BtnBattle", OnClickBtnBattle);
        Utils.UIOnClick(this.gameObject, "BtnClose", OnClickBtnClose);
        Utils.UIOnClick(this.gameObject, "Mask", OnClickBtnClose);
    }

    private void CloseMe()
    {
        Utils.SetActiveSafety(gameObject, false);
    }

    private void UpdateUI()
    {
        UpdateUITheme();
        UpdateUIData();
    }

    /// <summary>
    /// Swaps sprites, label visibility and texts between the two tab buttons, so the selected tab
    /// shows its select label and the other tab shows its normal label.
    /// </summary>
    private void UpdateUITheme()
    {
        if (m_nThemeState == THEME_STATE_ATTACK)
        {
            m_spriteBtnAttack.spriteName = "fy2";
            m_labelBtnAttackSelect.alpha = 1f;
            m_labelBtnAttackNormal.alpha = 0f;
            m_spriteBtnDefend.spriteName = "fy3";
            m_labelBtnDefendSelect.alpha = 0f;
            m_labelBtnDefendNormal.alpha = 1f;
            m_spriteTheme.spriteName = STR_SPRITE_ATTACK;
            m_labelTheme.text = CConfig.CString.GetStr("guild_war_join_battle_title_attack");
            m_labelBtnBattle.text = CConfig.CString.GetStr("guild_war_joint_battle_attack");
        }
        else
        {
            m_spriteBtnAttack.spriteName = "fy3";
            m_labelBtnAttackSelect.alpha = 0f;
            m_labelBtnAttackNormal.alpha = 1f;
            m_spriteBtnDefend.spriteName = "fy2";
            m_labelBtnDefendSelect.alpha = 1f;
            m_labelBtnDefendNormal.alpha = 0f;
            m_spriteTheme.spriteName = STR_SPRITE_DEFEND;
            m_labelTheme.text = CConfig.CString.GetStr("guild_war_join_battle_title_defend");
            m_labelBtnBattle.text = CConfig.CString.GetStr("guild_war_joint_battle_defend");
        }
    }

    /// <summary>
    /// The castle ID and timestamp are reset first, and then the castle is picked by theme. When
    /// castle data is missing, the name labels and wanted rows keep their previous text.
    /// </summary>
    private void UpdateUIData()
    {
        m_nCastleID = 0;
        m_nTimeStamp = 0;
        if (m_nThemeState == THEME_STATE_ATTACK)
        {
            m_nCastleID = CData.guildwar.nCorpTargetCastleID;
        }
        else
        {
            m_nCastleID = CData.guildwar.nCorpCastleID;
        }

        if (m_nCastleID != 0)
        {
            CCorpsCastleUnitConfig castleConfig = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(m_nCastleID);
            if (castleConfig != null)
            {
                m_labelBattleTitle.text = CConfig.CString.FormatStr("guild_war_join_battle_title", castleConfig.strName);
            }

            CCorpsCastleUnitData castleData = CData.guildwar.GetCorpsCastleUnitData(m_nCastleID);
            if (castleData != null)
            {
                m_nTimeStamp = castleData.nTimeStamp;

                // A corps ID of 0 means no owner, so guild and defender count show the "none"
                // string. The player's own corps gets one color tag and any other corps gets
                // another.
                if (castleData.n64CorpsID != 0)
                {
                    if (castleData.n64CorpsID == CData.playerInfo.nCorpsID)
                    {
                        if (castleConfig != null)
                        {
                            m_labelTargetCastle.text = Utils.FormatString("[a2ff00]", castleConfig.strName);
                        }
                        m_labelGuild.text = Utils.FormatString("[a2ff00]", castleData.strCorpName);
                        m_labelDefendNum.text = Utils.FormatString("[a2ff00]", castleData.nDefenderAmount);
                    }
                    else
                    {
                        if (castleConfig != null)
                        {
                            m_labelTargetCastle.text = Utils.FormatString("[ff3131]", castleConfig.strName);
                        }
                        m_labelGuild.text = Utils.FormatString("[ff3131]", castleData.strCorpName);
                        m_labelDefendNum.text = Utils.FormatString("[ff3131]", castleData.nDefenderAmount);
                    }
                }
                else
                {
                    if (castleConfig != null)
                    {
                        m_labelTargetCastle.text = Utils.FormatString("[ff3131]", castleConfig.strName);
                    }
                    m_labelGuild.text = CConfig.CString.GetStr("comm_key_no");
                    m_labelDefendNum.text = CConfig.CString.GetStr("comm_key_no");
                }

                // The wanted rows are indexed 0 to 2. A null entry leaves its row unchanged, and
                // an empty corps name shows "none" in both columns.
                if (castleData.arrayWantedCorps != null)
                {
                    for (int i = 0; i < 3; ++i)
                    {
                        CCorpsCastleUnitSubWantedData wantedData = castleData.arrayWantedCorps[i];
                        if (wantedData == null)
                            continue;

                        if (!string.IsNullOrEmpty(wantedData.strWantedCorpName))
                        {
                            m_arrLabelGuild[i].text = wantedData.strWantedCorpName;
                            m_arrLabelGuildPlayer[i].text = wantedData.nAttackerAmount.ToString();
                        }
                        else
                        {
                            m_arrLabelGuild[i].text = CConfig.CString.GetStr("comm_key_no");
                            m_arrLabelGuildPlayer[i].text = CConfig.CString.GetStr("comm_key_no");
                        }
                    }
                }
            }
        }
        else
        {
            m_labelBattleTitle.text = CConfig.CString.GetStr("comm_key_no");
            m_labelTargetCastle.text = CConfig.CString.GetStr("comm_key_no");
            m_labelGuild.text = CConfig.CString.GetStr("comm_key_no");
            m_labelDefendNum.text = CConfig.CString.GetStr("comm_key_no");
        }

        // The defend tab is shown only when the corps owns a castle, whichever theme is active.
        Utils.SetActiveSafety(m_spriteBtnDefend, CData.guildwar.nCorpCastleID != 0);
    }

    /// <summary>
    /// For either theme, a query for that castle is sent first, and then the panel is shown and
    /// drawn from cached data. The reply redraws it through OnEventQuerySingleCastle, and the poll
    /// timer is restarted. Any other flag value changes nothing visible, but m_nThemeState keeps
    /// the received value.
    /// </summary>
    private object OnEventShowJointWarPanel(params object[] objs)
    {
        m_nThemeState = EventDispatcher.GetParamValue<int>(0, objs);
        if (m_nThemeState == THEME_STATE_ATTACK)
        {
            if (CData.guildwar.nCorpTargetCastleID != 0)
            {
                CData.guildwar.QuerySingleCorpsCastleInfo(CData.guildwar.nCorpTargetCastleID);
            }

            Utils.SetActiveSafety(this.gameObject, true);

            UpdateUI();

            m_checkTimer.Clear();
            m_checkTimer.Startup(CHECK_TIME);
        }
        else if (m_nThemeState == THEME_STATE_DEFEND)
        {
            if (CData.guildwar.nCorpCastleID != 0)
            {
                CData.guildwar.QuerySingleCorpsCastleInfo(CData.guildwar.nCorpCastleID);
            }

            Utils.SetActiveSafety(this.gameObject, true);

            UpdateUI();

            m_checkTimer.Clear();
            m_checkTimer.Startup(CHECK_TIME);
        }

        return null;
    }

    /// <summary>
    /// The event carries no castle filter, so any single-castle reply redraws the data while the
    /// popup is visible.
    /// </summary>
    private object OnEventQuerySingleCastle(params object[] objs)
    {
        if (this.gameObject.activeInHierarchy)
        {
            UpdateUIData();
        }

        return null;
    }

    /// <summary>
    /// Clicking the already-active tab does nothing. Switching tabs redraws everything and re-picks
    /// the castle.
    /// </summary>
    private void OnClickBtnAttack(GameObject go)
    {
        if (m_nThemeState != THEME_STATE_ATTACK)
        {
            m_nThemeState = THEME_STATE_ATTACK;
            UpdateUI();
        }
    }

    private void OnClickBtnDefend(GameObject go)
    {
        if (m_nThemeState != THEME_STATE_DEFEND)
        {
            m_nThemeState = THEME_STATE_DEFEND;
            UpdateUI();
        }
    }

    private void OnClickBtnClose(GameObject go)
    {
        CloseMe();
    }

    /// <summary>
    /// Nothing happens without a castle. If the player already guards another castle, a tip is
    /// shown. If the function is not open, or the config has no map ID, the click returns without a
    /// tip. The castle ID is stored in CGlobalData before EnterMap is called.
    /// </summary>
    private void OnClickBtnBattle(GameObject go)
    {
        if (m_nCastleID != 0)
        {
            if (!CData.guildwar.CanJoinBattleByCastleID(m_nCastleID))
            {
                CUIPanelContral.ShowTipByKey("guild_war_has_guard_in_other_castle");
                return;
            }

            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_GUILD_WAR))
            {
                return;
            }

            CCorpsCastleUnitConfig castleConfig = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(m_nCastleID);
            if (castleConfig != null && castleConfig.nMapID != 0)
            {
                CGlobalData.nGuildWarCastleID = m_nCastleID;
                CData.social.EnterMap(castleConfig.nMapID, 0);
            }
        }
    }
}
