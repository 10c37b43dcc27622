/*
 * Turns clicks and horizontal drags on the general model into world events. A click dispatches
 * strPlayAvatarAnimator, and each drag step sends the pointer's x movement since the previous step
 * as the strChangeAvatarRotation parameter. Only drags from the touch that began the press count.
 */
using UnityEngine;

/// <summary>
/// 武将皮肤试穿面板的武将模型头像脚本组件
/// </summary>
public class ChangeGeneralSkinPanelSubAvatar : MonoBehaviour
{
	#region 成员变量
	private int mTouchID;
	private bool mPressed;
	private Vector3 mLastPos;
	private Vector3 mNowPos;
	#endregion

	#region 成员方法

	/// <summary>
	/// 点击
	/// </summary>
	private void OnClick()
	{
		EventDispatcher.GameWorld.DispatchEvent("strPlayAvatarAnimator");
	}

	/// <summary>
	/// 按下
	/// </summary>
	/// <param name="pressed">是否按下</param>
	private void OnPress( bool pressed )
	{
		if ( pressed ) 
		{
			// While a press is held, another press does not replace the recorded touch ID and
			// start position.
			if( !mPressed )
			{
				mTouchID = UICamera.currentTouchID;
				mNowPos = Input.mousePosition;
				mPressed = true;
			}

		}  else
		{
			mPressed = false;
		}
	}

	/// <summary>
	/// 拖拽
	/// </summary>
	/// <param name="delta"></param>
	private void OnDrag(Vector2 delta)
	{
		if (mTouchID == UICamera.currentTouchID)
		{
			mLastPos = Input.mousePosition;
			// Screen pixels, positive to the right: moving from x 400 to 430 sends 30.
			float param = mLastPos.x - mNowPos.x;
			EventDispatcher.GameWorld.DispatchEvent("strChangeAvatarRotation", param);
			mNowPos = mLastPos;
		}
	}
	#endregion
}
