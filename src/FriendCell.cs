/*
 * Renders one row of a friend-related list and turns its button clicks into relation requests.
 * Awake finds the child widgets once and wires the click handlers. Optional children such as the
 * apply, strength, delete and chat-flag groups are null-checked there, so one prefab layout can
 * leave them out. SetData stores the row's CUserRelationUnitData in saveData and paints the
 * labels, face, strength buttons and chat flag. The click handlers read saveData afterwards, so
 * SetData or ShowApplyData must run before a click. The grey state SetData puts on the give and
 * receive buttons is the same flag onBtnGive and onBtnReceive read to choose between sending a
 * request and showing a tip.
 */
using UnityEngine;

public class FriendCell : MonoBehaviour
{
	private UILabel txtFriendName;

	private UILabel txtFriendLevel;

	private UILabel txtFriendVIPLevel;

	private UITexture imgUserFace;

	private Transform sprSelect;

	private Transform btnAdd;

	private UILabel txtOnLine;

	private ExButton btnUserInfo;

	/// <summary>
	/// Row data set by SetData and null until then; the user-info and add handlers check for null
	/// before using it.
	/// </summary>
	private CUserRelationUnitData saveData = null;

	private GameObject m_goApply;

	private ExButton m_btnR;

	private ExButton m_btnX;

	private ExButton m_btnDel;

	private GameObject m_goStrength;

	private ExButton m_btnGive;

	private ExButton m_btnReceive;

	private Transform m_tranChatFlag;

	/// <summary>
	/// The txtName, txtLev, Vip, FriendFace/icon and onLine children are looked up without a null
	/// check, so the prefab must contain them. The chat flag, selection marker and add button start
	/// hidden.
	/// </summary>
	private void Awake()
	{
		txtFriendName = base.transform.FindChild("txtName").GetComponent<UILabel>();
		txtFriendLevel = base.transform.FindChild("txtLev").GetComponent<UILabel>();
		txtFriendVIPLevel = base.transform.FindChild("Vip").GetComponent<UILabel>();
		imgUserFace = base.transform.FindChild("FriendFace/icon").GetComponent<UITexture>();
		txtOnLine = base.transform.FindChild("onLine").GetComponent<UILabel>();
		m_tranChatFlag = base.transform.FindChild("Flag");
		if (m_tranChatFlag != null)
		{
			m_tranChatFlag.gameObject.SetActive(value: false);
		}
		sprSelect = base.transform.FindChild("sprSelect");
		if (sprSelect != null)
		{
			sprSelect.gameObject.SetActive(value: false);
		}
		btnUserInfo = base.transform.FindChild("FriendFace").GetComponent<ExButton>();
		if (btnUserInfo != null)
		{
			btnUserInfo.onClick.Add(new EventDelegate(onShowUserInfoEvent));
		}
		btnAdd = base.transform.FindChild("btnAdd");
		if (btnAdd != null)
		{
			btnAdd.gameObject.SetActive(value: false);
			ExButton exBtnAdd = btnAdd.GetComponent<ExButton>();
			if (exBtnAdd != null)
			{
				exBtnAdd.onClick.Add(new EventDelegate(onBtnAddClickEvent));
			}
		}
		Transform trApply = base.transform.FindChild("apply");
		if (trApply != null)
		{
			m_goApply = trApply.gameObject;
			m_btnR = trApply.FindChild("btnR").GetComponent<ExButton>();
			m_btnR.onClick.Add(new EventDelegate(onBtnAgree));
			m_btnX = trApply.FindChild("btnX").GetComponent<ExButton>();
			m_btnX.onClick.Add(new EventDelegate(onBtnRefuse));
		}
		if (m_btnDel == null)
		{
			Transform trDel = base.transform.FindChild("btnDel");
			if (trDel != null)
			{
				m_btnDel = base.transform.FindChild("btnDel").GetComponent<ExButton>();
				m_btnDel.onClick.Add(new EventDelegate(onBtnDel));
			}
		}
		Transform trStrength = base.transform.FindChild("strength");
		if (trStrength != null)
		{
			m_goStrength = trStrength.gameObject;
			m_btnGive = trStrength.FindChild("btnGive").GetComponent<ExButton>();
			m_btnGive.onClick.Add(new EventDelegate(onBtnGive));
			m_btnReceive = trStrength.FindChild("btnReceive").GetComponent<ExButton>();
			m_btnReceive.onClick.Add(new EventDelegate(onBtnReceive));
		}
	}

	/// <summary>
	/// Queries the other player's details by ID and name, and does nothing before SetData.
	/// </summary>
	private void onShowUserInfoEvent()
	{
		if (saveData != null)
		{
			CData.role.QueryOtherPlayerInfo(saveData.targetUserID, saveData.strTargetUserName);
		}
	}

	/// <summary>
	/// The checks run in this order. A full friend list blocks the add with a tip even when no row
	/// data is set. A player already found by ID among friends gets a second tip. Otherwise a
	/// confirm dialog names the player, and on OK onAddFriendEvent sends the add request by name.
	/// </summary>
	private void onBtnAddClickEvent()
	{
		if (CData.userRelation.GetFriendCount() >= CConfig.Config.baseFriendLimit)
		{
			CUIPanelContral.ShowTipByKey("friend_count_full");
		}
		else if (saveData != null)
		{
			CUserRelationUnitData friendInfoByID = CData.userRelation.GetFriendInfoByID(saveData.targetUserID);
			if (friendInfoByID == null)
			{
				CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), CConfig.CString.FormatStr("friend_add_tips_1", Utils.FormatString("[ffd97d]", saveData.strTargetUserName, "[e7e7e7]")), onAddFriendEvent);
			}
			else
			{
				CUIPanelContral.ShowTipByKey("friend_add_tips_2");
			}
		}
	}

	private void onAddFriendEvent()
	{
		if (saveData != null)
		{
			CData.userRelation.AddUserRelation(saveData.strTargetUserName);
		}
	}

	/// <summary>
	/// Resets the per-mode widgets before filling the text, because the list panel reuses cells and
	/// the previous row's state would otherwise remain. Apply is hidden, strength is shown, and
	/// delete is shown only for the black list. ShowApplyData calls this first and then switches
	/// apply and strength back.
	/// </summary>
	public void SetData(CUserRelationUnitData userData, bool isBlackList = false)
	{
		if (userData != null)
		{
			if (m_goApply != null)
			{
				Utils.SetActiveSafety(m_goApply, false);
			}
			if (m_goStrength != null)
			{
				Utils.SetActiveSafety(m_goStrength, true);
				// On the give button, flag value 1 or 2 shows the given sprite, not grey.
				// Otherwise the button is greyed when isOverGiveStrengthTime is true and active
				// when it is false. MakePixelPerfect resizes the sprite to its new image.
				if (userData.ucStrengthFlag1 == 2 || userData.ucStrengthFlag1 == 1)
				{
					m_btnGive.normalSprite.spriteName = "haveGiven";
					m_btnGive.normalSprite.MakePixelPerfect();
					m_btnGive.isGrayModel = false;
				}
				else if (CData.userRelation.isOverGiveStrengthTime())
				{
					m_btnGive.normalSprite.spriteName = "Give";
					m_btnGive.normalSprite.MakePixelPerfect();
					m_btnGive.isGrayModel = true;
				}
				else
				{
					m_btnGive.normalSprite.spriteName = "Give";
					m_btnGive.normalSprite.MakePixelPerfect();
					m_btnGive.isGrayModel = false;
				}
				// On the receive button, flag 2 shows the received sprite. An over-limit result or
				// a flag of 0 greys it, and flag 1 leaves it active. Any other flag value matches
				// no branch, so the button keeps whatever a previous SetData gave this reused
				// cell.
				if (userData.ucStrengthFlag2 == 2)
				{
					m_btnReceive.normalSprite.spriteName = "haveReceived";
					m_btnReceive.normalSprite.MakePixelPerfect();
					m_btnReceive.isGrayModel = false;
				}
				else if (CData.userRelation.IsOverReceiveStrengthTime() || userData.ucStrengthFlag2 == 0)
				{
					m_btnReceive.normalSprite.spriteName = "Receive";
					m_btnReceive.normalSprite.MakePixelPerfect();
					m_btnReceive.isGrayModel = true;
				}
				else if (userData.ucStrengthFlag2 == 1)
				{
					m_btnReceive.normalSprite.spriteName = "Receive";
					m_btnReceive.normalSprite.MakePixelPerfect();
					m_btnReceive.isGrayModel = false;
				}
			}
			// Black-list rows override the strength group shown above, leaving only the delete
			// button of the three groups.
			if (isBlackList)
			{
				Utils.SetActiveSafety(m_goApply, false);
				Utils.SetActiveSafety(m_goStrength, false);
				Utils.SetActiveSafety(m_btnDel.gameObject, true);
			}
			else
			{
				Utils.SetActiveSafety(m_btnDel.gameObject, false);
			}
			saveData = userData;
			txtFriendName.text = saveData.strTargetUserName;
			txtFriendLevel.text = CConfig.CString.FormatStr("comm_level_ex_cn", saveData.nTargetUserLev);
			// nTargetUserFace is mapped through GetLookFaceByTypeID before loading. The load is
			// tagged with a string built from the event key and this cell's hash code.
			int lookFaceByTypeID = CConfig.RoleType.GetLookFaceByTypeID(saveData.nTargetUserFace);
			string massParam = Utils.FormatString("str_ui_role_icon_load_complete_event", this.GetHashCode());
			CResManager.singleton.LoadRoleFaceHUDUIRes(imgUserFace, lookFaceByTypeID, massParam);
			// The VIP label appears only for a level above zero; 0 or a negative value hides it.
			if (saveData.nTargetUserVip > 0)
			{
				txtFriendVIPLevel.gameObject.SetActive(value: true);
				txtFriendVIPLevel.text = saveData.nTargetUserVip.ToString();
			}
			else
			{
				txtFriendVIPLevel.gameObject.SetActive(value: false);
			}
			if (txtOnLine != null)
			{
				if (saveData.IsOnline)
				{
					txtOnLine.text = "[ffd97d]" + CConfig.CString.FormatStr("status_online");
				}
				else
				{
					txtOnLine.text = "[747474]" + CConfig.CString.FormatStr("status_offline");
				}
			}
			// The chat flag is shown when the player info reports friend chat for this row's ID.
			if (m_tranChatFlag != null)
			{
				if (CData.playerInfo.isHaveFirendChat(userData.targetUserID))
				{
					Utils.SetActiveSafety(m_tranChatFlag.gameObject, true);
				}
				else
				{
					Utils.SetActiveSafety(m_tranChatFlag.gameObject, false);
				}
			}
		}
	}

	/// <summary>
	/// Target ID of the current row, or 0 before SetData; the list panel passes it to the chat
	/// panel when the row is clicked.
	/// </summary>
	public long friendID
	{
		get
		{
			if (saveData != null)
			{
				return saveData.targetUserID;
			}
			return 0L;
		}
	}

	/// <summary>
	/// Shows or hides the selection marker and copies the same value into isLocked of an
	/// ExTabButton on this object, if there is one.
	/// </summary>
	public bool isSelect
	{
		set
		{
			if (sprSelect != null)
			{
				sprSelect.gameObject.SetActive(value);
			}
			ExTabButton tabButton = GetComponent<ExTabButton>();
			if (tabButton != null)
			{
				tabButton.isLocked = value;
			}
		}
	}

	public bool showAddButton
	{
		set
		{
			if (btnAdd != null)
			{
				btnAdd.gameObject.SetActive(value);
			}
		}
	}

	/// <summary>
	/// Order matters. SetData hides the apply group and shows the strength group, so they are
	/// switched afterwards to offer accept and refuse instead.
	/// </summary>
	public void ShowApplyData(CUserRelationUnitData userData)
	{
		SetData(userData);
		if (m_goApply != null)
		{
			Utils.SetActiveSafety(m_goApply, true);
		}
		if (m_goStrength != null)
		{
			Utils.SetActiveSafety(m_goStrength, false);
		}
	}

	/// <summary>
	/// Accept and refuse send both the applicant's name and ID, and need saveData to have been set
	/// by ShowApplyData.
	/// </summary>
	public void onBtnAgree()
	{
		CData.userRelation.AgreeAddFriend(saveData.strTargetUserName, saveData.targetUserID);
	}

	public void onBtnRefuse()
	{
		CData.userRelation.RefuseAddFriend(saveData.strTargetUserName, saveData.targetUserID);
	}

	/// <summary>
	/// Asks for confirmation first. The callback reads saveData only when OK is pressed, so it acts
	/// on whatever row the cell holds at that moment.
	/// </summary>
	public void onBtnDel()
	{
		CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), CConfig.CString.FormatStr("friend_confirm_del_one", saveData.strTargetUserName), (VoidDelegateEventHandler)delegate
		{
			CData.userRelation.DelBlackUserRelation(saveData.targetUserID);
		});
	}

	/// <summary>
	/// Flag 2 blocks the request entirely. A non-grey button sends the give request. A grey one
	/// shows the limit tip only when isOverGiveStrengthTime is true, and otherwise does nothing.
	/// With flag 1 the button shows the given sprite but is not grey, so a click still reaches
	/// GiveStrength.
	/// </summary>
	public void onBtnGive()
	{
		if (saveData.ucStrengthFlag1 != 2)
		{
			if (!m_btnGive.isGrayModel)
			{
				CData.userRelation.GiveStrength(saveData.strTargetUserName, saveData.targetUserID);
			}
			else if (CData.userRelation.isOverGiveStrengthTime())
			{
				CUIPanelContral.ShowTipByKey("friend_sent_power_times_out");
			}
		}
	}

	/// <summary>
	/// No row flag is checked here: the grey state set by SetData alone decides between sending the
	/// receive request and showing the limit tip.
	/// </summary>
	public void onBtnReceive()
	{
		if (!m_btnReceive.isGrayModel)
		{
			CData.userRelation.ReceiveStrength(saveData.strTargetUserName, saveData.targetUserID);
		}
		else if (CData.userRelation.IsOverReceiveStrengthTime())
		{
			CUIPanelContral.ShowTipByKey("friend_sent_power_fetch_times_out");
		}
	}

	/// <summary>
	/// The list panel calls this to raise the flag on a chat broadcast and to clear it when the row
	/// is clicked.
	/// </summary>
	public void ShowFlag(bool isShow)
	{
		if (m_tranChatFlag != null)
		{
			Utils.SetActiveSafety(m_tranChatFlag.gameObject, isShow);
		}
	}

	/// <summary>
	/// Returns the same value as friendID; the panel uses this form when matching chat senders to
	/// rows.
	/// </summary>
	public long GetFriendID()
	{
		if (saveData != null)
		{
			return saveData.targetUserID;
		}
		return 0L;
	}
}
