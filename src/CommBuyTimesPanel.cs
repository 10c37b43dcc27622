/*
 * Confirmation dialog for buying extra uses of a VIP-limited function, driven by CGlobalData
 * fields set before it opens: the config type ID, the count already bought, the tip text, the OK
 * callback and the buy type. UpdateUI runs when LoadUIComplete names this panel and again on each
 * "common_buy_update" event. It caches the price and whether another purchase is allowed, and
 * OnClickOK relies on those cached values. The pay and close buttons are optional in the prefab,
 * so each use of them is null-checked.
 */
using UnityEngine;

public class CommBuyTimesPanel : MonoBehaviour
{
    private GameObject objPanelMain;
    private UILabel uiLabelMoney;
    private UILabel uiLabelStrength;
    private UILabel uiLabelTip;
    private ExButton btnOK;
    private ExButton btnCancel;
    private ExButton btnClose;
    private ExButton btnPay;
    /// <summary>
    /// Price of the next purchase, set by UpdateUI and compared with the player's currency in
    /// OnClickOK.
    /// </summary>
    private int buyCost;
    /// <summary>
    /// Stays true until UpdateUI finds that the purchase count has reached the configured total.
    /// </summary>
    private bool isCanBuy = true;

    void Awake()
    {
        objPanelMain = this.transform.FindChild("PanelMain").gameObject;
        uiLabelMoney = objPanelMain.transform.FindChild("Money").GetComponent<UILabel>();
        uiLabelStrength = objPanelMain.transform.FindChild("Strength").GetComponent<UILabel>();
        uiLabelTip = objPanelMain.transform.FindChild("Tip").GetComponent<UILabel>();
        btnOK = objPanelMain.transform.FindChild("btnOK").GetComponent<ExButton>();
        btnOK.onClick.Add(new EventDelegate(OnClickOK));
        btnCancel = objPanelMain.transform.FindChild("btnCancel").GetComponent<ExButton>();
        btnCancel.onClick.Add(new EventDelegate(OnClickCancel));
        
        Transform btnPayVal = objPanelMain.transform.FindChild("btnPay");
        if(null != btnPayVal)
        {
            btnPay = btnPayVal.GetComponent<ExButton>();
            btnPay.onClick.Add(new EventDelegate(OnBtnPayClick));
        }

        Transform btnCloseVal = objPanelMain.transform.FindChild("btnClose");
        if(null != btnCloseVal)
        {
            btnClose = btnCloseVal.GetComponent<ExButton>();
            btnClose.onClick.Add(new EventDelegate(OnClickCancel));
        }
       
        EventDispatcher.GameWorld.Regist(EventID.LoadUIComplete, OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("common_buy_update", OnCommonBuyUpdate);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist(EventID.LoadUIComplete, OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("common_buy_update", OnCommonBuyUpdate);
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        int nUIResID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIResID == CUIIDDefine.UI_COMMON_BUY_TIMES_PANEL)
        {
            UpdateUI();
        }

        return null;
    }

    private object OnCommonBuyUpdate(object[] objs)
    {
        UpdateUI();
        return null;
    }

    private void UpdateUI()
    {
        CFunConfigUnitConfig config = Utils.GetHeroVipFunConfigUnit(CGlobalData.commonBuyPanelFunConfigTypeID);
        if (config != null)
        {
            int nTotalTimes = config.nFunTimes;
            // The fee is looked up by the number already bought, so it can change from one
            // purchase to the next.
            buyCost = config.GetFunFeeByTimes(CGlobalData.commonBuyPanelBuyTimes);
            // For example, with 10 allowed and 3 bought, isCanBuy is true and the tip shows 7 of
            // 10 left; at 10 bought it turns false.
            isCanBuy = CGlobalData.commonBuyPanelBuyTimes < nTotalTimes;

            // Below the top VIP level, a panel that has a pay button swaps OK for pay once
            // purchases run out, and pay opens the pay panel. At the top level OK always shows.
            if (CData.playerInfo.nVip < CConfig.VIP.GetMaxVIPLevel())
            {
                if (null != btnPay)
                {
                    btnOK.gameObject.SetActive(isCanBuy);
                    btnPay.gameObject.SetActive(!isCanBuy);
                }
            }
            else
            {
                btnOK.gameObject.SetActive(true);
                if (null != btnPay)
                {
                    btnPay.gameObject.SetActive(false);
                }
            }
            uiLabelMoney.text = buyCost.ToString();

            // Three tip strings are chosen by VIP tier (level 0, in between, and max); each takes
            // the remaining and total counts.
            if (CData.playerInfo.nVip < 1)
                uiLabelTip.text = CConfig.CString.FormatStr("buyStrengthTipNoVIP", nTotalTimes - CGlobalData.commonBuyPanelBuyTimes, nTotalTimes);
            else if (CData.playerInfo.nVip < CConfig.VIP.GetMaxVIPLevel())
                uiLabelTip.text = CConfig.CString.FormatStr("buyStrengthTipHasVIP", nTotalTimes - CGlobalData.commonBuyPanelBuyTimes, nTotalTimes);
            else
                uiLabelTip.text = CConfig.CString.FormatStr("buyStrengthTipMaxVIP", nTotalTimes - CGlobalData.commonBuyPanelBuyTimes, nTotalTimes);

            // An empty custom tip falls back to the "comm_one_times" string.
            uiLabelStrength.text = (CGlobalData.commonBuyPanelTimesTip.Length == 0) ? CConfig.CString.GetStr("comm_one_times") : CGlobalData.commonBuyPanelTimesTip;
        }
    }

    private void OnClickOK()
    {
        // When purchases are used up or no callback is set, OK does nothing, except at VIP level
        // exactly 15, where it shows a max-VIP tip.
        if (isCanBuy && CGlobalData.commonBuyPanelFuncOKEvent != null)
        {
            // Without enough currency, the pay tips panel opens and this dialog stays open.
            if (CData.playerInfo.nEMoney >= buyCost)
            {
                CSoundManager.singleton.PlayOKButtonClickEffect();
                CGlobalData.commonBuyPanelFuncOKEvent();
                // Only the once type closes after buying; other types stay open, and a
                // "common_buy_update" event refreshes the counts and price.
                if (CGlobalData.commonBuyType == COMMON_BUY_TYPE.COMMON_BUY_TYPE_ONCE)
                {
                    CloseUI();
                }
            }
            else
            {
                CUIPanelContral.ShowPayTipsPanel(string.Empty);
            }
        }
        else if (CData.playerInfo.nVip == 15)
        {
            CUIPanelContral.ShowTipByKey("vip_buy_times_max_vip");
        }
    }

    private void OnBtnPayClick()
    {
        CUIPanelContral.ShowPayPanel();
        CloseUI();
    }

    private void OnClickCancel()
    {
        CloseUI();
    }

    private void CloseUI()
    {
        CSoundManager.singleton.PlayCancelButtonClickEffect();
        // Every close path, including pay, plays the cancel sound and pops this panel off the UI
        // stack here.
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }
}
