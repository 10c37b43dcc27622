/*
 * Shows one treasure item in a list. SetData stores the item ID and type ID and clears the
 * selection, then UpdateDisplay re-reads the live item from CData.item by that ID. From that item
 * it fills the name, quality, star count and the icon of the role holding it. Setting isSelect
 * re-runs the whole refresh. If the item or its type config is not found, ClearDisplay blanks the
 * row and zeroes the saved type ID, but the saved item ID is kept.
 */
using UnityEngine;

public class RoleGrowUpSubTreasureItemCell : MonoBehaviour
{
    private UITreasureItemObject                    m_treasureIcon;
    private UIRoleIconObject                        m_treasureSaveRoleIcon;
    private UILabel                                 m_labelTreasureName;
    private UILabel                                 m_labelTreasureRank;
    private UILabel                                 m_labelTreasureQuality;
    private UILabel                                 m_labelTreasureStar;
    private GameObject                              m_goSelect;
    //=====================================================
    private int                                     m_saveItemTypeID = 0;
    /// <summary>
    /// Key used to re-fetch the item on every refresh, so the display follows current item data
    /// rather than the object passed to SetData.
    /// </summary>
    private long                                    m_saveItemID = 0;
    private bool m_isSelect = false;

    void Awake()
    {
        CreateUI();
    }

    public void SetData(CItemUnitData itemData)
    {
        // A null item is ignored, so the row keeps its previous item and display.
        if (itemData == null)
        {
            return;
        }
        m_saveItemID = itemData.nItemID;
        m_saveItemTypeID = itemData.nItemTypeID;
        m_isSelect = false;
        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        CreateUI();
        CItemUnitData itemData = CData.item.GetItemByID(m_saveItemID);
        if (itemData != null)
        {
            // The selection mark follows m_isSelect, which SetData resets to false and isSelect
            // sets.
            m_goSelect.SetActive(m_isSelect);
            CItemTypeUnitConfig itemConfig = CConfig.ItemType.GetItemTypeByID(itemData.nItemTypeID);
            if (itemConfig != null)
            {
                m_labelTreasureName.text = itemConfig.GetColorName();
                m_treasureIcon.SetData(itemData.nItemTypeID, itemData.nItemID, false);
                string strQuality = CConfig.CString.FormatStr("treasure_quality_title", CStringUtils.GetTreasureQualityName(itemData.nQuality));
                m_labelTreasureQuality.text = strQuality;
                // The rank label is always emptied here.
                m_labelTreasureRank.text = string.Empty;
                // The star label is hidden when the star count is 0.
                if (itemData.nStar > 0)
                {
                    m_labelTreasureStar.gameObject.SetActive(true);
                    m_labelTreasureStar.text = itemData.nStar.ToString();
                }
                else
                {
                    m_labelTreasureStar.gameObject.SetActive(false);
                }
                // The holder icon is hidden first and shown only when nSaverID is above 0 and that
                // role is found.
                m_treasureSaveRoleIcon.gameObject.SetActive(false);
                if (itemData.nSaverID > 0)
                {
                    CRoleUnitData roleData = CData.role.GetRoleByID(itemData.nSaverID);
                    if (roleData != null)
                    {
                        m_treasureSaveRoleIcon.gameObject.SetActive(true);
                        m_treasureSaveRoleIcon.roleType = roleData.nTypeID;
                        m_treasureSaveRoleIcon.roleRank = roleData.nRank;
                    }
                }
            }
            else
            {
                ClearDisplay();
            }
        }
        else
        {
            ClearDisplay();
        }
    }
    /// <summary>
    /// 获取选中对象的 ItemID
    /// </summary>
    /// <returns></returns>
    public long GetData()
    {
        // Returns the saved item ID, which ClearDisplay leaves unchanged.
        return m_saveItemID;
    }
    /// <summary>
    /// 获取披挂道具类型ID
    /// </summary>
    /// <returns></returns>
    public int GetTreasureTypeID()
    {
        return m_saveItemTypeID;
    }


    /// <summary>
    /// Clears the labels and icons and zeroes the type ID, but leaves m_saveItemID and the
    /// selection mark as they were.
    /// </summary>
    public void ClearDisplay()
    {
        m_saveItemTypeID = 0;
        m_treasureIcon.ClearDisplay();
        m_treasureSaveRoleIcon.gameObject.SetActive(false);
        m_labelTreasureName.text = string.Empty;
        m_labelTreasureRank.text = string.Empty;
        m_labelTreasureQuality.text = string.Empty;
        m_labelTreasureStar.gameObject.SetActive(false);
    }

    /// <summary>
    /// Write-only; each assignment triggers a full UpdateDisplay.
    /// </summary>
    public bool isSelect
    {
        set
        {
            m_isSelect = value;
            UpdateDisplay();
        }
    }

    /// <summary>
    /// Lazy lookup. The holder icon, star label and selection mark start hidden until UpdateDisplay
    /// decides to show them.
    /// </summary>
    void CreateUI()
    {
        if (m_treasureIcon == null)
        {
            m_treasureIcon = transform.FindChild("TreasureIcon").GetComponent<UITreasureItemObject>();
        }
        if (m_treasureSaveRoleIcon == null)
        {
            m_treasureSaveRoleIcon = transform.FindChild("UIRoleIconObject").GetComponent<UIRoleIconObject>();
            m_treasureSaveRoleIcon.gameObject.SetActive(false);
        }
        if (m_labelTreasureName == null)
        {
            m_labelTreasureName = transform.FindChild("txtName").GetComponent<UILabel>();
        }
        if (m_labelTreasureRank == null)
        {
            m_labelTreasureRank = transform.FindChild("txtLevel").GetComponent<UILabel>();
        }
        if (m_labelTreasureQuality == null)
        {
            m_labelTreasureQuality = transform.FindChild("txtQuality").GetComponent<UILabel>();
        }
        if (m_labelTreasureStar == null)
        {
            m_labelTreasureStar = transform.FindChild("txtStar").GetComponent<UILabel>();
            m_labelTreasureStar.gameObject.SetActive(false);
        }
        if (m_goSelect == null)
        {
            m_goSelect = transform.FindChild("sprSelect").gameObject;
            m_goSelect.SetActive(false);
        }
    }
}
