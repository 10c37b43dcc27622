/*
 * Dialog for buying proactive points, with the fee shown in uiLabelMoney. Awake wires the buttons
 * and the background mask, then subscribes to "LoadUIComplete" and "proactiveBuySuccess", and both
 * of these call UpdateUI. UpdateUI reads the purchase count from CData.buyData and the limit and
 * fee from the hero's VIP function config. It fills the labels, chooses between the OK and pay
 * buttons, and stores the count in nUseTimes, which OnClickOK later passes to the fee check. Every
 * close path goes through CloseUI, which plays the cancel sound and destroys the panel object.
 */
using UnityEngine;
using Network;

public class ProactiveBuyPanel : MonoBehaviour
{
    private GameObject goMainPanel;
    private UILabel uiLabelMoney;
    private UILabel uiLabelStrength;
    private UILabel uiLabelTip;
    private ExButton btnPay;
    private ExButton btnOK;

    /// <summary>
    /// Purchases already used, as last read by UpdateUI. It stays 0 until the first refresh, so a
    /// click on OK before that checks the fee for the first purchase.
    /// </summary>
    private int nUseTimes;

    void Awake()
    {
        goMainPanel = transform.FindChild("MainPanel").gameObject;

        uiLabelMoney = goMainPanel.transform.FindChild("Money").GetComponent<UILabel>();
        uiLabelStrength = goMainPanel.transform.FindChild("Strength").GetComponent<UILabel>();
        uiLabelTip = goMainPanel.transform.FindChild("Tip").GetComponent<UILabel>();

        btnOK = goMainPanel.transform.FindChild("btnOK").GetComponent<ExButton>();
        btnOK.onClick.Add(new EventDelegate(OnClickOK));

        btnPay = goMainPanel.transform.FindChild("btnPay").GetComponent<ExButton>();
        btnPay.onClick.Add( new EventDelegate(OnBtnPayClick));

        ExButton btnCan = goMainPanel.transform.FindChild("btnCancel").GetComponent<ExButton>();
        btnCan.onClick.Add(new EventDelegate(OnClickCancel));

        ExButton btnClose = goMainPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        btnClose.onClick.Add(new EventDelegate(OnClickCancel));

        // Clicking the background mask closes the panel the same way the Cancel and Close buttons
        // do.
        UIEventListener.Get(transform.FindChild("sprMask").gameObject).onClick = OnClickMask;

        // OnDestroy removes both registrations under the same event names and handlers, so the two
        // lists must be changed together.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("proactiveBuySuccess", OnProactiveBuySuccess);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("proactiveBuySuccess", OnProactiveBuySuccess);
    }

    object OnProactiveBuySuccess( params object[] objs)
    {
        // Shows the success tip with the configured recover amount and then redraws the panel,
        // re-reading the purchase count, fee and buttons.
        CUIPanelContral.ShowTipByKey("buy_proactive_success", CConfig.Config.proactiveBuyRecoverValue);
        UpdateUI();
        return null;
    }

    object OnLoadUIComplete(params object[] objs)
    {
        // This event fires for any panel that finishes loading. Only this panel's id triggers the
        // first fill; until then the labels keep their prefab text.
        int id = EventDispatcher.GetParamValue<int>(0, objs);
        if (id != (int)CUIManager.CPanelId.CP_BuyProactivePanel)
            return null;
        
        UpdateUI();
        return null;
    }

    void UpdateUI()
    {
        int nMaxBuyTimes = 0;
        int nFee = 0; // 元宝数量
        nUseTimes = CData.buyData.buyProactiveTimes;

        // If no config entry exists, the limit and fee stay 0, so 0 <= nUseTimes holds and the
        // view falls into the no-times branch.
        CFunConfigUnitConfig funConfigUnit = Utils.GetHeroVipFunConfigUnit((int)CFunConfig.FUNID.FID_BUY_EP);
        if (funConfigUnit != null)
        {
            nMaxBuyTimes = funConfigUnit.nFunTimes;  
            nFee =funConfigUnit.GetFunFeeByTimes(nUseTimes); 
        }

        uiLabelMoney.text = nFee.ToString();

        if (nMaxBuyTimes <= nUseTimes)
        {
            if (CData.playerInfo.nVip < CConfig.VIP.GetMaxVIPLevel())
            {
                CFunConfigUnitConfig funConfigUnit2 = CConfig.FunConfig.GetVipFunConfigUnit((int)CFunConfig.FUNID.FID_BUY_EP, CData.playerInfo.nVip + 1);

                if (funConfigUnit2 != null)
                {
                    // Example: at VIP 3, with 5 of 5 used and VIP 4 allowing 8, the tip gets 5, 4
                    // and 3 more purchases. If the next level has no config, the tip label is left
                    // as it was.
                    uiLabelTip.text = CConfig.CString.FormatStr("buyStrengthTipNoTimes", nUseTimes, CData.playerInfo.nVip + 1, (funConfigUnit2.nFunTimes - nMaxBuyTimes));
                }
            }
            else
            {
                uiLabelTip.text = CConfig.CString.FormatStr("buyStrengthTipOver");
            }
        }
        else
        {
            // Example: with 2 of 5 used, the tip shows 3 of 5 remaining. The key depends on
            // whether the player is VIP 0, below max, or at max.
            if (CData.playerInfo.nVip < 1)
            {
                uiLabelTip.text = CConfig.CString.FormatStr("buyStrengthTipNoVIP", nMaxBuyTimes - nUseTimes, nMaxBuyTimes);
            }
            else if (CData.playerInfo.nVip < CConfig.VIP.GetMaxVIPLevel())
            {
                uiLabelTip.text = CConfig.CString.FormatStr("buyStrengthTipHasVIP", nMaxBuyTimes - nUseTimes, nMaxBuyTimes);
            }
            else
            {
                uiLabelTip.text = CConfig.CString.FormatStr("buyStrengthTipMaxVIP", nMaxBuyTimes - nUseTimes, nMaxBuyTimes);
            }
        }


        // At max VIP, OK is always shown and pay hidden. Below max, OK shows while purchases
        // remain and pay shows once they are used up, e.g. 5 of 5 used hides OK.
        if (CData.playerInfo.nVip >= CConfig.VIP.GetMaxVIPLevel())
        {
            btnOK.gameObject.SetActive(true);

            if (btnPay != null)
            {
                btnPay.gameObject.SetActive(false);
            }
        }
        else
        {
            bool bHasTimes = (nUseTimes < nMaxBuyTimes);

            if (btnPay != null)
            {
                btnOK.gameObject.SetActive(bHasTimes);
                btnPay.gameObject.SetActive(!bHasTimes);
            }
        }
       
        uiLabelStrength.text = CConfig.Config.proactiveBuyRecoverValue.ToString();
    }

    void OnClickOK()
    {
        // When the check fails, the click does nothing further here and the panel stays open.
        if (Utils.CheckHeroVipFunConfigFeeEnough((int)CFunConfig.FUNID.FID_BUY_EP, nUseTimes) == false)
        {
            return;
        }

        //购买精力
        CSoundManager.singleton.PlayOKButtonClickEffect();
        // The panel is not redrawn here; the refresh comes from the proactiveBuySuccess handler.
        CData.playerInfo.BuyProactiveOpt();
    }

    void OnBtnPayClick()
    {
        CUIPanelContral.ShowPayPanel();
        CloseUI();
    }

    void OnClickCancel()
    {
        CloseUI();
    }

    void OnClickMask(GameObject go)
    {
        CloseUI();
    }

    private void CloseUI()
    {
        CSoundManager.singleton.PlayCancelButtonClickEffect();
        CUIManager.singleton.DestroyUI(gameObject);
    }
}
