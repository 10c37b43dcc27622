/*
 * Makes a sprite or texture clickable: Start adds a BoxCollider sized to the widget and a
 * UIEventListener when they are missing, and NGUI's OnClick message then runs the onClick
 * delegates. Clicks are dropped while disabled and when they come within CLICK_DELAY_TIME of the
 * last accepted click.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Start also runs in the editor, so the collider and listener get added while editing.
/// </summary>
[ExecuteInEditMode]
public class UIButtonBase : MonoBehaviour
{
    private const float CLICK_DELAY_TIME = 0.5f; //连续两次Click的间隔不能太小

    public List<EventDelegate> onClick = new List<EventDelegate>();
    private bool m_isEnabledClick = true;
    /// <summary>
    /// Zero means no click has been accepted yet, so the first click always passes.
    /// </summary>
    private float m_lastClickTime = 0;

    private bool m_isUseDefaultSound = true;

    void Start()
    {
        BoxCollider bc = GetComponent<BoxCollider>();
        if (bc == null)
        {
            bc = gameObject.AddComponent<BoxCollider>();
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.autoResizeBoxCollider = true;
                bc.size = new Vector3(sprite.width, sprite.height, 0);
            }
            else
            { 
                UITexture tex = GetComponent<UITexture>();
                if(tex!=null)
                {
                    tex.autoResizeBoxCollider = true;
                    bc.size = new Vector3(tex.width, tex.height, 0);
                }   
            }
        }

        UIEventListener listener = GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = gameObject.AddComponent<UIEventListener>();
        }
    }

    //此方法为UIEventListener回调函数
    void OnClick()
    {
        if (m_isEnabledClick == false)
            return;
        float curTime = RealTime.time;
        // Example: after a click accepted at 10.0s, a click at 10.3s is ignored and one at 10.5s
        // passes.
        if (curTime - m_lastClickTime >= CLICK_DELAY_TIME || m_lastClickTime == 0)
        {
            if (m_isUseDefaultSound == true)
            {
                CSoundManager.singleton.PlayOKButtonClickEffect();
            }
            m_lastClickTime = curTime;
            EventDelegate.Execute(onClick);
        }
    }

    public bool isEnabled
    {
        get { return m_isEnabledClick; }
        // Disabling also turns off the collider so clicks stop arriving; the flag still guards
        // OnClick when there is no collider.
        set
        {
            this.m_isEnabledClick = value;
            BoxCollider bc = GetComponent<BoxCollider>();
            if (bc != null)
            {
                bc.enabled = value;
            }
        }
    }
}
