/*
 * Runs the treasure screen as a tabbed panel with five main pages, plus overlay pages that open on
 * top of them. Awake looks up the child pages, tab buttons and highlight sprites once through
 * CreateUI, then subscribes to global events. A tab click, or the treasure UI finishing loading,
 * sets m_nowSelectPageIndex and calls UpdateUI, which syncs the buttons and highlights, hides the
 * pages if the index differs from m_oldSelectPageIndex, and shows the chosen page. Overlay events
 * show selector, help or view pages without changing the tab index, while result events refresh
 * the current page.
 */
using UnityEngine;
using System;

public class TreasureMainPanel : MonoBehaviour
{
    /// <summary>
    /// Tab indices that UpdateUI compares against; PAGE_NONE means no tab is chosen yet, so
    /// UpdateUI enables every button and shows no page.
    /// </summary>
    private const int PAGE_NONE = 0;        // 没有子界面显示时
    private const int PAGE_GOLD_HEART = 1;  // 根源界面
    private const int PAGE_TREASURE_LIST = 2;// 法宝列表界面
    private const int PAGE_TREASURE_COMPOSITE = 3;  // 法宝合成界面
    private const int PAGE_TREASUER_DECOMPOSE = 4;  // 法宝分解界面
    private const int PAGE_TREASURE_INHERIT = 5;    // 法宝传承界面

    // 子单元
    private TreasureSubGoldHeartPage m_subGoldHeartPage;
    private TreasureSubTreasureListPage m_subTreasureListPage;
    private TreasureSubRankSelectPage m_subRankSelectPage;
    private TreasureSubTypeSelectPage m_subTypeSelectPage;
    private TreasureSubCompositePage m_subCompositePage;
    private TreasureSubFastCompositePage m_subFastCompositePage;
    private TreasureSubCompositeHelpPage m_subCompositeHelpPage;
    private TreasureSubCompositeViewPage m_subCompositeViewPage;
    private TreasureSubDecomposePage m_subDecompositePage;
    private TreasureSubInheritPage m_subInheritPage;
    private TreasureSubInheritItemSelectPage m_subInheritSelectPage;
    
    // 界面元素
    private ExButton m_btnGoldHeart;
    /// <summary>
    /// Each tab button pairs with the m_go highlight sprite below it: UpdateUI disables the current
    /// tab's button and shows only that tab's sprite.
    /// </summary>
    private ExButton m_btnTreasureList;
    private ExButton m_btnTreasureCompose;
    private ExButton m_btnTreasureDecompose;
    private ExButton m_btnTreasureInherit;
    private GameObject m_goGoldHeart;
    private GameObject m_goTreasureList;
    private GameObject m_goTreasureCompose;
    private GameObject m_goTreasureDecompose;
    private GameObject m_goTreasureInherit;

    /// <summary>
    /// UpdateUI calls ClearScreen whenever these two differ; OnLoadUICompleteEvent writes both on
    /// first open.
    /// </summary>
    private int m_nowSelectPageIndex = 0;
    private int m_oldSelectPageIndex = 0;
    /// <summary>
    /// Set at the start of CreateUI so that Awake and UpdateUI can both call it and the lookups and
    /// click wiring happen only once.
    /// </summary>
    private bool m_bCreateUI = false;

    private void Awake()
    {
        // The children are found before any handler is registered, so every event handler below
        // can use the page fields without a null check.
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        // Every name registered here has a matching UnRegist with the same handler in OnDestroy; a
        // new subscription needs both lines.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);	// UI加载完成
        EventDispatcher.GameWorld.Regist("strTreasureShowRankChangePanel", OnShowRankChangePanelEvent);
        EventDispatcher.GameWorld.Regist("strTreasureShowTypeChangePanel", OnShowTypeChangePanelEvent);
        EventDispatcher.GameWorld.Regist("strTreasureShowFastCompositePage", OnShowTreasureFastCompositePanelEvent);
        EventDispatcher.GameWorld.Regist("strTreasureShowCompositeHelpPage", OnShowTreasureCompositeHelpPanelEvent); // 显示法宝合成帮助界面
        // Success and failure go to the same handler, which just reruns UpdateUI for the current
        // tab.
        EventDispatcher.GameWorld.Regist("actTreasureComposeSuccess", OnTreasureComposeEvent); // 成功合成
        EventDispatcher.GameWorld.Regist("actTreasureComposeFail", OnTreasureComposeEvent);    // 合成失败
        EventDispatcher.GameWorld.Regist("actTreasureDeComposeSuccess", OnTreasureDeComposeEvent);  // 成功分解

        EventDispatcher.GameWorld.Regist("strTreasureInheritShowSelectPage", OnShowTreasreInheritSelectPageEvent); // 显示传承选择界面
        EventDispatcher.GameWorld.Regist("actTypeTreasureInheritSuccess",OnTreasureInheritSuccessEvent);            // 成功传承
        // Star upgrade, breakthrough and both refining events share one handler, which only acts
        // while the list tab is shown.
        EventDispatcher.GameWorld.Regist("strUpgradeTreasureStarSuccess", OnUpdateStateEvent); // 升阶事件
        EventDispatcher.GameWorld.Regist("strItemBreachSuccess", OnUpdateStateEvent); // 突破事件
        EventDispatcher.GameWorld.Regist("actTypeTreasureWashRefineReponse", OnUpdateStateEvent); // 洗练结果响应
        EventDispatcher.GameWorld.Regist("actTypeTreasureWashConfirm", OnUpdateStateEvent); // 洗练确认
    }
    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);	// UI加载完成
        EventDispatcher.GameWorld.UnRegist("strTreasureShowRankChangePanel", OnShowRankChangePanelEvent);
        EventDispatcher.GameWorld.UnRegist("strTreasureShowTypeChangePanel", OnShowTypeChangePanelEvent);
        EventDispatcher.GameWorld.UnRegist("strTreasureShowFastCompositePage", OnShowTreasureFastCompositePanelEvent);
        EventDispatcher.GameWorld.UnRegist("strTreasureShowCompositeHelpPage", OnShowTreasureCompositeHelpPanelEvent);
        EventDispatcher.GameWorld.UnRegist("actTreasureComposeSuccess", OnTreasureComposeEvent);
        EventDispatcher.GameWorld.UnRegist("actTreasureComposeFail", OnTreasureComposeEvent);
        EventDispatcher.GameWorld.UnRegist("actTreasureDeComposeSuccess", OnTreasureDeComposeEvent);
        EventDispatcher.GameWorld.UnRegist("strTreasureInheritShowSelectPage", OnShowTreasreInheritSelectPageEvent);
        EventDispatcher.GameWorld.UnRegist("actTypeTreasureInheritSuccess", OnTreasureInheritSuccessEvent);
        EventDispatcher.GameWorld.UnRegist("strUpgradeTreasureStarSuccess", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("strItemBreachSuccess", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("actTypeTreasureWashRefineReponse", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("actTypeTreasureWashConfirm", OnUpdateStateEvent);
    }

    /// <summary>
    /// Each lookup is by child path under this transform, and each runs only when its field is
    /// null, so a second call changes nothing. Sub-pages and highlight sprites start hidden, and
    /// only UpdateUI or the overlay events make them visible.
    /// </summary>
    private void CreateUI()
    {
        m_bCreateUI = true;
        #region 各部分现实界面获取
        if (m_subGoldHeartPage == null)
        {
            m_subGoldHeartPage = this.transform.FindChild("ZYUpgradePanel").GetComponent<TreasureSubGoldHeartPage>();
            m_subGoldHeartPage.gameObject.SetActive(false);
        }
        if (m_subTreasureListPage == null)
        {
            m_subTreasureListPage = this.transform.FindChild("ZYListPanel").GetComponent<TreasureSubTreasureListPage>();
            m_subTreasureListPage.gameObject.SetActive(false);
        }
        if (m_subRankSelectPage == null)
        {
            m_subRankSelectPage = this.transform.FindChild("ZYClassSelectPanel").GetComponent<TreasureSubRankSelectPage>();
            m_subRankSelectPage.gameObject.SetActive(false);
        }
        if (m_subTypeSelectPage == null)
        {
            m_subTypeSelectPage = this.transform.FindChild("ZYTypeSelectPanel").GetComponent<TreasureSubTypeSelectPage>();
            m_subTypeSelectPage.gameObject.SetActive(false);
        }
        if (m_subCompositePage == null)
        {
            m_subCompositePage = this.transform.FindChild("ZYCompositePanel").GetComponent<TreasureSubCompositePage>();
            m_subCompositePage.gameObject.SetActive(false);
        }
        if (m_subFastCompositePage == null)
        {
            m_subFastCompositePage = this.transform.FindChild("ZYFastCompositePanel").GetComponent<TreasureSubFastCompositePage>();
            m_subFastCompositePage.gameObject.SetActive(false);
        }
        if (m_subCompositeHelpPage == null)
        {
            m_subCompositeHelpPage = this.transform.FindChild("ZYCompositeHelpPanel").GetComponent<TreasureSubCompositeHelpPage>();
            m_subCompositeHelpPage.gameObject.SetActive(false);
        }
        if (m_subCompositeViewPage == null)
        {
            m_subCompositeViewPage = this.transform.FindChild("ZYCompositeViewPanel").GetComponent<TreasureSubCompositeViewPage>();
            m_subCompositeViewPage.gameObject.SetActive(false);
        }
        if (m_subDecompositePage == null)
        {
            m_subDecompositePage = this.transform.FindChild("ZYDeCompositePanel").GetComponent<TreasureSubDecomposePage>();
            m_subDecompositePage.gameObject.SetActive(false);
        }
        if (m_subInheritPage == null)
        {
            m_subInheritPage = this.transform.FindChild("ZYInheritPanel").GetComponent<TreasureSubInheritPage>();
            m_subInheritPage.gameObject.SetActive(false);
        }
        if (m_subInheritSelectPage == null)
        {
            m_subInheritSelectPage = this.transform.FindChild("ZYInheritSelectPanel").GetComponent<TreasureSubInheritItemSelectPage>();
            m_subInheritSelectPage.gameObject.SetActive(false);
        }
        #endregion

        #region 页面切换按钮
        if (m_btnGoldHeart == null)
        {
            m_btnGoldHeart = this.transform.FindChild("Anchor-Left/GameObject/BtnUpgrade").GetComponent<ExButton>();
            // The click delegate is added inside the null check, so it is attached once even if
            // CreateUI ran again.
            m_btnGoldHeart.onClick.Add(new EventDelegate(OnBtnGoldHeartClick));
        }
        if (m_btnTreasureList == null)
        {
            m_btnTreasureList = this.transform.FindChild("Anchor-Left/GameObject/BtnLibrary").GetComponent<ExButton>();
            m_btnTreasureList.onClick.Add(new EventDelegate(OnBtnTreasureListClick));
        }
        if (m_btnTreasureCompose == null)
        {
            m_btnTreasureCompose = this.transform.FindChild("Anchor-Left/GameObject/BtnForging").GetComponent<ExButton>();
            m_btnTreasureCompose.onClick.Add(new EventDelegate(OnBtnTreasureCompseClick));
        }
        if (m_btnTreasureDecompose == null)
        {
            m_btnTreasureDecompose = this.transform.FindChild("Anchor-Left/GameObject/BtnDecompose").GetComponent<ExButton>();
            m_btnTreasureDecompose.onClick.Add(new EventDelegate(OnBtnTreasureDecomposeClick));
        }
        if (m_btnTreasureInherit == null)
        {
            m_btnTreasureInherit = this.transform.FindChild("Anchor-Left/GameObject/BtnInherit").GetComponent<ExButton>();
            m_btnTreasureInherit.onClick.Add(new EventDelegate(OnBtnTreasureInheritClick));
        }
        if (m_goGoldHeart == null)
        {
            m_goGoldHeart = this.transform.FindChild("Anchor-Left/GameObject/sprSelectUpgrade").gameObject;
            m_goGoldHeart.SetActive(false);
        }
        if (m_goTreasureList == null)
        {
            m_goTreasureList = this.transform.FindChild("Anchor-Left/GameObject/sprSelectLibrary").gameObject;
            m_goTreasureList.SetActive(false);
        }
        if (m_goTreasureCompose == null)
        {
            m_goTreasureCompose = this.transform.FindChild("Anchor-Left/GameObject/sprSelectForging").gameObject;
            m_goTreasureCompose.SetActive(false);
        }
        if (m_goTreasureDecompose == null)
        {
            m_goTreasureDecompose = this.transform.FindChild("Anchor-Left/GameObject/sprSelectDecompose").gameObject;
            m_goTreasureDecompose.SetActive(false);
        }
        if (m_goTreasureInherit == null)
        {
            m_goTreasureInherit = this.transform.FindChild("Anchor-Left/GameObject/sprSelectInherit").gameObject;
            m_goTreasureInherit.SetActive(false);
        }
        #endregion
    }
    #region 退出按钮与 各个Page之间切换
    private void OnBtnGoldHeartClick()
    {
        // A locked function shows the unlock tip and leaves the tab index and display unchanged;
        // the list and decompose tabs have no such check.
        if (!CData.playerInfo.IsFunOpen((int)funOpenType.TYPE_TREASURE_UPGRADE_STAR))
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)funOpenType.TYPE_TREASURE_UPGRADE_STAR);
        }
        else
        {
            m_nowSelectPageIndex = PAGE_GOLD_HEART;
            UpdateUI();
        }
    }
    private void OnBtnTreasureListClick()
    {
        m_nowSelectPageIndex = PAGE_TREASURE_LIST;
        UpdateUI();
    }
    private void OnBtnTreasureCompseClick()
    {
        if (!CData.playerInfo.IsFunOpen((int)funOpenType.TYPE_TREASURE_COMPOSE))
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)funOpenType.TYPE_TREASURE_COMPOSE);
        }
        else
        {
            m_nowSelectPageIndex = PAGE_TREASURE_COMPOSITE;
            UpdateUI();
        }
    }
    private void OnBtnTreasureDecomposeClick()
    {
        m_nowSelectPageIndex = PAGE_TREASUER_DECOMPOSE;
        UpdateUI();
    }

    private void OnBtnTreasureInheritClick()
    {
        if (!CData.playerInfo.IsFunOpen((int)funOpenType.TYPE_TREASURE_INHERIT))
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)funOpenType.TYPE_TREASURE_INHERIT);
        }
        else
        {
            m_nowSelectPageIndex = PAGE_TREASURE_INHERIT;
            UpdateUI();
        }
    }
    #endregion

    /// <summary>
    /// LoadUIComplete is filtered by the UI type in parameter 0. On the first open the index is
    /// PAGE_NONE, so it becomes the gold heart tab with old set to PAGE_NONE, which forces a
    /// ClearScreen; on later opens the last chosen tab is kept.
    /// </summary>
    private object OnLoadUICompleteEvent(params object[] objs) // UI加载完成
    {
        int type = EventDispatcher.GetParamValue<Int32>(0, objs);
        if (type == UITYPE.UIT_Treasure)
        {
            if (m_nowSelectPageIndex == PAGE_NONE)
            {
                m_nowSelectPageIndex = PAGE_GOLD_HEART;
                m_oldSelectPageIndex = PAGE_NONE;
            }
            UpdateUI();
        }
        return null;
    }
    /// <summary>
    /// For example, with index 3 the compose button is disabled and its sprite shown, the other
    /// four are enabled and hidden, and m_subCompositePage.Show() runs. This is also the refresh
    /// path for compose and decompose results.
    /// </summary>
    private void UpdateUI()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
        m_btnGoldHeart.isEnabled = (m_nowSelectPageIndex != PAGE_GOLD_HEART);
        m_goGoldHeart.SetActive(m_nowSelectPageIndex == PAGE_GOLD_HEART);
        m_btnTreasureList.isEnabled = (m_nowSelectPageIndex != PAGE_TREASURE_LIST);
        m_goTreasureList.SetActive(m_nowSelectPageIndex == PAGE_TREASURE_LIST);
        m_btnTreasureCompose.isEnabled = (m_nowSelectPageIndex != PAGE_TREASURE_COMPOSITE);
        m_goTreasureCompose.SetActive(m_nowSelectPageIndex == PAGE_TREASURE_COMPOSITE);
        m_btnTreasureDecompose.isEnabled = (m_nowSelectPageIndex != PAGE_TREASUER_DECOMPOSE);
        m_goTreasureDecompose.SetActive(m_nowSelectPageIndex == PAGE_TREASUER_DECOMPOSE);
        m_btnTreasureInherit.isEnabled = (m_nowSelectPageIndex != PAGE_TREASURE_INHERIT);
        m_goTreasureInherit.SetActive(m_nowSelectPageIndex == PAGE_TREASURE_INHERIT);

        // When old and new match, the current page is shown again without first hiding the others.
        if (m_oldSelectPageIndex != m_nowSelectPageIndex)
        {
            ClearScreen();
        }
        // Only the five tab pages are handled here; an index of PAGE_NONE or any other value shows
        // nothing.
        if (m_nowSelectPageIndex == PAGE_GOLD_HEART)
        {
            m_subGoldHeartPage.Show();
        }
        else if (m_nowSelectPageIndex == PAGE_TREASURE_LIST)
        {
            m_subTreasureListPage.Show();
        }
        else if (m_nowSelectPageIndex == PAGE_TREASURE_COMPOSITE)
        {
            m_subCompositePage.Show();
        }
        else if (m_nowSelectPageIndex == PAGE_TREASUER_DECOMPOSE)
        {
            m_subDecompositePage.Show();
        }
        else if (m_nowSelectPageIndex == PAGE_TREASURE_INHERIT)
        {
            m_subInheritPage.Show();
        }
    }
    /// <summary>
    /// Hides seven pages: the five tab pages plus the rank and type selectors. The fast compose,
    /// help, view and inherit select overlays are not hidden by a tab switch.
    /// </summary>
    private void ClearScreen()
    {
        m_subGoldHeartPage.Hidden();
        m_subTreasureListPage.Hidden();
        m_subRankSelectPage.Hidden();
        m_subTypeSelectPage.Hidden();
        m_subCompositePage.Hidden();
        m_subDecompositePage.Hidden();
        m_subInheritPage.Hidden();
    }

    /// <summary>
    /// Parameter 0 is the current rank, which is passed on so the selector can start from it.
    /// </summary>
    private object OnShowRankChangePanelEvent(params object[] objs)
    {
        int nowRank = EventDispatcher.GetParamValue<Int32>(0, objs);
        m_subRankSelectPage.Show(nowRank);
        return null;
    }
    /// <summary>
    /// Parameter 0 is the current type and parameter 1 is the current selection, both passed on as
    /// they are.
    /// </summary>
    private object OnShowTypeChangePanelEvent(params object[] objs)
    {
        int nowType = EventDispatcher.GetParamValue<Int32>(0, objs);
        int nowSelect = EventDispatcher.GetParamValue<Int32>(1, objs);
        m_subTypeSelectPage.Show(nowType, nowSelect);
        return null;
    }
    private object OnShowTreasureFastCompositePanelEvent(params object[] objs)
    {
        m_subFastCompositePage.Show();
        return null;
    }
    /// <summary>
    /// An id of 0 opens the general help list; any other id opens the view page for that treasure.
    /// </summary>
    private object OnShowTreasureCompositeHelpPanelEvent(params object[] objs)
    {
        int treasureid = EventDispatcher.GetParamValue<Int32>(0, objs);
        if (treasureid == 0)
        {
            m_subCompositeHelpPage.Show();
        }
        else
        {
            m_subCompositeViewPage.Show(treasureid);
        }
        return null;
    }
    /// <summary>
    /// Reruns UpdateUI so that the current tab page is shown again.
    /// </summary>
    private object OnTreasureComposeEvent(params object[] objs)
    {
        UpdateUI();
        return null;
    }
    private object OnTreasureDeComposeEvent(params object[] objs)
    {
        UpdateUI();
        return null;
    }
    /// <summary>
    /// Parameter 0 is an int target and parameters 1 and 2 are long item ids, passed on to the
    /// inherit select page in that order.
    /// </summary>
    private object OnShowTreasreInheritSelectPageEvent(params object[] objs)
    {
        int target = EventDispatcher.GetParamValue<Int32>(0, objs);
        long itemid1 = EventDispatcher.GetParamValue<Int64>(1, objs);
        long itemid2 = EventDispatcher.GetParamValue<Int64>(2, objs);
        m_subInheritSelectPage.Show(target, itemid1, itemid2);
        return null;
    }

    /// <summary>
    /// Refreshes the inherit page through UpdateInfo whichever tab is current.
    /// </summary>
    private object OnTreasureInheritSuccessEvent(params object[] objs) // 成功传承
    {
        m_subInheritPage.UpdateInfo();
        return null;
    }
    /// <summary>
    /// Only the treasure list tab refreshes on these state changes; on other tabs the event is
    /// ignored.
    /// </summary>
    private object OnUpdateStateEvent(params object[] objs) // 法宝状态更新（升阶、突破、洗炼）
    {
        if (m_nowSelectPageIndex == PAGE_TREASURE_LIST)
        {
            m_subTreasureListPage.UpdateState();
        }
        return null;
    }
}
