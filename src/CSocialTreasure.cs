/*
 * Marks one treasure by id. While it is flagged near, it checks once per half-second interval
 * whether the controlled role stands within the action distance and tracks entry and exit in
 * m_roleIn. The too-far flag is set from outside through SetTooFar. IsInControlRoleRange supplies
 * the x and z box test used to decide it.
 */
using UnityEngine;

public class CSocialTreasure : MonoBehaviour
{
    private int m_id = 0;
    private float m_lastUpdateTime = 0f;

    private bool m_roleIn = true;
    /// <summary>
    /// Starts true, so no range checks run until SetTooFar(false) is called.
    /// </summary>
    private bool m_isTooFar = true;

    public CSocialTreasure()
    {

    }

    public void Init(int id)
    {
        m_id = id;
    }

    public void FixedUpdate()
    {
        // Returning early leaves m_roleIn at its last value while the treasure is far.
        if (m_isTooFar == true)
        {
            return;
        }

        // The interval is measured from the last check that actually ran.
        if (Time.time - m_lastUpdateTime > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
        {
            m_lastUpdateTime = Time.time;
            if (CSocialRole.controlRole != null)
            {
                // Any moveType other than 0 counts as out of range.
                if (CSocialRole.controlRole.moveType == 0)
                {
                    float tmpDistance = Vector3.Distance(gameObject.transform.position, CSocialRole.controlRole.transform.position);
                    if (tmpDistance < CStageDefine.SOCIAL_ROLE_ACTION_DISTANCE_LIMIT)
                    {
                        if (m_roleIn == false)
                        {
                            m_roleIn = true;
                        }
                    }
                    else
                    {
                        if (m_roleIn == true)
                        {
                            m_roleIn = false;
                        }
                    }
                }
                else
                {
                    if (m_roleIn == true)
                    {
                        m_roleIn = false;
                    }
                }
            }
        }
    }

    public bool IsInControlRoleRange()
    {
        if (CSocialRole.controlRole != null)
        {
            float disX = Mathf.Abs(CSocialRole.controlRole.transform.position.x - transform.position.x);
            float disZ = Mathf.Abs(CSocialRole.controlRole.transform.position.z - transform.position.z);

            // Either axis alone beyond its limit puts the treasure out of range; y is ignored, and
            // without a controlled role the result is false.
            if (disX > CConfig.Config.socialRoleTooFarDistanceLimitX || disZ > CConfig.Config.socialRoleTooFarDistanceLimitZ)
            {
                return false;
            }

            return true;
        }

        return false;
    }

    public void SetTooFar(bool isTooFar)
    {
        m_isTooFar = isTooFar;
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }

    public int id
    {
        get
        {
            return m_id;
        }
    }
}
