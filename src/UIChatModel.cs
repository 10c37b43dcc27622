/*
 * Keeps a chat preview of three reused cells plus a press area that opens the chat panel. Awake
 * binds the widgets, hides both voice buttons, wires the buttons, and subscribes UpdateChatInfo to
 * the chatBroadcast and strUserShieldInfoSync events, which OnDestroy removes. UpdateChatInfo
 * picks the last unshielded messages outside the team and gang channels, stacks them in cells and
 * scrolls the list. Update tracks a press that starts inside Contentbg and, on a release before
 * the configured delay, opens the chat panel unless the current newbie-guide step has nSoft 0.
 */
using UnityEngine;
using System.Collections.Generic;
using static CommonDefine;

public class UIChatModel : MonoBehaviour 
{
    /// <summary>
    /// Name of the collider that still counts as the press area even though it is UI; see
    /// IsOverMoveAvatarUI.
    /// </summary>
    private const string BOX_COLLIDER_MOVE_AVATAR = "moveAvatar";

    /// <summary>
    /// Longest hold, in seconds, that still counts as a tap; Init sets it from
    /// nShowJoystickDelayTime.
    /// </summary>
    float m_nShowChatTime = 0.0f;       // 显示聊天UI的时间
    float m_nPressTime = 0.0f;          // 按住的时间
    bool m_bPress = false;              // 是否按下显示聊天UI

    private bool m_bReadyCheck = false;

    //聊天UI显示区域
    private UIWidget m_widgetContent = null;

    //聊天
    private ExButton m_btnChat = null;

    //语音按钮-世界
    private ExButton m_btnVoiceWorld = null;

    //语音按钮-联盟
    private ExButton m_btnVoiceCorp = null;

    private BoxCollider m_bc;

    private UIScrollView m_scChatList = null;

    private UIChatModelChatCell m_chatCell_1 = null;
    private UIChatModelChatCell m_chatCell_2 = null;
    private UIChatModelChatCell m_chatCell_3 = null;

    private List<UIChatModelChatCell> m_cellList = new List<UIChatModelChatCell>();
    private Vector3 m_posCellBase = Vector3.zero;

    void Awake()
    {
        Utils.AttachComponentByPath<ExButton>(ref m_btnChat, transform, "BtnChat");
        Utils.AttachComponentByPath<ExButton>(ref m_btnVoiceWorld, transform, "BtnVoiceWorld");
        Utils.AttachComponentByPath<ExButton>(ref m_btnVoiceCorp, transform, "BtnVoiceCorp");

        Utils.AttachComponentByPath<UIScrollView>(ref m_scChatList, transform, "ChatList");

        Utils.AttachComponentByPath<UIChatModelChatCell>(ref m_chatCell_1, transform, "ChatList/ChatInfoCell_1");
        Utils.AttachComponentByPath<UIChatModelChatCell>(ref m_chatCell_2, transform, "ChatList/ChatInfoCell_2");
        Utils.AttachComponentByPath<UIChatModelChatCell>(ref m_chatCell_3, transform, "ChatList/ChatInfoCell_3");

        //UI显示区域
        Utils.AttachComponentByPath<UIWidget>(ref m_widgetContent, transform, "Contentbg");
        // This collider is disabled; the press test in Update uses the widget's screen corners
        // instead.
        Utils.AttachComponentByPath<BoxCollider>(ref m_bc, transform, "Contentbg");
        if(m_bc != null)
            m_bc.enabled = false;
        m_cellList.Add(m_chatCell_1);
        m_cellList.Add(m_chatCell_2);
        m_cellList.Add(m_chatCell_3);
        // The first cell's position is the top anchor that every refresh stacks the cells from.
        m_posCellBase = m_chatCell_1.transform.localPosition;

        //语音按钮
        Utils.SetActiveSafety(m_btnVoiceWorld, false);
        Utils.SetActiveSafety(m_btnVoiceCorp, false);

        //聊天按钮
        Utils.UIOnClick(m_btnChat.gameObject, OnBtnChatClickEvent);
        Utils.UIOnClick(m_btnVoiceWorld.gameObject, OnBtnVoiceWorldClickEvent);
        Utils.UIOnClick(m_btnVoiceCorp.gameObject, OnBtnVoiceCorpClickEvent);

        EventDispatcher.GameWorld.Regist("chatBroadcast", OnShowChatFlag);
        EventDispatcher.GameWorld.Regist("strUserShieldInfoSync", OnShowChatFlag);

        Init();
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("chatBroadcast", OnShowChatFlag);
        EventDispatcher.GameWorld.UnRegist("strUserShieldInfoSync", OnShowChatFlag);
    }
    object OnShowChatFlag(params object[] objs)
    {
        UpdateChatInfo();
        return null;
    }

    public void UpdateChatInfo()
    {
        // An inactive preview skips the refresh, and nothing in this class refreshes it when it
        // becomes active again.
        if (!gameObject.activeInHierarchy)
            return;
        List<CChatUnitData> chatList = new List<CChatUnitData>();

        List<CChatUnitData> tempChatList = CData.playerInfo.GetChatByChannel(CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_ALL);
        // Walks the list from its last entry backwards and stops once it has one message per cell.
        for (int i = tempChatList.Count - 1; i >= 0; --i)
        {
            if (chatList.Count >= m_cellList.Count)
                break;
            CChatUnitData data = tempChatList[i];
            if (data != null)
            {
                switch (data.ucChannel)
                {
                    case (byte)CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_TEAM:
                    case (byte)CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_GANG:
                        continue;
                }
                if (!CData.playerInfo.IsShieldUser(data.nSendAccountID))
                {
                    chatList.Add(data);
                }
            }
        }

        //设置位置座标
        int nSumCellHeight = 0;
        for (int i = 0; i < m_cellList.Count; i++)
        {
            if (i < chatList.Count)
            {
                m_cellList[i].transform.localPosition = m_posCellBase + new Vector3(0, nSumCellHeight);
                // chatList is in reverse, so this index puts the last-picked message in the top
                // cell: for entries A, B, C, D, E it picks E, D, C and shows C, D, E from top to
                // bottom.
                m_cellList[i].SetData(chatList[chatList.Count - i - 1]);
                // Heights accumulate downward: cell heights 40 and 60 place the three cells at 0,
                // -40 and -100 from the anchor.
                nSumCellHeight -= m_cellList[i].GetCellHeight();
            }
            else
            { 
                // Unused cells are cleared but keep their last position.
                m_cellList[i].ClearDisplay();
            }
        }

        // After the reset the list moves by however much the total height goes past 100; a total
        // of 160 moves it by 60.
        m_scChatList.ResetPosition();

        //最下方都会有100像数的滚动区域
        if(nSumCellHeight < -100)
            m_scChatList.MoveRelative(new Vector3(0, -nSumCellHeight - 100));
    }

    /// <summary>
    /// 聊天按钮点击事件
    /// </summary>
    /// <param name="go"></param>
    void OnBtnChatClickEvent(GameObject go)
    {
        CUIPanelContral.ShowChatPanel();
    }

    /// <summary>
    /// 语音按钮-世界
    /// </summary>
    /// <param name="go"></param>
    void OnBtnVoiceWorldClickEvent(GameObject go)
    {
    }

    /// <summary>
    /// 语音按钮-联盟
    /// </summary>
    /// <param name="go"></param>
    void OnBtnVoiceCorpClickEvent(GameObject go)
    {
    }

    //初始化
    void Init()
    {
        m_bPress = false;
        m_nPressTime = 0.0f;
        m_nShowChatTime = CConfig.Config.nShowJoystickDelayTime;
    }

    //判断是否按下显示聊天UI
    void Update()
    {
        if (Input.GetMouseButton(0) && !m_bPress)
        {
            if (!UICamera.isOverUI || IsOverMoveAvatarUI())
            {
                Vector3 pos = Input.mousePosition;
                Vector3[] corner = m_widgetContent.worldCorners;
                if (UICamera.currentCamera != null)
                {
                    // NGUI worldCorners run bottom-left, top-left, top-right, bottom-right; the
                    // rect is built from the first and third.
                    Vector3 cornerHengBottom = UICamera.currentCamera.WorldToScreenPoint(corner[0]);
                    Vector3 cornerLeftTop = UICamera.currentCamera.WorldToScreenPoint(corner[1]);
                    Vector3 cornerHengTop = UICamera.currentCamera.WorldToScreenPoint(corner[2]);
                    Vector3 cornerRightBottom = UICamera.currentCamera.WorldToScreenPoint(corner[3]);
                    Rect rctContentbg = new Rect(cornerHengBottom.x, cornerHengBottom.y, cornerHengTop.x - cornerHengBottom.x, cornerHengTop.y - cornerHengBottom.y);
                    if (rctContentbg.Contains(pos))
                    {
                        m_bPress = true;
                    }
                }
                else if (pos.x > 0 && pos.x < m_widgetContent.width && pos.y > 0 && pos.y < m_widgetContent.height)
                {
                    // With no UI camera the pointer is compared with the widget's width and height
                    // measured from the screen origin.
                    m_bPress = true;
                }
            }
        }

        if (Input.GetMouseButtonUp(0) && m_bPress)
        {
            // Only a release before m_nShowChatTime counts as a tap; longer holds open nothing.
            if (m_nPressTime < m_nShowChatTime)
            {
                bool bCheck = false;
                CNewbieGuideUnitConfig curStep = CNewbieGuideManager.singleton.GetCurNewbieGuideStep();
                if (curStep != null && curStep.nSoft == 0)
                {
                    bCheck = true;
                }

                if (!bCheck)
                {
                    CUIPanelContral.ShowChatPanel();
                }
            }

            // The press resets on every release, whether or not it was a tap.
            m_bPress = false;
            m_nPressTime = 0f;
        }

        if (m_bPress)
        {
            // This also adds time on the frame the press starts, since m_bPress was set earlier in
            // the same Update.
            m_nPressTime += Time.deltaTime;
        }


    }

    /// <summary>
    /// 是否点击到移动形象的区域
    /// </summary>
    /// <returns></returns>
    private bool IsOverMoveAvatarUI()
    {
        // Three sources are checked: the current touch, each active touch's pressed object that
        // sits under a UIRoot and isn't fallThrough, and mouse 0's current object; any of them
        // named moveAvatar matches.
        if (UICamera.isOverUI)
        {
            //先检查当前点击的是否是它
            if (UICamera.currentTouch != null &&
                UICamera.currentTouch.current != null &&
                UICamera.currentTouch.current.name.CompareTo(BOX_COLLIDER_MOVE_AVATAR) == 0)
            {
                return true;
            }

            for (int i = 0, imax = UICamera.activeTouches.Count; i < imax; ++i)
            {
                UICamera.MouseOrTouch touch = UICamera.activeTouches[i];
                if (touch.pressed != null &&
                    touch.pressed != UICamera.fallThrough &&
                    NGUITools.FindInParents<UIRoot>(touch.pressed) != null &&
                    touch.pressed.name.CompareTo(BOX_COLLIDER_MOVE_AVATAR) == 0)
                {
                    return true;
                }
            }

            if (UICamera.GetMouse(0) != null &&
                    UICamera.GetMouse(0).current != null &&
                    UICamera.GetMouse(0).current.name.CompareTo(BOX_COLLIDER_MOVE_AVATAR) == 0)
            {
                return true;
            }
        }
        return false;
    }
}
