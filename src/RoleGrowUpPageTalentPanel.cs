/*
 * Shows the selected role's talents as a vertical list of pooled cells and keeps the talent point
 * count and its recovery countdown current. UpdateDisplay either rebuilds the cells from the role
 * type's base talents and the role's learned talents, or just refreshes the existing cells. It
 * also loads the VIP point cap and recovery interval and asks the server for the point count.
 * Game-world events registered in Awake and removed in OnDestroy refresh the cells after upgrades,
 * purchases and server syncs. Update redraws the countdown about every 0.7 seconds, and
 * UpdateTalentPoint sends one query when the countdown runs out, with isSendQuery blocking repeats
 * until a sync arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleGrowUpPageTalentPanel : MonoBehaviour
{
    private UIImageItemObject m_talentTotal;
    private UILabel m_labelTalentState;

    private UIScrollView m_scTalentList;
    private GameObject m_goTalentCell;

    private ExButton m_btnBuyTalent;
    private ExButton m_btnUpgradeOneKey;

    /// <summary>
    /// Time.time of the last countdown redraw, used to throttle Update.
    /// </summary>
    private float m_oldTime = 0;
    /// <summary>
    /// Point cap and recovery seconds for the player's VIP level. Both stay 0 until UpdateDisplay
    /// finds a matching config.
    /// </summary>
    private int m_maxPoint = 0;
    private int m_maxDelayTime = 0;

    /// <summary>
    /// nowIndex is the next pool slot GetCell hands out, and xNow/yNow is where that cell goes.
    /// Each cell sits nHeight units below the previous one.
    /// </summary>
    int nowIndex = 0;
    int xNow = 0;
    int yNow = 0;
    int nHeight = 95;

    List<RoleGrowUpSubTalentInfoCell> m_lstTalents = new List<RoleGrowUpSubTalentInfoCell>();
    /// <summary>
    /// Set once a point query has been sent for an expired countdown, and cleared by the sync
    /// event, by a running countdown or by a full pool.
    /// </summary>
    bool isSendQuery = false;

    private void Awake()
    {
        CreateUI();

        // Each registration here is removed in OnDestroy, so the dispatcher keeps no handler after
        // the panel is destroyed.
        EventDispatcher.GameWorld.Regist(EventName.TalentUpgradeSuccess, this.OnTalentUpgradeSuccess);
        EventDispatcher.GameWorld.Regist(EventName.TalentBuySuccess, this.OnTalentPointBuySuccess);
        EventDispatcher.GameWorld.Regist(EventName.TalentUpgradeOneKeySuccess, this.OnTalentUpgradeOneKeySuccess);
        EventDispatcher.GameWorld.Regist(EventName.TalentSync, this.OnTalentPointSyncEvent);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist(EventName.TalentUpgradeSuccess, this.OnTalentUpgradeSuccess);
        EventDispatcher.GameWorld.UnRegist(EventName.TalentBuySuccess, this.OnTalentPointBuySuccess);
        EventDispatcher.GameWorld.UnRegist(EventName.TalentUpgradeOneKeySuccess, this.OnTalentUpgradeOneKeySuccess); 
        EventDispatcher.GameWorld.UnRegist(EventName.TalentSync, this.OnTalentPointSyncEvent);
    }

    /// <summary>
    /// With isReset true, the cells are rebuilt and the VIP limits reloaded. With false, only the
    /// existing cells redraw. The point display is refreshed in both cases.
    /// </summary>
    public void UpdateDisplay(bool isReset=true)
    {
        CreateUI();
        if (isReset)
        {
            CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
            if (roleData != null)
            {
                Dictionary<int, int> dic = CConfig.RoleType.GetBaseTelentListByRoleType(roleData.nTypeID);
                List<int> talentlst = roleData.GetTalents();
                ResetDisplayObject();
                int i = 0;
                // Base talents are paired with learned talents by position, not by type. While
                // learned entries remain, the i-th one fills the cell, and after that a base key
                // becomes id key*1000+1. For example, key 12 becomes 12001, that is type 12 at
                // level 1.
                foreach (var pair in dic)
                {
                    RoleGrowUpSubTalentInfoCell script = null;
                    if (isReset)
                    {
                        script = GetCell();
                    }
                    if (i < talentlst.Count)
                    {
                        script.SetData(talentlst[i], 0);
                        i++;
                    }
                    else
                    {
                        script.SetData(pair.Key * 1000 + 1, pair.Value);
                    }
                }
            }

            string leftstr = Utils.FormatString(
                 "[5fd1ff]", CConfig.CString.FormatStr("str_talent_amount", string.Empty));
            m_talentTotal.SetItemType((int)CItemUnitData.ITEM_TYPE.TALENT,CData.playerInfo.nTalent, leftstr);
            m_talentTotal.SetAmountColor(CommonDefine.COL_FONT_TIP);

            CRoleTalentVIPUnitConfig roleTalentVip = CConfig.RoleTalentVIP.GetConfigByVIPLevel(CData.playerInfo.nVip);
            if (roleTalentVip != null)
            {
                m_maxPoint = roleTalentVip.nTalentLimit;
                m_maxDelayTime = roleTalentVip.nRecoverSec;
            }

            // Resetting m_oldTime makes Update wait a full interval before it redraws the
            // countdown again.
            CData.role.QueryTalentPoint();
            m_oldTime = Time.time;
        }
        else
        {
            for (int i = 0; i < m_lstTalents.Count; i++)
            {
                m_lstTalents[i].UpdateDisplay();
            }
        }
        UpdateTalentPoint();
    }

    #region Event
    /// <summary>
    /// The cell whose GetTalentTypeID equals the old talent value switches to the new talent, and
    /// every other cell simply redraws.
    /// </summary>
    private object OnTalentUpgradeSuccess(params object[] objs)
    {
        int oldTalent = EventDispatcher.GetParamValue<int>(ParamIndex.TalentUpgradeSuccess_OldTalent, objs);
        int newTalent = EventDispatcher.GetParamValue<int>(ParamIndex.TalentUpgradeSuccess_NewTalent, objs);

        for (int i = 0; i < m_lstTalents.Count; i++)
        {
            if (m_lstTalents[i].GetTalentTypeID() == oldTalent)
            {
                m_lstTalents[i].SetData(newTalent, 0);
            }
            else
            {
                m_lstTalents[i].UpdateDisplay();
            }
        }
        return null;
    }

    private object OnTalentPointBuySuccess(params object[] objs)
    {
        for (int i = 0; i < m_lstTalents.Count; i++)
        {
            m_lstTalents[i].UpdateDisplay();
        }
        return null;
    }

    private object OnTalentUpgradeOneKeySuccess(params object[] objs)
    {
        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (roleData != null)
        {
            CData.role.QueryTalentPoint();

            // Rebuilds the cells in place without resetting the scroll view, so the list does not
            // jump after a one-key upgrade.
            ResetDisplayObject(false);

            Dictionary<int, int> dic = CConfig.RoleType.GetBaseTelentListByRoleType(roleData.nTypeID);
            List<int> talentlst = roleData.GetTalents();
            int i = 0;
            foreach (var pair in dic)
            {
                RoleGrowUpSubTalentInfoCell script = GetCell();
                if (i < talentlst.Count)
                {
                    script.SetData(talentlst[i], 0);
                    i++;
                }
                else
                {
                    script.SetData(pair.Key * 1000 + 1, pair.Value);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Clearing the guard allows another query the next time the countdown reaches zero.
    /// </summary>
    private object OnTalentPointSyncEvent(params object[] objs)
    {
        isSendQuery = false;
        UpdateTalentPoint();

        return null;
    }

    #endregion

    #region Logic
    /// <summary>
    /// Each widget is looked up only while its reference is null, so the button handlers are
    /// attached once. The template cell is hidden because it serves only as the source for clones.
    /// </summary>
    private void CreateUI()
    {
        if (m_talentTotal == null)
        {
            m_talentTotal = transform.FindChild("TalentInfo/TalentItemObject").GetComponent<UIImageItemObject>();
        }

        if (m_labelTalentState == null)
        {
            m_labelTalentState = transform.FindChild("TalentInfo/txtState").GetComponent<UILabel>();
            m_labelTalentState.text = string.Empty;
        }
        if (m_scTalentList == null)
        {
            m_scTalentList = transform.FindChild("TalentScrollView").GetComponent<UIScrollView>();
        }
        if (m_goTalentCell == null)
        {
            m_goTalentCell = transform.FindChild("TalentScrollView/RoleTalentCell").gameObject;
            m_goTalentCell.SetActive(false);
        }
        if (m_btnBuyTalent == null)
        {
            m_btnBuyTalent = transform.FindChild("TalentInfo/BtnBuy").GetComponent<ExButton>();
            m_btnBuyTalent.onClick.Add(new EventDelegate(this.OnBtnBuyClick));
        }
        if (m_btnUpgradeOneKey == null)
        {
            m_btnUpgradeOneKey = transform.FindChild("ActionButtons/BtnUpgradeOneKey").GetComponent<ExButton>();
            m_btnUpgradeOneKey.onClick.Add(new EventDelegate(this.OnBtnUpgradeOneKeyClickEvent));
        }
    }

    private void OnBtnBuyClick()
    {
        CUIPanelContral.ShowTalentPointBuyPanel();
    }

    private void OnBtnUpgradeOneKeyClickEvent()
    {
        if (IsCanUpgradeTalent())
        {
            CData.role.UpgradeRoleTalentOneKey(CGlobalData.nowSelectRoleID);
        }
    }

    /// <summary>
    /// Returns true as soon as one talent below the maximum level can afford its next level in role
    /// level, talent points and money. Otherwise it shows one prompt and returns false.
    /// </summary>
    private bool IsCanUpgradeTalent()
    {
        int TalentNeedLimit = 0;
        int MoneyNeedLimit = 0;
        int LevelNeedLimit = 0;

        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (roleData != null)
        {
            int MaxLevel = CConfig.LevUp.GetMaxRoleLevel();

            List<int> talentlst = roleData.GetTalents();

            int maxLevelCount = 0;
            for (int i = 0; i < talentlst.Count; ++i)
            {
                // Talent values encode type*1000+level. For example, 12005 is type 12 at level 5.
                // A level equal to the LevUp config's maximum role level counts as maxed.
                int talentType = talentlst[i] / 1000;
                int talentLevel = talentlst[i] % 1000;
                if (talentLevel == MaxLevel)
                {
                    maxLevelCount++;
                    continue;
                }

                CRoleTalentUnitConfig unit1 = CConfig.RoleTalent.GetConfigByID(talentType);
                if (unit1 != null)
                {
                    CRoleTalentCostUnitConfig unit = CConfig.RoleTalentCost.GetConfigByInfo(
                        unit1.nCostType, talentLevel + 1);
                    if (unit != null)
                    {
                        // Each requirement separately keeps its smallest value across talents,
                        // with 0 meaning not yet set.
                        if (TalentNeedLimit == 0 || TalentNeedLimit > unit.nReqTelentPoint)
                        {
                            TalentNeedLimit = unit.nReqTelentPoint;
                        }
                        if (MoneyNeedLimit == 0 || MoneyNeedLimit > unit.nReqMoney)
                        {
                            MoneyNeedLimit = unit.nReqMoney;
                        }
                        if (LevelNeedLimit == 0 || LevelNeedLimit > unit.nReqLevel)
                        {
                            LevelNeedLimit = unit.nReqLevel;
                        }

                        if (roleData.nLevel >= unit.nReqLevel && CData.playerInfo.nTalent >= unit.nReqTelentPoint && CData.playerInfo.nMoney >= unit.nReqMoney)
                        {
                            return true;
                        }
                    }
                }
            }

            // An empty talent list also matches here, since both counts are 0. The checks then run
            // in order: role level, talent points (opens the buy panel), then money (opens the
            // money panel). If each minimum is met but no single talent meets all three, for
            // example points 3 with talents needing (level 10, 5 points) and (level 20, 2 points)
            // at role level 15, the method returns false with no prompt.
            if (maxLevelCount == talentlst.Count)
            {
                CUIPanelContral.ShowTipByKey("err_talent_max_level");
                return false;
            }
            else
            {
                if (roleData.nLevel < LevelNeedLimit)
                {
                    CUIPanelContral.ShowTipByKey("err_talent_level_not_enought");
                    return false;
                }
                else
                {
                    if (CData.playerInfo.nTalent < TalentNeedLimit)
                    {
                        CUIPanelContral.ShowTalentPointBuyPanel();
                        return false;
                    }
                    else
                    {
                        if (CData.playerInfo.nMoney < MoneyNeedLimit)
                        {
                            CUIPanelContral.ShowMoneyBuyPanel();
                            return false;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Hides every pooled cell, stacks them on the template position and rewinds the layout cursor,
    /// so GetCell starts again from the top. The scroll view is reset and shifted only when
    /// isResetPostion is true.
    /// </summary>
    private void ResetDisplayObject(bool isResetPostion=true)
    {
        Vector3 pos = m_goTalentCell.transform.localPosition;
        xNow = (int)pos.x;
        yNow = (int)pos.y;
        nowIndex = 0;

        if (m_scTalentList != null && isResetPostion)
        {
            m_scTalentList.ResetPosition();
            m_scTalentList.MoveRelative(new Vector3(0, 10, 0));
        }

        for (int i = 0; i < m_lstTalents.Count; ++i)
        {
            m_lstTalents[i].gameObject.SetActive(false);
            m_lstTalents[i].transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Reuses the pooled cell at nowIndex or clones the template under the scroll view and adds it
    /// to the pool. Each call then steps down by nHeight; with the template at y 0, the cells land
    /// at 0, -95 and -190.
    /// </summary>
    private RoleGrowUpSubTalentInfoCell GetCell()
    {
        RoleGrowUpSubTalentInfoCell script;
        if (m_lstTalents.Count > nowIndex)
        {
            script = m_lstTalents[nowIndex];
        }
        else
        {
            script  = NGUITools.AddChild(m_scTalentList.gameObject, m_goTalentCell).GetComponent<RoleGrowUpSubTalentInfoCell>();
            m_lstTalents.Add(script);
        }

        nowIndex++;
        if (script != null)
        {
            script.transform.localPosition = new Vector3(xNow, yNow, 0);
            script.gameObject.SetActive(true);
            yNow -= nHeight;
        }

        return script;
    }

    void Update()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        // Redraws the countdown at most about every 0.7 seconds instead of every frame.
        if (Time.time - m_oldTime > 0.7f)
        {
            m_oldTime = Time.time;

            UpdateTalentPoint();
        }
    }

    private void UpdateTalentPoint()
    {
        m_talentTotal.SetAmount(CData.playerInfo.nTalent,false);
        // Below the cap, the remaining time is the interval minus the time since the last
        // recovery. For example, an interval of 300 with recovery at 1000 and a server time of
        // 1250 leaves 50 seconds. At 0 or below, one query is sent and the display shows zero.
        if (CData.playerInfo.nTalent < m_maxPoint)
        {
            int nowTime = Utils.GetServerTimeStamp();
            int timeCount = m_maxDelayTime - (nowTime - CData.playerInfo.nTalentLastRecoverTime);
            if (timeCount <= 0)
            {
                if (!isSendQuery)
                {
                    isSendQuery = true;
                    CData.role.QueryTalentPoint();
                }
            }
            else
            {
                isSendQuery = false;
            }

            timeCount = timeCount < 0 ? 0 : timeCount;
            m_labelTalentState.text = Utils.FormatString("[a2ff00]", Utils.FormatTimeBySec(timeCount));
        }
        else
        {
            isSendQuery = false;
            m_labelTalentState.text = Utils.FormatString(
                "[ffd97d]", CConfig.CString.GetStr("str_talent_full_tip"));
        }
    }
    #endregion
}
