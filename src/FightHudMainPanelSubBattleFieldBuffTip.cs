/*
 * Keeps a small buff icon and a battlefield name on the HUD after the intro animations end. The
 * buff-finish event supplies the status ID, used for the tap-to-toggle description. It also
 * supplies the icon number, which shows and fades in the icon. The info-finish event supplies a
 * duplicate ID whose type name is shown with a fade. Every element starts hidden and appears only
 * for positive IDs.
 */
using System;
using UnityEngine;

/// <summary>
/// 战场对象BUFF入场小提示
/// </summary>
public class FightHudMainPanelSubBattleFieldBuffTip : MonoBehaviour
{
    private UITexture m_textureBuffIcon;
    private UILabel m_labelBGZ;
    private TweenAlpha m_taBuff;
    private TweenAlpha m_taBGZ;
    private UILabel m_labelDesc;

    private int m_nBattleFieldBuffID;

    private void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("event_fight_hud_battle_field_buff_anim_finish", OnEventFightHudBattleFieldBuffUIAnimFinish);
        EventDispatcher.GameWorld.Regist("event_fight_hud_bgz_info_anim_finish", OnEventFightHudBGZInfoAnimFinish);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("event_fight_hud_battle_field_buff_anim_finish", OnEventFightHudBattleFieldBuffUIAnimFinish);
        EventDispatcher.GameWorld.UnRegist("event_fight_hud_bgz_info_anim_finish", OnEventFightHudBGZInfoAnimFinish);
    }

    private void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_textureBuffIcon, transform, "TextureBuffIcon");
        Utils.SetActiveSafety(m_textureBuffIcon, false);

        // The alpha tween lives on the icon itself, hence no sub-path; it stays stopped until
        // ShowBuff starts it.
        Utils.AttachComponentByPath(ref m_taBuff, m_textureBuffIcon.transform, null);
        Utils.StopUITween(m_taBuff);

        Utils.AttachComponentByPath(ref m_labelBGZ, transform, "LabelBGZ");
        Utils.SetActiveSafety(m_labelBGZ, false);

        Utils.AttachComponentByPath(ref m_taBGZ, m_labelBGZ.transform, null);
        Utils.StopUITween(m_taBGZ);

        Utils.AttachComponentByPath(ref m_labelDesc, transform, "LabelDesc");
        Utils.SetActiveSafety(m_labelDesc, false);

        Utils.UIOnClick(m_textureBuffIcon.gameObject, OnClickBuffIcon);
    }

    private object OnEventFightHudBattleFieldBuffUIAnimFinish(params object[] objs)
    {
        // Stored even when zero or negative, which then disables the click toggle.
        m_nBattleFieldBuffID = EventDispatcher.GetParamValue<Int32>(0, objs);
        if (m_nBattleFieldBuffID > 0)
        {
            CSingleStatusUnitConfig statusCfg = CConfig.SingleStatus.GetData(m_nBattleFieldBuffID);
            // When the config exists, the name and description are joined with a line break into
            // one label; otherwise the label keeps its old text.
            if (statusCfg != null)
                m_labelDesc.text = Utils.FormatString(new object[] { statusCfg.strName, "\n", statusCfg.strDescription });
        }

        Int32 nIcon = EventDispatcher.GetParamValue<Int32>(1, objs);
        if (nIcon > 0) 
            ShowBuff(nIcon);

        return null;
    }

    private void ShowBuff(Int32 nIcon)
    {
        Utils.SetActiveSafety(m_textureBuffIcon, true);
        // No completion event is requested here, and the fade starts without waiting for the load.
        CResManager.singleton.LoadBuffIconUIRes(m_textureBuffIcon, nIcon, string.Empty);
        Utils.StartUITween(m_taBuff);
    }

    private void OnClickBuffIcon(GameObject go)
    {
        if (m_nBattleFieldBuffID <= 0)
            return;

        // Flips the description on each tap, based on its own active flag.
        Utils.SetActiveSafety(m_labelDesc, !m_labelDesc.gameObject.activeSelf);
    }

    private object OnEventFightHudBGZInfoAnimFinish(params object[] objs)
    {
        Int32 nDuplicateID = EventDispatcher.GetParamValue<Int32>(0, objs);
        if (nDuplicateID > 0) 
            ShowBGZ(nDuplicateID);

        return null;
    }

    private void ShowBGZ(Int32 nDuplicateID)
    {
        // An unknown duplicate ID leaves the label hidden.
        CDuplicateTypeUnitConfig duCfg = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
        if (duCfg != null)
        {
            Utils.SetActiveSafety(m_labelBGZ, true);
            m_labelBGZ.text = duCfg.strName;
            Utils.StartUITween(m_taBGZ);
        }
    }
}
