/*
 * Fills a pop-up with a rival's profile and lets the player send a friend request. When
 * "actQueryOthersSamplePlayerInfo" fires, OnPlayerInfo fills the labels from the event's player
 * info. The rival's name and force come from CData.martialArts, and ShowGenerals then shows icons
 * for the rival's generals. Awake clones nine icon slots once. OnDisable hides them and clears
 * CData.martialArts.m_isAddFriend. The add button first checks whether the rival is already a
 * friend.
 */
using UnityEngine;
using System.Collections.Generic;

public class MartialArtsAddFriend : MonoBehaviour 
{
    /// <summary>
    /// Number of general icon slots cloned in Awake.
    /// </summary>
    const int MAX_GENERALS_COUNT = 9;
    private UIRoleIconObject roleIcon;
    List<UIRoleIconObject> m_lstRoleIcon = new List<UIRoleIconObject>();
    Vector3 m_pos = Vector3.zero;
        
    UITexture m_playerIcon;
    UILabel   m_labelVip;
    UILabel   m_labelFight;
    UILabel   m_labelPlayerName;
    UILabel   m_labelPlayerLevel;
    UILabel   m_labelFamilyName;

    void Awake()
    {
        roleIcon = transform.FindChild("UIRoleIconObject").GetComponent<UIRoleIconObject>();
        // The template stays hidden. Its local position is the grid origin, and the clones copy
        // its scale.
        roleIcon.gameObject.SetActive(false);
        m_pos = roleIcon.transform.localPosition;

        for (int i = 0; i < MAX_GENERALS_COUNT; i++)
        {
            UIRoleIconObject tempRoleIcon = NGUITools.AddChild(gameObject, roleIcon.gameObject).GetComponent<UIRoleIconObject>();
            // A grid of 6 columns, 85 units apart, with rows 100 units down. For example, i = 7
            // gives column 1, row 1, at (x + 85, y − 100).
            tempRoleIcon.transform.localPosition = new Vector3(m_pos.x + i % 6 * 85, m_pos.y - i / 6 * 100, 0);
            tempRoleIcon.transform.localScale = roleIcon.transform.localScale;
            m_lstRoleIcon.Add(tempRoleIcon);
        }

        //玩家头像
        m_playerIcon = transform.FindChild("FriendFace/icon").GetComponent<UITexture>();
        //vip等级
        m_labelVip = transform.FindChild("vip").GetComponent<UILabel>();
        //战力
        m_labelFight = transform.FindChild("fight").GetComponent<UILabel>();
        //玩家名字
        m_labelPlayerName = transform.FindChild("playerName").GetComponent<UILabel>();
        //玩家等级
        m_labelPlayerLevel = transform.FindChild("level").GetComponent<UILabel>();
        //军团名字
        m_labelFamilyName = transform.FindChild("familyName").GetComponent<UILabel>();

        //think: 背景关闭
        GameObject goBlock = transform.FindChild("block").gameObject;
        // The background and the close button both just hide the panel. Hiding triggers OnDisable.
        UIEventListener.Get(goBlock).onClick = OnClose;
        //think: 关闭按钮
        ExButton btnClose = transform.FindChild("btnClose").GetComponent<ExButton>();
        btnClose.onClick.Add(new EventDelegate(OnBtnClose));
        //think: 添加好友按钮
        ExButton btnAddFriend = transform.FindChild("btnAdd").GetComponent<ExButton>();
        btnAddFriend.onClick.Add(new EventDelegate(OnAddFriend));

        // Paired with UnRegist in OnDestroy.
        EventDispatcher.GameWorld.Regist("actQueryOthersSamplePlayerInfo", OnPlayerInfo);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("actQueryOthersSamplePlayerInfo", OnPlayerInfo);
    }

    /// <summary>
    /// Runs however the panel gets hidden. It resets the add-friend flag and hides every general
    /// slot, ready for the next rival.
    /// </summary>
    void OnDisable()
    {
        CData.martialArts.m_isAddFriend = false;
        for (int i = 0; i < m_lstRoleIcon.Count; i++)
        { 
            m_lstRoleIcon[i].gameObject.SetActive(false);
        }
    }

    object OnPlayerInfo(params object[] objs)
    {
        // A null info returns before any label changes.
        Network.stOthersPlayerInfo info = EventDispatcher.GetParamValue<Network.stOthersPlayerInfo>(0, objs);
        if (info == null)
        {
            return null;
        }

        //think: 玩家头像
        CResManager.singleton.LoadRoleFaceHUDUIRes(m_playerIcon, info.nFace, string.Empty, true, false, false);
        //think: 玩家VIP等级
        m_labelVip.text = info.nVIP.ToString();
        //think: 玩家战力
        m_labelFight.text = CData.martialArts.m_nRivalForce.ToString();
        //think: 玩家名字
        m_labelPlayerName.text = CData.martialArts.m_strRivalName;
        //think: 玩家等级
        m_labelPlayerLevel.text = CConfig.CString.FormatStr("comm_level_ex_cn", info.nLev);
        //think: 玩家军团名字
        m_labelFamilyName.text = info.strCorpsName;
        // An empty or null corps name is replaced with the "comm_key_no" string.
        if (string.IsNullOrEmpty(info.strCorpsName))
        {
            m_labelFamilyName.text = CConfig.CString.GetStr("comm_key_no");
        }

        // 显示上场的武将
        ShowGenerals();

        return null;
    }

    void OnBtnClose()
    {
        OnClose(gameObject);
    }

    void OnClose(GameObject go)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// If the rival is already a friend, this shows a tip and keeps the panel open. Otherwise it
    /// requests the relation by rival name and closes the panel.
    /// </summary>
    void OnAddFriend()
    {
        // 如果已经是好友,则不可以添加
        if (CData.userRelation.CheckFriendByName(CData.martialArts.m_strRivalName))
        {
            CUIPanelContral.ShowTipByKey("friend_add_error");

            return;
        }

        CData.userRelation.AddUserRelation(CData.martialArts.m_strRivalName);
        // 关闭窗口
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills slots from 0 upward with each general whose nRoleType is nonzero, so empty entries
    /// leave no gap. Slots that are already on stay on until OnDisable hides them.
    /// </summary>
    void ShowGenerals()
    {
        int nCount = 0;
        for (int i = 0; i < CData.martialArts.m_lstRivalGeneralsInfo.Count; i++)
        {
            if (CData.martialArts.m_lstRivalGeneralsInfo[i].nRoleType == 0)
            {
                continue;
            }

            m_lstRoleIcon[nCount].roleType = CData.martialArts.m_lstRivalGeneralsInfo[i].nRoleType;
            m_lstRoleIcon[nCount].roleRank = CData.martialArts.m_lstRivalGeneralsInfo[i].nRoleRank;
            m_lstRoleIcon[nCount].gameObject.SetActive(true);
            nCount++;
        }
    }
}
