/*
 * Runs a chat panel for one friend or stranger, with a header (name, level, online state, face,
 * VIP) above a scrolling history and a send box. Show looks the user ID up among friends and then
 * strangers, sets isFriend and which of the add or delete buttons is visible, redraws the history
 * and slides the panel in if it was hidden. Each "chatBroadcast" event that involves the local
 * player or the shown user redraws the panel while it is active. History rows come from two pools
 * of cloned templates laid out by one shared cursor. Update turns the shared
 * CGlobalData.fLastTalkTime into a three-second send countdown, and delete or add goes through a
 * confirm dialog first.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendSubChatPanel : MonoBehaviour {
    private UILabel txtUserName = null;
    private UILabel txtUserLevel = null;
    private UILabel txtUserLine = null;
    private UILabel txtFriendVIPLevel = null;
    private ExButton btnUserInfo = null; //查看玩家信息
    private ExButton btnAddFriend = null;//添加好友
    private ExButton btnDeleteFriend = null;//删除好友

    private UIScrollView scrollView = null;
    /// <summary>
    /// Row templates, hidden in Awake. The chat item template's position is the starting cursor for
    /// rows from both pools.
    /// </summary>
    private GameObject chatItemPrefab = null;
    private GameObject chatInfoPrefab = null;

    private UITexture imgUserFace = null;
    private UIInput txtInput = null;
    private ExButton btnSend = null;
    private UILabel txtSend = null;
    private GameObject goSendMask = null;

    /// <summary>
    /// The user being shown. It stays null until Show finds the ID, and every button handler does
    /// nothing while it is null.
    /// </summary>
    private CUserRelationUnitData saveFriendData = null;
    /// <summary>
    /// True when the user was found among friends. Strangers get the add button and a leading tip
    /// row in the history.
    /// </summary>
    private bool isFriend = false;  //是否好友
    /// <summary>
    /// Records whether the panel was already active when Show began, so that a refresh skips the
    /// slide-in.
    /// </summary>
    private bool isDisplay = false; //显示状态

    private List<FriendChatCell> chatItemList = new List<FriendChatCell>();
    private List<FriendInfoCell> chatInfoList = new List<FriendInfoCell>();

    /// <summary>
    /// Counts rows of both kinds placed since the last reset, and both pools are indexed by it. A
    /// pool slot is reused only when that pool already holds more cells than the rows placed so
    /// far.
    /// </summary>
    private int nowIndex = 0;
    private float xNow = 0;
    /// <summary>
    /// Moves downward by each placed row's height difference.
    /// </summary>
    private float yNow = 0;

	/// <summary>
	/// The profile and add buttons start hidden. The broadcast handler registered here is removed
	/// in OnDestroy.
	/// </summary>
	void Awake() {
        txtUserName = this.transform.FindChild("FriendBaseInfo/txtName").GetComponent<UILabel>();
        txtUserLevel = this.transform.FindChild("FriendBaseInfo/txtLev").GetComponent<UILabel>();
        txtUserLine = this.transform.FindChild("FriendBaseInfo/onLine").GetComponent<UILabel>();
        txtFriendVIPLevel = this.transform.FindChild("FriendBaseInfo/Vip").GetComponent<UILabel>();

        btnUserInfo = this.transform.FindChild("FriendBaseInfo/btnShowInfo").GetComponent<ExButton>();
        btnUserInfo.onClick.Add(new EventDelegate(onBtnUserInfoClick));
        btnUserInfo.gameObject.SetActive(false);
        btnDeleteFriend = this.transform.FindChild("FriendBaseInfo/btnDelete").GetComponent<ExButton>();
        btnDeleteFriend.onClick.Add(new EventDelegate(onBtnDeleteFriendClick));
        btnAddFriend = this.transform.FindChild("FriendBaseInfo/btnAddFriend").GetComponent<ExButton>();
        btnAddFriend.onClick.Add(new EventDelegate(onBtnAddFriendClick));
        btnAddFriend.gameObject.SetActive(false);

        imgUserFace = this.transform.FindChild("FriendBaseInfo/FriendFace/icon").GetComponent<UITexture>();
        scrollView = this.transform.FindChild("TalkList/Scroll View").GetComponent<UIScrollView>();
        chatItemPrefab = scrollView.transform.FindChild("ChatItem").gameObject;
        chatInfoPrefab = scrollView.transform.FindChild("ChatInfo").gameObject;
        chatItemPrefab.SetActive(false);
        chatInfoPrefab.SetActive(false);
        txtInput = this.transform.FindChild("TalkInput/Input").GetComponent<UIInput>();
        btnSend = this.transform.FindChild("TalkInput/btnSend").GetComponent<ExButton>();
        btnSend.onClick.Add(new EventDelegate(onBtnSendChatClick));
        txtSend = btnSend.transform.FindChild("Label").GetComponent<UILabel>();

        goSendMask = btnSend.transform.FindChild("SendMask").gameObject;
        goSendMask.SetActive(false);

        EventDispatcher.GameWorld.Regist("chatBroadcast", OnChatBroadcast);
	}

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("chatBroadcast", OnChatBroadcast);
    }

    /// <summary>
    /// A message matches when its sender or receiver is the local account or the shown user. The
    /// redraw is a full Show with the same ID, so relation data is read again.
    /// </summary>
    object OnChatBroadcast(params object[] objs)
    {
        CChatUnitData data = EventDispatcher.GetParamValue<CChatUnitData>(0, objs);
        if (data != null && saveFriendData != null)
        {
            long selfUID = CData.playerInfo.nAccountID;
            long targetUID = saveFriendData.targetUserID;
            if (data.nRecvAccountID == selfUID || data.nSendAccountID == selfUID ||
                data.nRecvAccountID == targetUID || data.nSendAccountID == targetUID
                )
            {
                if (this.gameObject.activeSelf == true)
                {//显示状态刷新
                    Show(targetUID);
                }
            }
        }
        return null;
    }
    /// <summary>
    /// An ID of zero or less does not activate the panel, but both lookups still run. If neither
    /// lookup finds the user, saveFriendData becomes null and the header, buttons and isFriend are
    /// left as they were.
    /// </summary>
    public void Show(long nFriendID)
    {
        // Read before activation, so it reflects whether the panel was visible before this call.
        isDisplay = this.gameObject.activeSelf;
        if (nFriendID > 0)
        {
            this.gameObject.SetActive(true);
        }
        saveFriendData = CData.userRelation.GetFriendInfoByID(nFriendID);
        if (saveFriendData != null)
        {
            isFriend = true;
            btnDeleteFriend.gameObject.SetActive(true);
            btnAddFriend.gameObject.SetActive(false);
        }
        else
        {
            saveFriendData = CData.userRelation.GetStrangesInfoByID(nFriendID);
            if (saveFriendData != null)
            {
                isFriend = false;
                btnDeleteFriend.gameObject.SetActive(false);
                btnAddFriend.gameObject.SetActive(true);
            }
        }

        if (saveFriendData != null)
        {
            txtUserLevel.text = CConfig.CString.FormatStr("comm_level_en", saveFriendData.nTargetUserLev);
            txtUserName.text = saveFriendData.strTargetUserName;
            if (saveFriendData.IsOnline)
            {
                txtUserLine.text = "[ffd97d]" + CConfig.CString.FormatStr("status_online");
            }
            else
            {
                txtUserLine.text = "[747474]" + CConfig.CString.FormatStr("status_offline");
            }
            // The stored face value is a type ID and is mapped to a look-face ID before the
            // texture is loaded.
            int nFace = CConfig.RoleType.GetLookFaceByTypeID(saveFriendData.nTargetUserFace);
            CResManager.singleton.LoadRoleFaceHUDUIRes(imgUserFace, nFace);

            if (saveFriendData.nTargetUserVip > 0)
            {
                txtFriendVIPLevel.gameObject.SetActive(true);
                txtFriendVIPLevel.text = saveFriendData.nTargetUserVip.ToString();
            }
            else
            {
                txtFriendVIPLevel.gameObject.SetActive(false);
            }
            List<CChatUnitData> tempList = CData.playerInfo.GetFriendChatData(saveFriendData.targetUserID);
            ShowChat(tempList);

            // Slides in only on the first open; refreshes keep the current position.
            if (isDisplay == false)
            {
                ShowPanel();
            }
        }
    }

    /// <summary>
    /// Deactivates at once, with no slide-out.
    /// </summary>
    public void Hidden()
    {
        OnPanelHiddenDone();
    }
    void OnPanelHiddenDone()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts at x = -100 and moves to x = 440 over 0.2 seconds.
    /// </summary>
    public void ShowPanel()
    {
        this.transform.localPosition = new Vector3(-100f, 0f, 0f);
        TweenPosition.Begin(this.gameObject, 0.2f, new Vector3(440f, 0f, 0f));
    }

    /// <summary>
    /// Adds a tip row below the current rows without rebuilding the history.
    /// </summary>
    public void SetStateOffline()
    {
        AddTips(CConfig.CString.GetStr("friend_not_online"));
    }

    /// <summary>
    /// Rebuilds the history. A stranger first gets a tip row, then messages are placed from the
    /// last list index down to the first, so [A, B, C] shows C, B, A from top to bottom. Each
    /// message is marked read as it is drawn.
    /// </summary>
    void ShowChat(List<CChatUnitData> chatList)
    {
        if (saveFriendData != null)
        {
            ResetChatDisplay();
            if(isFriend == false){
                FriendInfoCell chatCell = GetChatInfoCell();
                chatCell.SetData(CConfig.CString.GetStr("friend_add_tips_0"));
                yNow -= chatCell.GetHeightDiff();
            }
            for (int i = chatList.Count - 1; i >= 0; i--)
            {
                FriendChatCell cell = GetChatItemCell();
                cell.SetData(chatList[i]);
                // Sets the flag on the cached chat objects themselves, not on copies.
                chatList[i].isHaveRead = true;
                yNow -= cell.GetHeightDiff();
            }

            //显示最新消息
            Vector2 PageSize = NGUIMath.GetPivotOffset(scrollView.contentPivot);
            // Sets the vertical drag amount to 1, at the contents pivot's x. The second call also
            // updates the scrollbars.
            scrollView.SetDragAmount(PageSize.x, 1, false);
            scrollView.SetDragAmount(PageSize.x, 1, true);
        }
    }

    /// <summary>
    /// Places one info row at the current cursor and moves the cursor down. The next ShowChat
    /// rebuild drops the row.
    /// </summary>
    void AddTips(string strTips)
    {
        FriendInfoCell chatCell = GetChatInfoCell();
        chatCell.SetData(strTips);
        float diffHeight = chatCell.GetHeightDiff();
        yNow -= diffHeight;
        scrollView.ResetPosition();
    }
    /// <summary>
    /// Parks and hides every cell in both pools, then puts the cursor at the template's x and one
    /// unit below its y.
    /// </summary>
    void ResetChatDisplay()
    {
        int i = 0;
        Vector3 masterPos = chatItemPrefab.transform.localPosition;

        for (i = 0; i < chatItemList.Count; i++)
        {
            chatItemList[i].transform.localPosition = masterPos;
            chatItemList[i].gameObject.SetActive(false);
        }
        for (i = 0; i < chatInfoList.Count; i++)
        {
            chatInfoList[i].transform.localPosition = masterPos;
            chatInfoList[i].gameObject.SetActive(false);
        }

        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
        nowIndex = 0;
        xNow = masterPos.x;
        yNow = (masterPos.y - 1f);
    }

    /// <summary>
    /// Does not move the cursor; callers subtract the cell's GetHeightDiff afterwards.
    /// </summary>
    FriendChatCell GetChatItemCell()
    {
        FriendChatCell cell = null;
        if (chatItemList.Count > nowIndex)
        {
            cell = chatItemList[nowIndex];
        }
        else
        {
            cell = NGUITools.AddChild(scrollView.gameObject, chatItemPrefab).GetComponent<FriendChatCell>();
            chatItemList.Add(cell);
        }
        nowIndex++;
        if (cell != null)
        {
            cell.transform.localPosition = new Vector3(xNow, yNow, 0f);
            cell.gameObject.SetActive(true);
        }
        return cell;
    }

    FriendInfoCell GetChatInfoCell()
    {
        FriendInfoCell cell = null;
        if (chatInfoList.Count > nowIndex)
        {
            cell = chatInfoList[nowIndex];
        }
        else
        {
            cell = NGUITools.AddChild(scrollView.gameObject, chatInfoPrefab).GetComponent<FriendInfoCell>();
            chatInfoList.Add(cell);
        }
        nowIndex++;
        if (cell != null)
        {
            cell.transform.localPosition = new Vector3(xNow, yNow, 0f);
            cell.gameObject.SetActive(true);
        }
        return cell;
    }
	/// <summary>
	/// CGlobalData.fLastTalkTime of zero means no cooldown. While less than 3 seconds have passed,
	/// the label counts down; after that it is restored and the stamp is cleared to zero. A mask
	/// covers the button instead of disabling it.
	/// </summary>
	void Update () {
        bool isCDTime = false;  //发送聊天按钮cd时间
        if (CGlobalData.fLastTalkTime > 0.0f)
        {
            if (Time.time - CGlobalData.fLastTalkTime < 3.0f)
            {
                int nTime = Mathf.CeilToInt(3.0f - (Time.time - CGlobalData.fLastTalkTime));
                if (nTime > 0)
                {
                    isCDTime = true;
                    txtSend.text = Utils.FormatString("[747474]", CConfig.CString.FormatStr("chatSendCDTime", nTime));
                }
                else
                {
                    txtSend.text = CConfig.CString.GetStr("chatSend");
                    isCDTime = false;
                }
            }
            else
            {
                txtSend.text = CConfig.CString.GetStr("chatSend");
                CGlobalData.fLastTalkTime = 0f;
                isCDTime = false;
            }
        }
        else
        {
            isCDTime = false;
        }

        if (isCDTime)
        {
            // The mask is switched only when its state differs, so it is not toggled every frame.
            if (goSendMask.activeSelf == false)
            {
                goSendMask.SetActive(true);
            }
        }
        else
        {
            if (goSendMask.activeSelf == true)
            {
                goSendMask.SetActive(false);
            }
        }
	}


    /// <summary>
    /// Requests the profile by both ID and name of the shown user.
    /// </summary>
    void onBtnUserInfoClick()
    {
        if (saveFriendData != null)
        {
            CData.role.QueryOtherPlayerInfo(saveFriendData.targetUserID, saveFriendData.strTargetUserName);
        }
    }

    /// <summary>
    /// Asks for confirmation with the name highlighted. The removal itself happens in
    /// onDeleteFriendEvent.
    /// </summary>
    void onBtnDeleteFriendClick() {
        if (saveFriendData != null)
        {
            CUIPanelContral.ShowConfirmDialogWithOKCancel(
                CConfig.CString.GetStr("comm_prompt"), 
                CConfig.CString.FormatStr("friend_delete_tips",Utils.FormatString("[ffd97d]",saveFriendData.strTargetUserName)), 
                onDeleteFriendEvent);
        }
    }

    /// <summary>
    /// Reads saveFriendData when the dialog is confirmed, so if Show changed the user while the
    /// dialog was open, the newly shown user is removed.
    /// </summary>
    void onDeleteFriendEvent()
    {
        if (saveFriendData != null)
        {
            CData.userRelation.DelUserRelation(saveFriendData.targetUserID);
        }
    }

    void onBtnAddFriendClick() {
        if (saveFriendData != null)
        {
            CUIPanelContral.ShowConfirmDialogWithOKCancel(
                CConfig.CString.GetStr("comm_prompt"), 
                CConfig.CString.FormatStr("friend_add_tips_1", Utils.FormatString("[ffd97d]", saveFriendData.strTargetUserName)),
                onAddFriendEvent);
        }
    }

    /// <summary>
    /// The add request goes by name, not by ID.
    /// </summary>
    void onAddFriendEvent()
    {
        if (saveFriendData != null)
        {
            CData.userRelation.AddUserRelation(saveFriendData.strTargetUserName);
        }
    }

    //发送聊天信息
    void onBtnSendChatClick()
    {
        // The checks run in this order: target online, non-empty input, 3-second interval, then
        // relation age. The first one that fails stops the send.
        if (saveFriendData != null)
        {
            if (saveFriendData.IsOnline)
            {
                if (txtInput.value.Length > 0)
                {
                    // A click within 3 seconds of the last send gets a tip instead of a message.
                    // This repeats the countdown that Update shows on the mask.
                    if (CGlobalData.fLastTalkTime > 0.0f)
                    {
                        int nChatDelayTime = CConfig.Config.GetWorldCharDelayTime();
                        if (Time.time - CGlobalData.fLastTalkTime < 3.0f)
                        {
                            CUIPanelContral.ShowTipByKey("chatSendTimeInterval", 3);
                            return;
                        }
                    }
                    // When chat with non-friends is off and a minimum age is set, sending is
                    // blocked until nCreateSec is that old. The tip shows whole days by integer
                    // division: 172800 gives 2, 100000 gives 1, and under a day gives 0.
                    if (CConfig.Config.isCanUnFriendChat == 0 && CConfig.Config.FriendChatSceond >0)
                    {//开启限制
                        if (Utils.GetServerTimeStamp() - saveFriendData.nCreateSec < CConfig.Config.FriendChatSceond)
                        {//未通过限制
                            int day = CConfig.Config.FriendChatSceond / (3600 * 24);
                            CUIPanelContral.ShowTipByKey("private_chat_not_allowed", day);
                            return;
                        }
                    }
                    // The channel is chosen by a name lookup at send time, not by isFriend.
                    if (CData.userRelation.CheckFriendByName(saveFriendData.strTargetUserName))
                    {
                        CData.playerInfo.SendFriendChat(saveFriendData.strTargetUserName, txtInput.value);
                    }
                    else
                    {
                        CData.playerInfo.SendPrivateChat(saveFriendData.strTargetUserName, txtInput.value);
                    }
                    // The input is cleared after sending; fLastTalkTime is not set here.
                    txtInput.value = string.Empty;
                }
            }
            else
            {
                // For an offline target, nothing is sent and only a local tip row is added.
                AddTips(CConfig.CString.GetStr("friend_not_online"));
            }
        }
    }
}
