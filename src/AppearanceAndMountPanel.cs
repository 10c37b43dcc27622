/*
 * Drives a two-page panel where the appearance page and the mount page are shown one at a time.
 * Awake caches the tab buttons and both sub-pages and registers handlers on the GameWorld event
 * dispatcher; OnDestroy unregisters that same set. m_nPageState records which page is active, and
 * the UpdateUIPanel handler reads it to decide which 3D model to bring back. Each page switch
 * toggles the two sub-page objects, hides the other page's model and shows this page's model. A
 * mount query reply also switches to the mount page. Disabling the panel dispatches events that
 * hide both scene models.
 */
using UnityEngine;

public class AppearanceAndMountPanel : MonoBehaviour {

    // UI控件
    private ExButton m_btnAppearance = null;    // 外观按钮
    private ExButton m_btnMount = null;         // 坐骑按钮
    /// <summary>
    /// Stays NONE until the panel's load-complete event arrives. OnUpdateUI treats any value other
    /// than PAGE_STATE_1, NONE included, as the mount page.
    /// </summary>
    private PAGE_STATE m_nPageState = PAGE_STATE.PAGE_STATE_NONE;       // 当前界面状态

    private AppearanceAndMountPanelSubAppearance m_appearancePanel = null;      // 外观页面
    private AppearanceAndMountPanelSubMount m_mountPanel = null;            // 坐骑页面

    private enum PAGE_STATE
    {
        PAGE_STATE_NONE,
        PAGE_STATE_1,
        PAGE_STATE_2
    }

    // Lift
    private void Awake()
    {
        m_btnAppearance = transform.FindChild("MainPanel/ButtonList/btnAppearance").GetComponent<ExButton>();
        m_btnAppearance.onClick.Add(new EventDelegate(OnBtnAppearanceClick));
        m_btnMount = transform.FindChild("MainPanel/ButtonList/btnMount").GetComponent<ExButton>();
        m_btnMount.onClick.Add(new EventDelegate(OnBtnMountClick));
        // The mount tab button starts hidden. The mount page can still open through the
        // strMountQuery reply, which calls ChangeStateMount.
        Utils.SetActiveSafety<ExButton>(m_btnMount, false);

        m_appearancePanel = transform.FindChild("MainPanel/AppearancePanel").GetComponent<AppearanceAndMountPanelSubAppearance>();
        m_mountPanel = transform.FindChild("MainPanel/MountPanel").GetComponent<AppearanceAndMountPanelSubMount>();

        // 注册事件
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
		// Each event registered here is unregistered in OnDestroy with the same handler. When
		// adding an event, keep both lists in step.
		EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("strMountQuery", OnMountQueryComplete);
        EventDispatcher.GameWorld.Regist("strMountSetState", OnMountSetComplete);
        EventDispatcher.GameWorld.Regist("strMountRefreshAppearance", OnRefreshAppearanceData);
        EventDispatcher.GameWorld.Regist("strMountSetDot", OnSetDotEvent);
       
    }

    // OnDestroy
    private void OnDestroy()
    {
        // 解除事件
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("strMountQuery", OnMountQueryComplete);
        EventDispatcher.GameWorld.UnRegist("strMountSetState", OnMountSetComplete);
        EventDispatcher.GameWorld.UnRegist("strMountRefreshAppearance", OnRefreshAppearanceData);
        EventDispatcher.GameWorld.UnRegist("strMountSetDot", OnSetDotEvent);

    }

    // OnDisable
    private void OnDisable()
    {
        // 隐藏场景对象
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle");
        // Both hide events fire whichever page was showing, so no role or mount model is left in
        // the scene after the panel is deactivated.
        EventDispatcher.GameWorld.DispatchEvent("hide_role_mount_model");
    }

    #region Common Event
	/// <summary>
	/// UI初始化完成
	/// </summary>
	/// <param name="objs">Objects.[0]:(int)id Panel</param>
	/// <returns></returns>
	private object OnLoadUIComplete(params object[] objs)
	{   
		// These dispatcher events carry the target panel id as parameter 0. Only this panel's id
		// is acted on, and every other id falls through and returns null.
		int nID = EventDispatcher.GetParamValue<int>(0, objs);

		switch(nID)
		{
			case CUIIDDefine.UI_APPEARANCE_AND_MOUNT_PANEL:
            {
                // On first load the panel opens on the appearance page. That page is activated
                // before SetPanelData fills it.
                Utils.SetActiveSafety(m_appearancePanel.gameObject, true);
                Utils.SetActiveSafety(m_mountPanel.gameObject, false);

                m_nPageState = PAGE_STATE.PAGE_STATE_1;
                m_appearancePanel.SetPanelData();
            }
			break;
		}

		return null;
	}

    /// <summary>
    /// 打开界面用角色动画替代人
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnShowUIEvent(params object[] objs)
    {
        int nID = EventDispatcher.GetParamValue<int>(0, objs);

        if (nID == CUIIDDefine.UI_APPEARANCE_AND_MOUNT_PANEL)
        {
            // The role model is shown here whatever m_nPageState holds. This call passes true,
            // while the tab switch in ChangeStateAppearance passes false.
            m_mountPanel.HideMountModel();
            m_appearancePanel.ShowRoleModel(true);
        }

        return null;
    }

    /// <summary>
    /// UI改变
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnUpdateUI(params object[] objs)
    {
        int nID = EventDispatcher.GetParamValue<int>(0, objs);

        if (nID == CUIIDDefine.UI_APPEARANCE_AND_MOUNT_PANEL)
        {
            // m_nPageState is set whenever a page is shown; PAGE_STATE_1 is the appearance page and
            // PAGE_STATE_2 is the mount page.
            if (m_nPageState == PAGE_STATE.PAGE_STATE_1)
            {
                m_mountPanel.HideMountModel();
                m_appearancePanel.ShowRoleModel(true);
            }
            else
            {
                m_appearancePanel.HideRoleModel();
                // The mount model needs the controlled role's mountID, so with no controlled role
                // the mount page shows no model.
                if (null != CSocialRole.controlRole)
                {
                    m_mountPanel.ShowMountModel(CSocialRole.controlRole.mountID);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 坐骑红点事件
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnSetDotEvent(params object[] objs)
    {
        // The red-dot flag is cleared only while the mount page is active. A dot event that
        // arrives while the appearance page is showing leaves the flag as it is.
        if (null != m_mountPanel && m_mountPanel.gameObject.activeSelf)
        {
            CData.mount.IsShowRedDot = false;
        }

        return null;
    }

    /// <summary>
    /// 查询坐骑回复事件
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnMountQueryComplete(params object[] objs)
    {
        // A mount query reply opens the mount page the same way a tab click does, but it leaves
        // IsShowRedDot unchanged.
        ChangeStateMount();

        return null;
    }

    /// <summary>
    /// 设置坐骑回复事件
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnMountSetComplete(params object[] objs)
    {
        // Parameter 0 is the operation type. A value of 0 shows the unload tip, and any other
        // value shows the load tip.
        int nType = EventDispatcher.GetParamValue<int>(0, objs);
        if (nType == 0)
        {
            CUIPanelContral.ShowTipByKey("str_mount_unload_success");
        }
        else
        {
            CUIPanelContral.ShowTipByKey("str_mount_load_success");
        }
       
        return null;
    }

    /// <summary>
    /// 刷新外观数据事件
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnRefreshAppearanceData(params object[] objs)
    {
        // Only the appearance page's name and button state are refreshed, even when the mount page
        // is the one showing.
        m_appearancePanel.SetRoleNameAndBtnStatus();

        return null;
    }
    #endregion

    // 点击外观按钮
    private void OnBtnAppearanceClick()
    {
        ChangeStateAppearance();
    }

    // 点击坐骑按钮
    private void OnBtnMountClick()
    {
        ChangeStateMount();
        // The red dot is cleared after the switch, once the mount page has been activated and
        // filled.
        CData.mount.IsShowRedDot = false;
    }

    // 切换到外观页面
    private void ChangeStateAppearance()
    {
        // The state is recorded first, so later UpdateUIPanel events bring back the role model
        // rather than the mount model.
        m_nPageState = PAGE_STATE.PAGE_STATE_1;

        Utils.SetActiveSafety(m_appearancePanel.gameObject, true);
        Utils.SetActiveSafety(m_mountPanel.gameObject, false);
        
        m_mountPanel.HideMountModel();
        m_appearancePanel.ShowRoleModel(false);
        // The mount effect is switched off on leaving the mount page. ChangeStateMount does not
        // switch it back on.
        m_mountPanel.SetEffect(false);
    }

    // 切换到坐骑页面
    private void ChangeStateMount()
    {
        m_nPageState = PAGE_STATE.PAGE_STATE_2;
        Utils.SetActiveSafety(m_appearancePanel.gameObject, false);
        Utils.SetActiveSafety(m_mountPanel.gameObject, true);

        m_appearancePanel.HideRoleModel();
        // The mount page is filled after it is activated, and before its model is shown for the
        // controlled role.
        m_mountPanel.SetPanelInfoData();
        if (null != CSocialRole.controlRole)
        {
            m_mountPanel.ShowMountModel(CSocialRole.controlRole.mountID);
        }
    }
}
