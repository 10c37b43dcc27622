/*
 * Page shown when the current VIP level's purchases are used up but a higher level allows more. It
 * names the player's current level, the level to reach and the extra purchases. Its pay button
 * opens payment before the owner's OnCancelFunc closes the panel.
 */
using UnityEngine;

public class CommonBuySubNoTimePage : MonoBehaviour
{
	public VoidDelegateEventHandler OnCancelFunc;

	private UILabel m_labelTitle;
	private UILabel m_labelInfo;
	private ExButton m_btnPay;
	
	private void Awake()
	{
		CreateUI();
	}
	
	/// <summary>
	/// nVipLevel and nTimes come from CheckPanelDisplay's scan of the higher VIP levels.
	/// </summary>
	public void Show(int nVipLevel,int nTimes)
	{
		gameObject.SetActive(true);
		
		CreateUI();
		
		m_labelTitle.text = CConfig.CString.FormatStr("comm_buy_no_times_title",CData.playerInfo.nVip);
		m_labelInfo.text = CConfig.CString.FormatStr("comm_buy_no_times_desc",nVipLevel,nTimes);
	}
	
	public void Hidden()
	{
		gameObject.SetActive(false);
	}
	
	private void CreateUI()
	{
		if(m_labelTitle == null)
		{
			m_labelTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();
			m_labelTitle.text = string.Empty;
		}
		
		if(m_labelInfo == null)
		{
			m_labelInfo = transform.FindChild("txtInfo").GetComponent<UILabel>();
			m_labelInfo.text = string.Empty;
		}
		
		if(m_btnPay == null)
		{
			m_btnPay = transform.FindChild("btnPay").GetComponent<ExButton>();
			m_btnPay.onClick.Add(new EventDelegate(OnBtnPayClickEvent));
		}
	}
	
	private void OnBtnPayClickEvent()
	{
		CUIPanelContral.ShowPayPanel();
		
		if(OnCancelFunc != null)
			OnCancelFunc();
	}
}
