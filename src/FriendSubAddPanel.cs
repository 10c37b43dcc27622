/*
 * Runs a pop-up for finding users to befriend: it lists recommended users when opened and switches
 * to search results when a name query comes back. Show fills the list from cached recommendations,
 * or asks for them and waits for the "strActQueryRecommendSuccess" event to redraw. A search reply
 * stamps the shared CGlobalData.fLastSearchTime, drops users who are already friends and redraws,
 * and Update turns that stamp into a three-second countdown on the search button. Rows come from a
 * pool of cloned template cells that ResetDisplayObject rewinds and GetCell hands out top to
 * bottom. An add-friend reply removes that user from the search rows and falls back to
 * recommendations once none remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendSubAddPanel : MonoBehaviour
{
    private GameObject goMask = null;
    private GameObject goPanel = null;
    /// <summary>
    /// Template row, hidden in Awake. Every pooled cell is a clone of it, and its local position is
    /// where row layout starts.
    /// </summary>
    private GameObject goFriendCell = null;
    private UIScrollView scrollView = null;
    private UIInput txtInput = null;
    private ExButton btnSearch = null;

    private UILabel txtTitle = null;
    private UILabel txtDesc = null;

    private UILabel txtSearch = null;           //查找按钮的文本
    private GameObject goSearchMask = null;     //倒计时结束才能再次请求查找

    private ExButton btnClose = null;

    private List<FriendCell> cellList = new List<FriendCell>(); //推荐列表，缓存
    /// <summary>
    /// Holds only search hits that are not already friends, and is the source the rows are rebuilt
    /// from after each add-friend reply.
    /// </summary>
    private List<CUserRelationUnitData> searchList = new List<CUserRelationUnitData>(); //搜索列表，缓存

    /// <summary>
    /// nowIndex is the next pool slot GetCell hands out, and (xNow, yNow) is where that row goes.
    /// ResetDisplayObject sets all three back to their starting values.
    /// </summary>
    private int nowIndex = 0;
    /// <summary>
    /// Vertical step between rows. With the template at y = 0, the third row lands at y = -210.
    /// </summary>
    private int nHeight = 105;
    private int xNow = 0;
    private int yNow = 0;
    /// <summary>
    /// Finds child widgets by fixed paths, so renaming a node in the prefab makes the lookup fail.
    /// The three handlers registered here must be removed in OnDestroy under the same names.
    /// </summary>
    void Awake()
    {
        goPanel = transform.FindChild("PanelMain").gameObject;
        goMask = transform.FindChild("sprMask").gameObject;
        // Both the mask and the close button only hide the panel, and the cached lists are kept.
        UIEventListener.Get(goMask).onClick = OnClickMaskEvent;
        btnClose = goPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        UIEventListener.Get(btnClose.gameObject).onClick = OnClickMaskEvent;
        scrollView = goPanel.transform.FindChild("friendList/Scroll View").GetComponent<UIScrollView>();
        goFriendCell = scrollView.transform.FindChild("FriendCell").gameObject;
        goFriendCell.SetActive(false);

        txtInput = goPanel.transform.FindChild("TalkInput/Input").GetComponent<UIInput>();
        txtInput.value = string.Empty;
        btnSearch = goPanel.transform.FindChild("TalkInput/btnSearch").GetComponent<ExButton>();
        btnSearch.onClick.Add(new EventDelegate(onBtnSearchClick));
        txtSearch = btnSearch.transform.FindChild("Label").GetComponent<UILabel>();

        goSearchMask = btnSearch.transform.FindChild("SendMask").gameObject;
        goSearchMask.SetActive(false);

        txtTitle = goPanel.transform.FindChild("sprSubTitle/txtTitle").GetComponent<UILabel>();
        txtDesc = scrollView.transform.FindChild("txtDesc").GetComponent<UILabel>();
        txtDesc.gameObject.SetActive(false);

        EventDispatcher.GameWorld.Regist("actUserInfoQuery", onSearchSuccess);               //请求搜索返回
        EventDispatcher.GameWorld.Regist("actUserRelationAddFriend", onAddFriendSuccessSuccess); //添加好友返回
        EventDispatcher.GameWorld.Regist("strActQueryRecommendSuccess", onQueryRecommendSuccess); //请求推荐列表成功
    }
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("actUserInfoQuery", onSearchSuccess);               //请求搜索返回
        EventDispatcher.GameWorld.UnRegist("actUserRelationAddFriend", onAddFriendSuccessSuccess); //添加好友返回
        EventDispatcher.GameWorld.UnRegist("strActQueryRecommendSuccess", onQueryRecommendSuccess); //请求推荐列表成功
    }
    /// <summary>
    /// The cooldown reads the shared CGlobalData.fLastSearchTime, where zero means no cooldown. For
    /// example, with a search reply at 10.0s, at 11.2s the remaining 1.8s rounds up and the label
    /// shows 2. From 13.0s the label is restored and the stamp is cleared to zero.
    /// </summary>
    void Update()
    {
        bool isCDTime = false;  //查找按钮cd时间
        if (CGlobalData.fLastSearchTime > 0.0f)
        {
            if (Time.time - CGlobalData.fLastSearchTime < 3.0f)
            {
                int nTime = Mathf.CeilToInt(3.0f - (Time.time - CGlobalData.fLastSearchTime));
                if (nTime > 0)
                {
                    isCDTime = true;
                    txtSearch.text = CConfig.CString.FormatStr("friend_search_send_cd", nTime);
                    txtSearch.color = Color.gray;
                }
                else
                {
                    txtSearch.text = CConfig.CString.GetStr("friend_search_send");
                    txtSearch.color = Color.white;
                    isCDTime = false;
                }
            }
            else
            {
                txtSearch.text = CConfig.CString.GetStr("friend_search_send");
                CGlobalData.fLastSearchTime = 0f;
                isCDTime = false;
            }
        }
        else
        {
            isCDTime = false;
        }

        // The button is switched only when its gray state differs, so the same flags are not
        // rewritten every frame.
        if (isCDTime)
        {
            if(btnSearch.isGrayModel == false)
            {
                btnSearch.isGrayModel = true;
                btnSearch.isEnabled = false;
            }
        }
        else
        {
            if (btnSearch.isGrayModel == true)
            {
                btnSearch.isGrayModel = false;
                btnSearch.isEnabled = true;
            }
        }
    }

    /// <summary>
    /// Activates the panel before filling it. With no cached recommendations, the old rows stay on
    /// screen until the recommend reply arrives.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive(true);
        UpdateRecommendList();
    }

    /// <summary>
    /// Rebuilds the rows from cached recommendations, or else only sends a request.
    /// onQueryRecommendSuccess calls back here only when the cache is non-empty, so an empty reply
    /// does not start another request.
    /// </summary>
    void UpdateRecommendList()
    {
        List<CUserRelationUnitData> recommendList = CData.userRelation.GetRecommendUsers();
        if (recommendList.Count > 0)
        {
            ResetDisplayObject();
            for (int i = 0; i < recommendList.Count; i++)
            {
                FriendCell cell = GetCell();
                cell.SetData(recommendList[i]);
                cell.showAddButton = true;
            }

            txtTitle.text = CConfig.CString.GetStr("friend_title_recommend");
        }
        else
        {
            CData.userRelation.QueryRecommendUsers();
        }
    }

    /// <summary>
    /// Also hides the "no results" text, so reopening the panel does not show it from an earlier
    /// search.
    /// </summary>
    public void HiddenPanel()
    {
        txtDesc.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }

    void OnClickMaskEvent(GameObject obj)
    {
        HiddenPanel();
    }

    /// <summary>
    /// Empty input sends nothing. The cooldown is enforced only by Update disabling the button.
    /// </summary>
    void onBtnSearchClick()
    {
        if (txtInput.value.Length > 0)
        {
            CData.userRelation.QueryUserInfo(txtInput.value);
        }
    }

    /// <summary>
    /// The cooldown starts when the reply arrives, not on click. A null payload leaves the panel
    /// unchanged.
    /// </summary>
    object onSearchSuccess(params object[] objs)
    {
        Network.stUserRelationList rRelaionList = EventDispatcher.GetParamValue<Network.stUserRelationList>(0, objs);
        if (rRelaionList != null)
        {
            CGlobalData.fLastSearchTime = Time.time;

            txtTitle.text = CConfig.CString.GetStr("friend_title_search");
            searchList.Clear();
            // No hits shows the description text over an empty list. If every hit is already a
            // friend, the list also ends up empty but the text stays hidden.
            if (rRelaionList.userRelationList.Count == 0)
            {
                txtDesc.gameObject.SetActive(true);
            }
            else
            {
                txtDesc.gameObject.SetActive(false);
                for(int i = 0; i < rRelaionList.userRelationList.Count; i++)
                {
                    Network.stUserRelationInfo friend = rRelaionList.userRelationList[i];
                    if (friend != null)
                    {
                        if (CData.userRelation.CheckFriendByName(friend.strTargetUserName) == false)
                        { 
                            //已经添加到好友列表里面的人，在搜索列表，不提供添加功能
                            CUserRelationUnitData data = new CUserRelationUnitData();
                            data.ucRelationType = friend.ucRelationType;
                            data.strTargetUserName = friend.strTargetUserName;
                            data.targetUserID = friend.targetUserID;
                            data.nTargetUserFace = friend.nTargetUserFace;
                            data.nTargetUserLev = friend.nTargetUserLev;
                            data.nTargetUserVip = friend.nTargetUserVip;
                            data.ucOnline = friend.ucOnline;
                            searchList.Add(data);
                        }
                    }
                }
            }
            UpdateFriendList();
        }
        return null;
    }

    /// <summary>
    /// Draws rows from searchList alone, so the reset hides every recommendation row. The title is
    /// wrapped in a color code.
    /// </summary>
    void UpdateFriendList()
    {
        ResetDisplayObject();
        for (int i = 0; i < searchList.Count; i++)
        {
            FriendCell cell = GetCell();
            cell.SetData(searchList[i]);
            cell.showAddButton = true;
        }
        txtTitle.text = Utils.FormatString("[5fd1ff]", CConfig.CString.GetStr("friend_title_search"));
    }

    /// <summary>
    /// Removes the first search entry whose user ID matches the added user. While entries remain,
    /// the search view stays; otherwise, and also on a null payload, the view returns to
    /// recommendations, which may send a new request.
    /// </summary>
    object onAddFriendSuccessSuccess(params object[] objs)
    {
        Network.stUserRelationInfo friend = EventDispatcher.GetParamValue<Network.stUserRelationInfo>(0, objs);
        if (friend != null)
        {
            for(int i = 0; i < searchList.Count; i++)
            {
                if (searchList[i] != null && searchList[i].targetUserID == friend.targetUserID)
                {
                    searchList.RemoveAt(i);
                    break;
                }
            }
            if (searchList.Count > 0)
            {
                UpdateFriendList();
                return null;
            }
        }
        UpdateRecommendList();
        return null;
    }
    /// <summary>
    /// 接收到推荐列表
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    object onQueryRecommendSuccess(params object[] objs)
    {
        if (CData.userRelation.GetRecommendUsers().Count > 0)
        {
            UpdateRecommendList();
        }
        return null;
    }

    /// <summary>
    /// Hides every pooled cell, parks it at the template position and rewinds the cursor to the
    /// template's coordinates, cut to whole numbers. Cells are never destroyed, so the pool grows
    /// to the longest list shown.
    /// </summary>
    void ResetDisplayObject()
    {
        Vector3 masterPos = goFriendCell.transform.localPosition;
        xNow = (int)masterPos.x;
        yNow = (int)masterPos.y;
        nowIndex = 0;
        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
        for (int i = 0; i < cellList.Count; i++)
        {
            cellList[i].gameObject.SetActive(false);
            cellList[i].transform.localPosition = masterPos;
        }
    }

    /// <summary>
    /// Reuses the pooled cell at nowIndex or clones the template under the scroll view, then places
    /// it at the cursor and moves the cursor down by nHeight. For example, with the template at y =
    /// 0, three rows land at 0, -105 and -210.
    /// </summary>
    FriendCell GetCell()
    {
        FriendCell cell = null;
        if (cellList.Count > nowIndex)
        {
            cell = cellList[nowIndex];
        }
        else
        {
            // Only new clones get the click handler here; reused cells already have it.
            cell = NGUITools.AddChild(scrollView.gameObject, goFriendCell).GetComponent<FriendCell>();
            UIEventListener.Get(cell.gameObject).onClick = onClickCellEvent;
            cellList.Add(cell);
        }
        nowIndex++;
        if (cell != null)
        {
            cell.transform.localPosition = new Vector3(xNow, yNow, 0f);
            cell.gameObject.SetActive(true);

            yNow -= nHeight;
        }
        return cell;
    }

    /// <summary>
    /// Keeps a single selection: the flag is cleared on every pooled cell, hidden ones included,
    /// before the clicked cell is marked.
    /// </summary>
    void onClickCellEvent(GameObject go) {
        FriendCell clickCell = go.GetComponent<FriendCell>();
        if (clickCell != null) {
            for (int i = 0; i < cellList.Count; i++) {
                cellList[i].isSelect = false;
            }
            clickCell.isSelect = true;
        }
    }
}
