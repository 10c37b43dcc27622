/*
 * Keeps one scrolling list of the player's guard teams, filtered by who holds each tower. Awake
 * builds the wrapped rows from a hidden template and subscribes to a page event chosen by bGuard
 * and to the all-guard query result. Either event rebuilds m_lstTeams and resets the wrap bounds,
 * then OnInitializeItem fills each visible row by its real index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tab of the army panel (GuildWarSubArmyPanel): the player's teams (1063 type 2) on towers
/// another guild holds (the attack tab), or, with bGuard, on his guild's towers (the defence tab).
/// </summary>
public class GuildWarSubArmyPage : MonoBehaviour
{
    private const string ITEM_NAME = "0";

    /// <summary>
    /// Awake and OnDestroy both read this flag to pick the event name, so it must be set before
    /// Awake and left unchanged; otherwise OnDestroy unregisters a different event from the one
    /// registered.
    /// </summary>
    public bool bGuard = false;

    private List<CGuildWarSubTowerGuardData> m_lstTeams = new List<CGuildWarSubTowerGuardData>();
    private ScrollViewWrapContent m_wrapContent;

    private void Awake()
    {
        GuildWarSubBattleFieldTeamItem teamItem = null;
        Utils.AttachComponentByPath(ref teamItem, transform, "BattleFieldTeamItem", false, true);
        Utils.SetActiveSafety(teamItem, false);
        int iHeight = teamItem.GetComponent<UIWidget>().height;

        Utils.AttachComponentByPath(ref m_wrapContent, transform, "Scroll View/WrapContent", false, true);
        m_wrapContent.onInitializeItem = OnInitializeItem;
        m_wrapContent.InitChilds<GuildWarSubBattleFieldTeamItem>(teamItem.gameObject, 1, 6, 0, iHeight, false);
        m_wrapContent.InitWrapInfo(iHeight, string.Empty);

        EventDispatcher.GameWorld.Regist(bGuard ? "event_show_guild_war_army_defend_guard_page" : "event_show_guild_war_army_defend_not_guard_page", OnEventShowPage);
        EventDispatcher.GameWorld.Regist("event_query_guard_war_my_all_guard", OnEventShowPage);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist(bGuard ? "event_show_guild_war_army_defend_guard_page" : "event_show_guild_war_army_defend_not_guard_page", OnEventShowPage);
        EventDispatcher.GameWorld.UnRegist("event_query_guard_war_my_all_guard", OnEventShowPage);
    }

    // A team guards when its tower's holder (1067) is the player's guild.
    private object OnEventShowPage(params object[] objs)
    {
        // An inactive tab ignores both events, so only the tab being shown rebuilds its list.
        if (!gameObject.activeInHierarchy) return null;

        // The holder test is matched against bGuard. A team on a tower held by the player's guild
        // gives true and lands only in the bGuard tab; any other team lands only in the other tab.
        m_lstTeams = CData.guildwar.GetGuildWarMyAllGuardList().FindAll(
            data => (CData.guildwar.GetTowerOwnerCorpsID(data.nTowerID) == CData.playerInfo.nCorpsID) == bGuard);
        m_wrapContent.minIndex = 0;
        // The upper bound is the team count: with 3 teams, real indexes 0-2 show and index 3 is
        // hidden by OnInitializeItem.
        m_wrapContent.maxIndex = m_lstTeams.Count;
        m_wrapContent.SortBasedOnScrollMovement();
        return null;
    }

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        bool bShow = realIndex >= 0 && realIndex < m_lstTeams.Count;
        Utils.SetActiveSafety(go, bShow);
        if (bShow)
        {
            go.transform.FindChild(ITEM_NAME).GetComponent<GuildWarSubBattleFieldTeamItem>().SetData(m_lstTeams[realIndex]);
        }
    }
}
