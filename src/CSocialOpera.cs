/*
 * Holds at most one opera trigger for the social scene. Init creates the newbie trigger only
 * during the newbie guide drama, and only when the trigger's configured map is the current map.
 * RunOpera passes this instance to the trigger and drops the trigger once it returns false.
 * SetPauseEndTime and Update delay the next RunOpera until Time.time reaches the given moment.
 */
using UnityEngine;

public class CSocialOpera {
	private CSocialOperaTrigger m_currentTigger;
	private float m_pauseEndTime;

	public CSocialOpera()
	{
	}

	~CSocialOpera()
	{
	}

	public void Clear()
	{
	}

	private void SetNewbieStartOpera()
	{
	    int newbieSocialOperaTigger = CConfig.Config.GetNewbieSocialOperaTigger();
	    // A non-positive ID means no newbie trigger is configured, so nothing is created.
	    if (newbieSocialOperaTigger > 0)
	    {
	        CWorldEventTriggerUnitConfig data = CConfig.WorldEventTrigger.GetData(newbieSocialOperaTigger);
	        if (data != null && data.nTiggerMap == CData.social.GetCurrentMapID())
	        {
	            this.m_currentTigger = new CSocialOperaTrigger();
	            this.m_currentTigger.eventID = data.nEvent;
	            this.m_currentTigger.Init(newbieSocialOperaTigger);
	        }
	    }
	}
	public void Update()
	{
	    // An end time of zero means no pause is pending. The field is cleared before RunOpera, so
	    // each pause fires only once.
	    if (this.m_pauseEndTime > 0f && UnityEngine.Time.time >= this.m_pauseEndTime)
	    {
	        this.m_pauseEndTime = 0f;
	        this.RunOpera();
	    }
	}

	public void Init()
	{
	    if (CNewbieGuideManager.singleton.IsInNewbieGuideDrama())
	    {
	        this.SetNewbieStartOpera();
	    }
	}

	public bool HaveOpera()
	{
	    return this.m_currentTigger != null && this.m_currentTigger.HaveOpera();
	}

	public void SetPauseEndTime(float fTime)
	{
	    this.m_pauseEndTime = fTime;
	}

	public void RunOpera()
	{
	    if (this.m_currentTigger != null && !this.m_currentTigger.RunOpera(this))
	    {
	        this.m_currentTigger = null;
	    }
	}

	public bool IsOperaRun()
	{
	    return this.m_currentTigger != null && this.m_currentTigger.HaveOpera();
	}
}
