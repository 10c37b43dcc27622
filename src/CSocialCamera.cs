/*
 * Follow camera for the social scene. In every LateUpdate that is not paused by a shake or a move,
 * it sets pitch to viewAngle, optionally lets a press-and-drag rotate the yaw, and places itself
 * distance units behind target along its facing. MoveTo and LookTo drop the target and place the
 * camera inside a fixed x/z rectangle.
 */
using UnityEngine;

public class CSocialCamera : CStageCamrea
{
    #region 变量

    public static string CAMERA_RAY_CAST_HIT_GROUND = "HitGround";
    public static string CAMERA_RAY_CAST_HIT_OUTSIDE = "HitOutside";

    /// <summary>
    /// Camera position limits used by MoveTo: x from 1 to 122 and z from 1 to 68; y is never
    /// clamped.
    /// </summary>
    private static float MAX_X = 122.0f;
    private static float MIN_X = 1.0f;
    private static float MAX_Z = 68.0f;
    private static float MIN_Z = 1.0f;

    private bool m_isMoveToGameObject = false;
    private bool m_isMovePos = false;

    private bool m_allRound = false;
    private bool m_allRound360 = true;
    private Quaternion m_lastRotation = Quaternion.identity;

    public UnityEngine.GameObject target = null;

    private float m_deltaRotationX = 0;
    #endregion

    #region 方法
    public void LateUpdate()
    {
        if (m_isShaking)
        {
            return;
        }
        if (m_isMoveToGameObject)
        {
            return;
        }
        if (m_isMovePos)
        {
            return;
        }

        // Keeps the current yaw but forces the pitch to viewAngle and the roll to zero every
        // frame.
        this.transform.rotation = Quaternion.Euler(viewAngle, this.transform.rotation.eulerAngles.y, 0);

        if (target != null)
        {
            // Yaw turns only while the left button is held and the game is not paused. With no
            // single touch, m_deltaRotationX keeps its last value, so each frame turns by that
            // amount.
            if (m_allRound && Input.GetMouseButton(0) && UnityEngine.Time.timeScale > 0)
            {
                m_lastRotation = this.transform.rotation;
                if (UnityEngine.Input.touchCount == 1)
                {
                    Touch t = UnityEngine.Input.touches[0];
                    m_deltaRotationX = t.deltaPosition.x * rotateSpeed;
                }
                
                this.transform.Rotate(0, m_deltaRotationX, 0, Space.World);
                // Limited mode undoes any step that leaves yaw outside 90 to 270 degrees by
                // restoring the rotation from before the step.
                if (!m_allRound360)
                {
                    if (this.transform.rotation.eulerAngles.y <  90 || this.transform.rotation.eulerAngles.y > 270)
                    {
                        this.transform.rotation = m_lastRotation;
                    }
                }
            }

            // With distance 10, zero pitch and zero yaw, this puts the camera 10 units behind the
            // target on the negative z side.
            this.transform.position = this.transform.rotation * new Vector3(0, 0, -distance) + target.transform.position;
            
        }
    }

    /// <summary>
    /// Drops the follow target, then clamps x and z; for example, (130, 5, -3) becomes (122, 5, 1).
    /// </summary>
    public void MoveTo(Vector3 pos)
    {
        target = null;
        if (pos.x < MIN_X)
        {
            pos.x = MIN_X;
        }
        else if (pos.x > MAX_X)
        {
            pos.x = MAX_X;
        }
        if (pos.z < MIN_Z)
        {
            pos.z = MIN_Z;
        }
        else if (pos.z > MAX_Z)
        {
            pos.z = MAX_Z;
        }
        this.transform.position = pos;
        
    }

    /// <summary>
    /// Places the camera at the same offset LateUpdate would use, so that pos is centred in view;
    /// clamping can shift it.
    /// </summary>
    public void LookTo(Vector3 pos)
    {
        Vector3 toPos = this.transform.rotation * new Vector3(0, 0, -distance) + pos;
        MoveTo(toPos);
    }

    public void ResetToSocial()
    {
        distance = CStageCamrea.DEFAULT_DISTANCE;
        viewAngle = CStageCamrea.DEFAULT_VIEW_ANGLE;
        yViewRotate = CStageCamrea.DEFAULT_VIEW_ROTATE;
    }

    /// <summary>
    /// While set, LateUpdate leaves the transform alone.
    /// </summary>
    public void SetMovePos(bool bMovePos)
    {
        m_isMovePos = bMovePos;
    }

    #endregion
}
