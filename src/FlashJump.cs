/*
 * Bobs the object between its starting local position and that position offset by (xJump, yJump),
 * 0.5 s per leg. The two handlers schedule each other through Invoke.
 */
using UnityEngine;

public class FlashJump : MonoBehaviour {

	public int xJump = 0;
	
	public int yJump = 15;

	private Vector3 pBase = Vector3.zero;
	// Use this for initialization
	void Awake () 
	{
		// Cached before Start, so Run and Stop can snap the object back to it.
		pBase = this.transform.localPosition;
	}
	// Use this for initialization
	void Start () 
	{
		Run();
	}
	
	private void OnSubComplete(){
		TweenPosition tprt=TweenPosition.Begin(this.gameObject,0.5f,pBase);
		Invoke("OnAddComplete",0.5f); //延时0.5f 在调用方法
	}
	
	private void OnAddComplete(){
		TweenPosition tprt=TweenPosition.Begin(this.gameObject,0.5f,new Vector3(pBase.x + xJump,pBase.y + yJump,pBase.z));
		Invoke("OnSubComplete",0.5f); //延时0.5f 在调用方法
	}
	
	//开始
	public void Run()
	{
		this.transform.localPosition = pBase;
		OnAddComplete();
	}
	//停止
	public void Stop()
	{
		// Cancels the pending Invoke step, which ends the loop.
		CancelInvoke();
		this.transform.localPosition = pBase;
	}
	
	
}
