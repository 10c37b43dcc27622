/*
 * Shows one VIP gift card in two modes: a free reward for a VIP level, or a shop gift bought with
 * currency. Awake clones the item icon into three award slots and switches on shop mode when
 * either cost label exists. SetData(int) fills the slots from the level's VIP award config and
 * sets the claim button's state. SetData(int, CShopItemUnitConfig) fills them from the shop item
 * instead, with prices and a buy limit. OnBtnActiveClick uses the saved level and shop config to
 * claim, buy, or open a currency panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPGiftObject : MonoBehaviour
{
    private CommonAward goItemCell;
    private ExButton btnActive;
    private UILabel txtActive;
    private UILabel txtTitle;

    private UILabel txtCostOld;
    private UILabel txtCostNow;

    /// <summary>
    /// Holds the template cell plus two clones, so a card shows at most three awards and ignores
    /// any extra config entries.
    /// </summary>
    private List<CommonAward> itemList = new List<CommonAward>();

    /// <summary>
    /// Set once in Awake from the prefab's children. It decides what a click does, whichever
    /// SetData overload filled the card.
    /// </summary>
    private bool m_isShopModel = false;

    private CShopItemUnitConfig m_saveShopConfig;

    /// <summary>
    /// Saved by both SetData overloads and compared against the player's VIP level when the button
    /// is clicked.
    /// </summary>
    private int m_saveVIPLevel;

    private void Awake()
    {
        txtTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();

        goItemCell = transform.FindChild("ItemIcon").GetComponent<CommonAward>();
        itemList.Add(goItemCell);
        // Clones sit to the right of the template: i = 0 gives x + 85, i = 1 gives x + 170.
        for (int i = 0; i < 2; i++)
        {
            CommonAward item = NGUITools.AddChild(this.gameObject, goItemCell.gameObject).GetComponent<CommonAward>();
            if (item != null)
            {
                item.transform.localPosition = goItemCell.transform.localPosition + new Vector3((i+1)*85,0,0);
                itemList.Add(item);
            }
        }

        btnActive = transform.FindChild("BtnActive").GetComponent<ExButton>();
        btnActive.onClick.Add(new EventDelegate(OnBtnActiveClick));
        btnActive.gameObject.SetActive(false);
        txtActive = btnActive.transform.FindChild("Label").GetComponent<UILabel>();

        Transform t1 = this.transform.FindChild("txtOldCost");
        // Finding either cost label switches the card into shop mode. Both labels stay hidden
        // until a shop config is set.
        if (t1 != null)
        {
            m_isShopModel = true;

            txtCostOld = t1.GetComponent<UILabel>();
            txtCostOld.text = string.Empty;
            txtCostOld.gameObject.SetActive(false);
        }

        Transform t2 = this.transform.FindChild("txtNowCost");
        if (t2 != null)
        {
            m_isShopModel = true;

            txtCostNow = t2.GetComponent<UILabel>();
            txtCostNow.text = string.Empty;
            txtCostNow.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        // Clears any pending Invoke on this component, then schedules UpdateEffect for half a
        // second later.
        CancelInvoke();
        Invoke("UpdateEffect", 0.5f);
    }

    private void OnBtnActiveClick()
    {
        // The VIP level check comes first, so a player below the level gets the not-enough tip in
        // either mode.
        if (CData.playerInfo.nVip >= m_saveVIPLevel)
        {
            if (m_isShopModel)
            {
                if (m_saveShopConfig != null)
                {
                    // The purchase needs both currencies to be enough. If both are short, money is
                    // checked first, so the money buy panel opens rather than the pay tips panel.
                    if (CData.playerInfo.nEMoney >= m_saveShopConfig.nEMoney && CData.playerInfo.nMoney >= m_saveShopConfig.nMoney)
                    {
                        CData.item.BuyShopItem(m_saveShopConfig.nShopType, m_saveShopConfig.nID, 0, 1);
                    }
                    else if (CData.playerInfo.nMoney < m_saveShopConfig.nMoney)
                    {
                        CUIPanelContral.ShowMoneyBuyPanel();
                    }
                    else if (CData.playerInfo.nEMoney < m_saveShopConfig.nEMoney)
                    {
                        CUIPanelContral.ShowPayTipsPanel();
                    }
                }
            }
            else
            {
                // Level 0 never sends a reward request.
                if (m_saveVIPLevel > 0)
                {
                    CData.playerInfo.GetVipRewardAsk(m_saveVIPLevel);
                }
            }
        }
        else
        {
            CUIPanelContral.ShowVipLevelNotEnoughtTipPanel();
        }
    }

    /// <summary>
    /// 设置数据（VIP等级和赠送信息）
    /// </summary>
    /// <param name="nVIPLevel"></param>
    public void SetData(int nVIPLevel)
    {
        // Stored before any UI work so a later click uses this level.
        m_saveVIPLevel = nVIPLevel;
        txtTitle.text = CConfig.CString.FormatStr("vip_gift_free_title", m_saveVIPLevel);

        CAwardUnitConfig AwardCfg = CConfig.Award.GetVIPGiftsByLevel(m_saveVIPLevel);
        if (AwardCfg != null)
        {
            List<AwardInfo> cfgItems = AwardCfg.GetAwardList(false);

            // Slots past the config's award count are hidden; with 2 awards, the third slot is
            // turned off.
            for (int i = 0; i < itemList.Count; i++)
            {
                if (i < cfgItems.Count)
                {
                    itemList[i].gameObject.SetActive(true);
                    itemList[i].InitAward(cfgItems[i].awardTypeID, cfgItems[i].awardValue, false, false, false);
                    itemList[i].CheckExEffectDisplay();
                }
                else
                {
                    itemList[i].gameObject.SetActive(false);
                }
            }

            txtActive.text = CConfig.CString.FormatStr("vip_gift_shop_item_receive");

            // Three states: a level above the player's shows the button grey and disabled; a
            // reachable, claimable reward enables it; a reachable reward that can't be claimed
            // stays grey with the other label text.
            if (m_saveVIPLevel > CData.playerInfo.nVip)
            {
                // VIP等级不够
                btnActive.gameObject.SetActive(true); 
                btnActive.isGrayModel = true;
                btnActive.isEnabled = false;
            }
            else
            {
                bool isFree = CData.playerInfo.CanGetVipLevReward(m_saveVIPLevel);
                if (isFree)
                {
                    btnActive.gameObject.SetActive(true);
                    btnActive.isGrayModel = !isFree;
                    btnActive.isEnabled = isFree;
                }
                else
                {
                    btnActive.gameObject.SetActive(true);
                    btnActive.isGrayModel = true;
                    btnActive.enabled = false;
                    txtActive.text = CConfig.CString.FormatStr("peerage_buff_get");
                }
            }
        }
        else
        {
            // With no award config every slot and the button are hidden, but the title set above
            // stays.
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
            btnActive.gameObject.SetActive(false);
        }

        UpdateEffect();
    }

    /// <summary>
    /// 设置数据（VIP等级和赠送信息）
    /// </summary>
    /// <param name="nVIPLevel"></param>
    public void SetData(int nVIPLevel, CShopItemUnitConfig shopConfig)
    {
        m_saveVIPLevel = nVIPLevel;
        m_saveShopConfig = shopConfig;

        txtTitle.text = CConfig.CString.FormatStr("vip_gift_shop_item_title", m_saveVIPLevel);

        if (m_saveShopConfig != null)
        {
            if (txtCostOld != null)
            {
                txtCostOld.gameObject.SetActive(true);
                // The old price is shown as ten times the current EMoney price, e.g. 60 is shown
                // as "600".
                txtCostOld.text = string.Empty + (m_saveShopConfig.nEMoney * 10);
            }

            if (txtCostNow != null)
            {
                txtCostNow.gameObject.SetActive(true);
                txtCostNow.text = m_saveShopConfig.nEMoney.ToString();
            }

            List<AwardInfo> cfgItems = m_saveShopConfig.GetGiftAwards();

            for (int i = 0; i < itemList.Count; i++)
            {
                if (i < cfgItems.Count)
                {
                    itemList[i].gameObject.SetActive(true);
                    itemList[i].InitAward(cfgItems[i].awardTypeID, cfgItems[i].awardValue, false, false, false);
                    itemList[i].CheckExEffectDisplay();
                }
                else
                {
                    itemList[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }

        // The button is enabled only when the player's VIP level is at least the card's level.
        bool isEnabelVIP = CData.playerInfo.nVip >= m_saveVIPLevel;

        if (m_saveShopConfig != null)
        {
            btnActive.gameObject.SetActive(true);
            btnActive.isGrayModel = !isEnabelVIP;
            btnActive.isEnabled = isEnabelVIP;

            txtActive.text = CConfig.CString.FormatStr("vip_gift_shop_item_buy");
            // A nonzero nBuyLimitType means purchases are limited. Once the count from CData.shop
            // reaches nUseLimitNum, the button greys out, its label changes, and both prices are
            // hidden.
            if (m_saveShopConfig.nBuyLimitType != 0)
            {
                // The counts come from CData.shop. VIPMainPanel re-queries them and redraws the
                // page when QueryUserBuyItemSuccess arrives.
                int nUseTimes = CData.shop.GetShopItemBuyTimes(m_saveShopConfig.nShopType, m_saveShopConfig.nID);

                if (nUseTimes >= m_saveShopConfig.nUseLimitNum)
                {
                    btnActive.gameObject.SetActive(true);
                    btnActive.isGrayModel = true;
                    btnActive.enabled = false;
                    txtActive.text = CConfig.CString.FormatStr("recharge_buy_success");

                    if (txtCostNow != null)
                        txtCostNow.gameObject.SetActive(false);

                    if (txtCostOld != null)
                        txtCostOld.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            btnActive.gameObject.SetActive(false);


            if (txtCostNow != null)
                txtCostNow.gameObject.SetActive(false);

            if (txtCostOld != null)
                txtCostOld.gameObject.SetActive(false);
        }

        UpdateEffect();
    }

    private void UpdateEffect()
    {
    }
}
