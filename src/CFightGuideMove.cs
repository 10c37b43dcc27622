/*
 * Checks, on a throttled timer, whether a watched role has entered an area centered on this
 * object. On its first entry the object destroys itself and asks the stage to run triggerEventID.
 * Init must run first: it adds a NavMeshAgent and picks the role to watch, which is a monster
 * found by monsterMarkID or else the controlled role. Update then tests either a circle of radius
 * size1 or a rectangle that spans size2 on x and size1 on z. GetID hands out increasing numbers
 * from a static counter shared by all instances.
 */
using UnityEngine;

public class CFightGuideMove : MonoBehaviour
{
	public static int RANGE_TYPE_ROUND = 0;// 范围类型:圆形范围
	public static int RANGE_TYPE_RECT = 1; // 范围类型:矩形范围
	
	public int id;
	public int rangeType;
	public float size1;
	public float size2;
	public int triggerEventID;
    public int monsterMarkID;

    private CFightRole m_checkRole;
	
	private bool m_roleIn;
	private float m_lastUpdatTime;
    public static int ID = 0;
	
	private NavMeshAgent m_navMeshAgent;
	
	public void Update()
	{
		// Between checks, which are at least NORMAL_UPDATE_LIMIT_TIME seconds apart, Update does
		// nothing.
		if (Time.time - m_lastUpdatTime > CStageDefine.NORMAL_UPDATE_LIMIT_TIME)
		{
            m_lastUpdatTime = Time.time;
			
			if (rangeType == RANGE_TYPE_ROUND)
			{
                float distance = 0f; 
                // With no mark ID, the controlled role is read fresh on each check; with a mark
                // ID, the role chosen in Init is used. If neither role exists, the role counts as
                // outside.
                if (monsterMarkID == 0 && CFightRole.controlRole != null)
                {
                    distance = Vector3.Distance(CFightRole.controlRole.transform.position, this.transform.position);
                }
                else if (monsterMarkID > 0 && m_checkRole != null)
                {
                    distance = Vector3.Distance(m_checkRole.transform.position, transform.position);
                }
                else
                {
                    m_roleIn = false;
                    return;
                }
				
		
				// The test is strict: with size1 = 3, a distance of 2.5 is inside but 3.0 is not.
				if (distance < size1)
				{
					// m_roleIn makes the event fire only on the change from outside to inside, not
					// on every check.
					if (!m_roleIn)
					{
						m_roleIn = true;
						// Unity defers the destroy to the end of the frame, so the trigger call
						// below still runs.
						DestroySelf();
						CFightStage.singleton.RunTriggerEvent(triggerEventID);
					}
				}
				else
				{
					m_roleIn = false;
				}
			}
            else if (rangeType == RANGE_TYPE_RECT)
            {
                float xOffset = 0f;
                float zOffset = 0f;
							
                if (monsterMarkID == 0 && CFightRole.controlRole != null)
                {
                    xOffset = CFightRole.controlRole.transform.position.x - transform.position.x;
                    zOffset = CFightRole.controlRole.transform.position.z - transform.position.z;
                }
                else if (monsterMarkID > 0 && m_checkRole != null)
                {
                    xOffset = m_checkRole.transform.position.x - transform.position.x;
                    zOffset = m_checkRole.transform.position.z - transform.position.z;
                }
                else
                {
                    m_roleIn = false;
                    return;
                }

                // The extents are halved because the offsets are measured from the center, and y
                // is ignored. Example: size1 = 4 and size2 = 2 accept zOffset 1.5 with xOffset
                // 0.9, but reject xOffset 1.0.
                if (Mathf.Abs(zOffset) < size1 * 0.5f && Mathf.Abs(xOffset) < size2 * 0.5f)
                {
                    if (!m_roleIn)
                    {
                        m_roleIn = true;
                        DestroySelf();
                        CFightStage.singleton.RunTriggerEvent(triggerEventID);
                    }
                }
                else
                {
                    m_roleIn = false;
                }
            }
		}
	}
	
	public void Init()
	{
        m_navMeshAgent = gameObject.AddComponent<NavMeshAgent>();
		m_navMeshAgent.radius = 0;
        if (monsterMarkID > 0)
        {
            m_checkRole = CFightStage.singleton.GetMonsterRoleByMarkID(monsterMarkID);
        }
        // Falls back to the controlled role when there is no mark ID or no monster carries it.
        // That role may itself be null.
        if (m_checkRole == null)
        {
            m_checkRole = CFightRole.controlRole;
        }
	}
	
	public void DestroySelf()
	{
		Destroy(this.gameObject);
	}

    public static int GetID()
    {
        // This is a post-increment, so the first call returns 0.
        int id = ID++;
        return id;
    }
}
