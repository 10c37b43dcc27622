/*
 * Shows another player's equipment and treasure slots and opens an item tips panel when a slot is
 * clicked. CreateUI binds the slot components once, giving the seven equipment slots position
 * indexes 1 to 7 and the four treasure slots 8 to 11. It runs from both Awake and UpdateDisplay,
 * so the lists exist whichever comes first. UpdateDisplay pushes each slot's data from the role by
 * position index and records the equipped item types, which the equipment click handler later uses
 * to count suit pieces.
 */
using System.Collections.Generic;
using UnityEngine;

public class OtherPlayerSubEquipListPanel : MonoBehaviour
{
	/// <summary>
	/// Slot lists filled by CreateUI; a non-zero count is what stops later CreateUI calls from
	/// binding the slots again.
	/// </summary>
	private List<UIEquipmentItem> m_roleEquipList = new List<UIEquipmentItem>();

	private List<UITreasureItemObject> m_roleZYList = new List<UITreasureItemObject>();

    // 保存当前查看对象的装备类型列表
    private List<int> m_saveEQTypeList = new List<int>();

    private void Awake()
	{
		CreateUI();
	}

	/// <summary>
	/// A null role returns after CreateUI, leaving the slot contents and the saved type list from
	/// the previous role in place.
	/// </summary>
	public void UpdateDisplay(COtherPlayerRoleUnitData roleData)
	{
        CreateUI();

        if (null == roleData)
            return;

        // Rebuilt on every update. Only positions that return data add a type ID, so empty slots
        // don't count, and a type worn in two slots appears twice.
        m_saveEQTypeList.Clear();
        for (int i = 0; i < m_roleEquipList.Count; ++ i)
        {
            COtherPlayerRoleEQUnitData equipData = roleData.GetEQDataByPos(m_roleEquipList[i].posIndex);
            if(equipData != null)
            {
                m_saveEQTypeList.Add(equipData.nItemTypeID);
            }
    		// Every slot is given its lookup result, including null for an empty position.
    		m_roleEquipList[i].SetOtherPlayerEquipData(equipData);
        }
		
		for (int i = 0; i < m_roleZYList.Count; ++ i)
		{
	        m_roleZYList[i].SetOtherPlayerEquipData(roleData.GetEQDataByPos(m_roleZYList[i].posIndex));
		}
	}

	public void ClearSelect()
	{
		foreach (var item in m_roleEquipList)
        {
            item.isSelect = false;
        }
		
		foreach (var item in m_roleZYList)
        {
            item.isSelect = false;
        }
	}
	
	private void CreateUI()
	{
        // The count guard keeps repeated calls from adding duplicate entries or click handlers. A
        // slot whose child has no UIEquipmentItem is skipped, which leaves the list shorter than
        // seven.
        if (m_roleEquipList.Count == 0)
        {
            for (int i = 1; i <= 7; ++i)
            {
                string path = "EquipInfo/EquipmentItem" + i;
                UIEquipmentItem item = transform.FindChild(path).GetComponent<UIEquipmentItem>();
                if (item != null)
                {
                    // Equipment slot i gets position index i, the key later passed to
                    // GetEQDataByPos.
                    if (i == 1) { item.posIndex = 1; }
                    if (i == 2) { item.posIndex = 2; }
                    if (i == 3) { item.posIndex = 3; }
                    if (i == 4) { item.posIndex = 4; }
                    if (i == 5) { item.posIndex = 5; }
                    if (i == 6) { item.posIndex = 6; }
                    if (i == 7) { item.posIndex = 7; }
                    UIEventListener.Get(item.gameObject).onClick = OnClickEquipmentEvent;
                    m_roleEquipList.Add(item);
                }
            }
		}

        if (m_roleZYList.Count == 0)
        {
            for (int i = 1; i <= 4; ++i)
            {
                string path = "RoleTreasures/SoulIcon_" + i;
                UITreasureItemObject item = transform.FindChild(path).GetComponent<UITreasureItemObject>();
                if (item != null)
                {
                    // Treasure slots continue the numbering after the equipment slots, so icon 1
                    // maps to position 8 and icon 4 to position 11.
                    if (i == 1) { item.posIndex = 8; }
                    if (i == 2) { item.posIndex = 9; }
                    if (i == 3) { item.posIndex = 10; }
                    if (i == 4) { item.posIndex = 11; }
                    UIEventListener.Get(item.gameObject).onClick = OnClickZYItemEvent;
                    m_roleZYList.Add(item);
                }
            }
		}
	}

	private void OnClickEquipmentEvent(GameObject go)
	{
		UIEquipmentItem target = go.GetComponent<UIEquipmentItem>();
		if (target != null)
		{
            // Selection is exclusive: the clicked slot is marked and every other equipment slot is
            // unmarked.
            for (int i = 0; i < m_roleEquipList.Count; ++i )
            {
                if (target == m_roleEquipList[i])
                {
                    m_roleEquipList[i].isSelect = true;
                }
                else
                {
                    m_roleEquipList[i].isSelect = false;
                }
            }

            COtherPlayerRoleEQUnitData equipData = target.GetOtherPlayerEquipData();
            if(null != equipData)
            {
                // Counts suit pieces against the types saved by the last UpdateDisplay; before any
                // update that list is empty.
                int nSuitAmount = CConfig.SuitType.GetAmountBySuit(equipData.nItemTypeID, m_saveEQTypeList);

                ItemTipsInfo itemTips = new ItemTipsInfo(0L, equipData.nItemTypeID, 0, equipData.nStrengthLev,
                    equipData.nStar, equipData.nBreachLev, equipData.nQuality, nSuitAmount);
                CUIPanelContral.ShowItemInfoTipsPanel(itemTips, false, false, true);
            }
		}
	}
		
	private void OnClickZYItemEvent(GameObject go)
	{
        UITreasureItemObject target = go.GetComponent<UITreasureItemObject>();
		if (target != null)
		{
            for (int i = 0; i < m_roleZYList.Count; ++i )
            {
                if (target == m_roleZYList[i])
                {
                    m_roleZYList[i].isSelect = true;
                }
                else
                {
                    m_roleZYList[i].isSelect = false;
                }
            }

            COtherPlayerRoleEQUnitData equipData = target.GetOtherPlayerEquipData();
			if (null != equipData)
			{
                // Treasure tips always pass a suit amount of 1. Refine attributes and nGoldHeart
                // are added only when the item reports IsTreasure.
                ItemTipsInfo itemTips = new ItemTipsInfo(0L, equipData.nItemTypeID, 0, equipData.nStrengthLev,
                    equipData.nStar, equipData.nBreachLev, equipData.nQuality, 1);
                if(equipData.IsTreasure())
                {
                    itemTips.nRefineCnt = equipData.nRefineCnt;
                    itemTips.nRefineAttribType_1 = equipData.nRefineAttribType_1;
                    itemTips.nRefineAttribValue_1 = equipData.nRefineAttribValue_1;
                    itemTips.nRefineAttribType_2 = equipData.nRefineAttribType_2;
                    itemTips.nRefineAttribValue_2 = equipData.nRefineAttribValue_2;
                    itemTips.nRefineAttribType_3 = equipData.nRefineAttribType_3;
                    itemTips.nRefineAttribValue_3 = equipData.nRefineAttribValue_3;
                    itemTips.nRefineAttribType_4 = equipData.nRefineAttribType_4;
                    itemTips.nRefineAttribValue_4 = equipData.nRefineAttribValue_4;
                    itemTips.nRefineAttribType_5 = equipData.nRefineAttribType_5;
                    itemTips.nRefineAttribValue_5 = equipData.nRefineAttribValue_5;
                    // nGoldHeart is read from the globally stored player being viewed, not from
                    // this panel's role data, so that global must refer to the same player.
                    itemTips.nGoldHeart = CGlobalData.nowDisplayOtherPlayer.nGoldHeart;
                }
                CUIPanelContral.ShowItemInfoTipsPanel(itemTips, false, false, true);
			}
		}
	}
}
