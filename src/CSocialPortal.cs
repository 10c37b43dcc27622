/*
 * Turns a map point into a portal for the player's controlled role. At most once per
 * HALF_SECOND_UPDATE_LIMIT_TIME, FixedUpdate measures how far the stopped control role is from the
 * portal. The first time that distance is within portalRadius, it asks CData.social to enter
 * portalTargetMapID through linkID. Multi-team duplicate maps also need the MultiTeam function to
 * be open; otherwise a tip panel is shown. m_alreadyInRange makes the request fire once per entry
 * and is reset when the stopped role is found outside the radius.
 */
using UnityEngine;

public class CSocialPortal : MonoBehaviour
{
    /// <summary>
    /// 传送门ID
    /// </summary>
    public int id;

    /// <summary>
    /// 连接ID
    /// </summary>
    public int linkID;

    /// <summary>
    /// 影响半径
    /// </summary>
    public float portalRadius = 0.5f;

    /// <summary>
    /// 传送到的地图ID
    /// </summary>
    public int portalTargetMapID;

    private float m_lastUpdateTime;
    private NavMeshAgent m_navMeshAgent;
    private bool m_alreadyInRange;

    public void Init()
    {
        m_navMeshAgent = this.gameObject.AddComponent<NavMeshAgent>();
        m_navMeshAgent.radius = 0f;
    }

    public void FixedUpdate()
    {
        if (Time.time - m_lastUpdateTime > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
        {
            m_lastUpdateTime = Time.time;
            // A moving role is ignored and leaves m_alreadyInRange unchanged. Walking through
            // without stopping triggers nothing, while stopping inside still triggers once.
            if (CSocialRole.controlRole != null && CSocialRole.controlRole.animationStatus == CRoleAnimation.STATUS_STOP)
            {
                float distance = Vector3.Distance(CSocialRole.controlRole.transform.position, this.transform.position);
                if (distance <= portalRadius)
                {
                    if (m_alreadyInRange == false)
                    {
                        m_alreadyInRange = true;

                        // An unknown map ID, or a map type other than normal or multi-team
                        // duplicate, does nothing, yet the flag stays set until the role is seen
                        // outside the radius.
                        CMapUnitConfig data = CConfig.Map.GetData(portalTargetMapID);
                        if (data != null)
                        {
                            if (data.nType == CMapModel.MAP_TYPE_NORMAL)
                            {
                                CData.social.EnterMap(portalTargetMapID, (short)linkID);
                            }
                            else if (data.nType == CMapModel.MAP_TYPE_MULTI_DUPLICATE)
                            {
                                if (CData.playerInfo.IsFunOpen((int)EFunctionOpen.MultiTeam) == true)
                                {
                                    CData.social.EnterMap(portalTargetMapID, (short)linkID);
                                }
                                else
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel((int)EFunctionOpen.MultiTeam);
                                }
                            }
                        }
                    }
                }
                else
                {
                    m_alreadyInRange = false;
                }
            }
        }
    }
}
