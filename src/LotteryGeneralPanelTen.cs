/*
 * Shows the results of a ten-draw in a five-by-two grid and reveals them one by one. The caller
 * runs InitData, then fills slots through SetGeneralData or SetItemData. Filling slot 0 hides the
 * buttons and shows Continue after about 1.67 seconds. Filling slot 9 starts a 0.16-second timer,
 * which Update uses to reveal slots 0 to 9 in turn. When Continue is clicked, the slots registered
 * with SetBombList are turned into items. The Again button checks money against either the default
 * multi-draw cost or a price from activity 41.
 */
using System.Collections.Generic;
using UnityEngine;

public class LotteryGeneralPanelTen : MonoBehaviour
{
    public struct LotteryGeneralItemInfo
    {
        public int nIndex;

        public int nItemType;

        public int nItemCount;
    }

    private const int SHOW_MAX_ROW_COUNT = 5;

    private GameObject m_goAgainBtn;

    private GameObject m_goSureBtn;

    private GameObject m_goContinueBtn;

    private UILabel m_labelPrice;

    private LotteryGeneralPanelTenResult[] m_listResultScript = new LotteryGeneralPanelTenResult[10];

    /// <summary>
    /// Index of the next slot to reveal. Update runs it upward from 0, and reaching 10 ends the
    /// reveal.
    /// </summary>
    private int nItemIndex;

    private UILabel m_labelSoul;

    private CTimer timerItem = new CTimer();

    /// <summary>
    /// Slots to convert on Continue, keyed by slot index. InitData clears this before each draw.
    /// </summary>
    private Dictionary<int, LotteryGeneralPanelTen.LotteryGeneralItemInfo> m_dictBomb = new Dictionary<int, LotteryGeneralPanelTen.LotteryGeneralItemInfo>();

    /// <summary>
    /// The activity 41 price for the current draw, or 0 when the default cost applies.
    /// </summary>
    private int m_disPrice = 0;

    private void Awake()
    {
        this.m_goAgainBtn = base.transform.FindChild("AgainBtn").gameObject;
        this.m_goSureBtn = base.transform.FindChild("SureBtn").gameObject;
        this.m_goContinueBtn = base.transform.FindChild("ContinueBtn").gameObject;
        this.m_labelPrice = base.transform.FindChild("AgainBtn/PriceLabel").GetComponent<UILabel>();
        Vector3 vecStart = new Vector3(-240f, 85f, 0f);
        for (int i = 0; i < 10; i++)
        {
            this.m_listResultScript[i] = base.transform.FindChild("Result" + i.ToString()).GetComponent<LotteryGeneralPanelTenResult>();
            int nRow = i / 5;
            int nCol = i % 5;
            // Slot i goes to row i / 5 and column i % 5, starting from (-240, 85), with 120
            // between columns and 130 between rows. For example, slot 7 lands at (0, -45).
            this.m_listResultScript[i].transform.localPosition = new Vector3(vecStart.x + (float)nCol * 120f, vecStart.y - (float)nRow * 130f, 0f);
        }
        this.m_labelSoul = base.transform.FindChild("SoulLabel").GetComponent<UILabel>();
        UIEventListener.Get(this.m_goAgainBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickAgainBtn);
        UIEventListener.Get(this.m_goSureBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickSureBtn);
        UIEventListener.Get(this.m_goContinueBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickContinueBtn);
        this.m_labelSoul.gameObject.SetActive(false);
    }

    private void OnClickAgainBtn(GameObject go)
    {
        // With no activity price, the check uses luckDrawRoleMultiCost; with one, it uses
        // m_disPrice. This way the check always matches the price shown on the button.
        if ((CData.playerInfo.nEMoney < CConfig.Config.luckDrawRoleMultiCost && this.m_disPrice == 0) || (CData.playerInfo.nEMoney < this.m_disPrice && this.m_disPrice > 0))
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
            return;
        }
        // Stopping the reveal timer keeps Update from revealing slots of this draw after the next
        // draw starts.
        this.timerItem.Clear();
        EventDispatcher.GameWorld.DispatchEvent("LotteryGeneralTenAgain", new object[0]);
    }

    private void OnClickSureBtn(GameObject go)
    {
        this.timerItem.Clear();
        EventDispatcher.GameWorld.DispatchEvent("ShowLotteryGeneralMain", new object[0]);
        base.gameObject.SetActive(false);
    }

    private void OnClickContinueBtn(GameObject go)
    {
        this.m_goAgainBtn.SetActive(true);
        this.m_goSureBtn.SetActive(true);
        this.m_goContinueBtn.SetActive(false);
        // The bomb effects run first, and then ChangeBombInfo switches each registered slot to its
        // item view.
        this.SetBombEffect();
        this.ChangeBombInfo();
    }

    public void SetBombList(LotteryGeneralPanelTen.LotteryGeneralItemInfo info)
    {
        // Dictionary.Add throws on a repeated key, so each slot index can be registered only once
        // between InitData calls.
        this.m_dictBomb.Add(info.nIndex, info);
    }

    private void SetBombEffect()
    {
        Dictionary<int, LotteryGeneralPanelTen.LotteryGeneralItemInfo>.Enumerator enumerator = this.m_dictBomb.GetEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<int, LotteryGeneralPanelTen.LotteryGeneralItemInfo> current = enumerator.Current;
            this.m_listResultScript[current.Value.nIndex].ShowBombEffect();
        }
    }

    private void ChangeBombInfo()
    {
        Dictionary<int, LotteryGeneralPanelTen.LotteryGeneralItemInfo>.Enumerator enumerator = this.m_dictBomb.GetEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<int, LotteryGeneralPanelTen.LotteryGeneralItemInfo> current = enumerator.Current;
            this.m_listResultScript[current.Value.nIndex].ShowItemSpecial(current.Value.nIndex, current.Value.nItemType, current.Value.nItemCount);
        }
    }

    /// <summary>
    /// Slot 0 starts the button sequence. Slot 9, or any higher index, resets nItemIndex to 0 and
    /// starts the reveal timer.
    /// </summary>
    public void SetGeneralData(int iIndex, int iGeneralTypeID, int nModel, bool bComSoul)
    {
        this.m_listResultScript[iIndex].SetGeneralData(iIndex, iGeneralTypeID, nModel, bComSoul);
        if (iIndex == 0)
        {
            this.m_labelSoul.gameObject.SetActive(false);
            this.SetActionBegin();
        }
        else if (iIndex + 1 >= 10)
        {
            this.nItemIndex = 0;
            this.timerItem.Startup(0.16f);
        }
    }

    public void SetItemData(int iIndex, int iItemType, int iNum)
    {
        this.m_listResultScript[iIndex].SetItemData(iIndex, iItemType, iNum);
        if (iIndex == 0)
        {
            this.SetActionBegin();
        }
        else if (iIndex + 1 >= 10)
        {
            this.nItemIndex = 0;
            this.timerItem.Startup(0.16f);
        }
    }

    private void SetActionBegin()
    {
        this.m_goAgainBtn.SetActive(false);
        this.m_goSureBtn.SetActive(false);
        this.m_goContinueBtn.SetActive(false);
        // Invoke finds SetActionEnd by name, so renaming that method would stop Continue from
        // appearing.
        base.Invoke("SetActionEnd", 1.6666666f);
    }

    private void SetActionEnd()
    {
        this.m_goContinueBtn.SetActive(true);
    }

    private void Update()
    {
        // Each timer tick reveals one slot: ticks 1 to 10 show slots 0 to 9, and tick 11 sets the
        // soul label text and stops the timer.
        if (this.timerItem.ToNextTime())
        {
            if (this.nItemIndex >= 0 && this.nItemIndex < 10)
            {
                this.m_listResultScript[this.nItemIndex].ShowEffect();
            }
            else
            {
                this.m_labelSoul.text = CConfig.CString.FormatStr("lottery_equip_get_fragment", new object[]
                {
                    CConfig.Config.luckDrawRoleMultiSoul
                });
                this.timerItem.Clear();
            }
            this.nItemIndex++;
        }
    }

    public void InitData()
    {
        this.m_dictBomb.Clear();
        this.nItemIndex = 0;
        this.SetLotteryTenPrice();
        this.m_goContinueBtn.SetActive(false);
        for (int i = 0; i < 10; i++)
        {
            this.m_listResultScript[i].InitData();
        }
    }

    /// <summary>
    /// Reads activity 41. If the activity or its config is missing, the label shows
    /// luckDrawRoleMultiCost and m_disPrice stays 0.
    /// </summary>
    private void SetLotteryTenPrice()
    {
        this.m_disPrice = 0;
        CActiveUnitData activeData = CData.active.GetActiveData(41);
        if (activeData == null)
        {
            this.m_labelPrice.text = CConfig.Config.luckDrawRoleMultiCost.ToString();
        }
        else
        {
            CActivityTypeUnitConfig config = activeData.config;
            if (config != null)
            {
                this.m_labelPrice.text = config.nData.ToString();
                this.m_disPrice = config.nData;
            }
            else
            {
                this.m_labelPrice.text = CConfig.Config.luckDrawRoleMultiCost.ToString();
            }
        }
    }
}
