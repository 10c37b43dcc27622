/*
 * Drives one slot of the control-role HUD: role icon, life bar, selection frame and scale, rescue
 * marker, battlefield buff icon and a timed tip bubble. The parent panel calls the public methods
 * with a role ID, and each acts only when that ID equals the one stored by the last UpdateUI.
 * Clicks go back out as an event carrying the slot index, and Update hides the tip once its timer
 * runs out.
 */
using UnityEngine;

public class FightHudMainPanelSubRoleItem : MonoBehaviour
{
    /// <summary>
    /// Life fractions below this switch the bar to sprite x3. For example, 25 of 100 is 0.25, which
    /// is below 0.3.
    /// </summary>
    const float MIN_LIFE_LIMIT = 0.3f;

    const string STR_SPRITE_NAME_BUFF = "buff";
    const string STR_SPRITE_NAME_DEBUFF = "debuff";
    const string STR_SPRITE_NAME_SPECIAL = "special";

    UIRoleIconObject m_uiRoleIcon;
    UISlider m_uiSliderLife;
    UISprite m_sprLifeForeground;
    GameObject m_sprSelect;
    UISprite m_sprRescue;
    UISprite m_spriteBuff;

    UIWidget m_widgetRole;
    UIWidget m_widgetGQ;
    CTimer m_timerGQ;

    /// <summary>
    /// ID of the role shown here. It is 0 until UpdateUI first runs, and it is kept when the parent
    /// hides the slot.
    /// </summary>
    long m_nRoleID = 0;
    /// <summary>
    /// Slot number from 1 to 3, given by the parent. It is sent with clicks and compared with the
    /// index in tip events.
    /// </summary>
    int m_nIndex;
    /// <summary>
    /// Unselected items are drawn at 80% size and the selected one at full size.
    /// </summary>
    readonly Vector3 SCALE_NORMAL = new Vector3(0.8f, 0.8f, 0.8f);
    readonly Vector3 SCALE_SELECT = Vector3.one;

    /// <summary>
    /// Every part starts hidden, and the whole role widget stays invisible until the icon's
    /// load-complete event. That event's name is built from the icon's hash code, so OnDestroy must
    /// rebuild the same name to unregister.
    /// </summary>
    void Awake()
    {
        m_uiRoleIcon = transform.FindChild("UIRoleIconObject").GetComponent<UIRoleIconObject>();
        m_uiSliderLife = transform.FindChild("Life").GetComponent<UISlider>();
        m_sprLifeForeground = m_uiSliderLife.transform.FindChild("Foreground").GetComponent<UISprite>();

        m_sprSelect = transform.FindChild("Select").gameObject;
        m_sprSelect.gameObject.SetActive(false);

        m_sprRescue = transform.FindChild("Rescue").GetComponent<UISprite>();
        m_sprRescue.alpha = 0.0f;

        Utils.AttachComponentByPath(ref m_widgetRole, transform, null, false, true);
        m_widgetRole.alpha = 0.0f;
        Utils.AttachComponentByPath(ref m_widgetGQ, transform, "GQContainer", false, true);
        m_widgetGQ.alpha = 0.0f;

        Utils.AttachComponentByPath(ref m_spriteBuff, transform, "SpriteBuff", false, true);
        m_spriteBuff.alpha = 0.0f;

        UIEventListener.Get(gameObject).onClick = OnRoleClick;
        string strLoadCompleteEvent = Utils.FormatString("str_ui_role_icon_load_complete_event", m_uiRoleIcon.GetHashCode());
        EventDispatcher.GameWorld.Regist(strLoadCompleteEvent, OnEventLoadUIRoleIconComplete);
        EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_OPERA_UI_SHOW_EFFECT_SELECT_ROLE, OnFighDataShowSelectRole);
	}

    void OnDestroy()
    {
        string strLoadCompleteEvent = Utils.FormatString("str_ui_role_icon_load_complete_event", m_uiRoleIcon.GetHashCode());
        EventDispatcher.GameWorld.UnRegist(strLoadCompleteEvent, OnEventLoadUIRoleIconComplete);
        EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_OPERA_UI_SHOW_EFFECT_SELECT_ROLE, OnFighDataShowSelectRole);
    }

    /// <summary>
    /// A click hides any tip bubble and drops its timer before the slot index is reported to the
    /// parent.
    /// </summary>
    void OnRoleClick(GameObject go)
    {
        m_widgetGQ.alpha = 0.0f;
        m_timerGQ = null;

        EventDispatcher.GameWorld.DispatchEvent(EventDispatcher.EVENT_FIGHT_HUD_PANEL_UI_CLICK_ROLE, m_nIndex);
    }

    /// <summary>
    /// A null role leaves the slot unchanged. Otherwise the icon is reset to full colour and the
    /// rescue marker hidden before the new role's data is applied, so a slot reused for another
    /// role starts clean.
    /// </summary>
    public void UpdateUI(int nIndexCur, CFightRole role, int nDuplicateType)
    {
        if (null == role)
            return;

        m_uiRoleIcon.bGrayModel = false;
        m_sprRescue.alpha = 0.0f;
        m_nIndex = nIndexCur;
        m_nRoleID = role.roleID;
        m_uiRoleIcon.roleLevel = (int)role.level;
        m_uiRoleIcon.roleType = role.roleTypeID;
        m_uiRoleIcon.roleRank = role.rank;
        UpdateLife();
	}

    /// <summary>
    /// Reads the live role from the fight stage by the stored ID; if no role is found nothing
    /// changes. For example, life 60 of 200 gives 0.3, which is not below the limit, so sprite x2
    /// is used and the slider is set to 0.3.
    /// </summary>
    void UpdateLife()
    {
        CFightRole role = CFightStage.singleton.GetRole(m_nRoleID);
		if (null != role)
		{
			if ((role.life * 1f) / role.maxLife < MIN_LIFE_LIMIT)
				m_sprLifeForeground.spriteName = "x3";
			else
				m_sprLifeForeground.spriteName = "x2";

			m_uiSliderLife.value = (role.life * 1f) / role.maxLife;
		}
    }

    public void UpdateLife(long nRoleIDChange)
    {
        if (m_nRoleID != nRoleIDChange)
            return;

        UpdateLife();
    }

    /// <summary>
    /// Greys the icon. A rescue marker that is showing turns black instead of being hidden.
    /// </summary>
    public void RoleDie(long m_nRoleIDDie)
    {
        if (m_nRoleID != m_nRoleIDDie)
            return;

        m_uiRoleIcon.bGrayModel = true;

        if (m_sprRescue.alpha == 1.0f)
            m_sprRescue.color = Color.black;
    }

    /// <summary>
    /// An ID of 0 is dropped, so an item that has never been filled is never marked even though its
    /// own ID is 0.
    /// </summary>
    public void RoleWaitRescue(long nRoleIDRescue)
    {
        if (nRoleIDRescue == 0)
            return;

        if (m_nRoleID != nRoleIDRescue)
            return;

        // Setting white also clears any black tint left on the marker by RoleDie.
        m_sprRescue.alpha = 1.0f;
        m_sprRescue.color = Color.white;
    }

    public void RoleRescue(long nRoleIDRescue)
    {
        if (m_nRoleID != nRoleIDRescue)
            return;

        m_sprRescue.alpha = 0.0f;
    }

    /// <summary>
    /// A match both turns on the frame and picks full scale; any other ID turns the frame off and
    /// picks 80%.
    /// </summary>
    public void SelectRole(long nRoleIDSelect)
    {
        m_sprSelect.gameObject.SetActive(m_nRoleID == nRoleIDSelect);
        transform.localScale = (m_nRoleID == nRoleIDSelect) ? SCALE_SELECT : SCALE_NORMAL;
    }

    /// <summary>
    /// Ignored for a slot that was never filled or for NONE. Known types set the matching sprite
    /// and show it. Any other type leaves the name empty, so the icon keeps its current state. This
    /// method only ever shows the icon.
    /// </summary>
    public void UpdateBattleFieldBuff(CSingleStatusConfig.STATUS_TYPE statusType)
    {
        if (m_nRoleID == 0 || statusType == CSingleStatusConfig.STATUS_TYPE.NONE)
            return;

        string strSpriteName = string.Empty;
        switch (statusType)
        {
            case CSingleStatusConfig.STATUS_TYPE.BUFF:
                {
                    strSpriteName = STR_SPRITE_NAME_BUFF;
                }
                break;
            case CSingleStatusConfig.STATUS_TYPE.DEBUFF:
                {
                    strSpriteName = STR_SPRITE_NAME_DEBUFF;
                }
                break;
            case CSingleStatusConfig.STATUS_TYPE.SPECIAL:
                {
                    strSpriteName = STR_SPRITE_NAME_SPECIAL;
                }
                break;
        }

        if (!string.IsNullOrEmpty(strSpriteName))
        {
            m_spriteBuff.alpha = 1.0f;
            m_spriteBuff.spriteName = strSpriteName;
        }
    }

    object OnEventLoadUIRoleIconComplete(params object[] objs)
    {
        m_widgetRole.alpha = 1.0f;
        return null;
    }

    /// <summary>
    /// Only the item with the matching index responds, and only if its role has life above 0. nTime
    /// is in milliseconds, so 2500 starts a 2.5 second timer. The tip label is looked up each time,
    /// and the bubble is shown even if the label is missing.
    /// </summary>
    object OnFighDataShowSelectRole(params object[] objs)
    {
        int nIndex = EventDispatcher.GetParamValue<int>(EventDispatcher.EVENT_PARAM_INDEX_0, objs);
        int nTime = EventDispatcher.GetParamValue<int>(EventDispatcher.EVENT_PARAM_INDEX_1, objs);
        string strTip = EventDispatcher.GetParamValue<string>(EventDispatcher.EVENT_PARAM_INDEX_2, objs);

        if (nIndex == m_nIndex)
        {
            CFightRole role = CFightStage.singleton.GetRole(m_nRoleID);
            if (role != null && role.life > 0)
            {
                m_timerGQ = new CTimer();
                m_timerGQ.Clear();
                m_timerGQ.Startup(nTime * 0.001f);

                UILabel uiTip = Utils.FindChildComponentByPath<UILabel>(m_widgetGQ.transform, "tip", true);
                if (uiTip != null)
                {
                    uiTip.text = strTip;
                }

                m_widgetGQ.alpha = 1.0f;
            }
        }
        return null;
    }

    /// <summary>
    /// After the timer ends the bubble is hidden. The timer is kept, so the check repeats every
    /// frame but only changes alpha while the bubble is visible.
    /// </summary>
    void Update()
    {
        if (m_timerGQ != null && m_timerGQ.TimeOver())
        {
            if (m_widgetGQ.alpha == 1.0f)
                m_widgetGQ.alpha = 0.0f;
        }
    }
}
