using UnityEngine;

// A completely ripped version of NGUI's UIJoystick so I can add a touch only option


[RequireComponent(typeof(UISprite))]
// A simple joystick, you can control a gui element by touch, 
public class CJoystick : MonoBehaviour
{
    /// <summary>
    /// Output per axis, roughly -1..1, after the dead zone is applied.
    /// </summary>
    public Vector2 position = Vector2.zero;
    public Vector2 deadZone = Vector2.zero;

    /// <summary>
    /// Filled once by whichever joystick updates first; joysticks created after that are never
    /// added to it.
    /// </summary>
    private static CJoystick[] joysticks;					// A static collection of all joysticks
    private static bool enumeratedJoysticks = false;
    /// <summary>
    /// -1 means no finger is latched.
    /// </summary>
    private int lastFingerId = -1;						// Finger last used for this joystick,
    private bool touchPad;								// if true, anywhere on the left side of the screen works
    public Rect touchZone;
    public bool normalize;								// normalize output after the dead-zone?
    public int tapCount;								// Current tap count
    private float tapTimeWindow;                    // How much time there is left for a tap to occur
    private static float tapTimeDelta = 0.3f;       // Time allowed between taps
    private UISprite gui;								// The gui for this components
    private Rect defaultRect;						// Joystick is relative to gui, gui may be moving
    private Vector2 guiTouchOffset;					// The distance between touch and gui center, only when not touchpad
    private Vector2 guiCenter;						// Center of gui rect, only used when not touchpad
    private Vector3 vPosInitScreen;                 //替代guiTouchOffset和guiCenter
    private class Boundary // Boundary defines clamping min-max.  Simple rect
    {
        public Vector2 min = Vector2.zero;
        public Vector2 max = Vector2.zero;
    }
    // Use this for initialization
    void Start()
    {
        gui = (UISprite)GetComponent(typeof(UISprite));
    }

    public Vector2 getGUICenter()
    {
        return guiCenter;
    }

    void Disable()
    {
        gameObject.SetActive(false);
    }

    // Reset joystick (often because finger was lifted)
    public void ResetJoystick()
    {
        position = Vector2.zero;				// clear position
        lastFingerId = -1;						// no finger associated
        transform.localPosition = Vector3.zero;		// restore default position when not pressing
    }

    bool IsFingerDown()
    {
        return (lastFingerId != -1);
    }

    // gets the joystick state during latched event, forces reset of joystick
    public void LatchedFinger(int fingerId)
    {
        // Only the stick that holds this finger lets go of it.
        if (lastFingerId == fingerId)
            ResetJoystick();
    }

    void Update()
    {
        // Other joysticks need this list to be told when a finger is taken.
        if (enumeratedJoysticks == false)
        {
            // collect all joysticks in the game, so we can relay finger latching messages
            joysticks = (CJoystick[])FindObjectsOfType(typeof(CJoystick));
            enumeratedJoysticks = true;
        }

        // handle touch inputs
        int count = Input.touchCount;
        // Count tapCount Change
        if (tapTimeWindow > 0)
        {
            // The window counts down each frame; once it has run out, the tap count drops to zero.
            tapTimeWindow -= Time.deltaTime;
        }
        else
        {
            tapCount = 0;
        }

        // With no touches at all the stick is released and recentred.
        if (count == 0)
        {
            ResetJoystick();
            return;
        }

        // Without an NGUI camera nothing is processed and position keeps last frame's value.
        if (UICamera.currentCamera == null)
            return;

        // If this joystick is relative to a gui object, adjust touch offset of the object moves with the touches.
        Vector3 cpos = UICamera.currentCamera.WorldToScreenPoint(gameObject.transform.position);
        float fWidth = gui.width;
        float fHeight = gui.height;

        // Converts the sprite size from NGUI virtual pixels to screen pixels. Example: a 200-wide
        // sprite with adjustment 2 covers 100 screen pixels.
        if (UIRoot.list.Count > 0 && UIRoot.list[0] != null && UIRoot.list[0].pixelSizeAdjustment > 0f)
        {
            fWidth /= UIRoot.list[0].pixelSizeAdjustment;
            fHeight /= UIRoot.list[0].pixelSizeAdjustment;
        }
        float fLeft = cpos.x - fWidth * 0.5f;
        float fBottom = cpos.y - fHeight * 0.5f;

        // Hit rect is rebuilt each frame around the knob's current screen position, so it follows
        // the knob as it moves.
        defaultRect = new Rect(fLeft,
            fBottom,
            fWidth,
            fHeight);
        // Half-size of the rect; later used to scale knob offset into -1..1.
        guiTouchOffset.x = defaultRect.width * 0.5f;
        guiTouchOffset.y = defaultRect.height * 0.5f;
        guiCenter.x = defaultRect.x + guiTouchOffset.x;
        guiCenter.y = defaultRect.y + guiTouchOffset.y;

        // Scan for touch to associate with gui and scan for double tap
        for (int i = 0; i < count; ++i)
        {
            Touch touch = Input.GetTouch(i);						// get "next" touch
            bool shouldLatchFinger = false;
            if (touchPad)
            {
                if (touchZone.Contains(touch.position))
                {
                    shouldLatchFinger = true;
                }
            }
            else if (defaultRect.Contains(touch.position))
            {
                shouldLatchFinger = true;
            }

            // Latch the finger if this is a new touch.  Don't let two joysticks latch the
            // same finger.  -1 = no touches.
            if (shouldLatchFinger && (lastFingerId == -1 || lastFingerId != touch.fingerId))
            {
                if (touchPad)
                    lastFingerId = touch.fingerId;
                lastFingerId = touch.fingerId;						// set touch as "latched" to this joystick

                // Provide a tap count
                if (tapTimeWindow > 0)
                {
                    // Example: a second latch within 0.3 s of the first makes tapCount 2.
                    tapCount++;
                }
                else
                {
                    tapCount = 1;
                    tapTimeWindow = tapTimeDelta;
                }

                // When we latch a finger, prevent that finger from being used with other sticks
                foreach (CJoystick j in joysticks)
                {
                    if (j != this)
                        j.LatchedFinger(touch.fingerId);			// "remove" this finger from matching any other joysticks
                }
            }

            if (lastFingerId == touch.fingerId)
            {
                // Unity's own multi-tap count can raise the count but never lowers it.
                if (touch.tapCount > tapCount)
                    tapCount = touch.tapCount;
                if (touchPad)
                {
                }
                else
                {
                    // Recentre first so vPosInitScreen is the rest position, not last frame's
                    // dragged one.
                    gameObject.transform.localPosition = Vector3.zero;
                    vPosInitScreen = UICamera.currentCamera.WorldToScreenPoint(gameObject.transform.position);
                    Vector3 _Finger = Vector3.zero;
                    _Finger.x = Mathf.Clamp(touch.position.x, vPosInitScreen.x - defaultRect.width * 0.5f, vPosInitScreen.x + defaultRect.width * 0.5f);
                    _Finger.y = Mathf.Clamp(touch.position.y, vPosInitScreen.y - defaultRect.height * 0.5f, vPosInitScreen.y + defaultRect.height * 0.5f);
                    _Finger.z = vPosInitScreen.z;
                    float fDistance = Vector3.Distance(vPosInitScreen, _Finger);

                    // Limits the knob to a circle of radius half the width. Example: width 200,
                    // finger 150 px away gives 100/150, so the knob sits 100 px out along the
                    // finger's line. A finger exactly on centre gives infinity, which the clamp
                    // turns into 1.
                    float fAdjust = defaultRect.width * 0.5f / fDistance;
                    if (fAdjust > 1.0f) fAdjust = 1.0f;

                    Vector3 posFinger = Vector3.Lerp(vPosInitScreen, _Finger, fAdjust);

                    Vector3 v = UICamera.currentCamera.ScreenToWorldPoint(posFinger);
                    gameObject.transform.position = v;
                }
                // Release
                if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                {
                    ResetJoystick();
                }
            }
        }
        if (!touchPad)
        {
            Vector3 centerPos = UICamera.currentCamera.WorldToScreenPoint(gameObject.transform.position);
            // Knob offset over half-size. Example: 50 px right of centre with a 100 px half-width
            // gives 0.5.
            position.x = (centerPos.x - vPosInitScreen.x) / guiTouchOffset.x;
            position.y = (centerPos.y - vPosInitScreen.y) / guiTouchOffset.y;
        }

        // Get a value between -1 and 1 based on the joystick's position vs it's allowed area
        float absDeltax = Mathf.Abs(position.x),
            absDeltay = Mathf.Abs(position.y);

        // now apply deadzone, and re-normalize if desired
        if (absDeltax < deadZone.x)
            position.x = 0;
        else if (normalize)
            position.x = Mathf.Sign(position.x) * (absDeltax - deadZone.x) / (1 - deadZone.x);

        // Per axis, as for x above: values inside the dead zone become 0; with normalize the rest
        // is rescaled to 0..1. Example: dead zone 0.2 and 0.6 give 0.5. Dead zone must stay below
        // 1 when normalize is set.
        if (absDeltay < deadZone.y)
            position.y = 0;
        else if (normalize)
            position.y = Mathf.Sign(position.y) * (absDeltay - deadZone.y) / (1 - deadZone.y);
    }
}   // Joystick
