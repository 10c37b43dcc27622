/*
 * Win result view for NMRQ that shows progress through a five-stage section, using either an end
 * container or a continue container. UpdateUI derives the progress from the section's wipe
 * duplicate ID and the duplicate just fought. It fills the matching container's progress label and
 * up to six centred award slots, and in the continue case it lists the next duplicate's monsters
 * with nType 4 first. The next duplicate ID is kept in nDuplicateID so the go and change buttons
 * can write it into CData.duplicate.nNMRQFightDuplicateID. Awake binds both containers and their
 * buttons and must run before UpdateUI, which ends by dispatching fightHudPanelResultTweenFinish.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightResultPanelSubWinNMRQ : MonoBehaviour
{

    const int MAX_ROLE_AMOUNT = 3;
    const int MAX_AWARD_ITEM_AMOUNT = 6;

    // public functions
    public void UpdateUI(Dictionary<long, FightResultPanelRoleUnit> dictRoleUnit, List<AwardInfo> lstAwardInfo)
    {
        // The role dictionary is only checked for null; its contents are not read below.
        if (null == dictRoleUnit)
        {
            return;
        }

        //=====================Label Part=======================

        int nCurSection = CData.duplicate.nNMRQFightType - 1;
        // The fight type is 1-based; subtracting one and clamping gives a section index from 0 to
        // 4, e.g. fight type 3 gives section 2.
        nCurSection = Mathf.Clamp(nCurSection, 0, 4);
        // nCurr is how far the fought duplicate ID lies below the section's wipe ID, and progress
        // is 5 minus that, clamped to 0 to 5. For example, wipe ID 1005 and fought ID 1003 give
        // nCurr 2 and progress 3, so the label reads 3/5.
        int nCurr = CConfig.Config.GetNMRQWipeDuplicateID(nCurSection) - CData.duplicate.nNMRQFightDuplicateID;
        int nProcess = 5 - nCurr;
        nProcess = Mathf.Clamp(nProcess, 0, 5);
        int nMax = 5;
        // The next duplicate is taken as the fought ID plus one; it feeds UpdateMonster and both
        // the go and change buttons.
        nDuplicateID = CData.duplicate.nNMRQFightDuplicateID + 1;
        // Progress of 5 means the section is finished, which selects the end container.
        bool bIfEnd = nProcess >= nMax;

        if (bIfEnd)
        {
            {
                goEnd.SetActive(true);
                goContinue.SetActive(false);

                lblProcentEnd.text = string.Format("{0:d}/{1:d}", nProcess, nMax);

                // The section title comes from the string key fightNMRQType followed by the fight
                // type number, e.g. fightNMRQType3.
                lblCurEnd.text = CConfig.CString.GetStr(string.Format("{0}{1:d}", "fightNMRQType", CData.duplicate.nNMRQFightType));

                //=====================Award part=======================
                for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
                {
                    arrAwardItemEnd[i].gameObject.SetActive(false);
                }

                int nStartX = -240;
                int nIntervalX = 96;
                int nTotalX = 6;
                // Centres the row by shifting the start half an interval for each unused slot out
                // of six. With 4 awards, -240 + (6 - 4) * 96 / 2 = -144, so items land at -144,
                // -48, 48 and 144, symmetric around 0; with 6 they span -240 to 240.
                int nNextX = nStartX + (nTotalX - (lstAwardInfo.Count > nTotalX ? nTotalX : lstAwardInfo.Count)) * nIntervalX / 2;
                for (int j = 0; j < lstAwardInfo.Count && j < nTotalX; j++)
                {
                    Vector3 localPosition = arrAwardItemEnd[j].transform.localPosition;
                    arrAwardItemEnd[j].gameObject.SetActive(true);
                    arrAwardItemEnd[j].transform.localPosition = new Vector3(nNextX, localPosition.y, localPosition.z);
                    arrAwardItemEnd[j].SetData(lstAwardInfo[j], true, false, false);
                    nNextX += nIntervalX;
                }
            }
        }
        else
        {
            goEnd.SetActive(false);
            goContinue.SetActive(true);

            lblProcentContinue.text = string.Format("{0:d}/{1:d}", nProcess, nMax);

            // Shows the stage about to be played, one past the completed count.
            lblCurContinue.text = string.Format("{0:d}", nProcess + 1);

            //=====================Award part=======================

            for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
            {
                arrAwardItemContinue[i].gameObject.SetActive(false);
            }
            int nStartX = -240;
            int nIntervalX = 96;
            int nTotal = 6;
            // Same centring formula as the end branch, applied to the continue container's slots.
            int nNextX = nStartX + (nTotal - (lstAwardInfo.Count > nTotal ? nTotal : lstAwardInfo.Count)) * nIntervalX / 2;
            for (int j = 0; j < lstAwardInfo.Count && j < nTotal; j++)
            {
                Vector3 localPosition = arrAwardItemContinue[j].transform.localPosition;
                arrAwardItemContinue[j].gameObject.SetActive(true);
                arrAwardItemContinue[j].transform.localPosition = new Vector3(nNextX, localPosition.y, localPosition.z);
                arrAwardItemContinue[j].SetData(lstAwardInfo[j], true, false, false);
                nNextX += nIntervalX;
            }

            // Only the continue branch lists the next duplicate's monsters.
            UpdateMonster(nDuplicateID);
        }

        // Dispatched from both branches after the view has been filled.
        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultTweenFinish");
    }

    // private functions
    private void Awake()
    {
        //=====================Find object Part====================
        goContinue = transform.FindChild("ContinueContainer").gameObject;
        goEnd = transform.FindChild("EndContainer").gameObject;

        lblProcentContinue = goContinue.transform.FindChild("Procent").GetComponent<UILabel>();
        lblCurContinue = goContinue.transform.FindChild("Cur").GetComponent<UILabel>();
        // Role slots are found under Role/Role1 to Role/Role3 inside the continue container only.
        for (int i = 0; i < MAX_ROLE_AMOUNT; i++)
        {
            string path = string.Format("Role/Role{0:d}", i + 1);
            uiSubRoleContinue[i] = goContinue.transform.FindChild(path).GetComponent<FightResultPanelSubNMRQRoleIcon>();
        }

        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
        {
            string path = string.Format("Award/AwardItem{0:d}", i + 1);
            arrAwardItemContinue[i] = goContinue.transform.FindChild(path).GetComponent<AwardItemObject>();
        }

        lblProcentEnd = goEnd.transform.FindChild("Procent").GetComponent<UILabel>();
        lblCurEnd = goEnd.transform.FindChild("Cur").GetComponent<UILabel>();

        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
        {
            string path = string.Format("Award/AwardItem{0:d}", i + 1);
            arrAwardItemEnd[i] = goEnd.transform.FindChild(path).GetComponent<AwardItemObject>();
        }

        ExButton btnExitContinue = goContinue.transform.FindChild("btnExit").GetComponent<ExButton>();
        btnExitContinue.onClick.Add(new EventDelegate(OnBtnExitClick));

        ExButton btnGo = goContinue.transform.FindChild("btnGo").GetComponent<ExButton>();
        btnGo.onClick.Add(new EventDelegate(OnBtnGoClick));
        ExButton btnChange = goContinue.transform.FindChild("btnChange").GetComponent<ExButton>();
        btnChange.onClick.Add(new EventDelegate(OnBtnChangeClick));

        ExButton btnExitEnd = goEnd.transform.FindChild("btnExit").GetComponent<ExButton>();
        btnExitEnd.onClick.Add(new EventDelegate(OnBtnExitClick));
    }

    /// <summary>
    /// Reads up to three monster type IDs from the '&amp;'-separated strBuff of the next
    /// duplicate's config. A parse failure stops reading at that entry but keeps the IDs already
    /// added, and a missing config leaves the list empty.
    /// </summary>
    private void UpdateMonster(int nDuplicateIDNext)
    {
        List<int> lstMonstType = new List<int>();
        CDuplicateInfoUnitConfig cfg = CConfig.DuplicateInfo.GetDuplicateInfoByID(nDuplicateIDNext);
        if (null != cfg)
        {
            try
            {
                string[] strMonstTypeArr = cfg.strBuff.Split('&');
                if (strMonstTypeArr.Length > 0)
                {
                    lstMonstType.Add(Convert.ToInt32(strMonstTypeArr[0]));
                }
                if (strMonstTypeArr.Length > 1)
                {
                    lstMonstType.Add(Convert.ToInt32(strMonstTypeArr[1]));
                }
                if (strMonstTypeArr.Length > 2)
                {
                    lstMonstType.Add(Convert.ToInt32(strMonstTypeArr[2]));
                }
            }
            catch (Exception) { }
        }
        // After sorting, each of the three role slots is hidden first and shown only when its
        // monster config is found, so unused or unknown slots stay hidden.
        lstMonstType.Sort(SortByBoss);
        for (int i = 0; i < uiSubRoleContinue.Length; i++)
        {
            Utils.SetActiveSafety(uiSubRoleContinue[i], false);
            if (i < lstMonstType.Count)
            {
                CMonsterDataUnitConfig cfgMD = CConfig.MonsterData.GetMonsterTypeByID(lstMonstType[i]);
                if (null != cfgMD)
                {
                    Utils.SetActiveSafety(uiSubRoleContinue[i], true);
                    uiSubRoleContinue[i].SetData(cfgMD.nID, cfgMD.strName, cfgMD.nLevel);
                }
            }
        }
    }
    
    /// <summary>
    /// Comparison for List.Sort: types with a config come before types without one, and among
    /// configured types nType 4 comes before any other. All other pairs compare equal, and
    /// List.Sort does not keep their original order.
    /// </summary>
    private int SortByBoss(int nMonstType1, int nMonstType2)
    {
        CMonsterDataUnitConfig cfgMonst1 = CConfig.MonsterData.GetMonsterTypeByID(nMonstType1);
        CMonsterDataUnitConfig cfgMonst2 = CConfig.MonsterData.GetMonsterTypeByID(nMonstType2);
        if (null != cfgMonst1 && null == cfgMonst2)
        {
            return -1;
        }
        else if (null == cfgMonst1 && null != cfgMonst2)
        {
            return 1;
        }
        else if (null != cfgMonst1 && null != cfgMonst2)
        {
            if (cfgMonst1.nType == 4 && cfgMonst2.nType != 4)
            {
                return -1;
            }
            else if (cfgMonst1.nType != 4 && cfgMonst2.nType == 4)
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Stores the next duplicate as the current one before querying the fight, so the next result
    /// screen computes its progress from it.
    /// </summary>
    private void OnBtnGoClick()
    {
        CData.duplicate.nNMRQFightDuplicateID = nDuplicateID;
        CData.duplicate.QueryFightNMRQ(nDuplicateID);
    }

    /// <summary>
    /// Stores the next duplicate ID before opening role selection.
    /// </summary>
    private void OnBtnChangeClick()
    {
        CData.duplicate.nNMRQFightDuplicateID = nDuplicateID;
        CUIPanelContral.ShowNMRQRoleSelectPanel();
    }

    private void OnBtnExitClick()
    {
        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultrReturnMainScene");
    }

    GameObject goContinue = null;
    GameObject goEnd = null;

    UILabel lblProcentContinue = null;
    UILabel lblCurContinue = null;
    FightResultPanelSubNMRQRoleIcon[] uiSubRoleContinue = new FightResultPanelSubNMRQRoleIcon[MAX_ROLE_AMOUNT];
    AwardItemObject[] arrAwardItemContinue = new AwardItemObject[MAX_AWARD_ITEM_AMOUNT];

    UILabel lblProcentEnd = null;
    UILabel lblCurEnd = null;
    AwardItemObject[] arrAwardItemEnd = new AwardItemObject[MAX_AWARD_ITEM_AMOUNT];

    /// <summary>
    /// Set by UpdateUI to the fought duplicate ID plus one; it stays 0 until then.
    /// </summary>
    int nDuplicateID = 0;
}
