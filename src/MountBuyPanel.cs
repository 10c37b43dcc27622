/*
 * Confirmation dialog for buying a mount. The price and mount come from
 * CGlobalData.listCommonNormalBuyMessageParamData: index 0 is the cost type, 1 is the amount and 2
 * is the mount ID. The message text comes from CGlobalData.strCommonNormalBuyContent. OK checks
 * the matching currency and sends the purchase or shows a shortage tip. Every button ends in
 * CloseUI.
 */
using UnityEngine;

public class MountBuyPanel : MonoBehaviour 
{
    GameObject goMainPanel;
	UILabel uiLabelContent;
    UILabel uiLabelCostValue;
    UISprite sprIcon;
    ExButton btnPay;
	ExButton btnOK;

	#region MonoBehaviour

	void Awake()
	{
        goMainPanel = transform.FindChild("PanelMain").gameObject;
		uiLabelContent = goMainPanel.transform.FindChild("Content").GetComponent<UILabel>();
		uiLabelCostValue = goMainPanel.transform.FindChild("value").GetComponent<UILabel>();
        sprIcon = goMainPanel.transform.FindChild("Icon").GetComponent<UISprite>();
		btnOK = goMainPanel.transform.FindChild("btnOK").GetComponent<ExButton>();
        btnOK.onClick.Add(new EventDelegate(OnClickOK));
        btnPay = goMainPanel.transform.FindChild("btnPay").GetComponent<ExButton>();
        btnPay.onClick.Add(new EventDelegate(OnBtnPayClick));
        // The pay button is wired up but hidden at start.
        btnPay.gameObject.SetActive(false);
		ExButton btnCancel = goMainPanel.transform.FindChild ("btnCancel").GetComponent<ExButton> ();
		btnCancel.onClick.Add(new EventDelegate(OnClickCancel));
		ExButton btnClose = goMainPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
		btnClose.onClick.Add(new EventDelegate(OnClickCancel));

		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
	}
	#endregion

    #region call back
    object OnLoadUIComplete(params object[] objs)
    {
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIPanelID == CUIIDDefine.UI_MOUNT_BUY_PANEL)
        {
            UpdateUI();
            return null;
        }
        return null;
    }

    void UpdateUI()
    {
        uiLabelContent.text = CGlobalData.strCommonNormalBuyContent;

        int nCostType = CGlobalData.listCommonNormalBuyMessageParamData[0];
        // Cost type 1 uses one icon; every other value uses the other.
        if (nCostType == 1)
        {
            sprIcon.spriteName = "sIcon4";
        }
        else
        {
            sprIcon.spriteName = "sIcon3";
        }

        int nCostValue = CGlobalData.listCommonNormalBuyMessageParamData[1];
        uiLabelCostValue.text = nCostValue.ToString();

    }

	/// <summary>
	/// 确定按钮回调
	/// </summary>
    void OnClickOK()
    {
        CSoundManager.singleton.PlayOKButtonClickEffect();
        int nCostType = CGlobalData.listCommonNormalBuyMessageParamData[0];
        int nCostValue = CGlobalData.listCommonNormalBuyMessageParamData[1];
        int nMountID = CGlobalData.listCommonNormalBuyMessageParamData[2];
        int nCurValue = 0;
        string strMoneyKey = string.Empty;
        // Cost type 1 is checked against nEMoney and every other type against nMoney, matching the
        // icon choice in UpdateUI.
        if (nCostType == 1)
        {
            nCurValue = CData.playerInfo.nEMoney;
            strMoneyKey = "emoneyNotEnough";
        }
        else
        {
            nCurValue = CData.playerInfo.nMoney;
            strMoneyKey = "moneyNotEnough";
        }
        // An exact balance is enough: equal values pass the check.
        if(nCurValue >= nCostValue)
        {
            CData.mount.SendMsgToGetTheMount(nMountID);
        }
        else
        {
            CUIPanelContral.ShowTipByKey(strMoneyKey);
        }
        // The dialog closes whether or not the purchase was sent, and CloseUI plays the cancel
        // sound after the OK sound.
        CloseUI();
    }

    void OnBtnPayClick()
    {
        CUIPanelContral.ShowPayPanel();
        CloseUI();
    }

	/// <summary>
	/// 取消按钮回调
	/// </summary>
	void OnClickCancel()
	{
		CloseUI();
	}

	/// <summary>
	/// 关闭窗口
	/// </summary>
	void CloseUI()
	{
        CSoundManager.singleton.PlayCancelButtonClickEffect();
		CUIManager.singleton.DestroyUI(gameObject);
	}

	#endregion

}
