/*
 * Shows the loss result for an NMRQ fight: how many of the player's roles survived, progress out
 * of five, and up to four monster faces from the fought duplicate. Awake caches the labels, icon
 * slots and buttons. UpdateUI reads shared duplicate data and config, then fires the tween-finish
 * event. The change button reopens role selection for the same duplicate, and exit returns to the
 * main scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class FightResultPanelSubLoseNMRQ : MonoBehaviour
{
    private const int MAX_ROLE_AMOUNT = 4;

    private UILabel uiLabelProcent = null;

    private UILabel uiLabelTip = null;

    /// <summary>
    /// UpdateUI saves the duplicate ID here so that OnBtnChangeClick can write it back to shared
    /// data.
    /// </summary>
    private int nDuplicateID = 0;

    private FightResultPanelSubNMRQRoleIcon[] m_monsterFaces = new FightResultPanelSubNMRQRoleIcon[MAX_ROLE_AMOUNT];
    void Awake()
    {
        uiLabelProcent = this.transform.FindChild("Procent").GetComponent<UILabel>();
        uiLabelTip = this.transform.FindChild("Tip").GetComponent<UILabel>();
        for (int i = 0; i < MAX_ROLE_AMOUNT; i++)
        {
            string strName = string.Format("Roles/Role{0:d}", (i + 1));

            Utils.AttachComponentByPath<FightResultPanelSubNMRQRoleIcon>(ref m_monsterFaces[i], this.transform, strName, false, true);
        }
       
        ExButton btnChange = this.transform.FindChild("btnChange").GetComponent<ExButton>();
        btnChange.onClick.Add(new EventDelegate(OnBtnChangeClick));

        ExButton btnExit = this.transform.FindChild("btnExit").GetComponent<ExButton>();
        btnExit.onClick.Add(new EventDelegate(OnBtnExitClick));
    }
    public void UpdateUI()
    {

        int nLive = 0;
        foreach (CDuplicateNMRQRoleUnitData nData in CData.duplicate.lstNMRQRole)
        {
            // Null entries and roles at zero or lower life are not counted as alive.
            if (nData != null && (nData.nLife > 0))
            {
                nLive++;
            }
        }
        // The fight type is 1-based; shifting it down and clamping gives a config index in 0..4,
        // so out-of-range types fall back to the first or last entry.
        int type = CData.duplicate.nNMRQFightType - 1;
        type = Mathf.Clamp(type, 0, 4);

        // 从0开始计数
        int nCount = 5 - (CConfig.Config.GetNMRQWipeDuplicateID(type) - CData.duplicate.nNMRQFightDuplicateID);
        // Progress is 5 minus the distance to the wipe duplicate, clamped to 0..5. For example,
        // wipe ID 1005 with current ID 1003 gives 5 - 2 = 3, shown as "3/5".
        nCount = Mathf.Clamp(nCount, 0, 5);

        int nTotal = 5;
        uiLabelProcent.text = string.Format("{0:d}/{1:d}", nCount, nTotal);

        uiLabelTip.text = CConfig.CString.FormatStr("fightNMRQLifeRole", nLive);
        nDuplicateID = CData.duplicate.nNMRQFightDuplicateID;
        List<CMonsterTypeUnitConfig> lstMonsters = CConfig.MonsterType.GetMonsterInDuplicateData(nDuplicateID);

        for (int i = 0; i < m_monsterFaces.Length; i++)
        {
            // Each slot is hidden first and shown again only when the duplicate lists a monster at
            // that index with matching monster data, so no face from an earlier update remains.
            Utils.SetActiveSafety(m_monsterFaces[i], false);
            if (i >= lstMonsters.Count)
            {
                continue;
            }

            CMonsterTypeUnitConfig monsterType = lstMonsters[i];
            if (monsterType == null)
            {
                continue;
            }

            CMonsterDataUnitConfig monsterData = CConfig.MonsterData.GetMonsterTypeByID(monsterType.nMonsterID);
            if (monsterData == null)
            {
                continue;
            }
            Utils.SetActiveSafety(m_monsterFaces[i], true);
            m_monsterFaces[i].SetData(monsterData.nID, monsterData.strName, monsterData.nLevel);
        }
        EventDispatcher.GameWorld.DispatchEvent(ENUM_GamwWorld_Event.strTypeFightHudPanelResultTweenFinish);
    }

    private void OnBtnChangeClick()
    {
        CData.duplicate.nNMRQFightDuplicateID = nDuplicateID;
        CUIPanelContral.ShowNMRQRoleSelectPanel();
    }

    private void OnBtnExitClick()
    {
        EventDispatcher.GameWorld.DispatchEvent(ENUM_GamwWorld_Event.strTypeFightHudPanelResultrReturnMainScene);
    }
}
