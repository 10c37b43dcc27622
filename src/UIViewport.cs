/*
 * Each LateUpdate, fits this camera's viewport to the screen box between two world markers, as
 * sourceCamera sees them, and scales the orthographic size with the box height.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{

    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {

        if (topLeft != null && bottomRight != null)
        {
            if (topLeft.gameObject.activeInHierarchy)
            {
                Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
                Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

                // Viewport rects use 0–1 units from the bottom left. For markers at (100,400) and
                // (300,200) on an 800x600 screen, this gives x 0.125, y 0.333, width 0.25, height
                // 0.333.
                Rect rect = new Rect(
                    v0.x / Screen.width,
                    v1.y / Screen.height,
                    (v1.x - v0.x) / Screen.width,
                    (v0.y - v1.y) / Screen.height);

                // fullSize is the size for a full-height viewport, so a third-height box gets
                // fullSize/3.
                float val = fullSize * rect.height;

                 if (rect != mCam.rect)
                 {
                     mCam.rect = rect;
                 }

                 if (mCam.orthographicSize != val)
                 {
                        mCam.orthographicSize = val;
                 }

                mCam.enabled =true;
            }
            else
            {
                // The camera turns off while the top-left marker is inactive.
                mCam.enabled = false;
            }
        }
    }
}
