/*
 * Shows the league rules, the player's group, promotion and demotion text, and reward icons for
 * the current rank. Awake wires both close handlers, hides the rule-line and award templates,
 * records the rule template position and subscribes to "LoadUIComplete". When that event names
 * this panel, the group label is filled first, then ShowRule turns the localized rule text into
 * stacked labels. ShowAward then composes the group text and lays out the reward icons centered.
 * ShowAward embeds m_labelGroup.text, so the group label must be set before it runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class MartialArtsRulePanel : MonoBehaviour {

	/// <summary>
	/// Localization key prefix with the group appended, so group 3 becomes "league_level_3".
	/// </summary>
	private const string LEAGUT_GROUP_LEVEL = "league_level_";
	/// <summary>
	/// Horizontal spacing between reward icons.
	/// </summary>
	private const int ITEM_WIDTH = 90;
	private UIScrollView m_scrollView;
	private GameObject   m_Item;
	private UILabel m_labelGroup;
	private UILabel m_labelAward;
	private GameObject m_goPanelMain;
	private CommonAward m_awardItem;
	
	/// <summary>
	/// Collects each created rule label. Labels are only ever added.
	/// </summary>
	private List<UILabel> m_lstRule = new List<UILabel>();
	
	private Vector3 BasePos = Vector3.zero;

	// Use this for initialization
	void Awake () 
	{
		ExButton btn = transform.FindChild("btnClose").GetComponent<ExButton>();
		btn.onClick.Add(new EventDelegate(Close));
		
		GameObject bg = transform.FindChild("bg").gameObject;
		UIEventListener.Get(bg).onClick = OnClose;
		
		m_scrollView = transform.FindChild("PanelMain/ScrollView").GetComponent<UIScrollView>();
		m_Item = transform.FindChild("PanelMain/ScrollView/RuleCell").gameObject;
		m_Item.gameObject.SetActive(false);
		BasePos = m_Item.transform.localPosition;

		m_labelGroup = transform.FindChild("PanelMain/txtGroup").GetComponent<UILabel>();
		m_labelAward = transform.FindChild("PanelMain/txtAward").GetComponent<UILabel>();
		
		m_awardItem = transform.FindChild("PanelMain/CommonAward").GetComponent<CommonAward>();
		m_awardItem.gameObject.SetActive(false);
		
		m_goPanelMain = transform.FindChild("PanelMain").gameObject;
		
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
	}

	private object  OnLoadUIComplete (params object[] objs)
	{
		int ptid = EventDispatcher.GetParamValue<int> (0, objs);	
		if (ptid != CUIIDDefine.UI_MARTIALARTS_RULE_PANEL)
			return null;


		// Must run before ShowAward, which reads m_labelGroup.text.
		string text = LEAGUT_GROUP_LEVEL + CData.martialArts.m_BaseInfo.ucGroup;
		m_labelGroup.text = CConfig.CString.FormatStr(text);

		ShowRule ();
		ShowAward ();
		return null;
	}
	
	void OnClose(GameObject go)
	{
		Close ();
	}
	
	void Close()
	{
		CUIManager.singleton.DestroyUI (gameObject,false);
	}
	
	void ShowRule()
	{
		string str = CConfig.CString.FormatStr ("league_rule");
		// An empty string creates no labels.
		if(str.Length > 0)
		{
			// Each line becomes its own label, stacked downward by the heights of earlier labels.
			// With heights 30 and 40, the third label sits at BasePos.y - 70.
			string[] strTemp = str.Split('\n');
			int nHight = 0;
			for(int i = 0; i < strTemp.Length; i++)
			{
				UILabel label = NGUITools.AddChild(m_scrollView.gameObject,m_Item).GetComponent<UILabel>();
				label.gameObject.SetActive(true);
				
				label.text = strTemp[i];
				label.transform.localPosition = new Vector3(BasePos.x, BasePos.y - nHight);
				nHight += label.height;
				m_lstRule.Add(label);
			}
		}
	}

	void ShowAward()
	{
		LeagueUnitConfig config = CConfig.League.GetLeagueUnitConfigByGroup (CData.martialArts.m_BaseInfo.ucGroup);
		// With no config, the award text and icons are left untouched.
		if (config == null)
				return;
		
		string strAward = CConfig.CString.FormatStr ("league_group_change", m_labelGroup.text);

		// Up and down parts are appended only when nonzero, and the comma only when both are
		// present.
		if(config.nData3 != 0)
		{
			strAward += CConfig.CString.FormatStr("league_group_up", config.nData3);
		}
		if(config.nData3 != 0 && config.nData4 != 0)
		{
			strAward += ",";
		}
		if(config.nData4 != 0)
		{
			strAward += CConfig.CString.FormatStr("league_group_down", config.nData4);
		}
		
		string strText = CConfig.CString.FormatStr ("league_group_award", strAward);
		m_labelAward.text = strText;

		List<CAwardUnitConfig> lstConfig = CConfig.Award.GetAwardByTypeID ((int)CAwardUnitConfig.AWARD_TYPE.AWARD_TYPE_LEAGUE_RANK, CData.martialArts.m_BaseInfo.ucGroup);
		CAwardUnitConfig awardConfig = null;
		for (int i = 0; i < lstConfig.Count; i++) {
				// data1 packs a rank range: 10050 gives min 10050/10000 = 1 and max 10050%10000 =
				// 50.
				int nMaxRank = lstConfig [i].data1 % 10000;
				int nMinRank = lstConfig [i].data1 / 10000;
				// If several ranges match, the last one in the list wins.
				if (CData.martialArts.m_BaseInfo.nRank >= nMinRank && CData.martialArts.m_BaseInfo.nRank <= nMaxRank) {
						awardConfig = lstConfig [i];
				}
		}

		List<CommonAward> lstAward = new List<CommonAward>();
		if (awardConfig != null)
		{
				List<AwardInfo> lstNewAward = awardConfig.GetAwardList (false);
				for (int i = 0; i < lstNewAward.Count; i++) {
						// Award clones are parented to PanelMain rather than the scroll view.
						CommonAward newAward = NGUITools.AddChild(m_goPanelMain, m_awardItem.gameObject).GetComponent<CommonAward>();
						newAward.gameObject.SetActive (true);
						newAward.InitAward (lstNewAward [i].awardTypeID, lstNewAward [i].awardValue, false, false, false);
						lstAward.Add (newAward);
				}
		}

		if(lstAward.Count > 0)
		{
			int nCount = lstAward.Count;
			// Centers the row on x = 0: three items start at -(2*90)/2 = -90 and land at -90, 0
			// and 90. y is taken from the template.
			float nStartX = -(nCount-1) * ITEM_WIDTH *1.0f/2;
			for(int j = 0; j < lstAward.Count; j++)
			{
				lstAward[j].transform.localPosition = new Vector3(nStartX + j * ITEM_WIDTH, m_awardItem.transform.localPosition.y);
			}
		}
	}
	
}
