/*
 * Fills up to three award slots with the rewards for the player's next title rank, or shows a
 * max-level tip instead. UpdateDisplay reads the player's current title from CData, looks up its
 * config and then the promotion award config of its next rank, and pushes each award into a slot.
 * CreateUI runs once, from Awake or the first UpdateDisplay, and collects the slots in child
 * order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TitleUpgradeAwardList : MonoBehaviour
{
    //lbl
    private UILabel m_labelMaxLevelTip;

    //data
    private List<CommonAward> m_awardList = new List<CommonAward>();

    //SYS
    private bool m_bCreateUI;
    /// <summary>
    /// Title ID last drawn; it starts at 0, and a title of 0 is never treated as already drawn.
    /// </summary>
    private int m_savePeerageTypeID;

    void Awake() 
    {
        if (!m_bCreateUI)
            CreateUI();
    }

    public void UpdateDisplay()
    {
        // Skips the redraw when the title is unchanged, but a title of 0 or below is redrawn on
        // every call.
        if (m_savePeerageTypeID == CData.playerInfo.nTitle && CData.playerInfo.nTitle > 0)
            return;
        
        m_savePeerageTypeID = CData.playerInfo.nTitle;

        if (!m_bCreateUI)
            CreateUI();

        //////////////////////////////////////////////////////////////////////////
        CPeerageTypeUnitConfig nowConfig = CConfig.PeerageType.GetPeerageUnitConfig(m_savePeerageTypeID);
        if (nowConfig != null && !CData.playerInfo.IsMaxPeerageLevel())//没到最高等级
        {
            Utils.SetActiveSafety(m_labelMaxLevelTip, false);
            
            CAwardUnitConfig nextConfig = CConfig.Award.GetTitlePromotionPrizeAwardConfig(nowConfig.nNextID);
            // If the next rank has no award config, the slots keep whatever state they had before.
            if (nextConfig != null)
            {
                List<AwardInfo> newList = nextConfig.GetAwardList(false);
                // Slots and awards pair by index: with three slots and two awards, slots 0 and 1
                // show awards and slot 2 hides, and awards past the third are not shown.
                for (int i = 0; i < m_awardList.Count; i++)
                {
                    if (i < newList.Count)
                    {
                        Utils.SetActiveSafety(m_awardList[i], true);
                        m_awardList[i].InitAward(newList[i].awardTypeID, newList[i].awardValue, false, false, false);
                    }
                    else
                    {
                        Utils.SetActiveSafety(m_awardList[i], false);
                    }
                }
            }
        }
        else
        {
            Utils.SetActiveSafety(m_labelMaxLevelTip, true);
            
            for (int i = 0; i < m_awardList.Count; i++)
            {
                Utils.SetActiveSafety(m_awardList[i], false);
            }
        }
    }

    //////////////////////////////////////////////////////////////////////////
    private void CreateUI()
    {
        m_bCreateUI = true;
        Utils.AttachComponentByPath(ref m_labelMaxLevelTip, transform, "txtMaxLevelTip");
        
        for (int pos = 1; pos <= 3; pos++)
        {
            string path = "AwardList/Award_" + pos;
            CommonAward award = transform.FindChild(path).GetComponent<CommonAward>();
            if (award != null)
            {
                m_awardList.Add(award);
                Utils.SetActiveSafety(award, false);
            }            
        }

        Utils.SetActiveSafety(m_labelMaxLevelTip, false);
    }
}
