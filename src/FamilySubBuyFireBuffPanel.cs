/*
 * Popup for buying the family fire buff. Awake binds labels and buttons by path, then fills them
 * once with the configured cost and buff percentage. Depending on whether the player's EMoney
 * covers the cost, either the confirm or the pay button is made visible by alpha. Pay, confirm,
 * close and cancel all end by destroying the popup through CUIManager.
 */
using UnityEngine;

public class FamilySubBuyFireBuffPanel : MonoBehaviour
{
	private UILabel m_labelMoney;
	private UILabel m_labelBuff;
	private UISprite m_spriteBtnPay;
	private UIWidget m_spriteBtnOK;
	private UISprite m_spriteMask;

	private void Awake()
	{
		Utils.AttachComponentByPath<UILabel>(ref m_labelMoney, transform, "LabelMoney");
		Utils.AttachComponentByPath<UILabel>(ref m_labelBuff, transform, "LabelBuff");
		Utils.AttachComponentByPath<UISprite>(ref m_spriteBtnPay, transform, "btnPay");
		Utils.AttachComponentByPath<UIWidget>(ref m_spriteBtnOK, transform, "btnOK");
		Utils.AttachComponentByPath<UISprite>(ref m_spriteMask, transform, "SpriteMask");

		Utils.UIOnClick(gameObject, "btnPay", OnClickBtnPay);
		Utils.UIOnClick(gameObject, "btnOK", OnClickBtnOK);
		Utils.UIOnClick(gameObject, "btnClose", OnClickMask);
		Utils.UIOnClick(gameObject, "btnCancel", OnClickMask);

		// UpdateUI runs only here, so a balance change while the popup is open does not swap the
		// buttons.
		UpdateUI();
	}

	private void UpdateUI()
	{
		m_labelMoney.text = CConfig.Config.nFamilyFireBuffCost.ToString();
		m_labelBuff.text = Utils.GetPercentText(CConfig.Config.nFamilyFireBuffAdd);

		// An exactly equal balance counts as enough; for example, a cost of 50 with 50 EMoney
		// shows the confirm button.
		if(CData.playerInfo.nEMoney >= CConfig.Config.nFamilyFireBuffCost)
		{
			m_spriteBtnOK.alpha = 1f;
			m_spriteBtnPay.alpha = 0f;	
		}
		else
		{
			m_spriteBtnOK.alpha = 0f;
			m_spriteBtnPay.alpha = 1f;
		}
	}

	private void OnClickBtnPay(GameObject go)
	{
		CUIPanelContral.ShowPayPanel();
		CloseUI();
	}

	private void OnClickBtnOK(GameObject go)
	{
		CData.corps.BuyCorpFireBuff();
		CloseUI();
	}

	private void OnClickMask(GameObject go)
	{
		CloseUI();
	}

	private void CloseUI()
	{
		CUIManager.singleton.DestroyUI(gameObject, false);
	}
}
