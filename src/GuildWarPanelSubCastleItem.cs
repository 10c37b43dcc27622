/*
 * Drives one castle marker on the guild war map: it is placed and named from config, then tinted
 * and flagged from live data. A click opens the castle info popup and broadcasts the selection.
 * Every item answers that broadcast by highlighting itself when the ID matches and hiding its
 * highlight otherwise. UpdateUIConfig must run before UpdateUIData, because the data pass compares
 * the stored castle, front-castle and level values against the guild's held and targeted castles.
 */
using UnityEngine;

public class GuildWarPanelSubCastleItem : MonoBehaviour
{
    /// <summary>
    /// Format for the icon sprite by castle level; level 2, for example, gives castle_2.
    /// </summary>
    const string STR_SPRITE_NAME_CASTLE = "castle_{0}";
    const string STR_SPRITE_NAME_BG_EFFECT = "bg_effect_{0}";
    const string STR_SPRITE_NAME_ATTACK_FLAG = "attack_flag";
    const string STR_SPRITE_NAME_DEFEND_FLAG = "defend_flag";

    /// <summary>
    /// ID, level and front-castle ID are copied from config in UpdateUIConfig and stay 0 until it
    /// runs.
    /// </summary>
    int m_nCastleID = 0;
    int m_nLevel = 0;
    int m_nFrontCastleID = 0;
    UISprite m_spriteIcon;
    UISprite m_spriteBg;
    UISprite m_spriteFlag;
    UILabel m_labelName;
    UILabel m_labelGuildName;
    TweenAlpha m_ta;

    GameObject m_goEffectAttack;
    GameObject m_goEffectdefend;

    void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("event_select_castle_item", OnEventSelectCastleItem);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("event_select_castle_item", OnEventSelectCastleItem);
        
    }

    /// <summary>
    /// Every state display starts hidden: the background, the flag (alpha 0) and both effects, with
    /// the tween stopped. An item therefore shows nothing extra until data or a selection arrives.
    /// </summary>
    void CreateUI()
    {
        Utils.AttachComponentByPath<UISprite>(ref m_spriteIcon, this.transform, "SpriteIcon", false, true);
        Utils.AttachComponentByPath<UISprite>(ref m_spriteBg, this.transform, "SpriteBg", false, true);
        Utils.SetActiveSafety(m_spriteBg.gameObject, false);
        Utils.AttachComponentByPath<UILabel>(ref m_labelName, this.transform, "LabelName", false, true);
        Utils.AttachComponentByPath<UISprite>(ref m_spriteFlag, this.transform, "SpriteFlag", false, true);
		m_spriteFlag.alpha = 0;
        Utils.AttachComponentByPath<UILabel>(ref m_labelGuildName, this.transform, "LabelGuildName", false, true);
        Utils.AttachComponentByPath<TweenAlpha>(ref m_ta, this.transform, "SpriteBg", false, true);

        m_goEffectAttack = this.transform.FindChild("UI_JiaZuJinGong").gameObject;
        m_goEffectAttack.gameObject.SetActive(false);
        m_goEffectdefend = this.transform.FindChild("UI_JiaZuFangShou").gameObject;
        m_goEffectdefend.gameObject.SetActive(false);

        Utils.StopUITween(m_ta, null, true, true, false);

        Utils.UIOnClick(gameObject, OnClickItem);
    }

    void OnClickItem(GameObject go)
    {        
        // Both events carry this item's ID: the info popup handles the first, and every item, this
        // one included, handles the second.
        EventDispatcher.GameWorld.DispatchEvent("event_show_castle_info", m_nCastleID);        
        EventDispatcher.GameWorld.DispatchEvent("event_select_castle_item", m_nCastleID);
    }


    public void UpdateUIConfig(CCorpsCastleUnitConfig config)
    {
        if (config == null)
        {
            return;
        }

        m_nCastleID = config.nID;
        m_nFrontCastleID = config.nFrontCastleID;
        m_nLevel = config.nLevel;
        // Config coordinates are stored scaled by 1000, matching the popup and link placement.
        this.transform.localPosition = new Vector3(config.nX * 0.001f, config.nY * 0.001f, 0.0f);
        m_spriteIcon.spriteName = string.Format(STR_SPRITE_NAME_CASTLE, config.nLevel);
        m_spriteIcon.MakePixelPerfect();
        m_labelName.text = config.strName;

        
    }


    public void UpdateUIData(CCorpsCastleUnitData data)
    {
        if (data == null)
        {
            return;
        }
        else
        {
            string strCorpsName = data.strCorpName;

            if (data.n64CorpsID == 0 || string.IsNullOrEmpty(strCorpsName))
            {
                strCorpsName = CConfig.CString.GetStr("guild_war_city_empty");
            }

            // The nonzero check keeps ownerless castles from showing in the own-guild green for a
            // player without a guild.
            if ((data.n64CorpsID == CData.playerInfo.nCorpsID) && CData.playerInfo.nCorpsID != 0)
            {
                m_labelGuildName.text = CConfig.CString.FormatStr("common_style_4", "[a2ff00]", strCorpsName);
            }
            else
            {
                m_labelGuildName.text = CConfig.CString.FormatStr("common_style_4", "[ff3131]", strCorpsName);
            }

            // The target check comes first, so a castle that is both the target and the held
            // castle shows the attack flag.
            if (m_nCastleID == CData.guildwar.nCorpTargetCastleID)
            {
                m_spriteFlag.spriteName = STR_SPRITE_NAME_ATTACK_FLAG;
                m_spriteFlag.alpha = 1;

                Utils.SetActiveSafety(m_goEffectAttack, true);
                Utils.SetActiveSafety(m_goEffectdefend, false);
            }
            else if (m_nCastleID == CData.guildwar.nCorpCastleID)
            {
                m_spriteFlag.spriteName = STR_SPRITE_NAME_DEFEND_FLAG;
                m_spriteFlag.alpha = 1;

                Utils.SetActiveSafety(m_goEffectdefend, true);
                Utils.SetActiveSafety(m_goEffectAttack, false);
            }
            else
            {
				m_spriteFlag.alpha = 0;
                Utils.SetActiveSafety(m_goEffectAttack, false);
                Utils.SetActiveSafety(m_goEffectdefend, false);
            }

            UpdateFrontCastle();
        }
    }


    /// <summary>
    /// Tints the icon white when the castle is reachable for the guild and grey otherwise. With no
    /// held castle, only level-1 castles are white. With a held castle, white covers that castle,
    /// castles whose front is that castle, its own front castle, and every level-1 castle when the
    /// held one is level 1.
    /// </summary>
    void UpdateFrontCastle()
    {
        if (CData.guildwar.nCorpCastleID == 0)
        {
            if (m_nLevel == 1)
            {
                m_spriteIcon.color = Color.white;
            }
            else
            {
                m_spriteIcon.color = Color.grey;
            }
        }
        else
        {
            CCorpsCastleUnitConfig configCorpsCastle = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(CData.guildwar.nCorpCastleID);
            //判断选择的城堡，是否是公会已占领的城堡
            if (m_nCastleID == CData.guildwar.nCorpCastleID
                //本城堡是公会城堡的前置城堡
                || m_nFrontCastleID == CData.guildwar.nCorpCastleID
                //公会城堡的下一个城堡
                || (configCorpsCastle != null && m_nCastleID == configCorpsCastle.nFrontCastleID)
                //如果公会占领的是城堡是1级，选择的城堡也是1级即可选择
                || (configCorpsCastle != null && configCorpsCastle.nLevel == 1 && m_nLevel == 1))
            {
                m_spriteIcon.color = Color.white;
            }
            else
            {
                m_spriteIcon.color = Color.grey;
            }
        }
    }


    /// <summary>
    /// Every item receives each selection, and the one whose ID matches starts its highlight tween.
    /// </summary>
    object OnEventSelectCastleItem(params object[] objs)
    {
        int nCastleSelectID = EventDispatcher.GetParamValue<int>(0, objs);

        if (nCastleSelectID == m_nCastleID)
        {
            Utils.StartUITween(m_ta, null, true, true, false);
        }
        else
        {
            // Stopping the tween returns the background to its hidden starting state.
            Utils.SetActiveSafety(m_spriteBg.gameObject, false);
            Utils.StopUITween(m_ta, null, true, true, false);
        }

        return null;
    }

    
}
