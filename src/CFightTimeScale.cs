/*
 * Switches Unity's global Time.timeScale between a stored normal speed, a full stop (0) and a
 * slowed fight-over speed. ChangeNormalTimeScale only stores the value, which takes effect on the
 * next SetTimeScaleNormal or SetTimeScaleFightOver call.
 */
using UnityEngine;

public class CFightTimeScale
{
    private float m_stopTimeScale = 0;
    private float m_normalTimeScale = 1;

    public CFightTimeScale()
    {
    }

    public void ChangeNormalTimeScale(float scale)
    {
        m_normalTimeScale = scale;
    }

    public void SetTimeScaleNormal()
    {
        Time.timeScale = m_normalTimeScale;
    }

    public void SetTimeScaleStop()
    {
        Time.timeScale = m_stopTimeScale;
    }

    public void SetTimeScaleFightOver()
    {
        // The fight-over speed is relative to the current normal speed, so changing the normal
        // speed also changes this one.
        Time.timeScale = m_normalTimeScale*CStageDefine.FIGHT_OVER_TIME_SCALE;
    }
}
