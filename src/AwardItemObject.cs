/*
 * Shows one reward entry: an item icon, a name label and an optional divider line, all found as
 * children of this object. SetData stores the AwardInfo and display flags, then UpdateDisplay
 * pushes the type and amount to the icon, wires an item tips popup and picks the name text from a
 * custom label, the item config, the role config or a special-item name, in that order. Child
 * lookup runs once, from Awake or lazily from UpdateDisplay, so SetData can be called before Awake
 * has run. Once TextGray has run, every later refresh renders the name through it instead of the
 * quality-colored path.
 */
using UnityEngine;

public class AwardItemObject : MonoBehaviour
{
    /// <summary>
    /// Found under the child "ItemIcon"; UpdateDisplay uses it without a null check, so that child
    /// must exist.
    /// </summary>
    ItemIconObject itemIcon;
    UILabel txtItemName;
    GameObject m_goLine;

    AwardInfo saveData;
    /// <summary>
    /// Custom name text; when non-empty it replaces the configured name in both UpdateDisplay and
    /// TextGray, and an empty string means the name comes from config.
    /// </summary>
    string strLabel = string.Empty;
    /// <summary>
    /// Set by TextGray and not cleared anywhere here, so each later UpdateDisplay keeps the gray
    /// text.
    /// </summary>
    bool isGrayModel = false;
    bool isShowZero = false;
    bool isShowNameCount = false;
    bool m_isShowDragPanel = false;
    bool m_isShowDropJumpButton = false;
    bool isShowTips = true;
    /// <summary>
    /// True until CreateUI has run; Awake and UpdateDisplay both check it, so child lookup happens
    /// once whichever of them runs first.
    /// </summary>
    bool m_bCreateUI = true;
    bool m_bAutoChangeDimensions = false;

    void Awake()
    {
        if (m_bCreateUI)
        {
            CreateUI();
        }
    }

    private void CreateUI()
    {
        if(itemIcon == null)
        {
            itemIcon = transform.FindChild("ItemIcon").GetComponent<ItemIconObject>();
        }
        if(txtItemName == null)
        {
            Transform itemName = transform.FindChild("txtName");
            if(null != itemName)
            {
                txtItemName = itemName.GetComponent<UILabel>();
            }
        }
        if(m_goLine == null)
        {
            Transform tmpTransform = transform.FindChild("sprLine");
            if (tmpTransform != null)
            {
                m_goLine = tmpTransform.gameObject;
                // The divider starts hidden and is shown only through showLine.
                m_goLine.SetActive(false);
            }
        }

        m_bCreateUI = false;
    }

    /// <summary>
    /// Stored as well as forwarded, so a value set before the icon is found still reaches the icon
    /// and the tips data at the next UpdateDisplay.
    /// </summary>
    public bool isShowDragPanel
    {
        set 
        {
            m_isShowDragPanel = value;
            if (itemIcon != null)
            {
                itemIcon.isShowDragPanel = value;
            }
        }
    }

    public bool isShowDropJumpButton
    {
        set 
        {
            m_isShowDropJumpButton = value;
            if (itemIcon != null)
            {
                itemIcon.isShowDropJumpButton = m_isShowDropJumpButton;
            }
        }
    }

    /// <summary>
    /// Has no effect when the object has no "sprLine" child.
    /// </summary>
    public bool showLine
    {
        set
        {
            if(m_goLine != null)
            {
                m_goLine.SetActive(value);
            }
        }
    }

    /// <summary>
    /// A null awInfo still overwrites the stored data and flags but leaves the object's active
    /// state and the shown content unchanged.
    /// </summary>
    public void SetData(AwardInfo awInfo, bool showTipsFlag = true, bool showZero = false, bool showNameCount = false, bool bAutoChangeDimensions = false)
    {
        saveData = awInfo;
        isShowTips = showTipsFlag;
        isShowZero = showZero;
        isShowNameCount = showNameCount;
        m_bAutoChangeDimensions = bAutoChangeDimensions;

        if (saveData != null)
        {
            gameObject.SetActive(true);
            UpdateDisplay();
        }
    }

    /// <summary>
    /// Writes into the stored AwardInfo instance itself, so other holders of that object see the
    /// new amount; ignored until SetData has given non-null data.
    /// </summary>
    public void SetAmount(int nAmount)
    {
        if(saveData != null)
        {
            saveData.awardValue = nAmount;
            UpdateDisplay();
        }
    }

    public AwardInfo GetData()
    {
        return saveData;
    }

    public void SetAmountColor(string strCol)
    {
        if(itemIcon != null)
        {
            itemIcon.SetAmountColor(strCol);
        }
    }

    public string label
    {
        get { return strLabel; }
        set
        {
            strLabel = value;
            if (null != txtItemName)
            {
                txtItemName.text = value;
            }
        }
    }

    /// <summary>
    /// Disabling also turns on the button's gray model and enabling turns it off; does nothing
    /// without an ExDragButton on this object.
    /// </summary>
    public bool isEnabled
    {
        set
        {
            ExDragButton tmpButton = GetComponent<ExDragButton>();
            if(tmpButton != null)
            {
                tmpButton.isEnabled = value;
                tmpButton.isGrayModel = !value;
            }
        }
    }

    /// <summary>
    /// Name source follows the same order as UpdateDisplay, but each result is wrapped in the fixed
    /// [747474]...[-] markup instead of quality coloring.
    /// </summary>
    public void TextGray()
    {
        isGrayModel = true;
        if (saveData != null)
        {
            if(strLabel.Length > 0)
            {
                if (null != txtItemName)
                {
                    txtItemName.text = "[747474]" + strLabel + "[-]";
                }
            }
            else
            {
                CItemTypeUnitConfig tmpItemCfg = CConfig.ItemType.GetItemTypeByID(saveData.awardTypeID);
                if (tmpItemCfg != null)
                {
                    if (null != txtItemName)
                    {
                        txtItemName.text = "[747474]" + tmpItemCfg.strName + "[-]";
                    }
                }
                else
                {
                    CRoleTypeUnitConfig tmpRoleCfg = CConfig.RoleType.GetRoleTypeByID(saveData.awardTypeID);
                    if (tmpRoleCfg != null)
                    {
                        if (null != txtItemName)
                        {
                            txtItemName.text = "[747474]" + CConfig.CString.FormatStr("exchange_soul_name", tmpRoleCfg.strName) + "[-]";
                        }
                    }
                    else
                    {
                        if (null != txtItemName)
                        {
                            txtItemName.text = "[747474]" + CStringUtils.GetSpecialItemName(saveData.awardTypeID) + "[-]";
                        }
                    }
                }
            }
        }
    }

    private void UpdateDisplay()
    {
        if(m_bCreateUI)
        {
            CreateUI();
        }

        if (saveData != null)
        {
            // With the count shown beside the name, the icon gets amount 0 and the amount is
            // appended to the label at the end instead.
            if(isShowNameCount)
            {
                itemIcon.SetData(saveData.awardTypeID, 0, 0, isShowZero, m_bAutoChangeDimensions);
            }
            else
            {
                itemIcon.SetData(saveData.awardTypeID, 0, saveData.awardValue, isShowZero, m_bAutoChangeDimensions);
            }
            itemIcon.isShowDragPanel = m_isShowDragPanel;
            itemIcon.isShowDropJumpButton = m_isShowDropJumpButton;

            // Looked up here and used below to choose between the item-config name and the role or
            // special-item fallbacks.
            CItemTypeUnitConfig tmpItemCfg = CConfig.ItemType.GetItemTypeByID(saveData.awardTypeID);

            ExDragButton tmpButton = GetComponent<ExDragButton>();
            // A drag button takes the tips data directly; without one, a click handler that opens
            // the item tips panel is attached to this object.
            if (tmpButton != null && isShowTips)
            {
                tmpButton.SetTipsData(0, saveData.awardTypeID, 1, m_isShowDragPanel, m_isShowDropJumpButton);
            }
            if(tmpButton == null && isShowTips)
            {
                Utils.UIOnClick(gameObject, delegate(GameObject go)
                    {
                        // The delegate reads saveData when clicked, not when attached, so it shows
                        // whichever award is stored at that moment.
                        ItemTipsInfo info = new ItemTipsInfo(0, saveData.awardTypeID, 0, -1, 0, 0, 0, 1);
                        CUIPanelContral.ShowItemInfoTipsPanel(info, m_isShowDragPanel, m_isShowDropJumpButton, true);
                    }, true);
            }

            if (isGrayModel) 
            {
                TextGray();
            }
            else
            {
                if (tmpItemCfg != null)
                {
                    if(strLabel.Length > 0)
                    {
                        if (null != txtItemName)
                        {
                            // A custom label is colored by the item's quality, the same as the
                            // config name would be.
                            txtItemName.text = CStringUtils.GetStringByItemQuality(strLabel, tmpItemCfg.quality);
                        }
                    }
                    else
                    {
                        if (null != txtItemName)
                        {
                            txtItemName.text = tmpItemCfg.GetColorName();
                        }
                    }
                }
                else
                {
                    if(strLabel.Length > 0)
                    {
                        if (null != txtItemName)
                        {
                            // For a type with no item config, a custom label gets white quality
                            // coloring.
                            txtItemName.text = CStringUtils.GetStringByItemQuality(strLabel, (int)ItemQuality.ItemQ_White);
                        }
                    }
                    else
                    {
                        CRoleTypeUnitConfig tmpRoleCfg = CConfig.RoleType.GetRoleTypeByID(saveData.awardTypeID);
                        if (tmpRoleCfg != null)
                        {
                            // Role rewards use the "exchange_soul_name" format with the role's
                            // name and a fixed color prefix instead of quality coloring.
                            string strMarkRoleName = Utils.FormatString("[ffd97d]", CConfig.CString.FormatStr("exchange_soul_name", tmpRoleCfg.strName));
                            if (null != txtItemName)
                            {
                                txtItemName.text = strMarkRoleName;
                            }
                        }
                        else
                        {
                            if (null != txtItemName)
                            {
                                txtItemName.text = CStringUtils.GetStringByItemQuality(CStringUtils.GetSpecialItemName(saveData.awardTypeID), (int)ItemQuality.ItemQ_White);
                            }
                        }
                    }
                }
            }

            // Runs after every branch, the gray one included; for example awardValue 50 with name
            // text Gold gives "Gold*50".
            if(txtItemName != null && isShowNameCount)
            {
                txtItemName.text += "*" + saveData.awardValue.ToString();
            }
        }
    }

    /// <summary>
    /// The UIItemEffect component is added on first use and reused after that; does nothing until
    /// SetData has given data.
    /// </summary>
    public void SetIconEffect(int nEffectID, bool isSmallEffect = false)
    {
        if(saveData != null)
        {
            UIItemEffect tmpItemEffect = GetComponent<UIItemEffect>();
            if (tmpItemEffect == null)
            {
                tmpItemEffect = gameObject.AddComponent<UIItemEffect>();
            }

            tmpItemEffect.SetIconEffect(saveData.awardTypeID, nEffectID, isSmallEffect);
        }
    }

    /// <summary>
    /// No-op when no UIItemEffect exists yet, which is the case before the first SetIconEffect
    /// unless the prefab carries one.
    /// </summary>
    public void SetEffectVisible(bool bVisible)
    {
        UIItemEffect tmpItemEffect = GetComponent<UIItemEffect>();
        if (tmpItemEffect != null)
        {
            tmpItemEffect.isVisible = bVisible;
        }
    }
}
