/*
 * Turns UI events on a role avatar into game world events. A click asks for the avatar animation,
 * and a drag by the touch that started the press sends the horizontal mouse movement since the
 * last drag event as a rotation amount.
 */
using UnityEngine;

public class RoleAvatarAction : MonoBehaviour
{
    int mTouchID;
    bool mPressed;
    Vector3 mLastPos;
    Vector3 mNowPos;

    void OnClick()
    {
        EventDispatcher.GameWorld.DispatchEvent("strPlayAvatarAnimator");
    }
    void OnPress(bool pressed)
    {
        if (pressed)
        {
            // Only the first press is recorded, so a second touch does not take over the drag.
            if (!mPressed)
            {
                mTouchID = UICamera.currentTouchID;
                mNowPos = Input.mousePosition;
                mPressed = true;
            }
        }
        else
        {
            mPressed = false;
        }
    }
    void OnDrag(Vector2 delta)
    {
        if (mTouchID == UICamera.currentTouchID)
        {
            mLastPos = Input.mousePosition;
            // The mouse x position is used instead of delta; for example, moving from x 100 to x
            // 130 sends 30, and the base then moves to 130.
            float move = mLastPos.x - mNowPos.x;
            EventDispatcher.GameWorld.DispatchEvent("strChangeAvatarRotation", move);
            mNowPos = mLastPos;
        }

    }
}
