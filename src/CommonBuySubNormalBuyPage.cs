/*
 * Shows a buy confirmation page whose text and total cost come from the shared CGlobalData buy
 * state. If the player's nEMoney covers that cost it offers a buy button, otherwise a pay button.
 * CreateUI binds the child widgets and their click handlers once, so Awake and Show can both call
 * it safely. Cancel, pay and the handled buy case all end by invoking OnCancelFunc, which the
 * owner supplies to dismiss the page.
 */
using Network;
using UnityEngine;

public class CommonBuySubNormalBuyPage : MonoBehaviour
{
	public VoidDelegateEventHandler OnCancelFunc;

	private UILabel m_labelInfo;
	private UIImageItemObject m_costObject;
	private ExButton m_btnBuy;
	private ExButton m_btnCancel;
	private ExButton m_btnPay;

	void Awake()
	{
		CreateUI();
	}

	/// <summary>
	/// ResetPosition runs only when the page goes from hidden to shown, so calling Show while the
	/// page is already active updates the content without clearing it first.
	/// </summary>
	public void Show()
	{
		CreateUI();
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
			ResetPosition();
		}
		// The description key is a fixed prefix plus the panel type's integer value, so each buy
		// type needs its own string entry.
		string tmpKey = "comm_buy_type_desc_" + (int)CGlobalData.nowCommBuyPanelType;
		
		Vector3 tmpOldLabelPos = m_labelInfo.transform.localPosition;
		m_labelInfo.text = CConfig.CString.FormatStr(tmpKey);
		Vector3 tmpOldCostLabelPos = m_costObject.transform.localPosition;
		m_costObject.gameObject.SetActive(true);
		m_costObject.SetItemType(2, CGlobalData.nowCommBuyNormalTotalCost, string.Empty);
		// Centers the label and cost pair. The cost is placed 20 units right of the label's width,
		// and the label is shifted left by half their combined width plus 10. For example, a
		// 200-wide label and a 60-wide cost put the cost at x=220 and the label at x=-140. The
		// label text is set above so that its width is current when read here.
		m_costObject.transform.localPosition = new Vector3(m_labelInfo.width + 20, tmpOldCostLabelPos.y, tmpOldCostLabelPos.z);
		m_labelInfo.transform.localPosition = new Vector3(-(m_labelInfo.width + m_costObject.objWidth) / 2 - 10, tmpOldLabelPos.y, tmpOldLabelPos.z);
		m_btnCancel.gameObject.SetActive(true);
		// A balance exactly equal to the cost counts as affordable.
		if (CData.playerInfo.nEMoney >= CGlobalData.nowCommBuyNormalTotalCost)
		{
			m_costObject.SetAmountColor(CommonDefine.COL_FONT_TIP);
			m_btnBuy.gameObject.SetActive(true);
			m_btnPay.gameObject.SetActive(false);
		}
		else
		{
			m_costObject.SetAmountColor(CommonDefine.COL_FONT_WARRING);
			m_btnBuy.gameObject.SetActive(false);
			m_btnPay.gameObject.SetActive(true);
		}
	}

	public void Hidden()
	{
		gameObject.SetActive(false);
	}

	private void CreateUI()
	{
		if (m_labelInfo == null)
		{
			m_labelInfo = transform.FindChild("txtInfo").GetComponent<UILabel>();
			m_labelInfo.text = string.Empty;
		}
		if (m_costObject == null)
		{
			m_costObject = transform.FindChild("txtInfo/UICost").GetComponent<UIImageItemObject>();
			m_costObject.gameObject.SetActive(false);
		}
		if (m_btnBuy == null)
		{
			m_btnBuy = transform.FindChild("btnOK").GetComponent<ExButton>();
			m_btnBuy.onClick.Add(new EventDelegate(OnBtnBuyClickEvent));
			m_btnBuy.gameObject.SetActive(false);
		}
		if (m_btnCancel == null)
		{
			m_btnCancel = transform.FindChild("btnCancel").GetComponent<ExButton>();
			m_btnCancel.onClick.Add(new EventDelegate(OnBtnCancelClickEvent));
			m_btnCancel.gameObject.SetActive(false);
		}
		if (m_btnPay == null)
		{
			m_btnPay = transform.FindChild("btnPay").GetComponent<ExButton>();
			m_btnPay.onClick.Add(new EventDelegate(OnBtnPayClickEvent));
			m_btnPay.gameObject.SetActive(false);
		}
	}

	private void ResetPosition()
	{
		m_labelInfo.text = string.Empty;
		m_btnBuy.gameObject.SetActive(false);
		m_btnCancel.gameObject.SetActive(false);
		m_btnPay.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only the BUY_EQUIP_BREACH_METATABLES panel type is handled; for any other type the click
	/// runs no callback and does not close the page.
	/// </summary>
	private void OnBtnBuyClickEvent()
	{
		switch (CGlobalData.nowCommBuyPanelType)
		{
		case CommonDefine.COMM_BUY_TYPE.BUY_EQUIP_BREACH_METATABLES:
			if (CGlobalData.nowCommBuyPanelOKFunc != null)
			{
				// The confirm action runs before the cancel callback dismisses the page.
				CGlobalData.nowCommBuyPanelOKFunc();
			}
			OnBtnCancelClickEvent();
			break;
		}
	}

	private void OnBtnCancelClickEvent()
	{
		if (OnCancelFunc != null)
		{
			OnCancelFunc();
		}
	}

	/// <summary>
	/// Opens the pay panel, then runs the cancel callback so this page is dismissed.
	/// </summary>
	private void OnBtnPayClickEvent()
	{
		CUIPanelContral.ShowPayPanel();
		OnBtnCancelClickEvent();
	}
}
