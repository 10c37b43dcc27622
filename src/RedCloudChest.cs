/*
 * Popup for an expedition reward chest. ShowChestBase records the award duplicate id and opens the
 * popup with the details hidden; ShowChestFull then reveals and refreshes the details if the popup
 * is still open. The remaining draw count is the VIP fun config's nFunTimes minus
 * CData.duplicate.nExpeditionBoxContinueDrawTimes, and UpdateUI and OnClickDraw each recompute it.
 * Closing the popup also sweeps the following stage when it is within the sweep range.
 */
using Network;
using UnityEngine;

public class RedCloudChest : MonoBehaviour
{
    int m_awardDuplicateID;
    GameObject m_goInfo;
    UILabel m_labelPrice;
    UILabel m_labelNoTimes;
    ExButton m_btnDraw;
    ExButton m_btnClose;

    void CreateUI()
    {
        if (m_goInfo == null)
        {
            m_goInfo = Utils.FindChildByPath(gameObject, "ChestInfo");
        }
        if (m_labelPrice == null)
        {
            m_labelPrice = Utils.FindChildComponentByPath<UILabel>(gameObject, "ChestInfo/BtnDraw/LabelPrice");
        }
        if (m_btnDraw == null)
        {
            m_btnDraw = Utils.FindChildComponentByPath<ExButton>(gameObject, "ChestInfo/BtnDraw");
        }
        Utils.AttachComponentByPath(ref m_labelNoTimes, transform, "ChestInfo/BtnDraw/LabelNoTimes");
        // Stays hidden until UpdateUI finds no draws left.
        m_labelNoTimes.alpha = 0;
        Utils.UIOnClick(gameObject, "ChestInfo/BtnDraw", OnClickDraw);
        Utils.UIOnClick(gameObject, "ChestInfo/BtnClose", OnClickClose);

        Utils.AttachComponentByPath(ref m_btnClose, transform, "btnClose");
        Utils.UIOnClick(m_btnClose.gameObject, OnClickClose);
        
    }

    /// <summary>
    /// Example: nFunTimes 3 with 3 draws used leaves 0, so the button turns grey and the no-times
    /// label replaces the price. In both cases the price text is set from the fee for the current
    /// draw count.
    /// </summary>
    void UpdateUI()
    {
        int nTimes = CData.duplicate.nExpeditionBoxContinueDrawTimes;
        CFunConfigUnitConfig config = Utils.GetHeroVipFunConfigUnit((int)eFunConfigKey.EFUNCONFIG_TIME_PASSBOX);
        if (config != null)
        {
            int nLeft = config.nFunTimes - nTimes;
            if (nLeft > 0)
            {
                m_btnDraw.isGrayModel = false;
                m_labelNoTimes.alpha = 0;
                m_labelPrice.alpha = 1;
            }
            else
            {
                m_btnDraw.isGrayModel = true;
                m_labelNoTimes.alpha = 1;
                m_labelPrice.alpha = 0;
            }

            m_labelPrice.text = config.GetFunFeeByTimes(nTimes).ToString();
        }
    }

    public void ShowChestBase(int awardDuplicateID)
    {
        m_awardDuplicateID = awardDuplicateID;
        CreateUI();
        gameObject.SetActive(true);
        Utils.SetActiveSafety(m_goInfo, false);
    }

    public void ShowChestFull()
    {
        if (gameObject.activeInHierarchy)
        {
            Utils.SetActiveSafety(m_goInfo, true);
            UpdateUI();
        }
    }

    /// <summary>
    /// Sweeps m_awardDuplicateID + 1 (the chest after stage 7 sweeps stage 8), but only if that id
    /// is at or below the sweep id and the switch is on.
    /// </summary>
    void OnClickClose(GameObject go)
    {
        gameObject.SetActive(false);

        int nNextAwardDuplicate = m_awardDuplicateID + 1;
        if(nNextAwardDuplicate <= CData.duplicate.nExpeditionSweepDuplicateID && CConfig.Config.nExpeditionSweepSwitch > 0)
        { 
            CData.duplicate.ExpeditionDuplicateSweep(nNextAwardDuplicate);
        }
    }

    /// <summary>
    /// Requires draws left and enough nEMoney for the current fee; otherwise it shows the pay tip
    /// or the no-times tip. The details are hidden before the award query is sent.
    /// </summary>
    void OnClickDraw(GameObject go)
    {
        int nTimes = CData.duplicate.nExpeditionBoxContinueDrawTimes;
        CFunConfigUnitConfig config = Utils.GetHeroVipFunConfigUnit((int)eFunConfigKey.EFUNCONFIG_TIME_PASSBOX);
        if (config != null)
        {
            int nLeft = config.nFunTimes - nTimes;
            if (nLeft > 0)
            {
                if (CData.playerInfo.nEMoney >= config.GetFunFeeByTimes(nTimes))
                {
                    m_goInfo.SetActive(false);
                    CData.duplicate.QueryAwardExpedition(m_awardDuplicateID);
                }
                else
                {
                    CUIPanelContral.ShowPayTipsPanel(string.Empty);
                }                
            }
            else
            {
                CUIPanelContral.ShowTipByKey("expedition_duplicate_continue_award_box_no_times");
            }            
        }
    }
}
