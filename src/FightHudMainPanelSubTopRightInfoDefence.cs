/*
 * Shows the defence step counter in the top-right HUD. Awake finds the two child labels. After
 * UpdateUI starts a 0.5s CTimer, Update redraws each time the timer reports its next tick.
 */
using UnityEngine;

public class FightHudMainPanelSubTopRightInfoDefence : MonoBehaviour 
{
    private UILabel m_labelTotalCount;
    private UILabel m_labelNextLeftTime;

    private CTimer timerUpdate = new CTimer();

	void Awake() 
    {
        m_labelTotalCount = transform.FindChild("TotalCount").GetComponent<UILabel>();
        m_labelNextLeftTime = transform.FindChild("NextLeftTime").GetComponent<UILabel>();
	}

    /// <summary>
    /// Starts the refresh timer and draws right away; the top-right info panel calls this only for
    /// battle types 2 or 3.
    /// </summary>
    public void UpdateUI()
    {
        timerUpdate.Startup(0.5f);
        UpdateInfo();
    }


    private void UpdateInfo()
    {
        int nCount = CFightStage.singleton.currentStep;
        int nMax = CFightStage.singleton.maxStep;

        // Clamps the step into 1..nMax, so 0 of 5 shows as 1 and 7 of 5 shows as 5.
        nCount = nCount < 1 ? 1 : nCount;
        nCount = nCount > nMax ? nMax : nCount;
        m_labelTotalCount.text = CConfig.CString.FormatStr("fightDefenceTimes", nCount, nMax);
        
        if (nCount >= nMax)
        {
            m_labelNextLeftTime.text = CConfig.CString.GetStr("fightDefenceLastStep");
        }
        else
        {
            m_labelNextLeftTime.text = CConfig.CString.FormatStr("fightDefenceNextTime", 0, 0);            
        }
        m_labelNextLeftTime.text = string.Empty;
    }

	void Update () 
    {
        if (timerUpdate.ToNextTime())
        {
            UpdateInfo();
        }
	}
}
