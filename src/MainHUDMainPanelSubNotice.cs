/*
 * Runs a scrolling system-notice banner. Awake hides it, registers for chat broadcast events,
 * loads the virtual-notice config, and schedules a made-up notice for low-level players. When a
 * broadcast arrives, or at Start, and the player has a notice while the banner is inactive, the
 * banner activates, fades in, and shows the latest notice. Update then slides the label left until
 * it passes the left limit and fetches the next notice. When none is left, the banner hides and
 * another virtual notice is scheduled; virtual notices are built from random names and pushed into
 * the player's broadcast data as system notices.
 */
using UnityEngine;

public class MainHUDMainPanelSubNotice : MonoBehaviour {
    /// <summary>
    /// The label restarts at RIGHT_POS and is replaced once its right edge passes 1.2 × LFET_POS,
    /// which is -240.
    /// </summary>
    private const int LFET_POS = -200;
    private const int RIGHT_POS = 200;

    UIScrollView m_scrollView;
    UILabel m_labelNotice;
    CConfigUnitConfig m_config;

	void Awake () 
    {
        m_scrollView = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        m_labelNotice = m_scrollView.transform.FindChild("txtInfo").GetComponent<UILabel>();
        m_labelNotice.gameObject.SetActive(false);

        gameObject.SetActive(false);

        EventDispatcher.GameWorld.Regist("chatBroadcast", CheckSysNoticeDisplay);

        m_config = CConfig.Config.GetConfigUnit((int)eConfigIndex.VIRTUAL_NOTICE_CHECK);

        StartVirtualShowMsg();


    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("chatBroadcast", CheckSysNoticeDisplay);
    }


    void Start()
    {
        CheckSysNoticeDisplay();
     }


    object CheckSysNoticeDisplay(params object[] objs)
    {
        // The activeSelf check stops a new broadcast from restarting a notice that is already
        // scrolling.
        if (CData.playerInfo.isHasNotice && gameObject.activeSelf == false)
        {
            gameObject.SetActive( true);

            ShowPanel();
            ShowSysNotice();
        }
        return null;
    }

	void Update () 
    {
        if(gameObject.activeSelf && m_labelNotice.gameObject.activeSelf)
        {
            Vector3 vPos = m_labelNotice.transform.localPosition;

            // For example, a label 300 wide at x -100 gives 200, which is not below -240, so it
            // keeps moving. At x -541 the sum is -241, so the next notice is shown.
            if(vPos.x + m_labelNotice.width < LFET_POS * 1.2f)
            {
                ShowSysNotice();
            }
            else
            {
                // The label moves one unit per frame, so its speed follows the frame rate.
                m_labelNotice.transform.localPosition = vPos + new Vector3(-1, 0, 0);
            } 
        }
	}

    void StartVirtualShowMsg()
    {
        if(m_config != null)
        {
            if (CData.playerInfo.nLev < m_config.nData1)//玩家等级小于虚拟公告显示等级
            {
                // This schedules one virtual notice after a delay in seconds drawn between nData2
                // and nData3.
                Invoke("AddNoticeDisplay", UnityEngine.Random.Range(m_config.nData2, m_config.nData3));
            }
               
        }
    }

    //添加虚拟公告
    void AddNoticeDisplay()
    {
        if (m_config != null)
        {
            // The level is checked again here because it may have changed during the delay.
            if (CData.playerInfo.nLev < m_config.nData1)//玩家等级小于虚拟公告显示等级
            {
                string strPlayerName = CConfig.Name.GetRandomName();
                // Range(1, 9) on ints gives an index from 1 to 8. Index 1 adds an item name, 3 and
                // 4 add task names, 5 adds a city and an officer, and the rest use the player name
                // only.
                int nIndex = UnityEngine.Random.Range(1, 9);
                string ConfigIndex = "fictitious_notice_" + nIndex.ToString();
                string randomMsg = string.Empty;

                if (nIndex == 1)
                {
                    string targetValue = CConfig.ItemType.GetRandomName();
                    randomMsg = CConfig.CString.FormatStr(ConfigIndex, strPlayerName, targetValue);
                }
                else if (nIndex == 3)
                {
                    string targetValue = CConfig.Task.GetRandomName4();
                    randomMsg = CConfig.CString.FormatStr(ConfigIndex, strPlayerName, targetValue);
                }
                else if (nIndex == 4)
                {
                    string targetValue = CConfig.Task.GetRandomName7();
                    randomMsg = CConfig.CString.FormatStr(ConfigIndex, strPlayerName, targetValue);
                }
                else if (nIndex == 5)
                {
                    string cityName = CConfig.CityType.GetRandomName();
                    string officerName = CConfig.Officer.GetRandomName();
                    randomMsg = CConfig.CString.FormatStr(ConfigIndex, strPlayerName, cityName, officerName);
                }
                else
                {
                    randomMsg = CConfig.CString.FormatStr(ConfigIndex, strPlayerName);
                }



                // An empty formatted message is not added.
                if (randomMsg != string.Empty)
                {
                    Network.stChatBroadcast msg = new Network.stChatBroadcast();
                    msg.ucChannel = (byte)ChatMsgChannel.MSG_CHANNEL_SYS;
                    msg.nBroadCastTwist = (int)BroadCastTwistType.TYPE_NOTICE;
                    msg.strChatWords = randomMsg;
                    CData.playerInfo.AddChatBroadcast(msg);
                }

            }

        }

    }

    void ShowSysNotice()
    {
        // When there is no notice left, the banner hides and schedules the next virtual notice.
        CChatUnitData noticeData = CData.playerInfo.GetLastNotice();
        if (noticeData != null)
        {
            m_labelNotice.gameObject.SetActive(true);
            Vector3 vPos = m_labelNotice.transform.localPosition;

            m_labelNotice.text = noticeData.strChatWords;
            // The label restarts at the right limit and keeps its y and z.
            m_labelNotice.transform.localPosition = new Vector3(RIGHT_POS, vPos.y, vPos.z);
        }
        else
        {
            m_labelNotice.gameObject.SetActive(false);
            HiddenPanel();
            StartVirtualShowMsg();
        }
    }

    void ShowPanel()
    {
        TweenAlpha tween = GetComponent<TweenAlpha>();
        tween.PlayForward();
    }

    void HiddenPanel()
    {
        // The banner is hidden immediately, with no reverse fade.
        OnHiddenDone();
    }

    void OnHiddenDone()
    {
        gameObject.SetActive(false);
    }
}
