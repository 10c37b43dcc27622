/*
 * Shows one equipment item's icon in a preview slot and gives its drag button tooltip data for
 * that item type.
 */
using UnityEngine;
public class PreviewEquipItem : MonoBehaviour
{
    ItemIconObject m_equipIcon;
    int m_nItemType;//物品类型
    ExDragButton dragButton;
    UILabel m_name;

    void Awake()
    {
        m_equipIcon = transform.FindChild("UIItemIcon").GetComponent<ItemIconObject>();
        dragButton = this.GetComponent<ExDragButton>();
        if (null != dragButton)
        {
            dragButton.isEnabled = true;
        }

    }
    /// <summary>
    /// 设置当前icon
    /// </summary>
    /// <param name="nLevel"></param>
    /// <param name="nEquipType"></param>
    public void SetRoleIcon(int nLevel, int nEquipType)
    {
        m_nItemType = nEquipType;
        // The icon is set even when the type is 0.
        m_equipIcon.SetData(nEquipType, 0);


        // Tooltip data is attached only when a drag button exists and the item type is nonzero.
        if (null != dragButton && m_nItemType != 0)
        {
            dragButton.SetTipsData(0, m_nItemType, 1, false, true);

        }
    }
}
