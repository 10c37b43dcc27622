/*
 * Lays out the monthly sign-in grid and runs its shared sign/makeup button. InitPanel runs once;
 * it clones one SignMonthChild per award config for the month index read from player data,
 * shifting rows so the next day to sign sits near the top, then sets the button and the
 * remaining-makeup label. Scroll callbacks and LateUpdate toggle each child's highlight by whether
 * it lies inside the visible band. The SignMonthSign and SignMonthReplenish events both run
 * RefreshStatus, which moves cell states forward and recomputes the button. Player sign data is
 * read again at each step rather than cached.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignMonthPanel : MonoBehaviour
{
    private const int MAX_COUNT_PER_ROW = 5;
    private UIScrollView m_scrollView = null;
    private GameObject m_goSignMonthChild = null;

    /// <summary>
    /// Set while a drag is in progress so LateUpdate re-checks visibility every frame; cleared when
    /// the drag finishes.
    /// </summary>
    private bool m_bCheckEffectInArea = false;

    private UILabel m_labelReplenishLeftTime = null;
    private GameObject m_goSign = null;
    private GameObject m_goSignFull = null;
    private GameObject m_goReplenish = null;
    private UILabel m_labelReplenishPrice = null;
    private ExDragButton m_exdragbtnSignOrReplenish = null;
    /// <summary>
    /// Days still open for makeup, recomputed by CalCanSignMonthDays before each use.
    /// </summary>
    private int m_nCanSignDays = 0;
    /// <summary>
    /// The day picked by the last button press, read later by the OnSureReplenish confirm callback.
    /// </summary>
    private int m_nReplenishDayIndex = 0;

    private bool m_isCreateUI = false;

    private bool m_isInit = false;

    List<SignMonthChild> m_listSignMonthChildScript = new List<SignMonthChild>();
    Vector3 basePos = Vector3.zero;

    void Awake()
    {
        if (!m_isCreateUI)
        {
            CreateUI();
        }
    }

    void CreateUI()
    {
        m_isCreateUI = true;

        m_scrollView = transform.FindChild("ScrollView").GetComponent<UIScrollView>();
        m_goSignMonthChild = transform.FindChild("ScrollView/SignMonthChild").gameObject;
        // The hidden template's position anchors every cell as column 1 of the row placed at
        // offset 0.
        basePos = m_goSignMonthChild.transform.localPosition;

        m_labelReplenishLeftTime = transform.FindChild("ReplenishLeftTimeLabel").GetComponent<UILabel>();
        Transform signBtn = transform.FindChild("SignBtn");
        m_exdragbtnSignOrReplenish = signBtn.GetComponent<ExDragButton>();
        m_goSign = signBtn.FindChild("SignLabel").gameObject;
        m_goSignFull = signBtn.FindChild("SignFullLabel").gameObject;
        m_goReplenish = signBtn.FindChild("Replenish").gameObject;
        m_labelReplenishPrice = m_goReplenish.transform.FindChild("ReplenishPriceLabel").GetComponent<UILabel>();

        // Drag start and finish only switch the per-frame check on and off, while momentum and
        // stop each run one check directly.
        m_scrollView.onDragStarted = OnCheckEffectInAreaBegin;
        m_scrollView.onDragFinished = OnCheckEffectInAreaEnd;
        m_scrollView.onMomentumMove = OnCheckEffectInArea;
        m_scrollView.onStoppedMoving = OnCheckEffectInArea;

        UIEventListener.Get(signBtn.gameObject).onClick = ClickSignOrReplenishBtn;

        // Registered here rather than in Awake. The m_isCreateUI guard limits CreateUI, and so
        // these registrations, to one run, which OnDestroy matches.
        EventDispatcher.GameWorld.Regist("SignMonthSign", OnSignMonthSign);
        EventDispatcher.GameWorld.Regist("SignMonthReplenish", OnSignMonthReplenish);

        //隐藏模板
        m_goSignMonthChild.SetActive(false);

        m_nCanSignDays = 0;
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("SignMonthSign", OnSignMonthSign);
        EventDispatcher.GameWorld.UnRegist("SignMonthReplenish", OnSignMonthReplenish);

    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void ShowPanel()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void HidePanel()
    {
        gameObject.SetActive(false);
    }

    public void InitPanel()
    {
        if (m_isInit)
        {
            return;
        }

        m_isInit = true;

        if (!m_isCreateUI)
        {
            CreateUI();
        }

        m_scrollView.ResetPosition();

        int nMothDayIndex = 0;
        int nRealDayIndex = 0;
        CData.playerInfo.GetSignMothRealDay(ref nMothDayIndex, ref nRealDayIndex);

        List<CAwardUnitConfig> listConfig = CConfig.Award.GetSignMonthList(nMothDayIndex);

        // Counts whole rows only, by integer division, so 31 awards give 6.
        int nLineCount = listConfig.Count / MAX_COUNT_PER_ROW;//总行数
        for (int i = 0; i < listConfig.Count; i++)
        {
            GameObject goTemp = NGUITools.AddChild(m_scrollView.gameObject, m_goSignMonthChild);

            if (null != goTemp)
            {
                goTemp.SetActive(true);

                SignMonthChild sign_month_Script = goTemp.GetComponent<SignMonthChild>();
                if (null != sign_month_Script)
                {
                    // Columns are numbered from 1 within the row: i = 4 gives row 0, column 5, and
                    // i = 5 gives row 1, column 1.
                    int nY = (i + 1) / MAX_COUNT_PER_ROW;
                    int nX = (i + 1) % MAX_COUNT_PER_ROW;
                    if (nX == 0)
                    {
                        nY = nY - 1;
                        nX = MAX_COUNT_PER_ROW;
                    }

                    // Row of the day to sign next; it is the same for every cell in the loop.
                    int nPosIdx = GetSignDayIndex();
                    int nPosY = nPosIdx / MAX_COUNT_PER_ROW;

                    // Rows are shifted so that row lands at offset 0, except near the end, where
                    // the last two rows are pinned there instead. With 6 rows, day index 12 (row
                    // 2) moves every cell up 2 rows, while day index 27 (row 5) moves them up 4,
                    // leaving rows 4 and 5 at offsets 0 and 1.
                    if (nLineCount - nPosY < 2)
                    {
                        nY -= (nLineCount - 2);
                    }
                    else
                    {
                        nY -= nPosY;
                    }

                    // Columns are 140 apart and rows 135 apart, growing right and downward from
                    // basePos; shifted rows with a negative nY land above it.
                    sign_month_Script.transform.localPosition = new Vector3(basePos.x + (nX - 1) * 140, basePos.y - nY * 135, 0);

                    sign_month_Script.InitSignMonthChild(i, listConfig[i].award0, listConfig[i].awardValue0, listConfig[i].awardParam0);

                    m_listSignMonthChildScript.Add(sign_month_Script);
                }
            }
        }

        SetReplenishTips();
        // Initial visibility pass, since no scroll event has fired yet.
        OnCheckEffectInArea();
    }

    void OnCheckEffectInAreaBegin()
    {
        m_bCheckEffectInArea = true;
    }

    void OnCheckEffectInAreaEnd()
    {
        m_bCheckEffectInArea = false;
        OnCheckEffectInArea();
    }

    void OnCheckEffectInArea()
    {
        for (int i = 0; i < m_listSignMonthChildScript.Count; ++i)
        {
            SignMonthChild pChild = m_listSignMonthChildScript[i];
            if (null != pChild)
            {
                bool bShow = IsInVisiableArea(pChild.transform.localPosition.x, pChild.transform.localPosition.y);

                pChild.UpdateEffect(bShow);
            }
        }
    }

    void LateUpdate()
    {
        if (m_bCheckEffectInArea)
        {
            OnCheckEffectInArea();
        }
    }

    /// <summary>
    /// 当前对象是否处于可视区域范围内
    /// </summary>
    /// <param name="nPosX">对象坐标X</param>
    /// <param name="nPosY">对象坐标Y</param>
    /// <returns></returns>
    private bool IsInVisiableArea(float nPosX, float nPosY)
    {
        UIScrollView kScrollView = m_scrollView;

        if (null == this.m_scrollView)
        {
            return false;
        }

        // Only the vertical position is tested. The band is half the height minus half a cell on
        // each side, -207 + 70 = -137 to 207 - 70 = 137. It is then moved by the y of the panel's
        // centre in its own local space, which changes as the view scrolls.
        int nScollViewHeight = 415;
        int nCellHeight = 140;

        Vector3[] cornerOrigin = kScrollView.panel.worldCorners;
        // Corners 0 and 2 are opposite, so their midpoint is the panel's world centre.
        Vector3 pNewPos = (cornerOrigin[2] + cornerOrigin[0]) * 0.5f;

        Transform pTrans = kScrollView.panel.cachedTransform;
        Vector3 pRelaPos = pTrans.InverseTransformPoint(pNewPos);

        int nTopPos = -nScollViewHeight / 2;
        int nDownPos = nScollViewHeight / 2;

        nTopPos += nCellHeight / 2;
        nDownPos -= nCellHeight / 2;

        nTopPos += (int)pRelaPos.y;
        nDownPos += (int)pRelaPos.y;

        bool bIn = false;
        if (nPosY >= nTopPos && nPosY <= nDownPos)
        {
            bIn = true;
        }

        return bIn;
    }

    object OnSignMonthSign(params object[] objs)
    {
        RefreshStatus();
        return null;
    }

    object OnSignMonthReplenish(params object[] objs)
    {
        RefreshStatus();
        return null;
    }

    private void RefreshStatus()
    {
        SetNextReplenishStatus();
        SetReplenishTips();
    }

    void SetNextReplenishStatus()
    {
        int nMothDayIndex = 0;
        int nRealDayIndex = 0;
        CData.playerInfo.GetSignMothRealDay(ref nMothDayIndex, ref nRealDayIndex);
        int nMax = nRealDayIndex;

        // Finds the first cell that was highlighted or showing makeup and treats it as the day
        // just handled. It marks that cell signed and hands the makeup button to the next day if
        // that day is below nMax; the loop stops after one cell.
        for (int i = 0; i < nMax && i < m_listSignMonthChildScript.Count; ++i)
        {
            if (m_listSignMonthChildScript[i].GetShowEffectStatus())
            {
                m_listSignMonthChildScript[i].SetHaveSignStatus();

                if (i >= 0 && i + 1 < nMax && nMax >= i + 1)
                {
                    m_listSignMonthChildScript[i + 1].SetReplenishStatus(true);
                }

                break;
            }
            else if (m_listSignMonthChildScript[i].GetReplenishStatus())
            {
                m_listSignMonthChildScript[i].SetHaveSignStatus();

                if (i >= 0 && i + 1 < nMax && nMax >= i + 1)
                {
                    m_listSignMonthChildScript[i + 1].SetReplenishStatus(true);
                }

                break;
            }
        }
    }

    private void SetReplenishTips()
    {
        CalCanSignMonthDays();

        if (0 < m_nCanSignDays)
        {
            m_labelReplenishLeftTime.gameObject.SetActive(true);
            m_labelReplenishLeftTime.text = CConfig.CString.FormatStr("sign_month_replenish_times", m_nCanSignDays);
        }
        else
        {
            m_labelReplenishLeftTime.gameObject.SetActive(false);
        }

        // The button has three states: today unsigned shows Sign; today signed with makeup days
        // left shows Replenish with its price from config; otherwise it shows SignFull with the
        // button greyed.
        if (!CData.playerInfo.SignMonthToday())
        {
            m_goSign.SetActive(true);
            m_goSignFull.SetActive(false);
            m_goReplenish.SetActive(false);
        }
        else if (0 < m_nCanSignDays)
        {
            int nNeed = CConfig.Config.signFillCost;
            m_goSign.SetActive(false);
            m_goSignFull.SetActive(false);
            m_goReplenish.SetActive(true);
            m_labelReplenishPrice.text = nNeed.ToString();
        }
        else
        {
            m_exdragbtnSignOrReplenish.isGrayModel = true;

            m_goSign.SetActive(false);
            m_goSignFull.SetActive(true);
            m_goReplenish.SetActive(false);
        }
    }

    private void CalCanSignMonthDays()
    {
        int nMothDayIndex = 0;
        int nRealDayIndex = 0;
        CData.playerInfo.GetSignMothRealDay(ref nMothDayIndex, ref nRealDayIndex);
        int nMax = nRealDayIndex;

        m_nCanSignDays = 0;
        for (int i = 0; i < nMax; ++i)
        {
            if (false == CData.playerInfo.CheckSignMothTodaySign(i))
            {
                m_nCanSignDays++;
            }
        }

        // While today is unsigned, one of the open days is kept for the ordinary sign rather than
        // makeup, and the clamp keeps the count at 0 or more. Example: nMax 10 with 6 signed and
        // today unsigned gives 4 - 1 = 3.
        if (!CData.playerInfo.SignMonthToday())
        {
            m_nCanSignDays--;
        }

        if (m_nCanSignDays < 0)
        {
            m_nCanSignDays = 0;
        }
    }

    private void ClickSignOrReplenishBtn(GameObject go)
    {
        CalCanSignMonthDays();

        if (0 <= m_nCanSignDays)
        {
            int nMothDayIndex = 0;
            int nRealDayIndex = 0;
            CData.playerInfo.GetSignMothRealDay(ref nMothDayIndex, ref nRealDayIndex);
            int nMax = nRealDayIndex;

            //先了解今天有没签到
            if (!CData.playerInfo.SignMonthToday())
            {
                // The ordinary sign goes to the earliest unsigned day below nMax, sent 1-based,
                // with no cost check.
                for (int i = 0; i < nMax; ++i)
                {
                    if (false == CData.playerInfo.CheckSignMothTodaySign(i))
                    {
                        CData.playerInfo.DaysSign((byte)(i + 1));
                        break;
                    }
                }
            }
            else
            {
                //今天签到了，补签
                for (int i = 0; i < nMax; ++i)
                {
                    if (false == CData.playerInfo.CheckSignMothTodaySign(i))
                    {
                        int nNeed = CConfig.Config.signFillCost; //消耗的数量;

                        // Stored because the cost panel calls OnSureReplenish later without
                        // arguments.
                        m_nReplenishDayIndex = i;

                        if (CData.playerInfo.nEMoney >= nNeed)
                        {
                            CUIPanelContral.ShowCostPanel(nNeed, OnSureReplenish, CConfig.CString.GetStr("sign_replenish_tips"));
                        }
                        else
                        {
                            //钻石不足
                            CUIPanelContral.ShowPayTipsPanel();
                        }

                        break;
                    }
                }
            }
        }
    }

    public void OnSureReplenish()
    {
        CData.playerInfo.DaysReplenishSign((byte)(m_nReplenishDayIndex + 1));
    }

    int GetSignDayIndex()
    {
        int nMothDayIndex = 0;
        int nRealDayIndex = 0;
        CData.playerInfo.GetSignMothRealDay(ref nMothDayIndex, ref nRealDayIndex);
        int nMax = nRealDayIndex;

        for (int i = 0; i < nMax; ++i)
        {
            if (false == CData.playerInfo.CheckSignMothTodaySign(i))
            {
                return i;
            }
        }
        // When every day below nRealDayIndex is signed, the last of them is used. An nRealDayIndex
        // of 0 yields -1, which the caller's division by 5 turns into row 0.
        return nRealDayIndex - 1;
    }
}
