/*
 * Shows another player's profile from CGlobalData.nowDisplayOtherPlayer: name, level, VIP level,
 * force, corps name, three hero icons and the selected hero's profession and stars. UpdateDisplay
 * fills the player fields and the icons, then selects the first filled icon. Any selection, by
 * click or by default, raises the otherPanelSelectRoleIcon event with the hero type.
 * UpdateSelectRoleInfo fills the hero section from whatever hero data it is given. CreateUI binds
 * widgets lazily and can run repeatedly, so Awake, UpdateDisplay and UpdateSelectRoleInfo may each
 * call it in any order.
 */
using System.Collections.Generic;
using UnityEngine;
using Network;

public class OtherPlayerSubPlayerInfoPanel : MonoBehaviour
{
    UILabel m_labelPlayerName;
    UILabel m_labelPlayerLevel;
    UILabel m_labelVIPLevel;
    UILabel m_labelForce;
    UILabel m_labelCorpName;

    UISprite m_sprRoleProfressType;
    UILabel m_labelRoleName;

    List<UISprite> m_starList = new List<UISprite>();
    List<UIRoleIconObject> m_roleList = new List<UIRoleIconObject>();

    ExButton m_btnAddFriend;
    ExButton m_btnRoleHelp;
    ExButton m_btnProfressType;

    /// <summary>
    /// The currently selected icon. It is null until the first selection and is only ever replaced,
    /// never cleared, by this class.
    /// </summary>
    UIRoleIconObject m_nowSelectRole;

    void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// Each widget is looked up only while its field is null or its list is empty, so repeated
    /// calls bind nothing twice and add no duplicate click handlers.
    /// </summary>
    void CreateUI()
    {
        // 玩家信息
        if (m_labelPlayerName == null)
        {
            m_labelPlayerName = transform.FindChild("PlayerInfo/txtPlayerName").GetComponent<UILabel>();
            m_labelPlayerName.text = string.Empty;
        }
        if (m_labelPlayerLevel == null)
        {
            m_labelPlayerLevel = transform.FindChild("PlayerInfo/txtPlayerLevel").GetComponent<UILabel>();
            m_labelPlayerLevel.text = string.Empty;
        }
        if (m_labelVIPLevel == null)
        {
            m_labelVIPLevel = transform.FindChild("PlayerInfo/sprVIP/value").GetComponent<UILabel>();
            m_labelVIPLevel.text = string.Empty;
        }
        if (m_labelForce == null)
        {
            m_labelForce = transform.FindChild("PlayerInfo/txtPlayerForce").GetComponent<UILabel>();
            m_labelForce.text = string.Empty;
        }
        if (m_labelCorpName == null)
        {
            m_labelCorpName = transform.FindChild("PlayerInfo/txtCorpName").GetComponent<UILabel>();
            m_labelCorpName.text = string.Empty;
        }

        // Icons UIRoleIcon_1 to UIRoleIcon_3 are stored in order, so m_roleList[i] lines up with
        // the displayed player's roleList[i] in UpdateDisplay.
        if (m_roleList.Count == 0)
        {
            // 英雄列表
            for (int i = 1; i <= 3; i++)
            {
                string strRoleIconPath = "RolesInfo/UIRoleIcon_" + i;
                UIRoleIconObject roleObj = transform.FindChild(strRoleIconPath).GetComponent<UIRoleIconObject>();
                UIEventListener.Get(roleObj.gameObject).onClick = OnClickRoleIconEvent;
                m_roleList.Add(roleObj);
            }
        }

        if (m_btnAddFriend == null)
        {
            m_btnAddFriend = transform.FindChild("BtnAddFriend").GetComponent<ExButton>();
            m_btnAddFriend.onClick.Add(new EventDelegate(OnBtnAddFriendClick));
        }

        // 选中英雄基础信息处理
        if (m_sprRoleProfressType == null)
        {
            m_sprRoleProfressType = transform.FindChild("RoleBaseInfo/sprProfressIcon").GetComponent<UISprite>();
            // Stays hidden until UpdateSelectRoleInfo finds a hero config to show.
            m_sprRoleProfressType.gameObject.SetActive(false);
        }
        if (m_labelRoleName == null)
        {
            m_labelRoleName = transform.FindChild("RoleBaseInfo/txtRoleName").GetComponent<UILabel>();
        }

        if (m_starList.Count == 0)
        {
            // Seven star sprites, Star1 to Star7, stored at indexes 0 to 6.
            for (int i = 1; i <= 7; i++)
            {
                string strObjName = "RoleBaseInfo/StarList/Star" + i;
                UISprite temp = transform.FindChild(strObjName).GetComponent<UISprite>();
                m_starList.Add(temp);
            }
        }

        if (m_btnRoleHelp == null)
        {
            m_btnRoleHelp = transform.FindChild("RoleBaseInfo/btnHelp").GetComponent<ExButton>();
            m_btnRoleHelp.onClick.Add(new EventDelegate(OnBtnRoleHelpClick));
        }
        if (m_btnProfressType == null)
        {
            // This is the same child as m_sprRoleProfressType, so the profession icon is itself
            // the button.
            m_btnProfressType = transform.FindChild("RoleBaseInfo/sprProfressIcon").GetComponent<ExButton>();
            m_btnProfressType.onClick.Add(new EventDelegate(OnBtnProfressTypeClickEvent));
        }
    }

    // 角色点击事件
    void OnClickRoleIconEvent(GameObject go)
    {
        // Empty slots have roleType 0, which UpdateDisplay sets, so clicks on them are ignored.
        var roleObj = go.GetComponent<UIRoleIconObject>();
        if (roleObj != null && roleObj.roleType > 0)
        {
            SelectRole(roleObj);
        }
    }

    void SelectRole(UIRoleIconObject roleObj)
    {
        // The previous icon goes back to unselected and clickable. The new one is marked selected
        // and disabled, so it cannot be picked again while it is chosen.
        if (m_nowSelectRole != null)
        {
            m_nowSelectRole.bSelect = false;
            m_nowSelectRole.bEnabled = true;
        }

        m_nowSelectRole = roleObj;
        m_nowSelectRole.bSelect = true;
        m_nowSelectRole.bEnabled = false;

        // The event is raised only when the displayed player owns a hero of this type, but the
        // selection visuals change either way.
        COtherPlayerRoleUnitData rd = CGlobalData.nowDisplayOtherPlayer.GetRoleByTypeID(m_nowSelectRole.roleType);
        if (rd != null)
        {
            EventDispatcher.GameWorld.DispatchEvent("otherPanelSelectRoleIcon", m_nowSelectRole.roleType);
        }
    }

    void OnBtnAddFriendClick()
    {
        if (CGlobalData.nowDisplayOtherPlayer != null)
        {
            // If the player is already a friend by this name, a tip is shown instead of the
            // confirmation dialog.
            if (CData.userRelation.CheckFriendByName(CGlobalData.nowDisplayOtherPlayer.strPlayerName) == true)
            {
                CUIPanelContral.ShowTipByKey("friend_add_error");
            }
            else
            {
                // onAddFriendEvent runs only when OK is pressed. The name is passed through the
                // quality-color helper with quality 0 before it is formatted into the prompt.
                CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"),
                    CConfig.CString.FormatStr("friend_add_tips_1", CStringUtils.GetStringByItemQuality(CGlobalData.nowDisplayOtherPlayer.strPlayerName, 0)), onAddFriendEvent, null);
            }
        }
    }

    void onAddFriendEvent()
    {
        // The displayed player is read again when the dialog is confirmed, not captured when it
        // opened, so it is checked again here.
        if (CGlobalData.nowDisplayOtherPlayer != null)
        {
            CData.userRelation.AddUserRelation(CGlobalData.nowDisplayOtherPlayer.strPlayerName);
        }
    }

    void OnBtnRoleHelpClick()
    {
        if (m_nowSelectRole != null)
        {
            // Maps the selected icon's type to the displayed player's hero and opens that hero's
            // biography by its generals type ID.
            var rd = CGlobalData.nowDisplayOtherPlayer.GetRoleByTypeID(m_nowSelectRole.roleType);
            if (rd != null)
            {
                CUIPanelContral.ShowRoleBiographyPanel(rd.nGeneralsTypeID);
            }
        }
    }

    void OnBtnProfressTypeClickEvent()
    {
        CUIPanelContral.ShowRoleProfressTypePanel();
    }

    public void UpdateDisplay()
    {
        // 在此刷新，是为了第一次显示不闪烁
        CreateUI();

        // When no other player is set, nothing is refreshed, and the labels keep their previous or
        // empty text.
        if (CGlobalData.nowDisplayOtherPlayer != null)
        {
            m_labelPlayerName.text = CGlobalData.nowDisplayOtherPlayer.strPlayerName;
            m_labelPlayerLevel.text = CConfig.CString.FormatStr("comm_level_ex_cn", CGlobalData.nowDisplayOtherPlayer.nLev);
            m_labelVIPLevel.text = CGlobalData.nowDisplayOtherPlayer.nVIPLevel.ToString();
            m_labelForce.text = CGlobalData.nowDisplayOtherPlayer.nMultiForce.ToString();

            if (CGlobalData.nowDisplayOtherPlayer.strCorpsName.Length > 0)
            {
                m_labelCorpName.text = CGlobalData.nowDisplayOtherPlayer.strCorpsName;
            }
            else
            {
                m_labelCorpName.text = CConfig.CString.GetStr("comm_key_no");
            }

            // Walks all three icons. For a player with two heroes, icons 0 and 1 get type, level,
            // star and rank from roleList[0] and roleList[1]. Icon 2 is zeroed, which marks it
            // empty for click handling.
            for (int i = 0; i < m_roleList.Count; i++)
            {
                if (i < CGlobalData.nowDisplayOtherPlayer.roleList.Count)
                {
                    m_roleList[i].roleType = CGlobalData.nowDisplayOtherPlayer.roleList[i].nGeneralsTypeID;
                    m_roleList[i].roleLevel = CGlobalData.nowDisplayOtherPlayer.roleList[i].nLev;
                    m_roleList[i].roleStar = CGlobalData.nowDisplayOtherPlayer.roleList[i].RoleStar;
                    m_roleList[i].roleRank = CGlobalData.nowDisplayOtherPlayer.roleList[i].nRank;
                }
                else
                {
                    m_roleList[i].roleType = 0;
                    m_roleList[i].roleLevel = 0;
                    m_roleList[i].roleStar = 0;
                    m_roleList[i].roleRank = 0;
                }

                // 默认选中第一个英雄
                if (m_nowSelectRole == null && m_roleList[i].roleType > 0)
                {
                    // Fires only while nothing is selected, so the first non-empty icon becomes
                    // the default selection and later refreshes keep whatever icon is already
                    // selected.
                    SelectRole(m_roleList[i]);
                }
            }

            // The button is greyed when CheckFriendByName is true for strPlayerOperaUserName.
            // Nothing in this class turns grey mode off again.
            if (CData.userRelation.CheckFriendByName(CGlobalData.strPlayerOperaUserName))
            {
                m_btnAddFriend.isGrayModel = true;
            }
        }
    }

    public void UpdateSelectRoleInfo(COtherPlayerRoleUnitData roleData)
    {
        CreateUI();

        if (roleData != null)
        {
            // Name, profession icon and stars change only when the hero type has a config entry.
            // Otherwise the section keeps what it showed before.
            CRoleTypeUnitConfig roleConfigData = CConfig.RoleType.GetRoleTypeByID(roleData.nGeneralsTypeID);
            if (roleConfigData != null)
            {
                m_labelRoleName.text = roleData.GetRoleName() as string;
                m_sprRoleProfressType.gameObject.SetActive(true);
                m_sprRoleProfressType.spriteName = CStringUtils.GetRoleProfressTypeIcon(roleConfigData.nProfressType);

                // Star count comes from the type config. For RoleStar 3, stars 0 to 2 are white
                // and 3 to 6 are black, and all seven stay active.
                int star = roleConfigData.RoleStar;
                for (int i = 0; i < m_starList.Count; i++)
                {
                    m_starList[i].gameObject.SetActive(true);
                    m_starList[i].color = i < star ? Color.white : Color.black;
                }
            }
        }
    }
}
