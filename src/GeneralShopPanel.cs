/*
 * Builds and maintains a horizontal strip of shop entries in a scroll view, one per entry of the
 * general shop list from config, by cloning a hidden template item and reusing earlier clones on
 * later refreshes. Refreshes run when the panel finishes loading and after a purchase event, which
 * also shows a tip naming the bought role. After each refresh, and every frame while a check
 * window is open, each entry's local x is tested against two ranges around the panel's current
 * center. The wider range decides whether middle entries stay active, and the narrower one decides
 * whether an active entry's effect is shown.
 */
using Network;
using System.Collections.Generic;
using UnityEngine;

public class GeneralShopPanel : MonoBehaviour
{
	private const int nWidth = 156;
	private const int nTotalWidth = 686;
	private const int INIT_POS_Y = -40;
	private const int SCROLL_VIEW_ONE_WIDTH = 220;
	private const int SCROLL_VIEW_TWO_WIDTH = 400;
	private const int SCROLL_VIEW_THREE_WIDTH = 580;
	private const int SCROLL_VIEW_FOUR_WIDTH = 755;
	private UIScrollView m_scrollviewParent;
	private GeneralShopItem m_scriptGeneralShopChild;
	private UIPanel m_panelScrollView;
	private UIWidget m_widgetIn;
	private UIWidget m_widgetOut;
	private BoxCollider m_bcIn;
	private BoxCollider m_bcOut;
	private List<GeneralShopItem> m_listGeneralShopItemChild = new List<GeneralShopItem>();
	private bool bCheckEffectInArea;
	private int m_nTotalWidth = 686;
	private int m_nActiveChildCount;
	/// <summary>
	/// Looks up the scroll view, template and containers by fixed child paths, so renaming those
	/// children breaks this lookup. The template is hidden so that only its clones appear in the
	/// strip.
	/// </summary>
	private void Awake()
	{
		Transform trCenter = base.transform.FindChild("Center/GameObject");
		this.m_scrollviewParent = trCenter.FindChild("RoleScrollView").GetComponent<UIScrollView>();
		this.m_panelScrollView = this.m_scrollviewParent.transform.GetComponent<UIPanel>();
		this.m_scriptGeneralShopChild = trCenter.FindChild("RoleScrollView/GeneralShopItem").GetComponent<GeneralShopItem>();
		this.m_widgetIn = this.m_scrollviewParent.transform.FindChild("Container").GetComponent<UIWidget>();
		this.m_widgetOut = trCenter.FindChild("Container").GetComponent<UIWidget>();
		this.m_bcIn = this.m_scrollviewParent.transform.FindChild("Container").GetComponent<BoxCollider>();
		this.m_bcOut = trCenter.FindChild("Container").GetComponent<BoxCollider>();
		UIEventListener.Get(base.transform.FindChild("Mask").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClikcMask);
		this.m_scriptGeneralShopChild.gameObject.SetActive(false);
		EventDispatcher.GameWorld.Regist("LoadUIComplete", new MyEventHandler(OnLoadUIComplete));
		EventDispatcher.GameWorld.Regist("UpdateUIPanel", new MyEventHandler(OnUpdateUI));
		EventDispatcher.GameWorld.Regist("BuyShopItem", new MyEventHandler(GeneralShopBuySucc));
	}
	/// <summary>
	/// Undoes the three registrations made in Awake, then asks for the lottery panel to be shown.
	/// </summary>
	private void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", new MyEventHandler(OnLoadUIComplete));
		EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", new MyEventHandler(OnUpdateUI));
		EventDispatcher.GameWorld.UnRegist("BuyShopItem", new MyEventHandler(GeneralShopBuySucc));
		EventDispatcher.GameWorld.DispatchEvent("ShowLotteryPanel", new object[0]);
	}
	/// <summary>
	/// Several panels share this event, so the refresh only runs when the payload's first value is
	/// this panel's ID.
	/// </summary>
	private object OnLoadUIComplete(params object[] objs)
	{
		int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
		if (nPanelID != CUIIDDefine.UI_GENERAL_SHOP_PANEL_ID)
		{
			return null;
		}
		this.RefreshScrollView();
		return null;
	}
	private object OnUpdateUI(params object[] objs)
	{
		int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
		if (nPanelID == CUIIDDefine.UI_GENERAL_SHOP_PANEL_ID)
		{
			// Shows panel 0x44b only if it is not already visible, so repeated updates do not show
			// it again.
			if (!CUIManager.singleton.IsUIPanelVisiableByID(0x44b))
			{
				CUIManager.singleton.ShowUIByID(0x44b);
			}
		}
		return null;
	}
	public void RefreshScrollView()
	{
		List<CShopItemUnitConfig> generalShopList = CConfig.ShopItem.GetGeneralShopList();
		if (generalShopList == null)
		{
			return;
		}
		// count tracks how many pooled items exist. Index i reuses pooled item i while i < count,
		// and clones the template for the rest.
		int count = this.m_listGeneralShopItemChild.Count;
		if (generalShopList.Count != 0)
		{
			for (int i = 0; i < generalShopList.Count; i++)
			{
				if (i >= count)
				{
					GameObject goItem = NGUITools.AddChild(this.m_scrollviewParent.gameObject, this.m_scriptGeneralShopChild.gameObject);
					if (null != goItem)
					{
						goItem.SetActive(true);
						// Each clone is placed 190 units to the right of the previous one,
						// starting at the template's position. Index 2, for example, sits at
						// template x + 380.
						goItem.transform.localPosition = new Vector3(this.m_scriptGeneralShopChild.transform.localPosition.x + (float)i * 190f, this.m_scriptGeneralShopChild.transform.localPosition.y);
						GeneralShopItem shopItem = goItem.GetComponent<GeneralShopItem>();
						if (null != shopItem)
						{
							shopItem.SetChildData(generalShopList[i].nID, generalShopList[i].nShopType, generalShopList[i].nItemTypeID);
							this.m_listGeneralShopItemChild.Add(shopItem);
							count++;
						}
					}
				}
				else
				{
					(this.m_listGeneralShopItemChild[i] as MonoBehaviour).gameObject.SetActive(true);
					this.m_listGeneralShopItemChild[i].SetChildData(generalShopList[i].nID, generalShopList[i].nShopType, generalShopList[i].nItemTypeID);
				}
			}
		}
		// Pooled items beyond the new list length are hidden but kept. For example, with 5 pooled
		// items and 3 entries, items 3 and 4 are hidden and the active count becomes 3.
		for (int j = generalShopList.Count; j < count; j++)
		{
			(this.m_listGeneralShopItemChild[j] as MonoBehaviour).gameObject.SetActive(false);
		}
		this.m_nActiveChildCount = Mathf.Min(generalShopList.Count, count);
		this.OnCheckRoleListInArea();
	}
	private void OnClikcMask(GameObject go)
	{
		CUIManager.singleton.PopTopUIPanel();
	}
	/// <summary>
	/// While this flag is set, LateUpdate re-runs the area check every frame.
	/// </summary>
	private void OnCheckRoleListInAreaBegin()
	{
		this.bCheckEffectInArea = true;
	}
	/// <summary>
	/// Clearing the flag is followed by one last pass, so the final positions are applied.
	/// </summary>
	private void OnCheckRoleListInAreaEnd()
	{
		this.bCheckEffectInArea = false;
		this.OnCheckRoleListInArea();
	}
	private void LateUpdate()
	{
		if (this.bCheckEffectInArea)
		{
			this.OnCheckRoleListInArea();
		}
	}
	/// <summary>
	/// The first and last active entries are always kept on. Middle entries are turned off when
	/// they lie outside the wider range, and an entry's effect plays only inside the narrower
	/// range.
	/// </summary>
	private void OnCheckRoleListInArea()
	{
		for (int i = 0; i < this.m_nActiveChildCount; i++)
		{
			GeneralShopItem generalShopItem = this.m_listGeneralShopItemChild[i];
			if (null != generalShopItem)
			{
				bool bKeepActive = this.IsCanHidden(generalShopItem.transform.localPosition.x, generalShopItem.transform.localPosition.y);
				if (i > 0 && i < this.m_nActiveChildCount - 1)
				{
					generalShopItem.gameObject.SetActive(bKeepActive);
				}
				else
				{
					generalShopItem.gameObject.SetActive(true);
				}
				if (generalShopItem.gameObject.activeSelf)
				{
					bool bInVisibleArea = this.IsInVisiableArea(generalShopItem.transform.localPosition.x, generalShopItem.transform.localPosition.y);
					generalShopItem.UpdateEffect(bInVisibleArea);
				}
			}
		}
	}
	/// <summary>
	/// The panel's center is the midpoint of world corners 0 and 2, converted into the panel's
	/// local space, so it moves as the view scrolls. The range is the view half-width shrunk by
	/// half an item: 686/2 − 156/2 = 265. With center x = 100, this gives [−165, 365].
	/// </summary>
	private bool IsInVisiableArea(float nPosX, float nPosY)
	{
		UIScrollView scrollviewParent = this.m_scrollviewParent;
		if (null == this.m_scrollviewParent)
		{
			return false;
		}
		int nViewWidth = 686;
		int nItemWidth = 156;
		Vector3[] worldCorners = scrollviewParent.panel.worldCorners;
		Vector3 position = (worldCorners[2] + worldCorners[0]) * 0.5f;
		Transform cachedTransform = scrollviewParent.panel.cachedTransform;
		Vector3 vecCenter = cachedTransform.InverseTransformPoint(position);
		int nMinX = -nViewWidth / 2;
		int nMaxX = nViewWidth / 2;
		nMinX += nItemWidth / 2;
		nMaxX -= nItemWidth / 2;
		nMinX += (int)vecCenter.x;
		nMaxX += (int)vecCenter.x;
		bool result = false;
		if (nPosX >= (float)nMinX && nPosX <= (float)nMaxX)
		{
			result = true;
		}
		return result;
	}
	/// <summary>
	/// Same center as the method above, but the range is widened by half an item: 343 + 78 = 421.
	/// With center x = 0, this gives [−421, 421]. A true result means the entry is near enough to
	/// stay active.
	/// </summary>
	private bool IsCanHidden(float nPosX, float nPosY)
	{
		UIScrollView scrollviewParent = this.m_scrollviewParent;
		if (null == this.m_scrollviewParent)
		{
			return false;
		}
		int nViewWidth = 686;
		int nItemWidth = 156;
		Vector3[] worldCorners = scrollviewParent.panel.worldCorners;
		Vector3 position = (worldCorners[2] + worldCorners[0]) * 0.5f;
		Transform cachedTransform = scrollviewParent.panel.cachedTransform;
		Vector3 vecCenter = cachedTransform.InverseTransformPoint(position);
		int nMinX = -nViewWidth / 2;
		int nMaxX = nViewWidth / 2;
		nMinX -= nItemWidth / 2;
		nMaxX += nItemWidth / 2;
		nMinX += (int)vecCenter.x;
		nMaxX += (int)vecCenter.x;
		bool result = false;
		if (nPosX >= (float)nMinX && nPosX <= (float)nMaxX)
		{
			result = true;
		}
		return result;
	}
	/// <summary>
	/// If either the shop item or its role type is missing from config, the method returns without
	/// a tip or a refresh. Otherwise it shows the tip with the role name and then rebuilds the
	/// strip.
	/// </summary>
	private object GeneralShopBuySucc(params object[] objs)
	{
		stShopItemOpt paramValue = EventDispatcher.GetParamValue<stShopItemOpt>(0, objs);
		CShopItemUnitConfig shopItemByID = CConfig.ShopItem.GetShopItemByID(paramValue.nShopItemID);
		if (shopItemByID == null)
		{
			return null;
		}
		CRoleTypeUnitConfig roleBaseTypeByID = CConfig.RoleType.GetRoleBaseTypeByID(shopItemByID.nItemTypeID);
		if (roleBaseTypeByID == null)
		{
			return null;
		}
		string text = CConfig.CString.FormatStr("general_shop_normal_buy_succ_tips", new object[]
		{
			CStringUtils.GetRoleName(roleBaseTypeByID.nID, 3, 0)
		});
		CUIPanelContral.ShowTip(text);
		this.RefreshScrollView();
		return null;
	}
}
