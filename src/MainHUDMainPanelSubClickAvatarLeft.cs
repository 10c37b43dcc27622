/*
 * Uses the same press and drag tracking as the other avatar handlers. A horizontal swipe longer
 * than 20 pixels in either direction, or a click, dispatches change-avatar with the fixed value 1.
 */
using UnityEngine;

public class MainHUDMainPanelSubClickAvatarLeft : MonoBehaviour {
    private const float MOVE_LIMIT = 20.0f;

    int m_nTouchID;
    bool m_bPressed;
    Vector3 m_vPosLast;
    Vector3 m_vPosNow;

    void OnPress(bool pressed) {
        if( pressed )
        {
            if( !m_bPressed )
            {
                // Only the first press is captured, which fixes the touch ID that OnDrag will
                // follow.
                m_nTouchID = UICamera.currentTouchID;
                m_vPosNow = Input.mousePosition;
                m_vPosLast = Input.mousePosition;
                m_bPressed = true;
            }
        }
        else
        {
            m_bPressed = false;
            float fDistX = m_vPosLast.x - m_vPosNow.x;
            // Only the size of the move counts here, so swiping left or right both send 1. For
            // example, -25 and 25 both pass.
            if( Mathf.Abs( fDistX ) > MOVE_LIMIT )
            {
                EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelChangeAvatar", 1);
            }
        }
    }
    void OnDrag(Vector2 delta) {
        // Positions from other touches are ignored, so a second finger cannot change the measured
        // distance.
        if (m_nTouchID == UICamera.currentTouchID)
        {
            m_vPosLast = Input.mousePosition;
        }
    }
    void OnClick() {
        EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelChangeAvatar", 1);
    }
}
