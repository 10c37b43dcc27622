/*
 * Runs the corps creation dialog. Show activates it, resets the inputs, writes the configured cost
 * and VIP hint, and plays the panel scale and mask alpha tweens forward. Create checks the
 * player's money first and then VIP level, showing a tip panel and stopping on the first failure;
 * otherwise it sends the trimmed name and notice to corps data. Cancel hides the dialog at once.
 */
using UnityEngine;

public class CorpSubCreatePanel : MonoBehaviour
{
    private GameObject goMask;
    private GameObject goPanel;

    private UIInput txtCorpName;
    private UIInput txtCorpNotice;
    private UILabel txtCostMoney;
    private UILabel txtVIPDesc;

    private ExButton btnCreate;
    private ExButton btnCancel;

    void Awake()
    {
        goMask = transform.FindChild("sprMask").gameObject;
        goPanel = transform.FindChild("PanelMain").gameObject;

        txtCorpName = goPanel.transform.FindChild("InputCorpName").GetComponent<UIInput>();
        txtCorpNotice = goPanel.transform.FindChild("InputCorpNotice").GetComponent<UIInput>();
        txtVIPDesc = goPanel.transform.FindChild("txtVIPDesc").GetComponent<UILabel>();
        txtCostMoney = goPanel.transform.FindChild("sprMoneyCost/value").GetComponent<UILabel>();
        // This placeholder lasts only until InitBaseData overwrites it, without the x prefix, with
        // the configured cost.
        txtCostMoney.text = "x0";

        btnCreate = goPanel.transform.FindChild("btnCreate").GetComponent<ExButton>();
        btnCreate.onClick.Add(new EventDelegate(onBtnCreateClick));
        btnCancel = goPanel.transform.FindChild("btnCancel").GetComponent<ExButton>();
        btnCancel.onClick.Add(new EventDelegate(onBtnCancelClick));
    }

    public void Show()
    {
        gameObject.SetActive(true);

        InitBaseData();

        // Both tweens are started from Show, so the panel and mask are expected to carry these
        // tween components.
        TweenScale ts = goPanel.GetComponent<TweenScale>();
        ts.PlayForward();

        TweenAlpha ta = goMask.GetComponent<TweenAlpha>();
        ta.PlayForward();
    }

    void InitBaseData()
    {
        txtCorpName.value = string.Empty;
        txtCorpNotice.value = CConfig.CString.GetStr("corp_create_notice_default");
        txtCostMoney.text = "" + CConfig.Config.corpCreateCostMoney;
        txtVIPDesc.text = CConfig.CString.FormatStr("corp_create_vip_tips", CConfig.Config.corpCreateVIPLevel);
    }

    public void Hidden()
    {
        OnHiddenDone();
    }

    /// <summary>
    /// Hiding deactivates the object directly; no reverse tween is played.
    /// </summary>
    void OnHiddenDone()
    {
        gameObject.SetActive(false);
    }

    void onBtnCreateClick()
    {
        string strName = txtCorpName.value.Trim();
        string strNotice = txtCorpNotice.value.Trim();

        // Money is checked before VIP level, so a player lacking both sees only the pay tip.
        if (CConfig.Config.corpCreateCostMoney > CData.playerInfo.nEMoney)
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
            return;
        }

        if (CConfig.Config.corpCreateVIPLevel > CData.playerInfo.nVip)
        {
            CUIPanelContral.ShowVipLevelNotEnoughtTipPanel();
            return;
        }

        CData.corps.CreateCorp(strName, 1, strNotice);
    }

    void onBtnCancelClick()
    {
        Hidden();
    }
}
