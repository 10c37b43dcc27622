/*
 * Shared click handling for stage objects: OnMouseDown records the press, and subclasses ask
 * CanClick on release and then call ReleaseMouseDown. CanClick refuses clicks over UI and during a
 * newbie guide step whose nSoft is 0.
 */
using UnityEngine;

public class CStageCollider : MonoBehaviour
{
    protected bool m_downFlag = false;
    protected float m_downTime = 0f;


    protected void SaveMouseDown()
    {
        m_downFlag = true;
        m_downTime = Time.time;
    }


    protected void ReleaseMouseDown()
    {
        m_downFlag = false;  
        m_downTime = 0f;  
    }


    //是不为true,则不可以点击
    protected bool CanClick(bool checkDownTime = false)
    {
        if ( UICamera.isOverUI)
            return false;

        CNewbieGuideUnitConfig curStep = CNewbieGuideManager.singleton.GetCurNewbieGuideStep();
        if (curStep != null && curStep.nSoft == 0)
            return false;

        if (checkDownTime)
        {
            // With the time check, a press held for nShowJoystickDelayTime or longer, or no
            // recorded press, does not count as a click.
            if (m_downFlag && (Time.time - m_downTime) < CConfig.Config.nShowJoystickDelayTime)
                return true;
            else
                return false;
        }

        return true;
    }

    public void OnMouseDown()
    {
        SaveMouseDown();
    }
}
