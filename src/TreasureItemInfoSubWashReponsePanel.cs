/*
 * Drives a treasure-item wash panel that shows the selected item's current attributes and up to
 * five pending wash results from CGlobalData.saveTreasureWashData. Depending on whether results
 * are pending, it shows either the wash buttons with their costs or the change and cancel buttons.
 * CreateUI lazily finds child widgets, clones the result cell and wires the button handlers, and
 * each public entry point calls it first so the references exist whatever the call order.
 * UpdateDisplay reads the item chosen by CGlobalData.nowSelectTreasureItemID, and the click
 * handlers send wash, confirm or cancel requests through CData.item using that same ID. Cells
 * report selection through the strTreasureWashChangeChoose event, registered in Awake and removed
 * in OnDestroy.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class TreasureItemInfoSubWashReponsePanel : MonoBehaviour {
    /// <summary>
    /// Cell that shows the item's current wash attributes, as opposed to the pending results listed
    /// below it.
    /// </summary>
    private TreasureWashReponseCell m_cellNowInfo = null;
    /// <summary>
    /// Result cells, filled to five by CreateUI with posIndex 1 to 5; entry i in this list shows
    /// subDataList[i].
    /// </summary>
    private List<TreasureWashReponseCell> m_lstCell = new List<TreasureWashReponseCell>();
    private ExButton m_btnChange = null;
    private ExButton m_btnCancel = null;
    private ExButton m_btnClose = null;
    private ExButton m_btnWashOnce = null;
    private ExButton m_btnWashFive = null;
    private UIImageItemObject m_costOnce = null;
    private UIImageItemObject m_costFive = null;
    /// <summary>
    /// Scene-placed local position of BtnChange, taken once in CreateUI; each visible button pair
    /// is placed 120 units either side of it.
    /// </summary>
    private Vector3 m_posCenter = Vector3.zero;

    #region Function
    /// <summary>
    /// Registration is paired with UnRegist in OnDestroy, so the dispatcher drops this handler when
    /// the panel is destroyed.
    /// </summary>
    void Awake() {
        CreateUI();
        EventDispatcher.GameWorld.Regist("strTreasureWashChangeChoose", OnChageChooseEvent);
    }

    void OnDestroy() {
        EventDispatcher.GameWorld.UnRegist("strTreasureWashChangeChoose", OnChageChooseEvent);
    }

    /// <summary>
    /// Activating first lets Unity run Awake on a first show, so the widgets and event handler are
    /// in place before UpdateDisplay fills them.
    /// </summary>
    public void Show() {
        gameObject.SetActive(true);
        UpdateDisplay();
    }

    /// <summary>
    /// Rebuilds the panel from current data; if the selected item no longer exists nothing is
    /// changed and the previous contents stay.
    /// </summary>
    public void UpdateDisplay() {
        CreateUI();
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
        if (item != null) {
            m_cellNowInfo.SetItemWashAttrib(item, true);
            // nRefine ends as the highest refine count among the item and its pending results; for
            // example an item at 3 with results at 3 and 4 gives 4, and that value picks the
            // config used for the costs below.
            int nRefine = item.nRefineCnt;
            int i;
            for (i = 0; i < m_lstCell.Count; i++) {
                // Every cell is hidden and deselected first, so cells beyond the result count stay
                // hidden and no stale selection survives a refresh.
                m_lstCell[i].isSelect = false;
                m_lstCell[i].gameObject.SetActive(false);
                if (i < CGlobalData.saveTreasureWashData.subDataList.Count) {
                    CTreasureWashUnitData data = CGlobalData.saveTreasureWashData.subDataList[i];
                    if (data.nRefineCnt > nRefine) {
                        nRefine = data.nRefineCnt;
                    }
                    CItemRealUnitConfig cfg = CConfig.ItemReal.GetConfigByInfo(item.nQuality,
                                                                               item.SpecificType,
                                                                               item.nRefineCnt,
                                                                               CData.playerInfo.GetGoldHeartID());
                    // A result cell is shown only when a config exists for the item's current
                    // refine count; otherwise it stays hidden.
                    if (cfg != null) {
                        m_lstCell[i].gameObject.SetActive(true);
                        m_lstCell[i].SetData(data, cfg);
                    }
                }
            }

            int nRefineNext = nRefine;
            CItemRealUnitConfig cfgNext = CConfig.ItemReal.GetConfigByInfo(item.nQuality,
                                                                       item.SpecificType,
                                                                       nRefineNext,
                                                                       CData.playerInfo.GetGoldHeartID());
            // Without a config for nRefineNext the buttons and cost labels are left as they were.
            if (cfgNext != null) {
                m_btnChange.gameObject.SetActive(true);
                m_btnCancel.gameObject.SetActive(true);
                int nMaterialNum = Utils.GetItemTotalAmount(cfgNext.nMaterialTypeID);
                int nEMoneyCost = Utils.GetEMoneyCost(cfgNext.nMaterialTypeID, cfgNext.nMaterialAmount);
                // Each cost label shows materials when the stock covers it and otherwise the
                // EMoney price under item type 2; for example with nMaterialAmount 3 and 10 in
                // stock, the single cost shows 3 materials while five washes need 15, so that
                // label shows nEMoneyCost * 5.
                if (nMaterialNum >= cfgNext.nMaterialAmount) {
                    m_costOnce.SetItemType(cfgNext.nMaterialTypeID, cfgNext.nMaterialAmount, string.Empty);
                }
                else {
                    m_costOnce.SetItemType(2, nEMoneyCost, string.Empty);                    
                }

                if (nMaterialNum >= (cfgNext.nMaterialAmount * 5)) {
                    m_costFive.SetItemType(cfgNext.nMaterialTypeID, cfgNext.nMaterialAmount * 5, string.Empty);
                }
                else {
                    m_costFive.SetItemType(2, nEMoneyCost * 5, string.Empty);
                }


                // One button pair is shown and the other hidden: with no pending results the
                // player can wash, and with results they must keep one or discard them.
                int nCount = CGlobalData.saveTreasureWashData.subDataList.Count;
                if (nCount == 0) {
                    m_btnChange.gameObject.SetActive(false);
                    m_btnCancel.gameObject.SetActive(false);
                    m_btnWashOnce.gameObject.SetActive(true);
                    m_btnWashFive.gameObject.SetActive(true);
                    // Subtracting the same offset puts the second button at +120, so the pair sits
                    // symmetric about m_posCenter.
                    m_btnWashOnce.transform.localPosition = m_posCenter + new Vector3(-120, 0, 0);
                    m_btnWashFive.transform.localPosition = m_posCenter - new Vector3(-120, 0, 0);
                }
                else {
                    m_btnChange.gameObject.SetActive(true);
                    m_btnCancel.gameObject.SetActive(true);
                    m_btnWashOnce.gameObject.SetActive(false);
                    m_btnWashFive.gameObject.SetActive(false);
                    m_btnCancel.transform.localPosition = m_posCenter + new Vector3(-120, 0, 0);
                    m_btnChange.transform.localPosition = m_posCenter - new Vector3(-120, 0, 0);      
                }
            }
        }
    }

    /// <summary>
    /// CreateUI runs after deactivation so the references exist even if the panel was never shown;
    /// every cell and action button is then hidden.
    /// </summary>
    public void Hidden() {
        gameObject.SetActive(false);
        CreateUI();
        for (int i = 0; i < m_lstCell.Count; i++) {   
            m_lstCell[i].gameObject.SetActive(false);
        }
        m_btnChange.gameObject.SetActive(false);
        m_btnCancel.gameObject.SetActive(false);
        m_btnWashOnce.gameObject.SetActive(false);
        m_btnWashFive.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each lookup runs only while its field is null, or the list is empty, so repeated calls are
    /// harmless and each click handler is added once.
    /// </summary>
    void CreateUI() {
        if (m_cellNowInfo == null) {
            m_cellNowInfo = transform.FindChild("PanelMain/NowAttrib").GetComponent<TreasureWashReponseCell>();      
        }

        // Only the template cell exists in the scene; four copies are cloned under AttribList,
        // giving five cells in all.
        if (m_lstCell.Count == 0) {
            GameObject objAttribList = transform.FindChild("PanelMain/AttribList").gameObject;
            GameObject objAttribChoose = transform.FindChild("PanelMain/AttribList/AttribChooseCell").gameObject;
            TreasureWashReponseCell cell = objAttribChoose.GetComponent<TreasureWashReponseCell>();
            cell.posIndex = 1;
            m_lstCell.Add(cell);
            int startIndex = 1;
            int maxCount = 5;
            for (int i = startIndex; i < maxCount; i++) {
                GameObject obj = NGUITools.AddChild(objAttribList, objAttribChoose);
                TreasureWashReponseCell objCell = obj.GetComponent<TreasureWashReponseCell>();
                objCell.posIndex = i + 1;
                // Copies stack downward 65 units apart: i = 4 puts the fifth cell 260 units below
                // the template.
                obj.transform.localPosition = objAttribChoose.transform.localPosition + new Vector3(0, -65 * i, 0);
                m_lstCell.Add(objCell);
            }
        }

        if (m_btnWashOnce == null) {
            m_btnWashOnce = transform.FindChild("PanelMain/Buttons/BtnWashOnce").GetComponent<ExButton>();
            m_btnWashOnce.onClick.Add(new EventDelegate(OnBtnWashOnceClick));
            m_btnWashOnce.gameObject.SetActive(false);
        }

        if (m_btnWashFive == null) {
            m_btnWashFive = transform.FindChild("PanelMain/Buttons/BtnWashFive").GetComponent<ExButton>();
            m_btnWashFive.onClick.Add(new EventDelegate(OnBtnWashFiveClick));
            m_btnWashFive.gameObject.SetActive(false);
        }

        if (m_costOnce == null) {
            m_costOnce = transform.FindChild("PanelMain/Buttons/BtnWashOnce/UIImageItemObject").GetComponent<UIImageItemObject>();
        }

        if (m_costFive == null) {
            m_costFive = transform.FindChild("PanelMain/Buttons/BtnWashFive/UIImageItemObject").GetComponent<UIImageItemObject>();
        }

        if (m_btnChange == null) {
            m_btnChange = transform.FindChild("PanelMain/Buttons/BtnChange").GetComponent<ExButton>();
            m_btnChange.onClick.Add(new EventDelegate(OnBtnChangeClickEvent));
            m_btnChange.gameObject.SetActive(false);
            // Captured here, before any repositioning, so later layouts always start from the
            // scene-placed position.
            m_posCenter = m_btnChange.transform.localPosition;
        }

        if (m_btnCancel == null) {
            m_btnCancel = transform.FindChild("PanelMain/Buttons/BtnCancel").GetComponent<ExButton>();
            m_btnCancel.onClick.Add(new EventDelegate(OnBtnCancelClickEvent));
            m_btnCancel.gameObject.SetActive(false);
        }

        if (m_btnClose == null) {
            m_btnClose = transform.FindChild("PanelMain/sprTitle/btnClose").GetComponent<ExButton>();
            m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClickEvent));
        }
    }
    #endregion


    #region UI event

    /// <summary>
    /// Washing is refused while any pending result exists; the player must first keep or cancel
    /// those results.
    /// </summary>
    void OnBtnWashOnceClick() {
        if (CGlobalData.saveTreasureWashData.HasWashInfo()) {
            string title = CConfig.CString.GetStr("comm_prompt");
            string content= CConfig.CString.GetStr("tips_item_wash_confirm_desc");
            CUIPanelContral.ShowConfirmDialogOnlyOK(title, content, null, null);
            return;
        }

        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
        if (item != null) {
            CItemRealUnitConfig cfg = CConfig.ItemReal.GetConfigByInfo(item.nQuality,
                                                                       item.SpecificType,
                                                                       item.nRefineCnt,
                                                                       CData.playerInfo.GetGoldHeartID());
            if (cfg != null) {
                int nMaterialNum = Utils.GetItemTotalAmount(cfg.nMaterialTypeID);
                int nEMoneyCost = Utils.GetEMoneyCost(cfg.nMaterialTypeID, cfg.nMaterialAmount);
                // Materials are used first; EMoney is used only when materials fall short and the
                // balance covers one wash, otherwise the pay prompt opens.
                if (nMaterialNum >= cfg.nMaterialAmount) {
                    CData.item.SendItemWashOnceByMateral(CGlobalData.nowSelectTreasureItemID);
                }
                else if (CData.playerInfo.nEMoney >= nEMoneyCost) {
                    CData.item.SendItemWashOnceByEMoney(CGlobalData.nowSelectTreasureItemID);                    
                }
                else {
                    CUIPanelContral.ShowPayTipsPanel(string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Same flow as a single wash with every requirement multiplied by five; the config comes from
    /// the item's own refine count.
    /// </summary>
    void OnBtnWashFiveClick() {
        if (CGlobalData.saveTreasureWashData.HasWashInfo()) {
            string title = CConfig.CString.GetStr("comm_prompt");
            string content = CConfig.CString.GetStr("tips_item_wash_confirm_desc");
            CUIPanelContral.ShowConfirmDialogOnlyOK(title, content, null, null);
            return;
        }

        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
        if (item != null) {
            CItemRealUnitConfig cfg = CConfig.ItemReal.GetConfigByInfo(item.nQuality,
                                                                       item.SpecificType,
                                                                       item.nRefineCnt,
                                                                       CData.playerInfo.GetGoldHeartID());
            if (cfg != null) {
                int nMaterialNum = Utils.GetItemTotalAmount(cfg.nMaterialTypeID);
                int nEMoneyCost = Utils.GetEMoneyCost(cfg.nMaterialTypeID, cfg.nMaterialAmount);
                if (nMaterialNum >= (cfg.nMaterialAmount * 5)) {
                    CData.item.SendItemWashFiveByMateral(CGlobalData.nowSelectTreasureItemID);
                }
                else if (CData.playerInfo.nEMoney >= (nEMoneyCost * 5)) {
                    CData.item.SendItemWashFiveByEMoney(CGlobalData.nowSelectTreasureItemID);
                }
                else {
                    CUIPanelContral.ShowPayTipsPanel(string.Empty);
                }
            }
        }
    }

    void OnBtnChangeClickEvent() {
        // posIndex is 1-based, so 0 means no cell is selected; the first selected cell in list
        // order wins.
        int nPos = 0;
        for (int i = 0; i < m_lstCell.Count; i++) {
            if (m_lstCell[i].isSelect) {
                nPos = m_lstCell[i].posIndex;
                break;
            }
        }

        if (nPos > 0) {
            CData.item.OKlItemWashInfo(CGlobalData.nowSelectTreasureItemID, nPos);
        }
        else {
            CUIPanelContral.ShowTipByKey("tips_treasure_wash_select");
        }
    }

    void OnBtnCancelClickEvent() {
        CData.item.CancelItemWashInfo(CGlobalData.nowSelectTreasureItemID);
    }

    /// <summary>
    /// A confirmation appears only when the pending results belong to the item shown; confirming
    /// cancels them and hides the panel, while declining leaves it open.
    /// </summary>
    void OnBtnCloseClickEvent() {
        if (CGlobalData.saveTreasureWashData.HasWashInfo() && (CGlobalData.saveTreasureWashData.nItemID == CGlobalData.nowSelectTreasureItemID)) {
            string title = CConfig.CString.GetStr("comm_prompt");
            string content = CConfig.CString.GetStr("tips_item_wash_confirm_desc");
            CUIPanelContral.ShowConfirmDialogWithOKCancel(
                title,
                content,
                OnBtnCancelClick,
                null);
        }
        else {
            gameObject.SetActive(false);
        }
    }

    void OnBtnCancelClick() {
        CData.item.CancelItemWashInfo(CGlobalData.nowSelectTreasureItemID);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the selection on every cell whose posIndex differs from the event's first parameter;
    /// this handler never sets a selection itself, it only keeps the matching cell as the one left
    /// selected.
    /// </summary>
    object OnChageChooseEvent(params object[] objs) {
        int value = EventDispatcher.GetParamValue<int>(0, objs);
        for (int i = 0; i < m_lstCell.Count; i++) {
            if (m_lstCell[i].posIndex != value) {
                m_lstCell[i].isSelect = false;
            }
        }
        return null;
    }


    #endregion

}
