/*
 * Builds the backroom fight result award display. It shows a title taken from the duplicate-type
 * config and creates one cloned item icon per prize in CGlobalData's award prize groups. Start
 * raises the result-tween-finish event before building anything, as this panel plays no animation
 * of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightResultPanelSubBackroom : MonoBehaviour
{
	private UILabel uiLabelTip;

	private UILabel uiLabelValue;

	private GameObject ScrollView;

	private ItemIconObject item;

	private Vector3 basePos = Vector3.zero;

	private void Awake()
	{
		uiLabelTip = base.transform.FindChild("Tip").GetComponent<UILabel>();
		uiLabelValue = base.transform.FindChild("value").GetComponent<UILabel>();
		uiLabelValue.gameObject.SetActive(false);
		ScrollView = base.transform.FindChild("ScrollView").gameObject;
		item = base.transform.FindChild("ScrollView/UIItemIcon").GetComponent<ItemIconObject>();
		item.gameObject.SetActive(false);
		// The hidden template's position is the origin from which every cloned icon is offset.
		basePos = item.transform.localPosition;
	}

	private void Start()
	{
		EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultTweenFinish");
		CDuplicateTypeUnitConfig duplicateTypeByID = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
		if (duplicateTypeByID != null)
		{
			uiLabelTip.text = duplicateTypeByID.strName + CConfig.CString.FormatStr("duplicate_win_award");
		}
		List<CAwardPrizeData> awardPrizeData = CGlobalData.GetAwardPrizeData();
		int count = awardPrizeData.Count;
		int nIconIndex = 0;
		for (int i = 0; i < count; i++)
		{
			for (int j = 0; j < awardPrizeData[i].lstAwardPrize.Count; j++)
			{
				// Prize type 1 is shown as a number on the value label instead of as an icon, and
				// it does not advance the icon index. If several such prizes appear, the last
				// amount is the one that stays.
				if (awardPrizeData[i].lstAwardPrize[j].nPrizeType == 1)
				{
					uiLabelValue.gameObject.SetActive(true);
					uiLabelValue.text = awardPrizeData[i].lstAwardPrize[j].nAmount.ToString();
					continue;
				}
				GameObject goIcon = NGUITools.AddChild(ScrollView, item.gameObject);
				goIcon.SetActive(true);
				// Icons are spaced 100 units apart by their running index across all award groups.
				goIcon.transform.localPosition = new Vector3(basePos.x + (float)nIconIndex * 100f, basePos.y);
				nIconIndex++;
				ItemIconObject itemIcon = goIcon.GetComponent<ItemIconObject>();
				itemIcon.SetData(awardPrizeData[i].lstAwardPrize[j].nPrizeType, 0L, awardPrizeData[i].lstAwardPrize[j].nAmount);
			}
		}
	}
}
