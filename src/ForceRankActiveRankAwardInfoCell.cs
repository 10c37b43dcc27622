/*
 * Fills one rank-band reward row: a label naming the band from data0 to data1, a highlight when
 * the player's rank falls inside it, and up to four reward slots. Child widgets are found by path
 * once in CreateUI and cached. SetCellData calls CreateUI first, so it also works before Awake.
 * Reward slots beyond the config's award count are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForceRankActiveRankAwardInfoCell : MonoBehaviour
{
    UILabel m_labelRank;   

    UISprite m_select;

    /// <summary>
    /// Slots UICommonAward1 to UICommonAward4 in order; a child without a CommonAward is skipped,
    /// so the list may be shorter.
    /// </summary>
    List<CommonAward> m_itemList = new List<CommonAward>();

    void Awake()
    {
        CreateUI();
    }

    void CreateUI()
    {
        if (m_labelRank == null)
        {
            m_labelRank = transform.FindChild("txtRank").GetComponent<UILabel>();
            m_labelRank.text = string.Empty;
        }        

        if (m_select == null)
        {
            m_select = transform.FindChild("select").GetComponent<UISprite>();
        }

        if (m_itemList.Count == 0)
        {
            for (int i = 1; i <= 4; i++)
            {
                CommonAward itemObj = transform.FindChild("AwardList/UICommonAward" + i).GetComponent<CommonAward>();
                if (itemObj != null)
                {
                    m_itemList.Add(itemObj);
                }
            }
        }
    }

    public void SetCellData(CAwardUnitConfig awardConfig, int nMyRank)
    {
        CreateUI();
        // A null config leaves the row showing its previous band, highlight and rewards.
        if (awardConfig != null)
        {
            string tempShowStr = string.Empty;
            // Equal bounds mean a single rank: data0 = data1 = 1 uses str_forcerank_rank_1 with 1.
            // A band such as 4 to 10 uses str_forcerank_rank_2 with both bounds.
            if (awardConfig.data0 == awardConfig.data1)
            {
                tempShowStr = CConfig.CString.FormatStr("str_forcerank_rank_1", awardConfig.data0);
            }else
            {
                tempShowStr = CConfig.CString.FormatStr("str_forcerank_rank_2", awardConfig.data0,awardConfig.data1);
            }            
            m_labelRank.text = tempShowStr;

            // Both bounds are inclusive: with a band of 4 to 10, ranks 4 and 10 are highlighted
            // and rank 11 is not.
            if (awardConfig.data0 <= nMyRank && nMyRank <= awardConfig.data1)
            {
                Utils.SetActiveSafety(m_select, true);
            }else
            {
                Utils.SetActiveSafety(m_select, false);
            }

            List<AwardInfo> awardList = awardConfig.GetAwardList();
            // Slot i is shown for award i. Slots past the award count are hidden, so a reused row
            // does not keep rewards from an earlier band.
            for (int i = 0; i < m_itemList.Count; i++)
            {
                if (i < awardList.Count)
                {
                    Utils.SetActiveSafety(m_itemList[i].gameObject, true);
                    m_itemList[i].InitAward(awardList[i].awardTypeID, awardList[i].awardValue);

                    // Type ID 7 awards treat the award value as a role type ID and apply that
                    // role's quality when the config has it.
                    if (awardList[i].awardTypeID == 7)
                    {
                        CRoleTypeUnitConfig info = CConfig.RoleType.GetRoleTypeByID(awardList[i].awardValue);
                        if (info != null)
                        {
                            m_itemList[i].SetRoleDisplayQuality(info.nQuality);
                        }
                    }
                }
                else
                {
                    Utils.SetActiveSafety(m_itemList[i].gameObject, false);
                }
            }
        }
    }
    
}
