/*
 * Slot showing a treasure-type item, taken either from the local player's items through SetData or
 * from another player's equipment through SetOtherPlayerEquipData. Both paths act only for configs
 * whose page type is ICT_BAOWU or ICT_GUIZI: they load the icon when its look face changes, choose
 * the background sprite by page type, show the star count and quality frame, and pass tips data to
 * an ExDragButton if present. ClearDisplay resets the IDs and hides icon, quality and star.
 * CreateUI finds children lazily from each entry point, and SetData ends by reapplying the stored
 * gray flag.
 */
using UnityEngine;

public class UITreasureItemObject : MonoBehaviour
{
    UISprite m_sprBackground;
    UITexture m_imgZYIcon;
    UILabel m_labelStar;
    UISprite m_sprQuality;
    GameObject m_goSelect;

    int m_saveZYItemTypeID;
    long m_saveZYItemID;
    int m_saveItemPos;

    /// <summary>
    /// Look face of the loaded icon; reset to 0 by ClearDisplay, so the next item with a nonzero
    /// look face reloads its icon.
    /// </summary>
    int m_saveIconLookFace;
    bool m_isGrayModel;
    COtherPlayerRoleEQUnitData m_saveOtherEquipmentData;

    void Awake()
    {
        CreateUI();
    }

    public void SetData(int nZYItemTypeID, long nZYItemID = 0, bool isShowDrop = false)
    {
        CreateUI();

        m_saveZYItemTypeID = nZYItemTypeID;
        m_saveZYItemID = nZYItemID;

        CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(nZYItemTypeID);
        // An unknown type ID clears the slot, while a known one of another page type keeps the old
        // display even though the new IDs are stored.
        if (cfg != null)
        {
            if (cfg.nPageType == (int)ItemConfigType.ICT_BAOWU || cfg.nPageType == (int)ItemConfigType.ICT_GUIZI)
            {
                if(m_saveIconLookFace != cfg.nLookFace)
                {
                    m_saveIconLookFace = cfg.nLookFace;
                    m_imgZYIcon.mainTexture = null;
                    CResManager.singleton.LoadItemUIRes(m_imgZYIcon, cfg.nLookFace);
                }
                m_imgZYIcon.gameObject.SetActive(true);

                if(cfg.nPageType == (int)ItemConfigType.ICT_BAOWU)
                {
                    m_sprBackground.spriteName = "zjd-2";
                }
                else if(cfg.nPageType == (int)ItemConfigType.ICT_GUIZI)
                {
                    m_sprBackground.spriteName = "zjd-1";
                }

                if(m_labelStar != null)
                {
                    // Stars come from the local item instance; when the lookup returns null or the
                    // item has no stars, the star label is hidden.
                    CItemUnitData item = CData.item.GetItemByID(m_saveZYItemID);
                    if(item != null && item.nStar > 0)
                    {
                        m_labelStar.gameObject.SetActive(true);
                        m_labelStar.text = item.nStar.ToString();
                    }
                    else
                    {
                        m_labelStar.gameObject.SetActive(false);
                    }
                }

                if(m_sprQuality != null)
                {
                    m_sprQuality.gameObject.SetActive(true);
                    m_sprQuality.spriteName = Utils.GetTreasureQualityBackground(cfg.quality);
                }

                ExDragButton tmpButton = GetComponent<ExDragButton>();
                if (tmpButton != null)
                {
                    tmpButton.showTips = true;
                    // Tips get the instance ID as well as the type, plus isShowDrop.
                    tmpButton.SetTipsData(m_saveZYItemID, m_saveZYItemTypeID, 1, isShowDrop);
                }
            }
        }
        else
        {
            ClearDisplay();
        }
        // Reapplies the stored flag so a slot refreshed with new data keeps its tint and the
        // button's gray state.
        isGrayModel = m_isGrayModel;
    }

    public int GetItemTypeID()
    {
        return m_saveZYItemTypeID;
    }

    public int posIndex
    {
        set { m_saveItemPos = value; }
        get { return m_saveItemPos; }
    }

    public void SetOtherPlayerEquipData(COtherPlayerRoleEQUnitData eqData)
    {
        CreateUI();

        m_saveOtherEquipmentData = eqData;
        // Unlike SetData, both a null eqData and an unknown type clear the slot; the passed data
        // is stored in either case.
        if (eqData != null)
        {
            CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(eqData.nItemTypeID);
            if (cfg != null)
            {
                if (cfg.nPageType == (int)ItemConfigType.ICT_BAOWU || cfg.nPageType == (int)ItemConfigType.ICT_GUIZI)
                {
                    if (m_saveIconLookFace != cfg.nLookFace)
                    {
                        m_saveIconLookFace = cfg.nLookFace;
                        m_imgZYIcon.mainTexture = null;
                        CResManager.singleton.LoadItemUIRes(m_imgZYIcon, cfg.nLookFace);
                    }
                    m_imgZYIcon.gameObject.SetActive(true);

                    if (cfg.nPageType == (int)ItemConfigType.ICT_BAOWU)
                    {
                        m_sprBackground.spriteName = "zjd-2";
                    }
                    else if (cfg.nPageType == (int)ItemConfigType.ICT_GUIZI)
                    {
                        m_sprBackground.spriteName = "zjd-1";
                    }

                    if (m_labelStar != null)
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

                    if (m_sprQuality != null)
                    {
                        m_sprQuality.gameObject.SetActive(true);
                        // Quality comes from the equipment data rather than the item config.
                        m_sprQuality.spriteName = Utils.GetTreasureQualityBackground(eqData.nQuality);
                    }

                    ExDragButton tmpButton = GetComponent<ExDragButton>();
                    if (tmpButton != null)
                    {
                        tmpButton.showTips = true;
                        // Uses the type ID of eqData; the item is not in the local item store, so no
                        // instance ID is given.
                        tmpButton.SetTipsData(0, eqData.nItemTypeID, 1);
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

    public COtherPlayerRoleEQUnitData GetOtherPlayerEquipData()
    {
        return m_saveOtherEquipmentData;
    }

    public void ClearDisplay()
    {
        CreateUI();

        // After this, GetItemTypeID and GetItemID both return 0.
        m_saveZYItemID = 0;
        m_saveZYItemTypeID = 0;
        m_saveIconLookFace = 0;
        m_imgZYIcon.mainTexture = null;
        m_imgZYIcon.gameObject.SetActive(false);

        if(m_sprQuality != null)
        {
            m_sprQuality.gameObject.SetActive(false);
        }

        if(m_labelStar != null)
        {
            m_labelStar.gameObject.SetActive(false);
        }

        ExDragButton tmpButton = GetComponent<ExDragButton>();
        if(tmpButton != null)
        {
            tmpButton.showTips = false;
            // Tips are turned off and reset to type 0.
            tmpButton.SetTipsData(0, 0, 1);
        }
    }

    public long GetItemID()
    {
        return m_saveZYItemID;
    }

    /// <summary>
    /// Gray mode tints background, icon and quality frame black and sets the drag button's gray
    /// model; white restores them.
    /// </summary>
    public bool isGrayModel
    {
        get
        {
            return m_isGrayModel;
        }
        set
        {
            CreateUI();
            m_isGrayModel = value;

            if(m_sprBackground != null)
            {
                m_sprBackground.color = (m_isGrayModel ? Color.black : Color.white);
            }
            if(m_imgZYIcon != null)
            {
                m_imgZYIcon.color = (m_isGrayModel ? Color.black : Color.white);
            }
            if (m_sprQuality != null)
            {
                m_sprQuality.color = (m_isGrayModel ? Color.black : Color.white);
            }
            ExDragButton tmpButton = GetComponent<ExDragButton>();
            if (tmpButton != null)
            {
                tmpButton.isGrayModel = value;
            }
        }
    }

    public bool isSelect
    {
        set
        {
            CreateUI();
            if(m_goSelect != null)
            {
                m_goSelect.SetActive(value);
            }
        }
    }

    /// <summary>
    /// Switches the BoxCollider and the ExDragButton component together; the tint is separate and
    /// set through isGrayModel.
    /// </summary>
    public bool isEnabled
    {
        set
        {
            BoxCollider tmpCollider = GetComponent<BoxCollider>();
            if(tmpCollider != null)
            {
                tmpCollider.enabled = value;
            }
            ExDragButton tmpButton = GetComponent<ExDragButton>();
            if(tmpButton != null)
            {
                tmpButton.enabled = value;
            }
        }
    }
	
	private void CreateUI()
	{
	    if(m_sprBackground == null)
        {
            m_sprBackground = GetComponent<UISprite>();
        }
        if (m_imgZYIcon == null)
        {
            // The "icon" child is required; it is used without a null check.
            m_imgZYIcon = transform.FindChild("icon").GetComponent<UITexture>();
        }
        if(m_sprQuality == null)
        {
            Transform tmpTransform = transform.FindChild("sprQuality");
            if (tmpTransform != null)
            {
                m_sprQuality = tmpTransform.GetComponent<UISprite>();
                m_sprQuality.gameObject.SetActive(false);
            }
        }
        if (m_goSelect == null)
        {
            Transform tmpTransform = transform.FindChild("sprSelect");
            if (tmpTransform != null)
            {
                m_goSelect = tmpTransform.gameObject;
                m_goSelect.SetActive(false);
            }
        }
        if(m_labelStar == null)
        {
            Transform tmpTransform = transform.FindChild("txtStar");
            if(tmpTransform != null)
            {
                m_labelStar = tmpTransform.GetComponent<UILabel>();
                // The star label starts empty and hidden until an item with stars is shown.
                m_labelStar.text = string.Empty;
                m_labelStar.gameObject.SetActive(false);
            }
        }
	}
}
