/*
 * Shows the player's combat power counting from its old total toward its new total, then plays a
 * gain or loss popup and closes itself. InitScreen, run from Start, seeds the counter from the
 * global old and new totals. The "LoadUIComplete" handler can later widen the range if the totals
 * change while the panel is open. Update moves the shown value by m_changeSP each frame until it
 * reaches the new total. It then chains Scale's tweens into HiddenPanel, which destroys the panel.
 */
using UnityEngine;

public class ForceInfoPanel : MonoBehaviour
{
    /// <summary>
    /// Number of frames the count-up should roughly take; UpdateChangeSpeed divides the remaining
    /// gap by this to get a per-frame step.
    /// </summary>
    const float MAX_DISPLAY_FRAME = 20.0f;

	GameObject goPanel;
    UISprite sprBackground;
	UILabel txtForce;
    GameObject goChange;
    UILabel txtForceChange;
    GameObject m_fxForceUpgrade;

    int m_nowForce;
    /// <summary>
    /// Signed per-frame step added to m_nowForce; zero when there is nothing left to count.
    /// </summary>
    int m_changeSP;    
	/// <summary>
	/// Set in Start so the load handler only adjusts the range after InitScreen has seeded
	/// m_nowForce and m_nMinForce.
	/// </summary>
	bool m_isStart;
    /// <summary>
    /// Signed total change; its sign picks the overshoot test in Update and the plus or minus
    /// popup.
    /// </summary>
    int m_changeForce;
    int m_nMinForce;
    int m_nMaxForce;

	#region MonoBehavior
    
	void Awake()
	{
		goPanel = transform.FindChild("PanelMain").gameObject;
        sprBackground = goPanel.GetComponent<UISprite>();
        txtForce = goPanel.transform.FindChild("title").GetComponent<UILabel>();
        goChange = goPanel.transform.FindChild("sprChange").gameObject;
        txtForceChange = transform.FindChild("value").GetComponent<UILabel>();
        // The effect object is found here but only switched on by InitScreen.
        m_fxForceUpgrade = Utils.FindChildByPath(gameObject, "UI_ZhanDouLiTiSheng");
        m_fxForceUpgrade.SetActive(false);

		txtForce.text = string.Empty;
		txtForceChange.text = string.Empty;

		goChange.SetActive(false);

		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
	}

	void Start()
	{
        m_isStart = true;
		TweenScale ts = goPanel.GetComponent<TweenScale>();
        ts.enabled = false;
        ts.ResetToBeginning();

		InitScreen();
	}

    /// <summary>
    /// Chains the animations: once the panel's scale tween finishes, the change label's alpha tween
    /// plays, and when that ends HiddenPanel destroys the panel. The alpha tween's callbacks are
    /// cleared first so only one HiddenPanel is queued on it.
    /// </summary>
    void Scale()
    {
        TweenScale ts = goPanel.GetComponent<TweenScale>();
        ts.enabled = true;
        ts.PlayForward();
        TweenAlpha ta = txtForceChange.GetComponent<TweenAlpha>();
        ts.onFinished.Add(new EventDelegate(() =>
        {
            ta.enabled = true;
            ta.PlayForward();
            ta.onFinished.Clear();
            ta.onFinished.Add(new EventDelegate(() => { HiddenPanel(); }));
        }));
    }

    void Update()
    {
        if (m_nowForce != CGlobalData.forceTotalNew)
        {
            // An integer step can jump past the target, for example 100 with a step of 3 toward
            // 110 goes 103, 106, 109, 112. The check below snaps the value back to the exact
            // total.
            m_nowForce += m_changeSP;
            if (m_nowForce == CGlobalData.forceTotalNew || (m_changeForce > 0 && m_nowForce > CGlobalData.forceTotalNew) || (m_changeForce < 0 && m_nowForce < CGlobalData.forceTotalNew))
            {
                // Records the final value as the last displayed power once counting ends.
                CGlobalData.nPrevDisplayForce = CGlobalData.forceTotalNew;
                m_nowForce = CGlobalData.forceTotalNew;

                if (m_changeForce > 0)
                {
                    goChange.SetActive(true);
                    // Gain popup: the label starts at y 150 and rises to y 200 over 0.15 seconds.
                    txtForceChange.text = "+" + m_changeForce;
                    txtForceChange.transform.localPosition = new Vector3(66, 150, 0);
                    TweenPosition.Begin(txtForceChange.gameObject, 0.15f, new Vector3(66, 200, 0));

                    Scale();
                }
                else
                {
                    goChange.SetActive(true);
                    // Loss popup: the value is wrapped in an NGUI colour tag, and the label drops
                    // from y 160 to y 100.
                    txtForceChange.text = "[ff3131]-" + Mathf.Abs(m_changeForce);
                    txtForceChange.transform.localPosition = new Vector3(66, 160, 0);
                    TweenPosition.Begin(txtForceChange.gameObject, 0.15f, new Vector3(66, 100, 0));

                    Scale();
                }
            }

            txtForce.text = m_nowForce.ToString();
        }
    }
	#endregion

	#region call back
	void HiddenPanel()
	{
		goChange.SetActive(false);
		OnHiddenDone();
	}
	void OnHiddenDone()
	{
		CUIManager.singleton.DestroyUI(gameObject);
	}
	#endregion

	#region event handler
	object OnLoadUICompleteEvent(params object[] objs)
	{
		int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
		if (nUIPanelID == CUIIDDefine.UI_COMMON_FORCE_PANEL && m_isStart)
		{
			// m_nMinForce keeps the lowest old total seen, so the popup shows the whole change
			// across several updates, not just the latest one.
			if (CGlobalData.forceTotalOld < m_nMinForce)
			{
				m_nMinForce = CGlobalData.forceTotalOld;
			}
			m_nMaxForce = CGlobalData.forceTotalNew;
			m_changeForce = m_nMaxForce - m_nMinForce;

            // The step is recomputed from the currently shown value, so the count continues from
            // where it is rather than restarting.
            m_changeSP = UpdateChangeSpeed();

		}
		return null;
	}
	#endregion

	#region private method
	void InitScreen()
	{
        // m_nowForce must be set before UpdateChangeSpeed runs, because the speed is derived from
        // the gap between it and the new total.
        m_nowForce = CGlobalData.forceTotalOld;
        txtForce.text = m_nowForce.ToString();

        m_nMinForce = m_nowForce;
        m_nMaxForce = CGlobalData.forceTotalNew;

        m_changeSP = UpdateChangeSpeed();
        m_changeForce = CGlobalData.forceTotalNew - CGlobalData.forceTotalOld;

        sprBackground.spriteName = m_changeForce > 0 ? "zd" : "zd1";
        // Switching the effect off and then on restarts it even if it was already active.
        m_fxForceUpgrade.SetActive(false);
        m_fxForceUpgrade.SetActive(true);
	}

    /// <summary>
    /// Returns the remaining gap divided by MAX_DISPLAY_FRAME, truncated toward zero. Gaps smaller
    /// than 20 are forced to at least one unit in the right direction. For example, a gap of 50
    /// gives 2.5, so the step is 2. A gap of 10 gives 0.5, raised to 1. A gap of -10 gives -1. A
    /// gap of 0 stays 0, and Update then does nothing.
    /// </summary>
    int UpdateChangeSpeed()
    {
        var sp = (CGlobalData.forceTotalNew - m_nowForce) / MAX_DISPLAY_FRAME;
        if (sp < 1 && sp > 0)
        {
            sp = 1;
        }
        else if (sp > -1 && sp < 0)
        {
            sp = -1;
        }

        return (int)sp;
    }
	#endregion

}
