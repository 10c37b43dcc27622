/*
 * Shows a floating joystick where the player holds a touch in the lower-left quarter of the
 * screen. Update detects a first press that is not over UI, scales and clamps its position, and
 * counts how long it is held. Once the held time reaches the configured delay, ShowJoystick moves
 * the joystick there and enables the collider. Releasing parks the joystick off-screen again and
 * resets state, and OnEnable resets everything through Init.
 */
using UnityEngine;

public class MainHUDMainPanelSubJoystick : MonoBehaviour
{
    GameObject goJoystick;
    BoxCollider m_Collider;
    UIWidget m_widget;

    /// <summary>
    /// An off-screen parking spot hides the joystick by moving it rather than deactivating it.
    /// </summary>
    readonly Vector3 vPosDisable = new Vector3(10000f, 10000f, 0f);
    Vector3 vPosInit;
    Vector3 vPosMax;
    Vector3 m_vPosNow;
    
    bool m_bPress;
    bool m_bShowJoystick;
    float m_nPressTime;
    float m_nShowJoystickTime;

    void Awake()
    {
        goJoystick = transform.FindChild("Joystick").gameObject;
        Utils.AttachComponentByPath(ref m_widget, transform);
        Utils.AttachComponentByPath(ref m_Collider, transform);

        vPosInit = goJoystick.transform.localPosition;
        // These bounds are captured once: the lower clamp is the joystick's starting local
        // position and the upper is the camera's pixel size.
        vPosMax = new Vector3(UICamera.mainCamera.pixelWidth, UICamera.mainCamera.pixelHeight, 0f);
    }

    void OnEnable()
    {
        Init();
    }
    //初始化
    void Init()
    {
        m_bPress = false;
        m_bShowJoystick = false;
        m_nPressTime = 0f;
        m_vPosNow = vPosDisable;
        m_Collider.enabled = false;
        m_nShowJoystickTime = CConfig.Config.nShowJoystickDelayTime;

        goJoystick.transform.localPosition = vPosDisable;
    }

    void Update()
    {
        //第一次点击
        if( Input.GetMouseButton( 0 ) && !m_bPress && !UICamera.isOverUI)
        {
            Vector3 vInput = Input.mousePosition;
            float fX = vInput.x;
            float fY = vInput.y;
            // Only a press strictly inside the lower-left quarter starts the timer. On a 1920x1080
            // screen that means x in (0, 960) and y in (0, 540).
            if( fX > 0 && fX < Screen.width * 0.5f && fY > 0 && fY < Screen.height * 0.5f )
            {
                //处理屏幕适配
                UIRoot r = UIRoot.list[0];
                if (null == r)
                {
                    // This returns from Update entirely, so release and timer handling are also
                    // skipped for this frame.
                    return;
                }
                // Screen pixels are scaled into UI units and clamped, so the joystick is never
                // placed below or left of its starting position.
                vInput.x = Mathf.Clamp(vInput.x * r.pixelSizeAdjustment, vPosInit.x, vPosMax.x);
                vInput.y = Mathf.Clamp(vInput.y * r.pixelSizeAdjustment, vPosInit.y, vPosMax.y);
                m_vPosNow = vInput;

                m_Collider.enabled = false;
                m_bPress = true;
            }
        }
        //抬起
        if( Input.GetMouseButtonUp( 0 ) && m_bPress )
        {
            // The joystick is parked again only if the delay was reached. A short tap leaves it
            // where it already was.
            if( m_nPressTime >= m_nShowJoystickTime )
            {
                goJoystick.transform.localPosition = vPosDisable;
            }
            m_bShowJoystick = false;
            m_nPressTime = 0f;
            m_Collider.enabled = false;
            m_bPress = false;
        }

        // Release is handled before this block, so the timer does not advance on the frame the
        // press ends.
        if( m_bPress && !m_bShowJoystick )
        {
            m_nPressTime += Time.deltaTime;
            if( m_nPressTime >= m_nShowJoystickTime )
            {
                m_bShowJoystick = true;
                // The time is capped at the delay, and m_bShowJoystick stops further counting
                // until release.
                m_nPressTime = m_nShowJoystickTime;
                ShowJoystick();
            }
        }

    }

    void ShowJoystick()
    {
        m_Collider.enabled = true;
        goJoystick.transform.localPosition = m_vPosNow;
    }
    
}
