/*
 * Keeps a selection ring attached under the current enemy target role. When there is no target,
 * the ring is parked at zero scale under the fight container. SetEnemyRound decides which roles
 * qualify, and ClearEnemyRound hides the ring either always or only when the given id is the
 * current target.
 */
using UnityEngine;

public class CFightEnemyRoleRound : MonoBehaviour
{
    private CFightRole m_enemyTargetRole;

    public CFightEnemyRoleRound()
    {
    }

    private void Clear()
    {
        m_enemyTargetRole = null;
        transform.parent = CFightStage.singleton.GetFightContainer().transform;
        transform.localScale = Vector3.zero;
    }

    public void Start()
    {
        Reset();
    }

    public void Reset()
    {
        if (m_enemyTargetRole != null)
        {
            transform.parent = m_enemyTargetRole.transform;
            // A small lift keeps the ring just above the role's origin. Setting identity scale and
            // rotation undoes the zero scale left by parking.
            transform.localPosition = new Vector3(0, 0.02f, 0);
            transform.localScale = Vector3.one;
            transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            Clear();
        }
    }

    public void SetEnemyRound(CFightRole role)
    {
        // A role that fails this filter leaves the current target and ring unchanged rather than
        // clearing them.
        if ((role.roleFront == CFightRole.ROLE_FRONT_ENEMY) &&(role.roleType != CFightRole.ROLE_TYPE_DESTROY_OBJ) &&(role.roleType != CFightRole.ROLE_TYPE_CONSTRUCTION) &&(role.showSelectEffect != 0))
        {
            m_enemyTargetRole = role;
            Reset();
        }
    }

    public void ClearEnemyRound(long roleID)
    {
        if (m_enemyTargetRole != null && m_enemyTargetRole.roleID == roleID)
        {
            Clear();
        }
    }

    public void ClearEnemyRound()
    {
        Clear();
    }
}
