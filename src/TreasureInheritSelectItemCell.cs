/*
 * Shows one selectable treasure in a pick list: icon, name, quality, wash count, and either the
 * icon of the role holding it or a not-equipped marker. SetData always clears the cell first and
 * then fills it. GetData returns the ID stored by the last SetData, or 0 after a null item or
 * ClearDisplay, and isSelect only toggles the selection mask.
 */
using UnityEngine;

public class TreasureInheritSelectItemCell : MonoBehaviour
{
    // UI相关
    UITreasureItemObject m_treasureIcon;
    UIRoleIconObject m_roleIcon;
    UILabel m_labelTreasureName;
    UILabel m_labelTreasureQuality;
    UILabel m_labelTreasureWashTimes;
    GameObject m_goNotEquip;//没装备
    GameObject m_goMaskTip;
    bool m_bCreateUI = false;

    // 数据相关
    private long m_nSaveItemID = 0;//道具数据ID（如无装备就无武将ID）
    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    /// <summary>
    /// ClearDisplay runs first and hides the role icon, not-equipped marker and mask, so nothing
    /// from a previous item survives; a null item leaves the cell blank with ID 0.
    /// </summary>
    public void SetData(CItemUnitData itemData)
    {
        if (!m_bCreateUI)
        {
           CreateUI();
        }
        ClearDisplay();
        if (itemData != null)
        {
            m_nSaveItemID = itemData.nItemID;
            Utils.SetActiveSafety(m_treasureIcon, true);
            m_treasureIcon.SetData(itemData.nItemTypeID, itemData.nItemID,false);
            //设置武将信息显示
            CRoleUnitData roleInfo = CData.role.GetRoleByID(itemData.nSaverID);
            if (roleInfo != null)
            {
                Utils.SetActiveSafety(m_roleIcon, true);
                m_roleIcon.roleID = itemData.nSaverID;    
            }
            else
            {
                Utils.SetActiveSafety(m_goNotEquip, true);
            }

            m_labelTreasureName.text = itemData.GetItemName(true, -1,-1);

            string strQuality = CConfig.CString.FormatStr("treasure_quality_title", CStringUtils.GetTreasureQualityName(itemData.nQuality) );
            string strRank = CStringUtils.GetTreasureRankName(itemData.nBreakThroughLev);
            m_labelTreasureName.text = itemData.GetItemName(true, -1, -1);
            m_labelTreasureQuality.text = strQuality;
            string strWashTimes = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("item_wash_times_title", itemData.nRefineCnt));
            m_labelTreasureWashTimes.text = strWashTimes;
        }
    }

    public long GetData()
    {
        return m_nSaveItemID;
    }
    /// <summary>
    /// Write-only; builds the UI first so the mask can be set even before Awake.
    /// </summary>
    public bool isSelect
    {
        set
        {
            if (!m_bCreateUI)
            {
                CreateUI();
            }
            Utils.SetActiveSafety(m_goMaskTip, value);
        }
    }

    public void ClearDisplay()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
        m_nSaveItemID = 0;
        Utils.SetActiveSafety(m_treasureIcon, false);
        Utils.SetActiveSafety(m_roleIcon, false);
        Utils.SetActiveSafety(m_goNotEquip, false);
        Utils.SetActiveSafety(m_goMaskTip, false);

        m_labelTreasureName.text = string.Empty;
        m_labelTreasureQuality.text = string.Empty;
        m_labelTreasureWashTimes.text = string.Empty;
    }

    /// <summary>
    /// Binds children by path without touching their state; ClearDisplay sets their starting
    /// visibility and text.
    /// </summary>
    void CreateUI()
    {
        m_bCreateUI = true;
        Utils.AttachComponentByPath(ref m_treasureIcon, transform, "UITreasureItemObject");
        Utils.AttachComponentByPath(ref m_roleIcon, transform, "UIRoleIconObject");
        Utils.AttachComponentByPath(ref m_labelTreasureName, transform, "txtName");
        Utils.AttachComponentByPath(ref m_labelTreasureQuality, transform, "txtQuality");
        Utils.AttachComponentByPath(ref m_labelTreasureWashTimes, transform, "txtWashTimes");
        Utils.AttachGameObjectByPath(ref m_goNotEquip, transform, "txtNone");
        Utils.AttachGameObjectByPath(ref m_goMaskTip, transform, "sprMask");
    }
}
