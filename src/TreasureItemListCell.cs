/*
 * Shows one treasure item as a list cell. SetData stores the item ID, and UpdateDisplay reads the
 * item again from CData.item and its type config from CConfig.ItemType to fill the icon, quality,
 * type, name, wash level, stars and keeper icon. If either the item or its config is not found,
 * ClearDisplay blanks every part and resets the stored ID to 0, so GetData then returns 0.
 * CreateUI finds and caches the child widgets once. Each display method calls it first, so these
 * methods work even before Unity runs Awake.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

public class TreasureItemListCell : MonoBehaviour
{
    private UISprite m_sprQuality;
    private UISprite m_sprType;
    private UISprite m_sprBackground;

    private UILabel m_labelQualityLevel;
    private UILabel m_labelZYName;
    private UILabel m_labelStar;
    private UILabel m_labelWashLevel;

    private ExButton m_exButton;
    /// <summary>
    /// Optional child sprFlag; it stays null when the prefab lacks it, so every use checks for
    /// null.
    /// </summary>
    private GameObject m_goFlag;
    private UIRoleIconObject m_saveRoleInfo;
    private UITreasureItemObject m_treasureItemIcon;

    /// <summary>
    /// Only the ID is kept; UpdateDisplay looks the item up again each time, so calling it after
    /// the item changes refreshes the cell.
    /// </summary>
    private long m_saveItemID;

    void Awake()
    {
        CreateUI();
    }

    public void SetData(CItemUnitData itemData)
    {
        if (itemData != null)
        {
            this.m_saveItemID = itemData.nItemID;
            this.UpdateDisplay();
        }
        else
        {
            this.ClearDisplay();
        }
    }

    public void UpdateDisplay()
    {
        CreateUI();

        CItemUnitData stItem = CData.item.GetItemByID(m_saveItemID);

        if (stItem != null)
        {
            if (this.m_goFlag != null)
            {
                // The flag shows whether the item can have its star upgraded right now.
                this.m_goFlag.SetActive(stItem.IsCanUpgradeStar());
            }

            CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(stItem.nItemTypeID);
            if (cfg != null)
            {
                if (cfg.nPageType == (int)EItemPageType.Story)
                {
                    m_sprBackground.spriteName = "zyd";
                }
                else
                {
                    m_sprBackground.spriteName = "zyd";
                }


                m_treasureItemIcon.gameObject.SetActive(true);
                m_treasureItemIcon.SetData(stItem.nItemTypeID, stItem.nItemID);

                m_sprQuality.gameObject.SetActive(true);
                // nQuery picks both the sprite and the number: for nQuery 4 the sprite is "z4" and
                // the label, through GetTreasureDisplayQuality, reads 6.
                m_sprQuality.spriteName = "z" + cfg.nQuery;
                m_labelQualityLevel.text = GetTreasureDisplayQuality(cfg.nQuery).ToString();

                m_sprType.gameObject.SetActive(true);
                // The type sprite is numbered by the item's offset from
                // EItemSpecificType.Treasure, so a specific type two above Treasure gives "x2".
                m_sprType.spriteName = "x" + (cfg.nSpecificType - (int)EItemSpecificType.Treasure);

                m_labelZYName.text = cfg.GetColorName();

                // Wash level comes from the real-item config matching quality, specific type,
                // refine count and the player's gold heart ID; with no match the label falls back
                // to level 1.
                CItemRealUnitConfig itemRealCfg = CConfig.ItemReal.GetConfigByInfo(stItem.nQuality, stItem.SpecificType, stItem.nRefineCnt, CData.playerInfo.GetGoldHeartID());
                if (itemRealCfg != null)
                {
                    m_labelWashLevel.text = CConfig.CString.FormatStr("comm_level_en", itemRealCfg.nWashLevel);
                }
                else
                {
                    m_labelWashLevel.text = CConfig.CString.FormatStr("comm_level_en", 1);
                }

                //调整一下位置
                Vector3 pos = m_labelZYName.transform.localPosition;
                // The wash label is a child of the name label, so x = name width + 5 places it 5
                // units after the name. The name then moves left by half the two widths, not
                // counting the gap. With widths 80 and 40 the wash x is 85 and the name x is -60;
                // integer division truncates, so widths 81 and 40 also give -60.
                Vector3 posWash = m_labelWashLevel.transform.localPosition;
                m_labelWashLevel.transform.localPosition = new Vector3(m_labelZYName.width + 5, posWash.y, posWash.z);
                m_labelZYName.transform.localPosition = new Vector3(-(m_labelZYName.width + m_labelWashLevel.width) / 2, pos.y, pos.z);

                // The keeper icon shows only when nSaverID is positive and CData.role still finds
                // that role; otherwise it is hidden.
                if (stItem.nSaverID > 0)
                {
                    CRoleUnitData stRole = CData.role.GetRoleByID(stItem.nSaverID);
                    if (stRole != null)
                    {
                        m_saveRoleInfo.gameObject.SetActive(true);
                        m_saveRoleInfo.roleID = stRole.nID;
                    }
                    else
                    {
                        m_saveRoleInfo.gameObject.SetActive(false);
                    }
                }
                else
                {
                    m_saveRoleInfo.gameObject.SetActive(false);
                }

                if (stItem.nStar > 0)
                {
                    m_labelStar.gameObject.SetActive(true);
                    m_labelStar.text = stItem.nStar.ToString();
                }
                else
                {
                    m_labelStar.gameObject.SetActive(false);
                }

                ShowRankStar(stItem.nBreakThroughLev);
            }
            else
            {
                // A missing type config also clears the cell, which resets the stored ID to 0.
                this.ClearDisplay();
            }
        }
        else
        {
            this.ClearDisplay();
        }
    }

    public long GetData()
    {
        // Returns 0 once the cell is cleared, including after UpdateDisplay found no item.
        return m_saveItemID;
    }

    public void ClearDisplay()
    {
        CreateUI();

        this.m_saveItemID = 0;

        m_sprBackground.spriteName = "zydNone";

        this.m_treasureItemIcon.gameObject.SetActive(false);

        this.m_sprQuality.gameObject.SetActive(false);
        this.m_sprType.gameObject.SetActive(false);
        this.m_labelZYName.text = string.Empty;
        this.m_labelWashLevel.text = string.Empty;
        this.m_labelStar.gameObject.SetActive(false);

        if (this.m_goFlag != null)
        {
            this.m_goFlag.SetActive(false);
        }

        this.m_saveRoleInfo.gameObject.SetActive(false);
        ShowRankStar(0);
    }

    public void UpdateState()
    {

    }

    /// <summary>
    /// A field is looked up only while it is still null, so repeat calls are cheap. Every child
    /// except sprFlag must exist, because GetComponent is called on FindChild's result with no null
    /// check. Labels start blank, and the role icon and star label start hidden.
    /// </summary>
    void CreateUI()
    {
        if (this.m_sprBackground == null)
        {
            this.m_sprBackground = this.GetComponent<UISprite>();
        }

        if (this.m_sprQuality == null)
        {
            this.m_sprQuality = this.transform.FindChild("sprQuality").GetComponent<UISprite>();
        }

        if (this.m_sprType == null)
        {
            this.m_sprType = this.transform.FindChild("sprType").GetComponent<UISprite>();
        }

        if (this.m_labelQualityLevel == null)
        {
            this.m_labelQualityLevel = this.transform.FindChild("sprQuality/txtLevel").GetComponent<UILabel>();
            this.m_labelQualityLevel.text = string.Empty;
        }

        if (this.m_labelZYName == null)
        {
            this.m_labelZYName = this.transform.FindChild("txtZYName").GetComponent<UILabel>();
            this.m_labelZYName.text = string.Empty;
        }

        if (this.m_labelWashLevel == null)
        {
            this.m_labelWashLevel = this.transform.FindChild("txtZYName/txtWashLevel").GetComponent<UILabel>();
            this.m_labelWashLevel.text = string.Empty;
        }

        if (this.m_saveRoleInfo == null)
        {
            this.m_saveRoleInfo = this.transform.FindChild("UIRoleIconObject").GetComponent<UIRoleIconObject>();
            this.m_saveRoleInfo.gameObject.SetActive(false);
        }

        if (this.m_treasureItemIcon == null)
        {
            this.m_treasureItemIcon = this.transform.FindChild("ZYIcon").GetComponent<UITreasureItemObject>();
        }

        if (this.m_labelStar == null)
        {
            this.m_labelStar = this.transform.FindChild("txtStar").GetComponent<UILabel>();
            this.m_labelStar.text = string.Empty;
            this.m_labelStar.gameObject.SetActive(false);
        }

        if (m_exButton == null)
        {
            this.m_exButton = this.GetComponent<ExButton>();
        }

        if (this.m_goFlag == null)
        {
            Transform objFlag = this.transform.FindChild("sprFlag");
            if (objFlag != null)
            {
                this.m_goFlag = objFlag.gameObject;
                this.m_goFlag.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Displayed quality counts down from 10: config quality 1 shows 9, and quality 10 shows 0.
    /// </summary>
    int GetTreasureDisplayQuality(int nQuality)
    {
        return (10 - nQuality);
    }

    void ShowRankStar(int nStar)
    {
        int nXCLeft = 0;
        int nXCTop = 0;
        string strPreStarName = "a" + nStar;
        if (nStar == 2)
        {
            nXCLeft = -12;
            nXCTop = 24;
        }
        else if (nStar == 3)
        {
            nXCLeft = -24;
            nXCTop = 24;
        }
        else if (nStar == 4)
        {
            nXCLeft = -33;
            nXCTop = 22;
        }
        else if (nStar == 5)
        {
            nXCLeft = -40;
            nXCTop = 20;
        }
    }
}
