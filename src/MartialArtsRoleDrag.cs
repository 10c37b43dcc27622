using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drag handle for team tiles. With cloneOnDrag, a clone is dragged, and dropping it on another
/// MartialArtsRoleDrag swaps the two roles. Without it, the tile itself moves and is reparented.
/// </summary>
public class MartialArtsRoleDrag : MonoBehaviour {

	public enum Restriction
	{
		/// <summary>
		/// No restriction -- can drag anywhere.
		/// </summary>
		
		None,
		
		/// <summary>
		/// Restricted to horizontal movement.
		/// </summary>
		
		Horizontal,
		
		/// <summary>
		/// Restricted to vertical movement.
		/// </summary>
		
		Vertical,
		
		/// <summary>
		/// Movement must be initiated by holding down the drag object for more than the set time falls out of its determined of directional movement.
		/// </summary>
		
		PressAndHold,
	}
	
	/// <summary>
	/// Whether the component will create a copy of the object being dragged, keeping the original object intact.
	/// </summary>
	
	public bool cloneOnDrag = false;
	public Restriction restriction = Restriction.None;

	public long m_lRoleID = 0;
	/// <summary>
	/// The index travels with the role id to the clone, so the drop handler gets both tiles' slots.
	/// </summary>
	public int  m_nIndex;	// 拖拽类型
	
	/// <summary>
	/// Custom threshold to consider dragging to have started even if the distance is much smaller.
	/// </summary>
	
	[HideInInspector] public float pressAndHoldDelay = 1f;
	
	// Cached value for optimization purposes
	protected Transform mTrans = null;
	protected Transform mParent = null;
	protected Collider mCollider = null;
	protected Collider2D mCollider2D = null;
	protected UIButton mButton = null;
	protected UIRoot mRoot = null;
	protected UIGrid mGrid = null;
	protected UITable mTable = null;
	protected float mDragStartTime = 0f;
	protected UIDragScrollView mDragScrollView = null;

	protected bool mPressed = false;
	protected bool mDragging = false;
	/// <summary>
	/// int.MinValue means no touch owns a drag; OnDragStart ignores new drags until it is reset.
	/// </summary>
	protected int mTouchID = int.MinValue;
	
	public void setRole(long lRoleID, int nIndex)
	{
		m_lRoleID = lRoleID;
		m_nIndex  = nIndex;
	}

	/// <summary>
	/// Cache the transform and find the scroll view parent.
	/// </summary>
	
	protected virtual void Start ()
	{
		mTrans = transform;
		mCollider = collider;
		mCollider2D = collider2D;
		mButton = GetComponent<UIButton>();
		mDragScrollView = GetComponent<UIDragScrollView>();
	}
	
	/// <summary>
	/// Check the press and hold condition and initiate the drag if necessary.
	/// </summary>
	
	protected void OnPress (bool isPressed)
	{
		if (isPressed)
		{
			// With PressAndHold, Update starts the drag once pressAndHoldDelay seconds (default 1)
			// pass while still pressed. Releasing earlier clears mPressed and cancels it.
			mDragStartTime = RealTime.time + pressAndHoldDelay;
			mPressed = true;
		}
		else
		{
			mPressed = false;
		}
	}
	
	/// <summary>
	/// Check the press and hold condition and initiate the drag if necessary.
	/// </summary>
	
	protected virtual void Update ()
	{
		if (restriction == Restriction.PressAndHold && mPressed && !mDragging && mDragStartTime < RealTime.time)
			StartDragging();
	}

	
	/// <summary>
	/// Start the drag event and perform the drag, either directly or via a clone if cloneOnDrag is set.
	/// </summary>
	
	protected void OnDragStart ()
	{
		if (!enabled || mTouchID != int.MinValue)
			return;
		
		// PressAndHold never starts from a drag gesture here. Horizontal ignores a gesture that
		// moved more vertically than horizontally; Vertical does the reverse.
		if (restriction != Restriction.None)
		{
			if (restriction == Restriction.Horizontal)
			{
				Vector2 totalDelta = UICamera.currentTouch.totalDelta;
				if (Mathf.Abs(totalDelta.x) < Mathf.Abs(totalDelta.y)) return;
			}
			else if (restriction == Restriction.Vertical)
			{
				Vector2 totalDelta = UICamera.currentTouch.totalDelta;
				if (Mathf.Abs(totalDelta.x) > Mathf.Abs(totalDelta.y)) return;
			}
			else if (restriction == Restriction.PressAndHold) return;
		}
		
		StartDragging();
	}
	
	/// <summary>
	/// Perform actual dragging operation.
	/// </summary>
	
	protected virtual void StartDragging ()
	{
		if (!mDragging)
		{
			// Can't drag this w/o role
			if (m_lRoleID == 0)
			{
				return;
			}

			if (cloneOnDrag)
			{
				GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
				
				// 设置IconObject用于显示Icon背景
				UIRoleIconObject iconObject = clone.GetComponent<UIRoleIconObject>();
				iconObject.roleID = 0;	// 强制刷新一次
				iconObject.roleID = m_lRoleID;

				clone.transform.localPosition = transform.localPosition;
				clone.transform.localRotation = transform.localRotation;
				// The clone is drawn 10 percent larger than the tile it came from.
				clone.transform.localScale = new Vector3(transform.localScale.x * 1.1f, transform.localScale.y*1.1f, transform.localScale.z);
				
				// 设置原来 Icon 和 Text 的渲染深度要比 拖拽的物体要小
				UISprite[]  arraySprite  = clone.GetComponents<UISprite>();
				UILabel[]   arrayLabel   = clone.GetComponentsInChildren<UILabel>();
				UITexture[] arrayTexture = clone.GetComponentsInChildren<UITexture>();
				for(int i = 0; i < arraySprite.Length; i++)
					arraySprite[i].depth += 100;
				for(int i = 0; i < arrayLabel.Length; i++)
					arrayLabel[i].depth += 100;
				for(int i = 0; i < arrayTexture.Length; i++)
					arrayTexture[i].depth += 100;
				
				// 设置数据
				MartialArtsRoleDrag roleDrag = clone.GetComponent<MartialArtsRoleDrag>();
				roleDrag.setRole(m_lRoleID,m_nIndex);
				
				UIButtonColor bc = clone.GetComponent<UIButtonColor>();
				if (bc != null) bc.defaultColor = GetComponent<UIButtonColor>().defaultColor;
				
				// Handing the touch to the clone makes NGUI send the later OnDrag and OnDragEnd to
				// it instead of this tile.
				UICamera.currentTouch.dragged = clone;
				MartialArtsRoleDrag drag = clone.GetComponent<MartialArtsRoleDrag>();
				drag.mDragging = true;
				// Start is called by hand because the fresh clone has not run it yet, and
				// OnDragDropStart needs mTrans cached.
				drag.Start();
				drag.OnDragDropStart();
			}
			else
			{
				mDragging = true;
				OnDragDropStart();
			}
		}
	}
	
	/// <summary>
	/// Invoked when another component decides to drag this object.
	/// </summary>
	
	protected void OnDrag (Vector2 delta)
	{
		if (!mDragging || !enabled || mTouchID != UICamera.currentTouchID)
			return;

		// The touch delta is in screen pixels. pixelSizeAdjustment from the UIRoot found at drag
		// start converts it to local UI units.
		OnDragDropMove(delta * mRoot.pixelSizeAdjustment);
	}
	
	/// <summary>
	/// Automatically end the drag if the press is released.
	/// </summary>
	
	protected void OnDragEnd ()
	{
		if (!enabled || mTouchID != UICamera.currentTouchID)
			return;
		
		// Notify the widget that the drag has ended
		StopDragging(UICamera.hoveredObject);
	}
	
	/// <summary>
	/// End the drag event.
	/// </summary>
	
	public void StopDragging (GameObject go)
	{
		if (mDragging)
		{
			mDragging = false;
			OnDragDropRelease(go);
		}
	}
	
	/// <summary>
	/// Notification sent when the drag event gets going.
	/// </summary>
	
	protected virtual void OnDragDropStart ()
	{
		if (mDragScrollView != null)  mDragScrollView.enabled = false;
		
		// Turning off the button or collider keeps the dragged object from being the hovered
		// object, so the release reports the surface beneath it.
		if (mButton != null) mButton.isEnabled = false;
		else if (mCollider != null) mCollider.enabled = false;
		else if (mCollider2D != null) mCollider2D.enabled = false;
		
		// The touch id is recorded so OnDrag and OnDragEnd from other touches are ignored.
		mTouchID = UICamera.currentTouchID;
		mParent = mTrans.parent;
		
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
		
		if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;
			
		Vector3 pos = mTrans.localPosition;
		pos.z = 0f;
		mTrans.localPosition = pos;
		
		TweenPosition tp = GetComponent<TweenPosition>();
		if (tp != null) tp.enabled = false;
		
		SpringPosition sp = GetComponent<SpringPosition>();
		if (sp != null) sp.enabled = false;
		
		NGUITools.MarkParentAsChanged(gameObject);
		
		if (mTable != null) mTable.repositionNow = true;
		if (mGrid != null) mGrid.repositionNow = true;
	}
	
	/// <summary>
	/// Notification sent whenever the drag event happens.
	/// </summary>
	
	protected virtual void OnDragDropMove (Vector2 delta)
	{
		mTrans.localPosition += (Vector3)delta;
	}
	
	/// <summary>
	/// Notification sent when the drag event ends.
	/// </summary>
	
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (!cloneOnDrag)
		{
			// Only a non-clone drag gets here; the tile accepts input and new drags again.
			mTouchID = int.MinValue;
			
			if (mButton != null) mButton.isEnabled = true;
			else if (mCollider != null) mCollider.enabled = true;
			else if (mCollider2D != null) mCollider2D.enabled = true;
			
			UIDragDropContainer container = surface ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
			
			if (container != null)
			{
				mTrans.parent = (container.reparentTarget != null) ? container.reparentTarget : container.transform;
				Vector3 pos = mTrans.localPosition;
				pos.z = 0f;
				mTrans.localPosition = pos;
			}
			else mTrans.parent = mParent;
		
			mParent = mTrans.parent;
			mGrid = NGUITools.FindInParents<UIGrid>(mParent);
			mTable = NGUITools.FindInParents<UITable>(mParent);

			// Re-enable the drag scroll view
			
			if (mDragScrollView != null) StartCoroutine(EnableDragScrollView());
			
			// Notify the widget that the parent has changed
			NGUITools.MarkParentAsChanged(gameObject);
			
			// Update the table, if any
			if (mTable != null) mTable.repositionNow = true;
			// Update the grid, if any
			if (mGrid != null) mGrid.repositionNow = true;
			
			OnDragDropEnd();
		}
		else
		{
			// In the clone path, a drop on another role tile swaps the roles and a drop anywhere
			// else changes nothing. The clone is destroyed either way.
			if(surface != null)
			{
				MartialArtsRoleDrag drag = surface.GetComponent<MartialArtsRoleDrag>();
				if(drag != null)
				{
					CData.martialArts.ExchangeTeamRole(this,drag);
				}
			}
			
			// Destroy the now-unused clone
			NGUITools.Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Notification sent when the object gets dropped on top of something.
	/// </summary>
	
	protected virtual void OnDragDropEnd () {}
	
	/// <summary>
	/// Re-enable the drag scroll view.
	/// </summary>
	
	protected IEnumerator EnableDragScrollView ()
	{
		yield return new WaitForEndOfFrame();
		if (mDragScrollView != null) mDragScrollView.enabled = true;
	}
}
