/*
 * Shows the detail column for the item picked in the bag grid, driven by "BagChangeRightInfo" from
 * BagPanelCenter. It fills name, count, sell price, description and a lock hint. It shows either
 * the Sell/Use pair or the OpenOne/OpenMore pair, and grays buttons by level, title, action and
 * amount. Sell stores the ID in CGlobalData.nSellItemID and opens SellPanel, which reads it back.
 * Open requests are counted so that the "backAwardPrizeSync" replies can be merged into one award
 * panel once all of them have arrived.
 */
using UnityEngine;
using System.Collections.Generic;

//背包界面，右侧信息区域
public class BagPanelRight : MonoBehaviour {

    //使用物品数量
    private const int EVERY_USE_ONE_AMOUNT = 1;
    /// <summary>
    /// Cap on how many items one OpenMore click uses.
    /// </summary>
    private const int EVERY_USE_MORE_AMOUNT = 10;

    private ItemIconObject m_scriptItem;
    private UILabel m_labelItemName;
    private UILabel m_labelHaveItemNum;
    private UISprite m_spriteCurrencyType;
    private UILabel m_labelSellPrice;
    private UILabel m_labelItemDesc;
    private GameObject m_goLockCondition;
    private ExDragButton m_exdragbtnSell;
    private ExDragButton m_exdragbtnUse;
    private ExDragButton m_exdragbtnOpenOne;
    private ExDragButton m_exdragbtnOpenMore;
    private GameObject m_goCannotSellLabel;

    /// <summary>
    /// Instance ID currently shown. The click handlers act on it.
    /// </summary>
    private long m_nItemID;//含有物品的唯一ID

    /// <summary>
    /// Number of use requests sent by the last UseItem(int) call, which is the number of award
    /// replies to wait for.
    /// </summary>
    private int m_nMaxIndex;
    /// <summary>
    /// Award replies received so far. It is reset to 0 when the count reaches m_nMaxIndex.
    /// </summary>
    private int m_nCurIndex;

    /// <summary>
    /// Award totals keyed by prize type, collected across replies until ShowAward clears them.
    /// </summary>
    private Dictionary<int, int> m_dicAward = new Dictionary<int, int>();

    void Awake()
    {
        m_scriptItem = transform.FindChild("Item").GetComponent<ItemIconObject>();
        m_labelItemName = transform.FindChild("ItemNameLabel").GetComponent<UILabel>();
        m_labelHaveItemNum = transform.FindChild("HaveItemNumLabel").GetComponent<UILabel>();
        m_spriteCurrencyType = transform.FindChild("CurrencyTypeSprite").GetComponent<UISprite>();
        m_labelSellPrice = transform.FindChild("SellPriceLabel").GetComponent<UILabel>();
        m_labelItemDesc = transform.FindChild("ItemDescLabel").GetComponent<UILabel>();
        m_goLockCondition = transform.FindChild("LockConditionLabel").gameObject;
        m_exdragbtnSell = transform.FindChild("SellButton").GetComponent<ExDragButton>();
        m_exdragbtnUse = transform.FindChild("UseButton").GetComponent<ExDragButton>();
        m_exdragbtnOpenOne = transform.FindChild("OpenOneButton").GetComponent<ExDragButton>();
        m_exdragbtnOpenMore = transform.FindChild("OpenMoreButton").GetComponent<ExDragButton>();
        m_goCannotSellLabel = transform.FindChild("CannotSellabel").gameObject;


        UIEventListener.Get(m_exdragbtnSell.gameObject).onClick = ClickSellBtn;
        UIEventListener.Get(m_exdragbtnUse.gameObject).onClick = ClickUseBtn;
        UIEventListener.Get(m_exdragbtnOpenOne.gameObject).onClick = ClickOpenOneBtn;
        UIEventListener.Get(m_exdragbtnOpenMore.gameObject).onClick = ClickOpenMoreBtn;

        EventDispatcher.GameWorld.Regist("BagChangeRightInfo", BagChangeRightInfo);
        EventDispatcher.GameWorld.Regist("backAwardPrizeSync", AwardPrize);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("BagChangeRightInfo", BagChangeRightInfo);
        EventDispatcher.GameWorld.UnRegist("backAwardPrizeSync", AwardPrize);
    }

    //更改点击背包某一个格子的响应
    private object BagChangeRightInfo(params object[] objs)
    {
        m_nItemID = EventDispatcher.GetParamValue<long>(0, objs);

        if (m_nItemID == 0)
        {
            SetNullInfo();
        }
        else
        {
            CItemUnitData CItemUnitData = CData.item.GetItemByID(m_nItemID);
            if (CItemUnitData == null)
            {
                SetNullInfo();
                return null;
            }
            CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(CItemUnitData.nItemTypeID);
            if (itemTypeConfig != null)
            {
                m_scriptItem.SetData(CItemUnitData.nItemTypeID, 0, 0, false, true, 0, false, false);
                m_scriptItem.isEnabled = false;
                m_labelItemName.text = CStringUtils.GetStringByItemQuality(itemTypeConfig.strName, itemTypeConfig.quality);
                int nItemAmount = CItemUnitData.nAmount;
                m_labelHaveItemNum.text = nItemAmount.ToString();

                // A zero sell price means the item can't be sold. The coin sprite is then swapped
                // for the "cannot sell" label.
                if (itemTypeConfig.nMoney != 0)
                {
                    m_spriteCurrencyType.gameObject.SetActive(true);
                    m_goCannotSellLabel.SetActive(false);
                    m_spriteCurrencyType.spriteName = "sIcon3";
                    m_labelSellPrice.text = itemTypeConfig.nMoney.ToString();
                }
                else
                {
                    m_spriteCurrencyType.gameObject.SetActive(false);
                    m_goCannotSellLabel.SetActive(true);
                    m_labelSellPrice.text = string.Empty;
                }
                m_labelItemDesc.text = itemTypeConfig.strDesc;

                //limit
                if (CData.playerInfo.nTitle >= itemTypeConfig.nUseLimit)
                {
                    m_goLockCondition.SetActive(false);
                }
                else
                {
                    m_goLockCondition.SetActive(true);
                }

                // Items with inventory show 1 and action 99 get the open buttons instead of
                // Sell/Use.
                if (itemTypeConfig.nInventoryShow == 1 && itemTypeConfig.nAction == 99)
                {
                    m_exdragbtnSell.gameObject.SetActive(false);
                    m_exdragbtnUse.gameObject.SetActive(false);
                    m_exdragbtnOpenOne.gameObject.SetActive(true);
                    m_exdragbtnOpenMore.gameObject.SetActive(true);                                     
                }
                else
                {
                    m_exdragbtnSell.gameObject.SetActive(true);
                    m_exdragbtnUse.gameObject.SetActive(true);
                    m_exdragbtnOpenOne.gameObject.SetActive(false);
                    m_exdragbtnOpenMore.gameObject.SetActive(false);
                }

                //出售能处理的改变灰色状态
                if (itemTypeConfig.nMoney == 0)
                {
                    m_exdragbtnSell.isGrayModel = true;
                }
                else
                {
                    m_exdragbtnSell.isGrayModel = false;
                }

                //使用能处理的改变灰色状态
                if (CData.playerInfo.nLev >= itemTypeConfig.nLevReq)
                {
                    if (CData.playerInfo.nTitle >= itemTypeConfig.nUseLimit)
                    {
                        if (itemTypeConfig.nAction != 0
                            || itemTypeConfig.nID == CItemTypeConfig.ITEM_CHANGE_NAME_ID
                            || itemTypeConfig.nID == CItemTypeConfig.ITEM_GUIZHEN_ROLE
                            || itemTypeConfig.nID == CItemTypeConfig.ITEM_GUIZHEN_WEAPON)
                        {
                            m_exdragbtnUse.isGrayModel = false;
                            m_exdragbtnOpenOne.isGrayModel = false;
                            m_exdragbtnOpenMore.isGrayModel = false;
                        }
                        else
                        {
                            m_exdragbtnUse.isGrayModel = true;
                            m_exdragbtnOpenOne.isGrayModel = true;
                            m_exdragbtnOpenMore.isGrayModel = true;
                        }
                    }
                    else
                    {
                        m_exdragbtnUse.isGrayModel = true;
                        m_exdragbtnOpenOne.isGrayModel = true;
                        m_exdragbtnOpenMore.isGrayModel = true;
                    }

                }
                else
                {
                    m_exdragbtnUse.isGrayModel = true;
                    m_exdragbtnOpenOne.isGrayModel = true;
                    m_exdragbtnOpenMore.isGrayModel = true;
                }

                //如果没有数量就设置灰色
                if (m_exdragbtnSell.isGrayModel == false && EVERY_USE_ONE_AMOUNT > nItemAmount)
                {
                    m_exdragbtnSell.isGrayModel = true;
                }
                if (m_exdragbtnUse.isGrayModel == false && EVERY_USE_ONE_AMOUNT > nItemAmount)
                {
                    m_exdragbtnUse.isGrayModel = true;
                }
                if (m_exdragbtnOpenOne.isGrayModel == false && EVERY_USE_ONE_AMOUNT > nItemAmount)
                {
                    m_exdragbtnOpenOne.isGrayModel = true;
                    m_exdragbtnOpenMore.isGrayModel = true;
                }
            }
            else
            {
                SetNullInfo();
            }
        }
        return null;
    }

    /// <summary>
    /// Empty state: Sell and Use stay visible but grayed, and the open buttons are hidden.
    /// </summary>
    private void SetNullInfo()
    {
        m_scriptItem.SetData(0, 0, 0, false, false, 0, false, false);
        m_labelItemName.text = string.Empty;
        m_labelHaveItemNum.text = string.Empty;
        m_spriteCurrencyType.gameObject.SetActive(false);
        m_labelSellPrice.text = string.Empty;
        m_labelItemDesc.text = string.Empty;
        m_goLockCondition.SetActive(false);
        m_exdragbtnSell.gameObject.SetActive(true);
        m_exdragbtnUse.gameObject.SetActive(true);
        m_exdragbtnSell.isGrayModel = true;
        m_exdragbtnUse.isGrayModel = true;

        m_exdragbtnOpenOne.gameObject.SetActive(false);
        m_exdragbtnOpenMore.gameObject.SetActive(false);
    }

    //点出售
    private void ClickSellBtn(GameObject go)
    {
        if (m_exdragbtnSell.isGrayModel == false)
        {
            // SellPanel reads this ID when its "LoadUIComplete" event arrives, so it must be set
            // before the panel loads.
            CGlobalData.nSellItemID = m_nItemID;
            CUIManager.singleton.LoadUIPanelToScene(CUIIDDefine.UI_SELL_PANEL_ID);
        }
    }

    //点使用
    private void ClickUseBtn(GameObject go)
    {
        if (m_exdragbtnUse.isGrayModel == false)
        {
            // Resolves the item's type ID to pick the handler. If the item or its config is
            // missing, the type stays 0 and the ordinary one-item use request is sent.
            int itemID = 0;
            CItemUnitData itemData = CData.item.GetItemByID(m_nItemID);
            if(itemData != null)
            {
                CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(itemData.nItemTypeID);
                if(itemTypeConfig != null)
                {
                    itemID = itemTypeConfig.nID;
                }
            }
            #region 点击东方为虚界面
            if (itemID == CItemTypeConfig.ITEM_CHANGE_NAME_ID)
            {
                CUIPanelContral.ShowChangeNamePanel();
            }
            else if (itemID == CItemTypeConfig.ITEM_GUIZHEN_ROLE || itemID == CItemTypeConfig.ITEM_GUIZHEN_WEAPON)
            {
                // Both special types open the role select panel. isGuiZhenRole tells the role item
                // from the weapon item.
                CGlobalData.roleBattleSelectPanelOpenModel = 16;
                if (itemID == CItemTypeConfig.ITEM_GUIZHEN_ROLE)
                {
                    CGlobalData.isGuiZhenRole = true;
                }
                else
                {
                    CGlobalData.isGuiZhenRole = false;
                }
                CGlobalData.isGuiZhenUseItemModel = true;
                CUIManager.singleton.DelayLoadUIPanelToScene(CUIIDDefine.UI_BATTLE_ROLE_SELECT_PANEL);
            }
            else
            {
                // Ordinary items send one use request for a single unit of this instance.
                CData.item.UseItem(0, m_nItemID, EVERY_USE_ONE_AMOUNT);
            }
            #endregion

            
        }
    }

    //点开启一个
    private void ClickOpenOneBtn(GameObject go)
    {
        if (m_exdragbtnOpenOne.isGrayModel == false)
        {
            UseItem(EVERY_USE_ONE_AMOUNT);
        }
    }

    //点开启多个
    private void ClickOpenMoreBtn(GameObject go)
    {
        if (m_exdragbtnOpenMore.isGrayModel == false)
        {
            // Uses up to ten at once: 25 in stock sends 10, 7 in stock sends 7. Empty or missing
            // stacks do nothing.
            CItemUnitData itemData = CData.item.GetItemByID(m_nItemID);
            if (itemData == null)
            {
                return;
            }
            if (itemData.nAmount <= 0)
            {
                return;
            }
            //问当前有多少个
            int askAmount = 0;
            if (itemData.nAmount >= EVERY_USE_MORE_AMOUNT)
            {
                askAmount = EVERY_USE_MORE_AMOUNT;
            }
            else
            {
                askAmount = itemData.nAmount;
            }

            UseItem(askAmount);
        }
    }

    //一键使用
    private void UseItem(int nAskAmount)
    {
        CItemUnitData CItemUnitData = CData.item.GetItemByID(m_nItemID);
        if (CItemUnitData == null)
        {
            return;
        }

        //找到要使用的数据
        Dictionary<long, int> dicUseItem = new Dictionary<long, int>();
        List<CItemUnitData> listItem = CData.item.GetBagItemList();
        dicUseItem = Utils.GetItemIDList(listItem, CItemUnitData.nItemTypeID, nAskAmount);

        if (dicUseItem.Count != 0)
        {
            m_nMaxIndex = dicUseItem.Count;
            foreach (KeyValuePair<long, int> tempKey in dicUseItem)
            {
                CData.item.UseItem(0, tempKey.Key, tempKey.Value);
            }
        }
    }

    /// <summary>
    /// Merges each reply's prizes by type. For example, two replies each granting 50 of type 1
    /// total 100. When the number of replies reaches m_nMaxIndex, the combined award is shown and
    /// the counter restarts.
    /// </summary>
    private object AwardPrize(params object[] objs)
    {
        Network.stAwardPrize info = EventDispatcher.GetParamValue<Network.stAwardPrize>(0, objs);
        if (info == null)
        {
            return null;
        }

        List<Network.stAwardPrizeSub> listSub = info.lstAwardPrize;
        for (int i = 0; i < listSub.Count; i++)
        {
            if (m_dicAward.ContainsKey(listSub[i].nPrizeType))
            {
                m_dicAward[listSub[i].nPrizeType] += listSub[i].nAmount;
            }
            else
            {
                m_dicAward.Add(listSub[i].nPrizeType, listSub[i].nAmount);
            }
        }

        m_nCurIndex++;
        if (m_nCurIndex == m_nMaxIndex)
        {
            m_nCurIndex = 0;
            ShowAward();
        }
        return null;
    }

    /// <summary>
    /// Turns the merged totals into one award list for the award panel. It then clears both the
    /// global and the local award data so the next batch starts from zero.
    /// </summary>
    private void ShowAward()
    {
        List<AwardInfo> listAward = new List<AwardInfo>();
        foreach (KeyValuePair<int, int> tempKey in m_dicAward)
        {
            AwardInfo award = new AwardInfo();
            award.awardTypeID = tempKey.Key;
            award.awardValue = tempKey.Value;
            listAward.Add(award);
        }
        CUIPanelContral.ShowAwardPanelByCustom(listAward, string.Empty);
        CGlobalData.ClearAwardPrize();
        m_dicAward.Clear();
    }

}
