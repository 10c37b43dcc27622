// Stand-in for NGUI's UIWidget (not the toolkit itself): a UI element that holds its colour, depth, size and pivot.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;

    public bool autoResizeBoxCollider = false;

    /// <summary>
    /// The colour, alpha and depth setters here only store the value, unlike NGUI's, which also
    /// mark the widget changed so that its panel redraws it.
    /// </summary>
    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public virtual int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); } }

    public virtual int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); } }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    /// <summary>Corners around the pivot, in local space: bottom-left, top-left, top-right, bottom-right.</summary>
    public Vector3[] localCorners
    {
        get
        {
            Vector2 offset = NGUIMath.GetPivotOffset(mPivot);
            float x0 = -offset.x * mWidth;
            float y0 = -offset.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
        }
    }

    public override Vector3[] worldCorners
    {
        get
        {
            Vector3[] corners = localCorners;
            for (int i = 0; i < 4; ++i) corners[i] = transform.TransformPoint(corners[i]);
            return corners;
        }
    }

    /// <summary>Without art to measure, the widget keeps its size.</summary>
    public virtual void MakePixelPerfect() { }
}
