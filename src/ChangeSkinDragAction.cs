/*
 * Tells swipes from taps on the outfit carousel and turns either one into a ChooseGeneralSkin
 * step. A press records the touch and its screen position, and drags from that touch update the
 * latest position. On release, horizontal travel over MOVE_LIMIT pixels counts as a swipe; shorter
 * travel is a tap judged against the two mask transforms.
 */
using UnityEngine;

/// <summary>
/// 拖拽的检测类
/// </summary>
[RequireComponent(typeof(BoxCollider))]
[DisallowMultipleComponent]
public class ChangeSkinDragAction : MonoBehaviour
{
	#region 成员变量
	private const float MOVE_LIMIT = 20.0f;	

	private int m_nTouchID = 0;
	private bool m_bPressed = false;
	private Vector3 m_vPosLast = Vector3.zero;
	private Vector3 m_vPosNow = Vector3.zero;

	public Transform m_leftMask;
	public Transform m_rightMask;
	#endregion

	#region 成员方法
	/// <summary>
	/// 按下
	/// </summary>
	/// <param name="pressed">是否按下</param>
	private void OnPress(bool pressed)
	{
		if (pressed)
		{
			if (!m_bPressed)
			{
				m_nTouchID = UICamera.currentTouchID;
				m_vPosNow = Input.mousePosition;
				// Setting both positions here makes a release without any drag measure zero
				// travel, so it is handled as a tap.
				m_vPosLast = Input.mousePosition;
				m_bPressed = true;
			}
		}
		else
		{
			m_bPressed = false;
			float distanceX = m_vPosLast.x - m_vPosNow.x;
			if (Mathf.Abs(distanceX) > MOVE_LIMIT)
			{
				// Example: a press at x 300 and a last drag at x 250 give -50, a leftward swipe,
				// so step 2 brings the right cell to the centre; a rightward swipe sends 1.
				int dir = distanceX < 0 ? 2 : 1;
				EventDispatcher.GameWorld.DispatchEvent("ChooseGeneralSkin", dir);
			}
			else
			{
				// Taps left of the left mask or right of the right mask step toward that side;
				// taps between the masks do nothing.
				Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
				if (worldPos.x < m_leftMask.position.x)
				{
					EventDispatcher.GameWorld.DispatchEvent("ChooseGeneralSkin", 1);
				}
				else if(worldPos.x > m_rightMask.position.x)
				{
					EventDispatcher.GameWorld.DispatchEvent("ChooseGeneralSkin", 2);
				}
			}

		}
	}

	/// <summary>
	/// 拖拽
	/// </summary>
	/// <param name="delta"></param>
	private void OnDrag(Vector2 delta)
	{
		// 如果当前是同一个拖拽事件触发的拖拽，进行位置偏移
		if (m_nTouchID == UICamera.currentTouchID)
		{
			m_vPosLast = Input.mousePosition;
		}
	}
	#endregion
}
