/*
 * A floating joystick. Pressing this object moves the joystick to the touch point, clamped between
 * its start position and the UI camera's pixel size, and releasing snaps it back. A guide ring is
 * shown by an event with optional tip text and is hidden by the next press or by setting bActive
 * to false. bActive fades the whole widget between alpha 1 and 0.
 */
using UnityEngine; 


public class FightHudMainPanelSubJoystick : MonoBehaviour
{
    GameObject m_goJoystick;
    CJoystick m_joystick;
    GameObject m_goGuangQuan;
    UIWidget m_widget;

    Vector3 m_vPosInit;
    Vector3 m_vPosMax;

    bool m_bActive = true;
     
    void Awake()
    {
        Utils.AttachGameObjectByPath(ref m_goJoystick, this.transform, "Joystick");
        Utils.AttachComponentByPath<CJoystick>(ref m_joystick, this.transform, "Joystick/joystickPoint");
        Utils.AttachGameObjectByPath(ref m_goGuangQuan, this.transform, "Joystick/joystickPoint/UI_YaoGan");
        Utils.SetActiveSafety(m_goGuangQuan, false);

        // Start position; it is both the release position and the lower clamp bound.
        m_vPosInit = m_goJoystick.transform.localPosition;
        // Upper clamp bound, captured once from the UI camera's pixel size.
        m_vPosMax = new Vector3(UICamera.mainCamera.pixelWidth, UICamera.mainCamera.pixelHeight, 0.0f);

        UIEventListener.Get(this.gameObject).onPress = OnPressJoystickEvent;


        EventDispatcher.GameWorld.Regist("operaUIShowEffectJoystick", OnFighDataShowEffectJoystick);
    }
     
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("operaUIShowEffectJoystick", OnFighDataShowEffectJoystick);
    }

    void OnPressJoystickEvent(GameObject go, bool bPress)
    {
        if (bPress)
        {
            Vector3 vPoint = Input.mousePosition;
            UIRoot root = UIRoot.list[0];

            if (null == root)
            {
                return;
            }

            // pixelSizeAdjustment converts screen pixels to UI units. Example: start (100,80),
            // press at (50,300) with adjustment 1 gives (100,300).
            vPoint.x = Mathf.Clamp(vPoint.x * root.pixelSizeAdjustment, m_vPosInit.x, m_vPosMax.x);
            vPoint.y = Mathf.Clamp(vPoint.y * root.pixelSizeAdjustment, m_vPosInit.y, m_vPosMax.y);
            m_goJoystick.transform.localPosition = vPoint;
        }
        else
        {
            m_goJoystick.transform.localPosition = m_vPosInit;
        }
        if (bPress)
        {
            // Pressing the joystick dismisses the guide ring.
            Utils.SetActiveSafety(m_goGuangQuan, false);
        }
    }

    object OnFighDataShowEffectJoystick(params object[] objs)
    {
        string strTip = EventDispatcher.GetParamValue<string>(0, objs);
        Utils.SetActiveSafety(m_goGuangQuan, true);

        if (!string.IsNullOrEmpty(strTip))
        {
            UILabel labelTip = m_goGuangQuan.transform.Find("GQContainer/tipbg/tip").GetComponent<UILabel>();
            if (null != labelTip)
            {
                labelTip.text = strTip;
            }
        }

        return null;
    }

    public bool bActive
    {
        get { return m_bActive; }
        set
        {
            m_bActive = value;
            // The widget is looked up lazily on the first set.
            if (m_widget == null)
            {
                Utils.AttachComponentByPath<UIWidget>(ref m_widget, this.transform);
            }
            // Only the alpha changes, so the GameObject stays active.
            m_widget.alpha = m_bActive ? 1 : 0;
            if (!m_bActive)
            {
                // Deactivating hides the ring, but activating does not bring it back.
                Utils.SetActiveSafety(m_goGuangQuan, m_bActive);
            }
        }
    }
}
