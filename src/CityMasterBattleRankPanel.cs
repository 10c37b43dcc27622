/*
 * Shows the city master battle damage ranking: Awake finds the controls and subscribes to global
 * events, and each rank-list sync rebuilds one cloned row per damage entry. When the panel is
 * loaded along with another UI, the load-complete handler registers one load-step event and
 * requests the damage list. The sync that answers the request fires that step, and the step
 * handler then unregisters it and dispatches the delayed load callback with this panel's ID. Rows
 * are stacked a fixed height apart, the player's own row offset is kept for the find-me button,
 * and ChangeSelect pushes the selection to every row.
 */
using UnityEngine;
using System.Collections.Generic;

// 城主战伤害排行面板
public class CityMasterBattleRankPanel : MonoBehaviour
{
    /// <summary>
    /// Vertical spacing between consecutive rows in local units: row i sits i*112 below the
    /// template, so row 3 is at the template's y minus 336.
    /// </summary>
    private const int PAGE_BTN_HEIGHT = 112;

    private GameObject m_goMainPanel;                       // 主面板

    private UIScrollView m_scrollViewRank;                  // 排行ScrollView
    /// <summary>
    /// Hidden template that every row is cloned from; it stays inactive so it never shows as an
    /// entry itself.
    /// </summary>
    private GameObject m_goRoleItem;                        // 排行项

    private UILabel m_labelMyRank;                          // "我的排名:"
    private UILabel m_labelMyRankValue;                     // 自己的排名
    private ExButton m_btnMyRank;                           // 跳转我的排名按钮
    private UILabel m_labelDesc;                            // "对城主挑战有排名才可获得奖励！"

    /// <summary>
    /// List position of the selected row; -1 means none, and rows treat a negative index as never
    /// selected.
    /// </summary>
    private int m_nRoleItemCur = -1;                        // 当前选择的Role
    private List<CityMasterBattleRankPanelSubRoleItem> m_lstRoleItem = new List<CityMasterBattleRankPanelSubRoleItem>();
    /// <summary>
    /// Scroll offset used by the find-me button, equal to the player's row index times
    /// PAGE_BTN_HEIGHT; it is 0 when the player has no row, so the button then just shows the top.
    /// </summary>
    private float m_fTopMyRankPosY = 0;                     // 自己排名的Item到顶部的Y坐标

    private int nUIPanelID = CUIIDDefine.UI_CITY_MASTER_BATTLE_RANK_PANEL;
    /// <summary>
    /// nUILoadStep counts the registered step events and nUILoadStepCur counts how many of them
    /// have fired; loading finishes once Cur reaches Step.
    /// </summary>
    private int nUILoadStepCur = 0;
    private int nUILoadStep = 0;
    /// <summary>
    /// Name of the pending load-step event, which the next rank sync fires; it is empty when
    /// nothing is waiting on a load.
    /// </summary>
    private string strQueryRankInfoEvent = string.Empty;       // 查询排名列表事件名字

    void Awake()
    {
        #region 取到控件
        m_goMainPanel = transform.FindChild("PanelMain").gameObject;
        //下部分的遮罩图
        GameObject myMask = transform.FindChild("SpriteMask").gameObject;
        // Clicking the backdrop closes the panel the same way the close button does.
        UIEventListener.Get(myMask).onClick = OnClickMaskEvent;

        //关闭
        ExButton myBtnClose = m_goMainPanel.transform.FindChild("BtnClose").GetComponent<ExButton>();
        myBtnClose.onClick.Add(new EventDelegate(OnBtnReturnClick));

        //ScrollView滚动窗口
        m_scrollViewRank = m_goMainPanel.transform.FindChild("RankList/ScrollView").GetComponent<UIScrollView>();
        //排行项克隆对象
        m_goRoleItem = m_scrollViewRank.transform.FindChild("RankItemCell").gameObject;
        m_goRoleItem.SetActive(false);

        // 我的排名相关
        m_labelMyRank = m_goMainPanel.transform.FindChild("MyRank").GetComponent<UILabel>();
        m_labelMyRankValue = m_goMainPanel.transform.FindChild("MyRankValue").GetComponent<UILabel>();
        m_labelDesc = m_goMainPanel.transform.FindChild("DescLabel").GetComponent<UILabel>();
        if (m_labelDesc != null)
        {
            m_labelDesc.text = CConfig.CString.GetStr("city_occupy_rank_damage_not");
        }
        m_btnMyRank = m_goMainPanel.transform.FindChild("BtnFindMe").GetComponent<ExButton>();
        m_btnMyRank.onClick.Add(new EventDelegate(OnBtnMyRankClick));
        #endregion

        // These handlers stay subscribed until OnDestroy, so a damage-list sync is handled
        // whenever it is dispatched, whether or not this panel requested it.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);

        EventDispatcher.GameWorld.Regist("strOccupyDamageListSync", OnRankListSync);
    }

    void OnDestroy()
    {
        // 删除现有的监听事件
        UnRegisterUILoadStepEvent();

        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("strOccupyDamageListSync", OnRankListSync);
    }

    // 关闭界面
    private void CloseUI()
    {
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }

    // 点击遮罩
    private void OnClickMaskEvent(GameObject go)
    {
        CloseUI();
    }

    // 点击"X"关闭按钮
    private void OnBtnReturnClick()
    {
        CloseUI();
    }

    /// <summary>
    /// Handles load completion only for this panel's ID. Parameter 0 is the UI ID, and parameter 2
    /// is a flag set to 1 when the panel loads along with another UI.
    /// </summary>
    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nUIID = EventDispatcher.GetParamValue<int>(0, objs);

        if (nUIID != nUIPanelID)
        {
            return null;
        }

        // Resets the step counters and the pending event name before choosing a path.
        ClearUILoadStepEvent();

        // 打开这个面板会有两种途径，一种是相关界面（如：城主战伤害播报界面）打开的，就需要把它做为一个单独的界面加载
        // 而加载资源完成之后，通知再次调用界面的打开GetProto文件
        int nWithOtherUI = EventDispatcher.GetParamValue<int>(2, objs);

        if (nWithOtherUI == 1)
        {
            // Registers the step event before the list query goes out, so the sync that answers
            // the query can fire the step.
            RegisterUILoadStepEvent();
        }
        else    // 另一种是页面自己打开的，代码直接打开，不需要加载资源
        {
            // No load step is registered on this path, so the next rank sync fires no step event.
            CData.active.QueryActiveInfo();
        }

        return null;
    }

    /// <summary>
    /// When an update targets this panel, makes sure the city barrack panel and the big map panel
    /// are shown, opening each one only if it is not already visible.
    /// </summary>
    private object OnUpdateUI(params object[] objs)
    {
        int nID = EventDispatcher.GetParamValue<int>(0, objs);

        if (nID == nUIPanelID)
        {
            if (!CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_CITY_BARRACK_PANEL))
            {
                CUIManager.singleton.ShowUIByID(CUIIDDefine.UI_CITY_BARRACK_PANEL);
            }

            if (!CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_BIG_MAP_PANEL))
            {
                CUIManager.singleton.ShowUIByID(CUIIDDefine.UI_BIG_MAP_PANEL);
            }
        }

        return null;
    }

    /// <summary>
    /// Only resets the counters and forgets the pending name; it unregisters nothing, and
    /// UnRegisterUILoadStepEvent is the method that removes listeners.
    /// </summary>
    private void ClearUILoadStepEvent()
    {
        nUILoadStepCur = 0;
        nUILoadStep = 0;
        strQueryRankInfoEvent = string.Empty;
    }

    // 注册多重加载事件监听
    private void RegisterUILoadStepEvent()
    {
        // Removes listeners left from an earlier registration so the handler is not attached
        // twice.
        if (nUILoadStep > 0)
        {
            UnRegisterUILoadStepEvent();
        }

        nUILoadStepCur = 0;
        nUILoadStep = 0;

        string strEvent = string.Empty;

        // 查询列表，注冊监听事件
        strEvent = CUIManager.singleton.GetLoadUILoadEventStepString(nUIPanelID, nUILoadStep++);
        EventDispatcher.GameWorld.Regist(strEvent, OnUILoadStepEvent);
        strQueryRankInfoEvent = strEvent;

        // 接下来开始查询资源
        CData.cityInfo.QueryCityDamageList(CGlobalData.nNowShowCityMasterBattleRankCityID);
    }

    // 删除监听事件
    private void UnRegisterUILoadStepEvent()
    {// 注销步骤监听

        // Rebuilds each step name from the same panel ID and index used at registration, because
        // only the count is stored.
        for (int i = 0; i < nUILoadStep; ++i)
        {
            string strEvent = CUIManager.singleton.GetLoadUILoadEventStepString(nUIPanelID, i);
            EventDispatcher.GameWorld.UnRegist(strEvent, OnUILoadStepEvent);
        }

        ClearUILoadStepEvent();
    }

    // 加载步骤的最后执行，会在这里开启界面发送接收协议
    private object OnUILoadStepEvent(object[] objs)
    {
        // With one registered step, the first firing makes Cur 1, which is at least Step 1, so the
        // listeners are removed and DelayLoadUICallBack is dispatched.
        nUILoadStepCur++;

        if (nUILoadStepCur >= nUILoadStep)
        {
            UnRegisterUILoadStepEvent();

            EventDispatcher.GameWorld.DispatchEvent("DelayLoadUICallBack", new object[] { nUIPanelID });
        }

        return null;
    }

    // 排行列表刷新
    private object OnRankListSync(params object[] objs)
    {
        // Rows are rebuilt from scratch on every sync; earlier row objects are destroyed and the
        // list is cleared, and the jump offset is reset so a stale position is not reused
        // when the viewer is absent.
        foreach (CityMasterBattleRankPanelSubRoleItem oldItem in m_lstRoleItem)
        {
            if (oldItem != null)
            {
                oldItem.gameObject.SetActive(false);
                Destroy(oldItem.gameObject);
            }
        }
        m_lstRoleItem.Clear();
        m_fTopMyRankPosY = 0f;

        // Row to select after the rebuild; it stays 0, the top row, unless the player's own entry
        // is found.
        int nIndex = 0;

        List<CCityPlayerDamageUnitData> lstPlayerDamage = CData.cityInfo.GetCityPlayerDamageList();

        // Rows keep the list's order, and the list position i is used both for placement and as
        // the row index for selection.
        for (int i = 0; i < lstPlayerDamage.Count; ++i)
        {
            CCityPlayerDamageUnitData damageData = lstPlayerDamage[i];

            if (damageData == null)
            {
                continue;
            }

            // Each row needs the shown city's prefect money as its award base. When the city info
            // is missing no rows are built, but the rank labels below still follow the list count.
            CCityInfoUnitData cityInfoData = CData.cityInfo.GetCityInfoByID(CGlobalData.nNowShowCityMasterBattleRankCityID);
            if (cityInfoData == null)
            {
                continue;
            }

            // Clones the template under the scroll view's object, so the rows scroll with it.
            CityMasterBattleRankPanelSubRoleItem rankSubRoleItem = NGUITools.AddChild(m_scrollViewRank.gameObject, m_goRoleItem).GetComponent<CityMasterBattleRankPanelSubRoleItem>();

            if (rankSubRoleItem != null)
            {
                rankSubRoleItem.gameObject.SetActive(true);
                rankSubRoleItem.transform.localPosition = new Vector3(m_goRoleItem.transform.localPosition.x,
                                                                      m_goRoleItem.transform.localPosition.y - i * PAGE_BTN_HEIGHT,
                                                                      m_goRoleItem.transform.localPosition.z);

                rankSubRoleItem.UpdateUI(i, damageData, cityInfoData.nPrefectEMoney);

                m_lstRoleItem.Add(rankSubRoleItem);

                // Matches each entry's user ID against the player's account ID to keep the
                // player's offset and selection. For example, the player at i=4 gives an offset of
                // 448 and selects row 4.
                if (damageData.n64UserID == CData.playerInfo.nAccountID)
                {
                    m_fTopMyRankPosY = i * PAGE_BTN_HEIGHT;

                    nIndex = i;
                }
            }
        }

        // With an empty list, the rank labels and the find-me button are hidden, and the
        // description about needing a rank for rewards is shown.
        if (lstPlayerDamage.Count == 0)
        {
            Utils.SetActiveSafety(m_labelMyRank.gameObject, false);
            Utils.SetActiveSafety(m_labelMyRankValue.gameObject, false);
            Utils.SetActiveSafety(m_btnMyRank.gameObject, false);

            Utils.SetActiveSafety(m_labelDesc.gameObject, true);
        }
        else
        {
            Utils.SetActiveSafety(m_labelDesc.gameObject, false);

            int nSelfRank = CData.cityInfo.GetSelfCityPlayerDamageRank();
        
            // The self rank comes from the city data, not from the row loop. A rank of 0 or below
            // hides only the button, and the rank labels keep their previous visibility.
            if (nSelfRank <= 0)
            {
                m_btnMyRank.gameObject.SetActive(false);
            }
            else
            {
                m_btnMyRank.gameObject.SetActive(true);
                
                m_labelMyRankValue.text = string.Format("{0:d}", nSelfRank);

                Utils.SetActiveSafety(m_labelMyRank.gameObject, true);
                Utils.SetActiveSafety(m_labelMyRankValue.gameObject, true);
            }
        }

        ChangeSelect(nIndex);

        // Fires the load step only after the rows are built, then clears the name so later syncs
        // do not fire it again.
        if (!string.IsNullOrEmpty(strQueryRankInfoEvent))
        {
            EventDispatcher.GameWorld.DispatchEvent(strQueryRankInfoEvent, new object[] { strQueryRankInfoEvent });
            strQueryRankInfoEvent = string.Empty;
        }

        return null;
    }

    // 选中排行项
    private object OnSelectPage(params object[] objs)
    {
        int nIndex = EventDispatcher.GetParamValue<int>(0, objs);

        ChangeSelect(nIndex);
        return null;
    }

    // 选中对象
    private void ChangeSelect(int nIndex)
    {
        m_nRoleItemCur = nIndex;

        foreach (CityMasterBattleRankPanelSubRoleItem item in m_lstRoleItem)
        {
            item.UpdateSelect(m_nRoleItemCur);
        }
    }

    // 点击“我的排行”按钮
    private void OnBtnMyRankClick()
    {
        // Resets the scroll to its start, then shifts the view by the stored offset of the
        // player's row; an offset of 0 just shows the top.
        m_scrollViewRank.ResetPosition();
        m_scrollViewRank.MoveRelative(new Vector3(0, m_fTopMyRankPosY, 0));
    }
}

// 城主战排行项，子项目
public class CityMasterBattleRankPanelSubRoleItem : MonoBehaviour
{
    private UISprite m_sprSelect;                           // 选择框
    private ExButton m_btnPlayerInfo;                       // 玩家头像
    private UISprite m_sprHelp;                             // 可点击提示
    private UILabel m_labelPlayerName;                      // 玩家名字
    private UISprite m_sprRank;                             // 排名背景
    private UILabel m_labelRank;                            // 排名
    private UILabel m_labelFight;                           // 伤害值
    private UIRoleIconObject m_uiSubRoleFace1;              // 助阵武将头像1
    private UIRoleIconObject m_uiSubRoleFace2;              // 助阵武将头像2
    private UIRoleIconObject m_uiSubRoleFace3;              // 助阵武将头像3
    private UILabel m_labelTip;                             // "天降爱心1000，额外5000铜钱"
    private UILabel m_labelAward;                           // "+14145"

    /// <summary>
    /// Set by UpdateUI and compared in UpdateSelect; it stays -1 on an unfilled row so that row is
    /// never highlighted.
    /// </summary>
    private int m_nIndex = -1;                              // 本排行项的序号
    /// <summary>
    /// Stays 0 until UpdateUI sets it, and the avatar click ignores 0.
    /// </summary>
    private long m_nUserID = 0;                             // 玩家ID
    private string m_strUserName = string.Empty;            // 玩家名字

    void Awake()
    {
        m_sprSelect = transform.FindChild("sprSelect").GetComponent<UISprite>();
        m_btnPlayerInfo = transform.FindChild("BtnRoleInfo").GetComponent<ExButton>();
        m_btnPlayerInfo.onClick.Add(new EventDelegate(OnBtnPlayerInfoClick));
        m_labelPlayerName = m_btnPlayerInfo.transform.FindChild("txt").GetComponent<UILabel>();
        m_sprHelp = m_btnPlayerInfo.transform.FindChild("Sprite").GetComponent<UISprite>();
        m_sprRank = transform.FindChild("sprRank").GetComponent<UISprite>();
        m_labelRank = transform.FindChild("sprRank/value").GetComponent<UILabel>();
        m_labelFight = transform.FindChild("BaseRankInfo/txtFight/value").GetComponent<UILabel>();
        m_labelFight.text = string.Empty;
        m_uiSubRoleFace1 = transform.FindChild("BaseRankInfo/roleFace1").GetComponent<UIRoleIconObject>();
        m_uiSubRoleFace2 = transform.FindChild("BaseRankInfo/roleFace2").GetComponent<UIRoleIconObject>();
        m_uiSubRoleFace3 = transform.FindChild("BaseRankInfo/roleFace3").GetComponent<UIRoleIconObject>();
        Utils.AttachComponentByPath(ref m_labelAward, transform, "BaseRankInfo/LabelAward", false, true);
        // The award label is hidden with alpha rather than by deactivation; UpdateUI shows it only
        // for a positive estimate.
        m_labelAward.alpha = 0;

        // The helper icons start hidden, and UpdateUI enables only those with a nonzero type ID.
        m_uiSubRoleFace1.gameObject.SetActive(false);
        m_uiSubRoleFace2.gameObject.SetActive(false);
        m_uiSubRoleFace3.gameObject.SetActive(false);

        m_labelTip = transform.FindChild("BaseRankInfo/txtInfo").GetComponent<UILabel>();
    }

    /// <summary>
    /// Fills the row from one damage entry, with awardTotal as the base for the estimated award; a
    /// null entry leaves the row unchanged.
    /// </summary>
    public void UpdateUI(int nIndex, CCityPlayerDamageUnitData unit, int awardTotal)
    {
        if (unit == null)
        {
            return;
        }

        m_nIndex = nIndex;
        m_nUserID = unit.n64UserID;
        m_strUserName = unit.strUserName;

        m_labelPlayerName.text = m_strUserName;

        // 排行前3有金银铜牌,大于3的没有
        if (unit.nRank == 1 ||
            unit.nRank == 2 ||
            unit.nRank == 3)
        {
            // The sprite name is "r" plus the rank, so rank 5 gets "r5" and label text "5", while
            // ranks 1 to 3 get their sprite with empty text.
            m_sprRank.spriteName = string.Format("r{0:d}", unit.nRank);
            m_labelRank.text = string.Empty;
        }
        else
        {
            m_sprRank.spriteName = string.Format("r{0:d}", unit.nRank);
            m_labelRank.text = string.Format("{0:d}", unit.nRank);
        }

        m_labelFight.text = string.Format("{0:d}", unit.nDamage);

        UIRoleIconObject[] _arrGeneralsTypeIDs = new UIRoleIconObject[] { m_uiSubRoleFace1, m_uiSubRoleFace2, m_uiSubRoleFace3 };
        // Shows icon i only when the entry has a nonzero type ID at i, with the rank taken from
        // nRankID at the same index. For example, IDs {12, 0} show the first icon and hide the
        // second and third.
        for (int i = 0; i < _arrGeneralsTypeIDs.Length; ++i)
        {
            if (i < unit.nGeneralsTypeID.Length && unit.nGeneralsTypeID[i] != 0)
            {
                _arrGeneralsTypeIDs[i].gameObject.SetActive(true);

                _arrGeneralsTypeIDs[i].roleType = unit.nGeneralsTypeID[i];
                _arrGeneralsTypeIDs[i].roleRank = unit.nRankID[i];
            }
            else
            {
                _arrGeneralsTypeIDs[i].gameObject.SetActive(false);
            }
        }

        // 天降爱心奖励额度
        m_labelTip.text = CConfig.CString.FormatStr("city_occupy_rank_damage_award",
                                                    CConfig.Config.GetOccupyPreferAwardRate(unit.nRank) / 10);

        // 客户端自己算的非确切奖励额度
        int nTotalAward = (int)(awardTotal * CData.cityInfo.GetCityMasterDamageRankAward(unit.nRank));

        if (nTotalAward > 0)
        {
            m_labelAward.text = nTotalAward.ToString();
            m_labelAward.alpha = 1;
        }
        else
        {
            m_labelAward.alpha = 0;
        }
    }

    /// <summary>
    /// The highlight shows only when the panel's index equals this row's set index. The help hint
    /// shows on every row except the player's own, where the avatar click does nothing.
    /// </summary>
    public void UpdateSelect(int nIndex)
    {
        m_sprSelect.gameObject.SetActive(nIndex == m_nIndex && m_nIndex >= 0);
        m_sprHelp.gameObject.SetActive(m_nUserID != CData.playerInfo.nAccountID);
    }

    // 点击头像
    private void OnBtnPlayerInfoClick()
    {
        // Queries player info only for a set ID that is not the player's own.
        if (m_nUserID != 0 && m_nUserID != CData.playerInfo.nAccountID)
        {
            CData.role.QueryOtherPlayerInfo(m_nUserID, m_strUserName);
        }
    }
}
