/*
 * Confirmation dialog for paying to clear a cooldown. The cost and the confirm callback come from
 * shared CGlobalData fields, which the caller must set before the panel loads. Awake wires the
 * buttons and subscribes to "LoadUIComplete". When that event carries this panel's ID, the cost
 * label is filled. OK runs the callback only if the player's nEMoney covers the cost; otherwise it
 * opens the pay tips panel.
 */
using UnityEngine;

public class CommClearCDTimePanel : MonoBehaviour
{
    private GameObject objPanelMain = null;
    private UILabel uiLabelMoney = null;
    private ExButton btnClose = null;
    #region refresh UI
    void Awake()
    {
        objPanelMain = this.transform.FindChild("PanelMain").gameObject;
        uiLabelMoney = objPanelMain.transform.FindChild("Money").GetComponent<UILabel>();

        ExButton btnOK = objPanelMain.transform.FindChild("btnOK").GetComponent<ExButton>();
        btnOK.onClick.Add(new EventDelegate(OnClickOK));

        ExButton btnCancel = objPanelMain.transform.FindChild("btnCancel").GetComponent<ExButton>();
        btnCancel.onClick.Add(new EventDelegate(OnClickCancel));

        // Close按钮可能存在,可能不存在
        Transform tfCloseBtn = objPanelMain.transform.FindChild("btnClose");
        // When present, the close button shares the cancel handler, so it closes the panel without
        // running the callback.
        if(tfCloseBtn != null)
        {
            btnClose = tfCloseBtn.GetComponent<ExButton>();
            btnClose.onClick.Add(new EventDelegate(OnClickCancel));
        }

        // set close panel event
        Utils.UIOnClick(this.gameObject, "sprMask", ClickClosePanel, true);

        // "LoadUIComplete" is dispatched for every panel, so the handler filters by panel ID. The
        // matching UnRegist in OnDestroy stops a destroyed panel from being called.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

        if (nPanelID == CUIIDDefine.UI_COMMON_CLEAR_CD_TIME_PANEL)
        {
            UpdateUI();
        }
        return null;
    }
    #endregion

    #region events
    private void UpdateUI()
    {
        // A cost of zero or less leaves the label with whatever text the prefab holds.
        if(CGlobalData.commonClearCDTimeCost > 0)
        {
            uiLabelMoney.text = CGlobalData.commonClearCDTimeCost.ToString();
        }
    }

    private void OnClickOK()
    {
        // With no callback set, OK does nothing and the panel stays open.
        if(CGlobalData.commonClearCDTimeFuncOKEvent != null)
        {
            // Equal amounts pass: a cost of 50 with nEMoney 50 runs the callback. The callback
            // runs before CloseUI, while this panel still exists.
            if(CData.playerInfo.nEMoney >= CGlobalData.commonClearCDTimeCost)
            {
                CSoundManager.singleton.PlayOKButtonClickEffect();
                CGlobalData.commonClearCDTimeFuncOKEvent.Invoke();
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

    private void ClickClosePanel(GameObject go)
    {
        CloseUI();
    }
    #endregion
}
