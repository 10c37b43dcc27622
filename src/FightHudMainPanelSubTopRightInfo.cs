/*
 * Top-right fight HUD that decides which sub-widgets (star tip, defence, battlefield buff tip) and
 * which clock parts to show. It decides from the fight's duplicate type, battle type and time-type
 * config, then keeps the time label current. The widgets are looked up in Awake and again when
 * "fightDataInitComplete" fires, and UpdateUI then runs. Update throttles UpdateTime on Time.time
 * to about every HALF_SECOND_UPDATE_LIMIT_TIME seconds. The label counts up when there is no time
 * limit and counts down otherwise.
 */
using UnityEngine;

public class FightHudMainPanelSubTopRightInfo : MonoBehaviour
{
    FightHudMainPanelSubStarTip m_uiSubStarTip;
    FightHudMainPanelSubBattleFieldBuffTip m_uiSubBuffTip;

    private FightHudMainPanelSubTopRightInfoDefence m_uiSubDefence;

    private UILabel m_labelLeftTime;

    private int m_nTimeLimit;

    private GameObject m_goLabelLeftTime;
    private GameObject m_goSandClock;

    /// <summary>
    /// Time.time of the last refresh; because it starts at 0, the first refresh comes once that
    /// interval has passed.
    /// </summary>
    private float m_fLlastUpdateTime;

    void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("fightDataInitComplete", OnFighDataInitComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataInitComplete", OnFighDataInitComplete);
    }

    private void CreateUI()
    {        
        Utils.AttachComponentByPath<FightHudMainPanelSubStarTip>(ref m_uiSubStarTip, transform, "StarTip");
        Utils.AttachComponentByPath<FightHudMainPanelSubTopRightInfoDefence>(ref m_uiSubDefence, transform, "Defence");
        Utils.AttachComponentByPath<FightHudMainPanelSubBattleFieldBuffTip>(ref m_uiSubBuffTip, transform, "BattleFieldBuffTip");
        Utils.AttachComponentByPath<UILabel>(ref m_labelLeftTime, transform, "LeftTime");
        // LeftTime is held both as a label and as a GameObject; InitSandClock toggles the
        // GameObject, and UpdateTime writes only while it is active in the hierarchy.
        Utils.AttachGameObjectByPath(ref m_goLabelLeftTime, transform, "LeftTime");
        Utils.AttachGameObjectByPath(ref m_goSandClock, transform, "SandClock");
    }

    private object OnFighDataInitComplete(params object[] objs)
    {               
        // The lookups are repeated here before UpdateUI uses the fields.
        CreateUI();
        UpdateUI();
        return null;
    }

    /// <summary>
    /// Sets the defaults (star tip on, defence and buff tip off), then lets the duplicate type
    /// override them. A time limit of 0 puts UpdateTime into count-up mode.
    /// </summary>
    private void UpdateUI()
    {
        CBattleLoseUnitConfig tbattleLoseUnit = CData.fight.GetCheckLoseCfg();
        m_nTimeLimit = 0;
        if (tbattleLoseUnit != null && tbattleLoseUnit.nType == 1)
        {
            m_nTimeLimit = tbattleLoseUnit.nData1 / 1000;
        }

        Utils.SetActiveSafety(m_uiSubStarTip, true);        
        Utils.SetActiveSafety(m_uiSubDefence, false);
        Utils.SetActiveSafety(m_uiSubBuffTip, false);

        int nDuplicateType = CData.fight.GetDuplicateType();
        int nBattleType = CData.fight.GetDuplicateBattleType();
        // Duplicate types not listed keep the defaults, so only the star tip shows.
        switch (nDuplicateType)
        {
            case 10:
            case 19:
            case 27:
            case 28:
                {
                    Utils.SetActiveSafety(m_uiSubStarTip, false);
                }
                break;
            case 22:
            case 30:
                {
                    Utils.SetActiveSafety(m_uiSubStarTip, false);

                    if (nBattleType == 2
                        || nBattleType == 3)
                    {
                        // Defence is shown only for battle types 2 or 3, and its UpdateUI starts
                        // its own refresh timer.
                        m_uiSubDefence.gameObject.SetActive(true);
                        m_uiSubDefence.UpdateUI();
                    }
                }
                break;
            case 5:
                {
                    Utils.SetActiveSafety(m_uiSubStarTip, false);
                    Utils.SetActiveSafety(m_uiSubBuffTip, true);
                }
                break;
            case 0:
            case 1:
            case 2:
            case 8:
            case 9:
            case 20:
            case 21:
            case 23:
            case 25:
                {
                    if (nBattleType == 2
                        || nBattleType == 3)
                    {
                        m_uiSubDefence.gameObject.SetActive(true);
                        m_uiSubDefence.UpdateUI();
                    }

                    // Type 8 shares this group but, like case 5, swaps the star tip for the buff
                    // tip.
                    if (nDuplicateType == 8)
                    {
                        Utils.SetActiveSafety(m_uiSubStarTip, false);
                        Utils.SetActiveSafety(m_uiSubBuffTip, true);
                    }
                }
                break;

            default:
                break;
        }

        // The star tip is refreshed only when it is still active after the switch.
        if (m_uiSubStarTip.gameObject.activeSelf)
        {
            m_uiSubStarTip.UpdateUI();
        }

        InitSandClock();
    }

    /// <summary>
    /// Time type 0 shows only the label, and 2 shows both the label and the sand clock. Any other
    /// type, or a missing config, hides both, which also stops UpdateTime from writing.
    /// </summary>
    private void InitSandClock()
    {
        System.Int32 nDuplicateID = CData.fight.GetDuplicateID();
        CDuplicateTypeUnitConfig tUnitConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);

        if (tUnitConfig != null)
        {
            switch (tUnitConfig.nTimeType)
            {
                case 0:
                    Utils.SetActiveSafety(m_goLabelLeftTime, true);
                    Utils.SetActiveSafety(m_goSandClock, false);
                    break;
                case 2:
                    Utils.SetActiveSafety(m_goLabelLeftTime, true);
                    Utils.SetActiveSafety(m_goSandClock, true);
                    break;
                default:
                    Utils.SetActiveSafety(m_goLabelLeftTime, false);
                    Utils.SetActiveSafety(m_goSandClock, false);
                    break;
            }
        }
        else
        {
            Utils.SetActiveSafety(m_goLabelLeftTime, false);
            Utils.SetActiveSafety(m_goSandClock, false);
        }
    }

    /// <summary>
    /// Example: with no limit and fightTime 75.3, ceil gives 76, shown as "01:16"; with a limit of
    /// 120 the same time shows "00:44". Negative fight time counts as 0.
    /// </summary>
    private void UpdateTime()
    {
        if (CFightStage.singleton == null || !m_goLabelLeftTime.activeInHierarchy)
        {
            return;
        }

        float fTime = CFightStage.singleton.fightTime;
        float fTemp = fTime;
        if (fTemp < 0)
        {
            fTemp = 0;
        }
        int nTimeCount = Mathf.CeilToInt(fTemp);

        if (m_nTimeLimit == 0)
        {
            m_labelLeftTime.text = string.Format("{0:d2}:{1:d2}", nTimeCount / 60, nTimeCount % 60);
        }
        else
        {
            nTimeCount = m_nTimeLimit - nTimeCount;
            if (nTimeCount < 0)
            {
                nTimeCount = 0;
            }
            m_labelLeftTime.text = string.Format("{0:d2}:{1:d2}", nTimeCount / 60, nTimeCount % 60);
        }
    }

    /// <summary>
    /// Refreshes at most once per interval, comparing Time.time against the last refresh.
    /// </summary>
    void Update()
    {
        if (Time.time - m_fLlastUpdateTime > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
        {
            m_fLlastUpdateTime = Time.time;
            UpdateTime();
        }
    }
}
