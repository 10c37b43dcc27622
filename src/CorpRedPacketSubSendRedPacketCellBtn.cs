/*
 * Makes a button fire its handler again and again while it is held. NGUI's OnPress message sets
 * m_isPress, and Update invokes the handler whenever more than m_delayTime seconds have passed
 * since the last firing, as long as the wrapped ExButton is enabled. The other properties pass
 * straight through to that ExButton.
 */
using UnityEngine;

public class CorpRedPacketSubSendRedPacketCellBtn : MonoBehaviour
{
    private const float DELAY_TIME = 0.2f;

    private const float MIN_DELAY_TIME = 0.01f;

    /// <summary>
    /// Time.time of the last firing; a press right after a firing waits out the rest of the delay.
    /// </summary>
    private float m_baseTime;

    private bool m_isPress;

    private float m_delayTime = DELAY_TIME;

    private ExButton m_btn;

    private VoidDelegateEventHandler eventHandler;

    private void Awake()
    {
        this.m_btn = base.GetComponent<ExButton>();
    }

    private void OnPress(bool press)
    {
        this.m_isPress = press;
    }

    private void Update()
    {
        // Example: held for one second with the 0.2 second delay, the handler fires about five
        // times, once per 0.2 seconds. Disabling the button stops the firing even while it is
        // held.
        if (this.m_isPress && this.m_btn.isEnabled && Time.time - this.m_baseTime > this.m_delayTime)
        {
            this.m_baseTime = Time.time;
            this.m_isPress = true;
            // Keeps the repeat interval at least MIN_DELAY_TIME, so it can never fire on every
            // frame.
            this.m_delayTime = ((this.m_delayTime < MIN_DELAY_TIME) ? MIN_DELAY_TIME : this.m_delayTime);
            if (this.eventHandler != null)
            {
                this.eventHandler.Invoke();
            }
        }
    }

    /// <summary>
    /// Must be set before a press can do anything; with no handler set, Update still moves the
    /// timer forward.
    /// </summary>
    public VoidDelegateEventHandler EventHanler
    {
        set
        {
            this.eventHandler = value;
        }
    }

    public bool isEnabled
    {
        get
        {
            return this.m_btn.isEnabled;
        }
        set
        {
            this.m_btn.isEnabled = value;
        }
    }

    public bool isGrayModel
    {
        get
        {
            return this.m_btn.isGrayModel;
        }
        set
        {
            this.m_btn.isGrayModel = value;
        }
    }
}
