/*
 * Drives one damage-threshold marker on the boss result bar. UpdateUI places and labels the
 * marker, and UpdateAward lights it up and opens any award earned for its type.
 */
using UnityEngine;

public class FightResultPanelSubBossAwardItem : MonoBehaviour
{
	private UISprite uiSpriteAward;

	private UILabel uiLabelPrecent;

	private void Awake()
	{
		uiSpriteAward = base.transform.FindChild("AwardItem").GetComponent<UISprite>();
		uiLabelPrecent = base.transform.FindChild("Tip").GetComponent<UILabel>();
	}

	public void UpdateUI(int nWidth, int nPrecent)
	{
		// For example, nPrecent 25 on a width of 400 puts the marker at x = 100. A value of 100 or
		// more shows the kill text instead of a percent.
		float fPercent = (float)nPrecent / 100f;
		fPercent = Mathf.Clamp01(fPercent);
		float fPosX = fPercent * (float)nWidth;
		base.transform.localPosition = new Vector3(fPosX, base.transform.localPosition.y, base.transform.localPosition.z);
		uiLabelPrecent.text = $"{nPrecent:d}%";
		uiSpriteAward.color = Color.black;
		if (nPrecent >= 100)
		{
			uiLabelPrecent.text = CConfig.CString.FormatStr("fightResultWinBossKill");
		}
	}

	public bool UpdateAward(int nAwardType)
	{
		uiSpriteAward.color = Color.white;
		if (CGlobalData.awardListBoss.ContainsKey(nAwardType))
		{
			// Returns true when an award panel was opened, so the caller waits for that panel to
			// close.
			System.Collections.Generic.List<AwardInfo> list = new System.Collections.Generic.List<AwardInfo>();
			foreach (AwardInfo item in CGlobalData.awardListBoss[nAwardType])
			{
				list.Add(item);
			}
			CUIPanelContral.ShowAwardPanelByCustom(list);
			return true;
		}
		return false;
	}
}
