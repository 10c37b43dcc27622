using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives the title (peerage) main panel. It shows the title list, attribute, unlocked-function and
/// reward sub-lists, plus the current title's icon, stars and upgrade conditions. Awake builds the
/// widgets and registers load, show and update events. The first load of this panel also registers
/// the data and HUD listeners, redraws and queries peerage data. Later query results redraw without
/// resetting the list cache. The upgrade button plays a two-second effect, then sets global flags
/// and calls CheckFunTip. Return is blocked while the effect plays. OnDestroy syncs peerage info
/// and unregisters everything.
/// </summary>
public class TitleMainPanel : MonoBehaviour
{
    private TitleViewList m_subViewList;
    private ExButton m_btnTitleShop;

    private TitleAttribListObject m_subAttribList;
    private TitleFunOpenInfoList m_subFunOpenList;
    private TitleUpgradeAwardList m_subAwardList;

    private ExButton m_btnUpgrade;
    private ExButton m_btnPrivilege;
    private ExButton m_btnFindTitlePoint;
    private GameObject m_goPrivilegeFlag;
    private GameObject m_goCanUpgradeEffect;

    private UILabel m_labelCondition_1;
    private UILabel m_labelCondition_2;
    private UILabel m_labelTitlePoint;
    private UITexture m_imgTitlePointIcon;
    private UITexture m_imgTitleIcon;
    private UISprite m_sprTitleName;

    private GameObject m_goMaxSuccess;
    private GameObject m_goConditionFlag;
    private GameObject m_goUpgradeEffect;

    private List<UISprite> m_starList = new List<UISprite>();

    /// <summary>
    /// Set by RegListener, so the second group of listeners is added only on the first load of this
    /// panel.
    /// </summary>
    private bool m_bRegListener = false;
    /// <summary>
    /// Guards CreateUI so the widget lookup runs once, whether it is reached from Awake or from
    /// UpdateDisplay.
    /// </summary>
    private bool m_bCrateUI = false;

    /// <summary>
    /// Caches the title ID last drawn. Starting at -1 makes the first UpdateDisplay treat any real
    /// title as a change and load the icon and stars.
    /// </summary>
    private int m_saveTitleID = -1;

    /// <summary>
    /// True for the two seconds between ShowEffect and HiddenEffect, during which OnBtnReturnClick
    /// ignores input.
    /// </summary>
    private bool m_bEffectPlaying = false;

    void Awake()
    {
        if (!m_bCrateUI)
        {
            CreateUI();
        }
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);

    }

    void RegListener()
    {
        m_bRegListener = true;
        EventDispatcher.GameWorld.Regist("GongXunQueryEvent", OnGongXunQueryEvent);
        EventDispatcher.GameWorld.Regist("strShowMainHUDMainTopPanel", OnHUDMainTopPanelShow);
        EventDispatcher.GameWorld.Regist("strPeerageUpgradeLevel", OnPeerageUpgradeEvent);
        EventDispatcher.GameWorld.Regist("actPeeragePrivilegeActiveSuccess", OnActivePrivilegeSuccessEvent);
    }

    void OnDestroy()
    {
        // Peerage info is synced before the listeners are removed.
        CData.playerInfo.SyncPeerageInfo();

        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("GongXunQueryEvent", OnGongXunQueryEvent);
        EventDispatcher.GameWorld.UnRegist("strShowMainHUDMainTopPanel", OnHUDMainTopPanelShow);
        EventDispatcher.GameWorld.UnRegist("strPeerageUpgradeLevel", OnPeerageUpgradeEvent);
        EventDispatcher.GameWorld.UnRegist("actPeeragePrivilegeActiveSuccess", OnActivePrivilegeSuccessEvent);
    }

    //当某个UI被加载调用
    object OnLoadUICompleteEvent(params object[] objs)
    {
        int uiID = EventDispatcher.GetParamValue<int>(0, objs);
        // Registration happens before the query, so the query's result event already has a handler
        // when it fires.
        if (uiID == (int)SYS_PROMPTS_UI.TITLE_MAIN)
        {
            if (!m_bRegListener)
            {
                RegListener();
            }
            //请求信息显示
            UpdateDisplay(true);
            CData.playerInfo.QueryPeerage();
        }
        return null;
    }

    object OnShowUIEvent(params object[] objs)
    {
        int uiID = EventDispatcher.GetParamValue<int>(0, objs);
        if (uiID == (int)SYS_PROMPTS_UI.TITLE_MAIN)
        {
            // Only in the world scene, showing this panel hides the other normal, top, HUD and
            // background panels (this ID is passed to each call), then shows the HUD top and
            // background panels that go with it.
            if (Singleton<CSceneManager>.singleton.IsInWorldScene())
            {
                CUIManager.singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL, uiID);
                CUIManager.singleton.HideUIByType(UI_TYPE.UI_TYPE_TOP, uiID);
                CUIManager.singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, uiID);
                CUIManager.singleton.HideUIByType(UI_TYPE.UI_TYPE_BACKGROUND, uiID);
				CUIManager.singleton.CheckAndShowHUDTopPanel (uiID);
                CUIManager.singleton.CheckAndShowHUDBackgroundPanel(uiID);

                CUIManager.singleton.CheckShieldScoialWorld();
            }
        }
        else if (uiID == (int)SYS_PROMPTS_UI.TITLE_UPGRADE_TIPS)
        {
            Utils.SetActiveSafety(m_goUpgradeEffect, false);
        }
        return null;
    }

    object OnUpdateUI(params object[] objs)
    {
        int uiID = EventDispatcher.GetParamValue<int>(0, objs);
        // Only requests fresh data; the redraw happens in OnGongXunQueryEvent.
        if (uiID == (int)SYS_PROMPTS_UI.TITLE_MAIN)
        {
            CData.playerInfo.QueryPeerage();
        }
        return null;
    }

    object OnGongXunQueryEvent(params object[] objs)
    {
        //刷新当前下关联的玩家的贡勋值显示数据
        UpdateDisplay(false);
        return null;
    }

    //当有HUD面板被显示时
    object OnHUDMainTopPanelShow(params object[] objs)
    {
        int nUIID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIID == (int)SYS_PROMPTS_UI.TITLE_MAIN)
        {
            // Hooks the HUD top panel's return button to this panel's return handler, but only
            // when that HUD is shown for this panel.
            CUIPanelContral.RegistMainHUDMainTopPanelReturnEvent(OnBtnReturnClick);
        }
        return null;
    }

    //Update事件
    object OnPeerageUpgradeEvent(params object[] objs)
    {
        // After an upgrade, data is re-queried rather than redrawn directly, so the view follows
        // the fresh query result.
        CData.playerInfo.QueryPeerage();
        return null;
    }

    object OnActivePrivilegeSuccessEvent(params object[] objs)
    {
        return null;
    }

    void OnBtnReturnClick()
    {
        // Keeps the panel open until HiddenEffect has run and set the upgrade flags.
        if (m_bEffectPlaying)
        {
            return;
        }
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }


    #region **************************************界面响应
    void CreateUI()
    {
        m_bCrateUI = true;
        Utils.AttachComponentByPath<TitleViewList>(ref m_subViewList, transform, "Anchor-Left/GameObject/PeerageList");
        Utils.AttachComponentByPath<ExButton>(ref m_btnTitleShop, transform, "Anchor-Left/GameObject/TopButtons/BtnShop");

        Utils.AttachComponentByPath<TitleAttribListObject>(ref m_subAttribList, transform, "Anchor-Right/GameObject/AttribInfo");
        Utils.AttachComponentByPath<TitleFunOpenInfoList>(ref m_subFunOpenList, transform, "Anchor-Right/GameObject/ActiveFunOpen");
        Utils.AttachComponentByPath<TitleUpgradeAwardList>(ref m_subAwardList, transform, "Anchor-Right/GameObject/UpgradeAward");
        Utils.AttachGameObjectByPath(ref m_goUpgradeEffect, transform, "EffectList");
        Utils.SetActiveSafety(m_goUpgradeEffect, false);

        Utils.AttachComponentByPath<ExButton>(ref m_btnUpgrade, transform, "MainPanel/btnUpgrade");
        Utils.AttachComponentByPath<ExButton>(ref m_btnPrivilege, transform, "MainPanel/ConditionInfo/btnPrivilege");
        Utils.AttachComponentByPath<ExButton>(ref m_btnFindTitlePoint, transform, "MainPanel/ConditionInfo/btnFind");

        Utils.AttachComponentByPath<UILabel>(ref m_labelCondition_1, transform, "MainPanel/ConditionInfo/txtCondition_1");
        Utils.AttachComponentByPath<UILabel>(ref m_labelCondition_2, transform, "MainPanel/ConditionInfo/txtCondition_2");
        Utils.AttachComponentByPath<UILabel>(ref m_labelTitlePoint, transform, "MainPanel/ConditionInfo/txtTitlePoint");
        Utils.AttachComponentByPath<UITexture>(ref m_imgTitlePointIcon, transform, "MainPanel/ConditionInfo/txtTitlePoint/imgIcon");

        Utils.AttachComponentByPath<UITexture>(ref m_imgTitleIcon, transform, "MainPanel/TitleInfo/imgTitle");
        Utils.AttachComponentByPath<UISprite>(ref m_sprTitleName, transform, "MainPanel/TitleInfo/sprLevel");

        Utils.AttachGameObjectByPath(ref m_goMaxSuccess, transform, "MainPanel/ConditionInfo/imgMaxLevelTip");
        Utils.AttachGameObjectByPath(ref m_goConditionFlag, transform, "MainPanel/ConditionInfo/sprFlag");
        Utils.AttachGameObjectByPath(ref m_goPrivilegeFlag, transform, "MainPanel/ConditionInfo/btnPrivilege/flag");
        Utils.AttachGameObjectByPath(ref m_goCanUpgradeEffect, transform, "MainPanel/btnUpgrade/UI_TiSheng");

        // Five stars, Star1 to Star5, are collected in order and hidden until UpdateDisplay sets
        // their colors.
        for (int i = 1; i <= 5; i++)
        {
            string starPath = "MainPanel/TitleInfo/StarList/Star" + i;
            UISprite spriteStar = transform.FindChild(starPath).GetComponent<UISprite>();
            if (spriteStar != null)
            {
                m_starList.Add(spriteStar);
                Utils.SetActiveSafety(spriteStar, false);
            }
        }
        
        // All condition widgets start blank and hidden; UpdateDisplay turns on the ones the
        // current title needs.
        m_labelCondition_1.text = string.Empty;
        m_labelCondition_2.text = string.Empty;
        m_labelTitlePoint.text = string.Empty;
        Utils.SetActiveSafety(m_labelTitlePoint, false);
        Utils.SetActiveSafety(m_btnFindTitlePoint, false);
        Utils.SetActiveSafety(m_goMaxSuccess, false);
        Utils.SetActiveSafety(m_goConditionFlag, false);
        Utils.SetActiveSafety(m_goPrivilegeFlag, false);
        Utils.SetActiveSafety(m_goCanUpgradeEffect, false);

        Utils.UIOnClick(m_btnFindTitlePoint.gameObject, OnBtnFindTitlePointClick);
        Utils.UIOnClick(m_btnTitleShop.gameObject, OnBtnTitleShopClick);
        Utils.UIOnClick(m_btnPrivilege.gameObject, OnBtnPrivilegeClick);
        Utils.UIOnClick(m_btnUpgrade.gameObject, OnBtnUpgradeClick);
    }

    //请求查看途径
    void OnBtnFindTitlePointClick(GameObject go)
    {
        // Looks up the current title's upgrade conditions and opens item tips for the item of the
        // first condition of type Items. If there is no config or no item condition, the click
        // does nothing.
        CPeerageTypeUnitConfig peerageConfig = CConfig.PeerageType.GetPeerageUnitConfig(CData.playerInfo.nTitle);
        if (peerageConfig != null)
        {
            List<int> listIdCondition = peerageConfig.GetUpgradeConditionList();
            for(int i = 0;i < listIdCondition.Count; i ++)
            {
                CPeerageUpgradeConditionUnitConfig conditionConfig = CConfig.PeerageUpgradeCondition.GetConfigByID(listIdCondition[i]);
                if(conditionConfig != null)
                {
                    if(conditionConfig.nType == (int)eTitleCondition.Items)
                    {
                        CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0, conditionConfig.nCondition), false, true);
                        return;
                    }
                }
            }
        }
    }

    void OnBtnTitleShopClick(GameObject go)
    {
        Utils.JumpPanel(7, 16);
    }

    void OnBtnPrivilegeClick(GameObject go)
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_PLAYER_PRIVILEGE))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_PLAYER_PRIVILEGE);
            return;
        }
        CUIPanelContral.ShowPeeragePrivilegeTipPanel();
    }

    void OnBtnUpgradeClick(GameObject go)
    {
        // Plays the effect only when Utils.IsCanUpgradePeerage returns true and the title has at
        // least one upgrade condition; otherwise it shows the not-enough tip. If the current title
        // has no config, nothing happens.
        CPeerageTypeUnitConfig peerageConfig = CConfig.PeerageType.GetPeerageUnitConfig(CData.playerInfo.nTitle);
        if (peerageConfig != null)
        {
            bool canUpgrade = Utils.IsCanUpgradePeerage();
            List<int> listIdCondition = peerageConfig.GetUpgradeConditionList();
            if (canUpgrade && listIdCondition.Count > 0)
            {
                //开始播放特效
                ShowEffect();
            }
            else
            {
                CUIPanelContral.ShowTipByKey("peerage_upgrade_condition_not_enough");
                return;
            }
        }
    }

    void ShowEffect()
    {
        // Cancelling first means a repeated click restarts the two-second timer instead of
        // queueing a second HiddenEffect.
        CancelInvoke("HiddenEffect");
        m_bEffectPlaying = true;
        Utils.SetActiveSafety(m_goUpgradeEffect, true);
        Invoke("HiddenEffect", 2f);
    }

    void HiddenEffect()
    {
        m_bEffectPlaying = false;

        // No upgrade request is sent here; the flags are set and CheckFunTip is called once the
        // effect ends.
        CGlobalData.isPeerageAutoUpgradeModel = true;
        CGlobalData.bUpgradePeerage = true;
        CUIManager.singleton.CheckFunTip();
    }

    /// <summary>
    /// 信息更新
    /// </summary>
    /// <param name="isReset">是否重设ListView 缓存</param>
    void UpdateDisplay(bool isReset)
    {
        if(!m_bCrateUI)
        {
            CreateUI();
        }
        
        // The sub-lists are refreshed on every call; isReset reaches only the title view list.
        m_subViewList.UpdateDisplay(isReset);
        m_subAttribList.UpdateDisplay();
        m_subFunOpenList.UpdateDisplay();
        m_subAwardList.UpdateDisplay();
        

        bool isCurLevelChange = false;
        // The icon and stars are redrawn only when the title ID has changed since the last draw,
        // which avoids reloading the texture on every refresh.
        if(m_saveTitleID != CData.playerInfo.nTitle)
        {
            m_saveTitleID = CData.playerInfo.nTitle;
            isCurLevelChange = true;
        }

        bool canActive = CData.playerInfo.IsCanActivePrivilege();
        Utils.SetActiveSafety(m_goPrivilegeFlag, canActive);

        CPeerageTypeUnitConfig peerageConfig = CConfig.PeerageType.GetPeerageUnitConfig(m_saveTitleID);
        if(peerageConfig != null)
        {
            if(isCurLevelChange)
            {
                // Clearing the texture before the load keeps the previous title's icon from
                // showing while the new one loads.
                m_imgTitleIcon.mainTexture = null;
                CResManager.singleton.LoadPeerageIconUIRes(m_imgTitleIcon, peerageConfig.nIcon);
                m_sprTitleName.spriteName = "t" + (peerageConfig.peerageType + 1);

                for (int i = 0; i < m_starList.Count; i++)
                {
                    Utils.SetActiveSafety(m_starList[i], true);
                    // All five stars are shown and colored by index. With star = 3, stars 1 to 3
                    // are white and 4 and 5 black.
                    m_starList[i].color = (i < peerageConfig.star) ? Color.white : Color.black;
                }
            }

            // At the highest level all condition widgets are hidden or cleared, and the upgrade
            // button is grayed and disabled.
            if (CData.playerInfo.IsMaxPeerageLevel())
            {
                Utils.SetActiveSafety(m_goConditionFlag, false);
                Utils.SetActiveSafety(m_btnFindTitlePoint, false);
                Utils.SetActiveSafety(m_goMaxSuccess, true);
                Utils.SetActiveSafety(m_goCanUpgradeEffect, false);
                Utils.SetActiveSafety(m_labelTitlePoint, false);
                m_labelCondition_1.text = string.Empty;
                m_labelCondition_2.text = string.Empty;
                m_btnUpgrade.isGrayModel = true;
                m_btnUpgrade.isEnabled = false;
            }
            else
            {
                // Decides which label a non-item condition writes to: the first goes to
                // m_labelCondition_1, and every later one to m_labelCondition_2.
                int nLabelIndex = 0;//条件显示位置
                Utils.SetActiveSafety(m_goMaxSuccess, false);
                Utils.SetActiveSafety(m_goConditionFlag, true);
                m_btnUpgrade.isGrayModel = false;
                m_btnUpgrade.isEnabled = true;
                // The highlight on the upgrade button follows the same check used when it is
                // clicked.
                Utils.SetActiveSafety(m_goCanUpgradeEffect, Utils.IsCanUpgradePeerage());

                // Conditions are handled in list order, and the final widget state depends on that
                // order. For [level, item], level fills label 1 and the item condition fills the
                // title-point label while clearing label 2. For [item, level, rank], the item
                // widgets are shown, then hidden again when rank is written to label 2.
                List<int> listIdCondition = peerageConfig.GetUpgradeConditionList();
                for(int i = 0;i < listIdCondition.Count; i ++)
                {
                    CPeerageUpgradeConditionUnitConfig conditionConfig = CConfig.PeerageUpgradeCondition.GetConfigByID(listIdCondition[i]);
                    if(conditionConfig != null)
                    {
                        // An item condition uses the title-point label, the item icon and the find
                        // button instead of the two condition labels.
                        if (conditionConfig.nType == (int)eTitleCondition.Items)
                        {
                            m_labelCondition_2.text = string.Empty;
                            
                            Utils.SetActiveSafety(m_btnFindTitlePoint, true);
                            if (Utils.SetActiveSafety(m_labelTitlePoint, true))
                            {
                                CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(conditionConfig.nCondition);
                                if (itemTypeConfig != null)
                                {
                                    // Uses the item type's look-face for the icon when the item
                                    // config exists, and otherwise passes the condition's item ID
                                    // directly.
                                    CResManager.singleton.LoadItemUIRes(m_imgTitlePointIcon, itemTypeConfig.nLookFace, null);
                                }
                                else
                                {
                                    CResManager.singleton.LoadItemUIRes(m_imgTitlePointIcon, conditionConfig.nCondition);
                                }
                            }
                            string strItemQulityName = CConfig.ItemType.GetItemQulityName(conditionConfig.nCondition, false);
                            string strItemAmount = string.Empty;
                            int amount = Utils.GetItemTotalAmount(conditionConfig.nCondition);
                            // Shows held versus needed as "amount/needed", with one color tag when
                            // the amount meets the requirement and another when it falls short.
                            // For example, 3 of 5 gets the short color.
                            if (amount >= conditionConfig.nAmount)
                            {
                                strItemAmount = Utils.FormatString("[a2ff00]", amount, "[e7e7e7]", "/", conditionConfig.nAmount);
                            }
                            else
                            {
                                strItemAmount = Utils.FormatString("[ff3131]", amount, "[e7e7e7]", "/", conditionConfig.nAmount);
                            }
                            m_labelTitlePoint.text = CConfig.CString.FormatStr("title_item_amount", strItemQulityName, strItemAmount);
                        }
                        else
                        {
                            UILabel labelTemp = (nLabelIndex == 0) ? m_labelCondition_1 : m_labelCondition_2;
                            int nCurValue = 0;
                            int nAmount = 0;
                            // Utils.GetPeerageConditionState fills in the current and required
                            // values for this condition type, replacing the zeros set above.
                            Utils.GetPeerageConditionState(ref nCurValue, ref nAmount, conditionConfig.nType, conditionConfig.nAmount, conditionConfig.nCondition);
                            string strCondition = CConfig.PeerageUpgradeCondition.GetConditionTitleString(conditionConfig.nType);
                            string strConditionValue = Utils.FormatString("[a2ff00]", nCurValue, "[ffd97d]", "/", nAmount);
                            if (nCurValue < nAmount)
                            {
                                strConditionValue = Utils.FormatString("[ff3131]", nCurValue, "[ffd97d]", "/", nAmount);
                            }
                            labelTemp.text = Utils.FormatString("[5fd1ff]", strCondition, strConditionValue);
                            // Any non-item condition after the first hides the item widgets, even
                            // if an earlier item condition showed them.
                            if (nLabelIndex > 0)
                            {
                                Utils.SetActiveSafety(m_btnFindTitlePoint, false);
                                Utils.SetActiveSafety(m_labelTitlePoint, false);
                            }
                            nLabelIndex++;
                        }
                    }
                }
            }
        }
    }
	#endregion
}
