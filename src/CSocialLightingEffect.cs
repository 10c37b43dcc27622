/*
 * Destroys the effect object now when the delay is zero, otherwise after that many seconds.
 */
using UnityEngine;

public class CSocialLightingEffect : MonoBehaviour
{
	public void DelayDestroy(float time)
	{
        if (time == 0f)
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(gameObject, time);
        }
	}

    public void OnDestroy()
    {
    }
}
