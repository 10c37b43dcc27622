/*
 * Shows the rewards of one CAwardUnitConfig in a fixed set of CommonAward slots that are found by
 * child name. CreateUI collects the slots once, from Awake or from an earlier first SetData call.
 * SetData then fills the slots in order and hides those past the end of the reward list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CorpBossAwardChild : MonoBehaviour
{
    private List<CommonAward> m_listCommonAward = new List<CommonAward>();
    /// <summary>
    /// Stays true until CreateUI runs, so SetData can build the slot list even when it is called
    /// before Awake.
    /// </summary>
    private bool m_bCreateUI = true;
    void Awake()
    {
        if (m_bCreateUI)
        {
            CreateUI();
        }
    }

    void CreateUI()
    {
        m_bCreateUI = false;
        if (m_listCommonAward.Count == 0)
        {
            // Looks up children named CommonAward0 through EAN_MAX_SHOW_NUM - 1 and hides each one
            // that is found.
            for (int i = 0; i < (int)ENUM_AWARD_NUM.EAN_MAX_SHOW_NUM; ++i)
            {
                string strTran = "CommonAward" + i;
                CommonAward commonAward = transform.FindChild(strTran).GetComponent<CommonAward>();
                if (commonAward != null)
                {
                    commonAward.gameObject.SetActive(false);
                    m_listCommonAward.Add(commonAward);
                }
            }
        }

    }

    public void SetData(CAwardUnitConfig configAward)
    {
        if (m_bCreateUI)
        {
            CreateUI();
        }
        if (configAward == null)
        {
            return;
        }
        List<AwardInfo> listInfo = configAward.GetAwardList(false);

        for (int i = 0; i < m_listCommonAward.Count; ++i)
        {
            // Slot i shows reward i; for example 2 rewards and 4 slots fill slots 0 and 1 and hide
            // slots 2 and 3.
            if (i < listInfo.Count)
            {
                m_listCommonAward[i].InitAward(listInfo[i].awardTypeID, listInfo[i].awardValue, false, false, false);
            }
            else
            {
                m_listCommonAward[i].gameObject.SetActive(false);
            }
        }
    }
}
