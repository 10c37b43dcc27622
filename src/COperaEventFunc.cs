/*
 * Exposes string-parameter event handlers that change the global time scale, start animator states
 * or sounds, and dispatch a game-world event. Handlers that take several values split them on ';'
 * and convert times from integer milliseconds to seconds by multiplying by 0.001. Animator
 * playback is routed through OnPlayAnimator. Parse failures are swallowed, so bad input leaves the
 * current state unchanged.
 */
using UnityEngine;
using System;

public class COperaEventFunc : MonoBehaviour
{
    public void SetTimeScale(string strValue)
    {
        try
        {
            // For example, "500" gives a time scale of 0.5, and "abc" throws and is caught without
            // changing anything.
            float scale = Convert.ToInt32(strValue) * 0.001f;
            OnSetTimeScale(scale, scale);
        }
        catch (System.Exception)
        {
            
        }
    }

    public void PlayAnimator(string strValue)
    {
        string[] aryValue = null;
        aryValue = strValue.Split(';');
        // Expects "childPath;stateName;fadeMs"; input with fewer than three parts is ignored.
        if (aryValue.Length >= 3)
        {
            try
            {
                Transform tfAnimator = transform.FindChild(aryValue[0]);
				if(tfAnimator == null)
				{
					return;
				}
				OnPlayAnimator(tfAnimator, aryValue[1], aryValue[2]);
            }
            catch (System.Exception)
            {

            }
        }
    }

    public void PlayAnimatorByTag(string strValue)
    {
        string[] aryValue = null;
        aryValue = strValue.Split(';');
        if (aryValue.Length >= 3)
        {
            GameObject roleGo = COperaFightEvent.GetGoByTag(this.gameObject, aryValue[0]);
			if(null == roleGo)
			{
				return;
			}
			// The animator is looked for under "Role/animator" first, then directly under
			// "animator".
			Transform tfAnimator = roleGo.transform.FindChild("Role/animator");
            if(null == tfAnimator)
            {
                tfAnimator = roleGo.transform.FindChild("animator");
            }
			if(null == tfAnimator)
			{
				return;
			}
            try
            {
                OnPlayAnimator(tfAnimator, aryValue[1], aryValue[2]);
            }
            catch (System.Exception)
            {

            }
        }
    }
	
	public void PlayQTE()
	{
		EventDispatcher.GameWorld.DispatchEvent("fightDramaShow");
	}
	
	public void PlaySound(string strSound)
	{
		CSoundManager.singleton.PlayStaticEffect(strSound);
	}

    private void OnSetTimeScale(float fValue, float fValueData)
    {
        Time.timeScale = fValue;
    }

	private void OnPlayAnimator(Transform tfAni, string strAniName, string strTime)
	{
		Animator animator = tfAni.gameObject.GetComponent<Animator>();
		if(animator == null)
        {
            return;
        }
        float fAniTime = 0.0f;
        fAniTime = Convert.ToInt32(strTime) * 0.001f;
		// A fade of 1 ms or less, such as "0" or "1", plays the state instantly, while "250"
		// cross-fades over 0.25 s. The Update call applies the change in the same frame.
		if (fAniTime <= 0.001f)
		{
			animator.Play (strAniName);
			animator.Update (Time.deltaTime);
		}
		else 
		{
			animator.CrossFade (strAniName, fAniTime);
            animator.Update(Time.deltaTime);
		}
	}
}
