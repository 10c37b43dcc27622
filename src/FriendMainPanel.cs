/*
 * Main friend panel that coordinates three sub-panels, for adding friends, chat and the friend
 * list, through global GameWorld events. Awake caches the sub-panels, hides the add and chat
 * panels, makes a click on the background mask close the panel, and registers handlers that
 * OnDestroy unregisters. Once its UI finishes loading, it requests the relation, friend-apply and
 * black lists. Showing the panel refreshes the list. Relation events refresh the list or hide the
 * chat panel.
 */
using UnityEngine;

/// <summary>
/// 好友主面板
/// </summary>
public class FriendMainPanel : MonoBehaviour
{
    #region 自变量
    //遮罩
    private GameObject goBGMask;
    //添加好友面板
    private FriendSubAddPanel subAddPanel;
    //聊天面板
    private FriendSubChatPanel subChatPanel;
    //好友列表
    private FriendSubListPanel subListPanel;
    //是否显示添加好友面板
    private bool m_isShowSearchFriendPanel;
    #endregion

    #region 初始化
    private void Awake()
    {
        goBGMask = transform.FindChild("sprMask").gameObject;
        // Assigned with =, which replaces any earlier onClick handler on the mask.
        UIEventListener.Get(goBGMask).onClick = OnClickMaskEvent;

        subAddPanel = transform.FindChild("AddFriendPanel").GetComponent<FriendSubAddPanel>();
        subChatPanel = transform.FindChild("Anchor-Left/FriendTalk").GetComponent<FriendSubChatPanel>();
        subListPanel = transform.FindChild("Anchor-Left/FriendList").GetComponent<FriendSubListPanel>();
        subAddPanel.gameObject.SetActive(false);
        subChatPanel.gameObject.SetActive(false);

        // Each Regist here has a matching UnRegist in OnDestroy with the same name and handler;
        // keep the two lists in step.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);

        EventDispatcher.GameWorld.Regist("strShowFrinedChatPanel", onShowFriendChatPanel);
        EventDispatcher.GameWorld.Regist("strHiddenFrinedChatPanel", onHiddenFriendChatPanel);
        EventDispatcher.GameWorld.Regist("strShowFriendSearchList", onShowFriendSearchPanel);
        EventDispatcher.GameWorld.Regist("actUserRelationAddFriend", onAddFriendSuccessSuccess);
        EventDispatcher.GameWorld.Regist("actUserRelationDelFriend", onDelFriendSuccessSuccess);
        EventDispatcher.GameWorld.Regist("actChatUserNotExist", onFriendOffLineEvent);
        EventDispatcher.GameWorld.Regist("actUserRelationListQuery", onSyncFriendListEvent);
        EventDispatcher.GameWorld.Regist("strActQueryFriendApplyList", onApplyFriendList);
    }
    #endregion
    #region 注销事件
    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);

        EventDispatcher.GameWorld.UnRegist("strShowFrinedChatPanel", onShowFriendChatPanel);
        EventDispatcher.GameWorld.UnRegist("strHiddenFrinedChatPanel", onHiddenFriendChatPanel);
        EventDispatcher.GameWorld.UnRegist("strShowFriendSearchList", onShowFriendSearchPanel);
        EventDispatcher.GameWorld.UnRegist("actUserRelationAddFriend", onAddFriendSuccessSuccess);
        EventDispatcher.GameWorld.UnRegist("actUserRelationDelFriend", onDelFriendSuccessSuccess);
        EventDispatcher.GameWorld.UnRegist("actChatUserNotExist", onFriendOffLineEvent);
        EventDispatcher.GameWorld.UnRegist("actUserRelationListQuery", onSyncFriendListEvent);
        EventDispatcher.GameWorld.UnRegist("strActQueryFriendApplyList", onApplyFriendList);
    }
    #endregion
    //处理UI资源加载完成事件(主函数调用)
    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int UIID = EventDispatcher.GetParamValue<int>(0, objs);
        // These events are global, so each handler checks the UI id and ignores events for other
        // panels.
        if (UIID == (int)UI_Index.UI_Index_FriendMain)
        {
            CData.userRelation.GetUserRelationList();
            CData.userRelation.QueryFriendApplyList();
            CData.userRelation.GetBlackRelationList();
        }
        return null;
    }
    //刷新UI事件
    private object OnUpdateUI(params object[] objs)
    {
        int UIID = EventDispatcher.GetParamValue<int>(0, objs);
        if (UIID == (int)UI_Index.UI_Index_FriendMain)
        {
            if (m_isShowSearchFriendPanel)
            {
                subAddPanel.Show();
            }
            // Cleared on every update of this panel, whether or not it was set.
            m_isShowSearchFriendPanel = false;
        }
        return null;
    }

    //处理UI显示事件（主函数调用）
    private object OnShowUIEvent(params object[] objs)
    {
        int UIID = EventDispatcher.GetParamValue<int>(0, objs);
        if (UIID == (int)UI_Index.UI_Index_FriendMain)
        {
            UpdateFriends();
        }
        return null;
    }

    

    //点击面板背景关闭
    private void OnClickMaskEvent(GameObject go)
    {
        OnDestroyPanel();
    }

    //销毁面板
    private void OnDestroyPanel()
    {
        // The panel is destroyed first, and then the close event is sent to listeners.
        CUIManager.singleton.DestroyUI(this.gameObject);
        EventDispatcher.GameWorld.DispatchEvent("strCloseFriendMainPanle");
    }

    //更新好友列表显示
    private void UpdateFriends()
    {
        subListPanel.UpdateUI();
    }
    #region 聊天事件
    //显示聊天面板
    private object onShowFriendChatPanel(params object[] objs)
    {
        long id =EventDispatcher.GetParamValue<long>(0,objs);
        // A chat opens only for a positive id that is in the friend list; any other id is ignored.
        if (id > 0)
        {
            if (CData.userRelation.isFriendByID(id))
            {
                subChatPanel.Show(id);
            }
        }

        return null;
    }
    //隐藏聊天面板
    private object onHiddenFriendChatPanel(params object[] objs)
    {
        if (subChatPanel.gameObject.activeSelf)
        {
            subChatPanel.Hidden();
        }
        return null;
    }

    //显示查找好友面板
    private object onShowFriendSearchPanel(params object[] objs)
    {
        subAddPanel.Show();
        return null;
    }
    //添加好友成功
    private object onAddFriendSuccessSuccess(params object[] objs)
    {
        subListPanel.UpdateDisplay();
        return null;
    }
    //删除好友成功
    private object onDelFriendSuccessSuccess (params object[] objs)
    {
        // Unlike onHiddenFriendChatPanel, this hides the chat panel without first checking whether
        // it is active.
        subChatPanel.Hidden();
        subListPanel.UpdateDisplay();

        return null;
    }
    private object onApplyFriendList(params object[] objs)
    {
        // Receiving the apply list also closes any open chat before refreshing the apply list
        // display.
        subChatPanel.Hidden();
        subListPanel.UpdateDisplayApplyList();
        return null;
    }
    //聊天失败 离线
    private object onFriendOffLineEvent(params object[] objs)
    {
        // Marks the open chat as offline, then requests the relation list again whether or not a
        // chat is open.
        if (subChatPanel.gameObject.activeSelf)
        {
            subChatPanel.SetStateOffline();
        }
        CData.userRelation.GetUserRelationList();
        return null;
    }

    
    private object onSyncFriendListEvent(params object[] objs)
    {
        subListPanel.UpdateDisplay();
        return null;
    }
    #endregion
}
