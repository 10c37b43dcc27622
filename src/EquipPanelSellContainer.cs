/*
 * Tracks which equipment entries are selected for selling and sends them as one batch. Selections
 * arrive through dispatcher events, either one at a time from EquipChangeRightSellContainer or all
 * at once from the select-all toggle, and are kept in m_dictSell keyed by item ID. The sell button
 * totals the items' sell return and asks for confirmation when it is above zero. OnSureSell then
 * sends up to 80 IDs and disables the left-side buttons until the SellItemBatch event clears the
 * selection and enables them again.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipPanelSellContainer : MonoBehaviour
{
    #region Button Response Callback
    #endregion

    #region MonoBehaviour Method
    private bool m_bSelectAll = false;
    private EquipPanel m_scriptEquipPanel;
    private GameObject m_btnExchange;
    /// <summary>
    /// Selected items keyed by item ID, so each item is counted at most once.
    /// </summary>
    private Dictionary<long, CItemUnitData> m_dictSell = new Dictionary<long, CItemUnitData>();

    void Awake()
    {
        // Expects the EquipPanel two levels above this object; select-all reads its equipment
        // list.
        m_scriptEquipPanel = transform.parent.parent.GetComponent<EquipPanel>();
        m_btnExchange = transform.FindChild("ExchangeButton").gameObject;
        m_btnExchange.SetActive(false);
        // Shown only when the sell function is open for the player.
        m_btnExchange.SetActive(CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EQUIP_SELL));
        UIEventListener.Get(transform.FindChild("SellButton").gameObject).onClick = OnClickSellBtn;
        UIEventListener.Get(m_btnExchange).onClick = OnClickExchangeBtn;

        // Event Regist
        EventDispatcher.GameWorld.Regist("EquipShowSellContainer", ShowSellContainer);
        EventDispatcher.GameWorld.Regist("EquipHideSellContainer", HideSellContainer);
        EventDispatcher.GameWorld.Regist("EquipClickSelectAllButton", OnClickSelectAllBtn);
        EventDispatcher.GameWorld.Regist("EquipChangeRightSellContainer", ChangeRightSellContainer);
        EventDispatcher.GameWorld.Regist("SellItemBatch", BatchSellEquip);
    }

    void OnDestroy()
    {
        // Event Unregist
        EventDispatcher.GameWorld.UnRegist("EquipShowSellContainer", ShowSellContainer);
        EventDispatcher.GameWorld.UnRegist("EquipHideSellContainer", HideSellContainer);
        EventDispatcher.GameWorld.UnRegist("EquipClickSelectAllButton", OnClickSelectAllBtn);
        EventDispatcher.GameWorld.UnRegist("EquipChangeRightSellContainer", ChangeRightSellContainer);
        EventDispatcher.GameWorld.UnRegist("SellItemBatch", BatchSellEquip);
    }

    /// <summary>
    /// Showing always starts with an empty selection and select-all off.
    /// </summary>
    private object ShowSellContainer(params object[] objs)
    {
        ClearSellContainer();
        gameObject.SetActive(true);

        return null;
    }

    private object HideSellContainer(params object[] objs)
    {
        gameObject.SetActive(false);

        return null;
    }

    private void ClearSellContainer()
    {
        m_bSelectAll = false;
        m_dictSell.Clear();
    }

    /// <summary>
    /// Each event flips select-all and broadcasts the new state, then rebuilds the selection from
    /// scratch. Turning it off leaves the selection empty. Turning it on takes only the first 80
    /// entries of the panel's equipment list, and a repeated item ID overwrites the earlier entry.
    /// </summary>
    private object OnClickSelectAllBtn(params object[] objs)
    {
        m_bSelectAll = !m_bSelectAll;
        EventDispatcher.GameWorld.DispatchEvent("EquipSelectOrCancleAll", m_bSelectAll);

        m_dictSell.Clear();
        if (m_bSelectAll)
        {
            List<CItemUnitData> listEquip = m_scriptEquipPanel.GetEquipList();
            if (listEquip != null)
            {
                for (int i = 0; i < listEquip.Count; ++i)
                {
                    if(i >= 80)
                    {
                        break;
                    }
                    long nItemID = listEquip[i].nItemID;
                    if (m_dictSell.ContainsKey(nItemID))
                    {
                        m_dictSell[nItemID] = (listEquip[i]);
                    }
                    else
                    {
                        m_dictSell.Add(nItemID, listEquip[i]);
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Parameter 0 is the item and parameter 1 says whether it is now selected. A null item is
    /// ignored, and adding a present ID or removing an absent one does nothing. The select-all flag
    /// is not touched.
    /// </summary>
    private object ChangeRightSellContainer(params object[] objs)
    {
        CItemUnitData dataEquip = EventDispatcher.GetParamValue<CItemUnitData>(0, objs);
        if (dataEquip == null)
            return null;

        bool bSelect = EventDispatcher.GetParamValue<bool>(1, objs);
        long nItemID = dataEquip.nItemID;

        if (bSelect)
        {
            if (!m_dictSell.ContainsKey(nItemID)) 
            {
                m_dictSell.Add(nItemID, dataEquip);
            }
                  
        }
        else
        {
            if (m_dictSell.ContainsKey(nItemID))
            {
                m_dictSell.Remove(nItemID);
            }
        }

        return null;
    }

    /// <summary>
    /// Handles the batch-sell result: clears the selection and re-enables the left buttons that
    /// OnSureSell disabled.
    /// </summary>
    private object BatchSellEquip(params object[] objs)
    {
        ClearSellContainer();
        EventDispatcher.GameWorld.DispatchEvent("EquipChangeCanClickLeftButtonStatus", true);
        return null;
    }
    #endregion

    #region Method
    /// <summary>
    /// Sums the sell return of each selected item by its type's quality; items with no type config
    /// add nothing. With a positive total, a confirm dialog names the returned item and amount; if
    /// that item's config is missing, no dialog opens and nothing is sold. A zero total, including
    /// an empty selection, skips the dialog.
    /// </summary>
    private void OnClickSellBtn(GameObject go)
    {
        int nAllGetAmount = 0;
        foreach (KeyValuePair<long, CItemUnitData> pair in m_dictSell)
        {
            CItemTypeUnitConfig configItemType = CConfig.ItemType.GetItemTypeByID(pair.Value.nItemTypeID);
            if (configItemType != null)
            {
                nAllGetAmount += CConfig.Config.GetSellEquipGetAmount(configItemType.nQuery);
            }
        }

        if (nAllGetAmount > 0)
        {
            CItemTypeUnitConfig configItemGet = CConfig.ItemType.GetItemTypeByID(CConfig.Config.nEquipSellGetItemTypeID);
            if (configItemGet != null)
            {
                CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.FormatStr("comm_prompt"), CConfig.CString.FormatStr("equip_sell_tip", configItemGet.strName, nAllGetAmount)
                    , OnSureSell, OnCancleSell);
            }
        }
        else
        {
            OnSureSell();
        }
        
    }

    /// <summary>
    /// An empty selection returns here, before the left buttons are disabled.
    /// </summary>
    private void OnSureSell()
    {
        if (m_dictSell.Count == 0)
        {
            return;
        }

        // nAmount starts at 1 and the loop stops once it passes 80, so at most 80 IDs are sent,
        // each with count 1. With 100 selected, 80 are added and the loop breaks when nAmount
        // reaches 81.
        int nAmount = 1;
        Dictionary<long, int> listItemID = new Dictionary<long, int>();
        foreach (KeyValuePair<long, CItemUnitData> pair in m_dictSell)
        {
            if(nAmount > 80)
            {
                break;
            }
            listItemID.Add(pair.Value.nItemID, 1);
            nAmount++;
        }

        if (listItemID.Count != 0)
        {
            CData.item.BatchSellItem(listItemID);
        }

        // The left buttons stay disabled until BatchSellEquip handles SellItemBatch.
        EventDispatcher.GameWorld.DispatchEvent("EquipChangeCanClickLeftButtonStatus", false);
    }

    void OnCancleSell()
    {}

    // 打开兑换界面
    private void OnClickExchangeBtn(GameObject go)
    {
        Utils.JumpPanel((int)e_CurrencyType.CURRENCY_TYPE_SILVER, (int)PanelType.RMB);
    }
    #endregion
}
