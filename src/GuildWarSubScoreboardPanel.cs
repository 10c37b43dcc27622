/*
 * Shows two scrolling guild war scoreboards, one of guilds and one of players, each with its own
 * list and wrap. Awake builds both wraps from hidden templates, ties the close button and the mask
 * to closing, and subscribes to three events that OnDestroy removes. When this panel finishes
 * loading, it shows the guild data already held and then queries both boards. Each success event
 * refetches its list and resets its wrap's bounds, and the row callbacks then fill the visible
 * rows by real index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The siege's scoreboard (6207, from the battlefield's score widget): the guilds at war on the
/// castle by score (1065) and the players by rank (1068), one list each.
/// </summary>
public class GuildWarSubScoreboardPanel : MonoBehaviour
{
    private const string ITEM_NAME = "0";

    private ScrollViewWrapContent m_wrapGuild;
    private ScrollViewWrapContent m_wrapPlayer;
    private List<CGuildWarSubScoreData> m_lstGuild = new List<CGuildWarSubScoreData>();
    private List<CGuildWarSubPlayerScoreData> m_lstPlayer = new List<CGuildWarSubPlayerScoreData>();

    private void Awake()
    {
        m_wrapGuild = CreateList<GuildWarSubScoreboardGuildItem>("GuildList/GuildItem", "GuildList/Scroll View/WrapContent", OnInitializeGuild);
        m_wrapPlayer = CreateList<GuildWarSubScoreboardPlayerItem>("PlayerList/PlayerItem", "PlayerList/Scroll View/WrapContent", OnInitializePlayer);

        Utils.UIOnClick(gameObject, "BtnClose", OnClickBtnClose);
        Utils.UIOnClick(gameObject, "Mask", OnClickBtnClose);

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("event_query_guild_war_score_board_success", OnEventQueryScoreBoard);
        EventDispatcher.GameWorld.Regist("event_query_guild_war_player_score_board_success", OnEventQueryPlayerScoreBoard);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("event_query_guild_war_score_board_success", OnEventQueryScoreBoard);
        EventDispatcher.GameWorld.UnRegist("event_query_guild_war_player_score_board_success", OnEventQueryPlayerScoreBoard);
    }

    /// <summary>
    /// The rows are copies of the list's template item, a row each, spaced by its height.
    /// </summary>
    private ScrollViewWrapContent CreateList<T>(string strItem, string strWrap, ScrollViewWrapContent.OnInitializeItem onInitializeItem) where T : Component
    {
        T item = null;
        ScrollViewWrapContent wrap = null;
        Utils.AttachComponentByPath(ref item, transform, strItem, false, true);
        Utils.SetActiveSafety(item, false);
        // The template widget's height sets the row spacing for both the cloned rows and the wrap.
        int iHeight = item.GetComponent<UIWidget>().height;
        Utils.AttachComponentByPath(ref wrap, transform, strWrap, false, true);
        wrap.onInitializeItem = onInitializeItem;
        wrap.InitChilds<T>(item.gameObject, 1, 8, 0, iHeight, false);
        wrap.InitWrapInfo(iHeight, string.Empty);
        return wrap;
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        // LoadUIComplete fires for every panel, and its first parameter is the panel id, so only
        // this panel's load starts the queries.
        if (EventDispatcher.GetParamValue<int>(0, objs) == (int)enUIPanelID.GuildWarSubScoreboardPanel)
        {
            // This call passes no arguments, so objs is an empty array. It fills the guild list
            // from data already held before the reply arrives; the player list waits for its own
            // success event.
            OnEventQueryScoreBoard();
            CData.guildwar.QueryGuildWarScoreboard();
            CData.guildwar.QueryGuildWarPlayerScoreboard();
        }
        return null;
    }

    private object OnEventQueryScoreBoard(params object[] objs)
    {
        m_lstGuild = CData.guildwar.GetGuildScoreboardDataList();
        ResetList(m_wrapGuild, m_lstGuild.Count);
        return null;
    }

    private object OnEventQueryPlayerScoreBoard(params object[] objs)
    {
        m_lstPlayer = CData.guildwar.GetPlayerScoreboardDataList();
        ResetList(m_wrapPlayer, m_lstPlayer.Count);
        return null;
    }

    private void ResetList(ScrollViewWrapContent wrap, int nCount)
    {
        wrap.minIndex = 0;
        // With nCount as the upper bound, real indexes 0 to nCount - 1 hold data. On an empty list
        // every row is hidden.
        wrap.maxIndex = nCount;
        wrap.SortBasedOnScrollMovement();
    }

    // A row past the list's end is hidden.
    private void OnInitializeGuild(GameObject go, int wrapIndex, int realIndex)
    {
        bool bShow = realIndex >= 0 && realIndex < m_lstGuild.Count;
        Utils.SetActiveSafety(go, bShow);
        if (bShow)
        {
            // The rank comes from the position: realIndex 0 shows rank 1, so the guild list's
            // order is its ranking.
            go.transform.FindChild(ITEM_NAME).GetComponent<GuildWarSubScoreboardGuildItem>().SetData(m_lstGuild[realIndex], realIndex + 1);
        }
    }

    private void OnInitializePlayer(GameObject go, int wrapIndex, int realIndex)
    {
        bool bShow = realIndex >= 0 && realIndex < m_lstPlayer.Count;
        Utils.SetActiveSafety(go, bShow);
        if (bShow)
        {
            // Unlike the guild list, a player's rank is the data's own nRank, not its position in
            // the list.
            go.transform.FindChild(ITEM_NAME).GetComponent<GuildWarSubScoreboardPlayerItem>().SetData(m_lstPlayer[realIndex], m_lstPlayer[realIndex].nRank);
        }
    }

    private void OnClickBtnClose(GameObject go)
    {
        // Both the close button and the mask lead here and pop this panel's own game object.
        CUIManager.singleton.PopUIPanel(gameObject);
    }
}
