/*
 * Shows a treasure type together with the gold heart rank and level from a CGoldHeartUnitConfig,
 * formatted as its unlock text. CreateUI caches the icon and three labels once, blanks the labels
 * and sets the icon's isEnabled to false. SetData calls CreateUI first, so it works before Awake.
 */
using UnityEngine;

public class TreasureUnlockItem : MonoBehaviour
{
    private UITreasureItemObject m_treasureIcon;
    private UILabel m_labelTreasureName;
    private UILabel m_labelTreasureType;
    private UILabel m_labelUnlockLevel;

    void Awake()
    {
        CreateUI();
    }

    public void SetData(int nTreasureTypeID, CGoldHeartUnitConfig cfg)
    {
        this.CreateUI();

        // A null config, or a treasure type with no config, leaves the widgets as they were
        // instead of blanking them.
        if (cfg == null)
            return;

        CItemTypeUnitConfig itemCfg = CConfig.ItemType.GetItemTypeByID(nTreasureTypeID);
        if (itemCfg != null)
        {
            // Passes 0 as the item ID, since only the type is known here.
            m_treasureIcon.SetData(nTreasureTypeID, 0);

            m_labelTreasureName.text = itemCfg.GetColorName();
            m_labelTreasureType.text = itemCfg.GetItemTypeName();
            
            // The format string receives the rank first, then the level.
            m_labelUnlockLevel.text = CConfig.CString.FormatStr("str_treasure_gold_heart_unlock_level", cfg.nRank, cfg.nLevel);
        }
    }

    public void ClearDisplay()
    {

    }

    void CreateUI()
    {
        if (this.m_treasureIcon == null)
        {
            this.m_treasureIcon = this.transform.FindChild("ZYIcon").GetComponent<UITreasureItemObject>();
            this.m_treasureIcon.isEnabled = false;
        }

        if (this.m_labelTreasureName == null)
        {
            this.m_labelTreasureName = this.transform.FindChild("txtZYName").GetComponent<UILabel>();
            this.m_labelTreasureName.text = string.Empty;
        }

        if (this.m_labelTreasureType == null)
        {
            this.m_labelTreasureType = this.transform.FindChild("txtZYType").GetComponent<UILabel>();
            this.m_labelTreasureType.text = string.Empty;
        }

        if (this.m_labelUnlockLevel == null)
        {
            this.m_labelUnlockLevel = this.transform.FindChild("txtLocked").GetComponent<UILabel>();
            this.m_labelUnlockLevel.text = string.Empty;
        }
    }
}
