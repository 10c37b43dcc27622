/*
 * Drives the talent point purchase dialog: the player buys a fixed number of talent points per
 * purchase, and the fee and the purchase limit come from VIP function config. Awake caches the
 * labels and buttons and subscribes to three dispatcher events. A LoadUIComplete event for this
 * panel's ID, or a usage sync event, reloads the used-purchase count and redraws through UpdateUI.
 * UpdateUI picks the tip text and whether OK or Pay is shown. OK passes a fee check, then asks
 * CData.role to buy, and a success event shows a tip.
 */
using UnityEngine;


public class TalentPointBuyPanel : MonoBehaviour
{
    private GameObject goMainPanel;
    private UITexture m_imgPoint;
    private UILabel uiLabelMoney;
    private UILabel uiLabelStrength;
    private UILabel uiLabelTip;
    private ExButton btnPay;
    private ExButton btnOK;
    /// <summary>
    /// Purchases already used. OnUpdateStrengthTimes reloads it from player data, and both UpdateUI
    /// and the fee check in OnClickOK read it.
    /// </summary>
    private int nUseTimes;

    private void Awake()
    {
        goMainPanel = transform.FindChild("MainPanel").gameObject;
        uiLabelMoney = goMainPanel.transform.FindChild("Money").GetComponent<UILabel>();
        uiLabelStrength = goMainPanel.transform.FindChild("Strength").GetComponent<UILabel>();
        uiLabelTip = goMainPanel.transform.FindChild("Tip").GetComponent<UILabel>();
        m_imgPoint = goMainPanel.transform.FindChild("Icon2").GetComponent<UITexture>();
        // Cleared here so no stale texture shows before UpdateUI loads the icon.
        m_imgPoint.mainTexture = null;

        btnOK = goMainPanel.transform.FindChild("btnOK").GetComponent<ExButton>();
        btnOK.onClick.Add(new EventDelegate(OnClickOK));
        
        btnPay = goMainPanel.transform.FindChild("btnPay").GetComponent<ExButton>();
        btnPay.onClick.Add(new EventDelegate(OnBtnPayClick));
        
        ExButton btnCancel = goMainPanel.transform.FindChild("btnCancel").GetComponent<ExButton>();
        btnCancel.onClick.Add(new EventDelegate(OnClickCancel));

        ExButton btnClose = goMainPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        btnClose.onClick.Add(new EventDelegate(OnClickCancel));

        // Each Regist here has a matching UnRegist in OnDestroy with the same event name and
        // handler method.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", new MyEventHandler(OnLoadUIComplete));

        EventDispatcher.GameWorld.Regist("strCommonFunUsersSync", new MyEventHandler(OnUpdateStrengthTimes));
        EventDispatcher.GameWorld.Regist("strTalentBuySuccess", new MyEventHandler(OnStrengthBuySuccess));
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", new MyEventHandler(OnLoadUIComplete));

        EventDispatcher.GameWorld.UnRegist("strCommonFunUsersSync", new MyEventHandler(OnUpdateStrengthTimes));
        EventDispatcher.GameWorld.UnRegist("strTalentBuySuccess", new MyEventHandler(OnStrengthBuySuccess));
    }

    private object OnStrengthBuySuccess(params object[] objs)
    {
        // The tip is filled with the configured points per purchase, the same value UpdateUI
        // writes into uiLabelStrength.
        CUIPanelContral.ShowTipByKey("tips_talent_buy_success", CConfig.Config.GetTalentSingleBuyPoint());
        return null;
    }

    private object OnUpdateStrengthTimes(params object[] objs)
    {
        // The count is re-read from CData.playerInfo on every sync instead of being counted
        // locally.
        nUseTimes = CData.playerInfo.GetFunUserTime(58);
        
        UpdateUI();
        return null;
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        // LoadUIComplete is raised for any panel, so parameter 0 (the panel ID) filters out every
        // panel but this one.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

        if (nPanelID != CUIIDDefine.UI_TALENT_POINT_BUY_PANEL)
        {
            return null;
        }

        // Called with no arguments; the handler ignores its params array.
        OnUpdateStrengthTimes();
        return null;
    }

    private void UpdateUI()
    {
        // Both start at zero, so with no config the fee shows 0 and any non-negative use count
        // takes the out-of-purchases branch below.
        int nShouldUseTimes = 0;
        int nNeedMoney = 0;

        m_imgPoint.mainTexture = null;
        CResManager.singleton.LoadItemUIRes(m_imgPoint, 23, string.Empty, false, false);

        CFunConfigUnitConfig nextConfig = Utils.GetHeroVipFunConfigUnit(2030);


        if (nextConfig != null)
        {
            nShouldUseTimes = nextConfig.nFunTimes;
            // The fee is looked up by how many purchases are already used, so it can change from
            // one purchase to the next.
            nNeedMoney = nextConfig.GetFunFeeByTimes(nUseTimes);
        }

        uiLabelMoney.text = nNeedMoney.ToString();

        // Out of purchases, e.g. 5 allowed and 5 used. Below max VIP, the tip shows how many more
        // the next VIP level grants: a next-level nFunTimes of 8 gives 8 - 5 = 3.
        if (nShouldUseTimes <= nUseTimes)
        {
            if (CData.playerInfo.nVip < CConfig.VIP.GetMaxVIPLevel())
            {
                CFunConfigUnitConfig nextVIPConfig = CConfig.FunConfig.GetVipFunConfigUnit(3001, CData.playerInfo.nVip + 1);
                // If the next level has no config, the tip label keeps whatever text it had
                // before.
                if (nextVIPConfig != null)
                {
                    uiLabelTip.text = CConfig.CString.FormatStr("buyStrengthTipNoTimes", nUseTimes, CData.playerInfo.nVip + 1, nextVIPConfig.nFunTimes - nShouldUseTimes);
                }
            }
            else
            {
                uiLabelTip.text = CConfig.CString.FormatStr("buyStrengthTipOver");
            }
        }
        else if (CData.playerInfo.nVip < 1)
        {
            uiLabelTip.text = CConfig.CString.FormatStr("buyStrengthTipNoVIP", nShouldUseTimes - nUseTimes, nShouldUseTimes);
        }
        else if (CData.playerInfo.nVip < CConfig.VIP.GetMaxVIPLevel())
        {
            uiLabelTip.text = CConfig.CString.FormatStr("buyStrengthTipHasVIP", nShouldUseTimes - nUseTimes, nShouldUseTimes);
        }
        else
        {
            uiLabelTip.text = CConfig.CString.FormatStr("buyStrengthTipMaxVIP", nShouldUseTimes - nUseTimes, nShouldUseTimes);
        }

        // Below max VIP, OK shows while purchases remain and Pay replaces it once they run out. At
        // max VIP no higher tier exists, so OK stays shown and Pay is hidden.
        if (CData.playerInfo.nVip < CConfig.VIP.GetMaxVIPLevel())
        {
            bool isCanTrade = nUseTimes < nShouldUseTimes;
            if (btnPay != null)
            {
                btnOK.gameObject.SetActive(isCanTrade);
                btnPay.gameObject.SetActive(!isCanTrade);
            }
        }
        else
        {
            btnOK.gameObject.SetActive(true);
            if (btnPay != null)
            {
                btnPay.gameObject.SetActive(false);
            }
        }

        uiLabelStrength.text = CConfig.Config.GetTalentSingleBuyPoint().ToString();
    }

    #region 按钮点击事件

    private void OnClickOK()
    {
        // A failed fee check closes the panel with no button sound. On success the panel stays
        // open, and its labels refresh only when strCommonFunUsersSync is dispatched.
        if (Utils.CheckHeroVipFunConfigFeeEnough(2030, nUseTimes) == false)
        {
            CUIManager.singleton.DestroyUI(this.gameObject);
            return;
        }

        CSoundManager.singleton.PlayOKButtonClickEffect();

        CData.role.BuyTalentPoint();
    }

    private void OnBtnPayClick()
    {
        // Opens the recharge panel first, then closes this one with the cancel sound.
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
        CUIManager.singleton.DestroyUI(this.gameObject);
    }

    #endregion
}
