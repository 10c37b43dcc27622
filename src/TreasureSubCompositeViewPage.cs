/*
 * Shows a help overlay listing the items that a given target quality can yield. Show looks up the
 * compose config for that quality, reads the luck-draw entries of its nLuckDrawType, and keeps
 * every positive item type ID for display. The IDs are shown two per row through a pooled wrap
 * list, with OnInitializeItem mapping each row back to two data indices, and clicking the mask
 * hides the page.
 */
using System.Collections.Generic;
using UnityEngine;

//宝物合成炉界面
public class TreasureSubCompositeViewPage : MonoBehaviour
{
    //-------------------------------------------
    private GameObject m_goMask;                //遮罩    

    private UIScrollView m_scHelpList;          //帮助列表ScrollView

    private GameObject m_goHelpCell;            //帮助列表Cell

    private ScrollViewWrapContent m_scWrap;     //帮助列表WrapContent

    /// <summary>
    /// Pooled row cells, created once in CreateUI, each holding two item slots named "0" and "1".
    /// </summary>
    private List<TreasureCompositeViewCell> m_lstCell = new List<TreasureCompositeViewCell>();    //帮助列表的所有Cell

    //-------------------------------------------
    private List<int> m_lstDisplay = new List<int>();   //帮助列表的显示数据

    //-------------------------------------------
    private void Awake()
    {
        CreateUI();
    }
    //-------------------------------------------
    /// <summary>
    /// 显示页面
    /// </summary>
    public void Show(int nQuality)
    {
        gameObject.SetActive(true);

        // The scroll position is reset and then shifted 25 units on y before the data is rebuilt.
        m_scHelpList.ResetPosition();
        m_scHelpList.MoveRelative(new Vector3(0, 25, 0));

        CTreasureComposeUnitConfig cfg = CConfig.TreasureCompose.GetConfigByQuality(nQuality);

        // An unknown quality leaves the list and row range from the previous Show untouched.
        if (cfg != null)
        {
            m_lstDisplay.Clear();
            List<CLuckyDrawUnitConfig> lstLuackyDraw = CConfig.LuckDraw.GetLuckDrawByType(cfg.nLuckDrawType);
            for (int i = 0; i < lstLuackyDraw.Count; i++)
            {
                // Entries with an item type ID of 0 or less are skipped.
                if (lstLuackyDraw[i].nItemTypeID > 0)
                {
                    m_lstDisplay.Add(lstLuackyDraw[i].nItemTypeID);
                }
            }

            InitScrollViewWrapInfo();
        }
    }
    /// <summary>
    /// 隐藏页面
    /// </summary>
    public void Hidden()
    {
        gameObject.SetActive(false);
    }
    //-------------------------------------------
    /// <summary>
    /// 创建UI
    /// </summary>
    private void CreateUI()
    {
        if(m_goMask == null)
        {
            m_goMask = transform.FindChild("MaskPanel/sprMask").gameObject;
            UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
        }

        if (m_scHelpList == null)
        {
            m_scHelpList = transform.FindChild("InfoObject/TreasureList/Scroll View").GetComponent<UIScrollView>();
        }

        if (m_goHelpCell == null)
        {
            m_goHelpCell = transform.FindChild("InfoObject/TreasureList/Scroll View/TreasureCell").gameObject;
            m_goHelpCell.SetActive(false);
        }

        if (m_scWrap == null)
        {
            m_scWrap = transform.FindChild("InfoObject/TreasureList/Scroll View/GameObject").GetComponent<ScrollViewWrapContent>();
            m_scWrap.onInitializeItem = OnInitializeItem;
        }

        // Cells are created only once; later calls skip this block because m_lstCell is already
        // filled.
        if (m_lstCell.Count == 0 && m_scWrap != null && m_goHelpCell != null)
        {
            m_lstCell = m_scWrap.InitChilds<TreasureCompositeViewCell>(m_goHelpCell, 2, 5,160,160, false);
            m_scWrap.InitWrapInfo(165, string.Empty);
            m_goHelpCell.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击遮罩关闭界面
    /// </summary>
    /// <param name="go"></param>
    private void OnClickMaskEvent(GameObject go)
    {
        Hidden();
    }

    /// <summary>
    /// 重置帮助列表的Wrap信息
    /// </summary>
    private void InitScrollViewWrapInfo()
    {
        SpringPanel comp = m_scHelpList.GetComponent<SpringPanel>();

        if (comp != null)
        {
            GameObject.Destroy(comp);
        }

        // Both the transform position and the clip offset are zeroed, so the list starts at its
        // first row.
        m_scHelpList.transform.localPosition = Vector3.zero;
        UIPanel panel = m_scHelpList.GetComponent<UIPanel>();

        if (panel != null)
        {
            panel.clipOffset = new Vector2(0, 0);
        }

        m_scWrap.minIndex = 0;
        // The row count is the item count divided by two, rounded up; for example, 5 items give 2
        // + 1 = 3 rows.
        m_scWrap.maxIndex = m_lstDisplay.Count / 2;
        if (m_lstDisplay.Count % 2 > 0)
        {
            m_scWrap.maxIndex += 1;
        }

        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// 刷新列表项数据
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);

            if (realIndex < 0)
            {
                return;
            }

            // Row r holds items 2r and 2r + 1, and index % 2 picks child "0" or "1"; for example,
            // row 2 maps items 4 and 5.
            int globalIndex = realIndex * 2;

            for (int i = 0; i < 2; ++i)
            {
                int index = globalIndex + i;

                Transform child = go.transform.FindChild((index % 2).ToString());

                if (child != null)
                {
                    TreasureCompositeViewCell Cell = child.GetComponent<TreasureCompositeViewCell>();

                    if (null != Cell)
                    {
                        Cell.gameObject.SetActive(true);

                        if (index < m_lstDisplay.Count && index >= 0)
                        {
                            Cell.gameObject.SetActive(true);
                            Cell.SetData(m_lstDisplay[index]);
                        }
                        else
                        {
                            // Past the end of the data the cell is cleared and hidden; the whole
                            // row is hidden only when its first cell is empty, so 5 items leave
                            // row 2 showing one cell.
                            Cell.ClearDisplay();
                            Cell.gameObject.SetActive(false);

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
