/*
 * Turns a click on the mount preview into a strChangeMountRotation event with no argument. A drag
 * sends the mouse x movement since the press or the last drag step, but only for the touch id
 * recorded when the press began.
 */
using UnityEngine;

public class AppearanceAndMountPanelSubMountAvatar : MonoBehaviour
{
    int mTouchID;
    bool mPressed;
    Vector3 mLastPos;
    Vector3 mNowPos;

    void OnClick()
    {
       EventDispatcher.GameWorld.DispatchEvent("strChangeMountRotation");
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            if (!mPressed)
            {
                mTouchID =  UICamera.currentTouchID;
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
            float detlaF = mLastPos.x - mNowPos.x;
            EventDispatcher.GameWorld.DispatchEvent("strChangeMountRotation", detlaF);
            mNowPos = mLastPos;
        }
    }

}
