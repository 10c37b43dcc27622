/*
 * Pulses the object's alpha between 0.5 and 1 without end, 0.5 s per half. The two handlers
 * schedule each other through Invoke, and nothing here stops the cycle.
 */
using UnityEngine;

public class FlashAlpha : MonoBehaviour {

	public bool autoRun = false;
	// Use this for initialization
	void Start () 
	{
		if(autoRun)
		{
			Run();
		}
	}
	
	private void OnSubComplete(){
		
		TweenAlpha.Begin(this.gameObject,0.5f,1f); //渐显
		Invoke( "OnAddComplete",0.5f);
	}
	private void OnAddComplete(){
		TweenAlpha.Begin(this.gameObject,0.5f,0.5f); //渐隐
		Invoke("OnSubComplete",0.5f); //延时0.5f 在调用方法
	}
	public void Run(){
		OnAddComplete();
	}
}
