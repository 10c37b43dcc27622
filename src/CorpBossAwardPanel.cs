/*
 * Shows the corps boss award panel: a rank award for the current boss, a participation award for
 * it, and a rank award for the next boss. UI lookup happens once in CreateUI, either from Awake or
 * from InitCorpBossAward if that is called first. InitCorpBossAward hides all three slots, then
 * shows only those whose config is found for the boss IDs read from the duplicate data.
 */
using UnityEngine;

public class CorpBossAwardPanel : MonoBehaviour
{
    GameObject m_goMask;
    CorpBossAwardChild m_awardNow;
    CorpBossAwardChild m_awardNext;
    CorpBossAwardChild m_awardJoin;
    ExButton m_btnClose;
    /// <summary>
    /// Guards CreateUI so the child lookups and click handlers are set up only once, whichever
    /// entry point runs first.
    /// </summary>
    bool m_bCreateUI = true;

    void Awake()
    {
        if (m_bCreateUI)
        {
            CreateUI();
        }
    }

    void CreateUI()
    {
        Utils.AttachComponentByPath<CorpBossAwardChild>(ref m_awardNow, transform, "MainPanel/AwardInfo/Award_Now");
        Utils.SetActiveSafety<CorpBossAwardChild>(m_awardNow, false);
        Utils.AttachComponentByPath<CorpBossAwardChild>(ref m_awardNext, transform, "MainPanel/AwardInfo/Award_Next");
        Utils.SetActiveSafety<CorpBossAwardChild>(m_awardNext, false);
        Utils.AttachComponentByPath<CorpBossAwardChild>(ref m_awardJoin, transform, "MainPanel/AwardInfo/Award_Join");
        Utils.SetActiveSafety<CorpBossAwardChild>(m_awardJoin, false);

        Utils.AttachComponentByPath<ExButton>(ref m_btnClose, transform, "MainPanel/btnClose");
        // The close button and the mask sprite share one handler, and both only hide the panel.
        Utils.UIOnClick(m_btnClose.gameObject, OnClickMask);
        Utils.AttachGameObjectByPath(ref m_goMask, transform, "MaskSprite");
        Utils.UIOnClick(m_goMask, OnClickMask);
        m_bCreateUI = false;
    }

    public void HidePanel()
    {
        gameObject.SetActive(false);
    }

    void OnClickMask(GameObject go)
    {
        HidePanel();
    }

    public void ShowPanel()
    {
        gameObject.SetActive(true);
    }

	public void InitCorpBossAward()
	{
        if (m_bCreateUI)
        {
            CreateUI();
        }
        // Resetting first means a slot shown on an earlier call stays hidden when its config is
        // now missing.
        Utils.SetActiveSafety<CorpBossAwardChild>(m_awardNow, false);
        Utils.SetActiveSafety<CorpBossAwardChild>(m_awardNext, false);
        Utils.SetActiveSafety<CorpBossAwardChild>(m_awardJoin, false);
        int nNowBossID = CData.duplicate.GetCorpBossDuplicateID();
        // The next boss is taken as the current ID plus one; with current 12 the next is 13.
        int nNextBossID = nNowBossID + 1;
        if (CConfig.DuplicateType.GetDuplicateTypeByID(nNowBossID) != null)
        {
            System.Collections.Generic.List<CAwardUnitConfig> listNow = CConfig.Award.GetCorpBossRankAward(nNowBossID);
            if (listNow.Count > 0)
            {
                // Slots are hidden at the start of each call and switched on here only when
                // their config exists.
                m_awardNow.gameObject.SetActive(true);
                m_awardNow.SetData(listNow[0]);
            }
            CAwardUnitConfig awardJoin = CConfig.Award.GetCorpBossJoinAward(nNowBossID);
            if (awardJoin != null)
            {
                m_awardJoin.gameObject.SetActive(true);
                m_awardJoin.SetData(awardJoin);
            }
        }
        // The next-boss slot appears only when a duplicate type exists for that ID, so it stays
        // hidden after the last boss.
        if (CConfig.DuplicateType.GetDuplicateTypeByID(nNextBossID) != null)
        {
            System.Collections.Generic.List<CAwardUnitConfig> listNext = CConfig.Award.GetCorpBossRankAward(nNextBossID);
            if (listNext.Count > 0)
            {
                m_awardNext.gameObject.SetActive(true);
                // Only the first entry of the rank award list is shown.
                m_awardNext.SetData(listNext[0]);
            }
        }
	}
}
