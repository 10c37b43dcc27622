/*
 * Shows one guild member's details in a dialog and offers management actions that depend on the
 * viewer's own position. OnDialogAwake caches the labels and buttons, wires the buttons and hides
 * them all. Show then reactivates the panel and calls UpdateDisplay, which looks up the member
 * chosen in CGlobalData.nowSelectCorpMemberID and keeps it in m_saveData. Each button first opens
 * an OK/Cancel confirmation, and only its OK callback sends the request through CData.corps and
 * closes the panel. Closing only deactivates the GameObject, so the same instance is reused on the
 * next Show.
 */
using UnityEngine;

public class CorpManageSubMemberInfoPanel : CBaseDialogPanel
{
    private UILabel txtName = null;

    private UILabel txtPosition = null;

    private UILabel txtScore = null;

    private UILabel txtLev = null;

    private UILabel txtNeedLev = null;

    private UILabel txtForce = null;

    private UITexture textureLookFace = null;

    private UILabel txtVIP = null;

    private ExButton btnTick = null;

    private ExButton btnPositionUp = null;

    private ExButton btnPositionDown = null;

    private ExButton btnTransfer = null;

    /// <summary>
    /// Member shown by the last successful UpdateDisplay; every action reads its nUserID and name
    /// from here. It is not cleared when a lookup fails, so it may still hold the previous member.
    /// </summary>
    private CCorpsMemberUnitData m_saveData;

    /// <summary>
    /// The two layout slots for btnTick, both read from the prefab in OnDialogAwake: posLeft is its
    /// own spot beside the other buttons, and posCenter is btnPositionUp's spot, used when btnTick
    /// is the only button.
    /// </summary>
    private Vector3 posLeft = Vector3.zero;

    private Vector3 posCenter = Vector3.zero;

    protected override void OnDialogAwake()
    {
        base.OnDialogAwake();
        this.txtName = this.m_goPanel.transform.FindChild("txtUserName").GetComponent<UILabel>();
        this.txtPosition = this.m_goPanel.transform.FindChild("txtPosition/value").GetComponent<UILabel>();
        this.txtScore = this.m_goPanel.transform.FindChild("txtScore/value").GetComponent<UILabel>();
        this.txtLev = this.m_goPanel.transform.FindChild("txtLev").GetComponent<UILabel>();
        this.txtNeedLev = this.m_goPanel.transform.FindChild("txtNeedLev").GetComponent<UILabel>();
        this.txtForce = this.m_goPanel.transform.FindChild("txtForce/value").GetComponent<UILabel>();
        this.textureLookFace = this.m_goPanel.transform.FindChild("Texture").GetComponent<UITexture>();
        this.txtVIP = this.m_goPanel.transform.FindChild("sprVIP/value").GetComponent<UILabel>();
        this.btnTick = this.m_goPanel.transform.FindChild("btnTick").GetComponent<ExButton>();
        this.btnTick.onClick.Add(new EventDelegate(delegate()
        {
            this.OnBtnTickClick();
        }));
        this.btnPositionUp = this.m_goPanel.transform.FindChild("btnPositionUp").GetComponent<ExButton>();
        this.btnPositionUp.onClick.Add(new EventDelegate(delegate()
        {
            this.OnBtnPositionUpClick();
        }));
        this.btnPositionDown = this.m_goPanel.transform.FindChild("btnPositionDown").GetComponent<ExButton>();
        this.btnPositionDown.onClick.Add(new EventDelegate(delegate()
        {
            this.OnBtnPositionDownClick();
        }));
        this.btnTransfer = this.m_goPanel.transform.FindChild("btnTransferMaster").GetComponent<ExButton>();
        this.btnTransfer.onClick.Add(new EventDelegate(delegate()
        {
            this.OnBtnTransferMasterClick();
        }));
        // The positions must be read here, before any UpdateDisplay moves btnTick; read later,
        // posLeft would hold whichever slot was applied last.
        this.posLeft = this.btnTick.transform.localPosition;
        this.posCenter = this.btnPositionUp.transform.localPosition;
        // All buttons start hidden; UpdateDisplay decides which ones appear.
        this.btnTick.gameObject.SetActive(false);
        this.btnPositionUp.gameObject.SetActive(false);
        this.btnPositionDown.gameObject.SetActive(false);
        this.btnTransfer.gameObject.SetActive(false);
    }

    protected override void OnDialogStart()
    {
        base.OnDialogStart();
    }

    /// <summary>
    /// Activates first and then refreshes, so the contents always match the currently selected
    /// member id.
    /// </summary>
    public void Show()
    {
        base.gameObject.SetActive(true);
        this.UpdateDisplay();
    }

    /// <summary>
    /// Goes through the base close path, which ends in OnDialogDestroyPanel below.
    /// </summary>
    public void Hidden()
    {
        base.DialogDestroyPanel();
    }

    /// <summary>
    /// Resets every button to a default of only an enabled btnTick, then turns on the rest by
    /// comparing the viewer's position with the member's. If no member matches the selected id,
    /// only that default and txtNeedLev change, and the other labels keep their old text.
    /// </summary>
    private void UpdateDisplay()
    {
        this.btnPositionUp.gameObject.SetActive(false);
        this.btnPositionDown.gameObject.SetActive(false);
        this.btnTransfer.gameObject.SetActive(false);
        this.btnTick.gameObject.SetActive(true);
        this.btnTick.isGrayModel = false;
        this.btnTick.isEnabled = true;
        // The requirement text is filled before the lookup, so it appears even when no member is
        // found.
        this.txtNeedLev.text = CConfig.CString.FormatStr("corp_change_leader_negative", new object[]
        {
            CConfig.Config.nCorpsTransferNeedLev
        });
        CCorpsMemberUnitData myCorpMemberData = CData.corps.GetMyCorpMemberData(CGlobalData.nowSelectCorpMemberID);
        if (myCorpMemberData != null)
        {
            this.m_saveData = myCorpMemberData;
            CResManager.singleton.LoadRoleFaceUIRes(this.textureLookFace, myCorpMemberData.nFace, string.Empty, false, false);
            this.txtName.text = myCorpMemberData.strUserName;
            this.txtLev.text = CConfig.CString.FormatStr("comm_level_ex_cn", new object[]
            {
                myCorpMemberData.nLevel
            });
            // The prefix is an NGUI color tag, and it applies only to the text of this label.
            this.txtPosition.text = "[ffd97d]" + CStringUtils.GetCorpPosition(myCorpMemberData.nPosition);
            this.txtScore.text = "[ffd97d]" + myCorpMemberData.nAllDonate;
            this.txtForce.text = "[ffd97d]" + myCorpMemberData.nForce;
            this.txtVIP.text = myCorpMemberData.nVip.ToString();
            // Viewer at position 1 gets the full set of buttons; any other viewer gets only
            // btnTick.
            int myPosition = CData.corps.GetMyPosition();
            if (myPosition == 1)
            {
                // A member at position 2 gets the demote button and any other member gets promote,
                // so at most one of the two is visible. Example: member position 3 shows
                // btnPositionUp, btnTransfer and btnTick on the left.
                if (myCorpMemberData.nPosition == 2)
                {
                    this.btnPositionDown.gameObject.SetActive(true);
                }
                else
                {
                    this.btnPositionUp.gameObject.SetActive(true);
                }
                this.btnTransfer.gameObject.SetActive(true);
                // The transfer button is always shown to a position 1 viewer but is grayed while
                // the member's nVip is below nCorpsTransferNeedLev. OnBtnTransferMasterClick
                // repeats this check, so a grayed button still only shows a tip.
                if (myCorpMemberData.nVip >= CConfig.Config.nCorpsTransferNeedLev)
                {
                    this.btnTransfer.isGrayModel = false;
                }
                else
                {
                    this.btnTransfer.isGrayModel = true;
                }
                this.btnTick.transform.localPosition = this.posLeft;
            }
            else
            {
                // A position 2 viewer sees btnTick grayed and disabled for members at position 1
                // or 2. For everyone else btnTick stays enabled.
                if (myPosition == 2 && (myCorpMemberData.nPosition == 1 || myCorpMemberData.nPosition == 2))
                {
                    this.btnTick.isGrayModel = true;
                    this.btnTick.isEnabled = false;
                }
                // No other button is visible on this branch, so btnTick moves to the centered
                // slot.
                this.btnTick.transform.localPosition = this.posCenter;
            }
        }
    }

    /// <summary>
    /// Deactivates instead of destroying, so the cached components and button listeners set up in
    /// OnDialogAwake remain valid for the next Show.
    /// </summary>
    protected override void OnDialogDestroyPanel()
    {
        base.gameObject.SetActive(false);
    }

    private void OnBtnTickClick()
    {
        // Removing a member is refused with a tip while the guild war activity is open; the other
        // actions have no such check.
        if (CData.guildwar.CheckGuildWarActivityOpen())
        {
            CUIPanelContral.ShowTipByKey("guild_war_is_beginning", new object[0]);
            return;
        }
        if (this.m_saveData != null)
        {
            string str = CConfig.CString.GetStr("comm_prompt");
            string titleString = CConfig.CString.FormatStr("corp_tip_tick", new object[]
            {
                this.m_saveData.strUserName
            });
            // Only the OK callback sends the removal; Cancel (null) does nothing and leaves the
            // panel open.
            CUIPanelContral.ShowConfirmDialogWithOKCancel(str, titleString, new VoidDelegateEventHandler(this.OnTickUser), null);
        }
    }

    /// <summary>
    /// m_saveData is checked again because it is read when OK is pressed, which may be after
    /// another UpdateDisplay has run.
    /// </summary>
    private void OnTickUser()
    {
        if (this.m_saveData != null)
        {
            // The request carries the viewer's own guild id from playerInfo, not an id taken from
            // the member record.
            CData.corps.TickCropMember(CData.playerInfo.nCorpsID, this.m_saveData.nUserID);
            this.Hidden();
        }
    }

    private void OnBtnPositionUpClick()
    {
        if (this.m_saveData != null)
        {
            string str = CConfig.CString.GetStr("comm_prompt");
            string titleString = CConfig.CString.FormatStr("corp_tip_position_up", new object[]
            {
                this.m_saveData.strUserName
            });
            CUIPanelContral.ShowConfirmDialogWithOKCancel(str, titleString, new VoidDelegateEventHandler(this.OnPositionUpUser), null);
        }
    }

    private void OnPositionUpUser()
    {
        if (this.m_saveData != null)
        {
            CData.corps.PositionUpMember(CData.playerInfo.nCorpsID, this.m_saveData.nUserID);
            // The panel closes right after sending, without waiting for a reply.
            this.Hidden();
        }
    }

    private void OnBtnPositionDownClick()
    {
        if (this.m_saveData != null)
        {
            string str = CConfig.CString.GetStr("comm_prompt");
            string titleString = CConfig.CString.FormatStr("corp_tip_position_down", new object[]
            {
                this.m_saveData.strUserName
            });
            CUIPanelContral.ShowConfirmDialogWithOKCancel(str, titleString, new VoidDelegateEventHandler(this.OnPositionDownUser), null);
        }
    }

    private void OnPositionDownUser()
    {
        if (this.m_saveData != null)
        {
            CData.corps.PositionDownMember(CData.playerInfo.nCorpsID, this.m_saveData.nUserID);
            this.Hidden();
        }
    }

    private void OnBtnTransferMasterClick()
    {
        if (this.m_saveData != null)
        {
            // Example: with nCorpsTransferNeedLev 5 and member nVip 3, a tip using the same text
            // key as txtNeedLev appears and no confirmation opens.
            if (this.m_saveData.nVip < CConfig.Config.nCorpsTransferNeedLev)
            {
                CUIPanelContral.ShowTipByKey("corp_change_leader_negative", new object[]
                {
                    CConfig.Config.nCorpsTransferNeedLev
                });
                return;
            }
            string str = CConfig.CString.GetStr("comm_prompt");
            string titleString = CConfig.CString.FormatStr("corp_tip_transfer", new object[]
            {
                this.m_saveData.strUserName
            });
            CUIPanelContral.ShowConfirmDialogWithOKCancel(str, titleString, new VoidDelegateEventHandler(this.OnTransferCorp), null);
        }
    }

    private void OnTransferCorp()
    {
        if (this.m_saveData != null)
        {
            // Unlike the removal and position calls, the transfer request passes only the target
            // user id.
            CData.corps.TransferCorp(this.m_saveData.nUserID);
            this.Hidden();
        }
    }
}
