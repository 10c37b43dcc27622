/*
 * Win result view for a team boss duplicate that shows up to three award icons, personal awards
 * first and team awards after them, with a no-award title when both lists are empty. Awake binds
 * the title and the slots AwardItem1 to AwardItem3 and must run before UpdateUI. A null personal
 * list returns early, while a null team list counts as empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 副本界面组件，副本胜利
public class FightResultPanelSubWinTeamBoss : MonoBehaviour
{

    const int MAX_AWARD_ITEM_AMOUNT = 3;

    // public functions
    public void UpdateUI(int nDuplicateID,bool bAwardFirst, List<AwardInfo> lstAwardInfo,List<AwardInfo> lstTeamAwardInfo)
    {
        if (null == lstAwardInfo)
        {
            return;
        }

        //=====================AwardItem part=======================
        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
        {
            m_arrItemAward[i].gameObject.SetActive(false);
        }

        // nTotal counts both lists. Slot j takes personal award j, and beyond that team award j
        // minus the personal count. E.g. 2 personal and 3 team awards give 5, so the slots hold
        // personal 0, personal 1 and team 0, and the last two team awards are dropped.
        int nTotal = 0;
        nTotal += lstAwardInfo.Count;
        if (null != lstTeamAwardInfo)
        {
            nTotal += lstTeamAwardInfo.Count;
        }
        for (int j = 0; j < nTotal && j < MAX_AWARD_ITEM_AMOUNT; j++)
        {
            m_arrItemAward[j].gameObject.SetActive(true);

            if (j < lstAwardInfo.Count)
            {
                AwardInfo awardInfo = lstAwardInfo[j];
                m_arrItemAward[j].SetData(awardInfo.awardTypeID, 0, awardInfo.awardValue);
            }
            else
            {
                if (null != lstTeamAwardInfo)
                {
                    int nIndex = j - lstAwardInfo.Count;
                    if (nIndex >=0 && nIndex < lstTeamAwardInfo.Count)
                    {
                        AwardInfo awardInfoTeam = lstTeamAwardInfo[nIndex];
                        m_arrItemAward[j].SetData(awardInfoTeam.awardTypeID, 0, awardInfoTeam.awardValue);
                    }
                }
            }
        }
        // The no-award title depends on the combined count, so team awards alone are enough to
        // hide it.
        if (nTotal <= 0)
        {
            m_goNoAwardTitle.gameObject.SetActive(true);
        }
        else
        {
            m_goNoAwardTitle.gameObject.SetActive(false);
        }
    }

    // private functions
    private void Awake()
    {
        //=====================Find object Part====================
        m_goNoAwardTitle = transform.FindChild("NoAwardItemTitle").gameObject;

        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
        {
            string path = string.Format("AwardItem{0:d}", i + 1);
            m_arrItemAward[i] = transform.FindChild(path).GetComponent<ItemIconObject>();
        }
        return;
    }

    GameObject m_goNoAwardTitle = null;
    ItemIconObject[] m_arrItemAward = new ItemIconObject[MAX_AWARD_ITEM_AMOUNT];
    CTimer tmerStart = new CTimer();
}
