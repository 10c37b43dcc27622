/*
 * Shows one rush-shop offer: the item, the original and offer prices with their currency icons, a
 * discount label, the remaining purchase count and a buy button. ShowItem fills the row from the
 * shop config and the server's purchase record. It greys the button when there is no record or the
 * limit is used up. onBuy then checks the grey state, the VIP level and the player's balance
 * before sending the purchase. Awake runs only once even though ShowItem calls it.
 */
using UnityEngine;
using Network;
using System;

public class OperateActiveRushShopItem : MonoBehaviour
{
    UISprite m_sprBg;
    UILabel m_uiLabelDiscount;
    AwardItemObject m_awardItemCell;
    UILabel m_uiLabelOriginalPrice;
    UISprite m_uiSpriteOriginalPrice;
    UILabel m_uiLabelCurrentPrice;
    UISprite m_uiSpriteCurrentPrice;
    UILabel m_uiLabelLimitBuy;
    string strLimitBuy = string.Empty;
    ExButton m_btnBuy;
    UILabel m_uiLabelLimitVIP;

    CShopItemUnitConfig m_Config;
    stSvrShopItem m_data;
    int m_nLeftTime = 0;

    bool isAwake = false;

    void Awake()
    {
        if (isAwake) 
            return;
        isAwake = true;
        m_sprBg = transform.FindChild("bg").GetComponent<UISprite>();
        m_uiLabelDiscount = transform.FindChild("txtDiscount").GetComponent<UILabel>();
        m_awardItemCell = transform.FindChild("AwardItemCell").GetComponent<AwardItemObject>();
        m_uiLabelOriginalPrice = transform.FindChild("originalPrice/value").GetComponent<UILabel>();
        m_uiSpriteOriginalPrice = transform.FindChild("originalPrice/icon").GetComponent<UISprite>();
        m_uiLabelCurrentPrice = transform.FindChild("currentPrice/value").GetComponent<UILabel>();
        m_uiSpriteCurrentPrice = transform.FindChild("currentPrice/icon").GetComponent<UISprite>();
        m_uiLabelLimitBuy = transform.FindChild("limitBuy").GetComponent<UILabel>();
        // The label's text from the scene is kept as a format template and the remaining count is
        // inserted into it with string.Format, so it needs a {0} placeholder.
        strLimitBuy = m_uiLabelLimitBuy.text;
        m_btnBuy = transform.FindChild("btnBuy").GetComponent<ExButton>();
        m_btnBuy.onClick.Add(new EventDelegate(onBuy));
        m_uiLabelLimitVIP = transform.FindChild("limitVIP").GetComponent<UILabel>();
    }

    public void ShowItem(CShopItemUnitConfig config, stSvrShopItem data)
    {
        Awake();
        m_Config = config;
        m_data = data;

        if (m_Config == null)
            return;
        if (m_uiLabelLimitVIP == null)
            return;

        // A shop level of 0 means no VIP requirement, so the VIP label is hidden and the first
        // background is used; otherwise the required level is shown.
        if (m_Config.nShopLev == 0)
        {
            m_uiLabelLimitVIP.gameObject.SetActive(false);
            m_sprBg.spriteName = "bg1";
            strLimitBuy = "[5fd1ff]" + strLimitBuy;
        }
        else
        {
            m_uiLabelLimitVIP.gameObject.SetActive(true);
            m_sprBg.spriteName = "bg2";
            m_uiLabelLimitVIP.text = m_Config.nShopLev.ToString();
            strLimitBuy = "[e7e7e7]" + strLimitBuy;
        }

        AwardInfo info = new AwardInfo();
        info.awardTypeID = m_Config.nItemTypeID;
        info.awardValue = m_Config.nAmount;
        m_awardItemCell.SetData(info, true,false,false, true);
        int nEffect = CConfig.ItemEffect.GetEffectByItemTypeID(info.awardTypeID);
        m_awardItemCell.SetIconEffect(nEffect, false);
        // The price uses nEMoney when it is set and nMoney otherwise. Both prices share the same
        // icon, and the offer price is always nActivePoint.
        int nOrigPriceValue = m_Config.nEMoney;
        if (nOrigPriceValue == 0)
        {
            nOrigPriceValue = m_Config.nMoney;
            m_uiSpriteOriginalPrice.spriteName = "sIcon3";
            m_uiSpriteCurrentPrice.spriteName = "sIcon3";
        }
        else
        {
            m_uiSpriteOriginalPrice.spriteName = "sIcon4";
            m_uiSpriteCurrentPrice.spriteName = "sIcon4";
        }
        
        m_uiLabelOriginalPrice.text = nOrigPriceValue.ToString();
        m_uiLabelCurrentPrice.text = m_Config.nActivePoint.ToString();

        // 计算四舍五入后的数值
        if (nOrigPriceValue != 0)
        {
            // The discount is the offer price over the original price times ten, rounded up to one
            // decimal. For 13 against 30, the ratio is 4.333 and Math.Round gives 4.3, which is
            // lower, so 4.4 is shown. For 7 against 9, 7.778 rounds to 7.8 and is shown as is. For
            // 40 against 80 the result is exactly 5 and is shown as "5". An offer price of 0 hides
            // the label.
            double dPercent = (double)(m_Config.nActivePoint) / (double)(nOrigPriceValue) * 10;
            double dRoundPercent = Math.Round(dPercent, 1);
            if (dRoundPercent > dPercent)
            {
                dPercent = (float)(dRoundPercent);
            }
            else if (dRoundPercent < dPercent)
            {
                dRoundPercent = dRoundPercent + 0.1;
            }

            if (dPercent == 0)
            {
                m_uiLabelDiscount.gameObject.SetActive(false);
            }
            else
            {
                m_uiLabelDiscount.gameObject.SetActive(true);
                string sPercent = string.Empty;
                if (dRoundPercent == (int)dRoundPercent)
                {
                    sPercent = ((int)dRoundPercent).ToString();
                }
                else
                {
                    sPercent = dRoundPercent.ToString("0.0");
                }
                m_uiLabelDiscount.text = CConfig.CString.FormatStr("active_rush_shop_item_discount", sPercent);
            }
        }
        else
        {
            m_uiLabelDiscount.gameObject.SetActive(false);
        }
        
        
        m_uiLabelLimitBuy.gameObject.SetActive(true);
        // Without a purchase limit the count label is hidden.
        if(m_Config.nUseLimitNum == 0)
        {
            m_uiLabelLimitBuy.gameObject.SetActive(false);
        }       

        // Without a server record, the offer is shown greyed, the count label is hidden and
        // nothing more is filled in.
        if (data == null)
        {
            m_btnBuy.label = CConfig.CString.GetStr("active_rush_shop");
            m_btnBuy.isGrayModel = true;
            m_uiLabelLimitBuy.gameObject.SetActive(false);
            return;
        }
        else
        {
            // Remaining purchases are the limit minus those already bought, floored at 0. A limit
            // of 5 with 2 bought leaves 3, shown in green as 3/5. With 0 left the button greys and
            // reads sold out, and the count turns red.
            m_nLeftTime = m_Config.nUseLimitNum - data.usBuydCnt;
            if (m_nLeftTime <= 0)
            {
                m_nLeftTime = 0;
                m_btnBuy.label = CConfig.CString.GetStr("active_sell_out");
                m_btnBuy.isGrayModel = true;
            }
            else
            {
                m_btnBuy.label = CConfig.CString.GetStr("active_rush_shop");
                m_btnBuy.isGrayModel = false;
            }
        }

        if (m_nLeftTime == 0)
        {
            string sLimitBuy = "[ff3131]" + m_nLeftTime + "/" + m_Config.nUseLimitNum;
            m_uiLabelLimitBuy.text = string.Format(strLimitBuy, sLimitBuy);
        }
        else
        {
            string sLimitBuy = "[a2ff00]" + m_nLeftTime + "/" + m_Config.nUseLimitNum;
            m_uiLabelLimitBuy.text = string.Format(strLimitBuy, sLimitBuy);
        }
    }

    /// <summary>
    /// A greyed button only shows a tip: sold out when a record exists with nothing left, or no
    /// activity when there is no record.
    /// </summary>
    void onBuy()
    {
        if (m_btnBuy.isGrayModel)
        {
            if (m_data != null)
            {
                if (m_nLeftTime == 0)
                {
                    CUIPanelContral.ShowTipByKey("active_shop_have_sell_out");
                    return;
                }
            }
            else
            {
                CUIPanelContral.ShowTipByKey("boss_no_activity");
                return;
            }
            
            return;
        }

        // Next come the VIP level and then the balance of the currency the offer uses; each check
        // stops with its own prompt before the purchase request is sent.
        if (m_Config.nShopLev > CData.playerInfo.nVip)
        {
            CUIPanelContral.ShowVipLevelNotEnoughtTipPanel();
            return;
        }

        if (m_Config.nEMoney > 0 && m_Config.nActivePoint > CData.playerInfo.nEMoney)
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
            return;
        }
        if (m_Config.nMoney > 0 && m_Config.nActivePoint > CData.playerInfo.nMoney)
        {
            CUIPanelContral.ShowTipByKey("active_coin_not_enough");
            return;
        }
        CData.item.BuyNewSvrRuchShopItem(m_Config.nID);
    }
}
