/*
 * Shows the result of one extreme equipment draw. The main panel activates it and calls
 * SetItemData, and its two buttons report back through global events. Again checks the player's
 * EMoney against the single-draw cost and then raises LotteryEquipOneAgain. Confirm raises
 * ShowLotteryEquipMain and hides the panel.
 */
using UnityEngine;
using Network;

// 抽装备道具1次
// 显示一次抽取结果
public class LotteryEquipExtremePanelOne : MonoBehaviour
{
    /// <summary>
    /// Y position both buttons are moved to whenever a result is shown.
    /// </summary>
    private int ITEM_POS_Y = -185;
    private GameObject m_goAgainBtn;

    private GameObject m_goSureBtn;

    private UILabel m_labelPrice;

    private LotteryEquipPanelOneItem m_scriptLotteryResultItem;

    private UILabel m_labelFragment;

    private Transform m_tfGoOn;

    private UITexture m_iconCost;

    // - EVENT -
    private void Awake()
    {
        m_goAgainBtn = transform.FindChild("AgainBtn").gameObject;
        m_goSureBtn = transform.FindChild("SureBtn").gameObject;
        m_labelPrice = transform.FindChild("AgainBtn/PriceLabel").GetComponent<UILabel>();
        m_scriptLotteryResultItem = transform.FindChild("Item").GetComponent<LotteryEquipPanelOneItem>();
        m_labelFragment = transform.FindChild("FragmentLabel").GetComponent<UILabel>();
        m_tfGoOn = m_goAgainBtn.transform.FindChild("GoOnLabel");
        m_iconCost = m_goAgainBtn.transform.FindChild("CostTexture").GetComponent<UITexture>();
        UIEventListener.Get(m_goAgainBtn).onClick = OnClickAgainBtn;
        UIEventListener.Get(m_goSureBtn).onClick = OnClickSureBtn;
        // Starts hidden until the main panel shows a result; the fragment label stays hidden even
        // though SetItemData fills its text.
        gameObject.SetActive(false);
        m_labelFragment.gameObject.SetActive(false);
    }

    // 再来一次
    private void OnClickAgainBtn(GameObject go)
    {
        // The main panel checks the balance again in OnClickOneReady, so a short balance is caught
        // both here and there.
        if (CData.playerInfo.nEMoney < CConfig.Config.luckDrawSingleCost)  // 抽一次所需仙玉
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
            return;
        }

        EventDispatcher.GameWorld.DispatchEvent("LotteryEquipOneAgain");
    }

    // 确定
    private void OnClickSureBtn(GameObject go)
    {
        EventDispatcher.GameWorld.DispatchEvent("ShowLotteryEquipMain");
        gameObject.SetActive(false);
    }

    // 显示单次抽取结果
    public void SetItemData(int iItemType, int iNum)
    {
        m_scriptLotteryResultItem.gameObject.SetActive(true);
        m_goAgainBtn.transform.localPosition = new Vector3(m_goAgainBtn.transform.localPosition.x, ITEM_POS_Y, 0.0f);
        m_goSureBtn.transform.localPosition = new Vector3(m_goSureBtn.transform.localPosition.x, ITEM_POS_Y, 0.0f);
        m_scriptLotteryResultItem.SetData(iItemType, iNum);
        // The fragment text is formatted with the single-draw cost.
        m_labelFragment.text = CConfig.CString.FormatStr("lottery_equip_get_fragment",CConfig.Config.luckDrawSingleCost);

        UpdateMainOneStatus();
    }

    private void UpdateMainOneStatus ()
    {
        m_tfGoOn.gameObject.SetActive(true);
        // Places the continue label at x -50 and shows the cost icon and single-draw price next to
        // it on the Again button.
        m_tfGoOn.localPosition = new Vector3(-50,0,0);
        m_iconCost.gameObject.SetActive(true);
        CResManager.singleton.LoadItemUIRes(m_iconCost, 2, string.Empty);
        m_labelPrice.gameObject.SetActive(true);
        m_labelPrice.text = CConfig.Config.luckDrawSingleCost.ToString();

    }
}
