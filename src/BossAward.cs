/*
 * Shows one boss reward tier: a label with the damage threshold or the kill condition, up to two
 * reward slots, and a claimed marker over each slot. Awake binds the children Award0 and Award1
 * and their HaveGetSprite markers. SetAwardInfo fills the tier from a config record and scales
 * each amount. HideBossAward and ShowHaveGetStatus only change visibility.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossAward : MonoBehaviour
{
    private const int MAX_AWARD_ITEM_AMOUNT = 2;

    private const int m_iConstKillDamagePercent = 100;

    // 控件
    private UILabel m_labelDamage;
    private List<CommonAward> m_listBossAward = new List<CommonAward>();

    // 已领取标志
    private UnityEngine.GameObject[] m_listGoGetRewardStatus = new UnityEngine.GameObject[MAX_AWARD_ITEM_AMOUNT];

    private void Awake()
    {
        m_labelDamage = this.transform.FindChild("Label").GetComponent<UILabel>();

        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; ++i)
        {
            UnityEngine.Transform aw = this.transform.FindChild("Award" + i.ToString());
            m_listBossAward.Add(aw.GetComponent<CommonAward>());

            m_listGoGetRewardStatus[i] = aw.FindChild("HaveGetSprite").gameObject;
            m_listGoGetRewardStatus[i].SetActive(false);
        }
        
    }

    private void OnDestroy()
    {

    }

    /// <summary>
    /// 设置领取档次下的奖励信息
    /// </summary>
    /// <param name="awardConfigData"></param>
    public void SetAwardInfo(CAwardUnitConfig awardConfigData)
    {
        // A null config returns before any change, so the tier keeps its current visibility and
        // contents.
        if (awardConfigData == null)
        {
            return;
        }

        // Re-activates the tier, undoing any earlier HideBossAward.
        this.gameObject.SetActive(true);

        // data0 is stored in tenths of a percent, and integer division drops the remainder. For
        // example, 505 shows 50, and 1000 gives 100, which uses the kill text.
        int nPercent = awardConfigData.data0 / 10;
        if (nPercent != m_iConstKillDamagePercent)
        {
            m_labelDamage.text = CConfig.CString.FormatStr("boss_damage_award", nPercent);
        }
        else
        {
            m_labelDamage.text = CConfig.CString.GetStr("boss_kill");
        }

        List<AwardInfo> listAward = awardConfigData.GetAwardList(false);
        // Amounts are multiplied by the value returned for activity type 56 and truncated. For
        // example, a multiplier of 1.5 turns 200 into 300.
        float copyDouble = CConfig.ActivityType.GetCopyDoubleAward(56);
        if (listAward.Count != 0)
        {
            int nIndex = 0;
            for (; nIndex < listAward.Count; ++nIndex)
            {
                // The loop stops once nIndex reaches the maximum, so at most MAX_AWARD_ITEM_AMOUNT
                // slots are filled and any unused slots are hidden.
                if (nIndex == MAX_AWARD_ITEM_AMOUNT)
                {
                    break;
                }
                // Slots that are filled are reactivated here, since an earlier call may have hidden them.
                m_listBossAward[nIndex].gameObject.SetActive(true);
                m_listBossAward[nIndex].InitAward(listAward[nIndex].awardTypeID, (int)(listAward[nIndex].awardValue * copyDouble), false,false,false);
            }
            for (int i = nIndex; i < MAX_AWARD_ITEM_AMOUNT; ++i)
            {
                m_listBossAward[i].gameObject.SetActive(false);
            }
        }
        else
        {
            // An empty reward list hides both slots.
            for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; ++i)
            {
                m_listBossAward[i].gameObject.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// 隐藏奖励信息
    /// </summary>
    public void HideBossAward()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示已经领取
    /// </summary>
    /// <param name="bShow"></param>
    public void ShowHaveGetStatus(bool bShow)
    {
        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; ++i)
        {
            // Both claimed markers are set together, including the one over a hidden slot.
            m_listGoGetRewardStatus[i].SetActive(bShow);
        }
    }
}
