/*
 * Floating text. Play sets the label, then the object rises 60 units over 0.5 s and fades out.
 * When a tween finishes, RemoveSelf destroys the object. CreateUI runs from Awake and again on
 * each Play. It adds the TweenAlpha and TweenPosition components only if they are missing, and it
 * bases the rise on the current position.
 */
using UnityEngine;

public class UIFlyText : MonoBehaviour {
	private UILabel m_labelValue;
	private Vector3 m_posBase = Vector3.zero;
	
	private void Awake()
	{
		CreateUI();
	}
	
	public void Play(string strInfo)
	{
		CreateUI();
		m_labelValue.text = strInfo;
		TweenAlpha tmpAlpha = this.GetComponent<TweenAlpha>();
		if(tmpAlpha != null)
		{
			tmpAlpha.enabled = true;
			tmpAlpha.PlayForward ();
		}
		TweenPosition tmpPosition = this.GetComponent<TweenPosition>();
		if(tmpPosition != null)
		{
			tmpPosition.enabled = false;
			tmpPosition.PlayForward ();
		}
	}
	
	public void RemoveSelf()
	{
		if(this.gameObject != null)
		{
			Destroy(this.gameObject);
		}
	}
	
	private void CreateUI()
	{
		if(m_labelValue == null)
		{
			m_labelValue = this.GetComponent<UILabel>();
			m_labelValue.text = string.Empty;
		}
		
		// Recorded on every call, and the position tween endpoints are refreshed from it each time.
		m_posBase = this.transform.localPosition;
		
		TweenAlpha tmpAlpha = this.GetComponent<TweenAlpha>(); 
		if(tmpAlpha == null)
		{
			tmpAlpha = this.gameObject.AddComponent<TweenAlpha>();
			
			tmpAlpha.duration = 0.2f;
			tmpAlpha.delay = 0.3f;
			tmpAlpha.from = 1;
			// After a 0.3 s delay, fades from 1 to 0.01 over 0.2 s, ending at 0.5 s like the
			// position tween.
			tmpAlpha.to = 0.01f;
			tmpAlpha.onFinished.Clear();
			tmpAlpha.onFinished.Add(new EventDelegate(RemoveSelf));
		}
		if(tmpAlpha != null)
		{
			tmpAlpha.enabled = false;
		}
		
		TweenPosition tmpPosition = this.GetComponent<TweenPosition>(); 
		if(tmpPosition == null)
		{
			
			tmpPosition = this.gameObject.AddComponent<TweenPosition>();
			tmpPosition.duration = 0.5f;
			tmpPosition.from = m_posBase;
			tmpPosition.to = m_posBase + new Vector3(0,60,0);
		}
		if(tmpPosition != null)
		{
			tmpPosition.enabled = false;
			tmpPosition.from = m_posBase;
			tmpPosition.to = m_posBase + new Vector3(0,60,0);
			// Cleared before adding, so repeated CreateUI calls leave one RemoveSelf callback on
			// the position tween.
			tmpPosition.onFinished.Clear();
			tmpPosition.onFinished.Add(new EventDelegate(RemoveSelf));
		}
	}
}
