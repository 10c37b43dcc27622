/*
 * Builds the victory panel of a fight result. It shows the regular award slots, a separate slot
 * for the item type returned by GetTitlePointItemType, an exchange label, the goal-star rows with
 * their descriptions, and a timed reveal of three star icons. Awake caches every child by its
 * indexed name and fills in the exchange label. UpdateUI then fills the awards and goals, passes
 * the hero and role data to FightResultPanelSubWinExp, and starts the reveal. OnStarTweenFinish
 * shows one star and arms tmerStart, and Update calls it again each time the timer runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗结果窗口胜利子窗口
/// </summary>
public class FightResultPanelSubWin : MonoBehaviour
{
    /// <summary>
    /// Number of regular award slots; any awards beyond this count are not shown.
    /// </summary>
    const int MAX_AWARD_ITEM_AMOUNT = 4;
    const int MAX_STAR_AMOUNT = 3;

    /// <summary>
    /// The star flags are bits of nStarFlag: bit 0 is the first star, bit 1 the second and bit 2
    /// the third. For example, a flag of 5 means stars one and three.
    /// </summary>
    const int STAR_FLAG_1 = (1 << 0);
    const int STAR_FLAG_2 = (1 << 1);
    const int STAR_FLAG_3 = (1 << 2);

    // 经验子界面
    FightResultPanelSubWinExp m_uiSubExp;
    // 无战斗奖励标题
    GameObject m_goNoAwardTitle;
    // 兑换文本
    UILabel m_labelExchange;
    UITexture m_textureExchange;
    // 特殊奖励
    ItemIconObject m_itemSpecial;

    // 战斗奖励列表
    ItemIconObject[] m_arrItemAward = new ItemIconObject[MAX_AWARD_ITEM_AMOUNT];
    // 星级图片
    UISprite[] m_sprStar = new UISprite[MAX_STAR_AMOUNT];
    UISprite[] m_sprGoalStar = new UISprite[MAX_STAR_AMOUNT];
    UILabel[] m_labelGoalTip = new UILabel[MAX_STAR_AMOUNT];
    GameObject[] m_goStarEffect = new GameObject[MAX_STAR_AMOUNT];
    /// <summary>
    /// Tip label colour taken from the prefab in Awake, so that achieved goals keep it while the
    /// other goals turn gray.
    /// </summary>
    Color colorStarInit = Color.white;
    
    /// <summary>
    /// Position of the next star to reveal. It starts at 0 and rises by one on each
    /// OnStarTweenFinish call.
    /// </summary>
    int nStarCur = 0;
    /// <summary>
    /// Number of set star flags, added up in UpdateUI. Star icons at positions below it are shown
    /// lit.
    /// </summary>
    int nStarAmount = 0;

    void Awake()
    {
        m_uiSubExp = transform.FindChild("WinExp").GetComponent<FightResultPanelSubWinExp>();
        m_goNoAwardTitle = transform.FindChild("NoAwardItemTitle").gameObject;

        // 脚本形式存储UI对象
        for (int i = 0; i < MAX_STAR_AMOUNT; i++)
        {
            // Child names are 1-based, so index 0 maps to "Star1", "Goal1" and "UI_Xing_01".
            string sNameStar = string.Format("Star{0:d}", i + 1);
            m_sprStar[i] = transform.FindChild(sNameStar).GetComponent<UISprite>();
            // The star icons and their effects start hidden and appear one at a time during the
            // reveal.
            m_sprStar[i].gameObject.SetActive(false);

            string sNameGoalStar = string.Format("Goal{0:d}", i + 1);
            m_sprGoalStar[i] = transform.FindChild(sNameGoalStar).GetComponent<UISprite>();
            m_labelGoalTip[i] = m_sprGoalStar[i].transform.FindChild("Value").GetComponent<UILabel>();

            string sNameEffect = string.Format("UI_Xing_0{0:d}", i + 1);
            m_goStarEffect[i] = transform.FindChild(sNameEffect).gameObject;
            m_goStarEffect[i].SetActive(false);
        }

        Utils.AttachComponentByPath<UILabel>(ref m_labelExchange, transform, "LabelExchange");
        Utils.AttachComponentByPath<UITexture>(ref m_textureExchange, transform, "LabelExchange/Label/icon");

        // 添加战斗奖励
        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
        {
            string sNameAward = string.Format("AwardList/AwardItem{0:d}", i + 1);
            m_arrItemAward[i] = transform.FindChild(sNameAward).GetComponent<ItemIconObject>();
        }

        m_itemSpecial = transform.FindChild("AwardList/AwardSpecial").GetComponent<ItemIconObject>();
        // The special slot stays hidden unless UpdateUI finds an award of the title point item
        // type.
        Utils.SetActiveSafety<ItemIconObject>(m_itemSpecial, false);

        colorStarInit = m_labelGoalTip[0].color;
        InitDuplicateStarExchangeUI();
    }

    public static bool IsStar1FlagDone(int nStarFlag)
    {
        // Any nonzero result of the AND counts as done. Bits other than this one are ignored.
        bool bTake = (nStarFlag & STAR_FLAG_1) > 0;
        return bTake;
    }

    public static bool IsStar2FlagDone(int nStarFlag)
    {
        bool bTake = (nStarFlag & STAR_FLAG_2) > 0;
        return bTake;
    }

    public static bool IsStar3FlagDone(int nStarFlag)
    {
        bool bTake = (nStarFlag & STAR_FLAG_3) > 0;
        return bTake;
    }

    public void UpdateUI(int nDuplicateID, int nStarFlag, bool bAwardFirst, List<AwardInfo> lstAwardInfo, List<AwardInfo> lstTeamAwardInfo, FightResultPanelHeroUnit heroUnitCur, Dictionary<long, FightResultPanelRoleUnit> dictRoleUnitCur)
    {
        // Without a personal award list nothing on the panel is updated, including the stars and
        // the experience view.
        if (lstAwardInfo == null)
        {
            return;
        }

        // 添加战斗奖励
        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; ++i)
        {
            // All slots are hidden first so that slots filled by an earlier call do not stay
            // visible.
            m_arrItemAward[i].gameObject.SetActive(false);
        }

        // Personal awards are placed first and team awards after them, sharing nItemIndex.
        // Example: 3 personal awards (one of them the special type) and 3 team awards fill the 4
        // slots with 2 personal and 2 team awards, and the last team award is left out.
        int nAwardTotal = lstAwardInfo.Count;
        if (lstTeamAwardInfo != null)
        {
            nAwardTotal += lstTeamAwardInfo.Count;
        }

        AwardInfo specialInfo = CConfig.Config.GetTitlePointItemType();
        int nItemIndex = 0;
        for (int i = 0; i < nAwardTotal; ++i)
        {
            if (i < lstAwardInfo.Count)
            {
                AwardInfo awardData = lstAwardInfo[i];
                // Only personal awards are checked against the special type. A match goes to the
                // separate slot along with its item effect and takes no regular slot.
                if (specialInfo != null && awardData.awardTypeID == specialInfo.awardTypeID)
                {
                    m_itemSpecial.gameObject.SetActive(true);
                    m_itemSpecial.SetData(awardData.awardTypeID, 0, awardData.awardValue, false, false, 0);
                    int nEffectID = CConfig.ItemEffect.GetEffectByItemTypeID(awardData.awardTypeID);
                    m_itemSpecial.SetIconEffect(nEffectID, true);
                }
                else if (nItemIndex < m_arrItemAward.Length)
                {
                    m_arrItemAward[nItemIndex].gameObject.SetActive(true);
                    m_arrItemAward[nItemIndex].SetData(awardData.awardTypeID, 0, awardData.awardValue, false, false, 0);
                    nItemIndex++;
                }
            }
            else if (lstTeamAwardInfo != null)
            {
                int nTeamIndex = i - lstAwardInfo.Count;
                if (nTeamIndex >= 0 && nTeamIndex < lstTeamAwardInfo.Count)
                {
                    AwardInfo teamData = lstTeamAwardInfo[nTeamIndex];
                    if (nItemIndex < m_arrItemAward.Length)
                    {
                        m_arrItemAward[nItemIndex].gameObject.SetActive(true);
                        m_arrItemAward[nItemIndex].SetData(teamData.awardTypeID, 0, teamData.awardValue, false, false, 0);
                        nItemIndex++;
                    }
                }
            }
        }

        // The no-award title depends on the raw count, so a list holding only the special award
        // still hides it.
        if (nAwardTotal <= 0)
        {
            m_goNoAwardTitle.gameObject.SetActive(true);
        }
        else
        {
            m_goNoAwardTitle.gameObject.SetActive(false);
        }

        // Example: a flag of 6 (stars two and three) gives a count of 2. The reveal then lights
        // the first two icons, because it compares positions with the count, while the goal rows
        // below follow the individual bits.
        if (IsStar1FlagDone(nStarFlag))
        {
            nStarAmount ++;
        }

        if (IsStar2FlagDone(nStarFlag))
        {
            nStarAmount ++;
        }

        if (IsStar3FlagDone(nStarFlag))
        {
            nStarAmount ++;
        }

        // 副本星级刷新
        CDuplicateTypeUnitConfig config = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
        // If no config exists for the duplicate ID, the goal rows keep their current colours,
        // texts and visibility.
        if (config != null)
        {
            m_sprGoalStar[0].color = IsStar1FlagDone(nStarFlag) ? Color.white : Color.black;
            m_sprGoalStar[1].color = IsStar2FlagDone(nStarFlag) ? Color.white : Color.black;
            m_sprGoalStar[2].color = IsStar3FlagDone(nStarFlag) ? Color.white : Color.black;

            m_labelGoalTip[0].color = IsStar1FlagDone(nStarFlag) ? colorStarInit : Color.gray;
            m_labelGoalTip[1].color = IsStar2FlagDone(nStarFlag) ? colorStarInit : Color.gray;
            m_labelGoalTip[2].color = IsStar3FlagDone(nStarFlag) ? colorStarInit : Color.gray;

            m_labelGoalTip[0].text = config.strStarDesc1;
            m_labelGoalTip[1].text = config.strStarDesc2;
            m_labelGoalTip[2].text = config.strStarDesc3;

            int nShowAmount = 0;
            // A description counts when it is neither empty nor "0". Rows are shown by count, so
            // the descriptions "a", "0", "b" show rows one and two.
            if (!string.IsNullOrEmpty(config.strStarDesc1) && !config.strStarDesc1.Equals("0"))
            {
                nShowAmount ++;
            }

            if (!string.IsNullOrEmpty(config.strStarDesc2) && !config.strStarDesc2.Equals("0"))
            {
                nShowAmount ++;
            }

            if (!string.IsNullOrEmpty(config.strStarDesc3) && !config.strStarDesc3.Equals("0"))
            {
                nShowAmount ++;
            }

            for (int i = 0; i < MAX_STAR_AMOUNT; i++)
            {
                m_sprGoalStar[i].gameObject.SetActive(i < nShowAmount);
            }
        }
        
        m_uiSubExp.UpdateUI(heroUnitCur, dictRoleUnitCur);
        
        // Reveals the first star straight away; the rest follow through the timer.
        OnStarTweenFinish();
    }

    void OnStarTweenFinish()
    {
        // A star whose position is below nStarAmount is shown lit ("X1") with its effect.
        // Otherwise it is shown as "x2" without the effect. Example: with 2 stars, icons one and
        // two shine and icon three is dim.
        bool bShine = nStarCur < nStarAmount;
        string sAttr1 = "X1";
        string sAttr2 = "x2";
        if (nStarCur == 0)
        {
            m_sprStar[0].gameObject.SetActive(true);
            m_sprStar[0].spriteName = bShine ? sAttr1 : sAttr2;
            m_goStarEffect[0].SetActive(bShine);
            // Arms tmerStart with 0.3 so that Update reveals the next star. The third star does
            // not arm it, so the reveal ends there.
            tmerStart.Startup(0.3f);
        }
        else if (nStarCur == 1)
        {
            m_sprStar[1].gameObject.SetActive(true);
            m_sprStar[1].spriteName = bShine ? sAttr1 : sAttr2;
            m_goStarEffect[1].SetActive(bShine);
            tmerStart.Startup(0.3f);
        }
        else if (nStarCur == 2)
        {
            m_sprStar[2].gameObject.SetActive(true);
            m_sprStar[2].spriteName = bShine ? sAttr1 : sAttr2;
            m_goStarEffect[2].SetActive(bShine);
        }

        // After the third star nStarCur is past 2, and later calls change nothing on screen.
        nStarCur++;
    }

    CTimer tmerStart = new CTimer();

    void Update()
    {
        if (tmerStart.TimeOver())
        {
            // The timer is cleared before the reveal call so that this expiry is handled once, and
            // OnStarTweenFinish can then arm it again.
            tmerStart.Clear();

            OnStarTweenFinish();
        }
    }

    /// <summary>
    /// Returns the number of set star flags; it is zero until UpdateUI has run.
    /// </summary>
    public int GetDuplicateStarAmount()
    {
        return nStarAmount;
    }

    void InitDuplicateStarExchangeUI()
    {
        AwardInfo info = CConfig.Config.GetTitlePointItemType();

        // Without a title point item type, the exchange label is hidden by setting its alpha to 0,
        // and the label stays active.
        if (info != null)
        {
            m_labelExchange.alpha = 1;
            m_labelExchange.text = info.awardValue.ToString();

            CResManager.singleton.LoadItemUIRes(m_textureExchange, info.awardTypeID, string.Empty);
        }
        else
        {
            m_labelExchange.alpha = 0;
        }
    }
}
