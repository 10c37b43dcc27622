/*
 * Runs the panel where a player browses, searches, applies to, leaves an application for, or
 * creates a legion (军团), using the global event bus. Awake caches child widgets and registers
 * server-reply handlers, and OnDestroy unregisters them. A LoadUIComplete event for this panel's
 * ID triggers the list query, and each list reply rebuilds a pool of row cells in UpdateDisplay.
 * Choosing a row fills the info area and writes CGlobalData.nowSelectCorpID, which the join and
 * cancel buttons read. CGlobalData.nowCorpJoinPanelOpenModel decides which action buttons appear.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 军团加入界面，包括军团列表、搜索、申请加入与创建
/// </summary>
public class CorpJoinPanel : MonoBehaviour
{
    /// <summary>
    /// Full-screen backdrop; clicking it closes the panel, the same as btnClose.
    /// </summary>
    GameObject goMask;                                                  //遮罩
    GameObject goPanel;

    ExButton btnClose;

    /// <summary>
    /// Parent of every cloned row cell; it is reset and nudged on each rebuild.
    /// </summary>
    UIScrollView scrollView;                                              //table控件
    /// <summary>
    /// Hidden template row that is only cloned; its localPosition is the layout origin of the first
    /// row.
    /// </summary>
    GameObject goCorpCell;

    UIInput txtSearch;
    ExButton btnSearch;                                                   //搜索按钮


    UIScrollView descScrollView;
    UILabel txtCorpNotice;
    GameObject goMinLevel;
    UILabel txtMinLevel;
    GameObject goMinForce;
    UILabel txtMinForce;

    ExButton btnFastJoin;                                                 //加入
    ExButton btnJoin;                                                 //加入
    ExButton btnCancelJoin;
    ExButton btnCreate;


    /// <summary>
    /// Pool of row cells reused across refreshes; it only grows, and surplus cells are hidden
    /// instead of destroyed.
    /// </summary>
    private List<CorpListItemCell> corpList = new List<CorpListItemCell>();                 
    /// <summary>
    /// Currently highlighted row, or null; onApplyJoinSuccess and onCancelApplyJoinSuccess read it,
    /// and UpdateDisplay uses it to keep the selection across rebuilds.
    /// </summary>
    CorpListItemCell selectCell;

    int nHeight = 45;   //每个滚动条高度
    /// <summary>
    /// nowIndex, xNow and yNow are layout cursors that ResetDisplayObject resets and GetCell
    /// advances one row at a time.
    /// </summary>
    int nowIndex;   //当前滚动条的序号
    int xNow;   //当前滚动条x
    int yNow;   //当前滚动条y

    /// <summary>
    /// Looks up widgets by fixed hierarchy paths, so renaming a child in the prefab breaks the
    /// lookup.
    /// </summary>
    private void Awake()
    {
        goMask = transform.FindChild("sprMask").gameObject;
        UIEventListener.Get(goMask).onClick = OnClickMaskEvent;
        goPanel = transform.FindChild("PanelMain").gameObject;

        btnClose = goPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        UIEventListener.Get(btnClose.gameObject).onClick = OnClickMaskEvent;

        scrollView = goPanel.transform.FindChild("CorpList/ListScrollView").GetComponent<UIScrollView>();
        goCorpCell = scrollView.transform.FindChild("CorpItemCell").gameObject;
        goCorpCell.SetActive(false);


        txtSearch = goPanel.transform.FindChild("CorpList/sprInput/KeyInput").GetComponent<UIInput>();
        btnSearch = goPanel.transform.FindChild("CorpList/sprInput/btnSearch").GetComponent<ExButton>();
        btnSearch.onClick.Add(new EventDelegate(onBtnSearchClick));


        descScrollView = goPanel.transform.FindChild("CorpInfo/Scroll View").GetComponent<UIScrollView>();
        txtCorpNotice = descScrollView.transform.FindChild("txtNotice").GetComponent<UILabel>();
        goMinLevel = goPanel.transform.FindChild("CorpInfo/txtMinLevel").gameObject;
        goMinForce = goPanel.transform.FindChild("CorpInfo/txtMinForce").gameObject;
        txtMinLevel = goPanel.transform.FindChild("CorpInfo/txtMinLevel/value").GetComponent<UILabel>();
        txtMinForce = goPanel.transform.FindChild("CorpInfo/txtMinForce/value").GetComponent<UILabel>();


        btnFastJoin = goPanel.transform.FindChild("CorpInfo/ActionButton/btnJoinOneKey").GetComponent<ExButton>();
        btnFastJoin.onClick.Add(new EventDelegate(onBtnFastJoinClick));

        btnJoin = goPanel.transform.FindChild("CorpInfo/ActionButton/btnJoin").GetComponent<ExButton>();
        btnJoin.onClick.Add(new EventDelegate(onBtnJoinClick));

        btnCancelJoin = goPanel.transform.FindChild("CorpInfo/ActionButton/btnCancelJoin").GetComponent<ExButton>();
        btnCancelJoin.onClick.Add(new EventDelegate(onBtnCancelJoinClick));
        // Cancel stays hidden until a selected legion reports isApplyFlag while the open mode is
        // 1.
        btnCancelJoin.gameObject.SetActive(false);

        btnCreate = goPanel.transform.FindChild("CorpInfo/ActionButton/btnCreate").GetComponent<ExButton>();
        btnCreate.onClick.Add(new EventDelegate(onBtnCreateClick));

        // The requirement rows stay hidden until ChangeSelectItem has data to show.
        goMinForce.SetActive(false);
        goMinLevel.SetActive(false);


        //注册事件
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        //军团列表获取成功
        EventDispatcher.GameWorld.Regist("strCorpQueryListSuccess", onQueryListSuccess);

        //加入成功
        EventDispatcher.GameWorld.Regist("strCorpApplyVerifyPassToTarget", onJoinSuccess);
        // An approved application and a successful one-key join share one handler that moves to
        // the legion main panel.
        EventDispatcher.GameWorld.Regist("strCorpApplyJoinOneKey", onJoinSuccess);


        //验证没通过
        EventDispatcher.GameWorld.Regist("strCorpApplyVerifyRefuseToTarget", onJoinErrorVerify);
        //一键加入找不到
        EventDispatcher.GameWorld.Regist("strCorpApplyJoinOneKeyFail", onJoinErrorOneKeyFail);


        //申请加入
        EventDispatcher.GameWorld.Regist("strCorpApplyJoin", onApplyJoinSuccess);
        //取消申请加入
        EventDispatcher.GameWorld.Regist("strCorpCancelJoin", onCancelApplyJoinSuccess);

        //创建成功
        EventDispatcher.GameWorld.Regist("strCorpCreateSuccess", onCreateSuccess);
    }

    /// <summary>
    /// Each Regist in Awake needs a matching UnRegist here, or the bus keeps calling handlers on a
    /// destroyed panel.
    /// </summary>
    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpQueryListSuccess", onQueryListSuccess);

        EventDispatcher.GameWorld.UnRegist("strCorpApplyVerifyPassToTarget", onJoinSuccess);
        EventDispatcher.GameWorld.UnRegist("strCorpApplyJoinOneKey", onJoinSuccess);

        EventDispatcher.GameWorld.UnRegist("strCorpApplyVerifyRefuseToTarget", onJoinErrorVerify);
        EventDispatcher.GameWorld.UnRegist("strCorpApplyJoinOneKeyFail", onJoinErrorOneKeyFail);

        EventDispatcher.GameWorld.UnRegist("strCorpApplyJoin", onApplyJoinSuccess);
        EventDispatcher.GameWorld.UnRegist("strCorpCancelJoin", onCancelApplyJoinSuccess);

        EventDispatcher.GameWorld.UnRegist("strCorpCreateSuccess", onCreateSuccess);
    }

    //--------------------------------------------


    void OnClickMaskEvent(GameObject go) { OnDestroyPanel(); }

    //关闭面板
    void OnDestroyPanel()
    {
        // Both the mask and the close button end up here.
        CUIManager.singleton.DestroyUI(this.gameObject, false);
    }

    /// <summary>
    /// Closes this panel before jumping, so the join panel does not remain under the next panel.
    /// </summary>
    void OpenCorpMainPanel()
    {
        CUIManager.singleton.DestroyUI(this.gameObject, false);
        Utils.JumpPanel(206, 0);
    }





    //------------网络信息回包-----------------
    //界面加载完成
    object OnLoadUICompleteEvent(params object[] objs)
    {
        // LoadUIComplete is broadcast for every UI, so the first parameter is compared with this
        // panel's ID before querying.
        int nId = EventDispatcher.GetParamValue<int>(0, objs);
        if (nId == CUIIDDefine.UI_CORP_JOIN_PANEL)
        {
            InitScreen();

            // In open mode 2 all four action buttons are hidden, so the panel only lists and shows
            // legion info.
            if(CGlobalData.nowCorpJoinPanelOpenModel== 2)
            {
                //相当于创建军团状态
                btnFastJoin.gameObject.SetActive(false);
                btnJoin.gameObject.SetActive(false);
                btnCancelJoin.gameObject.SetActive(false);
                btnCreate.gameObject.SetActive(false);

            }
        }

        return null;
    }

    //获取列表成功
    object onQueryListSuccess(params object[] objs)
    {
        // The list lives in CData.corps, so this reply carries nothing the handler needs and it
        // just redraws.
        UpdateDisplay();
        return null;
    }


    //加入成功
    object onJoinSuccess(params object[] objs)
    {

        OpenCorpMainPanel();
        return null;
    }

    //审核失败
    object onJoinErrorVerify(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("corp_apply_join_verify");
        return null;
    }
    //一件加入回来为0
    object onJoinErrorOneKeyFail(params object[] objs)
    {
     
        CUIPanelContral.ShowTipByKey("corp_apply_one_key_fail");
        return null;
    }



    //申请加入成功
    object onApplyJoinSuccess(params object[] objs)
    {

        // The tip appears only when the selected legion's nJointType is 2; other join types redraw
        // without it.
        if (selectCell != null)
        {
            if (selectCell.data != null)
            {
                if (selectCell.data.nJointType == 2)
                {
                    //提示：申请成功，请耐心等候军团验证！
                    CUIPanelContral.ShowTipByKey("corp_join_tip_apply_success");
                }
            }
        }

        UpdateDisplay();
        return null;
    }

    //取消申请成功
    object onCancelApplyJoinSuccess(params object[] objs)
    {
        if (selectCell != null)
        {
            if (selectCell.data != null)
            {
                if (selectCell.data.nJointType == 2)
                {
                    //申请已取消。
                    CUIPanelContral.ShowTipByKey("corp_join_tip_apply_fail");
                }
            }
        }

        UpdateDisplay();
        return null;
    }

    //创建成功

    object onCreateSuccess(params object[] objs)
    {

        OpenCorpMainPanel();

        return null;
    }

    //-----------------------------------------



    //主动请求信息
    void InitScreen()
    {
        //请求列表
        CData.corps.QueryCorps();
    }



    /// <summary>
    /// Rebuilds rows from CData.corps.GetAllCorps() and keeps the selection by legion ID: the old
    /// cell's data is saved, selectCell is cleared, and the row whose nCorpID matches is selected
    /// again. If no ID matches, or nothing was selected, the first row is chosen. An empty list
    /// leaves nothing selected.
    /// </summary>
    public void UpdateDisplay()
    {
        CCorpsUnitData nowCorpUnitData=null;
        if(selectCell!=null)
        {
            nowCorpUnitData = selectCell.data;
            // Clearing it here stops ChangeSelectItem from un-highlighting a pooled cell that is
            // about to hold other data.
            selectCell = null;
        }
      
        // Must run before GetCell so the cursor restarts at index 0 and the template's position.
        ResetDisplayObject();
        List<CCorpsUnitData> corpsList = CData.corps.GetAllCorps();
        for (int i = 0; i < corpsList.Count; i++)
        {
            CorpListItemCell cItem = GetCell();
            cItem.data = corpsList[i];
            cItem.index = i;

            if (nowCorpUnitData!=null&& corpsList[i].nCorpID== nowCorpUnitData.nCorpID)
            {
                ChangeSelectItem(cItem);
            }
        }

        if(selectCell==null&& corpsList.Count>0)
        {
            ChangeSelectItem(corpList[0]);
        }

    }



    /// <summary>
    /// Moves the cursor back to the template position, hides and repositions every pooled cell, and
    /// hides Cancel until a selection sets it again.
    /// </summary>
    private void ResetDisplayObject()
    {
        Vector3 vect3 = goCorpCell.transform.localPosition;
        xNow = (int)vect3.x;
        yNow = (int)vect3.y;
        nowIndex = 0;
        if (scrollView != null)
        {
            scrollView.ResetPosition();
            // The small upward shift keeps the first row from touching the top edge after the
            // reset.
            scrollView.MoveRelative(new Vector3(0, 10, 0));//让第一个不贴在上边
        }

        for (int i = 0; i < corpList.Count; i++)
        {
            corpList[i].gameObject.SetActive(false);
            corpList[i].transform.localPosition = vect3;
        }

        btnCancelJoin.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hands out the next pooled cell, cloning the template only when the pool is used up. Each
    /// call places the cell at the cursor and moves yNow down one row. For example, with the
    /// template at y=100, rows land at 100, 55 and 10.
    /// </summary>
    private CorpListItemCell GetCell()
    {
        CorpListItemCell cell;

        if (corpList.Count > nowIndex)
        {
            cell = corpList[nowIndex];
        }
        else
        {
            // The click handler is attached only once, when the cell is created, because pooled
            // cells keep it.
            cell = NGUITools.AddChild(scrollView.gameObject, goCorpCell).GetComponent<CorpListItemCell>();
            UIEventListener.Get(cell.gameObject).onClick = onClickCorpItemEvent;
            corpList.Add(cell);
        }

        nowIndex++;
        if (cell != null)
        {
            cell.transform.localPosition = new Vector3(xNow, yNow, 0);
            cell.gameObject.SetActive(true);
            yNow -= nHeight;
        }

        return cell;
    }

    private void onClickCorpItemEvent(GameObject go)
    {
        CorpListItemCell cItem = go.GetComponent<CorpListItemCell>();
        if (cItem != null)
        {
            ChangeSelectItem(cItem);
        }
    }

    /// <summary>
    /// Moves the highlight to cItem, records its legion ID globally, and fills the notice and
    /// requirement labels.
    /// </summary>
    void ChangeSelectItem(CorpListItemCell cItem)
    {

        if (selectCell != null)
        {
            //之前选中的去掉
            selectCell.isSelect = false;
        }

        selectCell = cItem;
        selectCell.isSelect = true;

        btnCancelJoin.gameObject.SetActive(false);

        //显示内容
        CCorpsUnitData cData = selectCell.data;
        if (cData != null)
        {

            // onBtnJoinClick and onBtnCancelJoinClick act on this global ID, not on selectCell.
            CGlobalData.nowSelectCorpID = cData.nCorpID;
            goMinLevel.SetActive(true);
            goMinForce.SetActive(true);

            txtCorpNotice.text = cData.strNotice;
            // A value of 0 shows the "no limit" string; for example, nMinLevel 30 is formatted
            // with comm_level_ex_cn and nMinForce 5000 is shown as "5000".
            txtMinLevel.text = cData.nMinLevel == 0 ? CConfig.CString.GetStr("corp_join_not_limit") : CConfig.CString.FormatStr("comm_level_ex_cn", cData.nMinLevel);
            txtMinForce.text = cData.nMinForce == 0 ? CConfig.CString.GetStr("corp_join_not_limit") : cData.nMinForce.ToString();

            //只有正常状态打开需要判断是否已经申请
            if (CGlobalData.nowCorpJoinPanelOpenModel== 1) 
            { 
                // Join and Cancel are exclusive: a legion already applied to shows only Cancel.
                btnCancelJoin.gameObject.SetActive(cData.isApplyFlag);
                btnJoin.gameObject.SetActive(!cData.isApplyFlag);
            }
         



        }


    }


    void onBtnSearchClick()
    {
        // The trimmed key is also stored in CGlobalData.strCorpSearchKey, and the search result
        // comes back through the list-success event.
        string strKey = txtSearch.value.Trim();
        CGlobalData.strCorpSearchKey = strKey;
        CData.corps.SearchCorps(strKey);
    }

    void onBtnFastJoinClick()
    {

        // CheckTimeOut guards fast join, apply and create, so a player who recently quit cannot
        // rejoin or create during the cooldown.
        if (!CheckTimeOut())
        {
            CUIPanelContral.ShowTipByKey("corp_delay_time_out_join");
            return;
        }

        CData.corps.JoinCorpOneKey();

        // Greys out the button for 3 seconds to block repeat requests; Invoke calls onWaitFastJoin
        // by its string name, so renaming that method stops the re-enable.
        btnFastJoin.isGrayModel = true;
        btnFastJoin.isEnabled = false;
        Invoke("onWaitFastJoin", 3);

    }

    void onWaitFastJoin()
    {
        btnFastJoin.isGrayModel = false;
        btnFastJoin.isEnabled = true;
    }


    void onBtnJoinClick()
    {
        if (!CheckTimeOut())
        {
            CUIPanelContral.ShowTipByKey("corp_delay_time_out_join");
            return;
        }


        // An ID of 0 or less means no legion has been selected.
        if (CGlobalData.nowSelectCorpID > 0)
        {
            // Looks the legion up again by ID so the checks use the data stored in CData.corps.
            CCorpsUnitData cData = CData.corps.GetCorpInfoByID(CGlobalData.nowSelectCorpID);
            if (cData != null)
            {
                //判断
                if (CData.playerInfo.nLev < cData.nMinLevel)
                {
                    // The required value is passed to the tip so the message can show it.
                    CUIPanelContral.ShowTipByKey("corp_join_level_not_enough", cData.nMinLevel);
                    return;
                }

                if (CData.role.saveTotalForce < cData.nMinForce)
                {
                    CUIPanelContral.ShowTipByKey("corp_join_force_not_enough", cData.nMinForce);
                    return;
                }


                // The capacity grows with legion level; for example, a base of 20 plus 5 per level
                // gives 20 + 3*5 = 35 at level 3.
                int nNowMaxMember = CConfig.Config.corpBaseMemberLimit + cData.nLevel * CConfig.Config.corpLevelAddMembers;
               
                // A legion with exactly the cap (35 of 35) counts as full.
                if (cData.nMemberNum >= nNowMaxMember)
                {
                    //提示人满
                    CUIPanelContral.ShowTipByKey("corp_join_member_not_enough");
                    return;
                }

                // The reply comes back as strCorpApplyJoin, or as an approve or refuse event when
                // the application is verified.
                CData.corps.ApplyJoinCorp(CGlobalData.nowSelectCorpID);
            }
        }
    }

    /// <summary>
    /// Returns true only when strictly more than corpQuitDelayTime seconds have passed since
    /// nCorpQuitTime. For example, with quit time 1000 and a delay of 3600, time 4600 gives a
    /// difference of 3600, which returns false, and 4601 returns true.
    /// </summary>
    bool CheckTimeOut()
    {
        int timestamp = Utils.GetServerTimeStamp();
        int delayTime = timestamp - CData.corps.nCorpQuitTime;

        if (delayTime > CConfig.Config.corpQuitDelayTime)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// The reply strCorpCancelJoin redraws the list, and the redraw switches the buttons back to
    /// Join.
    /// </summary>
    void onBtnCancelJoinClick()
    {
        if (CGlobalData.nowSelectCorpID > 0)
        {
            CData.corps.CancelApplyJoin(CGlobalData.nowSelectCorpID);
        }
    }


    /// <summary>
    /// Opens the separate create panel, and its success event (strCorpCreateSuccess) moves to the
    /// main panel through onCreateSuccess.
    /// </summary>
    void onBtnCreateClick()
    {
        if (!CheckTimeOut())
        {
            CUIPanelContral.ShowTipByKey("corp_delay_time_out_create");
            return;
        }

        CUIPanelContral.ShowCorpCreatePanel();
    }






}
