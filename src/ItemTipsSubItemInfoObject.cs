/*
 * Fills the item header of a tip (icon, name, type line, stars, strength level and quality) from
 * the shared CGlobalData.nowShowTipsItemInfo. UpdateDisplay reads that info on each call and
 * chooses between four cases: an owned item looked up by ID, a luck-draw item in a reserved
 * type-ID range, a configured item type, or an item type without config. CreateUI finds the child
 * widgets once and clears their text. ShowItemStar lights a given number of the ten star sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemTipsSubItemInfoObject : MonoBehaviour
{
    private ItemIconObject m_itemIcon;
    private UILabel m_labelItemName;
    private UILabel m_labelItemType;
    private UILabel m_labelStrengthLevel;
    private UILabel m_labelItemQuality;
    private GameObject m_goItemStar;
    /// <summary>
    /// Star1 to Star10 under StarList, in order; filled once by CreateUI.
    /// </summary>
    private List<UISprite> m_starList = new List<UISprite>();

    void Awake()
    {
        CreateUI();
    }

    public void UpdateDisplay()
    {
        CreateUI();
        // Stars, strength and quality are shown only for the items that set them below, so none is
        // kept from the item this tip showed before.
        m_goItemStar.SetActive(false);
        m_labelStrengthLevel.text = string.Empty;
        m_labelItemQuality.text = string.Empty;

        ItemTipsInfo nInfo = CGlobalData.nowShowTipsItemInfo;

        // An owned item ID takes priority over a type ID; with neither positive, the name and type
        // labels are left unchanged.
        if(nInfo.nItemID > 0)
        {
            CItemUnitData itemUnitData = CData.item.GetItemByID(nInfo.nItemID);
            // If the item or its type config is missing, nothing below runs and the icon and the
            // name and type labels keep their earlier contents.
            if(itemUnitData != null)
            {
                CItemTypeUnitConfig itemTypeData = CConfig.ItemType.GetItemTypeByID(itemUnitData.nItemTypeID);
                if(itemTypeData != null)
                {
                    m_itemIcon.SetData(itemUnitData.nItemTypeID, itemUnitData.nItemID, 0, false, false, 0, false, true);
                    m_labelItemName.text = itemUnitData.GetItemName();

                    // Only equipment, jewel and treasure pages show stars, taken here from the
                    // owned item's nStar.
                    if (itemTypeData.nPageType == (int)BackpackPage.EquipPage ||
                        itemTypeData.nPageType == (int)BackpackPage.JewelPage || itemTypeData.nPageType == (int)BackpackPage.TreasurePage)
                    {
                        ShowItemStar(itemUnitData.nStar);
                    }

                    // Equipment shows a strength line instead of a type line, with the level taken
                    // from the tip info rather than from the owned item.
                    if(itemTypeData.nPageType == (int)BackpackPage.EquipPage)
                    {
                        m_labelItemType.text = string.Empty;
                        m_labelStrengthLevel.text = CConfig.CString.FormatStr("comm_streng_level", nInfo.nStrengthLev);
                    }
                    else
                    {
                        string strItemType = itemTypeData.GetItemTypeName();
                        string strPosType = itemTypeData.GetPositionName();

                        // The position name is added after a dash only when it is non-empty.
                        if (strPosType.Length > 0)
                        {
                            m_labelItemType.text = CConfig.CString.FormatStr("comm_item_type", strItemType + " - " + strPosType);
                        }
                        else
                        {
                            m_labelItemType.text = CConfig.CString.FormatStr("comm_item_type", strItemType);
                        }
                    }
                }
            }
        }
        else if (nInfo.nItemTypeID > 0)
        {
            // IDs in the luck-draw range need no type config: the name comes from
            // luck_draw_item_name_<id> and the type line says consumables.
            if (nInfo.nItemTypeID >= CommonDefine.SPECIAL_TYPE_LUCK_DRAW_ITEM_MIN_ID && nInfo.nItemTypeID <= CommonDefine.SPECIAL_TYPE_LUCK_DRAW_ITEM_MAX_ID)
            {
                m_itemIcon.SetData(nInfo.nItemTypeID, 0, 0, false, false, 0, false, true);
                m_labelItemName.text = CConfig.CString.GetStr("luck_draw_item_name_" + nInfo.nItemTypeID);
                m_labelItemType.text = CConfig.CString.FormatStr("comm_item_type", CConfig.CString.GetStr("item_type_consumables"));
            }
            else
            {
                CItemTypeUnitConfig itemTypeData = CConfig.ItemType.GetItemTypeByID(nInfo.nItemTypeID);
                if (itemTypeData != null)
                {
                    m_itemIcon.SetData(nInfo.nItemTypeID, 0, 0, false, false, 0, false, true);
                    m_labelItemName.text = itemTypeData.GetColorName();

                    string strItemType = itemTypeData.GetItemTypeName();
                    string strPosType = itemTypeData.GetPositionName();

                    if (strPosType.Length > 0)
                    {
                        m_labelItemType.text = CConfig.CString.FormatStr("comm_item_type", strItemType + " - " + strPosType);
                    }
                    else
                    {
                        m_labelItemType.text = CConfig.CString.FormatStr("comm_item_type", strItemType);
                    }

                    if (itemTypeData.nPageType == (int)BackpackPage.EquipPage ||
                            itemTypeData.nPageType == (int)BackpackPage.JewelPage || itemTypeData.nPageType == (int)BackpackPage.TreasurePage)
                    {
                        // A temporary item record built from the tip info lets GetItemName and
                        // SetVisualItemData show the requested star, quality and levels for an
                        // item that is not looked up from the player's items.
                        CItemUnitData itemUnitData = new CItemUnitData();
                        itemUnitData.nStar = nInfo.nUpgradeStar;
                        itemUnitData.nQuality = nInfo.nQuality;
                        itemUnitData.nItemTypeID = nInfo.nItemTypeID;
                        // A negative strength level is stored as 0 here, but the unclamped nInfo
                        // value still decides below whether stars and strength are shown.
                        itemUnitData.nStrengthLev = nInfo.nStrengthLev < 0 ? 0 : nInfo.nStrengthLev;
                        itemUnitData.nBreakThroughLev = nInfo.nBreachLev;

                        // Quality is raised to at least the type's nQuery, so a tip with quality 0
                        // for a type whose nQuery is 3 shows quality 3.
                        if (itemUnitData.nQuality < itemTypeData.nQuery)
                        {
                            itemUnitData.nQuality = itemTypeData.nQuery;
                        }

                        m_labelItemName.text = itemUnitData.GetItemName();

                        m_itemIcon.SetVisualItemData(itemUnitData);

                        // A non-negative strength level shows stars on all three pages, and
                        // equipment also swaps the type line for the strength line. Both star
                        // calls show the same count, because nStar was copied from nUpgradeStar.
                        if(nInfo.nStrengthLev >= 0)
                        {
                            if (itemTypeData.nPageType == (int)BackpackPage.EquipPage)
                            {
                                ShowItemStar(itemUnitData.nStar);
                                m_labelItemType.text = string.Empty;
                                m_labelStrengthLevel.text = CConfig.CString.FormatStr("comm_streng_level", nInfo.nStrengthLev);
                            }

                            ShowItemStar(nInfo.nUpgradeStar);
                        }

                        if (itemTypeData.nPageType == (int)BackpackPage.JewelPage || itemTypeData.nPageType == (int)BackpackPage.TreasurePage)
                        {
                            // With a negative strength level, jewel and treasure items show no
                            // stars and get a quality line built from the type's own quality
                            // instead.
                            if (nInfo.nStrengthLev < 0)
                            {
                                string strInfo = CConfig.CString.FormatStr("treasure_quality_title", CStringUtils.GetTreasureQualityName(itemTypeData.quality));
                                m_labelItemQuality.text = strInfo;
                            }
                        }
                    }
                }
                else
                {
                    // A type with no config falls back to CStringUtils' special item name at
                    // quality 0 and a consumables type line.
                    m_itemIcon.SetData(nInfo.nItemTypeID, 0, 0, false, false, 0, false, true);
                    m_labelItemName.text = CStringUtils.GetStringByItemQuality(CStringUtils.GetSpecialItemName(nInfo.nItemTypeID), 0);
                    m_labelItemType.text = CConfig.CString.FormatStr("comm_item_type", CConfig.CString.GetStr("item_type_consumables"));
                }
            }
        }
    }

    /// <summary>
    /// The first nStar sprites get "xx" and the rest "xx2", so for 3, sprites 0 to 2 get "xx". Zero
    /// or less lights none, and above 10 lights all ten.
    /// </summary>
    private void ShowItemStar(int nStar)
    {
        m_goItemStar.SetActive(true);

        for(int i = 0; i < m_starList.Count; ++i)
        {
            m_starList[i].spriteName = i < nStar ? "xx" : "xx2";
        }
    }

    private void CreateUI()
    {
        if(m_itemIcon == null)
        {
            m_itemIcon = base.transform.FindChild("ItemIcon").GetComponent<ItemIconObject>();
        }

        if (m_labelItemName == null)
        {
            m_labelItemName = base.transform.FindChild("txtItemName").GetComponent<UILabel>();
            m_labelItemName.text = string.Empty;
        }

        if (m_labelItemQuality == null)
        {
            m_labelItemQuality = base.transform.FindChild("txtItemQuality").GetComponent<UILabel>();
            m_labelItemQuality.text = string.Empty;
        }

        if (m_labelItemType == null)
        {
            m_labelItemType = base.transform.FindChild("txtItemType").GetComponent<UILabel>();
            m_labelItemType.text = string.Empty;
        }

        if (m_labelStrengthLevel == null)
        {
            m_labelStrengthLevel = base.transform.FindChild("txtStrengthLevel").GetComponent<UILabel>();
            m_labelStrengthLevel.text = string.Empty;
        }

        if(m_goItemStar == null)
        {
            m_goItemStar = base.transform.FindChild("StarList").gameObject;
            m_goItemStar.gameObject.SetActive(false);
        }

        // Runs only while the list is empty, so the ten sprites are added once; each StarN child
        // must exist, or GetComponent is called on a null lookup.
        if(m_starList.Count == 0)
        {
            for (int i = 1; i <= 10; ++i)
            {
                string strStarName = "StarList/Star" + i;
                UISprite nSpr = base.transform.FindChild(strStarName).GetComponent<UISprite>();
                m_starList.Add(nSpr);
            }
        }
    }
}
