/*
 * After Run, spins the object around its local Z axis by speed degrees per frame, not scaled by
 * frame time.
 */
using UnityEngine;

public class FlashRotation : MonoBehaviour {
	public bool autoRun = false;
		
	bool m_isPlayMovie = false;
	
	float zNow = 0;
	
	
	
	public float speed = 1.0f;
	
	// Use this for initialization
	void Start () 
	{
		if(autoRun)
		{
			Run();
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		if(m_isPlayMovie == true)
		{
			Vector3 vRotation = this.transform.localEulerAngles;
			zNow -= this.speed;
			// Keeps zNow within 180..540. Starting from 0 with speed 1, the first frame gives -1 +
			// 360 = 359.
			if(zNow < 180)
			{
				zNow += 360;
			}
			this.transform.localEulerAngles = new Vector3(vRotation.x,vRotation.y,zNow);
		}
	}
	
	public void Run(){
		m_isPlayMovie = true;
		zNow = 0;
	}
}
