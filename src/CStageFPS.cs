/*
 * Estimates the frame rate as the average of the last ten samples. Each sample covers at least
 * half a second of real time, and frames are counted only while the game is not paused. Start
 * fills every sample with FRAME_RATE_FIGHT, so GetFPS reads 30 until real samples replace those
 * values.
 */
using UnityEngine;

public class CStageFPS : MonoBehaviour {

	public void Start(){
		for (int i = 0; i < MAX_FPS_LIST_AMOUNT; i++) {
			m_fpsList[i] = CStageDefine.FRAME_RATE_FIGHT;
		}
	}
	
	public void Update() {
		if (Time.timeScale > 0) {
			m_fpsFrames ++;
			float timeNow = Time.realtimeSinceStartup;
			if(timeNow > m_fpsLastUpdateTime + m_fpsUpdateIntervalTime) {
				// Example: 16 frames over 0.53 s give about 30.2. The index then wraps, so the
				// oldest sample is overwritten.
				float fps = m_fpsFrames / (timeNow - m_fpsLastUpdateTime);
				m_fpsList[m_fpsIndex] = fps;
				m_fpsIndex ++;
				if(m_fpsIndex >= MAX_FPS_LIST_AMOUNT)
				{
					m_fpsIndex = 0;
				}
				m_fpsFrames = 0;
				m_fpsLastUpdateTime = timeNow;
			}
		}
	}
	
	public float GetFPS(){
		float fps = 0f;
		for (int i = 0; i < MAX_FPS_LIST_AMOUNT; i++) {
			fps += m_fpsList[i];
		}
		return fps / MAX_FPS_LIST_AMOUNT;
	}

	private const int MAX_FPS_LIST_AMOUNT = 10;						// 平均fps的最大数量		
	private int m_fpsFrames = 0;
	private float m_fpsLastUpdateTime = 0f;
	private float m_fpsUpdateIntervalTime = 0.5f;					// 固定间隔时间够小 更新fps
	private int m_fpsIndex = 0;
	private float[] m_fpsList = new float[MAX_FPS_LIST_AMOUNT];		// 计算平均fps
}
