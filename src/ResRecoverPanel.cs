/*
 * Lists resources the player can recover, in a perfect or a normal mode picked by two tab buttons.
 * The data comes from CData.active.GetBackAwardList and is shown through a wrapping scroll view
 * that reuses a small set of row cells. Each cell is filled in OnInitializeItem from
 * m_lstAwardData and the current mode. InitPanel or a tab click resets the list to the top. The
 * strActUserGetBackAwardInfoSync event reloads the data and, as its first parameter says, either
 * resets the list or only refreshes the visible cells. CreateUI runs once, guarded by
 * m_isCreateUI, from whichever of Awake or InitPanel comes first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源找回界面
/// </summary>
public class ResRecoverPanel : MonoBehaviour 
{
    ExButton m_btnPerfect = null;
    UILabel m_labelPerfect = null;
    GameObject m_goSelectPerfect = null;
    ExButton m_btnNormal = null;
    UILabel m_labelNormal = null;
    GameObject m_goSelectNormal = null;
    UIScrollView m_scAwardList = null;
    GameObject m_goAwardCell = null;
    ScrollViewWrapContent m_scWrap = null;

    bool m_isCreateUI = false;
    /// <summary>
    /// item列表
    /// </summary>
    List<ResRecoverSubCellItem> m_cellList = new List<ResRecoverSubCellItem>();

    /// <summary>
    /// 完美/正常返回
    /// </summary>
    bool m_isPerfectModel = true;

    /// <summary>
    /// 可领取奖励的列表
    /// </summary>
    List<CBackAwardUnitData> m_lstAwardData = new List<CBackAwardUnitData>();
    /// <summary>
    /// The row height, used both when creating the cells and when setting their spacing.
    /// </summary>
    int nHeight = 125;
    #region 系统方法
    //一般用于初始化爱哦，及数据的有效性判断
    void Awake()
    {
        if (!m_isCreateUI)
        {
            this.CreateUI();
        }
        //查看找回界面返回信息
        EventDispatcher.GameWorld.Regist("strActUserGetBackAwardInfoSync", OnBackAwardInfoSyncEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strActUserGetBackAwardInfoSync", OnBackAwardInfoSyncEvent);
    }

    #endregion

    #region 功能函数

    /// <summary>
    /// 显示面板
    /// </summary>
    public void ShowPanel()
    {
        gameObject.SetActive(true);
    }
    /// <summary>
    /// 隐藏面板
    /// </summary>
    public void HidePanel()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 初始化面板
    /// </summary>
    public void InitPanel()
    {
        if (!m_isCreateUI)
        {
            this.CreateUI();
        }
        // The panel always opens in perfect mode with the list reset.
        this.OnBtnPerfectClickEvent();
    }

    /// <summary>
    /// 更新状态，isReset表示是否重置列表位置
    /// </summary>
    void UpdateState(bool isReset = true)
    {
        // The same list serves both modes. The mode only changes how each cell looks up its config
        // in OnInitializeItem.
        m_lstAwardData = CData.active.GetBackAwardList();
        this.InitScrollViewWrapInfo(isReset);
    }

    #endregion

    #region 事件回调

    /// <summary>
    /// 返回数据回调
    /// </summary>
    object OnBackAwardInfoSyncEvent(params object[] objs)
    {
        // True resets the scroll position and row range; false keeps the position and redraws the
        // cells in place.
        bool isRef = EventDispatcher.GetParamValue<bool>(0, objs);
        this.UpdateState(isRef);
        return null;
    }

    #endregion

    #region 回调函数

    /// <summary>
    /// 创建UI
    /// </summary>
    void CreateUI()
    {
        m_isCreateUI = true;
        Utils.AttachComponentByPath<ExButton>(ref m_btnPerfect, this.transform, "TopBtnList/BtnPerfect");
        Utils.AttachComponentByPath<UILabel>(ref m_labelPerfect, this.transform, "TopBtnList/BtnPerfect/Label");
        Utils.AttachGameObjectByPath(ref m_goSelectPerfect, this.transform, "TopBtnList/BtnPerfect/select");
        Utils.AttachComponentByPath<ExButton>(ref m_btnNormal, this.transform, "TopBtnList/BtnNormal");
        Utils.AttachComponentByPath<UILabel>(ref m_labelNormal, this.transform, "TopBtnList/BtnNormal/Label");
        Utils.AttachGameObjectByPath(ref m_goSelectNormal, this.transform, "TopBtnList/BtnNormal/select");
        Utils.AttachComponentByPath<UIScrollView>(ref m_scAwardList, this.transform, "AwardInfoPage/RankAwardInfoScrollView");
        Utils.AttachComponentByPath<ScrollViewWrapContent>(ref m_scWrap, this.transform, "AwardInfoPage/RankAwardInfoScrollView/GameObject");
        Utils.AttachGameObjectByPath(ref m_goAwardCell, this.transform, "AwardInfoPage/AwardItemCell");

        m_btnPerfect.onClick.Add(new EventDelegate(this.OnBtnPerfectClickEvent));
        m_btnNormal.onClick.Add(new EventDelegate(this.OnBtnNormalClickEvent));

        m_scWrap.onInitializeItem = this.OnInitializeItem;
        //为了一屏显示不用如此多
        m_cellList = m_scWrap.InitChilds<ResRecoverSubCellItem>(m_goAwardCell, 1, 7, 0, nHeight);
        m_scWrap.InitWrapInfo(nHeight, string.Empty);//125为cell的高度
        // The template itself is hidden, so only the created cells appear.
        Utils.SetActiveSafety(m_goAwardCell, false);
    }

    /// <summary>
    /// 完美点击事件回调
    /// </summary>
    void OnBtnPerfectClickEvent()
    {
        m_isPerfectModel = true;
        this.UpdateButtonState();
        this.UpdateState(true);
    }
    /// <summary>
    /// 正常点击事件回调
    /// </summary>
    void OnBtnNormalClickEvent()
    {
        m_isPerfectModel = false;
        this.UpdateButtonState();
        this.UpdateState(true);
    }

    /// <summary>
    /// 更新找回按钮的状态
    /// </summary>
    void UpdateButtonState()
    {
        //因为初始化进来的时候，m_isPerfectModel为true，所以按钮的状态和此变量应该是反的
        m_labelPerfect.color = m_isPerfectModel ? CommonDefine.COL_FONT_NORMAL : CommonDefine.COL_FONT_TITLE;
        m_labelNormal.color = m_isPerfectModel ? CommonDefine.COL_FONT_TITLE : CommonDefine.COL_FONT_NORMAL;
        Utils.SetActiveSafety(m_goSelectPerfect, m_isPerfectModel);
        Utils.SetActiveSafety(m_goSelectNormal, !m_isPerfectModel);
    }

    /// <summary>
    /// 初始化ScrollView
    /// </summary>
    void InitScrollViewWrapInfo(bool isReset)
    {
        if (isReset)
        {
            //点击时重置偏移位置
            SpringPanel sp = m_scAwardList.GetComponent<SpringPanel>();
            if (sp != null)
            {
                // A running spring would keep moving the list after the reset, so it is removed
                // first.
                Destroy(sp);
            }
            // Position and clip offset are zeroed together so the view shows the first rows again.
            m_scAwardList.transform.localPosition = Vector3.zero;
            UIPanel panel = m_scAwardList.GetComponent<UIPanel>();
            if (panel != null)
            {
                panel.clipOffset = Vector2.zero;
            }
            //初始化列表数
            m_scWrap.minIndex = 0;
            // The range covers the whole list. Any cell whose index reaches past the data is
            // hidden by OnInitializeItem.
            m_scWrap.maxIndex = m_lstAwardData.Count;
            m_scWrap.SortBasedOnScrollMovement();
        }
        else
        {
            // Keeps the current scroll position and only refills the cells.
            m_scWrap.UpdateCellData(false);
        }
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {        
        if (go == null)
        {
            return;
        }

        go.SetActive(true);

        // A negative index leaves the row active but unfilled.
        if (realIndex < 0)
        {
            return;
        }
        int dataIndex = realIndex;
        // Each row holds one cell, a child named "0", so the loop runs once.
        for (int i = 0; i < 1; i++)
        {
            Transform trans = go.transform.FindChild("" + i);
            if (trans == null)
            {
                break;
            }
            ResRecoverSubCellItem cell = trans.GetComponent<ResRecoverSubCellItem>();
            if (cell == null)
            {
                break;
            }
            cell.gameObject.SetActive(true);
            if (dataIndex < m_lstAwardData.Count && dataIndex >= 0)
            {
                // With 5 entries, realIndex 5 falls outside the range and hides both the cell and
                // its row.
                cell.SetData(m_lstAwardData[dataIndex].nFunOpenID, m_lstAwardData[dataIndex].nLastTimes, m_isPerfectModel);
            }
            else
            {
                cell.gameObject.SetActive(false);
                if (i == 0)
                {
                    go.SetActive(false);
                }
                break;
            }
        }
    }
    #endregion
}
