/********************************************************************
	created:	#DATE#
	file base:	#FILE#
	file ext:	cs
	
	purpose:	战斗动作-传送门
*********************************************************************/
using UnityEngine;

/// <summary>
/// Moves the controlled role to portalTargetPosition when it comes close.
/// </summary>
public class CFightPortal : MonoBehaviour
{
    public int id;

    /// <summary>
    /// The check is inclusive: a role exactly 0.5 away with the default radius still triggers.
    /// </summary>
    public float portalRadius = 0.5f;
    public Vector3 portalTargetPosition = Vector3.zero;

    private float m_lastUpdateTime;
    
    public void Init()
    {
        
    }

    // 尾帧
    public void FixedUpdate()
    {
        // Throttled to one check per HALF_SECOND_UPDATE_LIMIT_TIME.
        if (Time.time - m_lastUpdateTime > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
        {
            m_lastUpdateTime = Time.time;
            if (CFightRole.controlRole != null)
            {
                float distance = Vector3.Distance(CFightRole.controlRole.transform.position, transform.position);
                if (distance <= portalRadius)
                {
                    // Called again on each throttled tick while the role stays inside the radius.
                    CFightStage.singleton.SetPortalRole(portalTargetPosition);
                }
            }
        }
    }
}
