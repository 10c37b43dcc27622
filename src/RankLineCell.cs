/*
 * Draws one row of a ranking list. Awake caches a fixed child hierarchy of per-category
 * sub-panels. SetData turns a CRankUnitData row into the layout for a given rank-list type: shared
 * settings (rank badge, own-row highlight, which sub-panel is on) come first, then a per-type
 * branch fills fields and may change that visibility. ReSetData and the player-info click handler
 * reuse the stored row and type, so they do nothing useful until SetData has run. A null row, or
 * ClearDisplay, hides the whole cell.
 */
using UnityEngine;
using System.Collections.Generic;


public class RankLineCell : MonoBehaviour
{
    /// <summary>
    /// Subtracted from an honor rank type to get the category index passed to
    /// CConfig.HonorRank.GetData; a type of 15 would give 2.
    /// </summary>
    const int HONOR_TYPE_BASE = 13;
    GameObject goBaseRank;
    GameObject goOfficalRank;
    GameObject goCorpRank;
    GameObject m_goHonorRank;
    GameObject m_goLeague;
    GameObject m_goPartnerRank;
    GameObject m_goZhenFaRank;

    GameObject goSelect;
    UISprite sprRank;
    ExButton btnPlayerInfo;
    UILabel txtPlayerName;
    UILabel txtRank;

    GameObject goFight;
    UILabel txtFightTitle;
    UILabel txtFight;
    //List rank对应的 “描述类”的个人展示

    UILabel txtInfo;

    GameObject goUserFace;

    //策划提出的star 对应的UI可以是不同spriteName的
    List<UISprite> starList = new List<UISprite>();
    /// <summary>
    /// Filled in Awake with the roleFace1..roleFace3 children; SetData indexes it by position in
    /// rank_list_sub_arr, so that array must not hold more entries than this list.
    /// </summary>
    List<UIRoleIconObject> faceList = new List<UIRoleIconObject>();

    UILabel txtGonXun;

    UITexture imgOffical;
    UILabel txtOffical;

    UITexture imgCorpIcon;
    UILabel txtCorpLevel;
    UILabel txtCorpName;
    UILabel txtCorpMasterName;
    UILabel txtCorpMembers;

    UILabel m_labelHonorTitle;
    UILabel m_labelHonorNum;

    UILabel m_labelName;
    UILabel m_labelPoint;
    UILabel m_labelVip;
    UIRoleIconObject m_roleIcon;
    ExButton m_btnName;
    UILabel m_partnerFight;
    UIRoleIconObject m_partnerRoleIcon;
    UILabel m_zhenFaVIP;
    UILabel m_zhenFaName;
    UILabel m_zhenFaFight;
    /// <summary>
    /// Row and type from the last SetData call; ReSetData redraws from them and the click handler
    /// reads them to choose whose info to query.
    /// </summary>
    CRankUnitData saveData;
    int m_rankType;
    ExButton m_zhenFaBtnName;

    /// <summary>
    /// Looks up every widget by child path once; the role-info button and the name buttons in the
    /// league and ZhenFa panels all share OnBtnPlayerInfoClick.
    /// </summary>
    void Awake()
    {
        goSelect = transform.FindChild("sprSelect").gameObject;
        goSelect.gameObject.SetActive(false);
        sprRank = transform.FindChild("sprRank").GetComponent<UISprite>();
        txtRank = transform.FindChild("sprRank/value").GetComponent<UILabel>();
        btnPlayerInfo = transform.FindChild("BtnRoleInfo").GetComponent<ExButton>();
        btnPlayerInfo.onClick.Add(new EventDelegate(OnBtnPlayerInfoClick));
        txtPlayerName = btnPlayerInfo.transform.FindChild("txt").GetComponent<UILabel>();
        txtPlayerName.text = string.Empty;
        // Two marker children only hold positions; SetData moves the role-info button to the
        // second one for rank type 4 and to the first for every other type.
        m_roleInfoNormPos = transform.Find("BtnRoleInfoNormPos").localPosition;
        m_roleInfoOfficalPos = transform.Find("BtnRoleInfoOfficalPos").localPosition;


        goBaseRank = transform.FindChild("BaseRankInfo").gameObject;
        if (null != goBaseRank)
        {
            // Collects the role icons in order so that list position matches the sub-array index
            // SetData uses for each icon.
            for (int i = 1; i <= 3; ++i)
            {
                string key = "roleFace" + i;
                UIRoleIconObject roleFace = goBaseRank.transform.FindChild(key).GetComponent<UIRoleIconObject>();
                if(null != roleFace)
                {
                    faceList.Add(roleFace);
                }
            }
            goFight = goBaseRank.transform.FindChild("txtFight").gameObject;
            txtFightTitle = goFight.GetComponent<UILabel>();
            txtFight = goBaseRank.transform.FindChild("txtFight/value").GetComponent<UILabel>();
            txtFight.text = string.Empty;
            txtInfo = goBaseRank.transform.FindChild("txtInfo").GetComponent<UILabel>();
        }

        goOfficalRank = transform.FindChild("OfficalRankInfo").gameObject;
        if (null != goOfficalRank)
        {
            goUserFace = goOfficalRank.transform.FindChild("UserFace").gameObject;
            imgOffical = goOfficalRank.transform.FindChild("UserOffical").GetComponent<UITexture>();

            txtGonXun = goOfficalRank.transform.FindChild("UserGonXun/value").GetComponent<UILabel>();
            txtOffical = goOfficalRank.transform.FindChild("UserOffical/txtName").GetComponent<UILabel>();

            // Five star sprites; for OFFICAL rows SetData marks the first config.star of them as
            // filled.
            for (int i = 1; i <= 5; ++i)
            {
                string key = "UserOffical/StarList/Star" + i;
                UISprite star = goOfficalRank.transform.FindChild(key).GetComponent<UISprite>();
                starList.Add(star);
            }
        }

        goCorpRank = transform.FindChild("CorpRankInfo").gameObject;
        if (null != goCorpRank)
        {
            imgCorpIcon = goCorpRank.transform.FindChild("imgCorpIcon").GetComponent<UITexture>();
            txtCorpLevel = goCorpRank.transform.FindChild("txtCorpLevel").GetComponent<UILabel>();
            txtCorpName = goCorpRank.transform.FindChild("txtCorpName").GetComponent<UILabel>();
            txtCorpMasterName = goCorpRank.transform.FindChild("txtMasterName").GetComponent<UILabel>();
            txtCorpMembers = goCorpRank.transform.FindChild("txtMembers/txtValue").GetComponent<UILabel>();
        }

        // honor.
        m_goHonorRank = transform.FindChild("HonorRankInfo").gameObject;
        if (null != m_goHonorRank)
        {
            m_labelHonorTitle = m_goHonorRank.transform.FindChild("HonorTitleLabel").GetComponent<UILabel>();
            m_labelHonorNum = m_goHonorRank.transform.FindChild("HonorNumLabel").GetComponent<UILabel>();
        }

        m_goLeague = transform.FindChild("LeagueRankInfo").gameObject;
        if (null != m_goLeague)
        {
            m_labelName = m_goLeague.transform.FindChild("name").GetComponent<UILabel>();
            m_labelPoint = m_goLeague.transform.FindChild("point").GetComponent<UILabel>();
            m_labelVip = m_goLeague.transform.FindChild("vip").GetComponent<UILabel>();
            m_roleIcon = m_goLeague.transform.FindChild("roleFace").GetComponent<UIRoleIconObject>();
            m_btnName = m_goLeague.transform.Find("btnName").GetComponent<ExButton>();
            m_btnName.onClick.Add(new EventDelegate(OnBtnPlayerInfoClick));
        }

        m_goPartnerRank = transform.FindChild("PartnerRankInfo").gameObject;
        if (null != m_goPartnerRank)
        {
            m_partnerFight = m_goPartnerRank.transform.FindChild("Fight").GetComponent<UILabel>();
            m_partnerRoleIcon = m_goPartnerRank.transform.FindChild("roleFace").GetComponent<UIRoleIconObject>();
        }

        m_goZhenFaRank = transform.FindChild("ZhenFaRankInfo").gameObject;
        if (null != m_goZhenFaRank)
        {
            m_zhenFaName = m_goZhenFaRank.transform.FindChild("name").GetComponent<UILabel>();
            m_zhenFaVIP = m_goZhenFaRank.transform.FindChild("vip").GetComponent<UILabel>();
            m_zhenFaFight = m_goZhenFaRank.transform.FindChild("Fight").GetComponent<UILabel>();
            m_zhenFaBtnName = m_goZhenFaRank.transform.FindChild("btnName").GetComponent<ExButton>();
            m_zhenFaBtnName.onClick.Add(new EventDelegate(OnBtnPlayerInfoClick));
        }
    }
    Vector3 m_roleInfoNormPos;
    Vector3 m_roleInfoOfficalPos;
    /// <summary>
    /// Does nothing without a stored row or for the local player's own account. Rank type 6 uses
    /// the arena query and every other type the general one, both keyed by the row's user ID and
    /// name.
    /// </summary>
    void OnBtnPlayerInfoClick()
    {
        if (null != saveData)
        {
            if (saveData.userID == CData.playerInfo.nAccountID)
            {
                return;
            }
            if (m_rankType == 6)
            {
                CData.role.QueryArenaPlayerInfo(saveData.userID, saveData.userName);
            }
            else
            {
                CData.role.QueryOtherPlayerInfo(saveData.userID, saveData.userName);
            }
        }
    }

    /// <summary>
    /// Redraws from the row and type saved by the last SetData; with no saved row it hides the cell
    /// just as SetData(null) does.
    /// </summary>
    public void ReSetData()
    {
        SetData(saveData, m_rankType);
    }
    /// <summary>
    /// Order matters here: generic resets and sub-panel visibility run first, and the per-type
    /// branch runs after them so it can switch panels again; a type matching no branch keeps only
    /// the generic setup.
    /// </summary>
    public void SetData(CRankUnitData rData, int nRankType)
    {
        saveData = rData;
        m_rankType = nRankType;
        if (null != saveData)
        {
            // Cleared on every call because only ranks above 3 and a few types write these labels,
            // and SetData can be called again on the same cell for another row.
            txtRank.text = string.Empty;
            txtInfo.text = string.Empty;
            goFight.SetActive(true);
            btnPlayerInfo.transform.localPosition = nRankType == 4 ? m_roleInfoOfficalPos : m_roleInfoNormPos ;

            // Ranks 1 to 3 get their own badge sprite and no number; any other rank uses sprite
            // "4" with the number drawn on it, so rank 12 shows "12".
            if (saveData.nRank == 1)
            {
                sprRank.spriteName = "r1";
            }
            else if (saveData.nRank == 2)
            {
                sprRank.spriteName = "r2";
            }
            else if (saveData.nRank == 3)
            {
                sprRank.spriteName = "r3";
            }
            else
            {
                sprRank.spriteName = "4";
                txtRank.text = saveData.nRank.ToString();
            }
            // The local player's own row is highlighted and loses its league and ZhenFa name
            // buttons; the click handler ignores that row anyway.
            if (saveData.userID == CData.playerInfo.nAccountID)
            {
                goSelect.SetActive(true);
                m_zhenFaBtnName.gameObject.SetActive(false);
                m_btnName.gameObject.SetActive(false);
                
            }
            else
            {
                goSelect.SetActive(false);
                m_zhenFaBtnName.gameObject.SetActive(true);
                m_btnName.gameObject.SetActive(true);
            }
            // The role-info name button is hidden for CORP, MAX_STAR_RECORD and ZHEN_FA rows;
            // every other type shows the row's user name on it.
            if (nRankType == (int)(RANK_LIST_TYPE.CORP)
                || nRankType == (int)RANK_LIST_TYPE.MAX_STAR_RECORD
                || nRankType == (int)RANK_LIST_TYPE.ZHEN_FA)
            {
                btnPlayerInfo.gameObject.SetActive(false);
            }
            else
            {
                btnPlayerInfo.gameObject.SetActive(true);
                txtPlayerName.text = saveData.userName;
                txtPlayerName.gameObject.SetActive(true);
            }
            // Every type except OFFICAL, CORP and ZHEN_FA starts with only the base panel and its
            // team icons. OFFICAL and CORP show their own panel, and ZHEN_FA shows none until its
            // branch below turns the ZhenFa panel on.
            if (nRankType != (int)RANK_LIST_TYPE.OFFICAL && nRankType != (int)RANK_LIST_TYPE.CORP && nRankType != (int)RANK_LIST_TYPE.ZHEN_FA)
            {
                goBaseRank.SetActive(true);
                goOfficalRank.SetActive(false);
                goCorpRank.SetActive(false);
                m_goHonorRank.SetActive(false);
                m_goLeague.SetActive(false);
                m_goPartnerRank.SetActive(false);
                m_goZhenFaRank.SetActive(false);
                // Each sub-array entry fills the icon at the same index. A null entry, a
                // non-positive nGeneralsType or an unknown role type hides that icon and sets its
                // roleType to 0; icons past the array's length are left as they were.
                int len = saveData.rank_list_sub_arr.Length;
                for (int a = 0; a < len; ++a)
                {
                    if(null != saveData.rank_list_sub_arr[a] && saveData.rank_list_sub_arr[a].nGeneralsType > 0)
                    {
                        CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(saveData.rank_list_sub_arr[a].nGeneralsType);
                        if (null != config)
                        {
                            faceList[a].gameObject.SetActive(true);
                            faceList[a].roleType = config.nID;
                            faceList[a].roleLevel = saveData.rank_list_sub_arr[a].nLevel;
                            faceList[a].roleRank = saveData.rank_list_sub_arr[a].nGeneralsRank;
                        }
                        else
                        {
                            faceList[a].roleType = 0;
                            faceList[a].gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        faceList[a].roleType = 0;
                        faceList[a].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                goBaseRank.SetActive(false);
                
                m_goLeague.SetActive(false);
                goOfficalRank.SetActive(nRankType == (int)RANK_LIST_TYPE.OFFICAL);
                goCorpRank.SetActive(nRankType == (int)RANK_LIST_TYPE.CORP);
                m_goHonorRank.SetActive(false);
                m_goZhenFaRank.SetActive(false);
                m_goPartnerRank.SetActive(false);
            }

            if (nRankType == (int)RANK_LIST_TYPE.USER)
            {
                // USER and LEVEL rows show nValue under a coloured title; LEVEL pads the value
                // with spaces.
                txtFightTitle.text = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("comm_fight", ""));
                txtFight.text = "" + saveData.nValue;
            }
            else if (nRankType == (int)RANK_LIST_TYPE.LEVEL)
            {
                txtFightTitle.text = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("comm_level", ""));
                txtFight.text = "   " + saveData.nValue;
                
            }
            else if (nRankType == (int)RANK_LIST_TYPE.DUPLICATE)
            {
                goFight.gameObject.SetActive(false);
                // For DUPLICATE rows nValue is a duplicate type ID; if the lookup fails, the info
                // label stays empty from the reset above.
                CDuplicateTypeUnitConfig duplicateType = CConfig.DuplicateType.GetDuplicateTypeByID(rData.nValue);
                if (null != duplicateType)
                {
                    txtInfo.text = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("comm_step", Utils.FormatString("[ffd97d]", duplicateType.strName)));
                }
            }
            else if (nRankType == (int)RANK_LIST_TYPE.OFFICAL)
            {
                // nValue is a peerage ID. With a config, the icon loads and config.star stars are
                // filled, so star 3 gives three "xx" and two "xx2" sprites; without one, the icon,
                // name and stars are hidden.
                CPeerageTypeUnitConfig config = CConfig.PeerageType.GetPeerageUnitConfig(rData.nValue);
                if (null != config)
                {
                    imgOffical.gameObject.SetActive(true);
                    CResManager.singleton.LoadPeerageIconUIRes(imgOffical, config.nIcon);
                    txtOffical.text = config.GetColorName();
                    for (int i = 0; i < starList.Count; ++i)
                    {
                        starList[i].gameObject.SetActive(true);
                        starList[i].spriteName = i < config.star ? "xx" : "xx2";
                    }
                }
                else
                {
                    imgOffical.gameObject.SetActive(false);
                    txtOffical.text = string.Empty;
                    for (int i = 0; i < starList.Count; ++i)
                    {
                        starList[i].gameObject.SetActive(false);
                    }
                }
                
                // nValue2 is shown as the GonXun value whether or not the peerage lookup
                // succeeded.
                txtGonXun.text = rData.nValue2.ToString();

                goUserFace.SetActive(false);
            }
            else if (nRankType == (int)RANK_LIST_TYPE.CORP)
            {
                // CORP rows reuse the user fields: nUserLookface selects the corp icon, nUserLev
                // the level and userName the master's name.
                CResManager.singleton.LoadSpecialCorpIconUIRes(imgCorpIcon, rData.nUserLookface);
                txtCorpLevel.text = CConfig.CString.FormatStr("comm_level_en", rData.nUserLev);
                txtCorpName.text = rData.strCorpName;
                txtCorpMasterName.text = rData.userName;
                txtCorpMembers.transform.parent.gameObject.SetActive(true);
                txtCorpMembers.text = rData.nCorpMemberAmount.ToString();
            }
            else if (nRankType == (int)RANK_LIST_TYPE.MAX_STAR_RECORD)
            {
                // Fills the CORP panel without the member count and turns that panel on itself,
                // because the generic step left only the base panel active; the fight value on the
                // base panel is filled too.
                CResManager.singleton.LoadSpecialCorpIconUIRes(imgCorpIcon, rData.nUserLookface);
                txtCorpLevel.text = CConfig.CString.FormatStr("comm_level_en", rData.nUserLev);
                txtCorpName.text = rData.strCorpName;
                txtCorpMasterName.text = rData.userName;
                txtCorpMembers.transform.parent.gameObject.SetActive(false);
                goCorpRank.SetActive(true);
                txtFightTitle.text = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("comm_fight", ""));
                txtFight.text = "" + saveData.nValue;
            }
            else if(nRankType == (int)RANK_LIST_TYPE.DUPLICATE_STAR)
            {
                goFight.gameObject.SetActive(false);
                txtInfo.text = CConfig.CString.FormatStr("rank_desc_duplicate_star", rData.nValue);
            }
            else if (nRankType == (int)RANK_LIST_TYPE.ZHEN_FA)
            {
                // The generic step turned no panel on for ZHEN_FA, so this branch shows its own
                // panel and puts nUserLev in the VIP label.
                m_goZhenFaRank.SetActive(true);
                m_zhenFaVIP.text = rData.nUserLev.ToString();
                m_zhenFaName.text = rData.userName;
                m_zhenFaFight.text = CConfig.CString.FormatStr("rank_desc_zhen_fa", rData.nValue);
            }
            else if (nRankType >= (int)RANK_LIST_TYPE.HONOR_ACTIVITY_KILL && nRankType <= (int)RANK_LIST_TYPE.HONOR_ACTIVITY_PROGRESS)    // 14-19. honor.
            {
                // nValue is both the shown number and the key for the title lookup; the title
                // stays blank unless a config is found and nValue reaches
                // CConfig.Config.nHonorRankMin.
                goFight.gameObject.SetActive(false);
                m_goHonorRank.SetActive(true);

                m_labelHonorTitle.text = "";
                m_labelHonorNum.text = saveData.nValue.ToString();

                CHonorRankUnitConfig honorConfig = CConfig.HonorRank.GetData(nRankType - HONOR_TYPE_BASE, rData.nValue);
                if (null != honorConfig && rData.nValue >= CConfig.Config.nHonorRankMin)
                {
                    m_labelHonorTitle.text = honorConfig.strTitle;
                }
            }
            else if (nRankType == (int)RANK_LIST_TYPE.PVPComp)
            {
                txtFightTitle.text = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("comm_fight", ""));
                txtFight.text = saveData.nValue.ToString();
            }
            else if (nRankType >= (int)RANK_LIST_TYPE.LEAGUE_MATCH && nRankType <= (int)RANK_LIST_TYPE.LEAGUE_SUPPORT)
            {
                // League types swap the base panel and role-info button for the league panel;
                // nUserLookface and nValue2 become the icon's role type and rank.
                goBaseRank.SetActive(false);
                m_goLeague.SetActive(true);
                txtPlayerName.gameObject.SetActive(false);
                btnPlayerInfo.gameObject.SetActive(false);

                m_labelName.text = saveData.userName;
                m_labelPoint.text = saveData.nValue.ToString();
                m_labelVip.text = saveData.nUserLev.ToString();
                m_roleIcon.roleType = saveData.nUserLookface;
                m_roleIcon.roleRank = saveData.nValue2;
            }
            else if (nRankType == (int)RANK_LIST_TYPE.PVP_STAR)
            {
                // nValue2 is a role type ID. Its rank comes from the sub-array entry with the same
                // nGeneralsType, and if several entries match, the last one wins. An unknown role
                // type sets the icon's roleType to 0.
                goBaseRank.SetActive(false);
                m_goPartnerRank.SetActive(true);
                m_partnerFight.text = saveData.nValue.ToString();
                CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(saveData.nValue2);
                if (null != config)
                {
                    m_partnerRoleIcon.roleType = config.nID;
                    int len = saveData.rank_list_sub_arr.Length;
                    for (int a = 0; a < len; ++a)
                    {
                        if (saveData.rank_list_sub_arr[a].nGeneralsType == saveData.nValue2)
                        {
                            m_partnerRoleIcon.roleRank = saveData.rank_list_sub_arr[a].nGeneralsRank;
                        }
                    }
                }
                else
                {
                    m_partnerRoleIcon.roleType = 0;
                }
            }
        }
        else
        {
            // A null row hides every team icon and the cell itself; since the stored row is now
            // null, ReSetData keeps the cell hidden.
            for (int a = 0; a < faceList.Count; ++a)
            {
                faceList[a].roleType = 0;
                faceList[a].gameObject.SetActive(false);
            }
            gameObject.SetActive(false);
        }
    }

    public CRankUnitData GetData()
    {
        return saveData;
    }

    /// <summary>
    /// Works like SetData(null) but also resets the stored type to 0; it hides the icons without
    /// clearing their roleType.
    /// </summary>
    public void ClearDisplay()
    {
        saveData = null;
        m_rankType = 0;
        for (int a = 0; a < faceList.Count; ++a)
        {
            faceList[a].gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }
}
