/*
 * Lays out one cell per sprite of the first face atlas in pages of 9 columns by 5 rows, and pages
 * sit side by side. UpdateUI resets the list, hiding every pooled cell and moving it to the
 * origin. GetCell then hands out cells in order, cloning the hidden prefab only when the pool runs
 * short, and pooled cells left over stay hidden.
 */
using UnityEngine;
using System.Collections.Generic;
public class ChatPanelSubFace : MonoBehaviour 
{

	private GameObject scrollView;

	private GameObject cellPrefab;

    private List<ChatPanelSubFaceListItem> lstItem = new List<ChatPanelSubFaceListItem>();
    
    private int nowIndex = 0;

    /// <summary>
    /// Cell spacing: 60 units across and 48 down.
    /// </summary>
    private int nHeight = 48;
    private int nWidth = 60;
    private int xTop = 0;
    private int yTop = 0;

    private int DEFAULT_COLUMN_AMOUNT = 9;  											// 水平排列的道具数量
	private int DEFAULT_ROW_AMOUNT = 5;
    

	void Awake()
	{

		scrollView = transform.FindChild("FaceList").gameObject;
		cellPrefab = scrollView.transform.FindChild("FaceItem").gameObject;
        cellPrefab.SetActive(false);
        // The grid origin is the prefab's position shifted 10 units right.
        xTop = (int)cellPrefab.transform.localPosition.x+10;
        yTop = (int)cellPrefab.transform.localPosition.y;
	}
    

	//UpdateList
	private void UpdateList()
	{

        //重置列表
        ResetList();


        // An empty atlas array, or a null first atlas, leaves every cell hidden.
        if (CGlobalData.lstFaceAtlas.Length <= 0)
        {
            return;
        }
        UIAtlas faceAtlas = CGlobalData.lstFaceAtlas[0];
        if (null == faceAtlas)
        {
            return;
        }
        foreach (var item in faceAtlas.spriteList)
        {
            ChatPanelSubFaceListItem cell = this.GetCell();
            cell.SetData(item);
        }
	}

    //重置列表
    private void ResetList()
    {
        nowIndex = 0;
        UIScrollView m_scrollView = scrollView.GetComponent<UIScrollView>();
        if (m_scrollView)
            m_scrollView.ResetPosition();

        for (int i = 0; i < lstItem.Count; i++)
        {
            lstItem[i].gameObject.SetActive(false);
            lstItem[i].transform.localPosition = new Vector3(xTop, yTop, 0f);
        }
        
    }

    //创建GameObject
    ChatPanelSubFaceListItem GetCell()
    {
        ChatPanelSubFaceListItem cell = null;
        if (lstItem.Count > nowIndex)
        {
            cell = lstItem[nowIndex];
        }
        else
        {
            cell = NGUITools.AddChild(scrollView, cellPrefab).GetComponent<ChatPanelSubFaceListItem>();
            lstItem.Add(cell);
        }

        if (cell != null)
        {
            // Each page holds 45 cells. For nowIndex 50 the page is 1 and the slot is 5, so x =
            // xTop + 5*60 + 9*60 = xTop + 840 and y = yTop.
            int parentIndex = nowIndex / (DEFAULT_COLUMN_AMOUNT * DEFAULT_ROW_AMOUNT);
            int indexNum = nowIndex % (DEFAULT_COLUMN_AMOUNT * DEFAULT_ROW_AMOUNT);

            int offsetX = xTop + ((indexNum % DEFAULT_COLUMN_AMOUNT) * nWidth) + ((parentIndex * DEFAULT_COLUMN_AMOUNT) * nWidth);
            int offsetY = yTop - ((indexNum / DEFAULT_COLUMN_AMOUNT) * nHeight);
            cell.transform.localPosition = new Vector3(offsetX, offsetY, 0f);
            cell.gameObject.SetActive(true);
        }
        // Advances even when the cell is null, so the next cell still takes the following slot.
        nowIndex++;
        return cell;
    }


    //更新UI
    public void UpdateUI()
    {
        UpdateList();

    }
}
