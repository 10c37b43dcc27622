/*
 * Shows one warning tip whose text comes from the static s_strTipPanelTip, then slides it upward
 * and hides it. Each time the panel is enabled or its load-complete event arrives, UpdateUI
 * cancels any earlier pending close or fade, restores full alpha, sets the text, sizes the
 * background and restarts the timer. Update moves the panel up two units per frame; 1.5 seconds
 * after the restart it fades out over 0.5 seconds and then asks the UI manager to hide it.
 */
using UnityEngine;

public class TipPanel : MonoBehaviour
{
	private const float	fDelayTime			= 1.5f;
	private const float	fMoveSpeed			= 2.0f;

	/// <summary>
	/// Callers set this before showing the panel; an empty value makes the panel close as soon as
	/// it updates.
	/// </summary>
	public static string s_strTipPanelTip = string.Empty;

	private UISprite			uiSpriteTipBg;
	private UILabel				uiLabelTip;
	/// <summary>
	/// A value of zero means no timer is running, which keeps Hidden from firing a second time.
	/// </summary>
	private float				fTimeStart;
	private bool m_bCreateUI;

	void Awake()
	{
		if(!m_bCreateUI)
		{
			CreateUI();
		}
		
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
	}
	
	void CreateUI()
	{
		m_bCreateUI = true;
		// CreateUI sets the flag first, so both Awake and UpdateUI can call it and the lookup
		// still runs only once.
		Utils.AttachComponentByPath<UISprite>(ref uiSpriteTipBg, base.transform, "Tipbg", false);
		
		if (Utils.AttachComponentByPath<UILabel>(ref uiLabelTip, base.transform, "Tip", false))
		{
			uiLabelTip.text = string.Empty;
		}
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
	}

	void OnEnable()
	{
		//位置还原
		base.transform.localPosition = Vector3.zero;
		TweenAlpha.Begin(this.gameObject, 0.01f,1f);
		UpdateUI();

		CSoundManager.singleton.PlayWarringEffect();
	}
	
	object OnLoadUIComplete(params object[] objs)
	{
		int uiID = EventDispatcher.GetParamValue<int>(0, objs);
		if (uiID == (int)SYS_PROMPTS_UI.TIP_PANEL)
		{
			base.transform.localPosition = Vector3.zero;
			UpdateUI();
		}
		
		return null;
	}

	void Update()
	{
		// Hides the panel once 1.5 s have passed since UpdateUI. Resetting the start time to zero
		// stops the check; movement keeps going during the fade.
		if (fTimeStart > 0 && (Time.time - fTimeStart) > fDelayTime)
		{
            Hidden();
			fTimeStart = 0.0f;
			return;
		}
		
		base.transform.localPosition = new Vector3(0.0f, base.transform.localPosition.y + fMoveSpeed,0.0f);
		if(uiSpriteTipBg != null && uiLabelTip != null)
		{
			// The background only grows, and only when the label outgrows it, keeping the 50 × 20
			// padding used in UpdateUI.
			if(uiSpriteTipBg.width < uiLabelTip.width || uiSpriteTipBg.height < uiLabelTip.height)
			{
				uiSpriteTipBg.SetDimensions(uiLabelTip.width + 50, uiLabelTip.height + 20);
			}
		}
	}
	
	//隐藏UI
	void Hidden()
    {
        TweenAlpha.Begin(this.gameObject, 0.5f, 0.01f);
        Invoke("CloseUI", 0.5f);
    }
	
	void UpdateUI()
	{
		if(!m_bCreateUI)
		{
			CreateUI();
		}
		
		// Cancels a CloseUI still pending from an earlier Hidden, and removes any running
		// TweenAlpha, so a tip re-shown during its fade stays visible for a full cycle.
		base.CancelInvoke();

		TweenAlpha tweenAlphaTemp = base.GetComponent<TweenAlpha>();
		if(tweenAlphaTemp != null)
		{
			Destroy(tweenAlphaTemp);
		}

		UIRect uiRectTemp = base.GetComponent<UIRect>();
		if(uiRectTemp != null)
		{
			uiRectTemp.alpha = 1f;
		}

		uiLabelTip.text = s_strTipPanelTip;	
		// The background is the label's size plus 50 units of width and 20 of height.
		uiSpriteTipBg.SetDimensions(uiLabelTip.width + 50, uiLabelTip.height + 20);

        fTimeStart = Time.time;

		if(string.IsNullOrEmpty(s_strTipPanelTip))
		{
			CloseUI();
		}
	}

    void CloseUI()
    {
        CUIManager.singleton.HideUI(this.gameObject);
    }
}
