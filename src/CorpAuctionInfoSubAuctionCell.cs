/*
 * Shows one live lot in the corps auction list: item icon, name, current price, buyout price, a
 * countdown, a top-bid marker and the remaining purchase allowance. SetData fills the cell from a
 * CCorpAuctionItem and starts SetTime, which counts down once per second; at zero it removes the
 * lot from CData.corps and dispatches an event. The bid and buyout buttons run the same two guards
 * (already top bidder, allowance used up), then check the player's emoney before a confirmation
 * step sends the request. SetCurPrice and SetLimitData change fields of m_itemData and redraw the
 * matching labels.
 */
using UnityEngine;

public class CorpAuctionInfoSubAuctionCell:MonoBehaviour
{
    CommonAward m_award;
    UILabel m_txtName;
    UILabel m_txtPrice1;
    UILabel m_txtPrice2;
    UILabel m_txtTime;
    ExButton m_btnBid;
    ExButton m_btnBuy;
    UISprite m_sprMax;
    UILabel m_txtLimit;

    /// <summary>
    /// Remaining seconds until the lot's deadline; each SetTime call decrements it before drawing.
    /// </summary>
    int nTime;
    /// <summary>
    /// Set only by SetData; the button handlers and both setters dereference it, so SetData must
    /// have run with a non-null item first.
    /// </summary>
    public CCorpAuctionItem m_itemData;


    void Awake()
    {
        // Each widget is found by a fixed child name; if a child is missing, GetComponent is
        // called on null and Awake throws.
        m_award = transform.FindChild("UICommonAward").GetComponent<CommonAward>();
        m_txtName = transform.FindChild("txtName").GetComponent<UILabel>();
        m_txtPrice1 = transform.FindChild("txtPrice1").GetComponent<UILabel>();
        m_txtPrice2 = transform.FindChild("txtPrice2").GetComponent<UILabel>();
        m_txtTime = transform.FindChild("txtTime").GetComponent<UILabel>();
        m_sprMax = transform.FindChild("maxPrice").GetComponent<UISprite>();
        m_btnBid = transform.FindChild("btnBid").GetComponent<ExButton>();
        m_btnBid.onClick.Add(new EventDelegate(OnBtnBidClick));
        m_btnBuy = transform.FindChild("btnBuy").GetComponent<ExButton>();
        m_btnBuy.onClick.Add(new EventDelegate(OnBtnBuyClick));
        m_txtLimit = transform.FindChild("txtLimit").GetComponent<UILabel>();
    }

    /// <summary>
    /// Runs as the confirmation callback and sends a bid for this lot at the cell's current
    /// nCurPrice.
    /// </summary>
    void enentHandlerOK()
    {
        CData.corps.AuctionToItem(m_itemData.n64ID, m_itemData.nCurPrice);
    }
    void OnBtnBidClick()
    {
        // ucAuctioned == 1 shows the highest-bidder tip and stops before any currency check.
        if (m_itemData.ucAuctioned == 1)
        {
            CUIPanelContral.ShowTipByKey("corp_auction_the_highest_bidder");
            return;
        }

        // Equal or higher usBuyLmt blocks the bid; for example usTotalLmt 3 and usBuyLmt 3 shows
        // the limit tip with 3 filled in.
        if (m_itemData.usTotalLmt <= m_itemData.usBuyLmt)
        {
            CUIPanelContral.ShowTipByKey("corp_auction_buy_limit", new object[] { m_itemData.usTotalLmt });
            return;
        }
        //检测
        if (CData.playerInfo.nEMoney < m_itemData.nCurPrice)
        {
            //元宝不足
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
        }
        else
        {
            // The OK callback is stored globally before the confirm panel opens, and the lot is
            // stored in CData.corps beside it.
            CGlobalData.eventHandlerDialogOk = enentHandlerOK;
            CData.corps.selectAuctionData = m_itemData;
            CUIPanelContral.ShowCorpsAuctionConfirmPanel();
        }
    }
    void OnBtnBuyClick()
    {
        if (m_itemData.ucAuctioned == 1)
        {
            CUIPanelContral.ShowTipByKey("corp_auction_the_price_is_highest");
            return;
        }
        if (m_itemData.usTotalLmt <= m_itemData.usBuyLmt)
        {
            CUIPanelContral.ShowTipByKey("corp_auction_buy_limit", new object[] { m_itemData.usTotalLmt });
            return;
        }
        // Buyout checks emoney against nFinalPrice rather than the current bid.
        if (CData.playerInfo.nEMoney < m_itemData.nFinalPrice)
        {
            //元宝不足
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
        }
        else
        {
            CData.corps.selectAuctionData = m_itemData;
            // OK sends a buyout request for the lot's n64ID; Cancel has no handler.
            CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt")
              , CConfig.CString.FormatStr("corp_auction_one_price_to_buy")
              , delegate()
              {
                  CData.corps.OnePriceToItem(m_itemData.n64ID);
              }
              , null
            );
        }
    }

    /// <summary>
    /// The new price is written into m_itemData as well as the label; true hides the marker and
    /// clears ucAuctioned, false shows the marker without changing ucAuctioned.
    /// </summary>
    public void SetCurPrice(int nPrice, bool bRefreshOnTime)
    {
        m_txtPrice1.text = nPrice.ToString();
        m_itemData.nCurPrice = nPrice;

        if (bRefreshOnTime)
        {
            m_sprMax.transform.localScale = Vector3.zero;
            m_itemData.ucAuctioned = 0;
        }
        else
        {
            m_sprMax.transform.localScale = Vector3.one;
        }
    }


    /// <summary>
    /// true subtracts usItemCnt from usBuyLmt (only when usBuyLmt &gt; 0), false adds it; for
    /// example total 5, bought 2, count 1 and false gives usBuyLmt 3 and the label "2/5".
    /// </summary>
    public void SetLimitData(bool bRefreshOnTime)
    {
        if (bRefreshOnTime)
        {
            if (m_itemData.usBuyLmt > 0)
            {
                m_itemData.usBuyLmt -= m_itemData.usItemCnt;
            }
        }
        else
        {
            m_itemData.usBuyLmt += m_itemData.usItemCnt;
        }

        string strLimit = string.Empty;
        // A usTotalLmt of 0 shows the no-limit text instead of a count.
        if (m_itemData.usTotalLmt == 0)
        {
            strLimit = CConfig.CString.FormatStr("corp_auction_no_limit");
            m_txtLimit.text = strLimit;
        }
        else
        {
            if (m_itemData.usTotalLmt <= m_itemData.usBuyLmt)
            {
                // An allowance that is used up is drawn as a color-tagged 0.
                strLimit = "[ff3131]0[-]";
            }
            else
            {
                strLimit = (m_itemData.usTotalLmt - m_itemData.usBuyLmt).ToString();
            }
            m_txtLimit.text = strLimit + "/" + m_itemData.usTotalLmt.ToString();
        }

    }

    public void SetData(CCorpAuctionItem itemData)
    {
        if (itemData != null)
        {
            m_itemData = itemData;
            m_award.InitAward(itemData.nItemTypeID, itemData.usItemCnt, false, false, false);
            CItemTypeUnitConfig itemTypeUnit = CConfig.ItemType.GetItemTypeByID(itemData.nItemTypeID);
            if (itemTypeUnit != null)
            {
                m_txtName.text = itemTypeUnit.strName; //物品名字
            }
            m_txtPrice1.text = itemData.nCurPrice.ToString(); //当前价格
            m_txtPrice2.text = itemData.nFinalPrice.ToString();   //一口价格
            // The marker is shown or hidden through its scale, not through SetActive.
            if (itemData.ucAuctioned == 1)
            {
                m_sprMax.transform.localScale = Vector3.one;
            }
            else
            {
                m_sprMax.transform.localScale = Vector3.zero;
            }

            // Seconds left by the server clock; for example deadline 1000 and server time 940 give
            // 60, and the first SetTime call shows 59.
            nTime = itemData.nDeadTimestamp - Utils.GetServerTimeStamp();
            // A new countdown starts only if no SetTime call is pending, so calling SetData again
            // updates nTime without running two timers.
            if (!IsInvoking("SetTime"))
            {
                SetTime();
            }

            string strLimit = string.Empty;
            if (m_itemData.usTotalLmt == 0)
            {
                strLimit = CConfig.CString.FormatStr("corp_auction_no_limit");
                m_txtLimit.text = strLimit;
            }
            else
            {
                if (m_itemData.usTotalLmt <= m_itemData.usBuyLmt)
                {
                    strLimit = "[ff3131]0[-]";
                }
                else
                {
                    strLimit = (m_itemData.usTotalLmt - m_itemData.usBuyLmt).ToString();
                }
                m_txtLimit.text = strLimit + "/" + m_itemData.usTotalLmt.ToString();
            }
            
        }
    }

    void SetTime()
    {
        --nTime;
        // More than ECD_ONE_MINUTER seconds left uses one color tag; at or below it uses the
        // other.
        if (nTime > (int)ENUM_CD_TYPE.ECD_ONE_MINUTER)
        {
            m_txtTime.text = "[a2ff00]" + Utils.FormatTimeBySec(nTime);
        }
        else
        {
            m_txtTime.text = "[ff3131]" + Utils.FormatTimeBySec(nTime);
        }
        
        // Schedules itself one second later while time remains; at zero or below it deletes the
        // lot by n64ID and notifies listeners.
        if (nTime > 0)
        {
            Invoke("SetTime", 1.0f);
        }
        else
        {
            CancelInvoke("SetTime");
            CData.corps.DelAuctionItemData(m_itemData.n64ID);
            EventDispatcher.GameWorld.DispatchEvent("strCorpAuctionActAutionOnce");
        }
    }
}
