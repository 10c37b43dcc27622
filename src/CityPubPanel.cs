/*
 * Runs a hero guessing mini-game panel in the city view. The player sees a hero and a clue, then
 * plays up to a configured number of guessing rounds against that hero, claiming a reward per
 * winning round and a box after five wins. Awake caches every widget and registers handlers for
 * server events. Query, refresh, guess and award requests go out through CData.cityInfo, and the
 * replies come back to the on... handlers. onQueryDrunkeryInfo is the hub: UpdateDisplay reads
 * CData.cityInfo.nowPubInfo and chooses which sub-panel is active (clue, rules, guessing, award or
 * end). A guess sends DrunkeryOpt and PlayMovie starts a shuffle animation that Update runs until
 * onGuessSuccess stores the round result in nowResult; ShowNowResult then shows it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every widget field below is filled once in Awake from fixed child paths, and the rest of the
/// class assumes they are non-null.
/// </summary>
public class CityPubPanel : MonoBehaviour {
    #region 控件变量

    private GameObject goPanel;                  // 整个面板
    /// <summary>
    /// Component on the WeekHero child, found in Awake; onQueryDrunkeryInfo calls ShowHeros on it
    /// after each info reply.
    /// </summary>
    private CityPubWeekHero m_cityPubWeekHero;
    /// <summary>
    /// Component on the Rank child; onQueryRankEvent refreshes it only while that child is active.
    /// </summary>
    private CityPubRank m_cityPubRank;
    private GameObject goPubMessage;             // 酒馆线索面板
    private GameObject goGameMain;               // 游戏操作整个面板
    private GameObject goBaseInfo;               // 战绩基础面板
    private GameObject goGameRule;               // 游戏规则面板
    private GameObject goGuessAction;            // 游戏操作按钮
    private GameObject goResultPanel;            // 操作结果面板
    private GameObject goAwardPanel;             // 奖励信息面板
    private GameObject goMeetHero;               // 邂逅英雄面板
    private GameObject goWeekHero;               // 本周英雄面板
    private GameObject goRank;                   // 英雄排行面板

    private UILabel txtPubMessage;               // 酒馆线索信息
    private UILabel txtPubName;                  // 邂逅英雄名字
    private UITexture imgRole;                   // 邂逅英雄头像
    /// <summary>
    /// Aptitude sprite under the clue panel's hero face; ShowGOTOPanel sets it and ShowGOTOPanel
    /// hides it again when no attempts are left.
    /// </summary>
    private UISprite m_sprRoleApt;
    private ExButton btnGOTO;                  // 前往按钮
    private UILabel txtGOTO;                     // 前往按钮描述
    private ExButton btnRefresh;               // 刷新按钮
    private GameObject goRefreshCost;            // 刷新花费
    private UILabel txtRefreshCost;              // 刷新花费

    private UITexture roleFace;                  // 邂逅英雄头像
    private UISprite m_sprRoleAptitude;          // 邂逅英雄资质
    private UITexture playerFace;                // 玩家头像
    private UISprite m_sprPlayerAptitude;        // 玩家资质
    private UILabel txtRoleName;                 // 邂逅英雄姓名
    private UILabel txtPlayerName;               // 玩家姓名
    private UILabel txtGameState;                // 游戏当前状态
    private ExButton btnHelp;                  // 帮助按钮
    private ExButton btnBox;                   // 奖励宝箱按钮
    private UILabel txtWinCount;                 // 胜利次数
    private UILabel txtLoseCount;                // 失败次数
    /// <summary>
    /// Five round flags, flag1 to flag5 in order; ShowFlag shows entry i only when GetWinFlags has
    /// an entry at i.
    /// </summary>
    private List<UISprite> lstFlag = new List<UISprite>(); // 胜负标志
    /// <summary>
    /// Glow effect on the box button, switched on together with the button in ShowGameEndPanel.
    /// </summary>
    private GameObject boxEffect;
    /// <summary>
    /// Set by onBtnBox when the five-win box is claimed, so the next ShowAwardInfoPanel lists
    /// fiveAward instead of the round reward; ShowAwardInfoPanel clears it.
    /// </summary>
    private bool isfiveBoxAward = false;
    /// <summary>
    /// Reused award record filled from the lucky draw config in onBtnBox, used both for the preview
    /// tip and for the claimed award list.
    /// </summary>
    private AwardInfo fiveAward = new AwardInfo();
    /// <summary>
    /// Low five bits set (1+2+4+8+16). onGuessSuccess sets bit n for a win in round n, so nWinFlag
    /// holds this value when rounds 0 to 4 have all been won.
    /// </summary>
    private const int FIVE_WIN_FLAG = 31;

    private UILabel txtRuleTitle;                // 游戏规则标题
    private UILabel txtRuleDesc;                 // 游戏规则描述
    private UITexture nowRoleFace;               // 当前神将头像
    private UISprite sprRuleRoleApt;             // 英雄资质
    private UILabel txtNowRoleName;              // 当前神将名称
    private ExButton btnRuleRefresh;           // 游戏规则刷新按钮
    private GameObject goRuleRefreshCost;        // 游戏规则刷新花费
    private UILabel txtRuleRefreshCost;          // 游戏规则刷新花费
    private UILabel txtWinCost;                  // 秒杀花费

    private UILabel txtResultTip;                // 操作结果描述
    private ExButton btnResultEnd;             // 结束游戏按钮
    private UISprite leftResult;                 // 左边结果
    private UISprite rightResult;                // 右边结果
    private UISprite flagResult;                 // 结果标志
    private UILabel txtLost;                     // 失败描述
    private ExButton btnGetAward;              // 领取奖励按钮
    private ExButton btnContinue;              // 继续游戏按钮
    private ItemIconObject resultAwardItem;      // 普通奖励展示

    private UILabel txtAwardTitle;               // 神将口吃标题
    private ItemIconObject awardItem;            // 神将口吃奖励展示

    /// <summary>
    /// Four guess buttons, btnModel1 to btnModel4; each button's index (1 to 4) is also the answer
    /// value sent for it.
    /// </summary>
    private List<CityPubGuessButton> actList = new List<CityPubGuessButton>();   // 猜拳按钮列表

    private UILabel txtLastTime;                 //  剩余次数
    private UILabel txtLastRefresh;              // 下次刷新时间
    /// <summary>
    /// Countdown component on the same object as txtLastRefresh; GetNextTradeRefreshTime feeds it
    /// the seconds left.
    /// </summary>
    private CTimeCountDown timeCountDown;
    private UILabel txtLastMessage;              // 剩余次数状态信息
    private ExButton btnStart;                 // 开始游戏按钮
    private ExButton btnEnd;                   // 活动成功
    #endregion

    #region 变量定义
    /// <summary>
    /// Round result from the server: 0 while waiting, then 1, 2 (round won) or 3 (round lost).
    /// PlayMovie resets it and onGuessSuccess sets it.
    /// </summary>
    private byte nowResult = 0;
    /// <summary>
    /// Time.time when the current shuffle animation started; Update runs the animation only while
    /// this is above zero.
    /// </summary>
    private float startTime = 0f;
    /// <summary>
    /// The shuffle sprites change once every this many frames.
    /// </summary>
    private int delayFrame = 3;
    /// <summary>
    /// Seconds Update waits for a server result before it gives up and calls ShowDelayTimeOut.
    /// </summary>
    private int maxDelayTime = 15;
    /// <summary>
    /// Minimum seconds the shuffle runs, plus randTemp, before a result that has already arrived is
    /// shown.
    /// </summary>
    private int maxMovieTime = 1;
    /// <summary>
    /// Frame counter for delayFrame; reset to 0 each time the sprites change.
    /// </summary>
    private int nowFrame = 0;
    /// <summary>
    /// True from PlayMovie until Update calls ShowNowResult or ShowDelayTimeOut.
    /// </summary>
    private bool isPlaying = false;
    /// <summary>
    /// Answer value of the last pressed guess button; 0 means none was pressed in this panel's
    /// life, and ShowNowResult then takes it from nowPubInfo.
    /// </summary>
    private int nowSelectAnswer = 0;
    /// <summary>
    /// Price of the paid guess, computed in ShowActionPanel and checked against the player's
    /// currency in OnButtonClick.
    /// </summary>
    private int nWinCost = 0;
    /// <summary>
    /// Refresh price, set by ShowGOTOPanel or ShowGameRulePanel; onBtnRefreshClick checks it
    /// against the player's currency.
    /// </summary>
    private int nRefreshCost = 0;
    /// <summary>
    /// Last random left-hand value shown during the shuffle; ShowNowResult uses it as the answer
    /// for the pa_Secret button.
    /// </summary>
    private int leftTemp = 0;
    /// <summary>
    /// Random extra of 0.01 to 0.3 seconds added to maxMovieTime, so the shuffle length varies
    /// between rounds.
    /// </summary>
    private float randTemp = 0f;
    /// <summary>
    /// Round number used when claiming a reward if GetGuessTime gives no positive value; set by
    /// OnShowAward or, on first open, by ShowGetAwardPanel.
    /// </summary>
    private int m_nowGuessTimes = 0; // 本局当前游戏进度
    /// <summary>
    /// True from panel load until the first UpdateDisplay finishes; it lets ShowGetAwardPanel seed
    /// m_nowGuessTimes when the panel reopens with a reward pending.
    /// </summary>
    private bool m_isFirstQuery = true; // 刚进面板，是第一次请求
    /// <summary>
    /// Cleared after the box is claimed, so onBtnSuccessClick stops showing the reminder tip.
    /// </summary>
    private bool isShowFiveWinReward = true;    // 是否显示5连胜购买界面
    #endregion

    void Awake()
    {
        // Every lookup here uses a fixed child name or path; if the prefab is renamed, FindChild
        // returns null and Awake throws at this point.
        goPanel = gameObject.transform.FindChild("PanelMain").gameObject;
        goPubMessage = goPanel.transform.FindChild("PubMessage").gameObject;
        goGameMain = goPanel.transform.FindChild("ActiveMain").gameObject;
        goWeekHero = goPanel.transform.FindChild("WeekHero").gameObject;
        goMeetHero = goPanel.transform.FindChild("MeetHero").gameObject;
        goBaseInfo = goGameMain.transform.FindChild("TopFace").gameObject;
        goGameRule = goMeetHero.transform.FindChild("GameRule").gameObject;
        goGuessAction = goGameMain.transform.FindChild("GuessActive").gameObject;
        goResultPanel = goGameMain.transform.FindChild("ResultPanel").gameObject;
        goAwardPanel = goGameMain.transform.FindChild("AwardInfo").gameObject;
        goRank = goPanel.transform.FindChild("Rank").gameObject;

        //=================ANCHOR 02.WeekHero and Rank 相关界面==============================
        m_cityPubWeekHero = goWeekHero.GetComponent<CityPubWeekHero>();
        m_cityPubRank = goRank.GetComponent<CityPubRank>();
        //=================ANCHOR END=======================================================

        //=================ANCHOR 03.EncounterHeros 相关界面================================
        txtPubMessage = goPubMessage.transform.FindChild("txtInfo").GetComponent<UILabel>();
        txtPubName = goPubMessage.transform.FindChild("txtName").GetComponent<UILabel>();
        imgRole = goPubMessage.transform.FindChild("imgFace").GetComponent<UITexture>();
        m_sprRoleApt = imgRole.transform.FindChild("sprApt").GetComponent<UISprite>();
        btnGOTO = goPubMessage.transform.FindChild("btnGOTO").GetComponent<ExButton>();
        // The clue panel's refresh button and the rule panel's refresh button (btnRuleRefresh
        // below) both go to onBtnRefreshClick.
        btnGOTO.onClick.Add(new EventDelegate(onBtnGOTOClick));
        txtGOTO = btnGOTO.transform.FindChild("Label").GetComponent<UILabel>();
        btnRefresh = goPubMessage.transform.FindChild("btnRefresh").GetComponent<ExButton>();
        btnRefresh.onClick.Add(new EventDelegate(onBtnRefreshClick));
        goRefreshCost = goPubMessage.transform.FindChild("sprEMoney").gameObject;
        txtRefreshCost = goRefreshCost.transform.FindChild("value").GetComponent<UILabel>();
        //=================ANCHOR END=======================================================


        //=================ANCHOR 04.GameActive 相关界面====================================
        roleFace = goBaseInfo.transform.FindChild("RoleInfo/face").GetComponent<UITexture>();
        txtRoleName = goBaseInfo.transform.FindChild("RoleInfo/txtName").GetComponent<UILabel>();
        m_sprRoleAptitude = goBaseInfo.transform.FindChild("RoleInfo/face/sprApt").GetComponent<UISprite>();
        playerFace = goBaseInfo.transform.FindChild("PlayerInfo/face").GetComponent<UITexture>();
        m_sprPlayerAptitude = playerFace.transform.FindChild("sprApt").GetComponent<UISprite>();
        txtPlayerName = goBaseInfo.transform.FindChild("PlayerInfo/txtName").GetComponent<UILabel>();
        txtGameState = goBaseInfo.transform.FindChild("txtState").GetComponent<UILabel>();
        btnHelp = goBaseInfo.transform.FindChild("btnHelp").GetComponent<ExButton>();
        btnHelp.onClick.Add(new EventDelegate(onBtnHelp));
        btnBox = goBaseInfo.transform.FindChild("btnBox").GetComponent<ExButton>();
        btnBox.onClick.Add(new EventDelegate(onBtnBox));
        // The box button starts disabled and grey; only ShowGameEndPanel turns it on, and only
        // after five wins.
        btnBox.enabled = false;
        btnBox.isGrayModel = true;
        boxEffect = btnBox.transform.FindChild("UI_BaoXiang_2").gameObject;
        boxEffect.SetActive(false);
        // Loop runs i = 1 to 5, so lstFlag holds exactly five sprites in flag order.
        for (int i = 1; i < 6; i++)
        {
            string strFlag = "SituationFlag/flag" + (i);
            UISprite sprFlag = goBaseInfo.transform.FindChild(strFlag).GetComponent<UISprite>();
            lstFlag.Add(sprFlag);
        }
        txtWinCount = goBaseInfo.transform.FindChild("WinLose/win").GetComponent<UILabel>();
        txtLoseCount = goBaseInfo.transform.FindChild("WinLose/lose").GetComponent<UILabel>();
        //=================ANCHOR END=======================================================

        //=================ANCHOR 05.GameRule 相关界面=======================================
        txtRuleTitle = goGameRule.transform.FindChild("txtTitle").GetComponent<UILabel>();
        txtRuleDesc = goGameRule.transform.FindChild("txtDesc").GetComponent<UILabel>();
        nowRoleFace = goGameRule.transform.FindChild("RoleInfo/face").GetComponent<UITexture>();
        sprRuleRoleApt = goGameRule.transform.FindChild("RoleInfo/face/sprApt").GetComponent<UISprite>();
        btnRuleRefresh = goGameRule.transform.FindChild("btnRefresh").GetComponent<ExButton>();
        btnRuleRefresh.onClick.Add(new EventDelegate(onBtnRefreshClick));
        goRuleRefreshCost = goGameRule.transform.FindChild("sprEMoney").gameObject;
        txtRuleRefreshCost = goRuleRefreshCost.transform.FindChild("value").GetComponent<UILabel>();
        //=================ANCHOR END=======================================================

        //=================ANCHOR 06.GameAction 相关界面=====================================
        for (int i = 1; i <= 4; i++)
        {
            CityPubGuessButton btnAct = goGuessAction.transform.FindChild("btnModel" + i).GetComponent<CityPubGuessButton>();
            // The index doubles as the answer value: OnButtonClick compares it to pa_Secret and
            // sends it as nNowSelectAnswer.
            btnAct.index = i;
            actList.Add(btnAct);
            // Assigning onClick replaces any earlier listener on the button, so OnButtonClick is
            // its single handler.
            UIEventListener.Get(btnAct.gameObject).onClick = OnButtonClick;
        }
        txtWinCost = goGuessAction.transform.FindChild("sprEMoney/value").GetComponent<UILabel>();
        txtResultTip = goGuessAction.transform.FindChild("txtState").GetComponent<UILabel>();
        btnResultEnd = goGuessAction.transform.FindChild("btnEnd").GetComponent<ExButton>();
        btnResultEnd.onClick.Add(new EventDelegate(OnBtnResuleEndClick));
        //=================ANCHOR END=======================================================

        //=================ANCHOR 07.GameResult 相关界面=====================================
        leftResult = goResultPanel.transform.FindChild("leftState").GetComponent<UISprite>();
        rightResult = goResultPanel.transform.FindChild("rightState").GetComponent<UISprite>();
        flagResult = goResultPanel.transform.FindChild("sprFlag").GetComponent<UISprite>();
        txtLost = goResultPanel.transform.FindChild("txtLost").GetComponent<UILabel>();
        txtLost.gameObject.SetActive(false);
        resultAwardItem = goResultPanel.transform.FindChild("ItemIcon").GetComponent<ItemIconObject>();
        resultAwardItem.gameObject.SetActive(false);
        btnGetAward = goResultPanel.transform.FindChild("btnGetAward").GetComponent<ExButton>();
        btnGetAward.onClick.Add(new EventDelegate(onBtnGetAwardClick));
        btnContinue = goResultPanel.transform.FindChild("btnContinue").GetComponent<ExButton>();
        btnContinue.onClick.Add(new EventDelegate(onBtnContinue));
        //=================ANCHOR END=======================================================

        //================ANCHOR 08.GameAward 相关界面======================================
        txtAwardTitle = goAwardPanel.transform.FindChild("txtDesc").GetComponent<UILabel>();
        awardItem = goAwardPanel.transform.FindChild("ItemIcon").GetComponent<ItemIconObject>();
        //=================ANCHOR END=======================================================

        //================ANCHOR 09.Bottom 相关界面=========================================
        txtLastTime = goMeetHero.transform.FindChild("txtLastTime").GetComponent<UILabel>();
        txtLastMessage = goGameMain.transform.FindChild("txtLastMessage").GetComponent<UILabel>();
        txtLastRefresh = goPanel.transform.FindChild("txtLastRefreshTime").GetComponent<UILabel>();
        timeCountDown = goPanel.transform.FindChild("txtLastRefreshTime").GetComponent<CTimeCountDown>();
        btnStart = goMeetHero.transform.FindChild("btnStart").GetComponent<ExButton>();
        btnStart.onClick.Add(new EventDelegate(onBtnStartClick));
        btnEnd = goGameMain.transform.FindChild("btnSuccess").GetComponent<ExButton>();
        btnEnd.onClick.Add(new EventDelegate(onBtnSuccessClick));
        //===================ANCHOR END=====================================================

        txtResultTip.text = string.Empty;
        btnResultEnd.gameObject.SetActive(false);
        goPubMessage.SetActive(false);
        goGameMain.SetActive(false);
        HiddenFullSubObject();

        // These handlers stay registered for the object's lifetime; OnDestroy removes the same
        // seven pairs, so any event added here must also be removed there.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.Regist("strDrunkeryOptResult", onGuessSuccess);
        EventDispatcher.GameWorld.Regist("strQueryDrunkeryInfo", onQueryDrunkeryInfo);
        EventDispatcher.GameWorld.Regist("strDrunkeryOptRefresh", onRefreshCityPubEvent);
        EventDispatcher.GameWorld.Regist("strDrunkeryOptGetAward", onGetAwardEvent);
        EventDispatcher.GameWorld.Regist("strDrunkeryOptQueryRank", onQueryRankEvent);
    }

    void OnDestroy()
    {
        // Mirrors the Regist calls in Awake with the same delegates, so a destroyed panel no
        // longer receives server events.
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("strDrunkeryOptResult", onGuessSuccess);
        EventDispatcher.GameWorld.UnRegist("strQueryDrunkeryInfo", onQueryDrunkeryInfo);
        EventDispatcher.GameWorld.UnRegist("strDrunkeryOptRefresh", onRefreshCityPubEvent);
        EventDispatcher.GameWorld.UnRegist("strDrunkeryOptGetAward", onGetAwardEvent);
        EventDispatcher.GameWorld.UnRegist("strDrunkeryOptQueryRank", onQueryRankEvent);
    }

    /// <summary>
    /// 点击遮罩
    /// </summary>
    /// <param name="go"></param>
    void OnClickMaskEvent(GameObject go)
    {
        // Closes the panel the same way as OnHiddenDone.
        OnHiddenDone();
    }
    /// <summary>
    /// 返回
    /// </summary>
    void OnHiddenDone()
    {
        // Asks CUIManager to pop this panel's GameObject.
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    /// <summary>
    /// 加载完UI面板回调函数
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    object OnLoadUICompleteEvent(params object[] objs)
    {
        // Parameter 0 is the loaded panel's id; any other panel is ignored.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_CITY_PUB_PANEL)
        {
            // Reset before querying, so the first UpdateDisplay after opening treats the data as
            // fresh.
            m_isFirstQuery = true;
            InitScreen();
        }
        return null;
    }

    object OnUpdateUI(params object[] objs)
    {
        int uiID = EventDispatcher.GetParamValue<int>(0, objs);
        if (uiID == CUIIDDefine.UI_CITY_PUB_PANEL)
        {
            // Opens the city main panel when this panel updates and the main panel is not visible.
            if (!CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_CITY_MAIN_PANEL))
            {
                CUIManager.singleton.ShowUIByID(CUIIDDefine.UI_CITY_MAIN_PANEL);
            }
        }
        return null;
    }
    /// <summary>
    /// 竞猜成功e
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    object onGuessSuccess(params object[] objs)
    {
        // The result byte is read from parameter index 1. Update is polling nowResult, so setting
        // it here is what ends the shuffle animation.
        nowResult = EventDispatcher.GetParamValue<byte>(1, objs);
        if (nowResult == 2)
        {
            // Sets the bit for the current round. Example: a win in round 0 adds 1, in round 2
            // adds 4; wins in rounds 0 to 4 sum to 31, which is FIVE_WIN_FLAG.
            CData.cityInfo.nowPubInfo.nWinFlag += (int)Math.Pow(2, CData.cityInfo.nowPubInfo.nLittleTimes);
            CData.cityInfo.nowPubInfo.nLittleTimes += 1;
        }
        else if (nowResult == 3)
        {
            // A loss advances the round count without setting a bit. Result 1 changes neither
            // value, so that round is played again.
            CData.cityInfo.nowPubInfo.nLittleTimes += 1;
        }
        return null;
    }

    object onQueryDrunkeryInfo(params object[] objs)
    {
        // Rebuilds the whole panel from the new nowPubInfo.
        UpdateDisplay();
        if (m_cityPubWeekHero != null)
        {
            //播放每日豪侠特效
            m_cityPubWeekHero.ShowHeros();
        }
        return null;
    }

    object onRefreshCityPubEvent(params object[] objs)
    {
        // A refresh reply only asks for fresh info; the new hero appears when onQueryDrunkeryInfo
        // runs.
        CData.cityInfo.QueryDrunkeryInfo();
        return null;
    }

    object onGetAwardEvent(params object[] objs)
    {
        // The award reply shows the reward popup and moves the game on through ShowAwardInfoPanel.
        ShowAwardInfoPanel();
        return null;
    }

    object onQueryRankEvent(params object[] objs)
    {
        // Rank data is pushed to the rank view only while it is shown.
        if (goRank.activeSelf)
        {
            m_cityPubRank.SetData();
        }
        return null;
    }

    private void InitScreen()
    {
        // Both requests are sent on every open; their replies arrive through onQueryDrunkeryInfo
        // and onQueryRankEvent.
        CData.cityInfo.QueryDrunkeryInfo();
        CData.cityInfo.QueryDrunkeryRank();
    }
    /// <summary>
    /// 去挑战按钮
    /// </summary>
    void onBtnGOTOClick()
    {
        if (CData.cityInfo.nowPubInfo != null)
        {
            List<CTaskTemplateUnitConfig> lstTask = CConfig.Task.GetTaskByRequireType(CTaskTemplateConfig.MAP_EVENT_PUB);
            if (lstTask.Count > 0)
            {
                CTaskTemplateUnitConfig task = lstTask[0];
                if (task != null)
                {
                    int addTimes = CData.playerInfo.GetPrivilegeAddDrunkeryTime();
                    // Attempts left = task nData11 minus used nBigTimes plus the privilege bonus.
                    // Example: 3 - 2 + 1 = 2, so the jump is allowed; at 0 or below the no-times
                    // tip is shown.
                    int times = task.nData11 - CData.cityInfo.nowPubInfo.nBigTimes + addTimes;
                    if (times > 0)
                        Utils.JumpPanel(6, 2);
                    else
                        CUIPanelContral.ShowTipByKey("city_pub_no_times");
                }
            }
        }
    }

    void onBtnHelp()
    {
        CUIPanelContral.ShowHelpPanel(1005);
    }

    void onBtnBox()
    {
        // The box contents come from the lucky draw entry named by nLucketDrawID; without that
        // entry the click does nothing.
        CLuckyDrawUnitConfig luckUnit = CConfig.LuckDraw.GetLuckDrawByID(CData.cityInfo.nowPubInfo.nLucketDrawID);
        if (luckUnit == null)
        {
            return;
        }
        fiveAward.awardTypeID = luckUnit.nItemTypeID;
        fiveAward.awardValue = luckUnit.nCount;

        // Only with all five round wins does the click claim the box; otherwise it just previews
        // the contents.
        if (CData.cityInfo.nowPubInfo.nWinFlag == FIVE_WIN_FLAG)
        {
            // Must be set before the claim reply arrives, because ShowAwardInfoPanel reads it to
            // decide which award to list.
            isfiveBoxAward = true;
            CData.cityInfo.GetCityPubAward((int)CCityEnum.ePubReward.pr_FiveWin);
            // Suppresses the reminder tip in onBtnSuccessClick from now on.
            isShowFiveWinReward = false;
        }
        else
        {
            // Preview path: shows the single box award with a tip and sends nothing to the server.
            List<AwardInfo> lstData = new List<AwardInfo>();
            lstData.Add(fiveAward);
            string strTip = CConfig.CString.FormatStr("city_pub_five_award");
            CUIPanelContral.ShowBoxAwardTipsPanel(lstData, strTip);
        }

    }

    /// <summary>
    /// 刷新按钮
    /// </summary>
    void onBtnRefreshClick()
    {
        // A refresh is refused once a game has started (any round played).
        if (CData.cityInfo.nowPubInfo != null && CData.cityInfo.nowPubInfo.nLittleTimes > 0)
        {
            CUIPanelContral.ShowTipByKey("tips_city_pub_refresh_no");
            return;
        }
        if (CData.cityInfo.nowPubInfo != null)
        {
            // Today's weekly hero cannot be refreshed away: if the pub hero matches the weekly
            // config for today, a tip is shown instead.
            int nWeek = Utils.GetDayOfWeek();
            CGeneralsWeeklyUnitcConfig weeklyUnit = CConfig.GeneralsWeeklyConfig.GetData(nWeek);
            if (null != weeklyUnit)
            {
                if (CData.cityInfo.nowPubInfo.nGeneralsTypeID == weeklyUnit.nGenerals)
                {
                    CUIPanelContral.ShowTipByKey("city_pub_most_role");
                    return;
                }
            }
        }

        // nRefreshCost is the price last shown by ShowGOTOPanel or ShowGameRulePanel, so the check
        // matches what the player saw.
        if (CData.playerInfo.nEMoney >= nRefreshCost)
        {
            CCityPubInfo cityPubInfo = CData.cityInfo.nowPubInfo;
            CRoleTypeUnitConfig roleTypeUnit = CConfig.RoleType.GetRoleTypeByID(cityPubInfo.RoleTypeID);
            if (roleTypeUnit != null)
            {
                // For heroes of big quality 4 or 5 the refresh goes through a confirm dialog whose
                // OK calls CityPubRefresh; the other qualities refresh at once.
                if (roleTypeUnit.RoleBigQuality == 4 || roleTypeUnit.RoleBigQuality == 5)
                {
                    string strTitle = CConfig.CString.GetStr("comm_prompt");
                    string strContent = CConfig.CString.GetStr("tips_pub_refresh_tip");
                    CUIPanelContral.ShowConfirmDialogWithOKCancel(strTitle, strContent, CData.cityInfo.CityPubRefresh);
                    return;
                }
            }

            CData.cityInfo.CityPubRefresh();
        }
        else
        {
            // Not enough currency opens the pay tips panel.
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
        }
    }
    /// <summary>
    /// 开始游戏
    /// </summary>
    void onBtnStartClick()
    {
        // Switches from the rules view to the guessing view: hides the hero, weekly and rank
        // panels and the refresh timer, then builds the score bar and the guess buttons.
        HiddenFullSubObject();
        goMeetHero.SetActive(false);
        goWeekHero.SetActive(false);
        goGameMain.SetActive(true);
        goRank.SetActive(false);
        txtLastRefresh.gameObject.SetActive(false);
        ShowBaseInfo();
        ShowActionPanel();
    }
    /// <summary>
    /// 活动成功
    /// </summary>
    void onBtnSuccessClick()
    {
        // With five wins and the box not yet claimed, the game panels stay open so the box can
        // still be clicked, and the data is re-queried.
        if (CData.cityInfo.nowPubInfo.nWinFlag == FIVE_WIN_FLAG && !isfiveBoxAward)
        {
            // The reminder tip is shown only until the box has been claimed once.
            if (isShowFiveWinReward)
            {
                CUIPanelContral.ShowTipByKey("city_pub_click_five_award");
            }
            CData.cityInfo.QueryDrunkeryInfo();
            CData.cityInfo.QueryDrunkeryRank();
        }
        else
        {
            // Otherwise the game view closes and the re-query rebuilds the panel for the next game
            // or the clue view.
            goGameRule.SetActive(false);
            goGameMain.SetActive(false);
            CData.cityInfo.QueryDrunkeryInfo();
            CData.cityInfo.QueryDrunkeryRank();
        }
    }
    /// <summary>
    /// 猜拳监听函数
    /// </summary>
    /// <param name="go"></param>
    void OnButtonClick(GameObject go)
    {
        CityPubGuessButton act = go.GetComponent<CityPubGuessButton>();
        if (act != null)
        {
            // All guess buttons are disabled at once, so only one request goes out per round.
            act.isSelect = true;
            for (int i = 0; i < actList.Count; i++)
            {
                actList[i].isEnabled = false;
            }
            // Round number sent to the server is the played-round count plus one. Example:
            // nLittleTimes 2 sends round 3.
            byte times = (byte)(CData.cityInfo.nowPubInfo.nLittleTimes + 1);
            // Buttons below pa_Secret are free guesses; the others are the paid option sent with
            // DrunkeryOpt(true, ...).
            if (act.index < (int)CCityEnum.ePubAnswer.pa_Secret)
            {
                nowSelectAnswer = act.index;
                // The answer is also stored in nowPubInfo, so ShowNowResult can recover it if
                // nowSelectAnswer is 0.
                CData.cityInfo.nowPubInfo.nNowSelectAnswer = nowSelectAnswer;
                CData.cityInfo.DrunkeryOpt(false, times);
                // PlayMovie is called after the request and clears nowResult, so Update waits for
                // the next onGuessSuccess.
                PlayMovie();
            }
            else
            {
                // The paid guess is blocked when currency is below nWinCost, as computed in
                // ShowActionPanel.
                if (CData.playerInfo.nEMoney >= nWinCost)
                {
                    nowSelectAnswer = act.index;
                    CData.cityInfo.nowPubInfo.nNowSelectAnswer = nowSelectAnswer;
                    CData.cityInfo.DrunkeryOpt(true, times);
                    PlayMovie();
                }
                else
                {
                    // Without enough currency the buttons are enabled again, since no request was
                    // sent.
                    for (int i = 0; i < actList.Count; i++)
                    {
                        actList[i].isEnabled = true;
                    }
                    CUIPanelContral.ShowPayTipsPanel(string.Empty);
                }
            }
        }
    }
    /// <summary>
    /// 领取奖励
    /// </summary>
    void onBtnGetAwardClick()
    {
        // The server-side guess count is used when positive; otherwise the round recorded locally
        // in m_nowGuessTimes is claimed.
        int guessTime = CData.cityInfo.nowPubInfo.GetGuessTime();
        if (guessTime > 0)
        {
            CData.cityInfo.GetCityPubAward(guessTime);
        }
        else
        {
            CData.cityInfo.GetCityPubAward(m_nowGuessTimes);
        }
    }
    /// <summary>
    /// 继续
    /// </summary>
    void onBtnContinue()
    {
        // Round limit comes from the fi_Task function config; without it the button does nothing.
        CFunConfigUnitConfig funUnit = Utils.GetHeroVipFunConfigUnit((int)CCityEnum.eFunUseID.fi_Task);
        if (funUnit != null)
        {
            // Rounds left: set the lost status and re-query so UpdateDisplay returns to the
            // guessing view. At the limit: show the end status, score bar and end panel, and
            // refresh the rank.
            if (CData.cityInfo.nowPubInfo.nLittleTimes < funUnit.nFunTimes)
            {
                txtResultTip.text = CConfig.CString.GetStr("city_pub_status_lost");
                CData.cityInfo.QueryDrunkeryInfo();
            }
            else
            {
                txtResultTip.text = CConfig.CString.GetStr("city_pub_status_end");
                btnResultEnd.gameObject.SetActive(true);
                ShowBaseInfo(true);
                HiddenFullSubObject();
                ShowGameEndPanel();
                CData.cityInfo.QueryDrunkeryRank();
            }
        }
    }
    /// <summary>
    /// 结束游戏按钮
    /// </summary>
    void OnBtnResuleEndClick()
    {
        // Ends the current lost round through ShowFailInfo.
        ShowFailInfo();
    }
    /// <summary>
    /// 遮罩点击事件
    /// </summary>
    /// <param name="go"></param>
    void OnTopMaskClick(GameObject go)
    {
        // Same as the end button: a click on the mask ends a lost round.
        ShowFailInfo();
    }
    /// <summary>
    /// 隐藏游戏子面板
    /// </summary>
    void HiddenFullSubObject()
    {
        // Hides the game sub-panels, the rank, the bottom labels and the start and end buttons;
        // goGameMain, goMeetHero, goWeekHero, goBaseInfo and goPubMessage are left as they are.
        goGameRule.SetActive(false);
        goGuessAction.SetActive(false);
        goResultPanel.SetActive(false);
        goAwardPanel.SetActive(false);
        goRank.SetActive(false);
        txtLastTime.gameObject.SetActive(false);
        txtLastMessage.gameObject.SetActive(false);
        btnStart.gameObject.SetActive(false);
        btnEnd.gameObject.SetActive(false);
    }
    /// <summary>
    /// 播放结果过度动画
    /// </summary>
    void PlayMovie()
    {
        // Clears everything left from the previous round's result before the shuffle starts.
        txtLost.gameObject.SetActive(false);
        // A non-zero startTime together with isPlaying switches on the animation in Update.
        startTime = Time.time;
        isPlaying = true;
        // Random.Range with floats includes both ends, so the shuffle runs 1.01 to 1.3 seconds at
        // least.
        randTemp = UnityEngine.Random.Range(0.01f, 0.3f);
        goAwardPanel.SetActive(false);
        goResultPanel.SetActive(true);
        btnGetAward.gameObject.SetActive(false);
        btnContinue.gameObject.SetActive(false);
        flagResult.gameObject.SetActive(false);
        resultAwardItem.gameObject.SetActive(false);
        txtResultTip.text = string.Empty;
        btnResultEnd.gameObject.SetActive(false);
        // Reset so that only a result arriving after this call ends the animation.
        nowResult = 0;
        if (nowSelectAnswer < (int)CCityEnum.ePubAnswer.pa_Secret)
        {
            // A free guess shows the player's hand at once; for pa_Secret the left side keeps
            // shuffling in Update.
            leftResult.spriteName = "t" + nowSelectAnswer;
        }
    }
    /// <summary>
    /// update
    /// </summary>
    void Update()
    {
        if (isPlaying && startTime > 0)
        {
            // Work runs only on every delayFrame-th frame (every third frame with 3).
            if (++nowFrame >= delayFrame)
            {
                nowFrame = 0;
                float passTime = Time.time - startTime;
                // Nothing is shown before maxMovieTime + randTemp seconds. After that, an arrived
                // result is shown; with no result by maxDelayTime (15 s) the wait ends with a
                // timeout.
                if (passTime >= maxMovieTime + randTemp)
                {
                    if (nowResult > 0)
                    {
                        isPlaying = false;
                        ShowNowResult();
                        return;
                    }
                    else if (passTime >= maxDelayTime)
                    {
                        isPlaying = false;
                        ShowDelayTimeOut();
                        return;
                    }
                }
                // The int Random.Range excludes its upper bound, hence the + 1 so pa_Cloth can be
                // drawn.
                int leftRandom = UnityEngine.Random.Range((int)CCityEnum.ePubAnswer.pa_Scissors, (int)CCityEnum.ePubAnswer.pa_Cloth + 1);
                int rightRandom = UnityEngine.Random.Range((int)CCityEnum.ePubAnswer.pa_Scissors, (int)CCityEnum.ePubAnswer.pa_Cloth + 1);
                if (leftRandom >= (int)CCityEnum.ePubAnswer.pa_Scissors && leftRandom <= (int)CCityEnum.ePubAnswer.pa_Cloth)
                {
                    // leftTemp keeps the last left hand drawn; for pa_Secret it becomes the answer
                    // shown as the player's hand.
                    leftTemp = leftRandom;
                    leftResult.spriteName = "t" + leftRandom;
                }
                if (rightRandom >= (int)CCityEnum.ePubAnswer.pa_Scissors && rightRandom <= (int)CCityEnum.ePubAnswer.pa_Cloth)
                {
                    rightResult.spriteName = "t" + rightRandom;
                }


            }
        }
    }

    /// <summary>
    /// 显示本局游戏结果
    /// </summary>
    void ShowNowResult()
    {
        // Guess buttons are hidden while the result shows; only result 1 turns them back on below.
        goGuessAction.SetActive(false);

        // If no button was pressed in this panel's life, the answer saved in nowPubInfo is used.
        if (nowSelectAnswer == 0)
        {
            nowSelectAnswer = CData.cityInfo.nowPubInfo.nNowSelectAnswer;
        }

        int rightSelect = nowSelectAnswer;
        // 糊涂特殊处理
        if (nowSelectAnswer == (int)CCityEnum.ePubAnswer.pa_Secret)
        {
            // For pa_Secret, the hand last shown in the shuffle is treated as the player's choice.
            rightSelect = leftTemp;
        }
        // Answers form a cycle from pa_Scissors to pa_Cloth: leftSelect is the one before the
        // choice and wraps to pa_Cloth when the choice is pa_Scissors.
        int leftSelect = rightSelect == (int)CCityEnum.ePubAnswer.pa_Scissors ? (int)CCityEnum.ePubAnswer.pa_Cloth : rightSelect - 1;
        // rightAnswer is the one after the choice and wraps to pa_Scissors when the choice is
        // pa_Cloth.
        int rightAnswer = rightSelect == (int)CCityEnum.ePubAnswer.pa_Cloth ? (int)CCityEnum.ePubAnswer.pa_Scissors : rightSelect + 1;
        flagResult.gameObject.SetActive(true);
        txtLost.gameObject.SetActive(false);
        btnGetAward.gameObject.SetActive(false);
        btnContinue.gameObject.SetActive(false);
        // The left sprite always shows the player's resolved hand; the right sprite depends on the
        // result.
        leftResult.spriteName = "t" + rightSelect;
        // Result 1 shows the same hand on both sides with flag s2 and shows the guess buttons
        // again for a replay.
        if (nowResult == 1)
        {
            rightResult.spriteName = "t" + rightSelect;
            flagResult.spriteName = "s2";
            goGuessAction.SetActive(true);
        }
        else if (nowResult == 2)
        {
            // A win shows the hand before the choice on the right, flag s, the claim button, the
            // round reward icon and the updated flags.
            rightResult.spriteName = "t" + leftSelect;
            flagResult.spriteName = "s";
            btnGetAward.gameObject.SetActive(true);
            resultAwardItem.gameObject.SetActive(true);
            // Values are read after onGuessSuccess has already changed nWinFlag and nLittleTimes,
            // so ShowFlag shows the new score.
            resultAwardItem.SetData(CData.cityInfo.nowPubInfo.nAwardType, 0, CData.cityInfo.nowPubInfo.nValue);
            ShowFlag();
        }
        else if (nowResult == 3)
        {
            // A loss shows the hand after the choice on the right, flag s1, the continue button
            // and the lost text.
            rightResult.spriteName = "t" + rightAnswer;
            flagResult.spriteName = "s1";
            btnContinue.gameObject.SetActive(true);
            txtLost.gameObject.SetActive(true);
            ShowFlag();
        }
        // The flag starts at 1.5 times size and tweens down to 1 over 0.2 s.
        flagResult.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        TweenScale.Begin(flagResult.gameObject, 0.2f, Vector3.one);
        // The shown sprite names are saved in nowPubInfo so ShowGetAwardPanel can restore them
        // when the panel reopens.
        CData.cityInfo.nowPubInfo.m_strLeftResult = leftResult.spriteName;
        CData.cityInfo.nowPubInfo.m_strRightResult = rightResult.spriteName;
        OnShowAward();
    }
    /// <summary>
    /// 显示结算结果
    /// </summary>
    void OnShowAward()
    {
        // Win: records the round to claim and shows the claim button.
        if (nowResult == 2)
        {
            // nLittleTimes was already raised by onGuessSuccess, so this stores that new count
            // plus one.
            m_nowGuessTimes = CData.cityInfo.nowPubInfo.nLittleTimes + 1;
            btnGetAward.gameObject.SetActive(true);
        }
        else if (nowResult == 3)
        {
            m_nowGuessTimes = CData.cityInfo.nowPubInfo.nLittleTimes + 1;
            btnContinue.gameObject.SetActive(true);
            CFunConfigUnitConfig funUnit = Utils.GetHeroVipFunConfigUnit((int)CCityEnum.eFunUseID.fi_Task);
            if (funUnit != null)
            {
                // A loss with rounds still left (count below nFunTimes - 1) shows the lost status;
                // otherwise the end status.
                if (CData.cityInfo.nowPubInfo.nLittleTimes < funUnit.nFunTimes - 1)
                {
                    txtResultTip.text = CConfig.CString.GetStr("city_pub_status_lost");
                }
                else
                {
                    txtResultTip.text = CConfig.CString.GetStr("city_pub_status_end");
                }
            }
        }
        else
        {
            // Any other result (1) re-enables the buttons, which ShowNowResult made visible again,
            // and shows the status for a replay.
            ResetActButtons();
            txtResultTip.text = CConfig.CString.GetStr("city_pub_status_ping");
        }
    }
    /// <summary>
    /// 显示失败信息
    /// </summary>
    void ShowFailInfo()
    {
        // Ends a round: clears the status and unlocks the buttons; only a lost round (nowResult 3)
        // goes on to DoNextStep.
        txtResultTip.text = string.Empty;
        ResetActButtons();
        if (nowResult == 3)
        {
            btnResultEnd.gameObject.SetActive(false);
            DoNextStep();
        }
    }
    /// <summary>
    /// 复位所有按钮
    /// </summary>
    void ResetActButtons()
    {
        // Buttons are reset only while the guess panel is active, so calls from hidden states do
        // nothing.
        if (goGuessAction.gameObject.activeSelf)
        {
            for (int i = 0; i < actList.Count; i++)
            {
                actList[i].isSelect = false;
                actList[i].isEnabled = true;
            }
        }
    }
    /// <summary>
    /// 领取奖励
    /// </summary>
    void ShowAwardInfoPanel()
    {
        // Runs on the award reply: unlocks the buttons and moves the game on before showing the
        // popup.
        ResetActButtons();
        DoNextStep();
        List<AwardInfo> lstData = new List<AwardInfo>();
        // The box award is listed only when onBtnBox started this claim; otherwise the round
        // reward from nowPubInfo is listed.
        if (isfiveBoxAward)
        {
            lstData.Add(fiveAward);
        }
        else
        {
            lstData.Add(new AwardInfo(CData.cityInfo.nowPubInfo.nAwardType, CData.cityInfo.nowPubInfo.nValue, 0));
        }
        CUIPanelContral.ShowAwardPanelByCustom(lstData, string.Empty);
        // Cleared after use, so the next claim lists the round reward again.
        isfiveBoxAward = false;
    }
    /// <summary>
    /// 进行下一步逻辑事件处理
    /// </summary>
    void DoNextStep()
    {
        // Rounds left: a re-query lets UpdateDisplay pick the next view. At the limit: the end
        // panel is shown, with a data refresh first if an award can still be claimed.
        CFunConfigUnitConfig funUnit = Utils.GetHeroVipFunConfigUnit((int)CCityEnum.eFunUseID.fi_Task);
        if (funUnit != null)
        {
            if (CData.cityInfo.nowPubInfo.nLittleTimes < funUnit.nFunTimes)
            {
                CData.cityInfo.QueryDrunkeryInfo();
            }
            else
            {
                // When an award is pending, info and rank are re-queried before the end panel is
                // shown.
                if (CData.cityInfo.nowPubInfo.CheckIsCanGetAward())
                {
                    CData.cityInfo.QueryDrunkeryInfo();
                    CData.cityInfo.QueryDrunkeryRank();
                    ShowGameEndPanel();
                }
                else
                {
                    // Otherwise the score bar is rebuilt and the sub-panels hidden, so only the
                    // end panel and its labels remain.
                    ShowBaseInfo(true);
                    HiddenFullSubObject();
                    ShowGameEndPanel();
                }
            }
        }
    }
    /// <summary>
    /// 显示超时
    /// </summary>
    void ShowDelayTimeOut()
    {
        // After 15 s without a result the result view is replaced by the award panel, the buttons
        // are unlocked and a connection error tip is shown.
        goAwardPanel.SetActive(true);
        goResultPanel.SetActive(false);
        ResetActButtons();
        CUIPanelContral.ShowTipByKey("err_connect_server");
    }
    /// <summary>
    /// 显示主面板
    /// </summary>
    void UpdateDisplay()
    {
       
        // With no pub info the panel is left unchanged and only m_isFirstQuery is cleared.
        if (CData.cityInfo.nowPubInfo != null)
        {
            // The refresh countdown is restarted on every info reply.
            GetNextTradeRefreshTime();
            txtLastRefresh.gameObject.SetActive(true);
            CCityPubInfo cityPubInfo = CData.cityInfo.nowPubInfo;
            CRoleTypeUnitConfig roleTypeUnit = CConfig.RoleType.GetRoleTypeByID(cityPubInfo.RoleTypeID);
            if (roleTypeUnit != null)
            {
                // The rule panel's hero face and aptitude are filled here before any view is
                // chosen.
                CResManager.singleton.LoadRoleFaceListUIRes(nowRoleFace, roleTypeUnit.nLookFace);
                sprRuleRoleApt.spriteName = Utils.GetRoleAptitudeImageName(roleTypeUnit.nID);
                // MakePixelPerfect resizes the sprite to its new image; the saved scale is put
                // back so only the size follows the image.
                Vector3 scale = sprRuleRoleApt.transform.localScale;
                sprRuleRoleApt.MakePixelPerfect();
                sprRuleRoleApt.transform.localScale = scale;
            }
            if (CGlobalData.nowSelectCity != null)
            {
                List<CTaskTemplateUnitConfig> lstTask = CConfig.Task.GetTaskByRequireType(CTaskTemplateConfig.MAP_EVENT_PUB);
                if (lstTask.Count > 0)
                {
                    CTaskTemplateUnitConfig task = lstTask[0];
                    if (task != null)
                    {
                        int addTimes = CData.playerInfo.GetPrivilegeAddDrunkeryTime();
                        int times = task.nData11 - CData.cityInfo.nowPubInfo.nBigTimes + addTimes;
                        // The game view is used only when the selected city is the pub's city and
                        // attempts remain; otherwise the clue view with the jump button is shown.
                        if (CGlobalData.nowSelectCity.nID == cityPubInfo.nCityID && times > 0)
                        {
                            ShowBaseInfo();
                            // The refresh timer is hidden once a game is underway.
                            if (cityPubInfo.nLittleTimes > 0)
                            {
                                txtLastRefresh.gameObject.SetActive(false);
                            }
                            CFunConfigUnitConfig funUnit = Utils.GetHeroVipFunConfigUnit((int)CCityEnum.eFunUseID.fi_Task);
                            if (funUnit != null)
                            {
                                // Rounds at or below the limit route to the game views; a count
                                // above the limit falls back to the clue view.
                                if (cityPubInfo.nLittleTimes <= funUnit.nFunTimes)
                                {
                                    // Round 0: the rules screen with the start button, weekly hero
                                    // and rank.
                                    if (cityPubInfo.nLittleTimes == 0)
                                    {
                                        goWeekHero.SetActive(true);
                                        goMeetHero.SetActive(true);
                                        goGameMain.SetActive(false);
                                        goBaseInfo.SetActive(false);
                                        goRank.SetActive(true);
                                        ShowGameRulePanel();
                                    }
                                    else
                                    {
                                        goMeetHero.SetActive(false);
                                        goWeekHero.SetActive(false);
                                        // A pending award takes priority over the end and guessing
                                        // views.
                                        if (CData.cityInfo.nowPubInfo.CheckIsCanGetAward() == true)
                                        {
                                            ShowGetAwardPanel();
                                        }
                                        else
                                        {
                                            // Count equal to the limit: the end view; below it:
                                            // the guess buttons for the next round.
                                            if (cityPubInfo.nLittleTimes == funUnit.nFunTimes)
                                            {
                                                ShowGameEndPanel();
                                            }
                                            else
                                            {
                                                goGameMain.SetActive(true);
                                                ShowActionPanel();
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Count above the limit: the clue view with its buttons still
                                    // shown unless no attempts are left.
                                    ShowGOTOPanel(times == 0);
                                }
                            }
                        }
                        else
                        {
                            // isEndTimes is true only when exactly zero attempts remain; then
                            // ShowGOTOPanel hides the buttons and shows the no-times text.
                            ShowGOTOPanel(times == 0);
                        }
                    }
                }
            }
        }
        // Cleared after the first reply, so later ShowGetAwardPanel calls keep the round set by
        // OnShowAward.
        m_isFirstQuery = false;
    }

    private string GetNextTradeRefreshTime()
    {
        // Seconds left = configured next refresh time minus the current server seconds; the
        // countdown component shows it. The method always returns an empty string.
        int nLeftTime = CConfig.Config.GetMapEventNextRefreshTime() - Utils.GetServerTotalSec();
        timeCountDown.SetValue(nLeftTime);
        return string.Empty;
    }
    /// <summary>
    /// 显示去挑战按钮界面
    /// </summary>
    public void ShowGOTOPanel(bool isEndTimes)
    {
        // Shows the clue view: week hero and rank visible, game and rules hidden.
        if (CData.cityInfo.nowPubInfo != null)
        {
            CCityPubInfo cityPubInfo = CData.cityInfo.nowPubInfo;
            CRoleTypeUnitConfig roleTypeUnit = CConfig.RoleType.GetRoleTypeByID(cityPubInfo.RoleTypeID);
            string strCityName = CConfig.CityType.GetCityName(cityPubInfo.nCityID);
            if (CGlobalData.nowSelectCity != null && roleTypeUnit != null)
            {
                List<CTaskTemplateUnitConfig> lstTask = CConfig.Task.GetTaskByRequireType(CTaskTemplateConfig.MAP_EVENT_PUB);
                if (lstTask.Count > 0)
                {
                    CTaskTemplateUnitConfig task = lstTask[0];
                    if (task != null)
                    {
                        goPubMessage.SetActive(true);
                        goGameMain.SetActive(false);
                        goMeetHero.SetActive(false);
                        goWeekHero.SetActive(true);
                        goRank.SetActive(true);
                        // With attempts left, the hero, clue text, jump and refresh buttons are
                        // shown; without, only the no-times text is shown.
                        if (!isEndTimes)
                        {
                            btnGOTO.gameObject.SetActive(true);
                            btnRefresh.gameObject.SetActive(true);
                            goRefreshCost.SetActive(true);
                            Utils.SetActiveSafety(txtPubName.gameObject, true);
                            Utils.SetActiveSafety(m_sprRoleApt.gameObject, true);
                            txtPubName.text = CStringUtils.GetRoleName(roleTypeUnit.nID, 3, 0);
                            CResManager.singleton.LoadRoleFaceListUIRes(imgRole, roleTypeUnit.nLookFace);
                            m_sprRoleApt.spriteName = Utils.GetRoleAptitudeImageName(roleTypeUnit.nID);
                            Vector3 scale = m_sprRoleApt.transform.localScale;
                            m_sprRoleApt.MakePixelPerfect();
                            m_sprRoleApt.transform.localScale = scale;
                            // The clue names the hero and the city before a game starts; once
                            // rounds have been played it names only the city.
                            if (CData.cityInfo.nowPubInfo.nLittleTimes == 0)
                            {
                                txtPubMessage.text = CConfig.CString.FormatStr("city_pub_message", CStringUtils.GetRoleName(roleTypeUnit.nID, 3, 0), "[ffd97d]" + strCityName + "[-]");
                            }
                            else
                            {
                                txtPubMessage.text = CConfig.CString.FormatStr("city_pub_message_city_run", "[ffd97d]" + strCityName + "[-]");
                            }
                            // The refresh price depends on how many refreshes the player has used:
                            // that count from GetFunUserTime selects the fi_Refresh cost tier.
                            CFunConfigUnitConfig funUnit = Utils.GetHeroVipFunConfigUnit((int)CCityEnum.eFunUseID.fi_Refresh);
                            if (funUnit != null)
                            {
                                int nTimes = CData.playerInfo.GetFunUserTime(31);
                                CFunCostUnitConfig funCostUnit = CConfig.FunCostConfig.GetCountFunConfigUnit((int)CCityEnum.eFunUseID.fi_Refresh, nTimes);
                                if (funCostUnit != null)
                                {
                                    // If no cost tier matches, nRefreshCost keeps its earlier
                                    // value.
                                    nRefreshCost = funCostUnit.nCost;
                                }
                                txtRefreshCost.text = nRefreshCost.ToString();
                            }
                            // SetRefreshBtn picks the clue panel's button here because
                            // goPubMessage was just activated.
                            SetRefreshBtn(nRefreshCost);
                        }
                        else
                        {
                            // Out of attempts: hero details and both buttons are hidden.
                            btnGOTO.gameObject.SetActive(false);
                            btnRefresh.gameObject.SetActive(false);
                            goRefreshCost.SetActive(false);
                            txtPubName.gameObject.SetActive(false);
                            m_sprRoleApt.gameObject.SetActive(false);
                            txtPubMessage.text = CConfig.CString.GetStr("city_pub_no_times_tips");
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 显示战绩面板
    /// </summary>
    private void ShowBaseInfo(bool isEnd = false)
    {
        // Builds the score bar: player face, aptitude and name on one side, the pub hero on the
        // other, then the round flags.
        if (CData.cityInfo.nowPubInfo != null)
        {
            CCityPubInfo cityPubInfo = CData.cityInfo.nowPubInfo;
            CRoleTypeUnitConfig roleTypeUnit = CConfig.RoleType.GetRoleTypeByID(cityPubInfo.RoleTypeID);
            goPubMessage.SetActive(false);
            goGameMain.SetActive(true);
            // HiddenFullSubObject runs before goBaseInfo is turned on; callers add the sub-panel
            // they need afterwards.
            HiddenFullSubObject();
            goGameMain.SetActive(true);
            goBaseInfo.SetActive(true);
            // A player with no world general gets a fixed default face; otherwise that general's
            // face is loaded.
            if (CData.playerInfo.nWorldGeneralsTypeID == 0)
            {
                CResManager.singleton.LoadRoleFaceListUIRes(playerFace, 105);         // 玩家武将头像
            }
            else
            {
                CRoleTypeUnitConfig playerRoleTypeUnit = CConfig.RoleType.GetRoleTypeByID(CData.playerInfo.nWorldGeneralsTypeID);
                if (playerRoleTypeUnit != null)
                {
                    CResManager.singleton.LoadRoleFaceListUIRes(playerFace, playerRoleTypeUnit.nLookFace);         // 玩家武将头像
                }
            }

            // Aptitude sprite comes from nWorldGeneralsTypeID even when it is 0.
            m_sprPlayerAptitude.spriteName = Utils.GetRoleAptitudeImageName(CData.playerInfo.nWorldGeneralsTypeID);
            txtPlayerName.text = CData.playerInfo.strPlayerName;
            // Same keep-scale pattern as in UpdateDisplay around MakePixelPerfect.
            Vector3 scale = m_sprPlayerAptitude.transform.localScale;
            m_sprPlayerAptitude.MakePixelPerfect();
            m_sprPlayerAptitude.transform.localScale = scale;
            if (roleTypeUnit != null)
            {
                CResManager.singleton.LoadRoleFaceListUIRes(roleFace, roleTypeUnit.nLookFace);       // 对战神将头像
                m_sprRoleAptitude.gameObject.SetActive(true);
                m_sprRoleAptitude.spriteName = Utils.GetRoleAptitudeImageName(roleTypeUnit.nID);     // 对战神将资质
                txtRoleName.text = CStringUtils.GetRoleName(roleTypeUnit.nID, 3, 0);                // 对战神将姓名
            }
            // Runs whether or not the hero config was found, so the sprite is resized for whatever
            // name it already has.
            scale = m_sprRoleAptitude.transform.localScale;
            m_sprRoleAptitude.MakePixelPerfect();
            m_sprRoleAptitude.transform.localScale = scale;
            // Flags and counts are refreshed every time the score bar is shown.
            ShowFlag();
        }
    }
    /// <summary>
    /// 显示标志
    /// </summary>
    void ShowFlag()
    {
        // Nothing is updated without the fi_Task config, even though the loop below does not use
        // its values.
        CFunConfigUnitConfig funUnit = Utils.GetHeroVipFunConfigUnit((int)CCityEnum.eFunUseID.fi_Task);
        if (funUnit != null)
        {
            // Each entry of GetWinFlags is one played round: true counts as a win, false as a
            // loss.
            List<bool> winFlags = CData.cityInfo.nowPubInfo.GetWinFlags();
            int nWin = 0;
            int nLost = 0;
            int nWinFlags = winFlags.Count;
            for (int i = 0; i < nWinFlags; i++)
            {
                if (winFlags[i])
                {
                    ++nWin;
                }
                else
                {
                    ++nLost;
                }
            }
            for (int i = 0; i < lstFlag.Count; i++)
            {
                // Flag i is shown only for a played round; with more than five entries the extra
                // ones are counted but not shown.
                bool isShow = i < nWinFlags;
                lstFlag[i].gameObject.SetActive(isShow);
                if (isShow)
                {
                    // Win flag s, loss flag s1, matching the result flags in ShowNowResult.
                    lstFlag[i].spriteName = winFlags[i] ? "s" : "s1";
                }
            }
            txtWinCount.text = nWin.ToString() + CConfig.CString.FormatStr("city_pub_flag_win");
            txtLoseCount.text = nLost.ToString() + CConfig.CString.FormatStr("city_pub_flag_lost");
            // The state text shows nLittleTimes as is, while ShowStep shows nLittleTimes + 1.
            txtGameState.text = CConfig.CString.FormatStr("city_pub_now_step", CData.cityInfo.nowPubInfo.nLittleTimes);
        }
    }
    /// <summary>
    /// 显示进度条
    /// </summary>
    /// <param name="nNowStep"></param>
    /// <param name="nMaxStep"></param>
    void ShowStep(int nNowStep, int nMaxStep)
    {
        // A step of 0 hides the round label (rules screen); a positive step shows the round about
        // to be played as nLittleTimes + 1.
        if (nNowStep > 0)
        {
            CFunConfigUnitConfig funUnit = Utils.GetHeroVipFunConfigUnit((int)CCityEnum.eFunUseID.fi_Task);
            if (funUnit != null)
            {
                txtGameState.gameObject.SetActive(true);
                txtGameState.text = CConfig.CString.FormatStr("city_pub_now_step", CData.cityInfo.nowPubInfo.nLittleTimes + 1);

            }
        }
        else
        {
            txtGameState.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 设置刷新按钮
    /// </summary>
    /// <param name="nCost"></param>
    void SetRefreshBtn(int nCost)
    {
        GameObject go1, go2;

        // The target is chosen by which view is active: the rule panel's button while the clue
        // panel is hidden, otherwise the clue panel's.
        if (goPubMessage.activeSelf == false)
        {
            go1 = goRuleRefreshCost;
            go2 = btnRuleRefresh.gameObject;
        }
        else
        {
            go1 = goRefreshCost;
            go2 = btnRefresh.gameObject;
        }

        // A cost of 0 hides the price icon, centres the label and uses the free refresh text; a
        // paid refresh moves the label 29 units left to make room for the price.
        Utils.SetActiveSafety(go1, nCost != 0);
        Vector3 posTemp = nCost != 0 ? new Vector3(-29, 0, 0) : new Vector3(0, 0, 0);
        string strText = nCost != 0 ? CConfig.CString.FormatStr("city_pub_btn_refresh") : CConfig.CString.FormatStr("city_pub_btn_free_refresh");
        UILabel lab = go2.transform.FindChild("Label").GetComponent<UILabel>();
        if (lab != null)
        {
            lab.transform.localPosition = posTemp;
            lab.text = strText;
        }
    }
    /// <summary>
    /// 显示游戏规则面板
    /// </summary>
    private void ShowGameRulePanel()
    {
        if (CData.cityInfo.nowPubInfo != null)
        {
            CCityPubInfo cityPubInfo = CData.cityInfo.nowPubInfo;
            CRoleTypeUnitConfig roleTypeUnit = CConfig.RoleType.GetRoleTypeByID(cityPubInfo.RoleTypeID);
            if (CGlobalData.nowSelectCity != null && roleTypeUnit != null)
            {
                List<CTaskTemplateUnitConfig> lstTask = CConfig.Task.GetTaskByRequireType(CTaskTemplateConfig.MAP_EVENT_PUB);
                if (lstTask.Count > 0)
                {
                    CTaskTemplateUnitConfig task = lstTask[0];
                    if (task != null)
                    {
                        // Same attempts formula as onBtnGOTOClick: nData11 - nBigTimes + bonus.
                        int addTimes = CData.playerInfo.GetPrivilegeAddDrunkeryTime();
                        int times = task.nData11 - CData.cityInfo.nowPubInfo.nBigTimes + addTimes;
                        CFunConfigUnitConfig funUnit = Utils.GetHeroVipFunConfigUnit((int)CCityEnum.eFunUseID.fi_Task);
                        if (funUnit != null)
                        {
                            goGameRule.SetActive(true);
                            txtRuleTitle.text = roleTypeUnit.strName + CConfig.CString.GetStr("city_pub_rule_title_dot");
                            txtRuleDesc.text = CConfig.CString.FormatStr("city_pub_rule_title", CStringUtils.GetRoleName(roleTypeUnit.nID, 3, 0));
                            txtLastTime.gameObject.SetActive(true);
                            // The start button is shown only with attempts left; with none, the
                            // no-times line is shown and the button stays hidden from
                            // HiddenFullSubObject.
                            if (times > 0)
                            {
                                btnStart.gameObject.SetActive(true);
                                txtLastTime.text = "[5fd1ff]" + CConfig.CString.FormatStr("city_pub_last_time", times);
                            }
                            else
                            {
                                txtLastTime.text = "[5fd1ff]" + CConfig.CString.FormatStr("city_pub_no_times");
                            }
                            // Step 0 hides the round label on the rules screen.
                            ShowStep(0, funUnit.nFunTimes);
                            btnRuleRefresh.gameObject.SetActive(true);
                            goRuleRefreshCost.SetActive(true);
                            CFunConfigUnitConfig funCostUnit = Utils.GetHeroVipFunConfigUnit((int)CCityEnum.eFunUseID.fi_Refresh);
                            if (funCostUnit != null)
                            {
                                int nTimes = CData.playerInfo.GetFunUserTime(31);
                                CFunCostUnitConfig funCostUnitConfig = CConfig.FunCostConfig.GetCountFunConfigUnit((int)CCityEnum.eFunUseID.fi_Refresh, nTimes);
                                if (funCostUnitConfig != null)
                                {
                                    // Same tier lookup as in ShowGOTOPanel; a missing tier keeps
                                    // the earlier price.
                                    nRefreshCost = funCostUnitConfig.nCost;
                                }
                                txtRuleRefreshCost.text = nRefreshCost.ToString();
                            }
                            SetRefreshBtn(nRefreshCost);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 显示游戏猜拳界面
    /// </summary>
    private void ShowActionPanel()
    {
        if (CData.cityInfo.nowPubInfo != null)
        {
            CCityPubInfo cityPubInfo = CData.cityInfo.nowPubInfo;
            CRoleTypeUnitConfig roleTypeUnit = CConfig.RoleType.GetRoleTypeByID(cityPubInfo.RoleTypeID);
            if (CGlobalData.nowSelectCity != null && roleTypeUnit != null)
            {
                List<CTaskTemplateUnitConfig> lstTask = CConfig.Task.GetTaskByRequireType(CTaskTemplateConfig.MAP_EVENT_PUB);
                if (lstTask.Count > 0)
                {
                    CTaskTemplateUnitConfig task = lstTask[0];
                    if (task != null)
                    {
                        CFunConfigUnitConfig funUnit = CConfig.FunConfig.GetFunConfigUnit((int)CCityEnum.eFunUseID.fi_Task);
                        if (funUnit != null)
                        {
                            // Paid-guess price grows with each earlier paid win and is capped when
                            // a limit is set. Example: base 10, grow 5, nSureWinTimes 3 gives 25;
                            // with limit 20 it becomes 20; with limit 0 it stays 25.
                            int nCost = funUnit.nFunBaseFee + funUnit.nFunGrowFee * cityPubInfo.nSureWinTimes;
                            if (funUnit.nFunLimitFee > 0 && nCost > funUnit.nFunLimitFee)
                            {
                                nCost = funUnit.nFunLimitFee;
                            }
                            // Stored for the currency check in OnButtonClick.
                            nWinCost = nCost;
                            txtWinCost.text = string.Empty + nCost;
                            goAwardPanel.SetActive(true);
                            txtAwardTitle.text = CConfig.CString.GetStr("city_pub_award_title");
                            txtResultTip.text = string.Empty;
                            awardItem.SetData(cityPubInfo.nAwardType, 0, cityPubInfo.nValue);
                            // Both icons get the round reward, so the result view is ready if this
                            // round is won.
                            resultAwardItem.SetData(cityPubInfo.nAwardType, 0, cityPubInfo.nValue);
                            goGuessAction.SetActive(true);
                            // All four buttons start unselected and enabled for the new round.
                            for (int i = 0; i < actList.Count; i++)
                            {
                                actList[i].isSelect = false;
                                actList[i].isEnabled = true;
                            }
                            // Shows the round number about to be played.
                            ShowStep(cityPubInfo.nLittleTimes + 1, funUnit.nFunTimes);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 显示领取奖励界面
    /// </summary>
    void ShowGetAwardPanel()
    {
        if (CData.cityInfo.nowPubInfo != null)
        {
            CCityPubInfo cityPubInfo = CData.cityInfo.nowPubInfo;
            CRoleTypeUnitConfig roleTypeUnit = CConfig.RoleType.GetRoleTypeByID(cityPubInfo.RoleTypeID);
            if (CGlobalData.nowSelectCity != null && roleTypeUnit != null)
            {
                List<CTaskTemplateUnitConfig> lstTask = CConfig.Task.GetTaskByRequireType(CTaskTemplateConfig.MAP_EVENT_PUB);
                if (lstTask.Count > 0)
                {
                    // Restores the claim view from saved state when the panel opens with an
                    // unclaimed round reward.
                    goResultPanel.SetActive(true);
                    btnGetAward.gameObject.SetActive(true);
                    btnContinue.gameObject.SetActive(false);
                    resultAwardItem.gameObject.SetActive(true);
                    resultAwardItem.SetData(cityPubInfo.nAwardType, 0, cityPubInfo.nValue);
                    // On first open m_nowGuessTimes is still unset, so the played-round count is
                    // used as the round to claim.
                    if (m_isFirstQuery)   // 如果是第一次，需要进行赋值
                    {
                        m_nowGuessTimes = CData.cityInfo.nowPubInfo.nLittleTimes;
                    }
                    // Restores the hands saved by ShowNowResult so the view matches the round that
                    // was won.
                    leftResult.spriteName = CData.cityInfo.nowPubInfo.m_strLeftResult;
                    rightResult.spriteName = CData.cityInfo.nowPubInfo.m_strRightResult;
                }
            }
        }
    }
    /// <summary>
    /// 显示游戏结束界面
    /// </summary>
    void ShowGameEndPanel()
    {
        if (CData.cityInfo.nowPubInfo != null)
        {
            CCityPubInfo cityPubInfo = CData.cityInfo.nowPubInfo;
            CRoleTypeUnitConfig roleTypeUnit = CConfig.RoleType.GetRoleTypeByID(cityPubInfo.RoleTypeID);
            if (CGlobalData.nowSelectCity != null && roleTypeUnit != null)
            {
                List<CTaskTemplateUnitConfig> lstTask = CConfig.Task.GetTaskByRequireType(CTaskTemplateConfig.MAP_EVENT_PUB);
                if (lstTask.Count > 0)
                {
                    CTaskTemplateUnitConfig task = lstTask[0];
                    if (task != null)
                    {
                        int addTimes = CData.playerInfo.GetPrivilegeAddDrunkeryTime();
                        // Uses one more subtraction than the other attempts formulas. Example:
                        // nData11 3, nBigTimes 1, bonus 0 gives 1.
                        int times = task.nData11 - CData.cityInfo.nowPubInfo.nBigTimes - 1 + addTimes;
                        // The box is enabled with its effect after five wins unless a box claim is
                        // in progress.
                        if (CData.cityInfo.nowPubInfo.nWinFlag == FIVE_WIN_FLAG && !isfiveBoxAward)
                        {
                            btnBox.enabled = true;
                            btnBox.isGrayModel = false;
                            boxEffect.SetActive(true);
                        }
                        else
                        {
                            btnBox.enabled = false;
                            btnBox.isGrayModel = true;
                            boxEffect.SetActive(false);
                        }
                        // An nAwardFlag equal to FIVE_WIN_FLAG overrides the branch above and
                        // greys the box.
                        if (CData.cityInfo.nowPubInfo.nAwardFlag == FIVE_WIN_FLAG)
                        {
                            btnBox.enabled = false;
                            btnBox.isGrayModel = true;
                            boxEffect.SetActive(false);
                        }
                        // The end text, end button and attempts line replace the result view.
                        txtLastMessage.gameObject.SetActive(true);
                        txtLastMessage.text = "[ffd97d]" + CConfig.CString.GetStr("city_pub_game_end_title");
                        goResultPanel.SetActive(false);
                        btnEnd.gameObject.SetActive(true);
                        txtLastTime.gameObject.SetActive(true);
                        if (times > 0)
                        {
                            txtLastTime.text = "[5fd1ff]" + CConfig.CString.FormatStr("city_pub_last_time", times);
                        }
                        else
                        {
                            txtLastTime.text = "[5fd1ff]" + CConfig.CString.FormatStr("city_pub_no_times");
                        }
                    }
                }
            }
        }
    }
}
