using UnityEngine;

/// <summary>
/// A polled timer on game time (Time.time, so it stands still while Time.timeScale is 0). Owners
/// call Startup, then test it from their Update:
/// - TimeOver: true once when the time is up; a one-shot timer then stops (IsActive is false),
///   a repeating one (Startup(t, true)) starts the next round.
/// - ToNextTime: true each time the interval has passed, starting the next round; the timer keeps
///   running.
/// - IsTimeOut: whether the time is up, changing nothing.
/// A timer that was never started or was cleared answers false to all three.
/// </summary>
public class CTimer
{
    private float m_fStartTime = 0f;
    private float m_fInterval = 0f;
    private bool m_bActive = false;
    private bool m_bRepeat = false;

    public void Startup(float fInterval, bool bRepeat = false)
    {
        m_fStartTime = Time.time;
        m_fInterval = fInterval;
        m_bRepeat = bRepeat;
        m_bActive = true;
    }

    public void Clear()
    {
        m_bActive = false;
    }

    public bool IsActive()
    {
        return m_bActive;
    }

    public bool IsTimeOut()
    {
        return m_bActive && Time.time - m_fStartTime >= m_fInterval;
    }

    public bool TimeOver()
    {
        if (!IsTimeOut())
        {
            return false;
        }

        if (m_bRepeat)
        {
            m_fStartTime = Time.time;
        }
        else
        {
            m_bActive = false;
        }

        return true;
    }

    public bool ToNextTime()
    {
        if (!IsTimeOut())
        {
            return false;
        }

        m_fStartTime = Time.time;

        return true;
    }
}
