/*
 * Shows the guild war battle result once its panel finishes loading, using
 * CData.guildwar.battleOverData. If that data is missing, the load handler closes the panel at
 * once. Otherwise it stops the controlled role and fills the castle title, winner master, score
 * and description labels. The attack and win flags together pick one of four title sprites and
 * text keys, while the win flag alone picks the title background and which background object is
 * shown. Closing through the mask clears the result data and sends the player to the default world
 * map rather than popping the panel.
 */
using UnityEngine;

/// <summary>
/// 系统战胜利/失败界面
/// </summary>
public class GuildWarSubBattleOverPanel : MonoBehaviour
{
    /// <summary>
    /// Title sprites, one for each combination of attacker/defender and win/lose; UpdateUI chooses
    /// between them.
    /// </summary>
    private const string SPRITE_ATK_WIN = "guild_war_atk_win";
    private const string SPRITE_ATK_LOSE = "guild_war_atk_lose";
    private const string SPRITE_DEF_WIN = "guild_war_def_win";
    private const string SPRITE_DEF_LOSE = "guild_war_def_lose";
    /// <summary>
    /// Background names for the title; the win one serves both attack and defend wins, and the lose
    /// one serves both losses.
    /// </summary>
    private const string SPRITE_WIN_BACKGROUND  = "bgAtt";
    private const string SPRITE_LOST_BACKGROUND = "bgDef";
    
    private UISprite m_spriteTitle             = null;
    private UISprite m_sprTitleBackground      = null;
    private UILabel  m_labelCastleTitle        = null;
    private UILabel  m_labelGuildMaster        = null;
    private UILabel  m_labelGuildScore         = null;
    private UILabel  m_labelDesc               = null;
    private GameObject m_goWinBackground       = null;
    private GameObject m_goLostBackground      = null;

    private void Awake()
    {
        CreateUI();

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    private void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_spriteTitle, transform, "SpriteTitle", false, true);
        Utils.AttachComponentByPath(ref m_sprTitleBackground, transform, "SpriteTitle/sprBg", false, true);

        Utils.AttachComponentByPath(ref m_labelCastleTitle, transform, "LabelCastleTitle", false, true);
        Utils.AttachComponentByPath(ref m_labelDesc, transform, "LabelDesc", false, true);
        Utils.AttachComponentByPath(ref m_labelGuildMaster, transform, "LabelGuildMaster", false, true);
        Utils.AttachComponentByPath(ref m_labelGuildScore, transform, "LabelGuildScore", false, true);
        
        Utils.AttachGameObjectByPath(ref m_goWinBackground, transform, "sprWinBackground", false, true);
        Utils.AttachGameObjectByPath(ref m_goLostBackground, transform, "sprLostBackground", false, true);

        // Both backgrounds start hidden; UpdateUI shows exactly one of them, so with no result
        // data neither appears.
        Utils.SetActiveSafety(m_goWinBackground, false);
        Utils.SetActiveSafety(m_goLostBackground, false);

        // The "Mask" child is the only close trigger wired on this panel.
        Utils.UIOnClick(gameObject, "Mask", OnClickBtnClose, true);
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        // Parameter 0 of the event is the panel ID; load events for any other panel are ignored.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        switch (nPanelID)
        {
            case CUIIDDefine.UI_GUILD_WAR_SUB_BATTLE_OVER_PANEL:
                if (CData.guildwar.battleOverData == null)
                {
                    // With no result data the panel does not stay up empty; the close path below
                    // also moves the player back to the default map.
                    OnClickBtnClose(null);
                }
                else
                {
                    if (CSocialRole.controlRole != null)
                    {
                        // Halts the controlled role's movement before the result is displayed.
                        CSocialRole.controlRole.StopToStand();
                    }

                    UpdateUI();
                }
                break;
            default:
                break;
        }

        return null;
    }

    private void UpdateUI()
    {
        string strCastleName = string.Empty;           //城堡名字
        string strWorldCorpsName = string.Empty;       //战胜者名字
        if (CData.guildwar.battleOverData != null)
        {
            // If the castle ID has no config entry, the castle name passed to the description
            // stays empty and the castle title label keeps whatever text it had.
            CCorpsCastleUnitConfig corpCastleUnit = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(CData.guildwar.battleOverData.nWarCastleID);
            if (corpCastleUnit != null)
            {
                strCastleName = corpCastleUnit.strName;
                m_labelCastleTitle.text = corpCastleUnit.strName;
            }

            strWorldCorpsName = CData.guildwar.battleOverData.strWinnerCorpsName;

            m_labelGuildMaster.text = CData.guildwar.battleOverData.strWinnerMasterName;
            m_labelGuildScore.text = CData.guildwar.battleOverData.nScore.ToString();
            // Example: bAttack true and bWin false selects the attack-lose text key,
            // SPRITE_ATK_LOSE and the lost background.
            if (CData.guildwar.battleOverData.bAttack)
            {
                if (CData.guildwar.battleOverData.bWin)
                {
                    // Every key is formatted with the winner guild name first and the castle name
                    // second.
                    m_labelDesc.text = CConfig.CString.FormatStr("guild_war_battle_over_attack_win", strWorldCorpsName, strCastleName);
                    m_spriteTitle.spriteName = SPRITE_ATK_WIN;
                    m_sprTitleBackground.spriteName = SPRITE_WIN_BACKGROUND;
                }
                else
                {
                    m_labelDesc.text = CConfig.CString.FormatStr("guild_war_battle_over_attack_lose", strWorldCorpsName, strCastleName);
                    m_spriteTitle.spriteName = SPRITE_ATK_LOSE;
                    m_sprTitleBackground.spriteName = SPRITE_LOST_BACKGROUND;
                }
            }
            else
            {
                if (CData.guildwar.battleOverData.bWin)
                {
                    m_labelDesc.text = CConfig.CString.FormatStr("guild_war_battle_over_defend_win", strWorldCorpsName, strCastleName);
                    m_spriteTitle.spriteName = SPRITE_DEF_WIN;
                    m_sprTitleBackground.spriteName = SPRITE_WIN_BACKGROUND;
                }
                else
                {
                    m_labelDesc.text = CConfig.CString.FormatStr("guild_war_battle_over_defend_lose", strWorldCorpsName, strCastleName);
                    m_spriteTitle.spriteName = SPRITE_DEF_LOSE;
                    m_sprTitleBackground.spriteName = SPRITE_LOST_BACKGROUND;
                }
            }

            // Exactly one of the two background objects ends up active, driven only by bWin.
            Utils.SetActiveSafety(m_goWinBackground, CData.guildwar.battleOverData.bWin);
            Utils.SetActiveSafety(m_goLostBackground, !CData.guildwar.battleOverData.bWin);
        }
    }

    /// <summary>
    /// Leaves by changing map rather than popping the panel. A too-quick click is rejected before
    /// anything is cleared, so the result data survives until a click passes the time check.
    /// </summary>
    private void OnClickBtnClose(GameObject go)
    {
        //去除正常点击过快导致调出系统菜单
        if (CUIPanelContral.CheckTimeOpenPanel() == false) 
        {
            return;
        }

        //清空数据
        if (CData.guildwar.battleOverData != null)
        {
            // Result data is cleared before the map change.
            CData.guildwar.battleOverData.Clear();
        }

        //回主城
        CData.social.EnterMap(CSocialData.DEFAULT_WORLD_MAP_ID, 0);
    }
}
