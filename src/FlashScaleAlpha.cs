/*
 * Pulses the object between baseScale at full alpha and endScale at 0.8 alpha, 0.15 s per half.
 * Each iTween ScaleTo's onComplete calls the other handler, and the alpha tween runs alongside on
 * the same timing.
 */
using UnityEngine;

public class FlashScaleAlpha : MonoBehaviour {
	
	public bool autoRun = false;
	
	public float baseScale = 1.0f;
	
	public float endScale =  1.05f;
	
	void Start () 
	{
		if(autoRun)
		{
			Run();
		}
	}
	
	private void OnSubComplete(){
		
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",new Vector3(baseScale,baseScale,baseScale),"time",0.15f,"onComplete","OnAddComplete"));
		TweenAlpha.Begin(this.gameObject,0.15f,1f);
	}
	
	private void OnAddComplete(){
		
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",new Vector3(endScale,endScale,endScale),"time",0.15f,"onComplete","OnSubComplete"));
		TweenAlpha.Begin(this.gameObject,0.15f,0.8f);
	}
	
	public void Run(){
		OnAddComplete();
	}
}
