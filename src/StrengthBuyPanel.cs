/*
 * Dialog for buying strength with the fee from the hero's VIP function config. It follows the same
 * flow as the proactive-point purchase panel: "LoadUIComplete" for this panel and
 * "strengthBuySuccess" both trigger UpdateUI. UpdateUI caches the purchase count in nUseTimes and
 * sets the fee, tip and buttons. The shown gain is the configured recover value multiplied by the
 * activity factor for buying time. OnClickOK checks the fee and the strength cap before sending
 * the purchase; the redraw comes only from the success event.
 */
using UnityEngine;
using Network;

public class StrengthBuyPanel : MonoBehaviour
{
    private GameObject goMainPanel;
    private UILabel uiLabelMoney;
    private UILabel uiLabelStrength;
    private UILabel uiLabelTip;
    private ExButton btnPay;
    private ExButton btnOK;

    /// <summary>
    /// Purchases already used, set by UpdateUI and passed to the fee check in OnClickOK. It is 0
    /// before the first refresh.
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

        UIEventListener.Get(transform.FindChild("sprMask").gameObject).onClick = OnClickMask;


         EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
         EventDispatcher.GameWorld.Regist("strengthBuySuccess", OnStrengthBuySuccess);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
         EventDispatcher.GameWorld.UnRegist("strengthBuySuccess", OnStrengthBuySuccess);
    }

    object OnStrengthBuySuccess( params object[] objs)
    {
        // The tip uses the boosted amount. Example: recover value 120 with a factor of 2 reports
        // 240.
        float fStrength = CConfig.Config.strengthBuyRecoverValue * CConfig.ActivityType.GetCopyDoubleAward((int)CActivity_Type.ACTIVITY_TYPE.ACTIVITY_TYPE_BUY_TIME);
        CUIPanelContral.ShowTipByKey("buy_strength_success", fStrength);
        UpdateUI();
        return null;
    }

    object OnLoadUIComplete(params object[] objs)
    {
        int id = EventDispatcher.GetParamValue<int>(0, objs);
        // Only the load event for this panel fills it; other panels' loads are ignored.
        if (id != (int)CUIManager.CPanelId.CP_BuyStrenthPanel)
            return null;
        
        UpdateUI();
        return null;
    }

    void UpdateUI()
    {


        int nMaxBuyTimes = 0;
        int nFee = 0; // 元宝数量
        // If the function config is missing, limit and fee stay 0 and the no-times branch below is
        // taken.
        nUseTimes = CData.buyData.buyStrenthTimes;

        CFunConfigUnitConfig funConfigUnit = Utils.GetHeroVipFunConfigUnit((int)CFunConfig.FUNID.FID_BUY_STRENGTH);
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
                CFunConfigUnitConfig funConfigUnit2 = CConfig.FunConfig.GetVipFunConfigUnit((int)CFunConfig.FUNID.FID_BUY_STRENGTH, CData.playerInfo.nVip + 1);

                if (funConfigUnit2 != null)
                {
                    // Example: at VIP 2, with 4 of 4 used and VIP 3 allowing 6, the tip gets 4, 3
                    // and 2 extra purchases. If the next level has no config, the tip is left
                    // unchanged.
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


        // At max VIP the pay button is never offered. Below max, OK and pay swap depending on
        // whether purchases remain.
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
       
        // Uses the same multiplied value as the success tip, so the label matches what the tip
        // reports.
        float fStrength = CConfig.Config.strengthBuyRecoverValue * CConfig.ActivityType.GetCopyDoubleAward((int)CActivity_Type.ACTIVITY_TYPE.ACTIVITY_TYPE_BUY_TIME);
        uiLabelStrength.text = fStrength.ToString();
    }

    void OnClickOK()
    {
        // Unlike the proactive panel, a failed fee check also closes this dialog, without the
        // cancel sound.
        if (Utils.CheckHeroVipFunConfigFeeEnough((int)CFunConfig.FUNID.FID_BUY_STRENGTH, nUseTimes) == false)
        {
            CUIManager.singleton.DestroyUI(this.gameObject);
            return;
        }
        
        // At or above the hard strength cap, the purchase is refused with a tip and the dialog
        // stays open.
        if (CData.playerInfo.nStrength >= CConfig.Config.strengthMaxLimit)
        {
            CUIPanelContral.ShowTipByKey("err_buy_strength_max");
            return;
        }

        //购买体力
        CSoundManager.singleton.PlayOKButtonClickEffect();
        // No redraw here; OnStrengthBuySuccess refreshes the counts when the success event
        // arrives.
        CData.playerInfo.BuyStrenthOpt();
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
