// Stand-in for NGUI's UICamera (not the toolkit itself): the component on a camera that sees the
// UI, and the static touch state UI code reads. No input is raycast here: the touch state holds
// what is set on it; the current touch is the mouse (id -1), and UI events reach objects as
// messages sent to them (SendMessage "OnClick" ...).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void OnScreenResize();

    public enum ClickNotification
    {
        None,
        Always,
        BasedOnDelta,
    }

    /// <summary>A mouse button or a finger and what it is on.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 totalDelta;
        public GameObject current;
        public GameObject pressed;
        public GameObject dragged;
        public bool dragStarted;
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    static readonly List<UICamera> mList = new List<UICamera>();
    static readonly MouseOrTouch[] mMouse = { new MouseOrTouch(), new MouseOrTouch(), new MouseOrTouch() };

    /// <summary>Sent for every click on the UI, before the clicked object gets it.</summary>
    public static VoidDelegate onClick;
    /// <summary>The fork's notification after a click has been handled.</summary>
    public static VoidDelegate onClickPostfix;
    public static VoidDelegate onDragStart;
    public static OnScreenResize onScreenResize;

    public static int currentTouchID = -1;
    public static MouseOrTouch currentTouch = mMouse[0];
    public static List<MouseOrTouch> activeTouches = new List<MouseOrTouch>();
    public static GameObject hoveredObject;
    public static GameObject fallThrough;
    public static RaycastHit lastHit;
    public static Vector3 lastWorldPosition = Vector3.zero;

    /// <summary>The camera of the first enabled UICamera.</summary>
    public static Camera mainCamera
    {
        get
        {
            for (int i = 0; i < mList.Count; ++i)
            {
                Camera cam = mList[i] != null ? mList[i].GetComponent<Camera>() : null;
                if (cam != null) return cam;
            }
            return null;
        }
    }

    public static Camera currentCamera { get { return mainCamera; } }

    /// <summary>Whether the current touch is on a UI object.</summary>
    public static bool isOverUI
    {
        get
        {
            MouseOrTouch t = currentTouch;
            return t != null && t.current != null && t.current != fallThrough;
        }
    }

    /// <summary>Mouse button 0 (left), 1 (right) or 2 (middle).</summary>
    public static MouseOrTouch GetMouse(int button) { return mMouse[button]; }

    int mWidth, mHeight;

    void OnEnable()
    {
        mList.Add(this);
        mWidth = Screen.width;
        mHeight = Screen.height;
    }

    void OnDisable() { mList.Remove(this); }

    /// <summary>Tells the listeners when the screen size has changed.</summary>
    void Update()
    {
        if (mList.Count == 0 || mList[0] != this) return;
        if (Screen.width != mWidth || Screen.height != mHeight)
        {
            mWidth = Screen.width;
            mHeight = Screen.height;
            if (onScreenResize != null) onScreenResize();
        }
    }
}
