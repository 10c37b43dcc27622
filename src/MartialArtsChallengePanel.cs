/*
 * Draws the league challenge sub-panel and its three rival cards. It shows rank, score, rival
 * refreshes left, combined team force and league state, all read from CData.martialArts and
 * CConfig.League. It redraws when "strLeagueRivalUpdate" fires while the panel is active. A
 * refresh calls QueryLeagueRivals(1), either at once while free refreshes remain or after the
 * player confirms a paid one. Each MartialArtsOpponentItem keeps one rival's ID, force and name
 * and copies them into CData.martialArts before selecting that rival, to fight or, through
 * m_isAddFriend, to open the add-friend view.
 */
using System;
using UnityEngine;
using Network;

/// <summary>
/// Handlers are registered in Awake and removed in OnDestroy, so the panel listens exactly as long
/// as it exists.
/// </summary>
public class MartialArtsChallengePanel : MonoBehaviour
{
    UILabel m_labelMyRank;
    UILabel m_labelCurPoint;
    UILabel m_labelTimes;
    UILabel m_labelFight;
    UILabel m_labelState;
    MartialArtsOpponentItem m_opponent1;
    MartialArtsOpponentItem m_opponent2;
    MartialArtsOpponentItem m_opponent3;
    MartialArtsAddFriend m_addFriend;
    /// <summary>
    /// Refreshes left, set by ShowBaseInfo and read by onBtnChange, so the button follows the last
    /// redraw; the value can be zero or negative.
    /// </summary>
    int m_nLeftTimes = 0;
    GameObject m_goAddTimes;
    UILabel m_labelCost;
    UISprite m_spriteBG;

    void Awake()
    {
        m_spriteBG = transform.FindChild("bg").GetComponent<UISprite>();
        m_spriteBG.alpha = 0.5f;

        m_labelMyRank = transform.FindChild("MyRank/value").GetComponent<UILabel>();
        m_labelCurPoint = transform.FindChild("CurPoint/value").GetComponent<UILabel>();
        m_labelTimes = transform.FindChild("LeftTimes/value").GetComponent<UILabel>();
        m_labelFight = transform.FindChild("TeamFigth/value").GetComponent<UILabel>();
        m_labelState = transform.FindChild("txtState").GetComponent<UILabel>();
        m_labelCost = transform.FindChild("txtCost/value").GetComponent<UILabel>();

        m_opponent1 = transform.FindChild("Opponent1").GetComponent<MartialArtsOpponentItem>();
        m_opponent2 = transform.FindChild("Opponent2").GetComponent<MartialArtsOpponentItem>();
        m_opponent3 = transform.FindChild("Opponent3").GetComponent<MartialArtsOpponentItem>();

        m_addFriend = transform.FindChild("AddFriend").GetComponent<MartialArtsAddFriend>();

        ExButton button = transform.FindChild("btnChange").GetComponent<ExButton>();
        button.onClick.Add(new EventDelegate(onBtnChange));

        m_goAddTimes = transform.FindChild("AddTimes").gameObject;
        ExButton button1 = m_goAddTimes.transform.FindChild("btnOK").GetComponent<ExButton>();
        button1.onClick.Add(new EventDelegate(onBtnAddTimes));

        // OnDestroy removes these same pairs, so any new registration needs a matching UnRegist
        // there.
        EventDispatcher.GameWorld.Regist("strLeagueRivalUpdate", OnUpdateInfo);
        EventDispatcher.GameWorld.Regist("strLeagueRivalMatch", OnShowAddFriend);
    }

    void Start()
    {
        // The add-friend view starts hidden, and only OnShowAddFriend reveals it.
        m_addFriend.gameObject.SetActive(false);
        ShowBaseInfo();
        ShowOpponents();
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strLeagueRivalUpdate", OnUpdateInfo);
        EventDispatcher.GameWorld.UnRegist("strLeagueRivalMatch", OnShowAddFriend);
    }

    void onBtnChange()
    {
        // While free refreshes remain, the query goes out at once with argument 1;
        // MartialArtsPanel's first search passes 0.
        if (m_nLeftTimes > 0)
        {
            CData.martialArts.QueryLeagueRivals(1);
            return;
        }

        // With no free refreshes, the group's refresh cost is compared with nEMoney. For example,
        // a cost of 20 against 15 opens the pay tips. Equal amounts pass, because the test is
        // strictly greater.
        long n64NeedEMoney = CConfig.League.GetSelectCost(CData.martialArts.m_BaseInfo.ucGroup);
        if (n64NeedEMoney > CData.playerInfo.nEMoney)
        {
            CUIPanelContral.ShowPayTipsPanel();
            return;
        }
        
        // This only shows the confirm box; the query itself is sent from onBtnAddTimes.
        m_goAddTimes.SetActive(true);
    }

    void onBtnAddTimes()
    {
        CData.martialArts.QueryLeagueRivals(1);
        m_goAddTimes.SetActive(false);
    }

    object OnUpdateInfo(params object[] objs)
    {
        // Redraws only while the panel is active in the hierarchy.
        if (gameObject.activeInHierarchy)
        {
            ShowOpponents();
            ShowBaseInfo();
        }

        return (null);
    }

    object OnShowAddFriend(params object[] objs)
    {
        // MartialArtsPanel.OnShowRivalDetail also receives "strLeagueRivalMatch" and makes the
        // opposite check, so this flag decides which of the two views opens.
        if (!CData.martialArts.m_isAddFriend)
            return (null);

        m_addFriend.gameObject.SetActive(true);
        return (null);
    }

    void ShowBaseInfo()
    {
        m_labelMyRank.text = CData.martialArts.m_BaseInfo.nRank.ToString();
        m_labelCurPoint.text = CData.martialArts.m_BaseInfo.nScore.ToString();

        // Refreshes left equal the group's configured refreshes minus GetFunUserTime(63). For
        // example, 5 allowed with 2 used gives 3. At 0 or below, the times row is hidden and the
        // cost row shown instead.
        int nCurTime = CData.playerInfo.GetFunUserTime(63);
        m_nLeftTimes = CConfig.League.GetSelectTimes(CData.martialArts.m_BaseInfo.ucGroup) - nCurTime;
        if (m_nLeftTimes <= 0)
        {
            m_labelTimes.transform.parent.gameObject.SetActive(false);
            m_labelCost.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            m_labelTimes.text = m_nLeftTimes.ToString();
            m_labelTimes.transform.parent.gameObject.SetActive(true);
            m_labelCost.transform.parent.gameObject.SetActive(false);
        }
        // The cost text is set in both branches, so it is current whenever its row becomes
        // visible.
        m_labelCost.text = CConfig.League.GetSelectCost(CData.martialArts.m_BaseInfo.ucGroup).ToString();

        // Total force is the sum for teams 3, 4 and 5, the same teams MartialArtsPanel.UpdateTeam
        // shows one by one.
        int nForce1 = CData.martialArts.GetForceByTeam(3);
        int nForce2 = CData.martialArts.GetForceByTeam(4);
        int nForce3 = CData.martialArts.GetForceByTeam(5);
        m_labelFight.text = (nForce1 + nForce2 + nForce3).ToString();

        m_labelState.text = CData.martialArts.GetCurStateString();
    }

    void ShowOpponents()
    {
        // With fewer than three rivals, the cards keep what they showed before, and entries past
        // the third are ignored.
        if (CData.martialArts.m_curRivalList.Count < 3)
            return;
        m_opponent1.SetOpponent(CData.martialArts.m_curRivalList[0], 1);
        m_opponent2.SetOpponent(CData.martialArts.m_curRivalList[1], 2);
        m_opponent3.SetOpponent(CData.martialArts.m_curRivalList[2], 3);
    }
}

/// <summary>
/// One rival card, whose fields are filled by SetOpponent and read by both click handlers.
/// </summary>
public class MartialArtsOpponentItem : MonoBehaviour
{
    UITexture m_roleIcon;
    UILabel m_labelName;
    UILabel m_labelFight;
    UILabel m_labelPoint;
    UILabel m_labelVip;
    UISprite m_sprLevel;
    long m_lRivalID;
    int m_nForce;
    string m_strRivalName = string.Empty;

    void Awake()
    {
        m_roleIcon = transform.FindChild("RoleIcon").GetComponent<UITexture>();
        m_labelName = transform.FindChild("name").GetComponent<UILabel>();
        m_labelFight = transform.FindChild("fight").GetComponent<UILabel>();
        m_labelPoint = transform.FindChild("point/value").GetComponent<UILabel>();
        m_labelVip = transform.FindChild("vip").GetComponent<UILabel>();
        m_sprLevel = transform.FindChild("level").GetComponent<UISprite>();

        ExButton button = transform.FindChild("btnFight").GetComponent<ExButton>();
        button.onClick.Add(new EventDelegate(OnBtnFight));
        // A click on the card body, rather than the fight button, goes to OnAddFriend.
        UIEventListener.Get(gameObject).onClick = OnAddFriend;

    }

    void OnBtnFight()
    {
        // The rival is stored in shared state before SelectLeagueRival. m_isAddFriend is left as
        // it is here, and that flag decides which view the following match event opens.
        CData.martialArts.m_nRivalForce = m_nForce;
        CData.martialArts.m_lRivalID = m_lRivalID;
        CData.martialArts.m_strRivalName = m_strRivalName;
        CData.martialArts.SelectLeagueRival(m_lRivalID);
    }

    void OnAddFriend(GameObject go)
    {
        // Setting the flag routes the match event to the add-friend view. The rival's simple
        // player info is also requested.
        CData.martialArts.m_isAddFriend = true;
        CData.martialArts.m_nRivalForce = m_nForce;
        CData.martialArts.m_lRivalID = m_lRivalID;
        CData.martialArts.m_strRivalName = m_strRivalName;
        CData.martialArts.SelectLeagueRival(m_lRivalID);
        CData.role.QuerySimpleOtherPlayerInfo(m_lRivalID, CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS);
    }

    public void SetOpponent(LeagueRival rival, int nIndex)
    {
        // A null rival leaves the card unchanged.
        if (rival == null)
            return;

        m_lRivalID = rival.n64UserID;
        m_nForce = rival.nForce;
        m_strRivalName = rival.strUserName;

        CRoleTypeUnitConfig roleType = CConfig.RoleType.GetRoleTypeByID((int)rival.nGeneralType);
        // The face is loaded only when the role type is found; otherwise the previous icon stays.
        if (roleType != null)
            CResManager.singleton.LoadRoleFaceListUIRes(m_roleIcon, roleType.nLookFace);

        m_labelName.text = rival.strUserName;
        m_labelFight.text = rival.nForce.ToString();
        m_labelVip.text = rival.nVIP.ToString();
        // The sprite and win points use the viewing player's group, not the rival's. For example,
        // group 2 with card 3 gives "level2" and "+" followed by GetWinPointByGroup(2, 3).
        m_sprLevel.spriteName = "level" + CData.martialArts.m_BaseInfo.ucGroup.ToString();
        m_labelPoint.text = "+" + CConfig.League.GetWinPointByGroup(CData.martialArts.m_BaseInfo.ucGroup, nIndex).ToString();
    }
}
