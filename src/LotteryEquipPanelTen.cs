/*
 * Drives the ten-draw result screen: ten result slots in a grid, an again button and a confirm
 * button. Callers fill slots with SetItemData or SetExceptionData in index order. Slot 0 hides the
 * buttons and schedules their return. Slot 9 starts a timer whose ticks in Update reveal the slots
 * one by one. The again button checks currency against the price chosen by InitData before raising
 * its event.
 */
using UnityEngine;
/// <summary>
/// 抽装备界面的十连抽
/// </summary>
public class LotteryEquipPanelTen : MonoBehaviour
{
    /// <summary>
    /// Number of columns per row: slot 7 is row 1, column 2, so its position is (-50 + 240, 24 -
    /// 118) = (190, -94).
    /// </summary>
    private const int SHOW_MAX_ROW_COUNT = 5;

    private GameObject m_goAgainBtn;
    private GameObject m_goSureBtn;
    private UILabel m_labelPrice;
    private UILabel m_labelFragment;
    /// <summary>
    /// 物品个体
    /// </summary>
    private LotteryEquipPanelTenResult[] m_listResultScript = new LotteryEquipPanelTenResult[10];
    private CTimer timerItem = new CTimer();
    int nItemIndex;

    /// <summary>
    /// Zero means no discount; otherwise the discounted ten-draw price, set by SetLotteryTenPrice.
    /// </summary>
    int m_disPrice = 0;

    private void Awake()
    {
        m_goAgainBtn = transform.FindChild("AgainBtn").gameObject;
        m_goSureBtn = transform.FindChild("SureBtn").gameObject;
        m_labelPrice = transform.FindChild("AgainBtn/PriceLabel").GetComponent<UILabel>();
        m_labelFragment = transform.FindChild("FragmentLabel").GetComponent<UILabel>();


        Vector3 vPos = new Vector3(-50, 24, 0);
        for (int index = 0; index < 10; index++)
        {
            m_listResultScript[index] = transform.FindChild("Result" + index).GetComponent<LotteryEquipPanelTenResult>();
            int nRow = index / SHOW_MAX_ROW_COUNT;
            int nColumn = index % SHOW_MAX_ROW_COUNT;
            m_listResultScript[index].transform.localPosition = new Vector3(vPos.x + nColumn * 120, vPos.y - nRow * 118, 0);
        }
        UIEventListener.Get(m_goAgainBtn).onClick = OnClickAgainBtn;
        UIEventListener.Get(m_goSureBtn).onClick = OnClickSureBtn;

        // The panel starts hidden.
        gameObject.SetActive(false);
    }

    //再抽一次
    private void OnClickAgainBtn(GameObject go)
    {
       // && binds tighter than ||: without a discount the configured cost is compared, with one
       // the discounted price is compared.
       if (CData.playerInfo.nEMoney < CConfig.Config.luckDrawItemMultiCost && m_disPrice == 0 ||
           CData.playerInfo.nEMoney < m_disPrice && m_disPrice > 0)
       {
           CUIPanelContral.ShowPayTipsPanel(string.Empty);
           return;
       }
       // Stops any reveal still running before the next draw is requested.
       timerItem.Clear();
       EventDispatcher.GameWorld.DispatchEvent("LotteryEquipTenAgain");
    }

    private void OnClickSureBtn(GameObject go)
    {
        timerItem.Clear();
        EventDispatcher.GameWorld.DispatchEvent("ShowLotteryEquipMain");
        gameObject.SetActive(false);
    }

    //设置物品数据
    public void SetItemData(int iIndex, int iItemType, int iNum)
    {
        m_listResultScript[iIndex].SetItemData(iIndex, iItemType, iNum);
        // Slot 0 starts a new round by hiding the buttons. The last slot (index 9) resets the
        // reveal counter and starts the timer.
        if (iIndex == 0)
        {
            m_labelFragment.gameObject.SetActive(false);
            SetActionBegin();
        }
        else if (iIndex + 1 >= 10)
        {
            nItemIndex = 0;
            timerItem.Startup(0.16f);
        }
    }

    public void InitData()
    {
        SetLotteryTenPrice();

        for (int index = 0; index < 10; index++)
        {
            SetExceptionData(index);
        }
    }

    public void SetExceptionData(int iIndex)
    {
        // The slot is filled with item type 0 and count 0, then follows the same round start and
        // reveal steps as SetItemData.
        m_listResultScript[iIndex].SetExceptionData(iIndex);
        if (iIndex == 0)
        {
            m_labelFragment.gameObject.SetActive(false);
            SetActionBegin();
        }
        else if (iIndex + 1  >= 10)
        {
            nItemIndex = 0;
            timerItem.Startup(0.16f);
        }
    }


    void SetActionBegin()
    {
        m_goAgainBtn.SetActive(false);
        m_goSureBtn.SetActive(false);

        // 10 / 60 * 10 is about 1.67 seconds before the buttons come back.
        this.Invoke("SetActionEnd", 10.0f / 60 * 10);
    }

    void SetActionEnd()
    {
        m_goAgainBtn.SetActive(true);
        m_goSureBtn.SetActive(true);
    }

    void Update()
    {
        // Counts 0 to 9 reveal one slot per tick. At 10 the fragment label is hidden and the timer
        // is cleared, ending the sequence.
        if (timerItem.ToNextTime())
        {
            if (nItemIndex >= 0 && nItemIndex < 10)
            {
                m_listResultScript[nItemIndex].ShowEffect();
            }
            else
            {
                m_labelFragment.gameObject.SetActive(false);
                timerItem.Clear();
            }

            nItemIndex++;
        }
    }

    /// <summary>
    /// Uses the discount activity's nData as price when that activity and its config exist.
    /// Otherwise it shows the configured multi-draw cost and leaves m_disPrice at 0.
    /// </summary>
    private void SetLotteryTenPrice()
    {
        m_disPrice = 0;
        CActiveUnitData actData = CData.active.GetActiveData((int)enActiveType.ActiveType_LuckDrawDiscount);

        if (actData == null)
        {
            m_labelPrice.text = CConfig.Config.luckDrawItemMultiCost.ToString();
            return;
        }

        CActivityTypeUnitConfig config = actData.config;
        if (config != null)
        {
            m_labelPrice.text = config.nData.ToString();

            m_disPrice = config.nData;
        }
        else
        {
            m_labelPrice.text = CConfig.Config.luckDrawItemMultiCost.ToString();
        }
    }
}
