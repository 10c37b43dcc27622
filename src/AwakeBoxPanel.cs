/*
 * Runs the awake-box activity screen: a point progress bar with milestone boxes, a rank list, rank
 * rewards, one-draw and ten-draw buttons, and an end-time countdown. Awake caches widgets and
 * registers event handlers, which OnDestroy removes. When this panel's UI-load event arrives, it
 * requests the rank, builds the boxes and reward rows, and fills the info. Rank replies and
 * award-claim events refresh the screen through ShowInfo. A draw result re-requests the rank,
 * queues the items in CGlobalData.lstAwardList and opens the child AwakeBoxGetAwardPanel.
 * LateUpdate counts the remaining time down and closes the panel when it runs out.
 */
using System.Collections.Generic;
using static CConfig;
using Network;
using UnityEngine;

public class AwakeBoxPanel : MonoBehaviour {
    private const int AWARD_BOX_WIDTH = 120;
    private const int AWARD_BOX_SHOW_COUNT = 4;

    /// <summary>
    /// Widgets are found by fixed child paths. The rank-row, reward-row and box templates are
    /// hidden and serve as clone sources. The background art comes from activity config 60, which
    /// ShowInfo and OnBtnRole also use through m_activityRank.
    /// </summary>
    void Awake() {
        m_bg = transform.FindChild( "bg" ).GetComponent<UITexture>();
        m_btnHelp = transform.FindChild( "BtnHelp" ).GetComponent<ExButton>();
        m_btnHelp.onClick.Add( new EventDelegate( OnBtnHelp ) );
        m_btnRole = transform.FindChild( "BtnRole" ).GetComponent<ExButton>();
        m_btnRole.onClick.Add( new EventDelegate( OnBtnRole ) );
        m_btnBuyOne = transform.FindChild( "btnBuyOne" ).GetComponent<ExButton>();
        m_btnBuyOne.onClick.Add( new EventDelegate( OnBtnBuyOne ) );
        m_labelOneFree = transform.FindChild( "btnBuyOne/free" ).GetComponent<UILabel>();
        m_labelOneCost = transform.FindChild( "btnBuyOne/cost" ).GetComponent<UILabel>();
        m_btnBuyTen = transform.FindChild( "btnBuyTen" ).GetComponent<ExButton>();
        m_btnBuyTen.onClick.Add( new EventDelegate( OnBtnBuyTen ) );
        m_labelTenCost = transform.FindChild( "btnBuyTen/cost" ).GetComponent<UILabel>();
        m_labelTip1 = transform.FindChild( "Tip" ).GetComponent<UILabel>();
        m_labelTip2 = transform.FindChild( "Tip2" ).GetComponent<UILabel>();
        m_labelTip3 = transform.FindChild( "Tip3" ).GetComponent<UILabel>();
        m_uiLabelLeftTime = transform.FindChild( "LeftTime" ).GetComponent<UILabel>();
        m_labelMyRank = transform.FindChild( "rank" ).GetComponent<UILabel>();
        m_labelMyPoint = transform.FindChild( "point" ).GetComponent<UILabel>();
        m_rankScrollView = transform.FindChild( "RankScrollView" ).GetComponent<UIScrollView>();
        m_rankItem = transform.FindChild( "RankScrollView/rankItem" ).GetComponent<AwakeBoxRankItem>();
        m_rankItem.gameObject.SetActive( false );
        m_awardScrollView = transform.FindChild( "AwardScrollView" ).GetComponent<UIScrollView>();
        m_awardItem = transform.FindChild( "AwardScrollView/AwardItem" ).GetComponent<AwakeBoxAwardItem>();
        m_awardItem.gameObject.SetActive( false );
        m_boxScrollView = transform.FindChild( "BoxScrollView" ).GetComponent<UIScrollView>();
        m_goBoxPanel = transform.FindChild( "BoxScrollView/BoxPanel" ).gameObject;
        m_boxItem = transform.FindChild( "BoxScrollView/BoxPanel/boxItem" ).GetComponent<AwakeBoxPointBoxItem>();
        m_boxItem.gameObject.SetActive( false );
        m_barPoint = transform.FindChild( "BoxScrollView/ProgressBar" ).GetComponent<UISlider>();
        m_barBG = transform.FindChild( "BoxScrollView/ProgressBar/BGSprite" ).GetComponent<UISprite>();
        m_barFore = transform.FindChild( "BoxScrollView/ProgressBar/Foreground" ).GetComponent<UISprite>();
        m_getAwardPanel = transform.FindChild( "GetAwardPanel" ).GetComponent<AwakeBoxGetAwardPanel>();
        m_getAwardPanel.gameObject.SetActive( false );
        m_activityRank = CConfig.ActivityType.GetActiveConfigByTypeID( 60 );
        CResManager.singleton.LoadSpecialActiveUIRes( m_bg, m_activityRank.nPicture, string.Empty );

        // Each registration here is removed in OnDestroy. The two lists must stay paired so that
        // no handler outlives the panel.
        EventDispatcher.GameWorld.Regist( "LoadUIComplete", OnLoadUIComplete );
        EventDispatcher.GameWorld.Regist( "ShowUIToScreen", OnShowUIEvent );
        EventDispatcher.GameWorld.Regist( "actRankQuery", OnRankQuerySuccess );
        EventDispatcher.GameWorld.Regist( "strOperateActiveAwakeBox", OnResult );
        EventDispatcher.GameWorld.Regist( "strGetActiveAwardSuccess", OnUpdateActiveState );
    }

    void OnDestroy() {
        EventDispatcher.GameWorld.UnRegist( "LoadUIComplete", OnLoadUIComplete );
        EventDispatcher.GameWorld.UnRegist( "ShowUIToScreen", OnShowUIEvent );
        EventDispatcher.GameWorld.UnRegist( "actRankQuery", OnRankQuerySuccess );
        EventDispatcher.GameWorld.UnRegist( "strOperateActiveAwakeBox", OnResult );
        EventDispatcher.GameWorld.UnRegist( "strGetActiveAwardSuccess", OnUpdateActiveState );
    }

    /// <summary>
    /// Frame time accumulates until it passes one second. The whole accumulated amount is then
    /// subtracted from fValueTime, so the label updates about once a second without drifting. For
    /// example, fValueTime 100 and frames summing to 1.02 s give 98.98, shown as 98. Reaching zero
    /// calls TimeUp.
    /// </summary>
    void LateUpdate() {
        if ( m_nLeftTimeSec > 0 ) {
            fTime += Time.deltaTime;
            if ( fTime > 1.0f ) {
                fValueTime -= fTime;
                m_nLeftTimeSec = (int)fValueTime;
                m_uiLabelLeftTime.text = Utils.FormatTimeBySec( m_nLeftTimeSec, ":", true, true, false );
                fTime = 0;
                if ( m_nLeftTimeSec <= 0 ) {
                    TimeUp();
                }
            }
        }
    }

    /// <summary>
    /// Only an active panel is popped, so a countdown that ends while the panel is hidden leaves
    /// the UI stack alone.
    /// </summary>
    void TimeUp() {
        if ( gameObject.activeSelf ) {
            CUIManager.singleton.PopUIPanel( gameObject );
        }
    }

    /// <summary>
    /// The event fires for every panel, and only this panel's UI ID triggers setup. InitPointBox
    /// runs before ShowInfo because ShowInfo reads the box list to size the bar.
    /// </summary>
    object OnLoadUIComplete( params object[] objs ) {
        int nPicID = EventDispatcher.GetParamValue<int>( 0, objs );
        if ( nPicID != CUIIDDefine.UI_AWAKE_BOX_PANEL ) {
            return null;
        }
        CData.rankData.QueryAwakeBoxRank();
        InitPointBox();
        ShowRankAward();
        ShowInfo();
        return null;
    }

    /// <summary>
    /// Opening the chat or activity display hides this panel.
    /// </summary>
    object OnShowUIEvent( params object[] objs ) {
        int panelID = EventDispatcher.GetParamValue<int>( 0, objs );
        switch ( panelID ) {
            case (int)UI_DISPLAY_TYPE.UI_DISPLAY_PLAYER_CHAT:
            case (int)UI_DISPLAY_TYPE.UI_DISPLAY_ACTIVE:
                gameObject.SetActive( false );
                break;
        }
        return null;
    }

    /// <summary>
    /// Scans the ranks of the given type for the player's account ID to fill the own-rank label and
    /// draws the list. It then refreshes the info whether or not rank data was found.
    /// </summary>
    object OnRankQuerySuccess( params object[] objs ) {
        byte byData = EventDispatcher.GetParamValue<byte>( 0, objs );
        CRankInfoUnitData rankInfo = CData.rankData.GetRankInfoByType( byData );
        if ( null != rankInfo ) {
            List<CRankUnitData> lstTemp = rankInfo.GetAllData();
            for ( int i = 0; i < lstTemp.Count; i++ ) {
                if ( lstTemp[i].userID == CData.playerInfo.nAccountID ) {
                    m_labelMyRank.text = lstTemp[i].nRank.ToString();
                }
                ShowRankList( lstTemp );
            }
        }
        ShowInfo();
        return null;
    }

    /// <summary>
    /// Each drawn entry is mapped through the lucky-draw config to an item type and count, and
    /// entries without a config are dropped. If any remain and point data exists, the list replaces
    /// everything in the shared queue and the result panel opens.
    /// </summary>
    object OnResult( params object[] objs ) {
        CData.rankData.QueryAwakeBoxRank();

        stLuckyDrawOpt resultInfo = EventDispatcher.GetParamValue<stLuckyDrawOpt>( 0, objs );
        if ( null == resultInfo ) {
            return null;
        }
        List<AwardInfo> retList = new List<AwardInfo>();
        for ( int i = 0; i < resultInfo.lstList.Count; i++ ) {
            CLuckyDrawUnitConfig luckyDraw = CConfig.LuckDraw.GetLuckDrawByID( resultInfo.lstList[i].nLuckDrawID );
            if ( null != luckyDraw ) {
                retList.Add( new AwardInfo( luckyDraw.nItemTypeID, luckyDraw.nCount, 0 ) );
            }
        }
        if ( retList.Count > 0 ) {
            // The tip shows the points gained as the new total minus m_nCurPoint, which still
            // holds the total from the last ShowInfo. For example, 40 before and 60 now shows a
            // gain of 20.
            m_pointData = CData.active.GetActiveData( 59 );
            if ( null != m_pointData ) {
                string tip = CConfig.CString.FormatStr( "active_get_awake_box_point", m_pointData.nData - m_nCurPoint, m_pointData.nData );
                CGlobalData.lstAwardList.Clear();
                CGlobalData.lstAwardList.Add( retList );
                m_getAwardPanel.UpdateDisplay( retList.Count, nLeftFreeTime, tip );
            }
        }
        return null;
    }

    object OnUpdateActiveState( params object[] objs ) {
        if ( gameObject.activeSelf ) {
            ShowInfo();
        }
        return null;
    }

    void OnBtnHelp() {
        CUIPanelContral.ShowHelpPanelByKey( "active_awake_box_help" );
    }

    /// <summary>
    /// Treats the activity's nData as a role type ID. A role the player has opens its info panel;
    /// otherwise the role preview opens.
    /// </summary>
    void OnBtnRole() {
        if ( null == m_activityRank ) {
            return;
        }
        CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID( m_activityRank.nData );
        if ( null != config ) {
            CRoleUnitData roleInfo = CData.role.GetRoleByTypeID( config.nID );
            if ( null != roleInfo ) {
                CGlobalData.nowSelectRoleID = roleInfo.nID;
                CGlobalData.nowRoleInfoDisplayModel = 0;
                CUIPanelContral.ShowRoleInfoPanel();
            } else {
                CUIPanelContral.ShowRoleViewPanel( config.nID );
            }
        }
    }

    /// <summary>
    /// Uses the same rule as the result panel: the draw is blocked only when currency is short and
    /// no free draw remains. nLeftFreeTime comes from the last ShowInfo.
    /// </summary>
    void OnBtnBuyOne() {
        if ( CConfig.Config.nAwakeBoxOneCost > CData.playerInfo.nEMoney
            && nLeftFreeTime < 1 ) {
            CUIPanelContral.ShowPayTipsPanel( string.Empty );
            return;
        }
        CData.playerInfo.LuckyDrawOpt( 62, 0 );
    }

    void OnBtnBuyTen() {
        if ( CConfig.Config.nAwakeBoxTenCost > CData.playerInfo.nEMoney ) {
            CUIPanelContral.ShowPayTipsPanel( string.Empty );
            return;
        }
        CData.playerInfo.LuckyDrawOpt( 63, 0 );
    }

    //界面数据更新
    public void ShowInfo() {
        // Point data comes from active entry 59. Each box updates its state from that data, and
        // the boxes reporting IsFinish and IsGot are counted for the bar and the scroll.
        m_pointData = CData.active.GetActiveData( 59 );
        if ( null != m_pointData ) {
            m_nCurPoint = m_pointData.nData;
            m_labelMyPoint.text = m_pointData.nData.ToString();
            //宝箱数据更新
            int nFinishAmount = 0;
            int nGotAmount = 0;
            for ( int i = 0; i < m_lstBoxItem.Count; i++ ) {
                m_lstBoxItem[i].UpdateBoxState( m_pointData );
                if ( m_lstBoxItem[i].IsFinish() ) {
                    nFinishAmount++;
                }
                if ( m_lstBoxItem[i].IsGot() ) {
                    nGotAmount++;
                }
            }
            //进度条更新
            if ( m_nBoxAmount != 0 ) {
                int nPreBoxPoint = 0;
                int nNextBoxPoint = 0;
                // When every box is finished, the bar width is left unchanged. Otherwise the width
                // is interpolated between the last finished box and the next one: (cur -
                // prevPoint) * 120 / (nextPoint - prevPoint) + prevBoxX. For example, with no box
                // finished, the next box at 100 points and 50 points held, the width is 50 * 120 /
                // 100 + 0 = 60.
                if ( nFinishAmount < m_lstBoxItem.Count ) {
                    float fPreBoxX = 0.0f;
                    if ( nFinishAmount >= 1 ) {
                        nPreBoxPoint = m_lstBoxItem[nFinishAmount - 1].GetPoint();
                        nNextBoxPoint = m_lstBoxItem[nFinishAmount].GetPoint();
                        fPreBoxX = m_lstBoxItem[nFinishAmount - 1].transform.localPosition.x;
                    } else {
                        nPreBoxPoint = 0;
                        nNextBoxPoint = m_lstBoxItem[nFinishAmount].GetPoint();
                        fPreBoxX = 0.0f;
                    }
                    float fMoveDis = (m_nCurPoint - nPreBoxPoint) * ((float)AWARD_BOX_WIDTH / (nNextBoxPoint - nPreBoxPoint)) + fPreBoxX;
                    // A zero result hides the foreground sprite instead of sizing it to zero.
                    if ( fMoveDis == 0 ) {
                        Utils.SetActiveSafety( m_barFore.gameObject, false );
                    } else {
                        Utils.SetActiveSafety( m_barFore.gameObject, true );
                        m_barFore.width = (int)fMoveDis;
                    }
                }
            }
            // Once more than four boxes report IsGot, the box row scrolls left by (count - 3) *
            // 120, so six boxes move it 360 units. m_isHaveMoved makes this happen at most once
            // per panel instance.
            if ( nGotAmount > AWARD_BOX_SHOW_COUNT && !m_isHaveMoved ) {
                m_isHaveMoved = true;
                float moveDis = (nGotAmount - AWARD_BOX_SHOW_COUNT + 1) * AWARD_BOX_WIDTH;
                m_boxScrollView.MoveRelative( new Vector3( -moveDis, 0 ) );
            }
        }
        m_activityPoint = CConfig.ActivityType.GetActiveConfigByTypeID( 59 );
        m_activityRank = CConfig.ActivityType.GetActiveConfigByTypeID( 60 );
        if ( null == m_activityRank ) {
            return;
        }
        m_labelOneCost.text = CConfig.Config.nAwakeBoxOneCost.ToString();
        m_labelTenCost.text = CConfig.Config.nAwakeBoxTenCost.ToString();
        // Free draws left are the configured free count minus the count used. A positive value
        // shows the free label in place of the single-draw cost.
        int nUsedFreeTime = CData.playerInfo.GetFunUserTime( (byte)nServerCFun.SCARY_BOX_LOTTERY_FREE );
        nLeftFreeTime = CConfig.Config.nAwakeBoxFreeTime - nUsedFreeTime;
        m_labelTip3.text = CConfig.CString.FormatStr( "active_awake_box_tip3" );
        if ( nLeftFreeTime > 0 ) {
            m_labelTip2.text = CConfig.CString.FormatStr( "active_left_free_times", nLeftFreeTime );
            Utils.SetActiveSafety( m_labelOneFree.gameObject, true );
            Utils.SetActiveSafety( m_labelOneCost.gameObject, false );
        } else {
            m_labelTip2.text = CConfig.CString.FormatStr( "active_awake_box_tip2" );
            Utils.SetActiveSafety( m_labelOneFree.gameObject, false );
            Utils.SetActiveSafety( m_labelOneCost.gameObject, true );
        }
        //活动时间
        bool bNotice = false;
        int nEffectTime = 0;
        int nEndTime = 0;
        // Zeroed before the query so the countdown stays hidden if the call leaves it unset.
        // fValueTime is reseeded from it, so LateUpdate counts from fresh data.
        m_nLeftTimeSec = 0;
        CData.active.GetActivityInfo( m_activityRank.nID, ref bNotice, ref nEffectTime, ref nEndTime, ref m_nLeftTimeSec );
        string strTime = "[a2ff00]" + Utils.getMonthDayFormatTimeBySec( nEndTime ) + "[-]";
        m_labelTip1.text = CConfig.CString.FormatStr( "active_awake_box_tip1", strTime );
        if ( m_nLeftTimeSec > 0 ) {
            fValueTime = m_nLeftTimeSec;
            m_uiLabelLeftTime.text = Utils.FormatTimeBySec( m_nLeftTimeSec, ":", true, true, false );
            m_uiLabelLeftTime.gameObject.SetActive( true );
        } else {
            m_uiLabelLeftTime.gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// Reuses existing rows by index and clones the template for any beyond them, placing each new
    /// row 48 units lower per index. Rows past the new list's length keep their old content.
    /// </summary>
    private void ShowRankList( List<CRankUnitData> lstTemp ) {
        for ( int i = 0; i < lstTemp.Count; i++ ) {
            if ( i < m_lstRankItem.Count ) {
                m_lstRankItem[i].ShowInfo( lstTemp[i], i );
            } else {
                AwakeBoxRankItem prefab = NGUITools.AddChild( m_rankScrollView.gameObject, m_rankItem.gameObject ).GetComponent<AwakeBoxRankItem>();
                prefab.ShowInfo( lstTemp[i], i );
                prefab.gameObject.SetActive( true );
                prefab.transform.localPosition = new Vector3( m_rankItem.transform.localPosition.x, m_rankItem.transform.localPosition.y - i * 48 );
                m_lstRankItem.Add( prefab );
            }
        }
    }

    /// <summary>
    /// Adds one row per rank-reward config, 48 units apart. The index passed in sets each row's
    /// colour and stripe.
    /// </summary>
    private void ShowRankAward() {
        List<CAwardUnitConfig> awardList = CConfig.Award.GetAwardByTypeID( CAwardConfig.AWARD_TYPE_ACTIVITY_SCORE_RANK );
        for ( int i = 0; i < awardList.Count; i++ ) {
            AwakeBoxAwardItem prefab = NGUITools.AddChild( m_awardScrollView.gameObject, m_awardItem.gameObject ).GetComponent<AwakeBoxAwardItem>();
            prefab.gameObject.SetActive( true );
            prefab.ShowInfo( awardList[i], i );
            prefab.transform.localPosition = new Vector3( m_awardItem.transform.localPosition.x, m_awardItem.transform.localPosition.y - i * 48 );
        }
    }

    /// <summary>
    /// Places the boxes 120 units apart to match AWARD_BOX_WIDTH in the bar math. Both bar sprites
    /// are sized to the full width, so the foreground stays full until ShowInfo resizes it. A
    /// non-zero m_nBoxAmount enables the bar update.
    /// </summary>
    private void InitPointBox() {
        List<CAwardUnitConfig> awardList = CConfig.Award.GetAwardByTypeID( CAwardConfig.AWARD_TYPE_ACTIVITY_SCORE );
        for ( int i = 0; i < awardList.Count; i++ ) {
            AwakeBoxPointBoxItem boxPrefab = NGUITools.AddChild( m_goBoxPanel, m_boxItem.gameObject ).GetComponent<AwakeBoxPointBoxItem>();
            boxPrefab.gameObject.SetActive( true );
            boxPrefab.ShowBox( awardList[i] );
            boxPrefab.transform.localPosition = new Vector3( m_boxItem.transform.localPosition.x + AWARD_BOX_WIDTH * i, m_boxItem.transform.localPosition.y );
            m_lstBoxItem.Add( boxPrefab );
        }
        m_nBoxAmount = awardList.Count;
        m_barBG.width = AWARD_BOX_WIDTH * awardList.Count;
        m_barFore.width = AWARD_BOX_WIDTH * awardList.Count;
    }

    private UITexture m_bg;
    private ExButton m_btnHelp;
    private ExButton m_btnBuyOne;
    private ExButton m_btnBuyTen;
    private ExButton m_btnRole;
    private UILabel m_labelOneFree;
    private UILabel m_labelOneCost;
    private UILabel m_labelTenCost;
    private UILabel m_labelTip1;
    private UILabel m_labelTip2;
    private UILabel m_labelTip3;
    private UILabel m_uiLabelLeftTime;
    private UILabel m_labelMyRank;
    private UILabel m_labelMyPoint;

    private CActivityTypeUnitConfig m_activityPoint;
    private CActivityTypeUnitConfig m_activityRank;
    /// <summary>
    /// Computed in ShowInfo, passed to the result panel and checked by OnBtnBuyOne.
    /// </summary>
    private int nLeftFreeTime;
    /// <summary>
    /// Seconds until the activity ends; LateUpdate counts only while this is positive.
    /// </summary>
    private int m_nLeftTimeSec;
    /// <summary>
    /// Frame time accumulated since the last countdown tick.
    /// </summary>
    private float fTime;
    /// <summary>
    /// Remaining time with its fraction kept, so ticks don't lose sub-second time.
    /// </summary>
    private float fValueTime;

    //rank
    private UIScrollView m_rankScrollView;
    private AwakeBoxRankItem m_rankItem;
    //award
    private UIScrollView m_awardScrollView;
    private AwakeBoxAwardItem m_awardItem;
    //box
    private UIScrollView m_boxScrollView;
    private GameObject m_goBoxPanel;
    private AwakeBoxPointBoxItem m_boxItem;
    /// <summary>
    /// Point total as of the last ShowInfo, used by OnResult to compute the gain.
    /// </summary>
    private int m_nCurPoint;
    private int m_nBoxAmount;
    private CActiveUnitData m_pointData;
    private UISprite m_barBG;
    private UISprite m_barFore;
    private UISlider m_barPoint;
    private bool m_isHaveMoved;

    private AwakeBoxGetAwardPanel m_getAwardPanel;

    List<AwakeBoxRankItem> m_lstRankItem = new List<AwakeBoxRankItem>();
    List<AwakeBoxPointBoxItem> m_lstBoxItem = new List<AwakeBoxPointBoxItem>();
}
