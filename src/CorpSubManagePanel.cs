/*
 * Hosts the corp management dialog with four tabbed sub-pages (members, option editing,
 * applications, deletion) and shows one at a time. OnDialogAwake caches the tab buttons and pages,
 * hides every page and subscribes to game-world corp events. OnDialogDestroy removes the same
 * subscriptions. OnDialogStart opens the member tab. Tab clicks go through TryChangePage, which
 * asks for confirmation when the options page is open with unsaved edits. Event handlers refresh
 * the active page, show error tips, or close the dialog when the player leaves the corp or no
 * longer holds a managing position.
 */
using UnityEngine;

public class CorpSubManagePanel : CBaseDialogPanel
{
    /// <summary>
    /// Page ids shared by the tab handlers, TryChangePage and ChangeDisplayPage; any other value
    /// makes ChangeDisplayPage hide every page and deselect every tab.
    /// </summary>
    const int PAGE_CORP_MEMBER = 1;
    const int PAGE_CORP_OPTION = 2;
    const int PAGE_CORP_APPLY = 3;
    const int PAGE_CORP_DELETE = 4;

    CorpManageSubMemberInfoPanel subInfoPanel;
    CorpManageSubMemberListPage subMemberPage;
    CorpManageSubEditInfoPage subEditPage;
    CorpManageSubApplyPage subApplyPage;
    CorpManageSubDeletePage subDeletePage;

    UIPageButton btnPageMember;
    UIPageButton btnPageOption;
    UIPageButton btnPageApply;
    UIPageButton btnPageDelete;

    GameObject goApplyFlag;
    /// <summary>
    /// Holds the requested page while the unsaved-changes confirmation is open; OnJumpPage, the
    /// dialog's second callback, reads it.
    /// </summary>
    int m_nextPageIndex;

    protected override void OnDialogAwake()
    {
        // The panel id is assigned before base.OnDialogAwake so it is already set when the base
        // setup runs.
        m_nPanelID = CUIIDDefine.UI_CORP_SUB_MANAGE_PANEL;
        base.OnDialogAwake();

        subInfoPanel = transform.FindChild("SelectMemberInfoPanel").GetComponent<CorpManageSubMemberInfoPanel>();
        subInfoPanel.gameObject.SetActive(false);

        btnPageMember = m_goPanel.transform.FindChild("Buttons/btnMember").GetComponent<UIPageButton>();
        btnPageMember.onClick.Add(new EventDelegate(OnBtnMemberClick));

        btnPageOption = m_goPanel.transform.FindChild("Buttons/btnOption").GetComponent<UIPageButton>();
        btnPageOption.onClick.Add(new EventDelegate(OnBtnOptionClick));

        btnPageApply = m_goPanel.transform.FindChild("Buttons/btnApply").GetComponent<UIPageButton>();
        btnPageApply.onClick.Add(new EventDelegate(OnBtnApplyClick));

        btnPageDelete = m_goPanel.transform.FindChild("Buttons/btnDelete").GetComponent<UIPageButton>();
        btnPageDelete.onClick.Add(new EventDelegate(OnBtnDeleteClick));

        subMemberPage = m_goPanel.transform.FindChild("SubPageList/PageMembers").GetComponent<CorpManageSubMemberListPage>();
        subEditPage = m_goPanel.transform.FindChild("SubPageList/PageCorpEdit").GetComponent<CorpManageSubEditInfoPage>();
        subApplyPage = m_goPanel.transform.FindChild("SubPageList/PageApplyDetail").GetComponent<CorpManageSubApplyPage>();
        subDeletePage = m_goPanel.transform.FindChild("SubPageList/PageDelete").GetComponent<CorpManageSubDeletePage>();
        // All pages start hidden, so the edit page is inactive when OnDialogStart first calls
        // TryChangePage.
        subMemberPage.gameObject.SetActive(false);
        subEditPage.gameObject.SetActive(false);
        subApplyPage.gameObject.SetActive(false);
        subDeletePage.gameObject.SetActive(false);

        // Each Regist here is paired with an UnRegist of the same event name and delegate in
        // OnDialogDestroy; keep the two lists in step when adding or removing events.
        EventDispatcher.GameWorld.Regist("strShowCorpMemberInfo", OnShowMemberInfoEvent);
        EventDispatcher.GameWorld.Regist("strCorpQueryMemberDetail", onQueryMemberDetailSuccess);
        EventDispatcher.GameWorld.Regist("strCorpModifyOptionSuccess", OnCorpModifySuccess);
        EventDispatcher.GameWorld.Regist("strCorpQueryApplyDetail", OnGetApplyDetailsEvent);
        EventDispatcher.GameWorld.Regist("strCorpCreateFailNameLengthLimit", onCreateFailNameLength);
        EventDispatcher.GameWorld.Regist("strCorpCreateFailNameError", onCreateFailNameError);
        EventDispatcher.GameWorld.Regist("strCorpCreateFailNameRepeat", onCreateFailNameRefeat);
        EventDispatcher.GameWorld.Regist("strCorpModifyNoticeFailError", onCreateFailNoticeError);
        EventDispatcher.GameWorld.Regist("strCorpModifyNoticeFailLength", onCreateFailNoticeLength);
        // Quitting, being driven out and deleting the corp all route to onQuitCorpSuccess, which
        // closes the dialog.
        EventDispatcher.GameWorld.Regist("strCorpQuit", onQuitCorpSuccess);
        EventDispatcher.GameWorld.Regist("strCorpDriveOutToTarget", onQuitCorpSuccess);
        EventDispatcher.GameWorld.Regist("strCorpDeleteSuccess", onQuitCorpSuccess);
        EventDispatcher.GameWorld.Regist("strCorpTransferSuccess", OnTransferCorpSuccess);
        EventDispatcher.GameWorld.Regist("strCorpApplyVerifyHasTop", OnApplyVerifyHasTopEvent);
    }

    protected override void OnDialogDestroy()
    {
        base.OnDialogDestroy();

        EventDispatcher.GameWorld.UnRegist("strShowCorpMemberInfo", OnShowMemberInfoEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpQueryMemberDetail", onQueryMemberDetailSuccess);
        EventDispatcher.GameWorld.UnRegist("strCorpModifyOptionSuccess", OnCorpModifySuccess);
        EventDispatcher.GameWorld.UnRegist("strCorpQueryApplyDetail", OnGetApplyDetailsEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpCreateFailNameLengthLimit", onCreateFailNameLength);
        EventDispatcher.GameWorld.UnRegist("strCorpCreateFailNameError", onCreateFailNameError);
        EventDispatcher.GameWorld.UnRegist("strCorpCreateFailNameRepeat", onCreateFailNameRefeat);
        EventDispatcher.GameWorld.UnRegist("strCorpModifyNoticeFailError", onCreateFailNoticeError);
        EventDispatcher.GameWorld.UnRegist("strCorpModifyNoticeFailLength", onCreateFailNoticeLength);
        EventDispatcher.GameWorld.UnRegist("strCorpQuit", onQuitCorpSuccess);
        EventDispatcher.GameWorld.UnRegist("strCorpDriveOutToTarget", onQuitCorpSuccess);
        EventDispatcher.GameWorld.UnRegist("strCorpDeleteSuccess", onQuitCorpSuccess);
        EventDispatcher.GameWorld.UnRegist("strCorpTransferSuccess", OnTransferCorpSuccess);
        EventDispatcher.GameWorld.UnRegist("strCorpApplyVerifyHasTop", OnApplyVerifyHasTopEvent);
    }

    protected override void OnDialogStart()
    {
        base.OnDialogStart();

        // Only the captain sees the delete tab; every other position has it hidden.
        bool isCaptain = CData.corps.GetMyPosition() == (int)CCorpsData.POS.CAPTAIN;
        btnPageDelete.gameObject.SetActive(isCaptain);

        // Opens the member tab; with every page hidden by OnDialogAwake, CheckEditSuccess returns
        // true and no confirmation appears.
        OnBtnMemberClick();
    }

    protected override void OnDialogLoadUIComplete()
    {
        // Requests the apply list for the player's corp once the UI has loaded;
        // OnGetApplyDetailsEvent redraws the apply page only if that page is showing.
        CData.corps.QueryCorpApplyDetail(CData.playerInfo.nCorpsID);
    }

    void OnBtnMemberClick()
    {
        TryChangePage(PAGE_CORP_MEMBER);
    }

    void OnBtnOptionClick()
    {
        // Switches straight to the options page without the unsaved-change check that the other
        // tabs use.
        ChangeDisplayPage(PAGE_CORP_OPTION);
    }

    void OnBtnApplyClick()
    {
        TryChangePage(PAGE_CORP_APPLY);
    }

    void OnBtnDeleteClick()
    {
        TryChangePage(PAGE_CORP_DELETE);
    }

    /// <summary>
    /// Switches immediately unless the options page is showing with changes; in that case the
    /// choice goes through a confirmation dialog.
    /// </summary>
    void TryChangePage(int nPageIndex)
    {
        if (CheckEditSuccess())
        {
            ChangeDisplayPage(nPageIndex);
        }
        else
        {
            ShowEditChange(nPageIndex);
        }
    }

    /// <summary>
    /// True when there are no pending edits: an inactive edit page counts as unchanged, otherwise
    /// its isChanged flag decides.
    /// </summary>
    bool CheckEditSuccess()
    {
        if (!subEditPage.gameObject.activeSelf)
        {
            return true;
        }
        return !subEditPage.isChanged;
    }

    void ShowEditChange(int nPageIndex)
    {
        m_nextPageIndex = nPageIndex;
        string strTitle = CConfig.CString.GetStr("comm_prompt");
        string strContent = CConfig.CString.GetStr("corp_tip_edit");
        // OnSaveChange applies the edits and stays on the options page; OnJumpPage switches to
        // m_nextPageIndex without calling UpdateChange.
        CUIPanelContral.ShowConfirmDialogWithOKCancel(strTitle, strContent, OnSaveChange, OnJumpPage);
    }

    void OnSaveChange()
    {
        subEditPage.UpdateChange();
    }

    void OnJumpPage()
    {
        ChangeDisplayPage(m_nextPageIndex);
    }

    /// <summary>
    /// Activates only the page matching nPageIndex, marks only its tab selected, then refreshes
    /// that page; the delete page gets no refresh call. For example, index 3 shows the apply page,
    /// selects btnPageApply and calls subApplyPage.UpdateDisplay.
    /// </summary>
    void ChangeDisplayPage(int nPageIndex)
    {
        subMemberPage.gameObject.SetActive(nPageIndex == PAGE_CORP_MEMBER);
        subEditPage.gameObject.SetActive(nPageIndex == PAGE_CORP_OPTION);
        subApplyPage.gameObject.SetActive(nPageIndex == PAGE_CORP_APPLY);
        subDeletePage.gameObject.SetActive(nPageIndex == PAGE_CORP_DELETE);

        btnPageMember.isSelect = nPageIndex == PAGE_CORP_MEMBER;
        btnPageOption.isSelect = nPageIndex == PAGE_CORP_OPTION;
        btnPageApply.isSelect = nPageIndex == PAGE_CORP_APPLY;
        btnPageDelete.isSelect = nPageIndex == PAGE_CORP_DELETE;

        switch (nPageIndex)
        {
            case PAGE_CORP_MEMBER:
                subMemberPage.UpdateDisplay();
                break;
            case PAGE_CORP_APPLY:
                subApplyPage.UpdateDisplay();
                break;
            case PAGE_CORP_OPTION:
                subEditPage.UpdateDisplay();
                break;
        }
    }

    object OnShowMemberInfoEvent(params object[] objs)
    {
        subInfoPanel.Show();
        return null;
    }

    object onQueryMemberDetailSuccess(params object[] objs)
    {
        // Captains and presidents keep the dialog and get a refreshed member list if it is
        // showing; any other position closes the dialog.
        int nMyPos = CData.corps.GetMyPosition();
        if (nMyPos == (int)CCorpsData.POS.CAPTAIN || nMyPos == (int)CCorpsData.POS.PRESIDENT)
        {
            if (subMemberPage.gameObject.activeSelf)
            {
                subMemberPage.UpdateDisplay();
            }
        }
        else
        {
            DialogDestroyPanel();
        }

        // When the apply page is showing, the apply details are queried again rather than redrawn
        // here.
        if (subApplyPage.gameObject.activeSelf)
        {
            CData.corps.QueryCorpApplyDetail(CData.playerInfo.nCorpsID);
        }
        return null;
    }

    object OnCorpModifySuccess(params object[] objs)
    {
        CUIPanelContral.AddSafetyTextTips(CConfig.CString.GetStr("corp_change_option_success"));
        return null;
    }

    object OnGetApplyDetailsEvent(params object[] objs)
    {
        if (subApplyPage.gameObject.activeSelf)
        {
            subApplyPage.UpdateDisplay();
        }
        return null;
    }

    /// <summary>
    /// The name and notice failure handlers only show a localized tip chosen by key.
    /// </summary>
    object onCreateFailNameLength(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("err_name_length");
        return null;
    }

    object onCreateFailNameError(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("err_name_unlawful");
        return null;
    }

    object onCreateFailNameRefeat(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("err_name_repeat");
        return null;
    }

    object onCreateFailNoticeError(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("err_notice_unlawful");
        return null;
    }

    object onCreateFailNoticeLength(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("err_notice_lengtgh");
        return null;
    }

    object onQuitCorpSuccess(params object[] objs)
    {
        DialogDestroyPanel();
        return null;
    }

    /// <summary>
    /// Closing pops this panel's GameObject through CUIManager instead of calling the base
    /// implementation.
    /// </summary>
    protected override void OnDialogDestroyPanel()
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    object OnTransferCorpSuccess(params object[] objs)
    {
        // The first event argument is read as the corp operation record. The success tip appears
        // only when its ucOperate equals 5, but the corp detail is re-queried for every operation
        // value.
        Network.stCorpsOpt opt = EventDispatcher.GetParamValue<Network.stCorpsOpt>(0, objs);
        if (opt.ucOperate == 5)
        {
            CUIPanelContral.ShowTipByKey("str_corp_transfer_success");
        }
        CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
        return null;
    }

    object OnApplyVerifyHasTopEvent(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("str_corp_apply_verify_has_top");
        return null;
    }
}
