/*
 * Shows a corp's impeachment status. Awake builds a recycled list of CorpDelateItem rows on a
 * wrap-content scroll view, binds the buttons and registers three events. UpdateUI reads the
 * joined-member list from CCorpsData, sizes the scroll list and labels the button by whether the
 * player has already joined. While there are entries and the end time lies ahead, it also starts a
 * one-second timer. Update uses that timer to redraw the countdown and requeries the corp when the
 * end time passes. The join and cancel results show the loading panel and requery, and the detail
 * result hides the loading panel and calls UpdateUI again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CorpDelatePanel : MonoBehaviour
{
    //帮助按钮
    ExButton btnHelp;
    //关闭按钮
    ExButton btnClose;
    //弹劾按钮
    ExButton btnImpeach;
    //弹劾按钮的Label
    UILabel labelDalate;
    //时间
    UILabel labelTimeTip;
    //无弹劾时的提示
    GameObject nullImpeachDate;
    //底下的标签
    UILabel labelUnderTip;
    //滑动条
    UIScrollView scrollView;
    //弹劾列表项模板
    GameObject impeaChItem;
    //滑动条的初始位置
    Vector3 m_scViewPos;
    /// <summary>
    /// Holds a fixed set of recycled row objects that are refilled through OnInitializeItem as the
    /// list scrolls.
    /// </summary>
    ScrollViewWrapContent m_scWrap;
    //列表项的高度
    private int nHeight = 120;
    //滑动列表
    List<CorpDelateItem> impeachList = new List<CorpDelateItem>();

    /// <summary>
    /// Filled from CCorpsData.JoinDelateList in UpdateUI. OnInitializeItem indexes into it, and the
    /// countdown is shown only while it is non-empty.
    /// </summary>
    List<CCorpsMemberUnitData> m_listImpeachData = new List<CCorpsMemberUnitData>();

    //弹劾结束倒计时定时器
    CTimer timerDelateUpdate = new CTimer();

    /// <summary>
    /// The item template is hidden right after it is found, so only the rows created from it by
    /// InitChilds are visible. All rows use the 120 unit row height.
    /// </summary>
    void Awake()
    {
        btnImpeach = transform.FindChild("Main/ImpeachContent/Btns/btnImpeach").GetComponent<ExButton>();
        btnImpeach.onClick.Add(new EventDelegate(OnBtnImpeachClick));
        labelDalate = btnImpeach.transform.FindChild("Label").GetComponent<UILabel>();
        btnHelp = transform.FindChild("Main/ImpeachContent/Btns/HelpBtn").GetComponent<ExButton>();
        btnHelp.onClick.Add(new EventDelegate(OnHelpClick));
        btnClose = transform.FindChild("Main/ImpeachContent/Btns/CloseBtn").GetComponent<ExButton>();
        btnClose.onClick.Add(new EventDelegate(OnCloseClick));
        labelTimeTip = transform.FindChild("Main/ImpeachContent/Labels/LabelEndTime").GetComponent<UILabel>();
        nullImpeachDate = transform.FindChild("Main/ImpeachContent/Labels/LabelNullDelateTip").gameObject;
        labelUnderTip = transform.FindChild("Main/ImpeachContent/Labels/LabelTimeTip").GetComponent<UILabel>();
        labelUnderTip.text = CConfig.CString.GetStr("family_under_txt_tip");
        scrollView = transform.FindChild("Main/ImpeachContent/Panel").GetComponent<UIScrollView>();
        impeaChItem = scrollView.transform.FindChild("Item").gameObject;
        impeaChItem.SetActive(false);
        m_scViewPos = scrollView.transform.localPosition;
        m_scWrap = scrollView.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        m_scWrap.onInitializeItem = OnInitializeItem;
        impeachList = m_scWrap.InitChilds<CorpDelateItem>(impeaChItem, 1, 8, 0, nHeight, false);
        m_scWrap.InitWrapInfo(nHeight, string.Empty);

        //监听事件
        EventDispatcher.GameWorld.Regist("strCorpJoinDelate", CallOffDelateBtn);
        EventDispatcher.GameWorld.Regist("strCorpCallOffDelate", OppenDelateBtn);
        EventDispatcher.GameWorld.Regist("strCorpQueryMemberDetail", OnQueryMemberDetailSuccess); 
    }
    /// <summary>
    /// Removes the three registrations made in Awake. Disabling the panel through OnCloseClick does
    /// not remove them.
    /// </summary>
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strCorpJoinDelate", CallOffDelateBtn);
        EventDispatcher.GameWorld.UnRegist("strCorpCallOffDelate", OppenDelateBtn);
        EventDispatcher.GameWorld.UnRegist("strCorpQueryMemberDetail", OnQueryMemberDetailSuccess); 

    }
    /// <summary>
    /// 初始化按钮列表
    /// </summary>
    public void UpdateUI()
    {
        //初始化弹刻
        CData.corps.GetJoinDelateList();
        // The list is read after GetJoinDelateList is called, and the scroll view is then reset to
        // match its size.
        m_listImpeachData = Singleton<CCorpsData>.singleton.JoinDelateList;
        //更新滑动条数据
        InitScrollViewWrapInfo();
        //更新按钮
        if (Singleton<CCorpsData>.singleton.GetMyIsCoinDelate())
        {
            labelDalate.text = CConfig.CString.GetStr("family_joinDelate_acllOf");
        }
        else
        {
            labelDalate.text = CConfig.CString.GetStr("family_joinDelate_ok");
        }
        //更新时间
        timerDelateUpdate.Clear();
        // The timer is cleared above before being restarted here, so repeated UpdateUI calls never
        // stack timers. The countdown runs only when at least one member has joined and the end
        // time is still ahead of the server time. Otherwise the empty-impeachment tip is shown
        // instead.
        if(m_listImpeachData.Count > 0 && Singleton<CCorpsData>.singleton.nDelateEndTime > Utils.GetServerTimeStamp())
        {
            timerDelateUpdate.Startup(1);
            labelTimeTip.gameObject.SetActive(true);
            nullImpeachDate.SetActive(false);
        }
        else
        {
            labelTimeTip.gameObject.SetActive(false);
            nullImpeachDate.SetActive(true);
        }
        // A player who cannot impeach has the whole panel deactivated, after its contents have
        // been refreshed.
        if(!Singleton<CCorpsData>.singleton.IsCanDelate())
        {
            Utils.SetActiveSafety(gameObject, false);
        }
    }

    /// <summary>
    /// On each tick of the timer the countdown is redrawn. Once the end time has passed, the timer
    /// is cleared so it stops, and the corp detail is queried again to refresh the data.
    /// </summary>
    void Update()
    {
        if (timerDelateUpdate.ToNextTime())
        {
            UpdateDelateEndTime();
            if (Singleton<CCorpsData>.singleton.nDelateEndTime <= Utils.GetServerTimeStamp())
            {
                timerDelateUpdate.Clear();
                CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
            }
        }
    }
    /// <summary>
    /// 更新倒计时
    /// </summary>
    void UpdateDelateEndTime()
    {
        // Repeats the visibility rule from UpdateUI on every tick, so the label switches to the
        // empty tip as soon as the end time is reached.
        if (m_listImpeachData.Count > 0 && Singleton<CCorpsData>.singleton.nDelateEndTime > Utils.GetServerTimeStamp())
        {
            labelTimeTip.gameObject.SetActive(true);
            nullImpeachDate.SetActive(false);
            UpdateOneFreeLeftTime();

        }
        else
        {
            labelTimeTip.gameObject.SetActive(false);
            nullImpeachDate.SetActive(true);
        }
    }

    /// <summary>
    /// 更新弹劾结束倒计时
    /// </summary>
    void UpdateOneFreeLeftTime()
    {
        // The remaining seconds stay 0 if the end time has passed. For example, 3725 seconds gives
        // 1 hour and a remainder of 125, then 2 minutes and 5 seconds, shown as "01:02:05". Each
        // part is padded to two digits only when it is shorter, so 100 hours shows as "100".
        int time = 0;

        if (Singleton<CCorpsData>.singleton.nDelateEndTime > Utils.GetServerTimeStamp())
        {
            time = Singleton<CCorpsData>.singleton.nDelateEndTime - Utils.GetServerTimeStamp();
        }
        int hour = Mathf.FloorToInt(time / 3600);
        time = Mathf.FloorToInt(time % 3600);

        int minute = Mathf.FloorToInt(time / 60);
        time = Mathf.FloorToInt(time % 60);

        // After the previous step time is already below 60, so this modulo leaves it unchanged.
        int second = time % 60;

        string sHour = hour.ToString();
        if (sHour.Length < 2)
        {
            sHour = "0" + sHour;
        }

        string sMinute = minute.ToString();
        if (sMinute.Length < 2)
        {
            sMinute = "0" + sMinute;
        }

        string sS = second.ToString();
        if (sS.Length < 2)
        {
            sS = "0" + sS;
        }

        string str = sHour + ":" + sMinute + ":" + sS;
        labelTimeTip.text = str;
    }


    //开启弹劾
    object OppenDelateBtn(object[] objs)
    {
        // The shown list is emptied before the loading panel appears and the corp detail is
        // requested. The list is refilled when OnQueryMemberDetailSuccess calls UpdateUI.
        m_listImpeachData.Clear();
        long nJoinDelateEndTime = EventDispatcher.GetParamValue<long>(0, objs);
        CUIManager.singleton.ShowPanelLoadingPanel();
        CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
        return null;
    }

    //关闭弹劾
    object CallOffDelateBtn(object[] objs)
    {
        long nJoinDelateEndTime = EventDispatcher.GetParamValue<long>(0, objs);
        // The received end time is stored as an int in CCorpsData, where UpdateUI and the
        // countdown read it.
        Singleton<CCorpsData>.singleton.nDelateEndTime = (int)nJoinDelateEndTime;
        CUIManager.singleton.ShowPanelLoadingPanel();
        CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
        return null;
    }

    /// <summary>
    /// 获取详细信息完成之后
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnQueryMemberDetailSuccess(params object[] objs)
    {
        // While the panel is inactive the event is ignored completely, and that includes hiding
        // the loading panel.
        if(!gameObject.activeInHierarchy)
        {
            return null;
        }
        CUIManager.singleton.HidePanelLoadingPanel();
        UpdateUI();
        return null;
    }
    /// <summary>
    /// 初始化ScrolView的位置或者列表关闭等
    /// </summary>
    void InitScrollViewWrapInfo()
    {
        // Any SpringPanel is removed so a running spring animation cannot pull the view back. The
        // position and clip offset are then zeroed, and the index range is set from 0 to the list
        // count. Sorting afterwards makes the wrap content lay out its rows again for the new
        // data.
        scrollView.gameObject.SetActive(true);
        SpringPanel sb = scrollView.GetComponent<SpringPanel>();
        if (sb != null)
        {
            Destroy(sb);
        }
        scrollView.transform.localPosition = Vector3.zero;
        if (scrollView.panel != null)
        {
            scrollView.panel.clipOffset = Vector2.zero;
        }
        m_scWrap.minIndex = 0;
        m_scWrap.maxIndex = m_listImpeachData.Count;

        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// 初始化每个弹劾列表项
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Each row keeps its entry in a child named "0". A negative realIndex leaves the row
        // active but unfilled. An index past the data hides both the entry and the row. For
        // example, with 3 entries the rows with realIndex 0 to 2 are filled, while realIndex 3 is
        // hidden.
        if (go != null)
        {
            go.gameObject.SetActive(true);
            if (realIndex < 0)
            {
                return;
            }
            int index = realIndex;
            for(int i=0;i< 1;++i)
            {
                Transform tItem = go.transform.FindChild(i.ToString());

                if (tItem != null)
                {
                    CorpDelateItem icon = tItem.GetComponent<CorpDelateItem>();
                    if (icon != null)
                    {
                        icon.gameObject.SetActive(true);
                        if ( index< m_listImpeachData.Count &&  index>=0)
                        {
                            icon.ShowData(m_listImpeachData[index]);
                        }
                        else
                        {
                            icon.gameObject.SetActive(false);
                            if(i == 0)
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
    /// Closing only deactivates the panel, so its event listeners and list rows stay in place for
    /// the next time it is shown.
    /// </summary>
    void OnCloseClick()
    {
        gameObject.SetActive(false);
    }

    void OnHelpClick()
    {
        CUIPanelContral.ShowHelpPanelByKey("family_delate_help");
    }

    /// <summary>
    /// The button toggles the player's participation. A player who has already joined sends a
    /// cancel request, and anyone else sends a join request, which matches the label set in
    /// UpdateUI.
    /// </summary>
    void OnBtnImpeachClick()
    {
        if(Singleton<CCorpsData>.singleton.GetMyIsCoinDelate())
        {
            Singleton<CCorpsData>.singleton.ReplyCorpsDelateCanvel();
        }
        else
        {
            Singleton<CCorpsData>.singleton.ReplyCorpsDelate();
        }
    }

}
