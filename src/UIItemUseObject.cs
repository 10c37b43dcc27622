/*
 * Item slot used to show an item icon together with a name or a "have/need" count. SetData stores
 * the item type and ID and passes the owned amount to the ItemIconObject. SetNeedAmount then
 * compares that same bag count with a required number, so SetData must come first. Children are
 * looked up lazily by CreateUI.
 */
using UnityEngine;

public class UIItemUseObject : MonoBehaviour
{
    private ItemIconObject m_itemIcon = null;
    private UILabel m_labelInfo = null;

    private int m_saveItemType = 0;
    private long m_saveItemID = 0;

    void Awake()
    {
        CreateUI();
    }

    private void CreateUI()
    {
        if (null == m_itemIcon)
        {
            m_itemIcon = transform.FindChild("ItemIcon").GetComponent<ItemIconObject>();
            // The drag panel is turned on once, when the icon is first found.
            m_itemIcon.isShowDragPanel = true;
        }

        if (null == m_labelInfo)
        {
            m_labelInfo = transform.FindChild("txtLabel").GetComponent<UILabel>();
        }    
    }

    public void SetData(int nItemTypeID, long nItemID = 0)
    {
        CreateUI();

        m_saveItemType = nItemTypeID;
        m_saveItemID = nItemID;

        int nUseNum = CData.item.GetAmountByTypeID(m_saveItemType);
        m_itemIcon.SetData(nItemTypeID, nItemID, nUseNum,true,false);
    }

    public long GetItemID()
    {
        return m_saveItemID;
    }

    public void SetName(string strName)
    {
        CreateUI();
        m_labelInfo.text = strName;
    }

    /// <summary>
    /// Shows "owned/needed" with one colour tag when owned covers the need and another when it
    /// falls short. For example, owning 3 with 5 needed takes the second branch. Before SetData is
    /// called, the lookup uses type 0.
    /// </summary>
    public void SetNeedAmount(int nNum)
    {
        CreateUI();

        int nUseNum = CData.item.GetAmountByTypeID(m_saveItemType);
        if (nNum <= nUseNum)
        {
            m_labelInfo.text = Utils.FormatString("[e7e7e7]", nUseNum,"/", nNum);
        }
        else
        {
            m_labelInfo.text = Utils.FormatString("[5fd1ff]", nUseNum, "/", nNum);
        }
    }
}
