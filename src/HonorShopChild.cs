/*
 * Shows one honor shop entry and handles its exchange button; HonorPanel reuses the same instance
 * across areas. SetHonorShopChildInfo reads the shop item config and fills the icon, the rank
 * requirement, a single cost and the buy-limit state, and keeps the figures in fields.
 * ClickExchangeBtn checks those fields in order: rank, item, money, emoney, then the buy limit
 * read again at click time. Each failed check shows a tip and returns, and a buy request is sent
 * only when every check passes.
 */
using UnityEngine;

/// <summary>
/// 荣誉商店子项
/// </summary>
public class HonorShopChild : MonoBehaviour
{
    const int MAX_HONOR_AREA_AMOUNT = 6;//战区最大数量

    ItemIconObject m_scriptItem;//兑换道具

    GameObject m_goHonorAsk;//荣誉等级需求标签
    UILabel m_labelHonorAskLev;//荣誉阶位

    UITexture m_iconCurrency;//兑换货币
    UILabel m_labelCurrencyNum;//兑换消耗

    GameObject m_goCanExchange;//"兑换"
    GameObject m_goNoExchange;//"已兑换"

    ExDragButton m_exdragbtnExchange;//兑换按钮

    UILabel m_labelBuyLimit;//购买限制

    /// <summary>
    /// Shop type from HonorPanel (ENUM_SHOP_HONOR plus area ID minus one). It is used for buy
    /// counts, for the request and to recover the area ID.
    /// </summary>
    int m_nHonorShopID = 0;
    /// <summary>
    /// Reset to 0 when the next config has no level requirement, so a reused child does not keep
    /// the previous item's requirement.
    /// </summary>
    int m_nAskHonorLev = 0;//需要的荣誉等级
    /// <summary>
    /// Only one of the item, money and emoney costs is nonzero after setup, because
    /// SetHonorShopChildInfo picks the first nonzero kind.
    /// </summary>
    int m_nAskExchangeItemTypeID = 0;//兑换消耗道具typeID
    int m_nAskExchangeMoney = 0;//兑换消耗银两
    int m_nAskExchangeEMoney = 0;//兑换消耗元宝
    int m_nAskExchangeItemTypeAmount = 0;//兑换消耗道具数量
    string m_strAskExchangeItemTypeName = string.Empty;

    int m_nShopItemConfigID = 0;//商店物品unitconfig的id
    void Awake()
    {
        m_scriptItem = transform.FindChild("Item").GetComponent<ItemIconObject>();
        m_goHonorAsk = transform.FindChild("HonerAsk").gameObject;
        m_labelHonorAskLev = m_goHonorAsk.transform.FindChild("HonerAskLevLabel").GetComponent<UILabel>();

        Transform trasCost = transform.FindChild("Cost");
        m_iconCurrency = trasCost.FindChild("Texture").GetComponent<UITexture>();
        m_labelCurrencyNum = trasCost.FindChild("CurrencyNumLabel").GetComponent<UILabel>();

        m_exdragbtnExchange = transform.FindChild("ExchangeBtn").GetComponent<ExDragButton>();
        m_goCanExchange = transform.FindChild("CanExchangeLabel").gameObject;
        m_goNoExchange = transform.FindChild("NoExchangeLabel").gameObject;

        m_labelBuyLimit = transform.FindChild("BuyLimitLabel").GetComponent<UILabel>();

        UIEventListener.Get(m_exdragbtnExchange.gameObject).onClick = ClickExchangeBtn;
    }

    void OnDestroy()
    {
    }

    //设置商店子项信息
    public void SetHonorShopChildInfo(int nShopItemConfigID, int nHonorShopID)
    {
        // Clears the costs first because the entry is reused. Cost precedence below is consumed
        // item, then money, then emoney, so at most one cost is recorded.
        m_nAskExchangeItemTypeID = 0;
        m_nAskExchangeItemTypeAmount = 0;
        m_nAskExchangeMoney = 0;
        m_nAskExchangeEMoney = 0;

        CShopItemUnitConfig pData = CConfig.ShopItem.GetShopItemByID(nShopItemConfigID);
        if (pData != null)
        {
            // The shop type and config ID change only when the config is found. A missing config
            // leaves the previous values.
            m_nHonorShopID = nHonorShopID;
            m_nShopItemConfigID = pData.nID;

            m_scriptItem.SetData(pData.nItemTypeID, 0, pData.nAmount, false, false);

            // An entry with no matching rank info hides the requirement tag and sets the required
            // level to 0, so any rank passes.
            CHonorLvlUnitConfig honorLvInfo = CConfig.HonorLvl.GetHonorLvlInfoByLev(pData.nShopLev);
            if (null != honorLvInfo)
            {
                m_goHonorAsk.SetActive(true);
                m_labelHonorAskLev.text = honorLvInfo.strLvName;

                m_nAskHonorLev = pData.nShopLev;
            }
            else
            {
                m_goHonorAsk.SetActive(false);

                m_nAskHonorLev = 0;
            }

            //消耗道具
            if (pData.nConsumeAmount1 != 0)
            {
                CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(pData.nConsumeItem1);
                if (null != itemType)
                {
                    m_strAskExchangeItemTypeName = itemType.strName;
                }

                m_nAskExchangeItemTypeID = pData.nConsumeItem1;
                m_nAskExchangeItemTypeAmount = pData.nConsumeAmount1;

                CResManager.singleton.LoadItemUIRes(m_iconCurrency, m_nAskExchangeItemTypeID, string.Empty);
                m_labelCurrencyNum.text = m_nAskExchangeItemTypeAmount.ToString();
            }
            else if (pData.nMoney != 0)
            {
                CResManager.singleton.LoadItemUIRes(m_iconCurrency, 1, string.Empty);
                m_labelCurrencyNum.text = pData.nMoney.ToString();

                m_nAskExchangeMoney = pData.nMoney;
            }
            else if (pData.nEMoney != 0)
            {
                CResManager.singleton.LoadItemUIRes(m_iconCurrency, 2, string.Empty);
                m_labelCurrencyNum.text = pData.nEMoney.ToString();

                m_nAskExchangeEMoney = pData.nEMoney;
            }

            //购买次数限制
            if (pData.nBuyLimitType != 0)
            {
                // Count already bought for this item in this shop type; with a limit of 3 and 3
                // bought, the button grays and the "exchanged" label shows.
                int nBuyTimes = CData.shop.GetShopItemBuyTimes(m_nHonorShopID, pData.nID);

                if (nBuyTimes >= pData.nUseLimitNum)
                {
                    m_exdragbtnExchange.isGrayModel = true;
                    
                    m_goCanExchange.SetActive(false);
                    m_goNoExchange.SetActive(true);
                }
                else
                {
                    m_exdragbtnExchange.isGrayModel = false;

                    m_goCanExchange.SetActive(true);
                    m_goNoExchange.SetActive(false);
                }

                m_labelBuyLimit.gameObject.SetActive(true);
                // Shows bought against limit, such as 1 and 3.
                m_labelBuyLimit.text = CConfig.CString.FormatStr("common_process", new object[] { nBuyTimes, pData.nUseLimitNum });
            }
            else
            {
                // No limit type: the button is active and the limit label is hidden.
                m_exdragbtnExchange.isGrayModel = false;

                m_goCanExchange.SetActive(true);
                m_goNoExchange.SetActive(false);

                m_labelBuyLimit.gameObject.SetActive(false);
            }
        }
    }

    //点击兑换
    void ClickExchangeBtn(GameObject go)
    {
        //荣誉等级判断
        int nHonor = CData.playerInfo.GetHonorByAreaID(m_nHonorShopID - (int)ENUM_Shop.ENUM_SHOP_HONOR + 1);
        // Recovers the area ID from the shop type and compares the required level with the
        // player's level in that area.
        if (m_nAskHonorLev > CConfig.HonorLvl.GetHonorLev(nHonor))
        {
            CUIPanelContral.ShowTipByKey("honor_not_enough");
            return;
        }

        //消耗道具判断
        if (m_nAskExchangeItemTypeID != 0)
        {
            int nHaveAmount = CData.item.GetAmountByTypeID(m_nAskExchangeItemTypeID);
            if (nHaveAmount < m_nAskExchangeItemTypeAmount)
            {
                CUIPanelContral.ShowTipByKey("honor_use_item_not_enough", new object[] { m_strAskExchangeItemTypeName });
                return;
            }
        }

        //银两判断
        if (m_nAskExchangeMoney != 0 && CData.playerInfo.nMoney < m_nAskExchangeMoney)
        {
            CUIPanelContral.ShowTipByKey("honor_use_item_not_enough", new object[] { CConfig.CString.GetStr("comm_money") });
            return;
        }

        //元宝判断
        if (m_nAskExchangeEMoney != 0 && CData.playerInfo.nEMoney < m_nAskExchangeEMoney)
        {
            CUIPanelContral.ShowTipByKey("honor_use_item_not_enough", new object[] { CConfig.CString.GetStr("comm_emoney") });
            return;
        }

        //购买次数判断
        CShopItemUnitConfig pData = CConfig.ShopItem.GetShopItemByID(m_nShopItemConfigID);
        if (pData != null && pData.nBuyLimitType != 0)
        {
            int nBuyTimes = CData.shop.GetShopItemBuyTimes(m_nHonorShopID, pData.nID);
            if (nBuyTimes >= pData.nUseLimitNum)
            {
                CUIPanelContral.ShowTipByKey("tips_buy_limit_not_enough");
                return;
            }
        }

        // The shop type is cast to byte for the request, and quantity is always 1.
        CData.item.BuyShopItem((byte)m_nHonorShopID, m_nShopItemConfigID, 0, 1);
    }
}
