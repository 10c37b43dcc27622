// Stand-in for NGUI's UIScrollView (not the toolkit itself): content under a clipped UIPanel that
// scrolls by moving the panel and shifting its clip offset back, so the view area stays in place
// (MoveRelative, SetDragAmount, ResetPosition, Scroll). A finger on an object that drags it
// (UIDragScrollView) presses it and drags the content along the axes `movement` allows; after the lift
// the content carries on with the drag's momentum, slowing, until it stops. The drag notifications fire
// as it goes. The content is not held within the panel: the views give no layout to measure it by.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    public Movement movement = Movement.Horizontal;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public bool restrictWithinPanel = true;
    public bool disableDragIfFits = false;

    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnDragNotification onMomentumMove;
    public OnDragNotification onStoppedMoving;

    UIPanel mPanel;
    bool mPressed;
    bool mDragStarted;
    Vector3 mMomentum = Vector3.zero;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }

    public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

    /// <summary>Bounds are measured afresh on every use, so there is nothing cached to drop.</summary>
    public void InvalidateBounds() { }

    /// <summary>Moves the content by `relative` (local) while the view area stays where it is.</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null) p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
    }

    /// <summary>
    /// A finger down on (or lifted from) an object that drags this view. The press stops a spring moving
    /// the view; the lift ends a drag (onDragFinished), and the view then moves on with its momentum.
    /// </summary>
    public void Press(bool pressed)
    {
        if (pressed && enabled && NGUITools.GetActive(gameObject))
        {
            foreach (SpringPanel sp in GetComponents<SpringPanel>()) sp.enabled = false;
            mPressed = true;
            mDragStarted = false;
            mMomentum = Vector3.zero;
        }
        else if (!pressed && mPressed)
        {
            mPressed = false;
            if (mDragStarted && onDragFinished != null) onDragFinished();
        }
    }

    /// <summary>
    /// The pressed finger moved `delta` screen pixels: the content follows it on the axes the view moves
    /// along. The first move starts the drag (onDragStarted).
    /// </summary>
    public void Drag(Vector2 delta)
    {
        if (!mPressed || !enabled || !NGUITools.GetActive(gameObject)) return;
        if (!mDragStarted)
        {
            mDragStarted = true;
            if (onDragStarted != null) onDragStarted();
        }
        // The finger's move as the UI camera sees it, in the view's own space.
        Vector3 world = delta;
        Camera cam = UICamera.currentCamera;
        if (cam != null)
        {
            Vector3 seen = cam.WorldToScreenPoint(transform.position);
            world = cam.ScreenToWorldPoint(seen + world) - cam.ScreenToWorldPoint(seen);
        }
        Vector3 move = transform.InverseTransformPoint(transform.position + world) - transform.InverseTransformPoint(transform.position);
        move = new Vector3(canMoveHorizontally ? move.x : 0f, canMoveVertically ? move.y : 0f, 0f);
        MoveRelative(move);
        mMomentum = move;
    }

    /// <summary>
    /// The drag's momentum fades each frame (a finger held still loses it); after the lift the content
    /// moves on with it (onMomentumMove) until the view stops (onStoppedMoving).
    /// </summary>
    void LateUpdate()
    {
        if (!mDragStarted) return;
        mMomentum *= Mathf.Exp(-9f * Time.deltaTime);
        if (mPressed) return;
        if (mMomentum.magnitude > 0.01f)
        {
            MoveRelative(mMomentum);
            if (onMomentumMove != null) onMomentumMove();
            return;
        }
        mDragStarted = false;
        mMomentum = Vector3.zero;
        if (onStoppedMoving != null) onStoppedMoving();
    }

    /// <summary>Scrolls like a mouse wheel: a negative delta moves a vertical view's content up, a horizontal one's left.</summary>
    public void Scroll(float delta)
    {
        UIPanel p = panel;
        if (p == null) return;
        if (canMoveVertically) MoveRelative(new Vector3(0f, -delta * 0.25f * p.height, 0f));
        else if (canMoveHorizontally) MoveRelative(new Vector3(delta * 0.25f * p.width, 0f, 0f));
    }

    /// <summary>
    /// Puts the view at a fraction of the content: x 0 shows its left edge, 1 its right edge;
    /// y 0 its top, 1 its bottom (on the axes the view moves along).
    /// </summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (p == null) return;
        Vector2 min, max;
        if (!GetContentBounds(out min, out max)) return;
        Vector3[] view = p.localCorners;
        float halfW = (view[2].x - view[0].x) * 0.5f;
        float halfH = (view[2].y - view[0].y) * 0.5f;
        float cx = (view[2].x + view[0].x) * 0.5f;
        float cy = (view[2].y + view[0].y) * 0.5f;
        float targetX = Mathf.Lerp(min.x + halfW, max.x - halfW, x);
        float targetY = Mathf.Lerp(max.y - halfH, min.y + halfH, y);
        Vector3 move = Vector3.zero;
        if (canMoveHorizontally) move.x = cx - targetX;
        if (canMoveVertically) move.y = cy - targetY;
        if (move.x != 0f || move.y != 0f) MoveRelative(move);
    }

    /// <summary>Shows the content from the corner its contentPivot names (top-left by default).</summary>
    public void ResetPosition()
    {
        Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(pv.x, 1f - pv.y, false);
    }

    /// <summary>The extent of the active widgets under the view, in the view's local space.</summary>
    bool GetContentBounds(out Vector2 min, out Vector2 max)
    {
        min = new Vector2(float.MaxValue, float.MaxValue);
        max = new Vector2(float.MinValue, float.MinValue);
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return false;
        foreach (UIWidget w in widgets)
        {
            foreach (Vector3 corner in w.worldCorners)
            {
                Vector3 v = transform.InverseTransformPoint(corner);
                min.x = Mathf.Min(min.x, v.x); min.y = Mathf.Min(min.y, v.y);
                max.x = Mathf.Max(max.x, v.x); max.y = Mathf.Max(max.y, v.y);
            }
        }
        return true;
    }
}
