/*
 * Drives one row of an equipment list: the row's child widget references are found once, filled
 * from a CItemUnitData item and an integer display mode, and a click on the row sends that item
 * out through the global event dispatcher. Most entry points call CreateUI first, guarded by
 * m_bCreateUI, so the row works whether a caller reaches it before or after Awake. Mode 0 shows
 * strength level and stars, mode 1 hides them, and mode 2 shows a fragment count against a
 * formula's material amount. The level, star and fragment update methods later replace the stored
 * item in place.
 */
using UnityEngine;

public class EquipLeftChild : MonoBehaviour
{
	private ItemIconObject m_scriptItem;
	private UILabel m_labelEquipName;
	private UILabel m_labelEquipLev;
	/// <summary>
	/// Fixed at five entries; CreateUI fills them from the children Star0 to Star4, and
	/// SetEquipStar loops over this length.
	/// </summary>
	private UISprite[] m_listStarSprite = new UISprite[5];
	private UIRoleIconObject m_scriptRole;
	private GameObject m_goMutipleChoose;
	private GameObject m_goMutipleChooseTick;
	private GameObject m_goChooseLight;
	private int m_iIndex;
	private CItemUnitData m_dataEquip;
	private GameObject m_goEquip;
	private int m_iModel;
	private UILabel m_labelFragment;
	private GameObject m_goSprLine;
	/// <summary>
	/// Set at the start of CreateUI, so the lazy-creation checks throughout the class run the child
	/// lookups only once.
	/// </summary>
	private bool m_bCreateUI;

	void Awake()
	{
		// Skipped when a caller used a public setter before Awake, because that setter already
		// built the references.
		if (!m_bCreateUI)
		{
			CreateUI();
		}
	}

	/// <summary>
	/// 创建UI
	/// </summary>
	private void CreateUI()
	{
		m_bCreateUI = true;
		m_scriptItem = transform.FindChild("Item").GetComponent<ItemIconObject>();
		m_labelEquipName = transform.FindChild("NameLabel").GetComponent<UILabel>();
		m_labelEquipLev = transform.FindChild("Equip/EquipLevLabel").GetComponent<UILabel>();
		for (int i = 0; i < 5; i++)
		{
			m_listStarSprite[i] = transform.FindChild("Equip/Star/Star" + i).GetComponent<UISprite>();
		}
		m_scriptRole = transform.FindChild("Equip/UIRoleIconObject").GetComponent<UIRoleIconObject>();
		m_goMutipleChoose = transform.FindChild("MutipleChooseSprite").gameObject;
		m_goMutipleChooseTick = m_goMutipleChoose.transform.FindChild("TickSprite").gameObject;
		m_goChooseLight = transform.FindChild("LightSprite").gameObject;
		m_goEquip = transform.FindChild("Equip").gameObject;
		m_labelFragment = transform.FindChild("FragmentLabel").GetComponent<UILabel>();
		m_goSprLine = transform.FindChild("sprLine").gameObject;
		// The separator starts hidden; only the showEndLine setter turns it on.
		m_goSprLine.SetActive(false);

		// Only clicks on the row's own object are routed to OnClickEquipLeftChild.
		UIEventListener.Get(gameObject).onClick = OnClickEquipLeftChild;
	}

	/// <summary>
	/// 销毁
	/// </summary>
	void OnDestroy()
	{
	}

	/// <summary>
	/// 设置子数据
	/// </summary>
	public void SetChildData(int iIndex, CItemUnitData dataEquip, int iModel)
	{
		if (!m_bCreateUI)
		{
			CreateUI();
		}
		// A null item or an unknown item type leaves every field and widget untouched, so the row
		// keeps showing its previous item.
		if (dataEquip == null)
		{
			return;
		}
		CItemTypeUnitConfig configEquip = CConfig.ItemType.GetItemTypeByID(dataEquip.nItemTypeID);
		if (configEquip == null)
		{
			return;
		}
		m_iIndex = iIndex;
		m_dataEquip = dataEquip;
		m_iModel = iModel;
		m_labelEquipName.text = CStringUtils.GetStringByItemQuality(configEquip.strName, dataEquip.nQuality);
		m_scriptItem.SetData(dataEquip.nItemTypeID, dataEquip.nItemID);
		// iModel picks the layout; any value other than 0, 1 or 2 updates only the name and icon
		// before the common hides at the end.
		if (iModel == 1)
		{
			m_goEquip.SetActive(false);
			m_labelFragment.gameObject.SetActive(false);
            
		}
		else if (iModel == 0)
		{
			m_goEquip.SetActive(true);
			// SetEquipLev and SetEquipStar read m_dataEquip and m_iModel, so those fields must be
			// assigned above before these calls.
			SetEquipLev();
			SetEquipStar();
			if (dataEquip.nSaverID == 0)
			{
				m_scriptRole.gameObject.SetActive(false);
			}
			else
			{
				m_scriptRole.gameObject.SetActive(true);
				m_scriptRole.roleID = dataEquip.nSaverID;
			}
			m_labelFragment.gameObject.SetActive(false);
		}
		else if (iModel == 2)
		{
			m_goEquip.SetActive(false);
			m_labelFragment.gameObject.SetActive(true);
			// The fragment count is compared with the first material amount of the formula whose
			// ID is the item type's nSuitTypeID; with no such formula the label is hidden again.
			CFormulaTypeUnitConfig formulaConfig = CConfig.FormulaType.GetFormulaTypeUnitConfig(configEquip.nSuitTypeID) as CFormulaTypeUnitConfig;
			if (formulaConfig == null)
			{
				m_labelFragment.gameObject.SetActive(false);
			}
			else
			{
				m_labelFragment.gameObject.SetActive(true);
				m_labelFragment.text = CConfig.CString.FormatStr("equip_fragment_compose_label", "[ff3131]", dataEquip.nAmount, formulaConfig.nMaterialAmount_1);
			}
		}
		// These hides run for every mode after the branches, so the row leaves here with the role
		// icon, multi-choice box and highlight all off; only ChooseLeftStatusHero turns the role
		// icon back on.
		m_scriptRole.gameObject.SetActive(false);
		m_goMutipleChoose.SetActive(false);
		m_goChooseLight.SetActive(false);
	}

	/// <summary>
	/// 显示线
	/// </summary>
	public bool showEndLine
	{
		set
		{
			if (!m_bCreateUI)
			{
				CreateUI();
			}
			// Write-only property: there is no getter to read the line's state back.
			m_goSprLine.SetActive(value);
		}
	}

	/// <summary>
	/// 显示设置选中光
	/// </summary>
	public void ShowChooseLight()
	{
		if (!m_bCreateUI)
		{
			CreateUI();
		}
		m_goChooseLight.SetActive(true);
	}

	/// <summary>
	/// 隐藏设置选中光
	/// </summary>
	public void HideChooseLight()
	{
		m_goChooseLight.SetActive(false);
	}

	/// <summary>
	/// 切换成标准选择状态
	/// </summary>
	public void ChooseLeftStatusHero()
	{
		if (!m_bCreateUI)
		{
			CreateUI();
		}
		// With no item assigned yet, nothing changes, including the multi-choice box.
		if(m_dataEquip != null)
		{
			if (m_dataEquip.nSaverID == 0)
			{
				m_scriptRole.gameObject.SetActive(false);
			}
			else
			{
				m_scriptRole.gameObject.SetActive(true);
			}
            m_goMutipleChoose.SetActive(false);
		}
	}

	/// <summary>
	/// 切换多选状态
	/// </summary>
	public void ChooseLeftStatusMutiple()
	{
		if (!m_bCreateUI)
		{
			CreateUI();
		}
		m_scriptRole.gameObject.SetActive(false);
		m_goMutipleChoose.SetActive(true);
		// Entering multi-choice always starts unticked; SetMutipleTickStatus sets the tick
		// afterwards.
		m_goMutipleChooseTick.SetActive(false);
	}
	
	/// <summary>
	/// 点击事件
	/// </summary>
	/// <param name="go"></param>
	private void OnClickEquipLeftChild(GameObject go)
	{
		// In mode 1 a row whose tick is showing ignores clicks; in the other modes the tick is not
		// checked.
		if (m_iModel == 1)
		{
			if (m_goMutipleChooseTick.activeSelf)
			{
				return;
			}
		}
		// Listeners receive m_dataEquip, which is null if SetChildData never accepted an item.
		EventDispatcher.GameWorld.DispatchEvent("EquipClickEquipLeftChild", m_dataEquip);
	}

    /// <summary>
    /// 设置等级
    /// </summary>
    public void ChangeEquipLev(CItemUnitData dataEquip)
    {
        // The new data replaces the stored item before the label is rebuilt, so later clicks and
        // GetEquipID also see it.
        m_dataEquip = dataEquip;
        SetEquipLev();
    }

    /// <summary>
    /// 改变星星
    /// </summary>
    /// <param name="dataEquip"></param>
    public void ChangeEquipStar(CItemUnitData dataEquip)
    {
        m_dataEquip = dataEquip;
        SetEquipStar();
    }

    /// <summary>
    /// 设置等级
    /// </summary>
    private void SetEquipLev()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
        if (m_dataEquip != null)
        {
            m_labelEquipLev.text = CConfig.CString.FormatStr("comm_streng_level", m_dataEquip.nStrengthLev);
        }
        else
        {
            m_labelEquipLev.text = string.Empty;
        }
    }

    /// <summary>
    /// 设置星星
    /// </summary>
    private void SetEquipStar()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
        bool showStar = true;
        // Stars appear only in mode 0; in other modes all five are hidden and the method ends
        // after this loop.
        if (m_iModel != 0)
        {
            showStar = false;
        }
        for (int i = 0; i < m_listStarSprite.Length; i++)
        {
            m_listStarSprite[i].gameObject.SetActive(showStar);
        }
        if (m_iModel == 0)
        {
            CItemTypeUnitConfig itemTypeUnitConfig = CConfig.ItemType.GetItemTypeByID(m_dataEquip.nItemTypeID);
            if (itemTypeUnitConfig == null)
            {
                return;
            }
            // The item type's quality is mapped to a quality type and then to the number of star
            // slots shown for it; slots past that number are hidden.
            int displayMaxStar = CConfig.Config.GetMaxStarByQuery(CConfig.Config.GetItemQualityType(itemTypeUnitConfig.quality));
            for (int i = 0; i < m_listStarSprite.Length; i++)
            {
                if (i < displayMaxStar)
                {
                    if (i >= m_dataEquip.nStar)
                    {
                        m_listStarSprite[i].spriteName = "xx2";
                    }
                    else
                    {
                        // Slots below nStar are filled, and slots below nStar - 5 use a third
                        // sprite. For example, with nStar 7 and five slots, slots 0 and 1 get
                        // "xx1" and slots 2 to 4 get "xx"; with nStar 3, slots 0 to 2 get "xx" and
                        // slots 3 and 4 get "xx2".
                        m_listStarSprite[i].spriteName = i < (m_dataEquip.nStar - 5) ? "xx1" : "xx";
                    }
                }
                else
                {
                    m_listStarSprite[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 获取装备数据
    /// </summary>
    /// <returns></returns>
    public CItemUnitData GetEquipData()
    {
        return m_dataEquip;
    }

    /// <summary>
    /// 设置多选装备的对勾状态
    /// </summary>
    /// <param name="bTick"></param>
    public void SetMutipleTickStatus(bool bTick)
    {
        // This does not build the UI, so CreateUI must already have run through Awake or an
        // earlier call.
        m_goMutipleChooseTick.SetActive(bTick);
	}

	/// <summary>
	/// 获取ID
	/// </summary>
	/// <returns></returns>
	public long GetEquipID()
	{
		if (m_dataEquip != null)
		{
			return m_dataEquip.nItemID;
		}
		// Zero is returned when no item is stored.
		return 0;
	}

	/// <summary>
	/// 更新碎片数量
	/// </summary>
	public void UpdateFragmentAmount()
	{
		if (!m_bCreateUI)
		{
			CreateUI();
		}
		// The data is re-read from the item store by ID, so it throws if m_dataEquip is null. If
		// the item no longer exists, the previous data and label are kept.
		CItemUnitData dataNew = CData.item.GetItemByID(m_dataEquip.nItemID);
		if (dataNew == null)
		{
			return;
		}
		// Because the stored data is replaced, GetEquipData and click events also see the
		// refreshed amount.
		m_dataEquip = dataNew;
		CItemTypeUnitConfig configEquip = CConfig.ItemType.GetItemTypeByID(m_dataEquip.nItemTypeID);
		if (configEquip == null)
		{
			return;
		}
		CFormulaTypeUnitConfig formulaConfig = CConfig.FormulaType.GetFormulaTypeUnitConfig(configEquip.nSuitTypeID) as CFormulaTypeUnitConfig;
		if (formulaConfig == null)
		{
			return;
		}
		m_labelFragment.text = CConfig.CString.FormatStr("equip_fragment_compose_label", "[ff3131]", m_dataEquip.nAmount, formulaConfig.nMaterialAmount_1);
	}
}
