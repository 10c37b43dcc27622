/*
 * Drives the tabbed friend window: friend list, apply list and black list, plus a strangers mode
 * that UpdateDisplay also handles. Each tab handler records nowDisplayModel, restyles the tab
 * buttons, shows the bulk action buttons that fit the tab, refills the rows and hides any open
 * chat. Rows are FriendCell instances kept in cellList and reused. ResetDisplayObject hides them
 * and rewinds a layout cursor, and each GetCell call then hands out the next row at the cursor,
 * cloning the template only when the pool runs short. Chat broadcasts and row clicks keep the
 * flags on the friend tab and on the rows in step with unread chat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendSubListPanel : MonoBehaviour
{
	/// <summary>
	/// NONE is the field's default, so calling UpdateDisplay before any tab handler has run only
	/// hides the rows and refreshes the flags.
	/// </summary>
	private enum LIST_DISPLAY_MODEL
	{
		NONE = 0,
		FRIEND_LIST = 1,
		STRANGES_LIST = 2,
		APPLY_LIST = 3,
		BLACK_LIST = 4
	}

	private ExTabButton btnFriend = null;

	private ExTabButton btnBlackList = null;

	private ExTabButton btnUsers = null;

	private ExButton btnAdd = null;

	private ExButton btnGive = null;

	private ExButton btnReceive = null;

	private ExButton btnRefues = null;

	private ExButton btnAgree = null;

	private ExButton btnOneKeyDel = null;

	private UIScrollView scrollView = null;

	private GameObject goCell = null;

	private UILabel txtAmount = null;

	private UILabel txtApplyAmount = null;

	private UILabel txtBlackAmount = null;

	private UILabel txtTips = null;

	private GameObject m_goApplyFlag = null;

	private GameObject m_goFriendFlag = null;

	/// <summary>
	/// ID of the friend whose chat was last opened from a row, or 0 when none is open; broadcasts
	/// from this sender raise no flag.
	/// </summary>
	private long lCurChatFriendID = 0L;

	/// <summary>
	/// Pool of rows, grown by GetCell and never shrunk; rows beyond the current list stay hidden.
	/// </summary>
	private List<FriendCell> cellList = new List<FriendCell>();

	private FriendSubListPanel.LIST_DISPLAY_MODEL nowDisplayModel;

	/// <summary>
	/// nowIndex is the next pooled row GetCell hands out, and xNow and yNow form the layout cursor
	/// that ResetDisplayObject restarts at the template's position.
	/// </summary>
	private int nowIndex;

	private int xNow;

	private int yNow;

	/// <summary>
	/// Vertical step between consecutive rows, in local units.
	/// </summary>
	private int nHeight = 105;

	/// <summary>
	/// These lookups are not null-checked, so every named child must exist. The template row is
	/// hidden so that only its clones show in the list. The chatBroadcast registration is paired
	/// with the unregistration in OnDestroy, so the dispatcher drops this handler when the panel is
	/// destroyed.
	/// </summary>
	private void Awake()
	{
		btnFriend = base.transform.FindChild("btnList/BtnFriend").GetComponent<ExTabButton>();
		btnFriend.onClick.Add(new EventDelegate(onBtnFriendClick));
		m_goFriendFlag = btnFriend.transform.FindChild("Flag").gameObject;
		m_goFriendFlag.SetActive(value: false);
		btnBlackList = base.transform.FindChild("btnList/BtnBlackList").GetComponent<ExTabButton>();
		btnBlackList.onClick.Add(new EventDelegate(onBtnBlackListClick));
		btnUsers = base.transform.FindChild("btnList/BtnOther").GetComponent<ExTabButton>();
		btnUsers.onClick.Add(new EventDelegate(onBtnApplyClick));
		m_goApplyFlag = btnUsers.transform.FindChild("Flag").gameObject;
		m_goApplyFlag.SetActive(value: false);
		btnAdd = base.transform.FindChild("btnList/BtnFind").GetComponent<ExButton>();
		btnAdd.onClick.Add(new EventDelegate(onBtnAddClick));
		scrollView = base.transform.FindChild("friendList/Scroll View").GetComponent<UIScrollView>();
		goCell = scrollView.transform.FindChild("FriendCell").gameObject;
		goCell.SetActive(value: false);
		txtAmount = base.transform.FindChild("friendList/txtAmount").GetComponent<UILabel>();
		txtApplyAmount = base.transform.FindChild("friendList/txtApplyAmount").GetComponent<UILabel>();
		txtBlackAmount = base.transform.FindChild("friendList/txtBlackAmount").GetComponent<UILabel>();
		txtTips = base.transform.FindChild("friendList/txtNODesc").GetComponent<UILabel>();
		txtTips.gameObject.SetActive(value: false);
		btnGive = base.transform.FindChild("friendList/btnGive").GetComponent<ExButton>();
		btnGive.onClick.Add(new EventDelegate(onBtnGive));
		btnReceive = base.transform.FindChild("friendList/btnReceive").GetComponent<ExButton>();
		btnReceive.onClick.Add(new EventDelegate(onBtnReceive));
		btnRefues = base.transform.FindChild("friendList/btnRefues").GetComponent<ExButton>();
		btnRefues.onClick.Add(new EventDelegate(onBtnRefuse));
		btnAgree = base.transform.FindChild("friendList/btnAgree").GetComponent<ExButton>();
		btnAgree.onClick.Add(new EventDelegate(onBtnAgree));
		btnOneKeyDel = base.transform.FindChild("friendList/btnDel").GetComponent<ExButton>();
		btnOneKeyDel.onClick.Add(new EventDelegate(onBtnOneKeyDel));
		btnFriend.UpdateSaveBase(true);
		btnUsers.UpdateSaveBase(true);
		btnFriend.SetButtonLabelColor(CommonDefine.COL_FONT_PAGE);
		btnUsers.SetButtonLabelColor(CommonDefine.COL_FONT_PAGE);
		btnBlackList.SetButtonLabelColor(CommonDefine.COL_FONT_PAGE);
		EventDispatcher.GameWorld.Regist("chatBroadcast", OnChatBroadcast);
	}

	private void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("chatBroadcast", OnChatBroadcast);
	}

	/// <summary>
	/// Messages from the friend whose chat is open are ignored. For any other sender the tab flag
	/// is recomputed from the unread chat count, and each pooled row whose ID matches the sender
	/// shows its flag. The handler always returns null.
	/// </summary>
	private object OnChatBroadcast(params object[] objs)
	{
		CChatUnitData chatData = EventDispatcher.GetParamValue<CChatUnitData>(0, objs);
		if (lCurChatFriendID != chatData.nSendAccountID)
		{
			UpdateChatFlag();
			for (int i = 0; i < cellList.Count; i++)
			{
				if (cellList[i].GetFriendID() == chatData.nSendAccountID)
				{
					cellList[i].ShowFlag(isShow: true);
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Public entry that always switches to the friend tab, whichever tab was showing before.
	/// </summary>
	public void UpdateUI()
	{
		onBtnFriendClick();
	}

	/// <summary>
	/// Rebuilds the current tab in place and then refreshes both tab flags. Every tab handler also
	/// calls HideFriendChat, so a refresh closes any open chat panel.
	/// </summary>
	public void UpdateDisplay()
	{
		ResetDisplayObject();
		if (nowDisplayModel == FriendSubListPanel.LIST_DISPLAY_MODEL.FRIEND_LIST)
		{
			onBtnFriendClick();
		}
		else if (nowDisplayModel == FriendSubListPanel.LIST_DISPLAY_MODEL.STRANGES_LIST)
		{
			onBtnUsersClick();
		}
		else if (nowDisplayModel == FriendSubListPanel.LIST_DISPLAY_MODEL.BLACK_LIST)
		{
			onBtnBlackListClick();
		}
		else if (nowDisplayModel == FriendSubListPanel.LIST_DISPLAY_MODEL.APPLY_LIST)
		{
			onBtnApplyClick();
		}
		UpdateApplyFlag();
		UpdateChatFlag();
	}

	/// <summary>
	/// Rebuilds rows only while the apply tab is showing, so other tabs keep their rows, but the
	/// apply-tab flag is updated in every mode.
	/// </summary>
	public void UpdateDisplayApplyList()
	{
		if (nowDisplayModel == FriendSubListPanel.LIST_DISPLAY_MODEL.APPLY_LIST)
		{
			ShowApplyList();
		}
		UpdateApplyFlag();
	}

	/// <summary>
	/// The flag follows the pending application count and clears as soon as that count is 0.
	/// </summary>
	private void UpdateApplyFlag()
	{
		if (CData.userRelation.GetApplyFriendCount() > 0)
		{
			Utils.SetActiveSafety(m_goApplyFlag, true);
		}
		else
		{
			Utils.SetActiveSafety(m_goApplyFlag, false);
		}
	}

	/// <summary>
	/// The friend-tab flag shows whether any unread friend chat remains.
	/// </summary>
	private void UpdateChatFlag()
	{
		if (CData.playerInfo.GetUnReadFriendChat().Count > 0)
		{
			Utils.SetActiveSafety(m_goFriendFlag, true);
		}
		else
		{
			Utils.SetActiveSafety(m_goFriendFlag, false);
		}
	}

	/// <summary>
	/// The chosen tab is locked and styled with sChoose and the normal font colour, while the other
	/// two are unlocked with sUnChoose and the page colour. Give and receive are the bulk actions
	/// offered on this tab.
	/// </summary>
	private void onBtnFriendClick()
	{
		nowDisplayModel = FriendSubListPanel.LIST_DISPLAY_MODEL.FRIEND_LIST;
		txtTips.gameObject.SetActive(value: false);
		btnFriend.isLocked = true;
		btnFriend.ChangeSpriteName("sChoose");
		btnFriend.SetButtonLabelColor(CommonDefine.COL_FONT_NORMAL);
		btnUsers.isLocked = false;
		btnUsers.ChangeSpriteName("sUnChoose");
		btnUsers.SetButtonLabelColor(CommonDefine.COL_FONT_PAGE);
		btnBlackList.isLocked = false;
		btnBlackList.ChangeSpriteName("sUnChoose");
		btnBlackList.SetButtonLabelColor(CommonDefine.COL_FONT_PAGE);
		Utils.SetActiveSafety(btnGive.gameObject, true);
		Utils.SetActiveSafety(btnReceive.gameObject, true);
		Utils.SetActiveSafety(btnRefues.gameObject, false);
		Utils.SetActiveSafety(btnAgree.gameObject, false);
		Utils.SetActiveSafety(btnOneKeyDel.gameObject, false);
		ShowMyFriend();
		HideFriendChat();
	}

	/// <summary>
	/// Clears the open-chat ID before asking the chat panel to hide, so later broadcasts from that
	/// friend raise flags again.
	/// </summary>
	private void HideFriendChat()
	{
		lCurChatFriendID = 0L;
		EventDispatcher.GameWorld.DispatchEvent("strHiddenFrinedChatPanel");
	}

	/// <summary>
	/// Only the friend and users tab buttons are restyled here; the black-list tab, label colours
	/// and bulk buttons keep the state the previous tab left.
	/// </summary>
	private void onBtnUsersClick()
	{
		nowDisplayModel = FriendSubListPanel.LIST_DISPLAY_MODEL.STRANGES_LIST;
		btnFriend.isLocked = false;
		btnFriend.ChangeSpriteName("sUnChoose");
		btnUsers.isLocked = true;
		btnUsers.ChangeSpriteName("sChoose");
		ShowOtherUsers();
		HideFriendChat();
	}

	/// <summary>
	/// The apply list shares the btnUsers tab, and its refuse and agree buttons act on all pending
	/// applications at once.
	/// </summary>
	private void onBtnApplyClick()
	{
		nowDisplayModel = FriendSubListPanel.LIST_DISPLAY_MODEL.APPLY_LIST;
		btnFriend.isLocked = false;
		btnFriend.ChangeSpriteName("sUnChoose");
		btnFriend.SetButtonLabelColor(CommonDefine.COL_FONT_PAGE);
		btnUsers.isLocked = true;
		btnUsers.ChangeSpriteName("sChoose");
		btnUsers.SetButtonLabelColor(CommonDefine.COL_FONT_NORMAL);
		btnBlackList.isLocked = false;
		btnBlackList.ChangeSpriteName("sUnChoose");
		btnBlackList.SetButtonLabelColor(CommonDefine.COL_FONT_PAGE);
		Utils.SetActiveSafety(btnGive.gameObject, false);
		Utils.SetActiveSafety(btnReceive.gameObject, false);
		Utils.SetActiveSafety(btnRefues.gameObject, true);
		Utils.SetActiveSafety(btnAgree.gameObject, true);
		Utils.SetActiveSafety(btnOneKeyDel.gameObject, false);
		ShowApplyList();
		HideFriendChat();
	}

	/// <summary>
	/// Opening the search list is left to whatever listens for this event, and no tab state
	/// changes.
	/// </summary>
	private void onBtnAddClick()
	{
		EventDispatcher.GameWorld.DispatchEvent("strShowFriendSearchList");
	}

	/// <summary>
	/// One-key delete is the only bulk action offered on the black list.
	/// </summary>
	private void onBtnBlackListClick()
	{
		nowDisplayModel = FriendSubListPanel.LIST_DISPLAY_MODEL.BLACK_LIST;
		btnFriend.isLocked = false;
		btnFriend.ChangeSpriteName("sUnChoose");
		btnFriend.SetButtonLabelColor(CommonDefine.COL_FONT_PAGE);
		btnUsers.isLocked = false;
		btnUsers.ChangeSpriteName("sUnChoose");
		btnUsers.SetButtonLabelColor(CommonDefine.COL_FONT_PAGE);
		btnBlackList.isLocked = true;
		btnBlackList.ChangeSpriteName("sChoose");
		btnBlackList.SetButtonLabelColor(CommonDefine.COL_FONT_NORMAL);
		Utils.SetActiveSafety(btnGive.gameObject, false);
		Utils.SetActiveSafety(btnReceive.gameObject, false);
		Utils.SetActiveSafety(btnRefues.gameObject, false);
		Utils.SetActiveSafety(btnAgree.gameObject, false);
		Utils.SetActiveSafety(btnOneKeyDel.gameObject, true);
		ShowBlackListUsers();
		HideFriendChat();
	}

	/// <summary>
	/// Friends are sorted before rows are filled, so pool order matches display order. With 12
	/// friends and a limit of 50 the amount label reads 12/50. An empty list shows the no-friend
	/// tip instead.
	/// </summary>
	private void ShowMyFriend()
	{
		ResetDisplayObject();
		List<CUserRelationUnitData> allFriend = CData.userRelation.GetAllFriend();
		allFriend.Sort(SortOnline);
		for (int i = 0; i < allFriend.Count; i++)
		{
			FriendCell cell = GetCell();
			cell.SetData(allFriend[i]);
		}
		if (allFriend.Count == 0)
		{
			txtTips.cachedGameObject.SetActive(value: true);
			txtTips.text = CConfig.CString.GetStr("friend_no_friend");
		}
		else
		{
			txtTips.cachedGameObject.SetActive(value: false);
		}
		Utils.SetActiveSafety(txtAmount.gameObject, true);
		Utils.SetActiveSafety(txtApplyAmount.gameObject, false);
		Utils.SetActiveSafety(txtBlackAmount.gameObject, false);
		txtAmount.text = allFriend.Count + "/" + CConfig.Config.baseFriendLimit;
	}

	/// <summary>
	/// Comparison for List.Sort: online before offline, then higher nForce, then higher level, then
	/// higher user ID, so two rows with different IDs never compare equal. Example: an online level
	/// 10 player sorts before an offline level 50 one. Two online players with equal force and
	/// levels 30 and 25 return -1, which puts level 30 first.
	/// </summary>
	private int SortOnline(CUserRelationUnitData d1, CUserRelationUnitData d2)
	{
		int nResult = 0;
		if (d1.IsOnline && !d2.IsOnline)
		{
			return -1;
		}
		if (!d1.IsOnline && d2.IsOnline)
		{
			return 1;
		}
		if (nResult == 0)
		{
			nResult = ((d1.nForce > d2.nForce) ? (-1) : ((d1.nForce < d2.nForce) ? 1 : 0));
		}
		if (nResult == 0)
		{
			nResult = ((d1.nTargetUserLev > d2.nTargetUserLev) ? (-1) : ((d1.nTargetUserLev < d2.nTargetUserLev) ? 1 : 0));
		}
		if (nResult == 0)
		{
			nResult = ((d1.targetUserID > d2.targetUserID) ? (-1) : ((d1.targetUserID < d2.targetUserID) ? 1 : 0));
		}
		return nResult;
	}

	/// <summary>
	/// Only the text of txtAmount is cleared; which of the three amount labels is visible stays as
	/// the previous tab set it.
	/// </summary>
	private void ShowOtherUsers()
	{
		ResetDisplayObject();
		List<CUserRelationUnitData> allStranges = CData.userRelation.GetAllStranges();
		for (int i = 0; i < allStranges.Count; i++)
		{
			FriendCell cell = GetCell();
			cell.SetData(allStranges[i]);
		}
		if (allStranges.Count == 0)
		{
			txtTips.cachedGameObject.SetActive(value: true);
			txtTips.text = CConfig.CString.GetStr("friend_no_player_info");
		}
		else
		{
			txtTips.cachedGameObject.SetActive(value: false);
		}
		txtAmount.text = string.Empty;
	}

	/// <summary>
	/// Each application is copied into a new CUserRelationUnitData, the type FriendCell takes, and
	/// fields not copied keep their defaults. The label reads count over nApplyFriendMaxCount, for
	/// example 3/20 for three pending applications and a limit of 20.
	/// </summary>
	private void ShowApplyList()
	{
		ResetDisplayObject();
		List<Network.stFriendApplyInfo> friendApplyList = CData.userRelation.GetFriendApplyList();
		for (int i = 0; i < friendApplyList.Count; i++)
		{
			FriendCell cell = GetCell();
			CUserRelationUnitData cUserRelationUnitData = new CUserRelationUnitData();
			cUserRelationUnitData.targetUserID = friendApplyList[i].lUserID;
			cUserRelationUnitData.strTargetUserName = friendApplyList[i].strUserName;
			cUserRelationUnitData.nTargetUserFace = friendApplyList[i].nFace;
			cUserRelationUnitData.nTargetUserLev = friendApplyList[i].nlevel;
			cUserRelationUnitData.nTargetUserVip = friendApplyList[i].nVip;
			cUserRelationUnitData.ucOnline = friendApplyList[i].ucOnline;
			cUserRelationUnitData.nCreateSec = friendApplyList[i].nApplyTime;
			cell.ShowApplyData(cUserRelationUnitData);
		}
		if (friendApplyList.Count == 0)
		{
			txtTips.cachedGameObject.SetActive(value: true);
			txtTips.text = CConfig.CString.GetStr("friend_no_player_info");
		}
		else
		{
			txtTips.cachedGameObject.SetActive(value: false);
		}
		Utils.SetActiveSafety(txtAmount.gameObject, false);
		Utils.SetActiveSafety(txtApplyAmount.gameObject, true);
		Utils.SetActiveSafety(txtBlackAmount.gameObject, false);
		txtApplyAmount.text = friendApplyList.Count + "/" + CConfig.Config.nApplyFriendMaxCount;
	}

	/// <summary>
	/// Rows are filled in black-list mode, which shows each row's delete button and hides its apply
	/// and strength groups.
	/// </summary>
	private void ShowBlackListUsers()
	{
		ResetDisplayObject();
		List<CUserRelationUnitData> allBlackList = CData.userRelation.GetAllBlackList();
		for (int i = 0; i < allBlackList.Count; i++)
		{
			FriendCell cell = GetCell();
			cell.SetData(allBlackList[i], isBlackList: true);
		}
		if (allBlackList.Count == 0)
		{
			txtTips.cachedGameObject.SetActive(value: true);
			txtTips.text = CConfig.CString.GetStr("friend_no_black_list");
		}
		else
		{
			txtTips.cachedGameObject.SetActive(value: false);
		}
		Utils.SetActiveSafety(txtAmount.gameObject, false);
		Utils.SetActiveSafety(txtApplyAmount.gameObject, false);
		Utils.SetActiveSafety(txtBlackAmount.gameObject, true);
		txtBlackAmount.text = allBlackList.Count + "/" + CConfig.Config.nBlackAmountLimit;
	}

	/// <summary>
	/// Must run before a series of GetCell calls. It rewinds the cursor to the template position
	/// and hides, deselects and restacks every pooled row, so rows left over from a longer list
	/// stay invisible.
	/// </summary>
	private void ResetDisplayObject()
	{
		Vector3 localPosition = goCell.transform.localPosition;
		xNow = (int)localPosition.x;
		yNow = (int)localPosition.y;
		nowIndex = 0;
		for (int i = 0; i < cellList.Count; i++)
		{
			cellList[i].gameObject.SetActive(value: false);
			cellList[i].isSelect = false;
			cellList[i].transform.localPosition = localPosition;
		}
	}

	/// <summary>
	/// Reuses the pooled row at nowIndex or, when the pool is used up, clones the template under
	/// the scroll view and hooks its click. Activating the row here matters: a clone of the hidden
	/// template stays inactive, and its FriendCell Awake, which finds the widgets, runs only on
	/// activation, before SetData needs them. Example: with the template at y = 0, three calls
	/// place rows at 0, -105 and -210.
	/// </summary>
	private FriendCell GetCell()
	{
		FriendCell friendCell = null;
		if (cellList.Count > nowIndex)
		{
			friendCell = cellList[nowIndex];
		}
		else
		{
			friendCell = NGUITools.AddChild(scrollView.gameObject, goCell).GetComponent<FriendCell>();
			UIEventListener.Get(friendCell.gameObject).onClick = onClickCellEvent;
			cellList.Add(friendCell);
		}
		nowIndex++;
		if (friendCell != null)
		{
			friendCell.transform.localPosition = new Vector3(xNow, yNow, 0f);
			friendCell.gameObject.SetActive(value: true);
			yNow -= nHeight;
		}
		return friendCell;
	}

	/// <summary>
	/// Selection is exclusive, since every row is deselected before the clicked one is marked. The
	/// chat panel opens with the row's ID, and that ID becomes the open chat so its broadcasts stop
	/// raising flags. The row flag is cleared before the tab flag is recomputed, so it no longer
	/// counts.
	/// </summary>
	private void onClickCellEvent(GameObject go)
	{
		FriendCell clickedCell = go.GetComponent<FriendCell>();
		if (clickedCell != null)
		{
			for (int i = 0; i < cellList.Count; i++)
			{
				cellList[i].isSelect = false;
			}
			clickedCell.isSelect = true;
			EventDispatcher.GameWorld.DispatchEvent("strShowFrinedChatPanel", clickedCell.friendID);
			lCurChatFriendID = clickedCell.friendID;
			clickedCell.ShowFlag(isShow: false);
			UpdateChatFlag();
		}
	}

	/// <summary>
	/// Bulk give and receive go straight to the relation data with no count check here.
	/// </summary>
	private void onBtnGive()
	{
		CData.userRelation.AutoGiveStrength();
	}

	private void onBtnReceive()
	{
		CData.userRelation.AutoReceiveStrength();
	}

	/// <summary>
	/// Bulk accept and refuse are sent only when at least one application is pending.
	/// </summary>
	private void onBtnAgree()
	{
		if (CData.userRelation.GetApplyFriendCount() > 0)
		{
			CData.userRelation.AutoAgreeAddFriend();
		}
	}

	private void onBtnRefuse()
	{
		if (CData.userRelation.GetApplyFriendCount() > 0)
		{
			CData.userRelation.AutoRefuseAddFriend();
		}
	}

	/// <summary>
	/// With an empty black list only a tip is shown. Otherwise deleting every entry waits for OK in
	/// the confirm dialog.
	/// </summary>
	private void onBtnOneKeyDel()
	{
		int blackListCount = CData.userRelation.GetBlackListCount();
		if (blackListCount == 0)
		{
			CUIPanelContral.ShowTipByKey("friend_no_black_list");
		}
		else
		{
			CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), CConfig.CString.FormatStr("friend_confirm_del_all"), (VoidDelegateEventHandler)delegate
			{
				CData.userRelation.DelAllBlackRelation();
			});
		}
	}
}
