/*
 * Drives one pick button in the dig view. A slot index picks copper, silver or gold, and clicking
 * the button broadcasts that choice. The add button opens a purchase panel once the pick count
 * runs out. Awake wires both click handlers and caches sprites and labels from fixed child paths,
 * and after that the owner sets btnFlagIndex, nNum and select.
 */
using UnityEngine;

public class DigBtn : MonoBehaviour {
    UISprite m_sprDig;
    ExButton m_btnDig;
    UISprite m_bgBtn;
    ExButton m_btnAdd;
    UISprite m_select;
    UILabel m_txtNum;
    UISprite m_bgNum;
    UISprite m_bgName;
    UILabel m_txtName;
    /// <summary>
    /// Slot index set through btnFlagIndex, where 0 is copper, 1 silver and 2 gold; it stays 0
    /// until the owner sets it.
    /// </summary>
    int nFlagIndex;
    int nMinPicNum;
    void Awake() {
        m_btnDig = transform.GetComponent<ExButton>();
        m_btnDig.onClick.Add(new EventDelegate(OnBtnClick));
        m_bgBtn = transform.GetComponent<UISprite>();
        m_btnAdd = transform.FindChild("add").GetComponent<ExButton>();
        m_btnAdd.onClick.Add(new EventDelegate(OnBtnAddClick));
        m_select = transform.FindChild("select").GetComponent<UISprite>();
        m_txtNum = transform.FindChild("num/Label").GetComponent<UILabel>();
        m_bgNum = transform.FindChild("num").GetComponent<UISprite>();
        m_bgName = transform.FindChild("nameBg").GetComponent<UISprite>();
        m_txtName = m_bgName.transform.FindChild("Label").GetComponent<UILabel>();
    }

    void OnBtnClick()
    {
        int nShopItemID = 0;
        // Any index other than 0, 1 or 2 leaves the item ID at 0, and the event is still sent with
        // it.
        if (nFlagIndex == 0) {
            nShopItemID = CItemTypeConfig.ITEM_MIN_PICK_COPPER;
        }
        else if (nFlagIndex == 1) {
            nShopItemID = CItemTypeConfig.ITEM_MIN_PICK_SILVER;
        }
        else if (nFlagIndex == 2) {
            nShopItemID = CItemTypeConfig.ITEM_MIN_PICK_GOLD;
        }
        EventDispatcher.GameWorld.DispatchEvent("strDigClickDigBtn", nFlagIndex, nShopItemID);   
    }

    void OnBtnAddClick()
    {
        int nMinFreeTimes = CData.social.GetMinLeftTimes();
        // The remaining-times check runs before the slot check, so with no times left even the
        // copper slot shows the times-up tip.
        if (nMinFreeTimes <= 0) {
            CUIPanelContral.ShowTipByKey("MinTimeIsUp");
            return;
        }
        int nShopItemID = 0;
        if (nFlagIndex == 0)
        {
            CUIPanelContral.ShowTipByKey("MinClickCopperTips");
            return;
        }
        else if (nFlagIndex == 1)
        {
            nShopItemID = CItemTypeConfig.ITEM_MIN_PICK_SILVER;
        }
        else if (nFlagIndex == 2)
        {
            nShopItemID = CItemTypeConfig.ITEM_MIN_PICK_GOLD;
        }

        // Silver and gold find their shop entry by item type; if no entry is found, nothing opens.
        CShopItemUnitConfig shopItemUnitConfig = CConfig.ShopItem.GetShopItemConfigByItemType(nShopItemID, 23);
        if (shopItemUnitConfig != null)
            CUIPanelContral.ShowCommonMinPickBuyPanel(shopItemUnitConfig.nID);
    }

    public int nNum
    {
        get { return nMinPicNum; }
        set
        {
            // A count of zero darkens the button: the number turns red through the NGUI colour
            // tag, the add button appears and the sprites go black. Any other value restores
            // white. For example, 0 shows "[ff3131]0" and 3 shows "[e7e7e7]3".
            m_txtNum.text = value == 0 ? "[ff3131]" + value : "[e7e7e7]" + value;
            Utils.SetActiveSafety(m_btnAdd.gameObject, value == 0);
            m_bgBtn.color = value == 0 ? Color.black : Color.white;
            m_bgNum.color = value == 0 ? Color.black : Color.white;
            m_bgName.color = value == 0 ? Color.black : Color.white;
            m_txtName.color = value == 0 ? Color.gray : Color.white;
            nMinPicNum = value;
        }
    }

    public bool select
    {
        set { Utils.SetActiveSafety(m_select.gameObject, value); }
    }

    public int btnFlagIndex
    {
        set {nFlagIndex = value; }
    }
}
