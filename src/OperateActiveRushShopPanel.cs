/*
 * Drives a rush-shop activity page: a countdown, a row of day tabs and the items that can be
 * bought on the current day, all rebuilt from config each time UpdateActive runs. UpdateUI must
 * run first to store the activity data. UpdateActive then resolves its config, builds the day tabs
 * and dispatches strOperateActiveRushShopDay, which this class's own OnChangeShopItem handles by
 * switching m_activityType to that day's config. Items are drawn only when
 * strOperateActiveRushShopQuery delivers a stNewSvrShopOpt, and purchases or requery events send a
 * new shop query for m_activityType.nID so the counts refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;

public class OperateActiveRushShopPanel : OperateActivePanelSubLayout
{
    UITexture m_imgTitle;
    UILabel m_uiLabelLeftTime = null;

    /// <summary>
    /// Starts as the activity's own config, but after the day event it holds the current day's
    /// config, and the shop queries and ShowShopItem use that day config.
    /// </summary>
    CActivityTypeUnitConfig m_activityType = null;
    int m_nLeftTimeSec = 0;
    /// <summary>
    /// m_nLeftTimeSec holds the whole seconds shown, fValueTime keeps the fractional remaining
    /// time, and fTime adds up frame time until more than a second has passed.
    /// </summary>
    float fTime = 0;
    float fValueTime = 0;

    GameObject m_dayScrollView = null;
    GameObject goDayItem;
    /// <summary>
    /// Day tab widgets cloned so far; they are reused on each refresh, and any beyond the current
    /// count are hidden rather than destroyed.
    /// </summary>
    List<OperateActiveRushShopDayItem> lstDayItem = new List<OperateActiveRushShopDayItem>();

    UIScrollView m_ShopScrollView = null;
    UIPanel m_ShopPanel = null;
    GameObject goShopItem;
    List<OperateActiveRushShopItem> lstShopItem = new List<OperateActiveRushShopItem>();

    CActiveUnitData m_data = new CActiveUnitData();
    /// <summary>
    /// Last server shop state; while it is null, items are drawn without purchase data.
    /// </summary>
    stNewSvrShopOpt m_stInfo;

    /// <summary>
    /// Panel closed by TimeUp; while it is null, the countdown reaching zero closes nothing.
    /// </summary>
    GameObject m_goParentPanel = null;

    void Awake()
    {
        m_imgTitle = transform.FindChild("Texture").GetComponent<UITexture>();
        m_uiLabelLeftTime = transform.FindChild("Time/txtTime").GetComponent<UILabel>();

        m_dayScrollView = transform.FindChild("DayScrollView").gameObject;
        goDayItem = m_dayScrollView.transform.FindChild("DayItem").gameObject;
        // The template stays inactive; only its clones are shown.
        goDayItem.gameObject.SetActive(false);

        m_ShopPanel = transform.FindChild("AwardScrollView").GetComponent<UIPanel>();
        m_ShopScrollView = transform.FindChild("AwardScrollView").GetComponent<UIScrollView>();
        goShopItem = m_ShopScrollView.transform.FindChild("ShopItem").gameObject;
        goShopItem.gameObject.SetActive(false);

        // These handlers are removed only in OnDestroy, so they still receive events while the
        // object is disabled; OnUpdateActiveState and OnBuySucess check whether the object is
        // active before acting.
        EventDispatcher.GameWorld.Regist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("strOperateActiveRushShopQuery", OnUpdateShopItem);
        EventDispatcher.GameWorld.Regist("strOperateActiveRushShopDay", OnChangeShopItem);
        EventDispatcher.GameWorld.Regist("BuyShopItemSucc", OnBuySucess);
        EventDispatcher.GameWorld.Regist("strOperateActiveRushShopRequery", OnRequery);


    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("strOperateActiveRushShopQuery", OnUpdateShopItem);
        EventDispatcher.GameWorld.UnRegist("strOperateActiveRushShopDay", OnChangeShopItem);
        EventDispatcher.GameWorld.UnRegist("BuyShopItemSucc", OnBuySucess);
        EventDispatcher.GameWorld.UnRegist("strOperateActiveRushShopRequery", OnRequery);
    }

    void OnDisable()
    {
        // With the list hidden on disable, it only reappears once ShowShopItem runs for a later
        // query reply.
        m_ShopPanel.alpha = 0;
        Utils.SetActiveSafety(m_ShopScrollView, false);
    }

    void LateUpdate()
    {
        if (m_nLeftTimeSec > 0)
        {
            fTime += Time.deltaTime;
            // Time is subtracted only once more than a second has built up; e.g. fValueTime 10
            // with 1.02 s accumulated gives fValueTime 8.98 and m_nLeftTimeSec 8, since the cast
            // truncates.
            if (fTime > 1f)
            {
                fValueTime -= fTime;
                m_nLeftTimeSec = (int)fValueTime;
                m_uiLabelLeftTime.text = Utils.FormatTimeBySec(m_nLeftTimeSec, ":", true, true);
                fTime = 0;

                // Once the shown seconds are no longer positive, the outer check stops the
                // countdown and TimeUp may close the parent panel.
                if (m_nLeftTimeSec <= 0)
                {
                    TimeUp();
                }
            }
        }
    }

    /// <summary>
    /// Only stores the data and ID; nothing is drawn until UpdateActive runs. A null argument keeps
    /// the previous data.
    /// </summary>
    public override void UpdateUI(CActiveUnitData active)
    {
        if (active == null)
            return;
        m_data = active;
        nActiveID = active.nActiveID;
    }


    public override void UpdateActive()
    {
        base.UpdateActive();

        if (m_data == null)
            return;

        // Resetting from the activity config discards any day config left by an earlier
        // OnChangeShopItem, so ShowDay works from the activity itself.
        m_activityType = m_data.config;
        if (m_activityType == null)
            return;

        CResManager.singleton.LoadSpecialActiveUIRes(m_imgTitle, m_activityType.nPicture);

        bool bMaoKong = false;
        int nStartTime = 0;
        int nEndTime = 0;
        // Fills m_nLeftTimeSec by reference; the other outputs are not used here.
        CData.active.GetActivityInfo(m_activityType.nID, ref bMaoKong, ref nStartTime, ref nEndTime, ref m_nLeftTimeSec);

        // With no time left the label is hidden and LateUpdate never counts down.
        if (m_nLeftTimeSec > 0)
        {
            fValueTime = m_nLeftTimeSec;
            m_uiLabelLeftTime.text = Utils.FormatTimeBySec(m_nLeftTimeSec, ":", true, true);
            m_uiLabelLeftTime.gameObject.SetActive(true);
        }
        else
        {
            m_uiLabelLeftTime.gameObject.SetActive(false);
        }

        ShowDay();
        // 清空当前物品
        m_ShopPanel.alpha = 0;
        Utils.SetActiveSafety(m_ShopScrollView, false);
        // Layout type 121 takes the current day from GetCurSevenRuchShop; any other layout uses
        // GetCurRuchShop. The chosen config reaches OnChangeShopItem through the event.
        if (m_activityType.nLayoutType == 121)
        {
            EventDispatcher.GameWorld.DispatchEvent("strOperateActiveRushShopDay", CConfig.ActivityType.GetCurSevenRuchShop(m_activityType.nData));
        }
        else
        {
            EventDispatcher.GameWorld.DispatchEvent("strOperateActiveRushShopDay", CConfig.ActivityType.GetCurRuchShop(m_activityType.nData));
        }
        
    }

    object OnUpdateActiveState(params object[] objs)
    {
        // Ignored while this object is inactive, so a hidden page does not rebuild.
        if (gameObject.activeSelf)
        {
            UpdateActive();
        }

        return null;
    }

    object OnUpdateShopItem(params object[] objs)
    {
        m_stInfo = EventDispatcher.GetParamValue<stNewSvrShopOpt>(0, objs);
        ShowShopItem(m_activityType);

        return null;
    }

    object OnChangeShopItem(params object[] objs)
    {
        // Only records the selected day's config; its items are drawn when the next shop query
        // reply arrives.
        m_activityType = EventDispatcher.GetParamValue<CActivityTypeUnitConfig>(0, objs);

        return null;
    }

    object OnBuySucess(params object[] objs)
    {
        // Purchase results are ignored unless this page is active in the hierarchy.
        if (!gameObject.activeInHierarchy)
        {
            return null;
        }

        stShopItemOpt item = EventDispatcher.GetParamValue<stShopItemOpt>(0, objs);

        if (item == null)
        {
            return null;
        }

        // Zero bought means the item sold out before the purchase went through: show a tip and ask
        // the server again for this shop, with no award shown.
        if (item.nBuyTimes == 0)
        {
            CUIPanelContral.ShowTipByKey("active_shop_have_sell_out");
            CData.playerInfo.NewSvrShopQuery(m_activityType.nID);
            return null;
        }
        CShopItemUnitConfig config = CConfig.ShopItem.GetShopItemByID(item.nShopItemID);

        if (config != null)
        {
            List<AwardInfo> lstItem = new List<AwardInfo>();
            // The award amount is the amount per purchase times the number bought, e.g. nAmount 5
            // bought 3 times shows 15 of nItemTypeID.
            lstItem.Add(new AwardInfo(config.nItemTypeID, config.nAmount * item.nBuyTimes, 0));
            CUIPanelContral.ShowAwardPanelByCustom(lstItem);
        }

        // Sends a new query after every successful purchase so stock and bought counts on the
        // items are redrawn.
        CData.playerInfo.NewSvrShopQuery(m_activityType.nID);

        return null;
    }

    object OnRequery(params object[] objs)
    {
        CData.playerInfo.NewSvrShopQuery(m_activityType.nID);
        return null;
    }

    void ShowDay()
    {
        if (m_activityType == null)
            return;
        // One tab per config returned for this layout type and data value.
        List<CActivityTypeUnitConfig> lstConfig = CConfig.ActivityType.GetRushShopConfig(m_activityType.nLayoutType, m_activityType.nData);

        // Existing tabs are reused first; those beyond the config count are hidden.
        for (int i = 0; i < lstDayItem.Count; ++i)
        {
            if (i < lstConfig.Count)
            {
                lstDayItem[i].Show(lstConfig[i]);
                lstDayItem[i].gameObject.SetActive(true);
            }
            else
            {
                lstDayItem[i].gameObject.SetActive(false);
            }
        }

        if (lstConfig.Count > lstDayItem.Count)
        {
            for (int i = lstDayItem.Count; i < lstConfig.Count; ++i)
            {
                OperateActiveRushShopDayItem item = NGUITools.AddChild(m_dayScrollView, goDayItem).GetComponent<OperateActiveRushShopDayItem>();
                if (item != null)
                {
                    item.gameObject.SetActive(true);
                    // New tabs are placed 90 units apart by index from the template, e.g. the tab
                    // at index 2 sits at template x + 180. Reused tabs keep the position they got
                    // when created.
                    item.transform.localPosition = new Vector3(goDayItem.transform.localPosition.x + 90 * i, 0);
                    item.Show(lstConfig[i]);
                    lstDayItem.Add(item);
                }
            }
        }
    }

    void ShowShopItem(CActivityTypeUnitConfig config)
    {
        m_ShopPanel.alpha = 1;
        Utils.SetActiveSafety(m_ShopScrollView, true);

        // Items are looked up by the ID of the passed config, which after the day event is the
        // current day's config.
        List<CShopItemUnitConfig> lstShopItem2 = CConfig.ShopItem.GetRuchShopItems(config.nID);

        for (int i = 0; i < lstShopItem.Count; ++i)
        {
            if (i < lstShopItem2.Count)
            {
                // Each item is paired with its server state by shop item ID, or with null when no
                // reply has been stored.
                if (m_stInfo != null)
                    lstShopItem[i].ShowItem(lstShopItem2[i], m_stInfo.GetShopItemByID(lstShopItem2[i].nID));
                else
                    lstShopItem[i].ShowItem(lstShopItem2[i], null);
                lstShopItem[i].gameObject.SetActive(true);
            }
            else
            {
                lstShopItem[i].gameObject.SetActive(false);
            }
        }

        if (lstShopItem2.Count > lstShopItem.Count)
        {
            for (int i = lstShopItem.Count; i < lstShopItem2.Count; ++i)
            {
                OperateActiveRushShopItem item = NGUITools.AddChild(m_ShopScrollView.gameObject, goShopItem).GetComponent<OperateActiveRushShopItem>();
                if (item != null)
                {
                    item.gameObject.SetActive(true);
                    // Same placement rule as the day tabs with 215-unit spacing, e.g. index 3 at
                    // template x + 645.
                    item.transform.localPosition = new Vector3(goShopItem.transform.localPosition.x + 215 * i, 0);
                    if (m_stInfo != null)
                        item.ShowItem(lstShopItem2[i], m_stInfo.GetShopItemByID(lstShopItem2[i].nID));
                    else
                        item.ShowItem(lstShopItem2[i], null);

                    lstShopItem.Add(item);
                }
            }
        }

        // Scrolls back to the start after the contents change.
        m_ShopScrollView.ResetPosition();
    }

    void TimeUp()
    {
        // Closes the parent only while this page itself is active and SetParent has supplied a
        // parent.
        if (gameObject.activeSelf && m_goParentPanel != null)
        {
            CUIManager.singleton.PopUIPanel(m_goParentPanel);
        }
    }

    public void SetParent(GameObject go)
    {
        m_goParentPanel = go;
    }
}
