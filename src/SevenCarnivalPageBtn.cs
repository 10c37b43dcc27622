/*
 * One tab button of the seven-carnival panel. InitUI must run before UpdateAward or a click, since
 * both read m_config. UpdateAward sums claimable awards over every activity sharing this tab's
 * layout for a badge, and sets the state text and m_isOpen from whether active data exists for
 * this activity. Clicking a closed tab shows a start-day tip; clicking an open, unselected tab
 * dispatches "strSevenCanivalPanelSelectPage" with its index and config.
 */
using System.Collections.Generic;
using UnityEngine;

public class SevenCarnivalPageBtn : MonoBehaviour
{
    private const string kActiveTag100 = "j4";
    private const string kActiveTag102 = "j1";
    private const string kActiveTag103 = "j2";

    private GameObject goSelect;
    private GameObject goAwardTimes;
    private UILabel lblActiveName;
    private UILabel lblActiveState;
    private UILabel lblAwardTimes;
    private int nActiveTypeID;
    /// <summary>
    /// Stays -1 until InitUI gives this tab its index.
    /// </summary>
    private int nIndexCur = -1;
    private CActivityTypeUnitConfig m_config = null;
    private ExButton btnSelf;
	/// <summary>
	/// False until UpdateAward finds active data, so a click before that shows the start-day tip.
	/// </summary>
	private bool m_isOpen = false;

    void Awake()
    {
        btnSelf = transform.GetComponent<ExButton>();
        goSelect = transform.FindChild("sprSelect").gameObject;
        goAwardTimes = transform.FindChild("flagAward").gameObject;
        lblAwardTimes = goAwardTimes.transform.FindChild("value").GetComponent<UILabel>();
        lblActiveName = transform.FindChild("txtTitle").GetComponent<UILabel>();
        lblActiveState = transform.FindChild("txtState").GetComponent<UILabel>();
        GetComponent<ExButton>().onClick.Add(new EventDelegate(OnBtnPageBtnClick));
        goSelect.SetActive(false);
        goAwardTimes.SetActive(false);
    }

    public void InitUI(int nIndex, CActivityTypeUnitConfig config)
    {
        // A null config leaves every field as it was.
        if (config == null)
        {
            return;
        }

        nIndexCur = nIndex;
        nActiveTypeID = config.nActivityType;
        lblActiveName.text = config.strName;
        m_config = config;
    }

    public void UpdateUI()
    {
        UpdateAward();
    }

    public int GetActiveID()
    {
        return nActiveTypeID;
    }

    public int GetIndex()
    {
        return nIndexCur;
    }

    public void UpdateAward()
    {
        int nCanAwardCount = 0;
        // The badge counts every activity in the same layout, not just this tab's: two activities
        // with 2 and 1 finished awards give 3.
        List<CActivityTypeUnitConfig> config = CConfig.ActivityType.GetSevenCarnivalActivityByLayout(m_config.nLayoutType);
        bool isCurActiveOver = false;
        for (int i = 0; i < config.Count; i++)
        {
            CActiveUnitData data = CData.active.GetActiveData(config[i].nActivityType);
            if (data != null)
            {
                nCanAwardCount += data.GetTotalFinishAward();
                // One activity in the layout whose end time is before the server time marks the
                // state as over.
                if (data.nOverTime < Utils.GetServerTimeStamp())
                {
                    isCurActiveOver = true;
                }
            }
        }

        // The final-award tab never shows the badge, whatever the count.
        if (nCanAwardCount > 0 && nActiveTypeID != (int)VActiveType.SEVEN_CARNIVAL_FINAL)
        {
            goAwardTimes.SetActive(true);
            lblAwardTimes.text = nCanAwardCount.ToString();
        }
        else
        {
            goAwardTimes.SetActive(false);
        }

        if (CData.active.GetActiveData(m_config.nActivityType) != null)
        {
            // The bracketed hex prefix is an NGUI color tag for the label text.
            lblActiveState.text = "[a2ff00]" + CConfig.CString.GetStr("active_have_carried");
			m_isOpen = true;
        }
        else
        {
            lblActiveState.text = "[747474]" + CConfig.CString.FormatStr("active_start_day", m_config.nStartDay);
			m_isOpen = false;
        }
		
		// Only the text is replaced; m_isOpen keeps the value set above, so an ended tab with data
		// still responds to clicks.
		if(isCurActiveOver)
		{
			lblActiveState.text = "[747474]" + CConfig.CString.FormatStr("active_over");
		}
    }

    public void UpdateSelect(int nIndexSelect)
    {
        bool isSelect = nIndexCur == nIndexSelect;
        goSelect.SetActive(isSelect);
    }

    private void OnBtnPageBtnClick()
    {
		if(!m_isOpen)
		{
			string strTip = CConfig.CString.FormatStr("active_will_be") + CConfig.CString.FormatStr("active_start_day", m_config.nStartDay);
			CUIPanelContral.ShowTip(strTip);
			return;
		}

        // An already selected tab dispatches nothing, so clicking it again does not rebuild the
        // page.
        if (!goSelect.activeSelf)
        {
            EventDispatcher.GameWorld.DispatchEvent("strSevenCanivalPanelSelectPage", nIndexCur, m_config);
        }
    }
}
