/*
 * Shows one item icon in the single-draw result and opens the item tips when clicked.
 */
using UnityEngine;

public class LotteryGeneralPanelOneItem : MonoBehaviour
{
    private ItemIconObject m_scriptItemIcon;
    private ExDragButton m_exdragBtn;
    private int m_iItemTypeID;

    private void Awake()
    {
        this.m_scriptItemIcon = base.transform.GetComponent<ItemIconObject>();
        this.m_exdragBtn = base.transform.GetComponent<ExDragButton>();
        UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickItem);
    }

    public void SetData(int iItemTypeID, int iItemCount)
    {
        if (this.m_scriptItemIcon != null)
        {
            this.m_scriptItemIcon.SetData(iItemTypeID, 0L, iItemCount, false, false, 0, false, false);
        }
        // The type ID is stored even when no ItemIconObject is present, so OnClickItem still opens
        // tips, with count 1, for the last item set.
        this.m_iItemTypeID = iItemTypeID;
    }

    private void OnClickItem(GameObject go)
    {
        this.m_exdragBtn.SetTipsData(0L, this.m_iItemTypeID, 1, false, true, 0, -1, 0);
    }
}
