/*
 * Shows one award entry of a fight result: an icon with its amount, a name label, an optional team
 * flag and an optional bonus marker. Awake caches the child objects, SetData stores the AwardInfo
 * and display flags, and UpdateDisplay fills the icon, wires the tips click and picks the name
 * text. A label set before SetData overrides the configured name. TextGray leaves isGrayModel set,
 * so every later refresh keeps the name gray.
 */
using UnityEngine;

public class FightResultPanelSubWinAwardItem : MonoBehaviour
{
    private ItemIconObject itemIcon;
    private UILabel txtItemName;
    private GameObject objTeamFlag;
    /// <summary>
    /// Child named label_officer_bouns; it may be absent, so every use is null-checked.
    /// </summary>
    private GameObject goOfficerBouns;   // 官士衔加成标记
    private AwardInfo saveData;
    private bool isGrayModel;
    private bool isShowZero;
    /// <summary>
    /// SetData overwrites this on every call, so the default only matters before the first call.
    /// </summary>
    private bool isShowTips = true;
    private bool bShowOfficerBouns = false;
    /// <summary>
    /// Custom name text; when non-empty it replaces the configured item or role name in both
    /// UpdateDisplay and TextGray.
    /// </summary>
    private string strLabel = string.Empty;

    private void Awake()
    {
        itemIcon = transform.FindChild("ItemIcon").GetComponent<ItemIconObject>();
        // The name label is optional; txtItemName stays null when there is no txtName child, and
        // every name write then does nothing.
        Transform grand = transform.FindChild("txtName");

        Utils.AttachGameObjectByPath(ref objTeamFlag, transform, "TeamFlag");
        // The team flag starts hidden and is shown only when SetData gets bTeamAward true.
        Utils.SetActiveSafety(objTeamFlag, false);

        // 官士衔加成标记
        goOfficerBouns = Utils.FindChildByPath(gameObject, "label_officer_bouns");
        if (goOfficerBouns != null)
        {
            goOfficerBouns.SetActive(false);
        }

        if (null != grand)
        {
            txtItemName = grand.GetComponent<UILabel>();
        }
    }

    public void SetData(AwardInfo awInfo, bool bTeamAward = false, bool showTipsFlag = true, bool showZero = false, bool showOfficerBouns = false)
    {
        saveData = awInfo;
        isShowTips = showTipsFlag;
        isShowZero = showZero;
        bShowOfficerBouns = showOfficerBouns;
        // The team flag is updated even when awInfo is null.
        Utils.SetActiveSafety(objTeamFlag, bTeamAward);

        // With a null awInfo the object is neither activated nor redrawn, so the previous icon and
        // name stay on screen.
        if (saveData != null)
        {
            gameObject.SetActive(true);
            UpdateDisplay();
        }
    }
    public AwardInfo GetData()
    {
        return saveData;
    }
    /// <summary>
    /// The setter writes the value to the label as raw text; the next UpdateDisplay recolours it by
    /// item quality or with the fixed colour tag.
    /// </summary>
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
    /// Write-only; disabling also grays the ExDragButton, and nothing happens if the object has no
    /// ExDragButton.
    /// </summary>
    public bool isEnabled
    {
        set
        {
            ExDragButton dragbtn = GetComponent<ExDragButton>();
            if (dragbtn != null)
            {
                dragbtn.isEnabled = value;
                dragbtn.isGrayModel = !value;
            }
        }
    }
    /// <summary>
    /// Names are resolved in the same order as in UpdateDisplay: custom label, item type, role type
    /// through the exchange_soul_name string, then the special item name, each wrapped in a 747474
    /// colour tag. With no data yet only the flag is set, and the gray text appears on the next
    /// UpdateDisplay.
    /// </summary>
    public void TextGray()
    {
        isGrayModel = true;
        if (saveData != null)
        {
            if (strLabel.Length > 0)
            {
                if (null != txtItemName)
                {
                    txtItemName.text = "[747474]" + strLabel + "[-]";
                }
            }
            else
            {
                CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(saveData.awardTypeID);
                if (itemTypeConfig != null)
                {
                    if (null != txtItemName)
                    {
                        txtItemName.text = "[747474]" + itemTypeConfig.strName + "[-]";
                    }
                }
                else
                {
                    CRoleTypeUnitConfig roleConfig = CConfig.RoleType.GetRoleTypeByID(saveData.awardTypeID);
                    if (roleConfig != null)
                    {
                        if (null != txtItemName)
                        {
                            txtItemName.text = "[747474]" + CConfig.CString.FormatStr("exchange_soul_name", roleConfig.strName) + "[-]";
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
    void UpdateDisplay()
    {
        if (saveData != null)
        {
            itemIcon.SetData(saveData.awardTypeID, 0, saveData.awardValue, isShowZero);
            CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(saveData.awardTypeID);
            ExDragButton dragbtn = GetComponent<ExDragButton>();
            // Tips go through ExDragButton when the object has one; otherwise a plain click
            // handler is registered.
            if (dragbtn != null && isShowTips)
            {
                dragbtn.SetTipsData(0, saveData.awardTypeID, 1);
            }
            if (dragbtn == null && isShowTips)
            {
                // The handler reads the saveData field at click time, so it shows the award from
                // the latest SetData. Each UpdateDisplay call registers the handler again through
                // Utils.UIOnClick.
                Utils.UIOnClick(
                    gameObject,
                    delegate(GameObject go)
                    {
                        ItemTipsInfo data = new ItemTipsInfo(0, saveData.awardTypeID, 0);
                        CUIPanelContral.ShowItemInfoTipsPanel(data);
                    });
            }
            // In gray mode TextGray rewrites the name and the officer bonus marker is left as it
            // was.
            if (isGrayModel)
            {
                TextGray();
            }
            else
            {
                // Items get names coloured by quality; anything without an item type config uses
                // the fixed ffd97d tag through Utils.FormatString.
                if (itemTypeConfig != null)
                {
                    if (strLabel.Length > 0)
                    {
                        if (null != txtItemName)
                        {
                            txtItemName.text = CStringUtils.GetStringByItemQuality(strLabel, itemTypeConfig.quality);
                        }
                    }
                    else
                    {
                        if (null != txtItemName)
                        {
                            txtItemName.text = CStringUtils.GetStringByItemQuality(itemTypeConfig.strName, itemTypeConfig.quality);
                        }
                    }
                }
                else
                {
                    if (strLabel.Length > 0)
                    {
                        if (null != txtItemName)
                        {
                            txtItemName.text = Utils.FormatString("[ffd97d]", strLabel);
                        }
                    }
                    else
                    {
                        CRoleTypeUnitConfig roleConfig = CConfig.RoleType.GetRoleTypeByID(saveData.awardTypeID);
                        if (roleConfig != null)
                        {
                            if (null != txtItemName)
                            {
                                txtItemName.text = Utils.FormatString("[ffd97d]", CConfig.CString.FormatStr("exchange_soul_name", roleConfig.strName));
                            }
                        }
                        else
                        {
                            if (null != txtItemName)
                            {
                                txtItemName.text = Utils.FormatString("[ffd97d]", CStringUtils.GetSpecialItemName(saveData.awardTypeID));
                            }
                        }
                    }
                }

                // 设置官士衔加成标记
                if (goOfficerBouns != null)
                {
                    // The marker needs all three conditions: the caller's flag, an item listed as
                    // officer-bonus in config, and the current city having the bonus.
                    if (bShowOfficerBouns && CConfig.Officer.IsOfficerBounsItem(saveData.awardTypeID) && CData.cityInfo.HasOfficerBouns())
                    {
                        goOfficerBouns.SetActive(true);
                    }
                    else
                    {
                        goOfficerBouns.SetActive(false);
                    }
                }
            }
        }
    }
}
