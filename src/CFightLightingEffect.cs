/*
 * Spawned effect object that can be destroyed now or after a delay. On destruction it can spawn a
 * follow-up effect at its last position and rotation, and it reports its id to the stage.
 */
using UnityEngine;

public class CFightLightingEffect : MonoBehaviour
{
	public static int ID = 1;
	
	public int id;
	public long belongRoleID;
	
	private int m_destroyLightingEffect;
	
	public void SetDestroyLightingEffect(int destroyLightingEffect)
	{
		m_destroyLightingEffect = destroyLightingEffect;
	}
	
	public void DelayDestroy(float time)
	{
        if (time == 0)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject, time);
        }
	}
	
	public void DestroySelf()
	{
		Destroy(this.gameObject);
	}
	
	public void OnDestroy()
	{
		if (m_destroyLightingEffect > 0)
		{
			CFightStage.singleton.CreateLightingEffect(m_destroyLightingEffect, transform.position, transform.rotation);
		}
		
		// Only ids above 0 are reported; GetID's counter starts at 1, so every id it issues
		// qualifies.
		if (id > 0)
		{
			CFightStage.singleton.DestroyBelongRoleLightingEffectByID(id);
		}
	}
	
	public static int GetID()
	{
		int id = ID++;
		
		return id;
	}
}
