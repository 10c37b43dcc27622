/*
 * Keeps a fight camera behind a target at a set distance and angle, and plays a timed
 * zoom-in-and-back effect. TweenToAndBackDistance starts the zoom and schedules
 * TweenToAndBackDistanceHandler after backTime, which switches the target back to the saved
 * distance. Update eases distance toward whichever target is current, and ends the effect once the
 * return leg arrives. LateUpdate then places the camera from distance, viewAngle and yViewRotate
 * unless shaking or a move flag stops it. The zoom disables shaking and changes the fight time
 * scale, and every forced reposition calls ClearTweenToAndBack first.
 */
using UnityEngine;

public class CFightCamera : CStageCamrea
{
    /// <summary>
    /// When true, holding the mouse button or dragging with one touch turns the camera around the
    /// target in LateUpdate.
    /// </summary>
    private bool m_allRound;

    /// <summary>
    /// Rotation before this frame's drag step, restored when the step leaves the allowed yaw range.
    /// </summary>
    private Quaternion m_lastRotation;

    /// <summary>
    /// When false, drag rotation keeps yaw between 90 and 270 degrees.
    /// </summary>
    private bool m_allRound360 = true;

    public GameObject target;

    /// <summary>
    /// Kept between frames, so a held button with no single touch reuses the last drag step.
    /// </summary>
    private float m_deltaRotationX;

    private bool m_isMoveToGameObject;

    private bool m_isMovePos;

    private bool m_isTweenDistance;

    private bool m_isTweenChangeDistanceLastHalf;

    /// <summary>
    /// Distance before the zoom began; it becomes the return-leg target.
    /// </summary>
    private float m_saveTweenTargetDistance;

    /// <summary>
    /// Current zoom target. Zero marks that no zoom target is set.
    /// </summary>
    private float m_tweenTargetDistance;

    /// <summary>
    /// Stops a running zoom at once. Distance snaps to the current tween target if one is set (a
    /// zero target means none) and shaking is re-enabled. The normal time scale is restored to 1.
    /// </summary>
    private void ClearTweenToAndBack()
    {
        if (this.m_isTweenDistance)
        {
            this.m_isTweenDistance = false;
            this.m_isTweenChangeDistanceLastHalf = false;
            if (this.m_tweenTargetDistance > 0f)
            {
                base.distance = this.m_tweenTargetDistance;
            }
            this.m_canShakeing = true;
            base.CancelInvoke("TweenToAndBackDistanceHandler");
            CFightStage.singleton.timeScale.ChangeNormalTimeScale(1f);
            CFightStage.singleton.timeScale.SetTimeScaleNormal();
        }
    }

    private void TweenToAndBackDistanceHandler()
    {
        // The return leg starts here: the target flips to the saved distance and Update eases back
        // at the back scale.
        this.m_isTweenChangeDistanceLastHalf = true;
        this.m_tweenTargetDistance = this.m_saveTweenTargetDistance;
        base.CancelInvoke("TweenToAndBackDistanceHandler");
        CFightStage.singleton.timeScale.ChangeNormalTimeScale(CStageDefine.FIGHT_AMBIT_SKILL_OUT_TIME_SCALE);
        CFightStage.singleton.timeScale.SetTimeScaleNormal();
    }

    public void TweenToAndBackDistance(float dis, float backTime)
    {
        // Calls made while a zoom runs are ignored, so the saved return distance is never
        // overwritten mid-effect.
        if (!this.m_isTweenDistance)
        {
            base.CancelInvoke("TweenToAndBackDistanceHandler");
            this.m_canShakeing = false;
            this.m_isTweenDistance = true;
            this.m_isTweenChangeDistanceLastHalf = false;
            this.m_saveTweenTargetDistance = base.distance;
            this.m_tweenTargetDistance = dis;
            base.Invoke("TweenToAndBackDistanceHandler", backTime);
            CFightStage.singleton.timeScale.ChangeNormalTimeScale(CStageDefine.FIGHT_AMBIT_SKILL_IN_TIME_SCALE);
            CFightStage.singleton.timeScale.SetTimeScaleNormal();
        }
    }

    public void Update()
    {
        if (this.m_isTweenDistance)
        {
            // Each frame moves a fixed fraction of the remaining gap, so the approach slows as it
            // nears the target.
            float distanceGap = this.m_tweenTargetDistance - base.distance;
            if (this.m_isTweenChangeDistanceLastHalf)
            {
                base.distance += distanceGap * CStageDefine.FIGHT_CAMERA_TWEEN_DISTANCE_CHANGE_BACK_SCALE;
            }
            else
            {
                base.distance += distanceGap * CStageDefine.FIGHT_CAMERA_TWEEN_DISTANCE_CHAGNE_SCALE;
            }
            // The gap is measured before the step, so the snap happens one frame after the gap
            // drops within 0.02. On the first leg distance just holds at the zoom target until the
            // handler fires.
            if (distanceGap < 0.02f && distanceGap > -0.02f)
            {
                base.distance = this.m_tweenTargetDistance;
                if (this.m_isTweenChangeDistanceLastHalf)
                {
                    this.m_tweenTargetDistance = 0f;
                    this.m_isTweenDistance = false;
                    this.m_isTweenChangeDistanceLastHalf = false;
                    this.m_canShakeing = true;
                    CFightStage.singleton.timeScale.ChangeNormalTimeScale(1f);
                    CFightStage.singleton.timeScale.SetTimeScaleNormal();
                }
            }
        }
    }

    public void LateUpdate()
    {
        if (this.m_isShaking)
        {
            return;
        }
        if (this.m_isMoveToGameObject)
        {
            return;
        }
        if (this.m_isMovePos)
        {
            return;
        }
        if (base.transform.rotation.eulerAngles.y != base.yViewRotate)
        {
            // Yaw is forced back to yViewRotate every frame before any drag step is applied.
            base.transform.eulerAngles = new Vector3(base.transform.rotation.eulerAngles.x, base.yViewRotate, base.transform.rotation.eulerAngles.z);
        }
        // Rebuilds the rotation from viewAngle as pitch with zero roll, so tilt is always driven
        // by viewAngle.
        base.transform.rotation = Quaternion.Euler(base.viewAngle, base.transform.rotation.eulerAngles.y, 0f);
        if (this.target != null)
        {
            if (this.m_allRound && Input.GetMouseButton(0) && Time.timeScale > 0f)
            {
                this.m_lastRotation = base.transform.rotation;
                if (Input.touchCount == 1)
                {
                    Touch touch = Input.touches[0];
                    // The horizontal finger movement in pixels is scaled by rotateSpeed into
                    // degrees of yaw.
                    this.m_deltaRotationX = touch.deltaPosition.x * base.rotateSpeed;
                }
                base.transform.Rotate(0f, this.m_deltaRotationX, 0f, Space.World);
                if (!this.m_allRound360)
                {
                    if (base.transform.rotation.eulerAngles.y < 90f || base.transform.rotation.eulerAngles.y > 270f)
                    {
                        base.transform.rotation = this.m_lastRotation;
                    }
                }
            }
            // The camera sits distance units back along its own forward axis from the target. With
            // zero pitch and yaw, distance 10 and the target at the origin, it lands at (0, 0,
            // -10).
            base.transform.position = base.transform.rotation * new Vector3(0f, 0f, -1f * base.distance) + this.target.transform.position;
        }
    }

    public void SetMovePos(bool bMovePos)
    {
        this.m_isMovePos = bMovePos;
    }

    public void ResetToFight()
    {
        base.distance = CStageCamrea.DEFAULT_DISTANCE;
        base.viewAngle = CStageCamrea.DEFAULT_VIEW_ANGLE;
        base.yViewRotate = CStageCamrea.DEFAULT_VIEW_ROTATE;
    }

    public void SetToLockCameraPosition(Vector3 pos)
    {
        // Ends any zoom first so Update does not go on changing distance after the reset.
        this.ClearTweenToAndBack();
        this.ResetToFight();
        // When a target is set and no move flag is on, LateUpdate replaces this position on the
        // next frame.
        base.transform.position = pos;
    }

    public void SetCameraViewAngle(float angle)
    {
        base.viewAngle = angle;
    }

    public void SetCameraYViewAngle(float angle)
    {
        base.yViewRotate = angle;
    }

    public void ResetCameraViewAngle()
    {
        base.viewAngle = CStageCamrea.DEFAULT_VIEW_ANGLE;
    }

    public void SetCameraTweenChangeTo(Vector3 pos, float xAngle, float yAngle, float posTime, float angleTime)
    {
        this.ClearTweenToAndBack();
        // Stops LateUpdate from driving the transform, so the tweens own position and pitch until
        // SetMovePos(false).
        this.SetMovePos(true);
        // Each call adds new tween components to the camera object.
        TweenPosition tweenPosition = base.gameObject.AddComponent<TweenPosition>();
        tweenPosition.from = base.transform.position;
        tweenPosition.to = pos;
        tweenPosition.duration = posTime;
        tweenPosition.onFinished.Clear();
        tweenPosition.ResetToBeginning();
        tweenPosition.enabled = true;
        TweenRotation tweenRotation = base.gameObject.AddComponent<TweenRotation>();
        // Only pitch is tweened; yaw and roll go to zero during the tween.
        tweenRotation.from = new Vector3(base.viewAngle, 0f, 0f);
        tweenRotation.to = new Vector3(xAngle, 0f, 0f);
        tweenRotation.duration = angleTime;
        tweenRotation.onFinished.Clear();
        tweenRotation.ResetToBeginning();
        tweenRotation.enabled = true;
        // Stored right away so the camera keeps these angles once LateUpdate takes over again.
        base.viewAngle = xAngle;
        base.yViewRotate = yAngle;
    }

    public void MoveTo(Vector3 pos)
    {
        this.ClearTweenToAndBack();
        // With no target, LateUpdate still sets rotation but no longer moves the camera.
        this.target = null;
        base.transform.position = pos;
    }
}
