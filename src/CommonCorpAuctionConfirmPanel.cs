/*
 * Confirm dialog for a corps auction bid. On load it takes the OK/Cancel callbacks from
 * CGlobalData and the selected auction from CData.corps, then shows the item icon and a price line
 * in detail1. A price-change event switches to detail2 with the current price. Either
 * auction-action event closes the panel. OK only runs its callback and leaves the panel open;
 * closing comes from cancel, close, a mask click, or those auction events.
 */
using UnityEngine;

public class CommonCorpAuctionConfirmPanel : MonoBehaviour
{
    private GameObject objPanelMain;
    ExButton btnOK;
    ExButton btnCancel;
    ExButton btnClose;
    ItemIconObject m_itemIcon;
    
    private GameObject goDetail1;
    private UILabel m_txtContent1;

    private GameObject goDetail2;
    private UILabel m_txtContent2;

    VoidDelegateEventHandler eventHandlerOk;
    VoidDelegateEventHandler eventHandlerCancel;

    private CCorpAuctionItem m_auctionData;

	void Awake()
	{
        objPanelMain = transform.FindChild("PanelMain").gameObject;

        btnOK = objPanelMain.transform.FindChild("btnOK").GetComponent<ExButton>();
        btnCancel = objPanelMain.transform.FindChild("btnCancel").GetComponent<ExButton>();

        btnClose = objPanelMain.transform.FindChild("btnClose").GetComponent<ExButton>();
        m_itemIcon = objPanelMain.transform.FindChild("UIItemIcon").GetComponent<ItemIconObject>();

        btnOK.onClick.Add(new EventDelegate(OnClickOK));
        btnCancel.onClick.Add(new EventDelegate(OnClickCancel));

        btnClose.onClick.Add(new EventDelegate(OnClickCancel));

		Utils.UIOnClick(gameObject, "sprMask", ClickClosePanel);

        goDetail1 = transform.FindChild("PanelMain/detail1").gameObject;
        m_txtContent1 = transform.FindChild("PanelMain/detail1/content").GetComponent<UILabel>();

        goDetail2 = transform.FindChild("PanelMain/detail2").gameObject;
        m_txtContent2 = transform.FindChild("PanelMain/detail2/content").GetComponent<UILabel>();

		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("strCorpAuctionPriceChange", OnAuctionPriceChangeEvent);
        EventDispatcher.GameWorld.Regist("strCorpAuctionActAuction", OnQueryCorpsAuctionActAuctionEvent);
        // The ActAuction and ActAutionOnce events share one handler that simply closes the panel.
        EventDispatcher.GameWorld.Regist("strCorpAuctionActAutionOnce", OnQueryCorpsAuctionActAuctionEvent);
	}

	/// <summary>
	/// Removes exactly the four handlers registered in Awake.
	/// </summary>
	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("strCorpAuctionPriceChange", OnAuctionPriceChangeEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpAuctionActAuction", OnQueryCorpsAuctionActAuctionEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpAuctionActAutionOnce", OnQueryCorpsAuctionActAuctionEvent);
	}

	private object OnLoadUIComplete(params object[] objs)
    {
		int nID = EventDispatcher.GetParamValue<int>(0, objs);
		if (nID != CUIIDDefine.UI_COMMON_CORP_AUCTION_CONFIRM_PANEL)
		{
			return null;
		}
		UpdateUI();
		
		return null;
	}

    private object OnAuctionPriceChangeEvent(params object[] objs)
    {
        SetChangePriceData();
        return null;
    }

    private object OnQueryCorpsAuctionActAuctionEvent(params object[] objs)
    {
        CloseUI();
        return null;
    }

    private void OnClickOK()
    {
        if (null != eventHandlerOk)
        {
            eventHandlerOk();
        }
    }

    private void OnClickCancel()
    {
        // The panel is popped before the cancel callback runs.
        CloseUI();

        if (null != eventHandlerCancel)
        {
            eventHandlerCancel();
        }
    }

    private void ClickClosePanel(GameObject go)
    {
        CloseUI();

        if (null != eventHandlerCancel)
        {
            eventHandlerCancel();
        }
    }

    private void CloseUI()
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    private void UpdateUI()
    {
        // The callbacks are copied into fields and the globals are cleared at the end, so each
        // load consumes one set.
        eventHandlerOk = CGlobalData.eventHandlerDialogOk;
        eventHandlerCancel = CGlobalData.eventHandlerDialogCancel;

        m_auctionData = CData.corps.selectAuctionData;
        // With no selected auction, the icon and texts keep their previous content, but the
        // callbacks are still taken and cleared.
        if (null != m_auctionData )
        {
            m_itemIcon.SetData(m_auctionData.nItemTypeID, m_auctionData.usItemCnt, 1, false, false);

            Utils.SetActiveSafety(goDetail1, true);
            Utils.SetActiveSafety(goDetail2, false);

            CItemTypeUnitConfig itemConfig = CConfig.ItemType.GetItemTypeByID(m_auctionData.nItemTypeID);
            if (null != itemConfig)
            {
                // The price text is written only if the item config exists; otherwise detail1
                // keeps its earlier text.
                m_txtContent1.text = CConfig.CString.FormatStr("corp_auction_confirm_content_1", m_auctionData.nCurPrice, itemConfig.strName);
            }

            Utils.SetActiveSafety(goDetail1, true);
            Utils.SetActiveSafety(goDetail2, false);
        }

        CGlobalData.eventHandlerDialogOk = null;
        CGlobalData.eventHandlerDialogCancel = null;
    }

    /// <summary>
    /// Rereads the selected auction, so the price shown is the value the shared object holds when
    /// the event fires.
    /// </summary>
    private void SetChangePriceData()
    {
        m_auctionData = CData.corps.selectAuctionData;

        Utils.SetActiveSafety(goDetail1, false);
        Utils.SetActiveSafety(goDetail2, true);

        CItemTypeUnitConfig itemConfig = CConfig.ItemType.GetItemTypeByID(m_auctionData.nItemTypeID);
        if (null != itemConfig)
        {
            m_txtContent2.text = CConfig.CString.FormatStr("corp_auction_confirm_content_2", m_auctionData.nCurPrice, itemConfig.strName);
        }
    }
}
