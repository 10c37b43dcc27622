/*
 * Hosts the VIP screen, combining the top progress header and the paged level info. When
 * LoadUIComplete fires for this panel's ID, InitScreen requests shop purchase counts, shows the
 * sub panel and redraws. Reward-claim and EMoney-change events redraw and re-query mount info. A
 * shop purchase re-queries counts and shows the item's gift awards.
 * CGlobalData.nowVIPPanelOpenLevel asks for a page jump and is cleared after one use.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPMainPanel : MonoBehaviour
{
    private GameObject goMainPanel;
    private VIPTopInfoObject topInfo;
    private VIPInfoSubPanel subVIPInfo;

    private void Awake()
    {
        goMainPanel = transform.FindChild("MainPanel").gameObject;
        topInfo = goMainPanel.transform.FindChild("sprTopTitle").GetComponent<VIPTopInfoObject>();
        subVIPInfo = goMainPanel.transform.FindChild("sprVIPInfo").GetComponent<VIPInfoSubPanel>();
        EventDispatcher.GameWorld.Regist("LoadUIComplete", new MyEventHandler(OnLoadUICompleteEvent));
        EventDispatcher.GameWorld.Regist("actDealGetVipLevRewardReturn", new MyEventHandler(OnUpdateDateEvent));
        EventDispatcher.GameWorld.Regist("playEmoneyChange", new MyEventHandler(OnUpdateDateEvent));
        EventDispatcher.GameWorld.Regist("vipChangePageToVIP", new MyEventHandler(onChangePageToVIPEvent));
        EventDispatcher.GameWorld.Regist("BuyShopItem", new MyEventHandler(onShopBuySuccess));
        EventDispatcher.GameWorld.Regist("QueryUserBuyItemSuccess", new MyEventHandler(OnQueryBuyTimesSuccess));
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", new MyEventHandler(OnLoadUICompleteEvent));
        EventDispatcher.GameWorld.UnRegist("actDealGetVipLevRewardReturn", new MyEventHandler(OnUpdateDateEvent));
        EventDispatcher.GameWorld.UnRegist("playEmoneyChange", new MyEventHandler(OnUpdateDateEvent));
        EventDispatcher.GameWorld.UnRegist("vipChangePageToVIP", new MyEventHandler(onChangePageToVIPEvent));
        EventDispatcher.GameWorld.UnRegist("BuyShopItem", new MyEventHandler(onShopBuySuccess));
        EventDispatcher.GameWorld.UnRegist("QueryUserBuyItemSuccess", new MyEventHandler(OnQueryBuyTimesSuccess));
    }

    /// <summary>
    /// 返回按钮事件
    /// </summary>
    private void OnBtnReturnClick()
    {
        OnHiddenDone();
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_VIP_MAIN_PANEL)
        {
            InitScreen();
        }
        return null;
    }

    private object OnUpdateDateEvent(params object[] objs)
    {
        UpdateDiaplay();
        CData.mount.SendMsgToQueryMountInfo();
        return null;
    }

    private void InitScreen()
    {
        // Requests purchase counts. QueryUserBuyItemSuccess then redraws the sub panel so buy
        // limits use the new counts.
        CData.shop.QueryShopUsers(9);

        // Activates the sub panel before UpdateDiaplay, which may then jump it to a requested
        // level.
        onChangePageToVIPEvent(null);

        UpdateDiaplay();
    }

    private void OnHiddenDone()
    {
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }

    private void UpdateDiaplay()
    {
        // A nonzero level is a one-time jump request. It is reset to 0 so later redraws stay on
        // the page the player is viewing.
        if (CGlobalData.nowVIPPanelOpenLevel == 0)
        {
            subVIPInfo.UpdateDisplay();
        }
        else
        {
            subVIPInfo.JumpToVIPModel(CGlobalData.nowVIPPanelOpenLevel);
            CGlobalData.nowVIPPanelOpenLevel = 0; 
        }
        
        topInfo.UpdateDisplay();
    }

    private object onChangePageToVIPEvent(params object[] objs)
    {
        subVIPInfo.gameObject.SetActive(true);
        subVIPInfo.UpdateDisplay();
        return null;
    }

    private object onShopBuySuccess(params object[] objs)
    {
        // Purchase counts and mount info are re-queried even when the message is missing; only the
        // award popup needs it.
        Network.stShopItemOpt msg = EventDispatcher.GetParamValue<Network.stShopItemOpt>(0, objs);
        

        CData.shop.QueryShopUsers(9);

        CData.mount.SendMsgToQueryMountInfo();
        

        if (msg != null)
        {
            CShopItemUnitConfig itemConfig = CConfig.ShopItem.GetShopItemByID(msg.nShopItemID);
            if (itemConfig != null)
            {
                List<AwardInfo> listInfo = itemConfig.GetGiftAwards();
                // The popup lists the shop item's configured gift awards, looked up from the
                // message's nShopItemID.
                CUIPanelContral.ShowAwardPanelByCustom(listInfo);
            }
        }
        
        return null;
    }

    private object OnQueryBuyTimesSuccess(params object[] objs)
    {
        subVIPInfo.UpdateDisplay();
        return null;
    }
}
