/*
 * Runs the guild war army panel with two tabs: attack content for free armies and defend content
 * for guarding ones. When the panel's load event arrives, it queries the player's guards and role
 * HP. Only the HP-success event reveals the tab buttons and selects the attack tab. Each tab
 * change swaps which content object is active and updates the sprite and label states. It also
 * dispatches an event naming the page for other listeners. The panel pops itself on the close
 * button, on the mask, on a move-to-tower event, or when the battle field panel is shown.
 */
using UnityEngine;

public class GuildWarSubArmyPanel : MonoBehaviour
{
    const int STATUS_ARMY_FREE  = 1;
    const int STATUS_ARMY_GUARD = 2;

    /// <summary>
    /// Stays 0 until the HP query event sets STATUS_ARMY_FREE.
    /// </summary>
    int         m_nStatus               = 0;

    UISprite    m_spriteBtnAttack       = null;
    UISprite    m_spriteBtnDefend       = null;
    UILabel     m_labelBtnAttackSelect  = null;
    UILabel     m_labelBtnAttackNormal  = null;
    UILabel     m_labelBtnDefendSelect  = null;
    UILabel     m_labelBtnDefendNormal  = null;
    GameObject  m_goAttackContent       = null;
    GameObject  m_goDefendContent       = null;

    void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("event_query_guard_war_generals_hp_success", OnEventQueryGuardWarGeneralsHp);
        EventDispatcher.GameWorld.Regist("event_move_to_guild_war_tower", OnEventMoveToGuildWarTower);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("event_query_guard_war_generals_hp_success", OnEventQueryGuardWarGeneralsHp);
        EventDispatcher.GameWorld.UnRegist("event_move_to_guild_war_tower", OnEventMoveToGuildWarTower);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
    }

    void CreateUI()
    {
        Utils.AttachComponentByPath<UISprite>(ref m_spriteBtnAttack, transform, "BtnAttack");
        // Buttons and both content objects stay hidden until UpdateUIStatus first runs.
        m_spriteBtnAttack.alpha = 0;
        Utils.AttachComponentByPath<UISprite>(ref m_spriteBtnDefend, transform, "BtnDefend");
        m_spriteBtnDefend.alpha = 0;

        Utils.AttachComponentByPath<UILabel>(ref m_labelBtnAttackSelect, transform, "BtnAttack/LabelSelect");
        Utils.AttachComponentByPath<UILabel>(ref m_labelBtnAttackNormal, transform, "BtnAttack/LabelNormal");
        Utils.AttachComponentByPath<UILabel>(ref m_labelBtnDefendSelect, transform, "BtnDefend/LabelSelect");
        Utils.AttachComponentByPath<UILabel>(ref m_labelBtnDefendNormal, transform, "BtnDefend/LabelNormal");

        Utils.AttachGameObjectByPath(ref m_goAttackContent, transform, "AttackContent");
        Utils.SetActiveSafety(m_goAttackContent, false);
        Utils.AttachGameObjectByPath(ref m_goDefendContent, transform, "DefendContent");
        Utils.SetActiveSafety(m_goDefendContent, false);

        Utils.UIOnClick(gameObject, "BtnAttack", OnClickBtnAttack);
        Utils.UIOnClick(gameObject, "BtnDefend", OnClickBtnDefend);
        Utils.UIOnClick(gameObject, "BtnClose", OnClickBtnClose);
        Utils.UIOnClick(gameObject, "Mask", OnClickBtnClose);
    }

    void UpdateUIStatus()
    {
        m_spriteBtnAttack.alpha = 1;
        m_spriteBtnDefend.alpha = 1;
        // The select and normal labels are toggled in pairs, so each button shows exactly one
        // label.
        if(m_nStatus == STATUS_ARMY_FREE)
        {
            Utils.SetActiveSafety(m_goAttackContent, true);
            Utils.SetActiveSafety(m_goDefendContent, false);

            m_spriteBtnAttack.spriteName = "fy2";
            m_spriteBtnDefend.spriteName = "fy3";

            m_labelBtnAttackSelect.alpha = 1;
            m_labelBtnAttackNormal.alpha = 0;
            m_labelBtnDefendSelect.alpha = 0;
            m_labelBtnDefendNormal.alpha = 1;

            // dispatch
            EventDispatcher.GameWorld.DispatchEvent("event_show_guild_war_army_defend_not_guard_page");
        }
        else if(m_nStatus == STATUS_ARMY_GUARD)
        {
            Utils.SetActiveSafety(m_goAttackContent, false);
            Utils.SetActiveSafety(m_goDefendContent, true);

            m_spriteBtnAttack.spriteName = "fy3";
            m_spriteBtnDefend.spriteName = "fy2";

            m_labelBtnAttackSelect.alpha = 0;
            m_labelBtnAttackNormal.alpha = 1;
            m_labelBtnDefendSelect.alpha = 1;
            m_labelBtnDefendNormal.alpha = 0;

            // dispatch
            EventDispatcher.GameWorld.DispatchEvent("event_show_guild_war_army_defend_guard_page");
        }
    }

    object OnLoadUICompleteEvent(object[] objs)
    {
        // These load and show events are shared across panels, so the first parameter is checked
        // against this panel's ID.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        switch(nPanelID)
        {
            case CUIIDDefine.UI_GUILD_WAR_SUB_ARMY_PANEL:
                {
                    CData.guildwar.QueryGuildWarMyAllGuard(CGlobalData.nGuildWarCastleID);
                    CData.guildwar.QueryGuildWarRoleHp();                    
                }
                break;
        }
        return null;
    }

    object OnEventQueryGuardWarGeneralsHp(object[] objs)
    {
        // Each HP-success event resets to the attack tab, even if the defend tab was open.
        m_nStatus = STATUS_ARMY_FREE;
        UpdateUIStatus();
        return null;
    }

    object OnEventMoveToGuildWarTower(object[] objs)
    {
        OnClickBtnClose(null);
        return null;
    }

    object OnShowUIEvent(object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        switch(nPanelID)
        {
            case CUIIDDefine.UI_GUILD_WAR_SUB_BATTLE_FIELD_PANEL:
                {
                    OnClickBtnClose(null);
                }
                break;
        }

        return null;
    }

    void OnClickBtnAttack(GameObject go)
    {
        // Clicking the current tab does nothing, so its page event is not dispatched again.
        if(m_nStatus != STATUS_ARMY_FREE)
        {
            m_nStatus = STATUS_ARMY_FREE;
            UpdateUIStatus();
        }
    }

    void OnClickBtnDefend(GameObject go)
    {
        if(m_nStatus != STATUS_ARMY_GUARD)
        {
            m_nStatus = STATUS_ARMY_GUARD;
            UpdateUIStatus();
        }
    }

    void OnClickBtnClose(GameObject go)
    {
        // Pops this panel's own GameObject through the UI manager. The go argument is not read,
        // which lets the event handlers pass null.
        CUIManager.singleton.PopUIPanel(gameObject);
    }
}
