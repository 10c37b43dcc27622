/*
 * Tracks panel loads in progress and the delayed loading indicator, and provides hide, show and
 * destroy operations by id, type or object. Hiding works through activation and position and keeps
 * the panel in dictUIPanel; destroying removes it, unstacks it, and can trigger a memory unload.
 * Show, update and destroy events feed HUD, function-tip and social-shield bookkeeping. JumpPanel
 * opens a target panel for a drop source and remembers its id; when ShowUIToScreen later reports
 * that id, CheckJumpPanelDone hides or destroys competing panels and reattaches the HUD parts.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class CUIManager : MonoBehaviour
{
    /// <summary>
    /// Marks the id as loading and starts the indicator timer if none is running.
    /// </summary>
    private void TriggerLoadUIPanelStart(int nUIID)
    {
        setLoadingUI.Add(nUIID);

        RecordTimeOpenPanelReq();
    }

    /// <summary>
    /// Releases the id and cancels the pending indicator timer.
    /// </summary>
    private void TriggerLoadUIPanelError(int nUIID)
    {
        setLoadingUI.Remove(nUIID);

        ClearTimeOpenPanelReq();
    }

    /// <summary>
    /// Leaves the timer running. LoadUIPanel, or Update for delayed loads, hides the indicator once
    /// the panel is ready.
    /// </summary>
    private void TriggerLoadUIPanelEnd(int nUIID)
    {
        setLoadingUI.Remove(nUIID);

    }

    #region Load Panel Manager
    /// <summary>
    /// Keeps the earliest pending request: the stamp is written only when no timer is running.
    /// Several requests in a row therefore still show the indicator 0.25 seconds after the first
    /// one.
    /// </summary>
    private void RecordTimeOpenPanelReq()
    {
        if (!Mathf.Approximately(fTimeOpenPanelReq, 0f))
        {
            return;
        }
        fTimeOpenPanelReq = Time.realtimeSinceStartup;
    }

    private void ClearTimeOpenPanelReq()
    {
        fTimeOpenPanelReq = 0f;
    }

    /// <summary>
    /// Once 0.25 seconds of real time have passed since the stamp, the indicator is shown unless a
    /// loading scene is active. The stamp is cleared in both cases, so it fires once per request
    /// burst. Example: stamp at 12.00, then a check at 12.10 does nothing and a check at 12.26
    /// shows the indicator and clears the stamp. realtimeSinceStartup ignores Time.timeScale.
    /// </summary>
    private void OnCheckPanelLoadingPanel()
    {
        if (Mathf.Approximately(fTimeOpenPanelReq, 0f))
        {
            return;
        }

        if (Time.realtimeSinceStartup - fTimeOpenPanelReq >= WAIT_TIME_PANEL_LOADING)
        {
            if(!Singleton<CSceneManager>.singleton.IsInLoadingScene())
            {
                RealShowPanelLoadingPanel();
            }
            fTimeOpenPanelReq = 0f;
        }
    }

    /// <summary>
    /// Only starts the timer. The indicator appears later unless something hides it within 0.25
    /// seconds.
    /// </summary>
    public void ShowPanelLoadingPanel()
    {
        RecordTimeOpenPanelReq();
    }

    /// <summary>
    /// Cancels the timer and sends the hide event even if the indicator was never shown.
    /// </summary>
    public void HidePanelLoadingPanel()
    {
        ClearTimeOpenPanelReq();
        RealHidePanelLoadingPanel();
    }

    private void RealShowPanelLoadingPanel()
    {
        EventDispatcher.GameWorld.DispatchEvent("showPanelLoadingPanel");
    }

    private void RealHidePanelLoadingPanel()
    {
        EventDispatcher.GameWorld.DispatchEvent("hiddenPanelLoadingPanel");
    }

    #endregion

    #region OnShowUIEvent

    /// <summary>
    /// Resets the function tip in progress when in the login scene, so a tip left over from before
    /// does not block CheckFunTip.
    /// </summary>
    public void CheckAndClearFunTip()
    {
        if (Singleton<CSceneManager>.singleton.IsInLoginScene())
        {
            CGlobalData.nFunTipTypeDoing = CommonDefine.FUN_TIP_TYPE.FUN_TIP_TYPE_NONE;
        }
    }

    public bool IsInFunTip()
    {
        return CGlobalData.nFunTipTypeDoing != CommonDefine.FUN_TIP_TYPE.FUN_TIP_TYPE_NONE;
    }

    /// <summary>
    /// Starts at most one pending function tip and returns which one: 1 for level up, 2 for peerage
    /// upgrade, 3 for common award, 4 for function open, and 0 when none started. While a tip is in
    /// progress nothing new starts, unless it is an award tip whose panel has been hidden for at
    /// least 3 seconds. The checks run in fixed order. Return 4 also occurs when the newbie guide
    /// is handling function open, and then no panel is opened here.
    /// </summary>
    public int CheckFunTip()
    {
        if (CGlobalData.nFunTipTypeDoing != CommonDefine.FUN_TIP_TYPE.FUN_TIP_TYPE_NONE)
        {
            // Example: an award tip began at time 100 and its panel is not visible. Calls before
            // 103 return 0; from 103 on the checks below proceed.
            bool bAwardTimeOut = CGlobalData.nFunTipTypeDoing == CommonDefine.FUN_TIP_TYPE.FUN_TIP_TYPE_COMMON_AWRAD
                && !IsUIPanelVisiableByID(CUIIDDefine.UI_COMM_AWARD_PANEL)
                && Time.time - CGlobalData.fLastFunTipDoingTime >= 3f;
            if (!bAwardTimeOut)
            {
                return 0;
            }
        }

        if (Singleton<CSceneManager>.singleton.IsInSocialScene() && CGlobalData.bUpdateLevel)
        {
            CGlobalData.bUpdateLevel = false;
            CGlobalData.fLastFunTipDoingTime = Time.time;
            CGlobalData.nFunTipTypeDoing = CommonDefine.FUN_TIP_TYPE.FUN_TIP_TYPE_LEV_UP;
            CUIPanelContral.ShowPlayerLevelUpPanel();
            return 1;
        }
        if (Singleton<CSceneManager>.singleton.IsInSocialScene() && CGlobalData.bUpgradePeerage)
        {
            CGlobalData.bUpgradePeerage = false;
            CGlobalData.fLastFunTipDoingTime = Time.time;
            CGlobalData.nFunTipTypeDoing = CommonDefine.FUN_TIP_TYPE.FUN_TIP_TYPE_PEERAGE_UPGRADE;
            CUIPanelContral.ShowPeerageUpgradePanel();
            return 2;
        }
        if (CGlobalData.bBeginCommonAward)
        {
            return 0;
        }
        if (CGlobalData.bCommonAward)
        {
            // Cleared even when the award list is empty; in that case the call falls through to
            // the function-open check.
            CGlobalData.bCommonAward = false;
            if (CGlobalData.lstAwardList.Count > 0)
            {
                CGlobalData.fLastFunTipDoingTime = Time.time;
                CGlobalData.nFunTipTypeDoing = CommonDefine.FUN_TIP_TYPE.FUN_TIP_TYPE_COMMON_AWRAD;
                CUIPanelContral.ShowAwardPanel(CGlobalData.strCommonAwardPanelTitle, true);
                return 3;
            }
        }
        if (Singleton<CSceneManager>.singleton.IsInSocialScene() && Singleton<CSceneManager>.singleton.IsInWorldScene() && CData.playerInfo.IsNewFunOpen())
        {
            if (CNewbieGuideManager.singleton.IsInNewbieGuideFunOpen())
            {
                return 4;
            }
            CGlobalData.fLastFunTipDoingTime = Time.time;
            CGlobalData.nFunTipTypeDoing = CommonDefine.FUN_TIP_TYPE.FUN_TIP_TYPE_FUN_OPEN;
            CUIPanelContral.ShowFunOpenPanel();
            return 4;
        }
        return 0;
    }

    /// <summary>
    /// Every ShowUIToScreen makes sure the scene HUD is up for the listed panels and completes a
    /// pending jump.
    /// </summary>
    private object OnShowUIEvent(params object[] objs)
    {
        int nUIID = EventDispatcher.GetParamValue<int>(0, objs);
        EnsureHUDPanelShow(nUIID);
        CheckJumpPanelDone(nUIID);
        return null;
    }

    /// <summary>
    /// Sent by PopUIPanel for the panel it shows again. Only the HUD check applies, so showing a
    /// panel again never completes a jump.
    /// </summary>
    private object OnUpdateUI(params object[] objs)
    {
        int nUIID = EventDispatcher.GetParamValue<int>(0, objs);
        EnsureHUDPanelShow(nUIID);
        return null;
    }

    /// <summary>
    /// When one of the listed tip panels is destroyed, the tip in progress is cleared and the next
    /// pending tip is tried. strFunTupPanelShowComplete is sent only when CheckFunTip returns 0.
    /// </summary>
    private object OnDestroyUI(params object[] objs)
    {
        int nUIID = EventDispatcher.GetParamValue<int>(0, objs);
        switch (nUIID)
        {
            case CUIIDDefine.UI_PLAYER_LEVEL_UP_PANEL_ID:
            case CUIIDDefine.UI_COMM_AWARD_PANEL:
            case CUIIDDefine.UI_FUN_OPEN_PANEL:
            case CUIIDDefine.UI_PEERAGE_UPGRADE_PANEL:
            case CUIIDDefine.UI_TITLE_RESULE_PANEL:
                {
                    if (CGlobalData.nFunTipTypeDoing != CommonDefine.FUN_TIP_TYPE.FUN_TIP_TYPE_NONE)
                    {
                        CGlobalData.nFunTipTypeDoing = CommonDefine.FUN_TIP_TYPE.FUN_TIP_TYPE_NONE;
                        int nResult = CheckFunTip();
                        if (nResult == 0)
                        {
                            EventDispatcher.GameWorld.DispatchEvent("strFunTupPanelShowComplete");
                        }
                    }
                }
                break;
            default:
                break;
        }
        return null;
    }

    private object OnGraphicQualitySetting(params object[] objs)
    {
        return null;
    }

    //初始化屏蔽界面
    public void InitShieldScoialWorld()
    {
        // Shows the social stage and resets the remembered state, so the next
        // CheckShieldScoialWorld compares against the unshielded state.
        EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelShowSocialStageDisaplay");
        bShieldScoialWorldLast = false;
    }
    //检查是否要屏蔽界面
    public void CheckShieldScoialWorld()
    {
        // Acts only in social scenes and sends an event only when the shield state flips. Example:
        // opening the first normal panel while the main HUD is hidden sends hide once; further
        // normal panels send nothing.
        if (!Singleton<CSceneManager>.singleton.IsInSocialScene())
        {
            return;
        }

        if (IsUIPanelShieldScoialWorld())
        {
            if (!bShieldScoialWorldLast)
            {
                EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelHideSocialStageDisaplay");
                bShieldScoialWorldLast = true;
            }
        }
        else
        {
            if (bShieldScoialWorldLast)
            {
                EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelShowSocialStageDisaplay");
                bShieldScoialWorldLast = false;
            }
        }
    }

    /// <summary>
    /// Shielded means the scene's main HUD panel is not visible while at least one normal panel is
    /// active. In scenes of none of the four listed kinds the HUD counts as present, so the result
    /// is false there.
    /// </summary>
    private bool IsUIPanelShieldScoialWorld()
    {
        bool bExistUIEnable = true;
        if (Singleton<CSceneManager>.singleton.IsInWorldScene())
        {
            bExistUIEnable = IsUIPanelVisiableByID(UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL);
        }
        else if (Singleton<CSceneManager>.singleton.IsInMinScene())
        {
            bExistUIEnable = IsUIPanelVisiableByID(UIWidgetDefine.UIID_MIN_HUD_MAIN_PANEL);
        }
        else if (Singleton<CSceneManager>.singleton.IsInFamilyScene())
        {
            bExistUIEnable = IsUIPanelVisiableByID(UIWidgetDefine.UIID_FAMILY_HUD_MAIN_PANEL);
        }
		else if (Singleton<CSceneManager>.singleton.IsInGuildWarScene())
		{
			bExistUIEnable = IsUIPanelVisiableByID(UIWidgetDefine.UIID_GUILD_WAR_HUD_MAIN_PANEL);
		}
        // 不存在主界面
        bool bExistUINormal = IsExistVisiableUIByType(UI_TYPE.UI_TYPE_NORMAL);  // 存在普通界面
        return (!bExistUIEnable) && bExistUINormal;
    }

    #endregion

    #region Record Panel Info By Scene Loaded
    /// <summary>
    /// Stores one panel to open after the next scene load; a later call replaces the earlier one.
    /// </summary>
    public void RecordLoadPanelBySceneLoaded(int nUIID, int nUIParam = 0)
    {
        nLoadPanelBySceneLoadedUIID = nUIID;
        nLoadPanelBySceneLoadedUIParam = nUIParam;
    }

    /// <summary>
    /// Opens the stored panel once and clears it. Nothing happens while the stored id is 0.
    /// </summary>
    public void CheckLoadPanelBySceneLoaded()
    {
        if (nLoadPanelBySceneLoadedUIID != 0)
        {
            CUIPanelContral.ShowUIPanel(nLoadPanelBySceneLoadedUIID, nLoadPanelBySceneLoadedUIParam);
            nLoadPanelBySceneLoadedUIID = 0;
            nLoadPanelBySceneLoadedUIParam = 0;
        }
    }
    #endregion

    #region Visable Or Destroy Panel Manager
    /// <summary>
    /// objExcept must not be null. A panel without CUIName gives exception id 0.
    /// </summary>
    public void HideUIByType(UI_TYPE nUIType, GameObject objExcept)
    {
        int nUIIDExcept = 0;
        CUIName uiName = objExcept.GetComponent<CUIName>();
        if (null != uiName)
        {
            nUIIDExcept = uiName.nUIID;
        }
        HideUIByType(nUIType, nUIIDExcept);
    }

    public void HideUIByType(UI_TYPE nUIType, int nUIIDExcept)
    {
        List<int> lstExceptUIPanelID = new List<int>();
        lstExceptUIPanelID.Add(nUIIDExcept);
        HideUIByType(nUIType, lstExceptUIPanelID);
    }

    /// <summary>
    /// Matches each panel's current type, not its registered type. Ids are collected before
    /// HideUIByID runs, so the dictionary is not being enumerated while the events it sends are
    /// handled. Hidden panels keep their dictionary entry and their stack slot.
    /// </summary>
    public void HideUIByType(UI_TYPE nUIType, List<int> lstExceptUIPanelID = null)
    {
        List<int> lstHideFlag = new List<int>();
        foreach (KeyValuePair<int, GameObject> kvp in dictUIPanel)
        {
            GameObject objUIPanel = kvp.Value;
            if (null == objUIPanel)
            {
                continue;
            }
            CUIName uiName = objUIPanel.GetComponent<CUIName>();
            if (null == uiName)
            {
                continue;
            }
            if (uiName.nUIType != (int)nUIType)
            {
                continue;
            }
            if (null != lstExceptUIPanelID && lstExceptUIPanelID.Contains(uiName.nUIID))
            {
                continue;
            }
            lstHideFlag.Add(kvp.Key);
        }

        foreach (int n in lstHideFlag)
        {
            HideUIByID(n);
        }
        CheckShieldScoialWorld();
    }

    public void DestroyUIByType(UI_TYPE nUIType, GameObject objExcept)
    {
        int nUIIDExcept = 0;
        CUIName uiName = objExcept.GetComponent<CUIName>();
        if (null != uiName)
        {
            nUIIDExcept = uiName.nUIID;
        }
        DestroyUIByType(nUIType, nUIIDExcept);
    }

    public void DestroyUIByType(UI_TYPE nUIType, int nUIIDExcept)
    {
        List<int> lstExceptUIPanelID = new List<int>();
        lstExceptUIPanelID.Add(nUIIDExcept);
        DestroyUIByType(nUIType, lstExceptUIPanelID);
    }

    /// <summary>
    /// Works like HideUIByType but destroys. It then removes the same registered type from the
    /// scene snapshot, so the destroyed panels are not restored after a scene switch. The destroy
    /// pass matches current types while the snapshot pass matches registered ones.
    /// </summary>
    public void DestroyUIByType(UI_TYPE nUIType, List<int> lstExceptUIPanelID = null)
    {
        List<int> lstDestroyFlag = new List<int>();
        foreach (KeyValuePair<int, GameObject> kvp in dictUIPanel)
        {
            GameObject objUIPanel = kvp.Value;
            if (null == objUIPanel)
            {
                continue;
            }
            CUIName uiName = objUIPanel.GetComponent<CUIName>();
            if (null == uiName)
            {
                continue;
            }
            if (uiName.nUIType != (int)nUIType)
            {
                continue;
            }
            if (null != lstExceptUIPanelID && lstExceptUIPanelID.Contains(uiName.nUIID))
            {
                continue;
            }
            lstDestroyFlag.Add(kvp.Key);
        }

        foreach (int n in lstDestroyFlag)
        {
            DestroyUIByID(n);
        }
        ClearRecoverScenePanelByType(nUIType, lstExceptUIPanelID);
    }

    /// <summary>
    /// Tracked panels go through DestroyUIByID for full bookkeeping. Objects without CUIName, or
    /// whose id is not tracked, are simply destroyed. bImmediate selects DestroyImmediate instead
    /// of the deferred Destroy.
    /// </summary>
    public void DestroyUI(GameObject objDestroy, bool bImmediate = false)
    {
        if (null == objDestroy)
        {
            return;
        }

        CUIName uiName = objDestroy.GetComponent<CUIName>();
        if (null == uiName)
        {
            if (bImmediate)
            {
                NGUITools.DestroyImmediate(objDestroy);
            }
            else
            {
                NGUITools.Destroy(objDestroy);
            }
            return;
        }

        if (!DestroyUIByID(uiName.nUIID, bImmediate))
        {
            if (bImmediate)
            {
                NGUITools.DestroyImmediate(objDestroy);
            }
            else
            {
                NGUITools.Destroy(objDestroy);
            }
        }
    }

    /// <summary>
    /// Returns false for unknown ids, and for entries whose object is already gone, which stay in
    /// the dictionary. On success the panel is destroyed, removed from dictUIPanel and the call
    /// stack, announced through DestroyUIPanel, and any HUD parts it owned are hidden. Only one
    /// stack occurrence needs removing, because PushUIPanelToStack keeps ids unique.
    /// </summary>
    public bool DestroyUIByID(int nUIID, bool bImmediate = false)
    {
        if (dictUIPanel.ContainsKey(nUIID))
        {
            GameObject objUIPanel = dictUIPanel[nUIID];
            if (objUIPanel == null)
            {
                return false;
            }

            CUIName uiName = objUIPanel.GetComponent<CUIName>();
            if (uiName != null && uiName.nUIType != (int)UI_TYPE.UI_TYPE_TIP && uiName.nUIType != (int)UI_TYPE.UI_TYPE_LOADING)
            {
                nUIPanelDestroyCount++;
            }

            if (bImmediate)
            {
                NGUITools.DestroyImmediate(objUIPanel);
            }
            else
            {
                NGUITools.Destroy(objUIPanel);
            }
            dictUIPanel.Remove(nUIID);

            EventDispatcher.GameWorld.DispatchEvent("DestroyUIPanel", nUIID);

            for (int n = lstUIPanelCallStack.Count - 1; n >= 0; --n)
            {
                if (lstUIPanelCallStack[n] == nUIID)
                {
                    lstUIPanelCallStack.RemoveAt(n);
                    break;
                }
            }

            CheckAndHideHUDTopPanel(nUIID);
            CheckAndHideHUDBackgroundPanel(nUIID);
            CNewbieGuideManager.singleton.CheckNewbieGuideSoftRollBack();
            CNewbieGuideManager.singleton.CheckAndShowNewbieGuideWidget();
            CheckShieldScoialWorld();

            // 销毁一定数量的面板后清理内存
            if (nUIPanelDestroyCount != 0 && nUIPanelDestroyCount >= nUIPanelDestroyLimit)
            {
                // Example with a limit of 4: the fourth counted destroy resets the count and calls
                // TryToUnloadMemory. Tip and loading panels never advance the count.
                nUIPanelDestroyCount = 0;
                CGameApp.singleton.TryToUnloadMemory();
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Callers of DelayLoadUIPanelToScene call this once their panel is ready.
    /// OnDelayLoadUICallBack handles it, and Update finishes the panel on the next frame.
    /// </summary>
    public void DelayLoadUIPanelDone(int nUIID)
    {
        EventDispatcher.GameWorld.DispatchEvent("DelayLoadUICallBack", nUIID);
    }

    public void DispatchEvent(string strEvent)
    {
        EventDispatcher.GameWorld.DispatchEvent(strEvent);
    }

    /// <summary>
    /// Asks for the HUD top bar 50 above the panel's depth, records the panel as its owner, and
    /// clears the top bar's return delegate. Untracked ids, top type NONE, and panels without
    /// UIPanel are ignored. The third event argument is true only for top type 2. Example: a panel
    /// at 10300 puts the bar at 10350, inside the panel's band.
    /// </summary>
    public void CheckAndShowHUDTopPanel(int nUIID)
    {
        if (!dictUIPanel.ContainsKey(nUIID))
        {
            return;
        }
        GameObject objUIPanel = dictUIPanel[nUIID];
        if (objUIPanel == null)
        {
            return;
        }
        CUIName uiName = objUIPanel.GetComponent<CUIName>();
        if (uiName == null)
        {
            return;
        }
        if (uiName.nUIHUDTopPanelType == (int)UI_HUD_TOP_PANEL_TYPE.UI_HUD_TOP_PANEL_TYPE_NONE)
        {
            return;
        }
        UIPanel uiPanel = objUIPanel.GetComponent<UIPanel>();
        if (uiPanel == null)
        {
            return;
        }

        MainHUDMainTopPanel.delegateEventHandlerTopPanelReturn = null;
        nUIIDHUDTopPanelID = nUIID;
        int nDepth = uiPanel.depth + HUD_MAIN_TOP_PAENL_DEPTH;
        bool bTopPanelFlag = (uiName.nUIHUDTopPanelType == 2);
        EventDispatcher.GameWorld.DispatchEvent("strShowMainHUDMainTopPanel", nUIIDHUDTopPanelID, nDepth, bTopPanelFlag);
    }

    /// <summary>
    /// Only the current owner can hide the bar; another panel closing leaves it in place.
    /// </summary>
    public void CheckAndHideHUDTopPanel(int nUIID)
    {
        if (nUIIDHUDTopPanelID != nUIID)
        {
            return;
        }
        MainHUDMainTopPanel.delegateEventHandlerTopPanelReturn = null;
        EventDispatcher.GameWorld.DispatchEvent("strHideMainHUDMainTopPanel");
    }

    /// <summary>
    /// Shows the HUD background 10 below the panel's depth and hides the main HUD panel if it is
    /// visible. Example: a panel at 10300 puts the background at 10290.
    /// </summary>
    public void CheckAndShowHUDBackgroundPanel(int nUIID)
    {
        if (!dictUIPanel.ContainsKey(nUIID))
        {
            return;
        }
        GameObject objUIPanel = dictUIPanel[nUIID];
        if (objUIPanel == null)
        {
            return;
        }
        CUIName uiName = objUIPanel.GetComponent<CUIName>();
        if (uiName == null)
        {
            return;
        }
        if (uiName.nUIHUDBackgroundPanelType == (int)UI_HUD_BACKGROUND_PANEL_TYPE.UI_HUD_BACKGROUND_PANEL_TYPE_NONE)
        {
            return;
        }
        UIPanel uiPanel = objUIPanel.GetComponent<UIPanel>();
        if (uiPanel == null)
        {
            return;
        }

        nUIIDHUDBackgroundPanelID = nUIID;
        int nDepth = uiPanel.depth + HUD_MAIN_BACKGROUND_PAENL_DEPTH;
        EventDispatcher.GameWorld.DispatchEvent("strShowMainHUDMainBackGroundPanel", nUIIDHUDBackgroundPanelID, nDepth);
        if (IsUIPanelVisiableByID(UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL))
        {
            HideUIByID(UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL);
        }
    }

    /// <summary>
    /// Same ownership rule as for the top bar. A main HUD hidden when the background was shown is
    /// not restored here.
    /// </summary>
    public void CheckAndHideHUDBackgroundPanel(int nUIID)
    {
        if (nUIIDHUDBackgroundPanelID != nUIID)
        {
            return;
        }
        EventDispatcher.GameWorld.DispatchEvent("strHideMainHUDMainBackGroundPanel");
    }

    public void ShowUIByID(int nUIID)
    {
        ShowUIByID(nUIID, false);
    }

    /// <summary>
    /// Activates the panel, moves it to zero, refreshes its anchors, then reattaches its HUD parts.
    /// Depth and stack position stay unchanged. bPopUIPanel suppresses ShowUIToScreen, so showing a
    /// panel again after a pop does not count as a new show. The newbie-guide check is skipped for
    /// the guide, loading and HUD top panels themselves.
    /// </summary>
    public void ShowUIByID(int nUIID, bool bPopUIPanel)
    {
        if (!dictUIPanel.ContainsKey(nUIID))
        {
            return;
        }
        GameObject objUIPanel = dictUIPanel[nUIID];
        if (objUIPanel == null)
        {
            return;
        }
        if (!objUIPanel.activeSelf)
        {
            objUIPanel.SetActive(true);
        }
        UpdateUIPanelPos(objUIPanel, Vector3.zero);
        if (!bPopUIPanel)
        {
            EventDispatcher.GameWorld.DispatchEvent("ShowUIToScreen", nUIID);
        }
        CheckAndShowHUDTopPanel(nUIID);
        CheckAndShowHUDBackgroundPanel(nUIID);
        if (nUIID != CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID && nUIID != CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID && nUIID != UIWidgetDefine.UIID_MAIN_HUD_TOP_PANEL)
        {
            CNewbieGuideManager.singleton.CheckAndShowNewbieGuideWidget();
        }
        CheckShieldScoialWorld();
    }

    /// <summary>
    /// Deactivates the panel without destroying it, so it keeps its depth and its stack slot.
    /// Returns true whenever the id is tracked, even if its object is gone.
    /// </summary>
    public bool HideUIByID(int nUIID)
    {
        if (dictUIPanel.ContainsKey(nUIID))
        {
            GameObject objUIPanel = dictUIPanel[nUIID];
            if (objUIPanel != null)
            {
                objUIPanel.gameObject.SetActive(false);
            }
            CheckAndHideHUDTopPanel(nUIID);
            CheckAndHideHUDBackgroundPanel(nUIID);
            CheckShieldScoialWorld();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Objects without CUIName, or with an untracked id, are simply deactivated.
    /// </summary>
    public void HideUI(GameObject objPanel)
    {
        if (null == objPanel)
        {
            return;
        }
        CUIName uiName = objPanel.GetComponent<CUIName>();
        if (null == uiName)
        {
            objPanel.gameObject.SetActive(false);
            return;
        }
        if (!HideUIByID(uiName.nUIID))
        {
            objPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Deactivates every tracked panel, but sends no HUD hide events and leaves the call stack as
    /// it is.
    /// </summary>
    public void HideAllUI()
    {
        foreach (KeyValuePair<int, GameObject> kvp in dictUIPanel)
        {
            if (null != kvp.Value)
            {
                kvp.Value.SetActive(false);
            }
        }
        CheckShieldScoialWorld();
    }

    /// <summary>
    /// Resets the manager's UI. Running load coroutines on this object are stopped first, so none
    /// adds to the tables after they are cleared. All tracked panels are destroyed, and the
    /// visible, delayed and preload queues, the handoff slots, the stack and the prefab cache are
    /// emptied. Common atlases and the default font stay cached. Effect caches and counts are
    /// dropped, and the effect root is rebuilt under the current UI root. The recover and effect
    /// queues and the scene snapshot are left as they are.
    /// </summary>
    public void DestroyAllUI()
    {
        StopAllCoroutines();
        foreach (KeyValuePair<int, GameObject> kvp in dictUIPanel)
        {
            Destroy(kvp.Value);
        }
        nUIIDHUDTopPanelID = 0;
        nUIIDHUDBackgroundPanelID = 0;
        nLastLoadUIPanelID = 0;
        nCompleteLoadUIPanelID = 0;
        nCompletePreLoadUIPanelID = 0;
        nCompleteDelayLoadUIPanelID = 0;
        setLoadingUI.Clear();
        dictUIInfo.Clear();
        lstLoadToSceneUIPanel.Clear();
        lstDelayLoadToSceneUIPanel.Clear();
        lstPreLoadToSceneUIPanel.Clear();
        dictUIPanel.Clear();
        lstUIPanelCallStack.Clear();

        // 保留公用图集和默认字体
        List<string> lstDeleteEntities = new List<string>();
        foreach (KeyValuePair<string, CUIResInfo> kvp in dictResInfo)
        {
            CUIResInfo uiResInfo = kvp.Value;
            if (uiResInfo.strResName.IndexOf("UICommon") == 0)
            {
                continue;
            }
            if (uiResInfo.strResName.IndexOf(FONT_DEFAULT_NAME) == 0)
            {
                continue;
            }
            lstDeleteEntities.Add(kvp.Key);
        }
        foreach (string strKey in lstDeleteEntities)
        {
            dictResInfo.Remove(strKey);
        }

        dictUIEffectInfo.Clear();
        dictUIEffectHit.Clear();
        if (objUIRootUIEffect != null)
        {
            Destroy(objUIRootUIEffect);
            objUIRootUIEffect = NGUITools.AddChild(objUIRoot);
            objUIRootUIEffect.name = "UIEffectRoot";
            objUIRootUIEffect.transform.localPosition = POS_PANEL_DISABLE_LOAD;
        }
    }

    /// <summary>
    /// 确认显示hud面板
    /// </summary>
    public void EnsureHUDPanelShow(int nUIID)
    {
        // Only the listed ids need the scene HUD beside them; any other id is ignored.
        switch (nUIID)
        {
            case CUIIDDefine.UI_MAIL_MAIN_PANEL:
            case CUIIDDefine.UI_FRIEND_PANEL:
            case UIWidgetDefine.UIID_BATCH_CHARGE_PANEL:
            case CUIIDDefine.UI_PLAYER_OPTION_PANEL:
            case CUIIDDefine.UI_ACTION_TASK_COLLECT_PANEL:
            case CUIIDDefine.UI_ACTION_TASK_QUESTION_PANEL:
            case CUIIDDefine.UI_CORP_CREATE_PANEL:
            case CUIIDDefine.UI_COMMON_TALK_DIALOG_PANEL:
            case UIWidgetDefine.UIID_WORLD_MONSTER_MAP_PANEL:
            case UIWidgetDefine.UIID_SALARY_PANEL:
            case CUIIDDefine.UI_MIN_REVENGE_PANEL:
                {
                    EnsureHUDPanelShow();
                }
                break;
        }
    }

    /// <summary>
    /// Requests the main HUD for the current kind of scene if it is not visible, then re-evaluates
    /// the social shield. Scenes of none of the four kinds are left alone.
    /// </summary>
    public void EnsureHUDPanelShow()
    {

        if (Singleton<CSceneManager>.singleton.IsInWorldScene())
        {
            bool bMainShow = IsUIPanelVisiableByID(UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL);
            if (!bMainShow)
            {
                EventDispatcher.GameWorld.DispatchEvent("strShowMainHUDMainPanel");
                CheckShieldScoialWorld();
            }
        }
        else if (Singleton<CSceneManager>.singleton.IsInMinScene())
        {
            bool bMainShow = IsUIPanelVisiableByID(UIWidgetDefine.UIID_MIN_HUD_MAIN_PANEL);
            if (!bMainShow)
            {
                EventDispatcher.GameWorld.DispatchEvent("strShowMinHUDMainPanel");
                CheckShieldScoialWorld();
            }
        }
        else if (Singleton<CSceneManager>.singleton.IsInFamilyScene())
        {
            bool bMainShow = IsUIPanelVisiableByID(UIWidgetDefine.UIID_FAMILY_HUD_MAIN_PANEL);
            if (!bMainShow)
            {
                EventDispatcher.GameWorld.DispatchEvent("strShowFamilyHUDMainPanel");
                CheckShieldScoialWorld();
            }
        }
		else if (Singleton<CSceneManager>.singleton.IsInGuildWarScene())
		{
			bool bShow = IsUIPanelVisiableByID(UIWidgetDefine.UIID_GUILD_WAR_HUD_MAIN_PANEL);
			if (!bShow)
			{
				EventDispatcher.GameWorld.DispatchEvent("show_guild_war_hud_main_panel");
				CheckShieldScoialWorld();
			}
			
		}

    }
    public void ShowUIHUD()
    {
        if (objUIHUD != null)
        {
            objUIHUD.SetActive(true);
        }
    }

    public void HideUIHUD()
    {
        if (objUIHUD != null)
        {
            objUIHUD.SetActive(false);
        }
    }

    /// <summary>
    /// The HUD object is shown only for the ROLE model type and hidden for every other type.
    /// </summary>
    public void CheckAndShowUIHUD()
    {
        if (Singleton<CSceneManager>.singleton.GetHUDModelType() == CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_ROLE)
        {
            ShowUIHUD();
        }
        else
        {
            HideUIHUD();
        }
    }

    /// <summary>
    /// After any of these three methods at most one avatar light is active.
    /// </summary>
    public void DisableAvaterLight()
    {
        if (objUIAvaterHighLight != null)
        {
            objUIAvaterHighLight.SetActive(false);
        }
        if (objUIAvaterLowLight != null)
        {
            objUIAvaterLowLight.SetActive(false);
        }
    }
    public void EnableAvaterHighLight()
    {
        if (objUIAvaterHighLight != null)
        {
            objUIAvaterHighLight.SetActive(true);
        }
        if (objUIAvaterLowLight != null)
        {
            objUIAvaterLowLight.SetActive(false);
        }
    }
    public void EnableAvaterLowLight()
    {
        if (objUIAvaterHighLight != null)
        {
            objUIAvaterHighLight.SetActive(false);
        }
        if (objUIAvaterLowLight != null)
        {
            objUIAvaterLowLight.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the panel for a drop source: nDropType picks the feature and nDropParam a sub-page,
    /// shop or id. In most cases the expected panel id is stored before the panel is requested, so
    /// CheckJumpPanelDone runs when ShowUIToScreen reports it. Some social cases instead move the
    /// player and hide or destroy normal and top panels directly. Unknown types or params do
    /// nothing.
    /// </summary>
    public void JumpPanel(int nDropType, int nDropParam)
    {
        switch (nDropType)
        {
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_LOTTERY:
                {
                    // 抽奖
                    nJumpUIPanelID = UIWidgetDefine.UIID_LOTTERY_EXTRACT_GENERAL_PANEL;
                    CUIPanelContral.ShowLotteryGeneralPanel();
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_LOTTERY_WEAPON:
                {
                    // 抽奖武器
                    nJumpUIPanelID = UIWidgetDefine.UIID_LOTTERY_EXTRACT_EQUIP_PANEL;
                    CUIPanelContral.ShowLotteryEquipPanel();
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_ACTIVE:
                {
                    switch (nDropParam)
                    {
                        case (int)DROP_ACTIVE_TYPE.DROP_ACTIVE_TYPE_ACTIVE:
                            {
                                // 活动
                                nJumpUIPanelID = UIWidgetDefine.UIID_GAME_ACTIVE_PANEL;
                                CUIPanelContral.ShowGameActivePanel();
                            }
                            break;
                        case (int)DROP_ACTIVE_TYPE.DROP_ACTIVE_TYPE_ARENA:
                            {
                                // 竞技场
                                nJumpUIPanelID = UIWidgetDefine.UIID_ARENA_MAIN_PANEL;
                                CUIPanelContral.ShowArenaMainPanel();
                            }
                            break;
                        case (int)DROP_ACTIVE_TYPE.DROP_ACTIVE_TYPE_WEEK_BOSS:
                            {
                                // 周三Boss
                                nJumpUIPanelID = UIWidgetDefine.UIID_TEAMBOSS_MAIN_PANEL;
                                CUIPanelContral.ShowTeamBossMainPanel();
                            }
                            break;
                        case (int)DROP_ACTIVE_TYPE.DROP_ACTIVE_TYPE_SOLO_BOSS:
                            {
                                // 单人Boss
                                nJumpUIPanelID = UIWidgetDefine.UIID_BOSS_MAIN_PANEL;
                                CUIPanelContral.ShowBossMainPanel();
                            }
                            break;
                        case 5:
                            {
                                // 军团副本
                                nJumpUIPanelID = UIWidgetDefine.UIID_MILITARY_ARMY_MAIN_PANEL;
                                CUIPanelContral.ShowMilitrayDuplicatePanel();
                            }
                            break;
                        case 6:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_PANEL_EXPEDITION_DUPLICATE;
                                CUIPanelContral.ShowExpeditionDuplicatePanel();
                            }
                            break;
                        case 7:
                            {
                                // 探宝
                                nJumpUIPanelID = UIWidgetDefine.UIID_TREASURE_ACTIVE_PANEL;
                                CUIPanelContral.ShowTreasureActivePanel();
                            }
                            break;
                        case 8:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_NMRQ_MAIN_PANEL;
                                CUIPanelContral.ShowNMRQMainPanel();
                            }
                            break;
                        case 9:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_BGMZ_PANEL;
                                CUIPanelContral.ShowBGMZPanel();
                            }
                            break;
                        case 10:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_MARTIAL_ARTS_MAIN_PANEL;
                                CUIPanelContral.ShowMartialArtsPanel();
                            }
                            break;
                    }
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_COMMON_DUPLICATE:
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_COMMON_DUPLICATE2:
                {
                    // 普通副本
                    nJumpUIPanelID = UIWidgetDefine.UIID_DUPLICATE_MAIN_PANEL;
                    // Param 0 opens the duplicate list in model 0. Any other param goes to
                    // SkipToDuplicate, and the expected panel becomes the wipe-out panel if
                    // CGlobalData.nDuplicateWipeModel is 1 after that call.
                    if (nDropParam == 0)
                    {
                        CGlobalData.nDuplicateModel = 0;
                        CUIPanelContral.ShowDuplicateMainPanel();
                    }
                    else
                    {
                        CUIPanelContral.SkipToDuplicate(nDropParam);
                        if (CGlobalData.nDuplicateWipeModel == 1)
                        {
                            nJumpUIPanelID = UIWidgetDefine.UIID_PANEL_WIPEOUT;
                        }
                        else
                        {
                            nJumpUIPanelID = UIWidgetDefine.UIID_DUPLICATE_MAIN_PANEL;
                        }
                        
                    }
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_ELITE_DUPLICATE:
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_ELITE_DUPLICATE2:
                {
                    // 精英副本
                    if(nDropParam == 0)
                    {
                        // Same as the common duplicate case, but param 0 selects model 1.
                        nJumpUIPanelID = UIWidgetDefine.UIID_DUPLICATE_MAIN_PANEL;
                        CGlobalData.nDuplicateModel = 1;
                        CUIPanelContral.ShowDuplicateMainPanel();
                    }
                    else
                    {
                        CUIPanelContral.SkipToDuplicate(nDropParam);
                        if (CGlobalData.nDuplicateWipeModel == 1)
                        {
                            nJumpUIPanelID = UIWidgetDefine.UIID_PANEL_WIPEOUT;
                        }
                        else
                        {
                            nJumpUIPanelID = UIWidgetDefine.UIID_DUPLICATE_MAIN_PANEL;
                        }
                    }
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_SOCIAL:
                {
                    switch(nDropParam)
                    {
                        case (int)DROP_SOCIAL_TYPE.DROP_SOCIAL_TYPE_MAIN:
                            {
                                // 跳转到社交主界面
                                EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelEnterWorld");
                                // This case sets no jump id, so the hiding that CheckJumpPanelDone
                                // would do is done here instead.
                                singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL);
                                singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL, 0);
                                singleton.HideUIByType(UI_TYPE.UI_TYPE_TOP, 0);
                            }
                            break;
                        case (int)DROP_SOCIAL_TYPE.DROP_SOCIAL_TYPE_BAG:
                            {
                                // 跳转到背包界面
                                EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelEnterWorld");
                                nJumpUIPanelID = UIWidgetDefine.UIID_SALARY_PANEL;
                                CUIPanelContral.ShowSalaryPanel();
                            }
                            break;
                        case (int)DROP_SOCIAL_TYPE.DROP_SOCIAL_TYPE_SHOP:
                            {
                                // 跳转到商场界面
                                EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelEnterWorld");
                                EventDispatcher.GameWorld.DispatchEvent("strSocialMoveToCity", CGlobalData.nowAutoOpenCityID);
                                singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL);
                                // Destroying rather than hiding also removes these panels from the
                                // scene snapshot through DestroyUIByType, unlike the hide used in
                                // the main social case.
                                singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL, 0);
                                singleton.DestroyUIByType(UI_TYPE.UI_TYPE_TOP, 0);
                            }
                            break;
                        case (int)DROP_SOCIAL_TYPE.DROP_SOCIAL_TYPE_DAILY_TASK:
                            {
                                // 跳转到每日任务
                                EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelEnterWorld");
                                CGlobalData.nowActionPanelOpenSubPage = 1;
                                nJumpUIPanelID = UIWidgetDefine.UIID_ACTION_TASK_PANEL;
                                CUIPanelContral.ShowActionTaskPanel();
                            }
                            break;
                        case (int)DROP_SOCIAL_TYPE.DROP_SOCIAL_TYPE_WEEKLY_TASK:
                            {
                                // 跳转到周常任务
                                EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelEnterWorld");
                                CGlobalData.nowActionPanelOpenSubPage = 2;
                                nJumpUIPanelID = UIWidgetDefine.UIID_ACTION_TASK_PANEL;
                                CUIPanelContral.ShowActionTaskPanel();
                            }
                            break;
                        case (int)DROP_SOCIAL_TYPE.DROP_SOCIAL_TYPE_DAILY_TRAIN:
                            {
                                // 跳转到每日试炼
                                EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelEnterWorld");
                                EventDispatcher.GameWorld.DispatchEvent("strSocialMoveToCity", CGlobalData.nowAutoOpenCityID);
                                singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL);
                                singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL, 0);
                                singleton.DestroyUIByType(UI_TYPE.UI_TYPE_TOP, 0);
                            }
                            break;
                        case (int)DROP_SOCIAL_TYPE.DROP_SOCIAL_TYPE_RUMOUR:
                            {
                                // 跳转到传言
                                EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelEnterWorld");
                                nJumpUIPanelID = UIWidgetDefine.UIID_MINI_MAP_PANEL;
                                CUIPanelContral.ShowMiniMapPanelByCityLevel(0);
                            }
                            break;
                        case (int)DROP_SOCIAL_TYPE.DROP_SOCIAL_TYPE_BOSS_SIGNUP:
                            {
                                // 跳转到BossShangBaoUIPanel
                                EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelEnterWorld");
                                nJumpUIPanelID = UIWidgetDefine.UIID_MAP_RUMOUR_PANEL;
                                CUIPanelContral.ShowMapRumourPanel();
                            }
                            break;
                        case (int)DROP_SOCIAL_TYPE.DROP_SOCIAL_TYPE_BOSS_BATTLE:
                            {
                                // 跳转到Boss战斗
                                EventDispatcher.GameWorld.DispatchEvent("strSocialMoveToBoss");
                                singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL);
                                singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL, 0);
                                singleton.DestroyUIByType(UI_TYPE.UI_TYPE_TOP, 0);
                            }
                            break;
                        case (int)DROP_SOCIAL_TYPE.DROP_SOCIAL_TYPE_DROP:
                            {
                                // 跳转到地图补给
                                EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelEnterWorld");
                                EventDispatcher.GameWorld.DispatchEvent("strSocialMoveToCity", CGlobalData.nowAutoOpenCityID);
                                singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL);
                                singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL, 0);
                                singleton.DestroyUIByType(UI_TYPE.UI_TYPE_TOP, 0);
                            }
                            break;
                        case (int)DROP_SOCIAL_TYPE.DROP_SOCIAL_TYPE_PAGODA:
                            {
                                // 跳转到勇者之塔
                                EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelEnterWorld");
                                EventDispatcher.GameWorld.DispatchEvent("strSocialMoveToCity", CGlobalData.nowAutoOpenCityID);
                                singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL);
                                singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL, 0);
                                singleton.DestroyUIByType(UI_TYPE.UI_TYPE_TOP, 0);
                            }
                            break;
                        case 11:
                            {
                                // 城市
                                EventDispatcher.GameWorld.DispatchEvent("strSocialMoveToCity", CGlobalData.nowAutoOpenCityID);
                                singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL);
                                singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL, 0);
                                singleton.DestroyUIByType(UI_TYPE.UI_TYPE_TOP, 0);
                            }
                            break;
                        case 12:
                            {
                                //跳转到军团资源挑战boss
                                EventDispatcher.GameWorld.DispatchEvent("strSocialMoveToCorpResBoss");
                                singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL);
                                singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL, 0);
                                singleton.DestroyUIByType(UI_TYPE.UI_TYPE_TOP, 0);
                            }
                            break;
                    }
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_SHOP:
                {
                    // Every shop param, including the default branch, expects this same panel id.
                    nJumpUIPanelID = UIWidgetDefine.UIID_SHOP_PANEL;

                    switch (nDropParam)
                    {
                        case (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_ARENA:// 竞技场
                            {
                                CUIPanelContral.ShowArenaExchangeShopPanel();
                            }
                            break;
                        case (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_PEERAGE:// 爵位兑换
                            {
                                CUIPanelContral.ShowPeerageShopPanel();
                            }
                            break;
                        case (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_CORP:// 军团商店
                            {
                                CUIPanelContral.ShowCorpExchangeShopPanel();
                            }
                            break;
                        case (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_EQUIP:// 装备商店
                            {
                                CUIPanelContral.ShowEquipmentExchangeShopPanel();
                            }
                            break;
                        case (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_EXPEDITION:// 军团远征
                            {
                                CUIPanelContral.ShowExpeditionShopPanel();
                            }
                            break;
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:// 战功商店
                            {
                                CUIPanelContral.ShowHonorPanel();
                            }
                            break;
                        case (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_MYSTERIOUS:// 神秘商店
                            {
                                CUIPanelContral.ShowMysteryShopPanel();
                            }
                            break;
                        case (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_NORMAL:// 普通商店
                            {
                                CUIPanelContral.ShowShopPanel();
                            }
                            break;
                        case (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_REPAIR:// 修理商店	
                            {
                                CUIPanelContral.ShowRepairShop();
                            }
                            break;
                        case (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_MILTSTR:// 军团大战兑换
                            {
                                CUIPanelContral.ShowMilitrayDuplicateShopPanel();
                            }
                            break;
                        case (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_GENERAL :// 武将兑换
                            {
                                CUIPanelContral.ShowGeneralExchangeShopPanel();
                            }
                            break;
                        default:
                            {
                                CUIPanelContral.ShowShopPanel();
                            }
                            break;
                    }
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_RECHARGE: // 充值
                {
                    switch (nDropParam)
                    {
                        case (int)DROP_RECHARGE_TYPE.DROP_RECHARGE_TYPE_PAY:
                        case (int)DROP_RECHARGE_TYPE.DROP_RECHARGE_TYPE_JUMP:
                           	{
                                nJumpUIPanelID = UIWidgetDefine.UIID_RECHARGE_PANEL;
                                CUIPanelContral.ShowPayPanel();
                            }
                            break;
                        case (int)DROP_RECHARGE_TYPE.DROP_RECHARGE_TYPE_FIRST:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_FIRST_RECHARGE_PANEL;
                                CUIPanelContral.ShowFirstChargePanel();
                            }
                            break;
                        case (int)DROP_RECHARGE_TYPE.DROP_RECHARGE_TYPE_BATCH_LOGIN:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_BATCH_CHARGE_PANEL;
                                CUIPanelContral.ShowContinueLoginPanel();
                            }
                            break;
                        case (int)DROP_RECHARGE_TYPE.DROP_RECHARGE_TYPE_SIGN:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_SIGN_GIFT_PANEL;
                                CUIPanelContral.ShowSignPanel();
                            }
                            break;
                        case (int)DROP_RECHARGE_TYPE.DROP_RECHARGE_TYPE_DAILY_CHARGE:
                            {
                                // Sets no jump id, so nJumpUIPanelID keeps its previous value and
                                // CheckJumpPanelDone does not run for this panel.
                                CUIPanelContral.ShowVIPPanel(0);
                            }
                            break;
                        case (int)DROP_RECHARGE_TYPE.DROP_RECHARGE_TYPE_TOTAL_BATCH_LOGIN:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_SIGN_GIFT_PANEL;
                                CUIPanelContral.ShowSignPanel();                            
                            }
                            break;
                    }
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_ROLE_VIEW:
                {
                    // 武将界面
                    nJumpUIPanelID = UIWidgetDefine.UIID_ROLE_LIST_PANEL;
                    CUIPanelContral.ShowRoleListPanel();
                 }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_EQUIP_UPGRADE:
                {
                    // 装备界面
                    nJumpUIPanelID = UIWidgetDefine.UIID_EQUIP_PANEL;
                    CUIPanelContral.ShowEquipPanel();
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_GEM:
                {
                    // 宝物界面
                    nJumpUIPanelID = UIWidgetDefine.UIID_TREASURE_LIST_PANEL;
                    CUIPanelContral.ShowTreasureListPanel();
                 }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_BUY:
                {
                    switch(nDropParam)
                    {
                        case (int)DROP_BUY_TYPE.DROP_BUY_TYPE_STRENGTH:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_STRENGTH_BUY_PANEL;
                                CUIPanelContral.ShowStrengthBuyPanel();
                            }
                            break;
                        case (int)DROP_BUY_TYPE.DROP_BUY_TYPE_PRACTICE:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_PROACTIVE_BUY_PANEL;
                                CUIPanelContral.ShowProactiveBuyPanel();
                            }
                            break;
                        case (int)DROP_BUY_TYPE.DROP_BUY_TYPE_MONET:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_MONEY_BUY_PANEL;
                                CUIPanelContral.ShowMoneyBuyPanel();
                            }
                            break;
                    }
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_WEEKDAY_TASK:
                {
                    nJumpUIPanelID = UIWidgetDefine.UIID_OPERATE_ACTIVE_PANEL;
                    CUIPanelContral.ShowOperateActivePanel();
                }
                break;

            case (int)DROP_UI_TYPE.DROP_UI_TYPE_PREVIEW_ROLE://武将预览界面
                {
                    nJumpUIPanelID = UIWidgetDefine.UIID_ROLE_DETAIL_PANEL;
                    CUIPanelContral.ShowRoleViewPanel(nDropParam);
                }
                break;

            case (int)DROP_UI_TYPE.DROP_UI_TYPE_PEERAGE://爵位界面
                {
                    nJumpUIPanelID = UIWidgetDefine.UIID_PEERAGE_PANEL;
                    CUIPanelContral.ShowPeeragePanel();
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_RANK: //排行版
                {
                    switch (nDropParam)
                    { 
                        case 3:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_RANK_LIST_PANEL;
                                CUIPanelContral.ShowPeerageRankPanel();
                            }
                            break;
                        case 1:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_RANK_LIST_PANEL;
                                CUIPanelContral.ShowForceRankPanel();
                            }
                            break;
                        case 2:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_RANK_LIST_PANEL;
                                CUIPanelContral.ShowLevelRankPanel();
                            }
                            break;
                        case 4:
                            {
                                nJumpUIPanelID = UIWidgetDefine.UIID_RANK_LIST_PANEL;
                                CUIPanelContral.ShowArenaRankPanel();
                            }
                            break;

                    }
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_BAG:
                {
                    nJumpUIPanelID = UIWidgetDefine.UIID_BAG_PANEL;
                    CUIPanelContral.ShowBagPanel();
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_OTHER_PLAYER_MAIN://其他玩家界面(详细信息面板)
                {
                    nJumpUIPanelID = UIWidgetDefine.UIID_OTHER_PLAYER_MAIN_PANEL;
                    CUIPanelContral.ShowOtherPlayerMainPanel();
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_CORP:
                {
                    // Params 4 and 5 open their panels without a jump id. Other params choose the
                    // main or the join panel depending on whether the player has a corps id.
                    if (nDropParam == 4)
                    {
                        CUIPanelContral.ShowCorpBossPanel();
                    }
                    else if (nDropParam == 5)
                    {
                        CUIPanelContral.ShowGuildWarPanel();
                    }
                    else if (CData.playerInfo.nCorpsID != 0)
                    {
                        nJumpUIPanelID = UIWidgetDefine.UIID_CORP_MAIN_PANEL;
                        CUIPanelContral.ShowCorpMainPanel();
                    }
                    else
                    {
                        nJumpUIPanelID = UIWidgetDefine.UIID_CORP_JOIN_PANEL;
                        CUIPanelContral.ShowCorpJoinPanel();
                    }
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_EQUIP_PREVIEW:       //装备预览
                {
                    nJumpUIPanelID = UIWidgetDefine.UIID_EQUIP_PANEL;
                    CUIPanelContral.ShowEquipPanel();
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_FORMATION:
                {
                    //阵法
                    nJumpUIPanelID = UIWidgetDefine.UIID_FORMATION_PANEL;
                    CUIPanelContral.ShowPhalanxPanel();
                }
                break;
            case (int)DROP_UI_TYPE.DROP_UI_TYPE_WORLDMONSTER:
                {
                    // 世界怪物
                    singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL);
                    singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL, 0);
                    singleton.HideUIByType(UI_TYPE.UI_TYPE_TOP, 0);
                    EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelEnterWorld");
                    nJumpUIPanelID = UIWidgetDefine.UIID_WORLD_MONSTER_MAP_PANEL;
                    CUIPanelContral.ShowWorldMonsterMapPanel();
                }
                break;
        }
    }

    /// <summary>
    /// Runs on every ShowUIToScreen but acts only for the id JumpPanel is waiting for, then clears
    /// it, so each jump is handled once. It destroys the message float panel first. Then, depending
    /// on the target, it hides other panels of the same types while sparing the target, and
    /// reattaches the HUD top and background parts to it. The mini map target destroys competing
    /// normal and top panels instead of hiding them.
    /// </summary>
    private void CheckJumpPanelDone(int nUIID)
    {
        if (nUIID == 0)
        {
            return;
        }
        if (nJumpUIPanelID != nUIID)
        {
            return;
        }

        singleton.DestroyUIByID(UIWidgetDefine.UIID_MESSAGE_FLOAT_PANEL);

        switch (nUIID)
        {
            //需要处理主界面隐藏
            case UIWidgetDefine.UIID_ROLE_LIST_PANEL:
            // In this group the actor panel is the one normal HUD panel spared, and the main HUD
            // panel is hidden by event.
            case UIWidgetDefine.UIID_LOTTERY_EXTRACT_GENERAL_PANEL:
            case UIWidgetDefine.UIID_LOTTERY_EXTRACT_EQUIP_PANEL:
            case UIWidgetDefine.UIID_EQUIP_PANEL:
            case UIWidgetDefine.UIID_BOSS_MAIN_PANEL:
            case UIWidgetDefine.UIID_TEAMBOSS_MAIN_PANEL:
            case UIWidgetDefine.UIID_GAME_ACTIVE_PANEL:
            case UIWidgetDefine.UIID_OPERATE_ACTIVE_PANEL:
            case UIWidgetDefine.UIID_CORP_MAIN_PANEL:
            case UIWidgetDefine.UIID_MILITARY_ARMY_MAIN_PANEL:
            case UIWidgetDefine.UIID_ROLE_DETAIL_PANEL:
            case UIWidgetDefine.UIID_ARENA_MAIN_PANEL:
            case UIWidgetDefine.UIID_SHOP_PANEL:
            case UIWidgetDefine.UIID_RANK_LIST_PANEL:
            case UIWidgetDefine.UIID_OTHER_PLAYER_MAIN_PANEL:
            case UIWidgetDefine.UIID_TREASURE_ACTIVE_PANEL:
            case UIWidgetDefine.UIID_BGMZ_PANEL:
            case UIWidgetDefine.UIID_BAG_PANEL:
            case UIWidgetDefine.UIID_TREASURE_LIST_PANEL:
            case UIWidgetDefine.UIID_PANEL_EXPEDITION_DUPLICATE:
                {
                    EventDispatcher.GameWorld.DispatchEvent("strHideMainHUDMainPanel");
                    singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, UIWidgetDefine.UIID_PLAYER_ACTOR_PANEL);
                    singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL, nUIID);
                    singleton.HideUIByType(UI_TYPE.UI_TYPE_TOP, nUIID);
                    singleton.CheckAndShowHUDTopPanel(nUIID);
                    singleton.CheckAndShowHUDBackgroundPanel(nUIID);
                }
                break;
            // These targets leave other panels visible and only reattach the HUD parts.
            case UIWidgetDefine.UIID_SIGN_GIFT_PANEL:
            case UIWidgetDefine.UIID_BATCH_CHARGE_PANEL:
            case UIWidgetDefine.UIID_FIRST_RECHARGE_PANEL:
            case UIWidgetDefine.UIID_PROACTIVE_BUY_PANEL:
            case UIWidgetDefine.UIID_NMRQ_MAIN_PANEL:
            case UIWidgetDefine.UIID_CORP_JOIN_PANEL:
            case UIWidgetDefine.UIID_FORMATION_PANEL:
            case UIWidgetDefine.UIID_MAP_RUMOUR_PANEL:
            case UIWidgetDefine.UIID_RECHARGE_PANEL:
            case UIWidgetDefine.UIID_PEERAGE_PANEL:
            case UIWidgetDefine.UIID_MONEY_BUY_PANEL:
            case UIWidgetDefine.UIID_STRENGTH_BUY_PANEL:
                {
                    singleton.CheckAndShowHUDTopPanel(nUIID);
                    singleton.CheckAndShowHUDBackgroundPanel(nUIID);
                }
                break;
            // Here every other normal HUD panel is hidden too, including the main HUD; only the
            // target is spared.
            case UIWidgetDefine.UIID_DUPLICATE_MAIN_PANEL:
            case UIWidgetDefine.UIID_ACTION_TASK_PANEL:
                {
                    singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, nUIID);
                    singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL, nUIID);
                    singleton.HideUIByType(UI_TYPE.UI_TYPE_TOP, nUIID);
                    singleton.CheckAndShowHUDTopPanel(nUIID);
                    singleton.CheckAndShowHUDBackgroundPanel(nUIID);
                }
                break;
            case UIWidgetDefine.UIID_SALARY_PANEL:
                {
                    singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL);
                    singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL, nUIID);
                    singleton.HideUIByType(UI_TYPE.UI_TYPE_TOP, nUIID);
                    singleton.CheckAndShowHUDTopPanel(nUIID);
                    singleton.CheckAndShowHUDBackgroundPanel(nUIID);
                }
                break;
            case UIWidgetDefine.UIID_MINI_MAP_PANEL:
                {
                    EventDispatcher.GameWorld.DispatchEvent("strHideMainHUDMainPanel");
                    singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, nUIID);
                    singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL, nUIID);
                    singleton.DestroyUIByType(UI_TYPE.UI_TYPE_TOP, nUIID);
                    singleton.CheckAndShowHUDTopPanel(nUIID);
                    singleton.CheckAndShowHUDBackgroundPanel(nUIID);
                }
                break;
            // A target not listed still clears the jump id, with no other changes.
            default:
                {
                }
                break;
        }
        nJumpUIPanelID = 0;
    }
    #endregion // OnShowUIEvent
}
