/*
 * Fills one floor row of a reward list with the floor number and up to three first-clear and three
 * auto rewards for a duplicate config. Awake caches the label and six CommonAward children, so
 * ShowFloorAward relies on Awake having run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class TotalAwardFloorItem : MonoBehaviour {
	private UILabel m_labelFloor;
	private int m_nRealIndex;

	List<CommonAward> m_lstAwardF = new List<CommonAward>(); // 首通
	List<CommonAward> m_lstAwardS = new List<CommonAward>(); // 自动

	void Awake(){
		// Children named floor, AwardF1 to AwardF3 and AwardS1 to AwardS3 must exist under this
		// object.
		m_labelFloor = transform.FindChild ("floor").GetComponent<UILabel>();
		for (int i = 1; i < 4; i++) {
			CommonAward tempAward = transform.FindChild ("AwardF"+i).GetComponent<CommonAward>();
			m_lstAwardF.Add(tempAward);
		}
		for (int i = 1; i < 4; i++) {
			CommonAward tempAward = transform.FindChild ("AwardS"+i).GetComponent<CommonAward>();
			m_lstAwardS.Add(tempAward);
		}
	}

	/// <summary>
	/// Returns the index stored by the last ShowFloorAward call, or zero before any call.
	/// </summary>
	public int GetRealIndex() {
		return m_nRealIndex;
	}

	public void ShowFloorAward(CDuplicateTypeUnitConfig dupConfig, int nRealIndex){
		// A null config leaves the label, index and slots from the previous call unchanged.
		if (dupConfig == null) {
			return;
		}
		m_nRealIndex = nRealIndex;
		// The floor is the ID modulo 1000, for example nID 12005 gives floor 5.
		int floor = dupConfig.nID % 1000;
		m_labelFloor.text = floor.ToString ();

		// 首通奖励
		List<AwardInfo> listAward = CConfig.Award.GetTreasureActiveFirstAwardList (dupConfig.nID) ?? new List<AwardInfo>();
		// A null first-clear list is treated as empty,
		// so all three slots are hidden.
		if (listAward != null) {
			// Slot i shows reward i, so rewards beyond the third never appear and unused slots are
			// hidden.
			for (int i = 0; i < m_lstAwardF.Count; i++) {
				if (i < listAward.Count) {
					m_lstAwardF[i].InitAward(listAward[i].awardTypeID, listAward[i].awardValue, false, false, false);
					Utils.SetActiveSafety(m_lstAwardF[i].gameObject, true);
				}else {
					Utils.SetActiveSafety(m_lstAwardF[i].gameObject, false);
				}
			}
		}

		// 自动奖励
		List<AwardInfo> lstAuto = new List<AwardInfo> ();
		List<AwardInfo> listAwardAuto = CConfig.Award.GetTreasureActiveAutoAwardList (dupConfig.nID);
		// A null auto list leaves lstAuto empty, which hides all three auto slots.
		if (listAwardAuto != null) {
			for (int j = 0; j < listAwardAuto.Count; j++){
				lstAuto.Add(listAwardAuto[j]);
			}
		}
		// 遍历显示
		for (int i = 0; i < m_lstAwardS.Count; i++) {
			if (i < lstAuto.Count) {
				m_lstAwardS[i].InitAward(lstAuto[i].awardTypeID, lstAuto[i].awardValue, false, false, false);
				Utils.SetActiveSafety(m_lstAwardS[i].gameObject, true);
			}else {
				Utils.SetActiveSafety(m_lstAwardS[i].gameObject, false);
			}
		}
	}
}
