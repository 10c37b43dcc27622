/*
 * Shows the ten extreme equipment draw results in a five-column grid and reveals them one by one.
 * The main panel calls InitData, which sets the price and puts placeholders in every slot, then
 * calls SetItemData for each real result. Writing slot 0 hides the buttons for about 1.67 seconds,
 * and writing the last slot restarts the reveal timer that Update follows. The buttons raise
 * LotteryEquipTenAgain or ShowLotteryEquipMain and stop the reveal.
 */
using UnityEngine;

// 抽装备道具10次
// 显示十次抽取结果
public class LotteryEquipExtremePanelTen : MonoBehaviour
{
    /// <summary>
    /// Used as the column count: slot i goes to row i / 5 and column i % 5.
    /// </summary>
    private const int SHOW_MAX_ROW_COUNT = 5;

    private GameObject m_goAgainBtn;

    private GameObject m_goSureBtn;

    private UILabel m_labelPrice;

    /// <summary>
    /// Ten result slots; Update reveals only indices 0 to 9.
    /// </summary>
    private LotteryEquipPanelTenResult[] m_listResultScript = new LotteryEquipPanelTenResult[10];

    /// <summary>
    /// Next slot whose effect Update will play; reset to 0 whenever the last slot is written.
    /// </summary>
    private int nItemIndex;

    private CTimer timerItem=new CTimer ();

    private int m_disPrice = 0;
    // - EVENT -
    private void Awake()
    {
        m_goAgainBtn = transform.FindChild("AgainBtn").gameObject;
        m_goSureBtn = transform.FindChild("SureBtn").gameObject;
        m_labelPrice = transform.FindChild("AgainBtn/PriceLabel").GetComponent<UILabel>();
        Vector3 positionBegin = new Vector3(-50, 24, 0);
        for (int i = 0; i < (int)ELotteryTenMaxCount.ELTMC_MaxCount; ++i)
        {
            m_listResultScript[i] = transform.FindChild("Result" + i.ToString()).GetComponent<LotteryEquipPanelTenResult>();
            int iRow = i / SHOW_MAX_ROW_COUNT;
            int iCol = i % SHOW_MAX_ROW_COUNT;
            // Slot 7, for example, is row 1, column 2, so it sits at (-50 + 2 * 120, 24 - 1 * 118)
            // = (190, -94).
            m_listResultScript[i].transform.localPosition = new Vector3(positionBegin.x + iCol * 120, positionBegin.y - iRow * 118, 0.0f);
        }
        UIEventListener.Get(m_goAgainBtn).onClick = OnClickAgainBtn;
        UIEventListener.Get(m_goSureBtn).onClick = OnClickSureBtn;
        gameObject.SetActive(false);
    }

    // 再来一次
    private void OnClickAgainBtn(GameObject go)
    {
        if (CData.playerInfo.nEMoney < CConfig.Config.luckDrawMultiCost)  // 抽十次所需仙玉
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
            return;
        }
        // Stops any reveal still running before the main panel starts a new draw.
        timerItem.Clear();

        EventDispatcher.GameWorld.DispatchEvent("LotteryEquipTenAgain");
    }

    // 确定
    private void OnClickSureBtn(GameObject go)
    {

        timerItem.Clear();

        EventDispatcher.GameWorld.DispatchEvent("ShowLotteryEquipMain");
        gameObject.SetActive(false);
    }

    // 十次抽取结果
    public void SetItemData(int iIndex, int iItemType, int iNum)
    {
        m_listResultScript[iIndex].SetItemData(iIndex, iItemType, iNum);

    
        // InitData and then ShowTen each write slot 0, so the buttons are hidden again on each
        // pass.
        if (iIndex == 0)
        {
            SetActionBegin();
        }
        // Writing the last slot restarts the reveal from slot 0 with a 0.16-second step.
        if (iIndex + 1 >= (int)ELotteryTenMaxCount.ELTMC_MaxCount)
        {
           
            nItemIndex = 0;
            timerItem.Startup(0.16f);
                
        }
    }
   

    /// <summary>
    /// 初始化抽取数据
    /// </summary>
    public void InitData ()
    {
        SetLotteryTenPrice();
        for (int i = 0; i < (int)ELotteryTenMaxCount.ELTMC_MaxCount; ++i)
        {
            SetExceptionData(i);
        }
    }

    /// <summary>
    /// Puts placeholder data in a slot and runs the same start and end steps as SetItemData.
    /// </summary>
    public void SetExceptionData(int iIndex)
    {
        m_listResultScript[iIndex].SetExceptionData(iIndex);
        
        if (iIndex == 0)
        {
            SetActionBegin();
        }

        if (iIndex + 1 >= (int)ELotteryTenMaxCount.ELTMC_MaxCount)
        {
            nItemIndex = 0;    
            timerItem.Startup(0.16f);
        }
    }

    void SetActionBegin()
    {
        m_goAgainBtn.SetActive(false);
        m_goSureBtn.SetActive(false);
        // (1 / 60) * 100 gives about 1.67 seconds before the buttons come back.
        Invoke("SetActionEnd", (float)(1.0 / 60.0) * 100);

    }

    void SetActionEnd()
    {
        m_goAgainBtn.SetActive(true);
        m_goSureBtn.SetActive(true);

    }

    void Update()
    {
        if (timerItem.ToNextTime())
        {

            // Each time the timer reports a step, the next slot plays its effect; once the index
            // passes 9 the timer is cleared and the reveal ends.
            if (nItemIndex >= 0 && nItemIndex < 10)
            {
                m_listResultScript[nItemIndex].ShowEffect();
            }
            else
            {
                timerItem.Clear();
            }
            nItemIndex++;
        }
        
    }

    /// <summary>
    /// Shows the discounted ten-draw price on the Again button when the ENUM_ACTIVE_Active_50
    /// activity has data and a config attached; otherwise it shows the full cost.
    /// </summary>
    private void SetLotteryTenPrice()
    {
        m_disPrice = 0;

        CActiveUnitData actData = CData.active.GetActiveData((int)ENUM_ACTIVE_TYPE.ENUM_ACTIVE_Active_50);
        if (null == actData)
        {
            m_labelPrice.text = CConfig.Config.luckDrawMultiCost.ToString();

            return;
        }

        // Reads the config attached to the activity data rather than looking it up separately.
        CActivityTypeUnitConfig unitConfig = actData.config;
        if (null != unitConfig)
        {
            m_labelPrice.text = unitConfig.nData.ToString();
            m_disPrice = unitConfig.nData;
        }
        else
        {
            m_labelPrice.text = CConfig.Config.luckDrawMultiCost.ToString();
        }
    }
}
