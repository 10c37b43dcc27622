/*
 * Drives the map's rumour panel: on load it builds a grid of event rows (mystery shop, trade, pub,
 * city war), orders them by the title level each one unlocks at, and wires two tab buttons that
 * switch between the event list and a timer panel. When the UI manager reports this panel loaded,
 * it sends its data queries. The dispatcher handlers registered in Awake then redraw single rows
 * as matching events arrive, while the task-completion event redraws every row. Other panels being
 * shown can hide or destroy it. Handlers are registered in Awake and removed under the same event
 * names in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapRumourPanel : MonoBehaviour
{
    private UIGrid m_grid;
    private MapRumourPanelSubItemMysteryShop m_subItemMysteryShop;
    private MapRumourPanelSubItemRunBusiness m_subItemRunBusiness;
    private MapRumourPanelSubItemPub m_subItemPub;
    private MapRumourPanelSubCityWar m_subCityWar;
    private MapRumourPanelSubTreasureMap m_subTreasureMap;
    private MapTimerActivePanel m_subTimerActive;
    private GameObject m_goEvent;
    private ExButton m_btnEvent;
    private ExButton m_btnTime;
    /// <summary>
    /// Rows ordered by unlock level; filled in CreateUI, where the treasure map row and the timer
    /// panel are left out of it.
    /// </summary>
    private List<MapRumourPanelSubItemBase> m_lstItem = new List<MapRumourPanelSubItemBase>();
    private void Awake()
    {
        // Children are looked up first so the fields the handlers use are set before any event can
        // reach them.
        this.CreateUI();
        EventDispatcher.GameWorld.Regist("LoadUIComplete", new MyEventHandler(this.OnLoadUICompleteEvent));
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", new MyEventHandler(this.OnShowUIToScreenEvent));
        EventDispatcher.GameWorld.Regist("actCompleteTask", new MyEventHandler(this.OnUpdateUI));
        EventDispatcher.GameWorld.Regist("strDrunkeryOptRefresh", new MyEventHandler(this.OnEventDrunkeyRefresh));
        EventDispatcher.GameWorld.Regist("strQueryUserTradeInfo", new MyEventHandler(this.OnUpdateRunBusinessUI));
        EventDispatcher.GameWorld.Regist("strQueryDrunkeryInfo", new MyEventHandler(this.OnUpdateCityPubUI));
        EventDispatcher.GameWorld.Regist("WorldBossStatus", new MyEventHandler(this.OnEventQueryWorldBossStatus));
        EventDispatcher.GameWorld.Regist("world_boss_query_killer", new MyEventHandler(this.OnEventQueryWorldBossKiller));
        EventDispatcher.GameWorld.Regist("queryMysteryShopOpt", new MyEventHandler(this.OnUpdateMysteryShopUI));
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", new MyEventHandler(this.OnLoadUICompleteEvent));
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", new MyEventHandler(this.OnShowUIToScreenEvent));
        EventDispatcher.GameWorld.UnRegist("actCompleteTask", new MyEventHandler(this.OnUpdateUI));
        EventDispatcher.GameWorld.UnRegist("strDrunkeryOptRefresh", new MyEventHandler(this.OnEventDrunkeyRefresh));
        EventDispatcher.GameWorld.UnRegist("strQueryUserTradeInfo", new MyEventHandler(this.OnUpdateRunBusinessUI));
        EventDispatcher.GameWorld.UnRegist("strQueryDrunkeryInfo", new MyEventHandler(this.OnUpdateCityPubUI));
        EventDispatcher.GameWorld.UnRegist("WorldBossStatus", new MyEventHandler(this.OnEventQueryWorldBossStatus));
        EventDispatcher.GameWorld.UnRegist("world_boss_query_killer", new MyEventHandler(this.OnEventQueryWorldBossKiller));
        EventDispatcher.GameWorld.UnRegist("queryMysteryShopOpt", new MyEventHandler(this.OnUpdateMysteryShopUI));
    }

    private void CreateUI()
    {
        Utils.AttachComponentByPath<MapRumourPanelSubItemMysteryShop>(ref this.m_subItemMysteryShop, base.transform, "PanelMain/GoMainScroll/Scroll View/Grid/RumourItemMysteryShop", false, true);
        this.m_lstItem.Add(this.m_subItemMysteryShop);
        Utils.AttachComponentByPath<MapRumourPanelSubItemRunBusiness>(ref this.m_subItemRunBusiness, base.transform, "PanelMain/GoMainScroll/Scroll View/Grid/RumourItemRunBusiness", false, true);
        this.m_lstItem.Add(this.m_subItemRunBusiness);
        Utils.AttachComponentByPath<MapRumourPanelSubItemPub>(ref this.m_subItemPub, base.transform, "PanelMain/GoMainScroll/Scroll View/Grid/RumourItemPub", false, true);
        this.m_lstItem.Add(this.m_subItemPub);
        Utils.AttachComponentByPath<MapRumourPanelSubCityWar>(ref this.m_subCityWar, base.transform, "PanelMain/GoMainScroll/Scroll View/Grid/RumourCityWar", false, true);
        this.m_lstItem.Add(this.m_subCityWar);
        Utils.AttachComponentByPath<MapRumourPanelSubTreasureMap>(ref this.m_subTreasureMap, base.transform, "PanelMain/GoMainScroll/Scroll View/Grid/RumourTreasureMap", false, true);
        // The treasure map row is attached but hidden and kept out of the sorted list.
        Utils.SetActiveSafety<MapRumourPanelSubTreasureMap>(this.m_subTreasureMap, false);
        Utils.AttachComponentByPath<MapTimerActivePanel>(ref this.m_subTimerActive, base.transform, "PanelMain/TimerActive", false, true);
        // RepositionCell must come before the sort because it writes the openStateID values the
        // comparison reads; a row whose config is missing keeps the base default of -1 and sorts
        // first.
        this.RepositionCell();
        this.m_lstItem.Sort(new System.Comparison<MapRumourPanelSubItemBase>(this.SortByStateID));
        this.m_grid = Utils.FindChildComponentByPath<UIGrid>(base.gameObject, "PanelMain/GoMainScroll/Scroll View/Grid", true);
        // Lays the grid out again now that the rows have been renamed and the treasure map row
        // hidden.
        this.m_grid.Reposition();
        this.m_goEvent = base.transform.FindChild("PanelMain/GoMainScroll").gameObject;
        // Starts on the event tab; the timer panel is only shown through onBtnTime.
        this.m_subTimerActive.gameObject.SetActive(false);
        this.m_btnEvent = Utils.FindChildComponentByPath<ExButton>(base.gameObject, "PanelMain/btnPanel/btnEvent", true);
        this.m_btnEvent.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.onBtnEvent)));
        this.m_btnTime = Utils.FindChildComponentByPath<ExButton>(base.gameObject, "PanelMain/btnPanel/btnTime", true);
        this.m_btnTime.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.onBtnTime)));
    }

    /// <summary>
    /// Selects the event tab: each button's normalSprite object acts as its selected marker, so
    /// only this tab's marker is shown, and the event scroll area replaces the timer panel.
    /// </summary>
    private void onBtnEvent()
    {
        Utils.SetActiveSafety(this.m_btnTime.normalSprite.gameObject, false);
        Utils.SetActiveSafety(this.m_btnEvent.normalSprite.gameObject, true);
        Utils.SetActiveSafety<MapTimerActivePanel>(this.m_subTimerActive, false);
        Utils.SetActiveSafety(this.m_goEvent, true);
    }

    /// <summary>
    /// Mirror of onBtnEvent for the timer tab; it also asks the timer panel to refresh its content
    /// each time the tab is opened.
    /// </summary>
    private void onBtnTime()
    {
        Utils.SetActiveSafety(this.m_btnTime.normalSprite.gameObject, true);
        Utils.SetActiveSafety(this.m_btnEvent.normalSprite.gameObject, false);
        Utils.SetActiveSafety<MapTimerActivePanel>(this.m_subTimerActive, true);
        Utils.SetActiveSafety(this.m_goEvent, false);
        this.m_subTimerActive.ShowAcitvePanel();
    }

    /// <summary>
    /// Redraws every row in turn and then hides the loading panel; reached from the task-completion
    /// event.
    /// </summary>
    private void UpdateUI()
    {
        this.UpdateWorldBossUI();
        this.UpdateMysteryShopUI();
        this.UpdateCityPubUI();
        this.UpdateRunBusinessUI();
        this.UpdateCityWar();
        CUIManager.singleton.HidePanelLoadingPanel();
    }

    private void UpdateWorldBossUI()
    {
    }

    private void UpdateCityWar()
    {
        this.m_subCityWar.UpdateUI();
    }

    private void UpdateMysteryShopUI()
    {
        this.m_subItemMysteryShop.UpdateUI();
    }

    /// <summary>
    /// Shows the first map event whose template has the pub require type, passing its template ID
    /// to the pub row; null entries and templates missing from config are skipped, and with no
    /// match the row gets 0.
    /// </summary>
    private void UpdateCityPubUI()
    {
        List<CTaskUnitData> allMapEvent = CData.taskData.GetAllMapEvent();
        bool bFound = false;
        for (int i = 0; i < allMapEvent.Count; i++)
        {
            if (allMapEvent[i] != null)
            {
                CTaskTemplateUnitConfig taskByID = CConfig.Task.GetTaskByID(allMapEvent[i].nTaskTemplateID);
                if (taskByID != null && taskByID.nRequireType == CTaskTemplateConfig.MAP_EVENT_PUB)
                {
                    this.m_subItemPub.SetData(allMapEvent[i].nTaskTemplateID);
                    bFound = true;
                    break;
                }
            }
        }
        if (!bFound)
        {
            this.m_subItemPub.SetData(0);
        }
    }

    /// <summary>
    /// Same scan as UpdateCityPubUI for the trade require type. Example: events whose templates are
    /// of types pub, trade, trade give the first trade template's ID; the second is never reached
    /// because of the break.
    /// </summary>
    private void UpdateRunBusinessUI()
    {
        List<CTaskUnitData> allMapEvent = CData.taskData.GetAllMapEvent();
        bool bFound = false;
        for (int i = 0; i < allMapEvent.Count; i++)
        {
            if (allMapEvent[i] != null)
            {
                CTaskTemplateUnitConfig taskByID = CConfig.Task.GetTaskByID(allMapEvent[i].nTaskTemplateID);
                if (taskByID != null && taskByID.nRequireType == CTaskTemplateConfig.MAP_EVENT_TRADE)
                {
                    this.m_subItemRunBusiness.SetData(allMapEvent[i].nTaskTemplateID);
                    bFound = true;
                    break;
                }
            }
        }
        if (!bFound)
        {
            this.m_subItemRunBusiness.SetData(0);
        }
    }

    /// <summary>
    /// For each row, copies its unlock title level from the fun-open config into openStateID and
    /// also names the row's transform after it, e.g. a level of 12 makes the child named "12". Rows
    /// whose config unit is missing keep their previous ID and name.
    /// </summary>
    private void RepositionCell()
    {
        CFunOpenUnitConfig funOpenConfigUnit = CConfig.FunOpen.GetFunOpenConfigUnit(CFunOpenConfig.FUN_TYPE_CITY_CARRISON);
        if (funOpenConfigUnit != null)
        {
            this.m_subCityWar.openStateID = funOpenConfigUnit.nUnlockTitleLevel;
            this.m_subCityWar.transform.name = funOpenConfigUnit.nUnlockTitleLevel.ToString();
        }
        funOpenConfigUnit = CConfig.FunOpen.GetFunOpenConfigUnit(CFunOpenConfig.FUN_TYPE_CITY_TRADE);
        if (funOpenConfigUnit != null)
        {
            this.m_subItemRunBusiness.openStateID = funOpenConfigUnit.nUnlockTitleLevel;
            this.m_subItemRunBusiness.transform.name = funOpenConfigUnit.nUnlockTitleLevel.ToString();
        }
        funOpenConfigUnit = CConfig.FunOpen.GetFunOpenConfigUnit(CFunOpenConfig.FUN_TYPE_MYSTERIOUS);
        if (funOpenConfigUnit != null)
        {
            this.m_subItemMysteryShop.openStateID = funOpenConfigUnit.nUnlockTitleLevel;
            this.m_subItemMysteryShop.transform.name = funOpenConfigUnit.nUnlockTitleLevel.ToString();
        }
        funOpenConfigUnit = CConfig.FunOpen.GetFunOpenConfigUnit(CFunOpenConfig.FUN_TYPE_CITY_PUB);
        if (funOpenConfigUnit != null)
        {
            this.m_subItemPub.openStateID = funOpenConfigUnit.nUnlockTitleLevel;
            this.m_subItemPub.transform.name = funOpenConfigUnit.nUnlockTitleLevel.ToString();
        }
    }

    /// <summary>
    /// Comparison for List.Sort: ascending by openStateID, so rows unlocking at levels 5, 12 and 30
    /// come out in that order.
    /// </summary>
    private int SortByStateID(MapRumourPanelSubItemBase itemA, MapRumourPanelSubItemBase itemB)
    {
        if ((itemA != null) && (itemB != null))
        {
            return itemA.openStateID.CompareTo(itemB.openStateID);
        }
        return itemA.transform.name.CompareTo(itemB.transform.name);
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        // Parameter 0 carries the ID of the panel that finished loading; only this panel's ID
        // triggers the setup below.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_MAP_RUMOUR_PANEL)
        {
            // Sends the queries for tasks, pub, trade, world boss and mystery shop; those rows are
            // redrawn later by the handlers registered in Awake, not here. The city war row is
            // drawn at once from the config and player data it reads directly, and the event tab
            // is selected.
            CData.taskData.QueryTaskList(0);
            CData.cityInfo.QueryDrunkeryInfo();
            CData.cityInfo.QueryCityTradeInfo();
            CData.duplicate.QueryWorldBossStatus();
            CData.duplicate.QueryWorldBossInfo();
            CData.shop.QueryMysteryShopInfo();
            this.UpdateCityWar();
            this.onBtnEvent();
        }
        return null;
    }

    private object OnShowUIToScreenEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // Opening the world monster map destroys this panel outright, while opening the big map
        // only deactivates it, keeping it for reuse.
        if (nPanelID == CUIIDDefine.UI_WORLD_MONSTER_MAP)
        {
            CUIManager.singleton.DestroyUI(base.gameObject, false);
            return null;
        }
        if (nPanelID == CUIIDDefine.UI_MAP_RUMOUR_PANEL)
        {
            // nEventPageIndex 1 is a one-shot request to open on the timer tab; it is reset to 0
            // so later shows do not switch tabs again.
            if (CGlobalData.nEventPageIndex == 1)
            {
                CGlobalData.nEventPageIndex = 0;
                this.onBtnTime();
            }
            return null;
        }
        if (nPanelID == CUIIDDefine.UI_BIG_MAP_PANEL)
        {
            base.gameObject.SetActive(false);
        }
        return null;
    }

    private object OnUpdateUI(params object[] objs)
    {
        this.UpdateUI();
        return null;
    }

    /// <summary>
    /// Does not redraw here; it re-sends the pub info query instead.
    /// </summary>
    private object OnEventDrunkeyRefresh(params object[] objs)
    {
        CData.cityInfo.QueryDrunkeryInfo();
        return null;
    }

    private object OnEventQueryWorldBossStatus(params object[] objs)
    {
        // For status 2 the killer is queried first and the redraw waits for that reply's handler;
        // any other status redraws right away.
        if (CData.duplicate.GetWorldBossStatus() == 2)
        {
            CData.duplicate.QueryWorldBossKiller();
        }
        else
        {
            this.UpdateWorldBossUI();
        }
        return null;
    }

    private object OnEventQueryWorldBossKiller(params object[] objs)
    {
        this.UpdateWorldBossUI();
        return null;
    }

    private object OnUpdateMysteryShopUI(params object[] objs)
    {
        this.UpdateMysteryShopUI();
        return null;
    }

    private object OnUpdateCityPubUI(params object[] objs)
    {
        this.UpdateCityPubUI();
        return null;
    }

    private object OnUpdateRunBusinessUI(params object[] objs)
    {
        // Trade replies are ignored while the panel is deactivated, e.g. hidden by the big map;
        // the trade row then waits for the next full UpdateUI.
        if (base.gameObject.activeSelf)
        {
            this.UpdateRunBusinessUI();
        }
        return null;
    }
}
