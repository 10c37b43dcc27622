/*
 * Shows a purchasable fund activity: a buy button gated by VIP level and currency, a bought
 * marker, and a pooled stack of award rows. UpdateUI only stores the activity. UpdateActive fills
 * the header, rebuilds the rows through ClearCell and GetCell in sorted order, and splits the
 * currency each row reports into claimed and still-to-claim sums. Query and claim events rerun the
 * full rebuild while the page is active in the hierarchy. A confirmed purchase calls
 * CData.active.BuyFundEMoney.
 */
using System.Collections.Generic;
using UnityEngine;

public class OperateActivePanelSubLayout9 : OperateActivePanelSubLayout
{
    private const int ITEM_HEIGHT = 120;
    private UILabel lblBuy;
    private UILabel lblAward;
    private ExButton btnBuy;
    private UILabel lblBuyPrice;
    private UILabel lblBuyAskVip;
    private GameObject goBuyEd;
    private GameObject goAwardPrefab;
    private UIScrollView scrollView;
    /// <summary>
    /// Purchase price copied from the config's nData in UpdateActive; it stays 0 until that runs,
    /// and the buy click compares the player's currency against it.
    /// </summary>
    private int nCost;
    private int m_nCellIndex;
    private List<OperateActivePanelSubLayoutItem9> lstAward = new List<OperateActivePanelSubLayoutItem9>();

    private CActiveUnitData m_data = new CActiveUnitData();

    void Awake()
    {
        lblBuy = transform.FindChild("Title/buy").GetComponent<UILabel>();
        lblAward = transform.FindChild("Title/award").GetComponent<UILabel>();
        btnBuy = transform.FindChild("Title/btnbuy").GetComponent<ExButton>();
        lblBuyPrice = Utils.FindChildComponentByPath<UILabel>(btnBuy.gameObject, "free");
        lblBuyAskVip = Utils.FindChildComponentByPath<UILabel>(btnBuy.gameObject, "TipsLabel");
        goBuyEd = transform.FindChild("Title/buyed").gameObject;
        btnBuy.onClick.Add(new EventDelegate(OnBtnBuyClickEvent));

        scrollView = transform.FindChild("AwardScrollView").GetComponent<UIScrollView>();
        goAwardPrefab = scrollView.transform.FindChild("AwardItemCell").gameObject;
        // The template row is kept as the clone source and is marked inactive.
        goAwardPrefab.GetComponent<OperateActivePanelSubLayoutItem9>().bActive = false;

        EventDispatcher.GameWorld.Regist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("strGetActiveAwardSuccess", OnUpdateActiveState);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("strGetActiveAwardSuccess", OnUpdateActiveState);
    }

    public override void UpdateUI(CActiveUnitData active)
    {
        if (active == null)
        {
            return;
        }

        // Storing the data does not rebuild anything; the rows change only in UpdateActive.
        nActiveID = active.nActiveID;
        m_data = active;
    }

    public override void UpdateActive()
    {
        base.UpdateActive();

        CActiveUnitData activeUnit = m_data;
        if (activeUnit == null)
        {
            return;
        }
        CActivityTypeUnitConfig csv = m_data.config;
        if (csv == null)
        {
            return;
        }
        nCost = csv.nData;
        lblBuy.text = activeUnit.nAdditonData.ToString();
        // An nData of 0 on the activity means it has not been bought: the buy button shows and the
        // bought marker hides. Any other value reverses both.
        btnBuy.gameObject.SetActive(activeUnit.nData == 0);
        lblBuyPrice.text = csv.nData.ToString();
        goBuyEd.SetActive(activeUnit.nData != 0);
        // The VIP requirement is read from config on each rebuild and passed into the tip text.
        lblBuyAskVip.text = CConfig.CString.FormatStr("activeLayout9BuyVipTip", CConfig.Config.GetActive9BuyVipNeed());

        scrollView.ResetPosition();

        ClearCell();
        // Running sums of the currency each row returns from its UpdateUI, split by whether that
        // award is already claimed.
        int totalEmoney = 0;
        int needEmoney = 0;

        List<CAwardUnitConfig> awardConfig = CConfig.Award.GetAwardByTypeID(csv.nAwardType0);
        awardConfig.Sort(SortAward);
        for (int i = 0; i < awardConfig.Count; i++)
        {
            int emoney = 0;

            OperateActivePanelSubLayoutItem9 layoutCell = GetCell();
            if (layoutCell != null)
            {
                layoutCell.transform.localPosition = new Vector3(goAwardPrefab.transform.localPosition.x, goAwardPrefab.transform.localPosition.y - i * ITEM_HEIGHT, goAwardPrefab.transform.localPosition.z);
                emoney = layoutCell.UpdateUI(activeUnit, csv, awardConfig[i]);
                layoutCell.showEndLine = i < awardConfig.Count - 1;
            }

            // Example: rows worth 100 (claimed), 200 and 300 (unclaimed) give totalEmoney 100 and
            // needEmoney 500. A row that got no cell counts as 0.
            if (activeUnit.IsAward(awardConfig[i].data0))
            {
                totalEmoney += emoney;
            }
            else
            {
                needEmoney += emoney;
            }
        }

        lblAward.text = CConfig.CString.FormatStr("activeLayout9AwardInfo", totalEmoney, needEmoney);
    }

    private void ClearCell()
    {
        for (int i = 0; i < lstAward.Count; i++)
        {
            OperateActivePanelSubLayoutItem9 layout = lstAward[i];
            if (layout == null)
            {
                continue;
            }
            // Parked cells return to the template position, are flagged inactive, and stay pooled
            // for the next rebuild.
            layout.transform.localPosition = goAwardPrefab.transform.localPosition;
            layout.bActive = false;
        }

        m_nCellIndex = 0;
    }

    private OperateActivePanelSubLayoutItem9 GetCell()
    {
        OperateActivePanelSubLayoutItem9 layout = null;
        // Takes the next pooled cell; when the pool runs out, clones the template under the scroll
        // view and appends the clone.
        if (m_nCellIndex < lstAward.Count && lstAward[m_nCellIndex] != null)
        {
            layout = lstAward[m_nCellIndex];
        }
        else
        {
            layout = NGUITools.AddChild(scrollView.gameObject, goAwardPrefab).GetComponent<OperateActivePanelSubLayoutItem9>();
            lstAward.Add(layout);
        }

        if (layout != null)
        {
            layout.bActive = true;
            ++m_nCellIndex;
        }

        return layout;
    }

    private object OnUpdateActiveState(params object[] objs)
    {
        // activeInHierarchy also requires every parent to be active; the whole header and list are
        // rebuilt.
        if (this.gameObject.activeInHierarchy)
        {
            UpdateActive();
        }

        return null;
    }

    /// <summary>
    /// award1 排在 award2 前面
    /// </summary>
    private int SortAward(CAwardUnitConfig award1, CAwardUnitConfig award2)
    {
        // Unclaimed awards come first, then ascending id within each group; the method returns 0
        // when there is no data.
        CActiveUnitData activeUnit = m_data;
        if (activeUnit != null)
        {
            bool bAward1 = activeUnit.IsAward(award1.data0);
            bool bAward2 = activeUnit.IsAward(award2.data0);

            if (bAward1 && !bAward2) //award1已领取, award2未领取
            {
                return 1;
            }
            else if (!bAward1 && bAward2)
            {
                return -1;
            }
            else
            {
                return award1.id < award2.id ? -1 : 1;
            }
        }

        return 0;
    }

    private void OnBtnBuyClickEvent()
    {
        // The VIP check runs first, so a player below the level sees the VIP tip even with enough
        // currency.
        if (CData.playerInfo.nVip < CConfig.Config.GetActive9BuyVipNeed())
        {
            CUIPanelContral.ShowTipByKey("activeLayout9BuyVipErrorTip", CConfig.Config.GetActive9BuyVipNeed());
            return;
        }
        // Example: with nCost 500, exactly 500 currency opens the cost confirmation, while 499
        // opens the pay tips panel instead.
        if (CData.playerInfo.nEMoney >= nCost)
        {
            CUIPanelContral.ShowCostPanel(nCost, OnBuyConfirm, CConfig.CString.FormatStr("activeLayout9BuyTip"));
        }
        else
        {
            CUIPanelContral.ShowPayTipsPanel();
        }
    }

    private void OnBuyConfirm()
    {
        // Reached only through the confirm callback of the cost panel.
        CData.active.BuyFundEMoney();
    }
}
