/*
 * Awake finds the title, the four award cells and the buttons by child name, and listens for the
 * award event. Show opens the panel and runs UpdateUI, which picks the milestone, fills the cells
 * and greys the button. UpdateUI leaves the chosen stage level in m_nLevel, which the get button
 * sends as the claim, so Show must run before a click has anything to claim. When the event
 * arrives while the panel is active, UpdateUI runs again so the new claimed flag greys the button.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Treasure duplicate: the stage-milestone chest. Award type 48 lists the milestones (data0 is the
/// stage, entries with data1 of 0 are skipped, as on the stage list); the chest holds the awards of
/// the highest milestone whose stage level the best stage has reached, and can be claimed once
/// (CDuplicateData.treasureActiveGetAwardFlag).
/// </summary>
public class TreasureActiveSubAwardPanel : MonoBehaviour
{
    const int MAX_AWARD = 4;

    private UILabel m_labelTitle;
    private ExButton m_btnGet;
    private List<CommonAward> m_lstAward = new List<CommonAward>();
    /// <summary>
    /// Stage level of the chosen milestone, or 0 when none is reached. OnBtnGetClick uses it both
    /// as the claim argument and as the not-reached test.
    /// </summary>
    private int m_nLevel = 0;

    void Awake()
    {
        m_labelTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();
        for (int i = 1; i <= MAX_AWARD; i++)
        {
            m_lstAward.Add(transform.FindChild("Award" + i).GetComponent<CommonAward>());
        }
        m_btnGet = transform.FindChild("BtnGet").GetComponent<ExButton>();
        m_btnGet.onClick.Add(new EventDelegate(OnBtnGetClick));
        UIEventListener.Get(transform.FindChild("BtnClose").gameObject).onClick = OnClickClose;
        // Paired with the UnRegist in OnDestroy.
        EventDispatcher.GameWorld.Regist("strTypeAwardTreasureChallenge", OnGetAwardSuccess);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strTypeAwardTreasureChallenge", OnGetAwardSuccess);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        UpdateUI();
    }

    void UpdateUI()
    {
        CAwardUnitConfig award = null;
        m_nLevel = 0;
        CDuplicateTypeUnitConfig maxConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CData.duplicate.treasureActiveOldMaxDuplicateID);
        if (maxConfig != null)
        {
            foreach (CAwardUnitConfig info in CConfig.Award.GetAwardByTypeID(CAwardConfig.AWARD_TYPE_TREASURE_CHALLENGE_BOX))
            {
                if (info.data1 == 0)
                {
                    continue;
                }
                CDuplicateTypeUnitConfig dupConfig = CConfig.DuplicateType.GetDuplicateTypeByID(info.data0);
                // Keeps the reached milestone with the greatest level. Example: with a best stage
                // of level 12 and milestones at 5, 10 and 15, the 15 fails the first test and 10
                // beats 5, so the chest holds the level-10 entry. On equal levels the first entry
                // stays, and a level of 0 can never pass the > m_nLevel test.
                if (dupConfig != null && maxConfig.DuplicateLevel >= dupConfig.DuplicateLevel && dupConfig.DuplicateLevel > m_nLevel)
                {
                    award = info;
                    m_nLevel = dupConfig.DuplicateLevel;
                }
            }
        }
        List<AwardInfo> awards = (award != null) ? award.GetAwardList(false) : new List<AwardInfo>();
        for (int i = 0; i < m_lstAward.Count; i++)
        {
            if (i < awards.Count)
            {
                m_lstAward[i].InitAward(awards[i].awardTypeID, awards[i].awardValue, false, false, false);
                Utils.SetActiveSafety(m_lstAward[i].gameObject, true);
            }
            else
            {
                Utils.SetActiveSafety(m_lstAward[i].gameObject, false);
            }
        }
        m_labelTitle.text = (maxConfig != null) ? maxConfig.strName : string.Empty;
        // Grey when no milestone is reached or the chest is already claimed; the click handler
        // checks the same two cases to pick its tip.
        m_btnGet.isGrayModel = (award == null) || CData.duplicate.treasureActiveGetAwardFlag;
    }

    void OnBtnGetClick()
    {
        if (m_nLevel == 0)
        {
            CUIPanelContral.ShowTipByKey("active_daily_not_enough_tips");
        }
        else if (CData.duplicate.treasureActiveGetAwardFlag)
        {
            CUIPanelContral.ShowTipByKey("active_daily_get_tips");
        }
        else
        {
            CData.duplicate.GetTreasureActiveAward(m_nLevel);
        }
    }

    object OnGetAwardSuccess(params object[] objs)
    {
        if (gameObject.activeSelf)
        {
            UpdateUI();
        }
        return null;
    }

    void OnClickClose(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
