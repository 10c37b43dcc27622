/*
 * Single-draw result view, hidden from Awake until the main panel's ShowOne calls SetItemData.
 * That call shows the item, lines both buttons up at one height and sets the again button's cost
 * display from the current lottery status. The again button repeats the currency check and sends
 * "LotteryEquipOneAgain", which makes the main panel hide this view and try the draw again. The
 * sure button sends "ShowLotteryEquipMain" and hides the view, which brings the main view back.
 */
using UnityEngine;

public class LotteryEquipPanelOne : MonoBehaviour
{
    /// <summary>
    /// Local Y given to both buttons whenever a result is shown.
    /// </summary>
    private int ITEM_POS_Y = -185;

    private GameObject m_goAgainBtn;
    private GameObject m_goSureBtn;
    private UILabel m_labelPrice;
    private LotteryEquipPanelOneItem m_scriptLotteryResultItem;
    private UILabel m_labelFragment;
    private Transform m_tfGoOn;

    private UITexture m_iconCost;
    private GameObject m_goVipFree;

    void Awake()
    {
        m_goAgainBtn = transform.FindChild("AgainBtn").gameObject;
        m_goSureBtn = transform.FindChild("SureBtn").gameObject;
        m_labelPrice = transform.FindChild("AgainBtn/PriceLabel").GetComponent<UILabel>();
        m_scriptLotteryResultItem = transform.FindChild("Item").GetComponent<LotteryEquipPanelOneItem>();
        m_labelFragment = transform.FindChild("FragmentLabel").GetComponent<UILabel>();
        m_tfGoOn = m_goAgainBtn.transform.FindChild("GoOnLabel");

        m_iconCost = m_goAgainBtn.transform.FindChild("CostTexture").GetComponent<UITexture>();        
        m_goVipFree = m_goAgainBtn.transform.FindChild("VipFreeLabel").gameObject;

        UIEventListener.Get(m_goAgainBtn).onClick = this.OnClickAgainBtn;
        UIEventListener.Get(m_goSureBtn).onClick = this.OnClickSureBtn;

        // Starting hidden matters because the main panel refuses to start a draw while this object
        // is active.
        gameObject.SetActive(false);
        m_labelFragment.gameObject.SetActive(false);
    }

    /// <summary>
    /// Repeats the main panel's currency check so that the pay tip shows here; the main panel
    /// checks again when it handles the event.
    /// </summary>
    void OnClickAgainBtn(GameObject go)
    {
        int nLeftTime = 0;
        int nResLotteryStatus = CData.playerInfo.GetLotteryEquipStatus(ref nLeftTime);
        if (nResLotteryStatus == 1/*优先使用免费*/
            || nResLotteryStatus == 2/*使用道具*/
            || nResLotteryStatus == 3/*VIP不计免费*/)
        {
        }
        else
        {
            //Exchange stone enough?
            if (CData.playerInfo.nEMoney < CConfig.Config.luckDrawItemSingleCost)
            {
                CUIPanelContral.ShowPayTipsPanel();
                return;
            }
        }

        EventDispatcher.GameWorld.DispatchEvent("LotteryEquipOneAgain");
    }

    void OnClickSureBtn(GameObject go)
    {
        EventDispatcher.GameWorld.DispatchEvent("ShowLotteryEquipMain");
        gameObject.SetActive(false);
    }

    public void SetItemData(int iItemType, int iNum)
    {
        m_scriptLotteryResultItem.gameObject.SetActive(true);
        m_goAgainBtn.transform.localPosition = new Vector3(m_goAgainBtn.transform.localPosition.x, ITEM_POS_Y, 0);
        m_goSureBtn.transform.localPosition = new Vector3(m_goSureBtn.transform.localPosition.x, ITEM_POS_Y, 0);
        m_scriptLotteryResultItem.SetData(iItemType, iNum);
        m_labelFragment.text = CConfig.CString.FormatStr("lottery_equip_get_fragment", CConfig.Config.luckDrawItemSingleFragment);

        UpdateMainOneStatus();
    }

    /// <summary>
    /// Status 1 shows only the centred continue label. Status 2 shows the free item's icon and the
    /// owned count out of 1. Status 3 shows only the VIP free label. Any other status shows the
    /// icon for item id 2 and the single-draw price. In both cost cases, the continue label moves
    /// 50 units left to leave room for the icon.
    /// </summary>
    private void UpdateMainOneStatus()
    {
        int nLeftTime = 0;
        int nResLotteryStatus = CData.playerInfo.GetLotteryEquipStatus(ref nLeftTime);
        if (nResLotteryStatus == 1/*优先使用免费*/)
        {            
            m_tfGoOn.gameObject.SetActive(true);
            m_tfGoOn.localPosition = Vector3.zero;   
            m_iconCost.gameObject.SetActive(false);
            m_labelPrice.gameObject.SetActive(false);    
            m_goVipFree.SetActive(false);
        }
        else if (nResLotteryStatus == 2/*使用道具*/)
        {
            m_tfGoOn.gameObject.SetActive(true);
            m_tfGoOn.localPosition = new Vector3(-50, 0, 0);            
            m_iconCost.gameObject.SetActive(true);
            CResManager.singleton.LoadItemUIRes(m_iconCost, CConfig.Config.nLotteryEquipFreeItem);
            m_labelPrice.gameObject.SetActive(true);
            m_labelPrice.text = CConfig.CString.FormatStr("task_status", CData.item.GetAmountByTypeID(CConfig.Config.nLotteryEquipFreeItem), 1);
            m_goVipFree.SetActive(false);
        }
        else if (nResLotteryStatus == 3/*VIP不计免费*/)
        {
            m_tfGoOn.gameObject.SetActive(false);            
            m_iconCost.gameObject.SetActive(false);
            m_labelPrice.gameObject.SetActive(false);
            m_goVipFree.SetActive(true);
        }
        else
        {            
            m_tfGoOn.gameObject.SetActive(true);
            m_tfGoOn.localPosition = new Vector3(-50, 0, 0);
            m_iconCost.gameObject.SetActive(true);
            CResManager.singleton.LoadItemUIRes(m_iconCost, 2);
            m_labelPrice.gameObject.SetActive(true);
            m_labelPrice.text = CConfig.Config.luckDrawItemSingleCost.ToString();
            m_goVipFree.SetActive(false);
        }
    }
}
