/*
 * Fills the guild war HUD scoreboard. It shows three slots for leading guilds other than the
 * player's own, a row for the player's guild, and an arrow shown only when all three slots have
 * data. The player's guild name is written when the HUD-loaded event arrives, while slots and
 * scores are refreshed on each successful scoreboard query event. Both buttons and the arrow open
 * the full scoreboard panel.
 */
using UnityEngine;

public class GuildWarHUDSubScoreBoard : MonoBehaviour
{
    const int TOP_GUILDS = 3;

    UIWidget    m_widget        = null;
    UILabel     m_labelMyGuild  = null;
    UILabel     m_labelMyScore  = null;
    UILabel     m_labelMyRank   = null;
    UISprite    m_spriteArrow   = null;

    UILabel[]   m_arrLabelGuilds    = new UILabel[TOP_GUILDS];
    UILabel[]   m_arrLabelScore     = new UILabel[TOP_GUILDS];
    UILabel[]   m_arrLabelRank      = new UILabel[TOP_GUILDS];

	void Awake () 
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("event_query_guild_war_score_board_success", OnEventQueryGuildWarScoreBoard);
        EventDispatcher.GameWorld.Regist("event_load_complete_guild_war_hud_main_panel_ui", OnEventLoadGuildWarHudComplete);
	}

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("event_query_guild_war_score_board_success", OnEventQueryGuildWarScoreBoard);
        EventDispatcher.GameWorld.UnRegist("event_load_complete_guild_war_hud_main_panel_ui", OnEventLoadGuildWarHudComplete);
    }

    void CreateUI()
    {
        Utils.AttachComponentByPath<UIWidget>(ref m_widget, transform);
        // show 3 guild
        for(int index = 0; index < TOP_GUILDS; ++index)
        {
            string strGuild = string.Format("LabelGuild_{0}", index + 1);
            string strScore = string.Format("LabelGuild_{0}/LabelScore", index + 1);
            string strRank = string.Format("LabelGuild_{0}/LabelRank", index + 1);
            Utils.AttachComponentByPath<UILabel>(ref m_arrLabelGuilds[index], transform, strGuild);
            Utils.AttachComponentByPath<UILabel>(ref m_arrLabelScore[index], transform, strScore);
            Utils.AttachComponentByPath<UILabel>(ref m_arrLabelRank[index], transform, strRank);
            // Slots start hidden and appear only once scoreboard data fills them.
            m_arrLabelGuilds[index].alpha = 0;
        }

        // my guild
        Utils.AttachComponentByPath<UILabel>(ref m_labelMyGuild, transform, "LabelMyGuild");
        Utils.AttachComponentByPath<UILabel>(ref m_labelMyRank, transform, "LabelMyGuild/LabelRank");
        Utils.AttachComponentByPath<UILabel>(ref m_labelMyScore, transform, "LabelMyGuild/LabelScore");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteArrow, transform, "SpriteArrow");
        // The arrow stays hidden until a query fills all three slots.
        m_spriteArrow.alpha = 0;

        Utils.UIOnClick(gameObject, "BtnScoreboard", OnClickBtnScoreboard);
        Utils.UIOnClick(gameObject, "BtnMyScoreboard", OnClickBtnScoreboard);
        Utils.UIOnClick(gameObject, "SpriteArrow", OnClickBtnScoreboard);
    }

    object OnEventLoadGuildWarHudComplete(object[] objs)
    {
        InitScreen();
        return null;
    }

    object OnEventQueryGuildWarScoreBoard(object[] objs)
    {
        bool bShowArrow = true;
        int nRankIndex = 0;
        // nRankIndex is a zero-based scoreboard index and nGuildScoreRank is the player's
        // one-based rank; when the next index would be the player's own entry, it is skipped.
        // Example with own rank 2: the slots show indices 0, 2 and 3 with ranks 1, 3 and 4.
        for(int index = 0; index < TOP_GUILDS; ++index)
        {
            // 非自己工会
            if(nRankIndex + 1 == CData.guildwar.nGuildScoreRank)
            {
                nRankIndex++;
            }

            CGuildWarSubScoreData data = CData.guildwar.GetGuildScoreboardData(nRankIndex);
            if(data != null)
            {
                m_arrLabelGuilds[index].alpha = 1;
                m_arrLabelGuilds[index].text = Utils.FormatString("[ff3131]", CConfig.CString.FormatStr("common_style_1", data.strCorpName));
                m_arrLabelScore[index].text = data.nScore.ToString();
                m_arrLabelRank[index].text = (nRankIndex + 1).ToString();
            }
            else
            {
                m_arrLabelGuilds[index].alpha = 0;                
                // Any missing slot hides the arrow.
                bShowArrow = false;
            }
            nRankIndex++;
        }
        m_spriteArrow.alpha = bShowArrow ? 1 : 0;

        // my guild
        if(CData.guildwar.nGuildScoreRank != 0)
        {
            CGuildWarSubScoreData data = CData.guildwar.GetGuildScoreboardData(CData.guildwar.nGuildScoreRank - 1);
            if(data != null)
            {
                m_labelMyScore.text = data.nScore.ToString();
                m_labelMyRank.text = CData.guildwar.nGuildScoreRank.ToString();
            }
        }

        return null;
    }

    void OnClickBtnScoreboard(GameObject go)
    {
        CUIPanelContral.ShowGuildWarScoreboardPanel();
    }

    void InitScreen()
    {
        // Only the name is set here; the score and rank come from the query event.
        m_labelMyGuild.text = Utils.FormatString("[a2ff00]", CConfig.CString.FormatStr("common_style_1", CData.playerInfo.strCorpName));
    }
}
