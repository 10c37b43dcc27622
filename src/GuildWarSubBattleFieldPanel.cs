/*
 * Shows one guild war tower and lets the player set up its guard or attack it. On this form's
 * load-complete event, the panel asks for the tower's guard data and fills the static parts. These
 * are the name, the texture and the score and time for the tower's level, taken from config by
 * tower level. Query and update replies for the stored tower ID refresh the owning guild label.
 * The failure events show tips while the panel is active. The select button opens the role
 * selection panel for the player's own guard, or for the first free slot. The attack button sends
 * an attack with the guard's roles, or falls back to selection when no guard exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildWarSubBattleFieldPanel : MonoBehaviour
{
    /// <summary>
    /// The tower level is inserted into the texture name. For example, level 2 gives
    /// "tower_self_2".
    /// </summary>
    private const string TEXTURE_TOWER = "tower_self_{0}";

    /// <summary>
    /// The tower this panel shows, copied from CGlobalData in UpdateUIConfig. It stays 0 until the
    /// load-complete event, so tower events that arrive earlier only reach UpdateUIData if their
    /// tower ID is 0.
    /// </summary>
    private int m_nTowerID;

    private UITexture m_textureTower;
    private UILabel m_labelTower;
    private UILabel m_labelGuild;
    private UILabel m_labelScore;
    private UILabel m_labelSecond;
    private ExButton m_btnSelect;
    private ExButton m_btnAttack;

    /// <summary>
    /// Function: Awake.
    /// </summary>
    private void Awake()
    {
        CreateUI();

        // The load, query, update and failure events are all registered here and removed one by
        // one in OnDestroy.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("event_query_guild_war_single_tower_guard", OnEventQueryGuildWarSingleTower);
        EventDispatcher.GameWorld.Regist("event_update_guild_war_single_tower_guard", OnEventUpdateGuildWarTowerGuard);
        EventDispatcher.GameWorld.Regist("event_retreat_guild_war_battle_generals_fail", OnEventRetreatRolesFail);
        EventDispatcher.GameWorld.Regist("event_set_guild_war_battle_generals_fail", OnEventSetRolesFailFull);
        EventDispatcher.GameWorld.Regist("event_set_corps_battle_generals_not_owner_fail", OnEventSetRolesFailNotMyTower);
    }

    /// <summary>
    /// Function: OnDestroy.
    /// </summary>
    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("event_query_guild_war_single_tower_guard", OnEventQueryGuildWarSingleTower);
        EventDispatcher.GameWorld.UnRegist("event_update_guild_war_single_tower_guard", OnEventUpdateGuildWarTowerGuard);
        EventDispatcher.GameWorld.UnRegist("event_retreat_guild_war_battle_generals_fail", OnEventRetreatRolesFail);
        EventDispatcher.GameWorld.UnRegist("event_set_guild_war_battle_generals_fail", OnEventSetRolesFailFull);
        EventDispatcher.GameWorld.UnRegist("event_set_corps_battle_generals_not_owner_fail", OnEventSetRolesFailNotMyTower);
    }

    /// <summary>
    /// Function: CreateUI.
    /// </summary>
    private void CreateUI()
    {
        Utils.AttachComponentByPath<UITexture>(ref m_textureTower, transform, "TextureTower", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelTower, transform, "LabelTower", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelGuild, transform, "LabelGuild", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelScore, transform, "LabelScore", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelSecond, transform, "LabelSecond", false, true);

        Utils.AttachComponentByPath<ExButton>(ref m_btnSelect, transform, "BtnSelectRole", false, true);
        Utils.AttachComponentByPath<ExButton>(ref m_btnAttack, transform, "BtnAttack", false, true);

        Utils.UIOnClick(gameObject, "BtnClose", OnClickBtnClose);
        Utils.UIOnClick(gameObject, "Mask", OnClickBtnClose);

        Utils.UIOnClick(gameObject, "BtnAttack", OnClickBtnAttack);
        Utils.UIOnClick(gameObject, "BtnSelectRole", OnClickBtnSelect);
    }

    /// <summary>
    /// Function: OnLoadUICompleteEvent.
    /// </summary>
    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nFormID = EventDispatcher.GetParamValue<int>(Defines.First, objs);
        switch(nFormID)
        {
            // The guard query is sent before UpdateUIConfig sets m_nTowerID. Replies are filtered
            // against m_nTowerID, so a reply matches only once that field holds the tower ID.
            case (int)FormClassID.FormGuildWarSubBattleField:
                {
                    //请求城堡数据
                    CData.guildwar.QueryGuildWarSingleTowerGuard(CGlobalData.nGuildWarTowerID, CGlobalData.nGuildWarCastleID);
                    //更新界面配置
                    UpdateUIConfig();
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
        // The panel ignores the event while it is inactive, and also when the reply is for a
        // different tower.
        if (false == gameObject.activeInHierarchy)
            return null;

        int nTowerID = EventDispatcher.GetParamValue<int>(Defines.First, objs);
        if (nTowerID != m_nTowerID)
            return null;

        UpdateUIData();

        return null;
    }

    /// <summary>
    /// Function: OnEventUpdateGuildWarTowerGuard.
    /// </summary>
    private object OnEventUpdateGuildWarTowerGuard(params object[] objs)
    {
        // Same filter as the query reply: the panel must be active and the tower ID must match
        // before the guild label is refreshed.
        if (false == gameObject.activeInHierarchy)
            return null;

        int nTowerID = EventDispatcher.GetParamValue<int>(Defines.First, objs);
        if (nTowerID != m_nTowerID)
            return null;

        UpdateUIData();

        return null;
    }

    /// <summary>
    /// Function: OnEventRetreatRolesFail.
    /// </summary>
    private object OnEventRetreatRolesFail(params object[] objs)
    {
        // These failure handlers use no event parameters. They only show a fixed tip, and only
        // while the panel is active.
        if (false == gameObject.activeInHierarchy)
            return null;

        CUIPanelContral.ShowTipByKey("guild_war_tip_retreat_guard_fail_fighting");

        return null;
    }

    /// <summary>
    /// Function: OnEventSetRolesFailFull.
    /// </summary>
    private object OnEventSetRolesFailFull(params object[] objs)
    {
        if (false == gameObject.activeInHierarchy)
            return null;

        CUIPanelContral.ShowTipByKey("guild_war_tip_set_guard_fail_slot_full");

        return null;
    }

    /// <summary>
    /// Function: OnEventSetRolesFailNotMyTower.
    /// </summary>
    private object OnEventSetRolesFailNotMyTower(params object[] objs)
    {
        if (false == gameObject.activeInHierarchy)
            return null;

        CUIPanelContral.ShowTipByKey("guild_war_tip_set_guard_fail_not_my_tower");

        return null;
    }

    /// <summary>
    /// Function: UpdateUIConfig.
    /// </summary>
    private void UpdateUIConfig()
    {
        m_nTowerID = CGlobalData.nGuildWarTowerID;
        // The level picks both the texture and the reward config. A level of 0 or less loads no
        // texture, so the previous texture stays.
        int nTowerLevel = CData.guildwar.GetTowerLevel(m_nTowerID);

        if (nTowerLevel > 0)
            CResManager.singleton.LoadGuildWarUIRes(m_textureTower, string.Format(TEXTURE_TOWER, nTowerLevel));

        m_labelTower.text = CData.guildwar.GetTowerName(m_nTowerID);

        int nScore = 0;
        int nTime = 0;

        // Level 1 uses the tiny-tower values, 2 the middle-tower values and 3 the big-tower
        // values. Any other level leaves both labels at "0".
        if (1 == nTowerLevel)
        {
            nScore = CConfig.Config.nGuildWarTinyTowerAwardValue;
            nTime = CConfig.Config.nGuildWarTinyTowerAwardTime;
        }
        else if (2 == nTowerLevel)
        {
            nScore = CConfig.Config.nGuildWarMidTowerAwardValue;
            nTime = CConfig.Config.nGuildWarMidTowerAwardTime;
        }
        else if (3 == nTowerLevel)
        {
            nScore = CConfig.Config.nGuildWarBigTowerAwardValue;
            nTime = CConfig.Config.nGuildWarBigTowerAwardTime;
        }

        m_labelScore.text = nScore.ToString();
        m_labelSecond.text = nTime.ToString();
    }

    /// <summary>
    /// Function: UpdateUIData.
    /// </summary>
    private void UpdateUIData()
    {
        // Without cached tower data the guild label is left unchanged.
        CGuildWarSubTowerData data = CData.guildwar.GetGuildWarTowerData(m_nTowerID);
        if (null == data)
            return;

        // The owning guild is shown in green when it is the player's own corps and in red
        // otherwise, using NGUI color tags placed before the name.
        if (data.nCorpsID == CData.playerInfo.nCorpsID)
            m_labelGuild.text = Utils.FormatString("[a2ff00]", data.strCorpsName);//绿色
        else
            m_labelGuild.text = Utils.FormatString("[ff3131]", data.strCorpsName);//红色
    }

    /// <summary>
    /// Function: OnClickBtnClose.
    /// </summary>
    private void OnClickBtnClose(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    /// <summary>
    /// Function: OnClickBtnSelect.
    /// </summary>
    private void OnClickBtnSelect(GameObject go)
    {
        int nGuardID = -1;
        List<long> lstRoleID = null;
        CGuildWarSubTowerGuardData data = CData.guildwar.GetMyGuardByTowerID(m_nTowerID);
        // The player has no guard on this tower yet, so a new one starts with three empty role IDs
        // in a free slot.
        if (null == data)
        {
            lstRoleID = new List<long>() { 0, 0, 0 };
            //选择空位
            nGuardID = GetFreeGuardID();
            // A negative ID means there is no idle slot. The tip is shown here, and the check
            // further down then returns before anything is sent or opened.
            if (nGuardID < 0)
                CUIPanelContral.ShowTipByKey("guild_war_tip_set_guard_fail_slot_full");
        }
        else
        {
            lstRoleID = new List<long>();
            nGuardID = data.nGuardID;

            // Converts each role type ID of the existing guard into the player's role instance ID.
            // An empty slot (type 0) or a role that is not found becomes 0, so the list keeps one
            // entry per guard position.
            for(int i = 0; i < CDefinGuildWar.GUILD_WAR_TOWER_GUARD_COUNT; i++)
            {
                long nRoleID = 0;
                if (0 != data.arrRoleTypeID[i])
                {
                    CRoleUnitData roleData = CData.role.GetRoleByTypeID(data.arrRoleTypeID[i]);
                    if (null != roleData)
                        nRoleID = roleData.nID;
                }

                lstRoleID.Add(nRoleID);
            }
        }

        // With no usable slot, the method stops before sending the queries.
        if (nGuardID < 0 || null == lstRoleID)
            return;

        //请求我自己公会驻防情报
        CData.guildwar.QueryGuildWarMyAllGuard(CGlobalData.nGuildWarCastleID);
        //请求可用武将列表
        CData.guildwar.QueryGuildWarRoleHp();

        CUIPanelContral.ShowGuildWarRoleSelectPanel(nGuardID, lstRoleID);
    }

    /// <summary>
    /// Function: OnClickBtnAttack.
    /// </summary>
    private void OnClickBtnAttack(GameObject go)
    {
        CGuildWarSubTowerGuardData data = CData.guildwar.GetMyGuardByTowerID(m_nTowerID);
        // With no guard set up on this tower, the attack button acts like the select button.
        if(null == data)
        {//没有设置，选择武将
            OnClickBtnSelect(null);
        }
        else
        {//检查武将并发送攻击请求
            // A status of 1 blocks the attack and shows the "under attack" tip.
            if (1 == data.nStats)
            {
                CUIPanelContral.ShowTipByKey("guild_war_battle_field_attack_fail_under_attack");
            }
            else
            {
                List<long> lstRoleID = new List<long>();

                // Builds the role IDs the same way as OnClickBtnSelect, with 0 for empty or
                // unknown slots.
                for (int i = 0; i < CDefinGuildWar.GUILD_WAR_TOWER_GUARD_COUNT; i++)
                {
                    long nRoleID = 0;
                    if (0 != data.arrRoleTypeID[i])
                    {
                        CRoleUnitData roleData = CData.role.GetRoleByTypeID(data.arrRoleTypeID[i]);
                        if (null != roleData)
                            nRoleID = roleData.nID;
                    }

                    lstRoleID.Add(nRoleID);
                }

                // The castle and tower IDs are read from CGlobalData here, not from m_nTowerID.
                CData.guildwar.GuildWarAttackTower(CGlobalData.nGuildWarCastleID, CGlobalData.nGuildWarTowerID, data.nGuardID, lstRoleID);
            }
        }
    }

    /// <summary>
    /// Function: GetFreeGuardID
    /// </summary>
    private int GetFreeGuardID()
    {
        // Returns the first idle slot reported for the global tower ID, or -1 when the list is
        // null or empty.
        int nGuardID = -1;

        List<int> lstData = CData.guildwar.GetGuildWarTowerIdleSlot(CGlobalData.nGuildWarTowerID);
        if (null != lstData && lstData.Count > 0)
            nGuardID = lstData[0];

        return nGuardID;
    }
}
