/*
 * Drives one row of the city trade shop. CreateUI finds the child widgets once, and Awake hides
 * the selection mark, sends icon clicks to an info event and wires the buy button to
 * OnBtnBuyClick. SetData fills the row from a trade goods config: it scales both sell rewards by
 * the award multiple for the current trade's news level, and it lays out one or two sell icons
 * from positions saved in CreateUI. The only goods state kept is its ID, which the info event
 * carries and which the buy handler uses to fetch the config again before it checks buy times and
 * the player's funds and calls TradeBuy. The isEnabled and isBuy setters restyle the buy button
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

//商城交易cell
public class CityTradeItemObject : MonoBehaviour
{
    //保存交易物品的ID
    private int m_saveGoodID;

    private UISprite m_spriteQuality = null;                       //物品品质Sprite
    private UITexture m_textureItem = null;                        //物品图标
    /// <summary>
    /// Selection highlight under the icon; Awake hides it and nothing in this class shows it again.
    /// </summary>
    private GameObject m_goItemSelect = null;

    private UISprite m_spriteSellIcon = null;                           //出售金钱图标
    private UILabel m_labelSellHonor = null;                            //出售荣誉
    private UISprite m_spriteSellHonor = null;                           //出售荣誉图标
    private UILabel m_labelSellPrice = null;                            //出售价格

    private ExButton m_btnBuy = null;                               //购买按钮
    private UISprite m_spriteBtnBuyIcon = null;                       //购买花钱图标
    private GameObject m_goBtnBuyLabel = null;                      //购买按钮文字
    private GameObject m_goBtnBuyOutLabel = null;                   //购买完文字
    private UILabel m_labelBtnBuyPrice = null;						//购买按钮价格

    /// <summary>
    /// Layout anchors set in CreateUI: m_pos1 and m_pos2 are the prefab positions of the money and
    /// honor sell icons, and m_pos3 keeps m_pos1's x with the midpoint of the two y values, so a
    /// lone icon sits between both slots. Example: y values of 10 and -10 give m_pos3 a y of 0 (and
    /// a z of 0).
    /// </summary>
    private Vector3 m_pos1;
    private Vector3 m_pos2;
    private Vector3 m_pos3;


    /// <summary>
    /// Each lookup runs only while its field is still null, so a repeat call keeps the earlier
    /// references.
    /// </summary>
    void CreateUI()
    {
        if (m_textureItem == null)
        {
            //图标
            m_textureItem = Utils.FindChildComponentByPath<UITexture>(gameObject, "UIItemIcon/icon");
        }

        if (m_spriteQuality == null)
        {
            //物品品质sprite
            m_spriteQuality = Utils.FindChildComponentByPath<UISprite>(gameObject, "UIItemIcon/sprQuery");
        }

        if (m_goItemSelect == null)
        {
            m_goItemSelect = Utils.FindChildByPath(gameObject, "UIItemIcon/sprSelect");
        }


        if (m_spriteSellIcon == null)
        {
            //出售金钱sprite
            m_spriteSellIcon = Utils.FindChildComponentByPath<UISprite>(gameObject, "SellPrice");
        }

        if (m_labelSellPrice == null)
        {
            //出售价格
            m_labelSellPrice = Utils.FindChildComponentByPath<UILabel>(gameObject, "SellPrice/Label");
        }

        if (m_btnBuy == null)
        {
            //购买
            m_btnBuy = Utils.FindChildComponentByPath<ExButton>(gameObject, "BtnBuy");
        }

        if (m_spriteBtnBuyIcon == null)
        {
            //购买花钱图标
            m_spriteBtnBuyIcon = Utils.FindChildComponentByPath<UISprite>(gameObject, "BtnBuy/LabelBuy/sprCost");
        }

        if (m_goBtnBuyLabel == null)
        {
            //购买按钮文字
            m_goBtnBuyLabel = Utils.FindChildByPath(gameObject, "BtnBuy/LabelBuy");
        }

        if (m_goBtnBuyOutLabel == null)
        {
            //购买完文字
            m_goBtnBuyOutLabel = Utils.FindChildByPath(gameObject, "BtnBuy/LabelBuyOut");
        }

        if (m_labelBtnBuyPrice == null)
        {
            //购买价格
            m_labelBtnBuyPrice = Utils.FindChildComponentByPath<UILabel>(gameObject, "BtnBuy/LabelBuy/LabelPrice");
        }

        //出售荣誉
        Utils.AttachComponentByPath<UILabel>(ref m_labelSellHonor, transform, "SellHonor/Label");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteSellHonor, transform, "SellHonor");
        

        // Read from the prefab before any SetData can move either icon; reading them again after a
        // SetData would save the moved positions instead.
        m_pos1 = m_spriteSellIcon.transform.localPosition;
        m_pos2 = m_spriteSellHonor.transform.localPosition;
        m_pos3 = new Vector3(m_pos1.x, (m_pos1.y + m_pos2.y) / 2);
    }

    void Awake()
    {
        //创建UI
        CreateUI();

        //物品过程隐藏
        Utils.SetActiveSafety(m_goItemSelect, false);

        //事件
        Utils.UIOnClick(gameObject, "UIItemIcon", OnBtnInfoClick);
        // m_btnBuy must have been found by CreateUI, because its gameObject is read here.
        Utils.UIOnClick(m_btnBuy.gameObject, OnBtnBuyClick);

    }

    //设置界面数据
    public void SetData(CTradeGoodsUnitConfig goodConfig, bool isBuy = true)
    {
        // A null config leaves the row as it was, including the previous goods ID.
        if (goodConfig == null)
        {
            return;
        }

        m_saveGoodID = goodConfig.nGoodID;
        //物品品质Sprite
        m_spriteQuality.spriteName = "quality_" + goodConfig.quality;
        //资源Image
        CResManager.singleton.LoadItemUIRes(m_textureItem, goodConfig.nLookFace);

        //购买价格
        if (goodConfig.nMoney > 0)
        {
            // Money wins: when both nMoney and nEMoney are positive only the money price shows,
            // and when neither is, the icon and price keep their previous values.
            m_spriteBtnBuyIcon.spriteName = "sIcon3";
            m_labelBtnBuyPrice.text = Utils.NumberToString(goodConfig.nMoney);
        }
        else if (goodConfig.nEMoney > 0)
        {
            m_spriteBtnBuyIcon.spriteName = "sIcon4";
            m_labelBtnBuyPrice.text = Utils.NumberToString(goodConfig.nEMoney);
        }

        CCityTradeInfo cityTradeInfo = CData.cityInfo.nowTradeInfo;
        // Both sell rewards are multiplied by this value and truncated by the int cast; for
        // example a sell money of 200 with a multiple of 1.5 shows 300.
        float multiple = CConfig.Config.GetTradeAwardTimes(cityTradeInfo.nNewsLev);


        //出售价格
        if (goodConfig.nSellMoney > 0)
        {
            // Each sell label is written only when its amount is positive; otherwise it keeps its
            // old text, and the layout below hides its icon.
            m_spriteSellIcon.spriteName = "sIcon3";
            m_labelSellPrice.text = Utils.NumberToString((int)(goodConfig.nSellMoney * multiple));
        }
        if (goodConfig.nSellEMoney > 0)
        {
            m_spriteSellHonor.spriteName = "sIcon4";
            m_labelSellHonor.text = Utils.NumberToString((int)(goodConfig.nSellEMoney * multiple));
        }

        // Both icons are switched back on first because an earlier SetData on this reused row may
        // have hidden one.
        m_spriteSellIcon.gameObject.SetActive(true);
        m_spriteSellHonor.gameObject.SetActive(true);
        if (goodConfig.nSellMoney > 0 && goodConfig.nSellEMoney > 0)
        {
            // Both rewards present: each icon returns to its own slot. Money only: the money icon
            // moves to m_pos3 and the honor icon hides. Any other case, including both zero,
            // centres the honor icon and hides the money icon.
            m_spriteSellIcon.transform.localPosition = m_pos1;
            m_spriteSellHonor.transform.localPosition = m_pos2;
        }
        else if (goodConfig.nSellMoney > 0)
        {
            m_spriteSellIcon.transform.localPosition = m_pos3;
            m_spriteSellHonor.gameObject.SetActive(false);
        }
        else
        {
            m_spriteSellHonor.transform.localPosition = m_pos3;
            m_spriteSellIcon.gameObject.SetActive(false);
        }

        //荣誉价格
        if (goodConfig.nSellHonor > 0)
        {
            // A positive nSellHonor overwrites the text just set from nSellEMoney on the same
            // label, using the same multiple.
            m_labelSellHonor.text = Utils.NumberToString((int)(goodConfig.nSellHonor * multiple));
        }


        if (isBuy == true)
        {
            // With isBuy true the button shows greyed with the LabelBuyOut text in place of the
            // price, the same state the isBuy setter gives for true; with false the button hides.
            Utils.SetActiveSafety(m_btnBuy, true);
            m_btnBuy.isGrayModel = true;
            Utils.SetActiveSafety(m_goBtnBuyLabel, false);
            Utils.SetActiveSafety(m_goBtnBuyOutLabel, true);
        }
        else
        {
            Utils.SetActiveSafety(m_btnBuy, false);
        }
    }

    //获得交易物品ID
    public int GetGoodTypeID()
    {
        return this.m_saveGoodID;
    }

    //设置是否启动按钮
    public bool isEnabled
    {
        set
        {
            // Greyed exactly when disabled; this setter and isBuy both write isGrayModel, so
            // whichever runs last decides the grey look.
            m_btnBuy.isEnabled = value;
            m_btnBuy.isGrayModel = !value;
        }
    }

    //设置是否可以购买
    public bool isBuy
    {
        set
        {
            m_btnBuy.isGrayModel = value;
            Utils.SetActiveSafety(m_goBtnBuyLabel, !value);
            Utils.SetActiveSafety(m_goBtnBuyOutLabel, value);
        }
    }

    //界面显示物品详情
    private void OnBtnInfoClick(GameObject go)
    {
        // The payload is only the goods ID saved by the last SetData.
        EventDispatcher.GameWorld.DispatchEvent("strCityTradeShowInfo", m_saveGoodID);
    }

    //①执行交易互助任务购买
    //界面点击购买物品
    private void OnBtnBuyClick(GameObject go)
    {
        // Only the first template of the trade map-event type is checked: nData11 minus
        // nTradeBuyTimes must stay positive, so a value of 5 with 5 buys used gives 0 and shows
        // the no-times tip. With no template the check is skipped.
        List<CTaskTemplateUnitConfig> templateConfig = CConfig.Task.GetTaskByRequireType(CTaskTemplateConfig.MAP_EVENT_TRADE);
        if (templateConfig.Count > 0)
        {
            CTaskTemplateUnitConfig config = templateConfig[0];
            if (config != null)
            {
                int maxTimes = config.nData11 - CData.cityInfo.nowTradeInfo.nTradeBuyTimes;
                if (maxTimes <= 0)
                {
                    CUIPanelContral.ShowTipByKey("city_trade_no_times");
                    return;
                }
            }
        }


        // The config is looked up again by ID rather than kept from SetData; an unknown ID makes
        // the click do nothing.
        CTradeGoodsUnitConfig goodConfig = CConfig.TradeGoods.GetGoodInfoByID(GetGoodTypeID());

        // The EMoney shortfall is checked before money, so goods the player can afford in neither
        // currency open only the pay tips panel.
        if (goodConfig != null)
        {
            //如果是荣誉可买
            if (goodConfig.nEMoney > 0 && CData.playerInfo.nEMoney < goodConfig.nEMoney)
            {
                //充值界面
                CUIPanelContral.ShowPayTipsPanel();
                return;
            }

            //如果是金币可买
            if (goodConfig.nMoney > 0 && CData.playerInfo.nMoney < goodConfig.nMoney)
            {
                //金币购买界面
                CUIPanelContral.ShowMoneyBuyPanel();
                return;
            }

            //进行购买物品
            CData.cityInfo.TradeBuy(goodConfig.nGoodID);
        }

    }
}
