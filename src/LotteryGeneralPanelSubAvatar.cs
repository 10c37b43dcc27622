/*
 * Turns NGUI click, press and drag messages on this widget into avatar events. A click plays the
 * avatar animation, and a drag rotates the avatar by the horizontal pointer movement.
 */
using UnityEngine;

public class LotteryGeneralPanelSubAvatar : MonoBehaviour
{
    private int mTouchID;

    private bool mPressed;

    private Vector3 mLastPos;

    private Vector3 mNowPos;

    private void OnClick()
    {
        EventDispatcher.GameWorld.DispatchEvent("strPlayAvatarAnimator", new object[0]);
    }

    private void OnPress(bool pressed)
    {
        if (pressed)
        {
            // A second press while already pressed keeps the first touch ID and start position.
            if (!this.mPressed)
            {
                this.mTouchID = UICamera.currentTouchID;
                this.mNowPos = Input.mousePosition;
                this.mPressed = true;
            }
        }
        else
        {
            this.mPressed = false;
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (this.mTouchID == UICamera.currentTouchID)
        {
            this.mLastPos = Input.mousePosition;
            // The rotation amount is the change in mouse x since the last drag call, not the drag
            // delta. For example, moving from x 300 to 310 sends 10.
            float wParam = this.mLastPos.x - this.mNowPos.x;
            EventDispatcher.GameWorld.DispatchEvent("strChangeAvatarRotation", new object[]
            {
                wParam
            });
            this.mNowPos = this.mLastPos;
        }
    }
}
