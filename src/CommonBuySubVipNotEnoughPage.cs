/*
 * A page with a single pay button; clicking it opens the pay panel and then invokes OnCancelFunc
 * so the owner can dismiss the page. The button is bound once, whether CreateUI is reached through
 * Awake or Show.
 */
using UnityEngine;

public class CommonBuySubVipNotEnoughPage : MonoBehaviour
{
	public VoidDelegateEventHandler OnCancelFunc;

	private ExButton m_btnPay;
	
	void Awake()
	{
		CreateUI();
	}
	
	public void Show()
	{
		CreateUI();
		gameObject.SetActive(true);
	}
	public void Hidden()
	{
		gameObject.SetActive(false);
	}
	
	private void CreateUI()
	{
		if (m_btnPay == null)
		{
			m_btnPay = transform.FindChild("btnPay").GetComponent<ExButton>();
			m_btnPay.onClick.Add(new EventDelegate(OnBtnPayClickEvent));
		}
	}
	private void OnBtnPayClickEvent()
	{
		CUIPanelContral.ShowPayPanel();
		if (OnCancelFunc != null)
		{
			OnCancelFunc();
		}
	}
}
