/*
 * Shows an overlay that lists every treasure compose config as rows in a scroll view. Rows are
 * cloned from a hidden template cell and kept in m_lstCell for reuse on later opens. Clicking the
 * mask hides the overlay.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureSubCompositeHelpPage : MonoBehaviour
{

    private GameObject m_goMask;
    private UIScrollView m_scHelpList;
    private GameObject m_goHelpCell;
    private List<TreasureCompositeHelpCell> m_lstCell = new List<TreasureCompositeHelpCell>();

    private int m_nowIndex = 0;
    /// <summary>
    /// Vertical spacing between rows in local units; GetCell offsets each row by this times its
    /// index.
    /// </summary>
    private int m_nHeight = 45;

    
    void Awake()
    {
        CreateUI();
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        // The scroll is reset before filling, then moved 25 units up.
        m_scHelpList.ResetPosition();
        m_scHelpList.MoveRelative(new Vector3(0, 25, 0));

        // Resetting the index makes GetCell reuse pooled cells from the first one onward.
        m_nowIndex = 0;
        List<CTreasureComposeUnitConfig> lstConfig = CConfig.TreasureCompose.GetAllConfig();
        for (int i = 0; i < lstConfig.Count; i++)
        {
            TreasureCompositeHelpCell cell = GetCell();
            cell.SetData(lstConfig[i]);
        }
    }

    public void Hidden()
    {
        this.gameObject.SetActive(false);
    }

    private void CreateUI()
    {
        if (m_goMask == null)
        {
            m_goMask = this.transform.FindChild("MaskPanel/sprMask").gameObject;
            UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
        }
        if (m_scHelpList == null)
        {
            m_scHelpList = this.transform.FindChild("InfoObject/Scroll View").GetComponent<UIScrollView>();
        }
        if (m_goHelpCell == null)
        {
            m_goHelpCell = this.transform.FindChild("InfoObject/Scroll View/TxtCell").gameObject;
            m_goHelpCell.SetActive(false);
        }
    }

    private void OnClickMaskEvent(GameObject go)
    {
        Hidden();
    }

    /// <summary>
    /// Reuses the pooled cell at m_nowIndex, or clones the template under the scroll view and pools
    /// the clone. It then places the cell below the template by 45 times its index (index 2 sits 90
    /// units lower) and advances the index.
    /// </summary>
    private TreasureCompositeHelpCell GetCell()
    {
        TreasureCompositeHelpCell cell = null;
        if (m_lstCell.Count > m_nowIndex)
        {
            cell = m_lstCell[m_nowIndex];
        }
        else
        {
            cell = NGUITools.AddChild(m_scHelpList.gameObject, m_goHelpCell).GetComponent<TreasureCompositeHelpCell>();
            cell.gameObject.SetActive(true);
            m_lstCell.Add(cell);
        }
        if (cell != null)
        {
            cell.gameObject.SetActive(true);
            cell.transform.localPosition = m_goHelpCell.transform.localPosition - new Vector3(0, m_nHeight * m_nowIndex, 0);
        }
        m_nowIndex++;
        return cell;
    }
}
