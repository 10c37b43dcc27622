/*
 * Drives the experience bar for the selected role's level-up page and animates it as experience
 * items are used. Each use event adds to the total the bar should reach (m_expTotal) and starts
 * the animation flag. Update then moves a temporary value (tmpData) toward that total in steps,
 * and UpdatePercent turns the value into a level and a bar fraction. Fly-text shows the gained
 * experience, and gains that arrive too close together are batched. A generalsListSync event, or
 * UpdateDisplay(true), resets the animation state and snaps the bar to the role's stored level and
 * experience.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleGrowUpPageUpgradeLevelPanel : MonoBehaviour
{
    private GameObject m_goEXPLayer;
    private GameObject m_goExpItems;
    private UILabel m_labelState;
    private GameObject m_goMaxLevelTip;
    private ExButton m_btnEXPLayerClose;
    private UIShadeProgressBar m_sliderRoleExp;
    private GameObject m_goMaxLevelLabel;
    private UILabel m_labelEXPAddValue;
    private long m_saveRoleID = 0;
    /// <summary>
    /// Last role level seen by CheckLevelUP; it is set to the real level on the first display after
    /// a reset.
    /// </summary>
    private int m_saveRoleLevel = 0;

    private List<RoleGrowUpSubEXPItem> m_expItems = new List<RoleGrowUpSubEXPItem>();

    private int m_saveLevel;                // 保存的角色等级
    private int m_saveEXP;                  // 保存的角色经验

    private int m_nowLevel;
    private int m_nowEXP;
    private int m_expTotal; //返回过来的角色经验
    private int m_totalTimes;               // 每次数
    private bool m_isPlayMovie;             // 是否正在播放动画

    private float lastDisplayTimie;         // 经验飘动的计时
    private long lastTotal = 0;            // 计算中的经验值
    private float delayTime = 0.1f;         // 延时

	private bool isWait;					// 当knock超载时，需要再加一次经验结果

    int tmpData = 0;                        // 计算公式时的临时经验值
    int tmpLevel = 0;                       // 计算公式时的临时等级值

    void Awake()
    {
        CreateUI();

        EventDispatcher.GameWorld.Regist("strUseLevelEXPItem", OnUseExpItemEvent);
        EventDispatcher.GameWorld.Regist("generalsListSync", OnRefreshInfoEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strUseLevelEXPItem", OnUseExpItemEvent);
        EventDispatcher.GameWorld.UnRegist("generalsListSync", OnRefreshInfoEvent);
    }

    /// <summary>
    /// Passing true, or changing roles, clears the animation and saved state, so the bar snaps to
    /// the server values instead of animating from an old role.
    /// </summary>
    public void UpdateDisplay(bool isResetScreen = false)
    {
        CreateUI();

        if (CGlobalData.nowSelectRoleID != m_saveRoleID || isResetScreen)
        {
            m_isPlayMovie = false;
            tmpData = 0;
            tmpLevel = 0;
            m_saveEXP = 0;
            m_saveLevel = 0;
            m_saveRoleLevel = 0;
        }
        m_saveRoleID = CGlobalData.nowSelectRoleID;

        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (roleData != null)
        {
            UpdateExpItemState();
            
            m_nowLevel = roleData.nLevel;
            m_nowEXP = roleData.nExp;

            if (m_saveRoleLevel == 0)
            {
                m_saveRoleLevel = roleData.nLevel;
            }

            // tmpLevel is 0 only when no animation is running, because Update clears it each idle
            // frame, so the bar is re-synced only when idle.
            if (tmpLevel == 0)
            {
                m_totalTimes = 0;
                m_expTotal = roleData.nExp;

                // With no saved level or experience (a fresh reset), the comparison checks are
                // skipped so the bar is drawn at once.
                if (m_saveLevel == 0 && m_saveEXP == 0)
                {
                    UpdateNowEXPPercent(false);
                }
                else
                {
                    UpdateNowEXPPercent();
                }
            }
        }
    }

	/// <summary>
	/// Returns true once for each rise in the selected role's level and records the new level, so
	/// the next call returns false until the level rises again. It also returns false if the role
	/// has changed since the last display.
	/// </summary>
	public bool CheckLevelUP()
	{
		if (CGlobalData.nowSelectRoleID == m_saveRoleID)
		{
			CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
			if (roleData != null)
			{
				if (roleData.nLevel > m_saveRoleLevel)
				{
					m_saveRoleLevel = roleData.nLevel;
					return true;
				}
			}
		}
		return false;
	}

    /// <summary>
    /// At max level, the item row is hidden and the bar is shown full. Whatever the level, the four
    /// slots are filled from the configured experience item list in order.
    /// </summary>
    private void UpdateExpItemState()
    {
        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (roleData != null)
        {
            int roleMaxLevel = CConfig.LevUp.GetMaxRoleLevel();
            if (roleData.nLevel >= roleMaxLevel)
            {
                m_goMaxLevelTip.SetActive(true);
                m_goMaxLevelLabel.SetActive(true);

                m_goExpItems.SetActive(false);
                m_sliderRoleExp.ShowMax();
            }
            else
            {
                m_goMaxLevelTip.SetActive(false);
                m_goMaxLevelLabel.SetActive(false);

                m_goExpItems.SetActive(true);
            }
        }

        List<int> expItemType = CConfig.ItemType.GetRoleEXPItems();
        for (int i = 0; i < m_expItems.Count; i++)
        {
            if (i < expItemType.Count)
            {
                m_expItems[i].SetData(expItemType[i]);
            }
            else
            {
                m_expItems[i].SetData(0); //为0表示空置
            }
        }
    }

    #region subMethod
    /// <summary>
    /// Caches child references on first call only; it expects exactly four ExpItem_1..ExpItem_4
    /// children.
    /// </summary>
    private void CreateUI()
    {
        if (m_sliderRoleExp == null)
        {
            m_sliderRoleExp = transform.FindChild("EXPBar").GetComponent<UIShadeProgressBar>();
            m_sliderRoleExp.value = 0f;
            m_sliderRoleExp.label = string.Empty;
        }
        if (m_labelEXPAddValue == null)
        {
            m_labelEXPAddValue = transform.FindChild("txtEXPAddValue").GetComponent<UILabel>();
            m_labelEXPAddValue.text = string.Empty;
        }
        if (m_goMaxLevelLabel == null)
        {
            m_goMaxLevelLabel = transform.FindChild("EXPBar/txtMaxTip").gameObject;
            m_goMaxLevelLabel.SetActive(false);
        }
        if (m_goEXPLayer == null)
        {
            m_goEXPLayer = transform.FindChild("EXPList").gameObject;
        }
        if (m_goExpItems == null)
        {
            m_goExpItems = transform.FindChild("EXPList/Items").gameObject;
        }
        if (m_expItems.Count == 0)
        {
            for (int i = 1; i <= 4; i++)
            {
                string item = "EXPList/Items/ExpItem_" + i;
                RoleGrowUpSubEXPItem roleGrowUpSubExpItem = transform.FindChild(item).GetComponent<RoleGrowUpSubEXPItem>();
                m_expItems.Add(roleGrowUpSubExpItem);
            }
        }
        if (m_labelState == null)
        {
            m_labelState = transform.FindChild("EXPList/Items/txtDesc").GetComponent<UILabel>();
        }
        if (m_goMaxLevelTip == null)
        {
            m_goMaxLevelTip = transform.FindChild("EXPList/sprSuccess").gameObject;
            m_goMaxLevelTip.SetActive(false);
        }
        if (m_btnEXPLayerClose == null)
        {
            m_btnEXPLayerClose = transform.FindChild("EXPList/btnClose").GetComponent<ExButton>();
            m_btnEXPLayerClose.onClick.Add(new EventDelegate(OnEXPBtnCloseClick));
        }
    }

    private void OnEXPBtnCloseClick()
    {
        EventDispatcher.GameWorld.DispatchEvent("roleInfoSetExpPanelVisible", false);
    }

    #endregion

    #region 事件监听
    /// <summary>
    /// Each use increments the use count and starts the animation. Update then advances toward the
    /// enlarged m_expTotal.
    /// </summary>
    private object OnUseExpItemEvent(params object[] objs)
    {
        int nEXP = EventDispatcher.GetParamValue<int>(0, objs);

        m_totalTimes++; 
        m_isPlayMovie = true;

        UseEXPItem(nEXP);
        UpdateState(nEXP);

        return null;
    }

    /// <summary>
    /// 更新角色信息
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnRefreshInfoEvent(params object[] objs)
    {
        UpdateDisplay(true);
        return null;
    }
    #endregion

    /// <summary>
    /// 使用道具飘字效果
    /// </summary>
    /// <param name="nEXP"></param>
    private void UseEXPItem(long nEXP)
    {
        // Gains are added to lastTotal. Fly-text spawns only if delayTime (0.1s) has passed since
        // the last one, showing the whole batched sum and then resetting it. Otherwise isWait
        // makes Update retry with 0 each frame until the delay passes.
        float currTime = Time.time;
        lastTotal = lastTotal + nEXP;
        if (currTime - lastDisplayTimie >= delayTime)
        {
            GameObject go = NGUITools.AddChild(gameObject, m_labelEXPAddValue.gameObject);
            go.transform.localPosition = m_labelEXPAddValue.transform.localPosition;
            UIFlyText fly_text = go.GetComponent<UIFlyText>();
            if (fly_text == null)
            {
                fly_text = go.AddComponent<UIFlyText>();
            }
            if (fly_text != null)
            {
                fly_text.gameObject.SetActive(true);
                fly_text.Play(Utils.FormatString("+", lastTotal));
                lastTotal = 0;
                lastDisplayTimie = currTime;
				isWait = false;
            }
        }
		else if (nEXP > 0)
		{
			// Only a real gain arms the retry; Update's own zero-value calls leave the flag as it
			// is until text is shown.
			isWait = true;
		}
    }

    /// <summary>
    /// 计算总体经验
    /// </summary>
    /// <param name="nEXP"></param>
    private void UpdateState(int nEXP)
    {
        m_expTotal += nEXP;
    }

    /// <summary>
    /// Each frame, flushes any batched fly-text, then, while the animation runs, advances tmpData
    /// toward m_expTotal and redraws the bar. When idle, it clears tmpData and tmpLevel so the next
    /// animation starts from the saved values.
    /// </summary>
    void Update()
    {
		if (isWait)
		{
			UseEXPItem(0); 
		}
        if (!m_isPlayMovie)
        {
            tmpData = 0;
            tmpLevel = 0;
            return;
        }

        // Starts the animation from the last snapped level and experience rather than from zero.
        if (m_saveEXP > 0 && tmpData == 0)
        {
            tmpData = m_saveEXP;
            tmpLevel = m_saveLevel;
        }

        if (m_expTotal > 0 && m_expTotal > tmpData)
        {
            // The step is a fifth of the remaining gap, with a minimum of 50. For example, a total
            // of 1000 from 0 gives 200, but if the current level needs 150 the step is cut to
            // 150/3 = 50, giving 50. The cut slows the bar around a level boundary.
            int tmp = (m_expTotal - tmpData) / 5;
            tmp = tmp < 50 ? 50 : tmp;

            int currentEXP = tmpData + tmp;
            int levelExp = CConfig.LevUp.GetRoleExp(tmpLevel);
            if (currentEXP >= levelExp)
            {
                currentEXP = tmpData + levelExp/3;
            }
            tmpData = currentEXP;
            
            // Clamps so the animation never overshoots the target total.
            if (tmpData >= m_expTotal)
            {
                tmpData = m_expTotal;
            }
            UpdatePercent(tmpData);

            EventDispatcher.GameWorld.DispatchEvent("strRoleInfoSyncLevel", tmpLevel);
        }
    }

    /// <summary>
    /// 更新当前经验显示 ,为了防止一进去有动画播放，这里添加了个对比判断
    /// </summary>
    /// <param name="isCheck"></param>
    private void UpdateNowEXPPercent(bool isCheck = true)
    {
        // With the check on, it returns when the saved level or experience is already at or ahead
        // of the role's values, so entering the page does not replay a drop. Otherwise it stops
        // the animation and snaps the bar to the role's level and fraction.
        if (isCheck)
        {
            if (m_saveLevel > m_nowLevel)
            {
                return;
            }
            if (m_saveLevel == m_nowLevel && m_saveEXP >= m_nowEXP)
            {
                return;
            }
        }

        m_isPlayMovie = false;
        m_saveLevel = m_nowLevel;
        m_saveEXP = m_nowEXP;
        // The target total is reset to the current experience, so later item uses count from here.
        m_expTotal = m_nowEXP;

        float nExpTagrat = CConfig.LevUp.GetRoleExp(m_saveLevel);
        float strength = (float)m_saveEXP / nExpTagrat;

        m_sliderRoleExp.value = strength;
        m_sliderRoleExp.label = CConfig.CString.FormatStr("comm_level_ex_cn", m_saveLevel);

        int roleMaxLevel = CConfig.LevUp.GetMaxRoleLevel();
        if (m_saveLevel >= roleMaxLevel)
        {
            m_goMaxLevelTip.SetActive(true);
            m_goMaxLevelLabel.SetActive(true);

            m_sliderRoleExp.value = 1;
            m_sliderRoleExp.ShowMax();
        }
        else
        {
            m_goMaxLevelTip.SetActive(false);
            m_goMaxLevelLabel.SetActive(false);
        }
    }

    /// <summary>
    /// Turns an experience amount counted from m_saveLevel into a level and fraction by subtracting
    /// each level's requirement while it is strictly smaller. For example, from level 3 with 250, a
    /// level needing 100 leaves 150 at level 4; if level 4 needs 200, the bar shows 0.75 at level
    /// 4. Levels are scanned only up to 199.
    /// </summary>
    private void UpdatePercent(int nEXPTotal)
    {
        int currEXP = nEXPTotal;
        int nLevel = m_saveLevel;
        
        for (int i = m_saveLevel; i < 200; i++)
        {
            int exp = CConfig.LevUp.GetRoleExp(i);
            // The level cannot pass the player's level: the bar is shown full at the player's
            // level, and the max-level toggles below are skipped.
            if (nLevel > CData.playerInfo.nLev)
            {
                tmpLevel = CData.playerInfo.nLev;
                m_sliderRoleExp.value = 1;
                m_sliderRoleExp.label = CConfig.CString.FormatStr("comm_level_ex_cn", CData.playerInfo.nLev);
                return;
            }
            if (exp < currEXP)
            {
                nLevel += 1;
                currEXP -= exp;
            }
            else
            {
                // An exact match keeps the level and shows a full bar rather than advancing.
                float percent = (float)currEXP * 1.0f / exp * 1.0f;
                m_sliderRoleExp.value = percent;
                m_sliderRoleExp.label = CConfig.CString.FormatStr("comm_level_ex_cn", nLevel);
                tmpLevel = nLevel;

                EventDispatcher.GameWorld.DispatchEvent("strUpgradeVisualRoleLevel", nLevel);
                break;
            }
        }

        // Hides the item slots once the computed level reaches the configured maximum.
        int roleMaxLevel = CConfig.LevUp.GetMaxRoleLevel();
        if (nLevel >= roleMaxLevel)
        {
            m_goMaxLevelTip.SetActive(true);
            m_goMaxLevelLabel.SetActive(true);

            m_goExpItems.SetActive(false);
        }
        else
        {
            m_goMaxLevelTip.SetActive(false);
            m_goMaxLevelLabel.SetActive(false);

            m_goExpItems.SetActive(true);
        }
    }

}
