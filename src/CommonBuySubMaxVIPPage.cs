/*
 * Page telling the player that no higher VIP level grants more purchases; its only button runs the
 * owner's OnCancelFunc, which closes the panel.
 */
using UnityEngine;

public class CommonBuySubMaxVIPPage : MonoBehaviour
{
	public VoidDelegateEventHandler OnCancelFunc;
	
	private ExButton m_btnOK;
	
	private void Awake()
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
		if(m_btnOK == null)
		{
			m_btnOK = transform.FindChild("btnOK").GetComponent<ExButton>();
			m_btnOK.onClick.Add(new EventDelegate(OnBtnCancelClickEvent));
		}
	}
	
	private void OnBtnCancelClickEvent()
	{
		if(OnCancelFunc != null)
			OnCancelFunc();
	}
}
