/*
 * Shows the auto-fight button and a timed tip bubble (GQContainer), and keeps CFightStage's auto
 * fight type in step with the player's setting. On fight init it forces type 2 for duplicate types
 * 6, 10, 17, 19, 27 and 28, and otherwise copies nAutoBattle into the stage. Scripted show and
 * hide events toggle the button, and the show event may start a timer whose expiry, polled in
 * Update, parks the tip. Clicking the button switches the stage between types 0 and 2 and advances
 * or dismisses the tip.
 */
using System;
using UnityEngine;

public class FightHudMainPanelSubAI : MonoBehaviour
{
    private UISprite m_spriteAI = null;
    private ExButton m_btnAI = null;
    private Transform m_effectBtnAI = null;

    private Transform m_transGQ = null;
    /// <summary>
    /// Started by the show event with its delay in milliseconds converted to seconds. For example,
    /// 3000 becomes 3.0 seconds.
    /// </summary>
    private CTimer timerAutoFight = new CTimer();
    /// <summary>
    /// Holds the part after '#' of a split tip. It is shown on the next button click and then
    /// cleared.
    /// </summary>
    private string m_strNextTip = string.Empty;

    /// <summary>
    /// Set by scripted hide and show events. UpdateSpriteAI parks the button sprite while it is
    /// true.
    /// </summary>
    private bool m_operaHideAI = false;
    
    void Awake()
    {
        Utils.AttachComponentByPath<UISprite>(ref m_spriteAI, transform, "AI");
        m_spriteAI.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        // The button and the sprite sit on the same "AI" child.
        Utils.AttachComponentByPath<ExButton>(ref m_btnAI, transform, "AI");
        Utils.AttachComponentByPath<Transform>(ref m_effectBtnAI, transform, "AI/UI_ZiDong");
        Utils.AttachComponentByPath<Transform>(ref m_transGQ, transform, "GQContainer");

        Utils.UIOnClick(m_btnAI.gameObject, OnBtnAutoFightClick);
        m_transGQ.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        
        EventDispatcher.GameWorld.Regist("fightDataInitComplete", OnFighDataInitComplete);
        EventDispatcher.GameWorld.Regist("fightDataAutoFightChange", OnFighDataAutoFightChange);
        EventDispatcher.GameWorld.Regist("operaUIShowAutoFight", OnFighDataShowAutoFight);
        EventDispatcher.GameWorld.Regist("operaUIHideAutoFight", OnFighDataHideAutoFight);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataInitComplete", OnFighDataInitComplete);
        EventDispatcher.GameWorld.UnRegist("fightDataAutoFightChange", OnFighDataAutoFightChange);
        EventDispatcher.GameWorld.UnRegist("operaUIShowAutoFight", OnFighDataShowAutoFight);
        EventDispatcher.GameWorld.UnRegist("operaUIHideAutoFight", OnFighDataHideAutoFight);
    }

    object OnFighDataInitComplete(params object[] objs)
    {
        int duplicateType = CData.fight.GetDuplicateType();
        switch (duplicateType)
        {
            case 17:
            case 19:
            case 27:
            case 28:
            case 6:
            case 10:
            {
                CFightStage.singleton.SetAutoFight(2);
                UpdateSpriteAI();            
                break;
            }
            default:
                // The icon is drawn from the stage's current type before SetAutoFight applies
                // nAutoBattle. Any later fightDataAutoFightChange redraws it.
                UpdateUI();
                UpdateSpriteAI();
                break;
        }

        return null;
    }

    object OnFighDataAutoFightChange(params object[] objs)
    {
        UpdateIcon();
        return null;
    }

    object OnFighDataShowAutoFight(params object[] objs)
    {
        int nShow = EventDispatcher.GetParamValue<int>(0, objs);
        int nDealyTime = EventDispatcher.GetParamValue<int>(1, objs);
        string strTip = EventDispatcher.GetParamValue<string>(2, objs);

        // Every show event clears the hide flag and the timer. The tip itself appears only when
        // nShow is nonzero and the text is not empty.
        m_operaHideAI = false;

        UpdateSpriteAI();        

        timerAutoFight.Clear();
        if (nShow != 0)
        {
            if (!string.IsNullOrEmpty(strTip))
            {
                m_effectBtnAI.localPosition = Vector3.zero;
                m_transGQ.localPosition = Vector3.zero;

                timerAutoFight.Startup(nDealyTime * 0.001f);

                // For "A#B", the label shows "A" and "B" waits for the next click. A tip without
                // '#' is used whole and leaves m_strNextTip unchanged.
                string[] strSplit = strTip.Split('#');
                if (strSplit != null && strSplit.Length > 1)
                {
                    strTip = strSplit[0];
                    m_strNextTip = strSplit[1];
                }

                UILabel uiLabel = m_transGQ.GetComponentInChildren<UILabel>();
                if (uiLabel != null)
                {
                    uiLabel.text = strTip;
                }
            }
        }

        return null;
    }

    object OnFighDataHideAutoFight(params object[] objs)
    {
        m_operaHideAI = true;

        UpdateSpriteAI();

        m_transGQ.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        timerAutoFight.Clear();

        return null;
    }
    
    void OnBtnAutoFightClick(GameObject go)
    {
        // With no queued tip, a click parks the bubble. Otherwise the queued text replaces the
        // label and is cleared, so a two-part tip takes two clicks to dismiss.
        if (string.IsNullOrEmpty(m_strNextTip))
        {
            m_transGQ.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        }
        else
        {
            UILabel uiLabel = m_transGQ.GetComponentInChildren<UILabel>();
            if (uiLabel != null)
            {
                uiLabel.text = m_strNextTip;
            }
            m_strNextTip = string.Empty;
        }

        // Type 0 becomes 2, and types 1 or 2 become 0. For forced duplicate types the button is
        // disabled in UpdateIcon.
        if (CFightStage.singleton.autoFightType == 0)
        {
            CFightStage.singleton.SetAutoFight(2);            
        }
        else
        {
            CFightStage.singleton.SetAutoFight(0);
        }
    }

    void UpdateSpriteAI()
    {
        if (m_operaHideAI)
        {
            m_spriteAI.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        }
        else
        {
            m_spriteAI.transform.localPosition = Vector3.zero;
        }
    }

    void UpdateUI()
    {
        UpdateIcon();

        if (CData.playerInfo.nAutoBattle == 1)
        {
            CFightStage.singleton.SetAutoFight(1);
        }
        else if (CData.playerInfo.nAutoBattle == 2)
        {
            CFightStage.singleton.SetAutoFight(2);
        }
        else
        {
            CFightStage.singleton.SetAutoFight(0);
        }
    }

    void UpdateIcon()
    {
        int autoFightType = CFightStage.singleton.autoFightType;
        int duplicateType = CData.fight.GetDuplicateType();

        // For the forced duplicate types, the icon always shows type 2 and the button is disabled,
        // whatever the stage holds.
        switch (duplicateType)
        {
            case 17:
            case 19:
            case 27:
            case 28:
            case 6:
            case 10:
            {
                autoFightType = 2;
                m_btnAI.isEnabled = false;
                break;
            }
            default:
            {
                m_btnAI.isEnabled = true;
                break;
            }
        }

        // Type 0 shows "n3" with the effect parked. Types 1 and 2 share "n2" with the effect
        // shown.
        if (autoFightType == 0)
        {
            m_spriteAI.spriteName = "n3";
            m_effectBtnAI.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        }
        else if (autoFightType == 1)
        {
            m_spriteAI.spriteName = "n2";
            m_effectBtnAI.localPosition = Vector3.zero;
        }
        else if (autoFightType == 2)
        {
            m_spriteAI.spriteName = "n2";
            m_effectBtnAI.localPosition = Vector3.zero;
        }
    }

    void Update()
    {
        if (timerAutoFight.TimeOver())
        {
            // The tip is parked only if it is still shown at Vector3.zero when the timer runs out.
            if(m_transGQ.localPosition == Vector3.zero)
            {
                m_transGQ.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
            }
        }
    }
}
