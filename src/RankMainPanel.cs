/*
 * Builds a ranking screen from two parts: a column of expandable category tabs, each opening a
 * group of sub-tabs, and a recycled scroll list of rank rows under a header that shows the local
 * player's own entry. Awake wires every tab and registers two GameWorld events. When this panel's
 * UI finishes loading, the board chosen by CGlobalData.rankPanelDefaultPage opens. Each sub-tab
 * either asks CData.rankData for a query or calls SyncRankDataList at once, and query results come
 * back into that method through OnRankQuerySuccess. nowSelectButton and nowSelectSubButton hold
 * the highlighted tabs shared by all handlers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 排行榜主面板
/// </summary>
public class RankMainPanel : MonoBehaviour
{
    #region 界面变量

    /// <summary>
    /// 主场景对象
    /// </summary>
    GameObject goMainPanel;
    /// <summary>
    /// 【我的排名】
    /// </summary>
    GameObject m_goMyInfo;
    /// <summary>
    /// 【我的排名】
    /// </summary>
    UILabel txtMyInfo;

    /// <summary>
    /// 【我的排名值】
    /// </summary>
    UILabel txtMyRank;
    /// <summary>
    /// 排名值
    /// </summary>
    UILabel txtMyValue;
    /// <summary>
    /// 排名类型
    /// </summary>
    UILabel txtMyTitle;
    /// <summary>
    /// 排行榜信息显示对象
    /// </summary>
    UIScrollView scrollView;
    /// <summary>
    /// 排行榜Item模板Item
    /// </summary>
    GameObject rankItemCell;

    /// <summary>
    /// 排行榜显示列表
    /// </summary>
    List<RankLineCell> cellList = new List<RankLineCell>();

    /// <summary>
    /// 排行榜数据显示
    /// </summary>
    List<CRankUnitData> rankDataList = new List<CRankUnitData>();
    /// <summary>
    /// 没有上榜信息
    /// </summary>
    UILabel txtNoBody;

    /// <summary>
    /// 滚动View
    /// </summary>
    ScrollViewWrapContent m_scWrap;

    /// <summary>
    /// 当前显示的排行榜类型
    /// </summary>
    private int nowDisplayRankType;

    /// <summary>
    /// 显示排名的按钮列表
    /// </summary>
    UIScrollView scButtons;

    /// <summary>
    /// Parent category tabs. Only those added to btnTotalList in Awake are placed by
    /// UpdateButtonPos, and the order of that list is their top-to-bottom order.
    /// </summary>
    ExTabButton btnArenaTotal;
    ExTabButton btnHonorTotal;
    ExTabButton btnRoleTotal;
    ExTabButton btnCorpTotal;
    ExTabButton btnDuplicateTotal;
    ExTabButton btnLeagueTotal;

    /// <summary>
    /// Each go*Buttons object holds one category's sub-tabs. HiddelAllButtons deactivates all six
    /// before activating the one requested, so at most one group is open after any tab click.
    /// </summary>
    GameObject goArenaButtons;
    ExTabButton btnArenaLevel1;

    GameObject goHonorButtons;
    ExTabButton btnHonorLevel1;
    ExTabButton btnHonorLevel2;
    ExTabButton btnHonorLevel3;
    ExTabButton btnHonorLevel4;
    ExTabButton btnHonorLevel5;
    ExTabButton btnHonorLevel6;

    /// <summary>
    /// The role group's height depends on whether the array tab is kept, which is decided by a
    /// function gate in Awake.
    /// </summary>
    GameObject goRolesButtons;
    ExTabButton btnFightRank;
    ExTabButton btnLevelRank;
    ExTabButton btnOffical;
    ExTabButton btnZhenFa;
    ExTabButton btnPartnerRank;

    /// <summary>
    /// The corp group keeps only the force tab in its list; the level tab is wired but hidden.
    /// </summary>
    GameObject goCorpButtons;
    ExTabButton btnCorpLevel;
    ExTabButton btnCorpForce;

    /// <summary>
    /// The duplicate group holds one or two tabs, depending on the duplicate function gate in
    /// Awake.
    /// </summary>
    GameObject goDuplicateButtons;
    ExTabButton btnTreasureActive;
    ExTabButton btnDuplicateStar;

    GameObject goLeagueButtons;
    ExTabButton btnLeagueLevel1;
    ExTabButton btnLeagueLevel2;
    ExTabButton btnLeagueLevel3;
    ExTabButton btnLeagueLevel4;
    ExTabButton btnLeagueLevel5;
    /// <summary>
    /// 我的排名跳转按钮
    /// </summary>
    ExButton btnMyRank;

    /// <summary>
    /// 当前选择的按钮
    /// </summary>
    ExTabButton nowSelectButton;
    /// <summary>
    /// 当前选择的子按钮
    /// </summary>
    ExTabButton nowSelectSubButton;

    /// <summary>
    /// 按钮列表
    /// </summary>
    List<ExTabButton> btnTotalList = new List<ExTabButton>();
    /// <summary>
    /// 竞技场按钮列表
    /// </summary>
    List<ExTabButton> btnArenaList = new List<ExTabButton>();

    /// <summary>
    /// 荣誉榜按钮列表
    /// </summary>
    List<ExTabButton> btnHonorList = new List<ExTabButton>();
    /// <summary>
    /// 角色排名按钮列表
    /// </summary>
    List<ExTabButton> btnRoleList = new List<ExTabButton>();
    /// <summary>
    /// 帮派排名按钮列表
    /// </summary>
    List<ExTabButton> btnCorpList = new List<ExTabButton>();
    /// <summary>
    /// 副本排名按钮列表
    /// </summary>
    List<ExTabButton> btnDuplicateList = new List<ExTabButton>();
    /// <summary>
    /// 联赛排名按钮列表
    /// </summary>
    List<ExTabButton> btnLeagueList = new List<ExTabButton>();

    /// <summary>
    /// 按钮未选中背景
    /// </summary>
    string strNormalImage = "fy3";
    /// <summary>
    /// 按钮选中背景
    /// </summary>
    string strSelectImage = "fy2";
    #endregion

    #region Define
    /// <summary>
    /// CELL高度
    /// </summary>
    private const int CELL_HEIGHT = 120;
    #endregion
    /// <summary>
    /// Vertical offset of the player's own row, set in UpdateMyInfo as row index times CELL_HEIGHT
    /// and read by OnClickMyRankEvent. It is reset to 0 each time the header is rebuilt, so a board
    /// without the player leaves it at 0.
    /// </summary>
    float m_topMyRankPosY;
    /// <summary>
    /// Every widget is resolved by a fixed path under MainPanel, so renaming or moving a child in
    /// the prefab breaks these lookups. Tab callbacks are bound here once, before any data exists.
    /// </summary>
    void Awake()
    {
        goMainPanel = transform.FindChild("MainPanel").gameObject;
        scrollView = goMainPanel.transform.FindChild("RankList/ListObject/Scroll View").GetComponent<UIScrollView>();
        rankItemCell = goMainPanel.transform.FindChild("RankList/ListObject/RankItemCell").gameObject;
        // The template row is deactivated so that only the copies built from it appear in the
        // list.
        rankItemCell.SetActive(false);

        m_scWrap = goMainPanel.transform.FindChild("RankList/ListObject/Scroll View/GameObject").GetComponent<ScrollViewWrapContent>();
        // Set before the children are created; every row binding then goes through
        // OnInitializeItem, which reads rankDataList and nowDisplayRankType.
        m_scWrap.onInitializeItem = this.OnInitializeItem;

        // CELL_HEIGHT is passed both here and to InitWrapInfo. It is also the step used to compute
        // the jump offset in UpdateMyInfo, so the three must stay equal.
        cellList = m_scWrap.InitChilds<RankLineCell>(rankItemCell, 1, 8, 0, CELL_HEIGHT, false);

        m_scWrap.InitWrapInfo(CELL_HEIGHT, string.Empty);


        txtMyInfo = goMainPanel.transform.FindChild("RankList/sprTitle/myRank").GetComponent<UILabel>();
        txtMyRank = goMainPanel.transform.FindChild("RankList/sprTitle/rank").GetComponent<UILabel>();

        txtMyTitle = goMainPanel.transform.FindChild("RankList/sprTitle/title").GetComponent<UILabel>();
        txtMyValue = goMainPanel.transform.FindChild("RankList/sprTitle/title/value").GetComponent<UILabel>();
        txtNoBody = goMainPanel.transform.FindChild("RankList/NoBody").GetComponent<UILabel>();
        // The no-entry message text is set once here. SyncRankDataList shows it only when a loaded
        // board has zero rows.
        txtNoBody.text = CConfig.CString.FormatStr("league_rank_nobody");
        txtNoBody.gameObject.SetActive(false);

        m_goMyInfo = goMainPanel.transform.FindChild("RankList/sprTitle").gameObject;
        // The header starts hidden and is first shown by UpdateMyInfo after a board's data has
        // been synced.
        m_goMyInfo.SetActive(false);
        btnMyRank = goMainPanel.transform.FindChild("RankList/sprTitle/btnMyRank").GetComponent<ExButton>();
        // The jump button stays hidden until UpdateMyInfo finds the player's row.
        btnMyRank.onClick.Add(new EventDelegate(OnClickMyRankEvent));


        scButtons = goMainPanel.transform.FindChild("ButtonList").GetComponent<UIScrollView>();
        btnArenaTotal = scButtons.transform.FindChild("BtnArenaTotal").GetComponent<ExTabButton>();
        btnArenaTotal.onClick.Add(new EventDelegate(OnBtnArenaTotalClick));
        btnHonorTotal = scButtons.transform.FindChild("BtnHonorTotal").GetComponent<ExTabButton>();
        btnHonorTotal.onClick.Add(new EventDelegate(OnBtnHonorTotalClick));
        btnRoleTotal = scButtons.transform.FindChild("BtnRolesTotal").GetComponent<ExTabButton>();
        btnRoleTotal.onClick.Add(new EventDelegate(OnBtnRoleTotalClick));
        btnCorpTotal = scButtons.transform.FindChild("BtnCorpTotal").GetComponent<ExTabButton>();
        btnCorpTotal.onClick.Add(new EventDelegate(OnBtnCorpTotalClick));
        btnDuplicateTotal = scButtons.transform.FindChild("BtnDuplicateTotal").GetComponent<ExTabButton>();
        btnDuplicateTotal.onClick.Add(new EventDelegate(OnBtnDuplicateTotalClick));
        btnLeagueTotal = scButtons.transform.FindChild("BtnLeagueTotal").GetComponent<ExTabButton>();
        btnLeagueTotal.onClick.Add(new EventDelegate(OnBtnLeagueTotalClick));

        // The role tab is always first. The resulting order is role, honor when allowed,
        // duplicate, corp, arena, then league when allowed, and UpdateButtonPos lays the tabs out
        // in exactly this order.
        btnTotalList.Add(btnRoleTotal);
        //如果国家功能开启，且没有锁才添加
        if (CData.playerInfo.IsFunOpen((int)Function.EM_FUNCTION_COUNTRY))//国家
        {
            // The honor tab needs the country function both open for the player and not locked.
            // Failing either check hides the tab and keeps it out of btnTotalList, so it takes no
            // slot in the layout.
            if (!CConfig.FunOpen.IsLocked((int)Function.EM_FUNCTION_COUNTRY))//没在锁列表才能添加,即某些FunID不ShowScreen
            {
                btnTotalList.Add(btnHonorTotal);
            }
            else
            {
                btnHonorTotal.gameObject.SetActive(false);
            }
        }
        else
        {
            btnHonorTotal.gameObject.SetActive(false);
        }
        // Duplicate, corp and arena parent tabs have no gate and are always listed.
        btnTotalList.Add(btnDuplicateTotal);
        btnTotalList.Add(btnCorpTotal);
        btnTotalList.Add(btnArenaTotal);
        // The league tab uses the same two-step gate: open and not locked. Otherwise it is hidden
        // and left out of the layout.
        if (CData.playerInfo.IsFunOpen((int)Function.EM_FUNCTION_MARTIAL_ARTS)
            && !CConfig.FunOpen.IsLocked((int)Function.EM_FUNCTION_MARTIAL_ARTS))//武林大会
        {
            btnTotalList.Add(btnLeagueTotal);
        }
        else
        {
            btnLeagueTotal.gameObject.SetActive(false);
        }


        goArenaButtons = scButtons.transform.FindChild("ArenaButtons").gameObject;
        btnArenaLevel1 = goArenaButtons.transform.FindChild("BtnLevel1").GetComponent<ExTabButton>();
        btnArenaLevel1.onClick.Add(new EventDelegate(OnBtnArenaLevel_1_Click));
        // Arena has a single sub-tab. The sub-tab list counts set the height reserved for each
        // open group in UpdateButtonPos.
        btnArenaList.Add(btnArenaLevel1);

        goHonorButtons = scButtons.transform.FindChild("HonorButtons").gameObject;
        btnHonorLevel1 = goHonorButtons.transform.FindChild("BtnLevel1").GetComponent<ExTabButton>();
        btnHonorLevel1.onClick.Add(new EventDelegate(OnBtnHonorLevel_1_Click));
        btnHonorLevel2 = goHonorButtons.transform.FindChild("BtnLevel2").GetComponent<ExTabButton>();
        btnHonorLevel2.onClick.Add(new EventDelegate(OnBtnHonorLevel_2_Click));
        btnHonorLevel3 = goHonorButtons.transform.FindChild("BtnLevel3").GetComponent<ExTabButton>();
        btnHonorLevel3.onClick.Add(new EventDelegate(OnBtnHonorLevel_3_Click));
        btnHonorLevel4 = goHonorButtons.transform.FindChild("BtnLevel4").GetComponent<ExTabButton>();
        btnHonorLevel4.onClick.Add(new EventDelegate(OnBtnHonorLevel_4_Click));
        btnHonorLevel5 = goHonorButtons.transform.FindChild("BtnLevel5").GetComponent<ExTabButton>();
        btnHonorLevel5.onClick.Add(new EventDelegate(OnBtnHonorLevel_5_Click));
        btnHonorLevel6 = goHonorButtons.transform.FindChild("BtnLevel6").GetComponent<ExTabButton>();
        btnHonorLevel6.onClick.Add(new EventDelegate(OnBtnHonorLevel_6_Click));
        // Honor sub-tabs 1 to 6 call ShowHonorRankData with area ids 1 to 6 in the same order.
        btnHonorList.Add(btnHonorLevel1);
        btnHonorList.Add(btnHonorLevel2);
        btnHonorList.Add(btnHonorLevel3);
        btnHonorList.Add(btnHonorLevel4);
        btnHonorList.Add(btnHonorLevel5);
        btnHonorList.Add(btnHonorLevel6);

        //联赛
        goLeagueButtons = scButtons.transform.FindChild("LeagueButtons").gameObject;
        btnLeagueLevel1 = goLeagueButtons.transform.FindChild("BtnLevel1").GetComponent<ExTabButton>();
        btnLeagueLevel1.onClick.Add(new EventDelegate(OnBtnLeagueLevel_1_Click));
        btnLeagueLevel2 = goLeagueButtons.transform.FindChild("BtnLevel2").GetComponent<ExTabButton>();
        btnLeagueLevel2.onClick.Add(new EventDelegate(OnBtnLeagueLevel_2_Click));
        btnLeagueLevel3 = goLeagueButtons.transform.FindChild("BtnLevel3").GetComponent<ExTabButton>();
        btnLeagueLevel3.onClick.Add(new EventDelegate(OnBtnLeagueLevel_3_Click));
        btnLeagueLevel4 = goLeagueButtons.transform.FindChild("BtnLevel4").GetComponent<ExTabButton>();
        btnLeagueLevel4.onClick.Add(new EventDelegate(OnBtnLeagueLevel_4_Click));
        btnLeagueLevel5 = goLeagueButtons.transform.FindChild("BtnLevel5").GetComponent<ExTabButton>();
        btnLeagueLevel5.onClick.Add(new EventDelegate(OnBtnLeagueLevel_5_Click));
        // League sub-tabs 1 to 5 map to TopPeak1RankType through TopPeak5RankType in their click
        // handlers.
        btnLeagueList.Add(btnLeagueLevel1);
        btnLeagueList.Add(btnLeagueLevel2);
        btnLeagueList.Add(btnLeagueLevel3);
        btnLeagueList.Add(btnLeagueLevel4);
        btnLeagueList.Add(btnLeagueLevel5);




        goRolesButtons = scButtons.transform.FindChild("RolesButtons").gameObject;
        btnFightRank = goRolesButtons.transform.FindChild("BtnRoleForce").GetComponent<ExTabButton>();
        btnFightRank.onClick.Add(new EventDelegate(onBtnFightRankClick));
        btnLevelRank = goRolesButtons.transform.FindChild("BtnRoleLevel").GetComponent<ExTabButton>();
        btnLevelRank.onClick.Add(new EventDelegate(onBtnLevelRankClick));
        btnOffical = goRolesButtons.transform.FindChild("BtnOffical").GetComponent<ExTabButton>();
        btnOffical.onClick.Add(new EventDelegate(onBtnOfficalRankClick));
        btnZhenFa = goRolesButtons.transform.FindChild("BtnZhenFa").GetComponent<ExTabButton>();
        btnZhenFa.onClick.Add(new EventDelegate(onBtnZhenFaRankClick));
        btnPartnerRank = goRolesButtons.transform.FindChild("BtnPartner").GetComponent<ExTabButton>();
        // The partner tab is bound to onBtnRoleRankClick, which shows the partner board through
        // ShowPartnerRankData.
        btnPartnerRank.onClick.Add(new EventDelegate(onBtnRoleRankClick));

        // When the battle-array function is unavailable, the array tab is hidden and the official
        // tab moves into its slot so no gap remains. The array tab is then also missing from
        // btnRoleList, which shrinks the open role group by one 45-unit step.
        if (CData.playerInfo.IsFunOpen((int)Function.EM_FUNCTION_BATTLE_ARRAY)
            && !CConfig.FunOpen.IsLocked((int)Function.EM_FUNCTION_BATTLE_ARRAY))//战阵功能
        {
            btnRoleList.Add(btnZhenFa);
        }
        else
        {

            btnZhenFa.gameObject.SetActive(false);
            btnOffical.transform.localPosition = btnZhenFa.transform.localPosition;
        }

        // Only the count of btnRoleList affects layout. Sub-tab positions inside a group come from
        // the prefab, apart from the official tab moved above.
        btnRoleList.Add(btnFightRank);
        btnRoleList.Add(btnLevelRank);
        btnRoleList.Add(btnOffical);

        btnRoleList.Add(btnPartnerRank);

        goCorpButtons = scButtons.transform.FindChild("CorpButtons").gameObject;
        btnCorpLevel = goCorpButtons.transform.FindChild("BtnCorpLevel").GetComponent<ExTabButton>();
        btnCorpLevel.onClick.Add(new EventDelegate(onBtnCorpLevelClick));
        // The corp-level tab is hidden and never added to btnCorpList, so the corp group reserves
        // room for one sub-tab. Its handler stays bound.
        btnCorpLevel.gameObject.SetActive(false);

        btnCorpForce = goCorpButtons.transform.FindChild("BtnCorpForce").GetComponent<ExTabButton>();
        btnCorpForce.onClick.Add(new EventDelegate(onBtnCorpForceClick));
        btnCorpList.Add(btnCorpForce);



        goDuplicateButtons = scButtons.transform.FindChild("DuplicateButtons").gameObject;
        btnTreasureActive = goDuplicateButtons.transform.FindChild("BtnTreasureActive").GetComponent<ExTabButton>();
        btnTreasureActive.onClick.Add(new EventDelegate(onBtnTreasureActiveRankClick));

        // The treasure-activity tab is gated by the duplicate function. The star tab below is
        // always added, so btnDuplicateList has one or two entries.
        if (CData.playerInfo.IsFunOpen((int)Function.EM_FUNCTION_DUPLICATE)
            && !CConfig.FunOpen.IsLocked((int)Function.EM_FUNCTION_DUPLICATE))//副本
        {
            btnDuplicateList.Add(btnTreasureActive);
        }
        else
        {
            btnTreasureActive.gameObject.SetActive(false);
        }

        btnDuplicateStar = goDuplicateButtons.transform.FindChild("BtnDuplicateStar").GetComponent<ExTabButton>();
        btnDuplicateStar.onClick.Add(new EventDelegate(onBtnDuplicateStarRankClick));

        btnDuplicateList.Add(btnDuplicateStar);


        //初始化隐藏子按钮的父物体
        goArenaButtons.SetActive(false);
        // These sub-tab groups start collapsed. ShowScreen later expands only the group that
        // belongs to the default page.
        goRolesButtons.SetActive(false);
        goCorpButtons.SetActive(false);
        goDuplicateButtons.SetActive(false);
        goLeagueButtons.SetActive(false);


        // Both handlers are removed in OnDestroy. LoadUIComplete drives the first display, and
        // actRankQuery delivers query results.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("actRankQuery", OnRankQuerySuccess);
    }

    void OnDestroy()
    {
        // Mirrors the Regist calls in Awake so that the dispatcher keeps no handler of a destroyed
        // panel.
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("actRankQuery", OnRankQuerySuccess);
    }
    #region 按钮排列方法

    /// <summary>
    /// Gives every non-null button in the list the unselected sprite. It leaves isLocked untouched,
    /// since ChangeSelectButton and ChangeSelectSubButton manage that flag.
    /// </summary>
    void ResetButtonsState(List<ExTabButton> btnList)
    {
        for (int i = 0; i < btnList.Count; i++)
        {
            if (btnList[i] != null)
            {
                btnList[i].ChangeSpriteName(strNormalImage);
            }
        }
    }

    void InitTotalButtonText()
    {

    }
    /// <summary>
    /// Each branch highlights the parent tab, expands only its group, and then runs the sub-tab
    /// handler that loads data. A page value outside 1 to 7 selects nothing and requests no data,
    /// but the layout is still recomputed at the end.
    /// </summary>
    void ShowScreen()
    {
        //设置默认排行榜页面
        //角色排行榜-势力榜
        if (CGlobalData.rankPanelDefaultPage == 1)
        {
            ChangeSelectButton(btnRoleTotal);
            HiddelAllButtons(goRolesButtons);
            onBtnFightRankClick();
        }
        //角色排行榜-等级榜
        else if (CGlobalData.rankPanelDefaultPage == 2)
        {
            ChangeSelectButton(btnRoleTotal);
            HiddelAllButtons(goRolesButtons);
            onBtnLevelRankClick();

        }
        //副本排行榜
        else if (CGlobalData.rankPanelDefaultPage == 3)
        {
            ChangeSelectButton(btnDuplicateTotal);
            HiddelAllButtons(goDuplicateButtons);
            onBtnTreasureActiveRankClick();
        }
        //武林榜
        else if (CGlobalData.rankPanelDefaultPage == 7)
        {
            ChangeSelectButton(btnLeagueTotal);
            HiddelAllButtons(goLeagueButtons);

            //显示自己所在的小组成绩
            if (CData.martialArts.m_BaseInfo.ucGroup == 1)
            {
                OnBtnLeagueLevel_1_Click();
            }
            else if (CData.martialArts.m_BaseInfo.ucGroup == 2)
            {
                OnBtnLeagueLevel_2_Click();
            }
            else if (CData.martialArts.m_BaseInfo.ucGroup == 3)
            {
                OnBtnLeagueLevel_3_Click();
            }
            else if (CData.martialArts.m_BaseInfo.ucGroup == 4)
            {
                OnBtnLeagueLevel_4_Click();
            }
            else if (CData.martialArts.m_BaseInfo.ucGroup == 5)
            {
                OnBtnLeagueLevel_5_Click();
            }
        }
        //官品英雄排行榜（官品）
        else if (CGlobalData.rankPanelDefaultPage == 4)
        {
            ChangeSelectButton(btnRoleTotal);
            HiddelAllButtons(goRolesButtons);
            onBtnOfficalRankClick();
        }
        //荣誉榜-宣力陆榜
        else if (CGlobalData.rankPanelDefaultPage == 5)
        {
            ChangeSelectButton(btnHonorTotal);
            HiddelAllButtons(goHonorButtons);
            // Page 5 opens honor area 1 through the same handler its tab uses.
            OnBtnHonorLevel_1_Click();
        }

        else if (CGlobalData.rankPanelDefaultPage == 6)
        {
            ChangeSelectButton(btnArenaTotal);
            HiddelAllButtons(goArenaButtons);
            OnBtnArenaLevel_1_Click();
        }

        // Must run after the group activation above, because UpdateButtonPos reserves space only
        // for groups that are active.
        UpdateButtonPos();
    }

    /// <summary>
    /// Reacts only to the load of UI_RankPanlePanel; other resource ids fall through. The handler
    /// returns null in both cases.
    /// </summary>
    object OnLoadUICompleteEvent(params object[] objs)
    {
        int uiResID = EventDispatcher.GetParamValue<int>(0, objs);

        if (uiResID == (int)ResID.UI_RankPanlePanel)
        {
            // The list stays hidden until InitScrollViewWrapInfo reactivates it after a board is
            // synced, so rows from an earlier opening are not seen first.
            scrollView.gameObject.SetActive(false);

            InitTotalButtonText();

            // Sub-tab sprites are reset before ShowScreen applies the new selection. Parent tabs
            // are not reset here; ChangeSelectButton restores the previous parent's sprite itself.
            ResetButtonsState(btnArenaList);
            ResetButtonsState(btnHonorList);
            ResetButtonsState(btnCorpList);
            ResetButtonsState(btnRoleList);
            ResetButtonsState(btnDuplicateList);
            ResetButtonsState(btnLeagueList);

            ShowScreen();
        }
        return null;
    }

    object OnRankQuerySuccess(params object[] objs)
    {
        // The rank type arrives as a byte in slot 0 and is rendered directly, whichever tab is
        // selected at the time.
        byte rankType = EventDispatcher.GetParamValue<byte>(0, objs);
        SyncRankDataList(rankType);
        return null;
    }

    /// <summary>
    /// Looks up the data held for nRankType and makes it the displayed board. If the lookup returns
    /// null nothing below runs: the header and scroll view are not refreshed, though the caller may
    /// already have cleared rankDataList.
    /// </summary>
    void SyncRankDataList(int nRankType)
    {
        CRankInfoUnitData rankInfoUnitData = CData.rankData.GetRankInfoByType(nRankType);

        if (rankInfoUnitData != null)
        {
            CResManager.singleton.ClearUIResLoad();

            List<CRankUnitData> allData = rankInfoUnitData.GetAllData();
            // rankDataList and nowDisplayRankType must both be set before the two calls below.
            // UpdateMyInfo searches this list under this type, and OnInitializeItem binds rows
            // with both values.
            rankDataList = allData;
            //显示数据
            nowDisplayRankType = rankInfoUnitData.rankType;
            // An empty board shows the no-entry label; the header and list still refresh below
            // with zero rows.
            if (allData.Count > 0)
            {
                txtNoBody.gameObject.SetActive(false);

            }
            else
            {
                txtNoBody.gameObject.SetActive(true);
            }

            // 先显示我的排行信息
            UpdateMyInfo();

            // 然后再显示scroll
            InitScrollViewWrapInfo();

        }
    }

    /// <summary>
    /// 竞技场父按钮
    /// </summary>
    private void OnBtnArenaTotalClick()
    {
        // isSameButton is captured before ChangeSelectButton replaces nowSelectButton. If this
        // tab's group is open, the click collapses all groups. Otherwise the group opens, and a
        // default board loads only when a different parent was selected before, so reopening the
        // same parent keeps the current rows. Either way the tab ends up selected and the layout
        // is recomputed.
        bool isSameButton = nowSelectButton == btnArenaTotal;

        if (goArenaButtons.activeSelf)
        {
            HiddelAllButtons();
        }
        else
        {
            HiddelAllButtons(goArenaButtons);
            if (!isSameButton)
            {
                ShowDefaultArenaInfo();
            }
        }

        ChangeSelectButton(btnArenaTotal);
        UpdateButtonPos();
    }

    /// <summary>
    /// 荣誉榜父按钮
    /// </summary>
    private void OnBtnHonorTotalClick()
    {
        // Same toggle as the arena tab, with ShowDefaultHonorInfo as the default board.
        bool isSameButton = nowSelectButton == btnHonorTotal;

        if (goHonorButtons.activeSelf)
        {
            HiddelAllButtons();
        }
        else
        {
            HiddelAllButtons(goHonorButtons);
            if (!isSameButton)
            {
                ShowDefaultHonorInfo();
            }
        }

        ChangeSelectButton(btnHonorTotal);
        UpdateButtonPos();
    }

    /// <summary>
    /// 角色排行榜父按钮
    /// </summary>
    private void OnBtnRoleTotalClick()
    {
        // Same toggle; the default is the fight board through ShowDefaultRoleInfo.
        bool isSameButton = nowSelectButton == btnRoleTotal;

        if (goRolesButtons.activeSelf)
        {
            HiddelAllButtons();
        }
        else
        {
            HiddelAllButtons(goRolesButtons);
            if (!isSameButton)
            {
                ShowDefaultRoleInfo();
            }
        }

        ChangeSelectButton(btnRoleTotal);
        UpdateButtonPos();
    }

    /// <summary>
    /// 帮派排行榜父按钮
    /// </summary>
    private void OnBtnCorpTotalClick()
    {
        // Same toggle; the default is the corp force board.
        bool isSameButton = nowSelectButton == btnCorpTotal;

        if (goCorpButtons.activeSelf)
        {
            HiddelAllButtons();
        }
        else
        {
            HiddelAllButtons(goCorpButtons);
            if (!isSameButton)
            {
                ShowDefaultCorpInfo();
            }
        }

        ChangeSelectButton(btnCorpTotal);
        UpdateButtonPos();
    }

    /// <summary>
    /// 副本排行榜父按钮
    /// </summary>
    private void OnBtnDuplicateTotalClick()
    {
        // Same toggle; the default is the duplicate star board.
        bool isSameButton = nowSelectButton == btnDuplicateTotal;

        if (goDuplicateButtons.activeSelf)
        {
            HiddelAllButtons();
        }
        else
        {
            HiddelAllButtons(goDuplicateButtons);
            if (!isSameButton)
            {
                ShowDefaultDuplicateInfo();
            }
        }

        ChangeSelectButton(btnDuplicateTotal);
        UpdateButtonPos();
    }
    /// <summary>
    /// 联赛排行榜父按钮
    /// </summary>
    private void OnBtnLeagueTotalClick()
    {
        // Same toggle; the default is league group 5, whatever the player's own group is.
        bool isSameButton = nowSelectButton == btnLeagueTotal;

        if (goLeagueButtons.activeSelf)
        {
            HiddelAllButtons();
        }
        else
        {
            HiddelAllButtons(goLeagueButtons);

            if (!isSameButton)
            {
                ShowDefaultLeagueInfo();
            }
        }

        ChangeSelectButton(btnLeagueTotal);
        UpdateButtonPos();
    }

    /// <summary>
    /// 隐藏所有子父按钮,并显示指定的子按钮
    /// </summary>
    /// <param name="goDisplay">需要显示的子按钮GameObject，如果为空，则只隐藏，不显示任何</param>
    private void HiddelAllButtons(GameObject goDisplay = null)
    {
        // All six groups are turned off before the optional one is turned on, so this call alone
        // decides which group is visible.
        goArenaButtons.SetActive(false);
        goHonorButtons.SetActive(false);
        goRolesButtons.SetActive(false);
        goCorpButtons.SetActive(false);
        goDuplicateButtons.SetActive(false);
        goLeagueButtons.SetActive(false);

        if (goDisplay != null)
        {
            goDisplay.SetActive(true);
        }
    }

    /// <summary>
    /// 更新所有子父按钮位置
    /// </summary>
    private void UpdateButtonPos()
    {
        // Lays out tabs top to bottom from y = 0. Each parent takes 70 units, and an open group
        // sits 10 units above the slot below its parent, taking 45 units per listed sub-tab plus
        // 5. For example, with honor shown and the role group open with 5 sub-tabs: role sits at
        // 0, its group at -60, honor at -300 and duplicate at -370.
        int parentSpace = 70;
        int subButtonSpace = 45;
        int curIndex = 0;

        for (int i = 0; i < btnTotalList.Count; i++)
        {
            btnTotalList[i].transform.localPosition = new Vector3(0, curIndex, 0);
            curIndex -= parentSpace;
            // Only the group that belongs to this parent, and only while it is active, takes extra
            // space. Each group keeps its own x position.
            if (btnTotalList[i] == btnArenaTotal && goArenaButtons.activeSelf != false)
            {
                goArenaButtons.transform.localPosition = new Vector3(goArenaButtons.transform.localPosition.x, curIndex + 10, 0);
                curIndex = curIndex - btnArenaList.Count * subButtonSpace - 5;
            }
            else if (btnTotalList[i] == btnHonorTotal && goHonorButtons.activeSelf != false)
            {
                goHonorButtons.transform.localPosition = new Vector3(goHonorButtons.transform.localPosition.x, curIndex + 10, 0);
                curIndex = curIndex - btnHonorList.Count * subButtonSpace - 5;
            }
            else if (btnTotalList[i] == btnRoleTotal && goRolesButtons.activeSelf != false)
            {
                goRolesButtons.transform.localPosition = new Vector3(goRolesButtons.transform.localPosition.x, curIndex + 10, 0);
                curIndex = curIndex - btnRoleList.Count * subButtonSpace - 5;
            }
            else if (btnTotalList[i] == btnCorpTotal && goCorpButtons.activeSelf != false)
            {
                goCorpButtons.transform.localPosition = new Vector3(goCorpButtons.transform.localPosition.x, curIndex + 10, 0);
                curIndex = curIndex - btnCorpList.Count * subButtonSpace - 5;
            }
            else if (btnTotalList[i] == btnDuplicateTotal && goDuplicateButtons.activeSelf != false)
            {
                goDuplicateButtons.transform.localPosition = new Vector3(goDuplicateButtons.transform.localPosition.x, curIndex + 10, 0);
                curIndex = curIndex - btnDuplicateList.Count * subButtonSpace - 5;
            }
            else if (btnTotalList[i] == btnLeagueTotal && goLeagueButtons.activeSelf != false)
            {
                goLeagueButtons.transform.localPosition = new Vector3(goLeagueButtons.transform.localPosition.x, curIndex + 10, 0);
                curIndex = curIndex - btnLeagueList.Count * subButtonSpace - 5;
            }
        }
        // The button scroll view is reset after positions change, so the resized column starts
        // from its top.
        scButtons.ResetPosition();
    }

    #endregion

    #region 事件方法

    /// <summary>
    /// 点击跳转到【我的排名】的事件
    /// </summary>
    void OnClickMyRankEvent()
    {
        // Springs the list to the player's row at strength 30. For example, row index 3 gives a
        // target y of 360. When the player is not on the board, the button is hidden and the
        // offset stays 0.
        if (scrollView != null)
        {
            SpringPanel.Begin(scrollView.gameObject, new Vector3(0, m_topMyRankPosY), 30);
        }
    }

    /// <summary>
    /// The fight, level, official, treasure-activity and star handlers select their parent tab
    /// themselves, so they also work when called from ShowScreen or a default-board method.
    /// </summary>
    void onBtnFightRankClick()
    {
        ChangeSelectButton(btnRoleTotal);
        ChangeSelectSubButton(btnFightRank);
        ShowFightRankData();
    }

    void onBtnLevelRankClick()
    {
        ChangeSelectButton(btnRoleTotal);
        ChangeSelectSubButton(btnLevelRank);
        ShowLevelRankData();
    }

    void onBtnTreasureActiveRankClick()
    {
        ChangeSelectButton(btnDuplicateTotal);
        ChangeSelectSubButton(btnTreasureActive);
        ShowTreasureActiveRankData();
    }

    void onBtnOfficalRankClick()
    {
        ChangeSelectButton(btnRoleTotal);
        ChangeSelectSubButton(btnOffical);
        ShowOfficalRankData();
    }

    void onBtnDuplicateStarRankClick()
    {
        ChangeSelectButton(btnDuplicateTotal);
        ChangeSelectSubButton(btnDuplicateStar);
        ShowDuplicateStarRankData();
    }

    /// <summary>
    /// The corp, array and partner handlers change only the sub-tab highlight. Parent selection is
    /// left to the parent click that opened the group.
    /// </summary>
    void onBtnCorpLevelClick()
    {
        ChangeSelectSubButton(btnCorpLevel);
        ShowCorpRankData();
    }

    void onBtnCorpForceClick()
    {
        ChangeSelectSubButton(btnCorpForce);
        ShowCorpForceRankData();
    }

    void onBtnZhenFaRankClick()
    {
        ChangeSelectSubButton(btnZhenFa);
        ShowRoleArrayRankData();
    }

    private void onBtnRoleRankClick()
    {
        ChangeSelectSubButton(btnPartnerRank);
        ShowPartnerRankData();
    }
    /// <summary>
    /// Clears the current rows, then either requests a fresh arena query or renders the held arena
    /// data at once.
    /// </summary>
    void OnBtnArenaLevel_1_Click()
    {
        ChangeSelectSubButton(btnArenaLevel1);
        rankDataList.Clear();
        if (CData.rankData.IsNeedSync((int)RankType.ArenaRankType))
        {
            CData.rankData.QueryArenaRank();
        }
        else
        {
            SyncRankDataList((int)RankType.ArenaRankType);
        }
    }

    /// <summary>
    /// Honor handlers differ only in the tab they highlight and the area id, 1 to 6, they pass on.
    /// </summary>
    void OnBtnHonorLevel_1_Click()
    {
        ChangeSelectSubButton(btnHonorLevel1);
        ShowHonorRankData(1);
    }

    void OnBtnHonorLevel_2_Click()
    {
        ChangeSelectSubButton(btnHonorLevel2);
        ShowHonorRankData(2);
    }

    void OnBtnHonorLevel_3_Click()
    {
        ChangeSelectSubButton(btnHonorLevel3);
        ShowHonorRankData(3);
    }

    void OnBtnHonorLevel_4_Click()
    {
        ChangeSelectSubButton(btnHonorLevel4);
        ShowHonorRankData(4);
    }

    void OnBtnHonorLevel_5_Click()
    {
        ChangeSelectSubButton(btnHonorLevel5);
        ShowHonorRankData(5);
    }

    void OnBtnHonorLevel_6_Click()
    {
        ChangeSelectSubButton(btnHonorLevel6);
        ShowHonorRankData(6);
    }
    //联赛
    void OnBtnLeagueLevel_1_Click()
    {
        // League handlers also select the league parent, because ShowScreen calls them directly
        // for page 7.
        ChangeSelectButton(btnLeagueTotal);
        ChangeSelectSubButton(btnLeagueLevel1);
        ShowLeagueRankData((int)RankType.TopPeak1RankType);
    }

    void OnBtnLeagueLevel_2_Click()
    {
        ChangeSelectButton(btnLeagueTotal);
        ChangeSelectSubButton(btnLeagueLevel2);
        ShowLeagueRankData((int)RankType.TopPeak2RankType);
    }

    void OnBtnLeagueLevel_3_Click()
    {
        ChangeSelectButton(btnLeagueTotal);
        ChangeSelectSubButton(btnLeagueLevel3);
        ShowLeagueRankData((int)RankType.TopPeak3RankType);
    }

    void OnBtnLeagueLevel_4_Click()
    {
        ChangeSelectButton(btnLeagueTotal);
        ChangeSelectSubButton(btnLeagueLevel4);
        ShowLeagueRankData((int)RankType.TopPeak4RankType);
    }
    void OnBtnLeagueLevel_5_Click()
    {
        ChangeSelectButton(btnLeagueTotal);
        ChangeSelectSubButton(btnLeagueLevel5);
        ShowLeagueRankData((int)RankType.TopPeak5RankType);
    }
    #endregion

    #region 数据刷新方法

    /// <summary>
    /// 选择父按钮
    /// </summary>
    /// <param name="exButton"></param>
    void ChangeSelectButton(ExTabButton exButton)
    {
        // Unlocks the previous parent and gives it the normal sprite, then locks the new one with
        // the selected sprite. exButton must not be null, since it is used at once. Passing the
        // current button again just reapplies the selected state.
        if (nowSelectButton != null)
        {
            nowSelectButton.isLocked = false;
            nowSelectButton.ChangeSpriteName(strNormalImage);
        }
        nowSelectButton = exButton;
        nowSelectButton.isLocked = true;
        nowSelectButton.ChangeSpriteName(strSelectImage);
    }

    /// <summary>
    /// 选择子按钮
    /// </summary>
    /// <param name="exButton"></param>
    void ChangeSelectSubButton(ExTabButton exButton)
    {
        // Same swap for sub-tabs, with normalSprite enabled on both the old and the new button so
        // neither is left without its sprite.
        if (nowSelectSubButton != null)
        {
            nowSelectSubButton.isLocked = false;
            nowSelectSubButton.normalSprite.enabled = true;
            nowSelectSubButton.ChangeSpriteName(strNormalImage);
        }
        nowSelectSubButton = exButton;
        nowSelectSubButton.isLocked = true;
        nowSelectSubButton.normalSprite.enabled = true;
        nowSelectSubButton.ChangeSpriteName(strSelectImage);
    }

    /// <summary>
    /// Each Show*RankData method follows one pattern. It clears rankDataList, then queries when
    /// IsNeedSync says so, or calls SyncRankDataList directly. After a query, rankDataList stays
    /// empty until OnRankQuerySuccess syncs a rank type.
    /// </summary>
    void ShowFightRankData()
    {
        rankDataList.Clear();
        if (CData.rankData.IsNeedSync((int)RankType.PullllRankType))
        {
            CData.rankData.QueryBattleRank();
        }
        else
        {
            SyncRankDataList((int)RankType.PullllRankType);
        }
    }

    /// <summary>
    /// Level board under LevelRankType; the header titles it with rank_title_level_rank.
    /// </summary>
    void ShowLevelRankData()
    {
        rankDataList.Clear();
        if (CData.rankData.IsNeedSync((int)RankType.LevelRankType))
        {
            CData.rankData.QueryLevelRank();
        }
        else
        {
            SyncRankDataList((int)RankType.LevelRankType);
        }
    }

    /// <summary>
    /// Treasure-activity board. UpdateMyInfo reads each row's value here as a duplicate type id.
    /// </summary>
    void ShowTreasureActiveRankData()
    {
        rankDataList.Clear();
        if (CData.rankData.IsNeedSync((int)RankType.TreasureActiveRankType))
        {
            CData.rankData.QueryTreasureActiveRank();
        }
        else
        {
            SyncRankDataList((int)RankType.TreasureActiveRankType);
        }
    }

    /// <summary>
    /// Official board. UpdateMyInfo reads each row's value as a peerage id.
    /// </summary>
    void ShowOfficalRankData()
    {
        rankDataList.Clear();

        if (CData.rankData.IsNeedSync((int)RankType.OfficalType))
        {
            CData.rankData.QueryOfficalRank();
        }
        else
        {
            SyncRankDataList((int)RankType.OfficalType);
        }
    }

    /// <summary>
    /// The star board is stored under EliteQuickFinishRankType.
    /// </summary>
    void ShowDuplicateStarRankData()
    {
        rankDataList.Clear();
        if (CData.rankData.IsNeedSync((int)RankType.EliteQuickFinishRankType))
        {
            CData.rankData.QueryDuplicateStarRank();
        }
        else
        {
            SyncRankDataList((int)RankType.EliteQuickFinishRankType);
        }
    }

    /// <summary>
    /// Corp level board, reached only from the hidden corp-level tab.
    /// </summary>
    void ShowCorpRankData()
    {
        rankDataList.Clear();

        //帮派等级排名
        if (CData.rankData.IsNeedSync((int)RankType.CorpsLevelRankType))
        {
            CData.rankData.QueryCorpsRank();
        }
        else
        {
            SyncRankDataList((int)RankType.CorpsLevelRankType);
        }
    }

    /// <summary>
    /// Corp force board. Rows are matched to the player by account id or corps id in UpdateMyInfo.
    /// </summary>
    void ShowCorpForceRankData()
    {
        rankDataList.Clear();

        //帮派战力排名
        if (CData.rankData.IsNeedSync((int)RankType.CorpsFightRankType))
        {
            CData.rankData.QueryCorpsForceRank();
        }
        else
        {
            SyncRankDataList((int)RankType.CorpsFightRankType);
        }
    }

    /// <summary>
    /// Array board under RoleArrayRankType, behind the battle-array tab.
    /// </summary>
    void ShowRoleArrayRankData()
    {
        rankDataList.Clear();
        if (CData.rankData.IsNeedSync((int)RankType.RoleArrayRankType))
        {
            CData.rankData.QueryRoleArrayRank();
        }
        else
        {
            SyncRankDataList((int)RankType.RoleArrayRankType);
        }
    }

    /// <summary>
    /// Arena defaults to its only sub-tab.
    /// </summary>
    void ShowDefaultArenaInfo()
    {
        OnBtnArenaLevel_1_Click();
    }

    //联赛
    void ShowLeagueRankData(int nLevel)
    {
        // nLevel is one of the TopPeak rank type values. It serves as the key for the sync check,
        // the query and the direct sync alike.
        rankDataList.Clear();

        if (CData.rankData.IsNeedSync(nLevel))
        {
            CData.rankData.QueryLeaugeRank(nLevel);
        }
        else
        {
            SyncRankDataList(nLevel);
        }
    }

    /// <summary>
    /// The partner board shares its header title with the fight board in UpdateMyInfo.
    /// </summary>
    void ShowPartnerRankData()
    {
        rankDataList.Clear();
        if (CData.rankData.IsNeedSync((int)RankType.PartnerScoreRankType))
        {
            CData.rankData.QueryPartnerRank();
        }
        else
        {
            SyncRankDataList((int)RankType.PartnerScoreRankType);
        }
    }

    /// <summary>
    /// Unlike the other default methods, this one selects the parent tab itself before opening area
    /// 1.
    /// </summary>
    void ShowDefaultHonorInfo()
    {
        ChangeSelectButton(btnHonorTotal);

        ChangeSelectSubButton(btnHonorLevel1);
        ShowHonorRankData(1);
    }

    /// <summary>
    /// The area id, 1 to 6, is itself the key passed to IsNeedSync and SyncRankDataList. The switch
    /// only picks the per-area query method, and any id outside 1 to 6 falls through to the area-1
    /// query.
    /// </summary>
    void ShowHonorRankData(int nHonorAreaID)
    {
        rankDataList.Clear();
        if (CData.rankData.IsNeedSync(nHonorAreaID))
        {
            // 功名排行榜数据
            switch (nHonorAreaID)
            {
                case 1:
                    {
                        CData.rankData.QueryHonorLandRank();
                    }
                    break;
                case 2:
                    {
                        CData.rankData.QueryHonorWaterRank();
                    }
                    break;
                case 3:
                    {
                        CData.rankData.QueryHonorSeaRank();
                    }
                    break;
                case 4:
                    {
                        CData.rankData.QueryHonorWineRank();
                    }
                    break;
                case 5:
                    {
                        CData.rankData.QueryHonorMountainRank();
                    }
                    break;
                case 6:
                    {
                        CData.rankData.QueryHonorCloudRank();
                    }
                    break;
                default:
                    {
                        CData.rankData.QueryHonorLandRank();
                    }
                    break;
            }

        }
        else
        {
            SyncRankDataList(nHonorAreaID);
        }

    }

    /// <summary>
    /// The default board per category is fight for role, force for corp, star for duplicate and
    /// group 5 for league.
    /// </summary>
    void ShowDefaultRoleInfo()
    {
        onBtnFightRankClick();
    }

    void ShowDefaultCorpInfo()
    {
        onBtnCorpForceClick();
    }

    void ShowDefaultDuplicateInfo()
    {
        onBtnDuplicateStarRankClick();
    }
    void ShowDefaultLeagueInfo()
    {
        OnBtnLeagueLevel_5_Click();
    }
    /// <summary>
    /// 更新我的排名信息
    /// </summary>
    void UpdateMyInfo()
    {
        // First resets the header to its no-rank state, including the rank label's position and
        // the jump offset, so a board without the player shows no values left from the previous
        // board.
        m_goMyInfo.SetActive(true);
        txtMyInfo.text = CConfig.CString.GetStr("rank_title_no_rank");
        txtMyRank.text = string.Empty;
        txtMyValue.text = string.Empty;
        txtMyTitle.text = string.Empty;
        btnMyRank.gameObject.SetActive(false);
        txtMyRank.transform.localPosition = new Vector3(119, -35);
        m_topMyRankPosY = 0;

        // Scans rows in list order and stops at the first one that matches the player.
        for (int i = 0; i < rankDataList.Count; i++)
        {
            CRankUnitData tempUnitData = rankDataList[i];

            // For every type except CorpsLevelRankType, a row matches on the account id. The two
            // corps boards also match on the player's corps id, so a CorpsFightRankType row can
            // match either id, while CorpsLevelRankType matches only the corps id.
            if ((nowDisplayRankType != (int)RankType.CorpsLevelRankType
                && tempUnitData.userID == CData.playerInfo.nAccountID) ||
                (nowDisplayRankType == (int)RankType.CorpsFightRankType
                && tempUnitData.userID == CData.playerInfo.nCorpsID)
                || (nowDisplayRankType == (int)RankType.CorpsLevelRankType
                    && tempUnitData.userID == CData.playerInfo.nCorpsID))
            {
                // Each branch fills the header for its board type and sets the jump offset to row
                // index times CELL_HEIGHT; index 4 gives 480. Fight and partner boards share the
                // fight title.
                if (nowDisplayRankType == (int)RankType.PullllRankType
                    || nowDisplayRankType == (int)RankType.PartnerScoreRankType)
                {
                    txtMyInfo.text = CConfig.CString.FormatStr("rank_title_my_rank");
                    txtMyRank.text = tempUnitData.nRank.ToString();
                    txtMyTitle.text = CConfig.CString.FormatStr("rank_title_fight_rank");
                    txtMyValue.text = tempUnitData.nValue.ToString();
                    btnMyRank.gameObject.SetActive(true);
                    m_topMyRankPosY = i * CELL_HEIGHT;
                }
                else if (nowDisplayRankType == (int)RankType.LevelRankType)
                {
                    txtMyInfo.text = CConfig.CString.FormatStr("rank_title_my_rank");
                    txtMyRank.text = tempUnitData.nRank.ToString();
                    txtMyTitle.text = CConfig.CString.FormatStr("rank_title_level_rank");
                    txtMyValue.text = tempUnitData.nValue.ToString();
                    btnMyRank.gameObject.SetActive(true);
                    m_topMyRankPosY = i * CELL_HEIGHT;
                }
                else if (nowDisplayRankType == (int)RankType.TreasureActiveRankType)
                {
                    //自己的副本名次
                    CDuplicateTypeUnitConfig dupUnitConfig = CConfig.DuplicateType.GetDuplicateTypeByID(tempUnitData.nValue);
                    // When no config exists for the value, the header keeps the no-rank text and
                    // the jump button stays hidden. The loop still stops at this row.
                    if (dupUnitConfig != null)
                    {
                        txtMyInfo.text = CConfig.CString.FormatStr("rank_title_my_rank");
                        txtMyRank.text = tempUnitData.nRank.ToString();
                        txtMyTitle.text = CConfig.CString.FormatStr("rank_title_score_rank");
                        txtMyValue.text = dupUnitConfig.strName;
                        btnMyRank.gameObject.SetActive(true);
                        m_topMyRankPosY = i * CELL_HEIGHT;
                    }
                }
                else if (nowDisplayRankType == (int)RankType.OfficalType)
                {
                    // The row value is a peerage id. Without a config, the value label shows the
                    // comm_key_no text, but the rank and the jump button are still shown.
                    CPeerageTypeUnitConfig peerageUnitConfig = CConfig.PeerageType.GetPeerageUnitConfig(tempUnitData.nValue);
                    if (peerageUnitConfig != null)
                    {
                        txtMyInfo.text = CConfig.CString.FormatStr("rank_title_my_rank");
                        txtMyRank.text = tempUnitData.nRank.ToString();
                        txtMyTitle.text = CConfig.CString.FormatStr("rank_title_offical_rank");
                        txtMyValue.text = peerageUnitConfig.GetPeerageName(true);
                    }
                    else
                    {
                        txtMyInfo.text = CConfig.CString.FormatStr("rank_title_my_rank");
                        txtMyRank.text = tempUnitData.nRank.ToString();
                        txtMyTitle.text = CConfig.CString.FormatStr("rank_title_offical_rank");
                        txtMyValue.text = CConfig.CString.FormatStr("comm_key_no");
                    }
                    btnMyRank.gameObject.SetActive(true);
                    m_topMyRankPosY = i * CELL_HEIGHT;
                }
                else if (nowDisplayRankType == (int)RankType.EliteQuickFinishRankType)
                {
                    txtMyInfo.text = CConfig.CString.FormatStr("rank_title_my_rank");
                    txtMyRank.text = tempUnitData.nRank.ToString();
                    txtMyTitle.text = CConfig.CString.FormatStr("rank_title_duplicate_star_rank");
                    txtMyValue.text = tempUnitData.nValue.ToString();
                    btnMyRank.gameObject.SetActive(true);
                    m_topMyRankPosY = i * CELL_HEIGHT;
                }
                else if (nowDisplayRankType == (int)RankType.CorpsLevelRankType)
                {
                    // Corps boards use the corps title and move the rank label to x 160. This
                    // branch sets no title or value, so both stay empty from the reset.
                    txtMyInfo.text = CConfig.CString.FormatStr("rank_title_corps");
                    txtMyRank.text = tempUnitData.nRank.ToString();
                    txtMyRank.transform.localPosition = new Vector3(160, -35);
                    btnMyRank.gameObject.SetActive(true);
                    m_topMyRankPosY = i * CELL_HEIGHT;

                }
                else if (nowDisplayRankType == (int)RankType.RoleArrayRankType)
                {
                    txtMyInfo.text = CConfig.CString.FormatStr("rank_title_my_rank");
                    txtMyRank.text = tempUnitData.nRank.ToString();
                    txtMyTitle.text = CConfig.CString.FormatStr("rank_title_zhen_fa_rank");
                    txtMyValue.text = tempUnitData.nValue.ToString();
                    btnMyRank.gameObject.SetActive(true);
                    m_topMyRankPosY = i * CELL_HEIGHT;
                }
                else if (nowDisplayRankType >= (int)RankType.ExploitLandRank
                    && nowDisplayRankType <= (int)RankType.ExploitCloudRank)
                {
                    txtMyInfo.text = CConfig.CString.FormatStr("rank_title_my_rank");
                    txtMyRank.text = tempUnitData.nRank.ToString();
                    txtMyTitle.text = CConfig.CString.FormatStr("rank_title_honor_rank");
                    txtMyValue.text = tempUnitData.nValue.ToString();
                    btnMyRank.gameObject.SetActive(true);
                    m_topMyRankPosY = i * CELL_HEIGHT;
                }
                else if (nowDisplayRankType == (int)RankType.CorpsFightRankType)
                {
                    txtMyInfo.text = CConfig.CString.FormatStr("rank_title_corps");
                    txtMyRank.text = tempUnitData.nRank.ToString();
                    txtMyRank.transform.localPosition = new Vector3(160, -35);
                    btnMyRank.gameObject.SetActive(true);
                    m_topMyRankPosY = i * CELL_HEIGHT;

                    txtMyTitle.text = CConfig.CString.FormatStr("rank_title_fight_rank");
                    txtMyValue.text = tempUnitData.nValue.ToString();
                }
                else if (nowDisplayRankType == (int)RankType.ArenaRankType)
                {
                    txtMyInfo.text = CConfig.CString.FormatStr("rank_title_my_rank");
                    txtMyRank.text = tempUnitData.nRank.ToString();
                    txtMyTitle.text = CConfig.CString.FormatStr("rank_title_fight_rank");
                    txtMyValue.text = tempUnitData.nValue.ToString();
                    btnMyRank.gameObject.SetActive(true);
                    m_topMyRankPosY = i * CELL_HEIGHT;
                }
                else if (nowDisplayRankType >= (int)RankType.TopPeak1RankType
                    && nowDisplayRankType <= (int)RankType.TopPeak5RankType)
                {
                    txtMyInfo.text = CConfig.CString.FormatStr("rank_title_my_rank");
                    txtMyRank.text = tempUnitData.nRank.ToString();
                    txtMyTitle.text = CConfig.CString.FormatStr("rank_title_league_rank");
                    txtMyValue.text = tempUnitData.nValue.ToString();
                    // Only this branch changes the title label's active state.
                    txtMyTitle.gameObject.SetActive(true);
                    btnMyRank.gameObject.SetActive(true);
                    m_topMyRankPosY = i * CELL_HEIGHT;
                }
                // Runs for any matched row, even one where no branch set text. It places the value
                // label right after the title, offset by the title's width.
                txtMyValue.transform.localPosition = new Vector3(txtMyTitle.width, 0, 0);
                break;
            }
        }
    }


    /// <summary>
    /// Returns the list to its top. It destroys any SpringPanel left by the jump button so it stops
    /// moving the view, and zeroes the position and clip offset before the wrap items are
    /// re-sorted.
    /// </summary>
    void InitScrollViewWrapInfo()
    {
        scrollView.gameObject.SetActive(true);
        //先移动回顶端
        SpringPanel sPanel = scrollView.GetComponent<SpringPanel>();
        if (sPanel != null)
        {
            Destroy(sPanel);
        }
        scrollView.transform.localPosition = Vector3.zero;
        if (scrollView.panel != null)
        {
            //还原裁剪区域
            scrollView.panel.clipOffset = Vector2.zero;
        }
        m_scWrap.minIndex = 0;
        // maxIndex is set to Count, so an item whose realIndex equals Count takes the hide branch
        // in OnInitializeItem. With zero rows, both bounds are 0.
        m_scWrap.maxIndex = rankDataList.Count;
        m_scWrap.SortBasedOnScrollMovement();
    }
    #endregion


    /// <summary>
    /// 初始化Item显示对象.
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="wrapIndex">Wrap index.</param>
    /// <param name="realIndex">Real index.</param>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // realIndex is the row in rankDataList. Each wrap item holds one cell, found as the child
        // named "0" because the loop runs once. An index in range gets SetData with the current
        // rank type. Any other index clears the cell and hides the whole item. A negative
        // realIndex returns after activating the item without binding data.
        if (null != go)
        {
            go.SetActive(true);

            if (realIndex < 0)
            {
                return;
            }

            int nIndex = (realIndex);

            for (int i = 0; i < 1; i++)
            {
                int nRailIndex = (nIndex + i);

                Transform child = go.transform.FindChild(i.ToString());
                if (null != child)
                {
                    RankLineCell lineCell = child.GetComponent<RankLineCell>();
                    if (null != lineCell)
                    {
                        lineCell.gameObject.SetActive(true);

                        if ((nRailIndex < this.rankDataList.Count) && (nRailIndex >= 0))
                        {
                            lineCell.gameObject.SetActive(true);
                            lineCell.SetData(rankDataList[nRailIndex], nowDisplayRankType);
                        }
                        else
                        {
                            lineCell.ClearDisplay();
                            lineCell.gameObject.SetActive(false);

                            if (i == 0)
                            {
                                go.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }

}
