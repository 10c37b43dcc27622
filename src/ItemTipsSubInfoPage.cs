/*
 * Renders the text sections of an item tip from CGlobalData.nowShowTipsItemInfo and stacks the
 * visible ones in a scroll view. An owned item is read from player data. Otherwise the type ID
 * drives the display: one ID range is reserved for luck draw items, and for equipment and
 * treasures a temporary item is built from the tip's fields so attribute bonuses can still be
 * computed. The page type decides which sections appear. UpdateDescPosition then lays the active
 * sections out top to bottom and toggles scrolling by their total height.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemTipsSubInfoPage : MonoBehaviour {

    private ItemTipsSubItemInfoObject m_itemInfo;
    /// <summary>
    /// Section objects under the scroll view. Each starts inactive, and UpdateDisplay turns on the
    /// ones that apply.
    /// </summary>
    private ItemTipsSubDescObject m_itemDesc;
    private ItemTipsSubDescObject m_fateDesc;
    private ItemTipsSubDescObject m_equipAttribDesc;
    private ItemTipsSubDescObject m_suitDesc;
    private ItemTipsSubDescObject m_treasureSkillDesc;
    private ItemTipsSubDescObject m_treasureWashDesc;
    private UIScrollView m_scDescView;
    private ExButton m_btnHelp;

    /// <summary>
    /// Total section height below which the description scroll view is disabled; at 350 or more it
    /// scrolls.
    /// </summary>
    private int m_maxScrollViewHeight = 350;

    private void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// Expects nowShowTipsItemInfo to be non-null; the parent panel returns before calling this
    /// when it is null. Sections are only activated here, never deactivated, so this relies on the
    /// inactive state CreateUI sets.
    /// </summary>
    public void UpdateDisplay()
    {
        // The header updates first, whichever branch follows.
        m_itemInfo.UpdateDisplay();
        ItemTipsInfo info = CGlobalData.nowShowTipsItemInfo;
        if (info.nItemID > 0)
        {
            CItemUnitData item = CData.item.GetItemByID(info.nItemID);
            if (item != null)
            {
                CItemTypeUnitConfig typeConfig = CConfig.ItemType.GetItemTypeByID(item.nItemTypeID);
                if (typeConfig != null)
                {
                    // Equipment and both treasure types show computed attribute bonuses instead of
                    // the plain description.
                    if (typeConfig.nPageType == (int)EItemType.Equip ||
                        typeConfig.nPageType == (int)EItemType.Baowu ||
                        typeConfig.nPageType == (int)EItemType.TimeBaowu)
                    {
                        CAttribUnitData attribData = CAttribData.GetEquipAttribData(item);
                        string strEquipAttrDesc = string.Empty;
                        //attribData是加成属性值
                        if (attribData != null)
                        {
                            // The bracketed hex codes are NGUI colour tags and [-] ends a colour.
                            // The text placed between the two colour runs is ' +' for treasures
                            // and a single space for equipment.
                            if (typeConfig.nPageType == (int)EItemType.Baowu || typeConfig.nPageType == (int)EItemType.TimeBaowu)
                            {
                                strEquipAttrDesc = attribData.GetAdditionDesc("[5fd1ff]", Utils.FormatString("[-]", " +", "[e7e7e7]"));
                            }
                            else
                            {
                                strEquipAttrDesc = attribData.GetAdditionDesc("[5fd1ff]", Utils.FormatString("[-]", " ", "[e7e7e7]"));
                            }
                        }
                        else
                        {
                            // Without per-item attribute data, this falls back to the type's base
                            // attribute config. If that is missing too, the section shows an empty
                            // string.
                            CAttribUnitConfig attribConfig = CConfig.Attrib.GetAttrubByID(typeConfig.nAttribTypeID);
                            if (attribConfig != null)
                            {
                                strEquipAttrDesc = attribConfig.GetAdditionDesc("[5fd1ff]", Utils.FormatString("[-]", " ", "[e7e7e7]"), 1, 1, false);
                            }
                            else
                            {
                                strEquipAttrDesc = string.Empty;
                            }
                        }

                        m_equipAttribDesc.gameObject.SetActive(true);
                        m_equipAttribDesc.SetData(strEquipAttrDesc);
                    }
                    else
                    {
                        // Any other page type shows the type description as plain item text.
                        m_itemDesc.gameObject.SetActive(true);
                        m_itemDesc.SetData(typeConfig.strDesc);    
                    }
                    if (typeConfig.nPageType == (int)EItemType.Equip)
                    {
                        // Set bonus lines are built from the type ID and the tip's
                        // nActiveSuitCount. A null list leaves the section hidden.
                        List<string> suitList = Utils.GetSuitAttribDesc(typeConfig.nID, info.nActiveSuitCount);
                        if (suitList != null)
                        {
                            string strSuitDesc = Utils.StringListToString(suitList, "\n");
                            m_suitDesc.gameObject.SetActive(true);
                            m_suitDesc.SetData(strSuitDesc);
                        }
                    }

                    if (typeConfig.nPageType == (int)EItemType.Baowu || typeConfig.nPageType == (int)EItemType.TimeBaowu)
                    {
                        // The wash section is always shown for owned treasures. An empty wash
                        // string is replaced by the text keyed comm_key_no.
                        m_treasureWashDesc.gameObject.SetActive(true);
                        string strWashList = item.GetWashAttribs();
                        if (strWashList.Length > 0)
                        {
                            m_treasureWashDesc.SetData(item.GetWashAttribs());    
                        }
                        else
                        {
                            m_treasureWashDesc.SetData(CConfig.CString.GetStr("comm_key_no"));   
                        }

                        // Skill text needs three lookups in a row: the upgrade config by type ID
                        // and current star, then the skill, then the skill effect. It appears only
                        // if every lookup resolves and the skill ID is positive.
                        CTreasureUpgradeUnitConfig upgradeConfig = CConfig.TreasureUpgrade.GetConfigByInfo(typeConfig.nID, item.nStar);
                        //显示天赋
                        if (upgradeConfig != null && upgradeConfig.nSkillID > 0)
                        {
                            CWuSkillUnitConfig wuSkillConfig = CConfig.Skill.GetWuSkillData(upgradeConfig.nSkillID);
                            if (wuSkillConfig != null)
                            {
                                CWuSkillEffectUnitConfig wuSkillEffectConfig = CConfig.SkillEffect.GetWuSkillEffectData(wuSkillConfig.nWuSkillEffectID);
                                if (wuSkillEffectConfig != null)
                                {
                                    m_treasureSkillDesc.gameObject.SetActive(true);
                                    m_treasureSkillDesc.SetData(wuSkillEffectConfig.strDes);
                                }
                            }
                        }
                        //显示天命
                        if ((typeConfig.strDesc.Length > 0) && (typeConfig.strDesc != "0"))
                        {
                            // Reached only when the type description is non-empty and not "0". For
                            // treasures, the type description appears here instead of in the item
                            // description section.
                            m_fateDesc.gameObject.SetActive(true);
                            m_fateDesc.SetData(typeConfig.strDesc);
                        }
                    }
                }
            }
        }
        else if (info.nItemTypeID > 0)
        {
            // Type IDs in the luck draw range bypass the type config. Their text is read by
            // appending the ID to luck_draw_item_desc_, so ID n reads key luck_draw_item_desc_n.
            if (info.nItemTypeID >= CommonDefine.SPECIAL_TYPE_LUCK_DRAW_ITEM_MIN_ID && info.nItemTypeID <= CommonDefine.SPECIAL_TYPE_LUCK_DRAW_ITEM_MAX_ID)
            {
                m_itemDesc.gameObject.SetActive(true);
                m_itemDesc.SetData(CConfig.CString.GetStr("luck_draw_item_desc_" + info.nItemTypeID));
            }
            else
            {
                CItemUnitData tempItem = null;
                CItemTypeUnitConfig typeConfig = CConfig.ItemType.GetItemTypeByID(info.nItemTypeID);
                if (typeConfig != null)
                {
                    if (typeConfig.nPageType == (int)EItemType.Equip ||
                        typeConfig.nPageType == (int)EItemType.Baowu ||
                        typeConfig.nPageType == (int)EItemType.TimeBaowu)
                    {
                        // The player does not own this item, so a temporary item is filled from
                        // the tip's star, quality, strength, breakthrough and refine fields. It
                        // feeds the same attribute calculation used for owned items.
                        tempItem = new CItemUnitData();

                        tempItem.nStar = info.nUpgradeStar;
                        tempItem.nQuality = info.nQuality;
                        tempItem.nItemTypeID = info.nItemTypeID;
                        // A negative strength level is stored as 0 here, but the raw value is
                        // checked again below to decide on the wash section. For example, -1
                        // yields level 0 and no wash section.
                        tempItem.nStrengthLev = info.nStrengthLev < 0 ? 0 : info.nStrengthLev;
                        tempItem.nBreakThroughLev = info.nBreachLev;
                        tempItem.nRefineCnt = info.nRefineCnt;
                        tempItem.nRefineAttribType_1 = info.nRefineAttribType_1;
                        tempItem.nRefineAttribValue_1 = info.nRefineAttribValue_1;
                        tempItem.nRefineAttribType_2 = info.nRefineAttribType_2;
                        tempItem.nRefineAttribValue_2 = info.nRefineAttribValue_2;
                        tempItem.nRefineAttribType_3 = info.nRefineAttribType_3;
                        tempItem.nRefineAttribValue_3 = info.nRefineAttribValue_3;
                        tempItem.nRefineAttribType_4 = info.nRefineAttribType_4;
                        tempItem.nRefineAttribValue_4 = info.nRefineAttribValue_4;
                        tempItem.nRefineAttribType_5 = info.nRefineAttribType_5;
                        tempItem.nRefineAttribValue_5 = info.nRefineAttribValue_5;

                        CAttribUnitData attribData = CAttribData.GetEquipAttribData(tempItem);
                        string strEquipAttrDesc = string.Empty;
                        //attribData是加成属性值
                        if (typeConfig.nPageType == (int)EItemType.Baowu || typeConfig.nPageType == (int)EItemType.TimeBaowu)
                        {
                            strEquipAttrDesc = attribData.GetAdditionDesc("[5fd1ff]", Utils.FormatString("[-]", " +", "[e7e7e7]"));
                        }
                        else
                        {
                            strEquipAttrDesc = attribData.GetAdditionDesc("[5fd1ff]", Utils.FormatString("[-]", " ", "[e7e7e7]"));
                        }

                        m_equipAttribDesc.gameObject.SetActive(true);
                        m_equipAttribDesc.SetData(strEquipAttrDesc);
                    }
                    else
                    {
                        m_itemDesc.gameObject.SetActive(true);
                        m_itemDesc.SetData(typeConfig.strDesc);    
                    }
                    
                    if (typeConfig.nPageType == (int)EItemType.Equip)
                    {
                        List<string> suitList = Utils.GetSuitAttribDesc(typeConfig.nID, info.nActiveSuitCount);
                        if (suitList != null)
                        {
                            string strSuitDesc = Utils.StringListToString(suitList, "\n");
                            m_suitDesc.gameObject.SetActive(true);
                            m_suitDesc.SetData(strSuitDesc);
                        }
                    }

                    if (typeConfig.nPageType == (int)EItemType.Baowu || typeConfig.nPageType == (int)EItemType.TimeBaowu)
                    {
                        // For treasure types, tempItem is always set at this point, since they
                        // also passed the check that created it.
                        if (tempItem != null)
                        {
                            //没有强化的不显示洗炼属性
                            if (info.nStrengthLev >= 0)
                            {
                                m_treasureWashDesc.gameObject.SetActive(true);
                                // For an item the player does not own, the tip's nGoldHeart value
                                // is passed into the wash text.
                                string strWashList = tempItem.GetWashAttribs(info.nGoldHeart);
                                if (strWashList.Length > 0)
                                {
                                    m_treasureWashDesc.SetData(strWashList);    
                                }
                                else
                                {
                                    m_treasureWashDesc.SetData(CConfig.CString.GetStr("comm_key_no"));   
                                }    
                            }
                        
                        }

                        // Unlike the owned branch, the star comes from the tip's nUpgradeStar
                        // rather than from an item record.
                        CTreasureUpgradeUnitConfig upgradeConfig = CConfig.TreasureUpgrade.GetConfigByInfo(typeConfig.nID, info.nUpgradeStar);
                        //显示天赋
                        if (upgradeConfig != null && upgradeConfig.nSkillID > 0)
                        {
                            CWuSkillUnitConfig wuSkillConfig = CConfig.Skill.GetWuSkillData(upgradeConfig.nSkillID);
                            if (wuSkillConfig != null)
                            {
                                CWuSkillEffectUnitConfig wuSkillEffectConfig = CConfig.SkillEffect.GetWuSkillEffectData(wuSkillConfig.nWuSkillEffectID);
                                if (wuSkillEffectConfig != null)
                                {
                                    m_treasureSkillDesc.gameObject.SetActive(true);
                                    m_treasureSkillDesc.SetData(wuSkillEffectConfig.strDes);
                                }
                            }
                        }
                        //显示天命
                        if ((typeConfig.strDesc.Length > 0) && (typeConfig.strDesc != "0"))
                        {
                            m_fateDesc.gameObject.SetActive(true);
                            m_fateDesc.SetData(typeConfig.strDesc);
                        }
                    }
                }
                else
                {
                    // With no type config, the text comes from CStringUtils.GetSpecialItemDesc for
                    // the type ID.
                    m_itemDesc.gameObject.SetActive(true);
                    m_itemDesc.SetData(CStringUtils.GetSpecialItemDesc(info.nItemTypeID)); 
                }
            }
        }
       
        // Runs on every path. If no section was activated, the total height is 0 and scrolling
        // ends up disabled.
        UpdateDescPosition();
    }

    private void UpdateDescPosition()
    {
        // The item description's position anchors the stack even when that section is hidden, so
        // the first visible section always starts there.
        Vector3 initPos = m_itemDesc.transform.localPosition;

        // This order fixes the visual order: item description, attributes, wash, skill, set bonus,
        // fate.
        List<ItemTipsSubDescObject> showObjList = new List<ItemTipsSubDescObject>();
        if (m_itemDesc.gameObject.activeSelf)
        {
            showObjList.Add(m_itemDesc);        
        }
        if (m_equipAttribDesc.gameObject.activeSelf)
        {
            showObjList.Add(m_equipAttribDesc);
        }
        if (m_treasureWashDesc.gameObject.activeSelf)
        {
            showObjList.Add(m_treasureWashDesc);
        }
        if (m_treasureSkillDesc.gameObject.activeSelf)
        {
            showObjList.Add(m_treasureSkillDesc);
        }
        if (m_suitDesc.gameObject.activeSelf)
        {
            showObjList.Add(m_suitDesc);
        }
        if (m_fateDesc.gameObject.activeSelf)
        {
            showObjList.Add(m_fateDesc);
        }

        int sumHeight = 0;
        // Each section sits below the sum of the heights above it. Heights 80, 120 and 200 give y
        // offsets 0, -80 and -200 and a total of 400, which reaches 350 and enables scrolling.
        for (int i = 0; i < showObjList.Count; i++)
        {
            showObjList[i].transform.localPosition = initPos + new Vector3(0, -sumHeight, 0);
            sumHeight += showObjList[i].objHeight;
        }
        if (sumHeight < m_maxScrollViewHeight)
        {
            m_scDescView.enabled = false;   
        }
        else
        {
            m_scDescView.enabled = true;   
        }
    }

    /// <summary>
    /// Each lookup runs only while its field is null and hides its section, so later calls change
    /// nothing. The help button also starts hidden.
    /// </summary>
    private void CreateUI()
    {
        if (m_itemInfo == null)
        {
            m_itemInfo = transform.FindChild("ItemInfo").GetComponent<ItemTipsSubItemInfoObject>();    
        }
        if (m_scDescView == null)
        {
            m_scDescView = transform.FindChild("Scroll View").GetComponent<UIScrollView>();    
        }
        if (m_itemDesc == null)
        {
            m_itemDesc = transform.FindChild("Scroll View/ItemDesc").GetComponent<ItemTipsSubDescObject>();
            m_itemDesc.gameObject.SetActive(false);    
        }
        if (m_fateDesc == null)
        {
            m_fateDesc = transform.FindChild("Scroll View/FateDesc").GetComponent<ItemTipsSubDescObject>();
            m_fateDesc.gameObject.SetActive(false);    
        }
        if (m_equipAttribDesc == null)
        {
            m_equipAttribDesc = transform.FindChild("Scroll View/EquipAttrib").GetComponent<ItemTipsSubDescObject>();
            m_equipAttribDesc.gameObject.SetActive(false);    
        }
        if (m_suitDesc == null)
        {
            m_suitDesc = transform.FindChild("Scroll View/SuitDesc").GetComponent<ItemTipsSubDescObject>();
            m_suitDesc.gameObject.SetActive(false);    
        }
        if (m_treasureSkillDesc == null)
        {
            m_treasureSkillDesc = transform.FindChild("Scroll View/TreasureSkillDesc").GetComponent<ItemTipsSubDescObject>();
            m_treasureSkillDesc.gameObject.SetActive(false);    
        }
        if (m_treasureWashDesc == null)
        {
            m_treasureWashDesc = transform.FindChild("Scroll View/TreasureWashDesc").GetComponent<ItemTipsSubDescObject>();
            m_treasureWashDesc.gameObject.SetActive(false);    
        }

        if (m_btnHelp == null)
        {
            m_btnHelp = transform.FindChild("btnHelp").GetComponent<ExButton>();
            m_btnHelp.onClick.Add(new EventDelegate(OnBtnHelpClickEvent));
            m_btnHelp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sends the same event as the help page's close button; the parent panel handles it by closing
    /// the popup.
    /// </summary>
    private void OnBtnHelpClickEvent()
    {
        EventDispatcher.GameWorld.DispatchEvent("strItemTipChangeHelpPageVisible");
    }
}
