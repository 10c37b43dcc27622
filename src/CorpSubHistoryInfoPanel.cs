/*
 * Shows the corps history log as a vertical stack of day cells cloned from a hidden template.
 * Opening the dialog sends a query for the player's corps, and the answer arrives as the
 * strCorpQueryLogs event, which rebuilds every cell from CData.corps.GetSortLogs and lays them
 * out. The strCorpLogChangePos event re-runs only the layout, and both handlers are unregistered
 * with the same delegates when the dialog is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CorpSubHistoryInfoPanel : CBaseDialogPanel {
    private UIScrollView scrollView;
    private GameObject goHistoryCell;

    private List<CorpHistoryDayDetail> logList = new List<CorpHistoryDayDetail>();

    protected override void OnDialogAwake() {
        this.m_nPanelID = (int)EPanelID.CorpHistoryInfo;
        base.OnDialogAwake();

        scrollView = m_goPanel.transform
            .FindChild("Scroll View").GetComponent<UIScrollView>();
        goHistoryCell = scrollView.transform.FindChild("HistoryCell").gameObject;
        goHistoryCell.gameObject.SetActive(false);

        EventDispatcher.GameWorld.Regist("strCorpQueryLogs", OnGetCorpLogsEvennt);
        EventDispatcher.GameWorld.Regist("strCorpLogChangePos", OnChangeCorpLogsPosEvennt);
    }

    protected override void OnDialogDestroy() {
        base.OnDialogDestroy();
        EventDispatcher.GameWorld.UnRegist("strCorpQueryLogs", OnGetCorpLogsEvennt);
        EventDispatcher.GameWorld.UnRegist("strCorpLogChangePos", OnChangeCorpLogsPosEvennt);
    }

    protected override void OnDialogLoadUIComplete() {
        CData.corps.QueryCorpHistoryLogs(CData.playerInfo.nCorpsID);
        
    }

    private object OnGetCorpLogsEvennt(params object[] objs) {
        var sortLog = CData.corps.GetSortLogs();

        // Cells made by an earlier answer are destroyed before the list is cleared.
        foreach (var oldCell in logList) {
            if (oldCell != null) {
                GameObject.Destroy(oldCell.gameObject);
            }
        }
        logList.Clear();

        foreach (var item in sortLog) {
            CorpHistoryDayDetail detailCell = NGUITools.AddChild(scrollView.gameObject, goHistoryCell).GetComponent<CorpHistoryDayDetail>();
            if (detailCell != null) {
                // Each clone starts at the template position, and UpdateLogPosition moves it to
                // its slot after the loop.
                detailCell.transform.localPosition = goHistoryCell.transform.localPosition;
                detailCell.gameObject.SetActive(true);
                detailCell.SetData(item.Value);

                logList.Add(detailCell);
            }
        }

        UpdateLogPosition();

        return null;
    }

    private object OnChangeCorpLogsPosEvennt(params object[] objs) {
        UpdateLogPosition();
        return null;
    }

    /// <summary>
    /// Stacks cells downward from the template's position by each cell's own objHeight; e.g.
    /// heights 80 and 60 put the first cell at the start, the second 80 below it and a third 140
    /// below it.
    /// </summary>
    private void UpdateLogPosition() {
        Vector3 startPos = goHistoryCell.transform.localPosition;
        int y = 0;
        for (int i = 0; i < logList.Count; i++) {
            logList[i].transform.localPosition = startPos + new Vector3(0, y, 0);

            y -= logList[i].objHeight;
        }
    }
}
