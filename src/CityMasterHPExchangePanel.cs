/*
 * Lets the player pick how many HP potions to buy and shows the total cost. ShowBuyPanel activates
 * the panel, reads the used count and the purchase limit, and fills the heal and bonus texts.
 * UpdateUI then adds up the fee for each of the next m_nNum purchases. The minus and add buttons
 * keep the quantity between 1 and the remaining limit; buying sends the request and hides the
 * panel, and closing only deactivates it so it can be shown again.
 */
using UnityEngine;

public class CityMasterHPExchangePanel : MonoBehaviour 
{
    /// <summary>
    /// Chosen quantity; ShowBuyPanel resets it to 1 each time.
    /// </summary>
    private int m_nNum = 0;
    private int m_nBuyTimes = 0;
    /// <summary>
    /// Starts at 0 and is not reset when no config unit is found; at 0 the add button cannot raise
    /// the quantity and the buy button sends nothing.
    /// </summary>
    private int m_nBuyLimit = 0;

	private UILabel m_labelCost;
	private UILabel m_labelNum;
	private UILabel m_labelLimit;
	private ExButton m_btnBuy;
	private UILabel m_labelPotionTipOne;
	private UILabel m_labelPotionTipTotal;
	private UILabel m_labelLifeBouns;

    void Awake()
    {
        CreateUI();
    }

    void CreateUI()
	{
        Utils.AttachComponentByPath(ref m_labelCost, transform, "LabelCost", false, true);
        Utils.AttachComponentByPath(ref m_labelNum, transform, "LabelNum", false, true);
		Utils.AttachComponentByPath(ref m_labelLimit, transform, "LabelLimit", false, true);
		Utils.AttachComponentByPath(ref m_btnBuy, transform, "BtnBuy", false, true);
        Utils.AttachComponentByPath(ref m_labelPotionTipOne, transform, "LabelOne", false, true);
        Utils.AttachComponentByPath(ref m_labelPotionTipTotal, transform, "LabelTotal", false, true);
        Utils.AttachComponentByPath(ref m_labelLifeBouns, transform, "LabelLifeBouns", false, true);

        Utils.UIOnClick(this.gameObject, "BtnClose", OnClickBtnClose, true);
        Utils.UIOnClick(this.gameObject, "Mask", OnClickBtnClose, true);
        Utils.UIOnClick(this.gameObject, "BtnBuy", OnClickBtnBuy, true);
        Utils.UIOnClick(this.gameObject, "BtnMinus", OnClickBtnMinus, true);
        Utils.UIOnClick(this.gameObject, "BtnAdd", OnClickBtnAdd, true);
    }

    public void ShowBuyPanel()
    {
        Utils.SetActiveSafety(this.gameObject,true);
         
        this.m_nNum = 1;
        this.m_nBuyTimes = CData.playerInfo.GetFunUserTime(79);

        var funConfigUnit = Utils.GetHeroVipFunConfigUnit(3026);

        if(funConfigUnit != null)
        {
            this.m_nBuyLimit = funConfigUnit.nFunTimes;

            // Shows the remaining count over the limit, so a limit of 5 with 2 already bought
            // shows "3/5".
            int _nLeft = m_nBuyLimit - m_nBuyTimes;

            m_labelLimit.text = string.Format("{0}/{1}",_nLeft,m_nBuyLimit);
        }
        else
        {
            m_labelLimit.text = null;
        }
        
        int _nHeal = CConfig.Config.nCityMasterPotionHeal;

        int _nBonus = 0;
        if (CData.cityInfo.nowCityOfficalInfo != null)
        {
			var _builderInfo = CData.cityInfo.nowCityOfficalInfo.GetMasterInfo();

            if (_builderInfo != null)
            {
                // The city's master gets a bonus from their own function-use counter, and everyone
                // else gets the city's buy-life percentage; it stays 0 when there is no city or
                // master info.
                if (_builderInfo.nUserID == CData.playerInfo.nAccountID)
                {
                    _nBonus = CData.playerInfo.GetFunUserTime(80);
                }
                else
                {
					_nBonus = CData.cityInfo.nowCityOfficalInfo.nPreferBuyLifePer;
                }
            }
        }

		string _personText = Utils.GetPercentText(_nHeal);
		string _bonusText = Utils.GetPercentText(_nBonus);

        m_labelPotionTipOne.text = CConfig.CString.FormatStr("city_master_hp_potion_tip", _personText);
        m_labelPotionTipTotal.text = CConfig.CString.FormatStr("city_master_hp_potion_tip", _bonusText);
        m_labelLifeBouns.text = CConfig.Config.nCityMasterLifeBouns.ToString();

        UpdateUI();
    }
    private void UpdateUI()
    {
        m_labelNum.text = m_nNum.ToString() ;

        int nCost = 0;

        // Fees depend on the purchase count, so buying 3 after 2 earlier buys adds the fees for
        // counts 2, 3 and 4; a missing cost entry adds nothing.
        for (int i = 0; i < m_nNum; i++)
        {
            CFunCostUnitConfig cost = CConfig.FunCostConfig.GetCountFunConfigUnit(3026, m_nBuyTimes + i);
            if(cost != null)
            {
                nCost += cost.GetFunFeeByTimes();
            }
        }

        m_labelCost.text = nCost.ToString();
    }

    private void OnClickBtnMinus(GameObject go)
    {
        // Keeps the quantity at 1 or more.
        if(m_nNum - 1 > 0)
        {
            m_nNum--;
        }
        
        UpdateUI();
    }

    private void OnClickBtnAdd(GameObject go)
    {
        // Raises the quantity only while it plus the earlier buys stays below the limit; a limit
        // of 5 with 2 bought caps it at 3.
        if (m_nNum + m_nBuyTimes < m_nBuyLimit )
        {
            m_nNum++;
        }
        UpdateUI();
    }

    private void OnClickBtnBuy(GameObject go)
    {
        // Repeats the bounds check before sending; the request carries only the quantity, and the
        // panel closes without waiting for a reply.
        if(m_nNum <= 0 || m_nNum + m_nBuyTimes > m_nBuyLimit)
        {
            return;
        }

        CData.cityInfo.RequestCityPrefectBuyPotion(m_nNum);

        OnClickBtnClose(null);
    }

    private void OnClickBtnClose(GameObject go)
    {
        // Only hides the panel, so its fields and click handlers stay in place for the next
        // ShowBuyPanel.
        Utils.SetActiveSafety(this.gameObject, false);
    }
}
