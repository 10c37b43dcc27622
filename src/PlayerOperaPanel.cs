/*
 * Shows a popup of actions on another player, whose ID and name are read from CGlobalData. Awake
 * caches the labels and buttons, wires each button, and shows either the shield button or the
 * fight button depending on whether the player is in the small map. When LoadUIComplete arrives
 * with this panel's ID, the invite button is set from the player's own corps, and a simple-info
 * query for the target is sent. The reply event fills the labels, face and title icon, then
 * activates and centres the panel. Look, send, shield, close and mask clicks end by destroying the
 * panel; friend, fight and invite leave it open.
 */
using Network;
using UnityEngine;

public class PlayerOperaPanel : MonoBehaviour
{
    /// <summary>
    /// for 界面遮罩。
    /// </summary>
    private GameObject objMask;
    /// <summary>
    /// for 界面自体。
    /// </summary>
    private GameObject objPanelMain;
    /// <summary>
    /// for 玩家姓名Lable。
    /// </summary>
    private UILabel lblName;
    /// <summary>
    /// for 玩家等级Lable。
    /// </summary>
    private UILabel lblLev;
    /// <summary>
    /// for 玩家战斗力Lable。
    /// </summary>
    private UILabel lblFight;
    /// <summary>
    /// for 玩家vip等级Lable。
    /// </summary>
    private UILabel lblVip;
    /// <summary>
    /// for 玩家头像。
    /// </summary>
    private UITexture imgHeroIcon;
    /// <summary>
    ///for 玩家官位头像
    /// </summary>
    private UITexture imgHeroTitleIcon;
    /// <summary>
    /// 玩家官位Lable
    /// </summary>
    private UILabel lblHeroTitleName;
    /// <summary>
    /// 官位等级Lable
    /// </summary>
    private UILabel m_labelHeroTitleLevel;
    /// <summary>
    /// 屏蔽按钮
    /// </summary>
    private ExButton btnShield;
    //打劫按钮
    private ExButton btnFight;
    /// <summary>
    /// 是否已经是好友按钮。
    /// </summary>
    private ExButton btnFriend;
    /// <summary>
    /// 邀请加入军团。
    /// </summary>
    private ExButton btnInvite;
    /// <summary>
    /// 所在军团Lable。
    /// </summary>
    private UILabel lblFamilyName;
    /// <summary>
    /// 是否在军团。
    /// </summary>
    private bool m_isInCorps;


    void Awake()
    {
        objMask = transform.FindChild("sprMask").gameObject;
        objPanelMain = transform.FindChild("PanelMain").gameObject;
        Transform trans = objPanelMain.transform;
        lblName = trans.FindChild("PlayerInfo/txtPlayerName").GetComponent<UILabel>();
        lblLev = trans.FindChild("PlayerInfo/txtLevel").GetComponent<UILabel>();
        lblFight = trans.FindChild("PlayerInfo/txtFight").GetComponent<UILabel>();
        lblVip = trans.FindChild("PlayerInfo/txtVIPLevel").GetComponent<UILabel>();
        imgHeroIcon = trans.FindChild("PlayerInfo/imgPlayerFace").GetComponent<UITexture>();
        imgHeroTitleIcon = trans.FindChild("PlayerInfo/imgTitleIcon").GetComponent<UITexture>();
        lblHeroTitleName = trans.FindChild("PlayerInfo/txtTitleName").GetComponent<UILabel>();
        m_labelHeroTitleLevel = trans.FindChild("PlayerInfo/txtTitleLevel").GetComponent<UILabel>();
        lblFamilyName = trans.FindChild("PlayerInfo/txtFamilyName").GetComponent<UILabel>();
        //添加事件
        UIEventListener.Get(objMask).onClick = OnClickMaskEvent;
        //查看
        ExButton btnLook = trans.FindChild("Buttons/btnLook").GetComponent<ExButton>();
        btnLook.onClick.Add(new EventDelegate(OnBtnLookClick));
        //加为好友
        btnFriend = trans.FindChild("Buttons/btnFriend").GetComponent<ExButton>();
        btnFriend.onClick.Add(new EventDelegate(OnBtnFriendClick));
        //发送
        ExButton btnSend = trans.FindChild("Buttons/btnSend").GetComponent<ExButton>();
        btnSend.onClick.Add(new EventDelegate(OnBtnSendClick));
        //屏蔽
        btnShield = trans.FindChild("Buttons/btnShield").GetComponent<ExButton>();
        btnShield.onClick.Add(new EventDelegate(OnBtnShieldClick));
        //打劫
        btnFight = trans.FindChild("Buttons/btnFight").GetComponent<ExButton>();
        btnFight.onClick.Add(new EventDelegate(OnBtnFightClick));
        // Which of shield or fight is shown is decided once in Awake and not refreshed while the
        // panel lives.
        if (CData.social.IsInMinMap())
        {
            Utils.SetActiveSafety(btnShield.gameObject, false);
            Utils.SetActiveSafety(btnFight.gameObject, true);
        }
        else
        {
            Utils.SetActiveSafety(btnShield.gameObject, true);
            Utils.SetActiveSafety(btnFight.gameObject, false);
        }
        //邀请
        btnInvite = trans.FindChild("Buttons/btnInvite").GetComponent<ExButton>();
        btnInvite.onClick.Add(new EventDelegate(OnBtnInviteClick));
        //关闭
        ExButton btnClose = trans.FindChild("btnClose").GetComponent<ExButton>();
        btnClose.onClick.Add(new EventDelegate(OnBtnCloseClick));
        // Both registrations are undone in OnDestroy and must stay paired with it.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("actQueryOthersSamplePlayerInfo", OnSyncOtherSimplePlayerInfo);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("actQueryOthersSamplePlayerInfo", OnSyncOtherSimplePlayerInfo);
    }

    void OnEnable()
    {
        
    }

    /// <summary>
    /// for 点击遮罩事件。
    /// </summary>
    /// <param name="go"></param>
    private void OnClickMaskEvent(GameObject go)
    {
        CloseUI();
    }

    /// <summary>
    /// for 查看。
    /// </summary>
    private void OnBtnLookClick()
    {
        CloseUI();
        // Closes first, then asks for the target's full info by ID and name.
        CData.role.QueryOtherPlayerInfo(CGlobalData.nPlayerOperaUesrID, CGlobalData.strPlayerOperaUserName);
    }
    /// <summary>
    /// for 添加好友
    /// </summary>
    private void OnBtnFriendClick()
    {
        // The friend check goes by name. An existing friend gets a tip and no request is sent.
        if (CData.userRelation.CheckFriendByName(CGlobalData.strPlayerOperaUserName))
        {
            CUIPanelContral.ShowTipByKey("friend_add_error");
            return;
        }
        CData.userRelation.AddUserRelation(CGlobalData.strPlayerOperaUserName);
        return;
    }

    /// <summary>
    /// for 屏蔽
    /// </summary>
    private void OnBtnShieldClick()
    {
        // The blacklist check goes by user ID, unlike the name-based friend check.
        bool inblacklist=CData.userRelation.IsInBlackList(CGlobalData.nPlayerOperaUesrID);
        if (inblacklist == true)
        {
            CUIPanelContral.ShowTipByKey("friend_already_is_black");
            return;
        }
        CData.userRelation.AddBlackUserRelation(CGlobalData.nPlayerOperaUesrID);
        EventDispatcher.GameWorld.DispatchEvent("strChatPanelUpdateUI");//地图中的聊天界面要刷新界面中的聊天信息，确保屏蔽的玩家语言不被接受到。
        CloseUI();
    }

    /// <summary>
    /// for 发送
    /// </summary>
    private void OnBtnSendClick()
    {
        // An open chat panel is told by event to switch to a private talk with the target.
        // Otherwise the chat panel is opened straight into that talk.
        if (CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_CHAT_PANEL))
        {
            EventDispatcher.GameWorld.DispatchEvent("strChatPanelPersonTalk", CGlobalData.strPlayerOperaUserName);
        }
        else
        {
            CUIPanelContral.ShowChatPanelByPersonTalk(CGlobalData.strPlayerOperaUserName);
        }
        CloseUI();
    }

    /// <summary>
    /// for 打劫
    /// </summary>
    private void OnBtnFightClick()
    {
        // Re-checks the map at click time and shows a generic tip outside the small map.
        if (CData.social.IsInMinMap())
        {
            CData.social.MinRobFight();
        }
        else
        {
            CUIPanelContral.ShowTipByKey("fun_open_tips_normal");
        }
    }
   

    /// <summary>
    /// for 邀请
    /// </summary>
    private void OnBtnInviteClick()
    {
        // Players without a corps (ID 0 or below) send nothing; OnLoadUIComplete also disables the
        // button for them.
        if (CData.playerInfo.nCorpsID > 0)
        {
            CData.corps.InvitePlayerJoinCorp(CGlobalData.nPlayerOperaUesrID);
        }
    }

    /// <summary>
    /// for 关闭
    /// </summary>
    private void OnBtnCloseClick()
    {
        CloseUI();
    }

    /// <summary>
    /// for LoadUIComplete事件回掉。
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    object OnLoadUIComplete(params object[] objs)
    {
        // LoadUIComplete is broadcast for every panel, so only this panel's ID goes on.
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIPanelID != CUIIDDefine.UI_PLAYER_OPERA_PANEL_ID)
        {
            return null;
        }
        // Despite its name, bGrayInvite is true when the player has a corps, and the button is
        // then enabled and not grey.
        bool bGrayInvite = (CData.playerInfo.nCorpsID > 0);
        btnInvite.isGrayModel = !bGrayInvite;
        btnInvite.isEnabled = bGrayInvite;
        // The reply arrives as actQueryOthersSamplePlayerInfo and is handled by
        // OnSyncOtherSimplePlayerInfo.
        CData.role.QuerySimpleOtherPlayerInfo(CGlobalData.nPlayerOperaUesrID, CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS);
        return null;
    }
    /// <summary>
    /// for actQueryOthersSamplePlayerInfo事件回掉
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    object OnSyncOtherSimplePlayerInfo(params object[] objs)
    {
        // A reply without info changes nothing and leaves the panel as it was.
        Network.stOthersPlayerInfo info = EventDispatcher.GetParamValue<Network.stOthersPlayerInfo>(0, objs);
        if (info == null)
        {
            return null;
        }
        // The name comes from CGlobalData, not from the reply.
        lblName.text = CGlobalData.strPlayerOperaUserName;
        lblLev.text = CConfig.CString.FormatStr("comm_level_ex_cn",info.nLev);
        lblFight.text = info.nMultiForce.ToString();
        lblVip.text = info.nVIP.ToString();
        // An empty corps name is shown as the text for "comm_key_no".
        lblFamilyName.text = info.strCorpsName.Length > 0 ? info.strCorpsName : CConfig.CString.GetStr("comm_key_no");
        m_isInCorps = info.strCorpsName.Length > 0;
        CResManager.singleton.LoadRoleFaceUIRes(imgHeroIcon, info.nFace, string.Empty);
        //头像
        CPeerageTypeUnitConfig peerageinfo = CConfig.PeerageType.GetPeerageUnitConfig(info.nTitle);
        // Without a title config, the icon and title name are cleared, but the title level label
        // keeps its old text.
        if (peerageinfo != null)
        {
            CResManager.singleton.LoadPeerageIconUIRes(imgHeroTitleIcon, peerageinfo.nIcon, string.Empty);
            //姓名
            lblHeroTitleName.text = peerageinfo.GetColorName(false);
            //等级
            m_labelHeroTitleLevel.text = peerageinfo.GetStarName(); 
        }
        else
        {
            imgHeroTitleIcon.mainTexture = null;
            lblHeroTitleName.text = string.Empty;
        }
        UILabel btnLabel = btnFight.transform.FindChild("txt").GetComponent<UILabel>();
        // Relabels the fight button only inside the small map.
        if (btnLabel != null && CData.social.IsInMinMap())
        {
            btnLabel.text = CConfig.CString.FormatStr("MinBtnRob");
        }
        // Shown and centred only after the data has arrived.
        gameObject.SetActive(true);
        transform.localPosition = Vector3.zero;
        // Known friends only get a grey button. It stays clickable, and OnBtnFriendClick shows a
        // tip instead of sending a request.
        if (CData.userRelation.CheckFriendByName(CGlobalData.strPlayerOperaUserName))
        {
            btnFriend.isGrayModel = true;
        }
        return null;
    }

    void CloseUI()
    {
        // Destroys the panel rather than hiding it, so the next opening runs Awake again.
        CUIManager.singleton.DestroyUI(this.gameObject);
    }
}
