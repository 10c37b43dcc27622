/*
 * Generic cost-confirmation dialog. The caller fills CGlobalData.commonCostTipDesc,
 * commonCostPanelEMoney, commonCostTimesTips and commonCostFunOKEvent, then opens the panel. When
 * "LoadUIComplete" arrives for this panel's ID, UpdateUI writes the texts and lays out a
 * horizontal row of title, icon, amount and cost tip inside a container. OK spends only when the
 * player's nEMoney is at least the amount: it invokes the callback and closes, and otherwise it
 * shows the pay tips panel. Cancel and the optional close button just close.
 */
using UnityEngine;

public class CommCostPanel : MonoBehaviour
{
    private GameObject objPanelMain;
    private UILabel uiLabelTitle;
    private UILabel uiLabelEMoney;
    private UILabel uiLabelCostTip;
    private UILabel uiLabelTip;
    private UISprite sprIcon;
    private UIWidget container;
    private ExButton btnOK;
    private ExButton btnCancel;
    private ExButton btnClose;
    /// <summary>
    /// Fixed width added to the amount and cost-tip label widths when sizing the container in
    /// UpdateUI.
    /// </summary>
    private const int BaseWidth = 132;

    #region refresh UI
    void Awake()
    {
        objPanelMain = this.transform.FindChild("PanelMain").gameObject;
        container = objPanelMain.transform.FindChild("Container").GetComponent<UIWidget>();
        uiLabelEMoney = objPanelMain.transform.FindChild("Container/Money").GetComponent<UILabel>();
        uiLabelTitle = objPanelMain.transform.FindChild("Container/Title1").GetComponent<UILabel>();
        uiLabelCostTip = objPanelMain.transform.FindChild("Container/Title2").GetComponent<UILabel>();
        sprIcon = objPanelMain.transform.FindChild("Container/Icon1").GetComponent<UISprite>();
        uiLabelTip = objPanelMain.transform.FindChild("Tip").GetComponent<UILabel>();

        btnOK = objPanelMain.transform.FindChild("btnOK").GetComponent<ExButton>();
        btnOK.onClick.Add(new EventDelegate(OnClickOK));

        btnCancel = objPanelMain.transform.FindChild("btnCancel").GetComponent<ExButton>();
        btnCancel.onClick.Add(new EventDelegate(OnClickCancel));

        // Close按钮可能存在,可能不存在
        Transform tfCloseBtn = objPanelMain.transform.FindChild("btnClose");
        if(tfCloseBtn != null)
        {
            btnClose = tfCloseBtn.GetComponent<ExButton>();
            btnClose.onClick.Add(new EventDelegate(OnClickCancel));
        }

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

        if(nPanelID == CUIIDDefine.UI_COMMON_COST_PANEL)
        {
            UpdateUI();
        }
        return null;
    }
    #endregion

    #region events
    private void UpdateUI()
    {
        uiLabelTip.text = CGlobalData.commonCostTipDesc;
        uiLabelEMoney.text = CGlobalData.commonCostPanelEMoney.ToString();
        uiLabelCostTip.text = CGlobalData.commonCostTimesTips;

        // The labels get their text first so their widths reflect the new content. Example: an
        // amount label 40 wide and a tip label 100 wide give 132 + 40 + 100 = 272.
        container.width = BaseWidth + uiLabelEMoney.width + uiLabelCostTip.width;

        // The container sits at y = 29 when the tip text equals string.Empty and at y = 55
        // otherwise; a null tip also takes the 55 branch.
        if(CGlobalData.commonCostTipDesc == string.Empty)
        {
            container.cachedTransform.localPosition = new Vector3(0f, 29f);
        }
        else
        {
            container.cachedTransform.localPosition = new Vector3(0f, 55f);
        }
        // Items are placed left to right from the container's left edge. With width 272 the title
        // starts at x = -136, and a title 60 wide puts the icon at -136 + 60 + 2 = -74.
        uiLabelTitle.cachedTransform.localPosition = new Vector3(-container.width / 2f, 0f);
        sprIcon.cachedTransform.localPosition = new Vector3(-container.width / 2f + uiLabelTitle.width + 2f, 0f);
        // The amount follows the icon by the icon width plus 2, and the cost tip follows the
        // amount in the same way.
        uiLabelEMoney.cachedTransform.localPosition = sprIcon.cachedTransform.localPosition + (sprIcon.width + 2) * Vector3.right;
        uiLabelCostTip.cachedTransform.localPosition = uiLabelEMoney.cachedTransform.localPosition + (uiLabelEMoney.width + 2) * Vector3.right;
    }

    private void OnClickOK()
    {
        if(CGlobalData.commonCostFunOKEvent != null)
        {
            // Equal amounts pass. With no callback set, the click does nothing and the panel stays
            // open.
            if(CData.playerInfo.nEMoney >= CGlobalData.commonCostPanelEMoney)
            {
                CSoundManager.singleton.PlayOKButtonClickEffect();
                CGlobalData.commonCostFunOKEvent.Invoke();
                CloseUI();
            }
            else
            {
                CUIPanelContral.ShowPayTipsPanel(string.Empty);
            }
        }
    }

    private void OnClickCancel()
    {
        CloseUI();
    }

    private void CloseUI()
    {
        CSoundManager.singleton.PlayCancelButtonClickEffect();
        CUIManager.singleton.DestroyUI(this.gameObject, false);
    }
    #endregion
}
