/*
 * Shows a popup list of corps invitations, where each row has decline and join buttons. The panel
 * refreshes from CData.corps.GetCorpInviteList when the UI-loaded event carries this panel's ID or
 * when the invite sync event fires. It then resets the scroll view and lets the wrap content fill
 * a pool of reused rows through OnInitializeItem. Each row keeps the invitation it was last given,
 * and its buttons pass that invitation's fields to CData.corps. Closing through the button or the
 * background mask pops the panel through CUIManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorpInvitePanel : MonoBehaviour
{
    /// <summary>
    /// Passed to both InitChilds and InitWrapInfo, so the row spacing and the wrap stepping stay in
    /// step.
    /// </summary>
    private const int CELL_HEIGHT = 90;

    private GameObject m_goMask;
    private ExButton m_btnClose;
    private UIScrollView m_scInfoList;
    private GameObject m_goInfoCell;
    private ScrollViewWrapContent m_scWrap;
    private ExButton m_btnCancelOneKey;
    private bool m_bCreateUI;
    private List<CorpInviteSubInfoCell> m_lstCells = new List<CorpInviteSubInfoCell>();
    private List<CCorpInviteInfoData> m_lstDisplay = new List<CCorpInviteInfoData>();

    private void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        // LoadUIComplete is raised with a resource ID, and the handler refreshes only when that ID
        // matches this panel's.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("strCorpInviteSync", OnInviteSyncEvent);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpInviteSync", OnInviteSyncEvent);
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nResID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nResID == CUIIDDefine.UI_CORP_INVITE_pANEL)
        {
            UpdateUI();
        }
        return null;
    }

    private object OnInviteSyncEvent(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    private void UpdateUI()
    {
        // The list is taken as returned. Its Count alone decides how many rows the wrap fills, and
        // no empty-state tip is shown here.
        m_lstDisplay = CData.corps.GetCorpInviteList();
        InitScrollViewWrapInfo();
    }

    /// <summary>
    /// Each widget is looked up only while its field is null, so a repeated call skips lookups that
    /// already succeeded and does not add the click handlers twice.
    /// </summary>
    private void CreateUI()
    {
        if (m_goMask == null)
        {
            m_goMask = transform.FindChild("BGPanel/bgMask").gameObject;
            UIEventListener.Get(m_goMask).onClick = OnHiddenPanelEvent;
        }

        if (m_btnClose == null)
        {
            m_btnClose = transform.FindChild("PanelMain/sprTitle/btnClose").GetComponent<ExButton>();
            m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClickEvent));
        }

        if (m_scInfoList == null)
        {
            m_scInfoList = transform.FindChild("PanelMain/InviteList/Scroll View").GetComponent<UIScrollView>();
        }

        if (m_goInfoCell == null)
        {
            m_goInfoCell = transform.FindChild("PanelMain/InviteList/MessageCell").gameObject;
            // The template row is hidden before the pool is built, so only the rows made from it
            // can show.
            m_goInfoCell.SetActive(false);
        }

        if (m_scWrap == null)
        {
            m_scWrap = transform.FindChild("PanelMain/InviteList/Scroll View/GameObject").GetComponent<ScrollViewWrapContent>();
            m_scWrap.onInitializeItem = OnInitializeItem;
            m_lstCells = m_scWrap.InitChilds<CorpInviteSubInfoCell>(m_goInfoCell, 1, 8, 0, CELL_HEIGHT, false);
            m_scWrap.InitWrapInfo(CELL_HEIGHT, string.Empty);
        }

        if (m_btnCancelOneKey == null)
        {
            m_btnCancelOneKey = transform.FindChild("PanelMain/BtnCancelOneKey").GetComponent<ExButton>();
            m_btnCancelOneKey.onClick.Add(new EventDelegate(OnBtnCancelOneKeyClickEvent));
        }
    }

    /// <summary>
    /// The clear-all button only calls CData.corps. The rows change only when UpdateUI next runs.
    /// </summary>
    private void OnBtnCancelOneKeyClickEvent()
    {
        CData.corps.ClearCorpInviteInfo();
    }

    /// <summary>
    /// A click on the background mask takes the same path as the close button.
    /// </summary>
    private void OnHiddenPanelEvent(GameObject go)
    {
        OnBtnCloseClickEvent();
    }

    private void OnBtnCloseClickEvent()
    {
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }

    /// <summary>
    /// Uses the same reset as the rank page: it stops the spring, zeroes the position and clip
    /// offset, then sets the index range 0 to Count and re-sorts.
    /// </summary>
    private void InitScrollViewWrapInfo()
    {
        SpringPanel panel = m_scInfoList.GetComponent<SpringPanel>();
        if (panel != null)
        {
            Destroy(panel);
        }
        m_scInfoList.transform.localPosition = Vector3.zero;
        UIPanel tempPanel = m_scInfoList.GetComponent<UIPanel>();
        if (tempPanel != null)
        {
            tempPanel.clipOffset = Vector2.zero;
        }

        m_scWrap.minIndex = 0;
        m_scWrap.maxIndex = m_lstDisplay.Count;
        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Rows are reused as the list scrolls. An index outside the list clears the cell before hiding
    /// it, so a row shown again later starts with empty labels and hidden buttons.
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
            for (int i = 0; i < 1; ++i)
            {
                int tmpCell = tmpIndex + i;
                Transform trans = go.transform.FindChild(i.ToString());
                if (null != trans)
                {
                    CorpInviteSubInfoCell cell = trans.GetComponent<CorpInviteSubInfoCell>();
                    if (null != cell)
                    {
                        cell.gameObject.SetActive(true);
                        if (tmpCell < m_lstDisplay.Count && tmpCell >= 0)
                        {
                            cell.SetData(m_lstDisplay[tmpCell]);
                        }
                        else
                        {
                            cell.ClearDisplay();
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


public class CorpInviteSubInfoCell : MonoBehaviour
{
    private UILabel m_labelUserName;
    private UILabel m_labelCorpName;
    private UILabel m_labelCorpLevel;
    private UITexture m_imgCorpFace;
    private ExButton m_btnCancel;
    private ExButton m_btnJoin;

    /// <summary>
    /// The invitation last passed to SetData, read by both button handlers. ClearDisplay does not
    /// reset it but hides the buttons that read it.
    /// </summary>
    private CCorpInviteInfoData m_saveData = null;

    private bool m_bCreateUI;
    private void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    public void SetData(CCorpInviteInfoData unitData)
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        m_saveData = unitData;
        // A null entry is shown as an empty row with its buttons hidden rather than being skipped.
        if(m_saveData != null)
        {
            m_labelUserName.text = CConfig.CString.FormatStr("corp_invite_name", m_saveData.strUserName);
            m_labelCorpName.text = m_saveData.strCorpName;
            m_labelCorpLevel.text = CConfig.CString.FormatStr("comm_level_en", m_saveData.nCorpLev);
            // The corps icon is loaded by nCorpFlag into the texture. ClearDisplay leaves that
            // texture as it is.
            CResManager.singleton.LoadSpecialCorpIconUIRes(m_imgCorpFace, m_saveData.nCorpFlag);

            Utils.SetActiveSafety(m_btnCancel, true);
            Utils.SetActiveSafety(m_btnJoin, true);
        }
        else
        {
            ClearDisplay();
        }
    }

    public void ClearDisplay()
    {
         if (!m_bCreateUI)
        {
            CreateUI();
        }

        m_labelUserName.text = string.Empty;
        m_labelCorpName.text = string.Empty;
        m_labelCorpLevel.text = string.Empty;
        Utils.SetActiveSafety(m_btnCancel, false);
        Utils.SetActiveSafety(m_btnJoin, false);
    }

    private void CreateUI()
    {
        m_bCreateUI = true;
        
        if(Utils.AttachComponentByPath<UILabel>(ref m_labelUserName, transform, "txtUserName"))
        {
            m_labelUserName.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelCorpName, transform, "txtCorpName"))
        {
            m_labelCorpName.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelCorpLevel, transform, "txtCorpLevel"))
        {
            m_labelCorpLevel.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UITexture>(ref m_imgCorpFace, transform, "imgCorpFace"))
        {
            m_imgCorpFace.mainTexture = null;
        }
        // Both buttons start hidden. Only a SetData call with non-null data shows them.
        if (Utils.AttachComponentByPath<ExButton>(ref m_btnCancel, transform, "BtnCancel"))
        {
            m_btnCancel.onClick.Add(new EventDelegate(OnBtnCancelClickEvent));
            Utils.SetActiveSafety(m_btnCancel, false);
        }
        if (Utils.AttachComponentByPath<ExButton>(ref m_btnJoin, transform, "BtnJoin"))
        {
            m_btnJoin.onClick.Add(new EventDelegate(OnBtnJoinClickEvent));
            Utils.SetActiveSafety(m_btnJoin, false);
        }
    }

    private void OnBtnCancelClickEvent()
    {
        if (m_saveData != null)
        {
            // The invitation is identified by the inviting user's name together with the corps ID.
            CData.corps.RemoveCorpInviteInfo(m_saveData.strUserName, m_saveData.nCorpID);
        }
    }

    private void OnBtnJoinClickEvent()
    {
        // A join reply is sent only when CData.playerInfo.nCorpsID is 0. Otherwise the click does
        // nothing.
        if (m_saveData != null && CData.playerInfo.nCorpsID == 0)
        {
            CData.corps.ReplyCorpsInviteInfo(m_saveData.nCorpID);
        }
    }
}
