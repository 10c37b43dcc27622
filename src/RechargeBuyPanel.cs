/*
 * Shows a purchase confirmation dialog for one recharge config. Show stores the config, and
 * OnDialogShowDone lays out a title, an optional description and a state line chosen by the
 * config's type, card type and the player's charge-shop record. The state line may contain the
 * "comm_emoney" text; CalculateIconPos measures where it starts and blanks it out, and
 * SetShopState places an icon sprite over the gap. Confirming dispatches
 * "strRechargeBuyItemConfirm" with the config unless SDK payment is off, and closing only hides
 * the object, so the same instance can be shown again.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

public class RechargeBuyPanel : CBaseDialogPanel 
{
    /// <summary>
    /// Five spaces replace the emoney text so the label keeps a gap where the icon sprite sits.
    /// </summary>
    const string empty = "     ";

    UILabel txtCostTitle;
    UILabel txtShopDesc;
    UILabel txtShopState;
    UILabel m_test;
    GameObject goEMoney;
    ExButton btnOK;
    ExButton btnCancel;
	// 存储配置信息.
	CRechargeUnitConfig m_saveConfig;

    UISprite m_icon;
    string m_target;

    GameObject m_bg1;
    GameObject m_bg2;
    UILabel m_addDesc;

    protected override void OnDialogAwake()
    {
        base.OnDialogAwake();
        m_bg1 = m_goPanel.transform.Find("bg/bg1").gameObject;
        m_bg2 = m_goPanel.transform.Find("bg/bg2").gameObject;
        m_addDesc = m_goPanel.transform.Find("bg/bg1/AddDes").GetComponent<UILabel>();
        txtCostTitle = m_goPanel.transform.FindChild("txtTitle").GetComponent<UILabel>();
        txtShopDesc = m_goPanel.transform.FindChild("txtDesc").GetComponent<UILabel>();
        txtShopDesc.cachedTransform.localPosition = new Vector3(0, 5);
        txtShopState = m_goPanel.transform.FindChild("txtState").GetComponent<UILabel>();
        m_icon = txtShopState.cachedTransform.transform.Find("Icon").GetComponent<UISprite>();
        m_test = txtShopState.cachedTransform.transform.Find("Test").GetComponent<UILabel>();
        goEMoney = m_goPanel.transform.FindChild("sprEMoney").gameObject;
        goEMoney.SetActive(false);
        btnOK = m_goPanel.transform.FindChild("btnOK").GetComponent<ExButton>();
		btnOK.onClick.Add(new EventDelegate(OnBtnOKClick));

        btnCancel = m_goPanel.transform.FindChild("btnCancel").GetComponent<ExButton>();
        btnCancel.onClick.Add(new EventDelegate(OnBtnCancelClick));
    }

	/// <summary>
	/// Clears the labels before storing the new config so nothing from the previous purchase stays
	/// visible.
	/// </summary>
	public void Show(CRechargeUnitConfig rConfig)
    {
        base.gameObject.SetActive(true);
        if (null != txtCostTitle)
        {
            txtCostTitle.text = string.Empty;
        }
        if (null != txtShopDesc)
        {
            txtShopDesc.text = string.Empty;
        }
        if (null != txtShopState)
        {
            SetShopState(string.Empty);
        }

		m_saveConfig = rConfig;
        OnDialogShowDone();
    }
    protected override void OnDialogShowDone()
    {
        txtShopDesc.text = string.Empty;
        SetShopState(string.Empty);
        goEMoney.SetActive(false);
        // Reset on every layout because only the card branch with a positive end time moves the
        // state label up to 30.
        txtShopState.cachedTransform.localPosition = new Vector3(0, 5);
		if (null != m_saveConfig)
		{

            CChargeShopUnitData shopData = CData.playerInfo.GetChargeShopInfoByID(m_saveConfig.nID);
            //Card
            if (m_saveConfig.nType == (int)CHARGE_MONEY_TYPE.CHARGE_MONEY_TYPE_NORMAL && m_saveConfig.nCardType == 1)
            {
                SetBgDes(1);
                txtCostTitle.text = CConfig.CString.FormatStr("recharge_buy_tip_title_ex", m_saveConfig.nPrice, m_saveConfig.strName, m_saveConfig.nEMoneyNew);
                goEMoney.SetActive(true);
                // The EMoney sprite sits right of the title's centre by half the title width plus
                // 25, so a 200-wide title puts it 125 units right and 3 up.
                goEMoney.transform.localPosition = txtCostTitle.transform.localPosition + new Vector3(txtCostTitle.width / 2 + 25, 3, 0);

                if (null != shopData && shopData.nEndTime > 0)
                {
                    txtShopDesc.text = Utils.FormatString("[a2ff00]", CConfig.CString.GetStr("recharge_buy_tip_card"));
                    string strDet = Utils.FormatString("[5fd1ff]", m_saveConfig.strDesc);
                    txtShopState.cachedTransform.localPosition = new Vector3(0, 30);
                    SetShopState(m_saveConfig.strDesc, strDet);
                }
                else
                {
                    string strDet = Utils.FormatString("[5fd1ff]", m_saveConfig.strDesc);
                    SetShopState(m_saveConfig.strDesc, strDet);
                }
            }
            else if (m_saveConfig.nType == (int)CHARGE_MONEY_TYPE.CHARGE_MONEY_TYPE_NORMAL && m_saveConfig.nCardType == 0)  //every day card
            {
                SetBgDes(0);
                txtCostTitle.text = CConfig.CString.FormatStr("recharge_buy_tip_title_ex", m_saveConfig.nPrice, m_saveConfig.strName, m_saveConfig.nEMoneyNew);
                goEMoney.SetActive(true);
                goEMoney.transform.localPosition = txtCostTitle.transform.localPosition + new Vector3(txtCostTitle.width / 2 + 25, 3, 0);
                string strDet = Utils.FormatString("[5fd1ff]", m_saveConfig.strDesc);
                SetShopState(m_saveConfig.strDesc, strDet);
            }
            else
            {
                SetBgDes(2);
                txtCostTitle.text = CConfig.CString.FormatStr("recharge_buy_tip_title", m_saveConfig.nPrice, m_saveConfig.nEMoneyNew);
                goEMoney.SetActive(true);
                goEMoney.transform.localPosition = txtCostTitle.transform.localPosition + new Vector3(txtCostTitle.width / 2 + 25, 3, 0);
                // gift 限购.
                if (null != shopData && shopData.nAmount > 0)
                {
                    SetShopState(string.Empty);
                }
                else
                {
                    string strDet = Utils.FormatString("[5fd1ff]", m_saveConfig.strDesc);
                    SetShopState(m_saveConfig.strDesc, strDet);
                }
            }
		}
    }

    /// <summary>
    /// 1 and 0 show the first background with the month-card or everyday-card text; any other value
    /// shows the second background.
    /// </summary>
    void SetBgDes(int type)
    {
        if (type == 1)
        {
            m_bg2.SetActive(false);
            m_bg1.SetActive(true);
            m_addDesc.text = CConfig.CString.GetStr("recharge_card_month_desc");
        }
        else if (type == 0)
        {
            m_bg2.SetActive(false);
            m_bg1.SetActive(true);
            m_addDesc.text = CConfig.CString.GetStr("recharge_card_everyday_desc");
        }
        else
        {
            m_bg2.SetActive(true);
            m_bg1.SetActive(false);
        }
    }
	/// <summary>
	/// Hides rather than destroys, so Show can reactivate the same instance.
	/// </summary>
	protected override void OnDialogDestroyPanel()
	{
        base.gameObject.SetActive(false);
	}

	void OnBtnOKClick()
	{
		// When SDK payment is off, the tip is shown and the dialog stays open; otherwise the
		// confirm event is sent and the dialog closes. With no config the dialog just closes.
		if (null != m_saveConfig)
        {
            if (!CConfig.Config.IsSDKPayFunOpen())
            {
                CUIPanelContral.ShowTipByKey("strPlatformSDKPayNotOpen");
                return;
            }
            EventDispatcher.GameWorld.DispatchEvent("strRechargeBuyItemConfirm", m_saveConfig);
        }
		DialogDestroyPanel();
	}

	void OnBtnCancelClick()
	{
		DialogDestroyPanel();
	}

    #region 过滤富文本 找出要插入emoney的位置

    /// <summary>
    /// Finds the first occurrence of the emoney text, replaces every occurrence with spaces, then
    /// measures the text before it and the whole text on the hidden m_test label. In a centred
    /// label, x is the prefix width minus half the full width, so widths 120 and 300 give -30. With
    /// no match, the icon goes to y 1000.
    /// </summary>
    private Vector3 CalculateIconPos(string str)
    {
        m_target = CConfig.CString.GetStr("comm_emoney");
		int index = str.IndexOf(m_target, StringComparison.Ordinal);
        if (index > -1)
        {
            str = str.Replace(m_target, empty);
            m_test.text = str.Substring(0, index);
            float emptyW = m_test.printedSize.x;

            m_test.text = str;
            float strW = m_test.printedSize.x;

            return new Vector3(-strW * 0.5f + emptyW, 3);
        }
        return new Vector3(0, 1000);
    }

    /// <summary>
    /// Measures with the plain src text but displays target, which the callers pass as the same
    /// text wrapped in a colour tag. The Replace relies on CalculateIconPos having set m_target
    /// first. An empty src clears the label and moves the icon to the manager's disabled position
    /// without that lookup.
    /// </summary>
    private void SetShopState(string src, string target = "")
    {
        if (src == string.Empty)
        {
            txtShopState.text = string.Empty;
            m_icon.cachedTransform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
            return;
        }
        m_icon.cachedTransform.localPosition = CalculateIconPos(src);
        txtShopState.text = target.Replace(m_target, empty);
    }
    #endregion
}
