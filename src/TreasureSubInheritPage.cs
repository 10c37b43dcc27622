/*
 * Drives the treasure inheritance screen: a left (base) and right (next) treasure slot, a checkbox
 * choosing full inheritance or wash times only, a cost label and the change button. A slot click
 * dispatches strTreasureInheritShowSelectPage with mode 1 or 2 and both current IDs. The select
 * page answers with strTreasureInheritChangeSelect, and OnChangeSelectEvent fills the slot and
 * enables the change button once both slots are set. The change button checks the base wash count
 * and the player's nEMoney, asks for confirmation, then sends the full or times-only request.
 */
using UnityEngine;

public class TreasureSubInheritPage : MonoBehaviour
    {
    TreasureInheritInfoObject m_treasureLeft;
    TreasureInheritInfoObject m_treasureRight;
    TreasureInheritWashLevObject m_washLevTipInfo;
    
    ExButton m_btnHelp;

    GameObject m_goEffect;

    GameObject m_goActionButtons;

    UICheckBoxObject m_checkWashAttrib;
    ExButton m_btnChange;
    UILabel m_labelChangeCost;

    bool m_bCreateUI = false;
    
    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        // Handlers are registered in Awake and removed in OnDestroy, so they stay live while the
        // page is hidden but not after it is destroyed.
        EventDispatcher.GameWorld.Regist("strTreasureInheritChangeSelect", OnChangeSelectEvent);
        EventDispatcher.GameWorld.Regist("strTreasureInheritShowLevTipPage", OnShowLevTipPanelEvent);

    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strTreasureInheritChangeSelect", OnChangeSelectEvent);
        EventDispatcher.GameWorld.UnRegist("strTreasureInheritShowLevTipPage", OnShowLevTipPanelEvent);
    }

    /// <summary>
    /// Each Show starts with empty slots and hidden action buttons, then prices the current
    /// checkbox state.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        ClearDisplay();
        UpdateCost();
    }

    public void Hidden()
    {
        gameObject.SetActive(false);
    }

    public void UpdateInfo()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        Utils.SetActiveSafety(m_goEffect, true);
        m_treasureLeft.UpdateDisplay();
        m_treasureRight.UpdateDisplay();

        // CancelInvoke drops any pending HiddenEffect from an earlier call, so a repeat within 1.5
        // seconds restarts the timer instead of hiding the effect early.
        CancelInvoke();
        Invoke("HiddenEffect",1.5f);
    }

    void HiddenEffect()
    {
        Utils.SetActiveSafety(m_goEffect, false);
    }

    /// <summary>
    /// Unchecking the box means the following UpdateCost in Show prices the times-only mode.
    /// </summary>
    void ClearDisplay()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        m_treasureLeft.ClearDisplay();
        m_treasureRight.ClearDisplay();

        Utils.SetActiveSafety(m_washLevTipInfo, false);

        Utils.SetActiveSafety(m_goActionButtons, false);

        m_checkWashAttrib.isSelect = false;
        m_btnChange.isGrayModel = false;
    }

    void UpdateCost()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        // The price depends on the checkbox; when the player's nEMoney is below it, the number is
        // wrapped in a colour tag instead of shown plain.
        int nCostValue = CConfig.Config.GetTreasureInheritCost(m_checkWashAttrib.isSelect);

        if (CData.playerInfo.nEMoney >= nCostValue)
        {
            m_labelChangeCost.text = nCostValue.ToString();
        }
        else
        {
            m_labelChangeCost.text = Utils.FormatString("[ff3131]", nCostValue);
        }
    }

    void CreateUI()
    {
        m_bCreateUI = true;

        if (Utils.AttachComponentByPath<TreasureInheritInfoObject>(ref m_treasureLeft, transform, "LeftTreasureInfo"))
        {
            Utils.UIOnClick(m_treasureLeft.gameObject, OnClickLeftCellEvent);
        }

        if (Utils.AttachComponentByPath<TreasureInheritInfoObject>(ref m_treasureRight, transform, "RightTreasureInfo"))
        {
            Utils.UIOnClick(m_treasureRight.gameObject, OnClickRightCellEvent);
        }

        if (Utils.AttachComponentByPath<TreasureInheritWashLevObject>(ref m_washLevTipInfo,transform, "TreasureWashLevelTipPanel"))
        {
            Utils.SetActiveSafety(m_washLevTipInfo, false);
        }

        if (Utils.AttachComponentByPath<ExButton>(ref m_btnHelp, transform, "BtnHelp"))
        {
            Utils.UIOnClick(m_btnHelp.gameObject, OnBtnHelpClickEvent);
        }

        if (Utils.AttachGameObjectByPath(ref m_goEffect, transform, "EffectList/UI_ChuanChengChengGong"))
        {
            Utils.SetActiveSafety(m_goEffect, false);
        }

        if (Utils.AttachGameObjectByPath(ref m_goActionButtons, transform, "ActionButton"))
        {
            Utils.SetActiveSafety(m_goActionButtons, false);
        }

        if (Utils.AttachComponentByPath(ref m_checkWashAttrib, transform, "ActionButton/UICheckBoxObject"))
        {
            m_checkWashAttrib.isSelect = false;
            m_checkWashAttrib.OnClickEvent = OnChangeChangeModelEvent;
        }
        // The change button starts greyed until OnChangeSelectEvent finds both slots filled.
        if (Utils.AttachComponentByPath(ref m_btnChange, transform, "ActionButton/BtnChange"))
        {
            m_btnChange.isGrayModel = true;
            Utils.UIOnClick(m_btnChange.gameObject, OnBtnChangeClickEvent);
        }
        if (Utils.AttachComponentByPath(ref m_labelChangeCost, transform, "ActionButton/BtnChange/txtValue"))
        {
            m_labelChangeCost.text = string.Empty;
        }
    }

    void OnBtnHelpClickEvent(GameObject go)
    {
        CUIPanelContral.ShowHelpPanel(EHelpTypes.EHelp_TreasureInheritPanel);
    }

    /// <summary>
    /// Refreshes the price, then re-sets the right slot with its own ID, the left ID and the new
    /// checkbox value so its preview follows the chosen mode.
    /// </summary>
    void OnChangeChangeModelEvent()
    {
        UpdateCost();

        long nBaseItemID = m_treasureLeft.GetData();
        long nNextItemID = m_treasureRight.GetData();

        m_treasureRight.SetData(nNextItemID, nBaseItemID, m_checkWashAttrib.isSelect);
    }

    void OnClickLeftCellEvent(GameObject go)
    {
        long nBaseItemID = m_treasureLeft.GetData();
        long nNextItemID = m_treasureRight.GetData();

        // Mode 1 plus both IDs, in the order TreasureSubInheritItemSelectPage.Show takes them.
        EventDispatcher.GameWorld.DispatchEvent("strTreasureInheritShowSelectPage",1, nBaseItemID, nNextItemID);
    }

    void OnClickRightCellEvent(GameObject go)
    {
        long nBaseItemID = m_treasureLeft.GetData();
        long nNextItemID = m_treasureRight.GetData();

        EventDispatcher.GameWorld.DispatchEvent("strTreasureInheritShowSelectPage", 2, nBaseItemID, nNextItemID);
    }

    /// <summary>
    /// Checks run in order: both IDs must resolve to items, the base item needs nRefineCnt above 0,
    /// and the player must afford the price. The request itself is sent only from the confirmation
    /// dialog.
    /// </summary>
    void OnBtnChangeClickEvent(GameObject go)
    {
        long nBaseItemID = m_treasureLeft.GetData();
        long nNextItemID = m_treasureRight.GetData();

        CItemUnitData ItemDataBase = CData.item.GetItemByID(nBaseItemID);
        CItemUnitData ItemDataNext = CData.item.GetItemByID(nNextItemID);
        if (ItemDataBase != null && ItemDataNext != null)
        {
            if (ItemDataBase.nRefineCnt <= 0)
            {
                CUIPanelContral.ShowTipByKey("tips_treasure_inherit_desc_base");
                return;
            }

            int nCostValue = CConfig.Config.GetTreasureInheritCost(m_checkWashAttrib.isSelect);

            if (CData.playerInfo.nEMoney >= nCostValue)
            {
                string strMsg = CConfig.CString.GetStr("comm_prompt");
                string strContent = string.Empty;

                if (m_checkWashAttrib.isSelect)
                {
                    strContent = CConfig.CString.GetStr("tips_treasure_inherit_tip_full");
                }
                else
                {
                    strContent = CConfig.CString.GetStr("tips_treasure_inherit_tip_times");
                }
                CUIPanelContral.ShowConfirmDialogWithOKCancel(strMsg, strContent, OnSendMessage);
            }
            else
            {
                // When money is short the pay tips panel opens instead of the dialog.
                CUIPanelContral.ShowPayTipsPanel(string.Empty);
            }
        }
    }

    /// <summary>
    /// Reads both IDs and the checkbox again when the dialog is confirmed, so the request uses the
    /// state at that moment.
    /// </summary>
    void OnSendMessage()
    {
        long nBaseItemID = m_treasureLeft.GetData();
        long nNextItemID = m_treasureRight.GetData();

        if (m_checkWashAttrib.isSelect)
        {
            CData.item.SendTreasureInheritFull(nBaseItemID, nNextItemID);
        }
        else
        {
            CData.item.SendTreasureInheritOnlyTime(nBaseItemID, nNextItemID);
        }
    }
    
    /// <summary>
    /// Parameter 0 is the mode and 1 the chosen ID, as sent by the select page's OK button. Mode 1
    /// puts the choice in the left slot and re-sets the right slot against the new base; mode 2
    /// replaces only the right slot. The change button is enabled only when both slots hold a
    /// positive ID, e.g. choosing a base while the right slot is 0 keeps it greyed.
    /// </summary>
    object OnChangeSelectEvent(params object[] objs)
    {
        int nOpenModel = EventDispatcher.GetParamValue<int>(0,objs);
        long nSelectItemID = EventDispatcher.GetParamValue<long>(1,objs);

        long nBaseItemID = m_treasureLeft.GetData();
        long nNextItemID = m_treasureRight.GetData();

        if (nOpenModel == 1)
        {
            m_treasureLeft.SetData(nSelectItemID,0);
            m_treasureRight.SetData(nNextItemID, nSelectItemID, m_checkWashAttrib.isSelect);
        }
        else if (nOpenModel == 2)
        {
            m_treasureRight.SetData(nSelectItemID,nBaseItemID,m_checkWashAttrib.isSelect);
        }

        if (m_treasureLeft.GetData() > 0 && m_treasureRight.GetData() > 0)
        {
            m_btnChange.isGrayModel = false;
            m_btnChange.isEnabled = true;
        }
        else
        {
            m_btnChange.isGrayModel = true;
            m_btnChange.isEnabled = false;
        }

        Utils.SetActiveSafety(m_goActionButtons, true);

        return null;
    }

    /// <summary>
    /// The second argument tells the tip panel whether the item is the one in the left slot.
    /// </summary>
    object OnShowLevTipPanelEvent(params object[] objs)
    {
        long nItemID = EventDispatcher.GetParamValue<long>(0,objs);

        long nBaseItemID = m_treasureLeft.GetData();
        long nNextItemID = m_treasureRight.GetData();

        m_washLevTipInfo.Show(nItemID,nItemID == nBaseItemID);

        return null;
    }
}
