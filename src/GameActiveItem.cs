/*
 * One activity tile in the activities panel. Setting funOpneID loads its description and icon from
 * configuration and shows either the unlocked look or a lock with the unlock condition.
 * UpdateStatus then writes the remaining/total count and toggles the count badge from player data.
 * The tile listens for two dispatcher events but refreshes itself only when it is the arena tile,
 * which also schedules a red-dot query for when the arena cooldown ends. Handlers are registered
 * in Awake and removed only in OnDestroy, so a disabled tile still receives them.
 */
using UnityEngine;

/// <summary>
//======================================
// 游戏活动活动Item.
//======================================
/// </summary>

public class GameActiveItem : MonoBehaviour
{
    private GameObject      goLocked;                   //<! Lock标示.
    private GameObject      goStatus;                   //<! 状态.
    private GameObject      goTimes;
    private GameObject      goEffect;                   //<! 武将特效.
    private GameObject      goDouble;

    private UILabel         txtStatus;                  //<! 开放等级.
    private UILabel         txtAward;                   //<! 奖品.
    private UILabel         txtTimes;
    private ExButton        exButton;                  //<! 按钮.

    /// <summary>
    /// Public so the panel can read it directly; assigning through the funOpneID property also
    /// refreshes the icon and lock state.
    /// </summary>
    public int              m_funOpenID;	               //<! 功能开放ID.

    private UISprite        m_iconFunOpen;              //<! 活动图标.

    void Awake()
    {
        goLocked = transform.FindChild("sprLocked").gameObject;
        goStatus = transform.FindChild("sprState").gameObject;
        goTimes = transform.FindChild("sprTimes").gameObject;
        goEffect = transform.FindChild("ActiveEffect").gameObject;
        goDouble = transform.FindChild("sprDouble").gameObject;
        // The double badge stays hidden until the panel's ShowCopyDouble turns it on.
        goDouble.gameObject.SetActive(false);

        txtStatus = goStatus.transform.FindChild("value").GetComponent<UILabel>();
        txtAward = transform.FindChild("txtAward").GetComponent<UILabel>();
        txtTimes = goTimes.transform.FindChild("value").GetComponent<UILabel>();
        m_iconFunOpen = transform.GetComponent<UISprite>();
        exButton = GetComponent<ExButton>();
        // The button starts disabled and is only enabled once UpdateIcon finds the function open
        // for the player.
        if (exButton != null)
            exButton.isEnabled = false;

        txtStatus.text = string.Empty;
        txtAward.text = string.Empty;
        txtTimes.text = string.Empty;
        goTimes.SetActive(false);
        goEffect.SetActive(false);	 //默认不展示特效
        // Both events go to the same handler, which ignores them for non-arena tiles.
        EventDispatcher.GameWorld.Regist("QeryRedDotIinfo", OnUpdateArenaRankInfo);
        EventDispatcher.GameWorld.Regist("UpdateArenaRankInfo", OnUpdateArenaRankInfo);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("QeryRedDotIinfo", OnUpdateArenaRankInfo);
        EventDispatcher.GameWorld.UnRegist("UpdateArenaRankInfo", OnUpdateArenaRankInfo);
    }

    /// <summary>
    /// Arena tiles re-run UpdateStatus so the count and red dot follow these events; the null
    /// return is the dispatcher callback result.
    /// </summary>
    private object OnUpdateArenaRankInfo(params object[] objs)
    {
        // 竞技场首次开启没有红点信息返回。
        if (m_funOpenID == FunOpenConfig.ARENA)
        {
            UpdateStatus();
        }

        return null;
    }

    /// <summary>
    /// Write-only. Locking shows the lock, hides the effect, and disables and grays the button;
    /// unlocking does the reverse. The status text is not touched.
    /// </summary>
    public bool isLocked
    {
        set
        {
            goLocked.SetActive(value);
            goEffect.SetActive(!value);
            if (exButton != null)
            {
                exButton.isEnabled = !value;
                exButton.isGrayModel = value;
            }
        }
    }

    public int funOpneID
    {
        get { return m_funOpenID; }
        // Setting the ID immediately rebuilds the icon and lock state, so it must be set after
        // Awake has cached the child objects.
        set
        {
            m_funOpenID = value;

            UpdateIcon();
        }
    }

    public void AddEffect(GameObject go)
    {
        // NGUITools.AddChild instantiates a copy of the given object under the effect holder,
        // leaving the source where it is. The copy is activated and centred because the panel
        // keeps the source's parent inactive.
        GameObject child = NGUITools.AddChild(goEffect, go);
        if (null != child)
        {
            child.SetActive(true);

            child.transform.localPosition = Vector3.zero;

            NGUITools.RegisterUIEffect(child);
        }
    }

    public void ShowDouble(bool isShow)
    {
        goDouble.SetActive(isShow);
    }

    private void UpdateIcon()
    {
        // A missing function-open config leaves the award text and lock condition unset, but the
        // icon and lock state are still applied.
        CFunOpenUnitConfig pFunOpenConfig = CConfig.FunOpen.GetFunOpenConfigUnit(m_funOpenID);
        if (pFunOpenConfig != null)
            txtAward.text = pFunOpenConfig.strDesc2;

        m_iconFunOpen.spriteName = CConfig.GameActivity.GetGameActivitySpriteName(m_funOpenID);

        if (CData.playerInfo.IsFunOpen(m_funOpenID))
        {
            if (exButton != null)
                exButton.isEnabled = true;
            goLocked.SetActive(false);

            goEffect.SetActive(true);
        }
        else
        {
            if (exButton != null)
                exButton.isEnabled = false;
            goLocked.SetActive(true);
            // Locked tiles also hide the count badge that an earlier UpdateStatus may have shown.
            goTimes.SetActive(false);
            goEffect.SetActive(false);

            if (pFunOpenConfig != null)
            {
                // Only the first positive unlock condition is shown, checked in the order player
                // level, duplicate, title level. A config with none of them leaves the previous
                // status text in place.
                if (pFunOpenConfig.nUnlockLevel > 0)
                {
                    // "[747474]" is an NGUI color tag placed before the formatted text.
                    txtStatus.text = "[747474]" + CConfig.CString.FormatStr("game_active_status_fun_open_level", pFunOpenConfig.nUnlockLevel.ToString());
                }
                else if (pFunOpenConfig.nUnlockDuplicateID > 0)
                {
                    CDuplicateTypeUnitConfig pType = CConfig.DuplicateType.GetDuplicateTypeByID(pFunOpenConfig.nUnlockDuplicateID);
                    if (null != pType)
                    {
                        txtStatus.text = "[747474]" + CConfig.CString.FormatStr("game_active_status_fun_open_duplicate", pType.ChapterIndex);
                    }
                }
                else if (pFunOpenConfig.nUnlockTitleLevel > 0)
                {
                    CPeerageTypeUnitConfig pPeerageType = CConfig.PeerageType.GetPeerageUnitConfig(pFunOpenConfig.nUnlockTitleLevel);
                    if (pPeerageType != null)
                    {
                        txtStatus.text = "[747474]" + CConfig.CString.FormatStr("map_event_open_jingjie", pPeerageType.GetPeerageName(true));
                    }
                }
            }
        }
    }

    public void UpdateStatus()
    {
        // Locked tiles are left untouched here; their status text is the unlock condition written
        // by UpdateIcon.
        if (CData.playerInfo.IsFunOpen(m_funOpenID))
        {
            int nLastTimes = 0;
            int nTotalTimes = 0;
            bool isArenaRedPoint = false;

            CFunTimesData pFunTimes = CData.playerInfo.GetFunTimesByFunOpenID(m_funOpenID);
            if (pFunTimes != null)
            {
                // Each branch picks which counters make up remaining and total and writes them as
                // remaining/total after a color prefix. For example, lastTimes 3, freeTimes 5 and
                // buyTimes 1 show 3/6.
                if (pFunTimes.funOpenID == FunOpenConfig.GOLD_DUPLICATE)
                {
                    // This branch reads the reset counters instead of lastTimes, freeTimes and
                    // buyTimes.
                    nLastTimes = pFunTimes.lastResetTimes;
                    nTotalTimes = pFunTimes.resetBuyTimes + pFunTimes.resetFreeTimes;

                    txtStatus.text = string.Format("{0}{1}/{2}", MiscDefine.MAIN_UI_TEXT_EFFECT_BLUE, nLastTimes, nTotalTimes);
                }
                else if (pFunTimes.funOpenID == FunOpenConfig.MILITARY)
                {
                    nLastTimes = pFunTimes.lastTimes;
                    nTotalTimes = pFunTimes.freeTimes + pFunTimes.buyTimes;

                    txtStatus.text = string.Format("{0}{1}/{2}", MiscDefine.MAIN_UI_TEXT_EFFECT_BLUE, nLastTimes, nTotalTimes);
                }
                else if (pFunTimes.funOpenID == FunOpenConfig.BOSS)
                {
                    nLastTimes = pFunTimes.lastTimes;
                    if (nLastTimes < 0)
                    {
                        nLastTimes = 0;
                    }
                    nTotalTimes = pFunTimes.freeTimes + pFunTimes.buyTimes;

                    // The displayed remaining value comes from this check: the stored lastTimes
                    // while the boss activity is running, otherwise 0, which also hides the badge.
                    if (Utils.CheckBossActivity())
                    {
                        nLastTimes = pFunTimes.lastTimes;
                    }
                    else
                    {
                        nLastTimes = 0;
                    }

                    txtStatus.text = string.Format("{0}{1}/{2}", MiscDefine.MAIN_UI_TEXT_EFFECT_BLUE, nLastTimes, nTotalTimes);
                }
                else if (pFunTimes.funOpenID == FunOpenConfig.EXPEDITION)
                {
                    nLastTimes = pFunTimes.lastTimes;
                    nTotalTimes = pFunTimes.freeTimes + pFunTimes.buyTimes;

                    txtStatus.text = string.Format("{0}{1}/{2}", MiscDefine.MAIN_UI_TEXT_EFFECT_BLUE, nLastTimes, nTotalTimes);
                }
                else if (pFunTimes.funOpenID == 3008)
                {
                    // Remaining is derived from usage. Three usage counters are summed and
                    // subtracted from the sum of three VIP config allowances plus the extra count
                    // from GetCopyDoubleTimes. With used 1+2+0 and allowances 3+3+3 plus 2 extra,
                    // the tile shows 8/11.
                    int nUsedTimes1 = CData.playerInfo.GetFunUserTime(53);
                    int nUsedTimes2 = CData.playerInfo.GetFunUserTime(54);
                    int nUsedTimes3 = CData.playerInfo.GetFunUserTime(59);
                    CFunConfigUnitConfig pFunConfig1 = Utils.GetHeroVipFunConfigUnit(2016);
                    int nFunTimes1 = pFunConfig1.nFunTimes;
                    CFunConfigUnitConfig pFunConfig2 = Utils.GetHeroVipFunConfigUnit(2017);
                    int nFunTimes2 = pFunConfig2.nFunTimes;
                    CFunConfigUnitConfig pFunConfig3 = Utils.GetHeroVipFunConfigUnit(2015);
                    int nFunTimes3 = pFunConfig3.nFunTimes;

                    nLastTimes = nUsedTimes2 + nUsedTimes1 + nUsedTimes3;
                    nTotalTimes = nFunTimes1 + nFunTimes2 + nFunTimes3;
                    nTotalTimes += CConfig.Config.GetCopyDoubleTimes(3008);
                    nLastTimes = nTotalTimes - nLastTimes;

                    txtStatus.text = string.Format("{0}{1}/{2}", MiscDefine.MAIN_UI_TEXT_EFFECT_BLUE, nLastTimes, nTotalTimes);
                }
                else if (pFunTimes.funOpenID == FunOpenConfig.ARENA)
                {
                    nLastTimes = pFunTimes.lastTimes;
                    // The arena total counts only free attempts.
                    nTotalTimes = pFunTimes.freeTimes;

                    txtStatus.text = string.Format("{0}{1}/{2}", MiscDefine.MAIN_UI_TEXT_EFFECT_BLUE, nLastTimes, nTotalTimes);
                    // For the arena, the badge follows the arena red-dot flag instead of the
                    // remaining count; isArenaRedPoint stops the check below from overriding it.
                    goTimes.SetActive(CData.arena.HasRedPoint);

                    UpdateArenaRedPoint();

                    isArenaRedPoint = true;
                }
                else
                {
                    nLastTimes = pFunTimes.lastTimes;
                    nTotalTimes = pFunTimes.freeTimes + pFunTimes.buyTimes;
                    txtStatus.text = string.Format("{0}{1}/{2}", MiscDefine.MAIN_UI_TEXT_EFFECT_BLUE, nLastTimes, nTotalTimes);
                }
            }
            // The badge shows whenever at least one attempt remains. With no times data both
            // counts stay 0, so it hides.
            if (!isArenaRedPoint)
                goTimes.SetActive(nLastTimes > 0);
        }
    }

    private void UpdateArenaRedPoint()
    {
        // Seconds until the arena cooldown ends; nothing is scheduled when this is zero or
        // negative.
        int nDiffereceTime = Utils.GetTimeDifference(CData.arena.rankData.nCDTime);
        if (nDiffereceTime > 0)
        {
            // Cancelling first keeps a single pending query, so repeated refreshes do not stack
            // timers.
            if (IsInvoking("QueryArenaRedPointStatus"))
            {
                CancelInvoke("QueryArenaRedPointStatus");
            }
            // Invoke finds the method by its name string, so renaming QueryArenaRedPointStatus
            // breaks the timer without a compile error.
            Invoke("QueryArenaRedPointStatus", nDiffereceTime);
        }
    }
    
    private void QueryArenaRedPointStatus()
    {
        CData.arena.QueryArenaRedPoint();
    }
}
