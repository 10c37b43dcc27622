/*
 * One compose slot: it holds at most one item and shows either an empty sprite or that item's icon
 * and quality frame. Clicking a filled slot empties it and reports the removed item's ID with
 * "EquipDelComposeChild".
 */
using UnityEngine;

public class EquipPanelComposeContainerChild : MonoBehaviour
{
	private ItemIconObject m_itemscriptEquip;
	private GameObject m_goNothing;
	private GameObject m_goEquipIcon;
	private GameObject m_goEquipQualityFrame;

	/// <summary>
	/// Null means the slot is empty; EquipPanelComposeContainer reads it through
	/// GetComposeEquipData to judge fullness and quality.
	/// </summary>
	private CItemUnitData m_dataEquip = null;

    //初始化
	private void Awake()
	{
		m_itemscriptEquip = transform.GetComponent<ItemIconObject>() as ItemIconObject;
		m_goNothing = transform.FindChild("UnSprite").gameObject;
		m_goEquipIcon = transform.FindChild("icon").gameObject;
		m_goEquipQualityFrame = transform.FindChild("sprQuery").gameObject;

		UIEventListener.Get(gameObject).onClick = OnClickComposeChild;
	}

	//当组件被销毁时
	private void OnDestroy()
	{
	}

	//初始化子节点数据
	public void InitComposeChild()
	{
		m_goNothing.SetActive(true);
		m_goEquipIcon.SetActive(false);
		m_goEquipQualityFrame.SetActive(false);
		m_dataEquip = null;
	}

	//获取子节点内的数据
	public CItemUnitData GetComposeEquipData()
	{
		return m_dataEquip;
	}

	//设置子节点内的数据
	public void SetComposeChildData(CItemUnitData dataEquip)
	{
		// Passing null empties the slot, the same as InitComposeChild.
		if (dataEquip != null)
		{
			m_goNothing.SetActive(false);
			m_goEquipIcon.SetActive(true);
			m_goEquipQualityFrame.SetActive(true);
			m_itemscriptEquip.SetData(dataEquip.nItemTypeID, dataEquip.nItemID, 0);
			m_dataEquip = dataEquip;
		}
		else
			InitComposeChild();
	}

	//点击子节点触发的事件
	private void OnClickComposeChild(GameObject go)
	{
		if (m_dataEquip != null)
		{
			long lDataID = m_dataEquip.nItemID;
			// An item with ID 0 stays in place and nothing is sent.
			if (m_dataEquip.nItemID != 0)
			{
				InitComposeChild();
				EventDispatcher.GameWorld.DispatchEvent("EquipDelComposeChild", lDataID);
			}
		}
	}
}
