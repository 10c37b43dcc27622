/*
 * Shows one single-draw reward icon and, on click, opens item tips for the stored type ID through
 * the ExDragButton on the same object.
 */
using UnityEngine;
/// <summary>
/// 抽装备界面的单抽奖励
/// </summary>
public class LotteryEquipPanelOneItem : MonoBehaviour
{
    private ItemIconObject m_scriptItemIcon;
    private ExDragButton m_exdragBtn;
    private int m_iItemTypeID;

    private void Awake()
    {
        m_scriptItemIcon = transform.GetComponent<ItemIconObject>();
        m_exdragBtn = transform.GetComponent<ExDragButton>();
        UIEventListener.Get(gameObject).onClick = OnClickItem;
    }

    public void SetData(int iItemTypeID, int iItemCount)
    {
        // The stored type ID is what the click handler passes on, so it must be set here before
        // any click can show the right item.
        m_scriptItemIcon.SetData(iItemTypeID, 0, iItemCount, false);
        m_iItemTypeID = iItemTypeID;
    }

    private void OnClickItem(GameObject go)
    {
        m_exdragBtn.SetTipsData(0, m_iItemTypeID, 1, false);
    }
}
