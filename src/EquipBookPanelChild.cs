/*
 * One row of the equip book list. It shows a book's icon, its quality-coloured name and the owned
 * amount, and reports clicks through events. When the player owns none, the amount is shown in
 * red, the go button appears and the tick area is hidden. Clicking a row with an owned amount
 * above zero dispatches "EquipChangeSelectBoo", which EquipBookPanel handles. The go button hides
 * the book panel and opens item tips for the book.
 */
using System;
using UnityEngine;

/// <summary>
/// 装备书选择子项
/// </summary>
public class EquipBookPanelChild : MonoBehaviour
{
    private ItemIconObject m_scriptItem;

    private UILabel m_labName;
    private UILabel m_labAmount;

    private GameObject m_goMutipleChoose;
    private GameObject m_goTick;
    private GameObject m_goGoBtn;


    private int m_nItemTypeID;
    private int m_nItemAmount;

    void Awake()
    {
        m_scriptItem = transform.FindChild("Item").GetComponent<ItemIconObject>();

        m_labName = transform.FindChild("NameLabel").GetComponent<UILabel>();

        m_labAmount = transform.FindChild("AmountLabel").GetComponent<UILabel>();

        m_goMutipleChoose = transform.FindChild("MutipleChooseSprite").gameObject;

        m_goTick = m_goMutipleChoose.transform.FindChild("TickSprite").gameObject;

        m_goGoBtn = transform.FindChild("GoBtn").gameObject;

        UIEventListener.Get(gameObject).onClick = ClickTick;

        UIEventListener.Get(m_goGoBtn).onClick = ClickGoBtn;
    }

    void OnDestroy()
    {

    }

    // show the book's icon, name and owned amount
    public void SetBookChildInfo(Int32 nItemTypeID)
    {
        m_nItemTypeID = nItemTypeID;
        // Reset first, so an id with no config keeps an amount of 0 and ClickTick ignores the row.
        m_nItemAmount = 0;

        CItemTypeUnitConfig itemConfig = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
        if (itemConfig != null)
        {
            m_scriptItem.SetData(nItemTypeID, 0);
            m_labName.text = CStringUtils.GetStringByItemQuality(itemConfig.strName, itemConfig.quality);

            m_nItemAmount = CData.item.GetAmountByTypeID(nItemTypeID);

            if (m_nItemAmount <= 0)
            {
                // The bracketed colour tags are label markup around the number. Zero is shown in
                // one colour, and owned amounts in another below.
                m_labAmount.text = "[ff3131]0[-]";

                m_goGoBtn.SetActive(true);

                m_goMutipleChoose.SetActive(false);
            }
            else
            {
                m_labAmount.text = "[ffd97d]"+ m_nItemAmount.ToString()+"[-]";

                m_goGoBtn.SetActive(false);

                m_goMutipleChoose.SetActive(true);
            }
        }
        else
        {
            // For an unknown id the row is blanked, but m_nItemTypeID still holds that id for
            // GetItemTypeID.
            SetExceptionData();
        }
    }

    void SetExceptionData()
    {
        m_scriptItem.gameObject.SetActive(false);
        m_labName.text = string.Empty;
        m_labAmount.text = string.Empty;
        m_goMutipleChoose.SetActive(false);
    }

    public void SetTick(bool bTick)
    {
        Utils.SetActiveSafety(m_goTick, bTick);
    }

    public Int32 GetItemTypeID()
    {
        return m_nItemTypeID;
    }

    // choose this equip book
    private void ClickTick(GameObject go)
    {
        // Only books the player owns can be selected. A row with amount 0 sends nothing.
        if (m_nItemAmount > 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("EquipChangeSelectBoo", m_nItemTypeID);
        }
    }

    // go check or buy equip book
    private void ClickGoBtn(GameObject go)
    {
        // The book panel is hidden before the item tips panel opens.
        EventDispatcher.GameWorld.DispatchEvent("EquipHideEquipBookChoose");

        CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0,m_nItemTypeID,1));
    }
}
