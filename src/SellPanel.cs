/*
 * Popup for choosing how many units of one item to sell. The item's instance ID comes from
 * CGlobalData.nSellItemID, and the fields are filled when "LoadUIComplete" arrives with this
 * panel's ID. A 100-step slider maps to a quantity from 1 to the stack size, and the price shown
 * is quantity × unit price. Sell sends a one-entry batch sale and closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class SellPanel : MonoBehaviour
{
    private ItemIconObject m_scriptUseItem;
    private UILabel m_labelItemName;
    private UILabel m_labelSellAmount;
    private UILabel m_labelSellPrice;
    private UISprite m_spriteCurrency;
    private UISlider m_sliderProcess;
    private Transform m_tfThumb;

	/// <summary>
	/// Quantity to sell. It stays within 1 to m_nMaxAmount because SetAmountStatus ignores any
	/// other value.
	/// </summary>
	private int m_nSellAmount;
    private int m_nMaxAmount;

	void Awake()
	{
		Transform tfMain = transform.FindChild("PanelMain");
		m_scriptUseItem = tfMain.FindChild("Item").GetComponent<ItemIconObject>();
		m_labelItemName = tfMain.FindChild("NameLabel").GetComponent<UILabel>();
		m_labelSellAmount = tfMain.FindChild("SellAmountLabel").GetComponent<UILabel>();
		m_labelSellPrice = tfMain.FindChild("SellPriceLabel").GetComponent<UILabel>();
        m_spriteCurrency = m_labelSellPrice.transform.FindChild("CurrencySprite").GetComponent<UISprite>();
		m_sliderProcess = tfMain.FindChild("Process").GetComponent<UISlider>();
        m_sliderProcess.onChange.Clear();
        // The slider snaps to 100 positions, so amounts move in steps of about 1% of the stack.
        m_sliderProcess.numberOfSteps = 100;
        m_sliderProcess.onChange.Add(new EventDelegate(ChangeSlider));
        m_tfThumb = m_sliderProcess.transform.FindChild("Thumb");

        UIEventListener.Get(tfMain.FindChild("btnClose").gameObject).onClick = ClickCloseBtn;
        UIEventListener.Get(tfMain.FindChild("MinLabel").gameObject).onClick = ClickMinBtn;
        UIEventListener.Get(tfMain.FindChild("MaxLabel").gameObject).onClick = ClickMaxBtn;
        UIEventListener.Get(tfMain.FindChild("btnSell").gameObject).onClick = ClickSellBtn;
        // Clicking the background mask also closes the panel.
        Utils.UIOnClick(this.gameObject, "sprMask", ClickCloseBtn, true);

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadeUICompelte);
	}

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadeUICompelte);
    }

    private void ClickCloseBtn(GameObject go)
    {
        CSoundManager.singleton.PlayCancelButtonClickEffect();
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }

    private void ClickMinBtn(GameObject go)
    {
        m_sliderProcess.value = 0;
        SetAmountStatus(1);
    }

    private void ClickMaxBtn(GameObject go)
    {
        m_sliderProcess.value = 1;
        SetAmountStatus(m_nMaxAmount);
    }

    private void ClickSellBtn(GameObject go)
    {
        CItemUnitData CItemUnitData = CData.item.GetItemByID(CGlobalData.nSellItemID);
        if (CItemUnitData == null)
        {
            return;
        }

        Dictionary<long, int> dicSell = new Dictionary<long, int>();
        // Maps the instance ID to the chosen quantity for a single-item batch sale.
        dicSell.Add(CGlobalData.nSellItemID, m_nSellAmount);
        CData.item.BatchSellItem(dicSell);
        ClickCloseBtn(null);
    }

    private object OnLoadeUICompelte(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

        // Ignores load events for other panels. The amount is first set to the whole stack, then
        // reset to 1 with the slider at 0, so the panel opens selling one unit.
        if (nPanelID == CUIIDDefine.UI_SELL_PANEL_ID)
        {
            CItemUnitData CItemUnitData = CData.item.GetItemByID(CGlobalData.nSellItemID);
            if (CItemUnitData == null)
            {
                return null;
            }

            CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(CItemUnitData.nItemTypeID);
            if (itemTypeConfig != null)
            {
                m_scriptUseItem.SetData(itemTypeConfig.nID, 0, 0, false, false, 0, false, false);
                m_labelItemName.text = itemTypeConfig.strName;
                m_nMaxAmount = CItemUnitData.nAmount;
                m_nSellAmount = m_nMaxAmount;
                m_labelSellAmount.text = m_nSellAmount.ToString();

                if (itemTypeConfig.nMoney != 0)
                {
                    m_spriteCurrency.spriteName = "sIcon3";
                    m_labelSellPrice.text = (m_nSellAmount * itemTypeConfig.nMoney).ToString();
                }
                else
                {
                    m_spriteCurrency.spriteName = string.Empty;
                    m_labelSellPrice.text = string.Empty;
                }

                m_sliderProcess.value = 0;
                SetAmountStatus(1);
            }
        }
        return null;
    }

    private void ChangeSlider()
    {
        // Scales the slider value to a quantity and truncates it. With 37 in stock, 0.5 gives 18
        // and 0.01 gives 0. A thumb at local x 0 forces 1, so the leftmost position still selects
        // one unit.
        int nSellAmount = (int)(m_sliderProcess.value * m_nMaxAmount);
        if (m_tfThumb.localPosition.x == 0)
        {
            nSellAmount = 1;
        }

        SetAmountStatus(nSellAmount);
    }

    /// <summary>
    /// Out-of-range values leave the previous quantity and price on screen. The price is recomputed
    /// from the item's unit price, for example 5 × 20 = 100.
    /// </summary>
    private void SetAmountStatus(int nSellAmount)
    {
        if (nSellAmount >= 1 && nSellAmount <= m_nMaxAmount)
        {
            m_nSellAmount = nSellAmount;
            m_labelSellAmount.text = m_nSellAmount.ToString();

            CItemUnitData CItemUnitData = CData.item.GetItemByID(CGlobalData.nSellItemID);
            if (CItemUnitData == null)
            {
                return;
            }
            CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(CItemUnitData.nItemTypeID);
            if (itemTypeConfig != null)
            {
                if (itemTypeConfig.nMoney != 0)
                {
                    m_labelSellPrice.text = (m_nSellAmount * itemTypeConfig.nMoney).ToString();
                }
                else
                {
                    m_labelSellPrice.text = string.Empty;
                }
            }
        }
    }
}
