/*
 * Lays out a vertical list of attribute-change rows inside a scroll view and reuses the row
 * objects between fills. SetData compares two attribute sets through CAttribData.CompAttribData,
 * clears the list with ResetAttribList, and then asks GetCell for one row per change. GetCell
 * hands out pooled rows in order and clones the hidden template row only when the pool runs out.
 * Rows start at the template's local position and step downward by the cell height, so
 * ResetAttribList must run before the first GetCell of each fill.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreasureAttribListObject : MonoBehaviour
{
    private UIScrollView m_scAttribList = null;
    private GameObject m_goAttribCell = null;

    /// <summary>
    /// Pool of created rows: it grows when a fill needs more rows than before and never shrinks,
    /// and rows left over from a longer fill are hidden.
    /// </summary>
    private List<TreasureAttribTextCell> m_attList = new List<TreasureAttribTextCell>();
    private int m_nCellHeight = 24;
    /// <summary>
    /// Index of the next pooled row that GetCell will hand out; xNow and yNow hold the position
    /// where that row is placed.
    /// </summary>
    int nowIndex = 0;
    int xNow = 0;
    int yNow = 0;
    //-----------------------------------------------------------
    void Awake()
    {
        CreateUI();
    }
    //-----------------------------------------------------------
    void CreateUI()
    {
        if (this.m_scAttribList == null)
        {
            this.m_scAttribList = transform.FindChild("AttScrollView").GetComponent<UIScrollView>();
        }

        if (this.m_goAttribCell == null)
        {
            this.m_goAttribCell = transform.FindChild("AttScrollView/attribCell").gameObject;
            this.m_goAttribCell.SetActive(false);
        }
    }
    //-----------------------------------------------------------
    public void SetData(CAttribUnitData nowAttribData, CAttribUnitData nextAttribData, bool bShowArrow = true, int nHeight = 24)
    {
        this.CreateUI();
        // With nHeight 24 and the template at y = 0, three changes put rows at y = 0, -24 and -48.
        m_nCellHeight = nHeight;
        List<CAttribChangeInfoData> attribChangeInfo = CAttribData.CompAttribData(nowAttribData, nextAttribData);

        ResetAttribList();

        for (int i = 0; i < attribChangeInfo.Count; i++)
        {
            TreasureAttribTextCell cell = GetCell();
            cell.SetData(attribChangeInfo[i], string.Empty, "[5fd1ff]", bShowArrow);
        }
        // The scroll view is hidden during the reset and shown again only after every row is
        // filled.
        m_scAttribList.gameObject.SetActive(true);
    }

    public bool dragFlag
    {
        set
        {
            CreateUI();
            m_scAttribList.disableDragIfFits = value;
        }
    }
    //-----------------------------------------------------------
    void ResetAttribList()
    {
        Vector3 v3 = m_goAttribCell.transform.localPosition;

        // The int casts drop any fractional part of the template coordinates.
        xNow = (int)v3.x;
        yNow = (int)v3.y;

        nowIndex = 0;
        m_scAttribList.gameObject.SetActive(false);
        m_scAttribList.ResetPosition();
        for (int i = 0; i < m_attList.Count; i++)
        {
            m_attList[i].SetData(null);
            m_attList[i].gameObject.SetActive(false);
            // Leftover rows are emptied, hidden and parked on the template position until a later
            // fill reuses them.
            m_attList[i].transform.localPosition = v3;
        }
    }
    //-----------------------------------------------------------
    TreasureAttribTextCell GetCell()
    {
        TreasureAttribTextCell cell;
        if (m_attList.Count > nowIndex)
            cell = m_attList[nowIndex];
        else
        {
            // The clone is parented under the scroll view object, and the template's inactive
            // state is overridden when the row is activated below.
            cell = NGUITools.AddChild(m_scAttribList.gameObject, m_goAttribCell).GetComponent<TreasureAttribTextCell>();
            m_attList.Add(cell);
        }
        nowIndex++;
        // Only a row with the component is positioned and shown, and only then does yNow move down
        // by one cell height.
        if (cell != null)
        {
            cell.transform.localPosition = new Vector3(xNow, yNow, 0f);
            cell.gameObject.SetActive(true);
            yNow = yNow - m_nCellHeight;
        }
        return cell;
    }
    //-----------------------------------------------------------
}
