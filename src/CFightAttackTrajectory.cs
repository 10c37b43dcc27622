/*
 * A projectile component that flies in a straight line to a point raised above targetPos and
 * applies a hit on arrival only if the target is still close. Set the public fields before calling
 * Init. When the move ends, iTween calls OnNormalFlyComplete by name, and that method always
 * destroys the object. OnDestroy then spawns an optional lighting effect at ground level and tells
 * the stage to drop this id.
 */
using UnityEngine;

public class CFightAttackTrajectory : MonoBehaviour
{
    public int id = 0;
    public static int ID = 1;

    public CFightRole attackRole;
    public CFightRole targetRole;
    public int attackIndex;
    public float flyTime;
    public int destroyLightingEffect;
    public int hitShake;
    public Vector3 targetPos = Vector3.zero;
    /// <summary>
    /// Upward offset added to every flight target. OnDestroy subtracts it again so the effect
    /// appears back at ground height.
    /// </summary>
    private Vector3 m_upPos = new Vector3(0, CStageDefine.SKILL_MOVE_TARGET_UP_POS, 0);

    public CFightAttackTrajectory()
    {
    }

    public void Init()
    {
        transform.LookAt(targetPos + m_upPos);
        iTween.MoveTo(gameObject, iTween.Hash("position", targetPos + m_upPos, "easetype", iTween.EaseType.linear, "time", flyTime, "onComplete", "OnNormalFlyComplete"));
    }

    private void OnNormalFlyComplete()
    {
        // The target may have moved during flyTime, so a hit counts only when it is still within
        // TRAJECTORY_HIT_RADIUS of where the projectile ended.
        if (attackRole != null && targetRole != null && targetRole.CanBeEnemy() && Vector3.Distance(targetRole.transform.position, transform.position) < CStageDefine.TRAJECTORY_HIT_RADIUS)
        {
            CFightStage.singleton.SetRoleUnderAttack(attackRole, targetRole, attackIndex);

            //打击感动作抖动屏幕
            if (CFightRole.controlRole != null && CFightRole.controlRole.roleID == attackRole.roleID)
            {
                CFightStage.singleton.Shake(hitShake);
            }
            CSoundManager.singleton.PlayEffect(attackRole.roleAttack.GetAttackHitSound(attackIndex), attackRole.roleAttack.GetAttackVolume());
        }

        DestroySelf();
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }

    public void OnDestroy()
    {
        if (destroyLightingEffect > 0)
        {
            CFightStage.singleton.CreateLightingEffect(destroyLightingEffect, transform.position - m_upPos, transform.rotation);
        }

        CFightStage.singleton.DestroyAttackTrajectory(id);
    }

    public static int GetID()
    {
        // Post-increment means the first call returns 1 and leaves ID at 2. The counter is static,
        // so ids are unique across all trajectories.
        return ID++;
    }
}
