/*
 * Shows the forging state of the selected treasure: its item card, five wash attributes against
 * their caps for the current breakthrough level, and up to three material slots with the cost of
 * the next action. When all five attributes reach their caps and a config exists for the next
 * breakthrough level, the forging button gives way to the breach button and the slots show breach
 * costs; with no next level, both buttons are hidden. Both buttons share one click handler that
 * repeats this decision, checks the materials held and sends either a forging or a breakthrough
 * request. Wash-success and breach-success events trigger a redraw.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureItemInfoSubForgingPage : MonoBehaviour
{
    private TreasureItemInfoObject m_itemObject = null;

    private TreasureForgingAttribCell m_lifeWashInfo = null;
    private TreasureForgingAttribCell m_physicalAttackWashInfo = null;     //物理攻击洗练结果
    private TreasureForgingAttribCell m_magicAttackWashInfo = null;		//魔力攻击洗练结果
    private TreasureForgingAttribCell m_physicalDefineWashInfo = null;     //物理防御洗练结果
    private TreasureForgingAttribCell m_magicDefineWashInfo = null;		//魔力防御洗练结果

    private GameObject m_goMetailLayer = null;

    /// <summary>
    /// Filled once in CreateUI with the three slots UIMetailItem_1 to UIMetailItem_3, so the cost
    /// layout never shows more than three.
    /// </summary>
    private List<UIMetailItemObject> m_lstMetails = new List<UIMetailItemObject>();
    private ExButton m_btnForging = null;
    private ExButton m_btnBreach = null;

    /// <summary>
    /// Local position of the last slot found in CreateUI; only its y and z are reused when slots
    /// are laid out horizontally.
    /// </summary>
    private Vector3 m_posBase = Vector3.zero;
    private GameObject m_goMaxStarTip = null;

    private void Awake()
    {
        CreateUI();

        EventDispatcher.GameWorld.Regist("strActItemWashQueryInfo", OnQueryWashInfoEvent);
        EventDispatcher.GameWorld.Regist("strActItemWashOK", OnWashOKEvent);
        EventDispatcher.GameWorld.Regist("strItemBreachSuccess", OnItemBreachSuccessEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strActItemWashQueryInfo", OnQueryWashInfoEvent);
        EventDispatcher.GameWorld.UnRegist("strActItemWashOK", OnWashOKEvent);
        EventDispatcher.GameWorld.UnRegist("strItemBreachSuccess", OnItemBreachSuccessEvent);
    }

    public void UpdateDisplay()
    {
        CreateUI();

        CItemUnitData itemData = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
        if (itemData != null)
        {
            m_itemObject.SetData(itemData);

            // The wash config is keyed by item type and breakthrough level; without a config, the
            // attribute cells, buttons and slots keep whatever they showed before.
            CItemWashUnitConfig itemWashConfig = CConfig.ItemWash.GetItemWashConfig(itemData.nItemTypeID, itemData.nBreakThroughLev);
            if (itemWashConfig != null)
            {
                // Each cell gets the current washed value, its cap at this breakthrough level and
                // the level itself.
                m_lifeWashInfo.SetData(itemData.nWashLife, itemWashConfig.nLifeMax, itemData.nBreakThroughLev);
                m_physicalAttackWashInfo.SetData(itemData.nWashPhysicalAttack, itemWashConfig.nPhysicalAttackMax, itemData.nBreakThroughLev);
                m_physicalDefineWashInfo.SetData(itemData.nWashPhysicalDefense, itemWashConfig.nPhysicalDefenseMax, itemData.nBreakThroughLev);
                m_magicAttackWashInfo.SetData(itemData.nWashMagicAttack, itemWashConfig.nMagicAttackMax, itemData.nBreakThroughLev);
                m_magicDefineWashInfo.SetData(itemData.nWashMagicDefense, itemWashConfig.nMagicDefenseMax, itemData.nBreakThroughLev);

                List<AwardInfo> lstAwards = itemWashConfig.GetWashConsumes();
                // All five values must be at or above their caps; any attribute below its cap
                // keeps the normal forging button and the wash costs.
                if (itemData.nWashLife >= itemWashConfig.nLifeMax && itemData.nWashPhysicalAttack >= itemWashConfig.nPhysicalAttackMax
                    && itemData.nWashPhysicalDefense >= itemWashConfig.nPhysicalDefenseMax && itemData.nWashMagicAttack >= itemWashConfig.nMagicAttackMax
                    && itemData.nWashMagicDefense >= itemWashConfig.nMagicDefenseMax)
                {
                    //如果已经最大了，则进行一下检查，可以是突破到下一阶
                    CItemWashUnitConfig nextConfig = CConfig.ItemWash.GetItemWashConfig(itemData.nItemTypeID, itemData.nBreakThroughLev + 1);
                    if (nextConfig != null)
                    {
                        // Breach costs come from the next level's config, not the current one.
                        lstAwards = nextConfig.GetBreachConsumes();
                        m_btnForging.gameObject.SetActive(false);
                        m_btnBreach.gameObject.SetActive(true);
                    }
                    else
                    {
                        // At the last breakthrough level the cost list is emptied, which hides
                        // every slot in the loop below.
                        lstAwards.Clear();
                        m_btnForging.gameObject.SetActive(false);
                        m_btnBreach.gameObject.SetActive(false);
                    }
                }
                else
                {
                    m_btnForging.gameObject.SetActive(true);
                    m_btnBreach.gameObject.SetActive(false);
                }

                // Centres the slots around x = 0 with 84 units between them: one slot sits at 0,
                // two at -42 and 42, three at -84, 0 and 84. Zero costs, or more than three, also
                // start at -84, but the loop places at most as many costs as there are slots.
                int nSpace = 84;
                int nStartX = 0;
                if (lstAwards.Count == 1)
                {
                    nStartX = 0;
                }
                else if (lstAwards.Count == 2)
                {
                    nStartX = -nSpace / 2;
                }
                else
                {
                    nStartX = -nSpace;
                }

                for (int i = 0; i < m_lstMetails.Count; ++i)
                {
                    if (i < lstAwards.Count)
                    {
                        m_lstMetails[i].gameObject.SetActive(true);
                        m_lstMetails[i].SetData(lstAwards[i].awardTypeID, lstAwards[i].awardValue);

                        m_lstMetails[i].transform.localPosition = new Vector3(nStartX + i * nSpace, m_posBase.y, m_posBase.z);
                    }
                    else
                    {
                        // Unused slots are cleared as well as hidden, so they keep no previous
                        // cost.
                        m_lstMetails[i].ClearDisplay();
                        m_lstMetails[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    private void CreateUI()
    {
        if (m_itemObject == null)
        {
            m_itemObject = transform.FindChild("ZYObjectInfo").GetComponent<TreasureItemInfoObject>();
        }

        if (m_lifeWashInfo == null)
        {
            m_lifeWashInfo = transform.FindChild("ForgingAttrib/LifeWash").GetComponent<TreasureForgingAttribCell>();
        }

        if (m_physicalAttackWashInfo == null)
        {
            m_physicalAttackWashInfo = transform.FindChild("ForgingAttrib/PhysicalAttackWash").GetComponent<TreasureForgingAttribCell>();
        }

        if (m_magicAttackWashInfo == null)
        {
            m_magicAttackWashInfo = transform.FindChild("ForgingAttrib/MagicAttackWash").GetComponent<TreasureForgingAttribCell>();
        }

        if (m_physicalDefineWashInfo == null)
        {
            m_physicalDefineWashInfo = transform.FindChild("ForgingAttrib/PhysicalDefineWash").GetComponent<TreasureForgingAttribCell>();
        }

        if (m_magicDefineWashInfo == null)
        {
            m_magicDefineWashInfo = transform.FindChild("ForgingAttrib/MagicDefineWash").GetComponent<TreasureForgingAttribCell>();
        }

        if (m_goMetailLayer == null)
        {
            m_goMetailLayer = transform.FindChild("UpgradeInfo").gameObject;
        }

        if (m_lstMetails.Count == 0)
        {
            for (int i = 1; i <= 3; ++i)
            {
                string strPath = "UpgradeInfo/UIMetailItem_" + i;

                UIMetailItemObject panel = transform.FindChild(strPath).GetComponent<UIMetailItemObject>();
                panel.isShowDrop = true;
                panel.gameObject.SetActive(false);

                m_lstMetails.Add(panel);
                // Overwritten on each pass, so m_posBase ends as the position of UIMetailItem_3.
                m_posBase = panel.transform.localPosition;
            }
        }

        if (m_btnForging == null)
        {
            m_btnForging = transform.FindChild("BtnForging").GetComponent<ExButton>();
            m_btnForging.onClick.Add(new EventDelegate(OnBtnForgingClick));
        }

        if (m_btnBreach == null)
        {
            m_btnBreach = transform.FindChild("BtnBreach").GetComponent<ExButton>();
            // The breach button uses the same handler as forging; OnBtnForgingClick works out
            // which request to send from the item's current values.
            m_btnBreach.onClick.Add(new EventDelegate(OnBtnForgingClick));
        }

        if (m_goMaxStarTip == null)
        {
            m_goMaxStarTip = transform.FindChild("txtMaxWashTip").gameObject;
            m_goMaxStarTip.SetActive(false);
        }
    }

    private void OnBtnForgingClick()
    {
        // Re-derives the forge-or-breach choice with the same rule as UpdateDisplay, instead of
        // relying on which button was visible.
        CItemUnitData itemData = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
        if (itemData != null)
        {
            CItemWashUnitConfig itemWashConfig = CConfig.ItemWash.GetItemWashConfig(itemData.nItemTypeID, itemData.nBreakThroughLev);
            if (itemWashConfig != null)
            {
                List<AwardInfo> lstAwards = itemWashConfig.GetWashConsumes();
                bool bNormalForgin = true;
                // When all caps are reached but no next level exists, bNormalForgin stays true,
                // the wash costs are checked and a forging request is sent.
                if (itemData.nWashLife >= itemWashConfig.nLifeMax && itemData.nWashPhysicalAttack >= itemWashConfig.nPhysicalAttackMax
                    && itemData.nWashPhysicalDefense >= itemWashConfig.nPhysicalDefenseMax && itemData.nWashMagicAttack >= itemWashConfig.nMagicAttackMax
                    && itemData.nWashMagicDefense >= itemWashConfig.nMagicDefenseMax)
                {
                    //如果已经最大了，则进行一下检查，可以是突破到下一阶
                    CItemWashUnitConfig nextConfig = CConfig.ItemWash.GetItemWashConfig(itemData.nItemTypeID, itemData.nBreakThroughLev + 1);
                    if (nextConfig != null)
                    {
                        bNormalForgin = false;
                        lstAwards = nextConfig.GetBreachConsumes();
                    }
                }

                //检查一下消耗，不足时提示
                for (int i = 0; i < lstAwards.Count; ++i)
                {
                    // Each cost is compared with the total amount held for that item type; the
                    // first shortfall shows a tip naming the material and returns, so no request
                    // is sent. For example, a cost of 10 with 7 held stops here.
                    int nHava = Utils.GetItemTotalAmount(lstAwards[i].awardTypeID);
                    if (nHava < lstAwards[i].awardValue)
                    {
                        CUIPanelContral.ShowTipByKey("err_item_not_enough", new object[]{CConfig.ItemType.GetItemQulityName(lstAwards[i].awardTypeID, true)});
                        return;
                    }
                }

                // A request is sent only after every cost has passed the check above; an empty
                // cost list passes trivially.
                if (bNormalForgin == true)
                {
                    CData.item.SendItemForgingByOnce(itemData.nItemID);
                }
                else
                {
                    CData.item.BreakThroughItem(itemData.nItemID);
                }
            }
        }
    }

    private object OnQueryWashInfoEvent(params object[] objs)
    {
        CItemUnitData itemData = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
        if (itemData != null)
        {
        }
        return null;
    }

    private object OnWashOKEvent(params object[] objs)
    {
        // A successful wash, like a successful breach below, just redraws the page from the item's
        // current data.
        UpdateDisplay();
        return null;
    }

    private object OnItemBreachSuccessEvent(params object[] objs)
    {
        UpdateDisplay();

        return null;
    }
}
