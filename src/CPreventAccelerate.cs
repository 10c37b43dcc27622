/*
 * Compares how far the system UTC clock and Unity's Time.time advance over each 30-frame window,
 * and raises "preventAccelerate" through EventDispatcher once the clock ratio stays too high for
 * enough consecutive windows. Start opens a window and enables checking, Update counts frames and
 * then runs Check followed by Reset, and Stop disables checking.
 */
using System;
using UnityEngine;

public class CPreventAccelerate : MonoBehaviour {
	private bool m_run = false;
	private float m_startTime = 0;
	private long m_startTSTime = 0;
	private System.DateTime m_basicDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);  
  private int m_nowFrame = 0;
  private int m_checkFrame = 30;
  /// <summary>
  /// Counts consecutive flagged windows; any window that is not flagged sets it back to zero.
  /// </summary>
  private int m_warningCount = 0;

  private void Check() {
    System.TimeSpan ts = System.DateTime.UtcNow - m_basicDate;
    long newTSTime = System.Convert.ToInt64(ts.TotalMilliseconds);

    float tsDeltaTime = (newTSTime - m_startTSTime) * 0.001f;
    float deltaTime = Time.time - m_startTime;

    // The ratio is only tested when the wall clock ran ahead, and a zero game delta is skipped so
    // the division cannot fail; for example, 1.0 s of wall clock against 0.5 s of Time.time gives
    // a scale of 2.
    if ((tsDeltaTime > deltaTime) && (deltaTime != 0)) {
      float scale = tsDeltaTime / deltaTime;
      if (scale > CStageDefine.PREVENT_ACCELERATE_SCALE) {
        m_warningCount += 1;
        if (m_warningCount >= CStageDefine.PREVENT_ACCELERATE_WARNING_TIMES) {
          EventDispatcher.GameWorld.DispatchEvent("preventAccelerate");
        }      
        // Returning here skips the zeroing below, so the count keeps growing; it is not cleared
        // after dispatch either, so every further flagged window fires the event again.
        return;
      }
    }
    m_warningCount = 0;
  }

  public void Update() {
    if (m_run) {
      m_nowFrame += 1;
      if (m_nowFrame >= m_checkFrame) {
        Check();
        Reset();
      }
    }
  }

  	public void Reset() {
  	  m_nowFrame = 0;
  	  m_startTime = Time.time;
	    System.TimeSpan ts = System.DateTime.UtcNow - m_basicDate;
	    m_startTSTime = System.Convert.ToInt64(ts.TotalMilliseconds);
  	}
  	
  	public void Start() {
  		Reset();
  		m_run = true;
      m_warningCount = 0;
  	}

  	public void Stop() {
  		m_run = false;
      m_warningCount = 0;
  	}
}
