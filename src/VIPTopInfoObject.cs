/*
 * Shows the VIP progress header: current and next level, a slider of paid EMoney toward the next
 * level's requirement, and the amount still needed. When no next-level config exists, the player
 * is treated as max level: the slider is full and a max tip shows. The button opens the recharge
 * panel.
 */
using UnityEngine;

public class VIPTopInfoObject : MonoBehaviour
{
    private UILabel txtNowVIPLevel;
    private UILabel txtNextVIPLevel;
    private UILabel txtNeedMoney;
    private GameObject sprEMoney;
    private UILabel txtUpgradeLevel;
    private GameObject goMaxVIPTip;

    private UISlider vipSlider;
    private UILabel txtPayValue;

    private ExButton btnVIP;

    private void Awake()
    {
        txtNowVIPLevel = transform.FindChild("nowVIPLevel/value").GetComponent<UILabel>();
        txtNextVIPLevel = transform.FindChild("nextVIPLevel/value").GetComponent<UILabel>();
        txtNeedMoney = transform.FindChild("txtEMoney").GetComponent<UILabel>();
        txtUpgradeLevel = transform.FindChild("txtEMoney/txtNextVIPLevel").GetComponent<UILabel>();
        txtNeedMoney.gameObject.SetActive(false);
        goMaxVIPTip = transform.FindChild("txtMaxTip").gameObject;
        goMaxVIPTip.SetActive(false);
        sprEMoney = transform.FindChild("txtEMoney/iconEMoney").gameObject;
        sprEMoney.SetActive(false);

        vipSlider = transform.FindChild("VIPSlider").GetComponent<UISlider>();
        txtPayValue = vipSlider.transform.FindChild("txtValue").GetComponent<UILabel>();

        btnVIP = transform.FindChild("btnVIPInfo").GetComponent<ExButton>();
        btnVIP.onClick.Add(new EventDelegate(onBtnVIPClick));
    }

    void Start()
    {
        UpdateDisplay();
    }

    public void UpdateDisplay()
    {
        // The next level's config gives the target; a null result is the max-level case.
        CVIPUnitConfig VIPCfg = CConfig.VIP.GetVIPConfig(CData.playerInfo.nVip + 1);

        if (VIPCfg != null)
        {
            int nTotalEMoney = VIPCfg.nEMoney;
            int nHasEMoney = CData.playerInfo.nEMoneyPay;

            // Negative paid amounts are clamped to 0 before the ratio and labels are built.
            nHasEMoney = nHasEMoney < 0 ? 0 : nHasEMoney;

            // Example: 300 paid toward 1000 gives 0.3 on the slider, "300/1000" on the label and
            // 700 still needed.
            float percent = nHasEMoney * 1.0f / (nTotalEMoney * 1.0f);

            vipSlider.value = percent;
            txtPayValue.text = nHasEMoney + "/" + nTotalEMoney;

            txtNeedMoney.gameObject.SetActive(true);
            txtNeedMoney.text = string.Empty + (nTotalEMoney - nHasEMoney);

            sprEMoney.gameObject.SetActive(true);

            txtNowVIPLevel.text = string.Empty + CData.playerInfo.nVip;
            txtNextVIPLevel.text = string.Empty + (CData.playerInfo.nVip + 1);
            txtUpgradeLevel.text = string.Empty + (CData.playerInfo.nVip + 1);

            goMaxVIPTip.SetActive(false);
        }
        else
        {
            // Max level: both level labels show the current level, the slider is full, the needed
            // amount is hidden and the max tip is shown.
            txtNextVIPLevel.text = CData.playerInfo.nVip.ToString();
            vipSlider.value = 1;
            txtNeedMoney.gameObject.SetActive(false);
            txtNowVIPLevel.text = string.Empty + CData.playerInfo.nVip;
            txtNextVIPLevel.text = string.Empty + CData.playerInfo.nVip;

            goMaxVIPTip.SetActive(true);
        }
    }

    private void onBtnVIPClick()
    {
        CUIPanelContral.ShowPayPanel();
    }
}
