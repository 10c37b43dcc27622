/*
 * Fills one row of the corps auction history from a CCorpAuctionLogUnitData: item icon, item name,
 * deal time, and either the deal price or a not-dealt label. A price of zero selects the not-dealt
 * case, and that case is applied both through the labels' scale and through the not-dealt label's
 * active state.
 */
using UnityEngine;

public class CorpAuctionRecordSubAuctionCell:MonoBehaviour
{
    CommonAward m_award;
    UILabel m_txtName;
    UILabel m_txtDealTime;
    UILabel m_txtDealPrice;
    UILabel m_txtNotDeal;

    void Awake()
    {
        m_award = transform.FindChild("UICommonAward").GetComponent<CommonAward>();
        m_txtName = transform.FindChild("txtName").GetComponent<UILabel>();
        m_txtDealTime = transform.FindChild("txtTime").GetComponent<UILabel>();
        m_txtDealPrice = transform.FindChild("txtPrice").GetComponent<UILabel>();
        m_txtNotDeal = transform.FindChild("txtNotDeal").GetComponent<UILabel>();
    }

    public void SetData(CCorpAuctionLogUnitData logData)
    {
        if (logData != null)
        {
            m_award.InitAward(logData.nItemTypeID, logData.usItemCnt, false, false, false);
            CItemTypeUnitConfig itemTypeUnit = CConfig.ItemType.GetItemTypeByID(logData.nItemTypeID);
            if (itemTypeUnit != null)
            {
                m_txtName.text = itemTypeUnit.strName; //物品名字
            }

            // A non-zero price shows the price label and shrinks the not-dealt label to zero
            // scale; a zero price does the reverse.
            if (logData.nPrice != 0)
            {
                m_txtDealPrice.text = logData.nPrice.ToString();
                m_txtDealPrice.transform.localScale = Vector3.one;
                m_txtNotDeal.transform.localScale = Vector3.zero;
            }
            else
            {
                m_txtDealPrice.transform.localScale = Vector3.zero;
                m_txtNotDeal.transform.localScale = Vector3.one;
            }

            m_txtDealTime.text = Utils.getMonthDayFormatTimeBySec(logData.nTimestamp); //拍卖时间

            // Also activates the not-dealt label only when nPrice is 0, matching the scale switch
            // above.
            Utils.SetActiveSafety(m_txtNotDeal.gameObject, logData.nPrice == 0);
        }
    }
}
