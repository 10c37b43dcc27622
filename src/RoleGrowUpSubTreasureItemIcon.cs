/*
 * Shows one equipment slot of the currently selected role. posIndex must be set before SetData,
 * because SetData uses it to find the item in that slot and whether the role can equip there. An
 * unlocked empty slot shows an add mark when usable. An occupied slot shows a flag when its item
 * can be star-upgraded or changed, and a locked slot shows only the unlock tip. Other players'
 * equipment goes straight to the underlying UITreasureItemObject.
 */
using UnityEngine;

public class RoleGrowUpSubTreasureItemIcon : MonoBehaviour
{
    private UITreasureItemObject                    m_iconTreasure;
    private UILabel                                 m_labelUnlocked;
    private GameObject                              m_goAddFlag;
    private GameObject                              m_goEquipFlag;
    //=====================================================
    private int                                     m_posIndex = 0;

    void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// 设置道具数据
    /// </summary>
    /// <param name="nZYItemTypeID">针引道具TypeID</param>
    /// <param name="isUnLocked">是否已解锁</param>
    /// <param name="nZYItemID">针引道具ID</param>
    public void SetData(int nZYItemTypeID, bool isUnLocked, long nZYItemID = 0, int nUnLockStar = 0)
    {
        CreateUI();
        // The icon is filled first; below, it is cleared again when the slot is empty but usable.
        m_iconTreasure.SetData(nZYItemTypeID, nZYItemID);
        if (isUnLocked)
        {
            m_labelUnlocked.gameObject.SetActive(false);
        }
        else
        {
            m_labelUnlocked.gameObject.SetActive(true);
            m_labelUnlocked.text = CConfig.CString.FormatStr("treasure_unlocked_title", nUnLockStar);
        }
        // Both flags are reset on every call, so only the unlocked branch below can show them.
        m_goAddFlag.SetActive(false);
        m_goEquipFlag.SetActive(false);
        // Slot state is read only for unlocked slots; a locked slot shows just the unlock tip.
        if (isUnLocked)
        {
            CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
            if (roleData != null)
            {
                CItemUnitData itemData = CData.item.GetRoleEqumentByPos(CGlobalData.nowSelectRoleID, posIndex);
                if (itemData == null) //位置为空
                {
                    bool isCanUseEquipment = roleData.IsCanUseEquipment(posIndex);
                    if (isCanUseEquipment)
                    {
                        m_iconTreasure.ClearDisplay();
                    }
                    // For an empty slot the role cannot use, the add mark stays hidden and the
                    // icon keeps the type set above.
                    m_goAddFlag.SetActive(isCanUseEquipment);
                }
                else
                {
                    //判断是否可以进阶
                    if (itemData.IsCanUpgradeStar() || itemData.IsCanChange())
                    {
                        //有进阶显示红点
                        m_goEquipFlag.SetActive(true);
                    }
                    else
                    {
                        // Without a possible star upgrade or change the flag stays off, and for an
                        // occupied slot the add mark is never shown.
                        m_goEquipFlag.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置其他玩家道具数据
    /// </summary>
    /// <param name="eqData">装备数据</param>
    public void SetOtherPlayerEquipData(COtherPlayerRoleEQUnitData eqData)
    {
        CreateUI();
        m_iconTreasure.SetOtherPlayerEquipData(eqData);
    }
    /// <summary>
    /// 获取其他玩家道具装备数据
    /// </summary>
    /// <returns></returns>
    public COtherPlayerRoleEQUnitData GetOtherPlayerEquipData()
    {
        return m_iconTreasure.GetOtherPlayerEquipData();
    }

    public void ClearDisplay()
    {
        CreateUI();
        m_iconTreasure.ClearDisplay();
        m_labelUnlocked.gameObject.SetActive(false);
        m_goAddFlag.SetActive(false);
        m_goEquipFlag.SetActive(false);
    }

    /// <summary>
    /// 获取道具ID
    /// </summary>
    /// <returns></returns>
    public long GetItemID()
    {
        CreateUI();
        return m_iconTreasure.GetItemID();
    }

    public bool isSelect
    {
        set
        {
            CreateUI();
            m_iconTreasure.isSelect = value;
        }
    }

    /// <summary>
    /// Enables or disables the BoxCollider that NGUI needs for input on this object. Nothing
    /// happens if there is no collider.
    /// </summary>
    public bool isEnabled
    {
        set
        {
            BoxCollider boxItem = gameObject.GetComponent<BoxCollider>();
            if (boxItem != null)
            {
                boxItem.enabled = value;
            }
        }
    }

	public int posIndex
	{
		set
		{
			m_posIndex = value;
		}
		get
		{
			return m_posIndex;
		}
	}

    void CreateUI()
    {
        if (m_iconTreasure == null)
        {
            // Taken from this same GameObject, not a child.
            m_iconTreasure = gameObject.GetComponent<UITreasureItemObject>();
        }
        if (m_labelUnlocked == null)
        {
            m_labelUnlocked = transform.FindChild("txtLocked").GetComponent<UILabel>();
            m_labelUnlocked.text = string.Empty;
            m_labelUnlocked.gameObject.SetActive(false);
        }
        if (m_goAddFlag == null)
        {
            m_goAddFlag = transform.FindChild("sprADD").gameObject;
            m_goAddFlag.SetActive(false);
        }
        if (m_goEquipFlag == null)
        {
            m_goEquipFlag = transform.FindChild("sprFlag").gameObject;
            m_goEquipFlag.SetActive(false);
        }
    }

}
