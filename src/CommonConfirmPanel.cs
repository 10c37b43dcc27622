/*
 * General confirm dialog configured entirely from CGlobalData. When it loads, it copies the title,
 * text, optional currency icon, button layout and OK/Cancel callbacks. It then resets those
 * globals and the arena notice data so that the next dialog starts empty. Callers must fill the
 * globals before loading the panel. OK, cancel, close and mask clicks each reset
 * CGlobalData.nItemTypeID, close the panel through PopUIPanel, and then invoke the stored
 * callback; OK may keep the panel open.
 */
using UnityEngine;

public class CommonConfirmPanel : MonoBehaviour
{
    private GameObject objPanelMain;

    UILabel uiLabelTitle;
    UILabel uiLabelContent;
    UISprite m_iconCurrency;
    ExButton btnOK;
    UILabel txtBtnOKName;
    ExButton btnCancel;
    ExButton btnOK1;
    ExButton btnRecharge;
    ExButton btnClose;
    /// <summary>
    /// Layout 0 shows OK and Cancel, 1 shows only btnOK1, and 2 shows Cancel and Recharge; any
    /// other value leaves the buttons as they were.
    /// </summary>
    int nConfirmDialogType = 0;
    VoidDelegateEventHandler eventHandlerOk;
    VoidDelegateEventHandler eventHandlerCancel;

    /// <summary>
    /// Set to false when an arena-fail notice arrives with zero arena attempts left; OK then runs
    /// its callback without closing. Once false, it stays false for this instance.
    /// </summary>
    bool bCloseWnd = true;

	void Awake()
	{
        objPanelMain = transform.FindChild("PanelMain").gameObject;
        uiLabelTitle = objPanelMain.transform.FindChild("title").GetComponent<UILabel>();
        uiLabelContent = objPanelMain.transform.FindChild("content").GetComponent<UILabel>();
        m_iconCurrency = objPanelMain.transform.FindChild("CurrencySprite").GetComponent<UISprite>();

        btnOK = objPanelMain.transform.FindChild("btnOK").GetComponent<ExButton>();
        btnCancel = objPanelMain.transform.FindChild("btnCancel").GetComponent<ExButton>();
        btnOK1 = objPanelMain.transform.FindChild("btnOK1").GetComponent<ExButton>();
        btnRecharge = objPanelMain.transform.FindChild("btnRecharge").GetComponent<ExButton>();

        txtBtnOKName = btnOK.transform.FindChild("txt").GetComponent<UILabel>();

        btnOK.onClick.Add(new EventDelegate(OnClickOK));
        btnCancel.onClick.Add(new EventDelegate(OnClickCancel));
        btnOK1.onClick.Add(new EventDelegate(OnClickOK));
        // btnOK1 and btnRecharge share the OK handler, so layouts 1 and 2 both end in
        // eventHandlerOk.
        btnRecharge.onClick.Add(new EventDelegate(OnClickOK));

        // The close button is optional in the prefab; if it is absent, no close handler is bound.
        Transform szNode = objPanelMain.transform.FindChild("btnClose");
        if(null != szNode)
        {
            btnClose = szNode.GetComponent<ExButton>();
            btnClose.onClick.Add(new EventDelegate(OnClickCancel));
        }

		// A click on the mask acts like Cancel.
		Utils.UIOnClick(gameObject, "sprMask", ClickClosePanel);

		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
	}

	private void OnClickOK()
	{
        CGlobalData.nItemTypeID = 0;

        // The panel is popped before the callback runs; when bCloseWnd is false, only the callback
        // runs.
        if(bCloseWnd)
        {
            CloseUI();
        }
        
        if (null != eventHandlerOk)
        {
            eventHandlerOk();
        }
	}
	private void OnClickCancel()
    {
        CGlobalData.nItemTypeID = 0;

		CloseUI();

        if (null != eventHandlerCancel)
        {
            eventHandlerCancel();
        }
	}
    private void ClickClosePanel(GameObject go)
    {
        CGlobalData.nItemTypeID = 0;

        CloseUI();

        if (null != eventHandlerCancel)
        {
            eventHandlerCancel();
        }
    }

	private object OnLoadUIComplete(params object[] objs)
	{
		int nID = EventDispatcher.GetParamValue<int>(0, objs);
		// Only the dialog just loaded (the event's panel) takes the texts: one closed in this frame
		// is still registered until its OnDestroy and would take them from its successor.
		if (nID != CUIIDDefine.UI_COMMON_CONFIRM_PANEL_ID || EventDispatcher.GetParamValue<GameObject>(1, objs) != gameObject)
		{
			return null;
		}
		UpdateUI();
		
		return null;
	}

	private void UpdateUI()
	{
        // Arena-fail and city-battle notices relabel the OK button, and arena-fail takes priority;
        // without either notice the button keeps its prefab text.
        if (null != CData.lastArenaFail.showLastFailData)
        {
            txtBtnOKName.text = CConfig.CString.FormatStr("hud_fail_remind_btn_1");

            if (0 == CData.arena.lastTimes)
            {
                bCloseWnd = false;
            }
        }
        else if (null != CData.lastArenaFail.showCityBattleNotifyData)
        {
            txtBtnOKName.text = CConfig.CString.FormatStr("hud_fail_remind_btn_2");
        }

        nConfirmDialogType = CGlobalData.nConfirmDialogType;
    
        uiLabelTitle.text = CGlobalData.strDialogTitle;
        uiLabelContent.text = CGlobalData.strDialogInfo;

        // nItemTypeID 1 and 2 pick between two currency sprites, placed at CGlobalData.vecItemPos;
        // 0 or any other value hides the icon.
        if (0 == CGlobalData.nItemTypeID)
        {
            m_iconCurrency.gameObject.SetActive(false);
        }
        else if (2 == CGlobalData.nItemTypeID)
        {
            m_iconCurrency.gameObject.SetActive(true);
            m_iconCurrency.spriteName = "sIcon4";
            m_iconCurrency.transform.localPosition = CGlobalData.vecItemPos;
        }
        else if (1 == CGlobalData.nItemTypeID)
        {
            m_iconCurrency.gameObject.SetActive(true);
            m_iconCurrency.spriteName = "sIcon3";
            m_iconCurrency.transform.localPosition = CGlobalData.vecItemPos;
        }
        else
        {
            m_iconCurrency.gameObject.SetActive(false);
        }

        // The callbacks are copied into fields because the globals are cleared below.
        eventHandlerOk = CGlobalData.eventHandlerDialogOk;
        eventHandlerCancel = CGlobalData.eventHandlerDialogCancel;

        if (0 == nConfirmDialogType)
        {
            btnOK.gameObject.SetActive(true);
            btnCancel.gameObject.SetActive(true);
            btnOK1.gameObject.SetActive(false);
            btnRecharge.gameObject.SetActive(false);
        }
        else if (1 == nConfirmDialogType)
        {
            btnOK.gameObject.SetActive(false);
            btnCancel.gameObject.SetActive(false);
            btnOK1.gameObject.SetActive(true);
            btnRecharge.gameObject.SetActive(false);
        }
        else if (2 == nConfirmDialogType)
        {
            btnOK.gameObject.SetActive(false);
            btnCancel.gameObject.SetActive(true);
            btnOK1.gameObject.SetActive(false);
            btnRecharge.gameObject.SetActive(true);            
        }

        // Clearing the globals means each set of dialog data is used by a single panel. A later
        // panel loaded without new data would show empty texts and have no callbacks.
        CGlobalData.nConfirmDialogType = 0;
        CGlobalData.strDialogTitle = string.Empty;
        CGlobalData.strDialogInfo = string.Empty;
        CGlobalData.eventHandlerDialogOk = null;
        CGlobalData.eventHandlerDialogCancel = null;

        // The arena notices are also cleared here, so the relabelled OK button appears only for
        // this showing.
        CData.lastArenaFail.showLastFailData = null;
        CData.lastArenaFail.showCityBattleNotifyData = null;
	}

	private void CloseUI()
	{
		CUIManager.singleton.PopUIPanel(gameObject);
	}
}
