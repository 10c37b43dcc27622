/*
 * Drives a battle-story overlay whose elements are chosen by other code before the panel shows.
 * Callers fill the static texts, offsets and timeout and set bits with SetFightDramaTypeBitField.
 * When ShowUIToScreen names this panel, OnShowUIEvent clears each set bit and shows its element:
 * an attack button, two sliding text masks, a fading black screen with text, a skip-cutscene
 * button or a picture. Clear events and clicks then hide elements, deactivate the panel or destroy
 * it through CUIManager. The picture path also calls CFightStage.ActionDone.
 */
using UnityEngine;

public class FightDramaPanel : MonoBehaviour
{
    private const float FAST_TIME_SCALE = 1.5F;
    private const float NORMAL_TIME_SCALE = 1.0F;

    /// <summary>
    /// Texts read when the panel shows. The name and description pairs feed the two masks,
    /// s_strEventDesc also feeds the black screen, and s_strEventName serves as the picture
    /// resource name.
    /// </summary>
    public static string s_strEventName = string.Empty;
    public static string s_strEventDesc = string.Empty;
    public static string s_strEventName2 = string.Empty;
    public static string s_strEventDesc2 = string.Empty;


    /// <summary>
    /// Sets the strings to null, not empty; an element shown before new text is set
    /// gets null text.
    /// </summary>
    public static void ClearAllText()
    {
        s_strEventName = null;
        s_strEventDesc = null;
        s_strEventName2 = null;
        s_strEventDesc2 = null;
    }

    /// <summary>
    /// 位域掩码
    /// </summary>
	public static int s_nFightDramaTypeBitField = 0;
    /// <summary>
    /// NONE wipes the whole mask, and any other type is ORed in, so requests build up: with types
    /// worth 1 and 4 set in turn, the mask becomes 5.
    /// </summary>
    public static void SetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE fightDramaType)
    {
        if (fightDramaType == CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_NONE)
        {
            s_nFightDramaTypeBitField = 0;
        }
        else
        {
            s_nFightDramaTypeBitField |= (int)fightDramaType;
        }
    }
    public static void ClearFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE fightDramaType)
    {
        // Removes only the bits of the given type and leaves other pending requests.
        s_nFightDramaTypeBitField &= ~(int)fightDramaType;
    }
    public static bool GetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE fightDramaType)
    {
        // True when the AND with the mask is positive, meaning the type's bit is pending.
        bool blHasBitField = ((s_nFightDramaTypeBitField & (int)fightDramaType) > 0);

        return blHasBitField;
    }

    /// <summary>
    /// 事件描述位置偏移值
    /// </summary>
    public static int s_nEventDescOffsetX = 0;
    public static int s_nEventDescOffsetY = 0;
    /// <summary>
    /// Font size given to the black screen's text label.
    /// </summary>
    public static int s_nEventDescFontSize;

    private GameObject m_goAttack;

    private GameObject m_goEventMask;
    private TweenPosition m_twPosEventMask;
    private UILabel m_labelEventName;
    private UILabel m_labelEventDesc;

    private GameObject m_goEventMask2;
    private TweenPosition m_twPosEventMask2;
    private UILabel m_labelEventName2;
    private UILabel m_labelEventDesc2;

    private GameObject m_goEventBlack;
    private TweenAlpha m_twAlphaEventBlack;
    private UIWidget m_widgetEventBlackDesc;
    private UILabel m_labelEventBlackDescValue;
    /// <summary>
    /// A nonzero value shows the black screen without a fade-in by disabling its alpha tween
    /// instead of replaying it.
    /// </summary>
    public static int s_nDisableBlackBeginTween = 0;
    /// <summary>
    /// These from and to values are captured in Awake because OnFighDataClearBlack swaps the
    /// tween's ends to fade out, and the show path must restore them.
    /// </summary>
    private float m_fEventBlackHide;
    private float m_fEventBlackShow;

    private GameObject m_goEventPassCG;
    /// <summary>
    /// Half-second grace period during which clicks on a picture whose texture has not loaded are
    /// ignored.
    /// </summary>
    private CTimer timerPicLimit = new CTimer();

    private GameObject m_goEventPic;
    private UITexture m_imgPic;
    public static int s_nEventPicTimeOut; // 图片事件自动运行过去的时间
    /// <summary>
    /// Started with s_nEventPicTimeOut * 0.001, so a value of 3000 gives 3 seconds; Update destroys
    /// the panel when it runs out.
    /// </summary>
    private CTimer timerPicOut = new CTimer();

    /// <summary>
    /// Binds every element, hides each one, wires the attack, pass-CG and picture buttons and
    /// registers the show and clear events.
    /// </summary>
    void Awake()
    {
        //attack
        m_goAttack = transform.FindChild("attack").gameObject;
        m_goAttack.SetActive(false);

        //event
        Utils.AttachGameObjectByPath(ref m_goEventMask, transform, "eventMask");
        Utils.AttachComponentByPath<TweenPosition>(ref m_twPosEventMask, m_goEventMask.transform, null);

        Utils.AttachComponentByPath<UILabel>(ref m_labelEventName, m_goEventMask.transform, "LabelName");
        Utils.AttachComponentByPath<UILabel>(ref m_labelEventDesc, m_goEventMask.transform, "LabelDesc");
        Utils.SetActiveSafety(m_goEventMask, false);

        Utils.AttachGameObjectByPath(ref m_goEventMask2, transform, "eventMask_2");
        Utils.AttachComponentByPath<TweenPosition>(ref m_twPosEventMask2, m_goEventMask2.transform, null);

        Utils.AttachComponentByPath<UILabel>(ref m_labelEventName2, m_goEventMask2.transform, "LabelName");
        Utils.AttachComponentByPath<UILabel>(ref m_labelEventDesc2, m_goEventMask2.transform, "LabelDesc");
        Utils.SetActiveSafety(m_goEventMask2, false);

        m_goEventBlack = transform.FindChild("eventBlack").gameObject;
        m_twAlphaEventBlack = m_goEventBlack.GetComponent<TweenAlpha>();
        m_fEventBlackHide = m_twAlphaEventBlack.from;
        m_fEventBlackShow = m_twAlphaEventBlack.to;
        m_widgetEventBlackDesc = m_goEventBlack.transform.FindChild("Desc").GetComponent<UIWidget>();
        m_labelEventBlackDescValue = m_widgetEventBlackDesc.transform.FindChild("Value").GetComponent<UILabel>();
        m_goEventBlack.SetActive(false);

        m_goEventPassCG = transform.FindChild("eventPassCG").gameObject;
        ExButton btnPassCGBtnMask = m_goEventPassCG.transform.FindChild("mask").GetComponent<ExButton>();
        btnPassCGBtnMask.onClick.Add(new EventDelegate(OnBtnPassCGClick));
        m_goEventPassCG.SetActive(false);

        m_goEventPic = transform.FindChild("eventPic").gameObject;
        m_imgPic = m_goEventPic.transform.FindChild("pic").GetComponent<UITexture>();
        GameObject goEventPicBtnMask = m_goEventPic.transform.FindChild("mask").gameObject;
        UIEventListener.Get(goEventPicBtnMask).onClick = OnBtnPicClick;
        m_goEventPic.SetActive(false);

        UIButton btnAttack = transform.FindChild("attack/Background").GetComponent<UIButton>();
        btnAttack.onClick.Add(new EventDelegate(OnBtnAttackClick));

        // These registrations are mirrored in OnDestroy, so a destroyed panel receives no further
        // events.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("operaUIShowClearBlack", OnFighDataClearBlack);
        EventDispatcher.GameWorld.Regist("operaUIShowClearMask", OnFighDataClearMask);
        EventDispatcher.GameWorld.Regist("operaUIShowClearMask2", OnFighDataClearMask2);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("operaUIShowClearBlack", OnFighDataClearBlack);
        EventDispatcher.GameWorld.UnRegist("operaUIShowClearMask", OnFighDataClearMask);
        EventDispatcher.GameWorld.UnRegist("operaUIShowClearMask2", OnFighDataClearMask2);
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        int nUIPanel = EventDispatcher.GetParamValue<int>(0, objs);
        // When this panel loads, the elements below are hidden again until ShowUIToScreen picks
        // them.
        if (nUIPanel == CUIIDDefine.UI_FIGHT_DRAMA_PANEL)
        {
            m_goAttack.SetActive(false);
            m_goEventMask.SetActive(false);
            m_goEventBlack.SetActive(false);
            m_goEventPassCG.SetActive(false);
            m_goEventPic.SetActive(false);
        }
        return null;
    }

    private object OnShowUIEvent(params object[] objs)
    {
        int nUIPanel = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIPanel == CUIIDDefine.UI_FIGHT_DRAMA_PANEL)
        {
			// Drops any pending AutoAttack, HideAttack or HideBlack from an earlier showing.
			CancelInvoke();

            // 自动播放攻击时间
            if (GetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_ATTACK))
            {
                // Each branch clears its bit before showing its element, so the next showing does
                // not replay it.
                ClearFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_ATTACK);
                Utils.SetActiveSafety(m_goAttack, true);
                // Without a click, AutoAttack deactivates the panel after 0.5 seconds.
                Invoke("AutoAttack", 0.5F);
            }

            if (GetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_MASK))
            {
                ClearFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_MASK);
                Utils.SetActiveSafety(m_goEventMask, true);
                m_labelEventName.text = s_strEventName;
                m_labelEventDesc.text = s_strEventDesc;
                Utils.AdjustTwoWidgets(m_labelEventName, m_labelEventDesc, CommonDefine.ADJUST_TWO_WIDGETS_TYPE.RIGHT);
                Utils.StartUITween(m_twPosEventMask);
            }

            if (GetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_MASK_2))
            {
                ClearFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_MASK_2);
                Utils.SetActiveSafety(m_goEventMask2, true);
                m_labelEventName2.text = s_strEventName2;
                m_labelEventDesc2.text = s_strEventDesc2;
                Utils.AdjustTwoWidgets(m_labelEventName2, m_labelEventDesc2, CommonDefine.ADJUST_TWO_WIDGETS_TYPE.RIGHT);
                Utils.StartUITween(m_twPosEventMask2);
            }

            if (GetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_BLACK))
            {
                ClearFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_BLACK);
                m_goEventBlack.SetActive(true);
                if (s_nDisableBlackBeginTween != 0)
                {
                    m_twAlphaEventBlack.enabled = false;
                }
                else
                {
                    m_twAlphaEventBlack.from = m_fEventBlackHide;
                    m_twAlphaEventBlack.to = m_fEventBlackShow;
                    m_twAlphaEventBlack.ResetToBeginning();
                    m_twAlphaEventBlack.PlayForward();
                }

                // Left and bottom take the offsets directly, and right and top sit 2 beyond them:
                // offsets 100 and 50 give anchors 100, 102, 50 and 52.
                m_widgetEventBlackDesc.leftAnchor.absolute = s_nEventDescOffsetX;
                m_widgetEventBlackDesc.rightAnchor.absolute = s_nEventDescOffsetX + 2;
                m_widgetEventBlackDesc.bottomAnchor.absolute = s_nEventDescOffsetY;
                m_widgetEventBlackDesc.topAnchor.absolute = s_nEventDescOffsetY + 2;
                m_widgetEventBlackDesc.UpdateAnchors();

                // NOTE. "\n"传输的时候会变成"\\n"，这里替换回来
                if (s_strEventDesc != null) s_strEventDesc = s_strEventDesc.Replace("\\n", "\n");
                m_labelEventBlackDescValue.text = s_strEventDesc;
                m_labelEventBlackDescValue.fontSize = s_nEventDescFontSize;
            }

            if (GetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_PASSCG))
            {
                ClearFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_PASSCG);
                m_goEventPassCG.SetActive(true);
            }

            if (GetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_PIC))
            {
                ClearFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_PIC);
                m_goEventPic.SetActive(true);
                // s_strEventName is used here as the picture resource name.
                CResManager.singleton.LoadEventUIRes(m_imgPic, s_strEventName);
                timerPicOut.Startup(s_nEventPicTimeOut * 0.001f);
            }
        }
        return null;
    }

    private object OnFighDataClearBlack(params object[] objs)
    {
        // Swaps the captured ends to fade from shown to hidden, then destroys the panel after the
        // tween's duration.
        m_twAlphaEventBlack.from = m_fEventBlackShow;
        m_twAlphaEventBlack.to = m_fEventBlackHide;
        m_twAlphaEventBlack.ResetToBeginning();
        m_twAlphaEventBlack.PlayForward();

        Invoke("HideBlack", m_twAlphaEventBlack.duration);
        return null;
    }

    void HideBlack()
    {
        CUIManager.singleton.DestroyUI(this.gameObject);
    }

    void OnBtnAttackClick()
    {
        m_goAttack.SetActive(false);
        // Speeds the game to 1.5 while the panel closes. Invoke counts scaled time, so the
        // 0.1-second delay passes in about 0.067 real seconds.
        Time.timeScale = FAST_TIME_SCALE;
        Invoke("HideAttack", 0.1f);
    }

    void HideAttack()
    {
        // Deactivates the panel rather than destroying it, and restores normal time.
        gameObject.SetActive(false);
        Time.timeScale = NORMAL_TIME_SCALE;
    }

    void AutoAttack()
    {
        // Same result as HideAttack; this is the path taken when the player never clicks.
        gameObject.SetActive(false);
        Time.timeScale = NORMAL_TIME_SCALE;
    }

    void OnBtnPassCGClick()
    {
        // Only announces the skip and leaves this panel's elements as they are.
        EventDispatcher.GameWorld.DispatchEvent("operaUIPassCG");
    }

    void OnBtnPicClick(GameObject go)
    {
        // A click before the texture has loaded starts the 0.5-second timer and is ignored.
        // Further clicks are ignored until the timer runs out, and the next click after that
        // dismisses the panel. Once the texture has loaded, any click dismisses it at once.
        if (null == m_imgPic.mainTexture)
        {
            if (timerPicLimit.IsActive())
            {
                if (false == timerPicLimit.TimeOver())
                {
                    return;
                }
            }
            else
            {
                timerPicLimit.Startup(0.5f);
                return;
            }
        }

        // Dismissal destroys the panel and tells the fight stage the action is done, the same as
        // the timeout path in Update.
        CUIManager.singleton.DestroyUI(this.gameObject);
        if (null != CFightStage.singleton)
        {
            CFightStage.singleton.ActionDone();
        }
    }

    void Update()
    {
        // Polled every frame, so the picture closes on its own when s_nEventPicTimeOut elapses.
        if (timerPicOut.TimeOver())
        {
            CUIManager.singleton.DestroyUI(this.gameObject);
            if (null != CFightStage.singleton)
            {
                CFightStage.singleton.ActionDone();
            }
        }
    }

    private object OnFighDataClearMask(params object[] objs)
    {
        Utils.SetActiveSafety(m_goEventMask, false);
        // The panel is destroyed only once neither mask is showing; while the second mask is
        // active, the panel stays.
        if (!m_goEventMask2.activeSelf)
        {
            CUIManager.singleton.DestroyUI(gameObject);
        }
        return null;
    }

    private object OnFighDataClearMask2(params object[] objs)
    {
        Utils.SetActiveSafety(m_goEventMask2, false);
        // Mirror of OnFighDataClearMask for the second mask.
        if (!m_goEventMask.activeSelf)
        {
            CUIManager.singleton.DestroyUI(gameObject);
        }
        return null;
    }
}
