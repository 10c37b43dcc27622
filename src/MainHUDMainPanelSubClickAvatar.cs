/*
 * Turns a horizontal swipe on the avatar into a change-avatar event with a direction, and a click
 * into a click-avatar event. OnPress records the start point of the first touch, OnDrag keeps
 * updating the latest point for that same touch, and the release compares the two x values.
 */
using UnityEngine;

public class MainHUDMainPanelSubClickAvatar : MonoBehaviour {
    private const float MOVE_LIMIT = 20.0f;

    int m_nTouchID;
    bool m_bPressed;
    Vector3 m_vPosLast;
    Vector3 m_vPosNow;

    void OnPress(bool pressed) {
        if( pressed )
        {
            // A second press while one is held is ignored, so the touch ID and start point stay
            // those of the first press.
            if( !m_bPressed )
            {
                m_nTouchID = UICamera.currentTouchID;
                m_vPosNow = Input.mousePosition;
                m_vPosLast = Input.mousePosition;
                m_bPressed = true;
            }
        }
        else
        {
            m_bPressed = false;
            // For example, start x 100 and last x 130 give fDistX 30. That is over 20, so nDir is
            // 1; moving the other way gives -1.
            float fDistX = m_vPosLast.x - m_vPosNow.x;
            if( Mathf.Abs( fDistX ) > MOVE_LIMIT )
            {
                int nDir = fDistX > 0 ? 1 : -1;
                EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelChangeAvatar", nDir);
            }
        }
    }
    void OnDrag(Vector2 delta) {
        if (m_nTouchID == UICamera.currentTouchID)
        {
            m_vPosLast = Input.mousePosition;
        }
    }
    void OnClick() {
        EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelClickAvatar");
    }
}
