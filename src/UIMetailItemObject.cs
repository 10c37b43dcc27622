/*
 * Shows one material slot of a combination: an item icon, a count label, an add marker and a get
 * flag. SetData stores the item type and the needed amount, and then UpdateDisplay reads the owned
 * total, styles the icon and label, and records in isSuccess whether the need is met. The display
 * methods call CreateUI first, which finds child widgets lazily, so a missing optional child just
 * skips its part. A channel sync event, registered in Awake, re-runs UpdateFlag for the stored
 * item type.
 */
using UnityEngine;

/// <summary>
/// 材料组合 
/// </summary>
public class UIMetailItemObject : MonoBehaviour {
	//icon
	private ItemIconObject m_itemIcon = null;

	/// <summary>
	/// Marker shown only when the owned total is zero or less, together with the grayed icon.
	/// </summary>
	private GameObject m_goADDFlag = null;

	private UILabel m_labelAmount = null;

	/// <summary>
	/// Get flag stays hidden unless the owned count falls short and the channel data flag for the
	/// item is set.
	/// </summary>
	private GameObject m_goFlagGet = null;

	/// <summary>
	/// Item type and required count are kept so that UpdateDisplay and the channel sync handler can
	/// redraw without new arguments.
	/// </summary>
	private int m_saveItemTypeID = 0;
	private int m_saveNeedAmount = 0;
	/// <summary>
	/// Result of the last UpdateDisplay: true when the owned total reaches the needed count.
	/// ClearData resets it to false.
	/// </summary>
	private bool m_isSuccess = false;
	/// <summary>
	/// When true, UpdateDisplay sends icon clicks to the exchange panel instead of tips, but only
	/// if a shop config exists for the item.
	/// </summary>
	bool m_isCheckVIPModel = false;
	#region UnityMonoBehaviourFuncs

	void Awake() {
		CreateUI();
		// Paired with the UnRegist in OnDestroy for the same event name and handler method.
		EventDispatcher.GameWorld.Regist("strChannelSync", new MyEventHandler(OnChannelSyncEvent));
	}

	void OnDestroy() {
		EventDispatcher.GameWorld.UnRegist("strChannelSync", new MyEventHandler(OnChannelSyncEvent));
	}
	#endregion

	#region 界面创建方法
	private void CreateUI() {
		if(m_itemIcon == null) {
			// The icon child is looked up without a null check, so the prefab must contain
			// UIItemIcon.
			m_itemIcon = transform.FindChild("UIItemIcon").GetComponent<ItemIconObject>();
            m_itemIcon.isShowDragPanel = true;
		}

		if (m_goADDFlag == null) {
			Transform transADD = transform.FindChild("sprADD");
			if (transADD != null) {
				m_goADDFlag = transADD.gameObject;
				m_goADDFlag.SetActive(false);
			}
		}

		if (m_labelAmount == null) {
			Transform transAmount = transform.FindChild("txtAmount");
			if (transAmount != null) {
				m_labelAmount = transAmount.GetComponent<UILabel>();
				m_labelAmount.text = string.Empty;
			}
		}

		if (m_goFlagGet == null) {
			Transform transFlag = transform.FindChild("flagGet");
			if (transFlag != null) {
				m_goFlagGet = transFlag.gameObject;
				m_goFlagGet.SetActive(false);
			}
		}
		
	}
	#endregion

	/// <summary>
	/// 通过物品TypeID设置显示内容
	/// </summary>
	public void SetData(int nItemTypeID, int nNeed)
    {
		m_saveItemTypeID = nItemTypeID;
		m_saveNeedAmount = nNeed;
		UpdateDisplay();
	}

	/// <summary>
	/// 刷新当前选择状态下的物品信息显示
	/// </summary>
	public void UpdateDisplay()
    {
		CreateUI();
		// The owned total is read fresh on each refresh, so calling UpdateDisplay again picks up
		// inventory changes.
		int nAmount = Utils.GetItemTotalAmount(m_saveItemTypeID);
		m_itemIcon.SetData(m_saveItemTypeID, 0, m_saveNeedAmount, false, false, 0, false, true);
        if(isCheckVipShopModel)
        {
            // The lookup tries shop type 18 first and falls back to 23. Only a hit turns off auto
            // tips and hooks the click.
            CShopItemUnitConfig config = CConfig.ShopItem.GetShopItemConfigByItemType(m_saveItemTypeID, 18);
            if (config == null)
                config = CConfig.ShopItem.GetShopItemConfigByItemType(m_saveItemTypeID, 23);
            if (config != null)
            {
                m_itemIcon.autoShowTips = false;
                UIEventListener.Get(m_itemIcon.gameObject).onClick = OnClickItemExchange;
            }
        }
        else
        {
            m_itemIcon.autoShowTips = true;
        }

        if (m_goADDFlag != null)
        {
			if (nAmount > 0)
            {
				m_itemIcon.isGrayModel = false;
				m_goADDFlag.SetActive(false);
			}
			else
            {
				m_itemIcon.isGrayModel = true;
				m_goADDFlag.SetActive(true);
			}
		}
	
		// Hidden first on every refresh, so it reappears only through UpdateFlag in the
		// short-count branches below.
		if(m_goFlagGet != null) {
			m_goFlagGet.SetActive(false);
		}

		if (m_labelAmount != null) {
			CItemTypeUnitConfig unitConfig = CConfig.ItemType.GetItemTypeByID(m_saveItemTypeID);
			if (unitConfig != null)
            {
				// Example: owning 3 with 5 needed sets isSuccess to false, formats the warning
				// style from 3 and 5, and updates the get flag. Owning 5 with 5 needed counts as
				// met. A need of 0 is always met.
				if (nAmount >= m_saveNeedAmount)
                {
					m_isSuccess = true;
					m_labelAmount.text = Utils.FormatString(CommonDefine.STR_COL_MATERAL_SATIFY, nAmount, "/", m_saveNeedAmount);
				}
				else {
					m_isSuccess = false;
					m_labelAmount.text = Utils.FormatString(CommonDefine.STR_COL_MATERAL_WARRING, nAmount, CommonDefine.STR_COL_MATERAL_SATIFY, "/", m_saveNeedAmount);
					UpdateFlag();
				}
			}
			else
			{
				// Without an item type config, only the needed count is formatted and the owned
				// total is left out.
				if (nAmount >= m_saveNeedAmount)
                {
					m_isSuccess = true;
					m_labelAmount.text = Utils.FormatString(CommonDefine.STR_COL_MATERAL_SATIFY, m_saveNeedAmount);
				}
				else
                {
					m_isSuccess = false;
					m_labelAmount.text = Utils.FormatString(CommonDefine.STR_COL_MATERAL_WARRING, m_saveNeedAmount);
					UpdateFlag();
				}
			}
		}
	}
    public bool isCheckVipShopModel
    {
        get
        {
            return m_isCheckVIPModel;
        }
        set
        {
            m_isCheckVIPModel = value;
        }
    }
    /// <summary>
    /// Mode and config are checked again at click time, so turning isCheckVipShopModel off stops
    /// the panel from opening even though the listener stays attached.
    /// </summary>
    void OnClickItemExchange(GameObject go)
    {
        if(isCheckVipShopModel)
        {
            CShopItemUnitConfig config = CConfig.ShopItem.GetShopItemConfigByItemType(m_saveItemTypeID, 18);
            if (config == null)
                config = CConfig.ShopItem.GetShopItemConfigByItemType(m_saveItemTypeID, 23);
            if (config != null)
            {
                CUIPanelContral.ShowCommonItemExchangePanel(config.nID);
            }
        }
    }
	private void UpdateFlag() {
		if (m_goFlagGet != null) {
			// Visibility comes from the channel data flag for the stored item type.
			bool bFree = Singleton<CChannelData>.singleton.GetItemChannelFlag(m_saveItemTypeID);
			m_goFlagGet.SetActive(bFree);
		}
	}
	/// <summary>
	/// 清除界面和数据
	/// </summary>
	public void ClearDisplay()
    {
		// CreateUI runs before the data reset so the icon reference exists for its ClearDisplay
		// call.
		CreateUI();
		ClearData();
		m_itemIcon.ClearDisplay();
		if (m_goADDFlag != null) {
			m_goADDFlag.SetActive(false);
		}
		if (m_labelAmount != null) {
			m_labelAmount.text = string.Empty;
		}
	}
    /// <summary>
    /// 检查是否物品足够
    /// </summary>
    public bool isSuccess
    {
        get
        {
            return m_isSuccess;
        }
    }

    /// <summary>
    /// 是否可以拖动
    /// </summary>
    public bool isShowDrop
    {
        set
        {
            if (m_itemIcon == null)
            {
                // Looks up the icon itself when CreateUI has not yet done so. Drag panel and drop
                // jump button are always set together.
                m_itemIcon = transform.FindChild("UIItemIcon").GetComponent<ItemIconObject>();
            }
            m_itemIcon.isShowDragPanel = value;
            m_itemIcon.isShowDropJumpButton = value;
        }
    }
	/// <summary>
	/// 清除数据
	/// </summary>
	public void ClearData()
    {
		m_saveItemTypeID = 0;
		m_saveNeedAmount = 0;
		m_isSuccess = false;
	}
    /// <summary>
    /// Refreshes only the get flag. Counts and isSuccess are not recomputed.
    /// </summary>
    private object OnChannelSyncEvent(params object[] objs)
    {
        UpdateFlag();
        return null;
    }
}
