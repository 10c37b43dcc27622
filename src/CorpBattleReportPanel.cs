/*
 * Displays guild-war battle reports in a scrolling list filtered by one of three tabs: every
 * report, reports involving the player's corps, and reports involving the player. Awake wires
 * buttons and registers two dispatcher events. On either the report-received event or the
 * screen-show event, UpdateBattleReporDate rebuilds all three lists from the shared guild-war
 * data. A tab change or the show event then copies the selected list into showDataList, recolours
 * the tab buttons and resets the scroll view. The wrap content calls back into OnInitializeItem to
 * fill each visible row from that array.
 */
using System.Collections.Generic;
using UnityEngine;


public class CorpBattleReportPanel : MonoBehaviour {

    /// <summary>
    /// These values double as indices into m_listBtnSprite and are compared with the loop index in
    /// ChangeGroupButtonSprite, so they must stay 0, 1 and 2.
    /// </summary>
    private const int ALL_BATTLEFIELD = 0; //所有战况
    private const int FAMILY_BATTLEFIELD = 1; //家族战况
    private const int MY_BATTLEFIELD = 2; //我的战况
    private const int BATTLEFIELD_BTN_NUM = 3; //战况按纽个数

    /// <summary>
    /// Selected tab, one of the three constants above; it starts at 0, so the panel first opens on
    /// all reports.
    /// </summary>
    private int m_BattlefieldBtn;

    private ExButton btnAllBattlefield; //所有战况
    private ExButton btnFamilyBattlefield; //家族战况
    private ExButton btnMyBattlefield; //我的战况
    private ExButton btnClose;
    private ExButton btnMask;
    private UISprite[] m_listBtnSprite = new UISprite[BATTLEFIELD_BTN_NUM];

    private UIScrollView scrollView;
    private GameObject battlefieldPfb;
    private Vector3 m_scViewPos;
    private ScrollViewWrapContent m_scWrap;
    

    /// <summary>
    /// Row height; the same 52 goes to both InitChilds and InitWrapInfo.
    /// </summary>
    private int nHeight = 52;
    private List<string> m_queueAllBattleReport = new List<string>();
    private List<string> m_queueFamilyBattleReport = new List<string>();
    private List<string> m_queueMyBattleReport = new List<string>();
    private List<UILabel> battleReportList = new List<UILabel>();
    /// <summary>
    /// Snapshot of the selected list taken by UpdateShowBattleReportData. It stays unchanged when a
    /// new report event refills the lists, until the next tab switch or show event.
    /// </summary>
    private string[] showDataList;

    void Awake()
    {
        btnAllBattlefield = base.transform.FindChild("Spr_Btn/Btn_AllBattlefield").gameObject.GetComponent<ExButton>();
        btnFamilyBattlefield = base.transform.FindChild("Spr_Btn/Btn_ FamilyBattlefield").gameObject.GetComponent<ExButton>();
        btnMyBattlefield = base.transform.FindChild("Spr_Btn/Btn_MyBattlefield").gameObject.GetComponent<ExButton>();
        btnClose = base.transform.FindChild("Spr_Btn/btn_Colse").gameObject.GetComponent<ExButton>();
        btnMask = base.transform.FindChild("Mask").gameObject.GetComponent<ExButton>();

        scrollView = base.transform.FindChild("ListScrollView").gameObject.GetComponent<UIScrollView>();
        battlefieldPfb = scrollView.transform.FindChild("labelPFB").gameObject;
        // The prefab is only a template for InitChilds, so it is kept hidden.
        battlefieldPfb.SetActive(false);
        m_scViewPos = scrollView.transform.localPosition;
        m_scWrap = scrollView.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        // Must be assigned before the wrap content starts placing rows, since every row is filled
        // through this callback.
        m_scWrap.onInitializeItem = OnInitializeItem;
        battleReportList = m_scWrap.InitChilds<UILabel>(battlefieldPfb, 1, 30, 0, nHeight);
        m_scWrap.InitWrapInfo(nHeight);

        //add native image sprite
        m_listBtnSprite[ALL_BATTLEFIELD] = btnAllBattlefield.GetComponent<UISprite>();
        m_listBtnSprite[FAMILY_BATTLEFIELD] = btnFamilyBattlefield.GetComponent<UISprite>();
        m_listBtnSprite[MY_BATTLEFIELD] = btnMyBattlefield.GetComponent<UISprite>();

        UIEventListener.Get(btnAllBattlefield.gameObject).onClick = On_AllBattlefieldInfo;
        UIEventListener.Get(btnFamilyBattlefield.gameObject).onClick = On_FamilyBattlefieldInfo;
        UIEventListener.Get(btnMyBattlefield.gameObject).onClick = On_MyBattlefieldInfo;
        UIEventListener.Get(btnClose.gameObject).onClick = On_Close;
        UIEventListener.Get(btnMask.gameObject).onClick = On_Close;

        // Both handlers are removed again in OnDestroy with the same names and delegates.
        EventDispatcher.GameWorld.Regist("event_guild_war_receive_battle_report", UpdateBattleReporDate);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", InitShowData);
    }

    void OnDestroy() { 
         EventDispatcher.GameWorld.UnRegist("event_guild_war_receive_battle_report", UpdateBattleReporDate);
         EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", InitShowData);
    }

    /// <summary>
    /// Ignores its arguments; lists are rebuilt first so the tab snapshot and the scroll reset
    /// below see current data.
    /// </summary>
    object InitShowData(object[] objs)
    {
        //recieve battleReport  
        UpdateBattleReporDate(null);
        UpdateShowBattleReportData();
        ChangeGroupButtonSprite();
        InitScrollViewWrapInfo();
        return null;
    }

    //全部战况
    private void AppendAllBattleReport(string strReport) {
        m_queueAllBattleReport.Add(strReport);
    }

    //家族战况
    private void AppendFamilyBattleReport(string strReport) {
        m_queueFamilyBattleReport.Add(strReport);
    }
    //我的战况
    private void AppendMyBattleReport(string strReport) {
        m_queueMyBattleReport.Add(strReport);
    }
    
    /// <summary>
    /// Clears and refills all three lists on every call, so repeated events never duplicate
    /// entries. A report goes to the all list only when its text is non-empty. It goes to the
    /// family list when either side's corps ID equals the player's, and to the my list only if it
    /// also matched a corps and either side's user ID equals the player's account. The my list is
    /// therefore always a subset of the family list.
    /// </summary>
    object UpdateBattleReporDate(object[] objs)
    { 
        List<CGuildWarSubBattleReportData> listReport = null;
        m_queueAllBattleReport.Clear();
        m_queueFamilyBattleReport.Clear();
        m_queueMyBattleReport.Clear();
        listReport = Singleton<CGuildWarData>.singleton.GetBattleReport();
        if (listReport != null)
        {
            for (int i = 0; i <listReport.Count; i++)
            {
                string text = Singleton<CGuildWarData>.singleton.GetBattleReportText(listReport[i], true);
                if (string.IsNullOrEmpty(text) == false)
                {
                    AppendAllBattleReport(text);
                }
                if (listReport[i].n64AtkCorpsID == CData.playerInfo.nCorpsID ||
                    listReport[i].n64DefCorpsID == CData.playerInfo.nCorpsID)
                {
                    AppendFamilyBattleReport(text);
                    if (listReport[i].n64AtkUserID == CData.playerInfo.nAccountID ||
                      listReport[i].n64DefUserID == CData.playerInfo.nAccountID)
                    {
                        AppendMyBattleReport(text);
                    }
                }
            }
        }
        return null;
    }

    private void On_AllBattlefieldInfo(GameObject go)
    {
        // Clicking the tab that is already selected does nothing, which keeps the scroll position.
        if (m_BattlefieldBtn != ALL_BATTLEFIELD)
        {
            m_BattlefieldBtn = ALL_BATTLEFIELD;
            ChangeGroupButtonSprite();
            UpdateShowBattleReportData();
            InitScrollViewWrapInfo();
        }
    }

    private void On_FamilyBattlefieldInfo(GameObject go)
    {
        if (m_BattlefieldBtn != FAMILY_BATTLEFIELD)
        {
            m_BattlefieldBtn = FAMILY_BATTLEFIELD;
            ChangeGroupButtonSprite();
            UpdateShowBattleReportData();
            InitScrollViewWrapInfo();
        }
    }


    private void On_MyBattlefieldInfo(GameObject go)
    {
        if (m_BattlefieldBtn != MY_BATTLEFIELD)
        {
            m_BattlefieldBtn = MY_BATTLEFIELD;
            ChangeGroupButtonSprite();
            UpdateShowBattleReportData();
            InitScrollViewWrapInfo();
        }
    }

    /// <summary>
    /// ToArray copies the list, so later changes to the lists do not reach the rows until this runs
    /// again.
    /// </summary>
    private void UpdateShowBattleReportData() {
        showDataList = null;
        if (m_BattlefieldBtn == ALL_BATTLEFIELD)
        {
            showDataList = m_queueAllBattleReport.ToArray();
        }
        else if (m_BattlefieldBtn == FAMILY_BATTLEFIELD)
        {
            showDataList = m_queueFamilyBattleReport.ToArray();

        }
        else if (m_BattlefieldBtn == MY_BATTLEFIELD) { 
            showDataList = m_queueMyBattleReport.ToArray();

        }
    }

    /// <summary>
    /// The selected tab gets sprite "fy2" and the other two get "fy3".
    /// </summary>
    private void ChangeGroupButtonSprite()
    {
        for (int index = 0; index < BATTLEFIELD_BTN_NUM; index++)
        { 
            string spriteName = string.Empty;
            if (m_BattlefieldBtn == index)
            {
                spriteName = "fy2";
            }
            else {
                spriteName = "fy3";
            }
            m_listBtnSprite[index].spriteName = spriteName;
        }
        
    }


    private void On_Close(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }


    #region ScrollView
    /// <summary>
    /// Needs showDataList to be set first, because its Length becomes the wrap's maxIndex.
    /// </summary>
    private void InitScrollViewWrapInfo()
    {
        scrollView.gameObject.SetActive(true);

        //set the view to default pos
        SpringPanel sprint = scrollView.GetComponent<SpringPanel>();
        if (sprint != null)
        {
            Object.Destroy(sprint);
        }
        scrollView.transform.localPosition = Vector3.zero;
        if (scrollView.panel != null)
        {
            scrollView.panel.clipOffset = Vector2.zero;
        }

        //reinit the wrap info
        m_scWrap.minIndex = 0;
        // With 5 reports, minIndex is 0 and maxIndex is 5.
        m_scWrap.maxIndex = showDataList.Length;
        m_scWrap.SortBasedOnScrollMovement();
    }
        
    /// <summary>
    /// Called by the wrap content for each row it places. realIndex is the position in showDataList
    /// and wrapIndex is not used.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go != null)
        {
            go.gameObject.SetActive(true);
            //realIndex = -1 的时候有很诡异的问题 会导致状态错编啊
            if (realIndex < 0) { return; }
            int index = realIndex;
            // Runs once, for the child named "0", the single label in each row.
            for (int i = 0; i < 1; i++)
            {
                Transform tf = go.transform.FindChild(i.ToString());
                if (tf != null)
                {
                    UILabel label = tf.GetComponent<UILabel>();
                    if (label != null)
                    {
                        label.gameObject.SetActive(true);
                        // Any realIndex at or past the array end hides the label and, for child 0,
                        // the whole row. With 5 reports, realIndex 5 gives a hidden row.
                        if (index < showDataList.Length && index >= 0)
                        {
                            label.text = showDataList[index];
                        }
                        else
                        {
                            label.gameObject.SetActive(false);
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

    #endregion
}
