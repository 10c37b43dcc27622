/*
 * Win result view for monster invasion that shows up to three award icons from the award list, or
 * a no-award title when the list is empty. Awake binds the title and the slots AwardItem1 to
 * AwardItem3 and must run before UpdateUI. A null list returns early and leaves the view as it
 * was.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 怪物入侵，副本胜利
public class FightResultPanelSubWinMonsterInvasion : MonoBehaviour
{

    const int MAX_AWARD_ITEM_AMOUNT = 3;

    // public functions
    public void UpdateUI(List<AwardInfo> lstAwardInfo)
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

        // Awards past the third are dropped; each shown icon receives the award type ID and value,
        // with 0 as its middle argument.
        for (int j = 0; j < lstAwardInfo.Count && j < MAX_AWARD_ITEM_AMOUNT; j++)
        {
            m_arrItemAward[j].gameObject.SetActive(true);

            if (j < lstAwardInfo.Count)
            {
                AwardInfo awardInfo = lstAwardInfo[j];
                m_arrItemAward[j].SetData(awardInfo.awardTypeID, 0, awardInfo.awardValue);
            }
        }

        // An empty list leaves every slot hidden by the loop above, so only the no-award title
        // remains.
        if (lstAwardInfo.Count <= 0)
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
