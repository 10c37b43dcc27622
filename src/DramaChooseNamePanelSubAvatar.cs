/*
 * Turns input on this object into avatar events. A click dispatches the play-animation event, and
 * drag steps from the touch recorded at the first press dispatch horizontal rotation offsets.
 */
using UnityEngine;

public class DramaChooseNamePanelSubAvatar : MonoBehaviour
{
	private int				mTouchID;
	private bool			mPressed;
	private Vector3			mLastPos;
	private Vector3			mNowPos;

	private void OnClick()
	{
		EventDispatcher.GameWorld.DispatchEvent("strPlayAvatarAnimator");
	}

	private void OnPress(bool pressed)
	{
		if (pressed)
		{
			if (!mPressed)
			{
				mTouchID	= UICamera.currentTouchID;
				mNowPos		= Input.mousePosition;

				mPressed = true;
			}
		}
		else
			mPressed = false;
	}

	private void OnDrag(Vector2 delta)
	{
		if (mTouchID == UICamera.currentTouchID)
		{
			mLastPos = Input.mousePosition;
			// The offset is the mouse x change since the previous press or drag step; for example,
			// x = 412 followed by 400 sends -12.
			float offsetX = mLastPos.x - mNowPos.x;
			EventDispatcher.GameWorld.DispatchEvent("strChangeAvatarRotation", offsetX);
			mNowPos = mLastPos;
		}
	}
}
