/*
 * Shows one day's salary box: a day label, a flag when the award is already held, a Get button
 * when it can be claimed, and one icon per award in the config, cloned from a hidden template.
 * SetInfo runs after Awake and may run again, replacing earlier clones. Pressing Get sends a prize
 * draw request built from the stored config's type and data1.
 */
using UnityEngine;

using System.Collections.Generic;

public class SalaryBox : MonoBehaviour {
	
	UILabel m_LabelDay;
	// 飘旗子的图片
	GameObject m_goFlag;
	
	CommonAward m_award;
	
	GameObject m_Get;
	
	CAwardUnitConfig m_config;
	
	/// <summary>
	/// Clones made by the last SetInfo call, kept so the next call can destroy them.
	/// </summary>
	List<GameObject> m_awardClones = new List<GameObject>();
	// Use this for initialization
	void Awake () {
		m_LabelDay = transform.FindChild("Day").GetComponent<UILabel>();
		
		m_goFlag = transform.FindChild("Flag").gameObject;
		
		
		m_award = transform.FindChild("Award").GetComponent<CommonAward>();
		// The template stays hidden; only its clones are shown.
		m_award.gameObject.SetActive(false);
		
		m_Get = transform.FindChild("Get").gameObject;
		m_Get.SetActive(false);
		
		UIEventListener.Get(m_Get).onClick = OnGetAward;
	}

	public void SetInfo(string strDay, bool isHaveAward, bool isCanAward, CAwardUnitConfig config)
	{				
		m_Get.SetActive(false);
		
		m_config = config;
		
		m_LabelDay.text = strDay + CConfig.CString.FormatStr("day_other");
		
		Utils.SetActiveSafety(m_goFlag,isHaveAward);
		
		// Get's visibility follows isCanAward.
		Utils.SetActiveSafety(m_Get, isCanAward);
		
		if(isCanAward && !isHaveAward)
		{
			m_Get.SetActive(true);
		}

		foreach (GameObject goOld in m_awardClones) {
			Destroy(goOld);
		}
		m_awardClones.Clear();

		if (config != null) {		
			List<AwardInfo> l_awards = config.GetAwardList(false);
			for (int i = 0; i < l_awards.Count; i++) {
				// Each clone is placed 60 units to the right of the previous one, starting at the
				// template's position, and copies its scale. Clones from earlier calls are
				// removed above.
				GameObject goClone = NGUITools.AddChild(gameObject, m_award.gameObject);
				m_awardClones.Add(goClone);
				CommonAward des = goClone.GetComponent<CommonAward>();
				if (des != null) {
					des.InitAward(l_awards[i].awardTypeID,l_awards[i].awardValue,false, false, false);
				}
				des.transform.localPosition = new Vector3(m_award.transform.localPosition.x + i*60, m_award.transform.localPosition.y);
				des.transform.localScale = m_award.transform.localScale;
				
			}
		}
		
		
	}
	
	void OnGetAward(GameObject go)
	{
		// Does nothing until SetInfo has stored a config.
		if (m_config != null)CData.cityInfo.RequestCityPrefectDrawPrize(m_config.type, m_config.data1);
	}
}
