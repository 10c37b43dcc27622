/*
 * Shows a fight's three star goals. UpdateUI reads the goal texts, and each goal's type and two
 * data values, from the current duplicate's config. It hides the whole object when the duplicate
 * is missing or all three texts are empty, and it starts the container tweens, whose end hides the
 * container. While the container is visible, Update re-checks the goals on the update timer:
 * GetNowDuplicateStar tests each goal against live fight statistics and packs the goals that are
 * met into a 3-bit mask, and UpdateStar colours each star and label from its bit. The tip button
 * toggles the container.
 */
using UnityEngine;

public class FightHudMainPanelSubStarTip : MonoBehaviour {
	private const float DEFAULT_UPDATE_TIME = 1f;
	/// <summary>
	/// Each goal has one bit, with goal i on bit i-1, matching the shifts in GetNowDuplicateStar.
	/// </summary>
	private const int STAR_FLAG_1 = 0x1;
	private const int STAR_FLAG_2 = 0x2;
	private const int STAR_FLAG_3 = 0x4;

    private GameObject goContainer = null;

	private UISprite[] uiSpriteGoalStar = new UISprite[3];
	private UILabel[] uiLabelGoal = new UILabel[3];

	/// <summary>
	/// Label colour for a goal that is met; the star sprites use white for met and black for unmet.
	/// </summary>
	private Color colorStar = new Color(0.73333335f, 1f, 0.47450980f);

	private TweenPosition m_tp = null;
	private TweenScale m_ts = null;
	private TweenAlpha m_ta = null;

	private CTimer timerUpdate = new CTimer();

	/// <summary>
	/// Condition type and two parameters for each goal, filled by UpdateUI in goal order; until
	/// then all are 0, which no case handles, so no goal counts as met.
	/// </summary>
	private int[] nStarTypeArr = new int[3];
	private int[] nStarDataArr1 = new int[3];
	private int[] nStarDataArr2 = new int[3];

	void Awake() {
		// Container
		goContainer = transform.FindChild("Container").gameObject;

		// Star
		for (int i = 0; i < 3; i++) {
			// Children are named Star1 to Star3 and ConditionLabel1 to ConditionLabel3 under
			// Container.
			string name = string.Format("Star{0:d}", i+1);
			uiSpriteGoalStar[i] = goContainer.transform.FindChild(name).GetComponent<UISprite>();

			name = string.Format("ConditionLabel{0:d}", i+1);
			uiLabelGoal[i] = goContainer.transform.FindChild(name).GetComponent<UILabel>();
		}

		// component
		Utils.AttachComponentByPath<TweenPosition>(ref m_tp, transform, "Container");
        Utils.StopUITween(m_tp);

		Utils.AttachComponentByPath<TweenScale>(ref m_ts, transform, "Container");
        Utils.StopUITween(m_ts);

		Utils.AttachComponentByPath<TweenAlpha>(ref m_ta, transform, "Container");
        Utils.StopUITween(m_ta);
		
		// others
		ExButton tipBtn = transform.FindChild("StarTip").GetComponent<ExButton>();
		tipBtn.onClick.Add(new EventDelegate(OnBtnTipClick));
	}

	public void UpdateUI() {
		bool bHasStarTip = false;
		CDuplicateTypeUnitConfig duplicate = CConfig.DuplicateType.GetDuplicateTypeByID(CData.fight.GetDuplicateID());
		if (duplicate != null) {
			if (duplicate.strStarDesc1 != string.Empty || duplicate.strStarDesc2 != string.Empty || duplicate.strStarDesc3 != string.Empty) {
				bHasStarTip = true;
			}

			uiLabelGoal[0].text = duplicate.strStarDesc1;
			uiLabelGoal[1].text = duplicate.strStarDesc2;
			uiLabelGoal[2].text = duplicate.strStarDesc3;

			// The config accessors take 1-based goal numbers, while the arrays are 0-based.
			for (int i = 1; i <= 3; i++) {
				nStarTypeArr[i - 1] = duplicate.GetStarTypeByIndex(i);
				nStarDataArr1[i - 1] = duplicate.GetStarTypeData1ByIndex(i);
				nStarDataArr2[i - 1] = duplicate.GetStarTypeData2ByIndex(i);
			}
		}

		timerUpdate.Startup(DEFAULT_UPDATE_TIME);

		if (!bHasStarTip) {
			gameObject.SetActive(false);
		}

        Utils.StartUITween(m_tp, new EventDelegate(OnTweenFinish));
        Utils.StartUITween(m_ts);
        Utils.StartUITween(m_ta);
	}

	void UpdateStar() {
		int nStarFlag = GetNowDuplicateStar();
        uiSpriteGoalStar[0].color = IsStar1FlagDone(nStarFlag) ? Color.white : Color.black;
        uiSpriteGoalStar[1].color = IsStar2FlagDone(nStarFlag) ? Color.white : Color.black;
        uiSpriteGoalStar[2].color = IsStar3FlagDone(nStarFlag) ? Color.white : Color.black;

        uiLabelGoal[0].color = IsStar1FlagDone(nStarFlag) ? colorStar : Color.white;
        uiLabelGoal[1].color = IsStar2FlagDone(nStarFlag) ? colorStar : Color.white;
        uiLabelGoal[2].color = IsStar3FlagDone(nStarFlag) ? colorStar : Color.white;
	}

	void OnBtnTipClick() {
        goContainer.SetActive(!goContainer.activeSelf);
	}

    void Update() {
        // Goals are checked only while the container is visible.
        if (goContainer.activeSelf && timerUpdate.ToNextTime()) {
            UpdateStar();
        }
    }

	#region Star

	bool IsStar1FlagDone(int nStarFlag) {
		return (nStarFlag & STAR_FLAG_1) > 0;
	}

	bool IsStar2FlagDone(int nStarFlag) {
		return (nStarFlag & STAR_FLAG_2) > 0;
	}

	bool IsStar3FlagDone(int nStarFlag) {
		return (nStarFlag & STAR_FLAG_3) > 0;
	}

	// 返回0-7, flag对应的值为STAR_FLAG_X
	int GetNowDuplicateStar() {
		// Example: goals 1 and 3 met give 1 + 4 = 5, so stars 1 and 3 turn white. Each goal adds
		// its bit at most once, so the sum equals a bitwise OR.
		int nStar = 0;
		for (int i = 1; i <= 3; i++) {
			int nCompleteType = nStarTypeArr[i-1];
			int nData1 = nStarDataArr1[i-1];
			int nData2 = nStarDataArr2[i-1];

			switch (nCompleteType) {
			case 1: {
				int nKillAmount = CFightStage.singleton.fightStatistics.GetKillEnemyRoleAmount();
				if (nKillAmount >= nData1) {
						nStar += (1 << ((i-1)&31));
					}
				}
				break;

			case 2: {
					// Data1 selects which kill count to query, and data2 is the count required.
					int nStayID = nData1;
					int nKillAmount = CFightStage.singleton.fightStatistics.GetKillEnemyRoleAmount(nStayID);
					if (nKillAmount >= nData2) {
						nStar += (1 << ((i-1)&31));
					}
				}
				break;

			case 3: {
					int nOpenTreasureTime = CFightStage.singleton.fightStatistics.GetOpenTreasureTimes();
					if (nOpenTreasureTime >= nData1) {
						nStar += (1 << ((i-1)&31));
					}
				}
				break;

			case 4: {
					int nDeadAmount = CFightStage.singleton.fightStatistics.GetFriendlyRoleDeadAmount();
					// Case 4 needs strictly fewer deaths than data1; case 5 below allows up to
					// data1.
					if (nDeadAmount < nData1) {
						nStar += (1 << ((i-1)&31));
					}
				}
				break;

			case 5: {
					int nDeadAmount = CFightStage.singleton.fightStatistics.GetControlRoleDeadAmount();
					if (nDeadAmount <= nData1) {
						nStar += (1 << ((i-1)&31));
					}
				}
				break;

			case 6: {
					float fFightTime = CFightStage.singleton.fightTime;
					// Fight time is cut to whole seconds, so 59.9 s counts as 59 and passes a
					// limit of 60.
					if ((int)fFightTime < nData1) {
						nStar += (1 << ((i-1)&31));
					}
				}
				break;

			case 7: {
					float fMinLifeScale = CFightStage.singleton.fightStatistics.GetControlRoleMinLifeScale();
                    // The threshold is in thousandths: data1 500 means the minimum life scale must
                    // be above 0.5.
                    if (fMinLifeScale > nData1 / 1000f) {
						nStar += (1 << ((i-1)&31));
					}
				}
				break;

			case 8: {
					int nKillAmount = CFightStage.singleton.fightStatistics.GetKillEnemyDestroyObjectRoleAmount();
					if (nKillAmount >= nData1) {
						nStar += (1 << ((i-1)&31));
					}
				}
				break;

			case 20: {
					int nDamageAmount = CFightStage.singleton.fightStatistics.GetControlRoleDamageAmount();
					if (nDamageAmount <= nData1) {
						nStar += (1 << ((i-1)&31));
					}
				}
				break;

			case 21: {
					// Here data2 is the role and data1 the time limit, the reverse of case 2.
					int nRoleID = nData2;
					float fRescueTime = CFightStage.singleton.fightStatistics.GetRescueRoleTime(nRoleID);
					if ((int)fRescueTime < nData1) {
						nStar += (1 << ((i-1)&31));
					}
				}
				break;

			case 30: {
					int nEnemyID = nData1;
					float fLifeScale = CFightStage.singleton.fightStatistics.GetEnemyLifeScale(nEnemyID);
                    if (fLifeScale > nData2 / 1000f) {
						nStar += (1 << ((i-1)&31));
					}
				}
				break;

			case 31: {
					int nRoleID = nData1;
					bool bCheck = CFightStage.singleton.fightStatistics.IsFriendlyRoleDead(nRoleID);
					if (!bCheck) {
						nStar += (1 << ((i-1)&31));
					}
				}
				break;

			case 32: {
					int nAmount = CFightStage.singleton.fightStatistics.GetFriendlyRoleLifeAmount();
					if (nAmount >= nData1) {
						nStar += (1 << ((i-1)&31));
					}
				}
				break;

			// Any other type, including the 0 of a goal that is not set up, never gives a star.
			default:
				break;
			}
		}

		return nStar;
	}

	#endregion

    void OnTweenFinish() {
    	// Once the intro tweens finish, the container is hidden until the tip button shows it
    	// again.
    	Utils.StopUITween(m_tp);
    	Utils.StopUITween(m_ts);
    	Utils.StopUITween(m_ta);
    	Utils.SetActiveSafety(goContainer, false);
    }
}
