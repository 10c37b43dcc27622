/*
 * Shows a family boss result: the damage of up to three of the player's generals, each general's
 * damage, the boss's total damage, and up to three award items. It ends by sending the
 * result-finished event. Damage comes from the corps boss over info in the global data. Each
 * general is matched to its role entry by general ID through the dictionary passed in.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightResultPanelSubFamilyBoss : MonoBehaviour {
    private const int MAX_AWARD_ITEM_AMOUNT = 3;
    private const int MAX_ROLE_AMOUNT = 3;

    UILabel uiLabelDamage;
    UILabel uiLabelTotalDamage;
    UILabel m_labelAwardTitle;

    AwardItemObject[] arrAwardItem = new AwardItemObject[MAX_AWARD_ITEM_AMOUNT];

    /// <summary>
    /// Role rows are looked up once in Awake by child name, and UpdateUI hides or fills each one
    /// every time it runs.
    /// </summary>
    FightResultPanelSubWinWorldBossSubRole[] uiSubRole = new FightResultPanelSubWinWorldBossSubRole[MAX_ROLE_AMOUNT];

    void Awake() {
        uiLabelDamage       = transform.FindChild("Damage").GetComponent<UILabel>();
        uiLabelTotalDamage  = transform.FindChild("TotalDamage").GetComponent<UILabel>();
        Utils.AttachComponentByPath(ref m_labelAwardTitle, transform, "AwardItemTitle");
        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; ++i) {
            string awardItemObjName = string.Format("AwardItem{0:d}", (i+1));
            arrAwardItem[i] = transform.FindChild(awardItemObjName).GetComponent<AwardItemObject>();
        }

        for(int i = 0; i < MAX_ROLE_AMOUNT; ++i) {
            string roleObjName = string.Format("Role{0:d}", (i + 1));
            uiSubRole[i] = transform.FindChild(roleObjName).GetComponent<FightResultPanelSubWinWorldBossSubRole>();
        }
    }

    public void UpdateUI(List<AwardInfo> lstAwardInfo, Dictionary<long, FightResultPanelRoleUnit> dictRoleUnit) {
        // A null dictionary ends the call before any label, row or award is touched, and the
        // finished event is not sent.
        if (dictRoleUnit == null) {
            return;
        }

        CCorpBossOverUnitData corpBossData = CData.duplicate.GetCorpBossOverInfo();
        if (corpBossData != null) {
            int nMyDamage = 0;
            // The player's damage is the sum over at most the first three generals. For example,
            // 300, 200 and 500 give 1000, and each row is then passed its own damage together with
            // that 1000.
            for (int i = 0; i < MAX_ROLE_AMOUNT && i < corpBossData.listCorpBossGeneralDamage.Count; ++i) {
                CCorpBossOverSubUnitData data = corpBossData.listCorpBossGeneralDamage[i];
                if (data != null) {
                    nMyDamage += data.iDamage;
                }
            }

            for (int i = 0; i < MAX_ROLE_AMOUNT; ++i) {
                CCorpBossOverSubUnitData data = null;
                if (i < corpBossData.listCorpBossGeneralDamage.Count && corpBossData.listCorpBossGeneralDamage[i] != null) {
                    data = corpBossData.listCorpBossGeneralDamage[i];
                }

                // Each row is hidden first and shown again only when its general ID is in the
                // dictionary with a nonzero role ID, so leftovers from an earlier call do not stay
                // visible.
                Utils.SetActiveSafety<FightResultPanelSubWinWorldBossSubRole>(uiSubRole[i], false);
                if (data != null && dictRoleUnit.ContainsKey(data.lGeneralsID)) {
                    FightResultPanelRoleUnit role = dictRoleUnit[data.lGeneralsID];
                    if(role!= null &&  role.nRoleID != 0) {
                        Utils.SetActiveSafety<FightResultPanelSubWinWorldBossSubRole>(uiSubRole[i], true);
                        uiSubRole[i].UpdateUI(role, data.iDamage, nMyDamage);
                    }
                }
            }
            uiLabelDamage.text = nMyDamage.ToString();
            uiLabelTotalDamage.text = corpBossData.iTotalDamage.ToString();
        }
        else {
            uiLabelDamage.text = string.Empty;
            uiLabelTotalDamage.text = string.Empty;
        }

        // All award items are hidden first; then up to three are shown from the start of the list.
        for (int j = 0; j < MAX_AWARD_ITEM_AMOUNT; ++j) {
            arrAwardItem[j].gameObject.SetActive(false);
        }

        if (lstAwardInfo != null && lstAwardInfo.Count > 0) {
            for (int j = 0; j < lstAwardInfo.Count && j < MAX_AWARD_ITEM_AMOUNT; ++j) {
                arrAwardItem[j].gameObject.SetActive(true);
                arrAwardItem[j].SetData(lstAwardInfo[j], true);
            }
        }
        else {
            // With no awards the title is faded out by alpha.
            m_labelAwardTitle.alpha = 0;
        }

        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultTweenFinish");
    }
}
