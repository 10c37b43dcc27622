/*
 * Shows one equipment slot: icon, quality frame, star count, strength level and a set of hint
 * flags. SetData shows an item the local player owns, then calls UpdateUpgradeFlag. That method
 * looks the stored item ID up in CData.item to decide which strengthen, upgrade-star, breach,
 * change and add flags appear. SetOtherPlayerEquipData shows another player's equipment from a
 * separate record and never computes these flags. ClearDisplay returns the slot to its empty
 * state. Child widgets are looked up lazily by CreateUI, and only the "image" child is used
 * without a null check.
 */
using UnityEngine;

public class UIEquipmentItem : MonoBehaviour
{
    private UISprite m_sprBackground = null;
    private UITexture m_imgIcon = null;
    private GameObject m_goSelect = null;
    private UISprite m_sprQuality = null;
    private GameObject m_goFlag = null;
    private GameObject m_goPosMask = null;
    private GameObject m_goBreach = null;       // 可突破提示
    private GameObject m_goBreachWait = null;   // 未满足突破条件提示
    private GameObject m_goAddFlag = null;
    private GameObject m_goStrengthenFlag = null;
    private GameObject m_goUpgradeStarFlag = null;
    private UILabel m_labelStar = null;
    private UILabel m_labelStrengthLevel = null;

    /// <summary>
    /// ID of the owned item shown; 0 when empty or when showing another player's equipment.
    /// UpdateUpgradeFlag looks it up.
    /// </summary>
    private long m_saveItemID = 0;
    /// <summary>
    /// Slot index passed with the item ID to IsCanChangeEquitment; set it before SetData or
    /// ClearDisplay so the change and add flags use the right slot.
    /// </summary>
    private int m_saveItemPos = 0;
    private bool m_isSelect = false;
    /// <summary>
    /// Look-face ID of the loaded icon; the texture is reloaded only when a different ID arrives,
    /// and ClearDisplay resets it to 0 to force the next load.
    /// </summary>
    private int m_saveLookFace = 0;

    private COtherPlayerRoleEQUnitData m_saveOtherEquipmentData = null;

    void Awake()
    {
        CreateUI();
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Shows an owned item, or clears the slot when itemData is null. The quality frame comes from
    /// the item's suit-adjusted quality. An empty background name hides the frame.
    /// </summary>
    public void SetData(CItemUnitData itemData)
    {
        CreateUI();

        if (null != itemData)
        {
            if (m_saveLookFace != itemData.nLookFace)
            {
                m_saveLookFace = itemData.nLookFace;
                // The old texture is cleared before the asynchronous-style load so a previous icon
                // is not left showing.
                m_imgIcon.mainTexture = null;
                CResManager.singleton.LoadItemUIRes(m_imgIcon, itemData.nLookFace, string.Empty);
            }
            m_imgIcon.gameObject.SetActive(true);

            if (null != m_goPosMask)
            {
                m_goPosMask.SetActive(false);
            }

            m_saveItemID = itemData.nItemID;

            // Quality is first adjusted by the item's suit, and the result picks the background
            // sprite.
            int nQuality = Utils.GetItemQualityBySuit(itemData.nItemTypeID, itemData.nQuality);
            string strQuality = Utils.GetItemQualityBackground(nQuality);
            if (strQuality.Length > 0)
            {
                m_sprQuality.gameObject.SetActive(true);
                m_sprQuality.spriteName = strQuality;
            }
            else
            {
                m_sprQuality.gameObject.SetActive(false);
            }

            if (null != m_labelStar)
            {
                // Star and strength labels appear only for values above 0.
                if (itemData.nStar > 0)
                {
                    m_labelStar.gameObject.SetActive(true);
                    m_labelStar.text = itemData.nStar.ToString();
                }
                else
                {
                    m_labelStar.gameObject.SetActive(false);
                }
            }

            if (null != m_labelStrengthLevel)
            {
                if (itemData.nStrengthLev > 0)
                {
                    m_labelStrengthLevel.gameObject.SetActive(true);
                    // The strength level is shown after a plus sign.
                    m_labelStrengthLevel.text = Utils.FormatString("+", itemData.nStrengthLev);
                }
                else
                {
                    m_labelStrengthLevel.gameObject.SetActive(false);
                }
            }

            // Flags are refreshed last, after m_saveItemID has been updated for this item.
            UpdateUpgradeFlag();
        }
        else
        {
            ClearDisplay();
        }
    }

    public long GetData()
    {
        return m_saveItemID;
    }

    public bool isSelect
    {
        get
        {
            return m_isSelect;
        }

        set
        {
            CreateUI();
            if (null != m_goSelect)
            {
                m_goSelect.SetActive(value);
            }
            m_isSelect = value;
        }
    }

    /// <summary>
    /// Write-only: forwards to the ExButton on this object if one exists.
    /// </summary>
    public bool isGrayModel
    {
        set
        {
            ExButton btn = GetComponent<ExButton>();
            if (null != btn)
            {
                btn.isGrayModel = value;
            }
        }
    }

    public int posIndex
    {
        get
        {
            return m_saveItemPos;
        }

        set
        {
            m_saveItemPos = value;
        }
    }

    /// <summary>
    /// 显示其他玩家装备
    /// </summary>
    /// <param name="eqData"></param>
    public void SetOtherPlayerEquipData(COtherPlayerRoleEQUnitData eqData)
    {
        CreateUI();
        // Clearing with isUpdateFlag false keeps UpdateUpgradeFlag from running on the emptied
        // slot; this also nulls the stored record, so eqData is saved only after this call.
        ClearDisplay(false);

        m_saveOtherEquipmentData = eqData;
        if (null != eqData)
        {
            if (null != m_goPosMask)
            {
                m_goPosMask.SetActive(false);
            }

            CItemTypeUnitConfig cfgItemType = CConfig.ItemType.GetItemTypeByID(eqData.nItemTypeID);
            if (null != cfgItemType)
            {
                int nLookFace = cfgItemType.nLookFace;
                // Items whose specific type is 7 take their icon from the upgrade-star config for
                // their star level, falling back to the type's look face when no entry matches.
                if (cfgItemType.nSpecificType == 7)
                {
                    CItemUpgradeStarUnitConfig cfgUpgradeStarUnitConfig = CConfig.ItemUpgradeStar.GetUpgradeStarType(cfgItemType.nID, eqData.nStar);
                    if (null != cfgUpgradeStarUnitConfig)
                    {
                        nLookFace = cfgUpgradeStarUnitConfig.nNewIcon;
                    }
                }

                if (m_saveLookFace != nLookFace)
                {
                    m_saveLookFace = nLookFace;
                    m_imgIcon.mainTexture = null;
                    CResManager.singleton.LoadItemUIRes(m_imgIcon, nLookFace, string.Empty);
                }
                m_imgIcon.gameObject.SetActive(true);

                // The icon and quality frame are set only when the item type is in the config;
                // otherwise they stay cleared while star and strength are still shown.
                int nQuality = Utils.GetItemQualityBySuit(eqData.nItemTypeID, eqData.nQuality);
                string strQuality = Utils.GetItemQualityBackground(nQuality);
                if (strQuality.Length > 0)
                {
                    m_sprQuality.gameObject.SetActive(true);
                    m_sprQuality.spriteName = strQuality;
                }
                else
                {
                    m_sprQuality.gameObject.SetActive(false);
                }
            }

            if (null != m_labelStar)
            {
                if (eqData.nStar > 0)
                {
                    m_labelStar.gameObject.SetActive(true);
                    m_labelStar.text = eqData.nStar.ToString();
                }
                else
                {
                    m_labelStar.gameObject.SetActive(false);
                }
            }

            if (null != m_labelStrengthLevel)
            {
                if (eqData.nStrengthLev > 0)
                {
                    m_labelStrengthLevel.gameObject.SetActive(true);
                    m_labelStrengthLevel.text = Utils.FormatString("+", eqData.nStrengthLev);
                }
                else
                {
                    m_labelStrengthLevel.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // A null record clears with the default flag refresh, which evaluates the flags for
            // item ID 0 at the current slot.
            ClearDisplay();
        }
    }

    public COtherPlayerRoleEQUnitData GetOtherPlayerEquipData()
    {
        return m_saveOtherEquipmentData;
    }

    /// <summary>
    /// Resets the slot to empty: it hides the frame, selection, star and flags, drops the texture
    /// and saved IDs, and shows the position mask. With isUpdateFlag true, flags are then
    /// recomputed for item ID 0, so the add flag can appear when IsCanChangeEquitment allows it for
    /// this slot.
    /// </summary>
    public void ClearDisplay(bool isUpdateFlag = true)
    {
        CreateUI();

        m_sprQuality.gameObject.SetActive(false);
        m_imgIcon.mainTexture = null;

        m_isSelect = false;

        m_saveItemID = 0;
        m_saveOtherEquipmentData = null;

        m_saveLookFace = 0;

        if (null != m_goSelect)
        {
            m_goSelect.SetActive(false);
        }

        if (null != m_goFlag)
        {
            m_goFlag.SetActive(false);
        }
        
        if (null != m_labelStar)
        {
            m_labelStar.gameObject.SetActive(false);
        }
        
        if (null != m_labelStrengthLevel)
        {
            // The strength label is emptied but its active state is left as it was.
            m_labelStrengthLevel.text = string.Empty;
        }

        if (null != m_goPosMask)
        {
            m_goPosMask.SetActive(true);
        }

        if (null != m_goBreach)
        {
            m_goBreach.SetActive(false);
        }

        if (null != m_goAddFlag)
        {
            m_goAddFlag.SetActive(false);
        }

        if (null != m_goStrengthenFlag)
        {
            m_goStrengthenFlag.SetActive(false);
        }

        if (null != m_goUpgradeStarFlag)
        {
            m_goUpgradeStarFlag.SetActive(false);
        }

        if (true == isUpdateFlag)
        {
            UpdateUpgradeFlag();
        }
    }

    /// <summary>
    /// Each child is looked up only while its field is null. Each optional child is hidden when
    /// first found, so a newly created slot starts with no mask, frame, selection, labels or flags
    /// showing.
    /// </summary>
    void CreateUI()
    {
        if (null == m_sprBackground)
        {
            m_sprBackground = GetComponent<UISprite>();
        }

        if (null == m_imgIcon)
        {
            // The "image" child is required, since its component is read without a null check.
            m_imgIcon = transform.FindChild("image").GetComponent<UITexture>();
        }

        if (null == m_goPosMask)
        {
            Transform tsPosMask = transform.FindChild("sprPosMask");
            if (null != tsPosMask)
            {
                m_goPosMask = tsPosMask.gameObject;
                m_goPosMask.SetActive(false);
            }
        }

        if (null == m_sprQuality)
        {
            Transform tsSprQuality = transform.FindChild("sprQuality");
            if (null != tsSprQuality)
            {
                m_sprQuality = tsSprQuality.GetComponent<UISprite>();
                m_sprQuality.gameObject.SetActive(false);
            }
        }

        if (null == m_goSelect)
        {
            Transform tsSprSelect = transform.FindChild("sprSelect");
            if (null != tsSprSelect)
            {
                m_goSelect = tsSprSelect.gameObject;
                m_goSelect.SetActive(false);
            }
        }

        if (null == m_labelStar)
        {
            Transform tsTxStar = transform.FindChild("txtStar");
            if (null != tsTxStar)
            {

                m_labelStar = tsTxStar.GetComponent<UILabel>();

                if (null != m_labelStar)
                {
                    m_labelStar.gameObject.SetActive(false);
                }
            }
        }

        if (null == m_labelStrengthLevel)
        {
            Transform tsTxStrength = transform.FindChild("txtStrength");
            if (null != tsTxStrength)
            {
                m_labelStrengthLevel = tsTxStrength.GetComponent<UILabel>();

                if (null != m_labelStrengthLevel)
                {
                    m_labelStrengthLevel.gameObject.SetActive(false);
                }
            }
        }

        if (null == m_goFlag)
        {
            Transform tsSprFlag = transform.FindChild("sprFlag");
            if (null != tsSprFlag)
            {
                m_goFlag = tsSprFlag.gameObject;
                m_goFlag.SetActive(false);
            }
        }

        if (null == m_goBreach)
        {
            Transform tsSprBreachFlag = transform.FindChild("sprBreachFlag");
            if (null != tsSprBreachFlag)
            {
                m_goBreach = tsSprBreachFlag.gameObject;
                m_goBreach.SetActive(false);
            }
        }

        if (null == m_goBreachWait)
        {
            Transform tsSprWBreachFlag = transform.FindChild("sprWaiteBreachFlag");
            if (null != tsSprWBreachFlag)
            {
                m_goBreachWait = tsSprWBreachFlag.gameObject;
                m_goBreachWait.SetActive(false);
            }
        }

        if (null == m_goAddFlag)
        {
            Transform tsSprAddFlag = transform.FindChild("sprAddFlag");
            if (null != tsSprAddFlag)
            {
                m_goAddFlag = tsSprAddFlag.gameObject;
                m_goAddFlag.SetActive(false);
            }
        }

        if (null == m_goStrengthenFlag)
        {
            Transform tsSprStrengthFlag = transform.FindChild("sprStrengthFlag");
            if (null != tsSprStrengthFlag)
            {
                m_goStrengthenFlag = tsSprStrengthFlag.gameObject;
                m_goStrengthenFlag.SetActive(false);
            }
        }

        if (null == m_goUpgradeStarFlag)
        {
            Transform tsSprUpgradeStarFlag = transform.FindChild("sprUpgradeStarFlag");
            if (null != tsSprUpgradeStarFlag)
            {
                m_goUpgradeStarFlag = tsSprUpgradeStarFlag.gameObject;
                m_goUpgradeStarFlag.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 该装备是否可以升级
    /// </summary>
    private void UpdateUpgradeFlag()
    {
        CItemUnitData eqData = CData.item.GetItemByID(m_saveItemID);
        if (null != eqData)
        {
            bool isCanStrength = eqData.IsCanStrength();
            bool isCanUpgradeStar = eqData.IsCanUpgradeStar();
            bool isCanBreach = eqData.IsCanBreach();
            bool isNeesBreach = eqData.IsNeedBreach();

            if (null != m_goStrengthenFlag)
            {
                m_goStrengthenFlag.SetActive((true == isCanStrength));
            }

            if (null != m_goUpgradeStarFlag)
            {
                m_goUpgradeStarFlag.SetActive((true == isCanUpgradeStar) && (false == isCanStrength));
            }

            if (null != m_goBreach)
            {
                m_goBreach.SetActive(isCanBreach);
            }

            if (null != m_goBreachWait)
            {
                m_goBreachWait.SetActive((true == isNeesBreach) && (false == isCanBreach));
            }
        }
        else
        {
            if (null != m_goStrengthenFlag)
            {
                m_goStrengthenFlag.SetActive(false);
            }

            if (null != m_goUpgradeStarFlag)
            {
                m_goUpgradeStarFlag.SetActive(false);
            }

            if (null != m_goBreach)
            {
                m_goBreach.SetActive(false);
            }

            if (null != m_goBreachWait)
            {
                m_goBreachWait.SetActive(false);
            }
        }

        // The change check runs for empty slots too. With an item it drives m_goFlag and hides the
        // add flag. Without an item, m_goFlag is hidden and the add flag follows the check.
        bool isCanChange = CData.item.IsCanChangeEquitment(m_saveItemPos, m_saveItemID);
        if (null != eqData)
        {
            if (null != m_goFlag)
            {
                m_goFlag.SetActive(isCanChange);
            }

            if (null != m_goAddFlag)
            {
                m_goAddFlag.SetActive(false);
            }
        }
        else
        {
            if (null != m_goFlag)
            {
                m_goFlag.SetActive(false);
            }

            if (null != m_goAddFlag)
            {
                m_goAddFlag.SetActive(isCanChange);
            }
        }
    }

    #region 事件函数
    /// <summary>
    /// Event callback with a params signature that refreshes the flags and returns null.
    /// </summary>
    object OnChannelSyncEvent(params object[] objs)
    {
        UpdateUpgradeFlag();
        return null;
    }
    #endregion
}
