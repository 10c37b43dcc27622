/*
 * Runs the corps donation dialog for two currencies. Awake binds the labels and buttons and
 * subscribes to donation-success and function-use sync events, which are removed again on destroy.
 * OnDialogStart fills both info lines from config and shows the remaining donation count. Each
 * submit button checks the remaining uses from the VIP function config, then the balance, and only
 * then asks corps data to donate. The success event picks which currency's score to show.
 */
using UnityEngine;

public class CorpSubDonationPanel : CBaseDialogPanel
{
    UILabel m_labelEMoney;
    UILabel m_labelMoney;
    UILabel m_labelLastTime;
    ExButton m_btnEMoneySubmit;
    ExButton m_btnMoneySubmit;

    protected override void OnDialogAwake()
    {
        m_nPanelID = CUIIDDefine.UI_CORP_SUB_DONATION_PANEL;
        base.OnDialogAwake();

        m_labelEMoney = m_goPanel.transform.FindChild("EMoneyInfo/txtInfo").GetComponent<UILabel>();
        m_labelMoney = m_goPanel.transform.FindChild("MoneyInfo/txtInfo").GetComponent<UILabel>();
        m_labelLastTime = m_goPanel.transform.FindChild("txtLastTime/txtValue").GetComponent<UILabel>();
        m_labelLastTime.text = string.Empty;

        m_btnEMoneySubmit = m_goPanel.transform.FindChild("btnEMoneyDonation").GetComponent<ExButton>();
        m_btnEMoneySubmit.onClick.Add(new EventDelegate(OnBtnEMoneySubmitClick));
        m_btnMoneySubmit = m_goPanel.transform.FindChild("btnMoneyDonation").GetComponent<ExButton>();
        m_btnMoneySubmit.onClick.Add(new EventDelegate(OnBtnMoneySubmitClick));

        EventDispatcher.GameWorld.Regist("strCorpAddDonate", OnCorpAddDonateSuccess);
        EventDispatcher.GameWorld.Regist("strCommonFunUsersSync", OnUpudateLastTime);
    }

    protected override void OnDialogDestroy()
    {
        base.OnDialogDestroy();

        EventDispatcher.GameWorld.UnRegist("strCorpAddDonate", OnCorpAddDonateSuccess);
        EventDispatcher.GameWorld.UnRegist("strCommonFunUsersSync", OnUpudateLastTime);
    }

    protected override void OnDialogStart()
    {
        base.OnDialogStart();

        // The score value is passed twice to fill the shared format string; the money variant also
        // formats its cost through NumberToString.
        string strEMoneyInfo = CConfig.CString.FormatStr("corp_donation_info",
                CConfig.Config.corpDonateEMoneyNeed,
                CConfig.Config.corpDonateEMoneyScore,
                CConfig.Config.corpDonateEMoneyScore);

        string strMoneyInfo = CConfig.CString.FormatStr("corp_donation_info",
                Utils.NumberToString(CConfig.Config.corpDonateMoneyNeed, true),
                CConfig.Config.corpDonateMoneyScore,
                CConfig.Config.corpDonateMoneyScore);

        m_labelEMoney.text = strEMoneyInfo;
        m_labelMoney.text = strMoneyInfo;

        OnUpudateLastTime();

    }

    void OnBtnEMoneySubmitClick()
    {
        // With no config unit the click does nothing; with one, donating needs the used count
        // below nFunTimes, e.g. 3 used of a limit of 3 shows the tip.
        CFunConfigUnitConfig unit = Utils.GetHeroVipFunConfigUnit((int)FunType.FUN_TYPE_CORPS_DONATION);
        if (unit != null)
        {
            int nLastTime = CData.playerInfo.GetFunUserTime(E_USE_FUN_TYPE.E_FUN_CORP_DONATION);
            if (nLastTime < unit.nFunTimes)
            {
                // Lacking EMoney opens the pay tips panel, whereas lacking money opens the money
                // buy panel.
                if (CData.playerInfo.nEMoney >= CConfig.Config.corpDonateEMoneyNeed)
                {
                    CData.corps.DonateEMoney();
                }
                else
                {
                    CUIPanelContral.ShowPayTipsPanel(string.Empty);
                }
            }
            else
            {
                CUIPanelContral.ShowTipByKey("corp_donation_time_not_enough");
            }
        }
    }

    void OnBtnMoneySubmitClick()
    {
        CFunConfigUnitConfig unit = Utils.GetHeroVipFunConfigUnit((int)FunType.FUN_TYPE_CORPS_DONATION);
        if (unit != null)
        {
            int nLastTime = CData.playerInfo.GetFunUserTime(E_USE_FUN_TYPE.E_FUN_CORP_DONATION);
            if (nLastTime < unit.nFunTimes)
            {
                if (CData.playerInfo.nMoney >= CConfig.Config.corpDonateMoneyNeed)
                {
                    CData.corps.DonateMoney();
                }
                else
                {
                    CUIPanelContral.ShowMoneyBuyPanel();
                }
            }
            else
            {
                CUIPanelContral.ShowTipByKey("corp_donation_time_not_enough");
            }
        }

    }

    object OnCorpAddDonateSuccess(params object[] objs)
    {
        // A value of 1 at index 0 selects the money scores; any other value selects the EMoney
        // scores.
        long nMoneyStyle = EventDispatcher.GetParamValue<long>(0, objs);
        if (nMoneyStyle == 1)
        {
            CUIPanelContral.ShowTipByKey("corp_donation_success",
                    CConfig.Config.corpDonateMoneyScore,
                    CConfig.Config.corpDonateMoneyScore);
        }
        else
        {
            CUIPanelContral.ShowTipByKey("corp_donation_success",
                CConfig.Config.corpDonateEMoneyScore,
                CConfig.Config.corpDonateEMoneyScore);
        }

        return null;
    }

    /// <summary>
    /// Called with no arguments from OnDialogStart and by the sync event; with a limit of 5 and 2
    /// uses the label reads 3/5, and a missing unit leaves the label unchanged.
    /// </summary>
    object OnUpudateLastTime(params object[] objs)
    {
        CFunConfigUnitConfig unit = Utils.GetHeroVipFunConfigUnit((int)FunType.FUN_TYPE_CORPS_DONATION);
        if (unit != null)
        {
            int nLastTime = CData.playerInfo.GetFunUserTime(E_USE_FUN_TYPE.E_FUN_CORP_DONATION);
            int nTime = unit.nFunTimes - nLastTime;
            m_labelLastTime.text = Utils.FormatString(nTime, "/", unit.nFunTimes);
        }

        return null;
    }
}
