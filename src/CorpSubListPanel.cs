/*
 * Lists corps for joining, reusing a pool of row cells cloned from a hidden template.
 * UpdateDisplay hides the pool and pulls every corps from CData.corps. It then hands one cell per
 * entry through GetCell, which places rows at a fixed pitch, and restores the previous selection
 * by corps ID or falls back to the first row. ChangeSelectItem records the chosen ID in
 * CGlobalData.nowSelectCorpID, which the join and cancel buttons read. The search, full-list and
 * join buttons send requests to CData.corps.
 */
using UnityEngine;
using System.Collections.Generic;

public class CorpSubListPanel : MonoBehaviour {
    private UIScrollView scrollView;
    private GameObject goCorpCell;

    //搜索
    private UIInput txtSearch;
    private ExButton btnSearch;
    //完整列表
    private ExButton btnShowFull;
    
    //军团简介
    private UILabel txtCorpNotice;

    private ExButton btnFastJoin;
    private ExButton btnJoin;
    private ExButton btnCancelJoin;
    private ExButton btnTellMaster;
    private ExButton btnCreate;

    private List<CorpListItemCell> corpList = new List<CorpListItemCell>();
    /// <summary>
    /// Vertical distance in local units between consecutive rows placed by GetCell.
    /// </summary>
    private int nHeight = 45;

    void Awake() {
        scrollView = this.transform.FindChild("CorpList/ListScrollView").GetComponent<UIScrollView>();
        goCorpCell = scrollView.transform.FindChild("CorpItemCell").gameObject;
        goCorpCell.SetActive(false);

        txtSearch = this.transform.FindChild("CorpList/sprInput/KeyInput").GetComponent<UIInput>();
        btnSearch = this.transform.FindChild("CorpList/sprInput/btnSearch").GetComponent<ExButton>();
        btnSearch.onClick.Add(new EventDelegate(onBtnSearchClick));
        btnShowFull = this.transform.FindChild("CorpList/sprInput/btnShowFull").GetComponent<ExButton>();
        btnShowFull.onClick.Add(new EventDelegate(onBtnShowFullClick));

        txtCorpNotice = this.transform.FindChild("CorpInfo/txtNotice").GetComponent<UILabel>();

        btnFastJoin = this.transform.FindChild("ActionButton/btnJoinOneKey").GetComponent<ExButton>();
        btnFastJoin.onClick.Add(new EventDelegate(onBtnFastJoinClick));
        btnJoin = this.transform.FindChild("ActionButton/btnJoin").GetComponent<ExButton>();
        btnJoin.onClick.Add(new EventDelegate(onBtnJoinClick));
        btnCancelJoin = this.transform.FindChild("ActionButton/btnCancelJoin").GetComponent<ExButton>();
        btnCancelJoin.onClick.Add(new EventDelegate(onBtnCancelJoinClick));
        btnTellMaster = this.transform.FindChild("ActionButton/btnMaster").GetComponent<ExButton>();
        btnTellMaster.onClick.Add(new EventDelegate(onBtnTellMasterClick));
        btnCreate = this.transform.FindChild("ActionButton/btnCreate").GetComponent<ExButton>();
        btnCreate.onClick.Add(new EventDelegate(onBtnCreateClick));
    }

    /// <summary>
    /// The highlighted cell; null until the first selection and cleared at the start of each
    /// UpdateDisplay.
    /// </summary>
    private CorpListItemCell selectCell;

    public void UpdateDisplay() {
        CCorpsUnitData nowSelectData = null;
        // The selected cell's data is captured before the pool is reset, because the same cell
        // object may be handed a different corps in the loop below; matching is then done on
        // nCorpID.
        if(selectCell != null) {
            nowSelectData = selectCell.data;
            selectCell = null;
        }
        this.ResetDisplayObject();
        var data = CData.corps.GetAllCorps();
        for (int i = 0; i < data.Count; i++) {
            var item = GetCell();
            item.data = data[i];
            item.index = i;

            if (nowSelectData != null && data[i].nCorpID == nowSelectData.nCorpID) {
                this.ChangeSelectItem(item);
            }
        }

        // With no previous match, the first row is selected; an empty list leaves nothing
        // selected.
        if (selectCell == null && data.Count > 0) {
            this.ChangeSelectItem(corpList[0]);
        }

        // The full-list button is offered only while a search key is stored.
        btnShowFull.gameObject.SetActive(CGlobalData.strCorpSearchKey.Length > 0);
    }

    //控制显示隐藏和计算显示位置的变量
    private int nowIndex = 0;
    /// <summary>
    /// Placement cursor for GetCell: nowIndex counts cells handed out since the last reset, and
    /// xNow and yNow hold the next row's position.
    /// </summary>
    private int xNow = 0;
    private int yNow = 0;
    
  


    /// <summary>
    /// Must run before a batch of GetCell calls; pooled cells beyond the new count stay hidden,
    /// e.g. 5 pooled cells and 3 corps leave cells 3 and 4 inactive.
    /// </summary>
    private void ResetDisplayObject() {
        Vector3 vPos = goCorpCell.transform.localPosition;
        xNow = (int)vPos.x;
        yNow = (int)vPos.y;
        nowIndex = 0;

        if (scrollView != null) {
            scrollView.ResetPosition();
        }

        for (int i = 0; i < corpList.Count; i++) {
            corpList[i].gameObject.SetActive(false);
            corpList[i].transform.localPosition = vPos;
        }

        // The cancel button is hidden here, and ChangeSelectItem shows it again only when the
        // selected corps has an application pending.
        btnCancelJoin.gameObject.SetActive(false);
    }

    private CorpListItemCell GetCell() {
        CorpListItemCell itemCell;
        // Reuses the pooled cell at nowIndex when there is one, otherwise clones the template and
        // hooks its click once; e.g. with the template at y 100, successive rows land at 100, 55
        // and 10.
        if (corpList.Count > nowIndex) {
            itemCell = corpList[nowIndex];
        }
        else {
            itemCell = NGUITools.AddChild(scrollView.gameObject, goCorpCell).GetComponent<CorpListItemCell>();
            UIEventListener.Get(itemCell.gameObject).onClick = onClickCorpItemEvent;
            corpList.Add(itemCell);
        }
        nowIndex++;

        if (itemCell != null) {
            itemCell.transform.localPosition = new Vector3(xNow, yNow, 0);
            itemCell.gameObject.SetActive(true);
            yNow -= nHeight;
        }

        return itemCell;
    }

    private void onClickCorpItemEvent(GameObject go) {
        CorpListItemCell tempCell = go.GetComponent<CorpListItemCell>();
        if (tempCell != null) {
            ChangeSelectItem(tempCell);
        }
    }

    private void ChangeSelectItem(CorpListItemCell cItem) {
        if (selectCell != null) {
            selectCell.isSelect = false;
        }
        selectCell = cItem;
        // Join and cancel follow opposite values of the corps' isApplyFlag, so only one of them is
        // visible for a selected corps.
        selectCell.isSelect = true;
        var data = selectCell.data;
        if (data != null) {
            CGlobalData.nowSelectCorpID = data.nCorpID;
            txtCorpNotice.text = data.strNotice;
            btnCancelJoin.gameObject.SetActive(data.isApplyFlag);
            btnJoin.gameObject.SetActive(!data.isApplyFlag);
        }
    }

    private void onBtnSearchClick() {
        // Whitespace-only input counts as empty and shows a tip instead of searching; the trimmed
        // key is stored globally, which makes the full-list button appear on the next
        // UpdateDisplay.
        string str = txtSearch.value.Trim();
        if (str.Length > 0) {
            CGlobalData.strCorpSearchKey = str;
            CData.corps.SearchCorps(str);
        }
        else {
            CUIPanelContral.ShowTipByKey("err_search_key_not_enough");
        }
    }

    private void onBtnShowFullClick() {
        CData.corps.QueryCorps();
        btnShowFull.gameObject.SetActive(false);
    }

    private void onBtnFastJoinClick() {
        CData.corps.JoinCorpOneKey();
        // The button is greyed and disabled for three seconds, then re-enabled by onWaitFastJoin;
        // Invoke finds that method by name, so renaming it would stop the re-enable.
        btnFastJoin.isGrayModel = true;
        btnFastJoin.isEnabled = false;
        Invoke("onWaitFastJoin", 3.0f);
    }

    private void onWaitFastJoin() {
        btnFastJoin.isGrayModel = false;
        btnFastJoin.isEnabled = true;
    }


    private void onBtnJoinClick() {
        // A request is sent only for a positive selected ID.
        if (CGlobalData.nowSelectCorpID > 0) {
            CData.corps.ApplyJoinCorp(CGlobalData.nowSelectCorpID);
        }
    }

    private void onBtnCancelJoinClick() {
        if (CGlobalData.nowSelectCorpID > 0) {
            CData.corps.CancelApplyJoin(CGlobalData.nowSelectCorpID);
        }
    }

    private void onBtnTellMasterClick() {
    }

    private void onBtnCreateClick() {
        // Opening the create panel is left to whatever listens for showCorpCreatePanel.
        EventDispatcher.GameWorld.DispatchEvent("showCorpCreatePanel");
    }
}
