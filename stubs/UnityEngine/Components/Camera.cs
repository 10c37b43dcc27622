// Stand-in for Unity's UnityEngine.Camera (not the engine): holds its settings and does the
// real projection between world, screen and viewport points (perspective or orthographic),
// from its transform; nothing is drawn.
using System;

namespace UnityEngine
{
    /// <summary>
    /// World points go into camera space by the inverse rotation, then x and y are divided by the
    /// half view size at their depth (depth times tan of half fieldOfView, or orthographicSize) to
    /// give 0..1 viewport, then pixels within rect; ScreenToWorldPoint runs this backward and
    /// ScreenPointToRay joins its points at the near and far planes. At fieldOfView 60 and depth
    /// 10, half height is about 5.77.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; } = Color.black;

        // Viewport rect in 0..1 fractions of the screen.
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public bool isOrthoGraphic
        {
            get { return orthographic; }
            set { orthographic = value; }
        }

        public int pixelWidth { get { return (int)(rect.width * Screen.width); } }
        public int pixelHeight { get { return (int)(rect.height * Screen.height); } }
        public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        // Half the view's width and height at the given depth in front of the camera.
        private void HalfExtents(float depthAhead, out float halfW, out float halfH)
        {
            halfH = orthographic ? orthographicSize : depthAhead * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
            halfW = halfH * aspect;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfW, halfH;
            HalfExtents(local.z, out halfW, out halfH);
            float vx = halfW != 0f ? local.x / halfW * 0.5f + 0.5f : 0.5f;
            float vy = halfH != 0f ? local.y / halfH * 0.5f + 0.5f : 0.5f;
            return new Vector3(rect.x * Screen.width + vx * pixelWidth, rect.y * Screen.height + vy * pixelHeight, local.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 screen = WorldToScreenPoint(position);
            float vx = pixelWidth > 0 ? (screen.x - rect.x * Screen.width) / pixelWidth : 0.5f;
            float vy = pixelHeight > 0 ? (screen.y - rect.y * Screen.height) / pixelHeight : 0.5f;
            return new Vector3(vx, vy, screen.z);
        }

        // position.z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float vx = pixelWidth > 0 ? (position.x - rect.x * Screen.width) / pixelWidth : 0.5f;
            float vy = pixelHeight > 0 ? (position.y - rect.y * Screen.height) / pixelHeight : 0.5f;
            return ViewportToWorldPoint(new Vector3(vx, vy, position.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfW, halfH;
            HalfExtents(position.z, out halfW, out halfH);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * halfW, (position.y - 0.5f) * 2f * halfH, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
            return new Ray(near, far - near);
        }
    }
}
