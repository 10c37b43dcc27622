/*
 * A selectable row in a list of items that give experience. It shows the item's icon, name and
 * experience value, plus a check mark. CreateUI looks up each child widget only while its field is
 * still null. SetData and the isSelect setter call CreateUI again, so they work even before Awake.
 * m_saveItemID keeps the shown item's id for GetItemID, and is 0 after SetData(null).
 */
using UnityEngine;

/// <summary>
/// 装备经验资源子项组件
/// </summary>
public class EquipExpItemSelectSubItemCell : MonoBehaviour
{
    /// <summary>
    /// 道具图标控件
    /// </summary>
    private ItemIconObject m_itemIcon;
    /// <summary>
    /// 道具名称控件
    /// </summary>
    private UILabel m_labelItemName;
    /// <summary>
    /// 道具提供经验数量标签
    /// </summary>
    private UILabel m_labelEXPAdd;
    /// <summary>
    /// 选择标记控件
    /// </summary>
    private UICheckBoxObject m_selectFlag;
    /// <summary>
    /// 保存条目的道具ID
    /// </summary>
    private long m_saveItemID;
    /// <summary>
    /// 当前条目的选择状态
    /// </summary>
    private bool m_isSelect;

    private void Awake()
    {
        CreateUI();
    }

    void CreateUI()
    {
        if (m_itemIcon == null)
        {
            m_itemIcon = transform.FindChild("UIItemIcon").GetComponent<ItemIconObject>();

            // The icon does not open tips on its own when clicked.
            m_itemIcon.autoShowTips = false;
        }

        if (m_labelItemName == null)
        {
            m_labelItemName = transform.FindChild("txtItemName").GetComponent<UILabel>();
            m_labelItemName.text = string.Empty;
        }
        if (m_labelEXPAdd == null)
        {
            m_labelEXPAdd = transform.FindChild("txtItemEXP").GetComponent<UILabel>();
            m_labelEXPAdd.text = string.Empty;
        }

        if (m_selectFlag == null)
        {
            m_selectFlag = transform.FindChild("sprSelect").GetComponent<UICheckBoxObject>();
        }
    }

    /// <summary>
    /// 子项的设置
    /// </summary>
    public void SetData(CItemUnitData itemData)
    {
        // Makes sure the widget references exist, since this can run before Awake.
        CreateUI();

        if (null != itemData)
        {
            m_saveItemID = itemData.nItemID;

            m_itemIcon.SetData(itemData.nItemTypeID, itemData.nItemID, itemData.nAmount, false, false);

            m_labelItemName.text = itemData.GetItemName();

            //calue the exp can add
            m_labelEXPAdd.text = Utils.FormatString("+", itemData.GetEXPAdd());
        }
        else
        {
            // Null data blanks the row and resets the saved id to 0.
            m_saveItemID = 0;

            m_itemIcon.ClearDisplay();

            m_labelItemName.text = string.Empty;

            m_labelEXPAdd.text = string.Empty;
        }
    }

    /// <summary>
    /// 获取或者设置选择状态
    /// </summary>
    public bool isSelect
    {
        get
        {
            return m_isSelect;
        }
        set
        {
            CreateUI();
            // The stored flag and the check box are set together, so the getter matches what is
            // shown.
            m_isSelect = value;

            m_selectFlag.isSelect = value;
        }
    }

    /// <summary>
    /// 获取保存条目的道具ID
    /// </summary>
    /// <returns></returns>
    public long GetItemID()
    {
        return m_saveItemID;
    }

    /// <summary>
    /// 是否显示对号
    /// </summary>
    /// <param name="bVisible"></param>
    public void SetChooseButtonVisible(bool bVisible)
    {
        // This does not call CreateUI, so m_selectFlag must already have been looked up by Awake
        // or an earlier call.
        m_selectFlag.gameObject.SetActive(bVisible);
    }
}
