/*
 * Turns a click on the avatar area into a request to play an animation, and turns horizontal
 * pointer drags into rotation events. OnPress records the touch id and the start position. OnDrag,
 * for that touch only, sends the x movement since the previous drag.
 */
using UnityEngine;


/// <summary>
/// 角色小面板-外观子面板
/// </summary>
public class AppearanceAndMountPanelSubAvatar : MonoBehaviour
{
    private int mTouchID = 0;
    private bool mPressed = false;
    private Vector3 mLastPos = Vector3.zero;
    private Vector3 mNowPos = Vector3.zero;

    void OnClick()
    {
        EventDispatcher.GameWorld.DispatchEvent("strPlayAvatarAnimator");
    }
    void OnPress(bool pressed)
    {
        if (pressed)
        {
            if (!mPressed)
            {
                this.mTouchID = UICamera.currentTouchID;
                mNowPos = Input.mousePosition;
                this.mPressed = true;
            }
        }
        else
        {
            this.mPressed = false;
        }
    }
    void OnDrag(Vector2 delta)
    {
        if (mTouchID == UICamera.currentTouchID)
        {
            mLastPos = Input.mousePosition;
            // The delta is per drag call: moving from x 100 to 130 sends 30, and 130 becomes the
            // new base.
            float x = mLastPos.x - mNowPos.x;
            EventDispatcher.GameWorld.DispatchEvent("strChangeAvatarRotation", new object[1] { x });
            mNowPos = mLastPos;
        }
    }
}
