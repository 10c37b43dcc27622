/*
 * Shows the result popup for a run of sweeps: award batches arrive one event at a time and are
 * buffered. Once a batch's condition ID reaches the target set by the auto-battle event, the panel
 * opens and reveals one result row every half second. A "strActManZuAutoBattle" event must come
 * first to set that target and to reset the scroll view and buffered state; each "awardPrizeSync"
 * then appends a batch. SetWipeResultInfo builds one NMRQActiveWipeChild row per batch plus a
 * trailing finish row, ShowAward animates them in, and a click on the mask skips to the end
 * through ImdiatlyOver.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;


public class NMRQActiveWipe : MonoBehaviour
{
    /// <summary>
    /// Minimum gap, in server timestamp units, between m_nClickWipeTime and a mask click for the
    /// click to be acted on.
    /// </summary>
    private const int TWICE_CLICK_WIPE_TIME = 1;
    private UIScrollView m_scrollviewParent = null;
    private NMRQActiveWipeChild m_scriptWipeResultChild = null;
    /// <summary>
    /// Rows are pooled here and reused across runs; row i shows batch i, and the row after the last
    /// batch shows the finish state.
    /// </summary>
    private List<NMRQActiveWipeChild> m_listWipeResultChild = new List<NMRQActiveWipeChild>();
    /// <summary>
    /// One entry per received batch; ClearStatus empties it, so it only holds the current run.
    /// </summary>
    private List<List<CAwardPrizeData>> m_listAward = new List<List<CAwardPrizeData>>() ;
    private GameObject m_goMaskAction = null;
    private GameObject m_goSureBtn = null;
    private UIPanel m_panelScrollView = null;
    private int m_nClickWipeTime = 0;

    /// <summary>
    /// Condition ID that marks the final batch; a batch whose ID is at or above it starts the
    /// display.
    /// </summary>
    private int m_nDuplicateIDWipeMax = 0;
    /// <summary>
    /// Number of rows revealed so far by ShowAward; it also drives GetFirstChildPosition.
    /// </summary>
    private int m_nNowIndex = 0;
    /// <summary>
    /// Count of batches received in this run, so rows 0 to m_nMaxIndex exist, including the finish
    /// row. For example, three batches give m_nMaxIndex 3 and four rows.
    /// </summary>
    private int m_nMaxIndex = 0;
    /// <summary>
    /// Caches child objects by fixed path, hooks both close buttons and the skip mask, and
    /// subscribes to the game-world events. The template row and the panel start hidden, so the
    /// panel only appears when a final batch arrives.
    /// </summary>
    private void Awake()
    {
        Transform trsBG = transform.FindChild("BGSprite");
        Transform trsTop = trsBG.FindChild("Top");
        Transform trsCenter = trsBG.FindChild("Center");
        Transform trsMaxPanel = transform.FindChild("MaxPanel");
        m_goMaskAction = trsMaxPanel.FindChild("MaskAction").gameObject;
        m_scrollviewParent = trsCenter.FindChild("ScrollView").GetComponent<UIScrollView>();
        m_scriptWipeResultChild = trsCenter.FindChild("DuplicateResultChild").GetComponent<NMRQActiveWipeChild>();
        m_panelScrollView = m_scrollviewParent.transform.GetComponent<UIPanel>();
        m_goSureBtn = trsCenter.FindChild("btnSure").gameObject;

        UIEventListener.Get(trsTop.FindChild("btnClose").gameObject).onClick = ClickCloseBtn;
        UIEventListener.Get(m_goSureBtn).onClick = ClickCloseBtn;
        UIEventListener.Get(m_goMaskAction).onClick = ClickMaskAction;
        EventDispatcher.GameWorld.Regist("awardPrizeSync", OnWipeResultReward);
        EventDispatcher.GameWorld.Regist("strActManZuAutoBattle", OnSyncAutoBattle);
        m_scriptWipeResultChild.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Unregisters the same handlers registered in Awake so the dispatcher keeps no callbacks into
    /// a destroyed panel.
    /// </summary>
    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("awardPrizeSync",OnWipeResultReward);
        EventDispatcher.GameWorld.UnRegist("strActManZuAutoBattle", OnSyncAutoBattle);
    }
    void ClickCloseBtn(GameObject go)
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Keeps only the entries whose nCondition equals the first entry's, stores them as one batch
    /// and counts it; a null payload is ignored. When the ID reaches m_nDuplicateIDWipeMax, the
    /// rows are built, row 0 is placed for m_nNowIndex 0 at (128,45), and the reveal starts.
    /// </summary>
    object OnWipeResultReward(params object[] objs)
    {
        List<CAwardPrizeData> awardList = EventDispatcher.GetParamValue<List<CAwardPrizeData>>(0,objs);
        if (awardList == null)
        {
            return null;
        }
        int id = awardList[0].nCondition;
        m_nMaxIndex++;
        int addward = 0;
        List<CAwardPrizeData> awardPrizeList = new List<CAwardPrizeData>();
        for (int i = 0; i < awardList.Count; i++)
		{   
            if (awardList[i].nCondition != id)
            {
                continue;
            }
            CAwardPrizeData award = new CAwardPrizeData();
            for (int j = 0; j < awardList[i].lstAwardPrize.Count; j++)
            {
                CAwardPrizeDataSub award1 = new CAwardPrizeDataSub();
                award1.ucExtra = awardList[i].lstAwardPrize[j].ucExtra;
                award1.nPrizeType = awardList[i].lstAwardPrize[j].nPrizeType;
                award1.nAmount = awardList[i].lstAwardPrize[j].nAmount;
                award.lstAwardPrize.Add(award1);
                if (CGlobalData.nDuplicateWipeItemTypeID == award1.nPrizeType)
                {
                    addward += award1.nAmount;
                }
            }
            award.ucType = awardList[i].ucType;
            award.nCondition = awardList[i].nCondition;
            award.nStar = awardList[i].nStar;
            award.ucEndFlag = awardList[i].ucEndFlag;
            awardPrizeList.Add(awardList[i]);
        }
        m_listAward.Add(awardPrizeList);
        CGlobalData.ClearAwardPrize();
        if (id >= m_nDuplicateIDWipeMax)
        {
            gameObject.SetActive(true);
            m_goMaskAction.SetActive(true);
            SetWipeResultInfo();
            m_listWipeResultChild[0].transform.localPosition = GetFirstChildPosition();
            ShowAward();
        }


        return null;
    }

    /// <summary>
    /// Makes sure there are m_listAward.Count + 1 rows, instantiating from the hidden template only
    /// when the pool is short. It fills award rows with their batch and the last row with the
    /// finish state, then hides every row so ShowAward can reveal them in order.
    /// </summary>
    void SetWipeResultInfo()
    {
        int nCount = m_listWipeResultChild.Count;
        for (int i = 0; i < m_listAward.Count + 1; i++)
        {
            if (i >= nCount)
            {
                GameObject go = NGUITools.AddChild(m_scrollviewParent.gameObject, m_scriptWipeResultChild.gameObject);
                if (null != go)
                {
                    NMRQActiveWipeChild childTp = go.GetComponent<NMRQActiveWipeChild>();
                    if (null != childTp)
                    {
                        childTp.gameObject.SetActive(true);
                        // The index equal to the batch count is the extra finish row.
                        if (i != m_listAward.Count)
                        {
                            childTp.SetAwardInfo(i,m_listAward[i]);
                        }
                        else
                        {
                            childTp.SetFinishInfo();
                        }

                        m_listWipeResultChild.Add(childTp);
                        nCount++;
                    }
                }
            }
            else
            {
                m_listWipeResultChild[i].gameObject.SetActive(true);
                if (i != m_listAward.Count)
                {
                    m_listWipeResultChild[i].SetAwardInfo(i, m_listAward[i]);
                }
                else
                {
                    m_listWipeResultChild[i].SetFinishInfo();
                }
            }
        }
        for (int i = 0; i < m_listWipeResultChild.Count;i++ )
        {
            m_listWipeResultChild[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each call reveals one more row and reschedules itself by name through Invoke after 0.5
    /// seconds, so the string must match this method's name. Until three rows are visible, rows are
    /// laid out 125 units apart below row 0. After that, earlier rows tween up 125 and the newest
    /// slides from y -330 to -205, the third row's slot (45 - 2*125). The pass that reaches row
    /// m_nMaxIndex calls FinishWipe instead of rescheduling.
    /// </summary>
    void ShowAward()
    {
        if (m_nNowIndex < m_nMaxIndex + 1)
        {
            m_nNowIndex++;
            for (int i = 0; i < m_nNowIndex; i++)
            {
                if (i < m_nMaxIndex + 1 && i < m_listWipeResultChild.Count)
                {
                    m_listWipeResultChild[i].gameObject.SetActive(true);
                    if (3 >= m_nNowIndex)
                    {
                        m_listWipeResultChild[i].transform.localPosition = new Vector3(m_listWipeResultChild[0].transform.localPosition.x, m_listWipeResultChild[0].transform.localPosition.y - 125 * i,0);
                        m_listWipeResultChild[i].OnFinishTp();
                    }
                    else
                    {
                        Vector3 vecFrom = new Vector3();
                        Vector3 vecTo = new Vector3();
                        if (i < m_nNowIndex - 1)
                        {
                            vecFrom = new Vector3(m_listWipeResultChild[0].transform.localPosition.x, m_listWipeResultChild[i].transform.localPosition.y, 0);
                            vecTo = new Vector3(m_listWipeResultChild[0].transform.localPosition.x, m_listWipeResultChild[i].transform.localPosition.y + 125, 0);
                        }
                        else
                        {
                            vecFrom = new Vector3(m_listWipeResultChild[0].transform.localPosition.x, -330, 0);
                            vecTo = new Vector3(m_listWipeResultChild[0].transform.localPosition.x, -205, 0);
                        }
                        m_listWipeResultChild[i].TwChangeChildPos(vecFrom,vecTo , 0.2f);
                        
                    }
                }

                // i reaching m_nMaxIndex means the finish row is visible. For example, with
                // m_nMaxIndex 2 the third call shows rows 0 to 2 and ends here.
                if (i + 1 >= m_nMaxIndex + 1)
                {
                    FinishWipe();
                    return;
                }
            }
            Invoke("ShowAward", 0.5f);
        }
        else
        {
            FinishWipe();
        }

    }

    /// <summary>
    /// Resets the run counters and buffered batches and hides the skip mask; rows already shown
    /// stay visible.
    /// </summary>
    void ClearStatus()
    {
        m_listAward.Clear();
        m_nNowIndex = 0;
        m_nMaxIndex = 0;
        CGlobalData.ClearAwardPrize();
        m_goMaskAction.SetActive(false);
    }
    /// <summary>
    /// Takes the final condition ID from the payload, or the highest known duplicate ID when the
    /// payload is missing. It then puts the scroll view back at its start offset and clears any
    /// buffered run, so the next batches start from row 0.
    /// </summary>
    object OnSyncAutoBattle(params object[] objs)
    {
        stManZuOpt data = EventDispatcher.GetParamValue<stManZuOpt>(0, objs);
        if (null != data)
        {
            m_nDuplicateIDWipeMax = data.nDuplicateID;
        }
        else
        {
            m_nDuplicateIDWipeMax = CData.duplicate.GetNMRQHighestDuplicateID();
        }
        m_scrollviewParent.ResetPosition();
        m_scrollviewParent.transform.localPosition = new Vector3(-123 , 81, 0);
        m_panelScrollView.clipOffset = Vector2.zero;
        ClearStatus();
        
        return null;
    }
    /// <summary>
    /// Ignores clicks within TWICE_CLICK_WIPE_TIME of m_nClickWipeTime; otherwise skips the rest of
    /// the animation.
    /// </summary>
    void ClickMaskAction(GameObject go)
    {
        int nNowTime = Utils.GetServerTimeStamp();
        if (nNowTime - m_nClickWipeTime <= TWICE_CLICK_WIPE_TIME)
        {
            return;
        }
        ImdiatlyOver();
        
    }

    /// <summary>
    /// Stops pending reveals, resets the scroll view, and places every row at once in the final
    /// layout. With m_nNowIndex set to m_nMaxIndex, row 0 starts high enough that the last row
    /// lands at y -205: m_nMaxIndex 5 puts row 0 at 420 and row 5 at 420 - 625 = -205. FinishWipe
    /// follows after 0.2 seconds.
    /// </summary>
    void ImdiatlyOver()
    {
        CancelInvoke("ShowAward");
        m_scrollviewParent.ResetPosition();
        m_scrollviewParent.transform.localPosition = new Vector3(-123, 81, 0);
        m_panelScrollView.clipOffset = Vector2.zero;
        m_nNowIndex = m_nMaxIndex;
        Vector3 vecFirst = GetFirstChildPosition();
        for (int i = 0; i < m_nMaxIndex + 1; i++)
        {
            if (i < m_nMaxIndex + 1 && i < m_listWipeResultChild.Count)
            {
                m_listWipeResultChild[i].gameObject.SetActive(true);
                m_listWipeResultChild[i].transform.localPosition = new Vector3(vecFirst.x, vecFirst.y - 125 * i, vecFirst.z);
                m_listWipeResultChild[i].OnFinishTp();
            }
        }
        Invoke("FinishWipe", 0.2f);
    }

    /// <summary>
    /// With fewer than two revealed rows, row 0 sits at y 45; each further row raises it by 125,
    /// matching the upward shift ShowAward applies. For example, m_nNowIndex 4 gives y 295.
    /// </summary>
    Vector3 GetFirstChildPosition()
    {
        if (m_nNowIndex < 2)
        {
            return new Vector3(128, 45, 0);
        }
        else
        {
            return new Vector3(128, 45 + (m_nNowIndex - 2) * 125, 0);
        }

    }

    /// <summary>
    /// Resets the scroll view and buffered state and hides every pooled row, leaving the panel
    /// empty for a new run.
    /// </summary>
    void ReWipe()
    {
        m_scrollviewParent.ResetPosition();
        m_scrollviewParent.transform.localPosition = new Vector3(-123, 81, 0);
        m_panelScrollView.clipOffset = Vector2.zero;
        ClearStatus();
        for (int i = 0; i < m_listWipeResultChild.Count; i++)
        {
            m_listWipeResultChild[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Cancelling ShowAward keeps a pending reveal from running on cleared state; ClearStatus also
    /// hides the mask, so skip clicks stop with the run.
    /// </summary>
    void FinishWipe()
    {
        
        CSoundManager.singleton.PlaySweepEffect();
        CancelInvoke("ShowAward");
        ClearStatus();
        m_goSureBtn.SetActive(true);
    }

}
