/*
 * Displays the player's own corp: name, level, notice, master, personal contribution, member count
 * against a level-based cap, an EXP bar, the corp icon and a scrolling member list built from
 * recycled rows. Awake caches every widget, wires the buttons and hides the role-dependent ones.
 * UpdateDisplay looks up the corp in CData.corps by the player's corp id, stores it in saveData
 * and shows buttons by the player's position. It then resets the scroll list, and OnInitializeItem
 * fills rows from m_lstCorpsData. Quit, manage and impeach actions are refused while the guild war
 * activity is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorpSubMyCorpInfoPanel :MonoBehaviour
{
    GameObject goCorpInfo;
    GameObject goCorpMembers;
    GameObject goCorpDelate;
    CorpDelatePanel delatePanel;
    /// <summary>
    /// Row height passed to both InitChilds and InitWrapInfo in Awake.
    /// </summary>
    int nHeight = 100;

    UILabel txtCorpName;
    UILabel txtCorpLevel;
    UILabel txtCorpContribution;
    UILabel txtCorpNotice;
    UILabel txtCorpMaster;
    UILabel txtCorpEXP;
    UILabel txtCorpMembers;
    UITexture imgCorp;
    UISlider sliderEXP;

    ExButton btnQuit;
    ExButton btnCorpHelp;
    ExButton btnCorpDevote;
    ExButton btnCorpHistory;
    ExButton btnCorpExchange;
    ExButton btnCorpManage;
    ExButton btnCorpChangeName;
    ExButton btnCorpImpeach;//弹劾按钮

    GameObject goCorpChangeNameFlag;
    GameObject goCorpManageFlag;

    ExButton m_btnFamily;

    UIScrollView memberScrollView;
    GameObject goMemberInfoCell;

    /// <summary>
    /// Starting local position of the member scroll view, restored on every full refresh so the
    /// list returns to its top.
    /// </summary>
    Vector3 m_scViewPos;
    ScrollViewWrapContent m_scWrap;
    UILabel txtOnline;

    /// <summary>
    /// Corp data from the last successful full UpdateDisplay; it stays null until then, and the
    /// quit and exchange handlers do nothing while it is null.
    /// </summary>
    CCorpsUnitData saveData = null;
    List<CorpMemberItemCell> memberList = new List<CorpMemberItemCell>();
    /// <summary>
    /// Member list that feeds OnInitializeItem; its count becomes the wrap's maxIndex.
    /// </summary>
    List<CCorpsMemberUnitData> m_lstCorpsData = new List<CCorpsMemberUnitData>();

    void Awake()
    {
        goCorpInfo = transform.FindChild("CorpInfo").gameObject;
        goCorpMembers = transform.FindChild("MemberList").gameObject;
        goCorpDelate = transform.FindChild("DelateInfo").gameObject;
        delatePanel = goCorpDelate.GetComponent<CorpDelatePanel>();
        // The impeach panel starts hidden and is opened only by OnBtnShowCoprDelatePanel.
        Utils.SetActiveSafety(delatePanel,false);
        txtCorpName = goCorpInfo.transform.FindChild("Info/txtCorpName").GetComponent<UILabel>();
        txtCorpLevel = goCorpInfo.transform.FindChild("Info/txtLevel").GetComponent<UILabel>();
        txtCorpContribution = goCorpInfo.transform.FindChild("Info/txtMyDevoteTitle/txtValue").GetComponent<UILabel>();
        txtCorpMaster = goCorpInfo.transform.FindChild("Info/txtMasterTitle/txtValue").GetComponent<UILabel>();
        txtCorpNotice = goCorpInfo.transform.FindChild("Notice/Scroll View/txtDesc").GetComponent<UILabel>();
        txtCorpMembers = goCorpInfo.transform.FindChild("Info/txtTotalMembers/txtValue").GetComponent<UILabel>();
        imgCorp = goCorpInfo.transform.FindChild("Info/imgCorp").GetComponent<UITexture>();
        sliderEXP = goCorpInfo.transform.FindChild("Info/EXPBar").GetComponent<UISlider>();
        // The EXP bar and text stay blank until UpdateDisplay has corp data.
        sliderEXP.value = 0;
        txtCorpEXP = sliderEXP.transform.FindChild("value").GetComponent<UILabel>();
        txtCorpEXP.text = string.Empty;

        memberScrollView = goCorpMembers.transform.FindChild("ListScrollView").GetComponent<UIScrollView>();
        goMemberInfoCell = memberScrollView.transform.FindChild("CorpMemberCell").gameObject;
        // The template cell is hidden; rows are set up by InitChilds and filled through
        // OnInitializeItem, which is assigned just before.
        goMemberInfoCell.SetActive(false);
        m_scViewPos = memberScrollView.transform.localPosition;
        m_scWrap = memberScrollView.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        m_scWrap.onInitializeItem = OnInitializeItem;
        memberList = m_scWrap.InitChilds<CorpMemberItemCell>(goMemberInfoCell, 1, 20, 0, nHeight);
        m_scWrap.InitWrapInfo(nHeight, string.Empty);
        
        txtOnline = goCorpMembers.transform.FindChild("txtMembers/txtValue").GetComponent<UILabel>();
        btnQuit = goCorpMembers.transform.FindChild("btnQuit").GetComponent<ExButton>();
        btnQuit.onClick.Add(new EventDelegate(onBtnQuitClick));
        // The quit, manage and change-name buttons stay hidden until UpdateDisplay finds corp data
        // and checks the player's position.
        btnQuit.gameObject.SetActive(false);

        btnCorpHelp = goCorpInfo.transform.FindChild("Info/btnCorpInfo").GetComponent<ExButton>();
        btnCorpHelp.onClick.Add(new EventDelegate(OnBtnCorpHelpClick));

        btnCorpDevote = goCorpInfo.transform.FindChild("Info/btnDevote").GetComponent<ExButton>();
        btnCorpDevote.onClick.Add(new EventDelegate(OnBtnCorpDevoteClick));

        btnCorpHistory = goCorpInfo.transform.FindChild("Info/btnCorpAction").GetComponent<ExButton>();
        btnCorpHistory.onClick.Add(new EventDelegate(OnBtnCorpHistoryClick));

        btnCorpExchange = goCorpInfo.transform.FindChild("btnCorpExchange").GetComponent<ExButton>();
        btnCorpExchange.onClick.Add(new EventDelegate(OnBtnCorpExchangeClick));
        // The exchange button depends only on whether FAMILY_CONTRIBUTION is locked in config, and
        // is decided once here.
        if (!CConfig.FunOpen.IsLocked((int)COMMON_FUN_OPEN.FAMILY_CONTRIBUTION))
        {
            btnCorpExchange.gameObject.SetActive(true);
        }
        else{
            btnCorpExchange.gameObject.SetActive(false);
        }
        
        btnCorpManage = goCorpInfo.transform.FindChild("btnCorpManage").GetComponent<ExButton>();
        btnCorpManage.onClick.Add(new EventDelegate(OnBtnCorpManageClick));
        btnCorpManage.gameObject.SetActive(false);

        goCorpManageFlag = btnCorpManage.transform.FindChild("flag").gameObject;
        goCorpManageFlag.SetActive(false);

        btnCorpChangeName = goCorpInfo.transform.FindChild("Info/btnChangeName").GetComponent<ExButton>();
        btnCorpChangeName.onClick.Add(new EventDelegate(OnBtnCorpChangeNameClick));
        btnCorpChangeName.gameObject.SetActive(false);

        goCorpChangeNameFlag = btnCorpChangeName.transform.FindChild("flag").gameObject;
        Utils.SetActiveSafety(goCorpChangeNameFlag, false);

        m_btnFamily = transform.FindChild("CorpInfo/BtnFamily").GetComponent<ExButton>();
        // Visibility follows the config lock for FAMILY_FIRE; the click handler separately checks
        // whether the player has the function open.
        Utils.SetActiveSafety(m_btnFamily, !CConfig.FunOpen.IsLocked((int)COMMON_FUN_OPEN.FAMILY_FIRE));
        Utils.UIOnClick(m_btnFamily.gameObject, OnClickBtnFamily);

        //弹劾btn
       btnCorpImpeach = goCorpMembers.transform.FindChild("btnTanhe").GetComponent<ExButton>();
       btnCorpImpeach.onClick.Add(new EventDelegate(OnBtnShowCoprDelatePanel));
    }

    /// <summary>
    /// The impeach button shows only when FAMILY_PEACH is open for the player or unlocked in config
    /// and CCorpsData also reports IsCanDelate; every other case hides it.
    /// </summary>
    private void IsShowBtnDelate()
    {
        //获得本军团已开启的功能,是否可弹劾
        if (CData.playerInfo.IsFunOpen((int)COMMON_FUN_OPEN.FAMILY_PEACH) || !CConfig.FunOpen.IsLocked((int)COMMON_FUN_OPEN.FAMILY_PEACH))
        {
            if (Singleton<CCorpsData>.singleton.IsCanDelate())
            {
                Utils.SetActiveSafety(btnCorpImpeach,true);
            }
            else
            {
                Utils.SetActiveSafety(btnCorpImpeach, false);
            }
        }
        else
        {
            Utils.SetActiveSafety(btnCorpImpeach, false);
        }
    }

    /// <summary>
    /// 弹劾
    /// </summary>
    private void OnBtnShowCoprDelatePanel()
    {
        // Refused with a tip while the guild war activity is open; otherwise the impeach panel is
        // shown and refreshed.
        if (CData.guildwar.CheckGuildWarActivityOpen())
        {
            CUIPanelContral.ShowTipByKey("guild_war_is_beginning");
            return;
        }
        goCorpDelate.SetActive(true);
        delatePanel.UpdateUI();
    }

    /// <summary>
    /// With isFull false, only the player's contribution label changes. A full update does nothing
    /// when the corp lookup returns null, so the previous display stays.
    /// </summary>
    public void UpdateDisplay(bool isFull = true)
    {
        if (!isFull)
        {
            txtCorpContribution.text = CData.playerInfo.nCorpsDonate.ToString();
            return; ;
        }

        CCorpsUnitData data = CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID);
        if (data != null)
        {
            saveData = data;
            // Quit starts visible and is hidden again below for the captain, who deletes instead
            // of quitting.
            btnQuit.gameObject.SetActive(true);

            int nMyPos = CData.corps.GetMyPosition();
            // Captain: quit hidden, change name and manage shown. President: manage shown, change
            // name left in its earlier state. Any other position: manage and change name hidden.
            if (nMyPos == (int)CCorpsData.POS.CAPTAIN || nMyPos == (int)CCorpsData.POS.PRESIDENT)
            {
                if (nMyPos == (int)CCorpsData.POS.CAPTAIN)
                {
                    btnQuit.gameObject.SetActive(false);
                    btnCorpChangeName.gameObject.SetActive(true);
                }

                btnCorpManage.gameObject.SetActive(true);
            }
            else
            {
                btnCorpManage.gameObject.SetActive(false);
                btnCorpChangeName.gameObject.SetActive(false);
            }

            txtCorpName.text = data.strCorpsName;
            txtCorpLevel.text = CConfig.CString.FormatStr("comm_level_ex_cn", data.nLevel);
            txtCorpNotice.text = data.strNotice;
            txtCorpContribution.text = CData.playerInfo.nCorpsDonate.ToString();
            txtCorpMaster.text = data.strMasterName;

            // The member cap grows linearly with level. With a base limit of 20 and 5 per level, a
            // level 3 corp allows 20 + 2 * 5 = 30.
            int nMaxMembers = CConfig.Config.corpBaseMemberLimit + (data.nLevel - 1) * CConfig.Config.corpLevelAddMembers;
            txtCorpMembers.text = Utils.FormatString(data.GetAlllMembers().Count, "/", nMaxMembers);
            
            int nLevUpEXP = CConfig.LevUp.GetEXPByType(CCorpsData.CORP_LEVUP_TYPE_COEFFICIENT, data.nLevel);
            
            // Fill fraction of the level-up requirement for the current level; for example, 250
            // EXP of 1000 gives 0.25.
            float percent = (float)data.nEXP*1.0f / nLevUpEXP *1.0f;
            sliderEXP.value = percent;
            txtCorpEXP.text = data.nEXP + "/" + nLevUpEXP;

            CResManager.singleton.LoadSpecialCorpIconUIRes(imgCorp, saveData.nFace);

            m_lstCorpsData = saveData.GetAlllMembers();

            // The list reset follows the m_lstCorpsData assignment because it reads that list's
            // count.
            InitScrollViewWrapInfo();
            IsShowBtnDelate();
            // The online count is shown against the count of the members collection.
            txtOnline.text = Utils.FormatString(saveData.GetOnlineAmount(), "/", saveData.members.Count);
        }
    }

    /// <summary>
    /// Only captains and presidents get the manage flag updated: it shows while the apply list has
    /// any entry. For other positions it keeps its current state.
    /// </summary>
    public void CheckManageFlag()
    {
        int nMyPos = CData.corps.GetMyPosition();
        if (nMyPos == (int)CCorpsData.POS.CAPTAIN || nMyPos == (int)CCorpsData.POS.PRESIDENT)
        {
            List<CCorpsApplyDetailUnitData> dataList = CData.corps.GetCorpApplyDetailsList();
            if (dataList.Count > 0)
            {
                goCorpManageFlag.SetActive(true);
            }
            else
            {
                goCorpManageFlag.SetActive(false);
            }
        }
    }

    void onBtnQuitClick()
    {
        if (CData.guildwar.CheckGuildWarActivityOpen())
        {
            CUIPanelContral.ShowTipByKey("guild_war_is_beginning");
            return;
        }
        // Nothing happens before a full UpdateDisplay has stored corp data.
        if (saveData != null)
        {
            string strTitle = CConfig.CString.GetStr("comm_prompt");
            int nMyPos = CData.corps.GetMyPosition();
            if (nMyPos == (int)CCorpsData.POS.CAPTAIN)
            {
                // A captain with more than one member gets only an error tip. A captain who is the
                // sole member is asked to confirm deleting the corp.
                if (saveData.members.Count > 1)
                {
                    CUIPanelContral.ShowTipByKey("corp_delete_error");
                }
                else
                {
                    // The corp name is wrapped in NGUI color markup so it stands out in the dialog
                    // text.
                    string strContent = CConfig.CString.FormatStr("corp_delete_tip", "[ffa800]" + saveData.strCorpsName + "[-]");
                    CUIPanelContral.ShowConfirmDialogWithOKCancel(strTitle, strContent, CData.corps.DeleteCorp);
                }
            }
            else
            {
                string strContent = CConfig.CString.FormatStr("corp_quit_tips", "[ffa800]" + saveData.strCorpsName + "[-]");
                // Other positions confirm quitting; onSendQuitMessage then sends the quit for
                // saveData's corp id.
                CUIPanelContral.ShowConfirmDialogWithOKCancel(strTitle, strContent, onSendQuitMessage);
            }


        }
    }

    void OnBtnCorpHelpClick()
    {
        CUIPanelContral.ShowHelpPanel((int)COMMON_FUN_OPEN.FAMILY);
    }

    void OnBtnCorpDevoteClick()
    {
        CUIPanelContral.ShowCorpDonationPanel();
    }

    void OnBtnCorpHistoryClick()
    {
        CUIPanelContral.ShowCorpHistoryPanel();
    }

    void OnBtnCorpExchangeClick()
    {
        if (saveData != null)
        {
            // Opens the mall panel on its guild shop tab.
            int subBtn = (int)CUIPanelContral.SHOPSUBBTN.GUILD_SHOP;
            Utils.JumpPanel((int)CUIPanelContral.PANEL.PANEL_MALL, subBtn);
        }
    }

    void OnBtnCorpManageClick()
    {
        if (CData.guildwar.CheckGuildWarActivityOpen())
        {
            CUIPanelContral.ShowTipByKey("guild_war_is_beginning");
            return;
        }
        // A captain cannot open management while JoinDelateList has entries and gets a tip
        // instead; presidents are not affected by this check.
        if (Singleton<CCorpsData>.singleton.JoinDelateList.Count > 0 && CData.corps.GetMyPosition() == (int)CCorpsData.POS.CAPTAIN)
        {
            CUIPanelContral.ShowTipByKey("family_joinDelate_captain_tip");
        }
        else
        {
            CUIPanelContral.ShowCorpManagePanel();
        }
    }

    void onSendQuitMessage()
    {
        CData.corps.QuitCorp(saveData.nCorpID);
    }

    void OnBtnCorpChangeNameClick()
    {
        // Renaming requires the player's nCorpLevel to reach the configured level, and that level
        // is passed into the tip.
        if (CData.playerInfo.nCorpLevel < CConfig.Config.nCorpChangeNameNeedLev)
        {
            CUIPanelContral.ShowTipByKey("corp_change_name_negative", CConfig.Config.nCorpChangeNameNeedLev);
        }
        else
        {
            CUIPanelContral.ShowCorpChangeNamePanel();
        }
    }

    void OnClickBtnFamily(GameObject go)
    {
        // Nothing happens unless the player has both a corp id and a fire map id, each nonzero.
        if (CData.playerInfo.nCorpsID != 0 && CData.playerInfo.nCorpFireMapID != 0)
        {
            if (CData.playerInfo.IsFunOpen((int)COMMON_FUN_OPEN.FAMILY_FIRE))
            {
                CData.social.EnterMap(CData.playerInfo.nCorpFireMapID, 0);
            }
            else
            {
                CUIPanelContral.ShowFunOpenTipPanel((int)COMMON_FUN_OPEN.FAMILY_FIRE);
            }
            
        }
    }

    /// <summary>
    /// Ignores a click on the player's own entry; for other members, asks for that player's info by
    /// id and name.
    /// </summary>
    void onClickCorpItemEvent(GameObject go)
    {
        CorpMemberItemCell cell = go.GetComponent<CorpMemberItemCell>();

        if (cell != null)
        {
            CCorpsMemberUnitData data = cell.data;
            if (data != null)
            {
                if (data.nUserID == CData.playerInfo.nAccountID)
                {
                    return;
                }

                CData.role.QueryOtherPlayerInfo(data.nUserID, data.strUserName);
            }
        }
    }

    void InitScrollViewWrapInfo()
    {
        // Removes any running SpringPanel so it cannot move the list away after the position and
        // clip offset are reset below.
        SpringPanel spring = memberScrollView.GetComponent<SpringPanel>();
        if (spring != null)
        {
            GameObject.Destroy(spring);
        }

        memberScrollView.transform.localPosition = m_scViewPos;
        UIPanel panel = memberScrollView.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = Vector2.zero;
        }

        m_scWrap.minIndex = 0;
        // maxIndex equals the member count, so 12 members give 12. If the wrap asks for index 12,
        // OnInitializeItem finds it past the list and hides that row.
        m_scWrap.maxIndex = m_lstCorpsData.Count;
        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Fills a recycled row with the member at realIndex. Each row holds one cell, found as child
    /// "0", so the loop runs once. A negative realIndex leaves the row active but unfilled. An
    /// index past the list hides both the cell and the whole row.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go != null)
        {
            go.SetActive(true);
            if (realIndex < 0)
            {
                return;
            }

            int rid = realIndex;
            for (int i = 0; i < 1; i++)
            {
                int nIndex = i;
                Transform child = go.transform.FindChild(nIndex.ToString());
                if (child != null)
                {
                    CorpMemberItemCell comp = child.GetComponent<CorpMemberItemCell>();
                    if (comp != null)
                    {
                        comp.gameObject.SetActive(true);
                        if (rid < m_lstCorpsData.Count && rid >= 0)
                        {
                            comp.data = m_lstCorpsData[rid];
                        }
                        else
                        {
                            comp.gameObject.SetActive(false);
                            if (nIndex == 0)
                            {
                                go.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Refreshes the name label from the player's stored corp name and updates the duplicate-name
    /// flag.
    /// </summary>
    public void CorpChangeNameSuccess()
    {
        txtCorpName.text = CData.playerInfo.strCorpName;
        CheckChangeNameFlag();
    }

    /// <summary>
    /// The rename flag shows while CData.corps reports the corp name as repeated.
    /// </summary>
    void CheckChangeNameFlag()
    {
        Utils.SetActiveSafety(goCorpChangeNameFlag, CData.corps.IsRepeatCorpsName());
    }
}
