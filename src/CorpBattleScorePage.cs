/*
 * Shows a scrolling ranking of per-user resource scores and defines four row components that fill
 * rank, score and name labels, each prefixed with a color tag chosen from a number. The page looks
 * up its child widgets once. On each refresh it either clears its list and asks CData.corps to
 * query the ranking, or, once the "strQueryUserCorpsResourceRankSync" event has fired, takes the
 * list that CData.corps returns. A ScrollViewWrapContent reuses a small pool of row objects and
 * calls OnInitializeItem with the data index each row should show. Every public method here first
 * runs CreateUI if it has not run, so callers may use it before Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorpBattleScoreSubCorpResBossScorePlayerPage : MonoBehaviour
{
    private UILabel m_labelTitle;
    private UIScrollView m_scScoreList;
    private GameObject m_goScoreCell;
    private ScrollViewWrapContent m_scWrap;
    private UILabel m_labelNoRankTip;

    /// <summary>
    /// Set at the start of CreateUI, so the widget lookups run once, whichever of Awake,
    /// UpdateDisplay or SetTitle is called first.
    /// </summary>
    private bool m_bCreateUI;

    /// <summary>
    /// False until the first rank-sync event arrives, and no shown code sets it back to false.
    /// While it is false, UpdateDisplay sends a query instead of reading data. After the first
    /// sync, every refresh reads the list from CData.corps and sends no query.
    /// </summary>
    private bool m_isSendMessage = false;
    private List<CorpBattleScoreSubCorpResBossScorePlayerCell> m_cellList = new List<CorpBattleScoreSubCorpResBossScorePlayerCell>();
    /// <summary>
    /// The rows on screen. Its Count becomes the wrap's maxIndex and bounds the index check in
    /// OnInitializeItem.
    /// </summary>
    private List<CUserCorpsResourceRankUnitData> m_lstDisplay = new List<CUserCorpsResourceRankUnitData>();

    private void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        // The handler is registered here and removed in OnDestroy, so the dispatcher does not keep
        // calling a destroyed page.
        EventDispatcher.GameWorld.Regist("strQueryUserCorpsResourceRankSync", OnRankSyncEvent);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strQueryUserCorpsResourceRankSync", OnRankSyncEvent);
    }

    private object OnRankSyncEvent(params object[] objs)
    {
        // The flag is set before the refresh so that UpdateDisplay shows the synced list. Without
        // it, UpdateDisplay would clear the list and send another query instead.
        m_isSendMessage = true;

        UpdateDisplay();
        return null;
    }

    public void UpdateDisplay()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        // Example: on the first open the list is cleared and a query is sent, so Count is 0, the
        // no-rank tip shows and maxIndex is 0. When the sync arrives with, say, 12 entries, the
        // tip hides and maxIndex becomes 12.
        if (m_isSendMessage == false)
        {
            m_lstDisplay.Clear();
            CData.corps.QueryUserCorpsResourceRankInfo();
        }
        else
        {
            m_lstDisplay = CData.corps.GetUserCorpsResourceRankList();
        }

        bool isEmpty = (m_lstDisplay.Count == 0);
        Utils.SetActiveSafety(m_labelNoRankTip, isEmpty);

        // The scroll view is reset on both paths, so an empty list also leaves no stale rows in
        // view.
        InitScrollViewWrapInfo();
    }

    public void SetTitle(string strTitle)
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
        m_labelTitle.text = strTitle;
    }

    private void CreateUI()
    {
        m_bCreateUI = true;

        Utils.AttachComponentByPath<UILabel>(ref m_labelTitle, transform, "txtDayInfo");
        m_labelTitle.text = string.Empty;

        Utils.AttachComponentByPath<UIScrollView>(ref m_scScoreList, transform, "ScoreList");
        Utils.AttachGameObjectByPath(ref m_goScoreCell, transform, "AwardItemCell");
        Utils.AttachComponentByPath<ScrollViewWrapContent>(ref m_scWrap, transform, "ScoreList/GameObject");
        Utils.AttachComponentByPath(ref m_labelNoRankTip, transform, "txtNoInfoTip");

        // The same height goes to InitChilds and InitWrapInfo, so the row spacing and the wrap
        // stepping agree.
        int cellHeight = 30;
        // The callback is set before the row pool is built and before any refresh, so every row
        // that the wrap lays out goes through OnInitializeItem.
        m_scWrap.onInitializeItem = OnInitializeItem;
        m_cellList = m_scWrap.InitChilds<CorpBattleScoreSubCorpResBossScorePlayerCell>(m_goScoreCell, 1, 20, 0, cellHeight, false);
        m_scWrap.InitWrapInfo(cellHeight, string.Empty);
        // The template row is hidden once it has been passed to InitChilds, so it does not appear
        // as an extra row in the list.
        Utils.SetActiveSafety(m_goScoreCell, false);
        Utils.SetActiveSafety(m_labelNoRankTip, false);
    }

    private void InitScrollViewWrapInfo()
    {
        // Removing any SpringPanel stops spring motion still running from an earlier scroll.
        // Zeroing the local position and the clip offset together puts the view back at its
        // starting position before the rows are re-sorted.
        SpringPanel panel = m_scScoreList.GetComponent<SpringPanel>();
        if (panel != null)
        {
            Destroy(panel);
        }
        m_scScoreList.transform.localPosition = Vector3.zero;
        UIPanel tempPanel = m_scScoreList.GetComponent<UIPanel>();
        if (tempPanel != null)
        {
            tempPanel.clipOffset = Vector2.zero;
        }

        m_scWrap.minIndex = 0;
        // maxIndex is Count, not Count - 1, and OnInitializeItem hides any row whose index is not
        // below Count. Example: with Count 5, indices 0 to 4 are filled and a row asked for index
        // 5 is hidden.
        m_scWrap.maxIndex = m_lstDisplay.Count;
        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Each pooled row holds one cell child named "0". A negative realIndex leaves the row active
    /// but does not change its contents. An index outside the list hides both the cell and its row.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);
            if (realIndex < 0)
            {
                return;
            }
            int tmpIndex = realIndex;
            // The loop runs only for i = 0, so the data index always equals realIndex.
            for (int i = 0; i < 1; ++i)
            {
                int tmpCell = tmpIndex + i;
                Transform trans = go.transform.FindChild(i.ToString());
                if (null != trans)
                {
                    CorpBattleScoreSubCorpResBossScorePlayerCell cell = trans.GetComponent<CorpBattleScoreSubCorpResBossScorePlayerCell>();
                    if (null != cell)
                    {
                        cell.gameObject.SetActive(true);
                        if (tmpCell < m_lstDisplay.Count && tmpCell >= 0)
                        {
                            CUserCorpsResourceRankUnitData unitData = m_lstDisplay[tmpCell];
                            // Only rank, score, corp name and user name are shown. No other fields
                            // of the entry reach the cell.
                            cell.SetData(unitData.nRank, unitData.nScore, unitData.strCorpName, unitData.strUserName);
                        }
                        else
                        {
                            cell.gameObject.SetActive(false);
                            if (i == 0)
                            {
                                go.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }
}

public class CorpBattleScoreSubCorpBattleScoreCorpsCell : MonoBehaviour
{
    private UILabel m_labelCityName;
    private UILabel m_labelCityLevel;
    private UILabel m_labelCorpName;

    private bool m_bCreateUI;

    private void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    public void SetData(string strCityName, string strCorpName, int nCityLevel)
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        // The color comes from the city level. Level 3 gets "[ffa800]" and level 1 gets
        // "[00a2ff]", the reverse of the player cells below, where rank 1 gets "[ffa800]".
        string rankColor = GetRankColor(nCityLevel);

        m_labelCityName.text = Utils.FormatString(rankColor, strCityName);
        m_labelCityLevel.text = Utils.FormatString(rankColor, nCityLevel);
        // strCorpName must not be null because its Length is read. An empty name shows the
        // localized "comm_key_no" string instead.
        if (strCorpName.Length > 0)
        {
            m_labelCorpName.text = Utils.FormatString(rankColor, strCorpName);
        }
        else
        {
            m_labelCorpName.text = Utils.FormatString(rankColor, CConfig.CString.GetStr("comm_key_no"));
        }
    }

    /// <summary>
    /// Only the values 1, 2 and 3 get their own tag. Any other level, including 0 or negatives,
    /// falls through to "[5fd1ff]".
    /// </summary>
    private string GetRankColor(int nRank)
    {
        if (nRank == 3)
        {
            return "[ffa800]";
        }
        else if (nRank == 2)
        {
            return "[aa65ff]";
        }
        else if (nRank == 1)
        {
            return "[00a2ff]";
        }
        return "[5fd1ff]";
    }

    private void CreateUI()
    {
        m_bCreateUI = true;
        // A label is cleared only when it was found. SetData still writes to all three labels, so
        // the row prefab must contain every one of these paths.
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelCityName, transform, "txtCityName"))
        {
            m_labelCityName.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelCityLevel, transform, "txtCityLevel"))
        {
            m_labelCityLevel.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelCorpName, transform, "txtCorpName"))
        {
            m_labelCorpName.text = string.Empty;
        }
    }
}

public class CorpBattleScoreSubCorpBattleScorePlayerCell : MonoBehaviour
{
    private UILabel m_labelRank;
    private UILabel m_labelUserName;
    private UILabel m_labelCorpName;
    private UILabel m_labelScore;
    private UILabel m_labelKills;

    private bool m_bCreateUI;

    private void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }
    /// <summary>
    /// The user-name and kills labels are attached as optional, so they are written here only when
    /// present.
    /// </summary>
    public void SetData(int nRank, int nScore, string strCorpName, string strUserName, int nKills)
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        string rankColor = GetRankColor(nRank);
        // Every label text is built by Utils.FormatString from the same tag, so the whole row
        // shares one color.
        m_labelRank.text = Utils.FormatString(rankColor, nRank);
        m_labelScore.text = Utils.FormatString(rankColor, nScore);
        m_labelCorpName.text = Utils.FormatString(rankColor, strCorpName);
        if (m_labelUserName != null)
        {
            m_labelUserName.text = Utils.FormatString(rankColor, strUserName);
        }
        if (m_labelKills != null)
        {
            m_labelKills.text = Utils.FormatString(rankColor, nKills);
        }
    }

    /// <summary>
    /// Example: rank 2 returns "[aa65ff]", while rank 4 or rank 0 returns the default "[5fd1ff]".
    /// </summary>
    private string GetRankColor(int nRank)
    {
        if (nRank == 1)
        {
            return "[ffa800]";
        }
        else if (nRank == 2)
        {
            return "[aa65ff]";
        }
        else if (nRank == 3)
        {
            return "[00a2ff]";
        }
        return "[5fd1ff]";
    }

    private void CreateUI()
    {
        m_bCreateUI = true;

        // Rank, score and corp name are required by SetData. The two lookups that pass false are
        // the only ones SetData checks for null.
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelRank, transform, "txtRank"))
        {
            m_labelRank.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelScore, transform, "txtScore"))
        {
            m_labelScore.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelCorpName, transform, "txtCorpName"))
        {
            m_labelCorpName.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelUserName, transform, "txtUserName", false))
        {
            m_labelUserName.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelKills, transform, "txtKills", false))
        {
            m_labelKills.text = string.Empty;
        }
    }
}

public class CorpBattleScoreSubCorpResBossScoreCorpsCell : MonoBehaviour
{
    private UILabel m_labelRank;
    private UILabel m_labelCorpName;
    private UILabel m_labelScore;

    private bool m_bCreateUI;

    private void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    /// <summary>
    /// Unlike the player cells, there is no optional label here, so all three paths must exist
    /// under the row.
    /// </summary>
    public void SetData(int nRank, int nScore, string strCorpName)
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        string rankColor = GetRankColor(nRank);

        m_labelRank.text = Utils.FormatString(rankColor, nRank);
        m_labelScore.text = Utils.FormatString(rankColor, nScore);
        m_labelCorpName.text = Utils.FormatString(rankColor, strCorpName);
    }

    /// <summary>
    /// Uses the same mapping as the player cells, with ranks 1 to 3 ascending, so corps and players
    /// with equal ranks share a color.
    /// </summary>
    private string GetRankColor(int nRank)
    {
        if (nRank == 1)
        {
            return "[ffa800]";
        }
        else if (nRank == 2)
        {
            return "[aa65ff]";
        }
        else if (nRank == 3)
        {
            return "[00a2ff]";
        }
        return "[5fd1ff]";
    }

    private void CreateUI()
    {
        m_bCreateUI = true;
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelRank, transform, "txtRank"))
        {
            m_labelRank.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelScore, transform, "txtScore"))
        {
            m_labelScore.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelCorpName, transform, "txtCorpName"))
        {
            m_labelCorpName.text = string.Empty;
        }
    }
}

public class CorpBattleScoreSubCorpResBossScorePlayerCell : MonoBehaviour
{
    private UILabel m_labelRank;
    private UILabel m_labelUserName;
    private UILabel m_labelCorpName;
    private UILabel m_labelScore;

    private bool m_bCreateUI;

    private void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    /// <summary>
    /// The page's OnInitializeItem calls this once per visible row with the values of one ranking
    /// entry.
    /// </summary>
    public void SetData(int nRank, int nScore, string strCorpName, string strUserName)
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        string rankColor = GetRankColor(nRank);

        m_labelRank.text = Utils.FormatString(rankColor, nRank);
        m_labelScore.text = Utils.FormatString(rankColor, nScore);
        m_labelCorpName.text = Utils.FormatString(rankColor, strCorpName);

        if (m_labelUserName != null)
        {
            m_labelUserName.text = Utils.FormatString(rankColor, strUserName);
        }
    }

    private string GetRankColor(int nRank)
    {
        if (nRank == 1)
        {
            return "[ffa800]";
        }
        else if (nRank == 2)
        {
            return "[aa65ff]";
        }
        else if (nRank == 3)
        {
            return "[00a2ff]";
        }
        return "[5fd1ff]";
    }

    private void CreateUI()
    {
        m_bCreateUI = true;

        if (Utils.AttachComponentByPath<UILabel>(ref m_labelRank, transform, "txtRank"))
        {
            m_labelRank.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelScore, transform, "txtScore"))
        {
            m_labelScore.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelCorpName, transform, "txtCorpName"))
        {
            m_labelCorpName.text = string.Empty;
        }
        // Passing false makes this lookup optional, and SetData skips the user-name label when it
        // is absent.
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelUserName, transform, "txtUserName", false))
        {
            m_labelUserName.text = string.Empty;
        }
    }
}
