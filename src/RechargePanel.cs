/*
 * Runs the recharge shop window. When its own UI finishes loading, it lays out one pooled
 * RechangeItemObject per purchasable config, and whenever "GetChargeShopInfo" fires it applies the
 * player's buy records to those tiles. Purchases move through events: a tile click opens
 * RechargeBuyPanel, the confirm event calls the SDK payment, and the success event shows a tip and
 * requests the buy records again. GetCell places the tiles two per column using cursor fields that
 * ResetDisplayObject must reset first. Scroll callbacks together with LateUpdate run a horizontal
 * visibility check over the active tiles.
 */
using System.Collections.Generic;
using UnityEngine;

public class RechargePanel : MonoBehaviour
{
    GameObject goMask;
    GameObject goPanel;
    ExButton btnClose;
    UIScrollView scrollView;
    GameObject goRechangeItem;
    RechargeBuyPanel m_uiSubBuy;

    /// <summary>
    /// Pool of every tile ever created. Entries beyond nowIndex are left inactive by
    /// ResetDisplayObject rather than being destroyed.
    /// </summary>
    List<RechangeItemObject> itemList = new List<RechangeItemObject>();
    /// <summary>
    /// Column spacing and row spacing in local units; nWidth is also the grid width in the
    /// visibility check.
    /// </summary>
    int nWidth = 188;
    int nHeight = 247;
    /// <summary>
    /// Layout cursor: nowIndex counts the tiles handed out in this pass, and xNow and yNow hold the
    /// position for the next tile.
    /// </summary>
    int nowIndex = 0;
    int xNow = 0;
    int yNow = 0;

    void Awake()
    {
        goMask = transform.FindChild("sprMask").gameObject;
        UIEventListener.Get(goMask).onClick = OnClickMaskEvent;
        goPanel = transform.FindChild("PanelMain").gameObject;
        btnClose = goPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        UIEventListener.Get(btnClose.gameObject).onClick = OnClickMaskEvent;
        scrollView = goPanel.transform.FindChild("RScroll View").GetComponent<UIScrollView>();
        goRechangeItem = scrollView.transform.FindChild("RItem").gameObject;
        // The template stays hidden; it is only cloned and used as the layout origin.
        goRechangeItem.SetActive(false);

        m_uiSubBuy= transform.FindChild("RechargeBuyPanel").GetComponent<RechargeBuyPanel>();
        m_uiSubBuy.gameObject.SetActive(false);

        scrollView.onDragStarted = OnCheckListInAreaBegin;
        scrollView.onDragFinished = OnCheckListInAreaEnd;
        scrollView.onMomentumMove = OnCheckListInArea;
        scrollView.onStoppedMoving = OnCheckListInArea;

        // Each registration is paired with an UnRegist in OnDestroy so the dispatcher does not
        // call into a destroyed panel.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("GetChargeShopInfo", onGetRechangeShopBuyInfoEvent);
        EventDispatcher.GameWorld.Regist("strRechargeBuySuccess", OnRechargeBuySuccess);
        EventDispatcher.GameWorld.Regist("strRechargeBuyItem", OnShowBuyPanel);
        EventDispatcher.GameWorld.Regist("strRechargeBuyItemConfirm", OnShowBuyPanelConfirm);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("GetChargeShopInfo", onGetRechangeShopBuyInfoEvent);
        EventDispatcher.GameWorld.UnRegist("strRechargeBuySuccess", OnRechargeBuySuccess);
        EventDispatcher.GameWorld.UnRegist("strRechargeBuyItem", OnShowBuyPanel);
        EventDispatcher.GameWorld.UnRegist("strRechargeBuyItemConfirm", OnShowBuyPanelConfirm);
    }

    void OnClickMaskEvent(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }

    /// <summary>
    /// This event fires for every UI, so only the recharge shop key rebuilds the tiles and requests
    /// fresh buy records.
    /// </summary>
    object OnLoadUICompleteEvent(params object[] objs)
    {
        int nUIKey = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIKey != (int)eUIKey.eShop_Recharge)
        {
            return null;
        }

        InitScreen();
        CData.playerInfo.QueryChargeShopInfo();
        return null;
    }

    /// <summary>
    /// Skips inactive pooled tiles and tiles without a config. An item with no server record gets a
    /// zero-amount record, so UpdateBuyTimes resets it to the unbought state instead of keeping
    /// stale values from earlier use of the pooled tile.
    /// </summary>
    object onGetRechangeShopBuyInfoEvent(params object[] objs)
    {
        List<CChargeShopUnitData> chargeShopList = CData.playerInfo.GetChargeShopList();
        for (int i = 0; i < itemList.Count; i++)
        {
            if (!itemList[i].gameObject.activeSelf)
            {
                continue;
            }

            CRechargeUnitConfig rConfig = itemList[i].GetConfig();
            if (rConfig == null)
            {
                continue;
            }

            bool bFind = false;
            // Linear search by id; if the list holds duplicate ids, the first match wins.
            for (int j = 0; j < chargeShopList.Count; j++)
            {
                if (rConfig.nID == chargeShopList[j].nShoppItemID)
                {  
                    bFind = true;
                    itemList[i].UpdateBuyTimes(chargeShopList[j]);
                    break;
                }
            }
            if (!bFind)
            {
                CChargeShopUnitData data = new CChargeShopUnitData();
                data.nAmount = 0;
                data.nEndTime = 0;
                data.nShoppItemID = rConfig.nID;
                itemList[i].UpdateBuyTimes(data);
            }
            
        }
        return null;
    }

    /// <summary>
    /// Param 0 is the bought item id and param 1 is an amount that appears only in the non-card
    /// tip. The buy records are queried again even when the id is not in the config table.
    /// </summary>
    object OnRechargeBuySuccess(params object[] objs)
    {
        int nItemID = EventDispatcher.GetParamValue<int>(0, objs);
        int nNowAmount = EventDispatcher.GetParamValue<int>(1, objs);
        CRechargeUnitConfig unit = CConfig.Recharge.GetRechargeConfigByID(nItemID);
        if (unit != null)
        {
            if (unit.nType == (int)eShopUnitType.eShopUnitType_MoneyCard && unit.nCardType == 1)
            {
                CUIPanelContral.AddTextTipsByKey("recharge_buy_card", unit.strName);
            }
            else if (unit.nType == (int)eShopUnitType.eShopUnitType_MoneyCard && unit.nCardType == 0)
            {
                CUIPanelContral.AddTextTipsByKey("recharge_buy_card", unit.strName);
            }
            else
            {
                CUIPanelContral.AddTextTipsByKey("recharge_buy_emoney", nNowAmount);
            }
        }
        CData.playerInfo.QueryChargeShopInfo();
        return null;
    }

    object OnShowBuyPanel(params object[] objs)
    {
        CRechargeUnitConfig config = EventDispatcher.GetParamValue<CRechargeUnitConfig>(0, objs);
        if (config != null)
        {
            m_uiSubBuy.Show(config);
        }
        return null;
    }
    CRechargeUnitConfig rechargeUnit;
    /// <summary>
    /// Stores the confirmed config in rechargeUnit, then passes its id as a string, its name,
    /// description and price to the SDK payment call.
    /// </summary>
    object OnShowBuyPanelConfirm(params object[] objs)
    {
        rechargeUnit = EventDispatcher.GetParamValue<CRechargeUnitConfig>(0, objs);
        if (rechargeUnit == null)
        {
            return null;
        }
        CSDKInterface.singleton.Pay(rechargeUnit.nID.ToString(), rechargeUnit.strName,
            rechargeUnit.strDesc, rechargeUnit.nPrice, 0);
        return null;
    }
    /// <summary>
    /// An nBuyLimit of 0 or less means unlimited. Otherwise an item already bought up to its limit
    /// gets no tile; for example, limit 1 with 1 bought is skipped.
    /// </summary>
    void InitScreen()
    {
        ResetDisplayObject();
        List<CRechargeUnitConfig> pAllRechargeData = CConfig.Recharge.GetAlLRechargeData();
       
        for (int i = 0; i < pAllRechargeData.Count; i++)
        {
            if (pAllRechargeData[i].nBuyLimit > 0)
            {
                int nBuyTimes = CData.playerInfo.GetRechargeShopItemBuyAmount(pAllRechargeData[i].nID);
                if (nBuyTimes >= pAllRechargeData[i].nBuyLimit)
                {
                    continue;
                }
            }
            RechangeItemObject item = GetCell();
            item.SetConfig(pAllRechargeData[i]);
        }
    }

    /// <summary>
    /// Must run before any GetCell. It moves the cursor to the template position plus 10 on x and
    /// hides every pooled tile, so leftovers from a longer earlier list disappear.
    /// </summary>
    void ResetDisplayObject()
    {
        Vector3 vPos = goRechangeItem.transform.localPosition;
        xNow = (int)vPos.x+10;
        yNow = (int)vPos.y;
        nowIndex = 0;

        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
            itemList[i].transform.localPosition = vPos;
        }
    }


    /// <summary>
    /// Reuses the pool entry at nowIndex, or clones the template when the pool is exhausted. Tiles
    /// fill two-row columns: with the template at (x0, y0), the first goes to (x0+10, y0), the
    /// second to (x0+10, y0-247) and the third to (x0+198, y0).
    /// </summary>
    RechangeItemObject GetCell()
    {
        RechangeItemObject item;
        if (itemList.Count > nowIndex)
        {      
            item = itemList[nowIndex];
        }
        else
        {
            item = NGUITools.AddChild(scrollView.gameObject, goRechangeItem).GetComponent<RechangeItemObject>();
            itemList.Add(item);            
        }
        nowIndex++;

        if (item != null)
        {
            item.transform.localPosition = new Vector3(xNow, yNow, 0);
            item.gameObject.SetActive(true);
            // nowIndex has already been incremented here. An odd value means the top slot was just
            // filled and the next tile goes below it; an even value means the column is full.
            if (nowIndex % 2 == 1)
            {
                yNow -= nHeight;
            }
            else
            {
                xNow += nWidth;
                yNow = (int)goRechangeItem.transform.localPosition.y;
            }
        }
        return item;
    }

    /// <summary>
    /// True only between drag start and drag end, so LateUpdate runs the check every frame while
    /// the user drags. The momentum and stop callbacks run the check directly instead.
    /// </summary>
    bool bCheckEffectInArea = false;
    private void LateUpdate()
    {
        if (bCheckEffectInArea)
        {
            OnCheckListInArea();
        }

    }
    private void OnCheckListInAreaBegin()
    {
        bCheckEffectInArea = true;
    }

    private void OnCheckListInAreaEnd()
    {
        bCheckEffectInArea = false;
        OnCheckListInArea();
    }

    void OnCheckListInArea()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            RechangeItemObject item = itemList[i];
            if (null != item && item.gameObject.activeSelf)
            {
                bool bIsIn = IsInVisiableArea(item.transform.localPosition.x, item.transform.localPosition.y);
            }
        }
    }

    /// <summary>
    /// Assumes a panel width of 800. With the panel center at x 0 and a grid width of 188, the
    /// accepted range is -306 to 306; it is shifted by the panel-local viewport center truncated to
    /// int. Only x is tested, so nPosY does not affect the result.
    /// </summary>
    private bool IsInVisiableArea(float nPosX, float nPosY)
    {
        UIScrollView scrollViewHole = scrollView;
        if (null == scrollView)
        {
            return false;
        }

        int nPanelWidth = 800;
        int nGridWidth = nWidth;

        Vector3[] corners = scrollViewHole.panel.worldCorners;
        Vector3 vWorldCenterOfViewPort = (corners[2] + corners[0]) * 0.5f;
        Transform t = scrollViewHole.panel.cachedTransform;
        Vector3 vPanelCenter = t.InverseTransformPoint(vWorldCenterOfViewPort);

        int nLimitLeftX = -nPanelWidth / 2;
        int nLimitRightX = nPanelWidth / 2;
        nLimitLeftX += nGridWidth / 2;
        nLimitRightX -= nGridWidth / 2;
        nLimitLeftX += (int)vPanelCenter.x;
        nLimitRightX += (int)vPanelCenter.x;


        bool bResult = false;
        if (nPosX >= nLimitLeftX && nPosX <= nLimitRightX)
        {
            bResult = true;
        }
        return bResult;
    }
}
