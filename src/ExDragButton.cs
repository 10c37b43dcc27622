/*
 * Shows an item tips panel for a UI button, either on click or after the button has been held, and
 * forwards press, release and click to delegates. SetTipsData stores the item to show. OnPress
 * starts a hold timer, and Update checks it periodically, then calls onPressEvent or
 * ShowTipsPanel. Releasing in hold mode hides the panel through a dispatched event. A hold or a
 * drag sets isShowTiping, which makes the following OnClick do nothing.
 */
using UnityEngine;

[AddComponentMenu("Custom/ExDragButton")]
[ExecuteInEditMode]
public class ExDragButton : ExButton
{
    public const int TIPS_DISPLAY_MODEL_CLICK        = 1;        //点击显示
    public const int TIPS_DISPLAY_MODEL_DELAY        = 2;        //按住显示

	protected bool isCanShowTip = true;
    protected long displayItemID = 0;
    protected bool m_isLockedSelect = false;
    protected int displayItemTypeID = 0;
	protected bool isPressed = false;
	/// <summary>
	/// Time.time of the last press. Update sets it to -1 after firing, so a single press shows the
	/// hold tip only once.
	/// </summary>
	protected float timeStart = 0f;
	/// <summary>
	/// Hold time in seconds before the hold-mode tip fires. It is only compared on Update's
	/// periodic checks.
	/// </summary>
	protected float delayTime = 0.2f;
    protected bool isShowTiping = false;                                //是否已经显示Tip
    protected int tipsType = 1;                                         //类型  1为装备
    protected int nowTipsDisplayModel = TIPS_DISPLAY_MODEL_CLICK;       //Tips显示模式
	protected int nDelayFrame = 0;
	protected bool isShowDropPanel = false;
    protected int m_saveVisualAmount = 0;
    protected int m_saveVisualStrengthLev = -1;
    protected int m_saveVisualStar = 0;
    protected bool isShowDropJumpButton = true;
    public int tipsDisplayModel
    {
        get
        {
            return nowTipsDisplayModel;
        }
        set
        {
            nowTipsDisplayModel = value;
        }
    }

	public bool showTips
	{
		get
		{
			return isCanShowTip;
		}
		set
		{
			isCanShowTip = value;
		}
	}
    /// <summary>
    /// Locking dims the button to a near-black tint and disables its BoxCollider, so it stops
    /// receiving presses. Unlocking restores white and re-enables the collider.
    /// </summary>
    public bool isLocked
    {
        set
        {
            m_isLockedSelect = value;
            if (value == true)
            {
                //当处于锁定状态时，让BoxCollider临时负责检测，但不需要显示效果
                ChangeColor(new Color(0.01f, 0, 0));
            } else
            {
                ChangeColor(Color.white);
            }
            //临时处理BoxCollider的Enabled属性
            BoxCollider boxCollider = GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                boxCollider.enabled = !value;
            }
        }
    }

	/// <summary>
	/// Stores what ShowTipsPanel will display and clears isShowTiping so the next click can show
	/// tips again. nModel sets tipsType, not the display model.
	/// </summary>
	public void SetTipsData(long nItemID, int nItemTypeID, int nModel, bool bShowDrop = false, bool bShowDropJumpButton = true, int nVisualAmount = 0, int nVisualStrengthLev = -1, int nVisualStar = 0)
	{
        displayItemID = nItemID;
		displayItemTypeID = nItemTypeID;
		tipsType = nModel;
		isShowTiping = false;
        isShowDropPanel = bShowDrop;
        isShowDropJumpButton = bShowDropJumpButton;
        m_saveVisualAmount = nVisualAmount;
        m_saveVisualStrengthLev = nVisualStrengthLev;
        m_saveVisualStar = nVisualStar;

    }

    void OnPress(bool press)
    {
        // Pressing starts the hold timer and clears isShowTiping. Releasing stops the timer,
        // restores the tint, fires onReleaseEvent and, in hold mode, hides the panel.
        if (press)
        {
            if (isShowEffect)
            {
                UpdateSaveBase();

                ChangeColor(new Color(0.01f, 0f, 0f));
            }
            if (!isGrayModel)
                ChangeColor(colorFlag1);
            else
                ChangeColor(colorFlag2);

            isPressed = true;
            isShowTiping = false;
            timeStart = Time.time;
        }
        else
        {
            isPressed = false;
            if (!isGrayModel)
                ChangeColor(Color.white);
            else
                ChangeColor(Color.black);

            if (isShowEffect && !m_isLockedSelect)
            {
                if (isGrayModel)
                    ChangeColor(Color.black);
                else
                    ChangeColor(Color.white);
            }

            if (onReleaseEvent != null)
                onReleaseEvent();

            if (isCanShowTip && nowTipsDisplayModel == TIPS_DISPLAY_MODEL_DELAY)
                HiddenTipsPanel();
        }
    }

    /// <summary>
    /// Any drag marks the tip as shown, so the OnClick that comes after a drag does nothing.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
		isShowTiping = true;

    }

	/// <summary>
	/// A release handler takes the place of hiding here: the hide event is dispatched only when
	/// onReleaseEvent is null.
	/// </summary>
	void OnDragEnd()
	{
		isPressed = false;
        if (onReleaseEvent != null)
            onReleaseEvent();
        else
			HiddenTipsPanel();
    }
	
	void Update()
    {
		if(isCanShowTip && nowTipsDisplayModel == TIPS_DISPLAY_MODEL_DELAY)
		{
			nDelayFrame++;

			// The check runs on every 11th frame. At 60 fps that is about every 0.18 s, so with
			// delayTime 0.2 the tip appears between about 0.2 and 0.38 s after the press.
			if(nDelayFrame > 10)
			{
				nDelayFrame = 0;

				if(isPressed && timeStart > 0)
				{
					if (Time.time - timeStart >= delayTime)
					{
						timeStart = -1f;
						isShowTiping = true;
						if (onPressEvent != null)
							onPressEvent();
						else
							ShowTipsPanel();
					}
				}
			}
		}
    }

    protected void ShowTipsPanel()
    {
		// Nothing is shown unless the item ID or the type ID is positive. Only tipsType 1 opens
		// the item info panel, and isShowDropPanel feeds two of its flags.
		if(displayItemID > 0 || displayItemTypeID > 0)
		{
			if(tipsType == 1)
			{
                CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(this.displayItemID, this.displayItemTypeID, m_saveVisualAmount, m_saveVisualStrengthLev, m_saveVisualStar), isShowDropPanel, isShowDropPanel, isShowDropJumpButton);
			}
		}
    }

	void HiddenTipsPanel()
	{
		EventDispatcher.GameWorld.DispatchEvent("strHiddenItemTipsPanel");
	}
	
    void OnClick()
    {
        // Once a hold or a drag has shown a tip, the whole click is skipped, including the sound
        // and the click handlers.
        if (isShowTiping) return;
        if (isCanShowTip && nowTipsDisplayModel == TIPS_DISPLAY_MODEL_CLICK)
        {
            if (onPressEvent != null)
                onPressEvent();
            else
                ShowTipsPanel();
        }

        if (useDefaultSound)
            CSoundManager.singleton.PlayOKButtonClickEffect();

        // When onClickEvent is set, it replaces the onClick delegate list.
        if (onClickEvent != null)
            onClickEvent();
        else
            EventDelegate.Execute(this.onClick);
    }

    public VoidDelegateEventHandler onPressEvent = null;
    public VoidDelegateEventHandler onReleaseEvent = null;
    public VoidDelegateEventHandler onClickEvent = null;


    // Tips display models as RoleGrowUpSubTalentInfoCell sets them (an int): Max, past the click
    // (1) and hold (2) models, shows no tips.
    public static class emExDragButtonTipsDisplayModel
    {
        public const int Max = 3;
    }
}
