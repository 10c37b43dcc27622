/*
 * Drives one skill button on the fight HUD. UpdateUI binds the button to a role slot, role ID,
 * skill index and skill ID, loads the icon and resets the lock, mask and cooldown visuals. Cast
 * events from the game world only act on the button with the same role ID and index, while
 * clear-cooldown events reset every button. CheckAndCastSkill reads the cast time from the role
 * and works out the cooldown from skill config, and Update turns those two values into a countdown
 * label, a radial fill and a rotating pointer, then ends the cooldown when time runs out. Pressing
 * the button or its mask starts short timers, and when they expire Update raises the press event
 * or shows the skill tip panel.
 */
using UnityEngine;

public class FightHudMainPanelSubSkillItem : MonoBehaviour {
	/// <summary>
	/// Hold time in seconds before a press counts as a long press; both tip timers use it.
	/// </summary>
	private const float DEFAULT_SKILL_TIP_TIME = 0.25f; 			// 默认技能Tip出现事件

	// ui
	private UITexture m_imgSkill = null; 				// 技能icon
	private UISprite m_sprMask = null; 					// 技能冷却遮罩
	private UISprite m_sprLock = null; 					// 技能锁
	private UILabel m_labelCDTime = null;				// 技能冷却时间文本
	private UISprite m_sprCD = null; 					// 技能cd画图
	private UIWidget m_wdgCDPoint = null;				// cd线
	private ExDragButton m_dragBtnSkill = null; 		// 技能编辑按钮
	private GameObject m_fxJiNengAnNiu = null; 			// 技能按钮特效
	private GameObject m_fxJiNengLengQue = null; 		// 技能冷却完成特效

	// field
	private int m_nRoleIndex = 0; 									// 角色Index
	private long m_nRoleID = 0; 									// 角色ID
	private int m_nIndex = 0; 										// 技能Index
	private int m_nSkillID = 0; 									// 技能编号
	/// <summary>
	/// Time.time value from which the cooldown is counted in Update; 0 means no cooldown is
	/// running, and Update and OnSkillPress test for exactly 0.
	/// </summary>
	private float m_fTimeCastSkill = 0.0f; 							// 技能释放时间
	/// <summary>
	/// Cooldown length in seconds, already reduced by the role's cooldown bonus; 0 leaves the
	/// countdown label without a radial fill.
	/// </summary>
	private float m_fTimeSkillCD = 0.0f; 							// 技能CD时间
	/// <summary>
	/// Set when the long-press timer fires, so a release sends the unpress event only after a press
	/// event was sent.
	/// </summary>
	private bool m_bClickSkillTip = false; 							// 点击了技能tip
	private CTimer m_timerSkillTip = new CTimer(); 					// 技能tipdefalt 时间
	/// <summary>
	/// Started by pressing the mask; when it expires, Update opens the skill tip panel.
	/// </summary>
	private CTimer timerSkillTipPress = new CTimer(); 				// 技能ip点击延迟时间
	private bool m_bActive = true; 									// 是否为激活状态
	private UIWidget m_widget = null; 								// widget

    /******************************************************/
    // 显隐属性
    public bool bActive {
        get {
            return m_bActive;
        }
        set {
            m_bActive = value;
            if (m_widget == null) {
                Utils.AttachComponentByPath<UIWidget>(ref m_widget, transform, null, false, true);
            }
            m_widget.alpha = m_bActive ? 1 : 0;
        }
    }

    /******************************************************/
    // 方法

    /*******************************/
    // 事件
    void Awake() {
        // The prefab must provide these named children; the two effect objects below are optional
        // and start hidden.
        m_imgSkill = transform.FindChild("Skill").GetComponent<UITexture>();
        m_sprMask = transform.FindChild("Mask").GetComponent<UISprite>();
        m_sprLock = transform.FindChild("Lock").GetComponent<UISprite>();
        m_labelCDTime = transform.FindChild("CDTime").GetComponent<UILabel>();
        m_sprCD = transform.FindChild("CD").GetComponent<UISprite>();
        m_wdgCDPoint = transform.FindChild("CDPoint").GetComponent<UIWidget>();

        // UI_JiNengAnNiu
        m_fxJiNengAnNiu = Utils.FindChildByPath(gameObject, "UI_JiNengAnNiu");
        if (m_fxJiNengAnNiu) {
            m_fxJiNengAnNiu.SetActive(false);
        }

        // UI_JiNengLengQue
        m_fxJiNengLengQue = Utils.FindChildByPath(gameObject, "UI_JiNengLengQue");
        if (m_fxJiNengLengQue) {
            m_fxJiNengLengQue.SetActive(false);
        }

        // DragButton
        m_dragBtnSkill = gameObject.GetComponent<ExDragButton>();
        // Press and release on the drag button show and hide the tip panel right away.
        m_dragBtnSkill.tipsDisplayModel = 2;
        m_dragBtnSkill.onPressEvent = OnShowSkillInfo;
        m_dragBtnSkill.onReleaseEvent = OnHiddenSkillInfo;
        m_dragBtnSkill.useDefaultSound = false;
        
        UIEventListener.Get(gameObject).onClick = OnSkillClick;
        UIEventListener.Get(gameObject).onPress = OnSkillPress;
        // A press on the mask goes through the delayed timer instead, so its tip appears only
        // after a hold of DEFAULT_SKILL_TIP_TIME.
        UIEventListener.Get(m_sprMask.gameObject).onPress = OnSkillMaskPress;

        // Registered in Awake and removed in OnDestroy, so cooldown updates still arrive while the
        // object is disabled.
        EventDispatcher.GameWorld.Regist("fightDataControlRoleCastSkill", OnFighDataRoleCastSkill);
        EventDispatcher.GameWorld.Regist("fightDataControlRoleSkillClearCD", OnFighDataRoleClearSkillCD);
    }

    void OnDestroy() {
        EventDispatcher.GameWorld.UnRegist("fightDataControlRoleCastSkill", OnFighDataRoleCastSkill);
        EventDispatcher.GameWorld.UnRegist("fightDataControlRoleSkillClearCD", OnFighDataRoleClearSkillCD);
    }

    void OnDisable() {
        // 防止中途销毁了技能编辑面板
        OnHiddenSkillInfo();
    }

    /// <summary>
    /// 获取角色对象
    /// </summary>
    private CFightRole GetFightRole() {
        // Slots 1 to 3 map to the three controllable roles; any other slot gives null, and then
        // showing the tip and reading the cast time do nothing.
        if (m_nRoleIndex == 1) {
            return CFightRole.controlRole1;
        } else if (m_nRoleIndex == 2) {
            return CFightRole.controlRole2;
        } else if (m_nRoleIndex == 3) {
            return CFightRole.controlRole3;
        }
        return null;
    }

    void OnShowSkillInfo() {
        // Skill ID 0 marks an empty slot.
        if (m_nSkillID == 0) {
            return;
        }

        CFightRole role = GetFightRole();
        if (role != null) {
            CUIPanelContral.ShowFightSkillTipPanel(m_nSkillID, role.roleTypeID, role.physicalAttack, role.magicAttack);
        }
    }

    void OnHiddenSkillInfo() {
        if (m_nSkillID == 0) {
            return;
        }

        // 取消SkillTipPanel弹出
        timerSkillTipPress.Clear();

        EventDispatcher.GameWorld.DispatchEvent("strHiddenSkillTipsPanel");
    }

    void OnSkillMaskPress(GameObject go, bool state) {
        if (state) {
            timerSkillTipPress.Startup(DEFAULT_SKILL_TIP_TIME);
        } else {
            OnHiddenSkillInfo();
        }
    }

	// 施放技能
	object OnFighDataRoleCastSkill(params object[] objs) {
		// The role ID is parameter 0 and the index is parameter 1; a zero in either is ignored.
		long nRoleID = EventDispatcher.GetParamValue<long>(0, objs);
		int nIndex = EventDispatcher.GetParamValue<int>(1, objs);

		if (nRoleID == 0 || nIndex == 0) {
			return null;
		}

		if (m_nRoleID != nRoleID) {
			return null;
		}
		
		if (m_nIndex != nIndex) {
			return null;
		}

        CheckAndCastSkill(true);

        return null;
	}

    /// <summary>
    /// 战斗数据中角色的技能, 重设置冷却时间
    /// </summary>
    object OnFighDataRoleClearSkillCD(params object[] objs) {
        // Not filtered by role, so every button ends its cooldown and plays the finish effect if
        // it is active.
        m_fTimeCastSkill = 0f;
        m_fTimeSkillCD = 0f;
        OnCastSkillFinish(true);
        return null;
    }

	void OnSkillClick(GameObject go) {
		if (m_nRoleID == 0) {
			return ;
		}

		// Sends the role ID and slot index rather than the skill ID.
		EventDispatcher.GameWorld.DispatchEvent("fightHudPanelUIClickSkill", m_nRoleID, m_nIndex);
	}
	
	void OnSkillPress(GameObject go, bool state) {
		// A long press is armed only when a skill is set and no cooldown is running; release
		// always cancels the timer.
		if (state) {
			if (m_nSkillID == 0) {
				return ;
			}

			if (m_fTimeCastSkill != 0.0f) {
				return ;
			}
			
			m_timerSkillTip.Startup(DEFAULT_SKILL_TIP_TIME);
		} else {
			if (m_bClickSkillTip) {
				m_bClickSkillTip = false;
				EventDispatcher.GameWorld.DispatchEvent("fightHudPanelUISkillUnPress", m_nSkillID);
			}
			m_timerSkillTip.Clear();
		}
	}

	/// <summary>
	/// 开始释放技能
	/// </summary>
    void CheckAndCastSkill(bool bAnimation) {
		CFightRole role = GetFightRole();
		if (null == role) {
			return ;
		}

		// An index outside 1 to 3 leaves the previous cast time in place.
		switch (m_nIndex) {
		case 1:
			m_fTimeCastSkill = role.roleSkill.GetSkillCastTime(1);
			break;
		case 2:
			m_fTimeCastSkill = role.roleSkill.GetSkillCastTime(2);
			break;
		case 3:
			m_fTimeCastSkill = role.roleSkill.GetSkillCastTime(3);
			break;
		default:
			break;
		}

		// A non-zero cast time starts the cooldown display; zero clears it.
		if (m_fTimeCastSkill != 0f) {
            CWuSkillUnitConfig skill = CConfig.Skill.GetWuSkillData(m_nSkillID);
            if (skill != null) {
                CWuSkillEffectUnitConfig skillEffect = CConfig.SkillEffect.GetWuSkillEffectData(skill.nWuSkillEffectID);
                if (skillEffect != null) {
                    // nCDTime is scaled by 0.001 to seconds and then cut by the bonus fraction:
                    // 8000 with skillCDAddtion 0.25 gives 8 × 0.75 = 6 seconds. If either config
                    // lookup fails, the previous cooldown length stays.
                    m_fTimeSkillCD = (skillEffect.nCDTime * 0.001f) * (1f - role.skillCDAddtion);
                }
            }
			OnCastSkill(bAnimation);
		} else {
			OnCastSkillFinish(bAnimation);
		}
	}

	void OnCastSkill(bool bAnimation) {
        m_sprMask.alpha = 1f;
        if (m_fxJiNengAnNiu && bAnimation && m_bActive) {
            // Turning the effect off and back on restarts it even if it is already showing.
            m_fxJiNengAnNiu.SetActive(false);
            m_fxJiNengAnNiu.SetActive(true);
		}
	}

	void OnCastSkillFinish(bool bAnimation) {
        m_sprMask.alpha = 0f;
        m_labelCDTime.text = null;
        m_sprCD.alpha = 0f;
        m_wdgCDPoint.alpha = 0f;

		if (m_fxJiNengLengQue && bAnimation && m_bActive) {
            m_fxJiNengLengQue.SetActive(false);
            m_fxJiNengLengQue.SetActive(true);
		}
    }

    /// <summary>
    /// 更新UI
    /// </summary>
    public void UpdateUI(int nRoleIndex, long nRoleID, int nIndex, int nSkillID, bool bZhenYiSkill = false) {
        // Runs the setter again so the widget alpha matches m_bActive after the UI is reset.
        bActive = m_bActive; // 防止重置UI界面后状态改变
        m_nRoleIndex = nRoleIndex;
        m_nRoleID = nRoleID;
        m_nIndex = nIndex;

        // The icon is loaded only when the skill ID changes.
        if (m_nSkillID != nSkillID) {
			m_nSkillID = nSkillID;
			if (m_nSkillID != 0) {
				CResManager.singleton.LoadSkillUIRes(m_imgSkill, CConfig.Skill.GetSkillIconByID(m_nSkillID));
			}
		}

		if (m_nSkillID == 0) {
            m_imgSkill.mainTexture = null;
		    // An empty slot flagged bZhenYiSkill is hidden and skips the cooldown reset below;
		    // other empty slots show the lock and mask.
		    if (bZhenYiSkill) {
                bActive = false;
			    return ;
		    }
            m_sprLock.alpha = 1f;
            m_sprMask.alpha = 1f;
		} else {
            m_sprLock.alpha = 0f;
            m_sprMask.alpha = 0f;
		}

		// 角色技能初始化
		m_labelCDTime.text = null;
        m_sprCD.alpha = 0f;
        m_wdgCDPoint.alpha = 0f;

		m_bClickSkillTip = false;
		m_timerSkillTip.Clear();

        // 技能CD状态
        m_fTimeCastSkill = 0f;
        m_fTimeSkillCD = 0f;
        // Passing false reads the role's current cast time without effects, so a cooldown already
        // running continues after a rebind.
        CheckAndCastSkill(false);
	}

	void Update() {
		if (m_fTimeCastSkill != 0f) {
			// Example: cast at 10 with a 6 s cooldown; at 12.4, passTime is 2.4 and lastTime is
			// 3.6, so the label shows 4, the fill is 0.6 and the pointer turns by -0.4 × 360 =
			// -144 degrees.
			float passTime = Time.time - m_fTimeCastSkill;
			float lastTime = m_fTimeSkillCD - passTime;
			if (lastTime > 0f) {
				m_labelCDTime.text = string.Format("{0:d}", Mathf.CeilToInt(lastTime));
				// A zero cooldown skips the fill, which avoids dividing by zero.
				if (m_fTimeSkillCD != 0f) {
                    m_sprCD.alpha = 1f;
                    m_wdgCDPoint.alpha = 1f;

					float fPer = lastTime / m_fTimeSkillCD;
					fPer = Mathf.Clamp01(fPer);

					float point = Mathf.Clamp01(1f - fPer);
                    m_sprCD.fillAmount = fPer;
                    point *= -360f;
                    m_wdgCDPoint.transform.localEulerAngles = new Vector3(0f, 0f, point);
				}
			} else {
				// When time runs out, both values are zeroed and the finish effect plays.
				m_fTimeCastSkill = 0f;
				m_fTimeSkillCD = 0f;
				OnCastSkillFinish(true);
			}
		}

		// When the long-press timer expires, it is marked so that the release sends the matching
		// unpress event.
		if (m_timerSkillTip.TimeOver()) {
			m_bClickSkillTip = true;
			EventDispatcher.GameWorld.DispatchEvent("fightHudPanelUISkillPress", m_nSkillID);
		}

        if (timerSkillTipPress.TimeOver()) {
            OnShowSkillInfo();
        }
	}
}
