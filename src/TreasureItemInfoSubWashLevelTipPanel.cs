/*
 * Popup that explains the selected treasure's wash level and the two conditions for reaching the
 * next one. Show activates the panel and looks up the wash config from the item's quality,
 * specific type, refine count and the player's gold heart ID. Below the maximum wash level it
 * lists the refine-count and gold-heart conditions, each tagged gray when unmet and green when
 * met; at the maximum it shows only the max-level text. Hidden, reached from the close button or a
 * click on the mask, deactivates the panel and blanks its labels.
 */
using UnityEngine;

public class TreasureItemInfoSubWashLevelTipPanel : MonoBehaviour
{
	private GameObject m_goMask;
	private UILabel m_labelLevel;
	private UILabel m_labelCondition_1;
    private UILabel m_labelState_1;
	private UILabel m_labelCondition_2;
    private UILabel m_labelState_2;
	private GameObject m_goMaxLevel;
	private ExButton m_btnClose;
	
	void Awake()
    {
        CreateUI();
	}
	
	public void Show()
    {
		// Activating first lets Unity run Awake on a first show; the CreateUI call after it does
		// nothing once the widgets are cached.
		gameObject.SetActive(true);

		CreateUI();

		CItemUnitData tItemData = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
		if (tItemData != null)
		{
			// The same gold heart ID feeds the config lookup and the second condition check below.
			int nGoldHeardID = CData.playerInfo.GetGoldHeartID();
			CItemRealUnitConfig cfgReal = CConfig.ItemReal.GetConfigByInfo(tItemData.nQuality, tItemData.SpecificType, tItemData.nRefineCnt, nGoldHeardID);
			if (cfgReal != null)
			{
                string strReal = CConfig.CString.FormatStr("comm_level_en", cfgReal.nWashLevel);
                m_labelLevel.text = CConfig.CString.FormatStr("treasure_item_info_now_wash_level", strReal);
				
				int nMaxWashLevel = tItemData.GetTreasureMaxWashLevel();
				// The conditions are listed only while the current wash level is below the item's
				// maximum wash level.
				if (cfgReal.nWashLevel < nMaxWashLevel)
				{
					m_goMaxLevel.SetActive(false);
					
					m_labelCondition_1.gameObject.SetActive(true);
					m_labelCondition_2.gameObject.SetActive(true);
					// Progress text: for example, 3 refines against a cap of 10 gives "(3/10)".
					string strWashCount = Utils.FormatString("(", tItemData.nRefineCnt, "/", cfgReal.nRefineMax, ")");
                    string strWashCount_1 = CConfig.CString.FormatStr("treasure_item_info_condition_wash_timest", strWashCount);
                    // Unmet conditions use the gray [747474] tag and met ones the green [a2ff00]
                    // tag, on both the condition label and its state label.
                    if (tItemData.nRefineCnt < cfgReal.nRefineMax)
                    {
                        m_labelCondition_1.text = Utils.FormatString("[747474]", strWashCount_1);
                        m_labelState_1.text = Utils.FormatString("[747474]", CConfig.CString.GetStr("comm_condition_not_reach"));
                    }
                    else
                    {
                        m_labelCondition_1.text = Utils.FormatString("[a2ff00]", strWashCount_1);
                        m_labelState_1.text = Utils.FormatString("[a2ff00]", CConfig.CString.GetStr("comm_condition_yes_reach"));
                    }

					
                    string strGoldHeart = CConfig.GoldHeart.GetGoldHeartName(cfgReal.nGoldHeartMax);
                    string strGoldHeart_1 = CConfig.CString.FormatStr("treasure_item_info_condition_gold_heart", strGoldHeart);
                    // The gold heart condition counts as met once the player's ID reaches the
                    // config's nGoldHeartMax, so the IDs are compared as ordered numbers.
                    if (nGoldHeardID < cfgReal.nGoldHeartMax)
                    {
                        m_labelCondition_2.text = Utils.FormatString("[747474]", strGoldHeart_1);
                        m_labelState_2.text = Utils.FormatString("[747474]", CConfig.CString.GetStr("comm_condition_not_reach"));
                    }
                    else
                    {
                        m_labelCondition_2.text = Utils.FormatString("[a2ff00]", strGoldHeart_1);
                        m_labelState_2.text = Utils.FormatString("[a2ff00]", CConfig.CString.GetStr("comm_condition_yes_reach"));
                    }
				}
				else
				{
					m_goMaxLevel.SetActive(true);
					// Hiding the condition labels also hides their state labels, which CreateUI
					// finds as their children.
					m_labelCondition_1.gameObject.SetActive(false);
					m_labelCondition_2.gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void Hidden()
    {
		gameObject.SetActive(false);
		// Clearing after hiding ensures no text from a previous item is visible on the next Show.
		ClearDisplay();
	}
	
	private void ClearDisplay()
    {
		CreateUI();
		
		m_labelLevel.text = string.Empty;
		m_labelCondition_1.text = string.Empty;
        m_labelState_1.text = string.Empty;
		m_labelCondition_2.text = string.Empty;
        m_labelState_2.text = string.Empty;
		m_goMaxLevel.SetActive(false);
	}

    private void CreateUI()
    {
        if (m_goMask == null)
        {
            m_goMask = this.transform.FindChild("bgMask").gameObject;
            // Assigning onClick replaces any earlier handler on the mask, and the null guard
            // limits this to the first CreateUI call.
            UIEventListener.Get(m_goMask).onClick = OnMaskClickEvent;
        } 

		if (m_labelLevel == null)
		{
			m_labelLevel = transform.FindChild("MainPanel/txtTitle").GetComponent<UILabel>();
			m_labelLevel.text = string.Empty;
		}
		if (m_labelCondition_1 == null)
		{
			m_labelCondition_1 = transform.FindChild("MainPanel/UpgradeInfo/txtInfo_1").GetComponent<UILabel>();
			m_labelCondition_1.text = string.Empty;
		}
        if (m_labelState_1 == null)
        {
            m_labelState_1 = transform.FindChild("MainPanel/UpgradeInfo/txtInfo_1/txtState").GetComponent<UILabel>();
            m_labelState_1.text = string.Empty;
        }
		if (m_labelCondition_2 == null)
		{
			m_labelCondition_2 = transform.FindChild("MainPanel/UpgradeInfo/txtInfo_2").GetComponent<UILabel>();
			m_labelCondition_2.text = string.Empty;
		}
        if (m_labelState_2 == null)
        {
            m_labelState_2 = transform.FindChild("MainPanel/UpgradeInfo/txtInfo_2/txtState").GetComponent<UILabel>();
            m_labelState_2.text = string.Empty;
        }
		if (m_goMaxLevel == null)
		{
			m_goMaxLevel = transform.FindChild("MainPanel/txtMaxLevel").gameObject;
			m_goMaxLevel.SetActive(false);
		}
		if (m_btnClose == null)
		{
			m_btnClose = transform.FindChild("MainPanel/btnClose").GetComponent<ExButton>();
			m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClick));
		}
    }
	
	private void OnMaskClickEvent(GameObject go)
    {
		Hidden();
	}
	
	private void OnBtnCloseClick()
    {
        Hidden();
	}
}
