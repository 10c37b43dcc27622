/*
 * Drives one achievement row. Awake caches the icon, the two description labels, the progress
 * slider, the reward icon and the award button, then wires the button and hides the row until
 * InitAchieveChildData fills it. InitAchieveChildData shows the row and keeps the instance ID for
 * the award click. It then picks the claimable or unclaimable layout by comparing progress with
 * the total. OnClickAwardBtn forwards the saved ID only while the button is not grayed.
 */
using UnityEngine;
public class AchieveChild : MonoBehaviour 
{
    private UITexture m_iconAchieve;
    private UILabel m_labelCanGetDesc;
    private UILabel m_labelCannotGetDesc;
    private UILabel m_labelProcess;
    private ItemIconObject itemIcon;
    private ExButton m_btnAward;
    private UISlider m_sliderProcess;
    /// <summary>
    /// Instance ID from the achievement list, sent back on the award click; the config ID is used
    /// only for lookups.
    /// </summary>
    private long m_saveAchieveID;

    void Awake()
    {
        m_iconAchieve = transform.FindChild("Icon").GetComponent<UITexture>();
        m_labelCanGetDesc = transform.FindChild("CanGetDescLabel").GetComponent<UILabel>();
        m_labelCannotGetDesc = transform.FindChild("CannotGetDescLabel").GetComponent<UILabel>();
        m_labelProcess = transform.FindChild("Process/ProcessLabel").GetComponent<UILabel>();
        m_btnAward = transform.FindChild("AwardBtn").GetComponent<ExButton>();
        m_sliderProcess = transform.FindChild("Process").GetComponent<UISlider>();
        itemIcon = transform.FindChild("ItemPrefab").GetComponent<ItemIconObject>();
        UIEventListener.Get(m_btnAward.gameObject).onClick = OnClickAwardBtn;
        // The row starts hidden; InitAchieveChildData turns it back on.
        this.gameObject.SetActive(false);
    }

    // 初始化成就
    public void InitAchieveChildData(long nAchieveID, int nAchieveCfgID)
    {
        this.gameObject.SetActive(true);
        m_saveAchieveID = nAchieveID;
        int nProcess = 0;
        int nTotal = 0;

        CTaskTemplateUnitConfig config = CConfig.Task.GetTaskByID(nAchieveCfgID);

        if (config != null) 
        {
            m_iconAchieve.gameObject.SetActive(true);
            CResManager.singleton.LoadSpecialTaskUIRes(m_iconAchieve, config.nTaskIcon, "", false);
            // GetAchieveProcess returns the label text and fills nProcess and nTotal through ref;
            // the lines below depend on those two values.
            m_labelProcess.text = CData.taskData.GetAchieveProcess(nAchieveCfgID, ref nProcess, ref nTotal);
            itemIcon.SetData(2, 0, CConfig.Award.GetAchieveAward(nAchieveCfgID), false, false);
            // Clamps the total to at least 1 so the slider division cannot divide by zero; 0 of 0
            // becomes 0 of 1, which falls into the unclaimable branch with the slider at 0.
            nTotal = (nTotal <= 0 ? 1 : nTotal);
            // Claimable once progress reaches the total: 5 of 5 enables the button with the slider
            // at 1, while 3 of 5 grays it with the slider at 0.6.
            if (nProcess >= nTotal)
            {
                m_labelCanGetDesc.gameObject.SetActive(true);
                m_labelCannotGetDesc.gameObject.SetActive(false);
                m_labelCanGetDesc.text = config.strDesc;
                m_sliderProcess.value = (float)nProcess / nTotal;
                m_btnAward.isGrayModel = false;
                m_btnAward.isEnabled = true;
            }
            else
            {
                m_labelCanGetDesc.gameObject.SetActive(false);
                m_labelCannotGetDesc.gameObject.SetActive(true);
                m_labelCannotGetDesc.text = config.strDesc;
                m_sliderProcess.value = (float)nProcess / nTotal;
                m_btnAward.isGrayModel = true;
                m_btnAward.isEnabled = false;
            }
        } 
        else 
        {
            // Without a config entry, nProcess and nTotal are still 0, so the label shows 0 of 0
            // and the button stays disabled.
            m_iconAchieve.gameObject.SetActive(false);
            m_labelCanGetDesc.gameObject.SetActive(false);
            m_labelCannotGetDesc.gameObject.SetActive(false);
            m_labelProcess.text = CConfig.CString.FormatStr("achieve_process", nProcess, nTotal);
            m_sliderProcess.value = 0;
            m_btnAward.isGrayModel = true;
            m_btnAward.isEnabled = false;
        }        
    }

    // 点击获取奖励按钮
    void OnClickAwardBtn(GameObject go)
    {
        // Grayed means not yet claimable, so the click does nothing.
        if (m_btnAward.isGrayModel == true) return;
        CData.taskData.CompleteTaskQuery(m_saveAchieveID);
    }
}
