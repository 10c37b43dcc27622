/*
 * Row and slot widgets for the treasure compose, decompose, fast-compose and forging screens. Each
 * widget finds its child objects by name in a lazy CreateUI, which Awake calls and which most
 * setters call again, so data can be set before Awake has run. Display data is read by ID from
 * CData and CConfig each time a value changes. List rows never flip their own selection when
 * clicked: they send the item ID and the opposite of the current state through
 * EventDispatcher.GameWorld, and the new state comes back through isSelected. The fast-compose
 * cell works out how many batches the player can afford and sends the request, and the forging
 * cell counts a number up frame by frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 饰品合成Cell组件
/// </summary>
public class TreasureCompositeListCell : MonoBehaviour
{
    /// <summary>
    /// Icon widget on the "UITreasureItemObject" child, which also holds the star label found in
    /// CreateUI.
    /// </summary>
    private UITreasureItemObject m_itemIcon = null;                 //头像

    private GameObject m_goSelectedFlag = null;
    private GameObject m_goMask = null;

    private UILabel m_labelTreasureName = null;
    private UILabel m_labelTreasureRank = null;
    private UILabel m_labelTreasureQuality = null;
    private UILabel m_labelTreasureStar = null;

    private ExButton m_btnSelect = null;
    private UIWidget m_uiWidget = null;

    private UISprite m_sprLine = null;

    //private.
    private long m_saveItemID = 0;
    /// <summary>
    /// Changed only through the isSelected setter and ClearDisplay, never by the click handler.
    /// </summary>
    private bool m_isSelect = false;
    /// <summary>
    /// When true, UpdateDisplay greys the row, halves its alpha and disables its button.
    /// </summary>
    private bool m_isMaskModel = false;


    void Awake()
    {
        CreateUI();
    }

    //property.
    public long data
    {
        // The item's unique ID (nItemID), not its type ID, and 0 until assigned; UpdateDisplay
        // looks the item up with it.
        get { return m_saveItemID; }

        set
        {
            m_saveItemID = value;
            // Each setter repaints the whole row, so setting data, isSelected and isMaskModel in
            // turn does three lookups.
            UpdateDisplay();
        }
    }

    public bool isSelected
    {
        set
        {
            m_isSelect = value;
            UpdateDisplay();
        }
    }

    public bool showLine
    {
        set
        {
            // Uses m_sprLine directly without calling CreateUI, so it relies on Awake or an
            // earlier setter having found the sprite.
            m_sprLine.gameObject.SetActive(value);
        }
    }

    public bool isMaskModel
    {
        set
        {
            m_isMaskModel = value;
            UpdateDisplay();
        }
    }

    /// <summary>
    /// Resets the icon, the flag and the mask but leaves the labels and m_saveItemID as they were,
    /// and turns the line on even though CreateUI starts with it off.
    /// </summary>
    public void ClearDisplay()
    {
        m_isSelect = false;
        m_itemIcon.ClearDisplay();
        m_sprLine.gameObject.SetActive(true);
        m_goSelectedFlag.SetActive(false);
        m_goMask.SetActive(false);
    }

    private void CreateUI()
    {
        if (m_uiWidget == null) //ui components only can create in Awake call..
        {
            m_uiWidget = GetComponent<UIWidget>();

            if (m_uiWidget == null)
            {
                m_uiWidget = gameObject.AddComponent<UIWidget>();
                // The added widget gets a 1x1 size; it exists so UpdateDisplay can fade the whole
                // row through its alpha.
                m_uiWidget.SetDimensions(1, 1);
                m_uiWidget.depth = 5;
            }
        }

        if (m_itemIcon == null)
        {
            // Every lookup is guarded by a null check, so repeated CreateUI calls only do work the
            // first time; a missing child throws when its component is fetched.
            m_itemIcon = this.transform.FindChild("UITreasureItemObject").GetComponent<UITreasureItemObject>();
        }

        if (m_goMask == null)
        {
            m_goMask = this.transform.FindChild("sprTopMask").gameObject;
            m_goMask.SetActive(false);
        }

        if (m_goSelectedFlag == null)
        {
            m_goSelectedFlag = this.transform.FindChild("sprFlag").gameObject;
            m_goSelectedFlag.SetActive(false);
        }

        if (m_sprLine == null)
        {
            m_sprLine = this.transform.FindChild("sprLine").GetComponent<UISprite>();
            m_sprLine.gameObject.SetActive(false);
        }

        if (m_labelTreasureName == null)
        {
            m_labelTreasureName = this.transform.FindChild("txtName").GetComponent<UILabel>();
            m_labelTreasureName.text = string.Empty;
        }

        if (m_labelTreasureRank == null)
        {
            m_labelTreasureRank = this.transform.FindChild("txtRank").GetComponent<UILabel>();
            m_labelTreasureRank.text = string.Empty;
        }

        if (m_labelTreasureQuality == null)
        {
            m_labelTreasureQuality = this.transform.FindChild("txtQuality").GetComponent<UILabel>();
            m_labelTreasureQuality.text = string.Empty;
        }

        if (m_labelTreasureStar == null)
        {
            // The star label is a child of the icon object, not of the row itself.
            m_labelTreasureStar = this.transform.FindChild("UITreasureItemObject/txtStar").GetComponent<UILabel>();
            m_labelTreasureStar.text = string.Empty;
            m_labelTreasureStar.gameObject.SetActive(false);
        }

        if (m_btnSelect == null)
        {
            m_btnSelect = GetComponent<ExButton>();

            if (m_btnSelect != null)
            {
                m_btnSelect.SetNotIncludeSprite("sprLine");
                m_btnSelect.SetNotIncludeSprite("sprFlag");

                // Without an ExButton on this object the row cannot be clicked and UpdateDisplay
                // skips the button state.
                m_btnSelect.onClick.Add(new EventDelegate(OnBtnSelectClick));
            }
        }
    }

    private void OnBtnSelectClick()
    {
        // Sends the requested state, not the current one: a selected row sends false. The listener
        // is expected to set isSelected in return.
        EventDispatcher.GameWorld.DispatchEvent("strTreasureCompositeSelect", m_saveItemID, !m_isSelect);
    }

    private void UpdateDisplay()
    {
        // Called from every setter, so it also covers a setter that runs before Awake.
        CreateUI();

        CItemUnitData item = CData.item.GetItemByID(m_saveItemID);

        // An ID with no matching item changes nothing, so the row keeps whatever it showed before.
        if (item != null)
        {
            // The third argument is true here, while the decompose row and the material slot pass
            // false.
            m_itemIcon.SetData(item.nItemTypeID, item.nItemID, true);
            m_itemIcon.isGrayModel = m_isMaskModel;

            string qualityName = CConfig.CString.FormatStr("treasure_quality_title", CStringUtils.GetTreasureQualityName(item.nQuality));
            string rankName = CStringUtils.GetTreasureRankName(item.nBreakThroughLev);

            // Both branches set the same quality and rank text; only the name is built differently
            // when masked.
            if (!m_isMaskModel)
            {
                m_labelTreasureName.text = item.GetItemName();
                m_labelTreasureQuality.text = qualityName;
                m_labelTreasureRank.text = string.Empty;
            }
            else
            {
                m_labelTreasureName.text = Utils.FormatString("[747474]", item.GetItemName(false));
                m_labelTreasureQuality.text = qualityName;
                m_labelTreasureRank.text = string.Empty;
            }

            // A star count of 0 or less hides the star label instead of showing "0".
            if (item.nStar > 0)
            {
                m_labelTreasureStar.gameObject.SetActive(true);
                m_labelTreasureStar.text = item.nStar.ToString();
                m_labelTreasureStar.color = m_isMaskModel ? CommonDefine.COL_FONT_GRAY : CommonDefine.COL_FONT_NORMAL;
            }
            else
            {
                m_labelTreasureStar.gameObject.SetActive(false);
            }

            m_goSelectedFlag.SetActive(m_isSelect);

            if (m_btnSelect != null)
            {
                m_btnSelect.isGrayModel = m_isMaskModel;
                // A masked row is both greyed and made unclickable, so it cannot send a select
                // event.
                m_btnSelect.isEnabled = !m_isMaskModel;
            }

            if (m_uiWidget != null)
            {
                m_uiWidget.alpha = m_isMaskModel ? 0.5f : 1.0f;
            }

            m_sprLine.color = m_isMaskModel ? Color.black : Color.white;
        }
    }
}


/// <summary>
/// 饰品合成材料Cell组件
/// </summary>
public class TreasureCompositeMaterialCell : MonoBehaviour
{
    /// <summary>
    /// The icon component sits on this same object, not on a child.
    /// </summary>
    private UITreasureItemObject m_itemIcon = null;                 //头像
    private GameObject m_goNone = null;                             //无物品标识
    
    //private.
    private long m_saveItemID = 0;


    void Awake()
    {
        CreateUI();
    }

    //property.
    public long data
    {
        get { return m_saveItemID; }

        set
        {
            // CreateUI runs first because this setter may be called before Awake.
            CreateUI();

            m_saveItemID = value;

            CItemUnitData item = CData.item.GetItemByID(m_saveItemID);

            // An unknown ID clears the icon and shows the "none" marker, so an ID of 0 displays an
            // empty slot.
            if (item != null)
            {
                m_itemIcon.SetData(item.nItemTypeID, item.nItemID, false);
                m_goNone.SetActive(false);
            }
            else
            {
                m_itemIcon.ClearDisplay();
                m_goNone.SetActive(true);
            }
        }
    }

    private void CreateUI()
    {
        if (m_itemIcon == null)
        {
            m_itemIcon = this.GetComponent<UITreasureItemObject>();
        }

        if (m_goNone == null)
        {
            m_goNone = this.transform.FindChild("txtNone").gameObject;
            m_goNone.SetActive(false);
        }
    }
}


/// <summary>
/// 饰品合成Cell组件
/// </summary>
public class TreasureCompositeViewCell : MonoBehaviour
{
    /// <summary>
    /// Type sprite whose name is built from the item type's nSpecificType in UpdateDisplay.
    /// </summary>
    private UISprite m_sprType = null;
    private UILabel m_labelZYName = null;
    private UITreasureItemObject m_treasureItemIcon = null;

    //private.
    private int m_saveItemTypeID = 0;


    void Awake()
    {
        CreateUI();
    }

    //set data by ZY typeid
    public void SetData(int nItemTypeID)
    {
        // Takes an item type ID, not an item ID, and needs no owned item.
        m_saveItemTypeID = nItemTypeID;
        UpdateDisplay();
    }

    public void UpdateDisplay()
    {
        CreateUI();

        // A type ID with no config entry falls through to ClearDisplay, which resets the stored ID
        // to 0.
        CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(m_saveItemTypeID);

        if (itemTypeConfig != null)
        {
            m_treasureItemIcon.gameObject.SetActive(true);
            // Passing 0 as the item ID gives the icon only the type to draw.
            m_treasureItemIcon.SetData(m_saveItemTypeID, 0, false);
            
            m_sprType.gameObject.SetActive(true);
            // Subtracts 10 from nSpecificType and puts "x" in front, so an nSpecificType of 13
            // selects the sprite "x3".
            m_sprType.spriteName = "x" + (itemTypeConfig.nSpecificType - 10).ToString();

            m_labelZYName.text = itemTypeConfig.GetColorName();
        }
        else
        {
            ClearDisplay();
        }
    }

    /// <summary>
    /// Hides the icon and the type sprite rather than blanking them, and forgets the stored type.
    /// </summary>
    public void ClearDisplay()
    {
        CreateUI();

        m_saveItemTypeID = 0;

        m_treasureItemIcon.gameObject.SetActive(false);
        m_sprType.gameObject.SetActive(false);
        m_labelZYName.text = string.Empty;
    }

    private void CreateUI()
    {
        if (m_sprType == null)
        {
            m_sprType = this.transform.FindChild("sprType").GetComponent<UISprite>();
        }

        if (m_labelZYName == null)
        {
            m_labelZYName = this.transform.FindChild("txtZYName").GetComponent<UILabel>();
            m_labelZYName.text = string.Empty;
        }

        if (m_treasureItemIcon == null)
        {
            m_treasureItemIcon = this.transform.FindChild("ZYIcon").GetComponent<UITreasureItemObject>();
        }
    }
}


/// <summary>
/// 饰品分解列表Cell组件
/// </summary>
public class TreasureDeComposeListCell : MonoBehaviour
{
    private UITreasureItemObject m_itemIcon = null;                 //头像

    /// <summary>
    /// Points at "sprFlag/sprOK", one level deeper than the flag used by the compose row.
    /// </summary>
    private GameObject m_goSelectedFlag = null;

    private UILabel m_labelTreasureName = null;
    private UILabel m_labelTreasureRank = null;
    private UILabel m_labelTreasureQuality = null;
    private UILabel m_labelTreasureStar = null;
    /// <summary>
    /// Shown only when the item has a nonzero saver ID that resolves to a role.
    /// </summary>
    private UIRoleIconObject m_roleIcon = null;

    private ExButton m_btnSelect = null;
    private UIWidget m_uiWidget = null;

    private UISprite m_sprLine = null;

    //private.
    private long m_saveItemID = 0;
    private bool m_isSelect = false;
    private bool m_isMaskModel = false;


    void Awake()
    {
        CreateUI();
    }

    //property.
    public long data
    {
        get { return m_saveItemID; }

        set
        {
            m_saveItemID = value;
            UpdateDisplay();
        }
    }

    public bool isSelected
    {
        set
        {
            m_isSelect = value;
            UpdateDisplay();
        }
    }

    public bool showLine
    {
        set
        {
            m_sprLine.gameObject.SetActive(value);
        }
    }

    public bool isMaskModel
    {
        set
        {
            m_isMaskModel = value;
            UpdateDisplay();
        }
    }

    /// <summary>
    /// Unlike the compose row, there is no mask object here, and the role icon keeps its last
    /// state.
    /// </summary>
    public void ClearDisplay()
    {
        m_isSelect = false;
        m_itemIcon.ClearDisplay();
        m_sprLine.gameObject.SetActive(true);
        m_goSelectedFlag.SetActive(false);
    }

    private void CreateUI()
    {
        if (m_uiWidget == null) //ui components only can create in Awake call..
        {
            m_uiWidget = GetComponent<UIWidget>();

            if (m_uiWidget == null)
            {
                m_uiWidget = gameObject.AddComponent<UIWidget>();
                m_uiWidget.SetDimensions(1, 1);
                m_uiWidget.depth = 5;
            }
        }

        if (m_itemIcon == null)
        {
            m_itemIcon = this.transform.FindChild("UITreasureItemObject").GetComponent<UITreasureItemObject>();
        }

        if (m_goSelectedFlag == null)
        {
            m_goSelectedFlag = this.transform.FindChild("sprFlag/sprOK").gameObject;
            m_goSelectedFlag.SetActive(false);
        }

        if (m_sprLine == null)
        {
            m_sprLine = this.transform.FindChild("sprLine").GetComponent<UISprite>();
            m_sprLine.gameObject.SetActive(false);
        }

        if (m_labelTreasureName == null)
        {
            m_labelTreasureName = this.transform.FindChild("txtName").GetComponent<UILabel>();
            m_labelTreasureName.text = string.Empty;
        }

        if (m_labelTreasureRank == null)
        {
            m_labelTreasureRank = this.transform.FindChild("txtRank").GetComponent<UILabel>();
            m_labelTreasureRank.text = string.Empty;
        }

        if (m_labelTreasureQuality == null)
        {
            m_labelTreasureQuality = this.transform.FindChild("txtQuality").GetComponent<UILabel>();
            m_labelTreasureQuality.text = string.Empty;
        }

        if (m_labelTreasureStar == null)
        {
            m_labelTreasureStar = this.transform.FindChild("UITreasureItemObject/txtStar").GetComponent<UILabel>();
            m_labelTreasureStar.text = string.Empty;
            m_labelTreasureStar.gameObject.SetActive(false);
        }

        if (m_roleIcon == null)
        {
            m_roleIcon = this.transform.FindChild("UIRoleIconObject").GetComponent<UIRoleIconObject>();
            // Starts hidden; UpdateDisplay turns it on only for items linked to a role.
            m_roleIcon.gameObject.SetActive(false);
        }

        if (m_btnSelect == null)
        {
            m_btnSelect = GetComponent<ExButton>();

            if (m_btnSelect != null)
            {
                m_btnSelect.SetNotIncludeSprite("sprLine");
                m_btnSelect.SetNotIncludeSprite("sprFlag");

                m_btnSelect.onClick.Add(new EventDelegate(OnBtnSelectClick));
            }
        }
    }

    private void OnBtnSelectClick()
    {
        // Uses its own event name, so compose and decompose listeners do not receive each other's
        // clicks; as in the compose row, it sends the inverted state.
        EventDispatcher.GameWorld.DispatchEvent("strTreasureDeCompositeSelect", m_saveItemID, !m_isSelect);
    }

    private void UpdateDisplay()
    {
        CreateUI();

        CItemUnitData item = CData.item.GetItemByID(m_saveItemID);

        if (item != null)
        {
            m_itemIcon.SetData(item.nItemTypeID, item.nItemID, false);
            m_itemIcon.isGrayModel = m_isMaskModel;

            // An item with a saver ID whose role cannot be found hides the role icon, the same as
            // an item with no saver.
            if (item.nSaverID > 0)
            {
                CRoleUnitData roleData = CData.role.GetRoleByID(item.nSaverID);

                if (roleData != null)
                {
                    m_roleIcon.gameObject.SetActive(true);
                    // The type and rank are copied from the role data each time the display is
                    // refreshed.
                    m_roleIcon.roleType = roleData.nTypeID;
                    m_roleIcon.roleRank = roleData.nRank;
                }
                else
                {
                    m_roleIcon.gameObject.SetActive(false);
                }
            }
            else
            {
                m_roleIcon.gameObject.SetActive(false);
            }

            string qualityName = CConfig.CString.FormatStr("treasure_quality_title", CStringUtils.GetTreasureQualityName(item.nQuality));
            string rankName = CStringUtils.GetTreasureRankName(item.nBreakThroughLev);

            if (!m_isMaskModel)
            {
                m_labelTreasureName.text = item.GetItemName();
                m_labelTreasureQuality.text = qualityName;
                m_labelTreasureRank.text = string.Empty;
            }
            else
            {
                m_labelTreasureName.text = Utils.FormatString("[747474]", item.GetItemName(false));
                m_labelTreasureQuality.text = qualityName;
                m_labelTreasureRank.text = string.Empty;
            }

            if (item.nStar > 0)
            {
                m_labelTreasureStar.gameObject.SetActive(true);
                m_labelTreasureStar.text = item.nStar.ToString();
                m_labelTreasureStar.color = m_isMaskModel ? CommonDefine.COL_FONT_GRAY : CommonDefine.COL_FONT_NORMAL;
            }
            else
            {
                m_labelTreasureStar.gameObject.SetActive(false);
            }

            m_goSelectedFlag.SetActive(m_isSelect);

            if (m_btnSelect != null)
            {
                m_btnSelect.isGrayModel = m_isMaskModel;
                m_btnSelect.isEnabled = !m_isMaskModel;
            }

            if (m_uiWidget != null)
            {
                m_uiWidget.alpha = m_isMaskModel ? 0.5f : 1.0f;
            }

            m_sprLine.color = m_isMaskModel ? Color.black : Color.white;
        }
    }
}


/// <summary>
/// 快速合成Cell组件.
/// </summary>
public class TreasureFastCompositeCell : MonoBehaviour
{
    private UILabel m_labelQuality = null;
    private UILabel m_labelCount = null;

    private ExButton m_exButton = null;

    /// <summary>
    /// Gradient colors read from the quality label when it is first found; only SetGradeModel
    /// restores them.
    /// </summary>
    private Color m_baseColorTop = Color.white;
    private Color m_baseColorBottom = Color.white;

    private int m_saveQuality = 0;

    /// <summary>
    /// Number of batches the player can afford, computed in UpdateDisplay; the click handler sends
    /// nothing while it is 0.
    /// </summary>
    private int m_nTotalGroupTimes = 0;

    void Awake()
    {
        CreateUI();
    }

    //property.
    public int nQuality
    {
        set
        {
            m_saveQuality = value;
            UpdateDisplay();
        }
    }

    public void UpdateDisplay()
    {
        CreateUI();

        // The title is rewritten on every call, even when no compose config exists for the
        // quality.
        m_labelQuality.text = CConfig.CString.FormatStr("treasure_fast_composite_title", CStringUtils.GetTreasureQualityName(m_saveQuality));

        CTreasureComposeUnitConfig composeTreasureConfig = CConfig.TreasureCompose.GetConfigByQuality(m_saveQuality);

        // With no config for this quality, the count label, the button and m_nTotalGroupTimes keep
        // their previous values.
        if (composeTreasureConfig != null)
        {
            List<CItemUnitData> treasureList = CData.item.GetTreasuresByQuality(composeTreasureConfig.nSrcQuality, true, false);

            // Integer division: 7 owned source treasures with nSrcAmount 3 give 2 batches.
            m_nTotalGroupTimes = treasureList.Count / composeTreasureConfig.nSrcAmount;

            if (m_nTotalGroupTimes > 0)
            {
                List<AwardInfo> consumeList = composeTreasureConfig.GetConsumes();

                // Each consumed item caps the batch count. Continuing the example, holding 5 of an
                // item that costs 3 per batch gives 5 / 3 = 1, so the result drops from 2 to 1.
                for (int i = 0; i < consumeList.Count; i++)
                {
                    int nowCount = CData.item.GetAmountByTypeID(consumeList[i].awardTypeID);
                    int maxTimes = nowCount / consumeList[i].awardValue;

                    if (maxTimes < m_nTotalGroupTimes)
                    {
                        m_nTotalGroupTimes = maxTimes;
                    }
                }
            }

            // Checked again because the consume loop can bring the count down to 0.
            if (m_nTotalGroupTimes > 0)
            {
                string str = CConfig.CString.FormatStr("treasure_fast_composite_value", m_nTotalGroupTimes);
                m_labelCount.text = Utils.FormatString("[5fd1ff]", str);

                // This branch sets fixed font colors and does not use the saved base colors.
                m_labelQuality.gradientTop = CommonDefine.COL_FONT_NORMAL;
                m_labelQuality.gradientBottom = CommonDefine.COL_FONT_TIP;

                if (m_exButton != null)
                {
                    m_exButton.isGrayModel = false;
                }
            }
            else
            {
                m_labelQuality.gradientTop = CommonDefine.COL_FONT_GRAY;
                m_labelQuality.gradientBottom = CommonDefine.COL_FONT_GRAY;

                m_labelCount.text = Utils.FormatString("[ff3131]", CConfig.CString.GetStr("treasure_fast_composite_error"));

                if (m_exButton != null)
                {
                    m_exButton.isGrayModel = true;
                }
            }
        }
    }

    /// <summary>
    /// Switches the button and the quality label between grey and the colors saved in CreateUI.
    /// </summary>
    private void SetGradeModel(bool isGray)
    {
        if (m_exButton != null)
        {
            m_exButton.isGrayModel = isGray;
        }

        if (isGray)
        {
            m_labelQuality.gradientTop = CommonDefine.COL_FONT_GRAY;
            m_labelQuality.gradientBottom = CommonDefine.COL_FONT_GRAY;
        }
        else
        {
            m_labelQuality.gradientTop = m_baseColorTop;
            m_labelQuality.gradientBottom = m_baseColorBottom;
        }
    }

    private void CreateUI()
    {
        if (m_labelQuality == null)
        {
            m_labelQuality = this.transform.FindChild("txtQuality").GetComponent<UILabel>();
            m_labelQuality.text = string.Empty;

            // Saves the prefab's gradient before any code changes it, so SetGradeModel can restore
            // it.
            m_baseColorTop = m_labelQuality.gradientTop;
            m_baseColorBottom = m_labelQuality.gradientBottom;
        }

        if (m_labelCount == null)
        {
            m_labelCount = this.transform.FindChild("txtLabel").GetComponent<UILabel>();
            m_labelCount.text = string.Empty;
        }

        if (m_exButton == null)
        {
            m_exButton = GetComponent<ExButton>();

            if (m_exButton != null)
            {
                m_exButton.onClick.Add(new EventDelegate(OnBtnClickEvent));
            }
        }
    }

    private void OnBtnClickEvent()
    {
        // Uses the count from the last UpdateDisplay; the treasure list is queried again here and
        // may have changed since then.
        if (m_nTotalGroupTimes > 0)
        {
            //Send fast compose event.
            CTreasureComposeUnitConfig composeTreasureConfig = CConfig.TreasureCompose.GetConfigByQuality(m_saveQuality);

            if (composeTreasureConfig != null)
            {
                List<CItemUnitData> treasureList = CData.item.GetTreasuresByQuality(composeTreasureConfig.nSrcQuality, true, false);
                List<long> itemIDList = new List<long>();

                // Takes the first nSrcAmount treasures in the order returned; if fewer exist, the
                // list is shorter than nSrcAmount.
                for (int i = 0; i < composeTreasureConfig.nSrcAmount; i++)
                {
                    if (i < treasureList.Count)
                    {
                        itemIDList.Add(treasureList[i].nItemID);
                    }
                }
                // Sends one batch per click, whatever m_nTotalGroupTimes is.
                CData.item.SendTreasureComposite(m_saveQuality, itemIDList);
            }
        }
    }
}


/// <summary>
/// 饰品锻造属性条组件
/// </summary>
public class TreasureForgingAttribCell : MonoBehaviour
{
    /// <summary>
    /// Shows the current value over the maximum, with a color chosen from the two.
    /// </summary>
    private UILabel m_labelAttribValue = null;

    /// <summary>
    /// Floating "+n" label that tweens up after a rise and is blanked when the tween ends.
    /// </summary>
    private UILabel m_labelAttribAdd = null;

    private UIShadeProgressBar m_expBar = null;


    //private.
    private int m_saveValue = -1;
    /// <summary>
    /// Value shown on screen; Update moves it toward m_saveValue. A value of -1 means no data has
    /// been set yet.
    /// </summary>
    private int m_nowValue = -1;
    private int m_saveMaxValue = 0;
    private int m_saveBreachTimes = 0;

    private int m_nowAddValue = 0;
    /// <summary>
    /// Step added per frame, at least 1 once SetData has computed it.
    /// </summary>
    private int m_nowSpeed = 0;


    void Awake()
    {
        CreateUI();
    }

    //public.
    public void SetData(int nValue, int nMaxValue, int nBreachTimes)
    {
        CreateUI();

        m_saveMaxValue = nMaxValue;
        m_saveBreachTimes = nBreachTimes;
        m_labelAttribAdd.text = string.Empty;

        // The first call snaps straight to the value without counting, since m_saveValue starts at
        // -1.
        if (m_saveValue < 0 )
        {
            m_saveValue = nValue;
            m_nowValue = nValue;
        }
        else
        {
            m_saveValue = nValue;
            // For example, showing 40 and receiving 65 gives a rise of 25 and a step of 25 / 10 =
            // 2 per frame.
            m_nowAddValue = nValue - m_nowValue;
            m_nowSpeed = m_nowAddValue / 10;
            // Small rises below 10 would give a step of 0 and never finish, so the step has a
            // floor of 1.
            m_nowSpeed = m_nowSpeed < 1 ? 1 : m_nowSpeed;
        }

        UpdateDisplay();
    }

    void Update()
    {
        // Only counts upward: when the new value is below the shown one, nothing moves.
        if (m_saveValue >= 0 && m_nowValue >= 0 && m_nowValue < m_saveValue)
        {
            m_nowValue += m_nowSpeed;

            // Clamps any overshoot: in the 40 to 65 example the frames show 42, 44 up to 64, then
            // 65 instead of 66.
            if (m_nowValue > m_saveValue)
            {
                m_nowValue = m_saveValue;
            }

            UpdateDisplay();

            // Fires once the shown value is within 1 of the target, which can be one frame before
            // the count ends.
            if (m_nowValue + 1 >= m_saveValue)
            {
                ShowAddValue();
            }
        }
    }

    private void ShowAddValue()
    {
        // A rise of 0 or less shows no "+n" label.
        if (m_nowAddValue > 0)
        {
            m_labelAttribAdd.text = Utils.FormatString("+", m_nowAddValue);

            Vector3 startPosition = m_labelAttribValue.transform.localPosition + new Vector3(-10, 0, 0);
            Vector3 endPosition = m_labelAttribValue.transform.localPosition + new Vector3(-10, 20, 0);

            m_labelAttribAdd.transform.localPosition = startPosition;

            // Moves the label 20 units up over 0.5 seconds from a spot 10 units left of the value
            // label. The finish handlers are cleared first so an earlier tween's handler is not
            // kept.
            TweenPosition tp = TweenPosition.Begin(m_labelAttribAdd.gameObject, 0.5f, endPosition);
            tp.ignoreTimeScale = false;
            tp.onFinished.Clear();
            tp.onFinished.Add(new EventDelegate(OnShowDoneEvent));
        }
    }

    private void OnShowDoneEvent()
    {
        m_labelAttribAdd.text = string.Empty;
    }

    private void UpdateDisplay()
    {
        // The bar fill is the shown value over the maximum, capped at 1; 30 of 60 fills half.
        float fValue = (float)m_nowValue / (float) m_saveMaxValue;
        fValue = fValue > 1.0f ? 1.0f : fValue;

        m_expBar.value = fValue;
        m_expBar.label = string.Empty;

        // At or above the maximum, the bar text depends on the treasure in
        // CGlobalData.nowSelectTreasureItemID, not on anything passed to this cell.
        if (m_nowValue >= m_saveMaxValue) //满级了... 显示对应的突破提示...
        {
            CItemUnitData treasureData = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
            if (treasureData !=null )
            {
                // Fewer breaches than the type's maximum gets the "can breach" text; any other
                // count gets the "max" text.
                if (m_saveBreachTimes < CConfig.ItemWash.GetMaxBreachTimes(treasureData.nItemTypeID))
                {
                    m_expBar.label = CConfig.CString.GetStr("treasure_wash_can_breach");
                }
                else
                {
                    m_expBar.label = CConfig.CString.GetStr("treasure_wash_max_breash");
                }
            }
        }

        string valueColor = CConfig.Config.GetTreasureWashColor(m_nowValue, m_saveMaxValue);

        // Below the maximum, an extra color tag goes before the "/"; at the maximum, the next line
        // rebuilds the text without it.
        m_labelAttribValue.text = Utils.FormatString(valueColor, m_nowValue, "[a2ff00]", "/", m_saveMaxValue);
        if (m_nowValue >= m_saveMaxValue)
        {
            m_labelAttribValue.text = Utils.FormatString(valueColor, m_nowValue, "/", m_saveMaxValue);
        }
    }

    private void CreateUI()
    {
        if (m_labelAttribValue == null)
        {
            m_labelAttribValue = this.transform.FindChild("txtAttribValue").GetComponent<UILabel>();
            m_labelAttribValue.text = string.Empty;
        }

        if (m_labelAttribAdd == null)
        {
            m_labelAttribAdd = this.transform.FindChild("txtAttribAdd").GetComponent<UILabel>();
            m_labelAttribAdd.text = string.Empty;
        }

        if (m_expBar == null)
        {
            m_expBar = this.transform.FindChild("UIShadeProgressBar").GetComponent<UIShadeProgressBar>();
            m_expBar.value = 0.0f;
        }
    }
}
