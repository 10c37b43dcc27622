/*
 * Lays out one cell per title class in a scrolling two-column list, highlights the player's
 * current class and scrolls so it sits near the view. UpdateDisplay resets a layout cursor, walks
 * every class type from config and asks GetCell for the next pooled or newly cloned cell, which
 * places it and advances the cursor. After the walk, MoveToMyCell springs the scroll view toward
 * the player's cell. Cells and background tiles are kept between calls and reused by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitleViewList : MonoBehaviour
{
    //////////////////////////////////////////////////////////////////////////

    //gui
    private UIScrollView m_scPeerageList;
    private GameObject m_goCellLayer;
    private GameObject m_goBGLayer;
    private GameObject m_goPeerageCell;
    private GameObject m_goBGCell;

    //data
    private List<TitleViewListCell> m_cellList = new List<TitleViewListCell>();
    private int nowIndex;
    /// <summary>
    /// Cells alternate between these two x positions and step up nHeight per cell, so a pair of
    /// cells spans nBGHeight.
    /// </summary>
    private int xLeft = -45, xRight = 55;
    private int nHeight = 110;
    private int nBGHeight = 220;
    private int xNow, yNow;
    private int yBaseAdd = -60;
    private int nMyIndex;
    private int nMaxIndex;

    //////////////////////////////////////////////////////////////////////////
    void Awake()
    {
        CreateUI();
    }

    public void UpdateDisplay(bool isReset = true)
    {
        ResetDisplayObject(isReset);
        CPeerageTypeUnitConfig nowConfg = CConfig.PeerageType.GetPeerageUnitConfig(CData.playerInfo.nTitle);
        nMyIndex = 0;
        nMaxIndex = 0;
        List<int> list = CConfig.PeerageType.GetPeerageAllClassTypeList();
        for (int i = 0; i < list.Count; i++)
        {
            nMaxIndex = list.Count;
            List<CPeerageTypeUnitConfig> configList = CConfig.PeerageType.GetClassConfigsByType(list[i]);
            if (configList.Count > 0)
            {
                TitleViewListCell cell = GetCell();
                if (nowConfg != null && nowConfg.peerageType == list[i])
                {
                    // nMyIndex is the position in the class list, which also counts classes that
                    // had no configs and so got no cell.
                    nMyIndex = i;
                    cell.SetData(list[i], true);
                    cell.showLight = true;
                }
                else
                {
                    cell.SetData(list[i]);
                    cell.showLight = false;
                }
            }
        }

        MoveToMyCell(nMyIndex);
    }

    private void MoveToMyCell(int nMyIndex)
    {
        // Clamps the target row to between 2 and nMaxIndex - 2: with 8 classes, index 0 becomes 2,
        // 4 stays 4 and 7 becomes 6, and index 4 gives y = -60 - 4 * 110 = -500.
        int nPos = nMyIndex < 2 ? 2 : nMyIndex > (nMaxIndex - 2) ? nMaxIndex - 2 : nMyIndex;
        int stY = -60;
        int nPosY = stY - nPos * nHeight;

        SpringPanel spring = m_scPeerageList.GetComponent<SpringPanel>();
        if (spring == null)
        {
            spring = m_scPeerageList.gameObject.AddComponent<SpringPanel>();
            // Only a spring added here gets the callback that removes it when done, so the next
            // call adds a fresh one.
            spring.onFinished = OnSpringPanelFinished;
        }

        spring.target = new Vector3(m_scPeerageList.transform.localPosition.x, nPosY, 0);
    }

    private void OnSpringPanelFinished()
    {
        SpringPanel spring = m_scPeerageList.GetComponent<SpringPanel>();
        if (spring != null)
        {
            Destroy(spring);
        }
    }
    

    public bool IsLeftSelect()
    {
        return nMyIndex % 2 == 1;
    }
    //////////////////////////////////////////////////////////////////////////
    private void CreateUI()
    {
        if (m_scPeerageList == null)
            m_scPeerageList = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        if (m_goCellLayer == null)
            m_goCellLayer = transform.FindChild("Scroll View/CellLayer").gameObject;
        if (m_goBGLayer == null)
            m_goBGLayer = transform.FindChild("Scroll View/BGLayer").gameObject;

        if (m_goPeerageCell == null)
        {
            m_goPeerageCell = transform.FindChild("Scroll View/CellLayer/PeerageCell").gameObject;
            m_goPeerageCell.SetActive(false);
        }

        if (m_goBGCell == null)
        {
            m_goBGCell = transform.FindChild("Scroll View/BGLayer/ImageCell").gameObject;
            m_goBGCell.SetActive(false);
        }
    }

    private void ResetDisplayObject(bool isReset)
    {
        Vector3 pos = m_goPeerageCell.transform.localPosition;
        xNow = xLeft;
        // The first cell sits 110 - 60 = 50 above the template's y.
        yNow = (int)pos.y + nHeight + yBaseAdd;
        nowIndex = 0;
        // Without a reset the cursor restarts, but old cells keep their positions and visibility
        // until GetCell reaches them again; cells past the new count stay as they were.
        if (isReset)
        {
            if (m_scPeerageList != null)
                m_scPeerageList.ResetPosition();
            
            for (int i = 0; i < m_cellList.Count; i++)
            {
                m_cellList[i].showLight = false;
                m_cellList[i].gameObject.SetActive(false);
                m_cellList[i].transform.localPosition = pos;
            }
        }
    }

    private TitleViewListCell GetCell()
    {
        TitleViewListCell cell;
        // Reuses the pooled cell at the cursor; otherwise it clones the hidden template under the
        // cell layer.
        if (m_cellList.Count > nowIndex)
        {
            cell = m_cellList[nowIndex];
        }
        else
        {
            cell = NGUITools.AddChild(m_goCellLayer, m_goPeerageCell).GetComponent<TitleViewListCell>();
            cell.gameObject.name = "TitleCell_" + nowIndex;
            m_cellList.Add(cell);

            // A background tile is cloned with every odd-indexed new cell, so there is one per
            // pair: cell 1 puts it at the template's y, and cell 3 puts it 220 above.
            if (nowIndex % 2 == 1)
            {
                GameObject obj = NGUITools.AddChild(m_goBGLayer, m_goBGCell).gameObject;
                obj.SetActive(true);
                obj.transform.localPosition = m_goBGCell.transform.localPosition + new Vector3(0, (nowIndex / 2) * nBGHeight, 0);
            }
        }

        nowIndex += 1;

        if (cell != null)
        {
            cell.transform.localPosition = new Vector3(xNow, yNow, 0);
            cell.gameObject.SetActive(true);
            // nowIndex is already advanced, so after cell 0 the cursor moves right and after cell
            // 1 it moves left; cells 0, 2 and 4 sit left and cells 1, 3 and 5 sit right.
            xNow = nowIndex % 2 == 0 ? xLeft : xRight;
            yNow += nHeight;
        }

        return cell;
    }
}
