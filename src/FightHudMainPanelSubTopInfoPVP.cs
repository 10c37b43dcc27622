/*
 * Shows the attacker's and defender's names and power, plus a countdown, in a PVP top bar.
 * CreateUI hides the bar during Awake, and it then waits for the "fightDataInitComplete" event.
 * When the duplicate's config has time type 1, the handler fills the labels, reads the time limit,
 * draws the time, shows the bar and sets m_bInitData, so Update refreshes the countdown about
 * every HALF_SECOND_UPDATE_LIMIT_TIME seconds. Any other config keeps the bar hidden and Update
 * idle.
 */
using UnityEngine;

public class FightHudMainPanelSubTopInfoPVP : MonoBehaviour
{
    /// <summary>
    /// Keeps Update from touching the labels until the init event has filled them.
    /// </summary>
    private bool  m_bInitData = false;
    private int   m_nTimeLimit;
    private float m_nTimeDelta;

    private UILabel m_labelName;
    private UILabel m_labelName_1;
    private UILabel m_labelForce;
    private UILabel m_labelForce_1;
    private UILabel m_labelTime;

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
        Utils.AttachComponentByPath<UILabel>(ref m_labelName, transform, "LabelName");
        Utils.AttachComponentByPath<UILabel>(ref m_labelName_1, transform, "LabelName_1");
        Utils.AttachComponentByPath<UILabel>(ref m_labelForce, transform, "LabelForce");
        Utils.AttachComponentByPath<UILabel>(ref m_labelForce_1, transform, "LabelForce_1");
        Utils.AttachComponentByPath<UILabel>(ref m_labelTime, transform, "LabelTime");
		Utils.SetActiveSafety(gameObject, false);
    }

	void Update () 
    {
        if (!m_bInitData || !gameObject.activeInHierarchy)
        {
            return;
        }
        // The sum is built and compared in one expression, then reset to zero instead of reduced,
        // so any time over the limit is dropped.
        if ((m_nTimeDelta += Time.deltaTime) > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
        {
            m_nTimeDelta = 0f;
            UpdateTime();
        }        
	}

    /// <summary>
    /// Shows the time limit minus the elapsed fight time, rounded up, as mm:ss and clamped at zero.
    /// For example, a limit of 180 with fightTime 61.2 gives ceil 62, then 118, shown as "01:58".
    /// </summary>
    private void UpdateTime()
    {
        if (CFightStage.singleton == null)
        {
            return;
        }

        float fTime              = CFightStage.singleton.fightTime;
        if (fTime < 0)
        {
            fTime = 0;
        }
        int nTimeCount   = Mathf.CeilToInt(fTime);
        
        nTimeCount       = m_nTimeLimit - nTimeCount;
        if (nTimeCount < 0)
        {
            nTimeCount = 0;
        }

        m_labelTime.text = string.Format("{0:d2}:{1:d2}", nTimeCount / 60, nTimeCount % 60);
    }

    private object OnFighDataInitComplete(object[] objs)
    {
        System.Int32 nDuplicateID = CData.fight.GetDuplicateID();
        CDuplicateTypeUnitConfig tUnitConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);

        if (tUnitConfig != null && tUnitConfig.nTimeType == 1)
        {
            m_labelName.text = CData.fight.GetAttackPlayerName();
            m_labelForce.text = CData.fight.GetAttackPlayerPower().ToString();
            m_labelName_1.text = CData.fight.GetDefendPlayerName();
            m_labelForce_1.text = CData.fight.GetDefendPlayerPower().ToString();

            CBattleLoseUnitConfig tbattleLoseUnit = CData.fight.GetCheckLoseCfg();            
            m_nTimeLimit = 0;
            // Any other lose-check type leaves the limit at 0, so the label shows 00:00.
            if (tbattleLoseUnit != null && tbattleLoseUnit.nType == 1)
            {
                // Integer division truncates, so 90500 gives 90.
                m_nTimeLimit = tbattleLoseUnit.nData1 / 1000;
            }

            // The time is drawn before the bar is shown, so the first visible frame already has a
            // correct label.
            UpdateTime();
            Utils.SetActiveSafety(gameObject, true);

			m_bInitData = true;
        }
        else
        {
            Utils.SetActiveSafety(gameObject, false);
        }

        return null;
    }
}
