/*
 * Shows an overview of a guild war castle: the reward per tower size and the current state of
 * seven towers. CreateUI maps each tower location ID to its info item. On this form's
 * load-complete event, the panel writes the reward texts, initializes each item with its location
 * ID, and sends one guard query per tower. Query replies whose tower ID is a key in the dictionary
 * update that item from cached data. The panel closes itself when a move-to-tower event arrives or
 * when the battlefield form is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildWarSubBattleInfoPanel : MonoBehaviour
{
    private UILabel m_labelBigTowerAward;
    private UILabel m_labelMidTowerAward;
    private UILabel m_labelTinyTowerAward;

    /// <summary>
    /// Keyed by tower location ID. Query replies are looked up by this key, so a reply for a tower
    /// ID that is not a key changes nothing.
    /// </summary>
    private Dictionary<int, GuildWarSubInfoItem> m_dictTowerInfo = new Dictionary<int, GuildWarSubInfoItem>();

    /// <summary>
    /// Function: Awake.
    /// </summary>
    private void Awake()
    {
        CreateUI();

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("event_query_guild_war_single_tower_guard", OnEventQueryGuildWarSingleTower);

        EventDispatcher.GameWorld.Regist("event_move_to_guild_war_tower", OnEventMoveToGuildWarTower);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
    }

    /// <summary>
    /// Function: OnDestroy.
    /// </summary>
    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("event_query_guild_war_single_tower_guard", OnEventQueryGuildWarSingleTower);

        EventDispatcher.GameWorld.UnRegist("event_move_to_guild_war_tower", OnEventMoveToGuildWarTower);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
    }

    /// <summary>
    /// Function: CreateUI.
    /// </summary>
    private void CreateUI()
    {
        Utils.AttachComponentByPath<UILabel>(ref m_labelBigTowerAward, transform, "Content/Scroll View/Table/BigTower/LabelAward", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelMidTowerAward, transform, "Content/Scroll View/Table/MidTower/LabelAward", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelTinyTowerAward, transform, "Content/Scroll View/Table/TinyTower/LabelAward", false, true);

        GuildWarSubInfoItem item = Utils.FindChildComponentByPath<GuildWarSubInfoItem>(transform, "Content/Scroll View/Table/BigTower/InfoItem_1", true);
        // Seven entries are added: one big tower, two middle towers and four tiny towers.
        // Dictionary.Add throws if two location IDs are equal, and an item whose path is not found
        // is still stored as a value.
        m_dictTowerInfo.Add((int)TowerLocationID.BigLeft, item);

        item = Utils.FindChildComponentByPath<GuildWarSubInfoItem>(transform, "Content/Scroll View/Table/MidTower/InfoItem_1", true);
        m_dictTowerInfo.Add((int)TowerLocationID.MidLeft, item);

        item = Utils.FindChildComponentByPath<GuildWarSubInfoItem>(transform, "Content/Scroll View/Table/MidTower/InfoItem_2", true);
        m_dictTowerInfo.Add((int)TowerLocationID.MidRight, item);

        item = Utils.FindChildComponentByPath<GuildWarSubInfoItem>(transform, "Content/Scroll View/Table/TinyTower/InfoItem_1", true);
        m_dictTowerInfo.Add((int)TowerLocationID.TinyLeftTop, item);

        item = Utils.FindChildComponentByPath<GuildWarSubInfoItem>(transform, "Content/Scroll View/Table/TinyTower/InfoItem_2", true);
        m_dictTowerInfo.Add((int)TowerLocationID.TinyLeftBottom, item);

        item = Utils.FindChildComponentByPath<GuildWarSubInfoItem>(transform, "Content/Scroll View/Table/TinyTower/InfoItem_3", true);
        m_dictTowerInfo.Add((int)TowerLocationID.TinyRightTop, item);

        item = Utils.FindChildComponentByPath<GuildWarSubInfoItem>(transform, "Content/Scroll View/Table/TinyTower/InfoItem_4", true);
        m_dictTowerInfo.Add((int)TowerLocationID.TinyRightBottom, item);

        Utils.UIOnClick(gameObject, "BtnClose", OnClickBtnClose);
        Utils.UIOnClick(gameObject, "Mask", OnClickBtnClose);
    }

    /// <summary>
    /// Function: OnLoadUICompleteEvent.
    /// </summary>
    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nFormID = EventDispatcher.GetParamValue<int>(Defines.First, objs);
        switch (nFormID)
        {
            // The reward labels and item setup come first, and then the seven tower queries are
            // sent. Their replies arrive through the single-tower event.
            case (int)FormClassID.FormGuildWarSubBattleInfo:
                {
                    UpdateUIConfig();
                    QueryAllTowers();
                }
                break;
        }

        return null;
    }

    /// <summary>
    /// Function: OnEventQueryGuildWarSingleTower.
    /// </summary>
    private object OnEventQueryGuildWarSingleTower(params object[] objs)
    {
        if (false == gameObject.activeInHierarchy)
            return null;

        int nTowerID = EventDispatcher.GetParamValue<int>(Defines.First, objs);
        // The reply carries only the tower ID. The tower data itself is read from the cache.
        if (m_dictTowerInfo.ContainsKey(nTowerID))
        {
            CGuildWarSubTowerData data = CData.guildwar.GetGuildWarTowerData(nTowerID);
            // Missing cached data or a missing item leaves the row unchanged.
            if (null != data && null != m_dictTowerInfo[nTowerID])
            {
                m_dictTowerInfo[nTowerID].SetData(data);
            }
        }


        return null;
    }

    /// <summary>
    /// Function: OnEventMoveToGuildWarTower.
    /// </summary>
    private object OnEventMoveToGuildWarTower(params object[] objs)
    {
        // Closes the panel as soon as a move to a tower is requested. Unlike the query reply, this
        // handler has no active check.
        OnClickBtnClose(null);

        return null;
    }

    /// <summary>
    /// Function: OnShowUIEvent.
    /// </summary>
    private object OnShowUIEvent(params object[] objs)
    {
        int nFormID = EventDispatcher.GetParamValue<int>(Defines.First, objs);
        switch(nFormID)
        {
            // When the battlefield form is shown, this panel closes. Other forms being shown are
            // ignored.
            case (int)FormClassID.FormGuildWarSubBattleField:
                {
                    OnClickBtnClose(null);
                }
                break;
        }

        return null;
    }

    /// <summary>
    /// Function: UpdateUIConfig.
    /// </summary>
    private void UpdateUIConfig()
    {
        // Each size uses the same string key, with the reward time passed before the reward value.
        m_labelBigTowerAward.text = CConfig.CString.FormatStr("guild_war_info_tower_award",
            CConfig.Config.nGuildWarBigTowerAwardTime, CConfig.Config.nGuildWarBigTowerAwardValue);

        m_labelMidTowerAward.text = CConfig.CString.FormatStr("guild_war_info_tower_award",
            CConfig.Config.nGuildWarMidTowerAwardTime, CConfig.Config.nGuildWarMidTowerAwardValue);

        m_labelTinyTowerAward.text = CConfig.CString.FormatStr("guild_war_info_tower_award",
            CConfig.Config.nGuildWarTinyTowerAwardTime, CConfig.Config.nGuildWarTinyTowerAwardValue);

        // Every item is told which location it stands for. Items stored as null are skipped.
        foreach(var pair in m_dictTowerInfo)
        {
            if (null == pair.Value)
                continue;

            pair.Value.InitTower(pair.Key);
        }
    }

    /// <summary>
    /// Function: QueryAllTowers.
    /// </summary>
    private void QueryAllTowers()
    {
        // Tower IDs here come from CDefinGuildWar constants. The reply handler updates an item
        // only if the reply's tower ID is also one of the dictionary keys.
        CData.guildwar.QueryGuildWarSingleTowerGuard(CDefinGuildWar.GUILD_WAR_TOWER_BIG_LEFT, CGlobalData.nGuildWarCastleID);
        CData.guildwar.QueryGuildWarSingleTowerGuard(CDefinGuildWar.GUILD_WAR_TOWER_MID_LEFT, CGlobalData.nGuildWarCastleID);
        CData.guildwar.QueryGuildWarSingleTowerGuard(CDefinGuildWar.GUILD_WAR_TOWER_MID_RIGHT, CGlobalData.nGuildWarCastleID);
        CData.guildwar.QueryGuildWarSingleTowerGuard(CDefinGuildWar.GUILD_WAR_TOWER_TINY_LEFT_TOP, CGlobalData.nGuildWarCastleID);
        CData.guildwar.QueryGuildWarSingleTowerGuard(CDefinGuildWar.GUILD_WAR_TOWER_TINY_LEFT_BOTTOM, CGlobalData.nGuildWarCastleID);
        CData.guildwar.QueryGuildWarSingleTowerGuard(CDefinGuildWar.GUILD_WAR_TOWER_TINY_RIGHT_TOP, CGlobalData.nGuildWarCastleID);
        CData.guildwar.QueryGuildWarSingleTowerGuard(CDefinGuildWar.GUILD_WAR_TOWER_TINY_RIGHT_BOTTOM, CGlobalData.nGuildWarCastleID);
    }

    /// <summary>
    /// Function: OnClickBtnClose.
    /// </summary>
    private void OnClickBtnClose(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }
}
