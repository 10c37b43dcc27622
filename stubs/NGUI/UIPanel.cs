// Stand-in for NGUI's UIPanel (not the toolkit itself): holds depth, alpha and its clipping
// region (size, centre and clip offset); onClipMove fires when the clip offset changes.
using UnityEngine;

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;

    /// <summary>Fork: paths (from the panel) of the particle effects drawn above its widgets, each followed by ';'.</summary>
    public string mUIEffectTop = "";
    /// <summary>Fork: paths of the effects drawn below its widgets, each followed by ';'.</summary>
    public string mUIEffectBottom = "";

    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth = 0;
    [SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] Vector2 mClipOffset = Vector2.zero;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset == value) return;
            mClipOffset = value;
            if (onClipMove != null) onClipMove(this);
        }
    }

    public float width { get { return mClipping == UIDrawCall.Clipping.None ? Screen.width : mClipRange.z; } }

    public float height { get { return mClipping == UIDrawCall.Clipping.None ? Screen.height : mClipRange.w; } }

    public void SetRect(float x, float y, float width, float height)
    {
        mClipRange = new Vector4(x, y, width, height);
    }

    /// <summary>Size of the visible area.</summary>
    public Vector2 GetViewSize() { return new Vector2(width, height); }

    /// <summary>Corners of the visible area in local space: bottom-left, top-left, top-right, bottom-right.</summary>
    public Vector3[] localCorners
    {
        get
        {
            float cx = mClipOffset.x + (mClipping == UIDrawCall.Clipping.None ? 0f : mClipRange.x);
            float cy = mClipOffset.y + (mClipping == UIDrawCall.Clipping.None ? 0f : mClipRange.y);
            float x0 = cx - width * 0.5f, x1 = cx + width * 0.5f;
            float y0 = cy - height * 0.5f, y1 = cy + height * 0.5f;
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

    /// <summary>Nothing is drawn here: there are no draw calls to rebuild.</summary>
    public void RebuildAllDrawCalls() { }

    /// <summary>Nothing is drawn here: a forced redraw has nothing to do.</summary>
    public void Refresh() { }
}
