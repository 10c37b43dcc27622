/*
 * After Run, shifts the object 3 units down and up in turn. Each step starts the next from the
 * onComplete callback of a 0.15 s iTween ScaleTo, and both legs target a scale of one.
 */
using UnityEngine;

public class FlashMove : MonoBehaviour {
	
	private void OnSubComplete(){
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",Vector3.one,"time",0.15f,"onComplete","OnAddComplete"));
		Vector3 v = this.transform.localPosition;
		v.y += 3;

		this.transform.localPosition = v;
	}
	
	private void OnAddComplete(){
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",Vector3.one,"time",0.15f,"onComplete","OnSubComplete"));
		Vector3 v = this.transform.localPosition;
		v.y -= 3;

		this.transform.localPosition = v;
	}
	
	public void Run(){
		OnAddComplete();
	}
}
