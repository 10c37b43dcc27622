// Stand-in for NGUI's UITable (not the toolkit itself): places its children one after another in
// rows of `columns` (0: one column), each row and column as large as the widgets of its largest
// child plus padding, downwards; at Start, on Reposition() or in Update after repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public int columns = 0;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public bool repositionNow = false;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Size of a child: the extent of the widgets in it, relative to the child.</summary>
    static Vector2 SizeOf(Transform child, out Vector2 min)
    {
        min = Vector2.zero;
        UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return Vector2.zero;
        Vector2 lo = new Vector2(float.MaxValue, float.MaxValue);
        Vector2 hi = new Vector2(float.MinValue, float.MinValue);
        foreach (UIWidget w in widgets)
        {
            foreach (Vector3 corner in w.worldCorners)
            {
                Vector3 p = child.InverseTransformPoint(corner);
                lo.x = Mathf.Min(lo.x, p.x); lo.y = Mathf.Min(lo.y, p.y);
                hi.x = Mathf.Max(hi.x, p.x); hi.y = Mathf.Max(hi.y, p.y);
            }
        }
        min = lo;
        return hi - lo;
    }

    public void Reposition()
    {
        repositionNow = false;
        Transform t = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
        }
        int cols = columns > 0 ? columns : 1;
        int rows = (list.Count + cols - 1) / cols;
        Vector2[] sizes = new Vector2[list.Count];
        Vector2[] mins = new Vector2[list.Count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < list.Count; ++i)
        {
            sizes[i] = SizeOf(list[i], out mins[i]);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], sizes[i].x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], sizes[i].y);
        }
        float y = 0f;
        for (int r = 0; r < rows; ++r)
        {
            float x = 0f;
            for (int c = 0; c < cols && r * cols + c < list.Count; ++c)
            {
                int i = r * cols + c;
                Transform child = list[i];
                // The child's top-left corner goes to (x + padding.x, y - padding.y).
                float px = x + padding.x - mins[i].x;
                float py = y - padding.y - (mins[i].y + sizes[i].y);
                child.localPosition = new Vector3(px, py, child.localPosition.z);
                x += colWidth[c] + padding.x * 2f;
            }
            y -= rowHeight[r] + padding.y * 2f;
        }
    }
}
