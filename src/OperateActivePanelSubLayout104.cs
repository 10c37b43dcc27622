/*
 * Shows a month card and a permanent card that can be bought through the recharge shop, with each
 * card's name, price, daily currency values and whether the player owns it. Awake caches the
 * widgets, hides both card groups, subscribes to three game-world events and asks for charge shop
 * info. UpdateUI stores the activity data, and UpdateActive loads the title picture, resolves both
 * recharge config IDs for the current platform and queries shop info again. The
 * "GetChargeShopInfo" handler then redraws both cards. A purchase success triggers another query,
 * which redraws them again.
 */
using UnityEngine;
using System;

public class OperateActivePanelSubLayout104 : OperateActivePanelSubLayout
{
    const int AWARD_MONTH_CARD_ID = 3006;   // 月卡读取头奖励文件中的每日鸿鹄币数量
    const int AWARD_LIFE_CARD_ID = 3007; // 永久卡读取头奖励文件中的每日鸿鹄币数量

    UITexture m_imgTitle;
    /// <summary>
    /// Starts non-null so UpdateActive can run before UpdateUI; UpdateUI returns early on null, so
    /// it never stores null here.
    /// </summary>
    CActiveUnitData m_data = new CActiveUnitData();
    CActivityTypeUnitConfig m_activityType;   // 该活动对应的活动表中的数值

    Transform m_goMonthCard;
    UILabel m_lableMonthName;    //月卡名称
    UILabel m_lableMonthNum;     // 月卡每天奖励的鸿鹄币数值
    UILabel m_lableMonthValue;  // 月卡奖励鸿鹄币数
    UILabel m_labelMonthTime;    // 月卡有效期
    UILabel m_labelMonthLeft;    // 月卡有剩余时间
    UILabel m_labelMonthCost;    // 月卡的价格
    ExButton m_btnBuyMonth;

    Transform m_goLifeCard;
    UILabel m_lableLifeName;    //永久卡名称
    UILabel m_lableLifeNum;     // 永久卡每天奖励的鸿鹄币数值
    UILabel m_lableLifeValue;  // 永久卡奖励鸿鹄币数
    UILabel m_labelLifeCost;    // 永久卡的价格
    GameObject m_goHaveBuy;     // 购买过的显示
    ExButton m_btnBuyLife;

    /// <summary>
    /// Both IDs stay 0 until UpdateActive resolves them; ShowMonthCard and ShowLifeCard look up
    /// whatever values these hold when they run.
    /// </summary>
    int nReachargeMonthCardID = 0;  // 充值商城中月卡的ID
    int nReachargeLifeCardID = 0;   // 充值商城中永久卡的ID

    void Awake()
    {
        // Every path here must exist in the prefab: FindChild returning null makes the following
        // GetComponent call throw.
        m_imgTitle = transform.FindChild("Texture").GetComponent<UITexture>();

        m_goMonthCard = transform.FindChild("monthCard");
        m_lableMonthName = m_goMonthCard.FindChild("name").GetComponent<UILabel>();
        m_lableMonthNum = m_goMonthCard.FindChild("num_new").GetComponent<UILabel>();
        m_lableMonthValue = m_goMonthCard.FindChild("day_value").GetComponent<UILabel>();
        m_labelMonthTime = m_goMonthCard.FindChild("last_time").GetComponent<UILabel>();
        m_labelMonthLeft = m_goMonthCard.FindChild("left_time").GetComponent<UILabel>();
        m_btnBuyMonth = m_goMonthCard.FindChild("btnBuy").GetComponent<ExButton>();
        m_labelMonthCost = m_btnBuyMonth.transform.FindChild("Label").GetComponent<UILabel>();
        m_btnBuyMonth.onClick.Add(new EventDelegate(OnBtnMonthBuy)); 
        // Kept hidden until ShowMonthCard finds a recharge config; if that lookup returns null the
        // group stays hidden.
        m_goMonthCard.gameObject.SetActive(false);

        m_goLifeCard = transform.FindChild("LifeCard");
        m_lableLifeName = m_goLifeCard.FindChild("name").GetComponent<UILabel>();
        m_lableLifeNum = m_goLifeCard.FindChild("num_new").GetComponent<UILabel>();  
        m_lableLifeValue = m_goLifeCard.FindChild("day_value").GetComponent<UILabel>();     
        m_goHaveBuy = m_goLifeCard.FindChild("haveBuy").gameObject; 
        m_btnBuyLife = m_goLifeCard.FindChild("btnBuy").GetComponent<ExButton>();
        m_btnBuyLife.onClick.Add(new EventDelegate(OnBtnLifeBuy)); 
        m_labelLifeCost = m_btnBuyLife.transform.FindChild("Label").GetComponent<UILabel>();
        m_goLifeCard.gameObject.SetActive(false);
        
        // Each registration is removed in OnDestroy with the same handler, so a destroyed panel no
        // longer receives these events.
        EventDispatcher.GameWorld.Regist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("GetChargeShopInfo", onGetRechangeEvent);
        EventDispatcher.GameWorld.Regist("strRechargeBuySuccess", OnRechargeBuySuccess);
        
        CData.playerInfo.QueryChargeShopInfo();
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("GetChargeShopInfo", onGetRechangeEvent);
        EventDispatcher.GameWorld.UnRegist("strRechargeBuySuccess", OnRechargeBuySuccess);
    }

    /// <summary>
    /// Ignores its arguments and redraws both cards from the current config IDs and stored shop
    /// data.
    /// </summary>
    object onGetRechangeEvent(params object[] objs)
    {       
        ShowMonthCard();
        ShowLifeCard();
        return null;
    }

    object OnRechargeBuySuccess(params object[] objs)
    {
        // 购买成功时，重新查一下充值商店信息，更新界面
        CData.playerInfo.QueryChargeShopInfo();
        return null;
    }

    object OnUpdateActiveState(params object[] objs)
    {      
        // Uses activeSelf, so only this object's own active flag is checked before refreshing.
        if (gameObject.activeSelf)
        {
            UpdateActive();
        }
        
        return null;
    }

    /// <summary>
    /// Only stores the data and ID; nothing is redrawn until UpdateActive runs.
    /// </summary>
    public override void UpdateUI(CActiveUnitData active)
    {
        if (active == null) return;
        m_data = active;
        nActiveID = active.nActiveTypeID;        
    }

    public override void UpdateActive()
    {
        // The base refresh runs first, and the early returns below skip only this layout's own
        // work.
        base.UpdateActive();
        if (m_data == null) return;

        m_activityType = m_data.config;
        if (m_activityType == null) return;

        CResManager.singleton.LoadSpecialActiveUIRes(m_imgTitle, m_activityType.nPicture, string.Empty, false, false);

        // The IDs are re-resolved on every call because they depend on the platform value.
        int platform = CSDKInterface.singleton.GetPlatform();
        // 月卡是Pay_GroupID为1， Pay_Type为30
        nReachargeMonthCardID = CConfig.Recharge.GetRechargeConfigID(platform, 1, 30);
        // 永久卡是Pay_GroupID为1， Pay_Type为0
        nReachargeLifeCardID = CConfig.Recharge.GetRechargeConfigID(platform, 1, 0);

        // Queries again so the redraw uses the IDs just resolved rather than the ones held at
        // Awake.
        CData.playerInfo.QueryChargeShopInfo();
    }

    void ShowMonthCard()
    {
        CRechargeUnitConfig rechargeCofig = CConfig.Recharge.GetRechargeConfigByID(nReachargeMonthCardID);
        if (rechargeCofig == null) return;

        // The card name is followed by a formatted price, and the button shows the same nPrice
        // through a different string key.
        m_lableMonthName.text = rechargeCofig.strName + CConfig.CString.FormatStr("recharge_cost_yuan", new object[] { rechargeCofig.nPrice});
        m_labelMonthCost.text = CConfig.CString.FormatStr("recharge_cost", new object[] { rechargeCofig.nPrice});

        m_lableMonthNum.text = rechargeCofig.nEMoneyNew.ToString();
        m_labelMonthTime.text = rechargeCofig.nLastTime.ToString();

        // 读取奖励表中月卡的鸿鹄币数量
        CAwardUnitConfig awardConfig = CConfig.Award.GetUniqueAwardByTypeID(AwardType.CurrencyBindByPayServer, AWARD_MONTH_CARD_ID);
        if (awardConfig != null)
        {
            m_lableMonthValue.text = awardConfig.awardValue0.ToString();
        }
        else
        {
            m_lableMonthValue.text = "0";
        }

        // Resets to the not-owned state first because this runs on every shop update; without it,
        // a card that has since expired would keep hiding the buy button.
        Utils.SetActiveSafety(m_btnBuyMonth.gameObject, true);
        Utils.SetActiveSafety(m_labelMonthLeft.gameObject, false);
        // 读取商店映射表看是否购买月卡了
        CChargeShopUnitData mapData = CData.playerInfo.GetChargeShopInfoByID(nReachargeMonthCardID);
        // Owned only while the amount is positive and the end timestamp is still later than server
        // time, so an expired card shows the buy button again.
        if (mapData != null && mapData.nAmount > 0 && mapData.nEndTime > Utils.GetServerTimeStamp())
        {
            Utils.SetActiveSafety(m_btnBuyMonth.gameObject, false);
            Utils.SetActiveSafety(m_labelMonthLeft.gameObject, true);
            m_labelMonthLeft.text = GetLastDay(mapData.nEndTime).ToString();     // 计算剩余时间
        }
        Utils.SetActiveSafety(m_goMonthCard.gameObject, true);
    }

    // 计算剩余时间的函数
    int GetLastDay(int nEndTime)
    {
        DateTime dtNow = Utils.GetServerTime();
        DateTime dtEnd = Utils.GetTime(nEndTime);
        TimeSpan ts = dtEnd - dtNow;
        int nLastDay = ts.Days;
        if (nLastDay < 0)
        {
            nLastDay = 0;
        }
        return nLastDay;
        
    }

    void ShowLifeCard()
    {
        CRechargeUnitConfig rechargeCofig = CConfig.Recharge.GetRechargeConfigByID(nReachargeLifeCardID);
        if (rechargeCofig == null) return;

        m_lableLifeName.text = rechargeCofig.strName + CConfig.CString.FormatStr("recharge_cost_yuan", new object[] { rechargeCofig.nPrice});
        m_lableLifeNum.text = rechargeCofig.nEMoneyNew.ToString();
        m_labelLifeCost.text = CConfig.CString.FormatStr("recharge_cost", new object[] { rechargeCofig.nPrice });
        
        // 读取奖励表中永久卡的鸿鹄币数量
        CAwardUnitConfig awardConfig = CConfig.Award.GetUniqueAwardByTypeID(AwardType.CurrencyBindByPayServer, AWARD_LIFE_CARD_ID);
        if (awardConfig != null)
        {
            m_lableLifeValue.text = awardConfig.awardValue0.ToString();
        }
        else
        {
            m_lableLifeValue.text = "0";
        }

        // Same reset-then-apply order as the month card, so each redraw starts from the not-owned
        // state.
        Utils.SetActiveSafety(m_btnBuyLife.gameObject, true);
        Utils.SetActiveSafety(m_goHaveBuy, false);
        // 读取商店映射表看是否购买永久卡了
        CChargeShopUnitData mapData = CData.playerInfo.GetChargeShopInfoByID(nReachargeLifeCardID);
        // Unlike the month card, ownership depends only on a positive amount; no end time is
        // checked.
        if (mapData != null && mapData.nAmount > 0)
        {
            Utils.SetActiveSafety(m_btnBuyLife.gameObject,false);
            Utils.SetActiveSafety(m_goHaveBuy, true);
        }
        Utils.SetActiveSafety(m_goLifeCard.gameObject, true);
    }

    private void OnBtnMonthBuy() 
    {
        // Both buy buttons open the same panel with the same arguments. The purchase itself
        // happens there, and OnRechargeBuySuccess refreshes this view afterwards.
        Utils.JumpPanel(8, 0);
    }

    private void OnBtnLifeBuy() 
    {
        Utils.JumpPanel(8, 0);
    }
}
