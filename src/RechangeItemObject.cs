/*
 * Drives one recharge shop tile. SetConfig fills the title, gift text, flag sprite and icon from a
 * CRechargeUnitConfig. UpdateBuyTimes then lays the player's purchase state for that same config
 * over the tile. Clicking the buy button does not buy anything directly; it broadcasts the stored
 * config on the "strRechargeBuyItem" event. Awake must run before either setter because it
 * resolves every child widget, hides the gift tip and makes the flag and double sprites
 * transparent.
 */
using UnityEngine;

public class RechangeItemObject : MonoBehaviour
{
    UILabel txtTitle;
    UITexture imgRechange;
    GameObject goGift;
    UILabel txtGift;
    ExButton btnRechange;
    UILabel txtBuyLabel;

    /// <summary>
    /// Both values are copied from the last matching CChargeShopUnitData; nEndTime is the raw
    /// server timestamp that GetLastDay converts.
    /// </summary>
    int nBuyTimes = 0;
    int nEndTime = 0;

    UISprite sprActiveFlag;

    UISprite m_spriteDouble;

    void Awake()
    {
        txtTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();
        imgRechange = transform.FindChild("imgRechange").GetComponent<UITexture>();
        goGift = transform.FindChild("sprTips").gameObject;
        Utils.SetActiveSafety(goGift, false);
        txtGift = goGift.transform.FindChild("txtDesc").GetComponent<UILabel>();
        sprActiveFlag = transform.FindChild("sprActiveFlag").GetComponent<UISprite>();
        sprActiveFlag.alpha = 0.0f;

        Utils.AttachComponentByPath(ref m_spriteDouble, transform, "DoubleSprite", false, true);
        m_spriteDouble.alpha = 0.0f;

        btnRechange = transform.FindChild("btnBuy").GetComponent<ExButton>();
        btnRechange.onClick.Add(new EventDelegate(onBtnBuyClick));
        txtBuyLabel = btnRechange.transform.FindChild("Label").GetComponent<UILabel>();
    }

    void onBtnBuyClick()
    {
        // No event is sent until SetConfig has stored a config, so a tile clicked before
        // configuration has no effect.
        if (saveConfig != null)
        {
            EventDispatcher.GameWorld.DispatchEvent("strRechargeBuyItem", saveConfig);
        }
    }

    /// <summary>
    /// Shared by SetConfig, GetConfig, the click handler and UpdateBuyTimes; UpdateBuyTimes ignores
    /// any data whose shop id differs from this config's nID.
    /// </summary>
    CRechargeUnitConfig saveConfig;
    /// <summary>
    /// Passing bInit false refreshes the text and flag but skips reloading the icon texture. A null
    /// config leaves every widget as it was.
    /// </summary>
    public void SetConfig(CRechargeUnitConfig rConfig, bool bInit = true)
    {
        saveConfig = rConfig;
        if (saveConfig != null)
        {
            // Money cards of card type 1 and card type 0 get the description highlighted plus a
            // second localized line; every other item shows the plain description.
            if (saveConfig.nType == (int)eShopUnitType.eShopUnitType_MoneyCard &&
                saveConfig.nCardType == 1)
            {
                string strEnd = CConfig.CString.GetStr("recharge_card_month_desc2");
                txtGift.text = string.Format("[ffd97d]{0}[-]\n{1}",
                    saveConfig.strDesc, strEnd);
            }
            else if (saveConfig.nType == (int)eShopUnitType.eShopUnitType_MoneyCard &&
                saveConfig.nCardType == 0)
            {
                string strEnd = CConfig.CString.GetStr("recharge_card_everyday_desc2");
                txtGift.text = string.Format("[ffd97d]{0}[-]\n{1}",
                    saveConfig.strDesc, strEnd);
            }
            else
            {
                txtGift.text = saveConfig.strDesc;
            }

            if (saveConfig.nType == (int)eShopUnitType.eShopUnitType_MoneyCard)
            {
                txtTitle.text = saveConfig.strName;
            }
            else
            {
                txtTitle.text = CConfig.CString.FormatStr("recharge_title", saveConfig.nEMoneyNew);
            }

            // nFlag 0 hides the flag. A nonzero value outside the three known flags makes the flag
            // visible but keeps whatever sprite name it had last.
            if (saveConfig.nFlag != 0)
            {
                sprActiveFlag.alpha = 1;
                if (saveConfig.nFlag == (int)eRechargeShopItemFlag.eShopItemFlag_New)
                {
                    sprActiveFlag.spriteName = "active_103";
                }
                else if (saveConfig.nFlag == (int)eRechargeShopItemFlag.eShopItemFlag_Hot)
                {
                    sprActiveFlag.spriteName = "active_104";
                }
                else if (saveConfig.nFlag == (int)eRechargeShopItemFlag.eShopItemFlag_Best)
                {
                    sprActiveFlag.spriteName = "active_100";
                }
            }
            else
            {
                sprActiveFlag.alpha = 0;
            }

            if (bInit)
            {
                CResManager.singleton.LoadSpecialRechangeIconUIRes(imgRechange, saveConfig.nIcon);
            }
        }
    }

    /// <summary>
    /// Counts whole days from server time to nEndTime. TimeSpan.Days truncates, so 1 day 23 hours
    /// gives 1, and an end time already past clamps to 0.
    /// </summary>
    int GetLastDay()
    {
        System.DateTime serverDate = Utils.GetServerTime();
        System.DateTime endDate = Utils.GetTime(nEndTime);
        System.TimeSpan ts = endDate - serverDate;
        int nDay = ts.Days;
        return nDay < 0 ? 0 : nDay; 
    }

    public CRechargeUnitConfig GetConfig()
    {
        return saveConfig;
    }

    /// <summary>
    /// Expects SetConfig to have run first; a server record is applied only when its nShoppItemID
    /// equals the config nID. On every call the button is re-enabled and priced first, and the
    /// card-specific cases below may then disable it again.
    /// </summary>
    public void UpdateBuyTimes(CChargeShopUnitData sData)
    {
        if (sData == null)
        {
            return;
        }

        if (saveConfig != null && saveConfig.nID == sData.nShoppItemID)
        {
            nBuyTimes = sData.nAmount;
            nEndTime = sData.nEndTime;
            
            // The gift tip shows only while the item has never been bought, meaning an amount of 0
            // or less.
            if(nBuyTimes <= 0)
            {
                Utils.SetActiveSafety(goGift, true);
            }
            else
            {
                Utils.SetActiveSafety(goGift, false);
            }

            btnRechange.isEnabled = true;
            txtBuyLabel.text = CConfig.CString.FormatStr("recharge_cost", saveConfig.nPrice);

            if (saveConfig.nType == (int)eShopUnitType.eShopUnitType_MoneyCard)
            {
                // A bought card of type 1 keeps the tip visible but replaces its text with the
                // remaining day count from GetLastDay.
                if (saveConfig.nCardType == 1 && nBuyTimes > 0)
                {
                    Utils.SetActiveSafety(goGift, true);
                    goGift.SetActive(true);
                    int nDay = GetLastDay();
                    txtGift.text = "[ffd97d]"+CConfig.CString.FormatStr("recharge_end_time", nDay);
                }
                else if (saveConfig.nCardType == 0 && nBuyTimes > 0)
                {
                    // A bought card of type 0 turns the button grey, disables it and restores the
                    // two-line description.
                    txtBuyLabel.text = CConfig.CString.GetStr("recharge_buy_success");
                    btnRechange.isGrayModel = true;
                    btnRechange.isEnabled = false;
                    Utils.SetActiveSafety(goGift, true);
                    string strEnd = CConfig.CString.GetStr("recharge_card_everyday_desc2");
                    txtGift.text = string.Format("[ffd97d]{0}[-]\n{1}",
                        saveConfig.strDesc, strEnd);
                }

                // Cards never show the double sprite. Other items show it only while unbought; for
                // example, an amount of 0 gives alpha 1.
                m_spriteDouble.alpha = 0.0f;
            }
            else
            {
                if (nBuyTimes > 0)
                {
                    m_spriteDouble.alpha = 0.0f;
                }
                else
                {
                    m_spriteDouble.alpha = 1.0f;
                }
            }   
        }
    }

    /// <summary>
    /// Splits each packed integer by division: year is value / 10000, month is the next two digits
    /// and day is value % 100. The range is printed as begin - end, without zero padding.
    /// </summary>
    string GetLastTime(int nBegin, int nEnd)
    {
        int nByear = nBegin / 10000;
        int nBmonth = (nBegin - nByear * 10000) / 100;
        int nBday = nBegin % 100;
        int nEyear = nEnd / 10000;
        int nEmonth = (nEnd - nEyear*10000) / 100;
        int nEday = nEnd % 100;

        return "" + nByear + "/" + nBmonth + "/" + nBday + " - " + nEyear + "/" + nEmonth + "/" + nEday;
    }

    public void UpdateEffect(bool bShow)
    {

    }
}
