/*
 * Shows one bag grid cell. SetItemInfo stores the item's type and instance IDs and shows either
 * the item icon or a "Null" placeholder. A click on the icon sends "BagCenterChildChangeSelect"
 * with the instance ID, which BagPanelCenter handles. The select highlight is a child of the icon,
 * so it is hidden together with the icon in empty cells.
 */
using UnityEngine;

//背包菜单界面下每一格对象
public class BagPanelCenterChild : MonoBehaviour
{
    private ItemIconObject m_scriptItem;
    private GameObject m_goNull;
    private GameObject m_goSelect;
    private int m_nItemTypeID;//icon物品配置表类型ID
    private long m_nItemID;//含有物品的唯一ID

    void Awake()
    {
        m_scriptItem = transform.FindChild("Item").GetComponent<ItemIconObject>();
        m_goNull = transform.FindChild("Null").gameObject;
        m_goSelect = m_scriptItem.transform.FindChild("SelectSprite").gameObject;
        UIEventListener.Get(transform.FindChild("Item").gameObject).onClick = ClickChild;
    }

    /// <summary>
    /// The IDs are stored before any check, so a cell can keep an ID while showing the placeholder.
    /// A zero type or amount, or a type with no config, shows the placeholder. In the no-config
    /// case the ID stays set, so clicks still send the ID.
    /// </summary>
    public void SetItemInfo(int nItemTypeID, int nItemTypeAmount, long nItemID)
    {
        m_nItemTypeID = nItemTypeID;
        m_nItemID = nItemID;

        if (nItemTypeID == 0 || nItemTypeAmount == 0)
        {
            m_scriptItem.gameObject.SetActive(false);       
            m_goNull.SetActive(true);
        }
        else
        {
            CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
            if (itemTypeConfig == null)
            {
                m_scriptItem.gameObject.SetActive(false);
                m_goNull.SetActive(true);
                return;
            }

            m_scriptItem.gameObject.SetActive(true);
            m_goNull.SetActive(false);
            m_scriptItem.SetData(m_nItemTypeID, 0, nItemTypeAmount, false, false, 0, false, false);
            
        }
    }

    /// <summary>
    /// Resets both IDs to 0. OnInitializeItem calls it before filling a cell, so stale IDs never
    /// carry over to a recycled cell.
    /// </summary>
    public void ClearDisplay()//空格子
    {
        m_nItemTypeID = 0;
        m_nItemID = 0;
        m_scriptItem.gameObject.SetActive(false);
        m_goNull.SetActive(true);
    }

    public void SetSelectStatus(bool bSelect)
    {
        m_goSelect.SetActive(bSelect);
    }

    /// <summary>
    /// Only positive IDs are sent, so clicks on empty cells are ignored.
    /// </summary>
    private void ClickChild(GameObject go)
    {
        if (m_nItemID > 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("BagCenterChildChangeSelect", m_nItemID);
        }
    }

    public int GetItemTypeID()
    {
        return m_nItemTypeID;
    }

    public long GetItemID()
    {
        return m_nItemID;
    }
}
