// Stand-in for NGUI's UIAnchor (not the toolkit itself): keeps its object at a side or corner of
// the UI camera's view (the camera of the first UICamera unless uiCamera is set), once when
// runOnlyOnce is set.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public Camera uiCamera;
    public Side side = Side.Center;
    public bool runOnlyOnce = true;

    void Update()
    {
        Camera cam = uiCamera != null ? uiCamera : UICamera.mainCamera;
        if (cam == null)
            return;
        float x = side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft ? 0f : side == Side.TopRight || side == Side.Right || side == Side.BottomRight ? 1f : 0.5f;
        float y = side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight ? 0f : side == Side.TopLeft || side == Side.Top || side == Side.TopRight ? 1f : 0.5f;
        Vector3 v = cam.ViewportToWorldPoint(new Vector3(x, y, cam.WorldToScreenPoint(transform.position).z));
        transform.position = v;
        if (runOnlyOnce)
            enabled = false;
    }
}
