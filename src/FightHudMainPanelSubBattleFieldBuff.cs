/*
 * Plays the battlefield-buff intro before a fight and then starts the fight.
 * ShowBuffTreasureChallenge looks up the current duplicate's buff and its status. InitAnim fills
 * the name and description, requests the icon with a completion event name and shows the battle
 * mask. That icon-loaded event starts the tweens, and two seconds later FinishAnim reports the
 * buff, hides the mask and the panel, and calls StartFight. Any missing config jumps straight to
 * FinishAnim instead of waiting on the animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 战场对象BUFF
/// </summary>
public class FightHudMainPanelSubBattleFieldBuff : MonoBehaviour
{
    /// <summary>
    /// Seconds the tweens run before FinishAnim hides the panel and starts the fight.
    /// </summary>
    private const float SHOW_ANIM_FINISH_TIME = 2f;

    private int m_nSingleStatusID;
    private UITexture m_textureIcon;
    private UILabel m_labelName;
    private UILabel m_labelDesc;
    private TweenAlpha m_taBg;
    private TweenAlpha m_taIcon;
    private TweenPosition m_tpArrow1;
    private TweenPosition m_tpArrow2;
    private CSingleStatusUnitConfig m_statusCfg;

    private void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("event_fight_hud_battle_field_buff_icon_load_success", OnEventBattleFieldBuffUIIconLoadSuccess);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("event_fight_hud_battle_field_buff_icon_load_success", OnEventBattleFieldBuffUIIconLoadSuccess);
    }

    private void CreateUI()
    {
        Utils.AttachComponentByPath<UITexture>(ref m_textureIcon, transform, "TextureBuffIcon");
        Utils.AttachComponentByPath<UILabel>(ref m_labelName, transform, "TextureBuffIcon/LabelBuffName");
        Utils.AttachComponentByPath<UILabel>(ref m_labelDesc, transform, "TextureBuffIcon/LabelBuffDesc");
        Utils.AttachComponentByPath<TweenAlpha>(ref m_taIcon, transform, "TextureBuffIcon");
        Utils.AttachComponentByPath<TweenAlpha>(ref m_taBg, transform, "SpriteBg");
        Utils.AttachComponentByPath<TweenPosition>(ref m_tpArrow1, transform, "TextureBuffIcon/SpriteArrow_1");
        Utils.AttachComponentByPath<TweenPosition>(ref m_tpArrow2, transform, "TextureBuffIcon/SpriteArrow_2");
        // Tweens are stopped at creation so nothing animates until the icon has loaded.
        Utils.StopUITween(m_taBg);
        Utils.StopUITween(m_taIcon);
        Utils.StopUITween(m_tpArrow1);
        Utils.StopUITween(m_tpArrow2);
    }

    private void InitAnim()
    {
        m_statusCfg = CConfig.SingleStatus.GetData(m_nSingleStatusID);
        if (m_statusCfg != null)
        {
            m_labelName.text = m_statusCfg.strName;
            m_labelDesc.text = m_statusCfg.strDescription;
            // The event name passed here is the one Awake registers, so the icon's load completion
            // is what drives StartAnim.
            CResManager.singleton.LoadBuffIconUIRes(m_textureIcon, m_statusCfg.nBuffIcon, "event_fight_hud_battle_field_buff_icon_load_success");

            // Shown here and hidden in FinishAnim, so the mask covers the whole intro.
            EventDispatcher.GameWorld.DispatchEvent("event_fight_hud_battle_mask_ui_show");
        }
        else
        {
            FinishAnim();
        }
    }

    private void StartAnim()
    {
        // Stopping by name first means a repeated load event restarts the two-second wait instead
        // of letting a second coroutine call FinishAnim again.
        StopCoroutine("StartAnimCoroutine");
        StartCoroutine("StartAnimCoroutine");
    }

    private IEnumerator StartAnimCoroutine()
    {
        Utils.StartUITween(m_taBg);
        Utils.StartUITween(m_taIcon);
        Utils.StartUITween(m_tpArrow1);
        Utils.StartUITween(m_tpArrow2);

        yield return new WaitForSeconds(SHOW_ANIM_FINISH_TIME);

        FinishAnim();
    }

    private void FinishAnim()
    {
        // With no config, the listeners receive icon 0 and type 0; the tip panel shows an icon
        // only for a value above 0.
        int nIcon = 0;
        int nIconType = 0;
        if (m_statusCfg != null)
        {
            nIcon = m_statusCfg.nBuffIcon;
            nIconType = m_statusCfg.nIconType;
        }

        EventDispatcher.GameWorld.DispatchEvent("event_fight_hud_battle_field_buff_anim_finish", m_nSingleStatusID, nIcon, nIconType);
        EventDispatcher.GameWorld.DispatchEvent("event_fight_hud_battle_mask_ui_hide");

        Utils.SetActiveSafety(gameObject, false);

        // Reached after the panel hides, on both the animated path and the config-missing paths.
        CFightStage.singleton.StartFight();
    }

    private object OnEventBattleFieldBuffUIIconLoadSuccess(params object[] objs)
    {
        StartAnim();
        return null;
    }

    //显示 野外镜界挑战中 的BUFF
    public void ShowBuffTreasureChallenge()
    {
        CDuplicateTypeUnitConfig duplicateCfg = CConfig.DuplicateType.GetDuplicateTypeByID(CData.fight.GetDuplicateID());
        if (duplicateCfg != null)
        {
            CDuplicateBuffUnitConfig duplicateBuffCfg = CConfig.DuplicateBuff.GetData(duplicateCfg.nDuplicateBuff);
            if (duplicateBuffCfg != null)
            {
                Utils.SetActiveSafety(gameObject, true);
                // Only nStatus1 of the duplicate buff is used as the status to display.
                m_nSingleStatusID = duplicateBuffCfg.nStatus1;
                InitAnim();
                return;
            }
        }

        FinishAnim();
    }
}
