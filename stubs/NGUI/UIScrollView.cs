// Stand-in for NGUI's UIScrollView (not the toolkit itself): content under a clipped UIPanel that
// scrolls by moving the panel and shifting its clip offset back, so the view area stays in place
// (MoveRelative, SetDragAmount, ResetPosition, Scroll). No touches are read here, so the drag
// notifications are only held.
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
