/*
 * Shows world-boss fight results: the player's summed damage, the boss's total damage, up to three
 * role rows and up to three award items. Awake caches the damage labels and the AwardItem1–3 and
 * Role1–3 children. UpdateUI reads the boss-over info from CData.duplicate and matches each damage
 * entry to a role unit by its general ID. It then fills the award items and finally dispatches the
 * result-tween-finished event.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightResultPanelSubWorldBoss : MonoBehaviour
{
	private void Awake()
	{
		this.uiLabelDamage = base.transform.FindChild("Damage").GetComponent<UILabel>();
		this.uiLabelTotalDamage = base.transform.FindChild("TotalDamage").GetComponent<UILabel>();
		for (int i = 0; i < 3; i++)
		{
			string childName = string.Format("AwardItem{0:d}", i + 1);
			this.arrAwardItem[i] = base.transform.FindChild(childName).GetComponent<AwardItemObject>();
		}
		for (int j = 0; j < 3; j++)
		{
			string childName = string.Format("Role{0:d}", j + 1);
			this.uiSubRole[j] = base.transform.FindChild(childName).GetComponent<FightResultPanelSubWinWorldBossSubRole>();
		}
	}

	public void UpdateUI(List<AwardInfo> lstAwardInfo, Dictionary<long, FightResultPanelRoleUnit> dictRoleUnit)
	{
		// A null dictionary returns before anything is shown, so the awards stay as they were and
		// no finish event is sent.
		if (dictRoleUnit == null)
		{
			return;
		}
		CWorldBossOverUnitData bossOverInfo = CData.duplicate.GetWorldBossOverInfo();
		if (bossOverInfo != null)
		{
			// Sums the damage of at most the first three entries. For example, entries of 100, 250
			// and 50 give 400, which becomes the player's damage and is passed to every row
			// together with that row's own damage.
			int selfDamage = 0;
			for (int i = 0; i < 3; i++)
			{
				if (i < bossOverInfo.listWorldBossGeneralDamage.Count)
				{
					CWorldBossOverSubUnitData subInfo = bossOverInfo.listWorldBossGeneralDamage[i];
					if (subInfo != null)
					{
						selfDamage += subInfo.iDamage;
					}
				}
			}
			for (int j = 0; j < 3; j++)
			{
				CWorldBossOverSubUnitData subInfo2 = null;
				if (j < bossOverInfo.listWorldBossGeneralDamage.Count)
				{
					subInfo2 = bossOverInfo.listWorldBossGeneralDamage[j];
				}
				// Every row is hidden first. A row is shown only when its entry exists, the
				// dictionary holds that general ID, and the unit has a nonzero nRoleID.
				Utils.SetActiveSafety<FightResultPanelSubWinWorldBossSubRole>(this.uiSubRole[j], false);
				if (subInfo2 != null)
				{
					if (dictRoleUnit.ContainsKey(subInfo2.lGeneralsID))
					{
						FightResultPanelRoleUnit roleInfo = dictRoleUnit[subInfo2.lGeneralsID];
						if (roleInfo != null && roleInfo.nRoleID != 0L)
						{
							Utils.SetActiveSafety<FightResultPanelSubWinWorldBossSubRole>(this.uiSubRole[j], true);
							this.uiSubRole[j].UpdateUI(roleInfo, subInfo2.iDamage, selfDamage);
						}
					}
				}
			}
			this.uiLabelDamage.text = selfDamage.ToString();
			this.uiLabelTotalDamage.text = bossOverInfo.iTotalDamage.ToString();
		}
		else
		{
			// Without boss info the labels are blanked, and the role rows are not touched.
			this.uiLabelDamage.text = string.Empty;
			this.uiLabelTotalDamage.text = string.Empty;
		}
		for (int k = 0; k < 3; k++)
		{
			this.arrAwardItem[k].gameObject.SetActive(false);
		}
		// Shows at most three awards. Slots past the list's count stay hidden.
		for (int l = 0; l < lstAwardInfo.Count && l < 3; l++)
		{
			this.arrAwardItem[l].gameObject.SetActive(true);
			this.arrAwardItem[l].SetData(lstAwardInfo[l], true, false, false, false);
		}
		// Sent right away, since this panel runs no tween of its own.
		EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultTweenFinish", new object[0]);
	}

	private const int MAX_AWARD_ITEM_AMOUNT = 3;

	private const int MAX_ROLE_AMOUNT = 3;

	private UILabel uiLabelDamage;

	private UILabel uiLabelTotalDamage;

	private AwardItemObject[] arrAwardItem = new AwardItemObject[3];

	private FightResultPanelSubWinWorldBossSubRole[] uiSubRole = new FightResultPanelSubWinWorldBossSubRole[3];
}
