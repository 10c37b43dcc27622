using System.Collections;
using UnityEngine;

/// <summary>
/// Add it to any game object with a collider in order for it to be draggable around.
/// This script only applies the delta, it's not able to move an object by itself.
/// </summary>

public class MartialArtsTeamDrag : MonoBehaviour
{
    /// <summary>
    /// Restriction only affects how a drag starts. Horizontal and Vertical compare the total touch
    /// delta once, in OnDragStart. PressAndHold starts only from Update, after the hold delay has
    /// passed.
    /// </summary>
    public enum Restriction
    {
        /// <summary>
        /// No additional restrictions are placed on the dragging.
        /// </summary>
        None,

        /// <summary>
        /// Dragging is restricted to be horizontal only.
        /// </summary>
        Horizontal,
		
        /// <summary>
        /// Dragging is restricted to be vertical only.
        /// </summary>
        Vertical,
		
        /// <summary>
        /// Dragging will only happen after the item has been pressed and held for a while.
        /// </summary>
        PressAndHold,
    }
	
    /// <summary>
    /// Restriction placed on the dragging.
    /// </summary>
	
    public Restriction restriction;

    /// <summary>
    /// Whether a copy of the object is dragged instead of the object itself.
    /// </summary>

    public bool cloneOnDrag = false;
    /// <summary>
    /// Slot index and role id, normally set through setRole. A role id of 0 marks an empty slot,
    /// and StartDragging refuses to drag it.
    /// </summary>
    public int m_nIndex = 0;
    public long m_lRoleID = 0;
    [HideInInspector]
    public float pressAndHoldDelay = 1f;
	
	protected Transform mTrans;
	protected Transform mParent;
	protected Collider mCollider;
	protected Collider2D mCollider2D;
    protected UIButton mButton;
	protected UIRoot mRoot;
	protected UIGrid mGrid;
	protected UITable mTable;
	protected float mDragStartTime = 0f;
	protected UIDragScrollView mDragScrollView;
	protected bool mPressed = false;
    protected bool mDragging = false;
	private UICamera.MouseOrTouch mPressTouch = null;
	private int mPressTouchID = int.MinValue;
	/// <summary>
	/// int.MinValue means no touch owns this drag. OnDragStart ignores new drags until
	/// OnDragDropRelease resets it, and OnDrag and OnDragEnd react only to the owning touch.
	/// </summary>
	protected int mTouchID = int.MinValue;

    public void setRole(long lRoleID, int nIndex)
    {
        m_lRoleID = lRoleID;
        m_nIndex = nIndex;
    }


    /// <summary>
    /// Automatically find the scroll view.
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
	/// Record the time the item was pressed on.
	/// </summary>

	protected void OnPress (bool isPressed)
	{
		if (isPressed)
		{
			// This stores the moment the hold delay runs out, not the press time. For example, a
			// press at 5.0 with the default delay of 1 gives 6.0.
			mDragStartTime = RealTime.time + pressAndHoldDelay;
			mPressed = true;
			mPressTouch = UICamera.currentTouch;
			mPressTouchID = UICamera.currentTouchID;
		}
		else 
		{
			mPressed = false;
		}
	}

	/// <summary>
	/// Check to see if the object should start dragging.
	/// </summary>

    protected virtual void Update()
	{
        if (restriction == Restriction.PressAndHold)
		{
            // Checked every frame because the hold can expire without any further input. mPressed,
            // cleared below, and mDragging keep the drag from starting twice.
            if (mPressed && !mDragging && mDragStartTime < RealTime.time)
			{
				mPressed = false;
				UICamera.MouseOrTouch prevTouch = UICamera.currentTouch;
				int prevTouchID = UICamera.currentTouchID;
				UICamera.currentTouch = mPressTouch;
				UICamera.currentTouchID = mPressTouchID;
				StartDragging();
				UICamera.currentTouch = prevTouch;
				UICamera.currentTouchID = prevTouchID;
			}
		}
	}

	/// <summary>
	/// Start the drag event.
	/// </summary>

	protected void OnDragStart ()
	{
        // Check the restriction. If there is a mismatch, ignore the drag event.
        if (!enabled || mTouchID != int.MinValue)
            return;

		if (restriction != Restriction.None)
		{
            if (restriction == Restriction.Horizontal)
            {
                Vector2 totalDelta = UICamera.currentTouch.totalDelta;
                if (Mathf.Abs(totalDelta.x) < Mathf.Abs(totalDelta.y))
                    return;
            }
            else if (restriction == Restriction.Vertical)
            {
                Vector2 totalDelta = UICamera.currentTouch.totalDelta;
                if (Mathf.Abs(totalDelta.x) > Mathf.Abs(totalDelta.y))
                    return;
            }
            else if (restriction == Restriction.PressAndHold)
            {
                // OnDragStart never starts a press-and-hold drag; only Update does.
                return;
            }
		}
		StartDragging();
	}

	/// <summary>
	/// Start the dragging operation.
	/// </summary>

	protected virtual void StartDragging ()
	{
		if (!mDragging)
		{
            // Empty slots cannot be dragged.
            if (m_lRoleID == 0)
                return;

			if (cloneOnDrag)
			{
				// Instantiate a copy of the object
				GameObject go = NGUITools.AddChild(transform.parent.gameObject, gameObject);
                
                UIRoleIconObject icon = go.GetComponent<UIRoleIconObject>();
                icon.roleID = 0;
                icon.roleID = m_lRoleID;

                // Match the transform, but don't copy the parent
				Transform t = go.transform;
				t.localPosition = transform.localPosition;
				t.localRotation = transform.localRotation;
				// The copy is enlarged by 10% in x and y only, so a scale of 1 becomes 1.1. z
				// keeps its value.
				t.localScale = new Vector3(transform.localScale.x * 1.1f, transform.localScale.y * 1.1f, transform.localScale.z);

                // Raise the depth of the copy so that it is drawn above the other widgets
                UISprite[] sprites = go.GetComponents<UISprite>();
                UILabel[] labels = go.GetComponentsInChildren<UILabel>();
                UITexture[] textures = go.GetComponentsInChildren<UITexture>();

                // Every copied widget moves up 100 depth units so it draws above the slots it
                // passes over. Sprites come from the copy's root object only; labels and textures
                // come from its children too. The source keeps its own depths.
                for (int i = 0; i < sprites.Length; i++)
                {
                    sprites[i].depth += 100;
                }
                for (int i = 0; i < labels.Length; i++)
                {
                    labels[i].depth += 100;
                }
                for (int i = 0; i < textures.Length; i++)
                {
                    textures[i].depth += 100;
                }

                // Set the cloned item's drag settings properly
				MartialArtsTeamDrag drag = go.GetComponent<MartialArtsTeamDrag>();
                // On drop the copy is passed to ExChangeTeam, so it must carry the same role id
                // and slot index as its source.
                drag.setRole(m_lRoleID, m_nIndex);

                // Copy the button's default color to the clone
                UIButtonColor bc = go.GetComponent<UIButtonColor>();
                if(bc != null)
                {
                    bc.defaultColor = GetComponent<UIButtonColor>().defaultColor;
                }

                // Later drag and drag-end events for this touch go to the copy rather than the
                // source.
                UICamera.currentTouch.dragged = go;
                
                // Activate drag start event on the clone
                MartialArtsTeamDrag drag2 = go.GetComponent<MartialArtsTeamDrag>();
                // The copy's Start has not run yet, so it is called here to fill mTrans and the
                // collider and button references that OnDragDropStart needs. The source stays in
                // place and never enters the dragging state.
                drag2.mDragging = true;
                drag2.Start();
                drag2.OnDragDropStart();
            }
            else
            {
                mDragging = true;
                OnDragDropStart();
            }
        }
	}

	/// <summary>
	/// Drag event is sent only to the game object that was actually picked.
	/// </summary>

	protected void OnDrag (Vector2 delta)
	{
        // mRoot is set only by OnDragDropStart, so mDragging must be checked first.
        // pixelSizeAdjustment scales the screen delta into UI units.
        if (!mDragging || !enabled || mTouchID != UICamera.currentTouchID)
            return;

        OnDragDropMove(delta * mRoot.pixelSizeAdjustment);
	}

	/// <summary>
	/// End the drag event.
	/// </summary>

	protected void OnDragEnd ()
	{
        // Ignore the touch if it's not the one that was responsible for the drag
        if (!enabled || mTouchID != UICamera.currentTouchID)
            return;

        // hoveredObject is the surface under the touch and may be null; the release handles both
        // cases.
        StopDragging(UICamera.hoveredObject);
	}

	/// <summary>
	/// Stop or cancel the drag operation.
	/// </summary>

	public void StopDragging(GameObject go)
	{
        if (mDragging)
        {
            // Cleared before the release so that a second StopDragging call does nothing.
            mDragging = false;
            OnDragDropRelease(go);
        }
	}

	/// <summary>
	/// Prepare the object for the drag and drop operation.
	/// </summary>

	protected virtual void OnDragDropStart ()
	{
		// Disable the drag scroll view to prevent simultaneous object and scroll view dragging

		if (mDragScrollView != null) mDragScrollView.enabled = false;

		// Disable the collider so that it doesn't intercept events

        if (mButton != null)
        {
            // Only the first of button, collider or 2D collider is disabled. OnDragDropRelease
            // re-enables the same one, checked in the same order.
            mButton.isEnabled = false;
        }
        else if (mCollider != null)
        {
            mCollider.enabled = false;
        }
        else if (mCollider2D != null)
        {
            mCollider2D.enabled = false;
        }

        // Re-parent the item

		mTouchID = UICamera.currentTouchID;
        mParent = mTrans.parent;
		// Looked up from the original parent before the item is moved under the drag-drop root.
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
        mGrid = NGUITools.FindInParents<UIGrid>(mParent);
        mTable = NGUITools.FindInParents<UITable>(mParent);

		// If there is a drag and drop root available, parent this item to it (but keep the scale and local coordinates)

		if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;
		Vector3 pos = mTrans.localPosition;
		pos.z = 0f;
		mTrans.localPosition = pos;

		// Disable the spring move effects

        TweenPosition tp = GetComponent<TweenPosition>();

        if (tp != null)
            tp.enabled = false;

        SpringPosition sp = GetComponent<SpringPosition>();

        if (sp != null)
            sp.enabled = false;

        // Notify all widgets that the parent has been changed
        NGUITools.MarkParentAsChanged(gameObject);
        // The old container repositions so the remaining items close the gap.
        if (mTable != null) mTable.repositionNow = true;
        if (mGrid != null) mGrid.repositionNow = true;
    }

	/// <summary>
	/// Adjust the dragged object's position.
	/// </summary>

	protected virtual void OnDragDropMove (Vector2 delta)
	{
        mTrans.localPosition += (Vector3)delta; 
	}

	/// <summary>
	/// Drop the dragged object.
	/// </summary>

	protected virtual void OnDragDropRelease (GameObject surface)
	{
        // Only a dragged source object is put back or moved into a container. A dragged copy is
        // consumed in the branch below.
        if (!cloneOnDrag)
        {
            mTouchID = int.MinValue;

            // Re-enable the collider

            if (mButton != null)
            {
                mButton.isEnabled = true;
            }
			else if (mCollider != null)
			{
                mCollider.enabled = true;
			}
			else if (mCollider2D != null)
			{
                mCollider2D.enabled = true;
			}

            // Is there a droppable container?
            UIDragDropContainer container = surface ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;

            if (container != null)
            {
                // Container found -- parent this object to the container
                mTrans.parent = (container.reparentTarget != null) ? container.reparentTarget : container.transform;
                Vector3 pos = mTrans.localPosition;
                pos.z = 0f;
                mTrans.localPosition = pos;
            }
            else
            {
                // No valid container under the mouse -- revert the item's parent to its original one
                mTrans.parent = mParent;
            }

            mParent = mTrans.parent;
            mGrid = NGUITools.FindInParents<UIGrid>(mParent);
            mTable = NGUITools.FindInParents<UITable>(mParent);

            // Re-enable the drag scroll view
            if (mDragScrollView != null) StartCoroutine(EnableDragScrollView());

            // Notify the widgets that the parent has been changed
            NGUITools.MarkParentAsChanged(gameObject);
            if (mTable != null) mTable.repositionNow = true;
            if (mGrid != null) mGrid.repositionNow = true;

            OnDragDropEnd();
        }
        else
        {
            // Dropping the copy on another slot swaps the two through ExChangeTeam, with the copy
            // passed first. Dropping anywhere else changes nothing. The copy is destroyed in both
            // cases.
            MartialArtsTeamDrag drag = surface ? surface.GetComponent<MartialArtsTeamDrag>() : null;
            if (drag != null)
            {
                CData.martialArts.ExChangeTeam(this, drag);
            }
            NGUITools.Destroy((gameObject));
        }
	}
	
	/// <summary>
	/// Drag and drop operation has ended.
	/// </summary>
	
	protected virtual void OnDragDropEnd ()
	{
	}

	/// <summary>
	/// As expected -- re-enable the drag scroll view.
	/// </summary>

	protected IEnumerator EnableDragScrollView ()
	{
		// The scroll view is re-enabled at the end of the frame, not during the release itself.
		yield return new WaitForEndOfFrame();
		if (mDragScrollView != null) mDragScrollView.enabled = true;
	}
}
