/*
 * Draws one item cell: an icon texture, a background, a quality frame, an amount label, a name
 * label and a selection highlight, all looked up under this object in Awake. SetData stores an
 * item type ID, an optional instance ID and an amount, then calls UpdateDisplayUI. That method
 * picks a look from the ID range and the item and role configs, loads the icon through
 * LoadItemIcon, builds the amount text and hands the data to the drag button for tips. OnEnable
 * redraws too, so data set while the object is inactive shows once it is enabled.
 */
using UnityEngine;

public class ItemIconObject : MonoBehaviour
{
    public const int ITEM_ICON_MODEL_SINGLE = 0; //正常模式，显示数量只有大于1或bShowZero为true时显示数量
    public const int ITEM_ICON_MODEL_LIMIT = 1;//显示物品当前有的数量/需要的数量 例如:1/3
    /// <summary>
    /// Smallest width and height of the background when auto sizing is on, and the fixed size given
    /// to the icon texture in the plain layouts.
    /// </summary>
    const int AUTO_CHANGE_DIMENSIONS = 80;

    private UISprite m_sprBackground = null;
    private UITexture m_textureItemIcon = null;
    private UISprite m_sprSelect = null;
    private UISprite m_sprQuery = null;
    private UILabel m_txtAmount = null;
    private UILabel m_txtName = null;
    private ExDragButton m_dragButton = null;
    private UIWidget m_widget = null;
    /// <summary>
    /// Amount text without its color prefix; the prefix is kept apart in m_strLabelColor and joined
    /// only when the label is written.
    /// </summary>
    private string m_strLabel = string.Empty;
    private string m_strLabelColor = string.Empty;
    private int m_nModel = ITEM_ICON_MODEL_SINGLE;

    private long m_nItemID = 0;
    [SerializeField]
    private int m_nItemTypeID = 0;
    private int m_nItemPos = 0;
    [SerializeField]
    private int m_nItemAmount = 0;

    private bool m_bShowDropHelp = false;
    private bool m_bShowDropJumpButton = true; //是否显示拖拽界面是否显示跳转按钮
    private bool m_bAutoShowTip = true;
    private bool m_bGrayModel = false;//灰色模式
    private bool m_bShowZero = false;
    private bool m_bPriority = false;
    /// <summary>
    /// Set by SetData and used up by the next UpdateDisplayUI, so the UI wipe still happens when
    /// the data was set while the object was inactive.
    /// </summary>
    private bool m_bClear = false;
    private bool m_bActive = true;
    private bool m_bAutoChangeDimensions = false;
    /// <summary>
    /// Stays false until the first SetData, so Awake/OnEnable on a fresh cell draw nothing.
    /// </summary>
    private bool m_bInitData = false;

    /// <summary>
    /// Background size read in UpdateDisplayUI; SetVisualItemData reuses the values from the last
    /// redraw.
    /// </summary>
    private int m_bgWidth = 0;
    private int m_bgHeight = 0;
    /// <summary>
    /// Look face whose texture was last requested; a repeat request with the same value is skipped.
    /// </summary>
    private int m_nItemLookFaceLast = 0;
    private int m_newItemQuality = -1;

    public long itemID
    {
        get { return m_nItemID; }
    }

    public int posIndex
    {
        get { return m_nItemPos; }
        set { m_nItemPos = value; }
    }

    private void Awake()
    {
        CreateUI();
    }

    private void OnEnable()
    {
        UpdateDisplayUI();
    }

    private void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_widget, this.transform, null);
        Utils.AttachComponentByPath(ref m_sprBackground, this.transform);
        Utils.AttachComponentByPath(ref m_dragButton, this.transform);
        // The icon texture must be a child named "icon"; the background, drag button and widget
        // are taken from this object itself.
        Utils.AttachComponentByPath(ref m_textureItemIcon, this.transform, "icon", false, true);
        Utils.AttachComponentByPath(ref m_sprSelect, this.transform, "sprSelect");

        // The highlight starts hidden, and isSelect reads the alpha back, so a new cell reports
        // not selected.
        if (m_sprSelect != null)
            m_sprSelect.alpha = 0;

        Utils.AttachComponentByPath(ref m_sprQuery, this.transform, "sprQuery");
        Utils.AttachComponentByPath(ref m_txtAmount, this.transform, "txtAmount");
        Utils.AttachComponentByPath(ref m_txtName, this.transform, "txtName");
    }

    private void LoadItemIcon(int nLookFace)
    {
        if (m_textureItemIcon == null)
            return;

        // A look face of 0 means no picture; the texture and the cache are both cleared.
        if (nLookFace == 0)
        {
            m_nItemLookFaceLast = 0;
            m_textureItemIcon.mainTexture = null;
            return;
        }

        // Same look face as last time: the texture is already set or requested, so no second load
        // is made. ClearData resets the cached value so a cleared cell always reloads.
        if (m_nItemLookFaceLast == nLookFace)
            return;

        m_nItemLookFaceLast = nLookFace;
        // The old texture is dropped before the resource manager is asked for the new one.
        m_textureItemIcon.mainTexture = null;
        CResManager.singleton.LoadItemUIRes(m_textureItemIcon, nLookFace, string.Empty, m_bPriority);
    }

    public void SetGodWeaponIcon(int nLookFace)
    {
        LoadItemIcon(nLookFace);
    }

    /// <summary>
    /// Only bClear wipes the old state; without it, fields not passed keep their defaults rather
    /// than earlier values, since every field is overwritten here. The redraw happens at once only
    /// if the object is active in the hierarchy.
    /// </summary>
    public void SetData(int nItemTypeID, long nItemID = 0, int nItemAmount = 0, bool bShowZero = false,
                        bool bPriority = false, int nModel = ITEM_ICON_MODEL_SINGLE, bool bClear = false, bool bAutoChangeDimensions = false)
    {
        if (bClear)
            ClearData();

        m_nItemID = nItemID;
        m_nItemTypeID = nItemTypeID;
        m_nItemAmount = nItemAmount;
        m_bShowZero = bShowZero;
        m_bPriority = bPriority;
        m_nModel = nModel;
        m_bClear = bClear;
        m_bAutoChangeDimensions = bAutoChangeDimensions;
        m_bInitData = true;
        UpdateDisplayUI();
    }

    public bool isAutoChangeDimensions
    {
        set
        {
            m_bAutoChangeDimensions = value;
            UpdateDisplayUI();
        }
    }

    private void UpdateDisplayUI()
    {
        // Nothing is drawn before SetData or while the object is inactive; OnEnable calls back
        // here later.
        if (!m_bInitData || !gameObject.activeInHierarchy)
            return;

        if (m_bClear)
        {
            m_bClear = false;
            ClearUI();
        }

        // Reapplies the stored active flag through the bActive setter, so the widget's alpha and
        // any effect match it before drawing goes on.
        bActive = m_bActive;
        if (!m_bActive)
            return;

        if (m_sprBackground != null)
        {
            m_bgWidth = m_sprBackground.width;
            m_bgHeight = m_sprBackground.height;
        }

        // Example: a 60x60 background becomes 80x80 here, while a 100x90 one keeps its size.
        if (m_bAutoChangeDimensions)
        {
            m_bgWidth = Mathf.Max(m_bgWidth, AUTO_CHANGE_DIMENSIONS);
            m_bgHeight = Mathf.Max(m_bgHeight, AUTO_CHANGE_DIMENSIONS);
        }

        if (m_nItemTypeID >= 900 && m_nItemTypeID <= 1000)
        {
            //强化道具
            if (m_sprBackground != null)
                m_sprBackground.spriteName = "w80";
            if (m_textureItemIcon != null)
                m_textureItemIcon.alpha = 1;
            if (m_sprQuery != null)
                m_sprQuery.alpha = 0;
            // No item's name goes with these icons: a reused cell drops the name it showed.
            if (m_txtName != null)
                m_txtName.text = string.Empty;

            // In this range the type ID itself is passed as the look face.
            LoadItemIcon(m_nItemTypeID);

            if (m_bAutoChangeDimensions)
            {
                if (m_sprBackground != null)
                    m_sprBackground.SetDimensions(m_bgWidth, m_bgHeight);
                if (m_sprQuery != null)
                    m_sprQuery.SetDimensions(m_bgWidth, m_bgHeight);
                if (m_textureItemIcon != null)
                    m_textureItemIcon.SetDimensions(AUTO_CHANGE_DIMENSIONS, AUTO_CHANGE_DIMENSIONS);
            }
        }
        else if (m_nItemTypeID == 7)
        {
            // Type 7 hides the whole cell; the code below still runs for the amount and the drag
            // button.
            Utils.SetActiveSafety(this.gameObject, false);
        }
        else
        {//道具或者角色
            CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(m_nItemTypeID);
            if (itemTypeConfig != null)
            {//道具
                if (m_sprQuery != null)
                    m_sprQuery.alpha = 1;

                // Page types 17 and 18 get their own background and fixed sizes (background 90x94,
                // icon 60x70, frame 65x75) when auto sizing is on; other items use the plain frame
                // and the sizes worked out above.
                if (itemTypeConfig.nPageType == 17 || itemTypeConfig.nPageType == 18)
                {//rare item
                    if (m_sprBackground != null)
                    {
                        if (itemTypeConfig.nPageType == 17)
                        {
                            m_sprBackground.spriteName = "zjd-2";
                        }
                        else
                        {
                            m_sprBackground.spriteName = "zjd-1";
                        }
                    }

                    if (m_sprQuery != null)
                        m_sprQuery.spriteName = Utils.GetTreasureQualityBackground(itemTypeConfig.nQuery);

                    if (m_bAutoChangeDimensions)
                    {
                        if (m_sprBackground != null)
                            m_sprBackground.SetDimensions(90, 94);
                        if (m_textureItemIcon != null)
                            m_textureItemIcon.SetDimensions(60, 70);
                        if (m_sprQuery != null)
                            m_sprQuery.SetDimensions(65, 75);
                    }
                }
                else
                {
                    if (m_sprBackground != null)
                        m_sprBackground.spriteName = "w80";

                    if (m_bAutoChangeDimensions)
                    {
                        if (m_sprBackground != null)
                            m_sprBackground.SetDimensions(m_bgWidth, m_bgHeight);
                        if (m_sprQuery != null)
                            m_sprQuery.SetDimensions(m_bgWidth, m_bgHeight);
                        if (m_textureItemIcon != null)
                            m_textureItemIcon.SetDimensions(AUTO_CHANGE_DIMENSIONS, AUTO_CHANGE_DIMENSIONS);
                    }
                }

                CItemUnitData itemData = null;

                // The config's look face is the default; an owned instance found by m_nItemID
                // overrides it, since instances can look different from their type.
                int nLookFace = itemTypeConfig.nLookFace;
                if (m_nItemID != 0)
                {
                    itemData = CData.item.GetItemByID(m_nItemID);
                    if (itemData != null)
                    {
                        nLookFace = itemData.nLookFace;
                    }
                }

                if (m_textureItemIcon != null)
                    m_textureItemIcon.alpha = 1;

                LoadItemIcon(nLookFace);

                // The quality frame follows the same order: the instance's quality if it was
                // found, else the config's. Treasures use the treasure frame set; other items pass
                // through the suit lookup first.
                if (m_sprQuery != null)
                {
                    if (itemData != null)
                    {
                        if (itemData.IsTreasure())
                            m_sprQuery.spriteName = Utils.GetTreasureQualityBackground(itemData.nQuality);
                        else
                        {
                            int nQuality = Utils.GetItemQualityBySuit(itemData.nItemTypeID, itemData.nQuality);
                            m_sprQuery.spriteName = Utils.GetItemQualityBackground(nQuality);
                        }
                    }
                    else
                    {
                        if (itemTypeConfig.IsTreasure())
                            m_sprQuery.spriteName = Utils.GetTreasureQualityBackground(itemTypeConfig.quality);
                        else
                        {
                            int nQuality = Utils.GetItemQualityBySuit(itemTypeConfig.nID, itemTypeConfig.quality);
                            m_sprQuery.spriteName = Utils.GetItemQualityBackground(nQuality);
                        }
                    }
                }

                if (m_txtName != null)
                {
                    // The name always comes from the type config, even when an instance was found.
                    m_txtName.text = CStringUtils.GetStringByItemQuality(itemTypeConfig.strName, itemTypeConfig.quality);
                }
            }
            else
            {//角色或者特殊道具
                // IDs unknown to the item config are tried as role types; a role shows its look
                // face with the base quality frame.
                CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(m_nItemTypeID);
                if (config != null)
                {
                    if (m_textureItemIcon != null)
                        m_textureItemIcon.alpha = 1;
                    if (m_sprQuery != null)
                        m_sprQuery.alpha = 1;

                    LoadItemIcon(config.nLookFace);
                    if (m_sprQuery != null)
                        m_sprQuery.spriteName = Utils.GetItemQualityBackground(0);
                }
                else
                {
                    // Neither config knows this ID: a nonzero ID is used directly as a look face
                    // with the plain frame, and 999 keeps its quality frame hidden. ID 0 clears
                    // the whole cell.
                    if (m_nItemTypeID != 0)
                    {
                        if (m_sprBackground != null)
                            m_sprBackground.spriteName = "w80";
                        if (m_textureItemIcon != null)
                            m_textureItemIcon.alpha = 1;

                        LoadItemIcon(m_nItemTypeID);

                        if (m_sprQuery != null)
                            m_sprQuery.alpha = 0;


                        if (m_nItemTypeID != 999)
                        {
                            if (m_sprQuery != null)
                                m_sprQuery.alpha = 1;

                            if (m_sprQuery != null)
                                m_sprQuery.spriteName = Utils.GetItemQualityBackground(0);
                        }

                        if (m_bAutoChangeDimensions)
                        {
                            if (m_sprBackground != null)
                                m_sprBackground.SetDimensions(m_bgWidth, m_bgHeight);
                            if (m_sprQuery != null)
                                m_sprQuery.SetDimensions(m_bgWidth, m_bgHeight);
                            if (m_textureItemIcon != null)
                                m_textureItemIcon.SetDimensions(AUTO_CHANGE_DIMENSIONS, AUTO_CHANGE_DIMENSIONS);
                        }
                    }
                    else
                    {
                        ClearDisplay();
                    }
                }
            }
        }

        if (m_txtAmount != null)
        {
            // Single mode, for example: amount 5 gives "5"; amount 1 gives "1" only with
            // bShowZero, and any amount of 1 or less without it gives no label, which hides the
            // amount text.
            if (m_nModel == ITEM_ICON_MODEL_SINGLE)
            {
                if (m_nItemAmount > 1)
                    m_strLabel = Utils.NumberToString(m_nItemAmount);
                else
                {
                    if (m_bShowZero)
                        m_strLabel = (m_nItemAmount == 1) ? "1" : "0";
                    else
                        m_strLabel = string.Empty;
                }

                if (m_strLabel.Length > 0)
                {
                    m_txtAmount.alpha = 1;
                    // The stored color prefix from SetAmountColor is combined with the number
                    // here.
                    m_txtAmount.text = Utils.FormatString(m_strLabelColor, m_strLabel);
                    Utils.SetActiveSafety(m_txtAmount.gameObject, true);
                }
                else
                    m_txtAmount.alpha = 0;
            }
            else if (m_nModel == ITEM_ICON_MODEL_LIMIT)
            {
                // Award types show just the required amount, and for types 1 and 2 the color
                // compares it with the player's balance. Other types show "owned/needed", for
                // example 2 owned of 3 needed gives "2/3" in the red color.
                if (IsAwardType(m_nItemTypeID))
                {
                    // amountLabel writes the plain text first; SetAmountColor then rewrites it
                    // with the color prefix in front. Award types other than 1 and 2 keep the
                    // plain text.
                    amountLabel = Utils.NumberToString(m_nItemAmount);
                    switch (m_nItemTypeID)
                    {
                        case 1://money
                            if (CData.playerInfo.nMoney >= m_nItemAmount)
                            {
                                SetAmountColor("[e7e7e7]");
                            }
                            else
                            {
                                SetAmountColor("[ff3131]");
                            }
                            break;
                        case 2://RMB
                            if (CData.playerInfo.nEMoney >= m_nItemAmount)
                            {
                                SetAmountColor("[e7e7e7]");
                            }
                            else
                            {
                                SetAmountColor("[ff3131]");
                            }
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    int nCount = CData.item.GetAmountByTypeID(m_nItemTypeID);
                    amountLabel = Utils.NumberToString(nCount) + "/" + Utils.NumberToString(m_nItemAmount);
                    if (nCount >= m_nItemAmount)
                    {
                        SetAmountColor("[e7e7e7]");
                    }
                    else
                    {
                        SetAmountColor("[ff3131]");
                    }
                }
            }
        }

        if (m_dragButton != null)
        {
            // The drag button is refreshed on every redraw so its tips match the current item,
            // amount and drag flags.
            m_dragButton.SetTipsData(m_nItemID, m_nItemTypeID, 1, m_bShowDropHelp, m_bShowDropJumpButton, m_nItemAmount);
        }
    }

    /// <summary>
    /// Changes only the look (frames, icon, quality, name) from the given instance, keyed to the
    /// type already set by SetData. It does nothing for null input or a type with no item config,
    /// and it leaves the amount and tips as they are.
    /// </summary>
    public void SetVisualItemData(CItemUnitData visualData)
    {
        if (visualData != null)
        {
            CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(m_nItemTypeID);
            if (itemTypeConfig != null)
            {//道具
                if (m_sprQuery != null)
                    m_sprQuery.alpha = 1;

                // Unlike UpdateDisplayUI, which checks page types 17/18, this branch picks the
                // special layout by the config's IsTreasure.
                if (itemTypeConfig.IsTreasure())
                {
                    if (m_sprBackground != null)
                    {
                        if (itemTypeConfig.nPageType == 17)
                        {
                            m_sprBackground.spriteName = "zjd-2";
                        }
                        else
                        {
                            m_sprBackground.spriteName = "zjd-1";
                        }
                    }

                    if (m_sprQuery != null)
                        m_sprQuery.spriteName = Utils.GetTreasureQualityBackground(itemTypeConfig.nQuery);

                    if (m_bAutoChangeDimensions)
                    {
                        if (m_sprBackground != null)
                            m_sprBackground.SetDimensions(90, 94);
                        if (m_textureItemIcon != null)
                            m_textureItemIcon.SetDimensions(60, 70);
                        if (m_sprQuery != null)
                            m_sprQuery.SetDimensions(65, 75);
                    }
                }
                else
                {
                    if (m_sprBackground != null)
                        m_sprBackground.spriteName = "w80";

                    if (m_bAutoChangeDimensions)
                    {
                        if (m_sprBackground != null)
                            m_sprBackground.SetDimensions(m_bgWidth, m_bgHeight);
                        if (m_sprQuery != null)
                            m_sprQuery.SetDimensions(m_bgWidth, m_bgHeight);
                        if (m_textureItemIcon != null)
                            m_textureItemIcon.SetDimensions(AUTO_CHANGE_DIMENSIONS, AUTO_CHANGE_DIMENSIONS);
                    }
                }

                int nLookFace = visualData.nLookFace;

                if (m_textureItemIcon != null)
                    m_textureItemIcon.alpha = 1;

                LoadItemIcon(nLookFace);

                if (m_sprQuery != null)
                {
                    if (visualData.IsTreasure())
                        m_sprQuery.spriteName = Utils.GetTreasureQualityBackground(visualData.nQuality);
                    else
                    {
                        int nQuality = Utils.GetItemQualityBySuit(visualData.nItemTypeID, visualData.nQuality);
                        m_sprQuery.spriteName = Utils.GetItemQualityBackground(nQuality);
                    }
                }

                if (m_txtName != null)
                {
                    m_txtName.text = visualData.GetItemName();
                }
            }

        }
    }

    /// <summary>
    /// True only for nonzero IDs outside 7 and 900–1000 that neither the item nor the role config
    /// knows; UpdateDisplayUI uses it to pick award styling in limit mode.
    /// </summary>
    private bool IsAwardType(int nTypeID)
    {
        if (nTypeID == 0 || nTypeID == 7)
            return false;
        if (nTypeID >= 900 && nTypeID <= 1000)
            return false;

        // If item type is not defined, it is award.
        CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(nTypeID);
        if (itemTypeConfig != null)
            return false;

        // If rolename is not defined, it is award.
        CRoleTypeUnitConfig roleTypeConfig = CConfig.RoleType.GetRoleTypeByID(nTypeID);
        if (roleTypeConfig != null)
            return false;

        return true;
    }

    public string amountLabel
    {
        get { return m_strLabel; }
        // Writes the text without the color prefix; an empty value hides the label instead of
        // showing blank text.
        set
        {
            m_strLabel = value;
            if (m_txtAmount != null)
            {
                if (value.Length > 0)
                {
                    m_txtAmount.alpha = 1;
                    m_txtAmount.text = value;
                }
                else
                    m_txtAmount.alpha = 0;
            }
        }
    }

    /// <summary>
    /// Keeps the color for later redraws and rewrites the current label as prefix + text at once;
    /// with no label text the amount is hidden.
    /// </summary>
    public void SetAmountColor(string strColor)
    {
        m_strLabelColor = strColor;
        if (m_txtAmount != null)
        {
            if (m_strLabel.Length > 0)
            {
                m_txtAmount.alpha = 1;
                m_txtAmount.text = m_strLabelColor + m_strLabel;
            }
            else
                m_txtAmount.alpha = 0;
        }
    }

    /// <summary>
    /// Resets both the stored item and the visible parts; the name text, the background sprite and
    /// the sizes are left as they are.
    /// </summary>
    public void ClearDisplay()
    {
        ClearData();
        ClearUI();
    }

    private void ClearUI()
    {
        if (m_textureItemIcon != null)
            m_textureItemIcon.mainTexture = null;

        if (m_txtAmount != null)
            m_txtAmount.alpha = 0;

        if (m_sprQuery != null)
            m_sprQuery.alpha = 0;

        if (m_sprSelect != null)
            m_sprSelect.alpha = 0;
    }

    /// <summary>
    /// Resetting the look face cache makes the next LoadItemIcon load again even for the same look
    /// face.
    /// </summary>
    private void ClearData()
    {
        m_strLabel = string.Empty;
        m_nItemLookFaceLast = 0;
        m_nItemTypeID = 0;
        m_nItemAmount = 0;
        m_nItemID = 0;
    }

    public bool isSelect
    {
        get
        {
            // Selected means the highlight's alpha is exactly 1, as set by this setter,
            // SetVisiable or CreateUI.
            if (m_sprSelect != null)
                return m_sprSelect.alpha == 1 ? true : false;
            return false;
        }
        set
        {
            if (m_sprSelect != null)
                m_sprSelect.alpha = value ? 1 : 0;
        }
    }

    public bool isEnabled
    {
        set
        {
            // Turns clicks on or off through the BoxCollider on this object; without one, nothing
            // changes.
            BoxCollider collider = GetComponent<BoxCollider>();
            if (collider != null)
                collider.enabled = value;
        }
    }

    public bool isShowDragPanel
    {
        set
        {
            // Pushes the flag to the drag button right away; the amount is sent only by the next
            // full redraw.
            m_bShowDropHelp = value;
            if (m_dragButton != null)
                m_dragButton.SetTipsData(m_nItemID, m_nItemTypeID, 1, m_bShowDropHelp, m_bShowDropJumpButton);
        }
    }

    public bool isShowDropJumpButton
    {
        set
        {
            m_bShowDropJumpButton = value;
            if (m_dragButton != null)
                m_dragButton.SetTipsData(m_nItemID, m_nItemTypeID, 1, m_bShowDropHelp, m_bShowDropJumpButton);
        }
    }

    public bool autoShowTips
    {
        set
        {
            m_bAutoShowTip = value;
            if (m_dragButton != null)
                m_dragButton.showTips = value;
        }
    }

    public bool isGrayModel
    {
        set
        {
            // Black tint on the icon and the quality frame shows the item as grayed; white
            // restores the normal colors.
            m_bGrayModel = value;
            if (m_textureItemIcon != null)
                m_textureItemIcon.color = value ? Color.black : Color.white;
            if (m_sprQuery != null)
                m_sprQuery.color = value ? Color.black : Color.white;
        }
    }

    /// <summary>
    /// Shows or hides only the highlight, quality frame and amount text; the icon and background
    /// stay visible.
    /// </summary>
    public void SetVisiable(bool bShow)
    {
        if (m_sprSelect != null)
            m_sprSelect.alpha = bShow ? 1 : 0;

        if (m_sprQuery != null)
            m_sprQuery.alpha = bShow ? 1 : 0;

        if (m_txtAmount != null)
            m_txtAmount.alpha = bShow ? 1 : 0;
    }

    public bool bActive
    {
        set
        {
            m_bActive = value;
            // Alpha 0 on the root widget hides the whole cell; any item effects are shown or
            // hidden to match.
            if (m_widget != null)
            {
                m_widget.alpha = m_bActive ? 1 : 0;
                SetEffectVisible(m_bActive);
            }
        }

        get { return m_bActive; }
    }

    public void SetIconEffect(int nEffectID, bool isSmallEffect = false)
    {
        // The effect component is added the first time it is needed and reused after that.
        UIItemEffect effect = GetComponent<UIItemEffect>();
        if (effect == null)
            effect = this.gameObject.AddComponent<UIItemEffect>();

        // It uses the type ID from the last SetData, so call this after the data is set.
        effect.SetIconEffect(m_nItemTypeID, nEffectID,isSmallEffect);
    }

    public void SetEffectVisible(bool bVisible)
    {
        UIItemEffect effect = GetComponent<UIItemEffect>();
        if (effect != null)
            effect.isVisible = bVisible;
    }
}
